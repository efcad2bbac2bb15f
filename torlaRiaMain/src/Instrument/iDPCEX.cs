/*
 * Wraps one DPCEX device connection as an iInstrument. Construction probes the port or comm client
 * with a base device and reads its category. It then closes the probe, keeps a calibrator, data
 * logger or documentor device in its place, and copies retry and timeout settings from
 * GlobalParameters onto that device. Update reads identity and firmware, then closes the
 * connection. Most device calls are serialized on a per-instance lock and turn failures into a log
 * entry plus a default (0, false, an empty list or a new object). Calculation methods pass
 * instrument or quick-test settings to the static DPCEX.ErrorCalculator without touching the
 * device.
 */
using torlaRia.Main.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using Selbera.Comm;
using Selbera.Comm.Devices;
using System.Globalization;
using System.Windows.Forms;
using System.Windows;
using System.IO.Ports;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using DPCEX = Selbera.Comm.Devices.DPCEX;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Open and Close are implemented explicitly, so they are reachable only through an
    /// IBuildinXmasCommObject reference; inside this class the device is closed directly through
    /// DeviceInstance.
    /// </summary>
    public class iDPCEX : iInstrument, IBuildinXmasCommObject
    {
        #region var
        /// <summary>
        /// Per-instance monitor taken by GetCategory and by the task, file and logger methods, so
        /// two threads using the same instance do not interleave those requests on one connection.
        /// Update, GetPressureRange and GetSnapShotStruct do not take it.
        /// </summary>
        private object _Lock = new object();
        /// <summary>
        /// Holds the device chosen at construction; its runtime type drives Image. The task methods
        /// cast it with 'as DPCEXDocumentorDevice', so on a calibrator or data logger the cast
        /// gives null, the call throws NullReferenceException, and that method's catch logs it and
        /// returns its default.
        /// </summary>
        public DPCEXBase DeviceInstance { get; set; }
        /// <summary>
        /// Set to true only by GetDataLength, when the length lookup by file name fails and the
        /// lookup by index succeeds; nothing in this class sets it back to false, so once true it
        /// stays true for this instance.
        /// </summary>
        public bool IsUseIndex = false;
        #endregion
        #region  uri

        /// <summary>
        /// Read from GlobalParameters on each access, but SetConfiguration copies it into the
        /// device policy only from the constructors, so later changes to the global value do not
        /// reach an existing device.
        /// </summary>
        public int TryCount
        {
            get
            {
                return GlobalParameters.GetTryCount();
            }
        }
        /// <summary>
        /// Copied into Policy.RequestTimeOut by SetConfiguration; like TryCount, it is read live
        /// but applied only at construction.
        /// </summary>
        public int RequestDelauMs
        {
            get
            {
                return GlobalParameters.GetRequestDelauMs();
            }
        }
        /// <summary>
        /// Copied into Policy.ReceiveIdleTimeOut by SetConfiguration.
        /// </summary>
        public int ReceiveDelayMs
        {
            get
            {
                return GlobalParameters.GetReceiveDelayMs();
            }
        }
        public int ResponseDelayMs
        {
            get
            {
                return GlobalParameters.GetResponseDelayMs();
            }
        }

        /// <summary>
        /// 作为存储仪表类型的变量
        /// </summary>
        public DPCEX.CategoryEnum DeviceCategory { get; set; }
        #endregion

        #region 构造函数

        /// <summary>
        /// Detects the device type before settling on a class: a DPCEXBase on the port is used only
        /// to ask GetCategory, then closed and replaced. GetCategory falls back to Documentor when
        /// the query throws, so a device that cannot be queried ends up as a DPCEXDocumentorDevice
        /// instead of failing construction.
        /// </summary>
        public iDPCEX(String portName, Int32 baudRate, Parity parity, Int32 dataBits, StopBits stopBits)
        {
            if (this.DeviceInstance == null)
            {
                this.DeviceInstance = new DPCEXBase(portName);
                // GetCategory takes _Lock and, when the reply is not IsCorrect, still returns
                // whatever category the reply carries after logging it.
                var category = GetCategory();
                if (category == DPCEX.CategoryEnum.Calibrator)
                {
                    // Each branch closes the probe before building the typed device on the same
                    // port name, so the probe's connection is released before the replacement uses
                    // it.
                    this.DeviceInstance.Close();
                    this.DeviceInstance = new DPCEXCalibratorDevice(portName);
                    // DeviceCategory mirrors the chosen class; Update reads it to decide whether
                    // to fetch the pressure range.
                    DeviceCategory = DPCEX.CategoryEnum.Calibrator;
                }
                else if (category == DPCEX.CategoryEnum.PTR)
                {
                    this.DeviceInstance.Close();
                    this.DeviceInstance = new DPCEXDataLoggerDevice(portName);
                    DeviceCategory = DPCEX.CategoryEnum.PTR;
                }
                else
                {
                    // Any category other than Calibrator or PTR, including the Documentor fallback
                    // from a failed query, lands here.
                    this.DeviceInstance.Close();
                    this.DeviceInstance = new DPCEXDocumentorDevice(portName);
                    this.DeviceCategory = DPCEX.CategoryEnum.Documentor;
                }
            }
            // Runs after the replacement so the timeout and retry policy lands on the device that
            // is kept, not on the discarded probe.
            SetConfiguration();
            // Set unconditionally: detection failures have already been absorbed into the
            // Documentor fallback, so construction itself always marks the instrument available.
            IsAvailable = true;
        }

        /// <summary>
        /// Same detection sequence as the port constructor, but the probe and the final device are
        /// both built on the supplied comm client instead of a port name.
        /// </summary>
        public iDPCEX(Selbera.Comm.Core.ICommClient commInstance)
        {
            if (this.DeviceInstance == null)
            {
                this.DeviceInstance = new DPCEXBase(commInstance);
                var category = GetCategory();
                if (category == DPCEX.CategoryEnum.Calibrator)
                {
                    this.DeviceInstance.Close();
                    this.DeviceInstance = new DPCEXCalibratorDevice(commInstance);
                    DeviceCategory = DPCEX.CategoryEnum.Calibrator;
                }
                else if (category == DPCEX.CategoryEnum.PTR)
                {
                    this.DeviceInstance.Close();
                    this.DeviceInstance = new DPCEXDataLoggerDevice(commInstance);
                    DeviceCategory = DPCEX.CategoryEnum.PTR;
                }
                else
                {
                    this.DeviceInstance.Close();
                    this.DeviceInstance = new DPCEXDocumentorDevice(commInstance);
                    this.DeviceCategory = DPCEX.CategoryEnum.Documentor;
                }
            }
            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// 实现了IBuildinXmasCommObject接口的方法
        /// 打开端口
        /// </summary>
        bool IBuildinXmasCommObject.Open()
        {
            try
            {
                // Any exception from opening is logged and reported as false, so callers only ever
                // see the boolean.
                return this.DeviceInstance.Open();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// 实现了IBuildinXmasCommObject接口的方法
        /// 关闭端口
        /// </summary>
        void IBuildinXmasCommObject.Close()
        {
            try
            {
                // Exceptions while closing are logged and swallowed; this method has no way to
                // report a failed close.
                this.DeviceInstance.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        #endregion

        /// <summary>
        /// Refreshes Model, SerialNumber, Version and, for PTR devices, PressureRange. It returns
        /// false on the firmware warning or on any exception; the finally block closes the device
        /// on every exit path, including both false returns.
        /// </summary>
        public override bool Update()
        {
            try
            {
                // Model takes the .Result of GetDevType directly, and the version below is taken
                // from Item2 of the IDN reply; their Major, Minor and Build parts feed the
                // firmware gate.
                Model = this.DeviceInstance.GetDevType().Result;
                SerialNumber = this.DeviceInstance.GetSN();
                iVersion version = this.DeviceInstance.GetDeviceIDN().Result.Item2;
                Version.Text = version.ToString();
                // Firmware gate: the warning shows and the method returns false only for firmware
                // older than 0.33.21 (0.32.25 is stopped; 0.33.21, 0.40.10 and any 1.x pass).
                if ((version.MinorVersion.CompareTo(33) < 0 || (version.MinorVersion == 33 && version.BuildNumber.CompareTo(21) < 0)) &&
                    version.MajorVersion.CompareTo(1) < 0)
                {
                    // The culture name comes from the profile's Langs/Culture entry and localizes
                    // only the message body; the title is looked up without it. A name CultureInfo
                    // does not recognize throws, which the catch logs and turns into false.
                    string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    CultureInfo cultureInfo = new CultureInfo(culture);
                    // MessageBox.Show is modal, so Update blocks on the calling thread until the
                    // user dismisses the warning, then returns false without reading the pressure
                    // range.
                    System.Windows.Forms.MessageBox.Show(iResource.GetString("Message_Version_Need_Upgrade", cultureInfo), iResource.GetString("Message_Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }
                if (DeviceCategory == DPCEX.CategoryEnum.PTR)
                {
                    // Only PTR devices have their gauge, full-range pressure range read; when the
                    // reply is not IsCorrect, PressureRange keeps whatever value it had before.
                    var range = this.DeviceInstance.GetPressureRange(DPCEX.PressureModelType.Gauge, DPCEX.RangeType.Full);
                    if (range.IsCorrect)
                    {
                        PressureRange = range.Result;
                    }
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
                    this.DeviceInstance.Close();
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            // Closes the device and chains to the base only for explicit disposal; when
            // isDisposing is false neither step runs.
            if (isDisposing)
            {
                this.DeviceInstance.Close();
                base.Dispose(isDisposing);
            }
        }

        private void SetConfiguration()
        {
            // Pushes the current global timeout and retry values onto the device's Policy; called
            // from both constructors once the final device is chosen.
            this.DeviceInstance.Policy.RequestTimeOut = RequestDelauMs;
            this.DeviceInstance.Policy.ReceiveIdleTimeOut = ReceiveDelayMs;
            this.DeviceInstance.Policy.TryCount = TryCount;
        }

        public override System.Drawing.Image Image
        {
            get
            {
                // Picks the picture by the runtime type of DeviceInstance, so it follows the class
                // chosen at construction rather than DeviceCategory; documentor devices and a
                // plain DPCEXBase both get the default image.
                if (this.DeviceInstance is DPCEXCalibratorDevice)
                {
                    return torlaRia.Properties.Resources.DPCEX_PGC;
                }
                else if (this.DeviceInstance is DPCEXDataLoggerDevice)
                {
                    return torlaRia.Properties.Resources.DPCEX_PTR;
                }
                else
                {
                    return torlaRia.Properties.Resources.iDPCEX;
                }
            }
        }

        public override Type InstrumentType
        {
            get
            {
                return typeof(DPCEXInstrument);
            }
        }

        /// <summary>
        /// Reads the gauge, full-range pressure range without taking _Lock. A reply that is not
        /// IsCorrect is logged but its Result is still returned; only an exception produces a new
        /// PressureRange.
        /// </summary>
        public Selbera.Domain.Mechanics.PressureRange GetPressureRange()
        {
            try
            {
                var result = this.DeviceInstance.GetPressureRange(DPCEX.PressureModelType.Gauge, DPCEX.RangeType.Full);
                if (!result.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(result.GetContent()));
                }
                return result.Result;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return new Selbera.Domain.Mechanics.PressureRange();
            }
        }

        /// <summary>
        /// Called by both constructors while probing. The lock is taken inside the try, so a
        /// failure anywhere, including inside the device call, returns Documentor; an incorrect
        /// reply is logged and its Result still returned.
        /// </summary>
        public DPCEX.CategoryEnum GetCategory()
        {
            try
            {
                lock (_Lock)
                {
                    var result = this.DeviceInstance.GetCategory();
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.Result;
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return DPCEX.CategoryEnum.Documentor;
            }
        }

        #region DocumentorDevce


        /// <summary>
        /// Returns 0 both for an empty library and for any failure (incorrect reply, exception, or
        /// a device that is not a documentor), so 0 alone does not prove the library is empty.
        /// </summary>
        public int GetTaskCount(DPCEX.InstrumentCategory category = DPCEX.InstrumentCategory.ALL)
        {
            lock (_Lock)
            {
                try
                {
                    var result = (this.DeviceInstance as DPCEXDocumentorDevice).GetTaskCount(category);
                    if (result.IsCorrect)
                    {
                        return result.Result;
                    }

                    LogWrapper.Exception(new Exception(result.GetContent()));
                    return 0;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return 0;
                }
            }
        }
        /// <summary>
        /// 获取某个大类下所有任务的目录列表
        /// </summary>
        /// <param name="category">必须选择某一具体大类</param>
        /// <param name="readStart">读取用记输起始值</param>
        /// <param name="readCount">读取记备个数</param>
        /// <returns></returns>
        public List<DPCEX.TTask> GetTaskCatalogList(DPCEX.InstrumentCategory category
            , int readStart = 0, int readCount = 10)
        {
            lock (_Lock)
            {
                // On success the device's list is returned as it comes; this empty list is
                // returned only when the call throws, including the null cast on non-documentor
                // devices.
                List<DPCEX.TTask> taskCatalogLst = new List<DPCEX.TTask>();
                try
                {
                    return (this.DeviceInstance as DPCEXDocumentorDevice).GetTaskCatalogList(category, readStart, readCount);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return taskCatalogLst;
                }
            }
        }
        /// <summary>
        /// Same pattern as GetTaskInstrumentData and GetTaskInstrumentAll, differing only in which
        /// device method is called: an IsCorrect reply yields its Result, anything else yields a
        /// freshly constructed TaskInstrument after logging.
        /// </summary>
        public DPCEX.TaskInstrument GetTaskInstrumentOnly(DPCEX.TTask task)
        {
            lock (_Lock)
            {
                DPCEX.TaskInstrument taskInstrument = new DPCEX.TaskInstrument();
                try
                {
                    var result = (this.DeviceInstance as DPCEXDocumentorDevice).GetTaskInstrumentOnly(task);
                    if (result.IsCorrect)
                    {
                        return result.Result;
                    }

                    LogWrapper.Exception(new Exception(result.GetContent()));
                    return taskInstrument;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return taskInstrument;
                }
            }
        }
        /// <summary>
        /// On failure the caller gets a newly constructed TaskInstrument, not null, so a failure is
        /// not signalled by a null return.
        /// </summary>
        public DPCEX.TaskInstrument GetTaskInstrumentData(DPCEX.TTask task)
        {
            lock (_Lock)
            {
                DPCEX.TaskInstrument taskInstrument = new DPCEX.TaskInstrument();
                try
                {
                    var result = (this.DeviceInstance as DPCEXDocumentorDevice).GetTaskInstrumentData(task);
                    if (result.IsCorrect)
                    {
                        return result.Result;
                    }

                    LogWrapper.Exception(new Exception(result.GetContent()));
                    return taskInstrument;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return taskInstrument;
                }
            }
        }
        /// <summary>
        /// Mirrors GetTaskInstrumentData; the fallback TaskInstrument is built before the call so
        /// the incorrect-reply path and the exception path return the same kind of object.
        /// </summary>
        public DPCEX.TaskInstrument GetTaskInstrumentAll(DPCEX.TTask task)
        {
            lock (_Lock)
            {
                DPCEX.TaskInstrument taskInstrument = new DPCEX.TaskInstrument();
                try
                {
                    var result = (this.DeviceInstance as DPCEXDocumentorDevice).GetTaskInstrumentAll(task);
                    if (result.IsCorrect)
                    {
                        return result.Result;
                    }

                    LogWrapper.Exception(new Exception(result.GetContent()));
                    return taskInstrument;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return taskInstrument;
                }
            }
        }



        /// <summary>
        /// 按通过GUID地址来删除某类任务
        /// </summary>
        /// <param name="fileCount">要删除的任务个数</param>
        /// <param name="fileInfo">要删除任务的GUID地址</param>
        /// <returns></returns>
        public bool DeleteTaskByGuid(int fileCount, DPCEX.TTask fileInfo)
        {
            lock (_Lock)
            {
                try
                {
                    // fileCount goes to the device unchanged, while the id list always holds just
                    // this task's Id; a null fileInfo throws on .Id inside the try and is reported
                    // as false.
                    var result = (this.DeviceInstance as DPCEXDocumentorDevice)
                        .DeleteTaskByGuid(fileCount, new List<string>() { fileInfo.Id });
                    if (result.IsCorrect)
                    {
                        return true;
                    }

                    LogWrapper.Exception(new Exception(result.GetContent()));
                    return false;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// 按通过GUID地址来删除某类任务
        /// </summary>
        /// <param name="fileCount"></param>
        /// <param name="fileInfos">Guid地址列表</param>
        /// <returns></returns>
        public bool DeleteTaskByGuids(int fileCount, List<DPCEX.TTask> fileInfos)
        {
            lock (_Lock)
            {
                try
                {
                    // The count sent to the device is the number of ids collected here. Example:
                    // three tasks give three ids and a count of 3; an empty list sends a count of
                    // 0 with no ids, and a null list throws in the foreach and returns false.
                    List<string> taskIdLst = new List<string>();
                    foreach (var item in fileInfos)
                    {
                        taskIdLst.Add(item.Id);
                    }
                    var result = (this.DeviceInstance as DPCEXDocumentorDevice)
                        .DeleteTaskByGuid(taskIdLst.Count, taskIdLst);
                    if (result.IsCorrect)
                    {
                        return true;
                    }

                    LogWrapper.Exception(new Exception(result.GetContent()));
                    return false;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// 按大类来删除任务（不指定大类时删除任务库中的所有任务）
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public bool DeleteTaskByCategory(DPCEX.InstrumentCategory category = DPCEX.InstrumentCategory.ALL)
        {
            lock (_Lock)
            {
                try
                {
                    // Returns true only for an IsCorrect reply; a non-documentor device fails at
                    // the cast and the method returns false.
                    var result = (this.DeviceInstance as DPCEXDocumentorDevice).DeleteTaskByCategory(category);
                    if (result.IsCorrect)
                    {
                        return true;
                    }

                    LogWrapper.Exception(new Exception(result.GetContent()));
                    return false;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Combines four separate calculations into one TaskCalculate, re-initializing
        /// ErrorCalculator with the same instrument for each. Each helper catches its own
        /// exceptions and returns a default result, so one failing calculation leaves its field at
        /// a default DisplayError while the others are still filled.
        /// </summary>
        public DPCEX.TaskCalculate GetTaskCalculate(DPCEX.Instrument instrument
            , DPCEX.Result result)
        {
            var taskCalculate = new DPCEX.TaskCalculate();
            try
            {
                taskCalculate.MaxError = CalculateMaxError(instrument, result).DisplayError;
                taskCalculate.MaxHysteresis = CalculateMaxHysteresis(instrument, result).DisplayError;
                Tuple<DPCEX.ErrorResult, DPCEX.ErrorResult> ret =
                    CalculateZeroSpanError(instrument, result);
                // Item1 of the zero/span pair fills ZeroError and Item2 fills FullError.
                taskCalculate.ZeroError = ret.Item1.DisplayError;
                taskCalculate.FullError = ret.Item2.DisplayError;
                return taskCalculate;
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return taskCalculate;
            }
        }

        /// <summary>
        /// Chooses both the calculation and which setpoint field to report from the task's
        /// Category, compared as uint against InstrumentCategory values.
        /// </summary>
        public DPCEX.TaskCalculate GetSwitchTaskCalculate(DPCEX.TaskInstrument taskInstrument
            , DPCEX.Result result)
        {
            var taskCalculate = new DPCEX.TaskCalculate();
            try
            {
                // Pressure switches report SetpointErrorOfSpan, while loop tests and the
                // temperature branch report SetpointAbsoluteError; the repeat, deadband and
                // deadband-error fields are copied the same way in all three branches.
                if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.PressureSwitch)
                {
                    var ret = CalculateSwitchSetPointError(taskInstrument.Instrument, result
                        , taskInstrument.PressureInstrument.setPoint, taskInstrument.PressureInstrument.deadZone);
                    taskCalculate.SetpointError = ret.SetpointErrorOfSpan;
                    taskCalculate.RepeatError = ret.RepeatErrorOfSpan;
                    taskCalculate.Deadband = ret.Deadband;
                    taskCalculate.DeadbandError = ret.DeadbandError;
                }
                else if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.LoopTest)
                {
                    // Loop tests use the pressure-switch calculation, but with the setPoint and
                    // deadZone of LoopInstrument.
                    var ret = CalculateSwitchSetPointError(taskInstrument.Instrument, result
                        , taskInstrument.LoopInstrument.setPoint, taskInstrument.LoopInstrument.deadZone);
                    taskCalculate.SetpointError = ret.SetpointAbsoluteError;
                    taskCalculate.RepeatError = ret.RepeatErrorOfSpan;
                    taskCalculate.Deadband = ret.Deadband;
                    taskCalculate.DeadbandError = ret.DeadbandError;
                }
                else
                {
                    // Every category other than PressureSwitch and LoopTest falls here and reads
                    // TempInstrument; if that is null for the task, the exception is logged and
                    // the fresh TaskCalculate is returned.
                    var ret = CalculateTemperatureSwitchSetPointError(taskInstrument.Instrument, result
                        , taskInstrument.TempInstrument.setPoint, taskInstrument.TempInstrument.deadZone);
                    taskCalculate.SetpointError = ret.SetpointAbsoluteError;
                    taskCalculate.RepeatError = ret.RepeatErrorOfSpan;
                    taskCalculate.Deadband = ret.Deadband;
                    taskCalculate.DeadbandError = ret.DeadbandError;
                }
                return taskCalculate;
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return taskCalculate;
            }
        }

        #endregion

        #region 误差计算方法
        /// <summary>
        /// 体积流
        /// </summary>
        /// <param name="kParameter"></param>
        /// <param name="totalFlow"></param>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public DPCEX.ErrorResult CalculateError_VolumeTotalizers(double kParameter, double totalFlow, double input, double output)
        {
            DPCEX.ErrorResult result = new DPCEX.ErrorResult();
            try
            {
                // Deviation of output from kParameter times input, divided by totalFlow and scaled
                // by 100. Example: k = 2, input 10, output 21, totalFlow 50 gives (21 - 20) / 50 *
                // 100 = 2, so DisplayError and AbsoluteError are both 2; output 19 gives -2 and 2.
                // A zero totalFlow is a double division, giving infinity or NaN rather than an
                // exception.
                result.DisplayError = (output - kParameter * input) / totalFlow * 100;
                result.AbsoluteError = Math.Abs(result.DisplayError);
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
            }

            return result;
        }
        /// <summary>
        /// 体积流最大误差
        /// </summary>
        /// <param name="kParameter"></param>
        /// <param name="totalFlow"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public DPCEX.ErrorResult CalculateMaxError_VolumeTotalizers(double kParameter, double totalFlow, DPCEX.Result result)
        {
            DPCEX.ErrorResult maxError = new DPCEX.ErrorResult();
            try
            {
                // Only the first Ups point of each data entry is used. With no entries the fresh
                // ErrorResult comes back; an entry with an empty Ups list throws, and the catch
                // then returns the maximum found so far.
                for (int i = 0; i < result.Datas.Count; i++)
                {
                    DPCEX.ErrorResult error = CalculateError_VolumeTotalizers(kParameter, totalFlow,
                        result.Datas[i].Ups[0].Input, result.Datas[i].Ups[0].Output);
                    // The strict > keeps the current maximum only when it is larger, so on a tie
                    // in AbsoluteError the later point replaces it.
                    maxError = maxError.AbsoluteError > error.AbsoluteError ? maxError : error;
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);

            }
            return maxError;
        }

        /// <summary>
        /// 单点误差
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public DPCEX.ErrorResult CalculateError(DPCEX.Instrument instrument, double input, double output)
        {
            try
            {
                // The instrument-based calculations all call the static Initialize with the
                // instrument right before the static calculation, passing its Error settings and
                // the Decimals of its input and output ranges; a null instrument or range is
                // logged and yields a fresh ErrorResult.
                DPCEX.ErrorCalculator.Initialize(instrument);
                return DPCEX.ErrorCalculator.CalculateError(instrument.Error, input, instrument.inputRange.Decimals, output, instrument.outputRange.Decimals);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            DPCEX.ErrorResult error = new DPCEX.ErrorResult();
            return error;
        }
        /// <summary>
        /// 最大误差
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public DPCEX.ErrorResult CalculateMaxError(DPCEX.Instrument instrument, DPCEX.Result result)
        {
            try
            {
                DPCEX.ErrorCalculator.Initialize(instrument);
                // Evaluates all of result.Datas with the same instrument settings;
                // GetTaskCalculate uses the DisplayError of this result as MaxError.
                return DPCEX.ErrorCalculator.CalculateMaxError(instrument.Error, result.Datas, instrument.inputRange.Decimals, instrument.outputRange.Decimals);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            DPCEX.ErrorResult error = new DPCEX.ErrorResult();
            return error;
        }
        /// <summary>
        /// 最大回差
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public DPCEX.ErrorResult CalculateMaxHysteresis(DPCEX.Instrument instrument, DPCEX.Result result)
        {
            try
            {
                DPCEX.ErrorCalculator.Initialize(instrument);
                // Unlike the other calculations, hysteresis also needs the run's Lists, copied
                // into a new List by ToList before being passed; a null runInfo is logged and
                // yields a fresh ErrorResult.
                return DPCEX.ErrorCalculator.CalculateMaxHysteresis(instrument.Error, result.Datas, result.runInfo.Lists.ToList(), instrument.inputRange.Decimals, instrument.outputRange.Decimals);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            DPCEX.ErrorResult error = new DPCEX.ErrorResult();
            return error;
        }
        /// <summary>
        /// 零点负点误差
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public Tuple<DPCEX.ErrorResult, DPCEX.ErrorResult> CalculateZeroSpanError(DPCEX.Instrument instrument, DPCEX.Result result)
        {
            try
            {
                DPCEX.ErrorCalculator.Initialize(instrument);
                // Returns the zero and span errors as a pair; on failure both halves are fresh
                // ErrorResult objects, never null.
                return DPCEX.ErrorCalculator.CalculateZeroSpanError(instrument.Error, result.Datas, instrument.inputRange.Decimals, instrument.outputRange.Decimals);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            return new Tuple<DPCEX.ErrorResult, DPCEX.ErrorResult>(new DPCEX.ErrorResult(), new DPCEX.ErrorResult());
        }

        /// <summary>
        /// 压力开关
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="result"></param>
        /// <param name="setPoint"></param>
        /// <param name="deadZone"></param>
        /// <returns></returns>
        public DPCEX.SwtichErrorResult CalculateSwitchSetPointError(DPCEX.Instrument instrument, DPCEX.Result result,
            double setPoint, DPCEX.TRange deadZone)
        {
            try
            {
                DPCEX.ErrorCalculator.Initialize(instrument);
                // Instrument path for switch tests: GetSwitchTaskCalculate supplies the setpoint
                // and dead-zone range from the task's pressure or loop settings.
                return DPCEX.ErrorCalculator.CalculateSwitchSetPointError(instrument.Error, setPoint, deadZone, result.Datas);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            DPCEX.SwtichErrorResult error = new DPCEX.SwtichErrorResult();
            return error;
        }
        /// <summary>
        /// 温度开关
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="result"></param>
        /// <param name="setPoint"></param>
        /// <param name="deadZone"></param>
        /// <returns></returns>
        public DPCEX.SwtichErrorResult CalculateTemperatureSwitchSetPointError(DPCEX.Instrument instrument, DPCEX.Result result,
            double setPoint, DPCEX.TRange deadZone)
        {
            try
            {
                DPCEX.ErrorCalculator.Initialize(instrument);
                // Temperature-switch variant with the same inputs; GetSwitchTaskCalculate calls it
                // for every category that is neither PressureSwitch nor LoopTest.
                return DPCEX.ErrorCalculator.CalculateTemperatureSwitchSetPointError(instrument.Error, setPoint, deadZone, result.Datas);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            DPCEX.SwtichErrorResult error = new DPCEX.SwtichErrorResult();
            return error;
        }
        /// <summary>
        /// 循环步骤
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="setPoint"></param>
        /// <param name="input1"></param>
        /// <param name="input2"></param>
        /// <returns></returns>
        public DPCEX.SwtichErrorResult CalculateSwitchSinglePointError(DPCEX.Instrument instrument, float setPoint, float input1, float input2)
        {
            try
            {
                DPCEX.ErrorCalculator.Initialize(instrument);
                // Single-point switch evaluation with float arguments, taking two input readings
                // rather than a full result; any failure returns a fresh SwtichErrorResult.
                return DPCEX.ErrorCalculator.CalculateSwitchSinglePointError(instrument.Error, setPoint, input1, input2);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            DPCEX.SwtichErrorResult error = new DPCEX.SwtichErrorResult();
            return error;
        }
        #endregion

        #region PTR Device
        #region PTR 文件管理
        /// <summary>
        /// 获取文件数目
        /// </summary>
        public int GetFileCount(DPCEX.DataManagerType managerType)
        {
            lock (_Lock)
            {
                try
                {

                    // An incorrect reply is logged but its Result is still returned; only an
                    // exception maps to 0.
                    var result = this.DeviceInstance.GetFileCount(managerType);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.Result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return 0;
                }
            }
        }
        /// <summary>
        /// 获取文件大小
        /// </summary>
        public int GetDataLength(DPCEX.DataManagerType managerType, string fileName, int index)
        {
            lock (_Lock)
            {
                try
                {
                    // Asks for the length by file name first; if that reply is not IsCorrect it
                    // retries by index and, on success, sets IsUseIndex. Example: the name lookup
                    // fails and index 3 succeeds, so the index result is returned and IsUseIndex
                    // becomes true; if both fail, the second reply's Result is returned and only
                    // the first failure is logged.
                    var result = this.DeviceInstance.GetFileDataLength(managerType, fileName);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                        result = this.DeviceInstance.GetFileDataLength(managerType, index);
                        if (result.IsCorrect) IsUseIndex = true;
                    }
                    return result.Result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return 0;
                }
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        public bool DeleteFileByName(DPCEX.DataManagerType managerType, string fileName)
        {
            lock (_Lock)
            {
                try
                {
                    // The boolean mirrors IsCorrect, so an incorrect reply is logged and reported
                    // as false.
                    var result = this.DeviceInstance.DeleteFile(managerType, fileName);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.IsCorrect;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        public bool DeleteAllFiles(DPCEX.DataManagerType managerType)
        {
            lock (_Lock)
            {
                try
                {
                    // Clears every file of the given manager type in one request; the return value
                    // mirrors IsCorrect.
                    var result = this.DeviceInstance.DeleteAllFile(managerType);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.IsCorrect;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return false;
                }
            }
        }
        #endregion

        #region 数据读取


        /// <summary>
        /// 获取数据记录仪摘要
        /// </summary>
        public List<DPCEX.DataLoggerFileInfo> GetDataLoggerFileInfos(int readCount, int readStart = 0)
        {
            lock (_Lock)
            {
                int pageCount = 10;//页数

                List<DPCEX.DataLoggerFileInfo> pInfos = new List<DPCEX.DataLoggerFileInfo>();

                try
                {
                    // Full pages of 10 are read starting at index 0. Example: readCount 23 gives
                    // page 2, so requests (0, 10) and (10, 10) are sent; a failed page is logged
                    // and skipped, later pages are still requested, and an exception returns the
                    // pages gathered so far.
                    int page = readCount / pageCount;
                    for (int i = 0; i < page; i++)
                    {
                        var result = this.DeviceInstance.GetDataLoggerFileInfos(i * pageCount, pageCount);

                        if (result.IsCorrect) pInfos.AddRange(result.Result);
                        else LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    // The remainder is read right after the last full page: for readCount 23 this
                    // sends (20, 3). readCount 0 or below sends nothing at all and returns the
                    // empty list.
                    int more = readCount % pageCount;
                    if (more > 0)
                    {
                        var result = this.DeviceInstance.GetDataLoggerFileInfos(page * pageCount, more);

                        if (result.IsCorrect) pInfos.AddRange(result.Result);
                        else LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return pInfos;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return pInfos;
                }
            }
        }
        /// <summary>
        /// 获取数据记录仪数据
        /// </summary>
        public DPCEX.DataLoggerStruct GetDataLoggerDatas(DPCEX.DataLoggerFileInfo fileInfo)
        {
            lock (_Lock)
            {
                try
                {
                    // Returns the device's struct directly; only an exception produces a new
                    // DataLoggerStruct.
                    return this.DeviceInstance.GetDataLoggerDatas(fileInfo);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new DPCEX.DataLoggerStruct();
                }
            }
        }
        /// <summary>
        /// 获取漏气率文件摘要
        /// </summary>
        public List<DPCEX.LeakTestFileInfo> GetLeakTestFileInfos(int readCount, int readStart = 0)
        {
            lock (_Lock)
            {
                try
                {
                    // A single request, unlike the paged data-logger summaries, and the device
                    // call takes (readStart, readCount), the reverse of this method's parameter
                    // order; an incorrect reply is still returned as its Result after logging.
                    var result = this.DeviceInstance.GetLeakTestFileInfos(readStart, readCount);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.Result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new List<DPCEX.LeakTestFileInfo>();
                }
            }
        }
        /// <summary>
        /// 获取PSV测试文件摘要
        /// </summary>
        public List<DPCEX.PSVTestFileInfo> GetPSVTestFileInfos(int readCount, int readStart = 0)
        {
            lock (_Lock)
            {
                try
                {
                    // Same single-request pattern as the leak-test summaries, with readStart and
                    // readCount swapped into the device's argument order.
                    var result = this.DeviceInstance.GetPSVTestFileInfos(readStart, readCount);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.Result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new List<DPCEX.PSVTestFileInfo>();
                }
            }
        }
        /// <summary>
        /// 获取PSV测试文件数据
        /// </summary>
        public DPCEX.PSVTestStruct GetPSVTestData(DPCEX.PSVTestFileInfo pSVTestFileInfo)
        {
            lock (_Lock)
            {
                try
                {
                    // The device returns the struct directly, with no IsCorrect reply to check;
                    // only an exception produces a new PSVTestStruct.
                    var result = this.DeviceInstance.GetPSVTestDatas(pSVTestFileInfo);
                    return result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new DPCEX.PSVTestStruct();
                }
            }
        }
        /// <summary>
        /// 获取快速测试文件数据
        /// </summary>
        public DPCEX.QuickTestData GetQuickTestData(DPCEX.QuickTestFileInfo quickTestFileInfo)
        {
            lock (_Lock)
            {
                try
                {
                    // Same direct pattern as the PSV data; an exception yields a new
                    // QuickTestData.
                    var result = this.DeviceInstance.GetQuickTestDatas(quickTestFileInfo);
                    return result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new DPCEX.QuickTestData();
                }
            }
        }       
        /// <summary>
        /// 获取漏气率文件
        /// </summary>
        public DPCEX.LeakTestStruct GetLeakTestDatas(DPCEX.LeakTestFileInfo fileInfo)
        {
            lock (_Lock)
            {
                try
                {
                    // Returns the leak-test struct as the device gives it; an exception yields a
                    // new LeakTestStruct.
                    return this.DeviceInstance.GetLeakTestDatas(fileInfo);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new DPCEX.LeakTestStruct();
                }
            }
        }
        /// <summary>
        /// 获取快照文件摘要
        /// </summary>
        public List<DPCEX.SnapShotFileInfo> GetSnapShotInfos(int startIndex, int readCount)
        {
            lock (_Lock)
            {
                try
                {
                    // Here the device arguments keep this method's order, startIndex then
                    // readCount; an incorrect reply is logged and its Result still returned.
                    var result = this.DeviceInstance.GetSnapShotFileInfos(startIndex, readCount);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.Result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new List<DPCEX.SnapShotFileInfo>();
                }
            }
        }
        /// <summary>
        /// 获取快照
        /// </summary>
        public DPCEX.SnapShotStruct GetSnapShotStruct(DPCEX.SnapShotFileInfo fileInfo)
        {
            // Runs without _Lock. The file info is stored before the image request, so if the
            // request or the Width and Height conversion fails, the returned struct still carries
            // the info but no image.
            DPCEX.SnapShotStruct snapShotStruct = new DPCEX.SnapShotStruct();
            try
            {
                snapShotStruct.SnapShotFileInfo = fileInfo;
                // Width and Height pass through Convert.ToInt32 before the snapshot manager's
                // image is requested by file name.
                snapShotStruct.SnapShotImage =
                     this.DeviceInstance.GetDataManagerImage(DPCEX.DataManagerType.SnapShotManager, fileInfo.Name, Convert.ToInt32(fileInfo.Width), Convert.ToInt32(fileInfo.Height));
                return snapShotStruct;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return snapShotStruct;
            }
        }
        /// <summary>
        /// 获取ATT测试文件摘要
        /// </summary>
        public List<DPCEX.ATTTestFileInfo> GetATTTestFileInfos(int startIndex, int readCount)
        {
            lock (_Lock)
            {
                try
                {
                    // Same shape as GetSnapShotInfos: startIndex and readCount pass straight
                    // through to the device.
                    var result = this.DeviceInstance.GetATTTestFileInfos(startIndex, readCount);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.Result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new List<DPCEX.ATTTestFileInfo>();
                }
            }
        }
        /// <summary>
        /// 获取快速测试文件摘要
        /// </summary>
        public List<DPCEX.QuickTestFileInfo> GetQuickTestFileInfos(int startIndex, int readCount)
        {
            lock (_Lock)
            {
                try
                {
                    // Quick-test summaries follow the same rule: a logged incorrect reply still
                    // returns its Result, and an exception returns an empty list.
                    var result = this.DeviceInstance.GetQuickTestFileInfos(startIndex, readCount);
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent()));
                    }
                    return result.Result;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    return new List<DPCEX.QuickTestFileInfo>();
                }
            }
        }

        private DPCEX.TError InitErrorCalculator(DPCEX.QuickTestSetting quickTestSetting)
        {
            // Builds the error settings for quick-test calculations from the test setting instead
            // of an instrument. The transfer function stays Linear for DP and Level outputs; other
            // outputs map Linear1 to Linear and Sqrt1 to SqrtRoot, and any other transform method
            // leaves Linear.
            DPCEX.TransferFunction transferFunction = DPCEX.TransferFunction.Linear;
            if (quickTestSetting.OutputType != DPCEX.TestOutputType.DP && quickTestSetting.OutputType != DPCEX.TestOutputType.Level)
            {
                switch (quickTestSetting.TransformMethod)
                {
                    case DPCEX.QuickTestTransformMethod.Linear1:
                        transferFunction = DPCEX.TransferFunction.Linear;
                        break;
                    case DPCEX.QuickTestTransformMethod.Sqrt1:
                        transferFunction = DPCEX.TransferFunction.SqrtRoot;
                        break;
                }
            }
            var device = new DPCEX.ErrorCalculator(quickTestSetting.InputRange, quickTestSetting.OutputRange, new DPCEX.TStandardXferFunction(transferFunction, quickTestSetting.InputRange, quickTestSetting.OutputRange, true));
            // The returned TError divides errors by input and by segment, with a single segment
            // from 0 to 100 whose absolute tolerance is the setting's Accuracy narrowed to float,
            // counted once. Example: Accuracy 0.25 gives one segment 0 to 100 with Tolerance.Value
            // 0.25f.
            var error = new DPCEX.TError
            {
                CalType = DPCEX.ErrorCalType.DivideByInput,
                DivideType = DPCEX.ErrorDivideType.DivideBySegment
            };
            error.Errors.Add(new DPCEX.SegmentError
            {
                FLower = 0,
                FUpper = 100,
                Tolerance = new DPCEX.Tolerance
                {
                    Value = (float)quickTestSetting.Accuracy,
                    Count = 1,
                    ErrorType = DPCEX.ErrorType.Absolute
                }
            });
            return error;
        }

        public DPCEX.ErrorResult CalculateQuickTestSinglePointError(double input, double output, DPCEX.QuickTestSetting quickTestSetting)
        {
            try
            {
                // Quick-test calculations use the TError built by InitErrorCalculator and do not
                // call ErrorCalculator.Initialize, unlike the instrument-based methods; decimals
                // come from the setting's input and output ranges.
                DPCEX.TError error = InitErrorCalculator(quickTestSetting);
                return DPCEX.ErrorCalculator.CalculateError(error, input, quickTestSetting.InputRange.Decimals, output, quickTestSetting.OutputRange.Decimals);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            DPCEX.ErrorResult errorResult = new DPCEX.ErrorResult();
            return errorResult;
        }

        public DPCEX.ErrorResult CalculateQuickTestMaxError(List<double> inputs, List<double> outputs, DPCEX.QuickTestSetting quickTestSetting)
        {
            try
            {
                DPCEX.TError error = InitErrorCalculator(quickTestSetting);

                // Pairs inputs[i] with outputs[i] as the single Ups point of one TProcessPoints
                // per index, narrowing both to float. Example: inputs {4, 12} and outputs {4.1,
                // 11.9} become two entries of one point each. Extra outputs are ignored; fewer
                // outputs than inputs throws ArgumentOutOfRangeException, which is logged and
                // returns a fresh ErrorResult.
                List<DPCEX.TProcessPoints> dPCEXResultValues = new List<DPCEX.TProcessPoints>();
                for (int i = 0; i < inputs.Count; i++)
                {
                    DPCEX.TProcessPoints processPoints = new DPCEX.TProcessPoints();
                    processPoints.Ups.Add(new DPCEX.TPoint()
                    {
                        Input = (float)inputs[i],
                        Output = (float)outputs[i]
                    });
                    dPCEXResultValues.Add(processPoints);
                }

                return DPCEX.ErrorCalculator.CalculateMaxError(error, dPCEXResultValues, quickTestSetting.InputRange.Decimals, quickTestSetting.OutputRange.Decimals);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            DPCEX.ErrorResult errorResult = new DPCEX.ErrorResult();
            return errorResult;
        }

        public DPCEX.SwtichErrorResult CalculateQuickTestSwitchError(List<double> inputs, List<double> outputs, DPCEX.QuickTestSetting quickTestSetting)
        {
            try
            {
                DPCEX.TError error = InitErrorCalculator(quickTestSetting);

                // Each index becomes one TProcessPoints: inputs[i] is stored as the Input of an
                // Ups point and outputs[i] as the Input of a Downs point, with Output left unset
                // in both.
                List<DPCEX.TProcessPoints> dPCEXResultValues = new List<DPCEX.TProcessPoints>();
                for (int i = 0; i < inputs.Count; i++)
                {
                    DPCEX.TProcessPoints processPoints = new DPCEX.TProcessPoints();
                    processPoints.Ups.Add(new DPCEX.TPoint()
                    {
                        Input = (float)inputs[i],
                    });

                    processPoints.Downs.Add(new DPCEX.TPoint()
                    {
                        Input = (float)outputs[i],
                    });

                    dPCEXResultValues.Add(processPoints);
                }

                // Calls the same switch setpoint calculation as the instrument path, with the
                // setting's SetPoint and InputRange as its setpoint and range arguments; any
                // failure, including fewer outputs than inputs, returns a fresh SwtichErrorResult.
                return DPCEX.ErrorCalculator.CalculateSwitchSetPointError(error, quickTestSetting.SetPoint, quickTestSetting.InputRange, dPCEXResultValues);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            DPCEX.SwtichErrorResult errorResult = new DPCEX.SwtichErrorResult();
            return errorResult;
        }
        #endregion
        #endregion
    }

}
