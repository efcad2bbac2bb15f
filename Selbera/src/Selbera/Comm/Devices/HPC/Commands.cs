/*
 * Parses the HPC's electrical and HART replies into values, ranges and states. Each public parser
 * reads only the first element of the response array and relies on four helpers in SPC. ToCurrent
 * and ToVoltage wrap one number in a fixed unit, ToPair reads a lower and an upper bound, and
 * ToEnum maps a number to an enum member. On failure each parser returns false and leaves an
 * Empty, NaN or UnKnown result rather than an unset one.
 */
using System;
using System.Globalization;
using Selbera.Comm.Data.Common;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using HartProcessItem = Selbera.Comm.Data.HPC.HartProcessItem;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Reply parsers of the HPC's SCPI electrical and HART commands (reply formats:
    /// stubs/devices/README.md, "HPC").
    /// </summary>
    public static class Commands
    {
        public static class SPC
        {
            /// <summary>"&lt;value&gt;,&lt;unit text&gt;", e.g. "12.5,mA".</summary>
            public static bool GetMeasureValue(string[] response, out ValueAndUnit value)
            {
                // Number and unit come from the first two comma fields, and fields past the second
                // are ignored. The unit text is trimmed and kept as sent, while the number goes
                // through iAnalyzer.ICStringToDouble.
                value = ValueAndUnit.Empty;
                string[] fields = response[0].Split(',');
                double v;
                if (fields.Length < 2 || !iAnalyzer.ICStringToDouble(fields[0], out v))
                    return false;
                value = new ValueAndUnit(v, fields[1].Trim());
                return true;
            }

            public static bool GetOriginalMeasureValue(string[] response, out ValueAndUnit value)
            {
                // Reads the same "<value>,<unit>" format as GetMeasureValue.
                return GetMeasureValue(response, out value);
            }

            /// <summary>The current in mA.</summary>
            public static bool GetOriginalMeasureValue_mA(string[] response, out Current value)
            {
                return ToCurrent(response[0], out value);
            }

            /// <summary>The voltage in V.</summary>
            public static bool GetOriginalMeasureValue_V(string[] response, out Voltage value)
            {
                return ToVoltage(response[0], out value);
            }

            public static bool GetMeasureValue_CURRent(string[] response, out Current value)
            {
                return ToCurrent(response[0], out value);
            }

            public static bool GetMeasureValue_VOLTage(string[] response, out Voltage value)
            {
                return ToVoltage(response[0], out value);
            }

            /// <summary>The source current in mA.</summary>
            public static bool GetSourceCurrent(string[] response, out Current value)
            {
                return ToCurrent(response[0], out value);
            }

            /// <summary>"&lt;lower&gt;,&lt;upper&gt;" in V.</summary>
            public static bool GetMeasureValue_V_VoltageRange(string[] response, out VoltageRange range)
            {
                double lower, upper;
                // On failure the range keeps NaN bounds with Unit.unknown; on success both bounds
                // are taken as V.
                range = new VoltageRange(double.NaN, double.NaN, Unit.unknown);
                if (!ToPair(response[0], out lower, out upper))
                    return false;
                range = new VoltageRange(lower, upper, VoltageUnit.V);
                return true;
            }

            /// <summary>"&lt;lower&gt;,&lt;upper&gt;" in mA.</summary>
            public static bool GetMeasureValue_I_CurrentRange(string[] response, out CurrentRange range)
            {
                double lower, upper;
                // Same as the voltage range, with the bounds taken as mA on success.
                range = new CurrentRange(double.NaN, double.NaN, Unit.unknown);
                if (!ToPair(response[0], out lower, out upper))
                    return false;
                range = new CurrentRange(lower, upper, CurrentUnit.mA);
                return true;
            }

            /// <summary>The state as its number (0 off, 1 on, 2 overload, 3 busy).</summary>
            public static bool Get24VState(string[] response, out Power24VState state)
            {
                return ToEnum(response[0], Power24VState.UnKnown, out state);
            }

            /// <summary>The supply mode as its number.</summary>
            public static bool GetHartSupplyMode(string[] response, out PowerSupplyMode state)
            {
                return ToEnum(response[0], PowerSupplyMode.UnKnown, out state);
            }

            /// <summary>The process item as its number.</summary>
            public static bool GetHartProcess(string[] response, out HartProcessItem value)
            {
                return ToEnum(response[0], HartProcessItem.UnKnown, out value);
            }

            /// <summary>
            /// The unit is never read from the reply: the number is always taken as mA, so "4.2"
            /// becomes 4.2 mA.
            /// </summary>
            private static bool ToCurrent(string text, out Current value)
            {
                double v;
                value = Current.Empty;
                if (!iAnalyzer.ICStringToDouble(text, out v))
                    return false;
                value = new Current(v, CurrentUnit.mA);
                return true;
            }

            /// <summary>
            /// Works like ToCurrent but always in V.
            /// </summary>
            private static bool ToVoltage(string text, out Voltage value)
            {
                double v;
                value = Voltage.Empty;
                if (!iAnalyzer.ICStringToDouble(text, out v))
                    return false;
                value = new Voltage(v, VoltageUnit.V);
                return true;
            }

            /// <summary>
            /// Both bounds start as NaN, and the text needs at least two fields. Fields past the
            /// second are ignored, so "0,10,x" reads as 0 and 10.
            /// </summary>
            private static bool ToPair(string text, out double lower, out double upper)
            {
                string[] fields = text.Split(',');
                upper = double.NaN;
                lower = double.NaN;
                return fields.Length >= 2 && iAnalyzer.ICStringToDouble(fields[0], out lower) && iAnalyzer.ICStringToDouble(fields[1], out upper);
            }

            /// <summary>
            /// The trimmed text must be an invariant-culture integer that names a member of TEnum.
            /// For example, " 2 " for Power24VState becomes the overload state, while a number no
            /// member has fails. On failure, value stays the unknown member the caller passed.
            /// </summary>
            private static bool ToEnum<TEnum>(string text, TEnum unknown, out TEnum value) where TEnum : struct
            {
                int number;
                value = unknown;
                if (!int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                    || !Enum.IsDefined(typeof(TEnum), number))
                    return false;
                value = (TEnum)Enum.ToObject(typeof(TEnum), number);
                return true;
            }
        }
    }
}
