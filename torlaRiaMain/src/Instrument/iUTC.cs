using System;
using System.Collections.Generic;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.LANTAFEN;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition;
using Selbera.Comm.Core;
using System.Net;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITasks;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using torlaRia.Main.Instrument.iInstrumentApp;
using System.Drawing;
using torlaRia.Properties;
using torlaRia.Main.Base;
using Selbera.Comm.Utilities;

namespace torlaRia.Main.Instrument
{
    public class iUTC : iInstrument, INetwork
    {
        /// <summary>
        /// Device connection shared by all calls; set once by a constructor.
        /// </summary>
        private Selbera.Comm.Devices.UTC _DeviceInstance;
        public Selbera.Comm.Devices.UTC DeviceInstance
        {
            get { return _DeviceInstance; }
            set { _DeviceInstance = value; }
        }

        #region Constructor
        
        public override Type InstrumentType
        {
            get
            {
                return typeof(iInstrumentApp.UTCInstrument);
            }
        }
        
        /// <summary>
        /// Uses the same image resource as iRTC.
        /// </summary>
        public override Image Image
        {
            get
            {
                return Resources.iATC;
            }
        }
        /// <summary>
        /// This and the next three properties are read from GlobalParameters on each access; they
        /// reach the device only through SetConfiguration.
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
        public iUTC(int vid, int pid, UTC usbDevice)
            : base(vid, pid)
        {
            DeviceInstance = usbDevice;
            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// Network path: the parse calls throw on a malformed IP or port, and ResponseDelayMs
        /// becomes the connect timeout in milliseconds.
        /// </summary>
        public iUTC(NetworkCommunicationSeting setting)
        {
            SocketCommSettings settings = new SocketCommSettings(IPAddress.Parse(setting.IP), int.Parse(setting.Port), true);
            settings.SocketConnectTimeout = new TimeSpan(0, 0, 0, 0, ResponseDelayMs);
            DeviceInstance = new UTC(settings);
            SetConfiguration();
            IsAvailable = true;
        }
        #endregion

        /// <summary>
        /// Fills Model, SerialNumber and Version.Text and reports whether the device returned
        /// anything usable.
        /// </summary>
        public override bool Update()
        {
            // In test mode no device call is made, and one fixed string chosen by the UI culture
            // fills all three fields.
            if (GlobalParameters.IsTestModel)
            {
                //test
                switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
                {
                    case "zh-CHS":
                        SerialNumber = Model = Version.Text = "ConST660";
                        break;
                    default:
                    // The "en" label shares the default branch, so every culture other than
                    // "zh-CHS" gets the same string.
                    case "en":
                        SerialNumber = Model = Version.Text = "ADTxxx";
                        break;
                }
                return true;
            }
            else
            {
                try
                {
                    Model = DeviceInstance.GetDevType().Result;
                    SerialNumber = DeviceInstance.GetSerialNumber().Result;
                    // Only a two-part, space-separated version reply is used; NUL characters are
                    // removed and the second part is trimmed.
                    string[] versions = DeviceInstance.GetVersion().Result.Split(new char[] { ' ' });
                    if (versions.Length == 2)
                        Version.Text = versions[1].Replace("\0", "").Trim();
                    DeviceInstance.Close();
                    // Either a non-empty serial number or a non-empty version counts as success.
                    if (SerialNumber.Length > 0 || Version.Text.Length > 0)
                        return true;
                    else
                        return false;
                }
                catch
                {
                    // Any exception, including a null result being split, gives false without
                    // logging.
                    return false;
                }
            }
        }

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
        /// Errors from closing are swallowed, so this returns true on every path.
        /// </summary>
        public bool Close()
        {
            try
            {
                DeviceInstance.Close();
            }
            catch { }
            return true;
        }

        public bool Open()
        {
            return DeviceInstance.Open();
        }
        /// <summary>
        /// Copies the request timeout, receive idle timeout and retry count into the device Policy;
        /// the constructors call it after DeviceInstance is assigned.
        /// </summary>
        public void SetConfiguration()
        {
            DeviceInstance.Policy.RequestTimeOut = this.RequestDelauMs;
            DeviceInstance.Policy.ReceiveIdleTimeOut = this.ReceiveDelayMs;
            DeviceInstance.Policy.TryCount = this.TryCount;
        }
        #endregion

        /// <summary>
        /// A failed version query gives false; otherwise the four reported parts form a
        /// System.Version.
        /// </summary>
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
        /// Counts the instruments matching the conditions, then fetches headers (0, count) with the
        /// same conditions.
        /// </summary>
        public List<DIInstrumentHeader> GetQueryInstruments(DIInstrumentSearchCandition DUTConditions)
        {
            int dutRecordCount = 0;   //DUT数量
            List<DIInstrumentHeader> qureyDIList = new List<DIInstrumentHeader>();  //查询记录列表
            iResponse<int> instrumentCountResponse = DeviceInstance.GetInstrumentCount(DUTConditions);
            if (instrumentCountResponse.IsCorrect)
            {
                dutRecordCount = instrumentCountResponse.Result;
                if (dutRecordCount != 0)
                {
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
        /// Same count-then-fetch pattern for tasks.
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
        /// Same count-then-fetch pattern for results.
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
        /// Counts the results for one instrument guid, then fetches that many headers from index 0.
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
        /// Counts the results for one task guid, then fetches that many headers from index 0.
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
        /// 判断当前设备是否为iUTC
        /// </summary>
        /// <param name="typeName">当前设备类型名称</param>
        /// <returns></returns>
        public bool IsNetwork(string typeName="UTC")
        {
            // The device matches when its version reply contains typeName, which defaults to
            // "UTC"; exceptions are logged and give false.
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
