/*
 * Turns ATC reply text into typed values. The instance parsers on ATCBase either wrap the device's
 * Parse* helpers, passing the text as a one-element reply array, or split the text into comma
 * fields themselves. The nested ReplyParsers holds the CPPI, identity, controller and plain-value
 * parsers. It is created lazily on first use, and AnalyzerHeap, AnalyseReturnValue and emAnalyzer
 * all return that one instance. A failed parse shows up as null, by way of Parsed, or as a thrown
 * format, argument or index exception. The Adapt wrapper in ATCBase.Handlers catches these and
 * reports the reply as not parsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Data.ATC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using AllElectricityData = Selbera.Comm.Devices.ATC.Data.AllElectricityData;
using CheckStata = Selbera.Comm.Data.PCB.CheckStata;
using HartProcessItem = Selbera.Comm.Data.Common.HartProcessItem;
using RTDChannelInfo = Selbera.Comm.Devices.ATC.Data.RTDChannelInfo;
using TCChannelInfo = Selbera.Comm.Devices.ATC.Data.TCChannelInfo;
using VoltagePlusMinus = Selbera.Comm.Devices.ATC.Data.VoltagePlusMinus;
using VoltageType = Selbera.Comm.Devices.ATC.Data.VoltageType;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The reply parsers of ATCBase, written from their callers. Each takes the reply text (the reply
    /// lines joined by ',') and answers the value, or null / an exception when it does not parse. Where
    /// ATCBase.DeviceInfoAndHelpers and ATCBase.ReplyParsers hold a parser for the reply, it is used; the reply formats are listed
    /// in stubs/devices/README.md ("ATC").
    /// </summary>
    public partial class ATCBase
    {
        /// <summary>
        /// Marked NonSerialized, so a serialized ATCBase does not carry its parsers. After
        /// deserialization the field is null and the Parsers getter rebuilds it.
        /// </summary>
        [NonSerialized]
        private ReplyParsers _replyParsers;

        private ReplyParsers Parsers
        {
            // The first access creates the instance and every later access reuses it.
            get { return _replyParsers ?? (_replyParsers = new ReplyParsers(this)); }
        }

        /// <summary>The parsers of the CPPI-tunnel, identity and system replies.</summary>
        private ReplyParsers AnalyzerHeap { get { return Parsers; } }

        /// <summary>The parsers of the temperature-controller and channel replies.</summary>
        private ReplyParsers AnalyseReturnValue { get { return Parsers; } }

        /// <summary>The parsers of the plain value replies.</summary>
        private ReplyParsers emAnalyzer { get { return Parsers; } }

        /// <summary>Thrown by a parser when a reply has fewer fields than its layout.</summary>
        public class DataErrorException : FormatException
        {
            /// <summary>
            /// The class derives from FormatException, so the exception filter in Adapt catches it
            /// and the reply counts as not parsed instead of failing the call.
            /// </summary>
            public DataErrorException(string reply)
                : base("Reply does not match its layout: " + reply)
            {
            }
        }

        private static string[] Fields(string v)
        {
            // Splits on every comma, then trims whitespace and then double quotes from each field.
            // For example, ` "A", 2` gives ["A","2"], and an empty reply gives one empty field.
            // Reply lines are already joined with ',' by the handlers, so fields from several
            // lines land in one array. A comma inside quotes still splits.
            return v.Split(',').Select(f => f.Trim().Trim('"')).ToArray();
        }

        private static double ToDouble(string text)
        {
            // The invariant culture means "1.5e3" parses as 1500, while "1,5" fails with a
            // FormatException.
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static T ToEnum<T>(string text) where T : struct
        {
            T value;
            // The parse ignores case. Enum.TryParse also accepts numeric text, so "3" yields the
            // value 3 even when no member has that number.
            if (!Enum.TryParse(text.Trim(), true, out value))
                throw new FormatException(text);
            return value;
        }

        private static T Parsed<T>(bool ok, T value) where T : class
        {
            // Turns a helper's false result into null, which Adapt then treats as not parsed.
            return ok ? value : null;
        }

        /// <summary>"value,unit id" (or a bare value: its unit is unknown).</summary>
        private PhysicalData StringToPhysicalData(string text)
        {
            string[] f = Fields(text);
            // Unit.unknown survives only when the reply has no second field. Otherwise GetUnitByID
            // must assign its out value, which replaces the default whether or not the lookup
            // succeeds.
            Unit unit = Unit.unknown;
            if (f.Length > 1)
                GetUnitByID(f[1], out unit);
            return new PhysicalData(ToDouble(f[0]), unit);
        }

        private Unit GetUnit(int id)
        {
            Unit unit;
            // When the device's lookup fails for the id text, the unit falls back to Unit.Parse of
            // the numeric id.
            return GetUnitByID(id.ToString(CultureInfo.InvariantCulture), out unit) ? unit : Unit.Parse(id);
        }

        /// <summary>"lower,upper,unit" as ATCBase.ReplyParsers reads a voltage range.</summary>
        private VoltageRange ResolveVoltageRange(string text)
        {
            VoltageRange range;
            // A struct result cannot signal failure with null, so a failed parse throws.
            if (!ParseVoltageRange(new[] { text }, out range))
                throw new DataErrorException(text);
            return range;
        }

        #region Parsers of ATCBase.NetworkAndDiagnostics and ATCBase.Cmd (instance method groups)

        private string[] AnalyzeString(string v)
        {
            string[] result;
            // Returns null when the comma-list helper fails.
            return ParseCommaList(new[] { v }, out result) ? result : null;
        }

        private int AnalyzeInt32(string v)
        {
            int result;
            // An int cannot be null, so this value parser throws; the reference-type parsers in
            // this region use Parsed instead. The same split applies to AnalyzeByte,
            // AnalyzeRoomTemp and Get24VStateAnalyse.
            if (!ParseIntValue(new[] { v }, out result))
                throw new DataErrorException(v);
            return result;
        }

        private List<Sensor> AnalyzeSensorList(string v)
        {
            List<Sensor> result;
            return Parsed(ParseSensorList(new[] { v }, out result), result);
        }

        private Sensor AnalyzeSensor(string v)
        {
            Sensor result;
            return Parsed(ParseSensorInfo(new[] { v }, out result), result);
        }

        private Sensor AnalyzeSensorData(string v)
        {
            Sensor result;
            return Parsed(ParseSensorData(new[] { v }, out result), result);
        }

        private int[] AnalyzeInt32Array(string v)
        {
            int[] result;
            return Parsed(ParseIntPair(new[] { v }, out result), result);
        }

        private bool AnalyzeByte(string v)
        {
            bool result;
            if (!ParseFlag(new[] { v }, out result))
                throw new DataErrorException(v);
            return result;
        }

        private List<bool> AnalyzeFeatures(string v)
        {
            List<bool> result;
            return Parsed(ParseBoolList(new[] { v }, out result), result);
        }

        private Temperature AnalyzeRoomTemp(string v)
        {
            Temperature result;
            if (!ParseTemperature(new[] { v }, out result))
                throw new DataErrorException(v);
            return result;
        }

        private List<StartupLogosModel> AnalyzeLOGO(string v)
        {
            List<StartupLogosModel> result;
            return Parsed(ParseStartupLogos(new[] { v }, out result), result);
        }

        private MEASureData AnalyzeMEASure(string v)
        {
            MEASureData result;
            return Parsed(ParseMeasureData(new[] { v }, out result), result);
        }

        /// <summary>MEASure:SV?: the four raw readings as decimal integers (raw / 4000 = the sensor's voltage).</summary>
        private MEASureData AnalyzeMEASureRaw(string v)
        {
            string[] f = Fields(v);
            // At least four fields are required, and fields beyond the fourth are ignored.
            if (f.Length < 4)
                throw new DataErrorException(v);
            MEASureData result = new MEASureData();
            result.ControlBoard = int.Parse(f[0], NumberStyles.Integer, CultureInfo.InvariantCulture);
            result.ChannelA = int.Parse(f[1], NumberStyles.Integer, CultureInfo.InvariantCulture);
            result.ChannelB = int.Parse(f[2], NumberStyles.Integer, CultureInfo.InvariantCulture);
            result.ExternalPRT = int.Parse(f[3], NumberStyles.Integer, CultureInfo.InvariantCulture);
            return result;
        }

        /// <summary>SENSe:ELECtricity:CJC:R0_?: "A,B" (ohm).</summary>
        private Resistance ResistanceAnalyse_ChAR0(string v)
        {
            // Field 0 is channel A and field 1 is channel B. A reply with one field makes the B
            // parser throw IndexOutOfRangeException, which Adapt catches.
            return new Resistance(ToDouble(Fields(v)[0]), ResistanceUnit.Ohm);
        }

        private Resistance ResistanceAnalyse_ChBR0(string v)
        {
            return new Resistance(ToDouble(Fields(v)[1]), ResistanceUnit.Ohm);
        }

        private double[] R0Analyse(string v)
        {
            // Converts every field in order, whatever their count.
            return Fields(v).Select(ToDouble).ToArray();
        }

        private AllElectricityData AnalyseAllElectricityData(string v)
        {
            AllElectricityData result;
            return Parsed(ParseAllElectricityData(new[] { v }, out result), result);
        }

        private ChannelData AnalyseChannelData(string v)
        {
            ChannelData result;
            return Parsed(ParseChannelData(new[] { v }, out result), result);
        }

        /// <summary>"1" open, "0" closed.</summary>
        private Power24VState Get24VStateAnalyse(string v)
        {
            OpenCloseState state;
            if (!ParseOpenCloseState(new[] { v }, out state))
                throw new DataErrorException(v);
            // Only OpenCloseState.Open maps to Open; every other state maps to Close.
            return state == OpenCloseState.Open ? Power24VState.Open : Power24VState.Close;
        }

        private ManufacturerElectricityCalibrationData ManufacturerElectricityCalibrationDataAnalyse(string v)
        {
            CalibrationElectricityData result;
            return Parsed(ParseCalibrationElectricityData(new[] { v }, out result), result);
        }

        private static ValueUnitData ToValueUnitData(double? value, Unit unit)
        {
            // PV, SV and TV are nullable. A missing reading throws here, so it is reported as not
            // parsed rather than as a zero.
            if (!value.HasValue)
                throw new FormatException();
            return new ValueUnitData(value.Value, unit);
        }

        private ValueUnitData ChAMeasureAnalyse(string v)
        {
            ChannelData ch = AnalyseChannelData(v);
            // The reply already belongs to one channel, so the ChB and reference-temperature
            // parsers below reuse this one; the command sent decides which channel is read.
            return ToValueUnitData(ch.PV, ch.PVUnit);
        }

        private ValueUnitData ChAElectricSignalOldValueAnalyse(string v)
        {
            ChannelData ch = AnalyseChannelData(v);
            return ToValueUnitData(ch.SV, ch.SVUnit);
        }

        private ValueUnitData ChBMeasureAnalyse(string v)
        {
            return ChAMeasureAnalyse(v);
        }

        private ValueUnitData ChBElectricSignalOldValueAnalyse(string v)
        {
            return ChAElectricSignalOldValueAnalyse(v);
        }

        private ValueUnitData RefTemperatureValueAnalyse(string v)
        {
            return ChAMeasureAnalyse(v);
        }

        private ValueUnitData RefResistanceValueAnalyse(string v)
        {
            AllElectricityData all = AnalyseAllElectricityData(v);
            // The adjusted reading comes from SV and the original reading from TV. Both are paired
            // with SVUnit.
            return ToValueUnitData(all.StandardSensorData.SV, all.StandardSensorData.SVUnit);
        }

        private ValueUnitData RefResistanceOriginalValueAnalyse(string v)
        {
            AllElectricityData all = AnalyseAllElectricityData(v);
            return ToValueUnitData(all.StandardSensorData.TV, all.StandardSensorData.SVUnit);
        }

        /// <summary>The 24 V loop of a channel: Extra1 of its block in MEASure:SCALar:AELectricity?.</summary>
        private Voltage ChA24VAnalyse(string v)
        {
            return new Voltage(AnalyseAllElectricityData(v).CH1.Extra1.Value, VoltageUnit.V);
        }

        private Voltage ChB24VAnalyse(string v)
        {
            return new Voltage(AnalyseAllElectricityData(v).CH2.Extra1.Value, VoltageUnit.V);
        }

        private Temperature ChATCTemperatureAnalyse(string v)
        {
            ChannelData ch = AnalyseChannelData(v);
            // PV is nullable. A missing reading makes .Value throw InvalidOperationException,
            // which Adapt catches.
            return new Temperature(ch.PV.Value, ch.PVUnit);
        }

        private Temperature ChBTCTemperatureAnalyse(string v)
        {
            return ChATCTemperatureAnalyse(v);
        }

        /// <summary>MEASure:SCALar:AEINfo?: "ChA mV,ChB mV,ChA ohm,ChB ohm".</summary>
        private Voltage ChATCmVAnalyse(string v)
        {
            // The four AEINfo fields are read by fixed index: 0 and 1 in mV, 2 and 3 in ohm.
            return new Voltage(ToDouble(Fields(v)[0]), VoltageUnit.mV);
        }

        private Voltage ChBTCmVAnalyse(string v)
        {
            return new Voltage(ToDouble(Fields(v)[1]), VoltageUnit.mV);
        }

        private Resistance ChATCResistanceAnalyse(string v)
        {
            return new Resistance(ToDouble(Fields(v)[2]), ResistanceUnit.Ohm);
        }

        private Resistance ChBTCResistanceAnalyse(string v)
        {
            return new Resistance(ToDouble(Fields(v)[3]), ResistanceUnit.Ohm);
        }

        private bool HartConnectedInfoAnalyse(string v)
        {
            return AnalyzeByte(v);
        }

        /// <summary>The process name ("%" is Percent).</summary>
        private HartProcessItem HartProcessAnalyse(string v)
        {
            string name = v.Trim().Trim('"');
            // "%" cannot be an enum member name, so it is mapped by hand. Any other name goes
            // through the case-insensitive enum parse.
            return name == "%" ? HartProcessItem.Percent : ToEnum<HartProcessItem>(name);
        }

        /// <summary>"value[,unit]".</summary>
        private ValueAndUnit HartPVInfoAnalyse(string v)
        {
            string[] f = Fields(v);
            // A missing unit field gives an empty unit string.
            return new ValueAndUnit(ToDouble(f[0]), f.Length > 1 ? f[1] : string.Empty);
        }

        private ValueAndUnit HartPVInfoInMaunualAnaly(string v)
        {
            return HartPVInfoAnalyse(v);
        }

        #endregion

        /// <summary>
        /// The parser groups the ATC code names AnalyzerHeap, AnalyseReturnValue and emAnalyzer.
        /// </summary>
        private sealed class ReplyParsers
        {
            /// <summary>
            /// The back-reference gives these parsers access to the device's instance helpers, such
            /// as GetUnit and the instance Parse* methods.
            /// </summary>
            private readonly ATCBase _device;

            public ReplyParsers(ATCBase device)
            {
                _device = device;
            }

            #region AnalyzerHeap: CPPI status block (instruction 0x022B) and identity

            /// <summary>The payload of the CPPI reply frame the tunnel answers in Base64.</summary>
            private static byte[] Block(string v)
            {
                // Text that is not valid Base64 makes Convert throw a FormatException, which the
                // handler's filter catches.
                return new CDatagram(Convert.FromBase64String(v.Trim().Trim('"'))).Block;
            }

            private static double BlockSingle(string v, int offset)
            {
                // The getters below each read a single-precision value at a fixed offset into the
                // same payload, so the offsets must follow the layout of that status block.
                return DataConverter.ToSingle(Block(v), offset, false);
            }

            public double CPPI_GetChAFinalValue(string v) { return BlockSingle(v, 1); }
            public double CPPI_GetChAOriginalValue(string v) { return BlockSingle(v, 5); }
            public double CPPI_GetChBFinalValue(string v) { return BlockSingle(v, 9); }
            public double CPPI_GetChBOriginalValue(string v) { return BlockSingle(v, 13); }
            public double CPPI_GetChBColdOriginalValue(string v) { return BlockSingle(v, 29); }
            public double CPPI_Get24Voltage(string v) { return BlockSingle(v, 49); }
            public double CPPI_GetEleCtricityTemperature(string v) { return BlockSingle(v, 53); }
            public double CPPI_Get24VChAValue(string v) { return BlockSingle(v, 57); }
            public double CPPI_Get24VChBValue(string v) { return BlockSingle(v, 61); }
            public double CPPI_Get6Voltage(string v) { return BlockSingle(v, 81); }

            public double CPPI_Get2_5Voltage(string v, VoltagePlusMinus value)
            {
                double result;
                // The VoltagePlusMinus argument is passed through unchanged to the parse helper.
                if (!ParsePrimaryVoltage(new[] { v }, value, out result))
                    throw new DataErrorException(v);
                return result;
            }

            public double CPPI_Get5Voltage(string v, VoltagePlusMinus value)
            {
                double result;
                if (!ParseSecondaryVoltage(new[] { v }, value, out result))
                    throw new DataErrorException(v);
                return result;
            }

            /// <summary>Instruction 915: one byte, 1 open, 0 closed.</summary>
            public OpenCloseState CPPI_Get24VOpenCloseState(string v)
            {
                byte[] block = Block(v);
                // Only byte 0 is read, and only the value 1 counts as open. An empty payload
                // throws IndexOutOfRangeException, which Adapt catches.
                return block[0] == 1 ? OpenCloseState.Open : OpenCloseState.Close;
            }

            public string CPPI_GetElectricalVersion(string v)
            {
                string result;
                return ParseDatagramText(new[] { v }, out result) ? result : null;
            }

            public string CPPI_GetControllerVersion(string v)
            {
                // The controller version reply is read exactly like the electrical version reply.
                return CPPI_GetElectricalVersion(v);
            }

            public string GetSerialNumber(string v)
            {
                string sn = v.Trim().Trim('"');
                // A reply that is empty or only quotes yields null, which reports the reply as not
                // parsed.
                return sn.Length > 0 ? sn : null;
            }

            /// <summary>"year,month,day".</summary>
            public DateTime GetSystemDate(string v)
            {
                int[] f = Fields(v).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // Out-of-range parts, such as month 13, make the DateTime constructor throw
                // ArgumentOutOfRangeException. That is an ArgumentException, so Adapt catches it.
                return new DateTime(f[0], f[1], f[2]);
            }

            /// <summary>"hour,minute,second" of today.</summary>
            public DateTime GetSystemTime(string v)
            {
                int[] f = Fields(v).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // The date comes from the local clock at parse time. TimeSpan accepts out-of-range
                // parts, so "23,59,60" rolls over to midnight of the next day rather than failing.
                return DateTime.Today.Add(new TimeSpan(f[0], f[1], f[2]));
            }

            public DateTime GetDate(string v)
            {
                return GetSystemDate(v);
            }

            /// <summary>The replies of SYSTem:DATE? and SYSTem:TIME?: "year,month,day,hour,minute,second".</summary>
            public DateTime GetSystemDateTimeSelbera(string v)
            {
                int[] f = Fields(v).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // Fewer than six fields throw IndexOutOfRangeException; extra fields are ignored.
                return new DateTime(f[0], f[1], f[2], f[3], f[4], f[5]);
            }

            public OpenCloseState GetDeviceSwitchState(string v)
            {
                OpenCloseState result;
                if (!ParseOpenCloseState(new[] { v.Trim() }, out result))
                    throw new DataErrorException(v);
                return result;
            }

            public OpenCloseState GetForwardState(string v)
            {
                return GetDeviceSwitchState(v);
            }

            public MachineLanguages GetDeviceLanguage(string v)
            {
                // The quotes are removed here and any remaining whitespace inside ToEnum.
                return ToEnum<MachineLanguages>(v.Trim('"'));
            }

            public SystemThemeModel GetThemeModel(string v)
            {
                return ToEnum<SystemThemeModel>(v.Trim('"'));
            }

            public ControllingTemperatureSettings GetControllingTemperatureSettings(string v)
            {
                ControllingTemperatureSettings result;
                return Parsed(_device.ParseControllingTemperatureSettings(new[] { v }, out result), result);
            }

            #endregion

            #region AnalyseReturnValue: temperature controller and channels

            public ControllingTemperatureState ToTemperatureControllerState(string v)
            {
                return ToEnum<ControllingTemperatureState>(v);
            }

            public TemperatureControllerProcessValue ToControlData(string v)
            {
                TemperatureControllerProcessValue result;
                return Parsed(_device.ParseProcessValue(new[] { v }, out result), result);
            }

            /// <summary>The same fields after a leading "Manufactor" field.</summary>
            public TemperatureControllerProcessValue ToControlDataProduceFactory(string v)
            {
                // This drops everything up to the first comma. With no comma, IndexOf gives -1, so
                // Substring(0) passes the whole reply on unchanged.
                return ToControlData(v.Substring(v.IndexOf(',') + 1));
            }

            public int ToInt(string v)
            {
                return int.Parse(v.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            }

            /// <summary>"lower,upper,unit id" (the layout of ATCBase.DeviceInfoAndHelpers's range replies).</summary>
            public TemperatureRange ToTemperatureRange(string v)
            {
                string[] f = Fields(v);
                // The third field is a numeric unit id resolved by GetUnit, including its
                // Unit.Parse fallback.
                return new TemperatureRange(ToDouble(f[0]), ToDouble(f[1]), _device.GetUnit(ToInt(f[2])));
            }

            /// <summary>"stage,state,number,spot".</summary>
            public TemperatureCalibrationState ToTemperatureCalibrationState(string v)
            {
                string[] f = Fields(v);
                TemperatureCalibrationState result = new TemperatureCalibrationState();
                // The casts are unchecked, so an integer with no matching enum member passes
                // through as it is.
                result.CurrentCalibrationStage = (CalibrationStage)ToInt(f[0]);
                result.CurrentCalibrationState = (CalibrationState)ToInt(f[1]);
                result.CurrentCalibrationNumber = ToInt(f[2]);
                result.CurrentCalibrationSpot = ToInt(f[3]);
                return result;
            }

            /// <summary>"unit id,count,points separated by '/',values separated by '/'".</summary>
            public TemperatureCalibrationData ToTemperatureCalibrationData(string v)
            {
                string[] f = Fields(v);
                ManufacturerTemperatureCalibrationData correction = new ManufacturerTemperatureCalibrationData();
                correction.NowProjectUnit = _device.GetUnit(ToInt(f[0]));
                correction.CalibrationCount = ToInt(f[1]);
                string[] points = f[2].Split('/');
                string[] values = f[3].Split('/');
                // Points and values are paired by position. For example, "1,2,10/20,0.1/0.2" gives
                // (10, 0.1) and (20, 0.2). A shorter value list throws IndexOutOfRangeException,
                // extra values are ignored, and CalibrationCount is not compared with the list
                // length.
                correction.StandardCalibrations = points.Select((p, i) => new StandardCalibration { point = ToDouble(p), value = ToDouble(values[i]) }).ToList();
                TemperatureCalibrationData result = new TemperatureCalibrationData();
                result.CorrectionData = correction;
                return result;
            }

            /// <summary>"unit id,current,inside,external".</summary>
            public TemperatureDataValue ToTemperatureData(string v)
            {
                string[] f = Fields(v);
                // Fewer than four fields throw; all three temperatures share the unit from field
                // 0.
                if (f.Length < 4)
                    throw new DataErrorException(v);
                Unit unit = _device.GetUnit(ToInt(f[0]));
                TemperatureDataValue result = new TemperatureDataValue();
                result.CurrentTemperature = new Temperature(ToDouble(f[1]), unit);
                result.InsideTemperature = new Temperature(ToDouble(f[2]), unit);
                result.ExternalTemperature = new Temperature(ToDouble(f[3]), unit);
                return result;
            }

            /// <summary>The same fields after a leading "Manufactor" field.</summary>
            public TemperatureDataValue ToTemperatureDataFromProduceFactory(string v)
            {
                // The same leading-field removal as ToControlDataProduceFactory, including the
                // case with no comma.
                return ToTemperatureData(v.Substring(v.IndexOf(',') + 1));
            }

            /// <summary>The first 9 of the 24 run-information fields: tick counter, control mode,
            /// measure configuration, Tint2, Tint1, Dtc, Tex, DTex, Tair.</summary>
            public ControllerRunInfo ToControllerRunInfo(string v)
            {
                // Only the first nine fields are read, so fewer than nine throw and the rest are
                // ignored. ControlMode and MeasureConfiguration stay as text.
                string[] f = Fields(v);
                ControllerRunInfo result = new ControllerRunInfo();
                result.TickCounter = ToDouble(f[0]);
                result.ControlMode = f[1];
                result.MeasureConfiguration = f[2];
                result.Tint2 = ToDouble(f[3]);
                result.Tint1 = ToDouble(f[4]);
                result.Dtc = ToDouble(f[5]);
                result.Tex = ToDouble(f[6]);
                result.DTex = ToDouble(f[7]);
                result.Tair = ToDouble(f[8]);
                return result;
            }

            /// <summary>"count".</summary>
            public TemperatureTestData ToTemperatureTestData(string v)
            {
                TemperatureTestData result = new TemperatureTestData();
                result.DataCount = ToInt(Fields(v)[0]);
                // Only the count comes from this reply; DataList starts empty.
                result.DataList = new List<TemperatureTestItem>();
                return result;
            }

            /// <summary>"unit id,count" and per point 12 numbers in the order of CalibrationInterfaceDataItem.</summary>
            public CalibrationInterfaceData ToIndication(string v)
            {
                string[] f = Fields(v);
                CalibrationInterfaceData result = new CalibrationInterfaceData();
                result.TemUnit = _device.GetUnit(ToInt(f[0]));
                result.PointCount = ToInt(f[1]);
                result.CalibrationDataList = new List<CalibrationInterfaceDataItem>();
                for (int i = 0; i < result.PointCount; i++)
                {
                    // Point i takes the twelve fields starting at 2 + 12·i, so with PointCount 2
                    // it reads fields 2–13 and then 14–25. A short tail makes n shorter than
                    // twelve, and indexing it throws. A PointCount of 0 leaves the list empty.
                    double[] n = f.Skip(2 + i * 12).Take(12).Select(ToDouble).ToArray();
                    CalibrationInterfaceDataItem item = new CalibrationInterfaceDataItem();
                    item.SetPoint = n[0];
                    item.DifferenceValue = n[1];
                    item.RefTemperature = n[2];
                    item.TgrdTemperature = n[3];
                    item.InternalTemperature = n[4];
                    item.DifferenceTemperature = n[5];
                    item.AmbientTemperature = n[6];
                    item.UpperPower = n[7];
                    item.LowerPower = n[8];
                    item.FanPower = n[9];
                    item.Voltage = n[10];
                    item.ElectricCurrent = n[11];
                    result.CalibrationDataList.Add(item);
                }
                return result;
            }

            /// <summary>"online,smart,enable" as 0/1.</summary>
            public ExternalSensorState ToExternalReferenceSensorAvailableState(string v)
            {
                string[] f = Fields(v);
                ExternalSensorState result = new ExternalSensorState();
                // Only the exact text "1" counts as true. Missing second or third fields read as
                // false.
                result.Online = f[0] == "1";
                result.IsSmart = f.Length > 1 && f[1] == "1";
                result.Enable = f.Length > 2 && f[2] == "1";
                return result;
            }

            /// <summary>"type,id,name,serial number,smart (0/1),CRC16".</summary>
            public TemperatureSensorInfoData ToTemperatureSensorInfo(string v)
            {
                string[] f = Fields(v);
                // At least six fields are required; the smart flag is true only for "1".
                if (f.Length < 6)
                    throw new DataErrorException(v);
                TemperatureSensorInfoData result = new TemperatureSensorInfoData();
                result.TypeName = f[0];
                result.ID = f[1];
                result.Name = f[2];
                result.SerialNumber = f[3];
                result.IsSmart = f[4] == "1";
                result.CRC16 = f[5];
                return result;
            }

            public Relation GetCHRelation(string v)
            {
                // The cast is unchecked, so any integer becomes a Relation value.
                return (Relation)ToInt(v);
            }

            public TCChannelInfo ToTCChannelInfo(string v)
            {
                TCChannelInfo result;
                return Parsed(_device.ParseTCChannelInfo(new[] { v }, out result), result);
            }

            public RTDChannelInfo ToRTDChannelInfo(string v)
            {
                RTDChannelInfo result;
                return Parsed(_device.ParseRTDChannelInfo(new[] { v }, out result), result);
            }

            public VoltageType ToVoltageChannelInfo(string v)
            {
                return ToEnum<VoltageType>(v);
            }

            public TemperatureSwitchType ToSwitchChannelInfo(string v)
            {
                return ToEnum<TemperatureSwitchType>(v);
            }

            public Resistance ToChannelAR0(string v)
            {
                // Only the first field is read; any further fields are ignored.
                return new Resistance(ToDouble(Fields(v)[0]), ResistanceUnit.Ohm);
            }

            #endregion

            #region emAnalyzer: plain values

            public string AnalyseLoaderVersion(string v)
            {
                string version = v.Trim().Trim('"');
                // Treated like the serial number: an empty or quotes-only reply yields null.
                return version.Length > 0 ? version : null;
            }

            public string CPPIAnalyzeLoaderVersion(string v)
            {
                return CPPI_GetElectricalVersion(v);
            }

            /// <summary>"year,month,day,hour,minute,second".</summary>
            public DateTime AnalyseDateTiem(string v)
            {
                return GetSystemDateTimeSelbera(v);
            }

            public List<double> AnalyseElectricalPowerSupplyState(string v)
            {
                List<double> result;
                return Parsed(ParseDoubleList(new[] { v }, out result), result);
            }

            public int AnalyzeInt32(string v)
            {
                int result;
                // The reply is trimmed before the helper sees it. Failure throws because an int
                // cannot be null.
                if (!ParseInt(new[] { v.Trim() }, out result))
                    throw new DataErrorException(v);
                return result;
            }

            public double AnalyzeDouble(string v)
            {
                return ToDouble(v);
            }

            public bool AnalyzeBoolean(string v)
            {
                bool result;
                // A reply the flag helper rejects throws DataErrorException rather than returning
                // false.
                if (!ParseFlag(new[] { v.Trim() }, out result))
                    throw new DataErrorException(v);
                return result;
            }

            public OpenCloseState AnalyzeOpenCloseState(string v)
            {
                return GetDeviceSwitchState(v);
            }

            public CheckStata AnalyzeCheckState(string v)
            {
                CheckStata result;
                // The same trimming and throwing pattern as AnalyzeInt32, for the check-state
                // reply.
                if (!ParseCheckState(new[] { v.Trim() }, out result))
                    throw new DataErrorException(v);
                return result;
            }

            #endregion
        }
    }
}
