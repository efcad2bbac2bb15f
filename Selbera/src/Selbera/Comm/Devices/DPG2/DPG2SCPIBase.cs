/*
 * Drives the gauges through text commands, one public member per function. Each read builds a
 * command and hands it, with a parsing lambda, to Query, which passes both to the inherited
 * OnExecute; that lambda gets the reply lines as a string array. Each write formats its arguments
 * into a command and sends it through OnExecuteCheckError. The helpers at the end do all the
 * parsing and formatting: Fields flattens the lines into fields, Number, Integer and Text use
 * invariant culture, State accepts only 0 and 1, and UnitOf maps id -1 to one shared static custom
 * unit. The only per-instance state touched here is the inherited SN, which GetSN refreshes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.DPG2.Data.Enums;
using Selbera.Comm.Devices.DPG2.Data.Structs;
using Selbera.Domain;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices.DPG2
{
    /// <summary>
    /// The digital pressure gauges DPG2, DPG3 and DPG4 in SCPI text lines (no echo): each member sends its command
    /// and parses the reply, a set command is checked by the error query. Replies are comma-separated fields,
    /// numbers in invariant culture, units as their ids, states 1 on / 0 off, logger data as Base64 of
    /// little-endian singles. The commands and replies: stubs/devices/README.md, "DPG2, DPG3, DPG4".
    /// </summary>
    public class DPG2SCPIBase : SCPI_ECHO_BaseDevice
    {
        /// <summary>The gauge's user unit in its unit lists (id -1); its factor is the gauge's custom unit's.</summary>
        private static readonly Unit CustomUnit = new GaugeCustomUnit();

        /// <summary>
        /// Both constructors only pass their arguments to the base device. The first opens through
        /// serial port settings, and the second reuses a comm client that already exists.
        /// </summary>
        public DPG2SCPIBase(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public DPG2SCPIBase(ICommClient commInstance)
            : base(commInstance)
        {
        }

        #region Identity

        /// <summary>
        /// Reads the open state of the inherited comm client on each call and caches nothing. It
        /// sends no command, so it cannot tell whether a gauge actually answers.
        /// </summary>
        public bool Connected
        {
            get { return CommInstance.IsOpen; }
        }

        /// <summary>
        /// Treats the gauge as present only when the version query succeeds and returns a non-empty
        /// first line. A correct but empty reply counts as absent.
        /// </summary>
        public override bool IsExist()
        {
            iResponse<string> response = GetVersion();
            return response.IsCorrect && response.Result.Length > 0;
        }

        /// <summary>
        /// SN is overwritten only on a correct reply. On failure the value from an earlier
        /// successful call, or whatever SN held before, is returned unchanged.
        /// </summary>
        public override string GetSN()
        {
            iResponse<string> response = Query(r => r[0], "DIAGnostic:IDN?");
            if (response.IsCorrect)
                SN = response.Result;
            return SN;
        }

        public iResponse<string> GetDevType()
        {
            return Query(r => r[0], "DIAGnostic:MODel?");
        }

        public iResponse<string> GetVersion()
        {
            return Query(r => r[0], "DIAGnostic:VERSion?");
        }

        /// <summary>
        /// The reply's first three fields are read as year, month and day. An impossible date such
        /// as month 13 makes the DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public iResponse<DateTime> GetManufactureDate()
        {
            return Query(r => ToDate(Fields(r)), "DIAGnostic:MDATe?");
        }

        #endregion

        #region Pressure

        /// <summary>
        /// The enum's numeric value is appended as the MEASure? argument. For example, a member
        /// with value 2 sends "MEASure? 2".
        /// </summary>
        public iResponse<PressureStruct> GetPressureStruct(PressureStructType pressureStructType)
        {
            return Query(ToPressureStruct, "MEASure? " + (int)pressureStructType);
        }

        /// <summary>
        /// The module's range ("lower,upper,unit,pressure type" in the module's unit); inDisplayUnit converts it
        /// into the unit the gauge displays (a custom unit leaves it in the module's unit).
        /// </summary>
        public iResponse<PressureModelRange> GetPressureModuleRange(bool inDisplayUnit)
        {
            // With inDisplayUnit the unit query is sent second, so its reply arrives as r[1] next
            // to the range reply in r[0].
            string[] cmds = inDisplayUnit ? new[] { "SENSe:PRESsure:RANGe?", "UNIT:PRESsure?" } : new[] { "SENSe:PRESsure:RANGe?" };
            return Query(r =>
            {
                // Fields joins every reply line, so with two commands the unit id also lands at
                // f[4]. Indices 0 to 3 still hold the range and the pressure type.
                string[] f = Fields(r);
                PressureRange range = new PressureRange(Number(f[0]), Number(f[1]), UnitOf(Integer(f[2])));
                Unit display = inDisplayUnit ? UnitOf(Integer(r[1])) : range.Unit;
                // The range is converted only when the units allow it. For example, a range of 0
                // to 1 in unit A shown in a convertible unit B is rescaled, while a
                // non-convertible display unit keeps the module's numbers and unit.
                if (range.Unit.IsConvertibleTo(display))
                    range = range.ToUnit(display);
                return new PressureModelRange { PressureRange = range, PressureType = (PressureType)Integer(f[3]) };
            }, cmds);
        }

        /// <summary>The module's range in the display unit.</summary>
        public iResponse<PressureRange> GetPressureRange()
        {
            // Always asks for the display unit. It then rewraps the response, copying content,
            // success flag and error code, and keeps only the range part of the result.
            iResponse<PressureModelRange> response = GetPressureModuleRange(true);
            return new iResponse<PressureRange>(response.Content, response.IsCorrect, response.ErrorCode, response.Result.PressureRange);
        }

        public iResponse<PressureType> GetPressureType()
        {
            return Query(r => (PressureType)Integer(r[0]), "SENSe:PRESsure:TYPE?");
        }

        public iResponse SetPressureType(PressureType type)
        {
            // The enum is sent as its integer value. DPG3SCPI's summary ties this setting to the
            // DPG3 and later.
            return OnExecuteCheckError("SENSe:PRESsure:TYPE " + (int)type);
        }

        /// <summary>Zeroes the reading: the present pressure becomes the zero offset.</summary>
        public iResponse PressureZero()
        {
            return OnExecuteCheckError("CALCulate:ZERO");
        }

        /// <summary>The lowest and highest pressure since the last reset, in the display unit.</summary>
        public iResponse<PressureRange> GetPeakData()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // The reply carries its own unit id as the third field. The peaks are therefore
                // returned in whatever unit the gauge reports, with no conversion here.
                return new PressureRange(Number(f[0]), Number(f[1]), UnitOf(Integer(f[2])));
            }, "CALCulate:PEAK?");
        }

        public iResponse ResetPeakData()
        {
            return OnExecuteCheckError("CALCulate:PEAK:CLEar");
        }

        public iResponse<PressureAlarm> GetAlarmData()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // Field order is state, lower, upper, unit id. State rejects any state other than
                // 0 or 1 with FormatException.
                return new PressureAlarm { AlarmState = State(f[0]), AlarmRange = new PressureRange(Number(f[1]), Number(f[2]), UnitOf(Integer(f[3]))) };
            }, "CALCulate:ALARm?");
        }

        /// <summary>"state[,lower,upper,unit]": an alarm without a range unit sends its state only.</summary>
        public iResponse SetAlarmData(PressureAlarm alarm)
        {
            string cmd = "CALCulate:ALARm " + (int)alarm.AlarmState;
            // The leading empty string in the join produces the comma after the state. For
            // example, state 1, range 0 to 10 and unit id 5 give "CALCulate:ALARm 1,0,10,5".
            if (alarm.AlarmRange.Unit != null)
                cmd += string.Join(",", new[] { string.Empty, Text(alarm.AlarmRange.LowerValue), Text(alarm.AlarmRange.UpperValue), Text(alarm.AlarmRange.Unit.Value) });
            return OnExecuteCheckError(cmd);
        }

        public iResponse<PressureTare> GetTareData()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // Field order is state, value, unit id. The unit id goes through UnitOf, so -1
                // gives the shared custom unit.
                return new PressureTare { TareState = State(f[0]), TarePressure = new Pressure(Number(f[1]), UnitOf(Integer(f[2]))) };
            }, "CALCulate:TARE?");
        }

        /// <summary>"state[,value,unit]": a tare without a unit sends its state only.</summary>
        public iResponse SetTareData(PressureTare tare)
        {
            string cmd = "CALCulate:TARE " + (int)tare.TareState;
            // For example, state 1 with a tare of 2.5 in unit id 5 sends "CALCulate:TARE 1,2.5,5".
            if (tare.TarePressure.Unit != null)
                cmd += "," + Text(tare.TarePressure.Value) + "," + Text(tare.TarePressure.Unit.Value);
            return OnExecuteCheckError(cmd);
        }

        public iResponse<PressureRate> GetPressureRate()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // Mode, counts and seconds are all integers, so a decimal point in any field
                // throws FormatException.
                return new PressureRate { RateMode = (RateMode)Integer(f[0]), RateCounts = Integer(f[1]), RateSeconds = Integer(f[2]) };
            }, "SENSe:RATE?");
        }

        public iResponse SetPressureRate(PressureRate rate)
        {
            // string.Format writes the integers in the current culture. Only the enum is cast, so
            // its numeric value is sent.
            return OnExecuteCheckError(string.Format("SENSe:RATE {0},{1},{2}", (int)rate.RateMode, rate.RateCounts, rate.RateSeconds));
        }

        public iResponse<FilterStruct> GetFilterInfo()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // The coefficient is the one decimal field. Sample quantity and logarithm extremum
                // must be whole numbers.
                return new FilterStruct { FilterType = (FilterType)Integer(f[0]), FirstFilterCoefficient = Number(f[1]), SampleQuantity = Integer(f[2]), LogarithmExtremum = Integer(f[3]) };
            }, "SENSe:FILTer?");
        }

        public iResponse SetFilterInfo(FilterStruct filter)
        {
            // The coefficient goes through Text so that its decimal separator is always a dot,
            // while the three integer fields are formatted directly.
            return OnExecuteCheckError(string.Format("SENSe:FILTer {0},{1},{2},{3}", (int)filter.FilterType, Text(filter.FirstFilterCoefficient), filter.SampleQuantity, filter.LogarithmExtremum));
        }

        #endregion

        #region Units

        public iResponse<Unit> GetPressureUnit()
        {
            return Query(r => UnitOf(Integer(r[0])), "UNIT:PRESsure?");
        }

        /// <summary>unitId: the unit's id as text (-1 the custom unit).</summary>
        public iResponse SetPressureUnit(string unitId)
        {
            // The id text is sent exactly as given, with no check. "-1" selects the custom unit.
            return OnExecuteCheckError("UNIT:PRESsure " + unitId);
        }

        /// <summary>The unit key: the next or previous unit of the gauge's list.</summary>
        public iResponse SwitchPressureUnit(SwitchUnitType switchUnit)
        {
            // Any value other than Next sends PREVious.
            return OnExecuteCheckError("UNIT:PRESsure:SWITch " + (switchUnit == SwitchUnitType.Next ? "NEXT" : "PREVious"));
        }

        public iResponse<Unit> GetTemperatureUnit()
        {
            return Query(r => UnitOf(Integer(r[0])), "UNIT:TEMPerature?");
        }

        public iResponse SetTemperatureUnit(string unitId)
        {
            return OnExecuteCheckError("UNIT:TEMPerature " + unitId);
        }

        /// <summary>The units the unit key steps through (the custom unit: id -1).</summary>
        public iResponse<List<Unit>> GetPressureSupportUnit()
        {
            // Each comma field becomes one unit, in the gauge's order. For example, "5,7,-1" gives
            // two parsed units followed by the shared custom unit.
            return Query(r => Fields(r).Select(f => UnitOf(Integer(f))).ToList(), "UNIT:PRESsure:LIST?");
        }

        public iResponse SetPressureSupportUnit(List<string> unitIds)
        {
            // The ids are sent comma-joined and unchecked. An empty list sends the command with
            // nothing after the space.
            return OnExecuteCheckError("UNIT:PRESsure:LIST " + string.Join(",", unitIds));
        }

        /// <summary>"count[,id,name,reference unit,display name,coefficient]...".</summary>
        public iResponse<List<CustomUnitStruct>> GetCustomeUnits()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                List<CustomUnitStruct> units = new List<CustomUnitStruct>();
                // Each unit takes five fields after the leading count. The loop re-parses the
                // count on every pass.
                for (int i = 0; i < Integer(f[0]); i++)
                {
                    // The first unit starts at field 1 and the second at field 6. For example,
                    // "2,a,b,c,d,e,f,g,h,i,j" puts a to e in unit 0 and f to j in unit 1.
                    int at = 1 + i * 5;
                    units.Add(new CustomUnitStruct
                    {
                        CustomeUnitID = Integer(f[at]),
                        CustomeUnitName = f[at + 1],
                        CustomeUnitRefId = Integer(f[at + 2]),
                        DisplayName = f[at + 3],
                        Coefficients = decimal.Parse(f[at + 4], NumberStyles.Float, CultureInfo.InvariantCulture)
                    });
                }
                // A count of 0 yields an empty list. A count larger than the fields present runs
                // past the array and throws IndexOutOfRangeException.
                return units;
            }, "UNIT:CUSTom?");
        }

        /// <summary>Writes units with customUnit in place of the one of its id (added when there is none).</summary>
        public iResponse SetCustomeUnits(List<CustomUnitStruct> units, CustomUnitStruct customUnit)
        {
            // A null list counts as empty. Every entry sharing customUnit's id is dropped, and
            // customUnit is then appended at the end. For example, ids 1 and 2 with a new unit of
            // id 2 give 1 followed by the new 2.
            List<CustomUnitStruct> all = (units ?? new List<CustomUnitStruct>()).Where(u => u.CustomeUnitID != customUnit.CustomeUnitID).ToList();
            all.Add(customUnit);
            // The count field is written first and comes from the merged list, so it always
            // matches the five-field groups that follow.
            List<string> fields = new List<string> { Text(all.Count) };
            foreach (CustomUnitStruct u in all)
                fields.AddRange(new[] { Text(u.CustomeUnitID), u.CustomeUnitName, Text(u.CustomeUnitRefId), u.DisplayName, u.Coefficients.ToString(CultureInfo.InvariantCulture) });
            return OnExecuteCheckError("UNIT:CUSTom " + string.Join(",", fields));
        }

        /// <summary>The unit of an id: a custom unit's reference unit, else the unit of that id.</summary>
        public Unit GetCustomeUnit(int unitId)
        {
            // Issues a fresh UNIT:CUSTom? query on every call, with no caching.
            iResponse<List<CustomUnitStruct>> response = GetCustomeUnits();
            if (response.IsCorrect)
            {
                // The first entry with a matching id wins, and its reference id is parsed as the
                // unit.
                foreach (CustomUnitStruct custom in response.Result)
                {
                    if (custom.CustomeUnitID == unitId)
                        return Unit.Parse(custom.CustomeUnitRefId);
                }
            }
            // Reached on a failed query or when no custom unit has this id. The id is then parsed
            // as an ordinary unit id.
            return Unit.Parse(unitId);
        }

        #endregion

        #region Display and system

        public iResponse<DisplayDigit> GetDisplayDigit()
        {
            // The reply's integer is cast to DisplayDigit unchecked, so an undefined value passes
            // through as a bare number.
            return Query(r => (DisplayDigit)Integer(r[0]), "DISPlay:DIGit?");
        }

        public iResponse SetDisplayDigit(DisplayDigit digit)
        {
            return OnExecuteCheckError("DISPlay:DIGit " + (int)digit);
        }

        public iResponse SetMimicPanel(MimicPanelMode mode)
        {
            return OnExecuteCheckError("DISPlay:MIMic " + (int)mode);
        }

        public iResponse<DPG3SubViewType> GetDPG3SubViewDisplayInfo()
        {
            return Query(r => (DPG3SubViewType)Integer(r[0]), "DISPlay:SUBView?");
        }

        public iResponse SetSubViewDisplayInfo(DPG3SubViewType subViewType)
        {
            return OnExecuteCheckError("DISPlay:SUBView " + (int)subViewType);
        }

        public iResponse<OpenCloseState> GetBackLightingState()
        {
            // The State parse accepts only 0 and 1, so any other reply throws FormatException
            // instead of returning a value.
            return Query(r => State(r[0]), "DISPlay:BACKlight:STATe?");
        }

        public iResponse SetBackLightingState(OpenCloseState state)
        {
            return OnExecuteCheckError("DISPlay:BACKlight:STATe " + (int)state);
        }

        /// <summary>"brightness %,time s".</summary>
        public iResponse<BackLightStruct> GetBackLightingInfo()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // Both fields are integers: brightness first, then the backlight time.
                return new BackLightStruct { BrightnessPercent = Integer(f[0]), BackLightTime = Integer(f[1]) };
            }, "DISPlay:BACKlight?");
        }

        public iResponse SetBackLightingInfo(BackLightStruct backLight)
        {
            return OnExecuteCheckError(string.Format("DISPlay:BACKlight {0},{1}", backLight.BrightnessPercent, backLight.BackLightTime));
        }

        /// <summary>Open locks the keypad.</summary>
        public iResponse SetKeyboardState(OpenCloseState state)
        {
            // The enum's numeric value is sent as the lock argument.
            return OnExecuteCheckError("SYSTem:KLOCk " + (int)state);
        }

        /// <summary>"voltage,bars".</summary>
        public iResponse<BatteryInfo> GetBatteryVoltage()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // The voltage can be fractional, but the bar count must be an integer.
                return new BatteryInfo { Voltage = Number(f[0]), BatteryNumbers = Integer(f[1]) };
            }, "SYSTem:BATTery?");
        }

        /// <summary>"state,seconds".</summary>
        public iResponse<AutoPowerOff> GetAutoPowerOff()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                return new AutoPowerOff { AutoPowerOffState = State(f[0]), AutoPowerOffTime = Integer(f[1]) };
            }, "SYSTem:APOFf?");
        }

        public iResponse SetAutoPowerOff(AutoPowerOff autoPowerOff)
        {
            // The enum state and the seconds go as integers, in the order GetAutoPowerOff reads
            // them.
            return OnExecuteCheckError(string.Format("SYSTem:APOFf {0},{1}", (int)autoPowerOff.AutoPowerOffState, autoPowerOff.AutoPowerOffTime));
        }

        public iResponse<DateTime> GetSystemDate()
        {
            // Reads the same year, month and day field order as the manufacture date, through
            // ToDate.
            return Query(r => ToDate(Fields(r)), "SYSTem:DATE?");
        }

        public iResponse<DateTime> GetSystemTime()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // Only hour, minute and second come from the reply. The date part is today's local
                // date on this computer, not the gauge's.
                return DateTime.Today.Add(new TimeSpan(Integer(f[0]), Integer(f[1]), Integer(f[2])));
            }, "SYSTem:TIME?");
        }

        public iResponse SetSystemDate(DateTime date)
        {
            // Sends year, month and day unpadded. For example, a date of 7 March in a given year
            // sends that year followed by ",3,7".
            return OnExecuteCheckError(string.Format("SYSTem:DATE {0},{1},{2}", date.Year, date.Month, date.Day));
        }

        public iResponse SetSystemTime(DateTime time)
        {
            // Sends hour, minute and second unpadded. The date part of time is ignored.
            return OnExecuteCheckError(string.Format("SYSTem:TIME {0},{1},{2}", time.Hour, time.Minute, time.Second));
        }

        #endregion

        #region Calibration

        /// <summary>The user span factor, written after a zero.</summary>
        public iResponse SetSingleCalData(float factor)
        {
            // "R" keeps the float's round-trip digits with a dot separator. For example, 1.0025f
            // is sent as "1.0025".
            return OnExecuteCheckError("CALibration:SINGle " + factor.ToString("R", CultureInfo.InvariantCulture));
        }

        public iResponse<PressureCalState> PCAL_GetState()
        {
            // Only the integer 1 counts as true. Every other integer, including 2, gives false
            // without an error.
            return Query(r => new PressureCalState(Integer(r[0]) == 1), "CALibration:PCAL:STATe?");
        }

        #endregion

        #region Data logger

        /// <summary>On when the model has a data logger.</summary>
        public iResponse<OpenCloseState> GetDataLoggingEnableState()
        {
            return Query(r => State(r[0]), "LOGGing:ENABle?");
        }

        public iResponse<OpenCloseState> GetDataloggerState()
        {
            return Query(r => State(r[0]), "LOGGing:STATe?");
        }

        /// <summary>Open starts a new file, Close ends it.</summary>
        public iResponse SetDataloggerState(OpenCloseState state)
        {
            return OnExecuteCheckError("LOGGing:STATe " + (int)state);
        }

        /// <summary>The interval in seconds.</summary>
        public iResponse<double> GetDataloggerInterval()
        {
            // The interval may be fractional, for example "0.5" for half a second.
            return Query(r => Number(r[0]), "LOGGing:INTerval?");
        }

        public iResponse SetDataloggerInterval(double seconds)
        {
            // Text formats the seconds with round-trip digits and a dot separator.
            return OnExecuteCheckError("LOGGing:INTerval " + Text(seconds));
        }

        public iResponse<DataLoggerType> GetDataLoggerType()
        {
            return Query(r => (DataLoggerType)Integer(r[0]), "LOGGing:TYPE?");
        }

        public iResponse SetDataLoggerType(DataLoggerType loggerType)
        {
            return OnExecuteCheckError("LOGGing:TYPE " + (int)loggerType);
        }

        /// <summary>The logger memory used, in %.</summary>
        public iResponse<double> GetDataLoggerSpace()
        {
            return Query(r => Number(r[0]), "LOGGing:SPACe?");
        }

        public iResponse<OpenCloseState> GetDataLoggingOverrideState()
        {
            return Query(r => State(r[0]), "LOGGing:OVERride?");
        }

        /// <summary>Open: a full memory overwrites the oldest files.</summary>
        public iResponse SetDataLoggingOverrideState(OpenCloseState state)
        {
            return OnExecuteCheckError("LOGGing:OVERride " + (int)state);
        }

        /// <summary>"first file,end file (exclusive),memory used %,interval s".</summary>
        public iResponse<DataloggerFileInfo> GetDataloggerInfo()
        {
            return Query(r =>
            {
                string[] f = Fields(r);
                // The first two fields are integers and the last two are numbers. The file indexes
                // give the range to pass to GetDataLoggerFileInfo.
                return new DataloggerFileInfo { LoggerStartIndex = Integer(f[0]), LoggerEndIndex = Integer(f[1]), LoggerSpace = Number(f[2]), LoggerInterval = Number(f[3]) };
            }, "LOGGing:INFO?");
        }

        /// <summary>
        /// A file's header: "index,date,time,interval ms,type,total time ms,records,bytes,offset,pressure unit,
        /// temperature unit,pressure decimals"; the default header when it cannot be read.
        /// </summary>
        public DataloggerFileInfo GetDataLoggerFileInfo(int index)
        {
            // The parsed header is taken from the response's Result rather than returned as a
            // response, so the caller does not see whether the query succeeded.
            return Query(r =>
            {
                string[] f = Fields(r);
                return new DataloggerFileInfo
                {
                    FileIndex = Integer(f[0]),
                    LoggerDate = f[1],
                    LoggerTime = f[2],
                    LoggerInterval = Number(f[3]),
                    ContentType = (DataLoggerType)Integer(f[4]),
                    LoggerTotalTime = Number(f[5]),
                    DataCounts = Integer(f[6]),
                    FileSize = Integer(f[7]),
                    OffsetAddress = Integer(f[8]),
                    PressureUnitID = Integer(f[9]),
                    TemperatureUnitID = Integer(f[10]),
                    PressureDecimal = Integer(f[11])
                };
            }, "LOGGing:FILE? " + index).Result;
        }

        /// <summary>The bytes a file holds.</summary>
        public iResponse<int> GetDataLoggerFileSize(int index)
        {
            // The size is an integer count of bytes, usable as the length bound when paging
            // GetDataLoggerData.
            return Query(r => Integer(r[0]), "LOGGing:FILE:SIZE? " + index);
        }

        /// <summary>Base64 of up to length bytes of a file, from its byte startIndex.</summary>
        public iResponse<string> GetDataLoggerData(int fileIndex, int startIndex, int length)
        {
            // The reply's first line is returned as it stands, with no decoding. The caller
            // converts the Base64 text to bytes.
            return Query(r => r[0], string.Format("LOGGing:DATA? {0},{1},{2}", fileIndex, startIndex, length));
        }

        /// <summary>Base64 of up to length bytes of a file, from the logger memory's address (the file's
        /// OffsetAddress and on), in one line up to the terminator.</summary>
        public iResponse<string> GetDataLoggerDataByTerminator(int fileIndex, int address, int length)
        {
            // Uses the same argument order as GetDataLoggerData, but the second argument is a
            // memory address rather than an offset within the file.
            return Query(r => r[0], string.Format("LOGGing:DATA:ADDRess? {0},{1},{2}", fileIndex, address, length));
        }

        /// <summary>Deletes every file when the gauge accepts the password.</summary>
        public iResponse ClearDataLogger(string password)
        {
            // The password is wrapped in double quotes inside the command, with no escaping of
            // quotes it contains.
            return OnExecuteCheckError("LOGGing:CLEar \"" + password + "\"");
        }

        public iResponse ClearDataLogger(PasswordType password)
        {
            // Sends the enum member's name in upper case. For example, a member named Xyz is sent
            // as "XYZ".
            return ClearDataLogger(password.ToString().ToUpperInvariant());
        }

        #endregion

        #region Reply fields

        /// <summary>
        /// A thin pass to OnExecute. The params array allows several commands per call, whose reply
        /// lines reach parse together.
        /// </summary>
        protected iResponse<T> Query<T>(Func<string[], T> parse, params string[] cmds)
        {
            return OnExecute(parse, cmds);
        }

        /// <summary>The fields of the reply lines.</summary>
        protected static string[] Fields(string[] returnValue)
        {
            // Joining before splitting makes a field list that spans all reply lines. For example,
            // ["1.5,5", "7"] gives "1.5", "5", "7", each trimmed of spaces.
            return string.Join(",", returnValue).Split(',').Select(f => f.Trim()).ToArray();
        }

        protected static double Number(string text)
        {
            // NumberStyles.Float accepts a sign, a dot decimal and an exponent, so "-1.5E-3"
            // parses. Thousands separators are rejected.
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        protected static int Integer(string text)
        {
            // Accepts a sign and surrounding whitespace. For example, "-1" parses, while "1.0"
            // throws FormatException.
            return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        protected static string Text(double value)
        {
            // "R" gives the shortest text that parses back to the same double. For example, 0.1
            // becomes "0.1", never "0,1", whatever the current culture.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static OpenCloseState State(string text)
        {
            // Parsed as an integer first, so a non-numeric reply throws from Integer before the
            // range check.
            int state = Integer(text);
            if (state != 0 && state != 1)
                throw new FormatException(text);
            return (OpenCloseState)state;
        }

        /// <summary>The unit of an id, the gauge's custom unit for -1.</summary>
        private static Unit UnitOf(int id)
        {
            // CustomUnit.Value is -1 from its constructor. Any other id goes to Unit.Parse.
            return id == CustomUnit.Value ? CustomUnit : Unit.Parse(id);
        }

        private static DateTime ToDate(string[] f)
        {
            // The first three fields are taken as year, month and day. Fields after them are
            // ignored.
            return new DateTime(Integer(f[0]), Integer(f[1]), Integer(f[2]));
        }

        /// <summary>"pressure,unit[,temperature,unit]".</summary>
        protected static PressureStruct ToPressureStruct(string[] returnValue)
        {
            string[] f = Fields(returnValue);
            PressureStruct result = new PressureStruct { Pressure = new Pressure(Number(f[0]), UnitOf(Integer(f[1]))), Temperature = Selbera.Domain.Thermology.Temperature.NaN };
            // Two fields give a pressure only, with the temperature left NaN. Four fields, as in
            // "101.3,5,23.1,30", add the temperature and its unit.
            if (f.Length >= 4)
                result.Temperature = new Selbera.Domain.Thermology.Temperature(Number(f[2]), UnitOf(Integer(f[3])));
            return result;
        }

        /// <summary>
        /// CustomUnit holds the one instance of this type, so UnitOf returns the same object for
        /// every -1 id.
        /// </summary>
        private sealed class GaugeCustomUnit : Unit
        {
            public GaugeCustomUnit()
                : base(-1, "CUSTOM", "CUSTOM", string.Empty, 1, 0)
            {
            }
        }

        #endregion
    }
}
