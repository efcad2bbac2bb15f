using System;
using System.Linq;
using Selbera.Domain.DataProcessing;

namespace Selbera.Comm.Devices.ATC.Data
{
    /// <summary>
    /// The record of a smart reference sensor as the electrical board stores it in the sensor's
    /// EEPROM: big-endian address, big-endian version, a 14-byte name field, then the datagram.
    /// </summary>
    public class SmartReferenceSensorInfo
    {
        public const int NameLength = 14;

        public ushort Address { get; set; }
        public ushort Version { get; set; }
        public byte[] Datagram { get; set; }

        /// <summary>
        /// Reads a record from data starting at offset; false when it is shorter than the fixed part.
        /// </summary>
        public static bool TryParse(byte[] data, int offset, out SmartReferenceSensorInfo info)
        {
            info = new SmartReferenceSensorInfo();
            if (data == null || data.Length < offset + 4 + NameLength)
            {
                return false;
            }
            info.Address = DataConverter.ToUInt16(data, offset, false);
            info.Version = DataConverter.ToUInt16(data, offset + 2, false);
            info.Datagram = data.Skip(offset + 4 + NameLength).ToArray();
            return true;
        }

        public override bool Equals(object obj)
        {
            SmartReferenceSensorInfo other = obj as SmartReferenceSensorInfo;
            if (other == null)
            {
                return false;
            }
            return Address == other.Address && Version == other.Version
                && (Datagram ?? new byte[0]).SequenceEqual(other.Datagram ?? new byte[0]);
        }

        public override int GetHashCode()
        {
            return Address ^ (Version << 16);
        }
    }
}
