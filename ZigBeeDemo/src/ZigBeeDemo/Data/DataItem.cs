namespace ZigBeeDemo.Data
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// One logged reading as the gauge stores it (15 bytes): the block header (the interval, then the time
    /// as year..second, already turned from BCD into numbers) followed by the reading (unit code, pressure,
    /// temperature in hundredths of a degree).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataItem
    {
        /// <summary>
        /// The logging interval: the low 15 bits are the count, the top bit set means milliseconds, else seconds.
        /// </summary>
        public ushort Interval;
        public byte Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Second;
        public byte Unit;
        public float Pressure;
        public short Temperature;

        public int RealInterval
        {
            get { return Interval & 0x7FFF; }
        }

        public bool IsIntervalUnitMillisecond
        {
            get { return (Interval & 0x8000) != 0; }
        }
    }
}
