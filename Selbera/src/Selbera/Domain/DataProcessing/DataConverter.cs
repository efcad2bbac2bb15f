using System;
using System.Globalization;

namespace Selbera.Domain.DataProcessing
{
    /// <summary>
    /// Byte and text conversions shared by the device libraries.
    /// The IC methods always use the invariant format (period decimal point), as torlaRia.Main.DataConverter
    /// of 006 does, so text written by one machine reads back the same on any other.
    /// The byte methods read and write the instruments' frames: isLittleEndian false (and the overloads
    /// without it) means the most significant byte comes first.
    /// </summary>
    public static class DataConverter
    {
        #region IC strings

        public static bool ICStringToInt32(string icStr, out int value)
        {
            value = 0;
            if (string.IsNullOrEmpty(icStr))
            {
                return false;
            }
            return Int32.TryParse(icStr, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value);
        }

        /// <summary>The number, or 0 when the text is not one.</summary>
        public static int ICStringToInt32(string icStr)
        {
            int value;
            ICStringToInt32(icStr, out value);
            return value;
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

        /// <summary>The number, or 0 when the text is not one.</summary>
        public static double ICStringToDouble(string icStr)
        {
            double value;
            ICStringToDouble(icStr, out value);
            return value;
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

        /// <summary>The number, or 0 when the text is not one.</summary>
        public static decimal ICStringToDecimal(string icStr)
        {
            decimal value;
            ICStringToDecimal(icStr, out value);
            return value;
        }

        /// <summary>The date and time in the invariant format, or DateTime.MinValue when the text is not one.</summary>
        public static DateTime ICStringToDateTime(string icStr)
        {
            DateTime value;
            if (string.IsNullOrEmpty(icStr) || !DateTime.TryParse(icStr.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return DateTime.MinValue;
            return value;
        }

        public static string FloatToICString(float valueD)
        {
            return valueD.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string DoubleToICString(double valueD)
        {
            return valueD.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>The value with exactly digits decimals (rounded half away from zero).</summary>
        public static string DoubleToICString(double valueD, int digits)
        {
            return Math.Round(valueD, digits, MidpointRounding.AwayFromZero).ToString("F" + digits, CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string DecimalToICString(decimal valueM)
        {
            return valueM.ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>The number (invariant culture), or 0 when the text is not one.</summary>
        public static double ValueToDouble(string value)
        {
            return ICStringToDouble(value == null ? null : value.Trim());
        }

        /// <summary>The number (invariant culture), or 0 when the text is not one.</summary>
        public static decimal ToDecimal(string value)
        {
            return ICStringToDecimal(value == null ? null : value.Trim());
        }

        #endregion

        #region Rounding

        public static double Round(double value, int digits)
        {
            return Math.Round(value, digits);
        }

        public static double RoundDouble(double value, int digits)
        {
            return Round(value, digits);
        }

        /// <summary>四舍五入: halves round away from zero.</summary>
        public static double Round45(double value, int digits)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        #endregion

        #region Time

        public static double DividBy1000(double value)
        {
            return value / 1000;
        }

        /// <summary>Seconds since 1970-01-01 UTC as local time.</summary>
        public static DateTime ToDateTime(this double unixSeconds)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixSeconds).ToLocalTime();
        }

        #endregion

        #region Bytes

        /// <summary>A copy of data[offset .. offset+count) in reverse order.</summary>
        public static byte[] ByteReverse(byte[] data, int offset, int count)
        {
            byte[] result = new byte[count];
            for (int i = 0; i < count; i++)
                result[i] = data[offset + count - 1 - i];
            return result;
        }

        /// <summary>count bytes from offset in the machine's order (BitConverter), from the frame order given.</summary>
        private static byte[] Take(byte[] data, int offset, int count, bool isLittleEndian)
        {
            if (isLittleEndian == BitConverter.IsLittleEndian)
            {
                byte[] result = new byte[count];
                Array.Copy(data, offset, result, 0, count);
                return result;
            }
            return ByteReverse(data, offset, count);
        }

        private static byte[] Order(byte[] bytes, bool isLittleEndian)
        {
            if (isLittleEndian != BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return bytes;
        }

        public static float ToSingle(byte[] data, int offset)
        {
            return ToSingle(data, offset, false);
        }

        public static float ToSingle(byte[] data, int offset, bool isLittleEndian)
        {
            return BitConverter.ToSingle(Take(data, offset, 4, isLittleEndian), 0);
        }

        public static short ToInt16(byte[] data, int offset, bool isLittleEndian)
        {
            return BitConverter.ToInt16(Take(data, offset, 2, isLittleEndian), 0);
        }

        public static ushort ToUInt16(byte[] data, int offset, bool isLittleEndian)
        {
            return BitConverter.ToUInt16(Take(data, offset, 2, isLittleEndian), 0);
        }

        public static int ToInt32(byte[] data, int offset, bool isLittleEndian)
        {
            return BitConverter.ToInt32(Take(data, offset, 4, isLittleEndian), 0);
        }

        public static uint ToUInt32(byte[] data, int offset, bool isLittleEndian)
        {
            return BitConverter.ToUInt32(Take(data, offset, 4, isLittleEndian), 0);
        }

        public static byte[] GetBytes(float value)
        {
            return GetBytes(value, false);
        }

        public static byte[] GetBytes(float value, bool isLittleEndian)
        {
            return Order(BitConverter.GetBytes(value), isLittleEndian);
        }

        public static byte[] GetBytes(double value, bool isLittleEndian)
        {
            return Order(BitConverter.GetBytes(value), isLittleEndian);
        }

        public static byte[] GetBytes(short value)
        {
            return GetBytes(value, false);
        }

        public static byte[] GetBytes(short value, bool isLittleEndian)
        {
            return Order(BitConverter.GetBytes(value), isLittleEndian);
        }

        public static byte[] GetBytes(ushort value)
        {
            return GetBytes(value, false);
        }

        public static byte[] GetBytes(ushort value, bool isLittleEndian)
        {
            return Order(BitConverter.GetBytes(value), isLittleEndian);
        }

        public static byte[] GetBytes(int value)
        {
            return GetBytes(value, false);
        }

        public static byte[] GetBytes(int value, bool isLittleEndian)
        {
            return Order(BitConverter.GetBytes(value), isLittleEndian);
        }

        public static byte[] GetBytes(uint value)
        {
            return GetBytes(value, false);
        }

        public static byte[] GetBytes(uint value, bool isLittleEndian)
        {
            return Order(BitConverter.GetBytes(value), isLittleEndian);
        }

        #endregion
    }
}
