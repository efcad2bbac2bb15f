using System;
using Selbera.Comm.Common;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// A WLAN the HPC sees: its name, its security and its signal.
    /// </summary>
    [Serializable]
    public class WifiNameAndConnector
    {
        public string WifiName { get; set; }

        public WIFIConnector WifiConnector { get; set; }

        public string Name { get; set; }

        public WifiEncryption Encryption { get; set; }

        public int Signal { get; set; }
    }
}
