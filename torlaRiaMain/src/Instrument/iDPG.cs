/*
 * Drives a digital pressure gauge over a serial text protocol, in which every request goes through
 * Read or Write. Read sends "255:R:CMD" through SendCommand. It returns the colon-separated fields
 * after the "F:CMD:" echo, or null when the echo is missing. Write sends "ADDR:W:CMD" and succeeds
 * only when the reply holds "F:CMD:OK". The getters turn those fields into PressureStruct values,
 * strings, numbers or enums, using invariant-culture numbers and falling back to NaN, empty or
 * default values. Update reads model, serial number, version and range, and assigns them only when
 * all four replies arrive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 数字压力表 DPG (CONST211) on the legacy serial protocol: live reading, peaks, zero, tare, alarm,
    /// units, display settings, user calibration and the data logger.
    /// </summary>
    public class iDPG : iInstrument
    {
        /// <summary>
        /// The unit name of the custom unit in the unit lists.
        /// </summary>
        public const string CustomUnit = "UC";

        /// <summary>
        /// Receives the GetLoggingFile progress as a percentage that ends at 100, once per record
        /// request.
        /// </summary>
        public delegate void DataReceivingHandler(double percent);

        /// <summary>
        /// Raised while GetLoggingFile reads, with the percentage read so far.
        /// </summary>
        public event DataReceivingHandler DataReceiveEvent;

        /// <summary>
        /// Filled by Update from the first two ORAN fields, and NaN when a field does not parse.
        /// </summary>
        public double LRV { get; set; }
        public double URV { get; set; }

        /// <summary>
        /// Index in UnitCollection.Items of the range's unit.
        /// </summary>
        public int UnitCollectionIndex { get; set; }

        public int UnitIndex { get { return UnitCollectionIndex; } }

        public string Birthday { get; set; }
        public string FunOfSave { get; set; }

        public override Type InstrumentType
        {
            get { return typeof(dpgInstrumentConsole); }
        }

        public override System.Drawing.Image Image
        {
            get { return Properties.Resources.iDPG2; }
        }

        public iDPG(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            // Set to available at construction without any exchange with the gauge, so the first
            // real contact happens in Update or a later call.
            IsAvailable = true;
        }

        #region 通讯
        /// <summary>
        /// The fields after "F:CMD:" of a read, null when the reply lacks the echo.
        /// </summary>
        private string[] Read(string command)
        {
            // Reads always go to address 255, and null characters are removed from the reply
            // before the echo is searched.
            string reply = SendCommand("255:R:" + command, "\0", 3).Replace("\0", string.Empty);
            // Only the command name before the first colon is echoed, so "OLOGDATA:5" is matched
            // by "F:OLOGDATA:".
            string echo = "F:" + command.Split(':')[0] + ":";
            int at = reply.IndexOf(echo, StringComparison.Ordinal);
            // Text before the echo is skipped and the rest is split on colons, so the reply
            // "F:ORAN:0:100:kPa" gives "0", "100" and "kPa". A non-null result always has at least
            // one element, which is why callers can index f[0].
            return at < 0 ? null : reply.Substring(at + echo.Length).Split(':');
        }

        private bool Write(string command, string address = "255")
        {
            // Writes default to address 255, and only the calibration start passes another
            // address.
            string reply = SendCommand(address + ":W:" + command, "\0", 3);
            // The reply is upper-cased and may hold "F:NAME:OK" anywhere, for example
            // "F:OCUSTOM:OK" for "OCUSTOM:0.5".
            return reply.ToUpper().Contains("F:" + command.Split(':')[0] + ":OK");
        }

        private static float ToFloat(string text)
        {
            float value;
            // Text that does not parse becomes NaN instead of throwing, so a bad field reaches
            // callers as NaN.
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : float.NaN;
        }

        private static string Text(double value)
        {
            // Writes a dot decimal separator whatever the locale, which matches how ToFloat reads
            // replies.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A "value:unit" read as PressureValue and PressureUnit; empty when the reply lacks them.
        /// </summary>
        private PressureStruct ReadValue(string command)
        {
            string[] f = Read(command);
            PressureStruct ps = new PressureStruct();
            // With fewer than two fields, the struct keeps its default values.
            if (f != null && f.Length >= 2)
            {
                ps.PressureValue = ToFloat(f[0]);
                ps.PressureUnit = f[1];
            }
            return ps;
        }

        /// <summary>
        /// A "lower:upper:unit" read as PressureLower, PressureUpper and PressureUnit; empty when the reply lacks them.
        /// </summary>
        private PressureStruct ReadLimits(string command)
        {
            string[] f = Read(command);
            PressureStruct ps = new PressureStruct();
            if (f != null && f.Length >= 3)
            {
                ps.PressureLower = ToFloat(f[0]);
                ps.PressureUpper = ToFloat(f[1]);
                ps.PressureUnit = f[2];
            }
            return ps;
        }
        #endregion

        public override bool Update()
        {
            string[] model = Read("OTYPE");
            string[] sn = Read("OCODE");
            string[] ver = Read("OVER");
            string[] range = Read("ORAN");
            // All four replies, and three range fields, must be present before anything is
            // assigned, so a failed update leaves the earlier values in place.
            if (model == null || sn == null || ver == null || range == null || range.Length < 3)
                return false;
            Model = model[0];
            SerialNumber = sn[0];
            Version.Text = ver[0];
            LRV = ToFloat(range[0]);
            URV = ToFloat(range[1]);
            // The unit name in the range reply is looked up in UnitCollection, and a negative
            // index is clamped to 0.
            UnitCollectionIndex = Math.Max(0, UnitCollection.GetUnitIndex(range[2]));
            return true;
        }

        #region 压力
        /// <summary>
        /// The reading in the current unit.
        /// </summary>
        public PressureStruct GetPressureData()
        {
            return ReadValue("OPRES");
        }

        public PressureStruct GetPeakData()
        {
            return ReadLimits("OPEAK");
        }

        public bool ResetPeakData()
        {
            return Write("OPEAKRST");
        }

        public string GetTemperature()
        {
            string[] f = Read("OTEMP");
            // The first field is kept with the Celsius sign added, and a missing reply gives an
            // empty string.
            return f == null ? string.Empty : f[0] + "℃";
        }

        public bool SetZeroFunction()
        {
            return Write("OZERO");
        }

        public bool ResetZeroFunction()
        {
            return Write("OZERORST");
        }

        public PressureStruct GetTareData()
        {
            return ReadValue("OTARE");
        }

        public bool SetTareData(PressureStruct tare)
        {
            // Sent as "OTARE:value:unit", the same layout that ReadValue reads back.
            return Write(string.Format("OTARE:{0}:{1}", Text(tare.PressureValue), tare.PressureUnit));
        }

        public PressureStruct GetAlarmData()
        {
            return ReadLimits("OALARM");
        }

        public bool SetAlarmData(PressureStruct alarm)
        {
            // Sent as lower, upper and unit, the same order that ReadLimits expects in the reply.
            return Write(string.Format("OALARM:{0}:{1}:{2}", Text(alarm.PressureLower), Text(alarm.PressureUpper), alarm.PressureUnit));
        }
        #endregion

        #region 单位
        /// <summary>
        /// The units the gauge shows, then the custom unit.
        /// </summary>
        public List<string> GetSupportUnitsWithCustome()
        {
            string[] f = Read("OUNITS");
            // The first field is a comma-separated list, for example "kPa,MPa,bar".
            List<string> units = f == null ? new List<string>() : new List<string>(f[0].Split(','));
            // The custom unit is added even when the read fails, so the list is never empty.
            units.Add(CustomUnit);
            return units;
        }

        public bool SetCurrentUnit(string unit)
        {
            return Write("OUNIT:" + unit);
        }

        /// <summary>
        /// The custom unit's amount in one kPa.
        /// </summary>
        public double GetCustomUnitFactor()
        {
            string[] f = Read("OCUSTOM");
            // A missing reply gives 0, while a factor that does not parse gives NaN.
            return f == null ? 0 : ToFloat(f[0]);
        }

        public bool SetCustomUnitFactor(double factor)
        {
            return Write("OCUSTOM:" + Text(factor));
        }
        #endregion

        #region 设置
        public bool SetBackLight(bool on)
        {
            return Write("OBACKLIGHT:" + (on ? 1 : 0));
        }

        /// <summary>
        /// Seconds the backlight stays on; 0 keeps it on.
        /// </summary>
        public bool SetBackLightTimeSpan(int seconds)
        {
            return Write("OBLTIME:" + seconds);
        }

        public bool SetDataBits(int digits)
        {
            return Write("ODIGIT:" + digits);
        }

        public bool SetKeypadLock(bool locked)
        {
            return Write("OKEYLOCK:" + (locked ? 1 : 0));
        }

        public bool SetMimicPanel(MimicPanelMode mode)
        {
            // The mode goes out as its integer value, whereas CalibrationSetValue sends an enum by
            // name.
            return Write("OMIMIC:" + (int)mode);
        }

        /// <summary>
        /// Readings a second, as the two numbers of the refresh rate list (e.g. 1 and 2 for "1/2").
        /// </summary>
        public int[] GetRefreshRate()
        {
            string[] f = Read("ORATE");
            int a, b;
            // Both fields must parse as integers, and otherwise the result is null and not a
            // partial array.
            if (f != null && f.Length >= 2 && int.TryParse(f[0], out a) && int.TryParse(f[1], out b))
                return new int[] { a, b };
            return null;
        }

        public bool SetRefreshRate(int numerator, int denominator)
        {
            return Write(string.Format("ORATE:{0}:{1}", numerator, denominator));
        }

        /// <summary>
        /// Sets the clock from "yyMMddHHmmss".
        /// </summary>
        public bool SetRTCTime(string time)
        {
            return Write("ORTC:" + time);
        }

        public DateTime GetRTCDateTime()
        {
            string[] f = Read("ORTC");
            DateTime time;
            // A missing reply, or text that does not match yyMMddHHmmss exactly, gives
            // DateTime.MinValue.
            if (f != null && DateTime.TryParseExact(f[0], "yyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                return time;
            return DateTime.MinValue;
        }

        public string GetBattery()
        {
            string[] f = Read("OBAT");
            return f == null ? string.Empty : f[0] + "%";
        }

        public string GetDateOfManufacture()
        {
            string[] f = Read("OMFD");
            return f == null ? string.Empty : f[0];
        }

        public DataLogHardware GetDataLogHardware()
        {
            string[] f = Read("OLOGHW");
            // Only a first field of exactly "1" counts as open, and a missing reply counts as
            // closed.
            return f != null && f[0] == "1" ? DataLogHardware.HardwareOpen : DataLogHardware.HardwareClose;
        }
        #endregion

        #region 用户校准
        /// <summary>
        /// The user span: Factor is the span factor, PressureValue the zero offset.
        /// </summary>
        public PressureStruct GetSingleCalData()
        {
            string[] f = Read("OUSERSPAN");
            PressureStruct ps = new PressureStruct();
            // Fewer than two fields leave both Factor and PressureValue at their defaults.
            if (f != null && f.Length >= 2)
            {
                ps.Factor = ToFloat(f[0]);
                ps.PressureValue = ToFloat(f[1]);
            }
            return ps;
        }

        public bool SetSingleCalData(float factor)
        {
            // Only the span factor is written; the zero offset that GetSingleCalData reads is not
            // sent.
            return Write("OUSERSPAN:" + Text(factor));
        }

        /// <summary>
        /// True when user calibration data is in use.
        /// </summary>
        public bool GetCalDataState()
        {
            string[] f = Read("OCALSTATE");
            return f != null && f[0] == "1";
        }

        public bool CalibratioinStart()
        {
            // The only write sent to address 129 instead of 255.
            return Write("OCFS", "129");
        }

        public bool CalibrationSetValue(CalibrationPointMode mode, float standardValue)
        {
            // string.Format writes the enum by name, followed by the standard value with a dot
            // decimal.
            return Write(string.Format("OCP:{0}:{1}", mode, Text(standardValue)));
        }

        public bool CalibrationEnd(bool save)
        {
            return Write("OCFOK:" + (save ? 1 : 0));
        }

        public bool CalibrationReset()
        {
            return Write("OFALT");
        }
        #endregion

        #region 数据记录
        public bool SetLogging(bool on)
        {
            return Write("OLOG:" + (on ? 1 : 0));
        }

        public bool SetLoggingInterval(int seconds)
        {
            return Write("OLOGINT:" + seconds);
        }

        public DataLogState GetLoggingStatue()
        {
            string[] f = Read("OLOGSTATE");
            DataLogState state = new DataLogState();
            if (f != null && f.Length >= 4)
            {
                // Four fields are needed: on flag, interval, capacity text and record count. With
                // fewer, the defaults stay.
                state.LogState = f[0] == "1" ? "ON" : "OFF";
                state.Interval = int.Parse(f[1]);
                state.Capacity = f[2];
                state.DataCounts = int.Parse(f[3]);
            }
            return state;
        }

        /// <summary>
        /// Reads every logged record, one request each; null when the count cannot be read.
        /// </summary>
        public List<DataItem> GetLoggingFile()
        {
            // The record count is read first and bounds the loop, and a missing or non-integer
            // count gives null.
            string[] f = Read("OLOGCOUNT");
            int count;
            if (f == null || !int.TryParse(f[0], out count))
                return null;
            List<DataItem> items = new List<DataItem>();
            for (int i = 0; i < count; i++)
            {
                DataItem item;
                // Records are requested by zero-based index, and one that DataItem.TryParse
                // rejects is left out, so the list can be shorter than the count.
                if (DataItem.TryParse(Read("OLOGDATA:" + i), out item))
                    items.Add(item);
                if (DataReceiveEvent != null)
                    DataReceiveEvent((i + 1) * 100.0 / count);
            }
            return items;
        }

        /// <summary>
        /// Clears the logger; the gauge checks the password.
        /// </summary>
        public bool DeleteLoggingFile(string password)
        {
            // The password is appended as the only field of the command.
            return Write("OLOGDEL:" + password);
        }
        #endregion
    }
}
