namespace Selbera.HID
{
    /// <summary>
    /// One input report of a HID device: its data bytes, without the report id.
    /// </summary>
    public class HidReport
    {
        public HidReport(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
