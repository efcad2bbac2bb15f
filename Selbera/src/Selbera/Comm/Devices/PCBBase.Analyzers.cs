/*
 * Turns instrument reply text into typed results such as temperature-control settings, channel
 * readings, ranges, voltages, resistances and value/unit pairs. Each parser reads only the first
 * string of the reply array and splits it on COMMA, or on SEMICOLON for the multi-part replies.
 * Numbers go through iAnalyzer.ICStringToDouble and unit codes through GetUnitByID. Every parser
 * reports success as a bool and hands back its result through an out parameter. The lambda
 * handlers are instance field initializers, so they can use only static members such as iAnalyzer,
 * COMMA, SEMICOLON and the unit types, never instance state.
 */
using System;
using System.Linq;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Instruments;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.PCB;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Mechanism;
using Selbera.Domain.PropertyValue;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        #region boxsetting
        /// <summary>
        /// Needs at least ten comma-separated fields, in this order: unit code, stability,
        /// stability duration, control deviation, percent of slew rate, slew rate, set-point-limit
        /// flag, range start, range end, control method, and an optional air valve flag. Only the
        /// unit is required. Any other field that fails to parse keeps the default from the
        /// ControllingTemperatureSettings constructor, and the method still returns true.
        /// </summary>
        private bool AnalyzerControllingTemperatureSettings(string[] returnValue, out ControllingTemperatureSettings options)
        {
            options = null;
            var values = returnValue[0].Split(COMMA);
            // With nine or fewer fields the method returns false and options stays null. Fields 0
            // to 9 are indexed below without further length checks.
            if (values.Length <= 9) return false;
            Unit unit = TemperatureUnit.unknown;
            options = new ControllingTemperatureSettings();
            // An unresolvable unit code returns false, but options has already been created, so
            // the caller receives a non-null, mostly empty object along with the false result.
            if (!GetUnitByID(values[0], out unit)) return false;
            options.Unit = unit;
            double temp;
            // Each temperature-valued field is built with the unit from field 0, so all of them
            // share one unit. Field 4, the percentage, is stored as a bare double.
            if (iAnalyzer.ICStringToDouble(values[1], out temp)) options.Stability = new Temperature(temp, unit);
            int time;
            if (int.TryParse(values[2], out time)) options.StabilityDurationTime = time;
            if (iAnalyzer.ICStringToDouble(values[3], out temp)) options.ControlDeviation = new Temperature(temp, unit);
            if (iAnalyzer.ICStringToDouble(values[4], out temp)) options.PercentOfSlewrate = temp;
            if (iAnalyzer.ICStringToDouble(values[5], out temp)) options.Slewrate = new Temperature(temp, unit);
            // The flag is true only for the exact text "1". Any other text, such as "true" or "
            // 1", gives false.
            options.EnabledSetPointLimit = values[6].Equals("1");
            double from, to;
            // The set-point range is assigned only when both of its ends parse. If either one
            // fails, SetPointRange keeps its default.
            if (iAnalyzer.ICStringToDouble(values[7], out from) && iAnalyzer.ICStringToDouble(values[8], out to)) options.SetPointRange = new TemperatureRange(from, to, unit);
            ControllingTemperatureMethod method;
            // Enum.TryParse accepts either a member name or a numeric string, so both "PID" style
            // names and numbers like "2" are taken. A numeric string outside the defined members
            // still parses successfully.
            if (Enum.TryParse(values[9], out method)) options.ControlMethod = method;
            // The eleventh field is optional, so shorter replies leave AirValueState at its
            // default.
            if (values.Length > 10) options.AirValueState = values[10].Equals("1");
            return true;
        }

        /// <summary>
        /// Expects "from,to,unitCode", for example "10,50,&lt;code&gt;". The unit is checked before
        /// the numbers, so a bad unit fails without any number being parsed.
        /// </summary>
        private bool AnalyzerTemperatureRange(string[] returnValue, out TemperatureRange range)
        {
            var values = returnValue[0].Split(COMMA);
            if (values.Length >= 3)
            {
                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(values[2], out unit))
                {
                    double from, to;
                    if (iAnalyzer.ICStringToDouble(values[0], out from) && iAnalyzer.ICStringToDouble(values[1], out to))
                    {
                        range = new TemperatureRange(from, to, unit);
                        return true;
                    }
                }
            }
            // On any failure the caller gets default(TemperatureRange) and false, never a
            // partially built range.
            range = default(TemperatureRange);
            return false;
        }
        #endregion

        #region Channel Data
        /// <summary>
        /// A short form of the temperature-control reply that carries only the unit, the method and
        /// the air valve state. Only the unit is required. Missing trailing fields leave their
        /// properties at the default rather than causing a failure.
        /// </summary>
        private bool AnalyzerControlingTemperatureSettings(string[] returnValue, out ControllingTemperatureSettings options)
        {
            options = null;
            var values = returnValue[0].Split(COMMA);
            if (values.Length < 1) return false;
            Unit unit = TemperatureUnit.unknown;
            // options is created before the unit check, so a false return from an unknown unit
            // still leaves a non-null options object.
            options = new ControllingTemperatureSettings();
            // The unit is read from the first field, the control method from the second and the
            // air valve state from the third.
            if (!GetUnitByID(values[0], out unit)) return false;
            options.Unit = unit;
            ControllingTemperatureMethod method;
            // The length guard lets a reply with only a unit succeed while ControlMethod keeps its
            // default.
            if (values.Length > 1 && Enum.TryParse(values[1], out method))
            {
                options.ControlMethod = method;
            }

            // The state is true only when the third field is exactly "1".
            options.AirValueState = values.Length > 2 && values[2].Equals("1");
            return true;
        }
        /// <summary>
        /// Needs at least seven fields, in this order: PV unit, PV, SV unit, SV, TV, Extra1 and
        /// Extra2. No single field can make the result fail once the length check passes. Unparsed
        /// numbers simply leave their properties at the ChannelData defaults.
        /// </summary>
        private bool AnalyzerChannelData(string[] returnValue, out ChannelData result)
        {
            result = null;
            var values = returnValue[0].Split(COMMA);
            // With six or fewer fields the method returns false and result stays null.
            if (values.Length <= 6) return false;
            result = new ChannelData();
            Unit unit;
            // An unknown PV unit code does not fail the record; PVUnit falls back to Unit.unknown.
            if (!GetUnitByID(values[0], out unit))
                result.PVUnit = Unit.unknown;
            else
                result.PVUnit = unit;
            double value;
            if (iAnalyzer.ICStringToDouble(values[1], out value))
                result.PV = value;

            // The SV unit is handled differently from the PV unit. When the code does not resolve,
            // only the local variable is reset, and SVUnit keeps whatever the ChannelData
            // constructor gave it.
            if (!GetUnitByID(values[2], out unit))
                unit = Unit.unknown;
            else
                result.SVUnit = unit;
            double temperatureValue;
            if (iAnalyzer.ICStringToDouble(values[3], out temperatureValue))
                result.SV = temperatureValue;

            double temp;
            // Fields 4 to 6 are read only as bare numbers, with no unit attached.
            if (iAnalyzer.ICStringToDouble(values[4], out temp))
                result.TV = temp;

            double ext1Value;
            if (iAnalyzer.ICStringToDouble(values[5], out ext1Value))
                result.Extra1 = ext1Value;

            double ext2Value;
            if (iAnalyzer.ICStringToDouble(values[6], out ext2Value))
                result.Extra2 = ext2Value;
            return true;
        }

        /// <summary>
        /// Only the second field, the unit code, is used. The first field is ignored, so
        /// "12.5,&lt;code&gt;" yields just the unit.
        /// </summary>
        private bool AnalyzerValueUnit(string[] returnValue, out Unit unit)
        {
            unit = TemperatureUnit.unknown;
            var values = returnValue[0].Split(COMMA);
            if (values.Length >= 2)
            {
                // Because unit is an out argument, GetUnitByID must assign it. After a false
                // result, unit holds whatever that call wrote, not necessarily the initial
                // TemperatureUnit.unknown.
                if (GetUnitByID(values[1], out unit))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Electricity
        /// <summary>
        /// The reply is split at its last semicolon into the channel-data text and a trailing
        /// value. For "A;B;C", part1 is "A;B" and part2 is "C". The trailing value becomes
        /// ADTemperature.
        /// </summary>
        private bool AnalyzerAllElectricityData(string[] returnValue, out AllElectricityData result)
        {
            // This object is replaced when ValidAllChangelDataString assigns its own out result,
            // so this initial instance only survives if that call is never reached.
            result = new AllElectricityData();
            double data = double.NaN;
            var index = returnValue[0].LastIndexOf(SEMICOLON);
            var part1 = returnValue[0].Substring(0, index);
            var part2 = returnValue[0].Substring(index + 1);
            // The && short-circuits, so the trailing value is parsed only after the channel part
            // has been accepted. Both parts must pass for a true result.
            if (ValidAllChangelDataString(part1, out result) && ValidINITValueString(part2, out data))
            {
                result.ADTemperature = data;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Uses the same "from,to,unitCode" layout and failure behaviour as
        /// AnalyzerTemperatureRange.
        /// </summary>
        private bool AnalyzerElectricityTemperatureRange(string[] returnValue, out TemperatureRange range)
        {
            var values = returnValue[0].Split(COMMA);
            if (values.Length >= 3)
            {
                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(values[2], out unit))
                {
                    double from, to;
                    if (iAnalyzer.ICStringToDouble(values[0], out from) && iAnalyzer.ICStringToDouble(values[1], out to))
                    {
                        range = new TemperatureRange(from, to, unit);
                        return true;
                    }
                }
            }
            range = default(TemperatureRange);
            return false;
        }
        /// <summary>
        /// Expects "value,unitCode". The unit is resolved first, and then the value is wrapped as a
        /// Temperature in that unit.
        /// </summary>
        private bool AnalyzerTemperature(string[] returnValue, out Temperature range)
        {
            var values = returnValue[0].Split(COMMA);
            if (values.Length >= 2)
            {
                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(values[1], out unit))
                {
                    double from;
                    if (iAnalyzer.ICStringToDouble(values[0], out from))
                    {
                        range = new Temperature(from, unit);
                        return true;
                    }
                }
            }
            // Any shortfall, whether too few fields, a bad unit or a bad number, gives
            // default(Temperature) and false.
            range = default(Temperature);
            return false;
        }
        #endregion

        /// <summary>
        /// Looks for the tag "TOTAL:" in any letter case and tests the single character right after
        /// it. For "Total:3,..." the tag starts at 0, the character at index 6 is '3', and the
        /// result is true. For "TOTAL:0" the result is false.
        /// </summary>
        private readonly AnalyseReturnValueHandler<bool>
            BooleanAnalyseHandlerForTotalValueNotZero = (string[] ReturnValue, out bool Result) =>
            {
                Result = false;
                if (string.IsNullOrEmpty(ReturnValue[0])) return false;
                // ToUpper only affects the search; Index still points into the original string
                // because upper-casing keeps these ASCII characters the same length.
                int Index = ReturnValue[0].ToUpper().IndexOf("TOTAL:");
                if (Index < 0) return false;
                // Index + 6 + 1 is the length needed to hold the tag plus one character. For
                // "TOTAL:" alone (length 6, index 0), 6 < 7, so the method returns false.
                if (ReturnValue[0].Length < Index + 6 + 1) return false;
                // Only the first character after the tag is checked, so "TOTAL:05" counts as zero
                // and "TOTAL:10" counts as non-zero.
                Result = ReturnValue[0][Index + 6] != '0';
                // The method returns Result itself, so a zero total and an unparseable reply both
                // come back as false. Callers cannot tell the two apart.
                return Result;
            };

        /// <summary>
        /// Accepts two reply shapes chosen by the number of semicolon parts. Four parts use the
        /// third part, with unit at 2, PV at 3, SV at 4, TV at 5 and Extra1 at 6, and SV fixed in
        /// ohms. Six parts use the first part, with PV unit at 0, PV at 1, SV unit at 2, SV at 3,
        /// TV at 4 and Extra1 at 5.
        /// </summary>
        private readonly AnalyseReturnValueHandler<ChannelData>
            ChannelDataAnalyseHandlerForMEASureCh =
            (string[] ReturnValue, out ChannelData Result) =>
            {
                Result = new ChannelData();
                double Value;
                // Numbers here go through double.TryParse, not iAnalyzer.ICStringToDouble, so they
                // follow the current culture's number format.
                string[] SubValues = ReturnValue[0].Split(SEMICOLON);
                try
                {
                    // Any other part count falls through to the false return with Result still a
                    // fresh, empty ChannelData.
                    if (SubValues.Length == 4)
                    {
                        string[] Values = SubValues[2].Split(COMMA);
                        // Convert.ToInt32 throws on non-numeric text. The catch turns that
                        // exception into a false return, and Result keeps whatever fields were set
                        // before the throw.
                        Result.PVUnit = Unit.Parse(Convert.ToInt32(Values[2]));
                        if (double.TryParse(Values[3], out Value)) Result.PV = Value;
                        // In the four-part shape there is no SV unit field, so the unit is looked
                        // up by its symbol instead of by a numeric code.
                        Result.SVUnit = Unit.Parse("Ω");
                        if (double.TryParse(Values[4], out Value)) Result.SV = Value;
                        if (double.TryParse(Values[5], out Value)) Result.TV = Value;
                        if (double.TryParse(Values[6], out Value)) Result.Extra1 = Value;
                        // Neither shape carries a second extra value, so Extra2 is set to NaN to
                        // mark it as absent.
                        Result.Extra2 = double.NaN;
                        return true;
                    }
                    else if (SubValues.Length == 6)
                    {
                        string[] Values = SubValues[0].Split(COMMA);
                        Result.PVUnit = Unit.Parse(Convert.ToInt32(Values[0]));
                        if (double.TryParse(Values[1], out Value)) Result.PV = Value;
                        Result.SVUnit = Unit.Parse(Convert.ToInt32(Values[2]));
                        if (double.TryParse(Values[3], out Value)) Result.SV = Value;
                        if (double.TryParse(Values[4], out Value)) Result.TV = Value;
                        if (double.TryParse(Values[5], out Value)) Result.Extra1 = Value;
                        Result.Extra2 = double.NaN;
                        return true;
                    }
                }
                catch { }
                // Reached both after a caught exception and for part counts other than four or
                // six.
                return false;
            };

        /// <summary>用于解析并返回5816CH测量值</summary>
        private readonly AnalyseReturnValueHandler<ValueUnitData>
            ValueUnitDataAnalyseHandlerForMEASure5816CHX =
            (string[] returnValue, out ValueUnitData Result) =>
            {
                // Reads the measurement from field 18. Field 16 only has to be an integer; its
                // value is not used, and the unit is always ResistanceUnit.Ohm. Both checks must
                // pass for true.
                Result = ValueUnitData.Empty;
                string[] elementValues = returnValue[0].Split(COMMA);
                // Split always returns at least one element, so this test does not guard the high
                // indexes read below.
                if (elementValues.Count() > 0)
                {
                    double value;
                    bool valueSuccess = true;
                    // A failed number parse clears valueSuccess, but the unit check still runs.
                    // The method returns false only after both checks have been made.
                    if (iAnalyzer.ICStringToDouble(elementValues[18], out value))
                    {
                        Result.Value = value;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    int unitId;
                    if (int.TryParse(elementValues[16], out unitId))
                    {
                        // unitId is parsed but discarded. For example, a field 16 of "7" still
                        // gives an ohm unit.
                        Result.ValueUnit = ResistanceUnit.Ohm;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    if (valueSuccess)
                    {
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回5816CH测量值上限</summary>
        private readonly AnalyseReturnValueHandler<ValueUnitData>
            ValueUnitDataAnalyseHandlerForMEASure5816CHTopLimitX =
            (string[] returnValue, out ValueUnitData Result) =>
            {
                // Same layout and rules as the 5816CH measurement parser, except that the value
                // comes from field 19 instead of field 18.
                Result = ValueUnitData.Empty;
                string[] elementValues = returnValue[0].Split(COMMA);
                if (elementValues.Count() > 0)
                {
                    double value;
                    bool valueSuccess = true;
                    if (iAnalyzer.ICStringToDouble(elementValues[19], out value))
                    {
                        Result.Value = value;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    int unitId;
                    if (int.TryParse(elementValues[16], out unitId))
                    {
                        // As in the measurement parser, field 16 must be an integer, but the unit
                        // is fixed at ohms.
                        Result.ValueUnit = ResistanceUnit.Ohm;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    if (valueSuccess)
                    {
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回5816CH测量电压</summary>
        private readonly AnalyseReturnValueHandler<Domain.Electricity.Voltage>
            VoltageAnalyseHandlerForMEASurePAWk2 =
            (string[] ReturnValue, out Domain.Electricity.Voltage Result) =>
            {
                // A reply needs 31 or more fields. The voltage is field 24 and is always taken as
                // volts. Shorter replies or a bad number return Voltage.Empty with false.
                Result = Domain.Electricity.Voltage.Empty;
                string[] elementValues = ReturnValue[0].Split(COMMA);
                if (elementValues.Count() >= 31)
                {
                    double dValue;
                    if (iAnalyzer.ICStringToDouble(elementValues[24], out dValue))
                    {
                        Result.Value = dValue;
                        Result.Unit = VoltageUnit.V;
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回5816CH测量电压上限</summary>
        private readonly AnalyseReturnValueHandler<Domain.Electricity.Voltage>
            VoltageAnalyseHandlerForMEASurePAWk2TopLimit =
            (string[] ReturnValue, out Domain.Electricity.Voltage Result) =>
            {
                // Same 31-field rule as the measurement voltage, but the value comes from field
                // 25.
                Result = Domain.Electricity.Voltage.Empty;
                string[] elementValues = ReturnValue[0].Split(COMMA);
                if (elementValues.Count() >= 31)
                {
                    double dValue;
                    if (iAnalyzer.ICStringToDouble(elementValues[25], out dValue))
                    {
                        Result.Value = dValue;
                        Result.Unit = VoltageUnit.V;
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回5816C温度电偶1电压</summary>
        private readonly AnalyseReturnValueHandler<Domain.Electricity.Voltage>
            VoltageAnalyseHandlerForPAWc1 =
            (string[] returnValue, out Domain.Electricity.Voltage Result) =>
            {
                // The thermocouple 1 voltage is field 0 of a reply with at least 21 fields, read
                // in millivolts.
                string[] values = returnValue[0].Split(COMMA);
                Result = new Domain.Electricity.Voltage();
                if (values.Length >= 21)
                {
                    double dValue;
                    if (iAnalyzer.ICStringToDouble(values[0], out dValue))
                    {
                        Result.Value = dValue;
                        Result.Unit = VoltageUnit.mV;
                        return true;
                    }
                }
                // On failure the result is marked invalid with NaN and an unknown unit, rather
                // than left as a default-constructed Voltage.
                Result.Value = double.NaN;
                Result.Unit = VoltageUnit.unknown;
                return false;
            };

        /// <summary>用于解析并返回5816C温度铂电阻1电压</summary>
        private readonly AnalyseReturnValueHandler<Domain.Electricity.Voltage>
            VoltageAnalyseHandlerForPAWr1 =
            (string[] returnValue, out Domain.Electricity.Voltage Result) =>
            {
                // Same 21-field reply as the thermocouple parser. The platinum resistor 1 voltage
                // is field 4, in millivolts.
                string[] values = returnValue[0].Split(COMMA);
                Result = new Domain.Electricity.Voltage();
                if (values.Length >= 21)
                {
                    double dValue;
                    if (iAnalyzer.ICStringToDouble(values[4], out dValue))
                    {
                        Result.Value = dValue;
                        Result.Unit = VoltageUnit.mV;
                        return true;
                    }
                }
                // Failure marks the value NaN with an unknown unit, as in the other 21-field
                // parsers.
                Result.Value = double.NaN;
                Result.Unit = VoltageUnit.unknown;
                return false;
            };

        /// <summary>用于解析并返回5816C温度铂电阻1电阻</summary>
        private readonly AnalyseReturnValueHandler<Domain.Electricity.Resistance>
            ResistanceAnalyseHandlerForPAWr1 =
            (string[] returnValue, out Domain.Electricity.Resistance Result) =>
            {
                // The platinum resistor 1 resistance is field 2 of the 21-field reply, in ohms.
                string[] values = returnValue[0].Split(COMMA);
                Result = new Domain.Electricity.Resistance();
                if (values.Length >= 21)
                {
                    double dValue;
                    if (iAnalyzer.ICStringToDouble(values[2], out dValue))
                    {
                        Result.Value = dValue;
                        Result.Unit = ResistanceUnit.Ohm;
                        return true;
                    }
                }
                // Failure returns NaN with ResistanceUnit.unknown, so callers can tell it apart
                // from a real zero-ohm reading.
                Result.Value = double.NaN;
                Result.Unit = ResistanceUnit.unknown;
                return false;
            };

        /// <summary>用于解析并返回5816C温度电偶2电阻</summary>
        private readonly AnalyseReturnValueHandler<Domain.Electricity.Resistance>
            ResistanceAnalyseHandlerForPAWr1_2 =
            (string[] returnValue, out Domain.Electricity.Resistance Result) =>
            {
                // The resistance is taken from field 6 of the same 21-field reply, in ohms.
                string[] values = returnValue[0].Split(COMMA);
                Result = new Domain.Electricity.Resistance();
                if (values.Length >= 21)
                {
                    double dValue;
                    if (iAnalyzer.ICStringToDouble(values[6], out dValue))
                    {
                        Result.Value = dValue;
                        Result.Unit = ResistanceUnit.Ohm;
                        return true;
                    }
                }
                Result.Value = double.NaN;
                Result.Unit = ResistanceUnit.unknown;
                return false;
            };

        /// <summary>用于解析风机转速原始数据</summary>
        private readonly AnalyseReturnValueHandler<ValueUnitData>
            ValueAndUnitAnalyseHandlerForMeasSpeed =
            (string[] returnValue, out ValueUnitData Result) =>
            {
                // Uses the "unitCode,value" layout: the unit id comes from field 0 and the value
                // from field 1. Unlike the 5816CH parsers, the parsed id is turned into a real
                // unit with Unit.Parse.
                Result = ValueUnitData.Empty;
                string[] elementValues = returnValue[0].Split(COMMA);
                if (elementValues.Count() > 0)
                {
                    double value;
                    bool valueSuccess = true;
                    if (iAnalyzer.ICStringToDouble(elementValues[1], out value))
                    {
                        Result.Value = value;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    int unitId;
                    // A non-integer unit field fails the whole parse even when the value parsed,
                    // because valueSuccess is checked only after both steps.
                    if (int.TryParse(elementValues[0], out unitId))
                    {
                        Result.ValueUnit = Unit.Parse(unitId);
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    if (valueSuccess)
                    {
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回控温原始数据</summary>
        private readonly AnalyseReturnValueHandler<ValueUnitData>
            ValueAndUnitAnalyseHandlerForMeasFrequency =
            (string[] returnValue, out ValueUnitData Result) =>
            {
                // The unit id comes from field 2 and the value from field 4. Fields 0, 1 and 3 are
                // not read.
                Result = ValueUnitData.Empty;
                string[] elementValues = returnValue[0].Split(COMMA);
                if (elementValues.Count() > 0)
                {
                    double value;
                    bool valueSuccess = true;
                    if (iAnalyzer.ICStringToDouble(elementValues[4], out value))
                    {
                        Result.Value = value;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    int unitId;
                    // Both the number and the unit id must parse for true. On false, Result may
                    // still hold whichever of the two succeeded.
                    if (int.TryParse(elementValues[2], out unitId))
                    {
                        Result.ValueUnit = Unit.Parse(unitId);
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    if (valueSuccess)
                    {
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回压缩机电流原始数据</summary>
        private readonly AnalyseReturnValueHandler<ValueUnitData>
            ValueAndUnitAnalyseHandlerForMeasPower =
            (string[] returnValue, out ValueUnitData Result) =>
            {
                // Same "unitCode,value" layout as the fan speed parser: unit id from field 0,
                // value from field 1.
                Result = ValueUnitData.Empty;
                string[] elementValues = returnValue[0].Split(COMMA);
                if (elementValues.Count() > 0)
                {
                    double value;
                    bool valueSuccess = true;
                    if (iAnalyzer.ICStringToDouble(elementValues[1], out value))
                    {
                        Result.Value = value;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    int unitId;
                    if (int.TryParse(elementValues[0], out unitId))
                    {
                        // Unit.Parse maps the numeric id straight to a unit, so the reply's own
                        // code decides the unit rather than a fixed current unit.
                        Result.ValueUnit = Unit.Parse(unitId);
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    if (valueSuccess)
                    {
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回压缩机温度原始数据</summary>
        private readonly AnalyseReturnValueHandler<ValueUnitData>
            ValueAndUnitAnalyseHandlerForMeasTemperature =
            (string[] returnValue, out ValueUnitData Result) =>
            {
                // Same field positions as the frequency parser: unit id from field 2, value from
                // field 4.
                Result = ValueUnitData.Empty;
                string[] elementValues = returnValue[0].Split(COMMA);
                if (elementValues.Count() > 0)
                {
                    double value;
                    bool valueSuccess = true;
                    if (iAnalyzer.ICStringToDouble(elementValues[4], out value))
                    {
                        Result.Value = value;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    int unitId;
                    // As elsewhere, the unit is resolved from the reply, so the same field could
                    // come back in whatever unit the code selects.
                    if (int.TryParse(elementValues[2], out unitId))
                    {
                        Result.ValueUnit = Unit.Parse(unitId);
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    if (valueSuccess)
                    {
                        return true;
                    }
                }
                return false;
            };

        /// <summary>用于解析并返回压缩机电压原始数据</summary>
        private readonly AnalyseReturnValueHandler<ValueUnitData>
            ValueAndUnitAnalyseHandlerForMeasVoltage =
            (string[] returnValue, out ValueUnitData Result) =>
            {
                // Same field positions again: unit id from field 2 and value from field 4, with
                // both required for a true result.
                Result = ValueUnitData.Empty;
                string[] elementValues = returnValue[0].Split(COMMA);
                if (elementValues.Count() > 0)
                {
                    double value;
                    bool valueSuccess = true;
                    if (iAnalyzer.ICStringToDouble(elementValues[4], out value))
                    {
                        Result.Value = value;
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    int unitId;
                    // A failed unit parse leaves ValueUnit as set by ValueUnitData.Empty while
                    // Value may already be filled in, and the method returns false.
                    if (int.TryParse(elementValues[2], out unitId))
                    {
                        Result.ValueUnit = Unit.Parse(unitId);
                    }
                    else
                    {
                        valueSuccess = false;
                    }
                    if (valueSuccess)
                    {
                        return true;
                    }
                }
                return false;
            };
    }
}
