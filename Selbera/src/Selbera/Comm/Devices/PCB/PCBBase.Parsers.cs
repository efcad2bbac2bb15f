using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.PCB;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The members of PCBBase that its pieces call and that no piece holds: reply helpers, the
    /// parsers named by their callers, and PCBAnalyse (which calls the nested parser class
    /// PCBAnalyseParsers in PCBBase.Implement.cs).
    /// </summary>
    public partial class PCBBase
    {
        #region Separators and reply helpers

        protected const char COMMA = ',';
        protected const char SEMICOLON = ';';

        /// <summary>A check of the reply lines of a set command (true: the device confirmed it).</summary>
        protected delegate bool AnalyseReturnValueHandler(string[] returnValue);

        /// <summary>The reply parsers of PCBBase.ReplyParsers.cs.</summary>
        [NonSerialized]
        private readonly ReplyParsers Parsers = new ReplyParsers();

        /// <summary>The temperature units a reply names by their name (UNIT:TEMPerature and OPTions).</summary>
        protected static readonly Dictionary<int, Unit> unitMap = new Dictionary<int, Unit>()
        {
            { 1000, TemperatureUnit.K },
            { 1001, TemperatureUnit.C },
            { 1002, TemperatureUnit.F },
            { 1003, TemperatureUnit.R },
            { 999, TemperatureUnit.Re },
        };

        /// <summary>A successful result built by a parser.</summary>
        protected static iResponse<T> Response<T>(T result)
        {
            return new iResponse<T>(new List<iResult>(), result);
        }

        /// <summary>A failed result built by a parser, with the value it got so far.</summary>
        protected static iResponse<T> ResponseFault<T>(T result, iErrorCode errorCode)
        {
            return new iResponse<T>(new List<iResult>(), false, errorCode, result);
        }

        /// <summary>A failed result built by a parser that got no value.</summary>
        protected static iResponse<T> ResponseFault<T>(iErrorCode errorCode)
        {
            return new iResponse<T>(new List<iResult>(), false, errorCode, default(T));
        }

        /// <summary>
        /// Sends the commands; analyse gets the reply text (lines joined by ',') and builds the
        /// response. A reply analyse cannot read is Fault3001.
        /// </summary>
        public iResponse<T> OnExecute<T>(Func<string, iResponse<T>> analyse, params string[] cmds)
        {
            return OnExecute(analyse, cmds.Length, cmds);
        }

        /// <summary>As above, with at least expectedReplyCount reply lines.</summary>
        public iResponse<T> OnExecute<T>(Func<string, iResponse<T>> analyse, int expectedReplyCount, params string[] cmds)
        {
            iResponse<string> reply = OnExecute<string>((string[] returnValue, out string result) =>
            {
                result = string.Join(",", returnValue);
                return true;
            }, expectedReplyCount, cmds);
            if (!reply.IsCorrect)
                return new iResponse<T>(reply.Content, reply.ErrorCode);
            iResponse<T> response;
            try
            {
                response = analyse(reply.Result);
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException)
            {
                return new iResponse<T>(reply.Content, iErrorCode.Fault3001);
            }
            return new iResponse<T>(reply.Content, response.IsCorrect, response.ErrorCode, response.Result);
        }

        /// <summary>
        /// Sends set commands whose replies handler checks (false: Fault3002). The commands come as
        /// an array (not params), so lambdas given with a single command text keep going to the
        /// generic parser overloads.
        /// </summary>
        protected iResponse OnExecute(AnalyseReturnValueHandler handler, string[] cmds)
        {
            iResponse<bool> response = OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                result = handler(returnValue);
                return true;
            }, cmds);
            if (response.IsCorrect && !response.Result)
                return new iResponse(response.Content, iErrorCode.Fault3002);
            return new iResponse(response.Content, response.ErrorCode);
        }

        /// <summary>The query form of the older pieces: Execute(parser, command).</summary>
        public iResponse<T> Execute<T>(AnalyseReturnValueHandler<T> handler, params string[] cmds)
        {
            return OnExecute(handler, cmds);
        }

        /// <summary>
        /// A CPPI frame through the controller tunnel; the reply is the Base64 of the board's frame,
        /// whose payload (CDatagram.Block) analyse reads.
        /// </summary>
        public iResponse<T> ControlTransmissionInstruction<T>(iCPPICommand command, Func<byte[], T> analyse)
        {
            return ControlTransmissionInstruction<T>(command, ToBlockHandler(analyse));
        }

        /// <summary>As ControlTransmissionInstruction, through the electrical board's tunnel.</summary>
        public iResponse<T> ElectricalTransmissionInstruction<T>(iCPPICommand command, Func<byte[], T> analyse)
        {
            return ElectricalTransmissionInstruction<T>(command, ToBlockHandler(analyse));
        }

        /// <summary>A CPPI V3 frame through the controller tunnel; analyse reads the reply payload.</summary>
        public iResponse<T> ControlTransmissionInstruction<T>(iCPPIV3Command command, Func<byte[], T> analyse)
        {
            return ControlTransmissionInstruction<T>(command, ToBlockHandler(analyse));
        }

        /// <summary>One exchange of a binary command (a CPPI V3 frame sent as it is) under the device's policy.</summary>
        public iResult Execute(iCommand command)
        {
            return CommInstance.Execute(command, Policy);
        }

        private static AnalyseReturnValueHandler<T> ToBlockHandler<T>(Func<byte[], T> analyse)
        {
            return (string[] returnValue, out T result) =>
            {
                result = default(T);
                byte[] block = new CDatagram(Convert.FromBase64String(returnValue[0].Trim().Trim('"'))).Block;
                if (block == null || block.Length == 0)
                    return false;
                result = analyse(block);
                return true;
            };
        }

        #endregion

        #region Value parsers named by the pieces

        /// <summary>
        /// The reply parser of the generic readers (GetTaskData and the sensor queries), chosen by
        /// the type read: numbers, flags and integer lists as text; sensor records by the parsers
        /// of ReplyParsers; tasks, results and instruments as the Base64 of their protobuf bytes
        /// (in double quotes, "" for an empty list).
        /// </summary>
        protected bool AnalyseReturnValue<T>(string[] returnValue, out T result)
        {
            object value = null;
            bool ok;
            Type type = typeof(T);
            if (type == typeof(int))
            {
                int i;
                ok = int.TryParse(returnValue[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i);
                value = i;
            }
            else if (type == typeof(bool))
            {
                string text = returnValue[0].Trim();
                ok = text == "1" || text == "0";
                value = text == "1";
            }
            else if (type == typeof(int[]))
            {
                List<int> list = new List<int>();
                ok = true;
                foreach (string field in returnValue[0].Split(COMMA))
                {
                    int i;
                    if (!int.TryParse(field.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    {
                        ok = false;
                        break;
                    }
                    list.Add(i);
                }
                value = list.ToArray();
            }
            else if (type == typeof(List<Sensor>))
            {
                List<Sensor> sensors;
                ok = Parsers.TryParseSensorList(returnValue, out sensors);
                value = sensors;
            }
            else if (type == typeof(Sensor))
            {
                Sensor sensor;
                ok = Parsers.TryParseSensor(returnValue, out sensor);
                string record = returnValue[0].Trim();
                // A data record (GetApplicationDatas): "<base64>,<CRC-16>", read as the certificate's.
                if (!ok && record.Split(COMMA).Length == 2)
                    ok = Parsers.TryParseSensorCertificate(new[] { record }, out sensor);
                value = sensor;
            }
            else if (type == typeof(ExternalSensorState))
            {
                ExternalSensorState state;
                ok = Parsers.TryParseExternalSensorState(returnValue, out state);
                value = state;
            }
            else if (type == typeof(TemperatureSensorInfoData))
            {
                TemperatureSensorInfoData info;
                ok = Parsers.TryParseTemperatureSensorInfo(returnValue, out info);
                value = info;
            }
            else
            {
                byte[] bytes = Convert.FromBase64String(returnValue[0].Trim().Trim('"'));
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    value = ProtoBuf.Serializer.Deserialize<T>(ms);
                }
                ok = value != null;
            }
            result = ok ? (T)value : default(T);
            return ok;
        }

        /// <summary>The unit of a numeric unit id (unknown when the id is not known).</summary>
        protected Unit GetUnitById(int unitID)
        {
            Unit unit;
            GetUnitByID(unitID.ToString(CultureInfo.InvariantCulture), out unit);
            return unit;
        }

        private bool ConvertTo_Int32(string[] returnValue, out int result)
        {
            return int.TryParse(returnValue[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        private bool ConvertTo_Double(string[] returnValue, out double result)
        {
            return iAnalyzer.ICStringToDouble(returnValue[0].Trim(), out result);
        }

        /// <summary>"1" true, "0" false.</summary>
        private bool ConvertTo_Boolean(string[] returnValue, out bool result)
        {
            string text = returnValue[0].Trim();
            result = text == "1";
            return text == "1" || text == "0";
        }

        private bool ConvertTo_iVersion(string[] returnValue, out iVersion result)
        {
            result = iAnalyzer.CSTVersionToiVersion(returnValue[0].Trim().Trim('"'));
            return result != null;
        }

        /// <summary>"1" open, "0" closed.</summary>
        private bool Convert_StringTo_ExcludeState(string[] returnValue, out OpenCloseState result)
        {
            return AnalyseOpenColse(new string[] { returnValue[0].Trim() }, out result);
        }

        /// <summary>The check state by its number (0 OK, 1 fault).</summary>
        private bool Convert_StringTo_CheckStata(string[] returnValue, out CheckStata result)
        {
            int code;
            result = CheckStata.UnKnown;
            if (!int.TryParse(returnValue[0].Trim(), out code) || !Enum.IsDefined(typeof(CheckStata), code))
                return false;
            result = (CheckStata)code;
            return true;
        }

        /// <summary>"lower,upper,unitId".</summary>
        private bool ConvertTo_TemperatureRange(string[] returnValue, out TemperatureRange result)
        {
            return AnalyzerTemperatureRange(returnValue, out result);
        }

        /// <summary>"value,unitId".</summary>
        private bool ConvertTo_Temperature(string[] returnValue, out Temperature result)
        {
            return AnalyzerTemperature(returnValue, out result);
        }

        /// <summary>The temperature unit by its id (UNIT:TEMPerature?).</summary>
        private bool AnalyseTemperatureUnit(string[] returnValue, out Unit result)
        {
            return GetUnitByID(returnValue[0].Trim(), out result);
        }

        // MEASure:SCALar:AELectricity? answers "CH1 block;CH2 block;EXT block;status", a block being
        // "pvUnitId,pv,svUnitId,sv,tv,extra1,extra2" and the status "error,24V,ADtemp,CH1 24V,CH2 24V,
        // +2.5V,-2.5V,+5V,-5V,-5.8V" (see RTC.ValidAllChangelDataString). Extra1 of a channel is its
        // thermocouple mV, Extra2 its standard resistance; TV of EXT is the reference resistance
        // before correction.
        private static bool TryGetAElectricityField(string[] returnValue, int block, int field, out double value)
        {
            value = double.NaN;
            string[] blocks = returnValue[0].Split(SEMICOLON);
            if (blocks.Length <= block)
                return false;
            string[] fields = blocks[block].Split(COMMA);
            return fields.Length > field && iAnalyzer.ICStringToDouble(fields[field], out value);
        }

        private bool ParseRefResistanceOriginalValue(string[] returnValue, out ValueUnitData result)
        {
            result = ValueUnitData.Empty;
            double value;
            if (!TryGetAElectricityField(returnValue, 2, 4, out value))
                return false;
            result = new ValueUnitData(value, ResistanceUnit.Ohm);
            return true;
        }

        private bool ParseChA24V(string[] returnValue, out Voltage result)
        {
            return ParseVoltage(returnValue, 3, 3, VoltageUnit.V, out result);
        }

        private bool ParseChB24V(string[] returnValue, out Voltage result)
        {
            return ParseVoltage(returnValue, 3, 4, VoltageUnit.V, out result);
        }

        private bool ParseChASmV(string[] returnValue, out Voltage result)
        {
            return ParseVoltage(returnValue, 0, 5, VoltageUnit.mV, out result);
        }

        private bool ParseChBSmV(string[] returnValue, out Voltage result)
        {
            return ParseVoltage(returnValue, 1, 5, VoltageUnit.mV, out result);
        }

        private static bool ParseVoltage(string[] returnValue, int block, int field, Unit unit, out Voltage result)
        {
            double value;
            result = new Voltage(double.NaN, unit);
            if (!TryGetAElectricityField(returnValue, block, field, out value))
                return false;
            result = new Voltage(value, unit);
            return true;
        }

        private bool ParseChAStandardResistance(string[] returnValue, out Resistance result)
        {
            return ParseResistance(returnValue, 0, out result);
        }

        private bool ParseChBStandardResistance(string[] returnValue, out Resistance result)
        {
            return ParseResistance(returnValue, 1, out result);
        }

        private static bool ParseResistance(string[] returnValue, int block, out Resistance result)
        {
            double value;
            result = new Resistance();
            result.Unit = ResistanceUnit.Ohm;
            result.Value = double.NaN;
            if (!TryGetAElectricityField(returnValue, block, 6, out value))
                return false;
            result.Value = value;
            return true;
        }

        /// <summary>MEASure:SCALar:ELECtricity&lt;n&gt;? "unitId,value,oldValue": the value before filtering.</summary>
        private bool ParseElectricityOldValue(string[] returnValue, out ValueUnitData result)
        {
            result = ValueUnitData.Empty;
            string[] fields = returnValue[0].Split(COMMA);
            int unitId;
            double value;
            if (fields.Length < 3 || !int.TryParse(fields[0], out unitId) || !iAnalyzer.ICStringToDouble(fields[2], out value))
                return false;
            result = new ValueUnitData(value, Unit.Parse(unitId));
            return true;
        }

        /// <summary>The heater power in percent, field 4 of the control reply.</summary>
        private bool ParseHeatingPower(string[] returnValue, out double result)
        {
            string[] fields = returnValue[0].Split(COMMA);
            result = 0;
            return fields.Length > 4 && iAnalyzer.ICStringToDouble(fields[4].Trim(), out result);
        }

        #endregion

        #region Reply outputs

        /// <summary>How Outputs.Launch reads a reply: a channel value ("[name,]value") or the reply text.</summary>
        public enum iResultType
        {
            ChannelValue,
            Other
        }

        /// <summary>The reply lines of a query, as the older pieces read them (reply.Outputs.Launch).</summary>
        public class ReplyOutputs
        {
            private readonly string[] _reply;

            public ReplyOutputs(string[] reply)
            {
                _reply = reply;
            }

            /// <summary>Hands the reply, read as type says, to pick and gives its value.</summary>
            public T Launch<T>(iResultType type, Func<ReplyValue, T> pick)
            {
                string text = string.Join(",", _reply).Trim();
                if (type == iResultType.ChannelValue)
                {
                    string[] fields = text.Split(COMMA);
                    text = fields[fields.Length - 1].Trim();
                }
                return pick(new ReplyValue(text));
            }
        }

        /// <summary>One value of a reply: its text, or the text as an integer.</summary>
        public class ReplyValue
        {
            private readonly string _text;

            public ReplyValue(string text)
            {
                _text = text;
            }

            public int ChannelInt32
            {
                get { return int.Parse(_text, NumberStyles.Integer, CultureInfo.InvariantCulture); }
            }

            public bool Equals(string text)
            {
                return _text == text;
            }

            public override string ToString()
            {
                return _text;
            }

            public static implicit operator string(ReplyValue value)
            {
                return value._text;
            }
        }

        /// <summary>Appends the first group of every match of pattern in value to builder, separated by ','.</summary>
        private static void envirment(string value, StringBuilder builder, string pattern)
        {
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(value, pattern))
            {
                if (builder.Length > 0)
                    builder.Append(',');
                builder.Append(match.Groups[1].Value);
            }
        }

        #endregion

        #region Tools

        /// <summary>Text forms the command catalogue (PCB_Functions.*) puts into its commands.</summary>
        internal static class Tools
        {
            /// <summary>"yyyy,MM,dd,HH,mm,ss".</summary>
            public static string DateTimeConvertString(DateTime time)
            {
                return time.ToString("yyyy,MM,dd,HH,mm,ss", CultureInfo.InvariantCulture);
            }

            public static string DateTimeConvertString(string time)
            {
                return DateTimeConvertString(DateTime.Parse(time, CultureInfo.InvariantCulture));
            }

            /// <summary>The name of an enum value ("" for none).</summary>
            public static string EnumToString(Enum value)
            {
                return value == null ? string.Empty : value.ToString();
            }
        }

        #endregion

        #region PCBAnalyse

        /// <summary>
        /// The parsers PCBBase.Diagnostics calls by name: each hands the reply lines to the matching parser of
        /// the nested class PCBAnalyseParsers (PCBBase.Implement.cs) and gives its value, or throws FormatException
        /// when the reply does not parse.
        /// </summary>
        private static class PCBAnalyse
        {
            private static readonly PCBAnalyseParsers parsers = new PCBAnalyseParsers();

            private delegate bool Parser<T>(string[] returnValue, out T result);

            private static T Run<T>(Parser<T> parser, string[] returnValue)
            {
                T result;
                if (!parser(returnValue, out result))
                    throw new FormatException("Reply does not parse: " + string.Join(",", returnValue));
                return result;
            }

            /// <summary>The Base64 CDatagram reply of the electrical board's loader version.</summary>
            public static readonly AnalyseReturnValueHandler<string> AnalyseElectricalLoaderVersionRead = parsers.TryParseElectricalLoaderVersion;

            public static byte AnalyseSingleByte2(string[] p) { return Run<byte>(parsers.TryParseSingleByte2, p); }
            public static DateTime AnalyseElectricalDate(string[] p) { return Run<DateTime>(parsers.TryParseElectricalDate, p); }
            public static DateTime AnalyseDateTime(string[] p) { return Run<DateTime>(parsers.TryParseDateTime, p); }
            public static List<double> AnalyseDoubleGroup(string[] p) { return Run<List<double>>(parsers.TryParseDoubleGroup, p); }
            public static T AnalyseString<T>(string[] p) { return (T)(object)Run<string>(parsers.TryParseString, p); }
            public static T AnalyseLangue<T>(string[] p) { return (T)(object)Run<MachineLanguages>(parsers.TryParseLanguage, p); }
            public static ControllerRunInfo AnalyseControllerRunInfo(string[] p) { return Run<ControllerRunInfo>(parsers.TryParseControllerRunInfo, p); }
            public static double AnalyseControllerLowerPower(string[] p) { return Run<double>(parsers.TryParseControllerLowerPower, p); }
            public static double AnalyseControllerHighPower(string[] p) { return Run<double>(parsers.TryParseControllerHighPower, p); }
            public static double AnalyseControllerFanOpen(string[] p) { return Run<double>(parsers.TryParseControllerFanOpen, p); }
            public static double AnalyseControllerFanOutput(string[] p) { return Run<double>(parsers.TryParseControllerFanOutput, p); }
            public static double AnalyseControllerFanSpeed(string[] p) { return Run<double>(parsers.TryParseControllerFanSpeed, p); }
            public static double AnalyseControllerTemperatureDifference(string[] p) { return Run<double>(parsers.TryParseControllerTemperatureDifference, p); }
            public static double AnalyseControllerRevisedTemperature(string[] p) { return Run<double>(parsers.TryParseControllerRevisedTemperature, p); }
            public static double AnalyseControllerSensorTemperature(string[] p) { return Run<double>(parsers.TryParseControllerSensorTemperature, p); }
            public static double AnalyseControllerAtmosValue(string[] p) { return Run<double>(parsers.TryParseControllerAtmosValue, p); }
            public static bool AnalyseControllerAtmosState(string[] p) { return Run<bool>(parsers.TryParseControllerAtmosState, p); }
            public static bool AnalyseControllerTemperatureAlarmStatus(string[] p) { return Run<bool>(parsers.TryParseControllerTemperatureAlarmStatus, p); }
            public static string AnalyseControllerAlarm(string[] p) { return Run<string>(parsers.TryParseControllerAlarm, p); }
            public static double AnalyseControllerAlternatingVoltage(string[] p) { return Run<double>(parsers.TryParseControllerAlternatingVoltage, p); }
            public static double AnalyseControllerPowerCurrent(string[] p) { return Run<double>(parsers.TryParseControllerPowerCurrent, p); }
            public static double AnalyseControllerPCBTemperature(string[] p) { return Run<double>(parsers.TryParseControllerPCBTemperature, p); }
            public static double AnalyseController12V(string[] p) { return Run<double>(parsers.TryParseController12V, p); }
            public static double AnalyseController5_85V(string[] p) { return Run<double>(parsers.TryParseController5_85V, p); }
            public static double AnalyseController5V(string[] p) { return Run<double>(parsers.TryParseController5V, p); }
            public static double AnalyseController24V(string[] p) { return Run<double>(parsers.TryParseController24V, p); }
            public static double AnalyzeSystemVoltage(string[] p) { return Run<double>(parsers.TryParseSystemVoltage, p); }
            public static double AnalyzeSystem5V(string[] p) { return Run<double>(parsers.TryParseSystem5V, p); }
            public static double AnalyzeSystem12V(string[] p) { return Run<double>(parsers.TryParseSystem12V, p); }
            public static double AnalyzeSystem3_3V(string[] p) { return Run<double>(parsers.TryParseSystem3_3V, p); }
            public static List<string> AnalyseCheckerState(string[] p) { return Run<List<string>>(parsers.TryParseCheckerState, p); }
            public static TemperatureTestData AnalyseTemperatureTestData(string[] p) { return Run<TemperatureTestData>(parsers.TryParseTemperatureTestData, p); }
            public static TemperatureCalibrationState AnalyseTemperatureFieldData(string[] p) { return Run<TemperatureCalibrationState>(parsers.TryParseTemperatureCalibrationState, p); }
            public static TemperatureCalibrationData AnalyzeTemperatureCalibrationData(string[] p) { return Run<TemperatureCalibrationData>(parsers.TryParseTemperatureCalibrationData, p); }

            /// <summary>
            /// DIAGnostic:CONTroller:TEMP:SDATa?: the layout of CALI:SET? (PCBBase.DeviceInfo): point count p,
            /// unit id, then twelve blocks of p values (set point, difference, reference, gradient,
            /// internal, difference temperature, ambient, upper and lower power, fan, voltage, current).
            /// </summary>
            public static CalibrationInterfaceData AnalyseCalibrationInterfaceData(string[] p)
            {
                string[] datas = p[0].Replace("\"", string.Empty).Split(',');
                CalibrationInterfaceData result = new CalibrationInterfaceData();
                int count = int.Parse(datas[0], CultureInfo.InvariantCulture);
                result.PointCount = count;
                result.TemUnit = Unit.Parse(int.Parse(datas[1], CultureInfo.InvariantCulture));
                result.CalibrationDataList = new List<CalibrationInterfaceDataItem>();
                Func<int, int, double> value = (block, i) => double.Parse(datas[count * block + i + 2], CultureInfo.InvariantCulture);
                for (int i = 0; i < count; i++)
                {
                    result.CalibrationDataList.Add(new CalibrationInterfaceDataItem()
                    {
                        SetPoint = value(0, i),
                        DifferenceValue = value(1, i),
                        RefTemperature = value(2, i),
                        TgrdTemperature = value(3, i),
                        InternalTemperature = value(4, i),
                        DifferenceTemperature = value(5, i),
                        AmbientTemperature = value(6, i),
                        UpperPower = value(7, i),
                        LowerPower = value(8, i),
                        FanPower = value(9, i),
                        Voltage = value(10, i),
                        ElectricCurrent = value(11, i),
                    });
                }
                return result;
            }

            /// <summary>
            /// Whether the calibration-due date (DIAGnostic:CalDueDate? "Y,M,D", "?" when none is
            /// set) has passed.
            /// </summary>
            public static bool AnalyzeDateTimeExpried(string[] p)
            {
                DateTime due = AnalyseDateTime(p);
                return due != DateTime.MaxValue && due.Date < DateTime.Today;
            }

            /// <summary>"name:value#name:value" (the same form as SYS:DEBUG?).</summary>
            public static Dictionary<string, string> AnalyzeStatisticalTime(string[] p)
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                foreach (string item in p[0].Trim().Trim('"').Split('#'))
                {
                    string[] pair = item.Split(new char[] { ':' }, 2);
                    if (pair.Length != 2)
                        throw new FormatException("Statistical time entry without a value: " + item);
                    result[pair[0]] = pair[1];
                }
                return result;
            }
        }

        #endregion
    }

    /// <summary>Text helpers the PCB pieces call on values.</summary>
    public static class PCBExtensions
    {
        extension(string[] reply)
        {
            /// <summary>The reply lines of a query, read with Launch.</summary>
            public PCBBase.ReplyOutputs Outputs
            {
                get { return new PCBBase.ReplyOutputs(reply); }
            }
        }

        /// <summary>The bytes [offset, offset + count) as upper-case hex pairs ("0A1B...").</summary>
        public static string HexByteArrayToString(this byte[] bytes, int offset, int count)
        {
            StringBuilder text = new StringBuilder(count * 2);
            for (int i = offset; i < offset + count && i < bytes.Length; i++)
                text.Append(bytes[i].ToString("X2", CultureInfo.InvariantCulture));
            return text.ToString();
        }

        /// <summary>The EnumDescription text of an enum value (its name when it has none).</summary>
        public static string GetEnumDescription(this Enum value)
        {
            return Selbera.Comm.Devices.PCB.Task.Types.EnumDescription.GetEnumDescription(value);
        }
    }
}
