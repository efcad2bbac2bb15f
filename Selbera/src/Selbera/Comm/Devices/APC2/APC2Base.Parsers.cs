using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ProtoBuf;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using FileInfo = Selbera.Comm.Devices.APC2.Data.FileInfo;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// APC2的解析器形式（APC2Base.cs）：返回解析出的值，错误码由out参数给出（成功为iErrorCode.None）。
    /// returnValue[i]为第i行回复（与框架的AnalyseReturnValueHandler相同）。
    /// </summary>
    public delegate T APC2AnalyseReturnValueHandler<T>(string[] returnValue, out iErrorCode errorCode);

    /// <summary>
    /// APC2Base的其余部分：APC2形式的解析器的执行、多条命令合为一行的执行、通用回复解析
    /// （AnalyseReturnValue），以及各命令的回复解析器（回复格式见 stubs/devices/README.md 的 APC2 一节）。
    /// </summary>
    public partial class APC2Base
    {
        #region APC2形式的解析器

        /// <summary>
        /// Uses the instance's own Policy, so callers that do not care about the policy get the
        /// device default.
        /// </summary>
        public iResponse<T> OnExecute<T>(APC2AnalyseReturnValueHandler<T> handler, params string[] cmds)
        {
            return OnExecute(handler, Policy, cmds);
        }

        /// <summary>
        /// 执行命令并以APC2形式的解析器解析；解析器给出的错误码即为响应的错误码。
        /// </summary>
        public iResponse<T> OnExecute<T>(APC2AnalyseReturnValueHandler<T> handler, iPolicy policy, params string[] cmds)
        {
            // Starts at Fault3001 so that, if the lambda never runs, the remapping below only
            // writes back the same code.
            iErrorCode parseError = iErrorCode.Fault3001;
            // Adapts the APC2 parser to the base handler's bool result: the parsed value goes to
            // result, and the error code is kept aside in parseError.
            iResponse<T> response = OnExecute<T>((string[] returnValue, out T result) =>
            {
                iErrorCode errorCode;
                // Only the listed parse exception types become Fault3001 with a default result;
                // any other exception leaves the lambda unhandled.
                try
                {
                    result = handler(returnValue, out errorCode);
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException)
                {
                    result = default(T);
                    errorCode = iErrorCode.Fault3001;
                }
                // Records the parser's code so it can be read after the base call returns, because
                // the base handler signature has no room for it.
                parseError = errorCode;
                // A null, empty or None code counts as success; any other code makes the lambda
                // report failure even though result was set.
                return errorCode == null || errorCode.IsEmpty() || errorCode == iErrorCode.None;
            }, policy, cmds.Length, cmds);
            // When the base call failed with Fault3001 and the parser gave a real code, that code
            // replaces it. For example, a parser that returns code X makes the lambda return
            // false; if the base then sets Fault3001, the response ends up with X.
            if (!response.IsCorrect && response.ErrorCode == iErrorCode.Fault3001 && parseError != null && !parseError.IsEmpty() && parseError != iErrorCode.None)
                response.ErrorCode = parseError;
            return response;
        }

        /// <summary>
        /// 执行命令并解析回复。APC2也回显不带'?'的读命令（如 "DIAGnostic:CONTroller:TEST 0,3"），
        /// 其回显之后才是回复：交给解析器的回复行不含这些回显。
        /// </summary>
        public new iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, params string[] cmds)
        {
            // Passes the instance Policy to the overload below.
            return OnExecute(handler, Policy, cmds);
        }

        public new iResponse<T> OnExecute<T>(AnalyseReturnValueHandler<T> handler, iPolicy policy, params string[] cmds)
        {
            // If the device does not echo, or every command contains '?', no echo lines can
            // appear, so the handler goes straight to the base unchanged.
            if (!IsSupportECHO || cmds.All(c => c.IndexOf('?') >= 0))
                return base.OnExecute(handler, policy, cmds.Length, cmds);
            // Echoes are compared by trimmed text, so only the commands without '?' are collected.
            HashSet<string> echoes = new HashSet<string>(cmds.Where(c => c.IndexOf('?') < 0).Select(c => c.Trim()));
            // Any reply line whose trimmed text equals a sent non-query command is removed before
            // the handler sees it. For example, with commands {"DIAG:CONT:TEST 0,3", "X?"} and
            // replies ["DIAG:CONT:TEST 0,3", "12"], the handler receives ["12"]. The base still
            // receives cmds.Length, which counts both commands.
            return base.OnExecute<T>((string[] returnValue, out T result) =>
                handler(returnValue.Where(line => !echoes.Contains(line.Trim())).ToArray(), out result), policy, cmds.Length, cmds);
        }

        /// <summary>
        /// 单参数解析器（异常视为回复无法解析），带通讯策略。
        /// </summary>
        public iResponse<T> OnExecute<T>(Func<string[], T> analyse, iPolicy policy, params string[] cmds)
        {
            // Success means analyse returned without throwing. The listed exception types give
            // false and a default result; other exceptions propagate.
            return OnExecute<T>((string[] returnValue, out T result) =>
            {
                try
                {
                    result = analyse(returnValue);
                    return true;
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException)
                {
                    result = default(T);
                    return false;
                }
            }, policy, cmds.Length, cmds);
        }

        /// <summary>
        /// 多条查询合为一行发送（SCPI以';'分隔），设备的回复为以';'分隔的各条回复。
        /// </summary>
        public iResult Execute(iPolicy policy, params string[] cmds)
        {
            // Joins all commands into one line, e.g. {"A?", "B?"} becomes "A?;B?", and sends it
            // once with the given policy.
            return base.Execute(policy, string.Join(";", cmds));
        }

        #endregion

        #region 通用回复解析

        /// <summary>
        /// 按结果类型解析回复：数值与布尔为第一行；string为各行以','连接；string[]、List&lt;string&gt;、
        /// List&lt;bool&gt;为第一行以','分隔的各字段；protobuf类型（及其列表）为Base64；其余类型为JSON。
        /// </summary>
        public bool AnalyseReturnValue<T>(string[] returnValue, out T result)
        {
            // Sets the out value first so that every early return leaves result at its default.
            result = default(T);
            if (returnValue == null || returnValue.Length == 0)
                return false;
            Type type = typeof(T);
            // Only this trimmed first line feeds the numeric, bool, list and protobuf cases;
            // string and JSON use every line.
            string first = returnValue[0].Trim();
            object value;
            // Any exception outside the filtered types below is not caught and reaches the caller.
            try
            {
                // For string, the untrimmed lines are joined with ',' (["a","b"] gives "a,b"). A
                // bool is true for "1" or a case-insensitive "true" or "ON", and any other text,
                // "0" included, still succeeds as false. List<bool> is true only for fields equal
                // to "1". int and double use the invariant culture, so "1,5" is not a double.
                if (type == typeof(string))
                    value = string.Join(",", returnValue);
                else if (type == typeof(int))
                    value = int.Parse(first, NumberStyles.Integer, CultureInfo.InvariantCulture);
                else if (type == typeof(double))
                    value = double.Parse(first, NumberStyles.Float, CultureInfo.InvariantCulture);
                else if (type == typeof(bool))
                    value = first == "1" || string.Equals(first, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(first, "ON", StringComparison.OrdinalIgnoreCase);
                else if (type == typeof(string[]))
                    value = SplitFields(first);
                else if (type == typeof(List<string>))
                    value = SplitFields(first).ToList();
                else if (type == typeof(List<bool>))
                    value = SplitFields(first).Select(f => f.Trim() == "1").ToList();
                else if (IsProtoContract(type))
                {
                    // The protobuf payload is the first line as Base64 with surrounding double
                    // quotes removed.
                    byte[] data = Convert.FromBase64String(first.Trim('"'));
                    using (MemoryStream ms = new MemoryStream(data))
                        value = Serializer.Deserialize<T>(ms);
                    // When deserialization yields null, a fresh instance made by the parameterless
                    // constructor stands in, so the null check below does not reject it.
                    if (value == null)
                        value = Activator.CreateInstance(type);
                }
                else
                    value = JsonConvert.DeserializeObject<T>(string.Join(",", returnValue));
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is JsonException || ex is ProtoException || ex is EndOfStreamException || ex is InvalidOperationException)
            {
                // The parse, JSON, protobuf, stream and invalid-operation exceptions listed all
                // map to false.
                return false;
            }
            // Rejects a null result, e.g. JSON text "null" deserialized into a reference type.
            if (value == null)
                return false;
            // The cast is safe here because each branch produced a value of type T.
            result = (T)value;
            return true;
        }

        /// <summary>
        /// An empty line gives no fields rather than one empty field. Otherwise each
        /// comma-separated piece is trimmed of whitespace and then of double quotes: ` "a", b`
        /// gives ["a", "b"].
        /// </summary>
        private static string[] SplitFields(string line)
        {
            return line.Length == 0 ? new string[0] : line.Split(',').Select(f => f.Trim().Trim('"')).ToArray();
        }

        /// <summary>
        /// True for a type marked ProtoContract, inherited markings included, or for a
        /// List&lt;T&gt; whose element type is marked. Other collection types fall through to the
        /// JSON path.
        /// </summary>
        private static bool IsProtoContract(Type type)
        {
            if (type.IsDefined(typeof(ProtoContractAttribute), true))
                return true;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return type.GetGenericArguments()[0].IsDefined(typeof(ProtoContractAttribute), true);
            return false;
        }

        /// <summary>
        /// Trims, then parses in the invariant culture. Bad text throws FormatException or
        /// OverflowException instead of returning false.
        /// </summary>
        private static double ToDouble(string text)
        {
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static int ToInt32(string text)
        {
            return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "yyyy-MM-dd", "yyyy/MM/dd", "yyyy,MM,dd" 或带时间 "yyyy-MM-dd HH:mm:ss"。
        /// </summary>
        private static bool TryParseDate(string text, out DateTime result)
        {
            // The formats accept a date alone or a date with a time, using '-' or '/'. The "M-d"
            // forms also accept one-digit month, day and time parts.
            string[] formats = { "yyyy-MM-dd", "yyyy/MM/dd", "yyyy-MM-dd HH:mm:ss", "yyyy/MM/dd HH:mm:ss", "yyyy-M-d", "yyyy-M-d H:m:s" };
            // Removes whitespace and quotes, then turns commas into '-', so "yyyy,MM,dd" becomes
            // "yyyy-MM-dd".
            string t = text.Trim().Trim('"').Replace(',', '-').Replace(' ', ' ');
            // Only date-only text made of three '-' parts is re-joined with each part trimmed,
            // which removes whitespace left between the parts.
            if (t.Count(c => c == '-') == 2 && t.IndexOf(' ') < 0 && t.Split('-').Length == 3)
                t = string.Join("-", t.Split('-').Select(p => p.Trim()));
            // Requires an exact match against one of the formats. On failure it returns false and
            // leaves result at default.
            return DateTime.TryParseExact(t, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
        }

        #endregion

        #region 各命令的回复解析器（4：系统、文件；6：诊断、信息）

        /// <summary>"yyyy-MM-dd"</summary>
        static readonly AnalyseReturnValueHandler<DateTime> ParseData = ToHandler(r => ParseDateOrThrow(r[0]));

        /// <summary>"HH:mm:ss"</summary>
        static readonly AnalyseReturnValueHandler<DateTime> parseTime = ToHandler(r => DateTime.ParseExact(r[0].Trim().Trim('"'), "H:m:s", CultureInfo.InvariantCulture));

        /// <summary>"yyyy-MM-dd[ HH:mm:ss]"</summary>
        static readonly AnalyseReturnValueHandler<DateTime> ParseDateTime = ToHandler(r => ParseDateOrThrow(r[0]));

        /// <summary>两行："yyyy-MM-dd" 与 "HH:mm:ss"</summary>
        static readonly AnalyseReturnValueHandler<DateTime> analyseDateTime = ToHandler(r =>
            ParseDateOrThrow(r[0]).Add(DateTime.ParseExact(r[1].Trim().Trim('"'), "H:m:s", CultureInfo.InvariantCulture).TimeOfDay));

        /// <summary>"yyyy-MM-dd,&lt;周期(月)&gt;,&lt;到期提示 0|1&gt;"</summary>
        static readonly AnalyseReturnValueHandler<SystemCalbrationTimeInfo> analyseSystemCalbrationTimeInfo = ToHandler(r =>
        {
            // Needs at least three fields: date, cycle in months and flag. The flag is true only
            // for exactly "1", so "yyyy-MM-dd,12,1" gives a cycle of 12 with the prompt on. Fewer
            // fields throw IndexOutOfRangeException.
            string[] f = SplitFields(r[0]);
            return new SystemCalbrationTimeInfo() { CalbrationTime = ParseDateOrThrow(f[0]), CalbrationCycleTime = ToInt32(f[1]), IsOutDuePrompt = f[2] == "1" };
        });

        /// <summary>"&lt;名称&gt;,&lt;地址&gt;;..."</summary>
        static readonly AnalyseReturnValueHandler<Dictionary<string, string>> analyseBlueToothSearch = ToHandler(r =>
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Entries are separated by ';' and empty entries are dropped, so a trailing ';' adds
            // nothing.
            foreach (string item in r[0].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = SplitFields(item);
                // A repeated name overwrites the earlier address, and an entry with no address
                // maps to an empty string: "A,X;B" gives {A: X, B: ""}.
                result[f[0]] = f.Length > 1 ? f[1] : string.Empty;
            }
            return result;
        });

        /// <summary>按键代码（整数）</summary>
        static readonly AnalyseReturnValueHandler<KeyEnum> analyseLastKey = ToHandler(r => (KeyEnum)ToInt32(r[0]));

        /// <summary>"&lt;路径&gt;,&lt;路径&gt;,..."</summary>
        static readonly AnalyseReturnValueHandler<List<string>> analySeUSB_Location = ToHandler(r => SplitFields(r[0]).Where(s => s.Length > 0).ToList());

        /// <summary>"&lt;目录名&gt;,&lt;大小&gt;;&lt;名称&gt;,&lt;类型&gt;,&lt;大小&gt;;..."</summary>
        static readonly AnalyseReturnValueHandler<FileInfo> analyseCatalog = ToHandler(r =>
        {
            // The first ';' item is the directory header "name,size", and each later item is a
            // child "name,type code,size". For "root,100;a.txt,1,20;" the result is root (size
            // 100) with one child, a.txt of type code 1 and size 20. The trailing empty item is
            // skipped.
            string[] items = r[0].Split(';');
            string[] head = SplitFields(items[0]);
            FileInfo dir = new FileInfo() { Name = head[0], Type = FileType.DIRECTORY, Size = long.Parse(head[1], CultureInfo.InvariantCulture), Children = new List<FileInfo>() };
            foreach (string item in items.Skip(1).Where(i => i.Length > 0))
            {
                string[] f = SplitFields(item);
                dir.Children.Add(new FileInfo() { Name = f[0], Type = (FileType)ToInt32(f[1]), Size = long.Parse(f[2], CultureInfo.InvariantCulture), Children = new List<FileInfo>() });
            }
            return dir;
        });

        /// <summary>"&lt;名称&gt;,&lt;名称&gt;,..."</summary>
        static readonly AnalyseReturnValueHandler<string[]> parseUSBDirectory = ToHandler(r => SplitFields(r[0]));

        /// <summary>"yyyy-MM-dd"</summary>
        static readonly AnalyseReturnValueHandler<DateTime> AnalyseToDate = ToHandler(r => ParseDateOrThrow(r[0]));

        /// <summary>"&lt;宽&gt;,&lt;高&gt;"</summary>
        static readonly AnalyseReturnValueHandler<ScreenSize> AnalyseToScreenSize = ToHandler(r =>
        {
            // Needs two fields; any extra fields are ignored.
            string[] f = SplitFields(r[0]);
            return new ScreenSize() { Width = ToDouble(f[0]), Height = ToDouble(f[1]) };
        });

        /// <summary>8个数：目标,压力,内部,大气,正压,负压,外部A,外部B</summary>
        static readonly AnalyseReturnValueHandler<PressureControllerInfo> AnalyseToPressureControllerInfo = ToHandler(r =>
        {
            // Every field is parsed, so one bad field fails the whole reply. Fewer than eight
            // values throw IndexOutOfRangeException when the object is built.
            double[] v = SplitFields(r[0]).Select(ToDouble).ToArray();
            return new PressureControllerInfo() { PTarget = v[0], P = v[1], PInt = v[2], Atmos = v[3], PPositive = v[4], PNegative = v[5], PExternalA = v[6], PExternalB = v[7] };
        });

        /// <summary>19个数，按ElectricControllerInfo的属性顺序</summary>
        static readonly AnalyseReturnValueHandler<ElectricControllerInfo> AnalyseToElectricControllerInfo = ToHandler(r =>
        {
            // Values map by position to the properties below; v[8], for example, is T_Pump.
            double[] v = SplitFields(r[0]).Select(ToDouble).ToArray();
            return new ElectricControllerInfo()
            {
                P24V = v[0], P12V = v[1], P7V = v[2], IM7V = v[3], OM7V = v[4], D3_3V = v[5], A3V = v[6], N3V3 = v[7], T_Pump = v[8], I_Pump = v[9],
                I_IntakeValve = v[10], I_BleedValve = v[11], I_IntakeSensor = v[12], I_BleedSensor = v[13], V_IntakeValve = v[14], V_BleedValve = v[15],
                T_BMP280 = v[16], T_MCU = v[17], T_AD = v[18]
            };
        });

        /// <summary>"&lt;高压模块压力&gt;,&lt;温度&gt;,&lt;低压模块压力&gt;,&lt;温度&gt;"</summary>
        static readonly AnalyseReturnValueHandler<InterPressureModuleInfo> AnalyseToInterPressureModuleInfo = ToHandler(r =>
        {
            // Needs four values in the order high pressure, high temperature, low pressure, low
            // temperature.
            double[] v = SplitFields(r[0]).Select(ToDouble).ToArray();
            return new InterPressureModuleInfo() { HighModulePressure = v[0], HighModuleTemperature = v[1], LowModulePressure = v[2], LowModuleTemperature = v[3] };
        });

        /// <summary>"1" 开，"0" 关</summary>
        static readonly AnalyseReturnValueHandler<OpenCloseState> AnalyseToPumpState = ToHandler(r => ToOpenClose(r[0]));

        /// <summary>"1" 开，"0" 关</summary>
        static readonly AnalyseReturnValueHandler<OpenCloseState> AnalyseToValveState = ToHandler(r => ToOpenClose(r[0]));

        /// <summary>第一个字段的数值</summary>
        static readonly AnalyseReturnValueHandler<double> AnalyseToValues = ToHandler(r => ToDouble(SplitFields(r[0])[0]));

        /// <summary>第一个字段的数值</summary>
        static readonly AnalyseReturnValueHandler<double> AnalyseETLTemperature = ToHandler(r => ToDouble(SplitFields(r[0])[0]));

        /// <summary>第一个字段的数值</summary>
        static readonly AnalyseReturnValueHandler<double> AnalyseStringByDouble = ToHandler(r => ToDouble(SplitFields(r[0])[0]));

        /// <summary>阀位（整数）</summary>
        static readonly AnalyseReturnValueHandler<int> AnalyseToSwitchValveState = ToHandler(r => ToInt32(r[0]));

        /// <summary>以','分隔的各数值</summary>
        static readonly AnalyseReturnValueHandler<List<double>> AnalyseToENCTestResult = ToHandler(r => SplitFields(r[0]).Select(ToDouble).ToList());

        /// <summary>"0" 适配器，"1" 电池</summary>
        static readonly AnalyseReturnValueHandler<PowerType> AnalyseToPowerType = ToHandler(r => (PowerType)ToInt32(r[0]));

        /// <summary>以','分隔的各启动画面的名称（StartupLogosModel的成员名）</summary>
        static readonly AnalyseReturnValueHandler<List<StartupLogosModel>> AnalyseToLogo = ToHandler(r =>
            SplitFields(r[0]).Where(s => s.Length > 0).Select(s => (StartupLogosModel)Enum.Parse(typeof(StartupLogosModel), s, true)).ToList());

        /// <summary>ResistancePowerSupplyMode的成员名</summary>
        static readonly AnalyseReturnValueHandler<ResistancePowerSupplyMode> AnalyseToResistancePowerSupplyMode = ToHandler(r =>
            (ResistancePowerSupplyMode)Enum.Parse(typeof(ResistancePowerSupplyMode), r[0].Trim(), true));

        /// <summary>"1" 已连接</summary>
        static readonly AnalyseReturnValueHandler<bool> AnalyseToDeviceIsConnected = ToHandler(r => r[0].Trim() == "1");

        /// <summary>HartProcessItem的代码（整数）</summary>
        static readonly AnalyseReturnValueHandler<HartProcessItem> AnalyseToHartProcessItem = ToHandler(r => (HartProcessItem)ToInt32(r[0]));

        /// <summary>"&lt;值&gt;,&lt;单位&gt;"</summary>
        static readonly AnalyseReturnValueHandler<ValueAndUnit> AnalyseToValueAndUnit = ToHandler(r =>
        {
            string[] f = SplitFields(r[0]);
            // The unit is optional and becomes an empty string when the reply has only a value.
            return new ValueAndUnit(ToDouble(f[0]), f.Length > 1 ? f[1] : string.Empty);
        });

        /// <summary>
        /// Turns a TryParseDate failure into a FormatException carrying the text, so date errors
        /// fail the same way as number errors.
        /// </summary>
        private static DateTime ParseDateOrThrow(string text)
        {
            DateTime result;
            if (!TryParseDate(text, out result))
                throw new FormatException(text);
            return result;
        }

        /// <summary>
        /// Strict: only "1" and "0" are accepted, and any other text throws.
        /// ParamConvertor.ParseOpenClose handles the same text by returning false instead.
        /// </summary>
        private static OpenCloseState ToOpenClose(string text)
        {
            string t = text.Trim();
            if (t == "1") return OpenCloseState.Open;
            if (t == "0") return OpenCloseState.Close;
            throw new FormatException(text);
        }

        /// <summary>
        /// 控制功能配置："&lt;节点&gt;,&lt;0|1&gt;;..."，取node的状态。
        /// </summary>
        private OpenCloseState AnalyseControlFeatureConfig(string[] results, string node)
        {
            // Items are separated by ';'. The first item whose first field equals node exactly
            // (case-sensitive) decides the result, and items with fewer than two fields are
            // skipped. With "A,1;B,0" and node "B" the result is Close.
            foreach (string item in results[0].Split(';'))
            {
                string[] f = SplitFields(item);
                if (f.Length > 1 && f[0] == node)
                    return ToOpenClose(f[1]);
            }
            // Reaching here means no item named node, so the node name is reported in an
            // ArgumentException.
            throw new ArgumentException(node);
        }

        /// <summary>
        /// 功能检测结果：每个功能一个代码（按ProgramFunction的顺序），取function的结果。
        /// </summary>
        private ProgramFunctionCheckResult AnalyseResult(string[] results, ProgramFunction function)
        {
            // The enum value of function is used as the field index, so a function with value 2
            // reads the third field. A shorter reply throws IndexOutOfRangeException.
            string[] f = SplitFields(results[0]);
            return (ProgramFunctionCheckResult)ToInt32(f[(int)function]);
        }

        #endregion
    }

    /// <summary>
    /// 压力控制器回复的转换（APC2Base.PressureControl）：使用APC2Base.StatusParsers中的回复解析。
    /// </summary>
    public static class APC2Tools
    {
        /// <summary>
        /// APC2Base.StatusParsers的解析方法不使用实例状态；此实例只用于调用它们，不建立通讯。
        /// </summary>
        internal static readonly APC2Base Parsers = (APC2Base)FormatterServices.GetUninitializedObject(typeof(APC2Base));

        /// <summary>
        /// Each converter forwards to an APC2Base instance method through Parsers. Parsers was
        /// created without running a constructor, so any instance field those methods read holds
        /// its default value.
        /// </summary>
        public static bool ConvertToPressureControllerData_AllData(string[] returnValue, out PressureControllerData_AllData result)
        {
            return Parsers.GetDevicePressureControllerData_AllData(returnValue, out result);
        }

        /// <summary>
        /// Same output type as the method above, but parsed by the AllData2 method on the same
        /// instance.
        /// </summary>
        public static bool ConvertToPressureControllerData_AllData_New(string[] returnValue, out PressureControllerData_AllData result)
        {
            return Parsers.GetDevicePressureControllerData_AllData2(returnValue, out result);
        }

        public static bool ConvertToPressureControlMode(string[] returnValue, out DevicePressureControlMode result)
        {
            return Parsers.GetDevicePressureControllerData_Config(returnValue, out result);
        }

        public static bool ConvertToPressureUnit(string[] returnValue, out Unit result)
        {
            return Parsers.GetDevicePressureControllerData_DisplayUnit(returnValue, out result);
        }

        public static bool ConvertToPressureType(string[] returnValue, out PressureType result)
        {
            return Parsers.GetDevicePressureControllerData_PressureType(returnValue, out result);
        }

        public static bool ConvertToPressureModelOnlineStates(string[] returnValue, out List<OpenCloseState> result)
        {
            return Parsers.GetDevicePressureControllerData_ExtentionSwitchs(returnValue, out result);
        }
    }
}

namespace Selbera.Comm.Devices.APC2
{
    /// <summary>
    /// 压力与电测量/输出参数回复的解析（APC2Base.MeasureAndElectric）：多数使用APC2Base.StatusParsers中的回复解析。
    /// </summary>
    public static class ParamConvertor
    {
        /// <summary>
        /// Returns the APC2Tools instance, so both classes share a single uninitialized APC2Base.
        /// </summary>
        private static APC2Base Parsers
        {
            get { return APC2Tools.Parsers; }
        }

        /// <summary>"1" 开，"0" 关</summary>
        private static bool ParseOpenClose(string[] returnValue, out OpenCloseState result)
        {
            // Only the trimmed first line is read. Any text other than "1" or "0" yields Unknown,
            // and the method reports failure.
            string t = returnValue[0].Trim();
            result = t == "1" ? OpenCloseState.Open : t == "0" ? OpenCloseState.Close : OpenCloseState.Unknown;
            return result != OpenCloseState.Unknown;
        }

        /// <summary>"1" 是，"0" 否</summary>
        private static bool ParseBool(string[] returnValue, out bool result)
        {
            // The result is true only for "1". Other text returns false with the result also
            // false, so callers must check the return value.
            string t = returnValue[0].Trim();
            result = t == "1";
            return t == "1" || t == "0";
        }

        public static bool ParsePressureFilter(string[] returnValue, out FilterConfig result)
        {
            return Parsers.GetDevicePressureControllerData_SwitchFilter(returnValue, out result);
        }

        public static bool ParsePressureStableState(string[] returnValue, out PressureStableState result)
        {
            return Parsers.GetDevicePressureControllerData_StableState(returnValue, out result);
        }

        public static bool ParseHCORrectionParams(string[] returnValue, out HCORrectionParams result)
        {
            return Parsers.GetDevicePressureControllerData_HCOrrectionParams(returnValue, out result);
        }

        /// <summary>
        /// Reported as a plain bool, whereas the enable queries further down use the OpenCloseState
        /// form of the same "1"/"0" reply.
        /// </summary>
        public static bool ParseSlewRateEnable(string[] returnValue, out bool result)
        {
            return ParseBool(returnValue, out result);
        }

        public static bool ParseControlMode(string[] returnValue, out ControlMode result)
        {
            return Parsers.GetDevicePressureControllerData_ControllerMode(returnValue, out result);
        }

        public static bool ParseElectricMeasure(string[] returnValue, out ElectricMeasure result)
        {
            return Parsers.GetDevicePressureControllerData_ElectricMeasure(returnValue, out result);
        }

        public static bool ParseElectricMeasureFunction(string[] returnValue, out ElectricMeasureFunction result)
        {
            return Parsers.GetDevicePressureControllerData_ElectricMeasureFun(returnValue, out result);
        }

        public static bool ParseElectricMeasureFilterEnable(string[] returnValue, out OpenCloseState result)
        {
            return ParseOpenClose(returnValue, out result);
        }

        /// <summary>
        /// Shares the SwitchFilter parser with ParsePressureFilter, so both replies must have the
        /// same layout.
        /// </summary>
        public static bool ParseElectricMeasureFilter(string[] returnValue, out FilterConfig result)
        {
            return Parsers.GetDevicePressureControllerData_SwitchFilter(returnValue, out result);
        }

        public static bool ParseElectricMeasureIsStable(string[] returnValue, out bool result)
        {
            return ParseBool(returnValue, out result);
        }

        public static bool ParseElectricMeasureStableEnable(string[] returnValue, out OpenCloseState result)
        {
            return ParseOpenClose(returnValue, out result);
        }

        public static bool ParseElectricMeasureStable(string[] returnValue, out StableConfig result)
        {
            return Parsers.GetDevicePressureControllerData_SwitchStableConfig(returnValue, out result);
        }

        public static bool ParseElectricMeasureScaleEnable(string[] returnValue, out OpenCloseState result)
        {
            return ParseOpenClose(returnValue, out result);
        }

        public static bool ParseElectricMeasureScale(string[] returnValue, out ScaleConfig result)
        {
            return Parsers.GetDevicePressureControllerData_SwitchScaleConfig(returnValue, out result);
        }

        public static bool ParseElectricMeasureMinMaxEnable(string[] returnValue, out OpenCloseState result)
        {
            return ParseOpenClose(returnValue, out result);
        }

        public static bool ParseElectricMeasureEnable(string[] returnValue, out OpenCloseState result)
        {
            return ParseOpenClose(returnValue, out result);
        }

        public static bool ParseSwitchValue(string[] returnValue, out SwitchValue result)
        {
            return Parsers.GetDevicePressureControllerData_SwitchState(returnValue, out result);
        }

        public static bool ParseElectricSourceFunction(string[] returnValue, out ElectricSourceFunction result)
        {
            return Parsers.GetDevicePressureControllerData_ExtensionType(returnValue, out result);
        }

        public static bool ParseElectricSourceTarget(string[] returnValue, out PhysicalQuantity result)
        {
            return Parsers.GetDevicePressureControllerData_ExtensionTarget(returnValue, out result);
        }

        public static bool ParseElectricSourceEnable(string[] returnValue, out OpenCloseState result)
        {
            return ParseOpenClose(returnValue, out result);
        }

        public static bool ParseElectricSourceRampState(string[] returnValue, out ElectricSourceRampState result)
        {
            return Parsers.GetDevicePressureControllerData_ExtensionRampState(returnValue, out result);
        }

        /// <summary>
        /// 与设置命令相同的8个字段：下限,上限,单位ID,上升时间,下降时间,0%停留,100%停留,重复次数。
        /// </summary>
        public static bool ParseElectricSourceRampConfig(string[] returnValue, out ElectricSourceRampConfig result)
        {
            // The result stays null on every failure path.
            result = null;
            // Fields are split without trimming. The two doubles go straight to ICStringToDouble,
            // while the integer fields are trimmed before parsing.
            string[] f = returnValue[0].Split(',');
            double down, up;
            int[] n = new int[6];
            // At least eight fields are required, and any beyond the eighth are ignored.
            if (f.Length < 8 || !iAnalyzer.ICStringToDouble(f[0], out down) || !iAnalyzer.ICStringToDouble(f[1], out up))
                return false;
            // Fields 2 to 7 fill n[0] to n[5] in order. "0,100,3,10,10,5,5,2" gives Down 0, Up
            // 100, UnitID 3, RiseTime 10, FallTime 10, WaitAt0 5, WaitAt100 5, Repeats 2.
            for (int i = 0; i < 6; i++)
                if (!int.TryParse(f[i + 2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n[i]))
                    return false;
            result = new ElectricSourceRampConfig() { Down = down, Up = up, UnitID = n[0], RiseTime = n[1], FallTime = n[2], WaitAt0 = n[3], WaitAt100 = n[4], Repeats = n[5] };
            return true;
        }
    }

    /// <summary>
    /// 校准与诊断回复的解析（APC2Base.PAAndCalibration）。
    /// </summary>
    public class APC2Analyzer
    {
        /// <summary>
        /// The class holds no instance fields, so one shared instance serves every caller.
        /// </summary>
        public static readonly APC2Analyzer Instance = new APC2Analyzer();

        /// <summary>
        /// Unlike SplitFields, an empty first line gives one empty field rather than none, because
        /// Split always returns at least one element.
        /// </summary>
        private static string[] Fields(string[] returnValue)
        {
            return returnValue[0].Split(',').Select(f => f.Trim().Trim('"')).ToArray();
        }

        private static bool TryDouble(string text, out double value)
        {
            // The text is trimmed before ICStringToDouble sees it.
            return iAnalyzer.ICStringToDouble(text.Trim(), out value);
        }

        private static bool TryDate(string text, out DateTime result)
        {
            // Accepts a date only, with no time part, in one of three layouts.
            return DateTime.TryParseExact(text.Trim().Trim('"'), new string[] { "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
        }

        /// <summary>回复的原文</summary>
        private static bool Text(string[] returnValue, out string result)
        {
            // All lines are joined with ',' and trimmed. This always succeeds, even for an empty
            // array, which yields an empty string.
            result = string.Join(",", returnValue).Trim();
            return true;
        }

        public bool AtmosPCalData(string[] returnValue, out string[] result)
        {
            // Because Fields always returns at least one element, this succeeds whenever a first
            // line exists.
            result = Fields(returnValue);
            return result.Length > 0;
        }

        /// <summary>"&lt;值&gt;,&lt;压力单位代码&gt;"</summary>
        public bool BMPOrgValue(string[] returnValue, out Pressure result)
        {
            // Pressure.NaN marks failure for callers that ignore the return value.
            result = Pressure.NaN;
            string[] f = Fields(returnValue);
            double v;
            int unit;
            // Needs a value and an integer unit code. The code is parsed without an explicit
            // culture and then mapped through PressureUnit.Parse.
            if (f.Length < 2 || !TryDouble(f[0], out v) || !int.TryParse(f[1], out unit))
                return false;
            result = new Pressure(v, PressureUnit.Parse(unit));
            return true;
        }

        /// <summary>"&lt;点1&gt;,&lt;值1&gt;,&lt;点2&gt;,&lt;值2&gt;,&lt;年&gt;,&lt;月&gt;,&lt;日&gt;"</summary>
        public bool BarosensorDualData(string[] returnValue, out CalibrationDataStruct result)
        {
            // The result is always a new object, filled only when all seven fields parse.
            result = new CalibrationDataStruct();
            string[] f = Fields(returnValue);
            double p1, v1, p2, v2;
            ushort y, m, d;
            // Year, month and day parse as ushort, so negative or oversized numbers fail.
            if (f.Length < 7 || !TryDouble(f[0], out p1) || !TryDouble(f[1], out v1) || !TryDouble(f[2], out p2) || !TryDouble(f[3], out v2)
                || !ushort.TryParse(f[4], out y) || !ushort.TryParse(f[5], out m) || !ushort.TryParse(f[6], out d))
                return false;
            // Points and their standard values stay paired by index: "0,1.2,100,101.5,…" gives
            // points [0, 100] and standards [1.2, 101.5].
            result.PointCount = 2;
            result.ListPoints = new List<double>() { p1, p2 };
            result.ListStands = new List<double>() { v1, v2 };
            result.Year = y;
            result.Month = m;
            result.Day = d;
            return true;
        }

        /// <summary>"&lt;偏移量&gt;,&lt;年&gt;,&lt;月&gt;,&lt;日&gt;"</summary>
        public bool BarosensorOffset(string[] returnValue, out CalibrationDataStruct result)
        {
            result = new CalibrationDataStruct();
            string[] f = Fields(returnValue);
            double offset;
            ushort y, m, d;
            if (f.Length < 4 || !TryDouble(f[0], out offset) || !ushort.TryParse(f[1], out y) || !ushort.TryParse(f[2], out m) || !ushort.TryParse(f[3], out d))
                return false;
            // A single-point offset is recorded with an empty point list and the offset as the
            // only standard value.
            result.PointCount = 1;
            result.ListPoints = new List<double>();
            result.ListStands = new List<double>() { offset };
            result.Year = y;
            result.Month = m;
            result.Day = d;
            return true;
        }

        public bool BumpSpeed(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        public bool CalibrationAutoDate(string[] returnValue, out DateTime result)
        {
            // Only the first reply line is read.
            return TryDate(returnValue[0], out result);
        }

        public bool CalibrationSensorDate(string[] returnValue, out DateTime result)
        {
            return TryDate(returnValue[0], out result);
        }

        /// <summary>进度 0-100，254 失败，255 完成</summary>
        public bool CalibrationSensorState(string[] returnValue, out IntakeSensorCalibrationData result)
        {
            // The reply text is classified by the IntakeSensorCalibrationData constructor. The
            // call succeeds for any classification except UnKnown.
            result = new IntakeSensorCalibrationData(returnValue[0]);
            return result.ResultType != CalibrationSensorStateTest.UnKnown;
        }

        public bool DeviceControlROMData(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        public bool DeviceFans(string[] returnValue, out double result)
        {
            // Reads only the first comma field of the first line.
            return TryDouble(Fields(returnValue)[0], out result);
        }

        public bool DeviceMedium(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        public bool DeviceROMData(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        /// <summary>ElectricMeasureItem的代码（整数）</summary>
        public bool ElectricMeasureItem(string[] returnValue, out ElectricMeasureItem result)
        {
            // Any integer is cast to the enum even if no member matches. Only non-numeric text
            // fails, and it leaves Unknow.
            int code;
            result = Data.ElectricMeasureItem.Unknow;
            if (!int.TryParse(returnValue[0].Trim(), out code))
                return false;
            result = (ElectricMeasureItem)code;
            return true;
        }

        /// <summary>"&lt;项代码&gt;,&lt;值&gt;,&lt;原始值&gt;,&lt;单位代码&gt;"</summary>
        public bool ElectricMeasureItemInfo(string[] returnValue, out ElectricMeasureItemInfo result)
        {
            result = null;
            string[] f = Fields(returnValue);
            int item, unit;
            double value, original;
            // Needs four fields, as item code, value, original value and unit code. The unit is
            // mapped through Unit.Parse.
            if (f.Length < 4 || !int.TryParse(f[0], out item) || !TryDouble(f[1], out value) || !TryDouble(f[2], out original) || !int.TryParse(f[3], out unit))
                return false;
            result = new ElectricMeasureItemInfo() { MeasureItem = (ElectricMeasureItem)item, MeasureValue = value, OriginalValue = original, Unit = Unit.Parse(unit) };
            return true;
        }

        /// <summary>ElectricSourceItem的代码（整数）</summary>
        public bool ElectricSourceItem(string[] returnValue, out ElectricSourceItem result)
        {
            // Same rule as ElectricMeasureItem: any integer is cast, and non-numeric text leaves
            // Unknow.
            int code;
            result = Data.ElectricSourceItem.Unknow;
            if (!int.TryParse(returnValue[0].Trim(), out code))
                return false;
            result = (ElectricSourceItem)code;
            return true;
        }

        /// <summary>"&lt;项代码&gt;,&lt;值&gt;,&lt;原始值&gt;,&lt;单位代码&gt;"</summary>
        public bool ElectricSourceItemInfo(string[] returnValue, out ElectricSourceItemInfo result)
        {
            result = null;
            string[] f = Fields(returnValue);
            int item, unit;
            double value, original;
            // Same four-field layout and checks as ElectricMeasureItemInfo, filling the
            // source-side properties.
            if (f.Length < 4 || !int.TryParse(f[0], out item) || !TryDouble(f[1], out value) || !TryDouble(f[2], out original) || !int.TryParse(f[3], out unit))
                return false;
            result = new ElectricSourceItemInfo() { SourceItem = (ElectricSourceItem)item, SourceValue = value, OriginalValue = original, Unit = Unit.Parse(unit) };
            return true;
        }

        public bool PressureInfo(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        public bool PressureModelVersion(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        /// <summary>"&lt;状态&gt;,&lt;进度%&gt;"</summary>
        public bool SelfTuningState(string[] returnValue, out SelfTuningData result)
        {
            result = null;
            string[] f = Fields(returnValue);
            int state;
            double progress;
            // The state must be an integer and the progress a number. Any extra fields are
            // ignored.
            if (f.Length < 2 || !int.TryParse(f[0], out state) || !TryDouble(f[1], out progress))
                return false;
            result = new SelfTuningData() { State = state, Progress = progress };
            return true;
        }

        public bool SpeedInfo(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        public bool YYSelfTuningState(string[] returnValue, out string result)
        {
            return Text(returnValue, out result);
        }

        /// <summary>进度 0-100，254 失败，255 完成</summary>
        public bool YYSensorState(string[] returnValue, out YYSensorCalibrationData result)
        {
            // Success depends on YYSensorCalibrationData classifying the first line as something
            // other than UnKnown.
            result = new YYSensorCalibrationData(returnValue[0]);
            return result.ResultType != YYSensorStateTest.UnKnown;
        }
    }

    /// <summary>
    /// PA（Profibus PA）过程值回复的解析（APC2Base.PAAndCalibration）。
    /// </summary>
    public class PAAnalyzer2
    {
        public static readonly PAAnalyzer2 Instance = new PAAnalyzer2();

        /// <summary>"&lt;值&gt;,&lt;单位&gt;"</summary>
        public bool SecurityBarrierValue(string[] returnValue, out ValueAndUnit result)
        {
            // ValueAndUnit.Empty is what callers see on failure.
            result = ValueAndUnit.Empty;
            string[] f = returnValue[0].Split(',');
            double v;
            if (f.Length < 1 || !iAnalyzer.ICStringToDouble(f[0].Trim(), out v))
                return false;
            // Only the value is required. The unit, when present, is trimmed and stripped of
            // double quotes.
            result = new ValueAndUnit(v, f.Length > 1 ? f[1].Trim().Trim('"') : string.Empty);
            return true;
        }
    }
}

namespace Selbera.Comm.Devices.APC2.Data.ApplicationData
{
    /// <summary>
    /// 数值按给定小数位数格式化（不变区域）。
    /// </summary>
    public static class TextConverter
    {
        /// <summary>
        /// Keeps trailing zeros, so two decimals always print two digits.
        /// </summary>
        public static string Format(double value, int decimals)
        {
            return Format(value, decimals, false);
        }

        /// <summary>
        /// trimZeros为true时去掉小数末尾的0。
        /// </summary>
        public static string Format(double value, int decimals, bool trimZeros)
        {
            // NaN and infinity skip rounding and are returned as their invariant text.
            if (double.IsNaN(value) || double.IsInfinity(value))
                return value.ToString(CultureInfo.InvariantCulture);
            // Rounding digits are clamped to 0–15, the range Math.Round accepts, and its default
            // midpoint-to-even rule applies. Format(1.23456, 3) gives "1.235", and Format(2.5, 0)
            // gives "2".
            string text = Math.Round(value, Math.Max(0, Math.Min(15, decimals))).ToString("F" + Math.Max(0, decimals).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            // Zeros are trimmed only after a '.', so "100" keeps its zeros while "1.500" becomes
            // "1.5" and "2.000" becomes "2".
            if (trimZeros && text.IndexOf('.') >= 0)
                text = text.TrimEnd('0').TrimEnd('.');
            return text;
        }
    }
}
