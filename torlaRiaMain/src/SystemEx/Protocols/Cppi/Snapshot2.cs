using System;
using System.Runtime.InteropServices;

namespace SystemEx.Protocols.Cppi
{
    /// <summary>
    /// An APC2 snapshot as the payload of its OSNAPFILE telegram (64 bytes, packed): name (16 ASCII), the
    /// time (year u16, month, day, hour, minute, second, pad), measure (8 ASCII), its value (float) and
    /// unit (8 ASCII), source (8 ASCII), its value (float) and unit (8 ASCII).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct Snapshot2
    {
        private fixed byte name[16];
        private ushort year;
        private byte month, day, hour, minute, second, pad;
        private fixed byte measure[8];
        private float measureValue;
        private fixed byte measureUnit[8];
        private fixed byte source[8];
        private float sourceValue;
        private fixed byte sourceUnit[8];

        public string Name { get { fixed (byte* p = name) return Telegram.Ascii(p, 16); } }
        public DateTime Time { get { return year == 0 ? DateTime.MinValue : new DateTime(year, month, day, hour, minute, second); } }
        public string Measure { get { fixed (byte* p = measure) return Telegram.Ascii(p, 8); } }
        public float MeasureValue { get { return measureValue; } }
        public string MeasureUnit { get { fixed (byte* p = measureUnit) return Telegram.Ascii(p, 8); } }
        public string Source { get { fixed (byte* p = source) return Telegram.Ascii(p, 8); } }
        public float SourceValue { get { return sourceValue; } }
        public string SourceUnit { get { fixed (byte* p = sourceUnit) return Telegram.Ascii(p, 8); } }
    }
}
