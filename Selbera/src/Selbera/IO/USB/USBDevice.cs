// Stand-in for the USB enumeration of Windows (SetupAPI): the USB devices are the instruments, which are not
// rebuilt here. It lists the USB instruments configured for the instrument simulator (stubs/devices/), read
// from the settings file named by the environment variable SELBERA_USB_DEVICES (stubs/env.sh sets it).
// One device a line: "<vid hex> <pid hex> <location> <endpoint> [friendly name]"; '#' starts a comment.
// The endpoint (127.0.0.1:port or a serial device path) is where the USB transport reaches the simulator.
// The driver state of the devices (what Windows' device manager shows) is read from the file named by
// SELBERA_USB_DRIVERS (default <temp>/selbera-usb-drivers.txt), which the pnputil stand-in (stubs/bin/pnputil.exe)
// writes: "<vid hex> <pid hex> <flag>...", flags "installed" (a driver is installed for the device) and
// "nostart" (the device does not start, even with its driver). A device without a line has no driver.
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
        /// <summary>A driver is installed for the device.</summary>
        public bool DriverInstalled { get; set; }
        /// <summary>The device runs with its driver (Windows: "This device is working properly").</summary>
        public bool Started { get; set; }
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
            Dictionary<string, List<string>> drivers = ReadDriverStates();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Split('#')[0].Trim();
                string[] fields = line.Split(new[] { ' ', '\t' }, 5, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 4)
                    continue;
                DeviceProperties device = new DeviceProperties
                {
                    VID = int.Parse(fields[0].Replace("0x", ""), NumberStyles.HexNumber),
                    PID = int.Parse(fields[1].Replace("0x", ""), NumberStyles.HexNumber),
                    DeviceLocation = fields[2],
                    Endpoint = fields[3],
                    FriendlyName = fields.Length > 4 ? fields[4] : fields[2]
                };
                List<string> flags;
                if (drivers.TryGetValue(DriverKey(device.VID, device.PID), out flags))
                {
                    device.DriverInstalled = flags.Contains("installed");
                    device.Started = device.DriverInstalled && !flags.Contains("nostart");
                }
                devices.Add(device);
            }
            return devices;
        }

        /// <summary>The driver-state file the pnputil stand-in writes.</summary>
        public static string DriverStateFile
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("SELBERA_USB_DRIVERS");
                return string.IsNullOrEmpty(file) ? Path.Combine(Path.GetTempPath(), "selbera-usb-drivers.txt") : file;
            }
        }

        static Dictionary<string, List<string>> ReadDriverStates()
        {
            Dictionary<string, List<string>> drivers = new Dictionary<string, List<string>>();
            if (!File.Exists(DriverStateFile))
                return drivers;
            foreach (string raw in File.ReadAllLines(DriverStateFile))
            {
                string[] fields = raw.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 2)
                    continue;
                string key = DriverKey(int.Parse(fields[0].Replace("0x", ""), NumberStyles.HexNumber), int.Parse(fields[1].Replace("0x", ""), NumberStyles.HexNumber));
                List<string> flags;
                if (!drivers.TryGetValue(key, out flags))
                    drivers[key] = flags = new List<string>();
                for (int i = 2; i < fields.Length; i++)
                    flags.Add(fields[i].ToLowerInvariant());
            }
            return drivers;
        }

        static string DriverKey(int vid, int pid)
        {
            return vid.ToString("x4") + " " + pid.ToString("x4");
        }
    }
}
