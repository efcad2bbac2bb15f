/*
 * Sends SCPI-style text commands to a PCB device to manage stored instrument programs, test tasks,
 * results, sensors, debug application data, the HART channel and mass memory. Nearly every public
 * method only builds a command string and passes it to OnExecute, OnExecuteCheckError,
 * InnerGetInt32 or InnerGetString; the HART search and connect methods call ExetuteNonQuery
 * instead. Objects sent to the device are encoded as protobuf-net bytes and then Base64 for the
 * ADD commands. Search conditions are sent as JSON inside double quotes. Structured replies are
 * parsed by AnalyseReturnValue into the requested type. GetHartDevices runs its own retry loop
 * driven by RetryCount and RetryTimeSpan, and on devices without ECHO support
 * GetHartDeviceProcessInfo calls GetHartDeviceProcess and SetHartDeviceProcess to switch the
 * selected process item before it reads the value.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Commander;
using Selbera.Comm.Devices.PCB.CommonData;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITasks;
using Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition;
using Selbera.Comm.Data.Common;
using System.IO;
using Selbera.Comm.Devices.Interface;
using Newtonsoft.Json;
using HartProcessItem = Selbera.Comm.Devices.PCB.Data.HartProcessItem;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Custom PCB基础设备类
    /// </summary>
    public partial class PCBBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable,
        ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        #region 持续测试获取程序
        /// <summary>
        /// 根据ID进行获得程序对象
        /// </summary>
        /// <returns></returns>
        public iResponse<DIInstrument> GetInstrument(string guid)
        {
            // The guid is inserted unquoted after the query, and GetTaskData parses the reply into
            // a DIInstrument through AnalyseReturnValue.
            string cmd = string.Format("TASK:INSTrument:INFo? {0}", guid);
            return GetTaskData<DIInstrument>(cmd);
        }

        /// <summary>
        /// 删除所有的持续测试程序
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteAllInstruments()
        {
            // The literal ALL takes the place of an id list and clears every stored instrument
            // program in one command; tasks and results use the same TASK:DELete form with a
            // different category word.
            string cmd = string.Format("TASK:DELete INSTrument,ALL");
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 删除指定ID的持续测试程序
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteInstruments(string[] guids)
        {
            // The ids are joined with commas and the whole list is quoted as one argument, so
            // ["a","b"] becomes TASK:DELete INSTrument,"a,b"; an empty array sends an empty quoted
            // list.
            string ids = string.Join(",", guids);
            string cmd = string.Format("TASK:DELete INSTrument,\"{0}\"", ids);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 增加持续测试程序
        /// </summary>
        /// <returns></returns>
        public iResponse AddInstrument(DIInstrument instrument)
        {
            // The program is encoded as protobuf bytes and then as Base64, so the binary data
            // travels inside a text command; Base64 output contains no commas or spaces that could
            // split the arguments.
            var buff = ObjectToProtobufBytes(instrument);
            var b64 = Convert.ToBase64String(buff);
            // The runtime type name goes before the payload, so a subclass of DIInstrument is
            // announced by its own class name; AddTask and AddResult send the payload alone.
            string cmd = "TASK:ADD:INSTrument " + instrument.GetType().Name + "," + b64;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取持续测试的结果实体数量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetInstrumentResultCount(string guid)
        {
            // Counts the results stored under one instrument program; together with
            // GetInstrumentResultHeaders, this lets a caller page through them by startIndex and
            // count.
            string cmd = string.Format("TASK:INSTrument:RESult:COUNt? {0}", guid);
            return InnerGetInt32(cmd);
        }

        /// <summary>
        /// 读取持续测试的结果实体
        /// </summary>
        /// <returns></returns>
        public iResponse<List<DIResult>> GetInstrumentResultHeaders(string guid, int startIndex, int count)
        {
            // startIndex and count are sent without checks, and the reply is parsed into a list of
            // DIResult.
            string cmd = string.Format("TASK:INSTrument:RESult:CATalog? {0},{1},{2}", guid, startIndex, count);
            return GetTaskData<List<DIResult>>(cmd);
        }

        /// <summary>
        /// Clears only the results of one instrument program, which itself stays stored; the guid
        /// is sent unquoted.
        /// </summary>
        public iResponse DeleteInstrumentAllResult(string guid)
        {
            string cmd = string.Format("TASK:INSTrument:RESult:CLEAr {0}", guid);
            return OnExecuteCheckError(cmd);
        }
        #endregion  

        #region     常规测试获取程序
        /// <summary>
        /// 获得存储器中所有保单数量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetTaskCount()
        {
            // Counts every stored task with no filter; the overload below narrows the count by a
            // search condition.
            string cmd = "TASK:TEST:COUNt?";
            return InnerGetInt32(cmd);
        }

        /// <summary>
        /// 通过指定条件获得保单数量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetTaskCount(DITaskSearchCandition condition)
        {
            // Json.NET serializes the condition, and the JSON is placed between double quotes as
            // one argument; passing the same condition to GetTaskHeaders reads the entries that
            // were counted.
            string json = ObjectToJson(condition);
            string cmd = string.Format("TASK:TEST:SEARch:COUNt? \"{0}\"", json);
            return InnerGetInt32(cmd);
        }

        /// <summary>
        /// 根据ID获得测试模板对象
        /// </summary>
        /// <returns></returns>
        public iResponse<DITask> GetTask(String guid)
        {
            string cmd = string.Format("TASK:TEST:INFo? {0}", guid);
            return GetTaskData<DITask>(cmd);
        }

        /// <summary>
        /// 获得存储器中的保单实体
        /// </summary>
        /// <returns></returns>
        public iResponse<List<DITask>> GetTaskHeaders(int startIndex, int count)
        {
            // Pages through all tasks without a filter, with the window given by startIndex and
            // count.
            string cmd = string.Format("TASK:TEST:CATalog? {0},{1}", startIndex, count);
            return GetTaskData<List<DITask>>(cmd);
        }

        /// <summary>
        /// 通过指定条件获得保单实体
        /// </summary>
        /// <returns></returns>
        public iResponse<List<DITask>> GetTaskHeaders(DITaskSearchCandition condition, int startIndex, int count)
        {
            string json = ObjectToJson(condition);
            // Uses the same quoted JSON argument as the count query, followed by the two paging
            // arguments.
            string cmd = string.Format("TASK:TEST:SEARch:CATalog?  \"{0}\",{1},{2}", json, startIndex, count);
            return GetTaskData<List<DITask>>(cmd);
        }

        /// <summary>
        /// 删除所有的保单
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteAllTasks()
        {
            string cmd = string.Format("TASK:DELete TASK,ALL");
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 删除指定ID的保单
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteTasks(string[] guids)
        {
            // Builds the id list the same way as DeleteInstruments, with TASK as the category
            // word.
            string ids = string.Join(",", guids);
            string cmd = string.Format("TASK:DELete TASK,\"{0}\"", ids);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 增加保单（本参数是一个有结构的字符串，指定测试所需要的全部参数）
        /// </summary>
        /// <returns></returns>
        public iResponse AddTask(DITask task)
        {
            // Encoded like AddInstrument, but the Base64 payload is the only argument and no type
            // name is sent.
            var buff = ObjectToProtobufBytes(task);
            var b64 = Convert.ToBase64String(buff);
            string cmd = "TASK:ADD:TEST " + b64 ;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获得常规测试的结果实体数量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetTaskResultCount(string guid)
        {
            // Scoped to the results of the one task named by guid, while GetResultCount counts
            // results across all tasks and programs.
            string cmd = string.Format("TASK:TEST:RESult:COUNt? {0}", guid);
            return InnerGetInt32(cmd);
        }

        /// <summary>
        /// 读取常规测试的结果实体
        /// </summary>
        /// <returns></returns>
        public iResponse<List<DIResult>> GetTaskResultHeaders(string guid, int startIndex, int count)
        {
            string cmd = string.Format("TASK:TEST:RESult:CATalog? {0},{1},{2}", guid, startIndex, count);
            return GetTaskData<List<DIResult>>(cmd);
        }

        /// <summary>
        /// Clears the results of one task and leaves the task itself in place.
        /// </summary>
        public iResponse DeleteTaskAllResult(string guid)
        {
            string cmd = string.Format("TASK:TEST:RESult:CLEAr {0}", guid);
            return OnExecuteCheckError(cmd);
        }
        #endregion  

        #region 结果实体
        /// <summary>
        /// 获得所有的实体数量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetResultCount()
        {
            // Counts every stored result entity, whatever program or task it belongs to.
            string cmd = "TASK:RESult:COUNt?";
            return InnerGetInt32(cmd);
        }

        /// <summary>
        /// 通过指定条件获得实体数量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetResultCount(DIResultSearchCandition condition)
        {
            // The condition is a DIResultSearchCandition, serialized to quoted JSON in the same
            // way as the task search.
            string json = ObjectToJson(condition);
            string cmd = string.Format("TASK:RESult:SEARch:COUNt? \"{0}\"", json);
            return InnerGetInt32(cmd);
        }

        /// <summary>
        /// 读取实体
        /// </summary>
        /// <returns></returns>
        public iResponse<List<DIResult>> GetResultHeaders(int startIndex, int count)
        {
            // Pages through all results; startIndex and count are passed through unchanged.
            string cmd = string.Format("TASK:RESult:CATalog? {0},{1}", startIndex, count);
            return GetTaskData<List<DIResult>>(cmd);
        }

        /// <summary>
        /// 通过条件获得结果实体
        /// </summary>
        /// <returns></returns>
        public iResponse<List<DIResult>> GetResultHeaders(DIResultSearchCandition condition, int startIndex, int count)
        {
            string json = ObjectToJson(condition);
            // The quoted JSON condition comes first and the paging arguments follow it, as in the
            // task search catalog.
            string cmd = string.Format("TASK:RESult:SEARch:CATalog?  \"{0}\",{1},{2}", json, startIndex, count);
            return GetTaskData<List<DIResult>>(cmd);
        }

        /// <summary>
        /// 根据ID获得实体对象
        /// </summary>
        /// <returns></returns>
        public iResponse<DIResult> GetResult(String guid)
        {
            // Reads one result entity by guid and parses it into a DIResult.
            string cmd = string.Format("TASK:RESult:INFo? {0}", guid);
            return GetTaskData<DIResult>(cmd);
        }

        /// <summary>
        /// 删除所有的实体
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteAllResults()
        {
            string cmd = string.Format("TASK:DELete RESult,ALL");
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 删除指定ID的实体
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteResults(string[] guids)
        {
            // Ids are joined and quoted as in the other delete methods, with RESult as the
            // category word.
            string ids = string.Join(",", guids);
            string cmd = string.Format("TASK:DELete RESult,\"{0}\"", ids);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 增加实体
        /// </summary>
        /// <returns></returns>
        public iResponse AddResult(DIResult result)
        {
            // Uses the same protobuf-then-Base64 encoding as AddTask, with no type name.
            var buff = ObjectToProtobufBytes(result);
            var b64 = Convert.ToBase64String(buff);
            string cmd = "TASK:ADD:RESult " + b64;
            return OnExecuteCheckError(cmd);
        }
        #endregion 

        #region 私有方法
        /// <summary>
        /// Shared helper for queries whose reply is a structured object; it passes
        /// AnalyseReturnValue as the parser, so the reply becomes a T. Instrument, task, result and
        /// some sensor queries use it.
        /// </summary>
        protected iResponse<T> GetTaskData<T>(string cmd) where T : class
        {
            var response = OnExecute<T>(AnalyseReturnValue, cmd);
            return response;
        }

        protected static byte[] ObjectToProtobufBytes(object obj)
        {
            // Serializes with protobuf-net into a MemoryStream that the using block disposes once
            // the bytes have been copied out.
            using (var oStreaming = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(oStreaming, obj);
                // The array is sized to the stream Length. After Serialize the position is at the
                // end, so the stream is rewound before the single Read copies the whole encoded
                // message.
                var ret = new byte[oStreaming.Length];
                oStreaming.Seek(0, System.IO.SeekOrigin.Begin);
                oStreaming.Read(ret, 0, ret.Length);
                return ret;
            }
        }

        protected static string ObjectToJson(object obj)
        {
            // Uses Json.NET with default settings; the result is embedded in the SEARch commands
            // exactly as produced.
            string json = JsonConvert.SerializeObject(obj);
            return json;
        }

        protected static T JsonToObject<T>(string jsonString) where T : class
        {
            JsonSerializer serializer = new JsonSerializer();
            StringReader stream = new StringReader(jsonString);
            // The as-cast returns null when the deserialized object is not a T, and a JSON null
            // also yields null, so callers must handle null.
            var _temp = serializer.Deserialize(new JsonTextReader(stream), typeof(T));
            return _temp as T;
        }
        #endregion
        #region 存储器传感器管理
        public iResponse<string> GetSensorCount(SenorTypes senorType)
        {
            // The enum value is written by its name, and the count comes back as the raw reply
            // string instead of being parsed to an int.
            string cmd = string.Format("SENSor:COUNt? {0}", senorType);
            return InnerGetString(cmd);
        }
        public iResponse<List<Sensor>> GetSensorHeaderInformation(SenorTypes sensorType, int offset, int count)
        {
            // offset and count select a window of sensors of one type, and the reply is parsed
            // into a list of Sensor.
            string cmd = string.Format("SENSor:CATalog? {0},{1},{2}", sensorType, offset, count);
            return OnExecute<List<Sensor>>(AnalyseReturnValue, cmd);
        }
        /// <summary>
        /// 通过传感器名称来获得传感器详细信息
        /// </summary>
        public iResponse<Sensor> GetSensorInformationByName(string SensorName)
        {
            // The name is quoted so that spaces or commas stay inside one argument;
            // GetSensorInformationById sends the same query with the id left bare.
            string cmd = string.Format("SENSor:INFormations? \"{0}\"", SensorName);
            return OnExecute<Sensor>(AnalyseReturnValue, cmd);
        }
        /// <summary>
        /// 通过传感器ID来获得传感器详细信息
        /// </summary>
        public iResponse<Sensor> GetSensorInformationById(string SensorId)
        {
            string cmd = string.Format("SENSor:INFormations? {0}", SensorId);
            return OnExecute<Sensor>(AnalyseReturnValue, cmd);
        }

        public iResponse<TemperatureSensorInfo> GetSensorInfo(string guid)
        {
            // Sends the same quoted query as the by-name lookup, but parses the reply as
            // TemperatureSensorInfo through GetTaskData.
            string cmd = string.Format("SENSor:INFormations? \"{0}\"", guid);
            return GetTaskData<TemperatureSensorInfo>(cmd);
        }

        public iResponse NewSensor(SenorTypes sensorType, string sensorBase64)
        {
            // sensorBase64 must already be encoded by the caller; it is only wrapped in quotes
            // after the sensor type name.
            string cmd = string.Format("SENSor:SETSensorinfo:ADD {0},\"{1}\"", sensorType, sensorBase64);
            return OnExecuteCheckError(cmd);
        }

        public iResponse UpDateSensor(SenorTypes sensorType, string sensorBase64)
        {
            // Uses the same argument layout as NewSensor, with UPDate in place of ADD.
            string cmd = string.Format("SENSor:SETSensorinfo:UPDate {0},\"{1}\"", sensorType, sensorBase64);
            return OnExecuteCheckError(cmd);
        }

        public iResponse DelSensor(SenorTypes sensorType, int[] sensorIds)
        {
            // sensorIds must hold at least one id. The loop leaves a trailing comma that Substring
            // removes, so [3,7] gives "3,7". An empty array leaves an empty string, and
            // Substring(0, -1) throws ArgumentOutOfRangeException before anything is sent.
            var ids_str = string.Empty;
            foreach (int i in sensorIds)
            {
                ids_str += i.ToString() + ",";
            }
            ids_str = ids_str.Substring(0, ids_str.Length - 1);
            string cmd = string.Format("SENSor:Delete {0},\"{1}\"", sensorType, ids_str);
            return OnExecuteCheckError(cmd);
        }

        public iResponse<string> SearchSensor(SenorTypes senortype, string condition)
        {
            // The condition string is inserted unquoted after the type name, so the caller
            // supplies it already formatted, and the reply comes back as a raw string.
            string cmd = string.Format("SENSor:SEARch? {0},{1}", senortype, condition);
            return InnerGetString(cmd);
        }
        #endregion
        #region 内置标卡管理
        public iResponse<string> GetInnerSensorSerialNumber()
        {
            // Reads the serial number of the built-in sensor as a raw string.
            string cmd = "SENSor:INNer:SENSorinfo:SN?";
            return InnerGetString(cmd);
        }
        public iResponse<string> SetInnerSensorSerialNumber(string sn)
        {
            string cmd = string.Format("SENSor:INNer:SENSorinfo:SN {0}", sn);
            // This set command goes through InnerGetString, so the caller receives whatever reply
            // string the device returns.
            return InnerGetString(cmd);
        }

        #endregion
        #region 内置传感器信息管理
        /// <summary>
        /// 增加传感器
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sensorInfo"></param>
        /// <returns></returns>
        public iResponse SensorInfoAdd(string type, Selbera.Comm.Devices.PCB.Data.TemperatureSensorInfo sensorInfo)
        {
            string temperatureSerializeString = string.Empty;
            ushort sum = 0;
            // SerializeTemperatureSensorInfo returns the text form through its out parameter, and
            // that string is the only part placed into the quoted command argument.
            byte[] srcBytes = Selbera.Comm.Devices.PCB.Data.TemperatureSensorInfo.SerializeTemperatureSensorInfo(sensorInfo, out temperatureSerializeString, out sum);
            // type is a string here and is inserted as given, while SensorInfoUpdate takes a
            // SensorType enum that is written by its name.
            string cmd = string.Format("SENSor:SETSensorinfo:ADD {0},\"{1}\"", type.ToString(),temperatureSerializeString);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 删除传感器
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public iResponse SensorInfoDelete(string ids)
        {
            // ids is one preformatted string, quoted as a whole, and no sensor type is sent,
            // unlike DelSensor.
            string cmd = string.Format("SENSor:Delete \"{0}\"", ids);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 更新传感器
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sensorInfo"></param>
        /// <returns></returns>
        public iResponse SensorInfoUpdate(SensorType type, TemperatureSensorInfo sensorInfo)
        {
            string temperatureSerializeString = string.Empty;
            ushort sum = 0;
            // Encodes the sensor the same way as SensorInfoAdd and sends the out string as the
            // quoted argument of UPDate.
            byte[] srcBytes = TemperatureSensorInfo.SerializeTemperatureSensorInfo(sensorInfo, out temperatureSerializeString, out sum);
            string cmd = string.Format("SENSor:SETSensorinfo:UPDate {0},\"{1}\"",type.ToString(), temperatureSerializeString);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<List<SensorHeader>> GetSensorHeaders(Selbera.Comm.Devices.PCB.Data.SearchCondition condition)
        {
            string value = string.Empty;
            ushort sum = 0;
            // SearchCondition.Serialize writes the condition into value through an out parameter;
            // only that string goes into the quoted SEARch? argument, and the reply is parsed into
            // a list of SensorHeader.
            Selbera.Comm.Devices.PCB.Data.SearchCondition.Serialize(condition, out value, out sum);
            string cmd = string.Format("SENSor:SEARch? \"{0}\"", value);
            return GetTaskData<List<SensorHeader>>(cmd);
        }
        #endregion

        #region 外部参考传感器管理

        public iResponse<Selbera.Comm.Devices.PCB.Data.ExternalSensorState> GetfExternalReferenceSensorAvailableState()
        {
            // Takes no arguments; the reply is parsed directly into an ExternalSensorState.
            string cmd = "SENSor:REF:AVAilable?";
            return this.OnExecute<Selbera.Comm.Devices.PCB.Data.ExternalSensorState>(this.AnalyseReturnValue, cmd);
        }

        public iResponse<Selbera.Comm.Devices.PCB.Data.TemperatureSensorInfoData> GetExternalReferenceSensorInfo()
        {
            string cmd = "SENSor:REF:SENSorinfo?";
            // Reads the external reference sensor's data, which is parsed into
            // TemperatureSensorInfoData.
            return this.OnExecute<Selbera.Comm.Devices.PCB.Data.TemperatureSensorInfoData>(this.AnalyseReturnValue, cmd);
        }
        #endregion

        #region  调试结果数据管理

        /// <summary>
        /// 获取结果数据， 字段app为程序的模式
        /// </summary>
        /// <param name="app"></param>
        /// <returns></returns>
        public iResponse<int> GetApplicationDataCount(string app)
        {
            // app selects the application mode whose records are counted; the index in
            // GetApplicationData and DelApplicationData addresses one of those records.
            string cmd = string.Format("APPLication:DATas:COUNt? {0}", app);
            return this.OnExecute<int>(this.AnalyseReturnValue, cmd);
        }
        public iResponse<string> GetApplicationData(string app, int index)
        {
            string cmd = string.Format("APPLication:DATas:DATa? {0},{1}", app, index);
            // Returns one record as the raw reply string, with index inserted after the mode.
            return this.InnerGetString(cmd);
        }
        public iResponse DelApplicationData(string app, string index)
        {
            // The index is taken as a string and inserted unquoted, so the caller controls its
            // exact text.
            string cmd = string.Format("APPLication:DATas:DELete {0},{1}", app, index);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取来自外部数据文件的诊断结果记录文件长度
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public iResponse<int> GetApplicationDataLength(string path)
        {
            // The file path is quoted so that separators or spaces stay in one argument; the reply
            // length is parsed as an int.
            string cmd = string.Format("APPLication:DATas:DIAGnosis:RESult:LENGth? \"{0}\"", path);
            return this.OnExecute<int>(this.AnalyseReturnValue, cmd);
        }

        /// <summary>
        /// 获取来自外部数据文件的诊断结果记录文件数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public iResponse<Selbera.Comm.Devices.PCB.Data.Sensor> GetApplicationDatas(string path, int index, int count)
        {
            // Reads count items starting at index from the same quoted path, typically after
            // GetApplicationDataLength gives the size; the reply is parsed as a Sensor.
            string cmd = string.Format("APPLication:DATas:DIAGnosis:RESult:DATa? \"{0}\",{1},{2}", path, index, count);
            return this.OnExecute<Selbera.Comm.Devices.PCB.Data.Sensor>(this.AnalyseReturnValue, cmd);
        }
        #endregion

        #region HART通讯信道适配管理

        /// <summary>
        /// 发起HART设备寻找命令
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SearchHart(Selbera.Comm.Devices.PCB.Data.SearchState state)
        {
            List<iResult> results = new List<iResult>();
            // Sends the state by its enum name directly through ExetuteNonQuery instead of
            // OnExecuteCheckError, and the single iResult becomes the response content.
            iResult result = ExetuteNonQuery("HART:SEARCH " + state.ToString());
            results.Add(result);

            return new iResponse(results);
        }
        /// <summary>
        /// 获取在线HART设备地址列表。
        /// </summary>
        /// <returns></returns>
        public iResponse<List<int>> GetHartDevices()
        {
            // results collects the iResult of every attempt, so the final response carries all
            // exchanges; i counts the attempts.
            List<iResult> results = new List<iResult>();
            iErrorCode errcode = default(iErrorCode);

            int i = 0;
            string[] detectResult = new string[] { };
            string cmd = "HART:DEVICES?";
            while (true)
            {
                var result = this.Execute(cmd);
                results.Add(result);
                // NUL, CR and LF are stripped, then the reply is split on ';'. The first field is
                // the device count and each later field starts with an address, so "2;5,a;7,b"
                // gives count 2 and addresses 5 and 7.
                detectResult = result.GetResultString().Replace("\0", "").Replace("\r", "").Replace("\n", "").Split(';');
                if (detectResult.Length < 1)
                    errcode = iErrorCode.Fault2001;

                double count = double.NaN;
                if (iAnalyzer.ICStringToDouble(detectResult[0], out count))
                {
                    // A count of zero ends the loop at once with an empty address list and no
                    // retry.
                    if (count.Equals(0))
                        return new iResponse<List<int>>(results, new List<int>());
                    else
                    {
                        // Fewer entries than the count is a failure that leads to a retry; extra
                        // entries pass this check, and every entry after the first is parsed.
                        if (detectResult.Length - 1 < count)
                            errcode = iErrorCode.Fault2001;
                        else
                        {
                            List<int> address = new List<int>();
                            bool state = true;
                            for (int j = 1; j < detectResult.Length; j++)
                            {
                                // Only the first comma field is taken as the address. An entry
                                // with fewer than two fields or a non-integer address marks the
                                // whole reply as failed, but the loop goes on, so errcode keeps
                                // the last failure found.
                                string[] curData = detectResult[j].Split(',');
                                if (curData.Length < 2)
                                {
                                    state = false;
                                    errcode = iErrorCode.Fault2001;
                                }
                                else
                                {
                                    int curAddress = -1;
                                    if (!Int32.TryParse(curData[0], out curAddress))
                                    {
                                        state = false;
                                        errcode = iErrorCode.Fault3001;
                                    }
                                    else
                                        address.Add(curAddress);
                                }
                            }

                            // The addresses are returned only when every entry parsed; otherwise
                            // the partial list is dropped and the query is retried.
                            if (state)
                                return new iResponse<List<int>>(results, address);
                        }
                    }
                }
                else
                    errcode = iErrorCode.Fault3001;

                // There are up to RetryCount + 1 attempts with a sleep of RetryTimeSpan between
                // them; for example, RetryCount 2 gives three queries and two sleeps, with no
                // sleep after the last.
                i++;
                if (i > this.RetryCount)
                    break;
                else
                    System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            // Reached only after all attempts fail; the response carries every result and the
            // error code of the last failure.
            return new iResponse<List<int>>(results, errcode);
        }
        /// <summary>
        /// 进入在线HART设备进行格式转换。
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public iResponse ConnectHartDevice(int address)
        {
            List<iResult> results = new List<iResult>();
            // The address is written as a decimal integer, as returned by GetHartDevices, and sent
            // through ExetuteNonQuery like SearchHart.
            iResult result = ExetuteNonQuery("HART:CONnect " + address.ToString());
            results.Add(result);

            return new iResponse(results);
        }
        /// <summary>
        /// 查询当前是否进入通讯状态。
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> IsHartDeviceConnected()
        {
            string cmd = "HART:ONLDEVice:CONNected?";
            AnalyseReturnValueHandler<bool> anls = AnalyseReturnValue;
            iPolicy pliy = new iPolicy(4000, 50, 1, Policy.Eof);
            // Passes an explicit iPolicy, as every HART:ONLDEVice query in this file does, and
            // parses the reply into a bool.
            return OnExecute<bool>(anls, pliy, cmd);
        }
        /// <summary>
        /// 获取当前通讯HART设备信息。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHartDeviceInfo()
        {
            string cmd = "HART:ONLDEVice:INFO?";
            // Returns the reply as a string with no parsing handler; the sensor and output queries
            // below follow the same pattern.
            return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), cmd);
        }
        /// <summary>
        /// 获取当前通讯HART设备传感器类型、传感器数量信息
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHartDeviceSensorInfo()
        {
            string cmd = "HART:ONLDEVice:SENSor?";
            return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), cmd);
        }
        /// <summary>
        /// 获取当前通讯HART设备支持过程变量情况
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHartDeviceOutputInfo()
        {
            string cmd = "HART:ONLDEVice:OUTput?";
            return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), cmd);
        }
        /// <summary>
        /// 获取当前通讯HART设备所有设备信息。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHartDeviceAllInfo()
        {
            string cmd1 = "HART:ONLDEVice:INFO?";
            string cmd2 = "HART:ONLDEVice:SENSor?";
            string cmd3 = "HART:ONLDEVice:OUTput?";
            // Sends the three single-item queries in the order INFO, SENSor, OUTput under one
            // policy and returns them as a single string response.
            return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), cmd1, cmd2, cmd3);
        }

        /// <summary>
        /// 获取HART设备当前过程数据。
        /// </summary>
        public  iResponse<HartProcessItem> GetHartDeviceProcess()
        {
            string cmd = "HART:ONLDEVice:PROCess?";
            AnalyseReturnValueHandler<HartProcessItem> anls = AnalyseReturnValue;
            // The reply is parsed into a HartProcessItem, which GetHartDeviceProcessInfo compares
            // with the requested item.
            return OnExecute<HartProcessItem>(anls, new iPolicy(4000, 50, 1, Policy.Eof), cmd);
        }

        /// <summary>
        /// 设置HART设备当前过程数据。
        /// 设置之后，界面显示会自动跳动到相应的值。
        /// </summary>
        /// <param name="item"></param>
        public  iResponse SetHartDeviceProcess(HartProcessItem item)
        {
            // UnKnown is rejected before anything is sent, with Fault4000 and an empty result
            // list.
            if (item == HartProcessItem.UnKnown)
                return new iResponse<HartProcessItem>(new List<iResult>(), iErrorCode.Fault4000);

            string str = "";
            // Percent is sent as the symbol % and every other item by its enum name;
            // GetHartDeviceProcessInfo maps items the same way.
            if (item == HartProcessItem.Percent)
                str = "%";
            else
                str = item.ToString();

            string cmd = "HART:ONLDEVice:PROCess " + str;
            return this.OnExecuteCheckError(new iPolicy(4000, 50, 1, Policy.Eof), cmd);
        }

        /// <summary>
        /// 获取HART设备过程数据信息
        /// </summary>
        /// <returns></returns>
        public  iResponse<ValueAndUnit> GetHartDeviceProcessInfo(HartProcessItem item)
        {
            if (item == HartProcessItem.UnKnown)
                return new iResponse<ValueAndUnit>(new List<iResult>(), iErrorCode.Fault4000);
            else if (IsSupportECHO)
            {
                AnalyseReturnValueHandler<ValueAndUnit> anls = AnalyseReturnValue;
                string str = "";
                if (item == HartProcessItem.Percent)
                    str = "%";
                else
                    str = item.ToString();

                string str1 = "HART:ONLDEVice:PROCess:VALue? " + str;
                return OnExecute<ValueAndUnit>(anls, new iPolicy(4000, 50, 1, Policy.Eof), str1);
            }
            else
            {
                // Otherwise the value query has no argument and reads the item currently selected,
                // so the current selection is read first and its error, if any, is returned as a
                // ValueAndUnit response.
                iResponse<HartProcessItem> response = GetHartDeviceProcess();
                if (!response.IsCorrect)
                {
                    return new iResponse<ValueAndUnit>(response.Content, response.ErrorCode);
                }

                //检查当前处理项是否ok
                if (response.Result != item)
                {
                    // When a different item is selected, it is switched first, followed by a 2000
                    // ms wait before the value is read; a failed switch returns its content and
                    // error code.
                    iResponse response1 = SetHartDeviceProcess(item);
                    if (!response1.IsCorrect)
                        return new iResponse<ValueAndUnit>(response1.Content, response1.ErrorCode);
                    System.Threading.Thread.Sleep(2000);
                }

                AnalyseReturnValueHandler<ValueAndUnit> anls = AnalyseReturnValue;

                string cmd = "HART:ONLDEVice:PROCess:VALue?";

                // AO, LoopCurrent and Percent are read with the value query alone. Any other item
                // also queries a quoted parameter named after the enum name followed by Unit, and
                // both replies go to the same AnalyseReturnValue handler.
                if (item != HartProcessItem.AO
                    && item != HartProcessItem.LoopCurrent
                    && item != HartProcessItem.Percent)
                {
                    string str = "\"" + item.ToString() + "Unit\"";
                    string cmd1 = "HART:ONLDEVice:PARameter? " + str;
                    return OnExecute<ValueAndUnit>(anls, new iPolicy(4000, 50, 1, Policy.Eof), 2, cmd, cmd1);
                }
                else
                    return OnExecute<ValueAndUnit>(anls, new iPolicy(4000, 50, 1, Policy.Eof), cmd);
            }
        }

        #endregion

        #region HART设备寻找或者停泊

        /// <summary>
        /// 设置HART设备开始搜索，停止搜索 ，归零 （对OPTO12）
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SelectHart(HartSelectState state)
        {
            string cmd;
            // Any state other than Start or Stop sends Zero, so an unlisted HartSelectState value
            // also zeroes.
            if (state == HartSelectState.Start)
                cmd = "HART:SEARCH Start";
            else if (state == HartSelectState.Stop)
                cmd = "HART:SEARCH Stop";
            else
                cmd = "HART:SEARCH Zero";

            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取设备进入通讯状态
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHartMassage()
        {
            // Sends the same query as GetHartDevices but returns the raw reply in one exchange,
            // with no parsing or retries.
            string cmd = "HART:DEVICES?";
            return InnerGetString(cmd);
        }
        #endregion

        #region
        public iResponse<int[]> MemorySize()
        {
            string cmd = "MMEMory:FREE:ALL?";
            // The reply is parsed into an int array; the number and meaning of the elements come
            // from the device reply.
            return OnExecute<int[]>(AnalyseReturnValue, cmd);
        }

        public iResponse<int[]> DiskSize(string diskName)
        {
            // diskName is inserted unquoted, while the catalog and file-exists queries quote their
            // arguments.
            string cmd = string.Format("MMEMory:DISK:FREE? {0}", diskName);
            return OnExecute<int[]>(AnalyseReturnValue, cmd);

        }

        public iResponse<int[]> MemoryCatalog(string directotyName)
        {
            // The directory name is quoted, and the catalog reply is parsed as an int array like
            // the free-space queries.
            string cmd = string.Format("MMEMory:CATalog? \"{0}\"", directotyName);
            return OnExecute<int[]>(AnalyseReturnValue, cmd);
        }

        public iResponse<bool> QueryfileExists(string filename)
        {
            string cmd = string.Format("MMEMory:EXISt:FILE? \"{0}\"", filename);
            // The file name is quoted and the reply is parsed into a bool.
            return OnExecute<bool>(AnalyseReturnValue, cmd);
        }
        #endregion
    }
}
