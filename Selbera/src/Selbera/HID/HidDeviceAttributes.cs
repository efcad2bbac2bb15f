namespace Selbera.HID
{
    /// <summary>
    /// What the bus tells about one HID device: its ids and descriptor strings, and the path it is opened by.
    /// </summary>
    public class HidDeviceAttributes
    {
        public int Vid { get; set; }
        public int Pid { get; set; }
        public string Manufacturer { get; set; }
        public string SerialNumber { get; set; }
        public string DevicePath { get; set; }
    }
}
