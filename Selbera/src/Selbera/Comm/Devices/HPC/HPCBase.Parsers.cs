/*
 * Turns HPC reply text into typed values. Each analyse method matches the handler shape (string[]
 * returnValue, out T result) and returns whether the reply was usable. Each reads only
 * returnValue[0], except analyzePressureRange, which needs two reply lines. Pressure and flag
 * parsing goes to HPCDataParser, and number and version text goes to iAnalyzer. On failure a
 * handler returns false, leaving result at an empty or default value or as a partly filled list.
 * ParseInts and MergeDateTime throw instead of returning false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.HPC;
using Selbera.Domain;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The HPC's reply parsers named by HPCBase's methods, written from their callers (reply formats:
    /// stubs/devices/README.md, "HPC"). Dates are "yyyy,M,d", times "H,m,s"; pressures
    /// "&lt;value&gt;,&lt;unit id&gt;"; flags and states numbers; lists comma-separated.
    /// </summary>
    public partial class HPCBase
    {
        /// <summary>
        /// Splits on commas, trims each field and parses the first count fields as
        /// invariant-culture integers. Extra fields are ignored. Unlike the handlers, it throws a
        /// FormatException when fewer than count fields arrive or when a field is not an integer.
        /// Example: "14, 5,0" with count 3 gives {14, 5, 0}.
        /// </summary>
        private static int[] ParseInts(string text, int count)
        {
            string[] fields = text.Split(',');
            if (fields.Length < count)
                throw new FormatException(text);
            int[] values = new int[count];
            for (int i = 0; i < count; i++)
                values[i] = int.Parse(fields[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            return values;
        }

        /// <summary>The device date and time from the SYSTem:DATE? and SYSTem:TIME? replies.</summary>
        private static DateTime MergeDateTime(string date, string time)
        {
            int[] d = ParseInts(date, 3);
            int[] t = ParseInts(time, 3);
            // The fields are read as year, month, day, then hour, minute, second. The DateTime
            // constructor throws for an impossible combination such as month 13 or hour 24, so a
            // bad reply surfaces here as an exception.
            return new DateTime(d[0], d[1], d[2], t[0], t[1], t[2], DateTimeKind.Local);
        }

        /// <summary>A date reply as that day, or a time reply as that time of the local today.</summary>
        private static DateTime GetDateTimeFromLocal(string[] returnValue)
        {
            int[] f = ParseInts(returnValue[0], 3);
            // A first field above 31 cannot be a day or an hour, so the reply is taken as a date
            // and returned at midnight. Otherwise the three fields are hour, minute and second
            // added to today: "14,30,0" gives today at 14:30:00.
            if (f[0] > 31)
                return new DateTime(f[0], f[1], f[2], 0, 0, 0, DateTimeKind.Local);
            return DateTime.Today.Add(new TimeSpan(f[0], f[1], f[2]));
        }

        private static bool OpenCloseStateAnalyse(string[] returnValue, out OpenCloseState result)
        {
            // The reply is compared exactly, without trimming. "1" is Open, "0" is Close, and
            // anything else, including " 1", is Unknown and reported as unusable.
            result = returnValue[0] == "1" ? OpenCloseState.Open : returnValue[0] == "0" ? OpenCloseState.Close : OpenCloseState.Unknown;
            return result != OpenCloseState.Unknown;
        }

        private static bool CheckAnalyse(string[] returnValue, out CheckStata result)
        {
            // Uses the same exact "1"/"0" mapping as OpenCloseStateAnalyse, here to OK and Fault.
            result = returnValue[0] == "1" ? CheckStata.OK : returnValue[0] == "0" ? CheckStata.Fault : CheckStata.UnKnown;
            return result != CheckStata.UnKnown;
        }

        private static bool analyseInt32(string[] returnValue, out int result)
        {
            // Trims the reply and parses it with the invariant culture, so a leading sign is
            // accepted but a decimal point or thousands separator is not.
            return int.TryParse(returnValue[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        private static bool analyseiVersion(string[] returnValue, out iVersion result)
        {
            result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);
            // The version counts as read only when it has a non-empty prefix or a major number
            // above zero.
            return result.Prefix.Length > 0 || result.MajorVersion > 0;
        }

        private static bool analysePressure(string[] returnValue, out Pressure result)
        {
            return HPCDataParser.GetPressure(returnValue, out result);
        }

        /// <summary>"&lt;value&gt;,&lt;unit id&gt;" pairs separated by ';'.</summary>
        private static bool analysePressures(string[] returnValue, out List<Pressure> result)
        {
            // An empty reply splits into one empty item, which GetPressure rejects, so the call
            // fails instead of returning an empty list. On any bad item it returns false with the
            // pressures parsed before that item still in result.
            result = new List<Pressure>();
            foreach (string item in returnValue[0].Split(';'))
            {
                Pressure p;
                if (!HPCDataParser.GetPressure(new string[] { item }, out p))
                    return false;
                result.Add(p);
            }
            return true;
        }

        /// <summary>The lower and the upper bound, one pressure reply each.</summary>
        private static bool analyzePressureRange(string[] returnValue, out PressureRange result)
        {
            Pressure lower, upper;
            result = PressureRange.Empty;
            // Expects two reply lines, lower bound first. The upper bound is converted into the
            // lower bound's unit so the range carries a single unit. On failure result stays
            // PressureRange.Empty.
            if (!HPCDataParser.GetPressure(new string[] { returnValue[0] }, out lower)
                || !HPCDataParser.GetPressure(new string[] { returnValue[1] }, out upper))
                return false;
            result = new PressureRange(lower.Value, upper.ToUnit(lower.Unit).Value, lower.Unit);
            return true;
        }

        private iResponse<PressureType> InnerGetPressureType(string cmd)
        {
            // Runs cmd through OnExecute with HPCDataParser.GetPressureType, so the reply succeeds
            // only when its number is a defined PressureType.
            return OnExecute(HPCDataParser.GetPressureType, cmd);
        }

        /// <summary>The barometric pressure in kPa.</summary>
        private static bool atmosPressureAnalyse(string[] returnValue, out double result)
        {
            return iAnalyzer.ICStringToDouble(returnValue[0], out result);
        }

        private static bool DeviceIsShowMainFormAnalyse(string[] returnValue, out bool result)
        {
            // Only an exact "1" or "0" is accepted.
            return HPCDataParser.GetBool(returnValue, out result);
        }

        /// <summary>*HELP? answers 1 when the device knows a command matching the pattern.</summary>
        private static bool IsSupportedCommandAnalyse(string[] returnValue, out bool result)
        {
            return HPCDataParser.GetBool(returnValue, out result);
        }

        /// <summary>The readings of every module, comma-separated.</summary>
        private static bool allModuleValueAnalyse(string[] returnValue, out List<string> result)
        {
            result = new List<string>(returnValue[0].Split(','));
            // result is filled before the length check, so an empty reply returns false with a
            // list holding one empty string.
            return returnValue[0].Length > 0;
        }

        /// <summary>Total and free size of the SD card, comma-separated.</summary>
        private static bool GetSDSizeAnalyse(string[] returnValue, out List<string> result)
        {
            result = new List<string>(returnValue[0].Split(','));
            // Two or more fields pass. Only the count is checked, not whether the fields are
            // numbers.
            return result.Count >= 2;
        }

        /// <summary>
        /// The user barometer calibration: "&lt;standard 1&gt;,&lt;reading 1&gt;,&lt;standard 2&gt;,&lt;reading 2&gt;,&lt;yyyy&gt;,&lt;M&gt;,&lt;d&gt;".
        /// </summary>
        private static bool pneumaticCalDataAnalyse(string[] returnValue, out CalibrationDataStruct result)
        {
            result = default(CalibrationDataStruct);
            string[] fields = returnValue[0].Split(',');
            double s1, r1, s2, r2;
            ushort year, month, day;
            // Exactly seven fields are required. The first four must parse through
            // iAnalyzer.ICStringToDouble and the date parts must fit a ushort. On any failure
            // result stays default.
            if (fields.Length != 7 || !iAnalyzer.ICStringToDouble(fields[0], out s1) || !iAnalyzer.ICStringToDouble(fields[1], out r1)
                || !iAnalyzer.ICStringToDouble(fields[2], out s2) || !iAnalyzer.ICStringToDouble(fields[3], out r2)
                || !ushort.TryParse(fields[4], out year) || !ushort.TryParse(fields[5], out month) || !ushort.TryParse(fields[6], out day))
                return false;
            // Standards and readings are stored in matching order, so ListStands[i] pairs with
            // ListPoints[i].
            result.PointCount = 2;
            result.ListStands = new List<double> { s1, s2 };
            result.ListPoints = new List<double> { r1, r2 };
            result.Year = year;
            result.Month = month;
            result.Day = day;
            return true;
        }

        /// <summary>
        /// One module a ';'-separated record: "&lt;index&gt;,&lt;name&gt;,&lt;serial number&gt;,&lt;lower&gt;,&lt;upper&gt;,&lt;unit id&gt;".
        /// </summary>
        private static bool allModuleInfosAnalyse(string[] returnValue, out List<ModuleDetails> result)
        {
            result = new List<ModuleDetails>();
            // Empty entries are dropped, so a trailing ';' is harmless and an empty reply gives an
            // empty list with true. One malformed record fails the whole call, leaving the earlier
            // modules in result.
            foreach (string record in returnValue[0].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = record.Split(',');
                int index, unitId;
                double lower, upper;
                // Fields past the sixth are ignored. The name and serial number are taken as they
                // stand, so a comma inside either shifts the later fields and fails the numeric
                // checks.
                if (f.Length < 6 || !int.TryParse(f[0], out index) || !iAnalyzer.ICStringToDouble(f[3], out lower)
                    || !iAnalyzer.ICStringToDouble(f[4], out upper) || !int.TryParse(f[5], out unitId))
                    return false;
                result.Add(new ModuleDetails { Index = index, Name = f[1], SerialNumber = f[2], Range = new PressureRange(lower, upper, PressureUnit.Parse(unitId)) });
            }
            return true;
        }

        /// <summary>
        /// One module type a ';'-separated record: "&lt;name&gt;,&lt;lower&gt;,&lt;upper&gt;,&lt;unit id&gt;".
        /// </summary>
        private static bool moduleRangeLimitsNewAnalyse(string[] returnValue, out List<ModuleRangeLimitsNew> result)
        {
            result = new List<ModuleRangeLimitsNew>();
            // Uses the same splitting rules as allModuleInfosAnalyse: empty records are skipped,
            // and any bad record ends the call with false.
            foreach (string record in returnValue[0].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = record.Split(',');
                double lower, upper;
                int unitId;
                if (f.Length < 4 || !iAnalyzer.ICStringToDouble(f[1], out lower) || !iAnalyzer.ICStringToDouble(f[2], out upper)
                    || !int.TryParse(f[3], out unitId))
                    return false;
                result.Add(new ModuleRangeLimitsNew { Name = f[0], Range = new PressureRange(lower, upper, PressureUnit.Parse(unitId)) });
            }
            return true;
        }

        /// <summary>
        /// The same reply as moduleRangeLimitsNewAnalyse, each range in kPa.
        /// </summary>
        private static bool moduleRangeLimitsAnalyse(string[] returnValue, out List<ModuleRangeLimits> result)
        {
            List<ModuleRangeLimitsNew> limits;
            result = new List<ModuleRangeLimits>();
            // On failure result is an empty list, not the partial list that
            // moduleRangeLimitsNewAnalyse built.
            if (!moduleRangeLimitsNewAnalyse(returnValue, out limits))
                return false;
            foreach (ModuleRangeLimitsNew limit in limits)
            {
                // Each range is converted to kPa before its bounds are copied, because Lower and
                // Upper carry no unit of their own.
                PressureRange kPa = limit.Range.ToUnit(PressureUnit.kPa);
                result.Add(new ModuleRangeLimits { Name = limit.Name, Lower = kPa.LowerValue, Upper = kPa.UpperValue });
            }
            return true;
        }
    }
}
