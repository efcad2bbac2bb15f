namespace Selbera.Drivers.DriverInstaller
{
    /// <summary>An attached USB device that a program's driver package serves.</summary>
    public class DeviceInfo
    {
        public ushort Vid { get; set; }
        public ushort Pid { get; set; }
        /// <summary>The device's name in the driver package.</summary>
        public string DeviceName { get; set; }
        public string FriendlyName { get; set; }
        public string DeviceLocation { get; set; }
        public USBDeviceStatus Status { get; set; }
    }
}
