// Stand-in for the scanner of Selbera.IO.Win10BLE (the Windows 10 Bluetooth LE advertisement watcher). There is no
// Windows Bluetooth stack here, so its radio hears no peripheral: every scan returns an empty list. The simulated
// Bluetooth instruments are heard through the BLED112 dongle stand-in ([Bluetooth] IsUseBLED=True, stubs/BGLib).
using System.Collections.Generic;
using Selbera.Comm.Core.Data;

namespace Selbera.IO.Win10BLE
{
    public class WindowsBLEScanner
    {
        /// <summary>The stations that advertise one of the product ids (deviceFeatures) and vendor ids.</summary>
        public List<BLEStation> FindStionList(List<string> deviceFeatures, List<string> deviceVid)
        {
            return new List<BLEStation>();
        }
    }
}
