/*
 * Holds a named log of pressure entries and parses each log line into a timestamp, a primary
 * pressure value with a unit index, and a classified secondary value. CreateInstance takes the
 * time, primary and secondary fields as separate strings, trims and uppercases them, and works out
 * the primary unit first because the leakage case of the secondary value depends on it. iPGCFile
 * keeps parsed entries in Items, with Count as a separate field that Delete resets when it clears
 * the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using torlaRia.Main.Instrument.ApcInstrumentation;
using Selbera.Comm.Devices.Apc2;
namespace torlaRia.Main.Instrument.iPGCLogging
{
    public class iPGCFile
    {
        public string Name;
        public string Number;
        public string Scale;
        public int Count;

        /// <summary>
        /// Resets Count and empties Items but keeps Name, Number and Scale.
        /// </summary>
        public void Delete()
        {
            Count = 0;
            Items.Clear();
        }

        public List<iPGCData> Items = new List<iPGCData>();
    }

    public class iPGCData
    {
        public System.DateTime DataTime;
        public string PV = null;
        public int PRESUnitIndex = 0;
        public SecondaryVarType SVType;
        public string SV = null;
        public string SVUnit = null;

        public static iPGCData CreateInstance(string timeText, string pvText, string svText)
        {
            iPGCData result = new iPGCData();
            timeText = timeText.Trim().ToUpper();
            pvText = pvText.Trim().ToUpper();
            svText = svText.Trim().ToUpper();

            string pvUnit = string.Empty;

            // Drops the first five characters when the text is longer than five, then tries the
            // current culture and falls back to the exact two-digit-year pattern. If both fail,
            // DataTime is left at DateTime.MinValue.
            timeText = timeText.Remove(0, timeText.Length > 5 ? 5 : 0).Trim();
            if (!DateTime.TryParse(timeText, out result.DataTime))
            {
                DateTime.TryParseExact(timeText, "yy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result.DataTime);
            }

            // The unit starts at the first letter, so "101.3KPA" splits into unit "KPA" and value
            // "101.3". The unit is matched against each PRESUnit entry's Name or Alias in
            // uppercase; no match keeps index 0. Text with no letter leaves PV null and the unit
            // empty.
            for (int i = 0; i < pvText.Length; i++)
            {
                if (pvText[i] >= 'A' && pvText[i] <= 'Z')
                {
                    pvUnit = pvText.Substring(i, pvText.Length - i);

                    result.PV = pvText.Replace(pvUnit, string.Empty);
                    for (int j = 0; j < PRESUnit.Items.Length; j++)
                    {
                        if (pvUnit.Equals(PRESUnit.Items[j].Name.ToUpper()) || pvUnit.Equals(PRESUnit.Items[j].Alias.ToUpper()))
                        {
                            result.PRESUnitIndex = j;
                            break;
                        }
                    }
                    break;
                }
            }

            // Order decides overlaps: text containing "SW" is a limit switch whatever else it
            // holds, and any "OFF" in it reads as Open.
            if (svText.Contains("SW"))
            {
                result.SVType = SecondaryVarType.LimitSwitch;
                result.SV = svText.Contains("OFF") ? "Open" : "Closed";
                result.SVUnit = string.Empty;
            }
            else if (svText.Contains("MA"))
            {
                result.SVType = SecondaryVarType.mA;
                result.SV = svText.Replace("MA", string.Empty);
                result.SVUnit = "mA";
            }
            else if (svText.Contains("V"))
            {
                result.SVType = SecondaryVarType.Volts;
                result.SV = svText.Replace("V", string.Empty);
                result.SVUnit = "V";
            }
            else if (svText.Contains(pvUnit))
            {
                // An empty primary unit is contained in every string. So when the primary value
                // had no letters, any text reaching this branch is treated as leakage, in the unit
                // name at index 0.
                result.SVType = SecondaryVarType.Leakage;
                result.SV = svText.Replace(pvUnit, string.Empty);
                result.SVUnit = PRESUnit.Items[result.PRESUnitIndex].Name;
            }
            else
            {
                // Anything else is read as a temperature, with trailing '?' and '℃' characters
                // removed.
                result.SVType = SecondaryVarType.Temperature;
                svText = svText.TrimEnd(new[] { '?', '℃' });
                result.SV = svText;
                result.SVUnit = "degC";
            }
            return result;
        }
    }
}
