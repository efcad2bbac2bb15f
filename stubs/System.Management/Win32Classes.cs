// Stand-in for the WMI provider of the Win32_* classes the programs query, answered from this machine:
// - Win32_Processor: one instance per physical processor of /proc/cpuinfo; AddressWidth is the width of the
//   operating system (64 on a 64-bit system), DataWidth that of the processor ("lm" flag);
// - Win32_ComputerSystem: Name = the machine name, UserName = "<machine>\<user>" of the desktop session, taken
//   as the user running this process;
// - Win32_PnPEntity and Win32_USBControllerDevice: the USB devices of /sys/bus/usb/devices, and the USB
//   instruments configured for the instrument simulator in the file named by SELBERA_USB_DEVICES (one a line:
//   "<vid hex> <pid hex> <location> <endpoint> [friendly name]", as Selbera.IO.USB reads it). An instrument
//   has DeviceID "USB\VID_xxxx&PID_xxxx\<location>"; its driver state is read, as Selbera.IO.USB reads it,
//   from the file named by SELBERA_USB_DRIVERS (default <temp>/selbera-usb-drivers.txt, written by
//   stubs/bin/pnputil.exe; lines "<vid hex> <pid hex> <flag>...", flags "installed" and "nostart"):
//   installed and started: Status "OK"; installed but "nostart": Status "Error", ConfigManagerErrorCode 10
//   (the device cannot start); no driver: Status "Error", ConfigManagerErrorCode 28. Its Name and Caption are
//   the configured friendly name (which names the port as Windows does, e.g. "Wireless Master (/dev/ttyUSB7)");
// - Win32_SerialPort and Win32_SerialPortConfiguration: the serial ports, found and named as Mono's
//   SerialPort.GetPortNames finds and names them (/dev/ttyS*, /dev/ttyUSB*, /dev/ttyACM*), in the same order
//   in both classes: DeviceID and the configuration's Name are the port name that SerialPort opens; the
//   port's Name is its instrument's PnP Name when a started instrument's endpoint is that port, else
//   "Communications Port (<port>)".
// Any other class is an invalid class, as in WMI.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace System.Management
{
    internal static class Win32Classes
    {
        private const string UsbDevicesDir = "/sys/bus/usb/devices";

        internal static List<ManagementBaseObject> Instances(string className)
        {
            switch (className.ToLowerInvariant())
            {
                case "win32_processor":
                    return Processors();
                case "win32_computersystem":
                    return ComputerSystems();
                case "win32_pnpentity":
                    return PnPEntities();
                case "win32_usbcontrollerdevice":
                    return UsbControllerDevices();
                case "win32_serialport":
                    return SerialPorts();
                case "win32_serialportconfiguration":
                    return SerialPortConfigurations();
                default:
                    throw new ManagementException(ManagementStatus.InvalidClass, "Invalid class");
            }
        }

        private static ManagementObject Instance(string className, params object[] namesAndValues)
        {
            List<PropertyData> properties = new List<PropertyData>();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                properties.Add(new PropertyData((string)namesAndValues[i], namesAndValues[i + 1]));
            return new ManagementObject(className, properties);
        }

        #region Win32_Processor, Win32_ComputerSystem

        private static List<ManagementBaseObject> Processors()
        {
            List<string> packages = new List<string>();
            string model = null;
            bool? longMode = null;
            if (File.Exists("/proc/cpuinfo"))
            {
                foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                {
                    int colon = line.IndexOf(':');
                    if (colon < 0)
                        continue;
                    string key = line.Substring(0, colon).Trim();
                    string value = line.Substring(colon + 1).Trim();
                    if (key == "physical id" && !packages.Contains(value))
                        packages.Add(value);
                    else if (key == "model name" && model == null)
                        model = value;
                    else if (key == "flags" && longMode == null)
                        longMode = (" " + value + " ").Contains(" lm ");
                }
            }
            if (packages.Count == 0)
                packages.Add("0");
            ushort addressWidth = (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32);
            ushort dataWidth = longMode.HasValue ? (ushort)(longMode.Value ? 64 : 32) : addressWidth;
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            for (int i = 0; i < packages.Count; i++)
            {
                list.Add(Instance("Win32_Processor",
                    "AddressWidth", addressWidth,
                    "DataWidth", dataWidth,
                    "DeviceID", "CPU" + i,
                    "Name", model));
            }
            return list;
        }

        private static List<ManagementBaseObject> ComputerSystems()
        {
            return new List<ManagementBaseObject>
            {
                Instance("Win32_ComputerSystem",
                    "Name", Environment.MachineName,
                    "UserName", Environment.MachineName + "\\" + Environment.UserName)
            };
        }

        #endregion

        #region USB devices

        private class UsbDevice
        {
            public int Vid;
            public int Pid;
            public string DeviceID;
            public string Name;
            public string Manufacturer;
            public string Controller;
            public bool DriverInstalled;
            public bool Started;
            public string Port;
        }

        private static string ReadSysFile(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        private static int Hex(string text)
        {
            return int.Parse(text.Replace("0x", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        private static List<UsbDevice> UsbDevices()
        {
            List<UsbDevice> devices = new List<UsbDevice>();
            if (Directory.Exists(UsbDevicesDir))
            {
                List<string> dirs = new List<string>(Directory.GetDirectories(UsbDevicesDir));
                dirs.Sort(StringComparer.Ordinal);
                foreach (string dir in dirs)
                {
                    string vendor = ReadSysFile(dir, "idVendor"), product = ReadSysFile(dir, "idProduct");
                    if (vendor == null || product == null)
                        continue;   // an interface, not a device
                    UsbDevice device = new UsbDevice();
                    device.Vid = Hex(vendor);
                    device.Pid = Hex(product);
                    device.DeviceID = string.Format("USB\\VID_{0:X4}&PID_{1:X4}\\{2}", device.Vid, device.Pid, ReadSysFile(dir, "serial") ?? Path.GetFileName(dir));
                    device.Name = ReadSysFile(dir, "product") ?? "USB Device";
                    device.Manufacturer = ReadSysFile(dir, "manufacturer");
                    device.Controller = "USB\\BUS\\" + ReadSysFile(dir, "busnum");
                    device.DriverInstalled = device.Started = true;
                    devices.Add(device);
                }
            }

            // The instruments configured for the simulator, as Selbera.IO.USB lists them (its file is compiled in here).
            foreach (Selbera.IO.USB.DeviceProperties configured in Selbera.IO.USB.USBDevice.GetConfiguredDevices())
            {
                UsbDevice device = new UsbDevice();
                device.Vid = configured.VID;
                device.Pid = configured.PID;
                device.DeviceID = string.Format("USB\\VID_{0:X4}&PID_{1:X4}\\{2}", device.Vid, device.Pid, configured.DeviceLocation);
                device.Name = configured.FriendlyName;
                device.Manufacturer = null;
                device.Controller = "USB\\BUS\\SIMULATOR";
                device.DriverInstalled = configured.DriverInstalled;
                device.Started = configured.Started;
                device.Port = configured.Endpoint.StartsWith("/dev/", StringComparison.Ordinal) ? configured.Endpoint : null;
                devices.Add(device);
            }
            return devices;
        }

        private static List<ManagementBaseObject> PnPEntities()
        {
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            foreach (UsbDevice device in UsbDevices())
            {
                list.Add(Instance("Win32_PnPEntity",
                    "Caption", device.Name,
                    "ConfigManagerErrorCode", (uint)(device.Started ? 0 : device.DriverInstalled ? 10 : 28),
                    "Description", device.Name,
                    "DeviceID", device.DeviceID,
                    "Manufacturer", device.Manufacturer,
                    "Name", device.Name,
                    "PNPDeviceID", device.DeviceID,
                    "Status", device.Started ? "OK" : "Error"));
            }
            return list;
        }

        private static string ObjectPath(string className, string deviceID)
        {
            return string.Format("\\\\{0}\\root\\cimv2:{1}.DeviceID=\"{2}\"", Environment.MachineName, className, deviceID.Replace("\\", "\\\\"));
        }

        private static List<ManagementBaseObject> UsbControllerDevices()
        {
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            foreach (UsbDevice device in UsbDevices())
            {
                list.Add(Instance("Win32_USBControllerDevice",
                    "Antecedent", ObjectPath("Win32_USBController", device.Controller),
                    "Dependent", ObjectPath("Win32_PnPEntity", device.DeviceID)));
            }
            return list;
        }

        #endregion

        #region Serial ports

        /// <summary>The serial ports as Mono's SerialPort.GetPortNames finds them on Linux, sorted.</summary>
        private static List<string> PortNames()
        {
            List<string> ports = new List<string>();
            string[] ttys = Directory.Exists("/dev") ? Directory.GetFiles("/dev/", "tty*") : new string[0];
            bool linuxStyle = Array.Exists(ttys, IsLinuxSerial);
            foreach (string dev in ttys)
            {
                if (linuxStyle ? IsLinuxSerial(dev) : dev != "/dev/tty" && dev.StartsWith("/dev/tty", StringComparison.Ordinal) && !dev.StartsWith("/dev/ttyC", StringComparison.Ordinal))
                    ports.Add(dev);
            }
            ports.Sort(StringComparer.Ordinal);
            return ports;
        }

        private static bool IsLinuxSerial(string dev)
        {
            return dev.StartsWith("/dev/ttyS", StringComparison.Ordinal) || dev.StartsWith("/dev/ttyUSB", StringComparison.Ordinal) || dev.StartsWith("/dev/ttyACM", StringComparison.Ordinal);
        }

        private static List<ManagementBaseObject> SerialPorts()
        {
            List<UsbDevice> devices = UsbDevices();
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            foreach (string port in PortNames())
            {
                UsbDevice device = devices.Find(d => d.Started && d.Port == port);
                string name = device != null ? device.Name : string.Format("Communications Port ({0})", port);
                list.Add(Instance("Win32_SerialPort",
                    "Caption", name,
                    "DeviceID", port,
                    "Name", name,
                    "PNPDeviceID", device != null ? device.DeviceID : null,
                    "Status", "OK"));
            }
            return list;
        }

        private static List<ManagementBaseObject> SerialPortConfigurations()
        {
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            foreach (string port in PortNames())
                list.Add(Instance("Win32_SerialPortConfiguration", "Name", port));
            return list;
        }

        #endregion
    }
}
