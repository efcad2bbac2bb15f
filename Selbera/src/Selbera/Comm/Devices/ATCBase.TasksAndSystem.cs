 /*
  * Turns calls on the ATC device into SCPI-style text commands and parses the text replies into
  * typed responses. Each method formats one command string and hands it either to
  * OnExecuteCheckError or a shared Inner helper, or to OnExecute with a lambda that reads the
  * first reply lines of an iPortResult and returns null when there are none. Task and result
  * records go out as Base64-encoded protobuf and come back through GetT01TaskData, while search
  * conditions go out as JSON. The two DISPlay:HOME methods first ask the device through
  * IsSupportedCommand whether it knows the command, then run it, and gather every exchange in one
  * result list. The methods keep no state of their own between calls, so they can be called in any
  * order.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using ATC.Documenting.Serialization.DIResults;   
using ATC.Documenting.Serialization.DITasks;
using System.IO;
using ProtoBuf;
using Newtonsoft.Json;
using Selbera.Comm.Data.Common;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Calibrating;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Devices.PCB.Data;
using DITaskSearchCandition = Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition.DITaskSearchCandition;
using ElectricityItemType = Selbera.Comm.Devices.ATC.Data.ElectricityItemType;
using RTDChannelInfo = Selbera.Comm.Devices.ATC.Data.RTDChannelInfo;
using ControllingTemperatureSettings = Selbera.Comm.Devices.ATC.Data.DryBlockSettings;

namespace Selbera.Comm.Devices
{
    public partial class ATCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable

    {

        #region 任务管理

        public iResponse<List<DITask>> GetTaskHeaders(DITaskSearchCandition condition, int startIndex, int count)
        {

            // The condition is serialized to JSON with Json.NET default settings and placed inside
            // double quotes, followed by the zero-based start index and the number of headers to
            // return.
            string jsonCondition = ObjectToJson(condition);
            string cmd = string.Format("TASK:TEST:SEARch:CATalog?  \"{0}\",{1},{2}", jsonCondition, startIndex, count);
            // The reply is a Base64 protobuf blob that GetT01TaskData decodes into a list of
            // DITask headers.
            return GetT01TaskData<List<DITask>>(cmd);
        }

        public iResponse DeleteAllTasks()
        {

            // The literal ALL selects every task. DeleteAllResults uses the same verb with RESult
            // in place of TASK.
            string cmd =string.Format("TASK:DELete TASK,ALL");

            return OnExecuteCheckError(cmd);
        }

        public iResponse DeleteTasks(string[] guids)
        {
            // All GUIDs go into one quoted argument, separated by commas. For example, guids
            // {"a","b"} produce TASK:DELete TASK,"a,b".
            string cmd =string.Format( "TASK:DELete TASK,\"{0}\"", string.Join(",",guids));
            return OnExecuteCheckError(cmd);
        }

        public iResponse AddTask(DITask task)
        {
            // Protobuf gives a binary payload, and Base64 turns it into text that can follow the
            // command header. GetT01TaskData reverses both steps for data read back.
            byte[] protobyteCondition = ObjectToProtobufBytes(task);
            string strCondition = Convert.ToBase64String(protobyteCondition);
            string cmd = "TASK:ADD:TEST " + strCondition;

            return OnExecuteCheckError(cmd);
        }

        public iResponse<int> GetTaskResultCount(string guid)
        {

            // The GUID is sent unquoted as the only argument, and InnerGetInt32 turns the reply
            // into the count.
            string cmd = string.Format("TASK:TEST:RESult:COUNt? {0}", guid);

            return InnerGetInt32(cmd);
        }

        public iResponse<System.Collections.Generic.List<DIResult>> GetTaskResultHeaders(string guid, int startIndex, int count)
        {

            // This is the paged listing of results for one task: the task GUID, then the start
            // index and the page size, all unquoted.
            string cmd =string.Format("TASK:TEST:RESult:CATalog? {0},{1},{2}",guid,startIndex,count);

            return GetT01TaskData<System.Collections.Generic.List<DIResult>>(cmd);

        }

        public iResponse DeleteTaskAllResult(string guid)
        {
            // Clears every result stored under the given task GUID. The task itself is not deleted
            // here.
            string cmd =string.Format("TASK:TEST:RESult:CLEAr {0}",guid);

           return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 实验结果记录个数
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetResultCount()
        {
            // Counts all stored results, with no filter. The overload below takes a search
            // condition instead.
            string strCmd = "TASK:RESult:COUNt?";
            return InnerGetInt32(strCmd);

        }

        public iResponse<int> GetResultCount(DIResultSearchCandition condition)
        {
            // The filter is sent as quoted JSON, the same encoding that GetResultHeaders and
            // GetTaskHeaders use for their conditions.
            string jsonCondition = ObjectToJson(condition);
            string strCmd = string.Format("TASK:RESult:SEARch:COUNt? \"{0}\"", jsonCondition);
            return InnerGetInt32(strCmd);
        }


        /// <summary>
        /// 查询实验结果
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public iResponse<List<DIResult>> GetResultHeaders(int startIndex, int count)
        {

            // Unfiltered paging over all results. The device returns up to count headers starting
            // at startIndex, encoded for GetT01TaskData.
            string cmd = string.Format("TASK:RESult:CATalog? {0},{1}", startIndex, count);

            return GetT01TaskData<List<DIResult>>(cmd);

        }

        public iResponse<List<DIResult>> GetResultHeaders(DIResultSearchCandition condition, int startIndex, int count)
        {
            string jsonCondition = ObjectToJson(condition);
            // The search form of the listing: the quoted JSON condition comes first, then the
            // paging arguments.
            string cmd = string.Format("TASK:RESult:SEARch:CATalog?  \"{0}\",{1},{2}", jsonCondition, startIndex, count);

            return GetT01TaskData<List<DIResult>>(cmd);
        }

        public iResponse<DIResult> GetResult(string guid)
        {
            // Fetches one full result by GUID. The payload is a single DIResult, not a list, so T
            // is DIResult here.
            string cmd = string.Format("TASK:RESult:INFo? {0}", guid);
            return GetT01TaskData<DIResult>(cmd);
        }

        public iResponse DeleteAllResults()
        {
            string cmd = string.Format("TASK:DELete RESult,ALL");
            return OnExecuteCheckError(cmd);
        }

        public iResponse DeleteResults(string[] guids)
        {
            // Uses the same comma-joined, single-quoted GUID argument as DeleteTasks.
            string cmd = string.Format("TASK:DELete RESult,\"{0}\"", string.Join(",",guids));
            return OnExecuteCheckError(cmd);
        }

        public iResponse AddResult(DIResult result)
        {
            // Encoded exactly like AddTask: protobuf bytes, then Base64 appended after
            // TASK:ADD:RESult and a space.
            byte[] protobyteCondition = ObjectToProtobufBytes(result);
            string strCondition = Convert.ToBase64String(protobyteCondition);
            string cmd = "TASK:ADD:RESult " + strCondition;

            return OnExecuteCheckError(cmd);
        }

        private iResponse<T> GetT01TaskData<T>(string cmd) where T : class
        {
            // The parser reads only the first reply line. That line's iData content is Base64 text
            // holding a protobuf message of type T.
            return OnExecute(r =>
            {
                var result = r as iPortResult;
                // With no reply line, the lambda returns null instead of decoding anything.
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }

                iData headData = new iData(result.Content[0].Data);
                // Convert.FromBase64String throws FormatException if the content is not valid
                // Base64.
                byte[] byteData = Convert.FromBase64String(headData.Content);

                Type type = typeof(T);
                // An empty instance of T is created by its full type name, and protobuf-net then
                // fills it from the stream.
                object obj = type.Assembly.CreateInstance(type.FullName);

                using (MemoryStream ms = new MemoryStream(byteData, 0, byteData.Length))
                {
                    // RuntimeTypeModel.Deserialize with an existing instance merges the decoded
                    // fields into that object, and the returned object is used as the result.
                    obj = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, obj, type);
                }
                // The 'as' cast returns null, not an exception, if the deserialized object is not
                // a T.
                return obj as T;


            }, cmd);

        }

        private static byte[] ObjectToProtobufBytes(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Serialize leaves the stream position at the end of the written bytes.
                ProtoBuf.Serializer.Serialize(ms, obj);

                byte[] bytes = new byte[ms.Length];
                // The rewind is needed before the copy. Without it, Read would start at the end,
                // copy nothing, and leave the array all zeros.
                ms.Seek(0, SeekOrigin.Begin);
                ms.Read(bytes, 0, bytes.Length);

                return bytes;
            }
        }

        private static string ObjectToJson(object obj)
        {
            // Json.NET with default settings. The output contains double quotes, and callers embed
            // it inside a quoted command argument.
            return JsonConvert.SerializeObject(obj);
        }

        private static T JsonToObject<T>(string jsonString) where T : class
        {
            // Reads the JSON through a JsonTextReader over a StringReader. The 'as T' cast yields
            // null when the JSON is the literal null.
            JsonSerializer deserializer = new JsonSerializer();
            StringReader sr = new StringReader(jsonString);
            var o = deserializer.Deserialize(new JsonTextReader(sr), typeof(T));
            return o as T;
        }

        #endregion

        #region 基础功能

        /// <summary>
        /// 获取设备是否正常显示主界面。
        /// </summary>
        /// <value any="正常显示主界面"
        ///        false="未正常显示主界面"/>
        /// <returns></returns>
        public iResponse<bool> GetDeviceIsShowMainForm()
        {
            // Collects the results of both the support probe and the query, so the returned
            // response holds every exchange made.
            List<iResult> allResults = new List<iResult>();

            //检测是否支持该命令
            string regx = @"^DISPlay:HOME\?$";
            // The anchored pattern matches exactly the query form of the command, with the
            // question mark escaped for the regex.
            iResponse<bool> isSupported = IsSupportedCommand(regx);
            allResults.AddRange(isSupported.Content);
            if (!isSupported.IsCorrect)
            {
                // If the probe itself fails, its error code is passed on and the query is never
                // sent.
                return (new iResponse<bool>(allResults, isSupported.ErrorCode));
            }
            if (!isSupported.Result)
            {
                // A device that answers but does not support the command gives Fault6000 instead
                // of a bool.
                return new iResponse<bool>(allResults, iErrorCode.Fault6000);
            }

            var cmmd = "DISPlay:HOME?";
            iResponse<bool> response = OnExecute<bool>(r =>
            {
                iPortResult result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                iData data = new iData(result.Content[0].Data);

                // The reply is parsed as a float, and any nonzero value is true. For example, "1"
                // or "1.0" gives true and "0" gives false.
                return Convert.ToBoolean(float.Parse(data.Content));
            }, cmmd);
            allResults.AddRange(response.Content);
            if (!response.IsCorrect)
            {
                // The probe's results stay in allResults even when the query fails, so the caller
                // sees both.
                return new iResponse<bool>(allResults, response.ErrorCode);
            }

            return new iResponse<bool>(allResults, response.Result);
        }

        /// <summary>
        /// 未连接PC客户端程序且有可显示内容的导航界面(每次进入都重置)
        /// </summary>
        /// <returns></returns>
        public iResponse SetDeviceGoBackToMainForm()
        {
            List<iResult> allResults = new List<iResult>();
            //检测是否支持该命令
            string regx = @"^DISPlay:HOME$";
            // Same probe as GetDeviceIsShowMainForm, but the pattern matches the command without a
            // question mark.
            iResponse<bool> isSupported = IsSupportedCommand(regx);
            allResults.AddRange(isSupported.Content);
            if (!isSupported.IsCorrect)
            {
                return (new iResponse(allResults, isSupported.ErrorCode));
            }
            if (!isSupported.Result)
            {
                return new iResponse(allResults, iErrorCode.Fault6000);
            }


            var cmmd = "DISPlay:HOME";
            // Runs with an explicit iPolicy(5000, 100, 1), as the screen saver start and stop
            // commands do.
            iResponse response = OnExecuteCheckError(new iPolicy(5000, 100, 1), cmmd);
            allResults.AddRange(response.Content);
            if (!response.IsCorrect)
            {
                return new iResponse(allResults, response.ErrorCode);
            }

            return new iResponse(allResults);
        }

        /// <summary>
        /// 获取设备屏幕保护是否在运行
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetDeviceIsRunScreenSaver()
        {
            List<iResult> allResults = new List<iResult>();
            // Asks the device about one program by its path on the device's flash disk.
            // StartScreenSaver and StopScreenSaver name the same path.
            var cmmd = "PROGram:STATe? \"\\FlashDisk\\ATC\\ScreenSaver.exe\"";
            iResponse<bool> response = OnExecute<bool>(r =>
            {
                iPortResult result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                iData data = new iData(result.Content[0].Data);

                // The reply is an integer, and nonzero means the program is running. A non-integer
                // reply makes Convert.ToInt32 throw.
                return Convert.ToBoolean(Convert.ToInt32(data.Content));
            }, cmmd);

            allResults.AddRange( response.Content);
            if (!response.IsCorrect)
            {
                return new iResponse<bool>(allResults, response.ErrorCode);
            }

            return new iResponse<bool>(allResults, response.Result);
        }

        /// <summary>
        /// 睡眠模式
        /// </summary>
        /// <returns></returns>
        public iResponse StartScreenSaver()
        {
            List<iResult> allResults = new List<iResult>();
            // Starts the program at the path that GetDeviceIsRunScreenSaver queries. The response
            // holds only this one exchange.
            var cmmd = "PROGram:RUN \"\\FlashDisk\\ATC\\ScreenSaver.exe\"";
            iResponse response = OnExecuteCheckError(new iPolicy(5000, 100, 1), cmmd);
            allResults.AddRange(response.Content);
            if (!response.IsCorrect)
            {
                return new iResponse(allResults, response.ErrorCode);
            }

            return new iResponse(allResults);
        }

        /// <summary>
        /// 退出睡眠状态
        /// </summary>
        /// <returns></returns>
        public iResponse StopScreenSaver()
        {
            List<iResult> allResults = new List<iResult>();
            // Closes the same program that StartScreenSaver runs, with the same iPolicy values.
            var cmmd = "PROGram:EXIT \"\\FlashDisk\\ATC\\ScreenSaver.exe\"";
            iResponse response = OnExecuteCheckError(new iPolicy(5000, 100, 1), cmmd);
            allResults.AddRange(response.Content);
            if (!response.IsCorrect)
            {
                return new iResponse(allResults, response.ErrorCode);
            }

            return new iResponse(allResults);
        }

        /// <summary>
        /// 检测设备是否支持指定命令
        /// </summary>
        /// <param name="commandRegx"></param>
        /// <returns></returns>
        public iResponse<bool> IsSupportedCommand(string commandRegx)
        {
            // The argument is the regular expression itself, sent unquoted after *HELP?. For
            // example, ^DISPlay:HOME$ produces *HELP? ^DISPlay:HOME$.
            var cmmd = string.Format("*HELP? {0}", commandRegx);
            return OnExecute<bool>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                iData data = new iData(result.Content[0].Data);
                // The device answers with an integer, and any nonzero value counts as supported.
                return Convert.ToBoolean(Convert.ToInt32(data.Content));
            
            }, cmmd);
          
        }

        /// <summary>
        /// 获取USB下设备所连接的USB地址。
        /// </summary>
        /// <value>
        /// </value>
        /// <remarks>
        /// 满足Visual P-n-P规范，以逗号分隔。示例：155DBSTR6257,FS81100150,Prince High-U3.0 Disk,0ce79c11。
        ///</remarks>
        /// <returns></returns>
        public iResponse<List<string>> GetUSB_Location()
        {
            // The reply is one comma-separated line, as shown in the remarks example above.
            var cmmd = "DIAGnostic:SYSTem:VPID?";
            return OnExecute(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                iData data = new iData(result.Content[0].Data);
                // Splitting on commas keeps empty entries, so adjacent commas give empty strings
                // in the list.
                return data.Content.Split(',').ToList();

            }, cmmd);
          
        }

        /// <summary>
        /// USB上文件名读取
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public iResponse<string> ReadDatatoUSB(string fileName)
        {
            // The file name is placed inside the quoted path under the "\Hard Disk\" root.
            var cmmd = string.Format("MMEMory:DATA? " + "\"\\Hard Disk\\{0}\"", fileName);

            return InnerGetString(cmmd);
        }

        /// <summary>
        /// USB上文件追加
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileData"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public iResponse AddDatatoUSB(string fileName, string fileData, FileWriteType type)
        {
            string cmmd;

            // Only APPend adds to the file. Every other FileWriteType value truncates it.
            if (type == FileWriteType.APPend)
            {
                // fileData is quoted after the quoted name, so a comma in it stays within one
                // argument.
                cmmd = string.Format("MMEMory:DATA  \"\\Hard Disk\\{0}\",\"{1}\",APPend", fileName, fileData);
            }
            else
            {
                cmmd = string.Format("MMEMory:DATA  \"\\Hard Disk\\{0}\",\"{1}\",TRUNcate", fileName, fileData);
            }

            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 存储卡上文件名读取
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public iResponse<string> DataReadtoStorageCard(string fileName)
        {
            // Same read command as ReadDatatoUSB, but rooted at "\Storage_Card\" instead of "\Hard
            // Disk\".
            var cmmd = string.Format("MMEMory:DATA? " + "\"\\Storage_Card\\{0}\"", fileName);

            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 存储卡上文件追写
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileData"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public iResponse DataAddtoStorageCard(string fileName, string fileData, FileWriteType type)
        {
            string cmmd;

            // As in AddDatatoUSB, only APPend keeps the existing content, and every other value
            // sends TRUNcate.
            if (type == FileWriteType.APPend)
            {
                cmmd = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",APPend", fileName, fileData);
            }
            else
            {
                cmmd = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",TRUNcate", fileName, fileData);
            }

            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 存储卡查询
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> StorageCardState()
        {
            // Asks whether the storage card root directory exists, which the method treats as the
            // card's presence.
            var cmmd = "MMEMory:EXISt:DIREctory? " + "\"\\Storage_Card\"";
            return OnExecute<bool>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }

                // The raw reply line is compared to "True" and "False" exactly, with case
                // mattering.
                if (result.Content[0].Data == "True")
                {
                    return true;
                }

                if (result.Content[0].Data == "False")
                {
                    return false;
                }
                // Any other reply text, such as "1" or "true", gives null instead of a bool.
                return null;
            }, cmmd);
        }

        /// <summary>
        /// USB驱动查询
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> USBdriveState()
        {
            // Same check as StorageCardState, but for the "\Hard Disk" root, and with the same
            // exact-match parsing of "True" and "False".
            var cmmd = "MMEMory:EXISt:DIREctory? " + "\"\\Hard Disk\"";
            return OnExecute<bool>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }

                if (result.Content[0].Data == "True")
                {
                    return true;
                }

                if (result.Content[0].Data == "False")
                {
                    return false;
                }
                return null;
            }, cmmd);
               
        }

        /// <summary>
        /// 获取 WiFi 模块的网络物理地址地址。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWiFiAddress()
        {
            // Returns the WLAN MAC address exactly as the reply text reads, through
            // InnerGetString.
            string cmmd = "SYSTem:COMMunicate:SOCKet:WLAN:MAC?";
            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 读取以太网物理地址。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetEthernetAddress()
        {
            // The Ethernet counterpart of GetWiFiAddress. The text is returned without
            // reformatting.
            string cmmd = "SYSTem:COMMunicate:SOCKet:ETHernet:PHYSicaladdress?";
            return InnerGetString(cmmd);

        }

        /// <summary>
        /// 对Hart功能的模块进行搜索前的一些操作
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SelectHart(HartSelectState state)
        {
            string cmmd;
            // Start and Stop map to their own arguments. Every other HartSelectState value sends
            // Zero.
            if (state == HartSelectState.Start)
            {
                cmmd = "HART:SEARCH Start";
            }
            else if (state == HartSelectState.Stop)
            {
                cmmd = "HART:SEARCH Stop";
            }
            else
            {
                cmmd = "HART:SEARCH Zero";
            }
            return OnExecuteCheckError(cmmd);

        }

        /// <summary>
        /// Get Hart massage
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHartMassage()
        {
            // Returns the raw reply, with no parsing into device entries here.
            string cmmd = "HART:DEVICES?";
            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 控制器电源开/关。
        /// </summary>
        /// <value>
        /// 1 : 打开电源
        /// 0 : 关闭电源
        /// </value>
        /// <returns></returns>
        public iResponse SetControllerPower(OpenCloseState state)
        {
            string cmmd;
            // Open sends 1. Every other state, Close included, sends 0.
            if (state == OpenCloseState.Open)
            {
                cmmd = "DIAGnostic:CONTroller:POWer 1";
            }
            else
            {
                cmmd = "DIAGnostic:CONTroller:POWer 0";
            }

            // This power switch uses iPolicy(3000, 600, 3), unlike the 2000, 500, 3 used for the
            // electricity power switch.
            return OnExecuteCheckError(new iPolicy(3000, 600, 3), cmmd);
        }

        /// <summary>
        /// 读取当前加热功率重量。
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetHeatingPower()
        {
            var cmmd = "MEASure:SCALar:CONTrol?";
            return OnExecute<double>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }

                // The raw reply is parsed as a double first, and readings below 1 give null. For
                // example, "0.5" gives null and "12.3" goes on to StringToPhysicalData.
                if (double.Parse(result.Content[0].Data)>=1)
                {
                   return StringToPhysicalData(result.Content[0].Data).Float64Value;
                }
                return null;
            }, cmmd);               
       
        }

        /// <summary>
        /// 对电击功能的模块做出电力的开关
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetEleCtricityPower(OpenCloseState state)
        {
            string cmmd;
            // Open maps to 1 and every other state to 0, as in SetControllerPower.
            if (state == OpenCloseState.Open)
            {
                cmmd = "DIAGnostic:ELECtricity:POWer 1";
            }
            else
            {
                cmmd = "DIAGnostic:ELECtricity:POWer 0";
            }

            return OnExecuteCheckError(new iPolicy(2000, 500, 3), cmmd);
        }

        /// <summary>
        /// 获取或设置控制器软关机信号开/关。
        /// </summary>
        /// <value>
        /// </value>
        /// <returns></returns>
        public iResponse SetControllerSoftClose(OpenCloseState state)
        {
            string cmmd;
            // Open sends 1 and every other state sends 0, with no explicit iPolicy.
            if (state == OpenCloseState.Open)
            {
                cmmd = "DIAGnostic:CONTroller:SOFTcutdown 1";
            }
            else
            {
                cmmd ="DIAGnostic:CONTroller:SOFTcutdown 0";
            }
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 获取蓝牙开关状态查询
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetBluetoothState()
        {
            string cmmd = "SYSTem:COMMunicate:BLUEtooth:STATe?";
            return OnExecute<OpenCloseState>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }

                // The reply is an integer, and any nonzero value is read as Open, so "2" also
                // gives Open. Zero gives Close.
                if (Convert.ToBoolean((Convert.ToInt32(result.Content[0].Data))))
                {
                    return OpenCloseState.Open;
                }

                return OpenCloseState.Close;
            }, cmmd);
            
           
        }

        /// <summary>
        /// 蓝牙控制
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetBluetoothState(OpenCloseState state)
        {
            string cmmd;
            // The numeric flag is formatted into the command: 1 for Open, 0 for every other state.
            if (state == OpenCloseState.Open)
            {
                cmmd = string.Format("SYSTem:COMMunicate:BLUEtooth:STATe {0}", 1);
            }
            else
            {
                cmmd = string.Format("SYSTem:COMMunicate:BLUEtooth:STATe {0}", 0);
            }

            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 关闭自检程序
        /// </summary>
        /// <returns></returns>
        public iResponse SetCheckerClose()
        {
            // Mode 0 of the CHECker command. SetCheckerOpen, SetCheckerSelect and GetCheckerState
            // use modes 1, 2 and 3.
            var cmmd = "DIAGnostic:SCREen:CHECker 0";

            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 打开软件或设备自检程序)
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public iResponse SetCheckerOpen(ProgramFunction function)
        {
            // The function enum is sent as its integer value after mode 1. For example, a function
            // whose value is 2 gives DIAGnostic:SCREen:CHECker 1,2.
            var cmmd = string.Format("DIAGnostic:SCREen:CHECker 1,{0}", Convert.ToInt32(function));
            return OnExecuteCheckError(new iPolicy(3000, 300, 3), cmmd);
        }

        /// <summary>
        /// 测试状态（功能：测试模式） 0 结束相关测试 1 开始相关测试，测试界面显示内存信息
        /// </summary>
        /// <returns></returns>
        public iResponse SetCheckerSelect(ProgramFunction function)
        {
            // Mode 2 with the same integer function code as SetCheckerOpen, sent without an
            // explicit iPolicy.
            var cmmd = string.Format("DIAGnostic:SCREen:CHECker 2,{0}", Convert.ToInt32(function));
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 查询自检程序状态
        /// </summary>
        /// <returns></returns>
        public iResponse<List<string>> GetCheckerState()
        {
            // Mode 3 reports the state. The command has no question mark, yet its reply is read
            // and parsed like a query.
            var cmmd = "DIAGnostic:SCREen:CHECker 3";
            return OnExecute(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // The first reply line is split on commas into a list of raw strings, with no
                // conversion.
                return result.Content[0].Data.Split(',').ToList();

            }, cmmd);
                
        }

        /// <summary>
        /// 查询系统电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetSystemVoltage()
        {
            var cmmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<double>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // The field count decides which field is the system voltage. A reply with exactly
                // three fields uses the first.
                if (((string[])result.Content[0].Data.Split(',')).Count() == 3)
                {
                    return StringToPhysicalData(((string[])result.Content[0].Data.Split(','))[0]).Float64Value;
                }
                else if(((string[])result.Content[0].Data.Split(',')).Count()>3)
                {
                    return StringToPhysicalData(((string[])result.Content[0].Data.Split(','))[1]).Float64Value;
                }
                else
                {
                    return null;
                }
            }, cmmd);
            
        
        }

        /// <summary>
        /// 查询 5V 电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetSystem5V()
        {
            var cmmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";

            return OnExecute<double>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // Needs more than three fields and takes the third, at index 2. This is the same
                // reply as GetSystemVoltage.
                if (((string[])result.Content[0].Data.Split(',')).Count()>3)
                {
                    return StringToPhysicalData(((string[])result.Content[0].Data.Split(','))[2]).Float64Value;
                }

                return null;

            }, cmmd);
                
        }

        /// <summary>
        /// 查询 12V 电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetSystem12V()
        {
            var cmmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<double>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // Takes the fourth field, at index 3, of the voltage reply when it has more than
                // three fields.
                if (((string[])result.Content[0].Data.Split(',')).Count()>3)
                {
                    return StringToPhysicalData(((string[])result.Content[0].Data.Split(','))[3]).Float64Value;
                }
                
                return null;

            }, cmmd);
        }

        /// <summary>
        /// 查询 3.3V电压
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetSystem3_3V()
        {
            var cmmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";

            return OnExecute<double>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // Takes the fifth field, at index 4, of the voltage reply. The field count test is
                // the same as for the 5 V and 12 V readings.
                if (((string[])result.Content[0].Data.Split(',')).Count()>3)
                {
                    return StringToPhysicalData(((string[])result.Content[0].Data.Split(','))[4]).Float64Value;
                }
                
                return null;
                

            }, cmmd);
                
        }

        #endregion

        #region 电学检测

        /// <summary>
        /// 电学A路和B路测量值
        /// </summary>
        /// <returns></returns>
        public iResponse<Tuple<PhysicalData, PhysicalData>> GetChannelValues(RequestChannelValueType channelType)
        {
          
            // The channel type is sent by its enum name, since ToString on an enum gives the
            // member name, not its number.
            string cmmd = "MEASure:SCALar:CH? " + channelType.ToString();
            Func<iPortResult, Tuple<PhysicalData, PhysicalData>> AnalyseReturnValue = new Func<iPortResult, Tuple<PhysicalData, PhysicalData>>(r =>
            {
                iPortResult result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // Parsing to double and back normalizes the number text before
                // StringToPhysicalData. For example, "012.50" becomes "12.5".
                var tempData = double.Parse(result.Content[0].Data).ToString();

                // The second value comes from the second reply line, so the device answers with
                // two separate lines.
                var channeldata = double.Parse(result.Content[1].Data).ToString();

                // Both values must be at least 1. Otherwise the pair is replaced by -1 values with
                // Unit.None as a marker.
                if (double.Parse(tempData) >= 1 && double.Parse(channeldata) >= 1)
                {
                    return new Tuple<PhysicalData, PhysicalData>(StringToPhysicalData(tempData), StringToPhysicalData(channeldata));
                }

                return new Tuple<PhysicalData, PhysicalData>(new PhysicalData(-1, Selbera.Domain.Unit.None), new PhysicalData(-1, Selbera.Domain.Unit.None));
            });
            // The parser is built as a named Func first and then handed to OnExecute along with
            // the command.
            return OnExecute(AnalyseReturnValue, cmmd);
        }

        /// <summary>
        /// 电学A路和B路电压切换
        /// </summary>
        /// <returns></returns>
        public iResponse SetElectricalChannelAandB(ElectricityItemType item)
        {
            // The enum is sent by its member name, and the device checks the command for errors.
            string cmmd = string.Format("SENSe:ELECtricity:CHANsItem {0}", item);
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 电学A路和B路测量通道数信息.
        /// </summary>
        /// <returns></returns>
        public iResponse<RTDChannelInfo> GetChannelInformation(int Channel)
        {
            // The channel number is appended directly to the CHINfo header, so channel 2 gives
            // SENSe:ElECtricity:CHINfo2?.
            string cmmd = string.Format("SENSe:ElECtricity:CHINfo{0}?", Channel);
            Func<iPortResult, RTDChannelInfo> AnalyseReturnValue = new Func<iPortResult, RTDChannelInfo>(r =>
            {
                iPortResult result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // A reply of "0" means no channel information. Any other text must be an integer
                // and becomes the RTDChannelInfo argument.
                if (result.Content[0].Data != "0")
                {
                    return new RTDChannelInfo(Convert.ToInt32(result.Content[0].Data));

                }
                // For a "0" reply, the default value of RTDChannelInfo is returned instead of
                // null.
                return default(RTDChannelInfo);
            });
            return OnExecute(AnalyseReturnValue, cmmd);
        }
        /// <summary>
        /// 查询电学通道测量项目的量程
        /// </summary>
        /// <returns></returns>
        public iResponse<VoltageRange> GetProjectRange(int channel, ElectricityItemType item)
        {
            // The channel is appended to the RANGe header and the item is sent by its enum name.
            // For example, channel 1 gives RANGe1? followed by the item name.
            var cmmd = string.Format("SENSe:ElECtricity:RANGe{0}? {1}",channel,item);

            return OnExecute<VoltageRange>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                // All parsing of the range text is left to ResolveVoltageRange.
                return ResolveVoltageRange(result.Content[0].Data);
            }, cmmd);
        }

        #endregion

        #region 温度控制

        /// <summary>
        /// 设置温场测量状态。
        /// </summary>
        /// <remarks>
        /// 仅当控制器未运行时有效。
        /// </remarks>
        /// <returns></returns>
        public iResponse SetMeasurementState()
        {
            // Sends the fixed MEASure status and lets OnExecuteCheckError report whether the
            // device accepted it.
            string cmmd = "SOURce:TEMPerature:STATus:MEASure";
            return OnExecuteCheckError(cmmd);
        }
        /// <summary>
        /// 可设置温场（控制目标）范围
        /// </summary>
        /// <value>
        /// 双精度浮点类型数组，表示可设置的温场下限和上限
        /// </value>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetTemperatureCSetRange()
        {
            var cmmd = "SOURce:TEMPerature:SETPoints:LIMit?";

            // The lambda is typed as returning a nullable TemperatureRange so that null can mark a
            // missing or malformed reply.
            var AnalyseReturnValue = new Func<iPortResult, TemperatureRange?>(r =>
            {
                var result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }

                // Exactly two reply lines are expected: the lower limit, then the upper. Any other
                // count gives null.
                if (result.Content.Count == 2)
                {
                    // The unit comes from the first line only. The second line contributes just
                    // its number.
                    return new TemperatureRange(StringToPhysicalData(result.Content[0].Data).Float64Value,
                        StringToPhysicalData(result.Content[1].Data).Float64Value, StringToPhysicalData(result.Content[0].Data).Unit);
                }
                return null;
            
            });

            return OnExecute(AnalyseReturnValue, cmmd);

        }

        /// <summary>
        /// 当前温度运行状态信息。
        /// </summary>
        /// <value>
        /// <br>温度控制状态.</br>
        /// <br>是否连接干块.</br>
        /// <br>干块类型.</br>
        /// </value>
        /// <returns></returns>
        public iResponse<ControllingTemperatureSettings> GetTemperatureRuningState()
        {
            string cmmd = "SOURce:TEMPerature:CONFig?";

            var AnalyseReturnValue = new Func<iPortResult, ControllingTemperatureSettings>(r =>
                 {
                     var result = r as iPortResult;
                     if (result == null || result.Content == null || result.Content.Count <= 0)
                     {
                         return null;
                     }
                     // Three reply lines are expected: the switch type code, the connected flag,
                     // and the dry block type code. Any other count gives null.
                     if (result.Content.Count == 3)
                     {
                         // Enum.ToObject accepts integer codes that no enum member defines, so
                         // unknown codes pass through as plain numeric enum values.
                         return new ControllingTemperatureSettings(
                                (TemperatureSwitchType)Enum.ToObject(typeof(TemperatureSwitchType), Convert.ToInt16(int.Parse(result.Content[0].Data))),
                                Convert.ToBoolean((Convert.ToInt32(result.Content[1].Data)))
                                , (DryBlockType)Enum.ToObject(typeof(DryBlockType), Convert.ToInt16(int.Parse(result.Content[2].Data))));
                     }

                     return null;

                 });

            return OnExecute(AnalyseReturnValue, cmmd);
        }

        /// <summary>
        /// 运行温度控制
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public iResponse SetTemperatureRuningState(TemperatureSwitchType config)
        {
            // The switch type is sent by its enum member name, not its numeric code.
            string cmmd = string.Format("SOURce:TEMPerature:CONFig {0}", config);
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 查询防风罩
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetAntiWindState()
        {
            string cmmd = "SOURce:TEMPerature:AIRVALvesate?";

            // The reply is turned into OpenCloseState by the shared InnerGetOpenCloseState helper.
            return InnerGetOpenCloseState(cmmd);
        }

        /// <summary> 
        /// True 展开
        /// False 收起
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetAntiWindState(OpenCloseState switchState)
        {
            // The status starts at "0" and becomes "1" only for Open. The summary above reads 1 as
            // extended and 0 as retracted.
            string status = "0";
            if (switchState == OpenCloseState.Open)
            {
                status = "1";
            }
            string cmmd = string.Format("SOURce:TEMPerature:AIRVALvesate {0}", status);
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 查询温控器参数。
        /// </summary>
        /// <value>
        /// </value>
        /// <returns></returns>
        public iResponse<string> GetControlParameters()
        {
            var cmmd = "SOURce:TEMPerature:CONParams?";

            // Returns the controller parameters as the raw reply string. No splitting happens
            // here.
            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 设置控制器参数。
        /// </summary>
        /// <value>
        /// </value>
        /// <returns></returns>
        public iResponse<string> SetControlParameters()
        {
            string cmmd = "SOURce:TEMPerature:CONParams <damping>,<timeConst>,<kkp>,<kti>,<ktd>,<ktf>,<fanMode>";

            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 修改电学的出厂校准数据
        /// </summary>
        /// <returns></returns>
        public iResponse<string> SetElectricalCalibrationData()
        {
            string cmmd = "CALibration:CONTroller:DATA:  <elecType>，<unitId>,<count>,<calpoints>,<actuals>,<year>,<month>,<day>";

            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 修改温度的出厂校准数据
        /// </summary>
        /// <returns></returns>
        public iResponse<string> SetTemperatureCalibrationData()
        {
            string cmmd = "CALibration:CONTroller:DATA:EXTemp 3721|123456,<unitId>,<count>,<calpoints>,<actuals>,<year>,<month>,<day>,<amTemp>";

            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 根据密码返回温场校准数据
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public iResponse<CalibrationElectricityData> GetTemperatureFieldCalibrationData(string password)
        {
            // The password is sent unquoted as the only argument of the query.
            var cmmd = string.Format("CALibration:CONTroller:DATA:FIELd? {0}", password);

            return OnExecute(r =>
            {
                iPortResult result = r as iPortResult;
                if (result == null || result.Content == null || result.Content.Count <= 0)
                {
                    return null;
                }
                List<StandardCalibration> standardCalibrations = new List<StandardCalibration>();
                // The first comma field holds the calibration points separated by '/'. The second
                // field holds the matching values in the same order.
                string[] points = ((string[])result.Content[0].Data.Split(','))[0].Split('/');
                string[] values = ((string[])result.Content[0].Data.Split(','))[1].Split('/');

                // Points and values are paired by index. For example, "10/20,10.1/19.9,…" gives
                // the pairs (10, 10.1) and (20, 19.9).
                for (int i = 0; i < points.Count(); i++)
                {
                    standardCalibrations.Add(new StandardCalibration { point = DataConverter.ICStringToDouble(points[i]), value = DataConverter.ICStringToDouble(values[i]) });
                }
                // The third comma field is the calibration count, and the fourth is the date, read
                // by DateTime.Parse.
                int count = Convert.ToInt32(((string[])result.Content[0].Data.Split(','))[2]);

                return new CalibrationElectricityData { Date = DateTime.Parse(((string[])result.Content[0].Data.Split(','))[3]), StandardCalibrations = standardCalibrations, CalibrationCount = count };
            }, cmmd);
        }

        /// <summary>
        /// 写入温场校正数据
        /// </summary>
        /// <param name="password"></param>
        /// <param name="setData"></param>
        /// <returns></returns>
        public iResponse SetTemperatureFieldCalibrationData(string password, CalibrationElectricityData setData)
        {
            string points = string.Empty;
            string values = string.Empty;

            // Each point and each value is converted with DataConverter.DoubleToICString and
            // followed by a comma.
            foreach (var item in setData.StandardCalibrations)
            {

                points = points + DataConverter.DoubleToICString(item.point) + ",";
                values = values + DataConverter.DoubleToICString(item.value) + ",";

            }
            // Removes the trailing comma. This needs at least one calibration entry, because with
            // none Substring(0, -1) throws ArgumentOutOfRangeException.
            points = points.Substring(0, points.Length - 1);
            values = values.Substring(0, values.Length - 1);

            // Points and values join the list as separate comma fields. With two points, the
            // fields are password, 2, count, p1, p2, v1, v2, year, month, day, Temp, OptHeight,
            // Kh: 13 in all.
            var cmmd = string.Format("CALibration:CONTroller:DATA:FIELd {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}", password, setData.StandardCalibrations.Count(), setData.CalibrationCount, points, values, setData.Date.Year, setData.Date.Month, setData.Date.Day, DataConverter.DoubleToICString(setData.Temp), DataConverter.DoubleToICString(setData.OptHeight), DataConverter.DoubleToICString(setData.Kh));

            return OnExecuteCheckError(cmmd);

        }

        //温度出厂回复设置
        /// <summary>
        /// 出厂回复设置
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse TemperatureReturnFactory(int channel)
        {
            // The channel number is the only argument, sent as a plain integer.
            string cmmd = string.Format("CALibration:CONTroller:FRESet {0}", channel);

            return OnExecuteCheckError(cmmd);
        }

        #endregion

        #region 基础设置

        /// <summary>
        /// 查询指定的版本号是否被支持
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public iResponse<iVersion> QueryVersionNumber(string version)
        {
            // The version text is sent in double quotes, and InnerGetiVersion parses the reply.
            string cmmd = string.Format("SYSTem:VERSion? \"{0}\"", version);
            return InnerGetiVersion(cmmd);
        }

        /// <summary>
        /// 读取并删除错误队列中最早的错误项
        /// </summary>
        /// <returns></returns>
        public iResponse QueryAndDel()
        {
            var result = new List<iResult>();
            var cmmd = "SYSTem:ERRor:NEXT?";
            // The one iResult from ExetuteNonQuery becomes the response's only content, and this
            // method does not check it.
            var iRes = ExetuteNonQuery(cmmd);
            result.Add(iRes);
            return new iResponse(result);
        }

        /// <summary>
        /// 蜂鸣器提示音开关
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetPrompt(OpenCloseState switchState)
        {
            // "1" enables the alarm beep for Open. Every other state sends "0".
            string status = "0";
            if (switchState == OpenCloseState.Open)
            {
                status = "1";
            }
            string cmmd = string.Format("SYSTem:BEEPer:ALARm {0}", status);
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 蜂鸣器按键音开关
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetKeyTone(OpenCloseState switchState)
        {
            // Same mapping as SetPrompt, applied to the TOUCh beeper setting.
            string status = "0";
            if (switchState == OpenCloseState.Open)
            {
                status = "1";
            }
            string cmmd = string.Format("SYSTem:BEEPer:TOUCh {0}", status);
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 设置WiFi开关命令
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetWifiState(OpenCloseState switchState)
        {
            // Open sends "1" and every other state sends "0" to the WLAN state command.
            string status = "0";
            if (switchState == OpenCloseState.Open)
            {
                status = "1";
            }

            string cmmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:STATe {0}", status);
            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 查询WiFi开关命令
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetWifiState()
        {
            var cmmd = "SYSTem:COMMunicate:SOCKet:WLAN:STATe?";

            // The WLAN state reply goes through InnerGetOpenCloseState, as the wind shield query
            // does.
            return InnerGetOpenCloseState(cmmd);
        }

        /// <summary>
        /// 将 WiFi 模块设置成手动IP地址(静态IP地址)模式并使用指定的设备IP(强制改变设备IP地址)
        /// </summary>
        /// <param name="IPaddress"></param>
        /// <returns></returns>
        public iResponse SetWifiIPAddress(string IPaddress)
        {
            // The address text is sent unquoted and unchecked, exactly as given.
            var cmmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:ADDRess {0}", IPaddress);

            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 查询当前 WiFi 无线网络适配器的IP地址。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWifiIPAddress()
        {
            var cmmd = "SYSTem:COMMunicate:SOCKet:WLAN:ADDRess?";

            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 将 WiFi 模块设置成手动IP地址(静态IP地址)模式并设置（强制改变）子网掩码。
        /// </summary>
        /// <param name="IPaddress"></param>
        /// <returns></returns>
        public iResponse SetWifiMask(string IPaddress)
        {
            // Despite its name, the IPaddress parameter holds the subnet mask here, sent as given.
            var cmmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:MASK {0}", IPaddress);

            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        ///查询当前 WiFi 无线网络适配器的子网掩码
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWifiMask()
        {
            var cmmd = "SYSTem:COMMunicate:SOCKet:WLAN:MASK?";

            return InnerGetString(cmmd);
        }

        /// <summary>
        /// 将 WiFi 模块设置成手动IP地址(静态IP地址)模式并设置(强制改变)默认网关。
        /// </summary>
        /// <param name="IPaddress"></param>
        /// <returns></returns>
        public iResponse SetWifiGateway(string IPaddress)
        {
            // The gateway text in IPaddress is sent unquoted after the GATeway header.
            var cmmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:GATeway {0}", IPaddress);

            return OnExecuteCheckError(cmmd);
        }

        /// <summary>
        /// 查询当前 WiFi 无线网络适配器的默认网关。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetWifiGateway()
        {
            var cmmd = "SYSTem:COMMunicate:SOCKet:WLAN:GATeway?";

            // Returns the gateway as the raw reply string.
            return InnerGetString(cmmd);
        }

       

        #endregion
    }
}
