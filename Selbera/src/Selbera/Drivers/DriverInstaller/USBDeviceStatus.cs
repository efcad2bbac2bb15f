namespace Selbera.Drivers.DriverInstaller
{
    /// <summary>State of an attached USB device, as the device manager shows it.</summary>
    public enum USBDeviceStatus
    {
        /// <summary>No device with this vid and pid is attached.</summary>
        NotFound,
        /// <summary>Attached, but no driver is installed for it.</summary>
        DriverNotInstalled,
        /// <summary>Its driver is installed, but the device did not start.</summary>
        NotStarted,
        /// <summary>Runs with its driver.</summary>
        Started
    }
}
