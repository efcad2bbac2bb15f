// Stand-in for BGLib.Wand's Peripheral, MAC and MacType (Bluegiga BLED112 dongle library, not served by any
// registry): a connected BLE device, its address and the address type. Only the members 002 calls.
using System;
using System.Globalization;
using System.Linq;

namespace BGLib.Wand
{
    public enum MacType : byte
    {
        Public = 0,
        Random = 1
    }

    /// <summary>
    /// A Bluetooth device address. The BLE stack carries it least significant byte first (ToArray); the text
    /// form is most significant first, "00:1A:2B:3C:4D:5E".
    /// </summary>
    public sealed class MAC : IEquatable<MAC>
    {
        private readonly byte[] _address;

        public MAC(string text)
        {
            string[] parts = text.Split(':', '-');
            if (parts.Length != 6)
                throw new FormatException("not a Bluetooth address: " + text);
            _address = parts.Select(p => byte.Parse(p, NumberStyles.HexNumber)).Reverse().ToArray();
        }

        public MAC(byte[] address)
        {
            if (address == null || address.Length != 6)
                throw new ArgumentException("a Bluetooth address has 6 bytes", "address");
            _address = (byte[])address.Clone();
        }

        public byte[] ToArray()
        {
            return (byte[])_address.Clone();
        }

        public override string ToString()
        {
            return string.Join(":", _address.Reverse().Select(b => b.ToString("X2")));
        }

        public bool Equals(MAC other)
        {
            return !ReferenceEquals(other, null) && _address.SequenceEqual(other._address);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MAC);
        }

        public override int GetHashCode()
        {
            return BitConverter.ToInt32(_address, 0) ^ _address[4] << 8 ^ _address[5];
        }

        public static bool operator ==(MAC a, MAC b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(MAC a, MAC b)
        {
            return !(a == b);
        }
    }

    /// <summary>
    /// A connected peripheral: the dongle's connection handle and the device's address.
    /// </summary>
    public class Peripheral
    {
        public Peripheral(byte connection, MAC mac, MacType macType)
        {
            Connection = connection;
            MAC = mac;
            MacType = macType;
        }

        public MAC MAC { get; private set; }

        internal byte Connection { get; private set; }

        internal MacType MacType { get; private set; }
    }
}
