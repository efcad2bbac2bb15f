using System;

namespace Selbera.Comm.Common
{
    /// <summary>
    /// Encryption of a WLAN.
    /// </summary>
    [Serializable]
    public enum WifiEncryption
    {
        NONE = 0,
        WEP = 1,
        WPA = 2
    }
}
