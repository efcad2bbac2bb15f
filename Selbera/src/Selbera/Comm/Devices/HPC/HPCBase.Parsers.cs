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
            return new DateTime(d[0], d[1], d[2], t[0], t[1], t[2], DateTimeKind.Local);
        }

        /// <summary>A date reply as that day, or a time reply as that time of the local today.</summary>
        private static DateTime GetDateTimeFromLocal(string[] returnValue)
        {
            int[] f = ParseInts(returnValue[0], 3);
            if (f[0] > 31)
                return new DateTime(f[0], f[1], f[2], 0, 0, 0, DateTimeKind.Local);
            return DateTime.Today.Add(new TimeSpan(f[0], f[1], f[2]));
        }

        private static bool OpenCloseStateAnalyse(string[] returnValue, out OpenCloseState result)
        {
            result = returnValue[0] == "1" ? OpenCloseState.Open : returnValue[0] == "0" ? OpenCloseState.Close : OpenCloseState.Unknown;
            return result != OpenCloseState.Unknown;
        }

        private static bool CheckAnalyse(string[] returnValue, out CheckStata result)
        {
            result = returnValue[0] == "1" ? CheckStata.OK : returnValue[0] == "0" ? CheckStata.Fault : CheckStata.UnKnown;
            return result != CheckStata.UnKnown;
        }

        private static bool analyseInt32(string[] returnValue, out int result)
        {
            return int.TryParse(returnValue[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        private static bool analyseiVersion(string[] returnValue, out iVersion result)
        {
            result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);
            return result.Prefix.Length > 0 || result.MajorVersion > 0;
        }

        private static bool analysePressure(string[] returnValue, out Pressure result)
        {
            return HPCDataParser.GetPressure(returnValue, out result);
        }

        /// <summary>"&lt;value&gt;,&lt;unit id&gt;" pairs separated by ';'.</summary>
        private static bool analysePressures(string[] returnValue, out List<Pressure> result)
        {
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
            if (!HPCDataParser.GetPressure(new string[] { returnValue[0] }, out lower)
                || !HPCDataParser.GetPressure(new string[] { returnValue[1] }, out upper))
                return false;
            result = new PressureRange(lower.Value, upper.ToUnit(lower.Unit).Value, lower.Unit);
            return true;
        }

        private iResponse<PressureType> InnerGetPressureType(string cmd)
        {
            return OnExecute(HPCDataParser.GetPressureType, cmd);
        }

        /// <summary>The barometric pressure in kPa.</summary>
        private static bool atmosPressureAnalyse(string[] returnValue, out double result)
        {
            return iAnalyzer.ICStringToDouble(returnValue[0], out result);
        }

        private static bool DeviceIsShowMainFormAnalyse(string[] returnValue, out bool result)
        {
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
            return returnValue[0].Length > 0;
        }

        /// <summary>Total and free size of the SD card, comma-separated.</summary>
        private static bool GetSDSizeAnalyse(string[] returnValue, out List<string> result)
        {
            result = new List<string>(returnValue[0].Split(','));
            return result.Count >= 2;
        }
    }
}
