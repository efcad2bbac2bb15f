/*
 * Converts numbers to and from text in a culture-independent way, and turns database field objects
 * into strings and numbers. The string parsers return false with 0 for null or empty input and
 * otherwise parse with invariant rules. The object parsers first pass the object through
 * ObjectToString and then parse it with the current culture. The remaining members forward to the
 * external converter of the same name, so callers can use this one class.
 */
using System;
using System.Linq;
using System.Globalization;

namespace torlaRia.Main
{
    public class DataConverter
    {
        /// <summary>
        /// 将字符串转换为int，忽略国际化
        /// </summary>
        public static bool ICStringToInt32(string icStr, out int value)
        {
            value = 0;
            // Null or empty input fails before any parsing and leaves value at 0.
            if (string.IsNullOrEmpty(icStr))
            {
                return false;
            }
            // NumberStyles.Any accepts whitespace, signs, parentheses, thousands separators, a
            // currency symbol and an exponent, so "1,234" gives 1234 and "1e3" gives 1000. A
            // nonzero fraction such as "12.5" fails for an integer.
            return Int32.TryParse(icStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value);
        }

        public static bool ICStringToFloat(string icStr, out float value)
        {
            value = 0;
            if (string.IsNullOrEmpty(icStr))
            {
                return false;
            }
            // Because the rules are invariant, "1.5" gives 1.5 whatever the thread culture is,
            // while "1,5" reads the comma as a thousands separator and gives 15.
            return float.TryParse(icStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value);
        }

        public static bool ICStringToDouble(string icStr, out double value)
        {
            value = 0;
            if (string.IsNullOrEmpty(icStr))
            {
                return false;
            }
            return double.TryParse(icStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value);
        }

        public static bool ICStringToDecimal(string icStr, out decimal value)
        {
            value = 0;
            if (string.IsNullOrEmpty(icStr))
            {
                return false;
            }
            return decimal.TryParse(icStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value);
        }

        public static string Int32ToICString(int valueD)
        {
            // Invariant formatting always writes "." as the decimal point, so the text reads back
            // through the matching ICString parser.
            return valueD.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string FloatToICString(float valueD)
        {
            return valueD.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string DoubleToICString(double valueD)
        {
            return valueD.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string DoubleToICString(double valueD, int digits)
        {
            // The external converter applies the digit count when formatting.
            return Selbera.Domain.DataProcessing.DataConverter.DoubleToICString(valueD, digits);
        }

        public static string DecimalToICString(decimal valueM)
        {
            return valueM.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string ObjectToString(object obj)
        {
            // DBNull is how database readers report a null column. Both it and null become an
            // empty string, which the ObjectTo parsers then reject with 0.
            if (obj == null || obj is DBNull)
                return "";
            return obj.ToString();
        }

        public static bool ObjectToInt32(object obj, out int value)
        {
            value = 0;
            // Unlike ICStringToInt32, this parses with the current culture and the default integer
            // style, so "1,000" fails here.
            return Int32.TryParse(ObjectToString(obj),out value);
        }

        public static bool ObjectToDouble(object obj, out double value)
        {
            value = 0;
            // The decimal separator expected here depends on the current culture, so "1.5" may not
            // parse to 1.5 on every machine.
            return double.TryParse(ObjectToString(obj), out value);
        }

        public static bool ObjectToDecimal(object obj, out decimal value)
        {
            value = 0;
            return decimal.TryParse(ObjectToString(obj), out value);
        }

        // The members below are the library's (Selbera.Domain.DataProcessing.DataConverter), which 006's callers
        // reach under this class's name.
        public static decimal ICStringToDecimal(string icStr)
        {
            // This returns the value itself rather than a success flag, and the external method
            // decides what happens on bad input.
            return Selbera.Domain.DataProcessing.DataConverter.ICStringToDecimal(icStr);
        }

        public static decimal ToDecimal(string value)
        {
            return Selbera.Domain.DataProcessing.DataConverter.ToDecimal(value);
        }

        public static DateTime ICStringToDateTime(string icStr)
        {
            return Selbera.Domain.DataProcessing.DataConverter.ICStringToDateTime(icStr);
        }

        public static double Round(double value, int digits)
        {
            return Selbera.Domain.DataProcessing.DataConverter.Round(value, digits);
        }

        public static double RoundDouble(double value, int digits)
        {
            return Selbera.Domain.DataProcessing.DataConverter.RoundDouble(value, digits);
        }

        public static double Round45(double value, int digits)
        {
            return Selbera.Domain.DataProcessing.DataConverter.Round45(value, digits);
        }
    }
}
