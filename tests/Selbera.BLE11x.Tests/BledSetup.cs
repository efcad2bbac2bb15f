using System;
using System.Collections.Generic;
using System.IO;
using Selbera.IO.USB;

namespace Selbera.BLE11x.Tests
{
    /// <summary>
    /// The BLED112 dongle plugged in (a USB device 2458:0001 named "BLED112 (COM7)" in $SELBERA_USB_DEVICES) and
    /// the BLE peripherals around it ($SELBERA_BLE_DEVICES, one "<mac> <name> <endpoint> [options]" a line);
    /// the previous settings come back on Dispose.
    /// </summary>
    internal sealed class BledSetup : IDisposable
    {
        private readonly string _usbFile = Path.GetTempFileName();
        private readonly string _bleFile = Path.GetTempFileName();
        private readonly string _usbBefore = Environment.GetEnvironmentVariable("SELBERA_USB_DEVICES");
        private readonly string _bleBefore = Environment.GetEnvironmentVariable("SELBERA_BLE_DEVICES");

        public BledSetup(params string[] peripherals)
        {
            File.WriteAllText(_usbFile, "2458 0001 usb-2 - BLED112 (COM7)\n");
            File.WriteAllLines(_bleFile, peripherals);
            Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", _usbFile);
            Environment.SetEnvironmentVariable("SELBERA_BLE_DEVICES", _bleFile);
        }

        /// <summary>
        /// The dongle's serial port as the main program finds it (BLEScanHelper.GetBLEDComm): the text in
        /// parentheses of the friendly name of the USB device 0x2458/0x0001.
        /// </summary>
        public string Port
        {
            get
            {
                List<DeviceProperties> devices = new List<DeviceProperties>();
                USBDevice.Find(0x2458, 0x0001, ref devices);
                return devices[0].FriendlyName.Split('(')[1].Replace(")", "");
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", _usbBefore);
            Environment.SetEnvironmentVariable("SELBERA_BLE_DEVICES", _bleBefore);
            File.Delete(_usbFile);
            File.Delete(_bleFile);
        }
    }
}
