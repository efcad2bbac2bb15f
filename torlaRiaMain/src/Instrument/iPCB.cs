/*
 * Wraps a PCB device, reached over USB or a TCP socket, as an instrument the application can
 * identify and query. Both constructors store the device, copy the retry count and timeouts from
 * GlobalParameters into its Policy, and mark the wrapper available. Update reads the device type,
 * serial number and version, then closes the connection. The query methods share one two-step
 * pattern: ask the device how many items match a condition or GUID, then fetch that many headers
 * starting at index 0. They return an empty list when the count is zero or either call reports an
 * error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITasks;
using Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition;
using Selbera.Domain.Mechanics;
using Selbera.Log;

namespace torlaRia.Main.Instrument
{
    public class iPCB : iInstrument, INetwork
    {
        /// <summary>
        /// Backing field for DeviceInstance; every method dereferences it, so it must be set before
        /// SetConfiguration or any query runs.
        /// </summary>
        private PCB _DeviceInstance;
        public PCB DeviceInstance
        {
            get { return _DeviceInstance; }
            set { _DeviceInstance = value; }
        }

        /// <summary>
        /// These are read from GlobalParameters on every access and not cached; a later change
        /// reaches the device only when SetConfiguration is called again.
        /// </summary>
        public int TryCount { get { return GlobalParameters.GetTryCount(); } }
        public int RequestDelauMs { get { return GlobalParameters.GetRequestDelauMs(); } }
        public int ReceiveDelayMs { get { return GlobalParameters.GetReceiveDelayMs(); } }
        public int ResponseDelayMs { get { return GlobalParameters.GetResponseDelayMs(); } }

        /// <summary>
        /// 通过USB设备构造
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        /// <param name="usbDevice"></param>
        public iPCB(int vid, int pid, PCB usbDevice)
            : base(vid, pid)
        {
            DeviceInstance = usbDevice;
            this.SetConfiguration();
            this.IsAvailable = true;
        }

        /// <summary>
        /// 通过网络设备构造
        /// </summary>
        /// <param name="setting"></param>
        public iPCB(torlaRia.Main.Base.NetworkCommunicationSeting setting)
        {
            // IP and port come from strings, so a malformed address or a non-numeric port throws a
            // FormatException out of the constructor.
            SocketCommSettings commSetting = new SocketCommSettings(System.Net.IPAddress.Parse(setting.IP), int.Parse(setting.Port), true);
            // TimeSpan(days, hours, minutes, seconds, milliseconds) treats ResponseDelayMs as
            // milliseconds, so 3000 gives a 3-second connect timeout.
            commSetting.SocketConnectTimeout = new TimeSpan(0, 0, 0, 0, ResponseDelayMs);
            DeviceInstance = new PCB(commSetting);
            // Must follow the assignment above, because SetConfiguration writes into
            // DeviceInstance.Policy.
            this.SetConfiguration();
            this.IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof(torlaRia.Main.Instrument.iInstrumentApp.IPCBInstrument); }
        }

        public override Image Image
        {
            get { return torlaRia.Properties.Resources.iPCB; }
        }

        public override bool Update()
        {
            try
            {
                // Values are read from Result without checking IsCorrect; any exception here goes
                // to the catch, which logs it and reports failure.
                Model = DeviceInstance.GetDevType().Result;
                SerialNumber = DeviceInstance.GetSerialNumber().Result;
                 // A missing serial number fails the update before the version is read.
                 if (string.IsNullOrEmpty(this.SerialNumber) || SerialNumber.Length == 0)
                 {
                     return false;
                 }
                 // The version reply is split on spaces, and only an exact two-part reply is used,
                 // so "X 1.2" yields "1.2" once NUL padding and whitespace are stripped. Any other
                 // shape leaves Version.Text with whatever it held before.
                 var versionParts = DeviceInstance.GetVersion().Result.Split(' ');
                 if (versionParts.Length == 2)
                 {
                     this.Version.Text = versionParts[1].Replace("\0", "").Trim();
                 }
                 // Closed here on the success path; the finally block closes it again on every
                 // path, including after exceptions.
                 this.DeviceInstance.Close();
                 // Success means a serial number was read and the version text is non-empty.
                 if (!string.IsNullOrEmpty(this.Version.Text) && Version.Text.Length > 0)
                 {
                     return true;
                 }
                 else
                     return false;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
            finally
            {
                 this.DeviceInstance.Close();
            }
        }

        /// <summary>
        /// Closes the device whether or not disposing is true, then lets the base class release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns false only when the device's Close throws; the exception is logged rather than
        /// rethrown.
        /// </summary>
        public bool Close()
        {
            try
            {
                this.DeviceInstance.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
            return true;
        }

        public bool Open()
        {
            return DeviceInstance.Open();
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

        public bool IsVersionOver0016()
        {
            var b = false;
            var rSoftVer = DeviceInstance.GetiVersion_Application();
            if (rSoftVer.IsCorrect)
            {
                var verStandard = new Version("1.0.0.16");
                var ver = new Version(rSoftVer.Result.MajorVersion, rSoftVer.Result.MinorVersion, rSoftVer.Result.BuildNumber, rSoftVer.Result.Revision);
                if (ver >= verStandard)
                {
                    return true;
                }
                else
                    return false;
            }
            return b;
        }

        /// <summary>
        /// The count is requested first and then used as the page size from index 0. A zero count
        /// skips the second request, and any error leaves the empty list.
        /// </summary>
        public List<DIInstrumentHeader> GetQueryInstruments(DIInstrumentSearchCandition DUTConditions)
        {
            int size = 0;
            var ret = new List<DIInstrumentHeader>();
            var count = DeviceInstance.GetInstrumentCount(DUTConditions);
            if (count.IsCorrect)
            {
                size = count.Result;
                if(size!=0)
                {
                    var dutRes = DeviceInstance.GetInstrumentHeaders(DUTConditions, 0, size);
                    if (dutRes.IsCorrect)
                    {
                        ret = dutRes.Result;
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same count-then-headers pattern as GetQueryInstruments, applied to tasks matching the
        /// condition.
        /// </summary>
        public List<DITask> GetQueryTasks(DITaskSearchCandition condition)
        {
            int size = 0;
            var ret = new List<DITask>();
            var count = DeviceInstance.GetTaskCount(condition);
            if (count.IsCorrect)
            {
                size = count.Result;
                if (size != 0)
                {
                    var resGTHs = DeviceInstance.GetTaskHeaders(condition, 0, size);
                    if (resGTHs.IsCorrect)
                    {
                        ret = resGTHs.Result;
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same count-then-headers pattern, applied to results matching the condition.
        /// </summary>
        public List<DIResult> GetQueryResults(DIResultSearchCandition condition)
        {
            int size = 0;
            var ret = new List<DIResult>();
            var count = DeviceInstance.GetResultCount(condition);
            if (count.IsCorrect)
            {
                size = count.Result;
                if (size != 0)
                {
                    var resDGRHs = DeviceInstance.GetResultHeaders(condition, 0, size);
                    if (resDGRHs.IsCorrect)
                    {
                        ret = resDGRHs.Result;
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Fetches every result header for one instrument GUID, sizing the request by the
        /// device-reported result count.
        /// </summary>
        public List<DIResult> GetDUTResultsByGuild(string guid)
        {
            int size = 0;
            var ret = new List<DIResult>();
            var resCount = DeviceInstance.GetInstrumentResultCount(guid);
            if (resCount.IsCorrect)
            {
                size = resCount.Result;
                if (size != 0)
                {
                    var resDRHs = DeviceInstance.GetInstrumentResultHeaders(guid, 0, size);
                    if (resDRHs.IsCorrect)
                    {
                        ret = resDRHs.Result;
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Fetches every result header for one task GUID, sizing the request by the device-reported
        /// task result count.
        /// </summary>
        public List<DIResult> GetTaskResultByTaskGuild(string guid)
        {
            int size = 0;
            var ret = new List<DIResult>();
            var resCount = DeviceInstance.GetTaskResultCount(guid);
            if (resCount.IsCorrect)
            {
                size = resCount.Result;
                if (size != 0)
                {
                    var resTRHs = DeviceInstance.GetTaskResultHeaders(guid, 0, size);
                    if (resTRHs.IsCorrect)
                    {
                        ret = resTRHs.Result;
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Deletes the application data stored for this GUID under a fixed category name, and
        /// returns whether the device reported success.
        /// </summary>
        public bool DeleteDataLogging(string guid)
        {
            var resDel = DeviceInstance.DelApplicationData("CONTrolcurve", guid);
            return resDel.IsCorrect;
        }

        /// <summary>
        /// Treats the device as a network-reachable instrument of this kind when its version string
        /// contains typeName. The match is case-sensitive, and any exception counts as no match.
        /// </summary>
        public bool IsNetwork(string typeName = "PCB")
        {
            try
            {
                var rVersion = DeviceInstance.GetVersion();
                if (rVersion.IsCorrect && rVersion.Result.Contains(typeName))
                {
                    return true;                  
                }
                return false;
            }
            catch(Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
        }
    }
}
