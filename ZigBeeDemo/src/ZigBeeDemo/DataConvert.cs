/*
 * Numeric helpers for reading device text as doubles and for choosing how many decimal places a
 * pressure value gets. GetDigit converts a range into the display unit and passes the larger bound
 * magnitude to GetDigits. The count that GetDigits returns is meant to be used as the decimal
 * count for RoundToString.
 */
using System;
using System.Linq;
using System.Globalization;
using MeterERP;

namespace ZigBeeDemo
{
    public class DataConvert
    {
        /// <summary>
        /// Null or empty text returns false with value 0. Other text is parsed with invariant
        /// culture and NumberStyles.Any, so "1,234.5" gives 1234.5.
        /// </summary>
        public static bool ICStringToDouble(string icStr, out double value)
        {
            value = 0;
            if (String.IsNullOrEmpty(icStr))
                return false;
            else
            {
                return Double.TryParse(icStr, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
            }
        }

        static readonly double[] _roundLimit = new double[] {
            10,100,1000,10000,100000,1000000,
            10000000,100000000,1000000000 };

        public static int GetDigit(PressureRange range, string unit, int length)
        {
            // Both bounds are truncated to int after conversion. For example, a range of -100..250
            // gives 250, and with length 5 that yields 2 decimals.
            int pMin = (int)PressureConvert.TransferUnitByString(range.Down, range.Unit, unit);
            int pMax = (int)PressureConvert.TransferUnitByString(range.Up, range.Unit, unit);
            double max = Math.Max(Math.Abs(pMin), Math.Abs(pMax));
            return GetDigits(max, length);
        }
        public static string RoundToString(double value, int length)
        {
            return Math.Round(value, length).ToString("F" + length);
            
        }
        /// <summary>
        /// Get digits of a value according to the max digit
        /// </summary>
        /// <param name="value"></param>
        /// <param name="length">keep 'length' digit after rounndto number</param>
        /// <returns></returns>
        public static int GetDigits(double value, int length)
        {
            // Decimals are length minus the integer digit count, floored at 0. For example, 123.4
            // with length 5 is first under 1000 at index 2, so it has 3 digits and gets 2
            // decimals. Values of 1e9 or more get 0.
            int digit = -1;
            double res = Math.Abs(value);
            for (int i = 0; i < _roundLimit.Length; i++)
            {
                if (res < _roundLimit[i])
                {
                    digit = i + 1;
                    break;
                }
            }
            if (digit < 0)
                digit = 0;
            else
                digit = length - digit;
            if (digit < 0)
                digit = 0;
            return digit;
        }
    }
}
