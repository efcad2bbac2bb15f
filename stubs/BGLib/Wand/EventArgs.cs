// Stand-in for BGLib.Wand's event arguments and discovery mode (Bluegiga BLED112 dongle library, not served by
// any registry). Only the members 002 calls.
using System;
using System.Collections.Generic;

namespace BGLib.Wand
{
    public enum DiscoverMode
    {
        Limited = 0,
        Generic = 1,
        /// <summary>Every advertising device, connectable or not.</summary>
        Observation = 2
    }

    /// <summary>
    /// One advertisement received while discovering.
    /// </summary>
    public class DiscoveryEventArgs : EventArgs
    {
        public DiscoveryEventArgs(MAC mac, MacType macType, sbyte rssi, IDictionary<byte, byte[]> advertisements)
        {
            MAC = mac;
            MacType = macType;
            RSSI = rssi;
            Advertisements = advertisements;
            byte[] name;
            if (advertisements.TryGetValue(0x09, out name) || advertisements.TryGetValue(0x08, out name))
                Name = System.Text.Encoding.UTF8.GetString(name);
        }

        public MAC MAC { get; private set; }
        public MacType MacType { get; private set; }
        /// <summary>The local name (AD type 9, else 8), or null.</summary>
        public string Name { get; private set; }
        public sbyte RSSI { get; private set; }
        /// <summary>The advertisement's AD structures by AD type.</summary>
        public IDictionary<byte, byte[]> Advertisements { get; private set; }
    }

    public class PeripheralEventArgs : EventArgs
    {
        public PeripheralEventArgs(Peripheral peripheral)
        {
            Peripheral = peripheral;
        }

        public Peripheral Peripheral { get; private set; }
    }

    /// <summary>
    /// A notification (or indication) of a characteristic's new value.
    /// </summary>
    public class GattCharacteristicValueEventArgs : EventArgs
    {
        public GattCharacteristicValueEventArgs(Peripheral peripheral, GattCharacteristic characteristic, byte[] value)
        {
            Peripheral = peripheral;
            Characteristic = characteristic;
            Value = value;
        }

        public Peripheral Peripheral { get; private set; }
        public GattCharacteristic Characteristic { get; private set; }
        public byte[] Value { get; private set; }
    }
}
