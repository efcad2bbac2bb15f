using Selbera.Domain.DataProcessing;

namespace Selbera.Core.Extensions
{
    /// <summary>
    /// Extension methods the DPS-EX console of 006 calls on strings and numbers, written from their callers.
    /// </summary>
    public static class ValueExtensions
    {
        /// <summary>string.Format with the text as format.</summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>The value rounded to digits decimals (DataConverter.Round).</summary>
        public static double Round(this double value, int digits)
        {
            return DataConverter.Round(value, digits);
        }
    }
}
