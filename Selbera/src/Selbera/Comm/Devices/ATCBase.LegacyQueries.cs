/*
 * Reads state, calibration data and settings from the instrument by sending text query commands
 * through Query.String, Query.String_Array or Query.ValueUnit, each paired with a parser delegate
 * that takes the reply array and returns success plus a typed value through an out parameter.
 * Nearly every parser works on the first reply element, splits it on commas and converts chosen
 * fields by position, so the field index is the contract with the instrument. Many public methods
 * ignore Query's bool and return whatever the parser left in the out value; a few return that
 * bool, and some replace the value with a fixed fallback when it is false. The private static
 * parsers near the end follow the same (string[], out T) to bool shape as the lambdas.
 * Power24VOnOrOff is the one method that sends a command through Execute.Command and reads no
 * reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selbera.Comm.Core.Rs485;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices
{
    [Serializable]
    public partial class ATCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        #region CalibrationInterface
        /// <summary>
        /// The reply is one comma-separated string: the point count N, then a unit id, then twelve
        /// blocks of N values each, stored column by column (all set points, then all difference
        /// values, and so on through electric current). A full reply therefore holds 2 + 12 × N
        /// fields; for N = 2 that is 26. The method returns Query's bool, and Result carries
        /// whatever the parser built.
        /// </summary>
        public bool ReadCalibrationPointsData(out CalibrationInterfaceData Result)
        {
            return this.Query.String_Array(":CALibration:INTerface:POINts:DATa?", 200, 3, (string[] s, out CalibrationInterfaceData calibrationData) =>
            {
                // Double quotes are removed before splitting, so a quoted reply such as "2,1,..."
                // still yields bare numeric fields.
                string data = s[0].Replace("\"", string.Empty);
                string[] DataPrased = data.Split(',');
                calibrationData = new CalibrationInterfaceData();
                if (DataPrased.Length > 0)
                {
                    // success gathers every failed field instead of returning early, so the list
                    // is still filled with what did parse and the false result comes only at the
                    // end.
                    bool success = true;
                    int pointCount;
                    int unitId;
                    // int.TryParse leaves pointCount at 0 when it fails, so the loop below then
                    // runs zero times and only the unit is read.
                    if (int.TryParse(DataPrased[0], out pointCount))
                    {
                        calibrationData.PointCount = pointCount;
                    }
                    else
                    {
                        success = false;
                    }
                    if (int.TryParse(DataPrased[1], out unitId))
                    {
                        calibrationData.TemUnit = Unit.Parse(unitId);
                    }
                    else
                    {
                        success = false;
                    }
                    // The list is created before the loop, so a count of zero gives the caller an
                    // empty list rather than null.
                    calibrationData.CalibrationDataList = new List<CalibrationInterfaceDataItem>();
                    // Iteration i takes the i-th entry of every block; block k starts at index N ×
                    // k + 2, where the 2 skips the count and unit fields.
                    for (int i = 0; i < pointCount; i++)
                    {
                        double setPoint = 0;
                        double differenceValue = 0;
                        double refTemperature = 0;
                        double tgrdTemperature = 0.0;
                        double internalTemperature = 0.0;
                        double differenceTemperature = 0.0;
                        double ambientTemperature = 0.0;
                        double upperPower = 0.0;
                        double lowerPower = 0.0;
                        double fanPower = 0.0;
                        double voltage = 0.0;
                        double electricCurrent = 0.0;
                        // A field that fails to parse leaves that property unset, but the item is
                        // still added to the list below.
                        CalibrationInterfaceDataItem calibrationInterfaceDataItem = new CalibrationInterfaceDataItem();
                        // With N = 3 and i = 1: the set point is at index 3, the difference value
                        // at 6, the reference temperature at 9, and the electric current at 3 × 11
                        // + 1 + 2 = 36.
                        if (iAnalyzer.ICStringToDouble(DataPrased[i + 2], out setPoint))
                        {
                            calibrationInterfaceDataItem.SetPoint = setPoint;
                        }
                        else
                        {
                            success = false;
                        }
                        // Second block: for N = 3, the difference values sit at indexes 5, 6 and
                        // 7.
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount + i + 2], out differenceValue))
                        {
                            calibrationInterfaceDataItem.DifferenceValue = differenceValue;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 2 + i + 2], out refTemperature))
                        {
                            calibrationInterfaceDataItem.RefTemperature = refTemperature;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 3 + i + 2], out tgrdTemperature))
                        {
                            calibrationInterfaceDataItem.TgrdTemperature = tgrdTemperature;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 4 + i + 2], out internalTemperature))
                        {
                            calibrationInterfaceDataItem.InternalTemperature = internalTemperature;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 5 + i + 2], out differenceTemperature))
                        {
                            calibrationInterfaceDataItem.DifferenceTemperature = differenceTemperature;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 6 + i + 2], out ambientTemperature))
                        {
                            calibrationInterfaceDataItem.AmbientTemperature = ambientTemperature;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 7 + i + 2], out upperPower))
                        {
                            calibrationInterfaceDataItem.UpperPower = upperPower;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 8 + i + 2], out lowerPower))
                        {
                            calibrationInterfaceDataItem.LowerPower = lowerPower;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 9 + i + 2], out fanPower))
                        {
                            calibrationInterfaceDataItem.FanPower = fanPower;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 10 + i + 2], out voltage))
                        {
                            calibrationInterfaceDataItem.Voltage = voltage;
                        }
                        else
                        {
                            success = false;
                        }
                        if (iAnalyzer.ICStringToDouble(DataPrased[pointCount * 11 + i + 2], out electricCurrent))
                        {
                            calibrationInterfaceDataItem.ElectricCurrent = electricCurrent;
                        }
                        else
                        {
                            success = false;
                        }
                        // The item is appended whether or not its fields parsed, so list position
                        // i always matches point i.
                        calibrationData.CalibrationDataList.Add(calibrationInterfaceDataItem);
                    }
                    // True only when the count, the unit and all 12 × N values parsed; otherwise
                    // the partly filled calibrationData still goes out with a false result.
                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out Result);


        }
        #endregion

        #region EXTTemperatureSensor
        /// <summary>
        /// The reply's first element holds three comma-separated flags in the order online, smart,
        /// enabled. Query's bool is ignored, so the caller gets whatever Query places in state.
        /// </summary>
        public ExternalSensorState EXTTemperatureSensorGetState()
        {
            ExternalSensorState state;

            this.Query.String_Array(":SENSor:EXTernal:TEMPerature:STATe?", 200, 3, (string[] value, out ExternalSensorState result) =>
                {
                    // A fresh state is created before the length check, so a reply with fewer than
                    // three fields still hands back an object, with the parser reporting false.
                    result = new ExternalSensorState();
                    string[] parameter = value[0].Split(',');
                    if (parameter.Length >= 3)
                    {
                        // Only the exact text "1" counts as true; "0", "true" or " 1" with a
                        // leading space all read as false.
                        result.Online = parameter[0].Equals("1");
                        result.IsSmart = parameter[1].Equals("1");
                        result.Enable = parameter[2].Equals("1");
                        return true;
                    }
                    else
                        return false;
                }, out state);
            return state;
        }

        /// <summary>
        /// The reply carries seven comma-separated fields: type name, ID, name, serial number,
        /// smart flag, a Base64 payload and a CRC16 string. Fewer than seven fields makes the
        /// parser report false. Query's bool is ignored.
        /// </summary>
        public TemperatureSensorInfoData EXTTemperatureSensorInformation()
        {
            TemperatureSensorInfoData sensorInfo;

            this.Query.String_Array(":SENSor:EXTernal:TEMPerature:INFORMation?", 200, 7,
                (string[] returnValue, out TemperatureSensorInfoData sensor) =>
                {
                    sensor = new TemperatureSensorInfoData();
                    string[] parameter = returnValue[0].Split(',');
                    Unit Temuunit = Selbera.Domain.Thermology.TemperatureUnit.C;
                    if (parameter.Length >= 7)
                    {
                        sensor.TypeName = parameter[0];
                        sensor.ID = parameter[1];
                        sensor.Name = parameter[2];
                        sensor.SerialNumber = parameter[3];

                        // Only the exact text "1" marks the sensor as smart; every other value
                        // gives false.
                        if (parameter[4] == "1")
                            sensor.IsSmart = true;
                        else
                            sensor.IsSmart = false;

                        // The sixth field is Base64 text; its decoded bytes are handed to
                        // DeserializeTemperatureSensorInfo together with the string
                        // "TemperatureSensorInfo". Convert.FromBase64String throws FormatException
                        // for text that is not valid Base64, and the parser does not catch it.
                        byte[] bytes = Convert.FromBase64String(parameter[5]);
                        sensor.Base64Data = TemperatureSensorInfo.DeserializeTemperatureSensorInfo("TemperatureSensorInfo", bytes);
                        // The CRC16 is stored as the received text; no check against the payload
                        // happens here.
                        sensor.CRC16 = parameter[6];

                        // The measuring range comes from the deserialized payload's TMin, TMax and
                        // unit id, not from the plain text fields.
                        sensor.MeasureRange = new TemperatureRange(sensor.Base64Data.TMin, sensor.Base64Data.TMax, Unit.Parse(sensor.Base64Data.TemperatureUnitId));

                        return true;
                    }
                    else
                        return false;
                }, out sensorInfo);

            return sensorInfo;
        }

        #endregion

        #region Calibration
        /// <summary>
        /// Maps the reply "1" to Relation and "0" to UnRelation; any other text gives Unknown with
        /// a false parser result. The command is sent exactly as written, without a leading colon.
        /// Query's bool is ignored.
        /// </summary>
        public Relation CalibrationEXTTemperatureSensorGetRelation()
        {
            Relation relation;
            this.Query.String("CALibration:SELect:EXTernal:TEMPerature:RELation?",
                (string[] returnValue, out Relation result) =>
                {
                    if (returnValue[0] == "1")
                    {
                        result = Relation.Relation;
                        return true;
                    }
                    else if (returnValue[0] == "0")
                    {
                        result = Relation.UnRelation;
                        return true;
                    }
                    else
                    {
                        result = Relation.Unknown;
                        return false;
                    }

                }, out relation);
            return relation;
        }


        #endregion

        #region Power24V
        /// <summary>
        /// The raw reply goes straight to Enum.TryParse, which accepts a member name
        /// (case-sensitive by default) or numeric text, including numbers that match no defined
        /// member. Query's bool is ignored.
        /// </summary>
        public VoltageType Power24VGetVersion()
        {
            VoltageType version;
            this.Query.String(":POWer24V:VERSion?",
                (string[] returnValue, out VoltageType result) =>
                {
                    // None is only the result for an empty reply; the TryParse branch below
                    // overwrites it.
                    result = VoltageType.None;
                    if (returnValue[0].Length > 0)
                    {
                        if (Enum.TryParse(returnValue[0], out result))
                        {
                            return true;
                        }
                        // When Enum.TryParse fails it sets result to the zero value of
                        // VoltageType, so after a failed parse result holds that zero value, not
                        // the None preset above.
                        return false;
                    }
                    else
                        return false;
                }, out version);
            return version;
        }
        #endregion

        #region SystemTemperatureSwitch

        /// <summary>
        /// Only the first comma-separated field is used; it is parsed by Enum.TryParse as a
        /// TemperatureSwitchType name or number, and any later fields are ignored. Query's bool is
        /// ignored.
        /// </summary>
        public TemperatureSwitchType SystemTemperatureSwitchState()
        {
            TemperatureSwitchType switchType;
            this.Query.String(":SYSTem:TEMperaturecompensation?",
                (string[] returnValue, out TemperatureSwitchType result) =>
                {
                    // default gives the zero value of the enum, which is what the caller sees when
                    // the text does not parse.
                    result = default(TemperatureSwitchType);
                    string[] _SystemTemperatureSwitchState = returnValue[0].Split(',');
                    if (_SystemTemperatureSwitchState.Length > 0)
                    {
                        TemperatureSwitchType temperatureSwitchType;
                        if (Enum.TryParse(_SystemTemperatureSwitchState[0], out temperatureSwitchType))
                        {
                            result = temperatureSwitchType;
                            return true;
                        }
                        else
                            return false;
                    }
                    return false;
                }, out switchType);
            return switchType;
        }

        #endregion

        #region T0Const
        /// <summary>
        /// T0ConstR0, T0ConstRt, T0ConstR100 and T0ConstR400 all send the same "T0CONSt:R?" query
        /// and take fields 0, 1, 2 and 3 of the reply, so reading all four values costs four round
        /// trips. The reply needs at least four fields. Each method returns ohms on success;
        /// otherwise it returns NaN with unit unknown.
        /// </summary>
        public Resistance T0ConstR0()
        {
            Resistance resistance;
            this.Query.String("T0CONSt:R?",
                 (string[] returnValue, out Resistance Result) =>
                 {
                     string[] ReturnArray = returnValue[0].Split(',');
                     Result = new Resistance();
                     if (ReturnArray.Length >= 4)
                     {
                         double predata;
                         if (iAnalyzer.ICStringToDouble(ReturnArray[0], out predata))
                         {
                             Result.Value = predata;
                             Result.Unit = ResistanceUnit.Ohm;
                             return true;
                         }
                     }
                     // NaN with unknown unit marks a failed read, and double.IsNaN is how a caller
                     // can tell it apart from a real reading.
                     Result.Value = double.NaN;
                     Result.Unit = ResistanceUnit.unknown;
                     return false;
                 }, out resistance);
            return resistance;
        }
        /// <summary>
        /// Same query as T0ConstR0; this one returns the second field (index 1) in ohms.
        /// </summary>
        public Resistance T0ConstRt()
        {

            Resistance resistance;
            this.Query.String("T0CONSt:R?",
                 (string[] returnValue, out Resistance Result) =>
                 {
                     string[] ReturnArray = returnValue[0].Split(',');
                     Result = new Resistance();
                     if (ReturnArray.Length >= 4)
                     {
                         double predata;
                         if (iAnalyzer.ICStringToDouble(ReturnArray[1], out predata))
                         {
                             Result.Value = predata;
                             Result.Unit = ResistanceUnit.Ohm;
                             return true;
                         }
                     }
                     Result.Value = double.NaN;
                     Result.Unit = ResistanceUnit.unknown;
                     return false;
                 }, out resistance);
            return resistance;
        }
        /// <summary>
        /// Same query as T0ConstR0; this one returns the third field (index 2) in ohms.
        /// </summary>
        public Resistance T0ConstR100()
        {

            Resistance resistance;
            this.Query.String("T0CONSt:R?",
                 (string[] returnValue, out Resistance Result) =>
                 {
                     string[] ReturnArray = returnValue[0].Split(',');
                     Result = new Resistance();
                     if (ReturnArray.Length >= 4)
                     {
                         double predata;
                         if (iAnalyzer.ICStringToDouble(ReturnArray[2], out predata))
                         {
                             Result.Value = predata;
                             Result.Unit = ResistanceUnit.Ohm;
                             return true;
                         }
                     }
                     Result.Value = double.NaN;
                     Result.Unit = ResistanceUnit.unknown;
                     return false;
                 }, out resistance);
            return resistance;
        }
        /// <summary>
        /// Same query as T0ConstR0; this one returns the fourth field (index 3) in ohms.
        /// </summary>
        public Resistance T0ConstR400()
        {

            Resistance resistance;
            this.Query.String("T0CONSt:R?",
             (string[] returnValue, out Resistance Result) =>
             {
                 string[] ReturnArray = returnValue[0].Split(',');
                 Result = new Resistance();
                 if (ReturnArray.Length >= 4)
                 {
                     double predata;
                     if (iAnalyzer.ICStringToDouble(ReturnArray[3], out predata))
                     {
                         Result.Value = predata;
                         Result.Unit = ResistanceUnit.Ohm;
                         return true;
                     }
                 }
                 Result.Value = double.NaN;
                 Result.Unit = ResistanceUnit.unknown;
                 return false;
             }, out resistance);
            return resistance;
        }
        /// <summary>
        /// Expects at least two comma-separated numbers and returns the first two as a two-element
        /// array; any further fields are ignored. If either number fails to parse, the parser hands
        /// back null.
        /// </summary>
        public double[] T0ConstVarRtForCalibrationBox()
        {
            double[] values;
            this.Query.String("T0CONSt:VARrt:CC?",
                 (string[] returnValue, out double[] Result) =>
                 {
                     Result = null;
                     string[] ReturnArray = returnValue[0].Split(',');
                     if (ReturnArray.Length > 1)
                     {
                         double predata1, predata2;
                         // Both conversions must succeed; the && stops at the first failure, so
                         // predata2 is only read once predata1 parsed.
                         if ((iAnalyzer.ICStringToDouble(ReturnArray[0], out predata1)) && (iAnalyzer.ICStringToDouble(ReturnArray[1], out predata2)))
                         {
                             Result = new double[2] { predata1, predata2 };
                             return true;
                         }
                     }
                     return false;
                 }, out values);
            return values;
        }

        #endregion

        #region Hart

        /// <summary>
        /// The reply "1" maps to On and "0" to Off; any other text gives Unknown with a false
        /// parser result. The result reuses the Power24VState enum. Query's bool is ignored.
        /// </summary>
        public Power24VState HartModemGetOnlineState()
        {
            Power24VState state;
            this.Query.String(":HART:MODEM:ONLINE:STATE?",
                (string[] returnValue, out Power24VState result) =>
                {
                    if (returnValue[0].ToUpper().Equals("1"))
                    {
                        result = Power24VState.On;
                        return true;
                    }
                    else if (returnValue[0].ToUpper().Equals("0"))
                    {
                        result = Power24VState.Off;
                        return true;
                    }
                    else
                    {
                        result = Power24VState.Unknown;
                        return false;
                    }
                }, out state);
            return state;
        }

        /// <summary>
        /// 获取设备制造信息
        /// </summary>
        public ManufacturerElectricityCalibrationData GetManufactureInfo()
        {
            ManufacturerElectricityCalibrationData info;
            // The reply layout is a unit id, a count N, N calibration points, N matching values,
            // and finally year, month and day as the last three fields. For N = 2 that is [unit,
            // 2, p0, p1, v0, v1, y, m, d], nine fields in all. Query's bool is ignored.
            this.Query.String_Array(":GJB:MANufactureinfor:GET?", 300, 2,
                (string[] returnValue, out ManufacturerElectricityCalibrationData result) =>
                {
                    string[] parameter = returnValue[0].Split(',');
                    result = new ManufacturerElectricityCalibrationData();

                    if (parameter.Length != 0)
                    {
                        bool success = true;

                        int resultUnit;
                        // The first field is a numeric unit id handed to Unit.Parse and stored as
                        // NowProjectUnit.
                        if (int.TryParse(parameter[0], out resultUnit))
                        {
                            result.NowProjectUnit = Unit.Parse(resultUnit);
                        }
                        else
                        {
                            success = false;
                        }
                        int calibrationCount;
                        if (int.TryParse(parameter[1], out calibrationCount))
                        {
                            result.CalibrationCount = calibrationCount;
                        }
                        else
                        {
                            success = false;
                        }
                        List<StandardCalibration> calibrationList = new List<StandardCalibration>();
                        // i starts at 2 to skip the unit and count fields. The value paired with
                        // point i sits N fields later; with N = 2, point index 2 pairs with value
                        // index 4.
                        for (int i = 2; i < result.CalibrationCount + 2; i++)
                        {
                            StandardCalibration standardCalibration = new StandardCalibration();

                            double point;
                            if (iAnalyzer.ICStringToDouble(parameter[i], out point))
                            {
                                standardCalibration.point = point;
                            }
                            else
                            {
                                success = false;
                            }

                            double value;
                            if (iAnalyzer.ICStringToDouble(parameter[i + result.CalibrationCount], out value))
                            {
                                standardCalibration.value = value;
                            }
                            else
                            {
                                success = false;
                            }
                            calibrationList.Add(standardCalibration);
                        }
                        // The list is assigned even when some entries failed to parse, so its
                        // length always equals the count that was read.
                        result.StandardCalibrations = calibrationList;
                        int year;
                        // The date is read from the end of the array, so its position does not
                        // depend on N.
                        if (!int.TryParse(parameter[parameter.Length - 3], out year))
                            success = false;

                        int month;
                        if (!int.TryParse(parameter[parameter.Length - 2], out month))
                            success = false;

                        int day;
                        if (!int.TryParse(parameter[parameter.Length - 1], out day))
                            success = false;

                        // Date is set before the success check, so it is present on result whether
                        // or not earlier fields parsed.
                        result.Date = new DateTime(year, month, day);

                        if (success)
                        {
                            return true;
                        }
                    }
                    return false;
                }, out info);
            return info;
        }
        #endregion

        #region 21.temperature_swith99
        /// <summary>
        /// Reads a threshold where the reply's field 0 is a unit id and field 1 is the value.
        /// GetExchange99DownPoint and GetExchange99DownUpPoint use this same layout, while
        /// GetExchange99UpPoint and GetExchange99UpDownPoint take the unit from field 2 and the
        /// value from field 4. Query's bool is ignored.
        /// </summary>
        public ValueUnitData GetExchange99TemPoint()
        {
            ValueUnitData data;
            this.Query.ValueUnit(":GJB:TEMperature:SWITCh:MODE99:GET?",
            (string[] returnValue, out ValueUnitData result) =>
            {
                result = ValueUnitData.Empty;
                string[] parameter = returnValue[0].Split(',');

                if (parameter.Count() > 0)
                {
                    double v;
                    bool success = true;
                    // The value is parsed before the unit; both failures are recorded and neither
                    // returns early.
                    if (iAnalyzer.ICStringToDouble(parameter[1], out v))
                    {
                        result.Value = v;
                    }
                    else
                    {
                        success = false;
                    }
                    int u;
                    if (int.TryParse(parameter[0], out u))
                    {
                        // The numeric unit id goes through Unit.Parse, so the returned unit
                        // follows the instrument's reply rather than a fixed unit.
                        result.ValueUnit = Unit.Parse(u);
                    }
                    else
                    {
                        success = false;
                    }


                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out data);
            return data;
        }

        /// <summary>
        /// Uses the WARMing:UP command. The reply's unit id is in field 2 and the value in field 4;
        /// fields 0, 1 and 3 are ignored.
        /// </summary>
        public ValueUnitData GetExchange99UpPoint()
        {
            ValueUnitData data;
            this.Query.ValueUnit(":GJB:TEMperature:SWITCh:MODE99:WARMing:UP:THRESHold:POINt:GET?",
            (string[] returnValue, out ValueUnitData result) =>
            {
                result = ValueUnitData.Empty;
                string[] parameter = returnValue[0].Split(',');

                if (parameter.Count() > 0)
                {
                    double v;
                    bool success = true;
                    if (iAnalyzer.ICStringToDouble(parameter[4], out v))
                    {
                        result.Value = v;
                    }
                    else
                    {
                        success = false;
                    }
                    int u;
                    if (int.TryParse(parameter[2], out u))
                    {
                        result.ValueUnit = Unit.Parse(u);
                    }
                    else
                    {
                        success = false;
                    }


                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out data);
            return data;
        }

        /// <summary>
        /// Uses the COOLing:DOWN command, with the same field layout as GetExchange99TemPoint: unit
        /// id in field 0, value in field 1.
        /// </summary>
        public ValueUnitData GetExchange99DownPoint()
        {
            ValueUnitData data;
            this.Query.ValueUnit(":GJB:TEMperature:SWITCh:MODE99:COOLing:DOWN:THRESHold:POINt:GET?",
            (string[] returnValue, out ValueUnitData result) =>
            {
                result = ValueUnitData.Empty;
                string[] parameter = returnValue[0].Split(',');

                if (parameter.Count() > 0)
                {
                    double v;
                    bool success = true;
                    if (iAnalyzer.ICStringToDouble(parameter[1], out v))
                    {
                        result.Value = v;
                    }
                    else
                    {
                        success = false;
                    }
                    int u;
                    if (int.TryParse(parameter[0], out u))
                    {
                        result.ValueUnit = Unit.Parse(u);
                    }
                    else
                    {
                        success = false;
                    }


                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out data);
            return data;
        }

        /// <summary>
        /// Uses the WARMing:DOWN command, despite the UpDown name. It reads the same field layout
        /// as GetExchange99UpPoint: unit id in field 2, value in field 4.
        /// </summary>
        public ValueUnitData GetExchange99UpDownPoint()
        {
            ValueUnitData data;
            this.Query.ValueUnit(":GJB:TEMperature:SWITCh:MODE99:WARMing:DOWN:THRESHold:POINt:GET?",
            (string[] returnValue, out ValueUnitData result) =>
            {
                result = ValueUnitData.Empty;
                string[] parameter = returnValue[0].Split(',');

                if (parameter.Count() > 0)
                {
                    double v;
                    bool success = true;
                    if (iAnalyzer.ICStringToDouble(parameter[4], out v))
                    {
                        result.Value = v;
                    }
                    else
                    {
                        success = false;
                    }
                    int u;
                    if (int.TryParse(parameter[2], out u))
                    {
                        result.ValueUnit = Unit.Parse(u);
                    }
                    else
                    {
                        success = false;
                    }


                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out data);
            return data;
        }

        /// <summary>
        /// Uses the COOLing:UP command, with the same field layout as GetExchange99TemPoint: unit
        /// id in field 0, value in field 1.
        /// </summary>
        public ValueUnitData GetExchange99DownUpPoint()
        {
            ValueUnitData data;
            this.Query.ValueUnit(":GJB:TEMperature:SWITCh:MODE99:COOLing:UP:THRESHold:POINt:GET?",
            (string[] returnValue, out ValueUnitData result) =>
            {
                result = ValueUnitData.Empty;
                string[] parameter = returnValue[0].Split(',');

                if (parameter.Count() > 0)
                {
                    double v;
                    bool success = true;
                    if (iAnalyzer.ICStringToDouble(parameter[1], out v))
                    {
                        result.Value = v;
                    }
                    else
                    {
                        success = false;
                    }
                    int u;
                    if (int.TryParse(parameter[0], out u))
                    {
                        result.ValueUnit = Unit.Parse(u);
                    }
                    else
                    {
                        success = false;
                    }


                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out data);
            return data;
        }

        #endregion

        #region 33.电阻检验
        /// <summary>
        /// Takes the value from field 18 of the reply. Field 16 must parse as an integer for
        /// success, but its number is not used; the unit is always set to ohms.
        /// GetResistancePoint02 differs only in its command and in reading field 19.
        /// </summary>
        public ValueUnitData GetResistancePoint01()
        {
            ValueUnitData data;
            this.Query.ValueUnit(":GJB:RESistance:POINt:01:GET?",
            (string[] returnValue, out ValueUnitData result) =>
            {
                result = ValueUnitData.Empty;
                string[] parameter = returnValue[0].Split(',');

                if (parameter.Count() > 0)
                {
                    double v;
                    bool success = true;
                    if (iAnalyzer.ICStringToDouble(parameter[18], out v))
                    {
                        result.Value = v;
                    }
                    else
                    {
                        success = false;
                    }
                    int u;
                    // The parsed integer u only decides success; ValueUnit is ResistanceUnit.Ohm
                    // whatever number arrives.
                    if (int.TryParse(parameter[16], out u))
                    {
                        result.ValueUnit = ResistanceUnit.Ohm;
                    }
                    else
                    {
                        success = false;
                    }
                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out data);
            return data;
        }
        /// <summary>
        /// Same as GetResistancePoint01, but it sends the POINt:02 command and takes the value from
        /// field 19.
        /// </summary>
        public ValueUnitData GetResistancePoint02()
        {
            ValueUnitData data;
            this.Query.ValueUnit(":GJB:RESistance:POINt:02:GET?",
            (string[] returnValue, out ValueUnitData result) =>
            {
                result = ValueUnitData.Empty;
                string[] parameter = returnValue[0].Split(',');

                if (parameter.Count() > 0)
                {
                    double v;
                    bool success = true;
                    if (iAnalyzer.ICStringToDouble(parameter[19], out v))
                    {
                        result.Value = v;
                    }
                    else
                    {
                        success = false;
                    }

                    int u;
                    if (int.TryParse(parameter[16], out u))
                    {
                        result.ValueUnit = ResistanceUnit.Ohm;
                    }
                    else
                    {
                        success = false;
                    }
                    if (success)
                    {
                        return true;
                    }
                }
                return false;
            }, out data);
            return data;
        }

        #endregion

        #region 34.电压检验
        /// <summary>
        /// Needs a reply of at least 31 fields and returns field 24 in volts. If the reply is
        /// shorter or the field does not parse, Voltage.Empty is returned. Query's bool is ignored.
        /// </summary>
        public Voltage GetValtageWhole()
        {
            Voltage voltage;
            this.Query.String(":GJB:VOLTage:WHOLe:GET?",
            (string[] ReturnValue, out Voltage Result) =>
            {
                Result = Voltage.Empty;
                string[] DataArray = ReturnValue[0].Split(',');
                if (DataArray.Count() >= 31)
                {
                    double predata;
                    if (iAnalyzer.ICStringToDouble(DataArray[24], out predata))
                    {
                        Result.Value = predata;
                        Result.Unit = VoltageUnit.V;
                        return true;
                    }
                }
                return false;
            }, out voltage);
            return voltage;
        }
        /// <summary>
        /// Same as GetValtageWhole, but it sends the LOWer command and takes field 25.
        /// </summary>
        public Voltage GetValtageLower()
        {
            Voltage voltage;
            this.Query.String(":GJB:VOLTage:LOWer:GET?",
            (string[] ReturnValue, out Voltage Result) =>
            {
                Result = Voltage.Empty;
                string[] DataArray = ReturnValue[0].Split(',');
                if (DataArray.Count() >= 31)
                {
                    double predata;
                    if (iAnalyzer.ICStringToDouble(DataArray[25], out predata))
                    {
                        Result.Value = predata;
                        Result.Unit = VoltageUnit.V;
                        return true;
                    }
                }
                return false;
            }, out voltage);
            return voltage;
        }

        #endregion

        #region Reply parsers
        /// <summary>
        /// Needs at least seven fields and takes field 5 as degrees Celsius. On failure it returns
        /// NaN with unit unknown, the same failure marker the other field parsers below use.
        /// </summary>
        private static bool TryParseTemperatureField5(string[] returnValue, out Temperature Result)
        {
            string[] ReturnArray = returnValue[0].Split(',');
            Result = default(Temperature);
            if (ReturnArray.Length >= 7)
            {
                double predata;
                if (iAnalyzer.ICStringToDouble(ReturnArray[5], out predata))
                {
                    Result.Value = predata;
                    Result.Unit = TemperatureUnit.C;
                    return true;
                }
            }
            Result.Value = double.NaN;
            Result.Unit = TemperatureUnit.unknown;
            return false;
        }

        /// <summary>
        /// Needs at least 21 fields and takes field 0 as millivolts; on failure it returns NaN with
        /// unit unknown.
        /// </summary>
        private static bool TryParseMillivoltField0(string[] returnValue, out Voltage Result)
        {
            string[] ReturnArray = returnValue[0].Split(',');
            Result = default(Voltage);
            if (ReturnArray.Length >= 21)
            {
                double predata;
                if (iAnalyzer.ICStringToDouble(ReturnArray[0], out predata))
                {
                    Result.Value = predata;
                    Result.Unit = VoltageUnit.mV;
                    return true;
                }
            }
            Result.Value = double.NaN;
            Result.Unit = VoltageUnit.unknown;
            return false;
        }

        /// <summary>
        /// Same 21-field reply as TryParseMillivoltField0, but it takes field 4 as millivolts.
        /// </summary>
        private static bool TryParseMillivoltField4(string[] returnValue, out Voltage Result)
        {
            string[] ReturnArray = returnValue[0].Split(',');
            Result = default(Voltage);
            if (ReturnArray.Length >= 21)
            {
                double predata;
                if (iAnalyzer.ICStringToDouble(ReturnArray[4], out predata))
                {
                    Result.Value = predata;
                    Result.Unit = VoltageUnit.mV;
                    return true;
                }
            }
            Result.Value = double.NaN;
            Result.Unit = VoltageUnit.unknown;
            return false;
        }

        /// <summary>
        /// Needs at least 21 fields and takes field 2 as ohms; on failure it returns NaN with unit
        /// unknown.
        /// </summary>
        private static bool TryParseOhmField2(string[] returnValue, out Resistance Result)
        {
            string[] ReturnArray = returnValue[0].Split(',');
            Result = default(Resistance);
            if (ReturnArray.Length >= 21)
            {
                double predata;
                if (iAnalyzer.ICStringToDouble(ReturnArray[2], out predata))
                {
                    Result.Value = predata;
                    Result.Unit = ResistanceUnit.Ohm;
                    return true;
                }
            }
            Result.Value = double.NaN;
            Result.Unit = ResistanceUnit.unknown;
            return false;
        }

        /// <summary>
        /// Same 21-field reply as TryParseOhmField2, but it takes field 6 as ohms.
        /// </summary>
        private static bool TryParseOhmField6(string[] returnValue, out Resistance Result)
        {
            string[] ReturnArray = returnValue[0].Split(',');
            Result = default(Resistance);
            if (ReturnArray.Length >= 21)
            {
                double predata;
                if (iAnalyzer.ICStringToDouble(ReturnArray[6], out predata))
                {
                    Result.Value = predata;
                    Result.Unit = ResistanceUnit.Ohm;
                    return true;
                }
            }
            Result.Value = double.NaN;
            Result.Unit = ResistanceUnit.unknown;
            return false;
        }

        /// <summary>
        /// Any non-empty reply counts as a successful parse, and only the exact text "1" gives
        /// true. So "0", "2" or "yes" all give false with success; only an empty string reports
        /// failure. TryParseZeroOrOne below is the strict variant.
        /// </summary>
        private static bool TryParseOneAsTrue(string[] returnValue, out bool result)
        {
            if (returnValue[0].Length > 0)
            {
                result = returnValue[0].Equals("1");
                return true;
            }
            else
            {
                result = false;
                return false;
            }
        }

        /// <summary>
        /// Matches the whole reply text exactly and case-sensitively: "PV", "AO", "SV", "TV", "FV"
        /// and "LoopCurrent" map to the members of the same name, and "%" maps to Percent. Any
        /// other text, such as "pv", gives UnKnown with false.
        /// </summary>
        private static bool TryParseHartProcessItem(string[] returnValue, out HartProcessItem result)
        {
            bool success;
            switch (returnValue[0])
            {
                case "PV":
                    result = HartProcessItem.PV;
                    success = true;
                    break;
                case "AO":
                    result = HartProcessItem.AO;
                    success = true;
                    break;
                case "%":
                    result = HartProcessItem.Percent;
                    success = true;
                    break;
                case "SV":
                    result = HartProcessItem.SV;
                    success = true;
                    break;
                case "TV":
                    result = HartProcessItem.TV;
                    success = true;
                    break;
                case "FV":
                    result = HartProcessItem.FV;
                    success = true;
                    break;
                case "LoopCurrent":
                    result = HartProcessItem.LoopCurrent;
                    success = true;
                    break;
                default:
                    result = HartProcessItem.UnKnown;
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// Unlike the other parsers, this one first checks that the reply array is non-empty. Field
        /// 0 must be numeric, and field 1 is kept as raw unit text. For example, "12.5,mA" becomes
        /// 12.5 with unit "mA"; fewer than two fields or a non-numeric value gives
        /// ValueAndUnit.Empty.
        /// </summary>
        private static bool TryParseValueAndUnit(string[] returnValue, out ValueAndUnit result)
        {
            if (returnValue.Length != 0)
            {
                string[] parameter = returnValue[0].Split(',');
                if (parameter.Length > 1)
                {
                    double value = double.NaN;
                    if (iAnalyzer.ICStringToDouble(parameter[0], out value))
                    {
                        result = new ValueAndUnit(value, parameter[1]);
                        return true;
                    }
                }
            }
            result = ValueAndUnit.Empty;
            return false;
        }

        /// <summary>
        /// Accepts only "0" and "1". Any other text reports failure with result false, so a caller
        /// can tell a real false apart from an unreadable reply.
        /// </summary>
        private static bool TryParseZeroOrOne(string[] returnValue, out bool result)
        {
            if (returnValue[0].Equals("0"))
            {
                result = false;
                return true;
            }
            else if (returnValue[0].Equals("1"))
            {
                result = true;
                return true;
            }
            else
            {
                result = false;
                return false;
            }
        }

        private static bool TryParseDoubleField2(string[] returnValue, out double result)
        {
            string[] parameter = returnValue[0].Split(',');
            if (parameter.Length >= 4)
            {
                result = Convert.ToDouble(parameter[2]);
                return true;
            }
            else
            {
                result = 0;
                return false;
            }
        }
        #endregion

        #region Power24V
        /// <summary>
        /// 设置24V是否开启
        /// </summary>
        public void Power24VOnOrOff(bool OnOrOff)
        {
            // Convert.ToInt16(bool) gives 1 for true and 0 for false, so the instrument receives
            // ":POWer24V:STATe 1" or ":POWer24V:STATe 0".
            this.Execute.Command(":POWer24V:STATe " + Convert.ToInt16(OnOrOff));
        }
        #endregion

        #region 20.process_log
        /// <summary>
        /// 查询当前程序运行状态
        /// </summary>
        public bool ProcessLog()
        {
            // ReturnValue Running or Exited 
            bool running;
            // The match is case-insensitive through ToUpper: "Running" gives true, and "Exited"
            // gives false with success. Any other reply also gives false but with a failed parse,
            // and because Query's bool is ignored the caller cannot tell that case from Exited.
            this.Query.String(":ProcessLog?",
            (string[] ReturnValue, out bool result) =>
            {
                if (ReturnValue[0].ToUpper().Equals("EXITED"))
                {
                    result = false;
                    return true;
                }
                else if (ReturnValue[0].ToUpper().Equals("RUNNING"))
                {
                    result = true;
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, out running);
            return running;
        }

        #endregion

        #region SENI Commands

        public bool SensorClear()
        {
            bool cleared;
            // Looks for "TOTAL:" in any letter case and checks the single character that follows
            // it. The parser returns result itself, so a count starting with '0' also counts as a
            // failed parse, and the method returns false then.
            this.Query.String(":SENSor:CLEAr?",
            (string[] ReturnValue, out bool result) =>
            {
                result = false;
                if (string.IsNullOrEmpty(ReturnValue[0]))
                    return false;

                // IndexOf runs on the upper-cased copy, but the offset still fits the original
                // string, since upper-casing these characters keeps the length.
                int offset = ReturnValue[0].ToUpper().IndexOf("TOTAL:");
                if (offset < 0)
                    return false;

                // Makes sure a character exists after the marker. For example, "TOTAL:" alone has
                // length 6 with offset 0, which is below the 7 required, so the parser returns
                // false.
                if (ReturnValue[0].Length < offset + ("TOTAL:").Length + 1)
                    return false;

                // Only one character is examined: "Total:3" and "TOTAL:10" give true, while
                // "TOTAL:0" and "TOTAL:05" give false.
                result = ReturnValue[0][offset + ("TOTAL:").Length] != '0';
                return result;
            }, out cleared);
            return cleared;
        }

        #endregion


        #region USB Commands


        /// <summary>
        /// 获取USB节点指令
        /// </summary>
        /// <param name="result">USB节点String集合</param>
        /// <param name="vid">前12位选择</param>
        /// <param name="pid">前13-24位选择</param>
        public bool USBGetDeviceState(ref List<string> result, int vid, int pid)
        {
            // vid and pid are appended in decimal to the command. The reply's first element holds
            // two hexadecimal fields, which are passed to USBDevice.Find with field 1 first and
            // field 0 second. The method returns Query's bool; the ref list is replaced through
            // the out result, not appended to.
            bool success = Query.String_Array(":USB:GETDevice " + vid + "," + pid, 500, 2,
                (string[] getvalue, out List<string> locationList) =>
                {
                    locationList = new List<string>();
                    String locationid0 = getvalue[0].Split(',')[0];
                    String locationid1 = getvalue[0].Split(',')[1];

                    UInt16 locationid, locationid00;
                    // AllowHexSpecifier accepts bare hex digits such as "1A2B" (no "0x" prefix).
                    // Values above FFFF do not fit UInt16, so the parser returns false.
                    if (UInt16.TryParse(locationid1, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out locationid) && UInt16.TryParse(locationid0, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out locationid00))
                    {
                        List<Selbera.IO.USB.DeviceProperties> locations = new List<Selbera.IO.USB.DeviceProperties>();

                        bool isSearchSmaeProEquipment = false;
                        // Find fills locations by ref; only its bool decides whether the parser
                        // reports success.
                        if (Selbera.IO.USB.USBDevice.Find(locationid, locationid00, ref locations))
                        {
                            foreach (Selbera.IO.USB.DeviceProperties locationItem in locations)
                            {
                                // Duplicate DeviceLocation strings are added only once, so the
                                // list holds each physical location a single time.
                                if (!locationList.Contains(locationItem.DeviceLocation))
                                {
                                    locationList.Add(locationItem.DeviceLocation);
                                    isSearchSmaeProEquipment = true;
                                }
                            }
                            if (!isSearchSmaeProEquipment)
                            {
                                locationList.Add(locations[0].DeviceLocation);
                            }
                            return true;
                        }
                        else
                            return false;

                    }
                    else
                        return false;

                }, out result);
            return success;
        }

        /// <summary>
        /// 职能产权机器 - 测试开关
        /// </summary>
        public bool SopTestState()
        {
            bool testState;
            // Only the exact upper-case "TRUE" gives true; "true" or "1" give false but still
            // count as a successful parse. The command is sent without a leading colon. Query's
            // bool is ignored.
            this.Query.String("SOP:TEST:STATUS?",

                (string[] ReturnValue, out bool result) =>
                {
                    if (ReturnValue[0].Length > 0)
                    {
                        if (ReturnValue[0] == "TRUE")
                            result = true;
                        else
                            result = false;

                        return true;
                    }
                    else
                    {
                        result = false;
                        return false;
                    }
                }, out testState);
            return testState;
        }


        /// <summary>
        /// 获取是否处于测试苦中状态
        /// </summary>
        public bool StandardIsTesting()
        {
            bool testing;
            this.Query.String(":STANdard:ISTesting?",

                (string[] ReturnValue, out bool result) =>
                {
                    // Any non-empty reply goes to Convert.ToBoolean, which accepts "True" or
                    // "False" in any case (surrounding whitespace allowed) and throws
                    // FormatException for text such as "1" or "0".
                    if (ReturnValue[0].Length > 0)
                    {
                        result = Convert.ToBoolean(ReturnValue[0]);
                        return true;
                    }
                    else
                    {
                        result = false;
                        return false;
                    }
                }, out testing);
            return testing;
        }
        #endregion

        #region 探针类
        /// <summary>
        /// 探度
        /// </summary>
        public double SOP_PROBE_DEPTH()
        {
            double Dresult;
            if (this.Query.String(":sop:probe:depth?",
                (string[] returnValue, out double result) =>
                {
                    string[] parameter = returnValue[0].Split(',');
                    if (parameter.Length >= 8)
                    {
                        result = Convert.ToDouble(parameter[4]);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }, out Dresult))
            {
                return Dresult;
            }
            else
                return 400;
        }

        /// <summary>
        /// 读取锁定状态（0 开锁 1 关锁）
        /// </summary>
        public Selbera.Comm.Data.Common.OpenCloseState HallSensorGetClosedLockState()
        {
            Selbera.Comm.Data.Common.OpenCloseState state;
            // Any reply that parses as an integer is a success: 1 gives Closed, and every other
            // integer (0, 2, -1) gives Opened. Non-numeric text or a failed query gives Unknown.
            if (Query.String("Hall_sensor:get_closed_lock_state?",
                (string[] returnValue, out Selbera.Comm.Data.Common.OpenCloseState result) =>
                {
                    int iclose;
                    if (int.TryParse(returnValue[0], out iclose))
                    {
                        if (iclose == 1)
                        {
                            result = Selbera.Comm.Data.Common.OpenCloseState.Closed;
                        }
                        else
                        {
                            result = Selbera.Comm.Data.Common.OpenCloseState.Opened;
                        }
                        return true;
                    }
                    result = Selbera.Comm.Data.Common.OpenCloseState.Unknown;
                    return false;
                }, out state))
            {
                return state;
            }
            return Selbera.Comm.Data.Common.OpenCloseState.Unknown;
        }
        #endregion

        #region ATC探针自检
        /// <summary>
        /// 查询ATC自检状态
        /// </summary>
        public List<string> ATCGetSelftest()
        {
            List<string> states;
            // The reply is Base64. Its first three decoded bytes give the test item, the progress
            // and the outcome, each turned into a label in the returned list. For example, bytes
            // {1, 1, 0} give ["Touch", "TestCompletion", "TestFailure"]. Extra bytes are ignored;
            // fewer than three give an empty list with a false parse. Query's bool is ignored.
            this.Query.String_Array("STANdard:SelfTest:GET?", 300, 3,
                (string[] returnValue, out List<string> result) =>
                {
                    List<string> Returnbool = new List<string>();
                    // Convert.FromBase64String throws FormatException for text that is not valid
                    // Base64; the parser does not catch it.
                    byte[] dataString = Convert.FromBase64String(returnValue[0]);

                    if (dataString.Length >= 3)
                    {
                        // Byte 0 picks the item: 0 is Badpixel, 1 is Touch, and any other value,
                        // not only 2, is Speaker.
                        if (dataString[0] == 0)
                            Returnbool.Add("Badpixel");
                        else if (dataString[0] == 1)
                            Returnbool.Add("Touch");
                        else
                            Returnbool.Add("Speaker");

                        if (dataString[1] == 0)
                            Returnbool.Add("BeingTested");
                        else
                            Returnbool.Add("TestCompletion");

                        if (dataString[2] == 0)
                            Returnbool.Add("TestFailure");
                        else
                            Returnbool.Add("TestSuccess");

                        result = Returnbool;
                        return true;
                    }
                    else
                    {
                        result = Returnbool;
                        return false;
                    }
                }, out states);
            return states;
        }
        #endregion

        public bool DisplayDifferVoltage(out double result)
        {
            result = 0;
            return this.Query.String(":DISPlay:DIFFERVOLT?", (string[] returnValue, out double value) =>
                {
                    string[] parameter = returnValue[0].Split(',');

                    if (parameter.Length >= 4)
                    {
                        value = Convert.ToDouble(parameter[1]);
                        return true;
                    }
                    else
                    {
                        value = 0;
                        return false;
                    }
                }, out result);
        }

        /// <summary>
        /// 标准用 - 探度获得
        /// </summary>
        public double GetStanderdProbeDepth()
        {

            double Dresult;
            // Same pattern as SOP_PROBE_DEPTH, but it sends a different command, needs only four
            // fields and reads field 3. It falls back to the same fixed 400 when Query reports
            // failure.
            if (this.Query.String(":standard:probe:depth?",
                (string[] returnValue, out double result) =>
                {
                    string[] parameter = returnValue[0].Split(',');
                    if (parameter.Length >= 4)
                    {
                        result = Convert.ToDouble(parameter[3]);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }, out Dresult))
            {
                return Dresult;
            }
            else
                return 400;
        }
    }
}
