/*
 * Builds SCPI-style text commands for one HPC device and sends them through the shared OnExecute,
 * OnExecuteCheckError and InnerGet* helpers. Replies are turned into typed results by the matching
 * Analysers delegate. The commands cover the startup menu, stored tasks and their results, feature
 * flags, data-logger curves, the pump test, self tuning, barometric-sensor calibration and leak
 * tests. Listing follows one pattern: a count query, then paged catalog or query calls that take a
 * start index and a count capped per command, then detail reads by Guid or name. Only
 * GetSelfTuningState and GetDataLoggerDatas issue more than one command; each other method sends a
 * single command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Scpi.Data;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.DataLogger;
using Selbera.Comm.Devices.HPCTask;

namespace Selbera.Comm.Devices
{
    public partial class HPCBase
        : SCPI_ECHO_BaseDevice,
        IResettable,
        IVersionStringReadable,
        ISerialNumberModifiable,
        IDevTypeModifiable,
        IKeyboardLockable,
        ISystemDateTimeModifiable,
        Interface.IBuzzerSettable,
        IPressureControllerDataReadable_AllData,
        ISupplyPressureMeasurementReadable,
        IVacuumPressureMeasurementReadable,
        IAtmosReadable,
        IPressureControlRangeModifiable,
        IPressureSetValueModifiable,
        IPressureControlModeModifiable,
        IMeasureValueReadable_Switch,
        IPressureStableStateReadable,
        IVentPressureModifiable,
        IMeasureItemChangable_mA,
        IMeasureItemChangable_V,
        IMeasureItemChangable_Switch,
        IMeasureValueReadable,
        I24VStateChangable
    {

        #region Menu

        /// <summary>
        /// 打开语言
        /// </summary>
        /// <param name="language">语言枚举</param>
        /// <returns>响应</returns>
        public iResponse OpenLanguage(MachineLanguages language)
        {
            // OpenLanguage and CloseLanguage both delegate to SetLanguages and differ only in the
            // OpenCloseState flag they pass.
            return SetLanguages(OpenCloseState.Open, language);
        }

        /// <summary>
        /// 关闭语言
        /// </summary>
        /// <param name="language">语言枚举</param>
        /// <returns>响应</returns>
        public iResponse CloseLanguage(MachineLanguages language)
        {
            return SetLanguages(OpenCloseState.Close, language);
        }

        /// <summary>
        /// 设置主机语言
        /// </summary>
        /// <returns>响应</returns>
        public iResponse SetMachineLanguage()
        {
            List<string> langs = new List<string>();
            // Walks every name of the MachineLanguages enum, so adding an enum member adds it to
            // the device's language list unless it is excluded below.
            foreach (string item in Enum.GetNames(typeof(MachineLanguages)))
            {
                
                // These three members are left out of the command: en_JM, es_EC and the Un_Know
                // placeholder.
                if (item != MachineLanguages.en_JM.ToString() 
                    && item != MachineLanguages.es_EC.ToString() 
                    && item != MachineLanguages.Un_Know.ToString())
                {
                    // Enum names cannot hold hyphens, so underscores are turned into the
                    // hyphenated tag form; a member named a_B is sent as a-B.
                    string tempString = item.Replace("_", "-");
                    langs.Add(tempString);
                }
            }
            string[] arrayss = langs.ToArray();

            // The {0} slot inserts the single space between header and argument, and the tags are
            // joined with commas inside one quoted string, giving a command such as
            // DIAGnostic:LANGuage "a-B,c-D".
            string cmdstr = string.Format("DIAGnostic:LANGuage{0}\"{1}\"", " ",string.Join(",", arrayss));
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 获取设备可选启动界面
        /// </summary>
        /// <returns>启动画面列表及当前屏幕显示图片</returns>
        public iResponse<List<StartupLogosModel>> GetAvailableStartupPictures()
        {
            string cmdstr = "DIAGnostic:LOGO?";
            // The reply is parsed by MakeLogosModelList into the list of available startup
            // pictures.
            return OnExecute<List<Data.StartupLogosModel>>(Analysers.MakeLogosModelList, cmdstr);
        }

        /// <summary>
        /// 设置当前启动画面
        /// </summary>
        /// <param name="logosModel">启动画面类型</param>
        /// <returns>响应</returns>
        public iResponse SetStartupLogo(StartupLogosModel logosModel)
        {
            string tempStr = string.Empty;
            
            // Only the two known picture values map to a bitmap file name, which is then sent
            // inside double quotes.
            if (logosModel == StartupLogosModel.ConSTPictrue)
                tempStr = "ConST.bmp";
            else if (logosModel == StartupLogosModel.TelveriaPictrue)
                tempStr = "Telveria.bmp";

            string cmdstr = "DIAGnostic:LOGO \""+tempStr+"\"";

            return OnExecuteCheckError(cmdstr);
        }


        #endregion

        #region Task

        /// <summary>
        /// 获取Task的总数量
        /// </summary>
        /// <returns>Task的总数量</returns>
        public iResponse<int> GetTaskCount()
        {
            string cmdstr = "TASK:COUNt?";
            // InnerGetInt32 sends the query and parses the reply as a single integer.
            return InnerGetInt32(cmdstr);    
        }

        /// <summary>
        /// 获取查询满足选中条件的任务的数量
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>满足查询条件任务的数量</returns>
        public iResponse<int> GetQueryTaskCount(DIQueryInstumentConditions conditions)
        {
            string cmdStr = "TASK:Query:INSTrument:COUNt? ";
            // SolutionInstrumentCondition renders the conditions as the query's argument text;
            // GetQueryTaskBriefInfo uses the same helper, so a count and its paged list are built
            // from identical filters.
            cmdStr += SolutionInstrumentCondition(conditions);

            return InnerGetInt32(cmdStr);
        }

        /// <summary>
        /// 获取查询结果集满足选中条件的数量
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>满足查询条件结果集的数量</returns>
        public iResponse<int> GetQueryResultCount(DIQueryResultConditions conditions)
        {
            string cmdStr = "TASK:Query:RESult:COUNt? ";
            // SolutionResultCondition plays the same role for result queries and is shared with
            // GetQueryResultBriefInfo.
            cmdStr += SolutionResultCondition(conditions);

            return InnerGetInt32(cmdStr);
        }


        /// <summary>
        /// 获取Task任务简要信息
        /// </summary>
        /// <param name="index">获取task的Index</param>
        /// <param name="count">获取task的个数</param>
        /// <returns>DITaskHeader</returns>
        public iResponse<List<DITaskHeader>> GetTaskHeader(uint index, ushort count)
        {
            string cmdstr = "TASK:CATalog? " + index.ToString() + ",";
            // At most 10 headers are requested per command; a count of 25 still sends 10, so a
            // pager must advance index by the number of items actually returned, not by the count
            // it asked for.
            if (count > 10)
            {
                cmdstr += "10";
            }
            else
            {
                cmdstr += count.ToString();
            }

            // MakeTaskBriefInfoFromHpc turns the catalog reply into DITaskHeader entries.
            return OnExecute<List<DITaskHeader>>(Analysers.MakeTaskBriefInfoFromHpc, cmdstr);
        }
 

        /// <summary>
        /// 按照task的ID获取Task
        /// </summary>
        /// <param name="instrumentId">task的ID</param>
        /// <returns>Task</returns>
        public iResponse<DIInstrument> GetTaskInstrument(Guid instrumentId)
        {
            // A Guid is sent unquoted in its default hyphenated form, while the name overload
            // below wraps its argument in double quotes; the device tells the two lookups apart by
            // this.
            string cmdstr = "TASK:INSTrument? " + instrumentId.ToString();

            return OnExecute<DIInstrument>(Analysers.MakeTaskInstrument, cmdstr);
        }


        /// <summary>
        /// 根据名称获取Task
        /// </summary>
        /// <param name="deviceName">task的名称</param>
        /// <returns>Task</returns>
        public iResponse<DIInstrument> GetTaskInstrument(string deviceName)
        {
            string cmdstr = "TASK:INSTrument? \"" + deviceName + "\"";

            // Both overloads share the MakeTaskInstrument parser, so the same DIInstrument shape
            // comes back whichever key is used.
            return OnExecute<DIInstrument>(Analysers.MakeTaskInstrument, cmdstr);
        }

        /// <summary>
        /// 获取某个任务的结果集的个数
        /// </summary>
        /// <param name="instrumentId">任务的ID</param>
        /// <returns>结果集的个数</returns>
        public iResponse<int> GetTaskInstrumentResultCount(Guid instrumentId)
        {
            string cmdstr = "TASK:INSTrument:RESult:COUNt? " + instrumentId.ToString();

            // Returns only the number of results stored for one task;
            // GetTaskInstrumentResultHeader and GetTaskInstrumentResult then page through them by
            // position.
            return InnerGetInt32(cmdstr);
        }

        /// <summary>
        /// 获取查询任务的简要信息
        /// </summary>
        /// <param name="conditions">要查询的条件</param>
        /// <param name="index">集合开始的Id</param>
        /// <param name="count">集合的大小 不能超过25</param>
        /// <returns>返回查询任务的简要信息</returns>
        public iResponse<List<DIInstrumentBriefInfo>> GetQueryTaskBriefInfo(DIQueryInstumentConditions conditions, int index, int count)
        {
            // Page size is capped at 25 here, unlike the 10-item catalog; a negative count is not
            // rejected and is sent as given.
            if (count > 25)
                count = 25;

            string cmdstr = "TASK:Query:INSTrument? ";
            cmdstr += SolutionInstrumentCondition(conditions);

            // Index and count follow the condition text as extra comma-separated arguments.
            cmdstr = cmdstr + "," + index.ToString() + "," + count.ToString();
                                              
            return OnExecute<List<DIInstrumentBriefInfo>>(Analysers.MakeTaskInstrumentBriefInfoHandler, cmdstr);
        }

        /// <summary>
        /// 获取Task的结果集的基本信息
        /// </summary>
        /// <param name="instrumentId">task的ID</param>
        /// <param name="index">结果集的开始Id</param>
        /// <param name="count">结果集的最大数量</param>
        /// <returns> 结果集的基本信息</returns>
        public iResponse<List<DITestResultInfoHeader>> GetTaskInstrumentResultHeader(Guid instrumentId, uint index, ushort count)
        {
            // Arguments are the task Guid, the start position and a count capped at 10, in that
            // order.
            string cmdstr = "TASK:INSTrument:RESult:CATalog? " + instrumentId.ToString() + "," + index.ToString() + ",";
            if (count > 10)
            {
                cmdstr += "10";
            }
            else
            {
                cmdstr += count.ToString();
            }

            // Unlike the plain queries, this one passes an explicit iPolicy with Policy.Eof to
            // OnExecute, as do the other result reads below.
            return OnExecute<List<DITestResultInfoHeader>>(Analysers.MakeTaskResultInfoHeader, new iPolicy(5000, 100, 1, Policy.Eof), cmdstr);
        }

        /// <summary>
        /// 获取查询任务的简要信息
        /// </summary>
        /// <param name="conditions">要查询的条件</param>
        /// <param name="index">集合开始的Id</param>
        /// <param name="count">集合的大小 不能超过20</param>
        /// <returns>返回查询结果的简要信息</returns>
        public iResponse<List<DIResultBriefInfo>> GetQueryResultBriefInfo(DIQueryResultConditions conditions,
            int index, int count)
        {
            // The result query caps its page at 20, a smaller limit than the 25 used for task
            // queries.
            if (count > 20)
                count = 20;

            string cmdstr = "TASK:Query:RESult? ";
            cmdstr += SolutionResultCondition(conditions);

            // Index and count are appended after the conditions in the same way as in
            // GetQueryTaskBriefInfo.
            cmdstr = cmdstr + "," + index.ToString() + "," + count.ToString();
            
            return OnExecute<List<DIResultBriefInfo>>(Analysers.MakeTaskResultBriefInfo, new iPolicy(5000, 100, 1, Policy.Eof), cmdstr);
        }


        /// <summary>
        /// 获取Task的结果集(注意这里是获取Task的结果集，结果集是TestResultInfo类型的)
        /// </summary>
        /// <param name="instrumentId">task的ID</param>
        /// <param name="index">结果集的开始Id</param>
        /// <returns>TestResultInfo</returns>
        public iResponse<DITestResultInfo> GetTaskInstrumentResult(Guid instrumentId, uint index)
        {
            // Addresses one result by its position within a task's own result list; GetTaskAResult
            // instead addresses it by its own id in the result table, and each uses a different
            // parser.
            string cmdstr = "TASK:INSTrument:RESult? " + instrumentId.ToString() + "," + index.ToString();

            return OnExecute<DITestResultInfo>(Analysers.MakeTaskResult, new iPolicy(5000, 100, 1, Policy.Eof), cmdstr);
        }

        /// <summary>
        /// 获取Task的结果集(注意这里是获取任务数据表中的结果集)
        /// </summary>
        /// <param name="resultId">结果集的Id</param>
        /// <returns>TestResultInfo</returns>
        public iResponse<DITestResultInfo> GetTaskAResult(Guid resultId)
        {
            string cmdstr = "TASK:RESult? " + resultId.ToString();

            // MakeTaskResultInfo parses this reply, while the positional read above uses
            // MakeTaskResult.
            return OnExecute<DITestResultInfo>(Analysers.MakeTaskResultInfo, new iPolicy(5000, 100, 1, Policy.Eof), cmdstr);
        }

        /// <summary>
        /// 清空任务结果集
        /// </summary>
        /// <param name="instrumentId">任务ID</param>
        /// <returns>无</returns>
        public iResponse ClearTaskResults(Guid instrumentId)
        {
            // Clears the results of one task, found by Guid; the overload below finds the task by
            // name in quotes.
            string cmdstr = "TASK:INSTrument:RESult:CLEar " + instrumentId.ToString();
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 清空任务结果集
        /// </summary>
        /// <param name="instrumentName">任务名称</param>
        /// <returns>无</returns>
        public iResponse ClearTaskResults(string instrumentName)
        {
            string cmdstr = "TASK:INSTrument:RESult:CLEar \"" + instrumentName + "\"";
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 根据任务Id，清空数据表中的任务
        /// </summary>
        /// <param name="instrumentGuids">一个任务或多个任务</param>
        /// <returns> 无</returns>
        public iResponse DeleteTaskInstruments(List<Guid> instrumentGuids)
        {
            string ids = null;
            // Two or more ids are joined with commas inside one quoted argument and the trailing
            // comma is removed, so ids A and B give TASK:DELete INSTrument,"A,B".
            if (instrumentGuids.Count > 1)
            {
                ids = "\"";
                foreach (var item in instrumentGuids)
                {
                    ids = ids + item.ToString() + ",";
                }
                ids = ids.Remove(ids.Length - 1) + "\"";
            }
            else
            {
                // A single id is sent unquoted; the list must hold at least one id, since index 0
                // is read here.
                ids = instrumentGuids[0].ToString();
            }

            // The INSTrument keyword picks the task table; DeleteTaskResults sends RESult with the
            // same id format.
            string cmdstr = "TASK:DELete INSTrument," + ids;
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 根据任务结果集Id，清空数据表中的任务结果集
        /// </summary>
        /// <param name="resultIds">一个任务结果集或多个任务结果集</param>
        /// <returns> 无</returns>
        public iResponse DeleteTaskResults(List<Guid> resultIds)
        {
            string ids = null;
            // Builds the id argument exactly as DeleteTaskInstruments does: quoted and
            // comma-joined for several ids, bare for one, and at least one id is required.
            if (resultIds.Count > 1)
            {
                ids = "\"";
                foreach (var item in resultIds)
                {
                    ids = ids + item.ToString() + ",";
                }
                ids = ids.Remove(ids.Length - 1) + "\"";
            }
            else
            {
                ids = resultIds[0].ToString();
            }

            string cmdstr = "TASK:DELete RESult," + ids;
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 删除存储在PC机中所有task
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteAllInstruments()
        {
            // The ALL keyword takes the place of the id list to clear the whole task table.
            string cmdstr = "TASK:DELete INSTrument,ALL";
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 删除存储在PC机中的所有result
        /// </summary>
        /// <returns></returns>
        public iResponse DeleteAllResult()
        {
            // Same ALL form as DeleteAllInstruments, aimed at the result table.
            string cmdstr = "TASK:DELete RESult,ALL";
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 添加任务数据
        /// </summary>
        /// <param name="instrument">任务数据</param>
        /// <returns>无</returns>
        public iResponse AddTaskInstrument(DIInstrument instrument)
        {
            byte[] bytes = null;
            string str = string.Empty;
            //序列化任务对象
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // The object is encoded with protobuf-net as DIInstrument, so only members that
                // DIInstrument's protobuf contract declares are written.
                ProtoBuf.Serializer.Serialize<DIInstrument>(stream, instrument);

                bytes = new byte[stream.Length];
                // Serialization leaves the stream positioned at its end, so it is rewound before
                // the bytes are copied out; without this, Read would return nothing.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                stream.Read(bytes, 0, bytes.Length);

                //转化为字符串
                str = Convert.ToBase64String(bytes);
            }

            //添加任务
            string cmdstr = "TASK:ADD:INSTrument " + instrument.GetType().Name + "," + str;
            // Base64 lets the binary payload travel in a text command; GetType().Name sends the
            // runtime type name, which for a derived object is the subclass name even though the
            // payload was written as DIInstrument.
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 添加任务结果集
        /// </summary>
        /// <param name="taskResult">任务结果集</param>
        /// <returns>无</returns>
        public iResponse AddTaskResult(DITestResultInfo taskResult)
        {
            byte[] bytes = null;
            string str = string.Empty;
            //序列化结果值
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // Same protobuf-then-Base64 encoding as AddTaskInstrument, applied to
                // DITestResultInfo.
                ProtoBuf.Serializer.Serialize<DITestResultInfo>(stream, taskResult);

                bytes = new byte[stream.Length];
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                stream.Read(bytes, 0, bytes.Length);

                //转化为字符串
                str = Convert.ToBase64String(bytes);
            }

            //添加结果
            string cmdstr = "TASK:ADD:RESult " + taskResult.GetType().Name + "," + str;
            // The command carries the runtime type name followed by the Base64 payload, after a
            // comma.
            return OnExecute(cmdstr);
        }
        #endregion

        #region FUNC

        /// <summary>
        /// 获取设备的功能状态
        /// </summary>
        /// <returns>响应</returns>
        public iResponse<List<bool>> GetFunctionState(FunctionType FUCtype)
        {
            // The FunctionType value is sent as its integer, and MakeFunctionState turns the reply
            // into a list of flags.
            string cmdstr = "DIAGnostic:FEATures:ENABle? " + ((int)FUCtype).ToString();
            return OnExecute<List<bool>>(Analysers.MakeFunctionState, cmdstr);
        }

        /// <summary>
        /// 关闭设备功能
        /// </summary>
        /// <param name="FUCtype">设备的功能列表</param>
        /// <param name="isOpen">是否关闭特殊功能</param>
        /// <returns>响应</returns>
        public iResponse SetFunctionState(FunctionType FUCtype, bool isOpen)
        {
            // The flag is sent as 1 or 0, and the enum as its integer, giving for example
            // DIAGnostic:FEATures:ENABle 2,1.
            string isOpenStr = isOpen ? "1" : "0";

            string cmdStr = string.Format("DIAGnostic:FEATures:ENABle {0},{1}", (int)FUCtype, isOpenStr);
            return OnExecuteCheckError(cmdStr);
        }

        #endregion

        #region DataLogger

        /// <summary>
        /// 获取当前数据库中保存的曲线的数量
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetDataLoggerCount()
        {
            // Total number of stored curves, used to size the paging done by
            // GetDataLoggerBriefInfo.
            string cmdstr = "DATALOGGER:COUNt?";
            return InnerGetInt32(cmdstr);
        }

        /// <summary>
        /// 获取从指定位置开始指定数量的曲线的基本信息
        /// </summary>
        /// <param name="index">开始的曲线位置</param>
        /// <param name="count">曲线的数量</param>
        /// <returns>曲线的基本信息的列表</returns>
        public iResponse<List<LoggerSqliteBriefInfo>> GetDataLoggerBriefInfo(int index, uint count)
        {
            string cmdStr;
            // At most 5 curve summaries are requested per command; larger counts are cut to 5.
            if (count > 5)
            {
                cmdStr = "DATALOGGER:CATalog? " + index.ToString() + ",5";
            }
            else
            {
                cmdStr = "DATALOGGER:CATalog? " + index.ToString() + "," + count.ToString();
            }

            // The paged catalog reply is parsed by MakeDataLoggerBriefInfoFromHPC, the same parser
            // used by GetQueryLoggerBrieInfo.
            return OnExecute<List<LoggerSqliteBriefInfo>>(Analysers.MakeDataLoggerBriefInfoFromHPC, cmdStr);
        }

        /// <summary>
        /// 获取曲线的详细信息
        /// </summary>
        /// <param name="guid">曲线的唯一标识</param>
        /// <returns>曲线的详细信息</returns>
        public iResponse<LoggerInfo> GetDataLoggerInfo(Guid guid)
        {
            string cmdStr = "DATALOGGER:LOGGerinfo? " + guid.ToString();

            // Full details of one curve, identified by its Guid.
            return OnExecute<LoggerInfo>(Analysers.MakeLogerInfoFromHPC, cmdStr);
        }

        /// <summary>
        /// 获取统计信息
        /// </summary>
        /// <param name="guid">曲线的GUID</param>
        /// <returns>返回一个统计信息</returns>
        public iResponse<StatisticsDataToSave> GetSTATistical(Guid guid)
        {
            string cmdStr = "DATALOGGER:STATisticalDATA? " + guid.ToString();

            // Statistics for one curve, parsed by MakeStatisticsDataToSave.
            return OnExecute<StatisticsDataToSave>(Analysers.MakeStatisticsDataToSave, cmdStr);
        }

        /// <summary>
        /// 获取曲线的数据
        /// </summary>
        /// <param name="guid">曲线的唯一标识</param>
        /// <param name="length">曲线数据的长度</param>
        /// <returns>一个float[]数组</returns>
        public float[] GetDataLoggerDatas(Guid guid, int length)
        {
            // The data is read in chunks of 700 units each: count full chunks, then one partial
            // chunk of lastLength units.
            int startIndex = 0;
            int count = 0;
            int lastLength = 0;
            // When length is below 700 there are no full chunks, and the whole request goes out as
            // the partial chunk.
            if (length < 700)  //一次性返回的数据为700个
            {
                lastLength = length;
                count = 0;
            }
            else
            {
                // For length 1500 this gives count 2 and lastLength 100, so the commands ask for
                // ranges 0–699, 700–1399 and 1400–1499.
                count = length / 700;//一次性返回的数据为700个
                lastLength = length - count * 700;
            }

            // The result holds length / 4 floats, so each 700-unit chunk fills 175 slots; the code
            // expects four units per float, and with length 1500 the array has 375 entries.
            float[] bytes = new float[(length / 4)];
            for (int i = 0; i < count; i++)
            {
                //获取数据
                string cmdStr = "DATALOGGER:DATA? " + guid.ToString() + "," + startIndex.ToString() + "," + 700.ToString();
                // reply.Result is used without checking the response, so a failed read surfaces
                // here as an exception, not as an error response.
                var reply = OnExecute<float[]>(Analysers.MakeDataLoggerData, cmdStr);
                // Chunk i is copied to slot i * 175, so chunks lie back to back: with length 1500
                // they start at slots 0 and 175.
                Array.Copy(reply.Result, 0, bytes, i * 175, reply.Result.Length);
                // startIndex counts in the device's units, not in float slots, so it grows by 700
                // per chunk.
                startIndex += 700;
            }

            // The partial chunk is skipped when length is an exact multiple of 700.
            if (lastLength > 0)
            {
                //获取数据
                string cmdStr = "DATALOGGER:DATA? " + guid.ToString() + "," + startIndex.ToString() + "," + lastLength.ToString();
                var reply = OnExecute<float[]>(Analysers.MakeDataLoggerData, cmdStr);
                // The partial chunk lands after all full chunks, at slot count * 175; with length
                // 1500 that is slot 350, where 25 floats fill the array.
                Array.Copy(reply.Result, 0, bytes, count * 175, reply.Result.Length);
            }

            return bytes;
        }

        /// <summary>
        /// 删除曲线
        /// </summary>
        /// <param name="dataId"> guid</param>
        /// <returns>响应</returns>
        public iResponse DeleteDataLogger(Guid dataId)
        {
            // Deletes one curve, given by its Guid; DeleteAllDataLoggers uses CLEar with no
            // argument to remove them all.
            string cmdStr = "DATALOGGER:DELete " + dataId.ToString();
            return OnExecuteCheckError(cmdStr);

        }

        /// <summary>
        /// 删除所有的曲线
        /// </summary>
        /// <returns>响应</returns>
        public iResponse DeleteAllDataLoggers()
        {
            string cmdStr = "DATALOGGER:CLEar";
            return OnExecuteCheckError(cmdStr);
        }

        /// <summary>
        /// 获取查询满足条件的曲线的数量
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>满足查询条件记录的数量</returns>
        public iResponse<int> GetQueryLoggerCount(LoggerQueryConditions conditions)
        {
            // Filters go inside one quoted argument as semicolon-ended clauses, each starting with
            // a numeric tag: 0 name, 1 operator, 2 note, 3 time range.
            string cmdStr = "DATALOGGER:SEARchcount? \"";
            // Each null filter is left out, so Name "A" and Note "B" alone give
            // DATALOGGER:SEARchcount? "0,A;2,B;", and no filters at all give an empty quoted
            // string.
            if (conditions.Name != null)
            {
                cmdStr = cmdStr + "0," + conditions.Name + ";";
            }

            if (conditions.Operator != null)
            {
                cmdStr = cmdStr + "1," + conditions.Operator + ";";
            }

            if (conditions.Note != null)
            {
                cmdStr = cmdStr + "2," + conditions.Note + ";";
            }

            // The time clause is added when either bound is set; an unset bound leaves an empty
            // field in its place, for example 3,,end;.
            if (conditions.StartTime != null || conditions.EndTime != null)
            {
                cmdStr = cmdStr + "3," + conditions.StartTime + "," + conditions.EndTime + ";";
            }

            // The closing quote ends the filter argument.
            cmdStr += "\"";

            return InnerGetInt32(cmdStr);
        }

        /// <summary>
        /// 获取查询的曲线的基本信息
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <param name="index">记录集合的开始索引</param>
        /// <param name="count">记录集合的大小</param>
        /// <returns>返回查询的曲线的记录集合</returns>
        public iResponse<List<LoggerSqliteBriefInfo>> GetQueryLoggerBrieInfo(LoggerQueryConditions conditions, int index, int count)
        {
            // The filter text is built exactly as in GetQueryLoggerCount, so any change to the
            // clause format has to be made in both methods to keep counts and pages consistent.
            string cmdStr = "DATALOGGER:SEARchinfo? \"";
            if (conditions.Name != null)
            {
                cmdStr = cmdStr + "0," + conditions.Name + ";";
            }

            if (conditions.Operator != null)
            {
                cmdStr = cmdStr + "1," + conditions.Operator + ";";
            }

            if (conditions.Note != null)
            {
                cmdStr = cmdStr + "2," + conditions.Note + ";";
            }

            if (conditions.StartTime != null || conditions.EndTime != null)
            {
                cmdStr = cmdStr + "3," + conditions.StartTime + "," + conditions.EndTime + ";";
            }

            // The page is capped at 5 curves, the same limit as GetDataLoggerBriefInfo.
            if (count > 5)
            {
                count = 5;
            }

            // Index and count are placed after the closing quote as separate arguments, not inside
            // the filter string.
            cmdStr = cmdStr + "\"" + "," + index.ToString() + "," + count.ToString();

            return OnExecute<List<LoggerSqliteBriefInfo>>(Analysers.MakeDataLoggerBriefInfoFromHPC, cmdStr);
        }

        #endregion

        #region PumpTest

        /// <summary>
        /// 开始真空泵测试
        /// </summary>
        /// <param name="item">测试项</param>
        /// <returns>响应</returns>
        public iResponse TestPump(PumpTestItem item)
        {
            // The PumpTestItem is sent as its integer value, which selects the test to start.
            string cmdStr = "DIAGnostic:CONTROLLer:PUMP:TESTING " + ((int)item).ToString();
            return OnExecuteCheckError(cmdStr);
        }

        /// <summary>
        /// 获取真空泵测试的状态
        /// </summary>
        /// <returns>控制状态</returns>
        public iResponse<TestState> GetPumpTestState()
        {
            string cmdStr = "DIAGnostic:CONTROLLer:PUMP:STATus?";
            // Read this status after TestPump to follow the test's progress; MakeTestState maps
            // the reply to a TestState.
            return OnExecute<TestState>(Analysers.MakeTestState, cmdStr);
        }

        /// <summary>
        /// 获取真空泵电流
        /// </summary>
        /// <returns>真空泵电流值</returns>
        public iResponse<double> GetPumpCurrent()
        {
            string cmdStr = "DIAGnostic:CONTROLLer:PUMP:AMPHERE?";
            // The pump current is parsed with the generic MakeDouble parser.
            return OnExecute<double>(Analysers.MakeDouble, cmdStr);

        }

        #endregion

        #region self tuning

        /// <summary>
        /// 开始真空压力控制器自动调零
        /// </summary>
        /// <returns>响应 </returns>
        public iResponse StartSelfTuning()
        {
            // Self tuning starts with the fixed argument 3721, the same leading argument that
            // SetSelfTuningTime and the factory barometric calibration commands send.
            string cmdstr = "CALibration:AUTO:STARt 3721";
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 设备停止真空压力控制器自动调零
        /// </summary>
        /// <returns>响应</returns>
        public iResponse StopSelfTuning()
        {
            // Stops a run begun by StartSelfTuning; GetSelfTuningState reports the resulting
            // state.
            string cmdStr = "CALibration:AUTO:STOP";
            return OnExecuteCheckError(cmdStr);
        }

        /// <summary>
        /// 查询真空压力控制器自动调零的状态
        /// </summary>
        /// <param name="message">返回的数据</param>
        /// <returns>返回真空压力控制器自动调零的状态</returns>
        public iResponse<TestState> GetSelfTuningState(out SelfTuningMessage message)
        {
            // Every raw result is kept, so the returned response carries every attempt, including
            // failed ones.
            List<iResult> result = new List<iResult>();
            message = new SelfTuningMessage();
            string cmdstr = "CALibration:AUTO:STATe?";

            iErrorCode errorCode = new iErrorCode();
            // The loop polls until a known state word arrives or the attempts run out.
            int executeTimes = 0;
            do
            {
                //查询状态
                iResult res = Execute(cmdstr);
                result.Add(res);
                string rptStr = string.Empty;
                // When AnalyseResult fails, errorCode keeps the code it set and the command is
                // retried.
                if (AnalyseResult(out rptStr, out errorCode, res))
                {
                    string[] fields = rptStr.Split(',');
                    // The reply must have at least four comma-separated fields: set point, inlet
                    // valve, outlet valve and state text.
                    if (fields.Length < 4)
                        errorCode = iErrorCode.Fault2003;
                    else
                    {
                        // Each number that parses is stored on message even if a later field
                        // fails, so message can hold values from a partly bad reply.
                        double val = double.NaN;
                        if (iAnalyzer.ICStringToDouble(fields[0], out val))
                            message.SetPoint = val;
                        else errorCode = iErrorCode.Fault3001;

                        if (iAnalyzer.ICStringToDouble(fields[1], out val))
                            message.InValveValue = val;
                        else errorCode = iErrorCode.Fault3001;

                        if (iAnalyzer.ICStringToDouble(fields[2], out val))
                            message.OutValveValue = val;
                        else errorCode = iErrorCode.Fault3001;

                        // State matching uses Contains, so the text only needs to include the
                        // keyword; the checks run in the order InProgress, Completed, Exception.
                        if (fields[3].Contains("InProgress"))//正在执行自调零
                        {
                            return new iResponse<TestState>(result, TestState.InProgress);

                        }
                        else if (fields[3].Contains("Completed"))//自调零完成
                        {
                            return new iResponse<TestState>(result, TestState.Completed);
                        }
                        else if (fields[3].Contains("Exception"))
                        {
                            return new iResponse<TestState>(result, TestState.Exception);
                        }
                        else
                        {
                            // Unknown state text counts as a parse fault, and the query is
                            // repeated.
                            errorCode = iErrorCode.Fault3001;
                        }
                    }
                }
                executeTimes++;

                // The check runs after counting the attempt, so RetryCount 3 allows 4 commands
                // with 3 sleeps between them.
                if (executeTimes > RetryCount)
                {
                    break;
                }

                // The wait of RetryTimeSpan comes only between attempts, never after the last one.
                System.Threading.Thread.Sleep(RetryTimeSpan);
            } while (true);

            // After the last attempt, the error code from that attempt is returned with
            // TestState.UnKnown.
            return new iResponse<TestState>(result, errorCode, TestState.UnKnown);
        }


        /// <summary>
        /// 设置设备自动调零的时间
        /// </summary>
        /// <param name="dateTime">设置的时间</param>
        /// <returns>响应</returns>
        public iResponse SetSelfTuningTime(DateTime dateTime)
        {
            #region analyse datetime

            string rptStr = string.Empty;

            // Year, month and day are sent as plain integers with no zero padding, so month 3 is
            // sent as 3, not 03; the time of day is ignored.
            string year = dateTime.Year.ToString();
            string month = dateTime.Month.ToString();
            string day = dateTime.Day.ToString();

            rptStr = year + "," + month + "," + day;

            #endregion

            // Uses the same fixed leading argument as StartSelfTuning, followed by year,month,day.
            string cmdstr = string.Format("CALibration:AUTO:DATE 3721,{0}", rptStr);
            return OnExecuteCheckError(cmdstr);
        }

        #endregion

        #region Atmos

        /// <summary>
        /// 获取AtmosPressure对象
        /// </summary>
        /// <returns>CmdResult&lt;Pressure&gt;</returns>
        public iResponse<Selbera.Domain.Mechanics.Pressure> GetAtmosSensor()
        {
            string cmdstr = "ATMosphere?";
            // InnerGetPressure parses the reply into a Pressure value.
            return InnerGetPressure(cmdstr);
        }

        /// <summary>
        /// 获取气压传感器的序列号
        /// </summary>
        /// <returns>响应</returns>
        public iResponse<string> GetAtmosSerialNumber()
        {
            string cmdstr = "DIAGnostic:BARosensor:SN?";
            // InnerGetString returns the reply text as the serial number.
            return InnerGetString(cmdstr);
        }

        /// <summary>
        /// 设置气压传感器的序列号
        /// </summary>
        /// <param name="SN">需要设置的序列号</param>
        /// <returns>响应</returns>
        public iResponse SetAtmosSerialNumber(string SN)
        {
            // The serial number is appended as given, with no quotes around it.
            string cmdstr = "DIAGnostic:BARosensor:SN " + SN;
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 气压传感器自校准
        /// </summary>
        /// <param name="point1">真值一</param>
        /// <param name="p1">显示值一</param>
        /// <param name="pint2">真值二</param>
        /// <param name="p2">显示值二</param>
        /// <param name="yy">年</param>
        /// <param name="mm">月</param>
        /// <param name="dd">日</param>
        /// <returns>响应</returns>
        public iResponse PCalAtmos_Cal(double point1, double p1, double pint2, double p2, int yy, int mm, int dd)
        {
            // The values are formatted with the invariant culture, so a locale that uses a comma
            // decimal separator adds no extra commas to the argument list.
            string cmdstr = string.Format(System.Globalization.CultureInfo.InvariantCulture, "CALibration:BARosensor:DATA 3721,{0},{1},{2},{3},{4},{5},{6}", point1, p1,
                pint2, p2, yy, mm, dd);

            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 取消设备的气压传感器自校准
        /// </summary>
        /// <returns>响应</returns>
        public iResponse PCalAtmos_CancelCal()
        {
            // Resets the barometric calibration set with the 3721 argument;
            // PCalAtmos_UserCancelCal does the same for the user calibration argument.
            string cmdstr = "CALibration:BARosensor:PRESet 3721";
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 获取气压传感器自校准的数据
        /// </summary>
        /// <returns>返回一个CalDate 类型的数组</returns>
        public iResponse<string[]> GetAtmosPCalData()
        {
            string cmdstr = "CALibration:BARosensor:DATA? 3721";

            // MakeCalDate returns the calibration reply as a string array.
            return OnExecute<string[]>(Analysers.MakeCalDate, cmdstr);
        }

        /// <summary>
        /// 气压传感器用户自校准
        /// </summary>
        /// <param name="point1">真值一</param>
        /// <param name="p1">显示值一</param>
        /// <param name="pint2">真值二</param>
        /// <param name="p2">显示值二</param>
        /// <param name="yy">年份</param>
        /// <param name="mm">月份</param>
        /// <param name="dd">日期</param>
        /// <returns>响应 iResponse</returns>
        public iResponse PCalAtmos_UserCal(double point1, double p1, double pint2, double p2, int yy, int mm, int dd)
        {
            // Same argument layout and invariant-culture formatting as PCalAtmos_Cal; only the
            // leading argument differs, which keeps user calibration apart from the other one.
            string cmdstr = string.Format(System.Globalization.CultureInfo.InvariantCulture, "CALibration:BARosensor:DATA 123456,{0},{1},{2},{3},{4},{5},{6}", point1, p1, pint2, p2, yy, mm, dd);
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 气压传感器取消用户自校准
        /// </summary>
        /// <returns>响应 iResponse</returns>
        public iResponse PCalAtmos_UserCancelCal()
        {
            // Pairs with PCalAtmos_UserCal through the shared leading argument.
            string cmdstr = "CALibration:BARosensor:PRESet 123456";
            return OnExecuteCheckError(cmdstr);
        }
        #endregion

        #region HPCLeakTest

        /// <summary>
        /// 获取任务总数量
        /// </summary>
        /// <returns>任务总数</returns>
        public iResponse<int> GetLeakTaskCount()
        {
            string cmdStr = "LEAKTEST:COUNt?";
            // Total count of stored leak tests, used to size paging with GetLeakTaskHeader.
            return InnerGetInt32(cmdStr);
        }

        /// <summary>
        /// 获取任务的简要信息
        /// </summary>
        /// <param name="index">开始下表</param>
        /// <param name="count">数量</param>
        /// <returns>简要信息</returns>
        public iResponse<List<LeakTestInfoHeader>> GetLeakTaskHeader(int index, int count)
        {
            string cmdStr = "LEAKTEST:CATalog? " + index.ToString() + ",";
            // At most 5 leak-test headers are requested per command.
            if (count > 5)
            {
                cmdStr += "5";
            }
            else
            {
                cmdStr += count.ToString();
            }

            return OnExecute<List<LeakTestInfoHeader>>(Analysers.GetLeakTaskHeaders, cmdStr);
        }

        /// <summary>
        /// 获取任务详细信息
        /// </summary>
        /// <param name="guid">任务id</param>
        /// <returns>任务详细信息</returns>
        public iResponse<LeakTestInfo> GetLeakTaskResultHeader(string guid)
        {
            // The id is passed as a string and appended as given, so it must already be in the
            // form the device expects.
            string cmdstr = "LEAKTEST:RESUlt:INFO? " + guid;

            return OnExecute<LeakTestInfo>(Analysers.GetLeakTaskResultHeader, cmdstr);
        }

        /// <summary>
        /// 获取任务数据
        /// </summary>
        /// <param name="guid">任务id</param>
        /// <returns>任务数据长度</returns>
        public iResponse<int> GetLeakTaskDataLength(string guid)
        {
            string cmdStr = "LEAKTEST:RESUlt:LENGth? " + guid;

            // Returns the data length of one test; callers can use it to choose the ranges passed
            // to GetLeakTaskData.
            return InnerGetInt32(cmdStr);
        }


        /// <summary>
        /// 获取指定任务指定区间数据
        /// </summary>
        /// <param name="guid">任务guid</param>
        /// <param name="startIndex">起始点</param>
        /// <param name="length">获取数据长度</param>
        /// <returns>数据集合</returns>
        public iResponse<float[]> GetLeakTaskData(string guid, int startIndex, int length)
        {
            // Sends one range exactly as given, with no chunking or cap, unlike
            // GetDataLoggerDatas; GetFloats parses the reply into floats.
            string cmdStr = string.Format("LEAKTEST:DATA? {0},{1},{2}", guid, startIndex, length);

            return OnExecute<float[]>(Analysers.GetFloats, cmdStr);
        }

        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="guid">任务id</param>
        /// <returns>响应</returns>
        public iResponse DeleteLeakTask(string guid)
        {
            // Deletes one leak test by id string; DeleteAllLeakTask uses CLEar to remove them all.
            string cmdStr = "LEAKTEST:DELete " + guid;
            return OnExecuteCheckError(cmdStr);

        }

        /// <summary>
        /// 删除所有测漏任务
        /// </summary>
        /// <returns>iResponse</returns>
        public iResponse DeleteAllLeakTask()
        {
            string cmdStr = "LEAKTEST:CLEar";
            return OnExecuteCheckError(cmdStr);
        }
        #endregion
    }
}
