/*
 * Holds HPC reply parsers as static AnalyseReturnValueHandler<T> delegate fields, so they can be
 * passed directly to OnExecute and reused by HPCBase's analyse methods. Each reads only
 * returnValue[0] and returns false when the text does not fit. Most first set result to a fallback
 * such as Empty or an unknown member. Numeric enum replies share ParseNumber, which accepts only
 * defined members.
 */
using System;
using System.Globalization;
using Selbera.Comm.Data.Common;
using Selbera.Domain;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Parsers of the HPC's one-line replies, as handlers (reply formats: stubs/devices/README.md, "HPC"):
    /// a pressure is "&lt;value&gt;,&lt;unit id&gt;", a unit its id, a state or flag a number, the control mode its
    /// SCPI keyword (MEASure, CONTrol, VENT).
    /// </summary>
    public static class HPCDataParser
    {
        public static readonly AnalyseReturnValueHandler<Pressure> GetPressure = (string[] returnValue, out Pressure result) =>
        {
            // Needs at least two fields, and extra fields are ignored. The unit id is not checked
            // against Unit.unknown here, unlike in GetPressureUnit. On failure result stays
            // Pressure.Empty.
            result = Pressure.Empty;
            string[] fields = returnValue[0].Split(',');
            double value;
            int unitId;
            if (fields.Length < 2 || !iAnalyzer.ICStringToDouble(fields[0], out value)
                || !int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out unitId))
                return false;
            result = new Pressure(value, PressureUnit.Parse(unitId));
            return true;
        };

        public static readonly AnalyseReturnValueHandler<Unit> GetPressureUnit = (string[] returnValue, out Unit result) =>
        {
            int unitId;
            result = Unit.unknown;
            if (!int.TryParse(returnValue[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out unitId))
                return false;
            result = PressureUnit.Parse(unitId);
            // An id that PressureUnit.Parse maps to Unit.unknown counts as a failure.
            return result != Unit.unknown;
        };

        public static readonly AnalyseReturnValueHandler<PressureType> GetPressureType = (string[] returnValue, out PressureType result) =>
        {
            return ParseNumber(returnValue[0], PressureType.Unknown, out result);
        };

        public static readonly AnalyseReturnValueHandler<bool> GetBool = (string[] returnValue, out bool result) =>
        {
            // "1" gives true and "0" gives false. Any other text also leaves result false but
            // returns false, so callers must check the return value to tell "0" from a bad reply.
            result = returnValue[0] == "1";
            return result || returnValue[0] == "0";
        };

        public static readonly AnalyseReturnValueHandler<OnOFFLineState> GetOnOFFLineState = (string[] returnValue, out OnOFFLineState result) =>
        {
            return ParseNumber(returnValue[0], OnOFFLineState.unknown, out result);
        };

        public static readonly AnalyseReturnValueHandler<PressureStableState> GetPressureStableState = (string[] returnValue, out PressureStableState result) =>
        {
            return ParseNumber(returnValue[0], PressureStableState.UnKnown, out result);
        };

        public static readonly AnalyseReturnValueHandler<PressureControlMode> GetPressureControlMode = (string[] returnValue, out PressureControlMode result) =>
        {
            // The reply is trimmed and upper-cased, so short and long SCPI forms match in any
            // case; for example "meas" and "MEASure" both give Measure.
            switch (returnValue[0].Trim().ToUpperInvariant())
            {
                case "MEAS":
                case "MEASURE":
                    result = PressureControlMode.Measure;
                    return true;
                case "CONT":
                case "CONTROL":
                    result = PressureControlMode.Control;
                    return true;
                case "VENT":
                    result = PressureControlMode.Vent;
                    return true;
                default:
                    result = PressureControlMode.Unknown;
                    return false;
            }
        };

        public static readonly AnalyseReturnValueHandler<PressureRateType> GetPressureRateType = (string[] returnValue, out PressureRateType result) =>
        {
            // With ignoreCase true, member names match in any case. As Enum.TryParse does, it also
            // accepts numeric text, including numbers that have no defined member.
            return Enum.TryParse(returnValue[0].Trim(), true, out result);
        };

        public static readonly AnalyseReturnValueHandler<double> GetDouble = (string[] returnValue, out double result) =>
        {
            return iAnalyzer.ICStringToDouble(returnValue[0], out result);
        };

        /// <summary>
        /// "&lt;mode&gt;,&lt;stable&gt;,&lt;busy&gt;,&lt;error&gt;" (numbers) then 16 pressures in kPa, the first the current
        /// pressure and the second the target.
        /// </summary>
        public static readonly AnalyseReturnValueHandler<PressureControllerData_AllData> GetPressureControllerDatas_AllData = (string[] returnValue, out PressureControllerData_AllData result) =>
        {
            result = PressureControllerData_AllData.Empty;
            string[] fields = returnValue[0].Split(',');
            int mode, stable, busy, error;
            double current, target;
            // At least 20 fields are required (four flags and 16 pressures), but only the first
            // six are read. Busy and error are true for any non-zero number.
            if (fields.Length < 20
                || !int.TryParse(fields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out mode)
                || !int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out stable)
                || !int.TryParse(fields[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out busy)
                || !int.TryParse(fields[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out error)
                || !iAnalyzer.ICStringToDouble(fields[4], out current)
                || !iAnalyzer.ICStringToDouble(fields[5], out target))
                return false;
            // mode and stable are cast straight to their enums, without the defined-member check
            // that ParseNumber makes.
            result.ControlMode = (PressureControlMode)mode;
            result.StableState = (PressureStableState)stable;
            result.IsBusy = busy != 0;
            result.IsError = error != 0;
            // Both pressures are tagged kPa because the reply carries no unit id.
            result.CurrentPressure = new Pressure(current, PressureUnit.kPa);
            result.TargetPressure = new Pressure(target, PressureUnit.kPa);
            return true;
        };

        private static bool ParseNumber<TEnum>(string text, TEnum unknown, out TEnum result) where TEnum : struct
        {
            int number;
            result = unknown;
            // The text is trimmed and must be a defined value of TEnum. For example, "2" yields
            // the member numbered 2 if one exists, while an undefined number leaves result at
            // unknown and returns false.
            if (!int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                || !Enum.IsDefined(typeof(TEnum), number))
                return false;
            result = (TEnum)Enum.ToObject(typeof(TEnum), number);
            return true;
        }
    }
}
