/*
 * Wraps a PGC2 pressure device as an instrument; it can be reached by USB, serial port, socket or
 * an existing communication client. Every constructor applies the GlobalParameters retry count and
 * timeouts to the device policy, and a client with BLE settings is marked as BLE. Update reads the
 * model, serial number, firmware version and pressure range, caching the range limits and the
 * index of the matching pressure unit. The single-value calls are serialized on a private lock.
 * The stored-file calls list file infos by start index and count, then fetch one file's full
 * contents between fixed sleeps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Data.Common;
using Selbera.Domain.Electromagnetic;
using Selbera.Domain.Mechanics;
using Selbera.Domain.Thermology;
using Selbera.Log;
using Selbera.Comm.Devices.PGC2.QuickTest;
using Selbera.Comm.Devices.PGC2.PSVTest;

namespace torlaRia.Main.Instrument
{
    public class iPGC2 : iInstrument, INetwork, IBuildinXmasCommObject
    {
        /// <summary>
        /// Backing field for DeviceInstance; set by every constructor and used by all device calls.
        /// </summary>
        private PGC2Device _DeviceInstance;
        public override Type InstrumentType
        {
            get { return typeof(torlaRia.Main.Instrument.iInstrumentApp.iPGC2Instrument); }
        }

        public override Image Image
        {
            get { return torlaRia.Properties.Resources.iPGC2; }
        }
        /// <summary>
        /// lrv, urv and unitIndex stay 0 until Update reads a pressure range successfully.
        /// unitIndex also stays 0 when no unit matches the reported symbol.
        /// </summary>
        private double lrv = 0;
        public double LRV
        {
            get { return lrv; }
        }
        private double urv = 0;
        public double URV
        {
            get { return urv; }
        }
        private int unitIndex = 0;
        public int UnitIndex
        {
            get { return unitIndex; }
        }
        

        /// <summary>
        /// Read from GlobalParameters on each access; the device sees new values only when
        /// SetConfiguration runs again.
        /// </summary>
        public int TryCount { get { return GlobalParameters.GetTryCount(); } }
        public int RequestDelauMs { get { return GlobalParameters.GetRequestDelauMs(); } }
        public int ReceiveDelayMs { get { return GlobalParameters.GetReceiveDelayMs(); } }
        public int ResponseDelayMs { get { return GlobalParameters.GetResponseDelayMs(); } }
        public PGC2Device DeviceInstance
        {
            get { return _DeviceInstance; }
            set { _DeviceInstance = value; }
        }
        
        /// <summary>
        /// Computed once, when the type is first used, from the application's roaming data
        /// directory.
        /// </summary>
        public static string CACHE_FILE_PATH = GlobalParameters.SoftwareAppDataRoamingDirectoryPath + "\\CacheFiles";

        /// <summary>
        /// Serializes the device calls made by the locked methods below, so two threads cannot
        /// interleave requests through them.
        /// </summary>
        private Object _Lock = new Object();

        /// <summary>
        /// 通过USB设备构造iPGC2对象
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        /// <param name="usbDevice"></param>
        public iPGC2(int vid, int pid, PGC2Device usbDevice)
            : base(vid, pid)
        {
            DeviceInstance = usbDevice;
            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// 构建基于串口的设备
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="parity"></param>
        /// <param name="dataBits"></param>
        /// <param name="stopBits"></param>
        public iPGC2(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            // Only the port name reaches the device object; the other arguments are not used here.
            DeviceInstance = new PGC2Device(portName);
            SetConfiguration();
            IsAvailable = true;
        }
        /// <summary>
        /// 构建基于串口的设备
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudrate"></param>
        public iPGC2(string portName, int baudrate)
        {
            DeviceInstance = new PGC2Device(portName);
            SetConfiguration();
            IsAvailable = true;
        }
        /// <summary>
        /// 构建基于网络的设备
        /// </summary>
        /// <param name="setting"></param>
        public iPGC2(torlaRia.Main.Base.NetworkCommunicationSeting setting)
        {
            // A malformed IP or a non-numeric port throws a FormatException from this constructor.
            SocketCommSettings commSetting = new SocketCommSettings(System.Net.IPAddress.Parse(setting.IP), int.Parse(setting.Port), true);
            // ResponseDelayMs is taken as milliseconds for the socket connect timeout.
            commSetting.SocketConnectTimeout = new TimeSpan(0, 0, 0, 0, ResponseDelayMs);
            DeviceInstance = new PGC2Device(commSetting);
            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// 通过通信客户端构造
        /// </summary>
        /// <param name="commInstance"></param>
        public iPGC2(ICommClient commInstance)
        {
            if (DeviceInstance == null)
            {
                DeviceInstance = new PGC2Device(commInstance);
                // Marking BLE clients here is what makes DeleteFileByGuid add its delays and
                // repeat the delete.
                if (commInstance.Settings is BLECommSettings || commInstance.Settings is BLEDCommSettings)
                        this.CommunicationInstance = torlaRia.Main.Base.CommunicationType.BLEType;
                
            }
            SetConfiguration();
            IsAvailable = true;
        }
        
        /// <summary>
        /// Explicit interface implementation, reachable only through an IBuildinXmasCommObject
        /// reference. An exception is logged and reported as false.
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
        /// Explicit interface implementation; any exception from closing is logged and swallowed.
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

        public override bool Update()
        {
            try
            {
                // Sets two retries for the reads below; the value stays on the device afterwards.
                DeviceInstance.RetryCount = 2;
                Model = DeviceInstance.GetDevType().Result;
                SerialNumber = DeviceInstance.GetSerialNumber().Result;
                var ver = DeviceInstance.GetiVersion(VersionType.Application).Result;
                Version.Text = ver.ToString();
                // Devices whose application version compares less than or equal to this reference
                // use the older pressure-range command; newer ones use the current command.
                var roldCompar = new iVersion("PGC-HOST", 0, 0, 4, 10);
                var r = new iResponse<PressureRange>();
                if (ver<=roldCompar)
                {
                    r = DeviceInstance.GetPressureRangeOld(true);
                }
                else
                {
                    r = DeviceInstance.GetPressureRange();
                }
                
                // A failed range read is not an error here: the cached values keep their previous
                // contents and Update still returns true. Only an exception returns false.
                if (r.IsCorrect)
                {
                    lrv = r.Result.LowerValue;
                    urv = r.Result.UpperValue;
                    var unit = r.Result.Unit.Symbol;
                    // Finds the first PRESUnit item whose Name or Alias equals the reported
                    // symbol, ignoring case. For example, if item 3 is named "kPa", a symbol "KPA"
                    // sets unitIndex to 3.
                    for (int i = 0; i < PRESUnit.Items.Length; i++)
                    {
                        if (unit.ToUpper().Equals(PRESUnit.Items[i].Name.ToUpper()) || unit.ToUpper().Equals(PRESUnit.Items[i].Alias.ToUpper()))
                        {
                            unitIndex = i;
                            break;
                        }
                    }
                    PressureRange = r.Result;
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
                // Close has its own try so that an exception from it is logged instead of escaping
                // from finally and replacing Update's result.
                try
                {
                    DeviceInstance.Close();
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
        }

        /// <summary>
        /// The device is closed and the base class disposed only when isDisposing is true.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                DeviceInstance.Close();
                base.Dispose(isDisposing);
            }
        }

        /// <summary>
        /// Returns Result without checking IsCorrect, so a failed read yields whatever the response
        /// object holds.
        /// </summary>
        public PressureRange GetPressureRange()
        {
            lock (_Lock)
            {
                var r = DeviceInstance.GetPressureRange();
                return r.Result;
            }
        }

        public int GetFileCount(DataManagerType managerType)
        {
            lock (_Lock)
            {
                var r = DeviceInstance.GetFileCount(managerType);
                return r.Result;
            }
        }

        /// <summary>
        /// Same request as the three-argument overload below, but with the GUID first and with
        /// defaults for the data-logger manager and file type.
        /// </summary>
        public int GetFileDataLength(string fileGuid, DataManagerType dataType = DataManagerType.DataLogger, FileType fileType = FileType.DataLogger_File)
        {
            lock (_Lock)
            {
                var r = DeviceInstance.GetFileDataLength(dataType, fileType, fileGuid);
                return r.Result;
            }
        }
        /// <summary>
        /// Milliseconds to wait around the repeated delete on BLE connections.
        /// </summary>
        private int BLEDelay = 1000;
        public bool DeleteFileByGuid(string fileGuid, DataManagerType dataType = DataManagerType.DataLogger)
        {
            lock (_Lock)
            {
                // Success is taken from the first delete only. On BLE the method waits, sends the
                // same delete again, and waits again, adding at least 2 seconds; the second reply
                // is ignored.
                var isSucceeded = DeviceInstance.DeleteFile(dataType, fileGuid).IsCorrect;
                if (this.CommunicationInstance == torlaRia.Main.Base.CommunicationType.BLEType)
                {
                    Thread.Sleep(BLEDelay);//增加延时处理
                    DeviceInstance.DeleteFile(dataType, fileGuid);
                    Thread.Sleep(BLEDelay);
                }
                return isSucceeded;
            }
        }

        public int GetFileDataLength(DataManagerType managerType, FileType fileType, string fileGuid)
        {
            lock (_Lock)
            {
                return DeviceInstance.GetFileDataLength(managerType, fileType, fileGuid).Result;
            }
        }

        /// <summary>
        /// An error reply is logged with its content, but r.Result is still returned. The empty
        /// list is returned only when an exception is thrown.
        /// </summary>
        public List<DataLoggerFileInfo> GetDataLoggerInfos(int startIndex, int readCount)
        {
            List<DataLoggerFileInfo> ret = new List<DataLoggerFileInfo>();
            try
            {
                var r = DeviceInstance.GetDataLoggerInfos<DataLoggerFileInfo>(DataManagerType.DataLogger, startIndex, readCount);
                if (!r.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(r.GetContent(true,true)));
                }
                return r.Result;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        /// <summary>
        /// Same logging and return behaviour as GetDataLoggerInfos, for leak test file infos.
        /// </summary>
        public List<LeakTestFileInfo> GetLeakTestInfos(int startIndex, int readCount)
        {
            List<LeakTestFileInfo> ret = new List<LeakTestFileInfo>();
            try
            {
                var r = DeviceInstance.GetLeakTestInfos(startIndex, readCount);
                if (!r.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(r.GetContent(true, true)));
                }
                return r.Result;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        /// <summary>
        /// Lists quick test files through the generic info call, selected by the QUICKtest manager
        /// type.
        /// </summary>
        public List<QuickTestFileInfo> GetQuickTestInfos(int startIndex, int readCount)
        {
            var ret = new List<QuickTestFileInfo>();
            try
            {
                var r = DeviceInstance.GetDataLoggerInfos<QuickTestFileInfo>(DataManagerType.QUICKtest, startIndex, readCount);
                if (!r.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(r.GetContent(true, true)));
                }
                return r.Result;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        /// <summary>
        /// Lists PSV test files through the generic info call, selected by the PSVtest manager
        /// type.
        /// </summary>
        public List<PSVTestFileInfo> GetPSVInfos(int startIndex, int readCount)
        {
            var ret = new List<PSVTestFileInfo>();
            try
            {
                var r = DeviceInstance.GetDataLoggerInfos<PSVTestFileInfo>(DataManagerType.PSVtest, startIndex, readCount);
                if (!r.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(r.GetContent(true, true)));
                }
                return r.Result;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        /// <summary>
        /// Not locked. Waits 2 s, reads the file data, waits 1 s, then fetches the stored image by
        /// the file's GUID, so each call takes at least 3 seconds. On an exception it returns the
        /// partly filled or default structure.
        /// </summary>
        public DataLoggerStruct GetDataLoggerStruct(DataLoggerFileInfo fileInfo)
        {
            DataLoggerStruct ret = new DataLoggerStruct();
            try
            {
                Thread.Sleep(2000);
                ret = DeviceInstance.GetDataLoggerDatas(fileInfo);
                Thread.Sleep(1000);
                ret.DataLoggerImage = DeviceInstance.GetDataManagerImage(DataManagerType.DataLogger, fileInfo.Guid);
                return ret;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        /// <summary>
        /// Same sleep pattern as GetDataLoggerStruct, without the image fetch.
        /// </summary>
        public LeakTestStruct GetLeakTestStruct(LeakTestFileInfo fileInfo)
        {
            LeakTestStruct ret = new LeakTestStruct();
            try
            {
                Thread.Sleep(2000);
                ret = DeviceInstance.GetLeakTestDatas(fileInfo);
                Thread.Sleep(1000);
                return ret;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        /// <summary>
        /// Same 2 s and 1 s sleeps around reading one quick test file's data.
        /// </summary>
        public QuickTestStruct GetQuickTestStruct(QuickTestFileInfo fileInfo)
        {
            var ret = new QuickTestStruct();
            try
            {
                Thread.Sleep(2000);
                ret = DeviceInstance.GetQUICKtestDatas(fileInfo);
                Thread.Sleep(1000);
                return ret;
            }
            catch(Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        /// <summary>
        /// Same 2 s and 1 s sleeps around reading one PSV test file's data.
        /// </summary>
        public PSVTestStruct GetPSVTestStruct(PSVTestFileInfo fileInfo)
        {
            var ret = new PSVTestStruct();
            try
            {
                Thread.Sleep(2000);
                ret = DeviceInstance.GetPSVTestStruct(fileInfo);
                Thread.Sleep(1000);
                return ret;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return ret;
            }
        }

        public bool IsExist()
        {
            lock (_Lock)
            {
                return DeviceInstance.IsExist();
            }
        }

        /// <summary>
        /// Unlike the other getters, this throws an exception carrying the reply content when the
        /// barometric sensor temperature read fails.
        /// </summary>
        public Temperature GetTemperature()
        {
            lock (_Lock)
            {
                var r = DeviceInstance.GetDiagnosticBarosensorTemperature();
                if (r.IsCorrect)
                {
                    return r.Result;
                }
                throw new Exception(r.GetContent(true, true));
            }
        }

        /// <summary>
        /// The version string is upper-cased before matching, so typeName matches only when given
        /// in upper case, as the default "PGC" is. Any exception counts as no match.
        /// </summary>
        public bool IsNetwork(string typeName="PGC")
        {
            try
            {
                var rVersion = DeviceInstance.GetVersion();
                if (rVersion.IsCorrect && rVersion.Result.ToUpper().Contains(typeName))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Pushes the current GlobalParameters retry and timeout values into the device's
        /// communication policy.
        /// </summary>
        public void SetConfiguration()
        {
            this.DeviceInstance.Policy.RequestTimeOut = RequestDelauMs;
            this.DeviceInstance.Policy.ReceiveIdleTimeOut = ReceiveDelayMs;
            this.DeviceInstance.Policy.TryCount = TryCount;
        }

    }
}
