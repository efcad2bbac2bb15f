using System.Collections.Generic;
using System.Globalization;
using Selbera.IO.USB;

namespace Selbera.Drivers.DriverInstaller
{
    /// <summary>
    /// Driver state of the attached USB devices (the USB enumeration of Selbera.IO.USB) and the warning
    /// window for devices whose driver is missing.
    /// </summary>
    public static class USBDriverInstaller
    {
        const ushort TelveriaVid = 0x2E19;
        const ushort STM32Vid = 0x0483;
        const ushort STM32VirtualComPortPid = 0x5740;

        /// <summary>
        /// The devices each program's driver package serves: for Telveria Land the USB instruments that its scan
        /// looks for (torlaRia iInstrumentBox.ScanUSB) and the STM32 virtual COM port of the gauges read over a
        /// serial link (iDPG3Instrument); for PGC2 its controller and the same COM port.
        /// </summary>
        static readonly Dictionary<TelveriaSoftwareName, DeviceInfo[]> SoftwareDevices = new Dictionary<TelveriaSoftwareName, DeviceInfo[]>
        {
            {
                TelveriaSoftwareName.ADTLand, new[]
                {
                    Driver(TelveriaVid, 0x02F8, "HPC"),
                    Driver(TelveriaVid, 0x036B, "ATC"),
                    Driver(TelveriaVid, 0x518B, "UTC"),
                    Driver(TelveriaVid, 0x036E, "RTC"),
                    Driver(TelveriaVid, 0x02F9, "APCA"),
                    Driver(TelveriaVid, 0x02A1, "PGC2"),
                    Driver(TelveriaVid, 0x011E, "LANTAFEN"),
                    Driver(TelveriaVid, 0x00E2, "DPC2"),
                    Driver(TelveriaVid, 0x011A, "DDT"),
                    Driver(TelveriaVid, 0x0343, "PCB"),
                    Driver(STM32Vid, STM32VirtualComPortPid, "STM32 Virtual COM Port")
                }
            },
            {
                TelveriaSoftwareName.PGC2, new[]
                {
                    Driver(TelveriaVid, 0x02A1, "PGC2"),
                    Driver(STM32Vid, STM32VirtualComPortPid, "STM32 Virtual COM Port")
                }
            }
        };

        static DeviceInfo Driver(ushort vid, ushort pid, string name)
        {
            return new DeviceInfo { Vid = vid, Pid = pid, DeviceName = name };
        }

        /// <summary>State of the first attached device with this vid and pid.</summary>
        public static USBDeviceStatus GetDeviceStatus(ushort vid, ushort pid)
        {
            List<DeviceProperties> devices = new List<DeviceProperties>();
            if (!USBDevice.Find(vid, pid, ref devices))
            {
                return USBDeviceStatus.NotFound;
            }
            return GetStatus(devices[0]);
        }

        static USBDeviceStatus GetStatus(DeviceProperties device)
        {
            if (!device.DriverInstalled)
            {
                return USBDeviceStatus.DriverNotInstalled;
            }
            return device.Started ? USBDeviceStatus.Started : USBDeviceStatus.NotStarted;
        }

        /// <summary>
        /// The attached devices that the program's driver package serves; with installedOnly, only those whose
        /// driver is installed.
        /// </summary>
        public static List<DeviceInfo> GetDetectedDeviceDrivers(TelveriaSoftwareName softwareName, bool installedOnly)
        {
            List<DeviceInfo> detected = new List<DeviceInfo>();
            foreach (DeviceProperties device in USBDevice.GetConfiguredDevices())
            {
                DeviceInfo driver = System.Array.Find(SoftwareDevices[softwareName], t => t.Vid == device.VID && t.Pid == device.PID);
                if (driver == null || (installedOnly && !device.DriverInstalled))
                {
                    continue;
                }
                detected.Add(new DeviceInfo
                {
                    Vid = driver.Vid,
                    Pid = driver.Pid,
                    DeviceName = driver.DeviceName,
                    FriendlyName = device.FriendlyName,
                    DeviceLocation = device.DeviceLocation,
                    Status = GetStatus(device)
                });
            }
            return detected;
        }

        /// <summary>
        /// Shows a window listing the attached devices of the program whose driver is not installed, in the
        /// language of culture; shows nothing when every one has its driver.
        /// </summary>
        public static void DetectAndShowUninstallDriverDevices(TelveriaSoftwareName softwareName, CultureInfo culture)
        {
            List<DeviceInfo> devices = GetDetectedDeviceDrivers(softwareName, false).FindAll(t => t.Status == USBDeviceStatus.DriverNotInstalled);
            if (devices.Count == 0)
            {
                return;
            }
            using (UninstallDriverDevicesForm form = new UninstallDriverDevicesForm(devices, culture))
            {
                form.ShowDialog();
            }
        }
    }
}
