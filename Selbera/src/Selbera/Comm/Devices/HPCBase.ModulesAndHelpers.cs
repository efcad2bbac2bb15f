/*
 * Sends text commands to a pressure controller and turns its replies into iResponse objects that
 * carry every raw exchange plus either a parsed value or an error code. Most methods pair a
 * command with a parsing delegate and hand both to the shared OnExecute or OnExecuteCheckError
 * helpers. GetATMRange, GetSensorCalibrationState and EnterIntoUpdateState instead call Execute in
 * their own loops, bounded by RetryCount and paced by RetryTimeSpan. Firmware transfer is a
 * sequence of calls: file data is pushed with MMEMory:FILE, unpacked with MMEMory:UNPAck, and then
 * installed by the update command. The display-home methods first ask the device through *HELP?
 * whether the command exists, and the private Inner* helpers bundle common command-and-parser
 * pairs.
 */
using System;
using System.CodeDom;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.HPC;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Devices.Interface;
using System.Globalization;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Data.SubParameterData;
using Selbera.Comm.Data.Mechanics;
using ProtoBuf;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.HartProtocol;
using System.Threading;
using Selbera.Comm.Devices.Moduel;
using Selbera.Comm.Devices.HPCTask;

namespace Selbera.Comm.Devices
{
    public partial class HPCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable, IBuzzerSettable, IPressureControllerDataReadable_AllData, ISupplyPressureMeasurementReadable, IVacuumPressureMeasurementReadable, IAtmosReadable, IPressureControlRangeModifiable,
        IPressureSetValueModifiable, IPressureControlModeModifiable, IMeasureValueReadable_Switch, IPressureStableStateReadable, IVentPressureModifiable, IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch, IMeasureValueReadable, I24VStateChangable
    {
        #region AtmosphericPressure

        /// <summary>
        /// 获取用户气压标定数据
        /// </summary>
        /// <returns></returns>
        public iResponse<CalibrationDataStruct> GetAtmosUsaerPCalData()
        {
            string[] cmd = { "CALibration:BARosensor:DATA? 123456" };
            // The reply is parsed into a CalibrationDataStruct by pneumaticCalDataAnalyse, and
            // OnExecute returns that value or the error in the response.
            AnalyseReturnValueHandler<CalibrationDataStruct> analyseHandler = new AnalyseReturnValueHandler<CalibrationDataStruct>(pneumaticCalDataAnalyse);
            return OnExecute(analyseHandler, cmd);
        }

        public iResponse<double> GetAtmosResourcePressure()
        {
            string[] cmd = { "DIAGnostic:BARosensor?" };
            // The barometric diagnostic reply is reduced to a single double by
            // atmosPressureAnalyse, with no unit attached.
            AnalyseReturnValueHandler<double> analyseHandler = new AnalyseReturnValueHandler<double>(atmosPressureAnalyse);
            return OnExecute(analyseHandler, cmd);
        }


        #endregion
        #region 压力量程的范围

        /// <summary>
        /// 获取大气压量程的范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetATMRange()
        {
            // resultList collects the raw result of every attempt, so the caller sees all
            // exchanges and not only the last one.
            List<iResult> resultList = new List<iResult>();
            iErrorCode error = new iErrorCode();

            string[] cmd = { "133:R:ORAN" };
            int executeTimes = 0;
            // Each pass sends the query once and returns as soon as a reply parses completely.
            // With RetryCount 2 the loop makes three attempts, sleeps twice and then exits.
            for (; ; )
            {
                iResult result = Execute(cmd);

                resultList.Add(result);
                string data = string.Empty;

                if (AnalyseResult(out data, out error, result))
                {
                    // The text after "ORAN:" is split on colons. For example, "-1.0kPa:100kPa:x"
                    // gives three fields, and only the first two are used.
                    int index = data.IndexOf("ORAN:");
                    if (index != -1)
                    {
                        string v = data.Substring(index + "ORAN:".Length);

                        if (v.Length > 1)
                        {
                            string[] vv = v.Split(':');

                            // At least three fields are required, although the third one is never
                            // read.
                            if (vv.Length >= 3)
                            {
                                // Group 1 captures the signed number with its optional fraction
                                // and group 4 captures the letters, so "-1.0kPa" gives "-1.0" and
                                // "kPa".
                                string pattern = @"(([-+]?\d+)(\.\d+)?)([A-Za-z]+)";
                                Match mat1 = Regex.Match(vv[0], pattern);
                                Match mat2 = Regex.Match(vv[1], pattern);

                                if (mat1.Success && mat2.Success)
                                {
                                    double lower = double.NaN;
                                    double upper = double.NaN;
                                    Unit unit = PressureUnit.unknown;
                                    // Both numbers and the unit must all parse. The unit is taken
                                    // from the lower bound only, so the unit letters on the upper
                                    // bound are ignored. Any failure falls through to the next
                                    // attempt.
                                    if (DataConverter.ICStringToDouble(mat1.Groups[1].Value, out lower) && DataConverter.ICStringToDouble(mat2.Groups[1].Value, out upper) && PressureUnit.TryParse(mat1.Groups[4].Value, out unit))
                                    {
                                        return new iResponse<PressureRange>(resultList, new PressureRange(lower, upper, unit));
                                    }
                                }
                            }
                        }
                    }
                }

                executeTimes++;
                if (executeTimes > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);

            }
            // Once the attempts run out, the response holds every collected result and the error
            // from the last AnalyseResult call.
            return new iResponse<PressureRange>(resultList, error);
        }
        #endregion

        #region real
        public iResponse SensorCalibration(SensorCalibrationItem item)
        {
            // The supply sensor is addressed as SENSor1 and the vacuum sensor as SENSor2. The 3721
            // argument is sent exactly as written.
            int intitem = int.MaxValue;
            if (item == SensorCalibrationItem.SupplySensorCali)
                intitem = 1;
            else if (item == SensorCalibrationItem.VacuumSensorCali)
                intitem = 2;
            string[] cmd = { string.Format("CALibration:SENSor{0}:STARt 3721", intitem.ToString()) };
            return OnExecuteCheckError(cmd);

        }
        public iResponse<TestState> GetSensorCalibrationState(SensorCalibrationItem item, out SensorCaliMessage message)
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode error = new iErrorCode();
            // message is filled in field by field as the reply parses, so the caller can read it
            // even when the returned state is an error.
            message = new SensorCaliMessage();
            string cmd1 = string.Empty;
            if (item == SensorCalibrationItem.SupplySensorCali)
                cmd1 = "CALibration:SENSor1:STATe?";
            else if (item == SensorCalibrationItem.VacuumSensorCali)
                cmd1 = "CALibration:SENSor2:STATe?";
            int executeTimes = 0;
            for (; ; )
            {
                iResult result = Execute(cmd1);

                resultList.Add(result);
                string data = string.Empty;

                if (AnalyseResult(out data, out error, result))
                {

                    // The reply is expected as "atmospheric,sensorPressure,state". For example,
                    // "101.3,200.5,InProgress" sets AtmosphericValue to 101.3 and
                    // SensorPressureValue to 200.5, then returns InProgress. Fewer than three
                    // fields set Fault2003 and cause a retry.
                    string[] values = data.Split(',');
                    if (values.Length < 3)
                    {
                        error = iErrorCode.Fault2003;
                    }
                    else
                    {
                        double ICvalue = double.MaxValue;//为了存放校准结果：第一个值的校准结果（大气压），第二个值的校准结果（人工压力）
                        // A number that fails to parse sets Fault3001 but does not stop the state
                        // check, so a recognised state word still returns normally with that
                        // message field left unset.
                        if (iAnalyzer.ICStringToDouble(values[0], out ICvalue))
                        {
                            message.AtmosphericValue = ICvalue;
                        }
                        else
                            error = iErrorCode.Fault3001;
                        if (iAnalyzer.ICStringToDouble(values[1], out ICvalue))
                        {
                            message.SensorPressureValue = ICvalue;
                        }
                        else
                            error = iErrorCode.Fault3001;

                        // States are matched with Contains, in the order InProgress, Completed,
                        // Exception, so any text that includes one of these words matches. An
                        // unrecognised word sets Fault3001 and leads to a retry.
                        if (values[2].Contains("InProgress"))
                        {
                            return new iResponse<TestState>(resultList, TestState.InProgress);
                        }
                        else if (values[2].Contains("Completed"))
                        {
                            return new iResponse<TestState>(resultList, TestState.Completed);
                        }
                        else if (values[2].Contains("Exception"))
                        {
                            return new iResponse<TestState>(resultList, TestState.Exception);
                        }
                        else
                        {
                            error = iErrorCode.Fault3001;
                        }
                    }

                }

                executeTimes++;
                if (executeTimes > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);

            }
            // After all retries fail, UnKnown is returned together with the last error.
            return new iResponse<TestState>(resultList, error, TestState.UnKnown);
        }
        public iResponse SetSensorTime(DateTime dateTime, SensorCalibrationItem item)
        {
            string str = string.Empty;
            int intitem = int.MaxValue;
            // Only the date part is sent and the time of day is dropped. Month and day are not
            // zero-padded, so month 3 is sent as "3", not "03".
            string i = dateTime.Year.ToString();
            string j = dateTime.Month.ToString();
            string k = dateTime.Day.ToString();

            str = i + "," + j + "," + k;
            if (item == SensorCalibrationItem.SupplySensorCali)
                intitem = 1;
            else if (item == SensorCalibrationItem.VacuumSensorCali)
                intitem = 2;
            string[] cmd = { string.Format("CALibration:SENSor{0}:DATE 3721,{1}", intitem.ToString(), str) };
            // This command is sent with its own iPolicy instead of the default one that
            // OnExecuteCheckError uses.
            return OnExecuteCheckError(new iPolicy(2000, 400, 1, Policy.Eof), cmd);
        }

        public iResponse EnterIntoUpdateState()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode error = new iErrorCode();
            string[] values = new string[0];
            // The command is one control character, built from 0x1C, followed by the letter "I",
            // with no other text.
            string[] cmd = { "" + System.Convert.ToChar(0x1C) + "" + "I" + "" };
            int executeTimes = 0;
            for (; ; )
            {
                iResult result = Execute(cmd);
                resultList.Add(result);
                // The error is reset on every pass, so the returned response reflects only the
                // outcome of the final attempt.
                error = new iErrorCode();
                // NUL, CR and LF are stripped from the reply before it is split on semicolons. The
                // first field must parse as a number, otherwise Fault3001 is set.
                values = result.GetResultString().Replace("\0", "").Replace("\r", "").Replace("\n", "").Split(';');
                if (values.Length < 1) error = iErrorCode.Fault2001;
                double ICvalue = double.NaN;
                if (iAnalyzer.ICStringToDouble(values[0], out ICvalue))
                {
                }
                else
                    error = iErrorCode.Fault3001;
                executeTimes++;
                if (executeTimes > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<List<int>>(resultList, error);
        }

        /// <summary>
        /// The local file is read in 2048-byte blocks. Each block is sent as its own MMEMory:FILE
        /// command to the same device path, and the method returns false at the first block the
        /// device rejects.
        /// </summary>
        public bool SaveFileToMemory(string fileName, string fileSavePath)
        {
            FileStream fs = null;
            FileInfo fi = new FileInfo(fileName);
            fs = fi.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            int blockSize = 2048;
            byte[] txt = new byte[blockSize];
            int count;

            count = fs.Read(txt, 0, blockSize);
            bool first = true;
            while (count != 0)
            {
                byte[] chunk = txt;
                // A short final block is copied into an array of exact size, so the base64 text
                // and the checksum cover only the bytes actually read. For example, a 5000-byte
                // file is sent as blocks of 2048, 2048 and 904 bytes.
                if (count < blockSize)
                {
                    chunk = new byte[count];
                    Array.Copy(txt, chunk, count);
                }
                string base64 = System.Convert.ToBase64String(chunk);
                CRCEntity codingHander = new CRCEntity(CRCCoding.CCITTHander);
                ushort sum = codingHander.SumCcitt(chunk);
                // The quoted path, the base64 text and the decimal CRC-CCITT sum are separated by
                // commas. Base64 output contains no commas, so the three fields stay separable.
                string[] cmd = { "MMEMory:FILE \"" + fileSavePath + "\"," + base64 + "," + sum.ToString() };
                iResponse res;
                // The first block is sent with a different iPolicy than all the blocks after it.
                if (first)
                {
                    first = false;
                    res = OnExecuteCheckError(new iPolicy(1500, 100, 1, Policy.Eof), cmd);
                }
                else
                {
                    res = OnExecuteCheckError(new iPolicy(1000, 100, 1, Policy.Eof), cmd);
                }
                if (res == null || res.IsCorrect != true)
                {
                    // On a failed block the stream is closed before returning false, so the file
                    // handle is not left open.
                    fs.Close();
                    return false;
                }

                count = fs.Read(txt, 0, blockSize);
            }
            fs.Close();
            fs.Dispose();
            return true;
        }

        /// <summary>
        /// Uses the same frame as SaveFileToMemory for one in-memory block, without splitting it
        /// into chunks.
        /// </summary>
        public iResponse SendDataToDevice(string fileSavePath, byte[] Data)
        {
            string base64 = System.Convert.ToBase64String(Data);
            CRCEntity codingHander = new CRCEntity(CRCCoding.CCITTHander);
            ushort sum = codingHander.SumCcitt(Data);
            string[] cmd = { "MMEMory:FILE \"" + fileSavePath + "\"," + base64 + "," + sum.ToString() };
            return OnExecuteCheckError(new iPolicy(2000, 100, 1, Policy.Eof), cmd);
        }
        public iResponse DecompressionZip(string fileName, string fileDecompressPath)
        {
            string[] cmd = { string.Format("MMEMory:UNPAck \"{0}\",\"{1}\",\"{2}\"", fileName, fileDecompressPath, "<UPDATE_PACKAGE_PASSWORD>") };
            // Unpacking uses a much longer policy value, 60000, than the other file commands. The
            // archive name and the target path are both quoted.
            return OnExecuteCheckError(new iPolicy(60000, 100, 1, Policy.Eof), cmd);
        }
        public iResponse UpdateAndReboot(string fileDecompressPath)
        {
            // Takes the path that DecompressionZip unpacked into, so it belongs after a successful
            // unpack.
            string[] cmd = { string.Format("DIAGnostic:SYSTem:UPDAte \"{0}\"", fileDecompressPath) };
            return OnExecuteCheckError(cmd);
        }

        public iResponse<List<string>> GetAllModulesValue()
        {
            // Argument 0 is passed as is, and allModuleValueAnalyse turns the reply into one
            // string per entry.
            string[] cmds = { "DIAGnostic:SENSe? 0" };
            AnalyseReturnValueHandler<List<string>> analyseHandler = new AnalyseReturnValueHandler<List<string>>(allModuleValueAnalyse);
            return OnExecute(analyseHandler, cmds);
        }

        public iResponse<List<ModuleDetails>> GetAllModulesInfo()
        {
            string[] cmds = { "DIAGnostic:SENSe:INFomation? 0" };
            AnalyseReturnValueHandler<List<ModuleDetails>> analyseHandler = new AnalyseReturnValueHandler<List<ModuleDetails>>(allModuleInfosAnalyse);
            return OnExecute(analyseHandler, cmds);
        }

        public static bool StringToChinaDouble(string str, out double data)
        {
            // The zh-CN culture uses '.' for decimals and ',' for grouping, and NumberStyles.Any
            // accepts group separators, so "1,234.5" parses as 1234.5.
            CultureInfo ci = new CultureInfo("zh-CN");
            data = double.NaN;
            // A null or empty input returns false with data set to NaN.
            if (string.IsNullOrEmpty(str))
                return false;
            return double.TryParse(str, NumberStyles.Any, ci, out data);
        }

        public iResponse<List<ModuleRangeLimits>> GetModuleRangeLimits(DeviceModel model)
        {
            // Sends the same query as GetModuleRangeLimitsNew, with the model's enum description
            // as its argument. Only the reply parser differs between the two methods.
            string[] cmds = { String.Format("DIAGnostic:CONTroller:MODule:LIMits? {0}", EnumDescription.GetEnumDescription(model)) };
            AnalyseReturnValueHandler<List<ModuleRangeLimits>> analyseHandler = new AnalyseReturnValueHandler<List<ModuleRangeLimits>>(moduleRangeLimitsAnalyse);

            return OnExecute(analyseHandler, cmds);
        }

        //获取模块的量程设置
        public iResponse<List<ModuleRangeLimitsNew>> GetModuleRangeLimitsNew(DeviceModel model)
        {
            string[] cmds = { String.Format("DIAGnostic:CONTroller:MODule:LIMits? {0}", EnumDescription.GetEnumDescription(model)) };
            AnalyseReturnValueHandler<List<ModuleRangeLimitsNew>> analyseHandler = new AnalyseReturnValueHandler<List<ModuleRangeLimitsNew>>(moduleRangeLimitsNewAnalyse);

            return OnExecute(analyseHandler, cmds);
        }

        public iResponse<bool> GetDeviceIsShowMainForm()
        {
            List<iResult> resultList = new List<iResult>();

            // The anchored pattern asks *HELP? about exactly "DISPlay:HOME?" and no longer
            // command.
            string pattern = @"^DISPlay:HOME\?$";
            // If the support check itself fails, its error is returned. If the command is
            // unsupported, Fault6000 is returned and DISPlay:HOME? is never sent.
            iResponse<bool> result1 = IsSupportedCommand(pattern);
            resultList.AddRange(result1.Content);
            if (!result1.IsCorrect)
            {
                return new iResponse<bool>(resultList, result1.ErrorCode);
            }
            else if (!result1.Result)
            {
                return new iResponse<bool>(resultList, iErrorCode.Fault6000);
            }
            else
            {
                string[] cmds = { "DISPlay:HOME?" };
                AnalyseReturnValueHandler<bool> analyseHandler = new AnalyseReturnValueHandler<bool>(DeviceIsShowMainFormAnalyse);
                iResponse<bool> result2 = OnExecute(analyseHandler, cmds);
                // Results from both exchanges are combined so the caller sees the support check
                // and the query together.
                resultList.AddRange(result2.Content);
                if (!result2.IsCorrect)
                {
                    return new iResponse<bool>(resultList, result2.ErrorCode);
                }
                else
                    return new iResponse<bool>(resultList, result2.Result);
            }

        }

        public iResponse SetDeviceGoBackToMainForm()
        {
            List<iResult> resultList = new List<iResult>();

            // Uses the same guard as GetDeviceIsShowMainForm, here for the command form without
            // the question mark.
            string pattern = @"^DISPlay:HOME$";
            iResponse<bool> result1 = IsSupportedCommand(pattern);
            resultList.AddRange(result1.Content);
            if (!result1.IsCorrect)
            {
                return new iResponse(resultList, result1.ErrorCode);
            }
            else if (!result1.Result)
            {
                return new iResponse(resultList, iErrorCode.Fault6000);
            }
            else
            {
                string[] cmds = { "DISPlay:HOME" };
                // Returning to the home screen is sent with its own iPolicy rather than the
                // default one.
                iResponse result2 = OnExecuteCheckError(new iPolicy(5000, 100, 1), cmds);
                resultList.AddRange(result2.Content);
                if (!result2.IsCorrect)
                {
                    return new iResponse(resultList, result2.ErrorCode);
                }
                else
                    return new iResponse(resultList);
            }
        }

        /// <summary>
        /// 设置样机的主题
        /// </summary>
        /// <param name="model">将要设置的主题</param>
        /// <param name="restart">如果设置为true，将在发送完指令立即重启样机；如果设置为false，则必须调用样机的重启指令</param>
        /// <returns></returns>
        public iResponse SetSystemTheme(SystemThemeModel model, bool restart)
        {
            // The theme is written with the enum's ToString, so its member name goes into the
            // command. The restart flag becomes 1 or 0.
            string[] cmds = { String.Format("SYSTem:DISPlay:THEMe {0},{1}", model, restart ? 1 : 0) };
            return OnExecuteCheckError(cmds);
        }

        public iResponse<bool> IsSupportedCommand(string commandRegx)
        {
            // The caller's regular expression is sent unchanged after *HELP?, and
            // IsSupportedCommandAnalyse turns the reply into a bool.
            string[] cmds = { String.Format("*HELP? {0}", commandRegx) };
            AnalyseReturnValueHandler<bool> analyseHandler = new AnalyseReturnValueHandler<bool>(IsSupportedCommandAnalyse);
            return OnExecute(analyseHandler, cmds);
        }
        /// <summary>
        /// 获取模块量程访问权限
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetRangeLimitsState()
        {
            string[] cmds = { "DIAGnostic:CONTroller:MODule:LIMits:ENABle?" };
            AnalyseReturnValueHandler<OpenCloseState> analyseHandler = new AnalyseReturnValueHandler<OpenCloseState>(OpenCloseStateAnalyse);
            return OnExecute(analyseHandler, cmds);
        }

        /// <summary>
        /// 设置模块的量程访问权限
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetRangeLimitsState(OpenCloseState state)
        {
            // The state is sent as its underlying integer value. This goes through plain
            // OnExecute, not the error-checking variant.
            string[] cmds = { string.Format("DIAGnostic:CONTroller:MODule:LIMits:ENABle {0}", (int)state) };
            return OnExecute(cmds);
        }

        /// <summary>
        /// 设置模块量程值
        /// </summary>
        /// <param name="model"></param>
        /// <param name="low"></param>
        /// <param name="up"></param>
        /// <returns></returns>
        public iResponse SetRangeLimitsValue(DeviceModel model, double low, double up)
        {
            // Numbers are formatted with the invariant culture, so a decimal separator never
            // collides with the argument separators.
            string[] cmds = { string.Format(CultureInfo.InvariantCulture, "DIAGnostic:CONTroller:MODule:LIMits {0}, {1},{2}", EnumDescription.GetEnumDescription(model), low, up) };
            return OnExecute(cmds);
        }

        /// <summary>
        /// 屏蔽压力满量程带来的设定值限制开关状态获取
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetSetPointLimitState()
        {
            string[] cmds = { "SYSTem:CONTrol:SET:SETPointlimit?" };
            // Reuses InnerGetOpenCloseState, so the reply is parsed the same way as for the other
            // open/closed queries.
            return InnerGetOpenCloseState(cmds[0]);
        }

        /// <summary>
        /// 屏蔽压力满量程带来的设定值限制开关状态
        /// </summary>
        /// <returns></returns>
        public iResponse SetSetPointLimitState(OpenCloseState state)
        {
            // The enum's integer value is appended directly after the command.
            string[] cmds = { "SYSTem:CONTrol:SET:SETPointlimit " + ((int)state).ToString() };
            return OnExecuteCheckError(cmds);
        }

        public iResponse SetDataProtectState(OpenCloseState state)
        {
            // Sends the state as its integer value, the same way SetSetPointLimitState does.
            string[] cmds = { "SYSTem:DATA:SECurity " + ((int)state).ToString() };
            return OnExecuteCheckError(cmds);
        }

        #endregion

        #region 基本实现

        public override void Initialize()
        {
            // Initialization only turns on ECHO support for the base device's command exchange.
            this.IsSupportECHO = true;
        }
        public override bool IsExist()
        {
            // The device counts as present only if the version query succeeds and the reply
            // contains "HPC".
            iResponse<string> result = GetVersion();
            if (result.IsCorrect)
            {
                if (isHPC(result.Result))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        public override string GetName()
        {
            iResponse<string> res = GetDevType();
            if (res.IsCorrect)
            {
                // Name is cached only on success. On failure an empty string is returned and the
                // old Name stays unchanged.
                this.Name = res.Result;
                return res.Result;
            }
            else
                return string.Empty;
        }
        public override string GetSN()
        {
            iResponse<string> result = GetSerialNumber();
            if (result.IsCorrect)
            {
                // SN is cached only on success. On failure an empty string is returned and the old
                // SN stays unchanged.
                this.SN = result.Result;
                return result.Result;
            }
            else
                return string.Empty;
        }

        #endregion

        #region private

        private bool isHPC(string versionPrefix)
        {
            // The version text is upper-cased first, so "hpc" and "Hpc" also match.
            if (versionPrefix.ToUpper().Contains("HPC"))
                return true;
            return false;
        }

        private iResponse<string> InnerGetString(params string[] cmd)
        {
            return OnExecute(cmd);
        }
        private iResponse<int> InnerGetInt32(params string[] cmd)
        {
            AnalyseReturnValueHandler<int> analyseHandler = new AnalyseReturnValueHandler<int>(analyseInt32);
            // Integer queries use their own iPolicy instead of the default one.
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);

            return OnExecute(analyseHandler, policy, cmd);
        }
        private iResponse<iVersion> InnerGetiVersion(string cmd)
        {
            AnalyseReturnValueHandler<iVersion> analyseHandler = new AnalyseReturnValueHandler<iVersion>(analyseiVersion);
            return OnExecute(analyseHandler, cmd);

        }
        /// <summary>
        /// 得到一个压力
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private iResponse<Pressure> InnerGetPressure(string cmd)
        {
            AnalyseReturnValueHandler<Pressure> analyseHandler = new AnalyseReturnValueHandler<Pressure>(analysePressure);
            return OnExecute(analyseHandler, cmd);
        }

        private iResponse<List<Pressure>> InnerGetMultiPressure(string cmd)
        {
            AnalyseReturnValueHandler<List<Pressure>> analyseHandler = new AnalyseReturnValueHandler<List<Pressure>>(analysePressures);
            return OnExecute(analyseHandler, cmd);
        }

        private iResponse<Pressure> InnerGetPressurebyUnit(Unit unit, string cmd)
        {
            // Reads the first comma field of the first reply line as a number and attaches the
            // unit the caller passed in. For example, "12.5,kPa" with unit bar gives 12.5 bar, and
            // the reply's own unit is ignored.
            Func<string[], Pressure> analyseHandler = new Func<string[], Pressure>(returnValue =>
            {
                string[] vv = returnValue[0].Split(',');
                if (vv.Length < 0) return Pressure.NaN;
                double v = double.NaN;
                if (iAnalyzer.ICStringToDouble(vv[0], out v))
                    return new Pressure(v, unit);
                else
                    return Pressure.NaN;
            });
            return OnExecute(analyseHandler, cmd);

        }
        private iResponse InnerSetPressure(Pressure p, params string[] cmd)
        {
            // The reply must contain a value and a unit. The set counts as successful only when
            // that pressure equals the requested one under Pressure's == operator, for example
            // reply "10,kPa" against a request of 10 kPa.
            AnalyseReturnValueHandler_Check<Pressure> analyseHandler = new AnalyseReturnValueHandler_Check<Pressure>((returnValue, parameter) =>
            {
                string[] vv = returnValue[0].Split(',');
                if (vv.Length > 1)
                {
                    double v = double.NaN;
                    Unit unit = PressureUnit.unknown;
                    if (iAnalyzer.ICStringToDouble(vv[0], out v) && PressureUnit.TryParse(vv[1], out unit))
                        return parameter == new Pressure(v, unit);
                }
                return false;

            });
            return OnExecute(analyseHandler, p, cmd);

        }
        private iResponse<PressureRange> InnerGetPressureRange(string cmd1, string cmd2)
        {

            AnalyseReturnValueHandler<PressureRange> analyseHandler = new AnalyseReturnValueHandler<PressureRange>(analyzePressureRange);
            // Both commands are sent, and analyzePressureRange builds the range from their
            // replies.
            return OnExecute(analyseHandler, 2, cmd1, cmd2);
        }

        private iResponse InnerSetParameter(string p, params string[] cmd)
        {
            AnalyseReturnValueHandler_Check<string> analyseHandler = new AnalyseReturnValueHandler_Check<string>((returnValue, parameter) =>
            {
                // The first reply line must match the requested text exactly, including case and
                // spacing.
                return returnValue[0] == parameter;
            });
            return OnExecute(analyseHandler, p, cmd);
        }
        public iResponse<OpenCloseState> InnerGetOpenCloseState(string cmd)
        {
            AnalyseReturnValueHandler<OpenCloseState> analyseHandler = new AnalyseReturnValueHandler<OpenCloseState>(OpenCloseStateAnalyse);
            return OnExecute(analyseHandler, cmd);
        }
        private iResponse<CheckStata> InnerGetCheckState(string cmd)
        {
            AnalyseReturnValueHandler<CheckStata> analyseHandler = new AnalyseReturnValueHandler<CheckStata>(CheckAnalyse);
            return OnExecute(analyseHandler, cmd);
        }

        #endregion



        private string SolutionInstrumentCondition(DIQueryInstumentConditions conditions)
        {
            // Builds a quoted filter of semicolon-terminated clauses, each led by a code from 0 to
            // 4. For example, categories 3 and 5 with LatestCount 10 give "0,3,5;3,10;" inside
            // quotes, and empty conditions give just two quotes.
            string parameterStr = "\"";
            int parameterNumber = conditions.Category.Count;
            if (parameterNumber != 0)
            {
                parameterStr += "0,";
                foreach (InstrumentCategory s in conditions.Category)
                {
                    parameterStr += ((ushort)s).ToString() + ",";
                }
                // Removes the trailing comma after the last category, before the clause terminator
                // is added.
                parameterStr = parameterStr.Remove(parameterStr.Length - 1);
                parameterStr += ";";
            }
            if (!string.IsNullOrEmpty(conditions.CreateStartTime) || !string.IsNullOrEmpty(conditions.CreateEndTime))
            {
                // A time clause is written when either bound is set, and a missing bound becomes
                // an empty field. For example, a start value S alone gives "1,S,;".
                parameterStr += "1," + (conditions.CreateStartTime == null ? string.Empty : conditions.CreateStartTime) + "," +
                    (conditions.CreateEndTime == null ? string.Empty : conditions.CreateEndTime) + ";";
            }
            if (!string.IsNullOrEmpty(conditions.UpdateStartTime) || !string.IsNullOrEmpty(conditions.UpdateEndTime))
            {
                parameterStr += "2," + (conditions.UpdateStartTime == null ? string.Empty : conditions.UpdateStartTime) + "," +
                    (conditions.UpdateEndTime == null ? string.Empty : conditions.UpdateEndTime) + ";";

            }
            if (conditions.LatestCount > 0)
            {
                parameterStr += "3," + conditions.LatestCount.ToString() + ";";
            }
            if (conditions.CreationFlagEnable)
            {
                parameterStr += "4," + ((int)conditions.CreationFlag).ToString() + ";";
            }
            parameterStr += "\"";
            return parameterStr;
        }

        //生成查询指令
        private string SolutionResultCondition(DIQueryResultConditions conditions)
        {
            // Uses the same clause format as SolutionInstrumentCondition, but codes 0 to 4 here
            // mean result type, pass flag, execution time, operators and latest count. Unknown
            // type or pass values leave their clause out.
            string parameterStr = "\"";
            if (conditions.ResultType != TaskResultTypes.Unkown)
            {
                parameterStr += "0," + ((int)conditions.ResultType).ToString() + ";";
            }
            if (conditions.IsPassed != IsPassedType.Unknown)
            {

                parameterStr += "1," + ((int)conditions.IsPassed).ToString() + ";";
            }
            if (!string.IsNullOrEmpty(conditions.ExecuteDateStartTime) || !string.IsNullOrEmpty(conditions.ExecuteDateEndTime))
            {
                parameterStr += "2," + (conditions.ExecuteDateStartTime == null ? string.Empty : conditions.ExecuteDateStartTime) + "," +
                    (conditions.ExecuteDateEndTime == null ? string.Empty : conditions.ExecuteDateEndTime) + ";";
            }
            if (conditions.Operators != null)
            {
                // Any non-null operator list writes this clause. An empty list loses only its own
                // comma to the Remove, which leaves "3;".
                parameterStr += "3,";
                foreach (string s in conditions.Operators)
                {
                    parameterStr += s + ",";
                }
                parameterStr = parameterStr.Remove(parameterStr.Length - 1);
                parameterStr += ";";
            }
            if (conditions.LatestCount > 0)
            {
                parameterStr += "4," + conditions.LatestCount.ToString() + ";";
            }
            parameterStr += "\"";
            return parameterStr;
        }

        public iResponse<List<string>> GetSDSizeNew()
        {
            // The quoted "SD Card" name is part of the query, and GetSDSizeAnalyse splits the
            // reply into a list of strings.
            string[] cmds = { "MMEMory:DISK:FREE? \"SD Card\"" };
            AnalyseReturnValueHandler<List<string>> analyseHandler = new AnalyseReturnValueHandler<List<string>>(GetSDSizeAnalyse);
            return OnExecute(analyseHandler, cmds);
        }

        public iResponse SetElectricityState(OpenCloseState state)
        {
            // Open maps to "1" and every other state maps to "0", rather than using the enum's
            // integer value as the other setters do.
            string sta = state == OpenCloseState.Open ? "1" : "0";
            string[] cmds = { "DIAGnostic:FEATures:ELECtrical " + sta };
            return OnExecuteCheckError(cmds);
        }

        public iResponse<OpenCloseState> GetElectricityState()
        {
            string cmd = "DIAGnostic:FEATures:ELECtrical?";
            return InnerGetOpenCloseState(cmd);
        }
    }
}
