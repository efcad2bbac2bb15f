using System;
using System.Collections.Generic;

using Selbera.Comm.Devices;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.LANTAFEN;
using Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition;
using Selbera.Comm.Core;
using Selbera.Comm.Utilities;
using System.Net;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using torlaRia.Main.Instrument.iInstrumentApp;
using System.Drawing;
using torlaRia.Properties;
using torlaRia.Main.Base;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITasks;
namespace torlaRia.Main.Instrument
{
    public class iRTC : iInstrument, INetwork
    {
        #region instance

        /// <summary>
        /// Device connection used by every call; it is set once by either constructor.
        /// </summary>
        private Selbera.Comm.Devices.RTC _DeviceInstance;
        public Selbera.Comm.Devices.RTC DeviceInstance
        {
            get { return _DeviceInstance; }
            set { _DeviceInstance = value; }
        }

        #endregion


        /// <summary>
        /// This and the next three properties are read from GlobalParameters on each access; they
        /// take effect on the device only through SetConfiguration.
        /// </summary>
        public int TryCount
        {
            get
            {
                return GlobalParameters.GetTryCount();
            }
        }
        public int RequestDelauMs
        {
            get
            {
                return GlobalParameters.GetRequestDelauMs();
            }
        }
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
        /// USB path: the caller supplies the device object, and vid/pid go to the base class.
        /// </summary>
        public iRTC(int vid, int pid, Selbera.Comm.Devices.RTC usbDevice)
            : base(vid, pid)
        {
            DeviceInstance = usbDevice;
            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// Network path: a malformed IP or port makes the parse calls throw, and ResponseDelayMs
        /// becomes the connect timeout in milliseconds.
        /// </summary>
        public iRTC(NetworkCommunicationSeting setting)
        {
            SocketCommSettings settings = new SocketCommSettings(IPAddress.Parse(setting.IP), int.Parse(setting.Port), true);
            settings.SocketConnectTimeout = new TimeSpan(0, 0, 0, 0, ResponseDelayMs);
            DeviceInstance = new Selbera.Comm.Devices.RTC(settings);
            SetConfiguration();
            IsAvailable = true;
        }
    

        #region IInstrument Members
        public override Type InstrumentType
        {
            get
            {
                return typeof(iInstrumentApp.rtcInstrument);
            }
        }

        public override Image Image
        {
            get
            {
                // Uses the same image resource as iUTC.
                return Resources.iATC;
            }
        }
        /// <summary>
        /// Reads model, serial number and version. Unlike iLANTAFEN and iUTC, it has no test-mode
        /// branch and logs exceptions.
        /// </summary>
        public override bool Update()
        {
            try
            {
                Model = DeviceInstance.GetDevType().Result;
                SerialNumber = DeviceInstance.GetSerialNumber().Result;
                // A missing serial number ends the update as failed before the version is read.
                if (string.IsNullOrEmpty(SerialNumber) || SerialNumber.Length == 0)
                {
                    return false;
                }
                // Only a two-part, space-separated version reply is used; NUL characters are
                // removed and the second part is trimmed.
                string[] versions = DeviceInstance.GetVersion().Result.Split(new char[] { ' ' });
                if (versions.Length == 2)
                {
                    Version.Text = versions[1].Replace("\0", "").Trim();
                }
                DeviceInstance.Close();
                // Success here requires a non-empty version text, whatever the serial number is.
                if (!string.IsNullOrEmpty(Version.Text) && Version.Text.Length > 0)
                {
                    return true;
                }
                else
                {

                    return false;
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
            finally
            {
                // The finally block closes the connection on every exit, including the early
                // return and the catch, so on the success path Close runs twice.
                DeviceInstance.Close();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Closes the connection before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }

        #endregion

        #region IInstrument Members

        /// <summary>
        /// Unlike the other two wrappers, a failing close is logged and reported as false.
        /// </summary>
        public bool Close()
        {
            try
            {
                DeviceInstance.Close();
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
        /// Copies the request timeout, receive idle timeout and retry count into the device Policy;
        /// the constructors call it once DeviceInstance is set.
        /// </summary>
        public void SetConfiguration()
        {
            DeviceInstance.Policy.RequestTimeOut = this.RequestDelauMs;
            DeviceInstance.Policy.ReceiveIdleTimeOut = this.ReceiveDelayMs;
            DeviceInstance.Policy.TryCount = this.TryCount;
        }

        #endregion
        public bool IsVersionOver0016()
        {
            //ATCU软件版本检查是否属于iLand启用的版本
            bool isVersionOver16 = false;
            iResponse<iVersion> response = DeviceInstance.GetiVersion_Application();
            if (response.IsCorrect)
            {
                System.Version version16 = new System.Version("1.0.0.16");
                System.Version currentAppVersion = new System.Version(response.Result.MajorVersion, response.Result.MinorVersion,
                                                                  response.Result.BuildNumber, response.Result.Revision);
                if (currentAppVersion >= version16)
                {
                    return true;
                }
                return isVersionOver16;
            }
            return isVersionOver16;
        }

        /// <summary>
        /// Runs a count query with the conditions, then fetches headers (0, count) with the same
        /// conditions.
        /// </summary>
        public  List<DIInstrumentHeader> GetQueryInstruments(DIInstrumentSearchCandition DUTConditions)
        {
            int dutRecordCount = 0;   //DUT数量
            List<DIInstrumentHeader> qureyDIList = new List<DIInstrumentHeader>();  //查询记录列表
            iResponse<int> instrumentCountResponse = DeviceInstance.GetInstrumentCount(DUTConditions);
            if (instrumentCountResponse.IsCorrect)
            {
                dutRecordCount = instrumentCountResponse.Result;
                if (dutRecordCount != 0)
                {
                    // Headers are requested from index 0 up to the count just returned.
                    iResponse<List<DIInstrumentHeader>> searchResponse = DeviceInstance.GetInstrumentHeaders(DUTConditions, 0, dutRecordCount);
                    if (searchResponse.IsCorrect)
                    {
                        qureyDIList = searchResponse.Result;
                        return qureyDIList;
                    }
                }
            }
            return qureyDIList;
        }

        /// <summary>
        /// Same count-then-fetch pattern for tasks matching the condition.
        /// </summary>
        public List<DITask> GetQueryTasks(DITaskSearchCandition condition)
        {
            int dutRecordCount = 0;   //DUT数量
            List<DITask> qureyTaskList = new List<DITask>();  //查询记录列表
            iResponse<int> taskCountResponse = DeviceInstance.GetTaskCount(condition);
            if (taskCountResponse.IsCorrect)
            {
                dutRecordCount = taskCountResponse.Result;
                if (dutRecordCount != 0)
                {
                    iResponse<List<DITask>> taskResponse = DeviceInstance.GetTaskHeaders(condition, 0, dutRecordCount);
                    if (taskResponse.IsCorrect)
                    {
                        qureyTaskList = taskResponse.Result;
                        return qureyTaskList;
                    }
                }
            }
            return qureyTaskList;
        }
        
        /// <summary>
        /// Same count-then-fetch pattern for results matching the condition.
        /// </summary>
        public List<DIResult> GetQueryResults(DIResultSearchCandition condition)
        {
            int resultCount = 0;   //Result数量
            List<DIResult> resultList = new List<DIResult>();  //查询记录列表
            iResponse<int> resultCountResponse = DeviceInstance.GetResultCount(condition);
            if (resultCountResponse.IsCorrect)
            {
                resultCount = resultCountResponse.Result;
                if (resultCount != 0)
                {
                    iResponse<List<DIResult>> searchResponse = DeviceInstance.GetResultHeaders(condition, 0, resultCount);
                    if (searchResponse.IsCorrect)
                    {
                        resultList = searchResponse.Result;
                        return resultList;
                    }
                }
            }
            return resultList;
        }
        
        /// <summary>
        /// Fetches the results tied to one instrument guid: first their count, then their headers
        /// from index 0.
        /// </summary>
        public List<DIResult> GetDUTResultsByGuild(string guid)
        {
            int resultCount = 0;   //Result数量
            List<DIResult> resultList = new List<DIResult>();  //查询记录列表
            iResponse<int> resultCountResponse = DeviceInstance.GetInstrumentResultCount(guid);
            if (resultCountResponse.IsCorrect)
            {
                resultCount = resultCountResponse.Result;
                if (resultCount != 0)
                {
                    iResponse<List<DIResult>> searchResponse = DeviceInstance.GetInstrumentResultHeaders(guid, 0, resultCount);
                    if (searchResponse.IsCorrect)
                    {
                        resultList = searchResponse.Result;
                        return resultList;
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Fetches the results tied to one task guid: first their count, then their headers from
        /// index 0.
        /// </summary>
        public List<DIResult> GetTaskResultByTaskGuild(string guid)
        {
            int resultCount = 0;   //Result数量
            List<DIResult> resultList = new List<DIResult>();  //查询记录列表
            iResponse<int> resultCountResponse = DeviceInstance.GetTaskResultCount(guid);
            if (resultCountResponse.IsCorrect)
            {
                resultCount = resultCountResponse.Result;
                if (resultCount != 0)
                {
                    iResponse<List<DIResult>> searchResponse = DeviceInstance.GetTaskResultHeaders(guid, 0, resultCount);
                    if (searchResponse.IsCorrect)
                    {
                        resultList = searchResponse.Result;
                        return resultList;
                    }
                }
            }
            return resultList;
        }


        /// <summary>
        /// Passes the fixed name "CONTrolcurve" and the guid to DelApplicationData and returns
        /// whether the reply was correct.
        /// </summary>
        public bool DeleteDataLogging(string guid)
        {
            iResponse response = DeviceInstance.DelApplicationData("CONTrolcurve", guid);
            return response.IsCorrect;

        }

        /// <summary>
        /// 判断当前设备是否为iRTC
        /// </summary>
        /// <param name="typeName">当前设备类型名称</param>
        /// <returns></returns>
        public bool IsNetwork(string typeName="RTC")
        {
            // The device matches when its version reply contains typeName, which defaults to
            // "RTC"; exceptions are logged and give false.
            try
            {
                iResponse<string> response = DeviceInstance.GetVersion();
                if (response.IsCorrect && response.Result.Contains(typeName))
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
    }
}
