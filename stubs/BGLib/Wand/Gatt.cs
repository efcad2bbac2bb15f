// Stand-in for BGLib.Wand's GATT types (Bluegiga BLED112 dongle library, not served by any registry): a service
// and a characteristic of a connected peripheral, the write and client-configuration kinds. Only the members
// 002 calls; the rest is the stand-in's own state (which link, value, notifications on).
using System;
using System.Collections.Generic;

namespace BGLib.Wand
{
    public enum GattCharacteristicWriteType
    {
        /// <summary>Write request: the peripheral acknowledges.</summary>
        Default = 0,
        /// <summary>Write command: no acknowledgement.</summary>
        NoResponse = 1
    }

    /// <summary>
    /// The client characteristic configuration a central writes.
    /// </summary>
    public enum GattCharacteristicSettings
    {
        None = 0,
        Notify = 1,
        Indicate = 2
    }

    public class GattService
    {
        internal GattService(byte connection, Guid uuid)
        {
            Connection = connection;
            UUID = uuid;
            Characteristics = new List<GattCharacteristic>();
        }

        public Guid UUID { get; private set; }

        internal byte Connection { get; private set; }

        internal List<GattCharacteristic> Characteristics { get; private set; }
    }

    public class GattCharacteristic
    {
        internal GattCharacteristic(GattService service, Guid uuid, byte[] value)
        {
            Service = service;
            UUID = uuid;
            Value = value;
        }

        public Guid UUID { get; private set; }

        internal GattService Service { get; private set; }

        /// <summary>The characteristic's current value.</summary>
        internal byte[] Value { get; set; }

        internal GattCharacteristicSettings Settings { get; set; }
    }
}
