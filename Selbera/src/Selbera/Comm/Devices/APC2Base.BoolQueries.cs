/*
 * Device queries for the APC2 instrument are implemented here, each sending a named command
 * through inherited helpers such as QueryNoHeadByName, QueryNoHeadByNameParams,
 * QueryObjectByParams, Query or OperateByName, and handing them a parser delegate. That delegate
 * receives the reply as a string array, turns its fields (usually the comma-separated first entry)
 * into the typed out value, and returns true or false to say whether the reply could be read.
 * Commands that need arguments pass an ITaskInfo, ITaskDITGroup, FileInfo or ITaskDataTimes object
 * alongside the parser. Task and data replies carry a Base64 protocol-buffer payload followed by a
 * CRC-CCITT checksum, and the decoded bytes are checked against that checksum before being
 * deserialized. Apart from the inherited helpers and iAnalyzer, the methods share no state and can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Commander;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.IO.USB;
using ProtoBuf;
using System.IO;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using System.Xml.XPath;
using FileInfo = Selbera.Comm.Devices.APC2.Data.FileInfo;

namespace Selbera.Comm.Devices
{
    [Serializable]
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
        #region 校准压力功能

        #region 读取电源信息

        /// <summary>
        /// 读取电源输出斜坡配置
        /// </summary>
        /// <param name="pc"></param>
        /// <returns></returns>
        public override bool Srce_Volt_Ctrl_OutputState_Q(out ElectricSourceRampConfig pc)
        {
            // The reply must hold at least eight comma-separated fields in a fixed order: down,
            // up, unit id, rise time, fall time, wait at 0, wait at 100 and repeats. Fewer fields
            // make the parser return false.
            return this.QueryNoHeadByName<ElectricSourceRampConfig>(
                (returnValue, out pc) =>
                {

                    // A new config is created before any parsing, so the out value is never null,
                    // even when the reply is too short.
                    pc = new ElectricSourceRampConfig();
                    string[] returnValues = returnValue[0].Split(',');
                    // Only the field count is checked here. A single field that fails to parse
                    // leaves that property at its initial value, and the method still reports
                    // success.
                    if (returnValues.Length >= 8)
                    {
                        double down = 0;
                        // Down and Up go through iAnalyzer.ICStringToDouble, while the remaining
                        // six fields are plain integers read with int.TryParse.
                        if (iAnalyzer.ICStringToDouble(returnValues[0], out down))
                        {
                            pc.Down = down;
                        }

                        double up = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[1], out up))
                        {
                            pc.Up = up;
                        }

                        // Text such as "1.5" fails int.TryParse, so UnitID keeps its initial value
                        // and no error is raised.
                        int unitId = 0;
                        if (int.TryParse(returnValues[2], out unitId))
                        {
                            pc.UnitID = unitId;
                        }

                        int riseTime = 0;
                        if (int.TryParse(returnValues[3], out riseTime))
                        {
                            pc.RiseTime = riseTime;
                        }

                        int fallTime = 0;
                        if (int.TryParse(returnValues[4], out fallTime))
                        {
                            pc.FallTime = fallTime;
                        }

                        int waitAt0 = 0;
                        if (int.TryParse(returnValues[5], out waitAt0))
                        {
                            pc.WaitAt0 = waitAt0;
                        }

                        int waitAt100 = 0;
                        if (int.TryParse(returnValues[6], out waitAt100))
                        {
                            pc.WaitAt100 = waitAt100;
                        }

                        int repeats = 0;
                        if (int.TryParse(returnValues[7], out repeats))
                        {
                            pc.Repeats = repeats;
                        }
                        return true;
                    }
                    else return false;
                });
        }

        #endregion


        #region 设置背压输出状态

        /// <summary>
        /// The first reply entry is read as a date whose parts are separated by commas. Replacing
        /// each comma with "/" turns "Y,M,D" into "Y/M/D" before DateTime.TryParse runs with the
        /// current culture.
        /// </summary>
        public override bool Sys_Bppoutput_mode_Q(out DateTime result)
        {
            bool isTrue = this.QueryNoHeadByName<DateTime>((returnResult, out result) =>
            {
                string date = returnResult[0].Replace(",", "/");
                // MinValue is assigned first, but the TryParse call below overwrites it, so a
                // failed parse leaves default(DateTime), which is the same instant.
                result = DateTime.MinValue;
                if (DateTime.TryParse(date, out result)) return true;
                return false;
            });
            return isTrue;
        }

        /// <summary>
        /// The reply is read as a time of day whose parts are comma-separated. Commas become
        /// colons, so "H,M,S" is parsed as "H:M:S". No date part is sent, so DateTime.TryParse
        /// fills in the current date.
        /// </summary>
        public override bool Sys_Calibration_Time_PumptOpen(out DateTime result)
        {
            bool isTrue = this.QueryNoHeadByName<DateTime>((returnResult, out result) =>
            {
                string date = returnResult[0].Replace(",", ":");
                result = DateTime.MinValue;
                if (DateTime.TryParse(date, out result)) return true;
                return false;
            });
            return isTrue;
        }

        /// <summary>
        /// Unlike its neighbours, this parser hands the first reply entry to DateTime.TryParse
        /// unchanged, so it must already be in a format the current culture accepts.
        /// </summary>
        public override bool Sys_Calibration_Time_PumptClose(out DateTime result)
        {
            bool isTrue = this.QueryNoHeadByName<DateTime>((returnResult, out result) =>
            {
                // The MaxValue preset is replaced by TryParse's own out value, so a failed parse
                // yields default(DateTime).
                result = DateTime.MaxValue;
                if (DateTime.TryParse(returnResult[0], out result)) return true;
                return false;
            });
            return isTrue;
        }

        /// <summary>
        /// A full timestamp is built from two reply entries: the first is a comma-separated date
        /// turned into "Y/M/D", and the second is a comma-separated time turned into "H:M:S",
        /// joined with a space before parsing. The reply must have at least two entries.
        /// </summary>
        public override bool Sys_Calibration_Time_Valve(out DateTime result)
        {
            bool isTrue = this.QueryNoHeadByName<DateTime>((returnResult, out result) =>
            {
                string date = returnResult[0].Replace(",", "/") + " " + returnResult[1].Replace(",", ":");
                result = DateTime.MinValue;
                if (DateTime.TryParse(date, out result)) return true;
                return false;
            });
            return isTrue;
        }

        #endregion

        #region 校准参数

        /// <summary>
        /// 查询系统校准日期和压力模块校准提前天数
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public override bool System_CalibrationTimeInfo(out SystemCalbrationTimeInfo result)
        {
            // The first reply entry must hold at least three comma-separated fields: calibration
            // date, cycle length in days, and an overdue-prompt flag.
            bool isTrue = this.QueryNoHeadByName<SystemCalbrationTimeInfo>((returnValue, out result) =>
            {
                result = new SystemCalbrationTimeInfo();
                DateTime d = DateTime.MaxValue;
                int i = 0;
                string[] returnValues = returnValue[0].Split(',');
                // A short reply returns false but still leaves a fresh, non-null info object in
                // result.
                if (returnValues.Length < 3)
                {
                    return false;
                }
                // A date or cycle field that fails to parse is skipped silently, keeping the
                // property's initial value while the parse still counts as successful.
                if (DateTime.TryParse(returnValues[0], out d)) result.CalbrationTime = d;
                if (int.TryParse(returnValues[1], out i)) result.CalbrationCycleTime = i;
                // Only the exact text "0" turns the prompt off. Any other value, such as "1", "2"
                // or an empty field, sets IsOutDuePrompt to true.
                result.IsOutDuePrompt = (returnValues[2] == "0" ? false : true);
                return true;
            });
            return isTrue;
        }

        /// <summary>
        /// 查询系统事件线程使用情况
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public override bool ISge_Usage_Status_Q(out int result)
        {
            // The whole first reply entry must be a plain integer. Text such as "3 " with a
            // trailing space, or "3.0", makes the parse fail and return false.
            bool isTrue = this.QueryNoHeadByName<int>((returnValue, out result) =>
            {
                if (int.TryParse(returnValue[0], out result))
                {

                    return true;
                }
                else
                {
                    return false;
                }
            });
            return isTrue;
        }

        #endregion

        #region 芯片数据相关


        #region 获取设备型号信息

        /// <summary>
        /// 获取设备型号信息
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public override bool Get_DeviceInfo(out Dictionary<string, string> result)
        {
            bool isTrue = this.QueryNoHeadByName<Dictionary<string, string>>((returnValue, out result) =>
            {
                string returnValues = returnValue[0];
                result = new Dictionary<string, string>();
                return true;
            });
            return isTrue;
        }
        #endregion

        #region 触摸屏点击位置采集

        /// <summary>
        /// The first reply entry is read as an integer and cast straight to KeyEnum, so an
        /// out-of-range number such as 999 still produces a KeyEnum value with no named member.
        /// </summary>
        public override bool Get_ClickButtons(out KeyEnum result)
        {
            bool isTrue = this.QueryNoHeadByName<KeyEnum>((returnValue, out result) =>
            {
                string returnValues = returnValue[0];
                int i;
                if (int.TryParse(returnValues, out i))
                {
                    result = (KeyEnum)i;
                    return true;
                }
                else
                {
                    // Non-numeric replies map to KeyEnum.Unknow, yet the parser still returns
                    // true, so callers must check the value rather than the return flag to spot an
                    // unreadable reply.
                    result = KeyEnum.Unknow;
                    return true;
                }

            });
            return isTrue;
        }

        #endregion
        #region USB
        /// <summary>
        /// The reply is "PID,VID" in that order, both in hexadecimal without a prefix, for example
        /// "5740,0483". The pair is then used to look up matching local USB devices, and their
        /// location strings are returned.
        /// </summary>
        public override bool USBPath_Q(out List<string> result)
        {
            bool isTrue = this.QueryNoHeadByName<List<string>>((returnValue, out result) =>
            {
                result = new List<string>();
                ushort VID, PID;
                string[] returnValues = returnValue[0].Split(',');
                string pid = returnValues[0];
                string vid = returnValues[1];
                // AllowHexSpecifier with the invariant culture reads "0483" as 0x0483. A prefix
                // such as "0x" or any non-hex character makes TryParse fail, so the parser returns
                // false.
                if (ushort.TryParse(vid, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out VID) &&
                    ushort.TryParse(pid, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out PID))
                {
                    List<DeviceProperties> pps = new List<DeviceProperties>();
                    bool locationAdded = false;
                    // USBDevice.Find fills pps with every device matching the VID/PID pair. Its
                    // boolean result decides whether any paths are reported at all.
                    if (USBDevice.Find(VID, PID, ref pps))
                    {
                        foreach (var item in pps)
                        {
                            // Devices that share a location are collapsed, so two entries
                            // reporting the same DeviceLocation produce one path in the result.
                            if (!result.Contains(item.DeviceLocation))
                            {
                                result.Add(item.DeviceLocation);
                                locationAdded = true;
                            }
                        }

                        if (!locationAdded)
                        {
                            result.Add(pps[0].DeviceLocation);
                        }

                        return true;
                    }
                }
                return false;
            });
            return isTrue;
        }

        #endregion

        #region 气压输出操作相关

        /// <summary>
        /// A non-empty first reply entry always counts as success. The pump is reported on only for
        /// the exact upper-case text "TRUE", so "True" or "1" read as off.
        /// </summary>
        public override bool PressurePump_State_Q(out bool result)
        {
            bool isTrue = this.QueryNoHeadByName<bool>((returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    if (returnValue[0] == "TRUE")
                        result = true;
                    else result = false;
                    return true;
                }
                result = false;
                return false;
            });
            return isTrue;
        }
        #endregion



        /// <summary>
        /// Convert.ToBoolean accepts "True" or "false" in any letter case and throws
        /// FormatException for other text such as "1" or "ON", rather than returning false.
        /// </summary>
        public override bool PressurePump_Overvoltage_Q(out bool result)
        {
            bool isTrue = this.QueryNoHeadByName<bool>((returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    result = System.Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                result = false;
                return false;
            });
            return isTrue;
        }
        #endregion




        #region 文件列表和大小

        #region 生产配置文件列表和大小

        /// <summary>
        /// The first reply entry must contain at least two comma-separated integers, which are
        /// stored in order as result[0] and result[1]. Convert.ToInt64 throws on non-numeric text
        /// instead of returning false.
        /// </summary>
        public override bool file_service_Vol_Stus_Q(out long[] result)
        {
            bool isTrue = this.QueryNoHeadByName<long[]>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                // The two-element array is allocated before the length check, so a short reply
                // still yields a non-null array of zeros.
                result = new long[2];
                if (returnValues.Length >= 2)
                {
                    result[0] = System.Convert.ToInt64(returnValues[0]);
                    result[1] = System.Convert.ToInt64(returnValues[1]);
                    return true;
                }
                return false;
            });
            return isTrue;
        }


        #endregion

        #region 测试数据文件列表和大小

        /// <summary>
        /// The reply is parsed exactly as in file_service_Vol_Stus_Q: two 64-bit integers taken
        /// from the first two comma-separated fields.
        /// </summary>
        public override bool file_test_Vol_Stus_Q(out long[] result)
        {

            bool isTrue = this.QueryNoHeadByName<long[]>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                result = new long[2];
                if (returnValues.Length >= 2)
                {
                    result[0] = System.Convert.ToInt64(returnValues[0]);
                    result[1] = System.Convert.ToInt64(returnValues[1]);
                    return true;
                }
                return false;
            });
            return isTrue;

        }

        #endregion

        #region TCP文件列表和大小
        /// <summary>
        /// The directory path goes to the device through info.Name. The reply is the directory's
        /// own size, followed by repeating triples of quoted name, quoted type and size.
        /// </summary>
        public override bool file_TCP_List_Size_Q(string Path, out FileInfo result)
        {

            FileInfo info = new FileInfo();
            info.Name = Path;

            bool isTrue = this.QueryNoHeadByNameParams<FileInfo>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                result = new FileInfo();
                // Example trace: 100,"a","FIFE",10,"b","DIR",0 gives Size 100, then child a of
                // type FIFE and size 10, then child b of type DIRECTORY and size 0.
                if (returnValues.Length >= 0)
                {
                    result.Size = System.Convert.ToInt64(returnValues[0]);
                    // The leading size field is removed by copying the rest into a new array, so
                    // the loop below always starts at the first triple.
                    string[] values = new string[returnValues.Length - 1]; System.Array.Copy(returnValues, 1, values, 0, returnValues.Length - 1);
                    returnValues = values;
                    result.Children = new List<FileInfo>();
                    // Each pass consumes exactly three fields. Trailing fields that do not make up
                    // a full triple are left unread.
                    while (returnValues.Length >= 3)
                    {
                        FileInfo info_new = new FileInfo();
                        info_new.Name = returnValues[0].Replace("\"", "");
                        // Quotes are stripped before comparing. Only the exact type text FIFE
                        // marks a file, and any other type string is treated as a directory.
                        if (returnValues[1].Replace("\"", "") == "FIFE")
                        {
                            info_new.Type = FileType.FIFE;
                        }
                        else
                        {
                            info_new.Type = FileType.DIRECTORY;
                        }
                        info_new.Size = System.Convert.ToInt64(returnValues[2]);
                        result.Children.Add(info_new);
                        // The consumed triple is removed by copying the rest into a new array,
                        // which shrinks returnValues by three fields on each pass until fewer than
                        // three remain.
                        values = new string[returnValues.Length - 3]; System.Array.Copy(returnValues, 3, values, 0, returnValues.Length - 3);
                        returnValues = values;
                    }
                    return true;
                }
                return false;
            }, info);
            return isTrue;
        }

        #endregion

        #endregion

        #region USB
        /// <summary>
        /// The USB port path goes to the device through FileInfo.Name. The reply is read with
        /// Convert.ToBoolean, so text other than true or false in any letter case throws.
        /// </summary>
        public override bool USBPortPath_Mounted_Q(out bool result, string path)
        {
            FileInfo info = new FileInfo();
            info.Name = path;
            bool isTrue = this.QueryNoHeadByNameParams<bool>((returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    result = System.Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                result = false;
                return false;
            }, info);
            return isTrue;
        }


        /// <summary>
        /// This query has the same request and reply shape as USBPortPath_Mounted_Q: the path
        /// travels in FileInfo.Name and the answer is a boolean text field.
        /// </summary>
        public override bool USBPortPath_Ready_Q(out bool result, string path)
        {
            FileInfo info = new FileInfo();
            info.Name = path;
            bool isTrue = this.QueryNoHeadByNameParams<bool>((returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    result = System.Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                result = false;
                return false;
            }, info);
            return isTrue;
        }

        #endregion

        #region ============================  
        #region 排气控制

        /// <summary>
        /// Unlike the NoHead queries, this uses Query, and any non-empty reply returns true. The
        /// out flag is true only when the first entry is exactly "OK".
        /// </summary>
        public override bool Sys_Bppoutput_mode_Q(out bool result)
        {
            bool isTrue = this.Query<bool>((returnResult, out result) =>
            {
                if (returnResult.Length != 0)
                {
                    result = returnResult[0] == "OK";
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            });
            return isTrue;
        }

        #endregion
        #endregion
        #region ============================       
        #region 电池控制模块 
        #region 读取电池型号信息
        /// <summary>
        /// The first reply entry is split on commas and every field is returned unchanged. An empty
        /// entry yields a null array and false, so callers must check for null before indexing.
        /// </summary>
        public override bool Battery_Test_Info_Q(out string[] result)
        {
            bool isTrue = this.QueryNoHeadByName<string[]>((returnValue, out result) =>
            {
                if (returnValue[0] != string.Empty)
                {
                    result = returnValue[0].Split(',');
                    return true;
                }
                else
                {
                    result = null;
                    return false;
                }
            });
            return isTrue;
        }
        #endregion
        #region 开启测试所需的电压和充电电流状态
        /// <summary>
        /// Two separate queries run one after the other: the voltage reading fills result, and the
        /// state query must also succeed. Because &amp;= does not short-circuit, the state query is
        /// sent even when the voltage query fails.
        /// </summary>
        public override bool Battery_Volt_Stat_Q(out int result)
        {
            bool isTrue = false;
            isTrue = this.Battery_Voltage(out result);
            int state;
            isTrue &= this.Battery_State(out state);
            return isTrue;
        }
        #region 测试查询电池电压
        /// <summary>
        /// The first reply entry is converted with Convert.ToInt32, so a decimal reading such as
        /// "3.7" throws instead of returning false.
        /// </summary>
        private bool Battery_Voltage(out int result)
        {
            bool isTrue = this.QueryNoHeadByName<int>((returnValue, out result) =>
            {
                result = 0;
                if (returnValue.Length != 0)
                {
                    result = System.Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else return false;
            });
            return isTrue;
        }
        #endregion
        #region 测试查询电池状态
        /// <summary>
        /// This reads an integer state code from the first reply entry. A non-empty reply with
        /// non-numeric text throws from Convert.ToInt32.
        /// </summary>
        private bool Battery_State(out int result)
        {
            bool isTrue = this.QueryNoHeadByName<int>((returnValue, out result) =>
            {
                result = 0;
                if (returnValue.Length != 0)
                {
                    result = System.Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else return false;
            });
            return isTrue;
        }
        #endregion
        #region 电池测试充电电量

        /// <summary>
        /// A single integer is read from the first reply entry. An empty reply array leaves result
        /// at 0 and returns false.
        /// </summary>
        public override bool Test_Chage_Max_Q(out int result)
        {
            bool isTrue = this.QueryNoHeadByName<int>((returnValue, out result) =>
            {
                result = 0;
                if (returnValue.Length != 0)
                {
                    result = System.Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else return false;
            });
            return isTrue;
        }

        #endregion
        #region 电池测试充电状态
        /// <summary>
        /// This follows the same integer-reply pattern as Test_Chage_Max_Q, so a zero state and a
        /// failed query both leave result at 0 and are told apart only by the return flag.
        /// </summary>
        public override bool Test_Chage_State_Q(out int result)
        {
            bool isTrue = this.QueryNoHeadByName<int>((returnValue, out result) =>
            {
                result = 0;
                if (returnValue.Length != 0)
                {
                    result = System.Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else return false;
            });
            return isTrue;
        }
        #endregion

        #region 读取电池信息
        /// <summary>
        /// The reply is split into its comma-separated fields in order. An empty first entry gives
        /// null and false.
        /// </summary>
        public override bool Battery_Battery_Information_Q(out string[] result)
        {
            bool isTrue = this.QueryNoHeadByName<string[]>((returnValue, out result) =>
            {
                if (returnValue[0] != string.Empty)
                {
                    result = returnValue[0].Split(',');
                    return true;
                }
                else
                {
                    result = null;
                    return false;
                }
            });
            return isTrue;
        }
        #endregion
        #endregion

        #endregion

        #endregion
        #endregion

        #region 操作任务相关
        #region DI任务

        /// <summary>
        /// The group index travels in an ITaskDITGroup. The reply is "x,&lt;Base64
        /// payload&gt;,&lt;CRC&gt;", and the payload is a protocol-buffer list of DITGroup checked
        /// by CRC-CCITT.
        /// </summary>
        public override bool DI_Group_Head_Q(int GroupIndex, out List<DITGroup> result)
        {
            ITaskDITGroup groups = new ITaskDITGroup();
            groups.GroupIndex = GroupIndex;
            bool isTrue = this.QueryNoHeadByNameParams<List<DITGroup>>((returnValue, out result) =>
            {

                string[] returnValues = returnValue[0].Split(',');
                result = new List<DITGroup>();
                if (returnValues.Length > 1)
                {
                    char[] encodedData = returnValues[1].ToCharArray();
                    // An empty payload field means the device has no groups. This case returns an
                    // empty list with success, not a failure.
                    if (encodedData.Length == 0) return true;
                    // Base64 decoding throws FormatException on malformed text. That exception is
                    // not caught, so it leaves the parser.
                    byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                    int crc = Convert.ToInt32(returnValues[2]);
                    CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                    // The CRC-CCITT sum of the decoded bytes must equal the decimal checksum field
                    // exactly. On a mismatch, an empty list and false are returned and nothing is
                    // deserialized.
                    if (entiy.SumCcitt(byteArray) == crc)
                    {
                        Stream stream = new MemoryStream(byteArray);
                        // Deserialization reads the whole byte array as a List<DITGroup>. The 'as'
                        // cast yields null if the serializer returns another type.
                        result = ProtoBuf.Serializer.Deserialize(typeof(List<DITGroup>), stream) as List<DITGroup>;
                        return true;
                    }
                    else
                    {
                        result = new List<DITGroup>();
                        return false;
                    }

                }
                else
                {
                    result = new List<DITGroup>();
                    return false;
                }
            }, groups);
            return isTrue;
        }
        /// <summary>
        /// 任务开始采集
        /// </summary>
        /// <param name="groupName">组名</param>
        /// <param name="taskName">任务名</param>
        /// <returns></returns>
        public override bool DITask_TestPoint_StartData(string groupName, string taskName)
        {
            // The group and task names travel in an ITaskInfo. Any non-empty reply counts as
            // success, and its content is not inspected.
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out state) =>
            {
                state = 0;
                if (returnValue.Length != 0)
                {
                    state = 1;
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }

        #region 任务停止采集

        /// <summary>
        /// This mirrors DITask_TestPoint_StartData: the same ITaskInfo fields are sent, and success
        /// means only that some reply arrived.
        /// </summary>
        public override bool DITask_TestPoint_EndData(string groupName, string taskName)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out state) =>
            {
                state = 0;
                if (returnValue.Length != 0)
                {
                    state = 1;
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }

        #endregion

        #region 任务列表

        /// <summary>
        /// The group name is sent alone. The reply uses the same "x,&lt;Base64&gt;,&lt;CRC&gt;"
        /// layout as DI_Group_Head_Q but carries a list of DITTaskHeader.
        /// </summary>
        public virtual bool DITask_TaskList_Q(string groupName, out List<DITTaskHeader> result)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            bool isTrue = this.QueryNoHeadByNameParams<List<DITTaskHeader>>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length > 1)
                {
                    char[] encodedData = returnValues[1].ToCharArray();
                    // An empty payload returns an empty list and true. A missing payload field or
                    // a checksum mismatch returns an empty list and false, so result is never null
                    // here.
                    if (encodedData.Length == 0)
                    {
                        result = new List<DITTaskHeader>();
                        return true;
                    }
                    byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                    int crc = Convert.ToInt32(returnValues[2]);
                    CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                    if (entiy.SumCcitt(byteArray) == crc)
                    {
                        Stream stream = new MemoryStream(byteArray);
                        result = ProtoBuf.Serializer.Deserialize(typeof(List<DITTaskHeader>), stream) as List<DITTaskHeader>;
                        return true;
                    }
                    else
                    {
                        result = new List<DITTaskHeader>();
                        return false;
                    }
                }
                else
                {
                    result = new List<DITTaskHeader>();
                    return false;
                }
            }, info);
            return isTrue;
        }

        #endregion

        #region 任务保存

        /// <summary>
        /// Saving uses the same request and reply handling as the start and end commands: the group
        /// and task names are sent, and a non-empty reply means success.
        /// </summary>
        public override bool DITask_TestPoint_Save(string groupName, string taskName)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out state) =>
            {
                state = 0;
                if (returnValue.Length != 0)
                {
                    state = 1;
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }

        #endregion

        #region 任务丢弃

        /// <summary>
        /// Success depends only on receiving a non-empty reply. The reply text itself is ignored.
        /// </summary>
        public override bool DITask_TestPoint_Discard(string groupName, string taskName)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out state) =>
            {
                state = 0;
                if (returnValue.Length != 0)
                {
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }

        #endregion

        #endregion

        #region ICG任务操作

        #region TaskGroup操作
        #region 新建组
        /// <summary>
        /// The new group's name is sent in an ITaskInfo, and the first reply entry is read as an
        /// integer code. Non-numeric text throws from Convert.ToInt32.
        /// </summary>
        public virtual bool ICTask_Group_Add(string groupName, out int result)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out result) =>
            {
                result = 0;
                if (returnValue.Length != 0)
                {
                    result = System.Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }
        #endregion
        #region 删除组
        /// <summary>
        /// Only the group name is sent. Any non-empty reply is taken as a successful delete.
        /// </summary>
        public override bool ICTask_Group_Del(string groupName)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out state) =>
            {
                state = 0;
                if (returnValue.Length != 0)
                {
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }
        #endregion
        #endregion



        #region 获取任务头信息集合
        /// <summary>
        /// The caller builds the ITaskInfo, and it is sent through QueryObjectByParams, unlike the
        /// name-only variant above. The reply layout and the empty-list-on-failure rules match
        /// DITask_TaskList_Q.
        /// </summary>
        public override bool ICTask_Group_TaskList_Q(ITaskInfo info, out List<DITTaskHeader> list)
        {
            bool isTrue = this.QueryObjectByParams<List<DITTaskHeader>>((returnValue, out list) =>
                 {
                     string[] returnValues = returnValue[0].Split(',');
                     if (returnValues.Length > 1)
                     {
                         char[] encodedData = returnValues[1].ToCharArray();
                         if (encodedData.Length == 0)
                         {
                             list = new List<DITTaskHeader>();
                             return true;
                         }
                         byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                         int crc = Convert.ToInt32(returnValues[2]);
                         CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                         if (entiy.SumCcitt(byteArray) == crc)
                         {
                             Stream stream = new MemoryStream(byteArray);
                             list = ProtoBuf.Serializer.Deserialize(typeof(List<DITTaskHeader>), stream) as List<DITTaskHeader>;
                             return true;
                         }
                         else
                         {
                             list = new List<DITTaskHeader>();
                             return false;
                         }
                     }
                     else
                     {
                         list = new List<DITTaskHeader>();
                         return false;
                     }
                 }, info);
            return isTrue;
        }

        #endregion

        #region IC任务操作
        #region 删除任务
        /// <summary>
        /// Both group and task names identify the task to delete. Any non-empty reply counts as
        /// success.
        /// </summary>
        public override bool ICTask_Task_Del(string groupName, string taskName)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out state) =>
            {
                state = 0;
                if (returnValue.Length != 0)
                {
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }
        #endregion
        #region 获取任务信息
        /// <summary>
        /// The layout differs from the list queries: the Base64 payload is the third field and the
        /// CRC the fourth, for example "a,b,&lt;Base64&gt;,&lt;CRC&gt;". The payload decodes to a
        /// single DIInstrument.
        /// </summary>
        public override bool ICTask_Task_InfoGet(string groupName, string taskName, out DIInstrument result)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryObjectByParams<DIInstrument>((returnValue, out result) =>
                {
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length > 1)
                    {
                        char[] encodedData = returnValues[2].ToCharArray();
                        // An empty payload is a failure for this query, giving null rather than an
                        // empty object, so callers must check for null on every false return.
                        if (encodedData.Length == 0)
                        {
                            result = null;
                            return false;
                        }
                        byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                        int crc = Convert.ToInt32(returnValues[3]);
                        CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                        if (entiy.SumCcitt(byteArray) == crc)
                        {
                            Stream stream = new MemoryStream(byteArray);
                            result = ProtoBuf.Serializer.Deserialize(typeof(DIInstrument), stream) as DIInstrument;
                            return true;
                        }
                        else
                        {
                            result = null;
                            return false;
                        }
                    }
                    else
                    {
                        result = null;
                        return false;
                    }

                }, info);
            return isTrue;
        }
        #endregion
        #endregion
        #region ICG数据操作
        #region 查询运行结果
        /// <summary>
        /// The payload in field 1 is a protocol-buffer list of DITRsultInfoHeader for the named
        /// task, checked by the CRC in field 2. On failure an empty list is returned, not null.
        /// </summary>
        public override bool ICTask_Data_List_Q(string groupName, string taskName, out List<DITRsultInfoHeader> result)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryObjectByParams<List<DITRsultInfoHeader>>((returnValue, out result) =>
                {
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length > 1)
                    {
                        // There is no separate empty-payload branch here. An empty field decodes
                        // to zero bytes, which then go through the checksum comparison.
                        char[] encodedData = returnValues[1].ToCharArray();
                        byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                        int crc = Convert.ToInt32(returnValues[2]);
                        CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                        if (entiy.SumCcitt(byteArray) == crc)
                        {
                            Stream stream = new MemoryStream(byteArray);
                            result = ProtoBuf.Serializer.Deserialize(typeof(List<DITRsultInfoHeader>), stream) as List<DITRsultInfoHeader>;
                            return true;
                        }
                        else
                        {
                            result = new List<DITRsultInfoHeader>();
                            return false;
                        }
                    }
                    else
                    {
                        result = new List<DITRsultInfoHeader>();
                        return false;
                    }
                }, info);
            return isTrue;
        }

        #endregion
        #region 查询任务结果详细数据日期集合
        /// <summary>
        /// The parsing matches ICTask_Data_List_Q but deserializes DITTaskHeader entries, and it
        /// returns null rather than an empty list on a short reply or checksum mismatch.
        /// </summary>
        public override bool ICTask_Data_Tiems_Q(string groupName, string taskName, out List<DITTaskHeader> result)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryObjectByParams<List<DITTaskHeader>>((returnValue, out result) =>
                {
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length > 1)
                    {
                        char[] encodedData = returnValues[1].ToCharArray();
                        byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                        int crc = Convert.ToInt32(returnValues[2]);
                        CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                        if (entiy.SumCcitt(byteArray) == crc)
                        {
                            Stream stream = new MemoryStream(byteArray);
                            result = ProtoBuf.Serializer.Deserialize(typeof(List<DITTaskHeader>), stream) as List<DITTaskHeader>;
                            return true;
                        }
                        else
                        {
                            result = null;
                            return false;
                        }
                    }
                    else
                    {
                        result = null;
                        return false;
                    }
                }, info);
            return isTrue;
        }
        #endregion
        #region 查询任务结果头信息集合
        /// <summary>
        /// This is the same request as ICTask_Data_List_Q, but failures yield null instead of an
        /// empty list, so callers switching between the two must adjust their null handling.
        /// </summary>
        public virtual bool ICTask_Data_Headers_Q(string groupName, string taskName, out List<DITRsultInfoHeader> result)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            bool isTrue = this.QueryObjectByParams<List<DITRsultInfoHeader>>((returnValue, out result) =>
                {
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length > 1)
                    {
                        char[] encodedData = returnValues[1].ToCharArray();
                        byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                        int crc = Convert.ToInt32(returnValues[2]);
                        CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                        if (entiy.SumCcitt(byteArray) == crc)
                        {
                            Stream stream = new MemoryStream(byteArray);
                            result = ProtoBuf.Serializer.Deserialize(typeof(List<DITRsultInfoHeader>), stream) as List<DITRsultInfoHeader>;
                            return true;
                        }
                        else
                        {
                            result = null;
                            return false;
                        }
                    }
                    else
                    {
                        result = null;
                        return false;
                    }
                }, info);
            return isTrue;
        }
        #endregion
        #region 查询任务详细数据的数据集合
        /// <summary>
        /// The caller's ITaskDataTimes object is sent as the parameter. The verified payload
        /// decodes to one DITResultInfo, and a fresh empty instance is returned on failure.
        /// </summary>
        public override bool ICTask_Data_DataIds_Q(ITaskDataTimes time, out DITResultInfo result)
        {
            bool isTrue = this.QueryObjectByParams<DITResultInfo>((returnValue, out result) =>
                {
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length > 1)
                    {
                        char[] encodedData = returnValues[1].ToCharArray();
                        byte[] byteArray = Convert.FromBase64CharArray(encodedData, 0, encodedData.Length);
                        int crc = Convert.ToInt32(returnValues[2]);
                        CRCEntity entiy = new CRCEntity(CRCCoding.CCITT);
                        if (entiy.SumCcitt(byteArray) == crc)
                        {
                            Stream stream = new MemoryStream(byteArray);
                            result = ProtoBuf.Serializer.Deserialize(typeof(DITResultInfo), stream) as DITResultInfo;
                            return true;
                        }
                        else
                        {
                            result = new DITResultInfo();
                            return false;
                        }
                    }
                    else
                    {
                        result = new DITResultInfo();
                        return false;
                    }
                }, time);
            return isTrue;
        }
        #endregion
        #region 删除任务数据
        /// <summary>
        /// The 'result' parameter is an input: it is copied into info.TaskID to pick which data
        /// record to delete. The integer parsed from the reply stays inside the parser and is not
        /// returned.
        /// </summary>
        public override bool ICTask_Data_Del(string groupName, string taskName, int result)
        {
            ITaskInfo info = new ITaskInfo();
            info.GroupName = groupName;
            info.Name = taskName;
            info.TaskID = result;
            bool isTrue = this.QueryNoHeadByNameParams<int>((returnValue, out state) =>
            {
                state = 0;
                if (returnValue.Length != 0)
                {
                    state = System.Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else return false;
            }, info);
            return isTrue;
        }
        #endregion

        #endregion

        #endregion
        #endregion
        #region 设备信息
        /// <summary>
        /// The model name is the first comma-separated field of the reply, with single quotes
        /// removed and surrounding whitespace trimmed. For example, " 'ABC' ,x" becomes ABC.
        /// </summary>
        public virtual bool Sys_Model_Q(out string result)
        {
            bool isTrue = this.QueryNoHeadByName<string>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length >= 1)
                {
                    result = returnValues[0].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// The serial number is read like Sys_Model_Q: first field, quotes removed, then trimmed.
        /// </summary>
        public virtual bool Sys_SerialNumber_Q(out string result)
        {
            bool isTrue = this.QueryNoHeadByName<string>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length >= 1)
                {
                    result = returnValues[0].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// The version is the second field, so at least two fields are required. For example,
        /// "'A','1.2 '" yields 1.2.
        /// </summary>
        public virtual bool Sys_Version_Q(out string result)
        {
            bool isTrue = this.QueryNoHeadByName<string>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length >= 2)
                {
                    result = returnValues[1].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// Each non-empty field becomes one channel flag, and only the exact text "1" means on. For
        /// example, "1,0,,1" gives [true, false, true] because RemoveEmptyEntries drops the empty
        /// field.
        /// </summary>
        public virtual bool Sys_Channel_State_Q(out List<bool> result)
        {
            bool isTrue = this.QueryNoHeadByName<List<bool>>((returnValue, out result) =>
            {
                string values = returnValue[0];
                if (values.Length > 0)
                {
                    result = new List<bool>();
                    string[] items = values.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string item in items)
                    {
                        if (item.Equals("1")) result.Add(true);
                        else result.Add(false);
                    }
                    return true;
                }
                else
                {
                    // An empty first entry is the only failure case. It returns null rather than
                    // an empty list.
                    result = null;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// Every comma-separated field is copied in order, empty fields included, so "A,,B" yields
        /// three entries with an empty middle one.
        /// </summary>
        public virtual bool Sys_Module_List_Q(out List<string> result)
        {
            bool isTrue = this.QueryNoHeadByName<List<string>>((returnValue, out result) =>
            {
                result = new List<string>();
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length >= 1)
                {
                    for (int i = 0; i < returnValues.Length; i++)
                    {
                        result.Add(returnValues[i]);
                    }
                    return true;
                }
                else return false;
            });
            return isTrue;
        }

        /// <summary>
        /// The three rail checks share one reply format of at least three fields, "3.3,27,5". Each
        /// check compares one field as exact text, so "3.30" or " 3.3" fails this check.
        /// </summary>
        public virtual bool Power_3V3_Check_Q(out bool result)
        {
            bool isTrue = this.QueryNoHeadByName<bool>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length >= 3)
                {
                    result = returnValues[0] == "3.3";
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// Field 1 must read exactly "27". A reply with fewer than three fields returns false even
        /// though field 1 may be present.
        /// </summary>
        public virtual bool Power_27V_Check_Q(out bool result)
        {
            bool isTrue = this.QueryNoHeadByName<bool>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length >= 3)
                {
                    result = returnValues[1] == "27";
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// Field 2 must read exactly "5" for the 5 V rail to pass. Values such as "5.0" report
        /// false while the query still succeeds.
        /// </summary>
        public virtual bool Power_5V_Check_Q(out bool result)
        {
            bool isTrue = this.QueryNoHeadByName<bool>((returnValue, out result) =>
            {
                string[] returnValues = returnValue[0].Split(',');
                if (returnValues.Length >= 3)
                {
                    result = returnValues[2] == "5";
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            });
            return isTrue;
        }

        public virtual bool Sys_ScreenSize_Q(out ScreenSize result)
        {
            bool isTrue = this.QueryNoHeadByName<ScreenSize>((returnValue, out result) =>
            {
                result = new ScreenSize();
                if (returnValue[0].Split('x').Length >= 2)
                {
                    result.Width = System.Convert.ToDouble(returnValue[0].Split('x')[0]);
                    result.Height = System.Convert.ToDouble(returnValue[0].Split('x')[1]);
                    return true;
                }
                else return false;
            });
            return isTrue;
        }

        /// <summary>
        /// The comma-separated date is rewritten with slashes and read with Convert.ToDateTime,
        /// which throws on text it cannot parse instead of returning false as the TryParse-based
        /// queries do.
        /// </summary>
        public virtual bool Sys_Date_Q(out DateTime result)
        {
            bool isTrue = this.QueryNoHeadByName<DateTime>((returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    result = System.Convert.ToDateTime(returnValue[0].Replace(",", "/"));
                    return true;
                }
                else
                {
                    result = DateTime.MinValue;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// The production date is parsed like Sys_Date_Q: commas become slashes, an unparseable
        /// value throws, and only an empty entry returns false with MinValue.
        /// </summary>
        public virtual bool Sys_Production_Date_Q(out DateTime result)
        {
            bool isTrue = this.QueryNoHeadByName<DateTime>((returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    result = System.Convert.ToDateTime(returnValue[0].Replace(",", "/"));
                    return true;
                }
                else
                {
                    result = DateTime.MinValue;
                    return false;
                }
            });
            return isTrue;
        }
        #endregion
        #region 操作压力控制器模块
        #region 查询压力控制器信息
        /// <summary>
        /// At least eight fields are read in order: target, current, internal, atmospheric,
        /// positive, negative, external A and external B pressure. A field that fails to parse
        /// keeps the property's initial value.
        /// </summary>
        public override bool Press_Pressure_Ctrl_Q(out Selbera.Comm.Devices.APC2.Data.PressureControllerInfo pci)
        {
            bool isTrue = this.QueryNoHeadByName<Selbera.Comm.Devices.APC2.Data.PressureControllerInfo>(
                (returnValue, out pci) =>
                {
                    pci = new PressureControllerInfo();
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length >= 8)
                    {
                        double p_target = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[0], out p_target))
                        {
                            pci.PTarget = p_target;
                        }

                        double p = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[1], out p))
                        {
                            pci.P = p;
                        }

                        double p_int = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[2], out p_int))
                        {
                            pci.PInt = p_int;
                        }

                        double atmos = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[3], out atmos))
                        {
                            pci.Atmos = atmos;
                        }

                        double p_positive = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[4], out p_positive))
                        {
                            pci.PPositive = p_positive;
                        }

                        double p_negative = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[5], out p_negative))
                        {
                            pci.PNegative = p_negative;
                        }

                        double p_externalA = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[6], out p_externalA))
                        {
                            pci.PExternalA = p_externalA;
                        }

                        double p_externalB = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[7], out p_externalB))
                        {
                            pci.PExternalB = p_externalB;
                        }
                        return true;
                    }
                    else return false;
                });
            return isTrue;
        }
        #endregion

        #region 查询电控,VVC信息
        /// <summary>
        /// At least sixteen fields are read in fixed positions. Fields 0 to 7 are supply-rail
        /// readings, 8 to 13 are pump, valve and sensor readings, and 14 and 15 are the intake and
        /// bleed valve values. Extra fields are ignored.
        /// </summary>
        public override bool Press_Volt_Ctrl_Q(out Selbera.Comm.Devices.APC2.Data.ElectricControllerInfo eci)
        {
            bool isTrue = this.QueryNoHeadByName<Selbera.Comm.Devices.APC2.Data.ElectricControllerInfo>(
                (returnValue, out eci) =>
                {

                    eci = new ElectricControllerInfo();
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length >= 16)
                    {
                        double f_P24V = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[0], out f_P24V))
                        {
                            eci.P24V = f_P24V;
                        }

                        double f_P12V = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[1], out f_P12V))
                        {
                            eci.P12V = f_P12V;
                        }

                        double f_P7V = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[2], out f_P7V))
                        {
                            eci.P7V = f_P7V;
                        }

                        double f_IM7V = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[3], out f_IM7V))
                        {
                            eci.IM7V = f_IM7V;
                        }

                        double f_OM7V = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[4], out f_OM7V))
                        {
                            eci.OM7V = f_OM7V;
                        }

                        double f_D3_3V = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[5], out f_D3_3V))
                        {
                            eci.D3_3V = f_D3_3V;
                        }

                        double f_A3V = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[6], out f_A3V))
                        {
                            eci.A3V = f_A3V;
                        }

                        double f_N3V3 = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[7], out f_N3V3))
                        {
                            eci.N3V3 = f_N3V3;
                        }

                        double f_T_Pump = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[8], out f_T_Pump))
                        {
                            eci.T_Pump = f_T_Pump;
                        }

                        double f_I_Pump = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[9], out f_I_Pump))
                        {
                            eci.I_Pump = f_I_Pump;
                        }

                        double f_I_IntakeValve = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[10], out f_I_IntakeValve))
                        {
                            eci.I_IntakeValve = f_I_IntakeValve;
                        }

                        double f_I_BleedValve = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[11], out f_I_BleedValve))
                        {
                            eci.I_BleedValve = f_I_BleedValve;
                        }

                        double f_I_IntakeSensor = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[12], out f_I_IntakeSensor))
                        {
                            eci.I_IntakeSensor = f_I_IntakeSensor;
                        }

                        double f_I_BleedSensor = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[13], out f_I_BleedSensor))
                        {
                            eci.I_BleedSensor = f_I_BleedSensor;
                        }

                        double f_V_IntakeValve = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[14], out f_V_IntakeValve))
                        {
                            eci.V_IntakeValve = f_V_IntakeValve;
                        }

                        double f_V_BleedValve = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[15], out f_V_BleedValve))
                        {
                            eci.V_BleedValve = f_V_BleedValve;
                        }
                        return true;

                    }
                    else return false;
                });
            return isTrue;
        }

        #endregion

        #region 查询中间模块信息
        /// <summary>
        /// Four fields in the order high-module pressure, high-module temperature, low-module
        /// pressure, low-module temperature fill the info object. A shorter reply returns false
        /// with an empty object.
        /// </summary>
        public override bool Press_MIP_Ctrl_Q(out Selbera.Comm.Devices.APC2.Data.InterPressureModuleInfo ipm)
        {
            bool isTrue = this.QueryNoHeadByName<Selbera.Comm.Devices.APC2.Data.InterPressureModuleInfo>(
                (returnValue, out ipm) =>
                {

                    ipm = new InterPressureModuleInfo();
                    string[] returnValues = returnValue[0].Split(',');
                    if (returnValues.Length >= 4)
                    {
                        double f_P_high = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[0], out f_P_high))
                        {
                            ipm.HighModulePressure = f_P_high;
                        }

                        double f_T_high = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[1], out f_T_high))
                        {
                            ipm.HighModuleTemperature = f_T_high;
                        }

                        double f_P_low = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[2], out f_P_low))
                        {
                            ipm.LowModulePressure = f_P_low;
                        }

                        double f_T_low = 0;
                        if (iAnalyzer.ICStringToDouble(returnValues[3], out f_T_low))
                        {
                            ipm.LowModuleTemperature = f_T_low;
                        }
                        return true;

                    }
                    else return false;
                });
            return isTrue;
        }

        #endregion
        #region 第一组

        /// <summary>
        /// Sends the calibration-start command by name with no arguments and returns the helper's
        /// result directly.
        /// </summary>
        public override bool Cal_Start()
        {
            return this.OperateByName();
        }

        /// <summary>
        /// A non-empty first reply entry is split into its comma-separated status fields. An empty
        /// entry gives null and false.
        /// </summary>
        public override bool Cal_Status_Q(out string[] result)
        {
            bool isTrue = this.QueryNoHeadByName<string[]>((returnValue, out result) =>
            {
                if (returnValue[0] != string.Empty)
                {
                    result = returnValue[0].Split(',');
                    return true;
                }
                else
                {
                    result = null;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// Query is used here, and any non-empty reply counts as success. The selected reply text
        /// stays in a local, so callers see only the boolean.
        /// </summary>
        public override bool Cal_Open_Q()
        {
            string result = string.Empty;
            bool isTrue = this.Query<string>((returnResult, out result) =>
            {
                if (returnResult.Length != 0)
                {
                    result = (returnResult[0] == "OK") ? returnResult[0] : returnResult[1];
                    return true;
                }
                else
                {
                    result = null;
                    return false;
                }
            });
            return isTrue;
        }

        /// <summary>
        /// The first entry is used when it is exactly "OK". Otherwise the second entry is used,
        /// which then must exist. For example, ["ERR","timeout"] gives "timeout".
        /// </summary>
        public override bool Cal_Data_Return(out string result)
        {
            bool isTrue = this.Query<string>((returnResult, out result) =>
            {
                if (returnResult.Length != 0)
                {
                    result = (returnResult[0] == "OK") ? returnResult[0] : returnResult[1];
                    return true;
                }
                else
                {
                    result = null;
                    return false;
                }
            });
            return isTrue;
        }

        #endregion
        #endregion
    }

}
