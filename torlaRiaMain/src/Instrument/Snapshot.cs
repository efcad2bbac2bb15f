using System;
using System.Collections.Generic;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 快照: one stored reading of a DPC or APC, parsed from its text record
    /// "...:F:&lt;CMD&gt;:name:time[:24V]:measure:value:unit:source:value:unit" (the time may hold colons).
    /// </summary>
    public class Snapshot
    {
        /// <summary>
        /// The value text the instruments send for a reading out of range.
        /// </summary>
        public const string OVERFLOW = "-----";

        public string Name = string.Empty;
        public string Time = string.Empty;
        public string dc24V = string.Empty;
        public string Measure = string.Empty;
        public string MeasureValue = string.Empty;
        public string MeasureUnit = string.Empty;
        public string Source = string.Empty;
        public string SourceValue = string.Empty;
        public string SourceUnit = string.Empty;

        /// <summary>
        /// DPC "255:R:SNAPSHOT:n" reply, with the 24 V loop supply state.
        /// </summary>
        public static bool TryParseDpc(string text, out Snapshot snap)
        {
            return TryParse(text, "SNAPSHOT", true, out snap);
        }

        /// <summary>
        /// APC firmware 1.x (low pressure module) "OSNAPFILE" reply: no 24 V field.
        /// </summary>
        public static bool TryParseApcLPM(string text, out Snapshot snap)
        {
            return TryParse(text, "OSNAPFILE", false, out snap);
        }

        /// <summary>
        /// APC (high pressure module) "OSNAPFILE" reply, with the 24 V field.
        /// </summary>
        public static bool TryParseApcHPM(string text, out Snapshot snap)
        {
            return TryParse(text, "OSNAPFILE", true, out snap);
        }

        private static bool TryParse(string text, string command, bool with24V, out Snapshot snap)
        {
            snap = new Snapshot();
            string echo = "F:" + command + ":";
            int at = text == null ? -1 : text.IndexOf(echo, StringComparison.Ordinal);
            if (at < 0)
                return false;
            string record = text.Substring(at + echo.Length).Replace("\0", string.Empty);
            int done = record.IndexOf("DONE", StringComparison.Ordinal);
            if (done >= 0)
                record = record.Substring(0, done);
            List<string> fields = new List<string>(record.Trim().Split(':'));
            int count = with24V ? 9 : 8;
            if (fields.Count < count)
                return false;
            // Colons beyond the record's own separators belong to the time (e.g. 12:30:05).
            int extra = fields.Count - count;
            snap.Name = fields[0];
            snap.Time = string.Join(":", fields.GetRange(1, extra + 1));
            fields.RemoveRange(0, extra + 2);
            if (with24V)
            {
                snap.dc24V = fields[0];
                fields.RemoveAt(0);
            }
            snap.Measure = fields[0];
            snap.MeasureValue = fields[1];
            snap.MeasureUnit = fields[2];
            snap.Source = fields[3];
            snap.SourceValue = fields[4];
            snap.SourceUnit = fields[5];
            return true;
        }
    }
}
