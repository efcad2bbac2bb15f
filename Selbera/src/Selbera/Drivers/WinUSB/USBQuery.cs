using System.Collections.Generic;
using Selbera.IO.USB;

namespace Selbera.Drivers.WinUSB
{
    public static class USBQuery
    {
        /// <summary>
        /// The serial ports of the running devices with this vid and pid, taken from their friendly names
        /// ("STM32 Virtual COM Port (COM5)" gives "COM5"), joined by ';'; empty when there is none.
        /// </summary>
        public static string GetComByVidPid(int vid, int pid)
        {
            List<DeviceProperties> devices = new List<DeviceProperties>();
            List<string> ports = new List<string>();
            USBDevice.Find(vid, pid, ref devices);
            foreach (DeviceProperties device in devices)
            {
                int open = device.FriendlyName.LastIndexOf('(');
                int close = device.FriendlyName.LastIndexOf(')');
                if (device.Started && open >= 0 && close > open)
                {
                    ports.Add(device.FriendlyName.Substring(open + 1, close - open - 1));
                }
            }
            return string.Join(";", ports);
        }
    }
}
