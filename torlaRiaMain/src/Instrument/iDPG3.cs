/*
 * Wraps a pressure gauge device object so the rest of the program can read and change its settings
 * through one instrument class. Both argument-taking constructors create a DPG3SCPI device, either
 * from serial-port settings or from an existing comm client, and then copy retry and timeout
 * values from GlobalParameters into the device's Policy. Update reads the model, serial number,
 * version and pressure module range, caches them in the properties, and closes the device whatever
 * the outcome. Most public methods take the shared locker, make one device call, log a failed
 * response through LogWrapper and return the Result or IsCorrect, and a few writes pause
 * afterwards on BLE links. Four calibration methods skip the device object and send fixed command
 * strings through SendCommand, judging success by an acknowledgement substring in the reply.
 */
#region USINGNAMESPACE

using torlaRia.Main.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Media;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Devices.DPG2.Data.Enums;
using Selbera.Comm.Devices.DPG2.Data.Structs;
using Selbera.Comm.Devices.DPG2.LogInfo;
using Selbera.Domain;
using Selbera.Domain.Mechanics;

#endregion

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// DPG3 Instrument
    /// </summary>
    public class iDPG3 : iInstrument, IBuildinXmasCommObject
    {
        #region PROPERTIES

        /// <summary>
        /// Unit Index
        /// </summary>
        public int UnitIndex { get; set; }

        /// <summary>
        /// Try Count
        /// </summary>
        public int TryCount
        {
            // Read from GlobalParameters on every access rather than stored; SetConfiguration
            // copies it into the device policy once, so a later change in GlobalParameters reaches
            // the device only if SetConfiguration runs again.
            get { return GlobalParameters.GetTryCount(); }
        }

        /// <summary>
        /// Request Delau Ms
        /// </summary>
        public int RequestDelauMs
        {
            // This value becomes the device policy's RequestTimeOut in SetConfiguration; like
            // TryCount it is fetched fresh from GlobalParameters each time it is read.
            get { return GlobalParameters.GetRequestDelauMs(); }
        }

        /// <summary>
        /// Receive Delay Ms
        /// </summary>
        public int ReceiveDelayMs
        {
            // This value becomes the device policy's ReceiveIdleTimeOut in SetConfiguration, read
            // fresh from GlobalParameters each time.
            get { return GlobalParameters.GetReceiveDelayMs(); }
        }

        /// <summary>
        /// Response Delay Ms
        /// </summary>
        public int ResponseDelayMs
        {
            // Fetched from GlobalParameters on each read; SetConfiguration does not copy this one
            // into the device policy.
            get { return GlobalParameters.GetResponseDelayMs(); }
        }

        /// <summary>
        /// Lower Range Value
        /// </summary>
        public double LRV { get; set; }

        /// <summary>
        /// Upper Range Value
        /// </summary>
        public double URV { get; set; }

        /// <summary>
        /// birthday
        /// </summary>
        public string Birthday { get; set; }

        /// <summary>
        /// Save setting sate
        /// </summary>
        public string FunOfSave { get; set; }

        /// <summary>
        /// Pressure module range
        /// </summary>
        public PressureModelRange PressureModelRange { get; set; }

        /// <summary>
        /// Get Instrument Type
        /// </summary>
        public override Type InstrumentType { get { return typeof(DPG3InstrumentConsole); } }

        /// <summary>
        /// Image
        /// </summary>
        public override System.Drawing.Image Image
        {
            get { return Properties.Resources.iDPG3; }
        }

        /// <summary>
        /// DPG2SCPIBase
        /// </summary>
        public DPG2SCPIBase DeviceInstance { get; set; }

        /// <summary>
        /// Every wrapper that takes this lock makes its device exchange while holding it, so calls
        /// through one instance run one at a time. C# lock is re-entrant on the same thread, which
        /// lets SavePressureUnits and SetCustomUnit call other locking methods from inside their
        /// own lock without deadlocking.
        /// </summary>
        protected object locker = new object();
        #endregion

        #region FEILDS

        /// <summary>
        /// PressureType
        /// </summary>
        public PressureType PressureType { get; set; } = PressureType.Gauge;
        #endregion

        #region INIT

        /// <summary>
        /// Milliseconds to sleep after SetCurrentUnit, SetTemperatureUnit, SetLoggingInterval and
        /// SetDataloggerType when the link is BLE. The sleep happens inside the lock, so any other
        /// locked call on this instance waits the full second too.
        /// </summary>
        private int BLEDelay = 1000;


        /// <summary>
        /// Initializes a new instance of the <see cref="iDPG3" /> class.
        /// </summary>
        /// <param name="portName">Name of the port.</param>
        /// <param name="baudRate">The baud rate.</param>
        /// <param name="parity">The parity.</param>
        /// <param name="dataBits">The data bits.</param>
        /// <param name="stopBits">The stop bits.</param>
        public iDPG3(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            // A device object is created here only if none is set yet. An instance built with the
            // parameterless constructor gets no device object at all, and every method that uses
            // DeviceInstance then fails until one is assigned.
            if (this.DeviceInstance == null)
            {
                this.DeviceInstance = new DPG3SCPI(portName, baudRate, dataBits, stopBits, parity);
            }

            // Must run after DeviceInstance exists, because SetConfiguration writes straight into
            // DeviceInstance.Policy and would throw a NullReferenceException on a null device.
            this.SetConfiguration();
            // Marks the instrument available as soon as the object is built, before any message
            // has been exchanged with the device.
            this.IsAvailable = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="iDPG3" /> class.
        /// </summary>
        /// <param name="commInstance">The comm instance.</param>
        public iDPG3(ICommClient commInstance)
        {
            // This constructor runs the base class's parameterless constructor, so port settings
            // come only from the supplied comm client, which the new DPG3SCPI wraps.
            if (this.DeviceInstance == null)
            {
                this.DeviceInstance = new DPG3SCPI(commInstance);

                // A client whose settings are either BLE settings type marks the instrument as
                // BLE. That flag turns on the BLEDelay pause in the four write methods that check
                // it. Any other settings type leaves CommunicationInstance at whatever value the
                // base class gives it.
                if (commInstance.Settings is BLECommSettings || commInstance.Settings is BLEDCommSettings)
                    this.CommunicationInstance = CommunicationType.BLEType;
            }

            this.SetConfiguration();
            this.IsAvailable = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="iDPG3" /> class.
        /// </summary>
        public iDPG3() { }

        #endregion

        #region ICOMOBJECT

        /// <summary>
        /// 打开通讯对象
        /// </summary>
        /// <returns></returns>
        bool IBuildinXmasCommObject.Open()
        {
            // Any exception from opening is logged and turned into false, so callers only ever see
            // a boolean.
            try { return this.DeviceInstance.Open(); }
            catch (Exception ex) { LogWrapper.Exception(ex); return false; }
        }

        /// <summary>
        /// 关闭通讯对象
        /// </summary>
        void IBuildinXmasCommObject.Close()
        {
            // Close errors are logged and swallowed, so closing never throws out of this interface
            // method.
            try { this.DeviceInstance.Close(); }
            catch (Exception ex) { LogWrapper.Exception(ex); }
        }

        /// <summary>
        /// On Connect
        /// </summary>
        /// <returns></returns>
        public override bool Update()
        {
            // Collects the identity data in order: model, serial number, version, then the range.
            // An exception from any step skips the remaining steps, goes to the catch and makes
            // Update return false.
            try
            {
                // Model and version are taken from Result without checking IsCorrect, so a failed
                // response still supplies whatever its Result holds.
                this.Model = this.DeviceInstance.GetDevType().Result;
                this.SerialNumber = this.DeviceInstance.GetSN();
                this.Version.Text = this.DeviceInstance.GetVersion().Result;
                // If this response is not correct, LRV, URV, UnitIndex, PressureType and
                // PressureModelRange keep their earlier values, yet Update still returns true.
                var return_result_2 = this.DeviceInstance.GetPressureModuleRange(true);
                if (return_result_2.IsCorrect)
                {
                    // Starts empty and is then replaced by the range's unit symbol, which the loop
                    // below matches against the known pressure units.
                    var unit_str = string.Empty;
                    this.LRV = return_result_2.Result.PressureRange.LowerValue;
                    this.URV = return_result_2.Result.PressureRange.UpperValue;
                    unit_str = return_result_2.Result.PressureRange.Unit.Symbol;
                    // Scans the known pressure units in order and stores the index of the first
                    // one whose Name or Alias equals the symbol after both are upper-cased. For
                    // example, a symbol "kpa" would match an entry named "KPa". If nothing
                    // matches, UnitIndex keeps its previous value.
                    for (int index = 0; index < PRESUnit.Items.Length; index++)
                    {
                        if (unit_str.ToUpper().Equals(PRESUnit.Items[index].Name.ToUpper()) ||
                            unit_str.ToUpper().Equals(PRESUnit.Items[index].Alias.ToUpper()))
                        {
                            this.UnitIndex = index;
                            break;
                        }
                    }
                    // Both the pressure type and the whole range object are cached, so later code
                    // can read them without another device call.
                    this.PressureType = return_result_2.Result.PressureType;
                    this.PressureModelRange = return_result_2.Result;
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
                // Runs after success and after failure alike, so Update always leaves the device
                // closed. A close error is caught here, so it cannot replace the value already
                // chosen in the try or catch block.
                try { this.DeviceInstance.Close(); }
                catch (Exception ex) { LogWrapper.Exception(ex); }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="isDisposing"></param>
        protected override void Dispose(bool isDisposing)
        {
            // Does anything only when called with isDisposing true. Close is not wrapped in a try,
            // so base.Dispose runs only if Close returns normally.
            if (isDisposing)
            {
                this.DeviceInstance.Close();
                base.Dispose(isDisposing);
            }
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Gets the pressure struct.
        /// </summary>
        /// <returns></returns>
        public Selbera.Comm.Devices.DPG2.PressureStruct GetPressureStruct(PressureStructType pressureStructType)
        {
            // Shows the pattern most getters here follow: call the device under the lock, log the
            // response content when IsCorrect is false, and return Result either way. Callers
            // therefore get whatever the failed response carries, not an exception.
            lock (this.locker)
            {
                var return_result_1 = this.DeviceInstance.GetPressureStruct(pressureStructType);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Gets the pressure range.
        /// </summary>
        /// <returns></returns>
        public PressureRange GetPressureRange()
        {
            lock (this.locker)
            {
                // The current range comes back as it is from the device call; a failed call is
                // logged but its Result is still returned.
                var return_result_1 = this.DeviceInstance.GetPressureRange();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Gets the current unit.
        /// </summary>
        /// <returns></returns>
        public string GetPressureUnit()
        {
            lock (this.locker)
            {
                var return_result_3 = this.DeviceInstance.GetPressureUnit();
                if (!return_result_3.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_3.GetContent()));
                    // Unlike the struct getters, a failed unit read returns an empty string
                    // instead of touching the failed Result.
                    return string.Empty;
                }
                return return_result_3.Result.Symbol;
            }
        }

        /// <summary>
        /// Sets the type of the current unit.
        /// </summary>
        /// <param name="unit">The pressure setting.</param>
        /// <returns></returns>
        public bool SetCurrentUnit(string unit)
        {
            lock (this.locker)
            {
                // The unit text is parsed with Unit.Parse, and the device is sent the ToString of
                // the parsed unit's Value rather than the caller's text. Any exception Unit.Parse
                // throws leaves this method before the device is called.
                var return_result_3 = this.DeviceInstance.SetPressureUnit(Unit.Parse(unit).Value.ToString());
                if (!return_result_3.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_3.GetContent()));
                }
                // The BLE pause runs whether or not the write succeeded, and the lock is still
                // held during it.
                if (CommunicationInstance == CommunicationType.BLEType) Thread.Sleep(BLEDelay);
                return return_result_3.IsCorrect;
            }
        }

        /// <summary>
        ///  Switch to the unit of only one press point press to display,don't write eeprom.
        /// </summary>
        /// <param name="switchUnit">The switch.</param>
        /// <returns>Success.</returns>
        public bool SwitchPressureUnit(SwitchUnitType switchUnit)
        {
            lock (this.locker)
            {
                // Forwards the switch request unchanged and reports only whether the device
                // accepted it.
                var return_result = this.DeviceInstance.SwitchPressureUnit(switchUnit);
                if (!return_result.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result.GetContent()));
                }
                return return_result.IsCorrect;
            }
        }

        /// <summary>
        ///  Gets the peak data.
        /// </summary>
        /// <returns>Peak data</returns>
        public PressureRange GetPeakData()
        {
            lock (this.locker)
            {
                // Peak values come back as a PressureRange; on failure the response is logged and
                // its Result returned anyway.
                var return_result_1 = this.DeviceInstance.GetPeakData();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Reset Peak Datas
        /// </summary>
        /// <returns></returns>
        public bool ResetPeakData()
        {
            lock (this.locker)
            {
                // Returns only the device's acceptance flag, so callers must read the peaks again
                // to see the cleared values.
                var return_result_1 = this.DeviceInstance.ResetPeakData();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        ///  Gets the alarm data.
        /// </summary>
        /// <returns>Alarm data</returns>
        public PressureAlarm GetAlarmData()
        {
            lock (this.locker)
            {
                // Returns the alarm settings from the response even when the read failed; only the
                // log records the failure.
                var return_result_1 = this.DeviceInstance.GetAlarmData();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Sets the alarm data.
        /// </summary>
        /// <returns>Success or Fail</returns>
        public bool SetAlarmData(PressureAlarm alarm)
        {
            lock (this.locker)
            {
                // The alarm struct goes to the device exactly as the caller built it; this wrapper
                // does no range checks.
                var return_result_1 = this.DeviceInstance.SetAlarmData(alarm);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        ///  Get the struction of tare.
        /// </summary>
        /// <returns></returns>
        public PressureTare GetTareData()
        {
            lock (this.locker)
            {
                // Returns the tare struct from the response without checking it; a failed read is
                // visible only in the log.
                var return_result_1 = this.DeviceInstance.GetTareData();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Set the struction of tare.
        /// </summary>
        /// <param name="tare">The tare.</param>
        /// <returns></returns>
        public bool SetTareData(PressureTare tare)
        {
            lock (this.locker)
            {
                // Passes the tare struct through unchanged and reports the device's acceptance.
                var return_result_1 = this.DeviceInstance.SetTareData(tare);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Get Pressure Rate
        /// </summary>
        /// <returns></returns>
        public PressureRate GetPressureRate()
        {
            lock (this.locker)
            {
                // Reads the rate struct; as with the other getters, a failure is logged and Result
                // still returned.
                var return_result_1 = this.DeviceInstance.GetPressureRate();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Set Pressure Rate
        /// </summary>
        /// <returns></returns>
        public bool SetPressureRate(PressureRate rate)
        {
            lock (this.locker)
            {
                // The rate struct is sent as given, with no validation in this class.
                var return_result_1 = this.DeviceInstance.SetPressureRate(rate);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Gets an empty single cal data.
        /// </summary>
        /// <returns></returns>
        public Pressure GetSingleCalData()
        {
            // Makes no device call and takes no lock; it only hands back a newly constructed
            // Pressure.
            return new Pressure();
        }

        /// <summary>
        /// Sets the single cal data.
        /// </summary>
        /// <param name="factor">The factor.</param>
        /// <returns></returns>
        public bool SetSingleCalData(float factor)
        {
            // The device is zeroed first and the factor is written only if zeroing succeeded; a
            // failed zero returns false without writing. SetZeroFunction releases the lock before
            // the factor write, which then runs outside the lock and is not logged on failure, so
            // another thread's call can slip in between the two steps.
            if (SetZeroFunction())
            {
                var step_result_2 = this.DeviceInstance.SetSingleCalData(factor);
                return step_result_2.IsCorrect;
            }
            return false;
        }

        /// <summary>
        /// Set Pressure Type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool SetPressureType(PressureType type)
        {
            lock (this.locker)
            {
                // Only a DeviceInstance of type DPG3SCPI is asked to change the pressure type. Any
                // other device type gets false with nothing logged. Both argument-taking
                // constructors create a DPG3SCPI, so the false branch is reached only when
                // DeviceInstance was assigned from outside.
                if (this.DeviceInstance is DPG3SCPI)
                {
                    var return_result_1 = this.DeviceInstance.SetPressureType(type);
                    if (!return_result_1.IsCorrect) LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                    return return_result_1.IsCorrect;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the type of the pressure.
        /// </summary>
        /// <returns></returns>
        public PressureType GetPressureType()
        {
            lock (this.locker)
            {
                // The pressure type is read from the response and returned even if the call
                // failed.
                var return_val = this.DeviceInstance.GetPressureType();
                if (!return_val.IsCorrect) LogWrapper.Exception(new Exception(return_val.GetContent()));
                return return_val.Result;
            }
        }

        /// <summary>
        /// Reads the filter settings under the lock; on failure the response content is logged and
        /// its Result returned anyway.
        /// </summary>
        public FilterStruct GetFilterInfo()
        {
            lock (this.locker)
            {
                var return_result_1 = this.DeviceInstance.GetFilterInfo();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception( return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Sets the filter.
        /// </summary>
        /// <param name="filterStruct">The filter settings.</param>
        /// <returns></returns>
        public bool SetFilterInfo(FilterStruct filterStruct)
        {
            lock (this.locker)
            {
                // The filter struct is sent as given; the return value is the device's acceptance
                // flag.
                var return_result_1 = this.DeviceInstance.SetFilterInfo(filterStruct);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// 判断该仪器是否可见
        /// </summary>
        /// <returns></returns>
        public bool IsExist()
        {
            lock (this.locker)
            {
                // Any exception is swallowed and reported as false without logging, so an
                // unreachable device and a thrown error look the same to the caller.
                try { return this.DeviceInstance.IsExist(); }
                catch { return false; }
            }
        }

        /// <summary>
        /// Get Digits
        /// </summary>
        /// <returns></returns>
        public DisplayDigit GetDisplayDigit()
        {
            lock (this.locker)
            {
                // Returns the current digit setting from the response whether or not the read
                // succeeded.
                var return_result_1 = this.DeviceInstance.GetDisplayDigit();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Set Decimal
        /// </summary>
        /// <param name="databit"></param>
        /// <returns></returns>
        public bool SetDisplayDigit(int databit)
        {
            lock (this.locker)
            {
                // Any number that equals none of the three enum values is replaced by the
                // five-digit setting, so the device only ever receives one of the three.
                if (databit != (int) DisplayDigit.FourDigit && databit != (int) DisplayDigit.FiveDigit &&
                    databit != (int) DisplayDigit.SixDigit)
                    databit = (int) DisplayDigit.FiveDigit;
                // After the check above, databit can only be one of the three values, so the final
                // branch of the ternary stands for exactly the six-digit case.
                var disp_digit = databit == (int) DisplayDigit.FourDigit ? DisplayDigit.FourDigit :
                    databit == (int) DisplayDigit.FiveDigit ? DisplayDigit.FiveDigit : DisplayDigit.SixDigit;
                var return_result_1 = this.DeviceInstance.SetDisplayDigit(disp_digit);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Get Temperature
        /// </summary>
        /// <returns></returns>
        public string GetTemperatureUnit()
        {
            lock (this.locker)
            {
                var return_result_3 = this.DeviceInstance.GetTemperatureUnit();
                if (!return_result_3.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_3.GetContent()));
                    // A failed read gives an empty string rather than the failed response's
                    // symbol, as GetPressureUnit does.
                    return string.Empty;
                }
                return return_result_3.Result.Symbol;
            }
        }

        /// <summary>
        /// Set Temperature
        /// </summary>
        /// <param name="temperature"></param>
        /// <returns></returns>
        public bool SetTemperatureUnit(string temperature)
        {
            lock (this.locker)
            {
                // The temperature text goes to the device unchanged, unlike SetCurrentUnit, which
                // parses its text and sends the parsed Value.
                var return_result_3 = this.DeviceInstance.SetTemperatureUnit(temperature);
                if (!return_result_3.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_3.GetContent()));
                }
                // The BLE pause happens after every attempt, successful or not, while the lock is
                // held.
                if (CommunicationInstance == CommunicationType.BLEType) Thread.Sleep(BLEDelay);
                return return_result_3.IsCorrect;
            }
        }

        /// <summary>
        /// Set Mimic Panel
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool SetMimicPanel(MimicPanelMode mode)
        {
            lock (this.locker)
            {
                var mimic_mode = Selbera.Comm.Devices.DPG2.MimicPanelMode.None;
                // Converts the incoming mode to the library enum case by case, each to the member
                // of the same name. Any value outside the four named cases falls to None, so an
                // unrecognised mode turns the panel mode off instead of failing.
                switch (mode)
                {
                    case MimicPanelMode.None:
                        mimic_mode = Selbera.Comm.Devices.DPG2.MimicPanelMode.None;
                        break;
                    case MimicPanelMode.Percent:
                        mimic_mode = Selbera.Comm.Devices.DPG2.MimicPanelMode.Percent;
                        break;
                    case MimicPanelMode.Swing:
                        mimic_mode = Selbera.Comm.Devices.DPG2.MimicPanelMode.Swing;
                        break;
                    case MimicPanelMode.Alarm:
                        mimic_mode = Selbera.Comm.Devices.DPG2.MimicPanelMode.Alarm;
                        break;
                    default:
                        mimic_mode = Selbera.Comm.Devices.DPG2.MimicPanelMode.None;
                        break;
                }
                // Sends the mapped mode and returns only whether the device accepted it.
                var return_result_1 = this.DeviceInstance.SetMimicPanel(mimic_mode);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        #region Pressure unit
        /// <summary>
        /// Get Pressure Support Unit
        /// </summary>
        /// <returns></returns>
        public List<Unit> GetPressureSupportUnit()
        {
            lock (this.locker)
            {
                // The returned list is never null: a null Result leaves it empty. A failed call
                // still copies its Result when that is not null.
                var return_val = new List<Unit>();
                var return_result_2 = this.DeviceInstance.GetPressureSupportUnit();
                if (!return_result_2.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_2.GetContent()));
                }
                if (return_result_2.Result != null)
                {
                    return_val.AddRange(return_result_2.Result);
                }
                return return_val;
            }
        }

        /// <summary>
        /// Save Pressure Units
        /// </summary>
        /// <param name="isCustom"></param>
        /// <returns></returns>
        public bool SavePressureUnits(bool isCustom)
        {
            lock (this.locker)
            {
                // Reads the supported list through GetPressureSupportUnit, which locks again on
                // the same thread. A unit counts as custom when its Value cast to int is -1.
                var suppourt_press = GetPressureSupportUnit();
                var custom_units = suppourt_press.FindAll(unit =>
                {
                    if ((int) unit.Value == -1) return true;
                    return false;
                });
                // The custom unit is added only when it is asked for and not yet in the device's
                // list. A failed write reports false; every other case reports success without
                // writing anything.
                if (custom_units.Count == 0 && isCustom)
                {
                    // FindAll is used only to visit each unit. The predicate appends each unit's
                    // Value as ToString text and returns true, and the list FindAll returns is
                    // dropped. "-1" is then appended, so for three supported units the list sent
                    // to the device has four entries with "-1" last.
                    List<string> lstIDS = new List<string>();
                    suppourt_press.FindAll(t =>
                    {
                        lstIDS.Add(t.Value.ToString());
                        return true;
                    });
                    lstIDS.Add("-1");
                    // The whole list, with the custom marker added, replaces the device's
                    // supported-unit list in one call.
                    var return_result_1 = this.DeviceInstance.SetPressureSupportUnit(lstIDS);
                    if (return_result_1.IsCorrect)
                    {
                        return return_result_1.IsCorrect;
                    }
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region Custom Unit

        /// <summary>
        /// Get All Cumstom Units
        /// </summary>
        /// <returns></returns>
        public List<CustomUnitStruct> GetCustomUnits()
        {
            lock (this.locker)
            {
                // Returns the device's custom-unit collection from the response even if the read
                // failed; the failure appears only in the log.
                var return_result_1 = this.DeviceInstance.GetCustomeUnits();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Get Custome Unit
        /// </summary>
        /// <param name="unitIndex"></param>
        /// <returns></returns>
        public Unit GetCustomeUnit(int unitIndex)
        {
            lock (this.locker)
            {
                // Passes straight through to the device with no result check and no logging; any
                // exception propagates to the caller.
                return this.DeviceInstance.GetCustomeUnit(unitIndex);
            }
        }

        /// <summary>
        /// set Custom Credat No Save
        /// </summary>
        /// <param name="factor"></param>
        /// <returns></returns>
        public bool SetCustomUnit(double factor)
        {
            lock (this.locker)
            {
                // Reads the existing custom units first, through the re-entrant lock, and passes
                // them along with the new entry. The new entry uses ID -1, the same marker
                // SavePressureUnits looks for.
                var arr_customUnit = GetCustomUnits();
                var customStruct = new CustomUnitStruct();
                customStruct.CustomeUnitID = -1;
                customStruct.CustomeUnitName = "CUSTOM";
                customStruct.CustomeUnitRefId = 1133;
                customStruct.DisplayName = "CUSTOM";
                // Casting a double to decimal throws OverflowException for NaN, infinity or
                // magnitudes beyond decimal's range, so such a factor leaves the method before the
                // device is called.
                customStruct.Coefficients = (decimal)factor;
                var return_result_1 = this.DeviceInstance.SetCustomeUnits(arr_customUnit, customStruct);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }
        #endregion

        /// <summary>
        /// Get RTC
        /// </summary>
        /// <returns></returns>
        public DateTime GetRTCTime()
        {
            lock (this.locker)
            {
                // Unlike the other getters, a failed date or time read throws an Exception
                // carrying the response content instead of logging it, so callers must catch.
                DateTime rtcTime = DateTime.UtcNow;
                var date_result = this.DeviceInstance.GetSystemDate();
                if (!date_result.IsCorrect)
                {
                    throw new Exception(date_result.GetContent());
                }
                // Date and time are read in two separate calls. Both run under the lock, but the
                // device clock can move on between them.
                var time_result = this.DeviceInstance.GetSystemTime();
                if (!time_result.IsCorrect)
                {
                    throw new Exception(time_result.GetContent());
                }
                if (date_result.IsCorrect && time_result.IsCorrect)
                {
                    // The DateTime constructor throws ArgumentOutOfRangeException if the device
                    // returns an impossible component, such as month 0. The result has zero
                    // milliseconds and DateTimeKind.Unspecified.
                    rtcTime = new DateTime(date_result.Result.Year, date_result.Result.Month, date_result.Result.Day,
                        time_result.Result.Hour, time_result.Result.Minute, time_result.Result.Second);
                }
                return rtcTime;
            }
        }

        /// <summary>
        /// Set RTC Date
        /// </summary>
        /// <param name="rtcTime"></param>
        /// <returns></returns>
        public bool SetRTCDate(string rtcTime)
        {
            lock (this.locker)
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read. A null string gives DateTime.MinValue, which would then be
                // sent. Exceptions leave the method, and the lock is released as they do.
                var return_time = Convert.ToDateTime(rtcTime);
                // The full DateTime is handed to SetSystemDate; which of its parts the device uses
                // is up to that call.
                var return_result_1 = this.DeviceInstance.SetSystemDate(return_time);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Set RTC
        /// </summary>
        /// <param name="rtcTime"></param>
        /// <returns></returns>
        public bool SetRTCTime(string rtcTime)
        {
            lock (this.locker)
            {
                // Parses the text with the same Convert.ToDateTime rules as SetRTCDate and hands
                // the full value to SetSystemTime.
                var return_time = Convert.ToDateTime(rtcTime);
                var return_result_1 = this.DeviceInstance.SetSystemTime(return_time);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        ///  Set Key Pad Lock
        /// </summary>
        /// <returns>Success or Fail</returns>
        public bool SetKeypadLock(bool state)
        {
            lock (this.locker)
            {
                // true maps to Open and false to Close. That state is what SetKeyboardState
                // receives, so a caller's true means Open on the device's keypad state.
                var lock_state = (state) ? OpenCloseState.Open : OpenCloseState.Close;
                var return_result_1 = this.DeviceInstance.SetKeyboardState(lock_state);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Set Zero
        /// </summary>
        /// <returns></returns>
        public bool SetZeroFunction()
        {
            lock (this.locker)
            {
                // SetSingleCalData also calls this method, relying on its boolean to decide
                // whether to write the calibration factor.
                var return_val = this.DeviceInstance.PressureZero();
                if (!return_val.IsCorrect) LogWrapper.Exception(new Exception(return_val.GetContent()));
                return return_val.IsCorrect;
            }
        }

        /// <summary>
        /// Reset Zero
        /// </summary>
        /// <returns></returns>
        public bool ResetZeroFunction()
        {
            lock (this.locker)
            {
                // Sends PressureZero, the same device call SetZeroFunction makes, and reports its
                // acceptance.
                var return_result_1 = this.DeviceInstance.PressureZero();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        ///  Gets the backlight state.
        /// </summary>
        /// <returns>Backlight state</returns>
        public OpenCloseState GetBackLightingState()
        {
            lock (this.locker)
            {
                // Returns the backlight state from the response even if the read failed.
                var return_result_1 = this.DeviceInstance.GetBackLightingState();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Set Backlight
        /// </summary>
        /// <returns>Success or Fail</returns>
        public bool SetBackLight(bool state)
        {
            lock (this.locker)
            {
                // true becomes Open and false becomes Close before being sent as the backlight
                // state.
                var backlight_state = (state) ? OpenCloseState.Open : OpenCloseState.Close;
                var return_result_1 = this.DeviceInstance.SetBackLightingState(backlight_state);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Reads the override state under the lock; a failure is logged and the response's Result
        /// still returned.
        /// </summary>
        public OpenCloseState GetDataLoggingOverrideState()
        {
            lock (this.locker)
            {
                var return_result_1 = this.DeviceInstance.GetDataLoggingOverrideState();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Set Data Logging Override State
        /// </summary>
        /// <returns>Success or Fail</returns>
        public bool SetDataLoggingOverrideState(bool state)
        {
            lock (this.locker)
            {
                // Maps the boolean the same way as the backlight and keypad setters: true is Open,
                // false is Close.
                var logging_state = (state) ? OpenCloseState.Open : OpenCloseState.Close;
                var return_result_1 = this.DeviceInstance.SetDataLoggingOverrideState(logging_state);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Gets the Backlight.
        /// </summary>
        /// <returns></returns>
        public BackLightStruct GetBackLightingInfo()
        {
            lock (this.locker)
            {
                // Returns the backlight struct from the response whether or not the read
                // succeeded.
                var return_result_1 = this.DeviceInstance.GetBackLightingInfo();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Sets the struction.
        /// </summary>
        /// <param name="backLight">The back struction.</param>
        /// <returns></returns>
        public bool SetBackLightingInfo(BackLightStruct backLight)
        {
            lock (this.locker)
            {
                // The struct is passed to the device unchanged; only the acceptance flag comes
                // back.
                var return_result_1 = this.DeviceInstance.SetBackLightingInfo(backLight);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Gets whether the pressure is calibrated.
        /// </summary>
        public bool GetCalDataState()
        {
            lock (this.locker)
            {
                // The calibration state is read from Result.IsCal even after a failed call, so a
                // failure is reported only through the log.
                var return_result = this.DeviceInstance.PCAL_GetState();
                if (!return_result.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result.GetContent()));
                }
                return return_result.Result.IsCal;
            }
        }

        public string GetManufactureDate()
        {
            lock (this.locker)
            {
                // On failure an empty string is returned instead of the failed Result.
                var return_result = this.DeviceInstance.GetManufactureDate();
                if (!return_result.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result.GetContent()));
                    return string.Empty;
                }
                else
                {
                    // The text comes from the Result's own ToString, so its format is whatever
                    // that type produces.
                    return return_result.Result.ToString();
                }
            }
        }

        /// <summary>
        /// Get Battery
        /// </summary>
        /// <returns></returns>
        public string GetBattery()
        {
            lock (this.locker)
            {
                var _powerString = string.Empty;
                var return_val = this.DeviceInstance.GetBatteryVoltage();
                if (return_val.IsCorrect)
                {
                    // Maps the reported count to a percentage in steps: below 1 gives 0%, below 2
                    // gives 30%, below 3 gives 60%, below 4 gives 90%, and anything else 100%. For
                    // example, a count of 2 fails the first two tests, passes "< 3" and yields
                    // "60%".
                    if (return_val.Result.BatteryNumbers < 1)
                    {
                        _powerString = "0%";
                    }
                    else if (return_val.Result.BatteryNumbers < 2)
                    {
                        _powerString = "30%";
                    }
                    else if (return_val.Result.BatteryNumbers < 3)
                    {
                        _powerString = "60%";
                    }
                    else if (return_val.Result.BatteryNumbers < 4)
                    {
                        _powerString = "90%";
                    }
                    else
                    {
                        _powerString = "100%";
                    }
                    return _powerString;
                }
                // Reached only when the read failed: the content is logged and an empty string,
                // not a percentage, is returned.
                LogWrapper.Exception(new Exception(return_val.GetContent()));
                return string.Empty;
            }
        }

        /// <summary>
        /// Get AutoPowerOffTime
        /// </summary>
        /// <returns></returns>
        public virtual AutoPowerOff GetAutoPowerOffTime()
        {
            // Created before the lock so that a failed read can return it as it is, a default
            // AutoPowerOff.
            var autoPower = new AutoPowerOff();
            lock (this.locker)
            {
                var return_val = this.DeviceInstance.GetAutoPowerOff();
                if (!return_val.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_val.GetContent()));
                    return autoPower;
                }
                // Converts the device value by dividing by 900 and multiplying by 15, then raises
                // anything below 15 to 15. For example, 1800 gives 1800 / 900 * 15 = 30, and 450
                // comes out below 15 and is reported as 15.
                var autoPowerOffTime = return_val.Result.AutoPowerOffTime / 900 * 15;
                return new AutoPowerOff
                {
                    AutoPowerOffState = return_val.Result.AutoPowerOffState,
                    AutoPowerOffTime = autoPowerOffTime < 15 ? 15 : autoPowerOffTime
                };
            }
        }

        /// <summary>
        /// Set AutoPowerOffTime
        /// </summary>
        /// <param name="autoPower"></param>
        /// <returns></returns>
        public virtual bool SetAutoPowerOffTime(AutoPowerOff autoPower)
        {
            lock (this.locker)
            {
                // The time is multiplied by 60 before sending. For example, 30 is sent as 1800,
                // which GetAutoPowerOffTime reads back as 1800 / 900 * 15 = 30.
                autoPower.AutoPowerOffTime = autoPower.AutoPowerOffTime * 60;
                var return_val=  this.DeviceInstance.SetAutoPowerOff(autoPower);
                if (!return_val.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_val.GetContent()));
                }
                return return_val.IsCorrect;
            }
        }

        /// <summary>
        /// Get SubView Display Info
        /// </summary>
        /// <returns></returns>
        public DPG3SubViewType GetSubViewDisplayInfo()
        {
            lock (this.locker)
            {
                var return_val = this.DeviceInstance.GetDPG3SubViewDisplayInfo();
                if (!return_val.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_val.GetContent()));
                    // A failed read returns Time rather than the failed Result, so callers cannot
                    // tell a failure from a real Time setting except through the log.
                    return DPG3SubViewType.Time;
                }
                return return_val.Result;
            }
        }

        /// <summary>
        /// Set SubView Display Info
        /// </summary>
        /// <param name="subViewType"></param>
        /// <returns></returns>
        public bool SetSubViewDisplayInfo(DPG3SubViewType subViewType)
        {
            lock (this.locker)
            {
                // The chosen sub-view is sent as given; only the acceptance flag is returned.
                var return_val = this.DeviceInstance.SetSubViewDisplayInfo(subViewType);
                if (!return_val.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_val.GetContent()));
                }
                return return_val.IsCorrect;
            }
        }
        #region 数据记录仪
        /// <summary>
        ///  Get State of DataLogger
        /// </summary>
        /// <returns>Opened of Closed</returns>
        public OpenCloseState GetDataloggerState()
        {
            // Runs without the lock and without logging, and reports Close for any failed read, so
            // a failure looks like a stopped logger.
            var return_result_1 = this.DeviceInstance.GetDataloggerState();
            if (return_result_1.IsCorrect)
            {
                return return_result_1.Result;
            }
            else
            {
                return OpenCloseState.Close;
            }
        }

        /// <summary>
        /// Logging
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetLogging(OpenCloseState state)
        {
            lock (this.locker)
            {
                // Sends the requested logger state; unlike the boolean setters, the caller
                // supplies the OpenCloseState directly.
                var return_result_1 = this.DeviceInstance.SetDataloggerState(state);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Get Log Rate of DataLogger
        /// </summary>
        /// <returns>Sample Rate of DataLogger</returns>
        public double GetDataloggerInterval()
        {
            lock (this.locker)
            {
                var return_result_1 = this.DeviceInstance.GetDataloggerInterval();
                if (return_result_1.IsCorrect)
                {
                    // The interval is rounded to one decimal with Math.Round's default
                    // round-half-to-even, so 0.25 becomes 0.2. A failed read returns NaN, which
                    // callers must test with double.IsNaN, since NaN never equals anything, itself
                    // included.
                    return Math.Round(return_result_1.Result, 1);
                }
                LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                return Double.NaN;
            }
        }

        /// <summary>
        /// Set Log Cycle of DataLogger
        /// </summary>
        /// <param name="interval"></param>
        /// <returns></returns>
        public bool SetLoggingInterval(double interval)
        {
            lock (this.locker)
            {
                // The interval goes to the device unrounded, even though the getter rounds what it
                // reads back.
                var return_result_1 = this.DeviceInstance.SetDataloggerInterval(interval);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                if (CommunicationInstance == CommunicationType.BLEType) Thread.Sleep(BLEDelay);
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Get DataLogger Info
        /// </summary>
        /// <returns></returns>
        public DataloggerFileInfo GetDataloggerInfo()
        {
            lock (this.locker)
            {
                // Returns the logger info from the response even if the read failed; GetFileCount
                // reads the same info for its count.
                var return_result_1 = this.DeviceInstance.GetDataloggerInfo();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Get DataLogger Type
        /// </summary>
        /// <returns></returns>
        public DataLoggerType GetDataloggerType()
        {
            lock (this.locker)
            {
                // Returns the logger type from the response regardless of success; a failure is
                // only logged.
                var return_result_1 = this.DeviceInstance.GetDataLoggerType();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Set DataLogger Type
        /// </summary>
        /// <param name="loggerType"></param>
        /// <returns></returns>
        public bool SetDataloggerType(DataLoggerType loggerType)
        {
            lock (this.locker)
            {
                var return_result_1 = this.DeviceInstance.SetDataLoggerType(loggerType);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                // The BLE pause follows the write whether or not it succeeded, still inside the
                // lock.
                if (CommunicationInstance == CommunicationType.BLEType) Thread.Sleep(BLEDelay);
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Get DataLogger Available Space
        /// </summary>
        /// <returns>Available Space (KB)</returns>
        public double GetDataloggerSpace()
        {
            lock (this.locker)
            {
                var return_result_1 = this.DeviceInstance.GetDataLoggerSpace();
                if (return_result_1.IsCorrect)
                {
                    // Returned as the device reports it; the summary gives the unit as kilobytes.
                    return return_result_1.Result;
                }
                LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                // NaN marks a failed read, as in GetDataloggerInterval.
                return Double.NaN;
            }
        }

        /// <summary>
        /// ClearDatalogger
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool ClearDatalogger(PasswordType password)
        {
            lock (this.locker)
            {
                // This overload forwards a PasswordType; the string overload below forwards raw
                // text to the matching device method, and both report only acceptance.
                var return_result_1 = this.DeviceInstance.ClearDataLogger(password);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// ClearDatalogger
        /// </summary>
        /// <returns></returns>
        public bool ClearDatalogger(string password)
        {
            lock (this.locker)
            {
                // Takes the password as plain text and hands it on unchanged.
                var return_result_1 = this.DeviceInstance.ClearDataLogger(password);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.IsCorrect;
            }
        }

        /// <summary>
        /// Get the number of dlg file.
        /// </summary>
        /// <returns></returns>
        public int GetFileCount()
        {
            lock (this.locker)
            {
                var return_result_1 = this.DeviceInstance.GetDataloggerInfo();
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                // The count is the LoggerEndIndex field of the logger info, read even when the
                // call failed.
                return return_result_1.Result.LoggerEndIndex;
            }
        }

        /// <summary>
        /// Get DataLogger File Info
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DataloggerFileInfo GetDataloggerFileInfo(int index)
        {
            lock (this.locker)
            {
                // The device call returns the info directly, not as a response. Any exception is
                // logged and replaced by an empty DataloggerFileInfo, so the caller never sees it
                // thrown.
                try { return this.DeviceInstance.GetDataLoggerFileInfo(index); }
                catch (Exception e)
                {
                    LogWrapper.Exception(e);
                    return new DataloggerFileInfo();
                }
            }
        }

        /// <summary>
        /// Get DataLogger File Size
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetDataloggerFileSize(int index)
        {
            lock (this.locker)
            {
                // Returns the size from the response even after a failure; only the log records
                // it.
                var return_result_1 = this.DeviceInstance.GetDataLoggerFileSize(index);
                if (!return_result_1.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(return_result_1.GetContent()));
                }
                return return_result_1.Result;
            }
        }

        /// <summary>
        /// Get DataLogger Data By Terminator
        /// </summary>
        /// <param name="fileIndex"></param>
        /// <param name="startIndex">数据块的起始位置</param>
        /// <param name="readLength">数据的长度</param>
        /// <returns></returns>
        public iResponse<string> GetDataLoggerDataByTerminator(int fileIndex, int startIndex, int readLength = 1024)
        {
            // Runs without the lock, so it can overlap other device calls made through this
            // instance.
            try
            {
                return this.DeviceInstance.GetDataLoggerDataByTerminator(fileIndex, startIndex, readLength);
            }
            catch
            {
                // Any exception is swallowed without logging. The method waits 500 ms and then
                // returns a response with an empty result list and error code Fault2011, so a
                // caller that retries in a loop makes at most one failed attempt every half
                // second.
                Thread.Sleep(500);
                return new iResponse<string>(new List<iResult>(), iErrorCode.Fault2011);
            }
        }
        #endregion

        /// <summary>
        /// Sends a fixed command string through SendCommand and treats the reply as success only if
        /// its upper-cased text contains "F:OCFS:OK"; any other reply gives false.
        /// </summary>
        public bool CalibratioinStart()
        {
            var response = this.SendCommand("129:W:OCFS", "\0", 3);
            return response.ToUpper().Contains("F:OCFS:OK");
        }

        public bool CalibrationSetValue(CalibrationPointMode mode, float standardValue)
        {
            // The standard value is formatted by DataConverter.FloatToICString, and mode is
            // inserted through string.Format, that is, with its ToString text.
            string valueString = Selbera.Domain.DataProcessing.DataConverter.FloatToICString(standardValue);
            var response = this.SendCommand(string.Format("255:W:OCP:{0}:{1}", mode, valueString), "\0", 3);
            // Success needs the upper-cased reply to contain "F:OCP:OK"; the method does not check
            // that a start command was sent first.
            return response.ToUpper().Contains("F:OCP:OK");
        }

        public bool CalibrationEnd(bool save)
        {
            // save is sent as 1 for true and 0 for false at the end of the command.
            string commandString = string.Format("255:W:OCFOK:{0}", save ? 1 : 0);
            var response = this.SendCommand(commandString, "\0", 3);
            // Only a reply containing "F:OCFOK:OK" after upper-casing counts as success.
            return response.ToUpper().Contains("F:OCFOK:OK");
        }

        public bool CalibrationReset()
        {
            // Sends its fixed command without regard to any calibration in progress and succeeds
            // only when the reply contains "F:OFALT:OK".
            var response = this.SendCommand("255:W:OFALT", "\0", 3);
            return response.ToUpper().Contains("F:OFALT:OK");
        }
        #endregion

        #region 实体service

        /// <summary>
        /// set configuration
        /// </summary>
        protected void SetConfiguration()
        {
            // Copies the current global values into the device policy: request delay to
            // RequestTimeOut, receive delay to ReceiveIdleTimeOut, and the try count.
            // DeviceInstance must already be set, or these writes throw a NullReferenceException.
            this.DeviceInstance.Policy.RequestTimeOut = RequestDelauMs;
            this.DeviceInstance.Policy.ReceiveIdleTimeOut = ReceiveDelayMs;
            this.DeviceInstance.Policy.TryCount = TryCount;
        }
        #endregion
    }
}
