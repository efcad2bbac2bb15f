using System;
using System.Collections.Generic;

namespace Selbera.Comm.Commander
{
    /// <summary>
    /// A CPPI V3 frame: address, control 0x02, the two 3-byte routing fields, the instruction (2 bytes as
    /// given) and its sub-address, payload length (2 bytes, little-endian), a reserved byte, status 0, payload,
    /// then CRC-16/CCITT (start 0), little-endian. The payload starts at 15; a reply echoes bytes 8..10.
    /// </summary>
    public class iCPPIV3Command : iCommand
    {
        public iCPPIV3Command(byte[] route1, byte[] route2, byte[] instruction, byte address, byte[] data)
        {
            List<byte> frame = new List<byte>();
            frame.Add(address);
            frame.Add(0x02);
            frame.AddRange(Fit(route1, 3));
            frame.AddRange(Fit(route2, 3));
            frame.AddRange(Fit(instruction, 2));
            frame.Add(address);
            data = data ?? new byte[0];
            frame.Add((byte)data.Length);
            frame.Add((byte)(data.Length >> 8));
            frame.Add(0);
            frame.Add(0);
            frame.AddRange(data);
            ushort crc = new CRCEntity(CRCCoding.CCITT).SumCcitt(frame.ToArray());
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
            Data = frame.ToArray();
        }

        private static byte[] Fit(byte[] bytes, int length)
        {
            byte[] fitted = new byte[length];
            if (bytes != null)
                Array.Copy(bytes, fitted, Math.Min(length, bytes.Length));
            return fitted;
        }
    }
}
