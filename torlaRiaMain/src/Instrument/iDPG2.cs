/*
 * Wraps a DPG2SCPI device object so the rest of the program can drive a DPG2 pressure instrument
 * through the iInstrument base. Both constructors create DeviceInstance first and then copy
 * timeout and retry settings from GlobalParameters into its Policy. Most public methods take the
 * private locker, send one request, log the response text through LogWrapper when IsCorrect is
 * false, and return either Result or IsCorrect. Update reads identity and range data into the
 * instance's properties and then closes the device. The calibration methods skip DeviceInstance
 * and send text commands through SendCommand, checking the reply for an OK marker. On a Bluetooth
 * link, some setters pause for BLEDelay after writing.
 */
namespace torlaRia.Main.Instrument
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO.Ports;
    using Selbera.Comm.Core;
    using Selbera.Comm.Data.Common;
    using Selbera.Comm.Devices;
    using Selbera.Comm.Devices.DPG2;
    using Selbera.Domain;
    using Selbera.Domain.Mechanics;
    using torlaRia.Main.Base;
    using System.Threading;
    using Selbera.Domain.Electromagnetism;
    using Selbera.Domain.Thermodynamics;
    using Selbera.Domain.DataProcessing;

    /// <summary>
    /// Adapts a DPG2SCPI connection to the iInstrument base and to IBuildinXmasCommObject. Callers
    /// read results from the returned values and from properties such as LRV, URV and UnitIndex,
    /// which only Update fills.
    /// </summary>
    public class iDPG2 : iInstrument, IBuildinXmasCommObject
    {
        /// <summary>
        /// Shared by most device calls so that one request and response finishes before another
        /// starts on the same DeviceInstance. SetSingleCalData and SavePressureUnits call other
        /// locked methods while holding it, which works because a C# lock can be re-entered by the
        /// thread that already holds it.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// 获取或设置压力单位索引
        /// </summary>
        public int UnitIndex { get; set; }
        /// <summary>
        /// 获取当前压力单位对于的类型
        /// </summary>
        public PressureType PressureType { get; set; } = PressureType.Gauge;
        /// <summary>
        /// 读写次数
        /// </summary>
        public int TryCount
        {
            get
            {
                // Read from GlobalParameters on every get. SetConfiguration copies the value into
                // DeviceInstance.Policy only once, at construction, so later global changes do not
                // reach an existing instance.
                return GlobalParameters.GetTryCount();
            }
        }

        /// <summary>
        /// 发送延时
        /// </summary>
        public int RequestDelauMs
        {
            get
            {
                // SetConfiguration copies this into Policy.RequestTimeOut when the instance is
                // constructed.
                return GlobalParameters.GetRequestDelauMs();
            }
        }
        /// <summary>
        /// 接收延时
        /// </summary>
        public int ReceiveDelayMs
        {
            get
            {
                // SetConfiguration copies this into Policy.ReceiveIdleTimeOut when the instance is
                // constructed.
                return GlobalParameters.GetReceiveDelayMs();
            }
        }

        /// <summary>
        /// 响应延时
        /// </summary>
        public int ResponseDelayMs
        {
            get
            {
                return GlobalParameters.GetResponseDelayMs();
            }
        }
        public override Type InstrumentType
        {
            get { return typeof(DPG2InstrumentConsole); }
        }
        /// <summary>
        /// 获取或设置下限值
        /// </summary>
        public double LRV { get; set; }
        /// <summary>
        /// 获取或设置上限值
        /// </summary>
        public double URV { get; set; }
        /// <summary>
        /// 获取或设置出厂日期
        /// </summary>
        public string Birthday { get; set; }
        public string FunOfSave { get; set; }
        /// <summary>
        /// 获取或设置压力模块
        /// </summary>
        public PressureModelRange PressureModelRange { get; set; }
        public override Image Image
        {
            get { return Properties.Resources.iDPG2; }
        }

        //蓝牙压力变化响应时间
        private int BLEDelay = 1000;
        /// <summary>
        /// Builds the SCPI device from serial settings. The DPG2SCPI constructor takes dataBits,
        /// stopBits and parity in a different order from this constructor's parameters.
        /// SetConfiguration must run after DeviceInstance is assigned, because it writes to
        /// DeviceInstance.Policy.
        /// </summary>
        public iDPG2(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            if (this.DeviceInstance == null)
            {
                this.DeviceInstance = new DPG2SCPI(portName, baudRate, dataBits, stopBits, parity);
            }
            SetConfiguration();
            IsAvailable = true;
        }
        /// <summary>
        /// Builds the device from an existing client. BLE or BLED settings set
        /// CommunicationInstance to BLEType, which makes SetCurrentUnit, SetTemperatureUnit,
        /// SetLoggingInterval and SetDataloggerType wait BLEDelay (1000 ms) after each write. Any
        /// other settings leave CommunicationInstance as the base set it.
        /// </summary>
        public iDPG2(ICommClient commInstance)
        {
            if (this.DeviceInstance == null)
            {
                this.DeviceInstance = new DPG2SCPI(commInstance);
                if (commInstance.Settings is BLECommSettings || commInstance.Settings is BLEDCommSettings)
                    this.CommunicationInstance = Main.Base.CommunicationType.BLEType;
            }
            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// 赋值DPG2SCPI
        /// </summary>
        public DPG2SCPI DeviceInstance { get; set; }
        #region  IBuildinXmasCommObject member

        /// <summary>
        /// Any exception from opening is logged and reported as false, so callers only have to
        /// check the return value.
        /// </summary>
        bool IBuildinXmasCommObject.Open()
        {
            try
            {
                return DeviceInstance.Open();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }

        }

        /// <summary>
        /// Exceptions from closing are logged and swallowed, so closing never throws to the caller.
        /// </summary>
        void IBuildinXmasCommObject.Close()
        {
            try
            {
                DeviceInstance.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

        }
        #endregion

        /// <summary>
        /// 仪器检测
        /// </summary>
        /// <returns></returns>
        public override Boolean Update()
        {
            // Queries model, serial number, version and pressure range in that order. Any
            // exception is logged and turns the result into false. A range response with IsCorrect
            // false still returns true, leaving LRV, URV, UnitIndex, PressureType and
            // PressureModelRange unchanged. On every path the finally block closes the device.
            try
            {
                //压力模块
                Model = DeviceInstance.GetDevType().Result;
                //序列号
                SerialNumber = DeviceInstance.GetSN();
                //版本
                Version.Text = DeviceInstance.GetVersion().Result;
                //压力范围
                iResponse<PressureModelRange> resp = DeviceInstance.GetPressureModuleRange(true);
                if (resp.IsCorrect)
                {
                    LRV = resp.Result.PressureRange.LowerValue;
                    URV = resp.Result.PressureRange.UpperValue;
                    var symbol = resp.Result.PressureRange.Unit.Symbol;
                    // Matches the range's unit symbol against each item's Name or Alias, ignoring
                    // case, and keeps the first hit. For example, "kpa" matches an item whose Name
                    // is "KPA". If no item matches, UnitIndex keeps its previous value.
                    for (int i = 0; i < PRESUnit.Items.Length; i++)
                    {
                        if (symbol.ToUpper().Equals(PRESUnit.Items[i].Name.ToUpper())
                         || symbol.ToUpper().Equals(PRESUnit.Items[i].Alias.ToUpper()))
                        {
                            UnitIndex = i;
                            break;
                        }
                    }
                    PressureType = resp.Result.PressureType;
                    PressureModelRange = resp.Result;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
            finally
            {
                try
                {
                    // This close has its own try/catch so a failure here cannot throw out of
                    // finally and replace the value already being returned.
                    DeviceInstance.Close();
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
        }


        /// <summary>
        /// 释放对象资源
        /// </summary>
        /// <param name="isDisposing"></param>
        protected override void Dispose(bool isDisposing)
        {
            // Closes the device before base disposal. When isDisposing is false, nothing runs at
            // all, including base.Dispose.
            if (isDisposing)
            {
                DeviceInstance.Close();
                base.Dispose(isDisposing);
            }
        }

        #region -- Function

        public Selbera.Comm.Devices.DPG2.PressureStruct GetPressureStruct(PressureStructType pressureStructType)
        {
            lock (locker)
            {
                // As in most getters below, a failed response is logged, but Result is still
                // returned. Callers get whatever the response holds instead of an exception.
                var response = DeviceInstance.GetPressureStruct(pressureStructType);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        /// <summary>
        /// 获取模块量程信息
        /// </summary>
        /// <returns></returns>
        public PressureRange GetPressureRange()
        {
            lock (locker)
            {
                // Same pattern as GetPressureStruct: a failure is logged and the response's Result
                // is still returned.
                var response = DeviceInstance.GetPressureRange();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        /// <summary>
        /// 获取当前压力显示单位
        /// </summary>
        /// <returns></returns>
        public string GetPressureUnit()
        {
            lock (locker)
            {
                var response = DeviceInstance.GetPressureUnit();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                    // Failure returns an empty string rather than Result, so callers can tell it
                    // apart from a real unit symbol.
                    return string.Empty;
                }
                Unit unit = response.Result;
                return unit.Symbol;
            }
        }

        /// <summary>
        /// 设置当前压力单位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public bool SetCurrentUnit(string unit)
        {
            lock (locker)
            {
                // The text goes through Unit.Parse, and the device receives the ToString of the
                // parsed Value rather than the text as given. This differs from
                // SetTemperatureUnit, which forwards its text unchanged.
                var response = DeviceInstance.SetPressureUnit(Unit.Parse(unit).Value.ToString());
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                //蓝牙模式下要延时更新压力变化区间
                if (this.CommunicationInstance == CommunicationType.BLEType)
                    Thread.Sleep(this.BLEDelay);
                // Over Bluetooth the pause above runs whether or not the write succeeded. Because
                // it happens inside the lock, every other locked call waits the full 1000 ms.
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 切换压力单位
        /// </summary>
        /// <param name="switchUnit"></param>
        /// <returns></returns>
        public bool SwitchPressureUnit(SwitchUnitType switchUnit)
        {

            lock (locker)
            {
                // Asks the device to switch units by the SwitchUnitType step rather than by naming
                // a unit. The result is only IsCorrect.
                var response = DeviceInstance.SwitchPressureUnit(switchUnit);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取压力峰值
        /// </summary>
        /// <returns></returns>
        public PressureRange GetPeakData()
        {
            lock (locker)
            {
                // Peak values come back as a PressureRange. Failure is logged and Result is
                // returned as is.
                var response = DeviceInstance.GetPeakData();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        /// <summary>
        /// 重置峰值
        /// </summary>
        /// <returns></returns>
        public bool ResetPeakData()
        {
            lock (locker)
            {
                // Only success or failure is reported. A failed reset leaves the device's peak
                // values as they were.
                var response = DeviceInstance.ResetPeakData();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取压力警报
        /// </summary>
        /// <returns></returns>
        public PressureAlarm GetAlarmData()
        {
            lock (locker)
            {
                // Returns the alarm settings from Result even after a logged failure.
                var response = DeviceInstance.GetAlarmData();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        /// <summary>
        /// 设置压力警报
        /// </summary>
        /// <param name="alarm"></param>
        /// <returns></returns>
        public bool SetAlarmData(PressureAlarm alarm)
        {
            lock (locker)
            {
                // Sends the whole PressureAlarm object in one request and reports only IsCorrect.
                var response = DeviceInstance.SetAlarmData(alarm);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取压力去皮信息
        /// </summary>
        /// <returns></returns>
        public PressureTare GetTareData()
        {
            lock (locker)
            {
                // Returns the tare information from Result even after a logged failure.
                var response = DeviceInstance.GetTareData();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        /// <summary>
        /// 设置压力去皮信息
        /// </summary>
        /// <param name="tare"></param>
        /// <returns></returns>
        public bool SetTareData(PressureTare tare)
        {
            lock (locker)
            {
                // Sends the PressureTare object and reports IsCorrect. The failure text is logged
                // first.
                var response = DeviceInstance.SetTareData(tare);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取压力变化速率
        /// </summary>
        /// <returns></returns>
        public PressureRate GetPressureRate()
        {
            lock (locker)
            {
                // Returns the rate data from Result even after a logged failure.
                var response = DeviceInstance.GetPressureRate();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        /// <summary>
        /// 设置压力速率
        /// </summary>
        /// <param name="rate"></param>
        /// <returns></returns>
        public bool SetPressureRate(PressureRate rate)
        {
            lock (locker)
            {
                // Sends the PressureRate object and reports IsCorrect. There is no BLE pause,
                // unlike the unit and logger setters.
                var response = DeviceInstance.SetPressureRate(rate);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取单点的校准系数
        /// </summary>
        /// <returns></returns>
        public Pressure GetSingleCalData()
        {
            return new Pressure();
        }

        /// <summary>
        /// 设置单点的校准系数
        /// </summary>
        /// <returns></returns>
        public bool SetSingleCalData(float factor)
        {
            // The single-point factor is written only after zeroing succeeds. The whole sequence
            // runs under the lock.
            lock (locker)
            {
                // SetZeroFunction takes locker again on the same thread and logs its own failure.
                // Returning here means no factor is sent when zeroing fails.
                if (!SetZeroFunction())
                {
                    return false;
                }

                // Unlike most setters, a failed factor write is returned as false without logging
                // the response text.
                var response = DeviceInstance.SetSingleCalData(factor);
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 检查仪器是否存在
        /// </summary>
        /// <returns></returns>
        public bool IsExist()
        {
            lock (locker)
            {
                // Any exception from the presence check is treated as "not present" and is not
                // logged.
                try
                {
                    return DeviceInstance.IsExist();
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion

        #region -- User
        /// <summary>
        /// 获取屏幕小数点位数
        /// </summary>
        /// <returns></returns>
        public DisplayDigit GetDisplayDigit()
        {
            lock (locker)
            {
                var response = DeviceInstance.GetDisplayDigit();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        /// <summary>
        /// 设置屏幕小数点位数
        /// </summary>
        /// <param name="databit"></param>
        /// <returns></returns>
        public bool SetDisplayDigit(int databit)
        {
            lock (locker)
            {
                // Any value other than 4 or 5 is forced to 5. For example, 3 becomes 5 and is sent
                // as FiveBits, while 4 is sent as FourBits.
                if (databit != 4 && databit != 5)
                {
                    databit = 5;
                }
                DisplayDigit bit = databit == 4 ? DisplayDigit.FourBits : DisplayDigit.FiveBits;
                var response = DeviceInstance.SetDisplayDigit(bit);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取当前温度单位
        /// </summary>
        /// <returns></returns>
        public string GetTemperatureUnit()
        {
            lock (locker)
            {
                var response = DeviceInstance.GetTemperatureUnit();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                    // Failure returns an empty string, mirroring GetPressureUnit.
                    return string.Empty;
                }
                Unit unit = response.Result;
                return unit.Symbol;
            }
        }

        /// <summary>
        /// 设置当前温度单位
        /// </summary>
        /// <param name="temperature"></param>
        /// <returns></returns>
        public bool SetTemperatureUnit(string temperature)
        {
            lock (locker)
            {
                // The temperature text is forwarded exactly as passed. Like SetCurrentUnit, it is
                // followed by the Bluetooth pause.
                var response = DeviceInstance.SetTemperatureUnit(temperature);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                //蓝牙模式下要延时更新压力变化区间
                if (this.CommunicationInstance == CommunicationType.BLEType)
                    Thread.Sleep(this.BLEDelay);
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 设置MimicPanel
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool SetMimicPanel(MimicPanelMode mode)
        {
            lock (locker)
            {
                Selbera.Comm.Devices.DPG2.MimicPanelMode panelMode;
                // Translates the caller's MimicPanelMode into the DPG2 library's enum case by
                // case. Any value outside the four named cases falls back to None.
                switch (mode)
                {
                    case MimicPanelMode.None:
                        panelMode = Selbera.Comm.Devices.DPG2.MimicPanelMode.None;
                        break;
                    case MimicPanelMode.Percent:
                        panelMode = Selbera.Comm.Devices.DPG2.MimicPanelMode.Percent;
                        break;
                    case MimicPanelMode.Swing:
                        panelMode = Selbera.Comm.Devices.DPG2.MimicPanelMode.Swing;
                        break;
                    case MimicPanelMode.Alarm:
                        panelMode = Selbera.Comm.Devices.DPG2.MimicPanelMode.Alarm;
                        break;
                    default:
                        panelMode = Selbera.Comm.Devices.DPG2.MimicPanelMode.None;
                        break;
                }
                var response = DeviceInstance.SetMimicPanel(panelMode);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取压力测试支持的单位
        /// </summary>
        /// <returns></returns>
        public List<Unit> GetPressureSupportUnit()
        {
            lock (locker)
            {
                // The returned list is never null. A null Result leaves it empty. A non-null
                // Result is copied even when the response was logged as failed.
                List<Unit> lstUnit = new List<Unit>();
                var response = DeviceInstance.GetPressureSupportUnit();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                if (response.Result != null)
                {
                    lstUnit.AddRange(response.Result);
                }
                return lstUnit;
            }
        }

        /// <summary>
        /// 保存压力支持的单位
        /// </summary>
        /// <param name="isCustom">是否启用自定义单位</param>
        /// <returns></returns>
        public bool SavePressureUnits(bool isCustom)
        {
            lock (locker)
            {
                // Reads the current supported-unit list under the same lock. An entry whose Value
                // is -1 counts as the custom unit being present.
                var lstUnit = GetPressureSupportUnit();
                List<Unit> units = lstUnit.FindAll(unit =>
                {
                    if (unit.Value == -1)
                        return true;
                    else
                        return false;
                });
                // The custom unit is written only when it is requested and not yet present. A
                // failed write returns false; every other path returns true.
                if (units.Count == 0 & isCustom)
                {
                    List<string> lstIDS = new List<string>();
                    // FindAll is used only for its side effect: every unit's Value is added as
                    // text, and the result list is discarded. For supported values 1 and 3, the
                    // request becomes ["1", "3", "-1"].
                    lstUnit.FindAll(t =>
                    {
                        lstIDS.Add((t.Value).ToString()); return true;
                    });
                    lstIDS.Add("-1");
                    var response = DeviceInstance.SetPressureSupportUnit(lstIDS);
                    if (response.IsCorrect)
                    {
                        return response.IsCorrect;
                    }
                    else
                    {
                        LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 获取自定义单位信息
        /// </summary>
        /// <returns></returns>
        public List<CustomUnitStruct> GetCustomUnits()
        {
            lock (locker)
            {
                // The Result is returned even after a logged failure. SetCustomUnit passes this
                // list straight back to the device.
                var response = DeviceInstance.GetCustomeUnits();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }

        public Unit GetCustomeUnit(int unitIndex)
        {
            lock (locker)
            {
                // Forwards directly with no response check or logging. Whatever DeviceInstance
                // returns or throws reaches the caller.
                return DeviceInstance.GetCustomeUnit(unitIndex);
            }
        }

        /// <summary>
        /// 启用设置自定义单位
        /// </summary>
        /// <param name="factor">factor</param>
        /// <returns></returns>
        public bool SetCustomUnit(double factor)
        {
            //映射关系列表
            lock (locker)
            {
                // Reads the existing custom-unit list first so it can be sent back together with
                // the new entry in one request.
                List<CustomUnitStruct> list = GetCustomUnits();
                CustomUnitStruct struc = new CustomUnitStruct();
                // ID -1 is the same value SavePressureUnits adds to the supported-unit list when
                // custom units are requested.
                struc.CustomeUnitID = -1;
                struc.CustomeUnitName = "CUSTOM";
                struc.CustomeUnitRefId = 1133;
                struc.DisplayName = "CUSTOM";
                // The explicit double-to-decimal conversion throws OverflowException for NaN,
                // infinity or magnitudes beyond the decimal range, before anything is sent.
                struc.Coefficients = (decimal)factor;
                var response = DeviceInstance.SetCustomeUnits(list, struc);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取设备当前实时时间和日期
        /// </summary>
        /// <returns></returns>
        public DateTime GetRTCTime()
        {
            lock (locker)
            {
                //date
                DateTime date = DateTime.UtcNow;
                // Unlike the other getters, a failed date or time query throws instead of logging.
                // Because either failure throws, the UtcNow starting value is always replaced by
                // the device's date and time when the method returns.
                var response = DeviceInstance.GetSystemDate();
                //Time
                if (!response.IsCorrect)
                {
                    throw new Exception(response.GetContent(true, true));
                }
                var response1 = DeviceInstance.GetSystemTime();
                if (!response1.IsCorrect)
                {
                    throw new Exception(response1.GetContent(true, true));
                }
                if (response.IsCorrect && response1.IsCorrect)
                {
                    // Combines the date reply with the time reply into a DateTime of unspecified
                    // kind. Out-of-range parts, such as month 13, make the DateTime constructor
                    // throw ArgumentOutOfRangeException.
                    date = new DateTime(response.Result.Year, response.Result.Month, response.Result.Day, response1.Result.Hour, response1.Result.Minute, response1.Result.Second);
                }
                return date;
            }
        }

        /// <summary>
        /// 设置时间日期
        /// </summary>
        /// <param name="rtcTime"></param>
        /// <returns></returns>
        public bool SetRTCDate(string rtcTime)
        {
            lock (locker)
            {
                // Convert.ToDateTime parses with the current culture. Unparsable text throws
                // FormatException, and null becomes DateTime.MinValue.
                DateTime date = Convert.ToDateTime(rtcTime);
                var response = DeviceInstance.SetSystemDate(date);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 设置时间小时
        /// </summary>
        /// <param name="rtcTime"></param>
        /// <returns></returns>
        public bool SetRTCTime(string rtcTime)
        {
            lock (locker)
            {
                // Parsed the same way as SetRTCDate. The whole DateTime is passed to
                // SetSystemTime.
                DateTime time = Convert.ToDateTime(rtcTime);
                var response = DeviceInstance.SetSystemTime(time);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 设置键盘锁
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetKeypadLock(bool state)
        {
            lock (locker)
            {
                // true maps to OpenCloseState.Open and false to Close. The state is then sent as
                // the keyboard state.
                OpenCloseState data = state ? OpenCloseState.Open : OpenCloseState.Close;
                var response = DeviceInstance.SetKeyboardState(data);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }


        /// <summary>
        /// 压力调零
        /// </summary>
        /// <returns></returns>
        public bool SetZeroFunction()
        {
            lock (locker)
            {

                // Zeroes the current pressure reading. SetSingleCalData depends on this returning
                // true before it writes a factor.
                var response = DeviceInstance.PressureZero();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }


        /// <summary>
        /// 重置压力调零
        /// </summary>
        /// <returns></returns>
        public bool ResetZeroFunction()
        {
            lock (locker)
            {

                // Sends the same PressureZero request as SetZeroFunction and handles the response
                // in the same way.
                var response = DeviceInstance.PressureZero();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }


        /// <summary>
        /// 获取背光状态
        /// </summary>
        /// <returns></returns>
        public OpenCloseState GetBackLightingState()
        {
            lock (locker)
            {
                // Returns the backlight state from Result even after a logged failure.
                var response = DeviceInstance.GetBackLightingState();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }

        }

        /// <summary>
        /// 设置背光开关
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetBackLight(bool state)
        {
            lock (locker)
            {
                // true is sent as Open and false as Close.
                OpenCloseState backState = state ? OpenCloseState.Open : OpenCloseState.Close;
                var response = DeviceInstance.SetBackLightingState(backState);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }
        public BackLightStruct GetBackLightingInfo()
        {
            lock (locker)
            {
                // Returns the backlight details from Result even after a logged failure.
                var response = DeviceInstance.GetBackLightingInfo();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }
        public bool SetBackLightingInfo(BackLightStruct backLight)
        {
            lock (locker)
            {
                // Sends the whole BackLightStruct and reports IsCorrect.
                var response = DeviceInstance.SetBackLightingInfo(backLight);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }
        /// <summary>
        /// 获取压力校准数据状态
        /// </summary>
        /// <returns></returns>
        public bool GetCalDataState()
        {
            lock (locker)
            {
                var response = DeviceInstance.PCAL_GetState();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                // IsCal is read from Result after any failure has been logged, so the value comes
                // from whatever the response holds.
                return response.Result.IsCal;
            }
        }

        /// <summary>
        /// 获取出厂日期
        /// </summary>
        /// <returns></returns>
        public string GetManufactureDate()
        {
            lock (locker)
            {
                var response = DeviceInstance.GetManufactureDate();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                    return string.Empty;
                }
                // Failure returns an empty string. Otherwise the date is returned as its ToString
                // text.
                return response.Result.ToString();
            }
        }

        /// <summary>
        /// 获取电池电量VOLTAGE
        /// </summary>
        /// <returns></returns>
        public string GetBattery()
        {

            lock (locker)
            {
                string electricity = string.Empty;
                var response = DeviceInstance.GetBatteryVoltage();
                if (response.IsCorrect)
                {
                    // Maps BatteryNumbers to a percentage by thresholds: below 1 gives "0%", below
                    // 2 gives "30%", below 3 gives "60%", below 4 gives "90%", and anything higher
                    // gives "100%". For example, 2 gives "60%".
                    if (response.Result.BatteryNumbers < 1)
                    {
                        electricity = "0%";
                    }
                    else if (response.Result.BatteryNumbers < 2)
                    {
                        electricity = "30%";
                    }
                    else if (response.Result.BatteryNumbers < 3)
                    {
                        electricity = "60%";
                    }
                    else if (response.Result.BatteryNumbers < 4)
                    {
                        electricity = "90%";
                    }
                    else
                    {
                        electricity = "100%";
                    }
                    return electricity;
                }
                else
                {
                    // Failure is logged and returns an empty string, never a percentage.
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                    return string.Empty;
                }

            }
        }

        /// <summary>
        /// 获取记录当前状态
        /// </summary>
        /// <returns></returns>
        public OpenCloseState GetDataloggerState()
        {
            // Runs without locker and without logging. Any failed response is reported as Close,
            // so a communication error looks like a stopped logger.
            var response = DeviceInstance.GetDataloggerState();
            if (response.IsCorrect)
            {
                return response.Result;
            }
            return OpenCloseState.Close;
        }

        /// <summary>
        /// 设置记录器开关
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetLogging(OpenCloseState state)
        {
            lock (locker)
            {
                var response = DeviceInstance.SetDataloggerState(state);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }


        /// <summary>
        /// 获取数据记录器记录间隔
        /// </summary>
        /// <returns></returns>
        public double GetDataloggerInterval()
        {
            lock (locker)
            {
                var response = DeviceInstance.GetDataloggerInterval();
                if (response.IsCorrect)
                {
                    // Rounds to one decimal using the default midpoint-to-even rule. For example,
                    // 2.46 becomes 2.5 and 2.25 becomes 2.2.
                    return Math.Round(response.Result, 1);
                }
                LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                // NaN signals failure, so callers must test with double.IsNaN rather than
                // comparing.
                return double.NaN;
            }
        }

        /// <summary>
        /// 设置记录间隔
        /// </summary>
        /// <param name="interval"></param>
        /// <returns></returns>
        public bool SetLoggingInterval(double interval)
        {
            lock (locker)
            {
                // The interval is sent without any range check. Over Bluetooth the lock is then
                // held for the pause below.
                var response = DeviceInstance.SetDataloggerInterval(interval);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                //蓝牙模式下要延时更新压力变化区间
                if (this.CommunicationInstance == CommunicationType.BLEType)
                    Thread.Sleep(this.BLEDelay);
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取Logger的相关信息
        /// </summary>
        /// <returns></returns>
        public DataloggerFileInfo GetDataloggerInfo()
        {
            lock (locker)
            {
                // Returns the logger information from Result even after a logged failure.
                var response = DeviceInstance.GetDataloggerInfo();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }


        /// <summary>
        /// 获取记录数据格式
        /// </summary>
        /// <returns></returns>
        public DataLoggerType GetDataloggerType()
        {
            lock (locker)
            {
                // Returns the logger format from Result even after a logged failure.
                var response = DeviceInstance.GetDataLoggerType();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }
        }
        /// <summary>
        /// 设置记录数据格式
        /// </summary>
        /// <param name="loggerType"></param>
        /// <returns></returns>
        public bool SetDataloggerType(DataLoggerType loggerType)
        {
            lock (locker)
            {
                // Writes the logger format. Like the other logger setters, it is followed by the
                // Bluetooth pause.
                var response = DeviceInstance.SetDataLoggerType(loggerType);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                //蓝牙模式下要延时更新压力变化区间
                if (this.CommunicationInstance == CommunicationType.BLEType)
                    Thread.Sleep(this.BLEDelay);
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取数据记录空间
        /// </summary>
        /// <returns></returns>
        public double GetDataloggerSpace()
        {
            lock (locker)
            {
                var response = DeviceInstance.GetDataLoggerSpace();
                if (response.IsCorrect)
                {
                    // The space value is returned unrounded. A failure is logged and reported as
                    // NaN.
                    return response.Result;
                }
                LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                return double.NaN;
            }
        }


        /// <summary>
        /// 清除Datalogger
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool ClearDatalogger(PasswordType password)
        {
            lock (locker)
            {
                // Clears the logger with an enum password. The string overload below sends the
                // password text instead.
                var response = DeviceInstance.ClearDataLogger(password);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// Clear datalogger
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool ClearDatalogger(string password)
        {
            lock (locker)
            {
                // Same clear request, but the password is passed as free text.
                var response = DeviceInstance.ClearDataLogger(password);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 获取文件数量
        /// </summary>
        /// <returns></returns>
        public int GetFileCount()
        {
            lock (locker)
            {
                // The file count is taken as the LoggerEndIndex from the logger information
                // request.
                var response = DeviceInstance.GetDataloggerInfo();
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                // LoggerEndIndex is read from Result even after a logged failure.
                return response.Result.LoggerEndIndex;
            }
        }
        /// <summary>
        /// 获取Logger File info
        /// </summary>
        /// <param name="index">文件的索引号</param>
        /// <returns></returns>
        public DataloggerFileInfo GetDataloggerFileInfo(int index)
        {
            lock (locker)
            {
                try
                {
                    // Any exception is logged and replaced by the default value of
                    // DataloggerFileInfo.
                    return DeviceInstance.GetDataLoggerFileInfo(index);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return default(DataloggerFileInfo);
                }
            }

        }

        /// <summary>
        /// 获取Logger文件大小 Count
        /// </summary>
        /// <param name="index">文件的索引号</param>
        /// <returns></returns>
        public int GetDataloggerFileSize(int index)
        {
            lock (locker)
            {
                // Returns the file size from Result even after a logged failure.
                var response = DeviceInstance.GetDataLoggerFileSize(index);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.Result;
            }

        }

        public iResponse<string> GetDataLoggerData(int fileIndex, int startIndex, int readLength = 1024)
        {
            try
            {
                // Runs without locker. On exception it waits 500 ms and returns a response with an
                // empty result list and error code Fault2011, so the caller receives a failed
                // response instead of an exception.
                return DeviceInstance.GetDataLoggerData(fileIndex, startIndex, readLength);
            }
            catch
            {
                Thread.Sleep(500);
                return new iResponse<string>(new List<Selbera.Comm.Commander.iResult>(), Selbera.Comm.Commander.iErrorCode.Fault2011);
            }
        }

        #endregion

        #region 校准

        /// <summary>
        /// 开始校准
        /// </summary>
        /// <returns></returns>
        public bool CalibratioinStart()
        {
            // The calibration commands go through SendCommand outside locker and DeviceInstance.
            // Success means the upper-cased reply contains the expected OK marker.
            string result = SendCommand("129:W:OCFS", "\0", 3);
            return result.ToUpper().Contains("F:OCFS:OK");
        }

        /// <summary>
        /// 按照校准点下发标准值
        /// </summary>
        /// <param name="mode">出厂校准模式</param>
        /// <param name="standardValue">
        /// 标准值
        /// </param>
        /// <returns></returns>
        public bool CalibrationSetValue(CalibrationPointMode mode, float standardValue)
        {
            // The standard value is converted by DataConverter before sending. The mode is
            // formatted through string.Format, so its enum name, not its number, appears in the
            // command.
            string value = DataConverter.FloatToICString(standardValue);
            string result = SendCommand(string.Format("255:W:OCP:{0}:{1}", mode, value), "\0", 3);
            return result.ToUpper().Contains("F:OCP:OK");
        }

        /// <summary>
        /// 校准结束
        /// </summary>
        /// <param name="save">校准后是否保存 1-保存校准数据 0-不保存</param>
        /// <returns></returns>
        public bool CalibrationEnd(bool save)
        {
            // save is sent as 1 (true) or 0 (false). Success is judged by the "F:OCFOK:OK" marker
            // in the reply.
            string result = SendCommand(string.Format("255:W:OCFOK:{0}", save ? 1 : 0), "\0", 3);
            return result.ToUpper().Contains("F:OCFOK:OK");
        }

        /// <summary>
        /// 校准重置
        /// </summary>
        /// <returns></returns>
        public bool CalibrationReset()
        {
            // Sends the reset command and reports success only if the upper-cased reply contains
            // "F:OCFALT:OK".
            string result = SendCommand("255:W:OFALT", "\0", 3);
            return result.ToUpper().Contains("F:OFALT:OK");
        }
        #endregion

        #region private function
        /// <summary>
        /// 设置命令服务Configuration
        /// </summary>
        private void SetConfiguration()
        {
            // Copies the global settings into the device policy once. Both constructors call this
            // only after DeviceInstance exists.
            DeviceInstance.Policy.RequestTimeOut = RequestDelauMs;
            DeviceInstance.Policy.ReceiveIdleTimeOut = ReceiveDelayMs;
            DeviceInstance.Policy.TryCount = TryCount;
        }
        #endregion

    }
}
