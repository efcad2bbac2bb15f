/*
 * Wraps an HPC device object for the application: the constructors adopt or build the device
 * connection over USB, a socket or a supplied comm client, then push the global retry and timeout
 * values into its policy. Update reads the model, serial number and version, then closes the
 * device. The remaining methods page through tasks, calibration results and logger records in
 * fixed-size batches and wait on each device response in turn. Every operation goes through the
 * single DeviceInstance, so SetConfiguration has to run once that object exists and before any
 * query.
 */
using torlaRia.Main.Base;
using torlaRia.Properties;
using System;
using System.Collections.Generic;
using Selbera.Comm.Core;
using System.Threading;
using System.Net;
using Selbera.Comm.Devices.DataLogger;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.HPCTask;

namespace torlaRia.Main.Instrument
{
    public class iHPC : iInstrument, INetwork
    {
        /// <summary>
        /// Backing field for the device that every query, delete and close call is sent through.
        /// </summary>
        private HPC _DeviceInstance;
        public HPC DeviceInstance
        {
            get
            {
                return _DeviceInstance;
            }
            set
            {
                _DeviceInstance = value;
            }
        }

        /// <summary>
        /// 设备对应的软件实例类型
        /// </summary>
        public override System.Type InstrumentType
        {
            get
            {
                return typeof(iInstrumentApp.hpcInstrument);
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Resources.iHPC;
            }
        }

        /// <summary>
        /// This and the three delay properties below read GlobalParameters on every access. Their
        /// values reach the device only when SetConfiguration runs, so later global changes need
        /// another SetConfiguration call.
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
        /// USB path: takes an HPC object that already exists, then applies the policy values to it.
        /// </summary>
        public iHPC(int vid, int pid, HPC usbDevice) : base(vid, pid)
        {
            DeviceInstance = usbDevice;
            SetConfiguration();
            IsAvailable = true;
        }

        public iHPC(NetworkCommunicationSeting setting)
        {
            // IPAddress.Parse and int.Parse throw FormatException when the stored IP or port text
            // is malformed, so no device is created in that case.
            SocketCommSettings sconnect = new SocketCommSettings(IPAddress.Parse(setting.IP), int.Parse(setting.Port), true);
            // ResponseDelayMs is used here as a connect timeout in milliseconds; for example, 3000
            // gives a three-second TimeSpan.
            sconnect.SocketConnectTimeout = new TimeSpan(0, 0, 0, 0, ResponseDelayMs);

            DeviceInstance = new HPC(sconnect);
            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// Wraps a supplied comm client. Either of the two BLE settings types switches
        /// CommunicationInstance to BLE; any other settings type leaves it at the base value.
        /// </summary>
        public iHPC(ICommClient commInstance)
        {
            if (DeviceInstance == null)
            {
                DeviceInstance = new HPC(commInstance);
                if (commInstance.Settings is BLECommSettings || commInstance.Settings is BLEDCommSettings)
                    CommunicationInstance = CommunicationType.BLEType;
            }
            SetConfiguration();
            IsAvailable = true;
        }


        /// <summary>
        /// Copies the three global values into the device policy, so DeviceInstance must already be
        /// set.
        /// </summary>
        public void SetConfiguration()
        {
            DeviceInstance.Policy.RequestTimeOut = RequestDelauMs;
            DeviceInstance.Policy.ReceiveIdleTimeOut = ReceiveDelayMs;
            DeviceInstance.Policy.TryCount = TryCount;
        }

        public override bool Update()
        {
            // Test mode touches no hardware. The chained assignment gives Model, SerialNumber and
            // Version.Text the same name, "ConST810" under the zh-CHS UI culture and "ADT760"
            // otherwise.
            if (GlobalParameters.IsTestModel)//测试模式不判断
            {
                Model = SerialNumber = Version.Text = System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "zh-CHS" ? "ConST810" : "ADT760";
                return true;
            }
            Model = GetDevType();
            SerialNumber = DeviceInstance.GetSerialNumber().Result;
            // The version reply is split on spaces and used only when it has exactly two parts.
            // For example, "HPC 1.2.3\0" gives "1.2.3"; any other shape leaves Version.Text
            // unchanged.
            string[] version = DeviceInstance.GetVersion().Result.Split(' ');
            if (version.Length == 2)
                Version.Text = version[1].Replace("\0", "").Trim();
            // Closes the connection once identification is done; Open reopens it.
            DeviceInstance.Close();
            // Identification counts as successful if either the serial number or the version text
            // came back non-empty.
            if (SerialNumber.Length > 0 || Version.Text.Length > 0)
                return true;
            else
                return false;
        }

        private string GetDevType()
        {
            // The & binds tighter than ||, so the reported model is kept when it contains "760" in
            // the ADT app or "810" in any other app. A mismatch falls through to the IDN check.
            string model = DeviceInstance.GetDevType().Result;
            bool IsAdtType = GlobalParameters.SoftwareAppType.Equals("ADT");
            if (model.Contains("760") & IsAdtType || model.Contains("810") && !IsAdtType)
            {
                return model;
            }
            else
            {
                string idn = DeviceInstance.IDN().Result;
                // "P27b" is tested inside the "P27" branch because any string containing "P27b"
                // also contains "P27"; the order picks the most specific name first.
                if (idn.Contains("P27"))
                {
                    if (idn.Contains("P27b"))
                        return IsAdtType ? "Telveria760S" : "ConST810A-E";//P27b表示带防爆型号设备
                    return IsAdtType ? "Telveria760A" : "ConST810A";//P27表示760不带接口设备
                }
                else
                    return IsAdtType ? "Telveria760" : "ConST810";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Closes the device before the base class disposes its own resources.
            Close();
            base.Dispose(disposing);
        }

        public bool Close()
        {
            // Errors during close are swallowed, so the method reports true even if the device
            // failed to close.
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
        /// 获取任务数
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool GetTaskCount(out int count)
        {
            // Returns true only for a positive count; zero still sets count but returns false.
            count = DeviceInstance.GetTaskCount().Result;
            if (count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 查询任务概要
        /// </summary>
        /// <returns></returns>
        public List<DITaskHeader> GetTasksHeader()
        {
            // Headers are requested 10 at a time. For count 25, aQuery is 3 and four requests go
            // out at offsets 0, 10, 20 and 30. For count 10 or less, including 0, one request at
            // offset 0 is made.
            int count = DeviceInstance.GetTaskCount().Result;
            List<DITaskHeader> dITaskHeaders = new List<DITaskHeader>();
            int aQuery = 0;
            if (count > 10)
            {
                aQuery = count / 10 + 1;
            }
            for (int i = 0; i < aQuery + 1; i++)
            {
                dITaskHeaders.AddRange(DeviceInstance.GetTaskHeader((uint)(i * 10), (ushort)10).Result);//偏移量
            }

            return dITaskHeaders;
        }

        /// <summary>
        /// 获取仪表默认配置
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        public DIInstrument GetTaskInstrument(Guid instrumentId)
        {
            try
            {
                // Any failure, including a faulted response, is turned into null.
                return DeviceInstance.GetTaskInstrument(instrumentId).Result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取任务仪表校准结果数量
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        public int GetInstrumentResultCount(Guid instrumentId)
        {
            try
            {
                int count = DeviceInstance.GetTaskInstrumentResultCount(instrumentId).Result;
                return count;
            }
            catch
            {
                // -1 marks a failed query, so callers can tell it apart from a real count of zero.
                return -1;
            }
        }

        /// <summary>
        /// 获取任务仪表校准探结果概要
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        public List<DITestResultInfoHeader> GetInstrumentResultHeader(Guid instrumentId)
        {
            List<DITestResultInfoHeader> results = new List<DITestResultInfoHeader>();
            // Full pages of 10 are fetched first, then the remainder. For count 23 that is 10 at
            // offset 0, 10 at offset 10, then 3 at offset 20. A count of exactly 10 is not above
            // 10, so it becomes a single request of 10, and 0 sends nothing.
            int count = DeviceInstance.GetTaskInstrumentResultCount(instrumentId).Result;
            int aQuery = 0;
            int bQuery = count;
            if (count > 10)
            {
                aQuery = (count / 10);
                bQuery = count - aQuery * 10;
            }
            for (int i = 0; i < aQuery; i++)
            {
                results.AddRange(DeviceInstance.GetTaskInstrumentResultHeader(instrumentId, (uint)(i * 10), (ushort)10).Result);
            }
            if (bQuery > 0)
            {
                results.AddRange(DeviceInstance.GetTaskInstrumentResultHeader(instrumentId, (uint)(aQuery * 10), (ushort)bQuery).Result);
            }
            return results;
        }

        /// <summary>
        /// 获取校准结果
        /// </summary>
        /// <param name="resultId"></param>
        /// <returns></returns>
        public DITestResultInfo GetInstrumentResult(Guid resultId)
        {
            return DeviceInstance.GetTaskAResult(resultId).Result;
        }

        /// <summary>
        /// 获取仪表校准结果
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        public List<DITestResultInfo> GetInstrumentResults(Guid instrumentId)
        {
            int count = DeviceInstance.GetTaskInstrumentResultCount(instrumentId).Result;
            List<DITestResultInfo> difs = new List<DITestResultInfo>();
            // Results are fetched one request per index from 0 to count−1, so a zero or negative
            // count yields an empty list.
            if (count > 0)
            {
                for (uint i = 0; i < count; i++)
                {
                    difs.Add(DeviceInstance.GetTaskInstrumentResult(instrumentId, i).Result);
                }
            }
            return difs;
        }

        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="instrumentIds"></param>
        /// <returns></returns>
        public bool DeleteInstruments(List<Guid> instrumentIds)
        {
            // The device reply is not inspected; this and the following delete methods return true
            // whenever the call does not throw.
            DeviceInstance.DeleteTaskInstruments(instrumentIds);
            return true;
        }

        /// <summary>
        /// 删除结果
        /// </summary>
        /// <param name="resultIds"></param>
        /// <returns></returns>
        public bool DeleteResults(List<Guid> resultIds)
        {
            DeviceInstance.DeleteTaskResults(resultIds);
            return true;
        }

        /// <summary>
        /// 删除所有任务
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllInstruments()
        {
            DeviceInstance.DeleteAllInstruments();
            return true;
        }

        /// <summary>
        /// 删除所有任务结果
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllResults()
        {
            DeviceInstance.DeleteAllResult();
            return true;
        }

        /// <summary>
        /// 删除任务的结果
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        public bool DeleteThisResults(Guid instrumentId)
        {
            // Clears the results stored under one task instrument rather than removing the
            // instrument itself.
            DeviceInstance.ClearTaskResults(instrumentId);
            return true;
        }

        /// <summary>
        /// 获取记录仪采集数量
        /// </summary>
        /// <returns></returns>
        public int GetDataLoggerCount()
        {
            return DeviceInstance.GetDataLoggerCount().Result;
        }

        /// <summary>
        /// 查询记录仪概要简要信息
        /// </summary>
        /// <returns></returns>
        public List<LoggerSqliteBriefInfo> GetDataLoggerBriefInfo(int count)
        {
            // Same paging scheme with batches of 5. For count 12 that is 5 at offset 0, 5 at
            // offset 5, then 2 at offset 10; a count of 0 sends no request.
            int aQuery = 0;
            uint bQuery = (uint)count;
            if (count > 5)
            {
                aQuery = count / 5;
                bQuery = (uint)(count - aQuery * 5);
            }
            List<LoggerSqliteBriefInfo> loggerSqliteBriefInfos = new List<LoggerSqliteBriefInfo>();
            for (int i = 0; i < aQuery; i++)
            {
                loggerSqliteBriefInfos.AddRange(DeviceInstance.GetDataLoggerBriefInfo(i * 5, 5).Result);
            }
            if (bQuery != 0)
            {
                loggerSqliteBriefInfos.AddRange(DeviceInstance.GetDataLoggerBriefInfo(aQuery * 5, bQuery).Result);
            }
            return loggerSqliteBriefInfos;
        }

        /// <summary>
        /// 获取记录仪配置信息
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public LoggerInfo GetDataLoggerInfo(Guid guid)
        {
            return DeviceInstance.GetDataLoggerInfo(guid).Result;
        }

        /// <summary>
        /// 获取记录仪数据
        /// </summary>
        /// <param name="loggerGuid"></param>
        /// <returns></returns>
        public float[] GetDataLoggerDatas(Guid loggerGuid, int dataBytesLength)
        {
            //总数据字节/每次数据字节
            float[] floats = new float[dataBytesLength / 4];
            // The device returns the float array directly rather than through a response's Result,
            // and that array replaces the one allocated above.
            floats = DeviceInstance.GetDataLoggerDatas(loggerGuid, dataBytesLength);
            return floats;
        }

        /// <summary>
        /// 数据记录仪统计信息
        /// </summary>
        /// <param name="loggerGuid"></param>
        /// <returns></returns>
        public StatisticsDataToSave GetStatisticsData(Guid loggerGuid)
        {
            return DeviceInstance.GetSTATistical(loggerGuid).Result;
        }

        /// <summary>
        /// 从设备删除记录仪
        /// </summary>
        /// <param name="loggerGuid"></param>
        /// <returns></returns>
        public bool DeleteDatalogger(Guid loggerGuid)
        {
            // Unlike the task deletes, this reports the device's own success flag.
            return DeviceInstance.DeleteDataLogger(loggerGuid).IsCorrect;
        }

        /// <summary>
        /// 从设备删除仪表所有记录仪记录
        /// </summary>
        public void DeleteAllDataLogger()
        {
            DeviceInstance.DeleteAllDataLoggers();
        }

        /// <summary>
        /// 查询任务
        /// </summary>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public List<DIInstrumentBriefInfo> GetQueryInstrument(DIQueryInstumentConditions conditions)
        {
            int aQuery = DeviceInstance.GetQueryTaskCount(conditions).Result;
            // A positive LatestCount caps how many matches are fetched; 0 or below fetches every
            // match.
            if (conditions.LatestCount > 0)
            {
                aQuery = aQuery > conditions.LatestCount ? conditions.LatestCount : aQuery;
            }
            int ab = 0;
            int bQuery = aQuery;
            // Pages of 25. For example, 60 matches with LatestCount 30 becomes 30, fetched as 25
            // at offset 0 and then 5 at offset 25. Without the cap, 60 becomes two pages of 25 and
            // then 10 at offset 50.
            if (aQuery > 25)
            {
                ab = aQuery / 25;
                bQuery = aQuery - ab * 25;
            }

            List<DIInstrumentBriefInfo> diIns = new List<DIInstrumentBriefInfo>();
            for (int i = 0; i < ab; i++)
            {
                diIns.AddRange(DeviceInstance.GetQueryTaskBriefInfo(conditions, i * 25, 25).Result);
            }
            if (bQuery > 0)
            {
                diIns.AddRange(DeviceInstance.GetQueryTaskBriefInfo(conditions, ab * 25, bQuery).Result);
            }
            return diIns;
        }

        /// <summary>
        /// 查询校准结果
        /// </summary>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public List<DIResultBriefInfo> GetQueryResult(DIQueryResultConditions conditions)
        {

            int aQuery = DeviceInstance.GetQueryResultCount(conditions).Result;
            if (conditions.LatestCount > 0)
            {
                aQuery = aQuery > conditions.LatestCount ? conditions.LatestCount : aQuery;
            }
            int ab = 0;
            int bQuery = aQuery;
            // Same scheme with pages of 20. For example, 45 results become 20 at 0, 20 at 20 and 5
            // at 40, while exactly 20 results become a single request of 20.
            if (aQuery > 20)
            {
                ab = aQuery / 20;
                bQuery = aQuery - ab * 20;
            }

            List<DIResultBriefInfo> diIns = new List<DIResultBriefInfo>();
            for (int i = 0; i < ab; i++)
            {
                diIns.AddRange(DeviceInstance.GetQueryResultBriefInfo(conditions, i * 20, 20).Result);
            }
            if (bQuery > 0)
            {
                diIns.AddRange(DeviceInstance.GetQueryResultBriefInfo(conditions, ab * 20, bQuery).Result);
            }
            return diIns;
        }

        /// <summary>
        /// Probes the connection by asking for the version string. It is true only when the reply
        /// is marked correct and contains typeName; any exception is logged and gives false.
        /// </summary>
        public bool IsNetwork(string typeName = "HPC")
        {
            try
            {
                iResponse<string> result = DeviceInstance.GetVersion();
                if (result.IsCorrect && result.Result.Contains(typeName))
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
