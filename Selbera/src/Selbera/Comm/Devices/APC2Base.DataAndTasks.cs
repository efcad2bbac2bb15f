/*
 * Builds SCPI command strings for a device's data manager, task and folder store, switch mode,
 * program control, data logger, diagnostics and registry, and sends each one through the base
 * device's execution helpers. Queries go either through OnExecute with AnalyseReturnValue<T> as
 * the reply parser, or through the InnerGetString, InnerGetInt32 and InnerGetiVersion helpers.
 * Most setting commands go through OnExecuteCheckError. Each method sends at most one command and
 * keeps no state of its own, so the calls have no required order beyond what the device itself
 * needs. Several paged listings ask for at most ten entries per request, and the query methods
 * share AnalysisCondition to turn a condition dictionary into one quoted argument.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;

using System.IO;
using System.IO.Ports;
using System.ComponentModel;


using Selbera.Comm.Core;
using Selbera.Comm.Common;
using Selbera.Comm.AddtlCore;
using Selbera.Comm.Commander;
using Selbera.Comm.Core.Profiles;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.Rs232;
using Selbera.Comm.Data.CDP.Devices;
using Selbera.Comm.Data.CDP.Controllers;
using Selbera.Comm.Data.CDP.Devices.DC206;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Task;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Data;

using Selbera.Domain.DataConfig;
using Selbera.Domain.DataProcessing;


using Selbera.Comm.HartProtocol.Services;
using Selbera.Comm.HartProtocol.Interface;
using Selbera.Comm.HartProtocol.Events;
using Selbera.Comm.HartProtocol.Enums;
using Selbera.Comm.HartProtocol.Command6;
using Selbera.Comm.HartProtocol.Commons;
using Selbera.IO.USB.Pipes;
using Selbera.IO.USB.APC2Pipes;
using DataType = Selbera.Comm.Devices.APC2.Data.DataType;

namespace Selbera.Comm.Devices
{
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {

        #region 数据管理环境----------------

        #region SCPI读取


        #region 信息(INFormation?)====

        /// <summary>
        /// 操作：获取子目录
        /// 对应上位机命令：GetData
        /// </summary>
        /// <param name="start">如果使用Session或者Backup类型，该参数指定从子目录的第几个开始， 如果使用Task，该参数指定子目录</param>
        /// <param name="count">如果使用Session或者Backup类型，该参数指定子目录的个数， 如果使用Task，该参数无效，可以不用获取</param>
        public iResponse<T> GetDataInfo<T>(DataType type, int start = 0, int count = 0)
        {
            // The string form of type is the first argument, and start is always sent, even when
            // it is zero; for example start 3 with count 0 gives "DATamanager:INFo? <type>,3".
            string scpi = string.Format("DATamanager:INFo? {0}", type.ToString());
            scpi = scpi + "," + start.ToString();
            // count is appended only when it is positive, so a zero or negative count leaves the
            // third argument out entirely rather than sending it.
            if(count>0)
            {
                scpi = scpi + "," + count.ToString();
            }

            // T is chosen by the caller and is what AnalyseReturnValue converts the device's reply
            // into, so it has to match the shape of the listing for this type.
            return OnExecute<T>(
                this.AnalyseReturnValue<T>,
                scpi);
        }

        #endregion 信息(INFormation?)----



        #region 删除(DELete)====

        /// <summary>
        /// 操作：删除指定路径
        /// 对应上位机命令：AddFolder
        /// </summary>
        public iResponse DelData(DataType type, string path)
        {
            // The path goes out without quotes after the comma, exactly as the caller passes it,
            // and the result only reports whether the command succeeded.
            string scpi = string.Format("DATamanager:DEL {0},{1}", type.ToString(), path);

            return OnExecuteCheckError(scpi);
        }

        #endregion 删除(DELete)----



        #region 长度(LENGth?)====

        /// <summary>
        /// 操作：获取指定路径下的文件长度
        /// </summary>
        public iResponse<int> GetDataLenth(DataType type, DataContentType contentType, string guid)
        {
            // Selects the file by data type, content type and GUID, each written in its default
            // string form, and parses the reply as an Int32 length.
            string scpi = string.Format("DATamanager:LENGth? {0},{1},{2}", type,contentType,guid);
            return OnExecute<Int32>(
                this.AnalyseReturnValue<Int32>,
                scpi);
        }

        /// <summary>
        /// Overload that addresses the file by a raw path instead of the type, content and GUID
        /// triple; the reply is parsed into an Int32 the same way.
        /// </summary>
        public iResponse<int> GetDataLenth(string path)
        {
            string scpi = string.Format("DATamanager:LENGth? {0}", path);
            return OnExecute<Int32>(
                this.AnalyseReturnValue<Int32>,
                scpi);
        }

        #endregion 长度(LENGth?)----



        #region 数据(DATa?)====

        /// <summary>
        /// 操作：读取指定文件
        /// </summary>
        public iResponse<string> GetData(string path, int start, int length)
        {
            // Reads the slice of the file at path given by start and length; the reply text is
            // returned as is through InnerGetString, with no parsing.
            string scpi = string.Format("DATamanager:DATa? {0},{1},{2}", path, start, length);
            return InnerGetString(scpi);
        }


        /// <summary>
        /// 操作：读取指定文件
        /// </summary>
        public iResponse<string> GetData(DataType type, DataContentType contentType, string guid, int start, int length)
        {
            // Same slice read as the path overload, but the file is selected by the same triple
            // that GetDataLenth takes, so a caller can fetch the length first and then page
            // through it with start and length.
            string scpi = string.Format("DATamanager:DATa? {0},{1},{2},{3},{4}", type, contentType, guid, start, length);
            return InnerGetString(scpi);
        }

        #endregion 数据(DATa?)----
        #endregion Scpi读取----


        #endregion 数据管理环境------



        //------------------------------------------------------------------------------------------

        #region 任务管理环境----------------

        #region SCPI读取

        #region 文件夹管理

        ///<summary>
        ///操作：获取文件夹个数
        ///</summary>
        public iResponse<int> GetFoldersCount()
        {
            // The folder count is parsed as an Int32 and can bound the offsets passed to
            // GetFolderList.
            string scpi = "TASK:FOLDER:COUNt?";
            return OnExecute<Int32>(AnalyseReturnValue<Int32>,
                scpi);
        }
        ///<summary>
        ///操作：获取文件夹列表
        ///</summary>
        /// <param name="offset">从第几个文件夹开始读</param>
        /// <param name="count">读多少个文件夹</param>
        /// <param name="parentID">父文件夹ID，若为空则为根文件夹</param>
        public iResponse<List<DITGroup>> GetFolderList(int offset, int count, string parentID)
        {
            // The trailing space separates the header from the arguments. parentID is appended
            // only when it is non-empty, so offset 0, count 5 and no parent give
            // "TASK:FOLDER:CATalog? 0,5".
            string scpi = "TASK:FOLDER:CATalog? ";
            if (!string.IsNullOrEmpty(parentID))
                scpi = string.Format("{0}{1},{2},{3}", scpi, offset, count, parentID);
            else
                scpi = string.Format("{0}{1},{2}", scpi, offset, count);
            // offset and count are sent unchanged here, without the ten-entry cap that
            // GetAllTaskHeader applies.
            return OnExecute<List<DITGroup>>(AnalyseReturnValue<List<DITGroup>>,
                scpi);
        }
        ///<summary>
        ///操作：新增文件夹
        ///</summary>
        /// <param name="name">文件夹名称</param>
        /// <param name="parentID">父文件夹ID，若为空则为根文件夹</param>
        public iResponse<int> AddFolder(string name, string parentID)
        {
            string scpi = "TASK:FOLDER:ADD ";
            // Unlike GetFolderList, an empty parent is not dropped. It is replaced by the string
            // form of Guid.Empty, so the ADD command always carries both a name and a parent.
            if (string.IsNullOrEmpty(parentID))
            {
                Guid guid = Guid.Empty;
                parentID = guid.ToString();
            }
            // For example, name Gauges with parent P1 gives "TASK:FOLDER:ADD Gauges,P1". The name
            // is sent unquoted, and the device's reply is parsed as an Int32.
            scpi = string.Format("{0}{1},{2}", scpi, name, parentID);
            return OnExecute<Int32>(AnalyseReturnValue<Int32>,
                scpi);
        }
        ///<summary>
        ///操作：删除文件夹
        ///</summary>
        /// <param name="id">文件夹ID</param>
        public iResponse<int> DeleteFolder(string id)
        {
            // The folder ID is the only argument, and the Int32 reply is returned as parsed.
            string scpi = "TASK:FOLDER:DELEte ";
            scpi = string.Format("{0}{1}", scpi, id);
            return OnExecute<Int32>(AnalyseReturnValue<Int32>,
                scpi);
        }
        ///<summary>
        ///操作：获取文件夹中任务列表
        ///</summary>
        /// <param name="id">文件夹ID</param>
        /// <param name="offset">从第几个任务开始读取</param>
        /// <param name="count">读取任务个数</param>
        public iResponse<List<DITTaskHeader>> GetTaskHeaderOfFolder(string id, int offset, int count)
        {
            // The folder ID comes first, then offset and count, which are passed through without
            // any ten-entry cap.
            string scpi = "TASK:FOLDER:INSTrument:CATalog? ";
            scpi = string.Format("{0}{1},{2},{3}", scpi, id, offset, count);
            return OnExecute<List<DITTaskHeader>>(AnalyseReturnValue<List<DITTaskHeader>>,
                scpi);
        }
        ///<summary>
        ///操作：判断文件夹是否存在
        ///</summary>
        /// <param name="id">文件夹ID</param>
        public iResponse<int> ExistFolder(string id)
        {
            // The existence answer is parsed as an Int32 rather than a bool, so callers read the
            // number themselves.
            string scpi = "TASK:FOLDER:EXISt? ";
            scpi = string.Format("{0}{1}", scpi, id);
            return OnExecute<Int32>(AnalyseReturnValue<Int32>,
                scpi);
        }
        ///<summary>
        ///操作：修改文件夹名称
        ///</summary>
        /// <param name="id">文件夹ID</param>
        /// <param name="name">新的文件夹名称</param>
        public iResponse<int> UpDateFolder(string id, string name)
        {
            // The ID comes first and the new name second, both unquoted.
            string scpi = "TASK:FOLDER:UPDate ";
            scpi = string.Format("{0}{1},{2}", scpi, id, name);
            return OnExecute<Int32>(AnalyseReturnValue<Int32>,
                scpi);
        }
        #endregion 文件夹管理

        #region 任务管理

        /// <summary>
        /// 操作：获取所有任务数量
        /// </summary>
        public iResponse<int> GetAllTaskCount()
        {
            // This count pairs with GetAllTaskHeader, which pages through the headers at most ten
            // per call.
            string scpi = "TASK:COUNt?";
            return OnExecute<Int32>(AnalyseReturnValue<Int32>,
                scpi);
        }
        /// <summary>
        /// 操作：获取任务头信息列表
        /// </summary>
        public iResponse<List<DITTaskHeader>> GetAllTaskHeader(uint index, UInt16 count)
        {
            // index selects where the page starts, and the trailing comma leaves room for the
            // count that follows.
            string scpi = "TASK:CATalog? " + index.ToString() + ",";
            // A single request never asks for more than ten headers: count 25 sends "10", count 7
            // sends "7" and count 0 sends "0". A caller paging through more than ten has to
            // advance index and call again.
            if (count > 10)//每次最多读10个
            {
                scpi += "10";
            }
            else
            {
                scpi += count.ToString();
            }
            return OnExecute<List<DITTaskHeader>>(AnalyseReturnValue<List<DITTaskHeader>>,
               scpi);
        }
        /// <summary>
        /// 操作：获取设备任务
        /// </summary>
        public iResponse<DIInstrument> GetTaskInstrument(string instrumentId)
        {
            // The instrument ID follows a single space, and the reply is parsed into a
            // DIInstrument object.
            string scpi = "TASK:INSTrument? " + instrumentId;
            return OnExecute<DIInstrument>(
              AnalyseReturnValue<DIInstrument>,
                scpi);

        }
        /// <summary>
        /// 操作：获取设备结果数量
        /// </summary>
        public iResponse<Int32> GetTaskResultCount(string taskId)
        {
            // Unlike the folder and task counts, this one goes through InnerGetInt32 rather than
            // OnExecute, and it counts the results of one task.
            string scpi = "TASK:INSTrument:RESult:COUNt? " + taskId;
            return InnerGetInt32(scpi);
        }
        /// <summary>
        /// 操作：获取设备结果信息
        /// </summary>
        public iResponse<List<DITRsultInfoHeader>> GetTaskResultHeader(string taskId, Int32 index, Int32 count)
        {
            // The task ID and start index come first, and count is capped as in GetAllTaskHeader;
            // task T, index 20 and count 15 give "TASK:INSTrument:RESult:CATalog? T,20,10".
            string scpi = "TASK:INSTrument:RESult:CATalog? " + taskId + "," + index.ToString() + ",";
            if (count > 10)//每次最多读10个
            {
                scpi += "10";
            }
            else
            {
                scpi += count.ToString();
            }
            return OnExecute<List<DITRsultInfoHeader>>(AnalyseReturnValue<List<DITRsultInfoHeader>>,
                scpi);
        }
        /// <summary>
        /// 操作：清除所有设备结果信息
        /// </summary>
        public iResponse ClearTaskAllResults(string taskId)
        {
            // Clears every result of the given task in one command, with no result IDs needed, and
            // only reports success or error.
            string scpi = "TASK:INSTrument:RESult:CLEar " + taskId;
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：根据结果ID读取结果
        /// </summary>
        public iResponse<DITResultInfo> GetTaskResult(string resultId)
        {
            // One result is fetched by its ID and the reply is parsed into a DITResultInfo.
            string scpi = "TASK:RESult? " + resultId;
            return OnExecute<DITResultInfo>(
              AnalyseReturnValue<DITResultInfo>,
                scpi);
        }
        /// <summary>
        /// 操作：获取结果总数
        /// </summary>
        public iResponse<int> GetAllTaskResultCount()
        {
            // This count takes no task ID, unlike GetTaskResultCount, which is scoped to one task.
            string scpi = "TASK:RESult:COUNt?";
            return OnExecute<Int32>(
                AnalyseReturnValue<Int32>,
                scpi);
        }

        /// <summary>
        /// 操作：删除任务
        /// </summary>
        public iResponse<Int32> ClearTask(string taskId)
        {
            // The same TASK:DELete header serves both tasks and results; the first argument, TASK
            // here, tells the device what kind of object the ID names.
            string scpi = "TASK:DELete TASK," + taskId;
            return OnExecute<Int32>(AnalyseReturnValue<Int32>,
              scpi);
        }
        /// <summary>
        /// 操作：删除任务结果
        /// </summary>
        public iResponse<Int32> ClearResult(string resultId)
        {
            // RESULT as the first argument makes the same DELete header remove a result by its ID,
            // and the reply is parsed as an Int32.
            string scpi = "TASK:DELete RESULT," + resultId;
            return OnExecute<Int32>(AnalyseReturnValue<Int32>, scpi);
        }
        /// <summary>
        /// 操作：添加任务
        /// 根据类型直接添加任务
        /// </summary>
        public iResponse SetTaskAddTask(string className, string data)
        {
            // The class name and data are sent exactly as given. The other overload derives both
            // of them from an instrument object.
            string scpi = "TASK:ADD:INSTrument " + className + "," + data;
            return OnExecuteCheckError(scpi);
            
        }
        /// <summary>
        /// 操作：添加任务
        /// 这里添加的任务是Instrument类对象
        /// 该方法会自动匹配出对应的Scpi指令的第一个参数
        /// </summary>
        public iResponse SetTaskAddTask(DIInstrument instrument)
        {
            // Both strings stay empty when instrument is null, and the command is then sent as
            // "TASK:ADD:INSTrument ," with an empty class and payload.
            string Class = string.Empty;
            string DataValue = string.Empty;
            if (instrument != null)
            {
                // Each known category maps to the class name used as the command's first argument.
                // A category without a case leaves Class empty, while the payload is still
                // serialized and sent.
                switch (instrument.Category)
                {
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureDialGauge:
                        Class = "DIPressureDialGauge";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureDigitalGauge:
                        Class = "DIPressureDigitalGauge";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureTransmitter:
                        Class = "DIPressureTransmitter";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureSwitch:
                        Class = "DIPressureSwitch";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.IPConverter:
                        Class = "DIIPConverter";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.ValveOpeningMeter:
                        Class = "DIValveOpeningMeter";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.ElectricContactPressureGauge:
                        // The class name here does not follow the category's own name, so keep
                        // this pairing as it is when editing the mapping.
                        Class = "DIPressureContactGauge";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.IIConverter:
                        Class = "DIIIConverter";
                        break;
                    case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureTransducer:
                        Class = "DIPressureTransducer";
                        break;
                    default:
                        break;
                }
                // The instrument is serialized with protobuf-net into memory and then
                // Base64-encoded, so the binary payload can travel as text inside the command
                // string.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    ProtoBuf.Serializer.Serialize(memoryStream, instrument);

                    byte[] buffer = new byte[memoryStream.Length];
                    // Serialize leaves the stream position at the end, so the rewind is needed;
                    // without it Read would copy nothing and the buffer would stay unfilled.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    memoryStream.Read(buffer, 0, buffer.Length);
                    DataValue = Convert.ToBase64String(buffer);
                }
            }
            // For example, a PressureSwitch instrument gives "TASK:ADD:INSTrument
            // DIPressureSwitch,<Base64 of its serialized bytes>".
            string scpi = "TASK:ADD:INSTrument " + Class + "," + DataValue;
            return this.OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：添加结果
        /// </summary>
        public iResponse SetTaskAddResult(string result)
        {
            // The result text is the only argument and is passed unchanged, so its format is
            // entirely up to the caller.
            string scpi = "TASK:ADD:RESult " + result;
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 操作：查询任务数量
        /// key为<see cref="QueryTaskCondition"/>其value为查询值字符串
        /// </summary>
        public iResponse<int> GetQueryTaskCount(Dictionary<int,string> conditionList)
        {
            // The condition string is appended straight after the header; with a null or empty
            // dictionary nothing follows the header.
            string scpi = "TASK:Query:INSTrument:COUNt? ";
            string conditionString;
            // The bool that AnalysisCondition returns is not used here; an empty condition shows
            // up only as an empty string.
            AnalysisCondition(conditionList, out conditionString);
            scpi += conditionString;
            return InnerGetInt32(scpi);
        }

        /// <summary>
        /// 操作：带条件查询任务
        /// </summary>
        /// <param name="conditionList">key为QueryTaskCondition类型，为0表示UUID</param>
        public iResponse<List<DITTaskHeader>> GetQueryTaskHeader(Dictionary<int, string> conditionList, int index, int count)
        {
            string conditionString;
            AnalysisCondition(conditionList, out conditionString);
            // The conditions come first, then index, then count capped at ten. For example
            // {0:"abc"} with index 0 and count 12 gives TASK:Query:INSTrument? "0,abc",0,10.
            string scpi = string.Format("{0}{1},{2},{3}", "TASK:Query:INSTrument? ", conditionString, index.ToString(), count > 10 ? "10" : count.ToString());
            return OnExecute<List<DITTaskHeader>>(AnalyseReturnValue<List<DITTaskHeader>>,
               scpi);
        }

        /// <summary>
        /// 操作：查询结果数量
        /// key为<see cref="QueryTaskCondition"/>其value为查询值字符串
        /// </summary>
        public iResponse<int> GetQueryResultCount(Dictionary<int, string> conditionList)
        {
            // Counts matching results using the same condition encoding as the task query count,
            // and parses the reply through InnerGetInt32.
            string scpi = "TASK:Query:Result:COUNt? ";
            string conditionString;
            AnalysisCondition(conditionList, out conditionString);
            scpi += conditionString;
            return InnerGetInt32(scpi);
        }
        /// <summary>
        /// 操作：带条件查询结果
        /// </summary>
        /// <param name="conditionList">key为TaskResultCondition类型，为0表示UUID</param>
        public iResponse<List<DITRsultInfoHeader>> GetQueryResultHeader(Dictionary<int, string> conditionList, int index, int count)
        {
            string conditionString;
            AnalysisCondition(conditionList, out conditionString);
            // Built like GetQueryTaskHeader, with the conditions, index and count capped at ten,
            // but it lists result headers.
            string scpi = string.Format("{0}{1},{2},{3}", "TASK:Query:Result? ", conditionString, index.ToString(), count > 10 ? "10" : count.ToString());
            return OnExecute<List<DITRsultInfoHeader>>(AnalyseReturnValue<List<DITRsultInfoHeader>>,
               scpi);
        }
        /// <summary>
        /// Turns the key/value pairs into one double-quoted, comma-separated argument and returns
        /// whether any condition was present. The pairs appear in the dictionary's enumeration
        /// order.
        /// </summary>
        private bool AnalysisCondition(Dictionary<int, string> conditionList, out string conditionString)
        {
            // A null dictionary and an empty one are treated alike: both give an empty string and
            // false, so callers can append the result without checking it.
            if (conditionList == null || conditionList.Count == 0)
            {

                conditionString = string.Empty;
                return false;
            }

            //解析输入条件，封装成以冒号，逗号等运算符分隔的字符串
            conditionString = "";
            foreach (var item in conditionList)
            {
                // Each pair adds "key,value,", so {1:"A", 4:"B"} builds "1,A,4,B,".
                conditionString += string.Format("{0},{1},", item.Key, item.Value);
            }
            // The dictionary is non-empty at this point, so the string ends in exactly one
            // trailing comma, and removing the last character drops it.
            conditionString = conditionString.Substring(0, conditionString.Length - 1);
            // The quotes make the whole list one SCPI argument, so "1,A,4,B" reaches the device as
            // a single quoted string.
            conditionString = string.Format("\"{0}\"", conditionString);
            return true;
        }
        #endregion 任务管理

        #region 开关

        /// <summary> 切换选择项：快速切换和平滑切换
        /// 指示是否适用快速切换。
        /// 指示快速切换的工作范围。
        /// unLimit：如果快速切换条件
        /// out：指定范围内禁用快速切换
        /// in：指定范围内启用快速切换。
        /// 该范围关于设置点的百分比来表示。
        /// </summary>
        /// <param name="switchMode">快速切换选项：apply（使用快速切换） fastvalue（平滑切换）</param>
        /// <param name="rangeDown">范围下限</param>
        /// <param name="rangeUp">范围上限</param>
        public iResponse SetSwitchMeasure( SwitchMode switchMode, double rangeDown, double rangeUp)
        {
            // The state is converted to its number (1, 0 or 2). The operating mode goes out in its default
            // string form, and the two range limits follow as percentages of the setpoint.
            string scpi = string.Format("SWITch:MODE {0},{1},{2},{3}",
                Convert.ToInt32(switchMode.State), switchMode.SwitchingOperationMode, DataConverter.DoubleToICString(rangeDown), DataConverter.DoubleToICString(rangeUp));
            return OnExecuteCheckError(
                scpi);
        }
        #endregion 开关

        #region 服务命令逻辑

        /// <summary>
        /// 操作：运行程序
        /// </summary>
        public iResponse RunProgram(string progname, string parameters)
        {
            // The program name is always sent in double quotes, so RunProgram("calib", "") sends
            // PROGram:RUN "calib".
            string scpi = string.Format("PROGram:RUN \"{0}\"", progname);
            // Parameters become a second quoted argument only when they are non-empty; ("calib",
            // "-v") sends PROGram:RUN "calib","-v".
            if (!string.IsNullOrEmpty(parameters))
            {
                scpi += string.Format(",\"{0}\"", parameters);
            }

            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：退出程序
        /// </summary>
        public iResponse StopProgram(string progname)
        {
            string scpi;
            // With a null or empty name, a bare PROGram:EXIT is sent with no argument; otherwise
            // the name goes out quoted.
            if (!string.IsNullOrEmpty(progname))
                scpi = string.Format("PROGram:EXIT \"{0}\"", progname);
            else
                scpi = "PROGram:EXIT";

            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：检查程序运行状态
        /// </summary>
        public iResponse<string> CheckProgramState(string progname)
        {
            // The name follows the same rule as StopProgram, and the state comes back as raw text
            // for the caller to interpret.
            string scpi = string.Empty;
            if (!string.IsNullOrEmpty(progname))
                scpi = string.Format("PROGram:STATe? \"{0}\"", progname);
            else
                scpi = "PROGram:STATe?";
            return InnerGetString(scpi);
        }

        #endregion 服务命令逻辑

        #region 数据记录器

        /// <summary>
        /// 操作：1、读取数据记录器Log数据
        /// 对应上位机命令：Device_GetXMLDataLog(string xmlPath)
        /// </summary>
        public iResponse<string[]> GetAllLog()
        {
            // The list of traces is parsed by AnalyseReturnValue into a string array.
            string scpi = "TRACe:CATalog?";

            return OnExecute<string[]>(this.AnalyseReturnValue<string[]>,
                scpi);
        }

        /// <summary>
        /// The trace number is part of the command header, not an argument, so trace 2 sends
        /// "TRACe2:DATA?"; the data is returned as raw text.
        /// </summary>
        public iResponse<string> GetLogData(Int32 trace)
        {
            string scpi = string.Format("TRACe{0}:DATA?", trace);
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 操作：2、启动数据记录器
        /// 对应上位机命令：StartLogging()
        /// </summary>
        public iResponse StartLogging()
        {
            // Start and stop take no arguments, and GetLogState reads the state back with
            // TRACe:STATe?.
            string scpi = "TRACe:STARt";

            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：2、停止数据记录器
        /// 对应上位机命令：StopLogging()
        /// </summary>
        public iResponse StopLogging()
        {
            string scpi = "TRACe:STOP";

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// The state reply is returned as unparsed text, unlike the bool-valued diagnostics further
        /// down.
        /// </summary>
        public iResponse<string> GetLogState()
        {
            string scpi = "TRACe:STATe?";
            return this.InnerGetString(scpi);
        }


        #endregion 数据记录器


        #region 诊断

        /// <summary>
        /// 操作：系统自检
        /// 对应上位机命令：GetSerialNumber
        /// </summary>
        public iResponse<string> GetSerialNumber()
        {
            // The serial number is read with DIAGnostic:IDN?, and SetSerialNumber writes it with
            // the same header.
            string scpi = "DIAGnostic:IDN?";
            return OnExecute<string>(
                this.AnalyseReturnValue<string>,
                scpi);
        }

        #region 调校参数超量程启用状态--------------
        /// <summary>
        /// 设置调校参数超量程启用状态
        /// </summary>
        public  iResponse SetCalibrationlimit(bool iSEnable)
        {
            // The bool is sent as "1" or "0".
            string scpi = "DIAGnostic:CONTrollercalibrationlimit:ENABled " + (iSEnable ? "1" : "0");
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 获取启用调校参数超量程启用状态
        /// </summary>
        public  iResponse<string> GetCalibrationlimit()
        {
            // The reply is returned as raw text rather than a bool, so the caller sees exactly
            // what the device answered.
            string scpi = "DIAGnostic:CONTrollercalibrationlimit:ENABled?" ;
            return InnerGetString(scpi);
        }

        #endregion 调校参数超量程启用状态--------------
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：SetSerialNumber
        /// </summary>
        public iResponse SetSerialNumber(string SN)
        {
            // The serial number follows a space, unquoted and exactly as given.
            string scpi = "DIAGnostic:IDN " + SN;
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetDevType()
        /// </summary>
        public iResponse<string> GetDevType()
        {
            // This sends the same MODel? query as GetPrimaryDevType, but it returns the text
            // through InnerGetString instead of OnExecute and AnalyseReturnValue.
            string scpi = "DIAGnostic:MODel?";
            return InnerGetString(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetPrimaryDevType()
        /// </summary>
        public iResponse<string> GetPrimaryDevType()
        {
            string scpi = "DIAGnostic:MODel?";
            return OnExecute<string>(
                this.AnalyseReturnValue<string>,
                scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetSecondaryDevType()
        /// </summary>
        public iResponse<string> GetSecondaryDevType()
        {
            // The secondary type is read with MODel1?, while the primary type is written with
            // MODel0 and read with MODel?.
            string scpi = "DIAGnostic:MODel1?";
            return OnExecute<string>(
                this.AnalyseReturnValue<string>,
                scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：SetPrimaryDevType(string devType)
        /// 设置设备主类型
        ///   APC2INT: denotes the Telveria intrinsically safe APC2 Series.
        ///   APC2405: denotes the Telveria APC 2400 Series
        ///   DPSEX: denotes the Telveria DPSEX Digital Pressure Switch/gauge.
        /// </summary>
        public iResponse SetPrimaryDevType(string devType)
        {
            // The primary type is sent in double quotes, using values such as those listed in the
            // summary.
            string scpi = string.Format("DIAGnostic:MODel0 \"{0}\"", devType);
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：SetSecondaryDevType(string devType)
        ///  设置设备副类型
        ///  要使用APC2的设备，将VOLT选项设置为18-26,然后将CURREnt选项设置为4-20或0-24选项
        ///  3 WIRE
        /// </summary>
        public iResponse SetSecondaryDevType(string devType)
        {
            // A non-empty secondary type gets a leading hyphen inside the quotes: "VOLT" sends
            // DIAGnostic:MODel1 "-VOLT".
            string scpi = string.Format("DIAGnostic:MODel1 \"-{0}\"", devType);
            // A null or empty value instead sends an empty quoted argument, MODel1 "", because
            // string.Format writes null as empty text.
            if(string.IsNullOrEmpty(devType))
            {
                scpi = string.Format("DIAGnostic:MODel1 \"{0}\"", devType);
            }
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetHostTagValues()
        /// 获取主机系统的Tag值
        /// </summary>
        public iResponse<string> GetHostTagValues()
        {
            // The tag is returned as raw text.
            string scpi = "DIAGnostic:TAG?";
            return InnerGetString(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：SetHostTagValues(string tag)
        /// 设置主机系统的Tag值
        /// tag:3-8字节，可显示可打印的ASCII字符
        /// </summary>
        public iResponse SetHostTagValues(string tag)
        {
            // The tag is sent unquoted, and the length and character limits in the summary are not
            // checked here; the caller has to meet them.
            string scpi = String.Format("DIAGnostic:TAG {0}", tag);
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetHostName()
        /// 获取主机系统的名字值
        /// </summary>
        public iResponse<string> GetHostName()
        {
            // The name is returned as raw text.
            string scpi = "DIAGnostic:NAME?";
            return InnerGetString(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：SetHostName(string name)
        /// 设置主机系统的名字值
        /// name:1-21字节为一个字符串，如果需要多行组成这些字节，那么只有最后一行以空格符或空字符结尾，最后添加的字符将会忽略
        /// </summary>
        public iResponse<string> SetHostName(string name)
        {
            // This set command goes through InnerGetString, so whatever text the device replies
            // with is handed back to the caller.
            string scpi = String.Format("DIAGnostic:NAME {0}", name);
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetHostGuid()
        /// 获取主机系统的Guid值
        /// </summary>
        public iResponse<string> GetHostGuid()
        {
            // The GUID is returned as text, not parsed into a Guid.
            string scpi = "DIAGnostic:GUID?";
            return InnerGetString(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：SetHostGuid(Guid guid)
        /// 设置主机系统的Guid值
        /// guid存储为以连接字符分组格式化为 32 位数字的集合，其形式如下：
        ///0000xxxx - 0000 - 0000 - 0000 - 00000000038a
        ///00000000 - 0000 - 0000 - 0000 - 0003xxxx038a
        /// </summary>
        public iResponse SetHostGuid(Guid guid)
        {
            // Guid.ToString() with no format gives the default form of 32 hex digits in
            // hyphen-separated groups.
            string scpi = String.Format("DIAGnostic:GUID {0}", guid.ToString());
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetConfigurationFile(string fileName,string section,string key)
        /// 获取规格文件某段某个键的值
        /// </summary>
        public iResponse<string> GetConfigurationFile(string fileName, string section, string key)
        {
            // Only the file name is quoted; section and key go out bare after commas.
            string scpi = String.Format("DIAGnostic:PROFile? \"{0}\",{1},{2}", fileName,section,key);
            return InnerGetString(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：SetConfigurationFile(string fileName, string section, string key,string value)
        /// 设置规格文件某段某个键的值
        /// </summary>
        public iResponse SetConfigurationFile(string fileName, string section, string key, string value)
        {
            // Same layout as GetConfigurationFile, with the value as a fourth bare argument.
            string scpi = String.Format("DIAGnostic:PROFile \"{0}\",{1},{2},{3}", fileName, section, key, value);
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetHostSoftwareVersionNumberAll()
        /// 获取所有主机系统程序的版本号
        /// </summary>
        public iResponse<iVersion> GetHostSoftwareVersionNumberAll()
        {
            // The ALL argument asks for the versions of all programs, and InnerGetiVersion turns
            // the reply into an iVersion.
            string scpi = "DIAGnostic:VERSion? ALL";
            return InnerGetiVersion(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetHostSoftwareVersionNumberByName()
        /// 获取指定主机系统程序的版本号
        /// </summary>
        public iResponse<iVersion> GetHostSoftwareVersionNumberByName(string fileName)
        {
            // The program's file name is sent unquoted.
            string scpi = string.Format("DIAGnostic:VERSion? {0}",fileName);
            return InnerGetiVersion(scpi);
        }
        /// <summary>
        /// 操作：自检
        /// 对应上位机命令：GetHostSoftwareVersionNumber()
        /// 获取主机系统程序的版本号
        /// </summary>
        public iResponse<iVersion> GetHostSoftwareVersionNumber()
        {
            // The query takes no argument, and InnerGetiVersion parses the reply.
            string scpi = "DIAGnostic:VERSion?";
            return InnerGetiVersion(scpi);
        }
        /// <summary>
        /// 操作：获取系统的程序版本
        /// </summary>
        public iResponse<string> GetVersion()
        {
            // Same query as GetHostSoftwareVersionNumber, but the reply is returned as a plain
            // string instead of an iVersion.
            string scpi = "DIAGnostic:VERSion?";
            return InnerGetString(scpi);
        }
        /// <summary>
        /// 获取仪表最大，最小测量值单位选择开关状态
        /// </summary>
        public iResponse<List<bool>> GetFunctionState(FunctionType FUCtype)
        {
            // The feature type is sent as its numeric enum value, and the reply is parsed into a
            // list of bools.
            string scpi = "DIAGnostic:FEATures:ENABle? " + (int)FUCtype;
            return OnExecute<List<bool>>(this.AnalyseReturnValue<List<bool>>,
                scpi);
        }
        /// <summary>
        /// 设置仪表最大，最小测量值单位选择开关状态
        /// </summary>
        /// <param name="FUCtype">SCPI的第一个参数</param>
        /// <param name="isOpen">要设置的开关状态，打开或关闭</param>
        public iResponse SetFunctionState(FunctionType FUCtype,OpenCloseState isOpen)
        {
            // Both enums go out as their numeric values, the feature first and the open or close
            // state second.
            string scpi = String.Format( "DIAGnostic:FEATures:ENABle {0},{1}",(int)FUCtype,(int)isOpen);
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 获取所有开机启自定义动画
        /// </summary>
        public iResponse<List<string>> GetAllLogoImage()
        {
            // The logo list is parsed into a list of strings.
            string scpi = "DIAGnostic:LOGO?";
            return OnExecute<List<string>>(this.AnalyseReturnValue<List<string>>, scpi);
        }
        /// <summary>
        /// 设置开机启自定义动画
        /// </summary>
        /// <param name="Company">要设置的目标公司，使用枚举表示(目前只有Telveria和ConST两种类型)</param>
        public iResponse SetDeviceBootLogo(CompanyName Company)
        {
            // The list is used only to build the failure response below.
            List<iResult> objList = new List<iResult>();
            string fileName = string.Empty;
            // Only the two named enum values map to a bitmap file name. Any other value returns
            // Fault4000 with an empty result list, and no command is sent.
            if (Company == CompanyName.ConST)
                fileName = "ConST.bmp";
            else if (Company == CompanyName.Telveria)
                fileName = "Telveria.bmp";
            else
            {
                return new iResponse(objList, iErrorCode.Fault4000);
            }

            // Unlike most commands in this file, the file name is wrapped in single quotes.
            string scpi = "DIAGnostic:LOGO '" + fileName + "'";
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 删除开机启自定义动画
        /// 在进行Device_SetDeviceBootLogo('Telveria.bmp')后宁可自检
        /// </summary>
        /// <param name="Company">要删除的目标公司</param> 
        public iResponse DelDeviceBootLogo(CompanyName Company)
        {
            // Same mapping as SetDeviceBootLogo, with the same early Fault4000 return for any
            // other value.
            List<iResult> objList = new List<iResult>();
            string fileName = string.Empty;
            if (Company==CompanyName.ConST)
                fileName = "ConST.bmp";
            else if (Company==CompanyName.Telveria)
                fileName = "Telveria.bmp";
            else
            {
                return new iResponse(objList, iErrorCode.Fault4000); 
            }
            // The delete command also uses single quotes around the file name.
            string scpi = "DIAGnostic:LOGO:DELete '" + fileName + "'";
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 初始化注册表
        /// </summary>
        public iResponse InitiateRegistry()
        {         
            // This form has no argument, while CancelAutoStartRegistry and SetAutoStartRegistry
            // send the same header with 0 and 1.
            string scpi = "SYSTem:REGistry:INITiate";
            //调用父类公有方法执行SCPI
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 取消自动启动
        /// </summary>
        public iResponse CancelAutoStartRegistry()
        {          
            // Argument 0 is the cancel form, and SetAutoStartRegistry sends 1 with the same
            // header.
            string scpi = "SYSTem:REGistry:INITiate 0";
            //调用父类公有方法执行SCPI
            return OnExecuteCheckError(scpi);
           
        }
        /// <summary>
        /// 设置自动启动
        /// </summary>
        public iResponse SetAutoStartRegistry()
        {
            //生成SCPI
            string scpi = "SYSTem:REGistry:INITiate 1";
            //调用父类公有方法执行SCPI
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 设置注册表项的值
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="keyName">键名</param>
        /// <param name="keyValue">键值</param>
        public iResponse SetKeyValuesRegistry(string path, string keyName, string keyValue, string type)
        {
            //生成SCPI
            string scpi = string.Format("SYSTem:REGistry:DATA \"{0}\",\"{1}\",\"{2}\",{3}", path, keyName, keyValue, type);
            //调用父类公有方法执行SCPI
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 获取注册表项的值
        /// </summary>
        /// <param name="path">路径</param>
        public iResponse<string> GetKeyValuesRegistry(string path, string keyName)
        {
            //生成SCPI
            string scpi = string.Format("SYSTem:REGistry:DATA? \"{0}\",\"{1}\"", path, keyName);
            //调用父类公有方法执行SCPI
            return InnerGetString(scpi);       
        }
        /// <summary>
        /// 删除注册表项的值
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="keyName">重要字</param>
        public iResponse DelKeyValuesRegistry(string path, string keyName)
        {
            //生成SCPI
            string scpi = string.Format("SYSTem:REGistry:DELete \"{0}\",\"{1}\"", path, keyName);
            //调用父类公有方法执行SCPI
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// 保存注册表到文件
        /// </summary>
        public iResponse<string> SaveRegistry(RegistryPath path)
        {
            //生成SCPI
            string scpi = string.Format("DIAGnostic:REGistry:SAVE  {0}", path.ToString());
            //调用父类公有方法执行SCPI并返回结果
            return InnerGetString(scpi);
          
        }
        /// <summary>
        ///  升级业务程序
        /// </summary>
        public iResponse SoftwareUpgrade(string fileName)
        {
            // The file name is quoted. The single result of ExetuteNonQuery is wrapped into the
            // response directly rather than going through OnExecuteCheckError.
            List<iResult> objList = new List<iResult>();
            iResult result = ExetuteNonQuery(String.Format("DIAGnostic:SYSTem:UPDAte \"{0}\"", fileName));
            objList.Add(result);
            return new iResponse(objList);
        }
        
        public iResponse<string> GetEquipmentVPID()
        {
            // The reply text is returned as is.
            string scpi = "DIAGnostic:SYSTem:VPID?";
            return InnerGetString(scpi);
        }
        /// <summary>
        /// The argument is a fixed word, and the device's reply text is returned through
        /// InnerGetString.
        /// </summary>
        public iResponse<string> SetEquipmentVPIDByMICRosoft()
        {
            string scpi = "DIAGnostic:SYSTem:VPID MICRosoft";
            return InnerGetString(scpi);
        }
        /// <summary>
        /// Same command as SetEquipmentVPIDByMICRosoft, with a different fixed word as the
        /// argument.
        /// </summary>
        public iResponse<string> SetEquipmentVPIDByTelveRia()
        {
            string scpi = "DIAGnostic:SYSTem:VPID TelveRia";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// The mode word Manufactor comes first, then the password, unquoted, inside the command
        /// text.
        /// </summary>
        public iResponse ResetFactoryByManufactor(string password)
        {
            string scpi = string.Format("DIAGnostic:SYSTem:RESTore Manufactor,{0}", password);
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        /// Same restore command with the mode word User.
        /// </summary>
        public iResponse ResetFactoryByUser(string password)
        {
            string scpi = string.Format("DIAGnostic:SYSTem:RESTore User,{0}", password);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 设备开机时第一路3.3V直流供电是否失败
        /// 0 : pass
        /// 1 : fail
        /// </summary>
        public iResponse<bool> GetSystem3_3VInfo()
        {
            // The voltage check reply is parsed as a bool by AnalyseReturnValue; the summary gives
            // 0 as pass and 1 as fail.
            string scpi = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<bool>(this.AnalyseReturnValue<bool>, scpi);
        }
        /// <summary>
        /// 设备开机时2.7v
        /// 0 : pass
        /// 1 : fail
        /// </summary>
        public iResponse<bool> GetSystem27VInfo()
        {
            // The query is the same header as GetSystem3_3VInfo, and its reply is parsed as a
            // bool.
            string scpi = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<bool>(this.AnalyseReturnValue<bool>, scpi);
        }
        /// <summary>
        /// 设备开机时5v
        /// 0 : pass
        /// 1 : fail
        /// </summary>
        public iResponse<bool> GetSystem5VInfo()
        {
            // The query is again DIAGnostic:SYSTem:INFOs:VOLTages?, and its reply is parsed as a
            // bool by AnalyseReturnValue.
            string scpi = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<bool>(this.AnalyseReturnValue<bool>, scpi);
        }
        #endregion 诊断


        #endregion SCPI读取
        #endregion 任务管理环境--------------


    }
}
