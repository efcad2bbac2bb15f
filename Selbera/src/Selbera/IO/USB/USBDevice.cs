// Stand-in for the USB enumeration of Windows (SetupAPI): the USB devices are the instruments, which are not
// rebuilt here. It lists the USB instruments configured for the instrument simulator (stubs/devices/), read
// from the settings file named by the environment variable SELBERA_USB_DEVICES (stubs/env.sh sets it).
// One device a line: "<vid hex> <pid hex> <location> <endpoint> [friendly name]"; '#' starts a comment.
// The endpoint (127.0.0.1:port or a serial device path) is where the USB transport reaches the simulator.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Selbera.IO.USB
{
    public class DeviceProperties
    {
        public int VID { get; set; }
        public int PID { get; set; }
        public string DeviceLocation { get; set; }
        public string FriendlyName { get; set; }
        public string Endpoint { get; set; }
    }

    public static class USBDevice
    {
        /// <summary>Adds every configured device with this vid and pid to list; true when one was found.</summary>
        public static bool Find(int vid, int pid, ref List<DeviceProperties> list)
        {
            bool found = false;
            foreach (DeviceProperties device in GetConfiguredDevices())
            {
                if (device.VID == vid && device.PID == pid)
                {
                    list.Add(device);
                    found = true;
                }
            }
            return found;
        }

        public static List<DeviceProperties> GetConfiguredDevices()
        {
            List<DeviceProperties> devices = new List<DeviceProperties>();
            string file = Environment.GetEnvironmentVariable("SELBERA_USB_DEVICES");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return devices;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Split('#')[0].Trim();
                string[] fields = line.Split(new[] { ' ', '\t' }, 5, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 4)
                    continue;
                devices.Add(new DeviceProperties
                {
                    VID = int.Parse(fields[0].Replace("0x", ""), NumberStyles.HexNumber),
                    PID = int.Parse(fields[1].Replace("0x", ""), NumberStyles.HexNumber),
                    DeviceLocation = fields[2],
                    Endpoint = fields[3],
                    FriendlyName = fields.Length > 4 ? fields[4] : fields[2]
                });
            }
            return devices;
        }
    }
}
