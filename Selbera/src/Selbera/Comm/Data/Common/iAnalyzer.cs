using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// Helpers that read the fields of the instruments' replies (IC: invariant culture).
    /// </summary>
    public static class iAnalyzer
    {
        private static readonly Regex VersionPattern = new Regex(@"[Vv]?(\d+)\.(\d+)(?:\.(\d+))?(?:\.(\d+))?\s*$");

        public static bool ICStringToDouble(string icStr, out double value)
        {
            return DataConverter.ICStringToDouble(icStr, out value);
        }

        public static string DoubleToICString(double value)
        {
            return DataConverter.DoubleToICString(value);
        }

        public static string ICDoubleToString(double value)
        {
            return DoubleToICString(value);
        }

        /// <summary>The whole number in the text, or defaultValue when it is not one.</summary>
        public static int GetIntValue(string text, int defaultValue)
        {
            int value;
            if (string.IsNullOrEmpty(text) || !int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return defaultValue;
            return value;
        }

        public static double Round(double value, int digits)
        {
            return DataConverter.Round45(value, digits);
        }

        /// <summary>
        /// A duration as "[d.]hh:mm:ss" or as a number of seconds.
        /// </summary>
        public static bool Timing(string text, out TimeSpan span)
        {
            span = TimeSpan.Zero;
            if (string.IsNullOrEmpty(text))
                return false;
            string s = text.Trim();
            if (s.Contains(":"))
                return TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out span);
            double seconds;
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                return false;
            span = TimeSpan.FromSeconds(seconds);
            return true;
        }

        /// <summary>
        /// Reads a version reply "&lt;prefix&gt; V&lt;major&gt;.&lt;minor&gt;[.&lt;build&gt;[.&lt;revision&gt;]]", e.g.
        /// "HPC-LLP V1.2.3". Without version numbers the whole text is the prefix.
        /// </summary>
        public static iVersion CSTVersionToiVersion(string text)
        {
            iVersion version = new iVersion();
            if (string.IsNullOrEmpty(text))
                return version;
            string s = text.Trim().Trim('"').Trim();
            Match m = VersionPattern.Match(s);
            if (!m.Success)
            {
                version.Prefix = s;
                return version;
            }
            version.Prefix = s.Substring(0, m.Index).Trim(' ', '_', '-', ',', ':');
            version.MajorVersion = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            version.MinorVersion = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
            if (m.Groups[3].Success)
                version.BuildNumber = int.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
            if (m.Groups[4].Success)
                version.Revision = int.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture);
            return version;
        }

        /// <summary>The value in unit from, expressed in unit to.</summary>
        public static double ConvertTemperatureValue(double value, Unit from, Unit to)
        {
            return UnitConverter.Transfer(value, from, to);
        }
    }
}
