using System;
using System.Collections.Generic;

namespace Selbera.Comm.Core.Data
{
    /// <summary>
    /// A Bluetooth LE station seen in a scan.
    /// </summary>
    public class BLEStation
    {
        public string Name { get; set; }
        public string Mac { get; set; }
        /// <summary>The address type as the BLE stack gives it.</summary>
        public object MacType { get; set; }
        public ulong Address { get; set; }
        public int AdvVersion { get; set; }
        public short RSSI { get; set; }
        public Dictionary<byte, byte[]> Advertisement { get; set; }
        public string Vid { get; set; }
        public string Pid { get; set; }
    }
}
