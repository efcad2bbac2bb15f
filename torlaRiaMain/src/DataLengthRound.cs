/*
 * Works out how many decimal places a value should keep so that its integer digits plus its
 * decimals fill a given total length, and rounds or formats it to match. The plain-value GetDigits
 * holds the core rule. Round and RoundToString apply it to a single value. The PressureRange
 * overloads apply it to the larger magnitude of a range's bounds, so every value shown for that
 * range gets the same number of decimals. GetResolution turns a decimal count into the matching
 * step size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Domain.Mechanics;
namespace torlaRia.Main
{
    public class DataLengthRound
    {
        /// <summary>
        /// Holds powers of ten from 10 to 1e9, so the first limit a magnitude is below, at index i,
        /// means it has i + 1 integer digits.
        /// </summary>
        private static readonly double[] _roundLimit = new double[] { 10d, 100d, 1000d, 10000d, 100000d, 1000000d, 10000000d, 100000000d, 1000000000d };

        public static double Round(double value, int length)
        {
            // A length of zero or less turns rounding off and returns the value unchanged.
            if (length <= 0)
                return value;

            int digits = GetDigits(value, length);

            return Math.Round(value, digits);
        }

        public static string RoundToString(double value, int length)
        {
            // Formatting with "F" pads with trailing zeros. For 2.5 with length 5, digits is 4 and
            // the text is "2.5000" in the current culture's format.
            if (length <= 0)
                return value.ToString();

            int digits = GetDigits(value, length);
            return Math.Round(value, digits).ToString("F" + digits.ToString());
        }

        public static int GetDigits(PressureRange range,int targetUnitId, int dataLength)
        {
            // A unit id of -1 keeps the range in its own unit, with no conversion.
            if (targetUnitId.Equals(-1))
                return GetDigits(Math.Max(Math.Abs(range.LowerValue), Math.Abs(range.UpperValue)), dataLength);
            PressureRange tragetUnit = range.ToUnit(Selbera.Domain.Unit.Parse(targetUnitId));
            return GetDigits(Math.Max(Math.Abs(tragetUnit.LowerValue), Math.Abs(tragetUnit.UpperValue)), dataLength);
        }
        
        public static int GetDigits(System.Collections.Generic.List<PressureRange> range,Pressure pressure, int dataLength)
        {
            try
            {
                // Every range is converted to the pressure's unit and sorted by ascending upper
                // bound. The first range that contains the value therefore has the smallest upper
                // bound. OrderBy is deferred, so the conversion runs again for Last.
                var pressureRanges = range.Select(t => t.ToUnit(pressure.Unit)).OrderBy(u => u.UpperValue);
                foreach (var item in pressureRanges)
                {
                    if (pressure.Value >= item.LowerValue && pressure.Value <= item.UpperValue)
                        return CalDigits(pressure, dataLength, item);
                }
                // If no range contains the value, the range with the largest upper bound is used.
                return CalDigits(pressure, dataLength, pressureRanges.Last());
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                // Any failure, such as an empty list making Last throw, is logged and gives a
                // fallback of 4 decimals.
                return 4;
            }
        }

        /// <summary>
        /// The decimal count comes only from the larger magnitude of the range bounds, not from the
        /// pressure value itself.
        /// </summary>
        private static int CalDigits(Pressure pressure, int dataLength, PressureRange item)
        {
            if (pressure.Unit.Value.Equals(-1))
                return GetDigits(Math.Max(Math.Abs(item.LowerValue), Math.Abs(item.UpperValue)), dataLength);
            return GetDigits(Math.Max(Math.Abs(item.LowerValue), Math.Abs(item.UpperValue)), dataLength);
        }

        /// <summary>
        /// 根据待处理数据的大小，判断出目标的有效数位
        /// </summary>
        /// <param name="value">待处理数据</param>
        /// <param name="length">有效长度</param>
        /// <returns>有效数位</returns>
        public static int GetDigits(double value, int length)
        {
            // Stays -1 only when the magnitude is 1e9 or more, or NaN, since no limit is then
            // greater. That case ends as 0 decimals.
            int digits = -1;

            double val = Math.Abs(value);
            for (int i = 0; i < _roundLimit.Length; i++)
            {
                if (val < _roundLimit[i])
                {
                    // Example: 123.4 is first below 1000 at i = 2, so it has 3 integer digits, and
                    // with length 5 the result is 2 decimals. Any value below 10, including 0.5,
                    // counts as 1 integer digit.
                    digits = i + 1;
                    break;
                }
            }
            if (digits < 0)
                digits = 0;
            else
                digits = length - digits;
            // When the integer digits already exceed the length, as with 123456 and length 4, the
            // result is clamped to 0 rather than going negative.
            if (digits < 0)
                digits = 0;
            return digits;
        }

        [Obsolete("USR001 于 20190606：逻辑错误。传入 0.075 返回了 2，应返回 3。弃用此方法，使用 Cal2.Util.DecimalDigitsRound.GetDataDigits() 方法代替。", true)]
        public static int GetDigits(double value)
        {
            double val = Math.Abs(value);
            if (val == 0)
                return 0;
            int digits = 0;
            while (true)
            {
                if (val >= 1)
                    break;
                digits += 1;
                val *= 10d;
            }
            return digits;
        }

        /// <summary>
        /// 根据保留小数位数来得到分辨率
        /// </summary>
        /// <param name="length">保留小数位数</param>
        public static double GetResolution(int length)
        {
            // Example: length 3 gives 0.001, and length 0 gives 1. A negative length also gives 1.
            if (length < 0)
                return 1;
            return Math.Pow(10d, -length);
        }
    }

}
