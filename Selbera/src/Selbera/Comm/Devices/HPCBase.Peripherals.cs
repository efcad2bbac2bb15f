/*
 * Sends SCPI-style text commands to the instrument for board diagnostics, file storage, display
 * tests, buzzer, Wi-Fi, USB, control mode and language settings, and turns each text reply into a
 * typed result. Query methods build a command string plus a parse delegate and pass both to
 * OnExecute, while writes go through OnExecuteCheckError or the class's Inner helpers. The toggle
 * setters for the buzzer, Wi-Fi and DHCP first read the current state through an Is check and send
 * the 1 or 0 command only when it differs. Parsers split replies on commas and rely on fixed field
 * counts, positions or exact tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Commander;
using Selbera.Comm.Core.Proxy;
using Selbera.Comm.HartProtocal;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain.Electricity;
using System.IO;
using Selbera.Domain;
using Selbera.Comm.Data.HPC;
using System.Net;
using Selbera.Comm.Devices.Interfaces;

namespace Selbera.Comm.Devices
{
    public partial class HPCBase : SCPI_ECHO_BaseDevice,
                        IResettable,
                        IVersionStringReadable,
                        ISerialNumberModifiable,
                        IDevTypeModifiable,
                        IKeyboardLockable,
                        ISystemDateTimeModifiable,
                        IBuzzerSettable,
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

        #region IHPCBase 成员

        /// <summary>
        /// DIAGnostic:MBOard:INFomation?  获取适配器电压状态
        /// </summary>
        public iResponse<Voltage> GetPowerAdapterVoltage()
        {
            // Reads the main board information line and classifies the adapter supply from its
            // second field. GetMainBoard8V sends the same query but reads a different field.
            string command = "DIAGnostic:MBOard:INFomation?";
            var analyse = new Func<string, Voltage>(delegate(string text)
                    {
                        string[] hpc = text.Split(',');
                        // The reply must have exactly seven comma-separated fields. Any other
                        // count yields Positive8V without parsing, so a short or empty reply never
                        // reaches double.Parse.
                        if (hpc.Length != 7)
                        {
                            return Voltage.Positive8V;
                        }
                        // Field index 1 is parsed with the invariant culture, so a dot decimal
                        // separator is expected whatever the host locale is. A non-numeric field
                        // throws here.
                        double analogInput12 = double.Parse(hpc[1], System.Globalization.CultureInfo.InvariantCulture);
                        // Both bounds are strict: 12.1 gives Analog12V, while exactly 11.4 or 12.6
                        // falls through to Positive8V.
                        if (analogInput12 > 11.4 && analogInput12 < 12.6)
                        {
                            return Voltage.Analog12V;
                        }
                        else
                        {
                            return Voltage.Positive8V;
                        }
                    });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// DIAGnostic:MBOard:INFomation?  获取电压状态 - 主机正8V状态
        /// </summary>
        public iResponse<Voltage> GetMainBoard8V()
        {

            // Same command as GetPowerAdapterVoltage, but this parser reads field index 3 of the
            // seven-field reply.
            string command = "DIAGnostic:MBOard:INFomation?";
            var analyse = new Func<string, Voltage>(delegate(string text)
            {
                string[] hpc = text.Split(',');
                // A reply that does not have exactly seven fields returns Positive8V before any
                // parsing.
                if (hpc.Length != 7)
                {
                    return Voltage.Positive8V;
                }
                double positive8V = double.Parse(hpc[3], System.Globalization.CultureInfo.InvariantCulture);
                // The test rejects only values strictly outside the band, so 7.6, 8.0 and 8.4 all
                // count as inside it, while 7.59 does not.
                if (positive8V < 7.6 || positive8V > 8.4 )
                {
                    return Voltage.Positive8V;
                }
                else
                {
                    return Voltage.Analog12V;
                }
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// TEST:MBoard:ADAPter? - 适配器状态
        /// </summary>
        public iResponse<CheckStata> GetPowerAdapterCheck()
        {
            // The adapter, main board power, external module and SD card checks each pass only
            // their own command string to InnerGetCheckState, which produces the CheckStata.
            return InnerGetCheckState("TEST:MBoard:ADAPter?");
        }

        /// <summary>
        /// TEST:MBoard:POWer? - 主机状态
        /// </summary>
        public iResponse<CheckStata> GetMainBoardCheckStata()
        {
            return InnerGetCheckState("TEST:MBoard:POWer?");
        }

        /// <summary>
        /// TEST:Consumption? - 功耗
        /// </summary>
        public iResponse<List<double>> GetEnergyCheckStata()
        {
            // Power consumption is reported as two numbers in a single comma-separated reply.
            string command = "TEST:Consumption?";
            var analyse = new Func<string, List<double>>(delegate(string text)
                                                        {
                                                            string[] hpc = text.Split(',');
                                                            List<double> mac = new List<double>();
                                                            // A reply that does not split into exactly two
                                                            // fields returns an empty list rather than an error,
                                                            // so callers should check Count before indexing. A
                                                            // reply of 1.25,0.80 gives [1.25, 0.80].
                                                            if (hpc.Length != 2)
                                                            {
                                                                return mac;
                                                            }

                                                            mac.Add(double.Parse(hpc[0], System.Globalization.CultureInfo.InvariantCulture));
                                                            mac.Add(double.Parse(hpc[1], System.Globalization.CultureInfo.InvariantCulture));
                                                            return mac;
                                                        });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// DIAGnostic:ElECtricity:EXCeption:DATA? - 电源板
        /// </summary>
        public iResponse<CheckStata> GetPowerCheckStata()
        {
            // The power board exception data is judged by exact string comparison, not parsed.
            string command = "DIAGnostic:ElECtricity:EXCeption:DATA?";
            var analyse = new Func<string, CheckStata>(delegate(string text)
                    {
                        // The match is case-sensitive and untrimmed, so only the literal OK,OK
                        // succeeds. A reply of ok,ok, or OK,OK with trailing whitespace, yields
                        // FailureNoJudge.
                        if (text == "OK,OK")
                        {
                            return CheckStata.SuccessNoJudge;
                        }
                        else
                        {
                            return CheckStata.FailureNoJudge;
                        }
                    });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// TEST:ElECtricity:ITEM? V - 电压
        /// </summary>
        public iResponse <List<double>> GetVoltageCheckStata()
        {
            // The list length follows the device's reply, one value per field in reply order. For
            // example, 3.30,5.01 gives a two-element list.
            string command = "TEST:ElECtricity:ITEM? V";
            var analyse = new Func<string, List<double>>(delegate(string text)
            {
                // Every field is parsed with no length check; a field that is not a number throws,
                // and double.Parse uses the invariant culture.
                string[] hpc = text.Split(',');
                List<double> mac = new List<double>();               
                foreach (var item in hpc)
                {
                    mac.Add(double.Parse(item, System.Globalization.CultureInfo.InvariantCulture));
                }
                return mac;
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// TEST:ElECtricity:ITEM? MA - 电流
        /// </summary>
        public iResponse<List<double>> GetCurrentCheckStata()
        {
            // Parsed the same way as the voltage item query: every field becomes one double in
            // reply order, with no count check.
            string command = "TEST:ElECtricity:ITEM? MA";
            var analyse = new Func<string, List<double>>(delegate(string text)
            {
                string[] hpc = text.Split(',');
                List<double> mac = new List<double>();
                foreach (var item in hpc)
                {
                    mac.Add(double.Parse(item, System.Globalization.CultureInfo.InvariantCulture));
                }
                return mac;
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// TEST:ElECtricity:ITEM? MASource - 电流源
        /// </summary>
        public iResponse<List<double>> GetSourceCurrentCheckStata()
        {
            // Same field-by-field parsing as the current and voltage item queries, differing only
            // in the MASource item keyword.
            string command = "TEST:ElECtricity:ITEM? MASource";
            var analyse = new Func<string, List<double>>(delegate(string text)
            {
                string[] hpc = text.Split(',');
                List<double> mac = new List<double>();
                foreach (var item in hpc)
                {
                    mac.Add(double.Parse(item, System.Globalization.CultureInfo.InvariantCulture));
                }
                return mac;
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// TEST:ElECtricity:ITEM? SW - 开关
        /// </summary>
        public iResponse<List<int>> GetSwitchCheckStata()
        {
            // Switch items are parsed as integers, one per comma-separated field.
            string command = "TEST:ElECtricity:ITEM? SW";
            var analyse = new Func<string, List<int>>(delegate(string text)
            {
                string[] hpc = text.Split(',');
                List<int> mac = new List<int>();
                foreach (var item in hpc)
                {
                    // Unlike the double parsers, int.Parse is called without a culture, so the
                    // current culture applies. A field such as 1.0, or a blank field, throws.
                    mac.Add(int.Parse(item));
                }
                return mac;
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// TEST:MBoard:EXModule? - 电气接口模块
        /// </summary>
        public iResponse<CheckStata> GetCheckStata_EPM()
        {
            return InnerGetCheckState("TEST:MBoard:EXModule?");
        }

        /// <summary>
        /// TEST:MBoard:SD? - SD卡状态
        /// </summary>
        public iResponse<CheckStata> GetSDCardCheckStata()
        {
            return InnerGetCheckState("TEST:MBoard:SD?");
        }        

        /// <summary>
        /// MMEMory:DISK:FREE? "\SDMemory" - 计算SD存储大小
        /// </summary>
        public iResponse<List<string>> GetSDSize()
        {
            // The C# escapes produce a quoted path with a single leading backslash, \SDMemory, on
            // the wire.
            string command = "MMEMory:DISK:FREE? \"\\SDMemory\"";
            var analyse = new Func<string, List<string>>(delegate(string text)
                                                    {
                                                        // The reply fields are returned as raw strings
                                                        // without numeric conversion, which leaves
                                                        // interpreting the sizes to the caller.
                                                        var sds = text.Split(',');
                                                        return sds.ToList() ;
                                                    });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// MMEMory:DATA "\utility\Auto_mode.sav" - 写数据到当前目录下文件
        /// </summary>        
        public iResponse DataAddtoStorageCard(string fileName, string fileData, FileWriteType type)
        {
            string command;
            // The file always sits under \Storage_Card\. APPend adds to the file, and every
            // FileWriteType other than APPend sends TRUNcate.
            if (type == FileWriteType.APPend)
                command = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",APPend", fileName, fileData);
            else 
                command = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",TRUNcate", fileName, fileData);
            // Both fileName and fileData are inserted verbatim inside double quotes, so the whole
            // data string travels as one quoted argument.
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// MMEMory:DATA? "\SDMemory\psi8k_30k_1.sav" - 从当前目录读文件
        /// </summary>
        public iResponse<string> DataReadtoStorageCard(string fileName)
        {
            // Reads use the same \Storage_Card\ prefix as DataAddtoStorageCard, so a name written
            // there can be read back by passing the same fileName.
            string command = string.Format("MMEMory:DATA? \"\\Storage_Card\\{0}\"", fileName);
            return InnerGetString(command);
        }

        /// <summary>
        /// DISP:CHEC:STAT 1,1 - 打开显示测试 
        /// </summary>
        public iResponse OpenDisplayTest(DisplayTest test)
        {
            // The DisplayTest value is sent as its integer enum value after the 1 that switches
            // the test on. CloseDisplayTest sends the same value after a 0.
            string command = string.Format("DISPlay:CHEcher:STATe 1,{0}", Convert.ToInt32(test));
            // This command runs under its own iPolicy, built from fixed numbers but reusing the
            // Eof of the current Policy, instead of the default used by the other writes.
            iPolicy polic = new iPolicy(5000, 50, 1, this.Policy.Eof);
            return OnExecuteCheckError(polic, command);
        }

        /// <summary>
        /// DISP:CHEC:STAT 0,1 - 关闭显示测试
        /// </summary>
        public iResponse CloseDisplayTest(DisplayTest test)
        {
            string command = string.Format("DISPlay:CHEcher:STATe 0,{0}", Convert.ToInt32(test));
            return OnExecuteCheckError(command);
        }

        /// <summary>
        ///  DISP:CHEC:STAT 3 - 当前显示的项目
        /// </summary>
        public iResponse<string> GetDisplayTest()
        {
            // The query form here is STATe 3 with no question mark, yet the reply is still read
            // back as text through InnerGetString.
            string command = "DISPlay:CHEcher:STATe 3";
            return InnerGetString(command);
        }
        
        /// <summary>
        /// CALibration:TOUCh - 触摸屏校准
        /// </summary>
        public iResponse OpenDisplayTouchCal()
        {
            string command = "CALibration:TOUCh";
            return OnExecuteCheckError(command);
        }

        /// <summary>
        ///  DISP:BRIG - 显示亮度 
        /// </summary>
        public iResponse SetDisplayLevel(Int32 level)
        {
            // The level is appended as a plain integer with no range check, so any Int32 is sent
            // as given. The backlight and shutdown setters below follow the same pattern.
            string command = "DISPlay:BRIGhtness " +level.ToString();
            return OnExecuteCheckError(command);
        }

        /// <summary>
        ///   DIAG:POW:SETT:BACK - 背光设置
        /// </summary>
        public iResponse SetBackLight(Int32 level)
        {
            string command = "DIAGnostic:POWer:SETTing:BACKlight " + level.ToString();
            return OnExecuteCheckError(command);
        }

        /// <summary>
        ///   DIAG:POW:SETT:SHUT - 关机时间设置
        /// </summary>
        public iResponse SetBackShutDown(Int32 level)
        {
            string command = "DIAGnostic:POWer:SETTing:SHUTdown " + level.ToString();            
            return OnExecuteCheckError(command);
        }                

        /// <summary>
        /// MMEMory:EXISt:FILE? "\SDMemory\utility\Auto_mode.sav" - 文件查询
        /// </summary>
        public iResponse<bool> SearchFile(string path)
        {
            // The path goes between quotes exactly as passed, so the caller supplies the full
            // device path. SearchStorageCardFile, by contrast, adds the \Storage_Card\ prefix
            // itself.
            string command = string.Format("MMEMory:EXISt:FILE? \"{0}\"", path);
            var analyse = new Func<string, bool>(delegate(string text)
            {
                // The reply is trimmed before comparison. Only 1 gives true; 0 and every other
                // reply, including error text, give false.
                if (text.Trim() == "0")
                {
                    return false;
                }
                else if (text.Trim() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }

            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        ///  MMEMory:EXISt:FILE? "\\Storage_Card\\sds.sav" - 文件查询
        /// </summary>
        public iResponse<bool> SearchStorageCardFile(string path)
        {
            // The given name is appended after a \Storage_Card\ prefix and then closed with a
            // quote.
            string command = "MMEMory:EXISt:FILE? \"\\Storage_Card\\" + path + "\"";
            var analyse = new Func<string, bool>(delegate(string text)
            {
                // No trimming is done here, so a reply of 1 with trailing whitespace gives false.
                // Only an exact 1 gives true.
                if (text == "1")
                {
                    return true;
                }
                else if (text == "0")
                {
                    return false;
                }
                else
                {
                    return false;
                }
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// MMEMory:EXISt:DIREctory? "\SDMemory\utility"  - 目录查询
        /// </summary>
        public iResponse<bool> SearchDirectory(string path)
        {
            // Directory existence is queried with the path passed through as given.
            string command = string.Format("MMEMory:EXISt:DIREctory? \"{0}\"", path);
            var analyse = new Func<string, bool>(delegate(string text)
            {
                // The trimmed reply -1 means the directory is absent. Only 1 gives true, and every
                // other reply also gives false.
                if (text.Trim() == "-1")
                {
                    return false;
                }
                else if (text.Trim() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// MMEMory:DATA "\SDMemory\utility\Auto_mode.sav" - 写入文档
        /// </summary>
        public iResponse WriteFileData(string path, string data, FileMode fileMode)
        {
            // Only Append and Truncate reach the device, and the enum name is formatted into the
            // command, so FileMode.Append ends the command with ,Append.
            if (fileMode == FileMode.Append || fileMode == FileMode.Truncate )
            {
                string command = string.Format("MMEMory:DATA \"{0}\",\"{1}\",{2}", path, data, fileMode);
                return OnExecuteCheckError(command);
            }
            // Any other FileMode returns Fault4000 with an empty result list, and nothing is sent.
            return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
        }

        /// <summary>
        /// MMEMory:DATA? "\utility\Auto_mode.sav" - 读取文档
        /// </summary>
        public iResponse<string> ReadFileData(string path)
        {
            // Reads an arbitrary device path and returns the reply text unchanged through an
            // identity parser.
            string command = string.Format("MMEMory:DATA? \"{0}\"", path);
            var analyse = new Func<string, string>(delegate(string text)
            {
                return text;
            });
            return OnExecute(analyse,command);
        }

        /// <summary>
        /// MMEMory:DELete "\MEMory\psi8k_29k.sav"
        /// </summary>
        public iResponse DeleteFile(string path)
        {
            // The delete reply is passed through unchanged by an identity parser, rather than
            // checked with OnExecuteCheckError as the write commands are.
            string command = string.Format("MMEMory:DELete \"{0}\"", path);
            var analyse = new Func<string, string>(delegate(string text)
            {
                return text;
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// MMEMory:DELete "\Storage_Card\sds.sav"
        /// </summary>
        public iResponse DeleteStorageCardFile(string path)
        {
            // Deletes relative to \Storage_Card\, like SearchStorageCardFile and
            // DataAddtoStorageCard, so the same short name works across all three.
            string command = "MMEMory:DELete \"\\Storage_Card\\" + path + "\"";
            var analyse = new Func<string, string>(delegate(string text)
            {
                return text;
            });
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// PROGram:RUN "D:\CODE\BP29K-PRJ\FW.ELF" : 运行仪表目录FW.ELF文件（FW.ELF文件不能是在\MEMORY等文件目录下）
        /// </summary>
        public iResponse RunProgram(string ProgramPath)
        {
            // The program path is quoted as given. ExitProgram and GetProgramState take the same
            // path form, so one string serves to start, stop and poll a program.
            string command = string.Format("PROGram:RUN \"{0}\"", ProgramPath);
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// PROGram:EXIT "D:\CODE\BP29K-PRJ\FW.ELF" : 终止FW.ELF文件
        /// </summary>
        public iResponse ExitProgram(string ProgramPath)
        {
            string command = string.Format("PROGram:EXIT \"{0}\"", ProgramPath);
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// PROGram:STATe? "d:\codetest\AccessAlgorithm.elf"
        /// </summary>
        public iResponse<ProgramState> GetProgramState(string ProgramPath)
        {
            string command = string.Format("PROGram:STATe? \"{0}\"", ProgramPath);
            var analyse = new Func<string, ProgramState>(delegate(string text)
                    {
                        // The reply is lower-cased and trimmed, so RUNNING, or Running with a
                        // trailing newline, maps to Running. Any other text maps to Unknown rather
                        // than throwing.
                        string state = text.ToLower().Trim();
                        if (state == "running")
                        {
                            return ProgramState.Running;
                        }
                        else if (state == "terminated")
                        {
                            return ProgramState.Terminated;
                        }
                        else if (state == "suspended")
                        {
                            return ProgramState.Suspended;
                        }
                        else
                        {
                            return ProgramState.Unknown;
                        }
                    });
            return OnExecute(analyse, command);
        }

        #endregion

        /// <summary>
        /// IBuzzerSettable-OUTPut:BEEPer
        /// </summary>
        public virtual iResponse SetBuzzerState(OpenCloseState state)
        {
            // Open and Close each check the current buzzer state first. If it already matches,
            // that check's response is returned and no command is sent.
            List<iResult> results = new List<iResult>();

            iResponse resp;
            String par = string.Empty;
            if (state == OpenCloseState.Open)
            {
                resp = IsBuzzerOpen();
                // IsBuzzerOpen succeeds only when the buzzer already reads Open. A Close reading
                // or a failed read both fall through to sending OUTPut:BEEPer 1.
                if (resp.IsCorrect) return resp;

                par = "1";
                results.AddRange(resp.Content);
            }
            else if (state == OpenCloseState.Close)
            {
                resp = IsBuzzerClose();
                if (resp.IsCorrect) return resp;

                par = "0";
                results.AddRange(resp.Content);
            }
            else
            {
                // A state that is neither Open nor Close returns Fault4000 without any device
                // traffic.
                return new iResponse(results, iErrorCode.Fault4000);
            }

            // By this point par holds 1 for Open or 0 for Close, because every other state has
            // already returned.
            string command = "OUTPut:BEEPer " + par;
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// IBuzzerSettable-OUTPut:BEEPer 1
        /// </summary>
        public virtual iResponse OpenBuzzer()
        {
            return SetBuzzerState(OpenCloseState.Open);
        }

        /// <summary>
        /// IBuzzerSettable-OUTPut:BEEPer 0
        /// </summary>
        public virtual iResponse CloseBuzzer()
        {
            return SetBuzzerState(OpenCloseState.Close);
        }

        /// <summary>
        /// IBuzzerSettable-OUTPut:BEEPer?
        /// </summary>
        public iResponse IsBuzzerOpen()
        {
            // Turns the typed buzzer read into pass or fail. An Open reading succeeds with the
            // read's content, a Close reading returns Fault3003, and a failed read passes on its
            // own error code.
            iResponse<OpenCloseState> resp = GetBuzzerState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Open)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        /// IBuzzerSettable-OUTPut:BEEPer?
        /// </summary>
        public iResponse IsBuzzerClose()
        {
            // Mirror of IsBuzzerOpen with Close as the passing state. SetBuzzerState relies on
            // both checks to skip redundant writes.
            iResponse<OpenCloseState> resp = GetBuzzerState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Close)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        /// IBuzzerSettable-OUTPut:BEEPer?
        /// </summary>
        public virtual iResponse<Comm.Data.Common.OpenCloseState> GetBuzzerState()
        {
            string command = string.Format("OUTPut:BEEPer?");
            // The reply text is converted by the class's AnalyseOpenColse handler into an
            // OpenCloseState.
            AnalyseReturnValueHandler<OpenCloseState> analyse =
                new AnalyseReturnValueHandler<OpenCloseState>(this.AnalyseOpenColse);
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// 测试WIFI
        /// </summary>
        public iResponse TestWifi()
        {
            string command = string.Format("TEST:WLAN");
            //返回值
            string returnValue = "OK";
            // InnerSetParameter receives OK as the expected reply alongside the command.
            return InnerSetParameter(returnValue, command);
        }

        /// <summary>
        /// 断开无线连接
        /// </summary>
        public iResponse DisconnectWifi()
        {
            string command = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:DISConnect");
            // Disconnecting uses its own iPolicy of 9000, 1000 and 1. Unlike the other custom
            // policies in this class, it passes no Eof from the current Policy.
            iPolicy polic = new iPolicy(9000, 1000, 1);
            return OnExecuteCheckError(polic, command);
        }

        /// <summary>
        /// IWifiSettable-Wifi动态分配IP地址-设置
        /// </summary>
        public iResponse SetWifiDHCPState(OpenCloseState state)
        {
            // Same read-then-write order as SetBuzzerState: if DHCP already has the requested
            // state, the check's response is returned and nothing is written.
            List<iResult> results = new List<iResult>();

            iResponse resp;
            String par = string.Empty;
            if (state == OpenCloseState.Open)
            {
                resp = IsWifiDHCPOpen();
                if (resp.IsCorrect) return resp;

                par = "1";
                results.AddRange(resp.Content);
            }
            else if (state == OpenCloseState.Close)
            {
                resp = IsWifiDHCPClose();
                if (resp.IsCorrect) return resp;

                par = "0";
                results.AddRange(resp.Content);
            }
            else
            {
                // Fault4000 here marks an OpenCloseState other than Open or Close.
                return new iResponse(results, iErrorCode.Fault4000);
            }

            // Sends STATe 1 to enable DHCP or STATe 0 to disable it.
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe " + par;
            return OnExecuteCheckError(command);
        }
        /// <summary>
        ///打开Wifi动态分配IP地址
        /// </summary>
        public iResponse OpenWifiDHCP()
        {
            return SetWifiDHCPState(OpenCloseState.Open);
        }

        /// <summary>
        /// 关闭Wifi动态分配IP地址
        /// </summary>
        public iResponse CloseWifiDHCP()
        {
            return SetWifiDHCPState(OpenCloseState.Close);
        }

        /// <summary>
        /// 获取Wifi动态分配IP地址状态
        /// </summary>
        public iResponse<OpenCloseState> GetWifiDHCPState()
        {
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe?";
            // IsWifiDHCPOpen and IsWifiDHCPClose both build their pass or fail result on this
            // read.
            return InnerGetOpenCloseState(command);

        }

        /// <summary>
        /// 睡眠模式状态查询
        /// </summary>
        public iResponse<OpenCloseState> GetWifiSleepState()
        {
            string command = "SYSTem:COMMunicate:WIFI:SLEEp?";
            return InnerGetOpenCloseState(command);
        }

        /// <summary>
        /// 设置睡眠模式状态
        /// </summary>
        public iResponse SetWifiSleepState(OpenCloseState state)
        {
            // The enum's underlying integer is sent directly, with no prior read of the current
            // state, unlike the DHCP and Wi-Fi state setters.
            string command = "SYSTem:COMMunicate:WIFI:SLEEp " + Convert.ToInt16(state).ToString();
            return OnExecuteCheckError(command);

        }

        /// <summary>
        ///  判断Wifi动态分配IP是否开启
        /// </summary>
        public iResponse IsWifiDHCPOpen()
        {
            // An Open reading passes and a Close reading returns Fault3003, while a failed read
            // keeps its own error code.
            iResponse<OpenCloseState> resp = GetWifiDHCPState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Open)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        ///  判断Wifi动态分配IP是否关闭
        /// </summary>
        public iResponse IsWifiDHCPClose()
        {
            // Mirror of IsWifiDHCPOpen, passing only on a Close reading.
            iResponse<OpenCloseState> resp = GetWifiDHCPState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Close)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        /// IWifiSettable-Wifi状态-设置(打开/关闭)
        /// </summary>
        public iResponse SetWifiState(OpenCloseState state)
        {
            List<iResult> results = new List<iResult>();

            iResponse resp;
            iPolicy polic =  new iPolicy(5000, 50, 1, this.Policy.Eof);
            String par = string.Empty;

            // Each branch first asks whether Wi-Fi is already in the requested state and returns
            // early if so. A failed read is treated like a mismatch, and the write is attempted.
            if (state == OpenCloseState.Open)
            {
                resp = IsWifiOpen();
                if (resp.IsCorrect) return resp; 

                par = "1";
                results.AddRange(resp.Content);
            }
            else if (state == OpenCloseState.Close)
            {
                resp = IsWifiClose();
                if (resp.IsCorrect) return resp;

                par = "0";
                results.AddRange(resp.Content);
            }
            else 
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }

            string command = "SYSTem:COMMunicate:SOCKet:WLAN:STATe " + par;
            // Sends 1 to switch the radio on or 0 to switch it off, with the outcome checked by
            // OnExecuteCheckError.
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 打开Wifi
        /// </summary>
        public iResponse OpenWifi()
        {
            return SetWifiState(OpenCloseState.Open);
        }

        /// <summary>
        /// 关闭Wifi
        /// </summary>
        public iResponse CloseWifi()
        {
            return SetWifiState(OpenCloseState.Close);
        }

        /// <summary>
        /// IWifiReadable-Wifi状态-获取
        /// </summary>
        public iResponse<OpenCloseState> GetWifiState()
        {
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:STATe?";
            // This read is shared by IsWifiOpen and IsWifiClose, and through IsWifiOpen also by
            // GetWifiConnectState.
            return InnerGetOpenCloseState(command);
                        
        }

        /// <summary>
        ///  判断Wifi是否开启
        /// </summary>
        public iResponse IsWifiOpen()
        {
            // Fault3003 here signals that the Wi-Fi state was read successfully but is Close.
            iResponse<OpenCloseState> resp = GetWifiState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Open)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        ///  判断Wifi是否关闭
        /// </summary>
        public iResponse IsWifiClose()
        {
            // Passes only on a Close reading. SetWifiState uses it to skip a redundant close.
            iResponse<OpenCloseState> resp = GetWifiState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OpenCloseState.Close)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        /// 获得Wifi列表
        /// </summary>
        public iResponse<List<WifiNameAndConnector>> GetWifiList()
        {
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:SSID? ALL";
            Func<string, List<WifiNameAndConnector>> analyse = delegate(string text)
            {
                // The reply is a flat comma list read in groups of four: a leading number, the
                // network name, the encryption keyword and the signal value.
                string[] Answer = text.Split(new char[]{','});
                List<WifiNameAndConnector> list = new List<WifiNameAndConnector>();
                int index = 0;
                while (index < Answer.Length)
                {
                    WifiNameAndConnector nameAndConnector = new WifiNameAndConnector();
                    int Answerdata = Convert.ToInt16(Answer[index]);
                    // A leading number of zero or less ends the scan. For example, a reply of
                    // 1,LabNet,WPA,70,0 yields one entry and stops at the final 0.
                    if (Answerdata > 0)
                    {
                        index++;
                        nameAndConnector.Name = Answer[index];
                        index++;
                        // Keywords other than NONE, WEP and WPA leave Encryption unassigned by
                        // this parser, but the entry is still added to the list.
                        if (Answer[index] == "NONE")
                        {
                            nameAndConnector.Encryption = Common.WifiEncryption.NONE;
                        }
                        else if (Answer[index] == "WEP")
                        {
                            nameAndConnector.Encryption = Common.WifiEncryption.WEP;
                        }
                        else if (Answer[index] == "WPA")
                        {
                            nameAndConnector.Encryption = Common.WifiEncryption.WPA;
                        }
                        index++;
                        // The signal field goes through Convert.ToInt16, so a non-numeric or
                        // out-of-range value throws and aborts the whole list.
                        nameAndConnector.Signal = Convert.ToInt16(Answer[index]);
                        list.Add(nameAndConnector);
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }
                return list;
            };
            // The scan runs under its own iPolicy, which reuses the current Policy's Eof.
            iPolicy polic = new iPolicy(5000, 50, 1, this.Policy.Eof);
            return OnExecute(analyse, polic, command);

        }

        /// <summary>
        /// SYSTem:COMMunicate:SOCKet:WLAN:CONNect 设置Wifi连接
        /// 1 	 CN-2001 	Password/PassWord Rrror
        /// 2 	 CN-2002 	Cannot Connect To DSL router
        /// 3 	 CN-2003 	No Find DSL Router
        /// 4 	 CN-2004 	Canni Connect To WLAN
        /// 5 	 CN-2005 	Cannot Find WLAN
        /// </summary>
        public iResponse SetWifiConnect(string ssid, string encryptionMode, string password)
        {
            // ssid and password are wrapped in double quotes while encryptionMode is inserted
            // bare. For example, ssid Lab, mode WPA and password pw produce CONNect
            // "Lab",WPA,"pw".
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:CONNect \"" + ssid + "\"," + encryptionMode + ",\"" + password + "\"";
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// SYSTem:COMMunicate:SOCKet:WLAN:CONNect 设置Wifi连接-无密码
        /// 1 	 CN-2001 	Password/PassWord Rrror
        /// 2 	 CN-2002 	Cannot Connect To DSL router
        /// 3 	 CN-2003 	No Find DSL Router
        /// 4 	 CN-2004 	Canni Connect To WLAN
        /// 5 	 CN-2005 	Cannot Find WLAN
        /// </summary>
        public iResponse SetWifiConnect(string ssid, string encryptionMode)
        {
            // This overload omits the third argument entirely, so ssid Lab with mode NONE produces
            // CONNect "Lab",NONE.
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:CONNect \"" + ssid + "\"," + encryptionMode;
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// IWifiReadable-Wifi连接状态-获取
        /// </summary>
        public iResponse<OnOFFLineState> GetWifiConnectState()
        {
            List<iResult> results = new List<iResult>();

            // Connection is queried only when Wi-Fi is on. If IsWifiOpen fails, including the
            // Fault3003 for a closed radio, its content and error code are returned as the typed
            // response without sending the CONNect query.
            iResponse resp = IsWifiOpen();
            if (!resp.IsCorrect) return new iResponse<OnOFFLineState>(resp.Content, resp.ErrorCode);

            results.AddRange(resp.Content);

            String command = "SYSTem:COMMunicate:SOCKet:WLAN:CONNect?";
            // base.AnalyseOnOff converts the connection reply into an OnOFFLineState.
            AnalyseReturnValueHandler<OnOFFLineState> analyse = new AnalyseReturnValueHandler<OnOFFLineState>(base.AnalyseOnOff);
              
            iResponse<OnOFFLineState> resp1 = OnExecute(analyse, command);
            // Results from the open check and from the connection query are merged, so the
            // returned content records both exchanges in order.
            results.AddRange(resp1.Content);
            if(resp1.IsCorrect){
                return new iResponse<OnOFFLineState>(results, resp1.Result);
            }
            else 
            {
                return new iResponse<OnOFFLineState>(results, resp1.ErrorCode);
            }
        }

        /// <summary>
        ///  判断Wifi是否联机
        /// </summary>
        public iResponse IsWifiOnline()
        {
            // Online passes and Offline returns Fault3003. A closed radio or a failed read
            // surfaces as the error code from GetWifiConnectState.
            iResponse<OnOFFLineState> resp = GetWifiConnectState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OnOFFLineState.Online)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        ///  判断Wifi是否离机
        /// </summary>
        public iResponse IsWifiOffline()
        {
            // Mirror of IsWifiOnline with Offline as the passing state. Because
            // GetWifiConnectState fails when Wi-Fi is closed, a closed radio does not count as
            // offline here.
            iResponse<OnOFFLineState> resp = GetWifiConnectState();
            if (resp.IsCorrect)
            {
                if (resp.Result == OnOFFLineState.Offline)
                    return new iResponse(resp.Content);
                else
                    return new iResponse(resp.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(resp.Content, resp.ErrorCode);
            }
        }

        /// <summary>
        /// 获得Wifi的IP地址
        /// </summary>
        public iResponse<IPAddress> GetWifiIPAddress()
        {
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:ADDRess?";
            AnalyseReturnValueHandler<IPAddress> analyse =
                new AnalyseReturnValueHandler<IPAddress>(NetUtil.ParseIPAddress);
            return OnExecute(analyse, command);            
        }

        /// <summary>
        /// 获得Wifi的MAC地址
        /// </summary>
        public iResponse<string> GetWifiMACAddress()
        {
            string command = "SYSTem:COMMunicate:SOCKet:WLAN:MAC?";
            AnalyseReturnValueHandler<string> analyse = null;
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// 获得USB的类型
        /// </summary>
        public iResponse<USBType> GetUSBType()
        {
            string command = "SYSTem:COMMunicate:USB:MODe?";
            AnalyseReturnValueHandler<USBType> analyse = null;
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// 设置USB的类型
        /// </summary>
        public iResponse SetUSBType(USBType type)
        {
            // Sends the enum's underlying integer as the USB mode, the same setting GetUSBType
            // queries.
            string command = "SYSTem:COMMunicate:USB:MODe " + Convert.ToInt16(type).ToString();
            return OnExecuteCheckError(command);   
        }

        /// <summary>
        /// 11 SDS 仪表进入测试模式
        /// </summary>
        public iResponse SetTestMode()
        {
            // Sends MODE TEST. GetPressureControlModeEX maps a test reply back to
            // PressureControlMode.Diagnostic.
            string command = "DIAGnostic:CONTROLLer:MODE TEST";
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 11  DIAG:CONT:MODE? 控制模式获取
        /// </summary>
        public iResponse<Comm.Data.Common.PressureControlMode> GetPressureControlModeEX()
        {
            string command = "DIAGnostic:CONTROLLer:MODE?";
            Func<string, Comm.Data.Common.PressureControlMode> analyse =
                delegate(string text)
                {
                    Comm.Data.Common.PressureControlMode result = Comm.Data.Common.PressureControlMode.Unknown;
                    // The reply is lower-cased but not trimmed, so AUTO maps to Auto, while a
                    // reply with surrounding whitespace falls to the default and stays Unknown.
                    switch (text.ToLower())
                    {
                        case "auto":
                            result = Comm.Data.Common.PressureControlMode.Auto;
                            break;
                        case "manual":
                            result = Comm.Data.Common.PressureControlMode.Manual;
                            break;
                        case "test":
                            result = Comm.Data.Common.PressureControlMode.Diagnostic;
                            break;
                        default:
                            break;
                    }
                    return result;
                };
                return OnExecute(analyse, command);

        }

        /// <summary>
        /// 获得泵是否开启
        /// </summary>
        public iResponse<PumpState> GetPumpState()
        {
            string command = "DIAGnostic:CONTROLLer:PUMP:STATe?";
            AnalyseReturnValueHandler<PumpState> analyse = null;
            return OnExecute(analyse, command);
        }

        /// <summary>
        /// 12 DISP:LANG? - 获取当前使用的语言
        /// </summary>
        public iResponse<string> GetLanguageSource()
        {
            string command = "DISPlay:LANGuage?";
            return InnerGetString(command);
        }

        /// <summary>
        /// 12  DISP:LANG 控制语言
        /// </summary>
        public iResponse SetLanguageSource(MachineLanguages lange)
        {
            // The enum member name is sent with underscores turned into hyphens, so a member named
            // en_US goes out as en-US. The MachineLanguages810A overload below formats the same
            // way.
            string command = "DISPlay:LANGuage " + lange.ToString().Replace("_", "-");
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 12  DISP:LANG 控制语言
        /// </summary>
        public iResponse SetLanguageSource(MachineLanguages810A lange)
        {
            string command = "DISPlay:LANGuage " + lange.ToString().Replace("_", "-");
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// DIAGnostic:LANGuage? - 获取。
        /// </summary>
        public iResponse<string> GetLanguages()
        {
            // Returns the raw comma-separated list of enabled languages, which SetLanguages reads
            // and edits.
            string command = "DIAGnostic:LANGuage?";   
            return InnerGetString(command);
        }

        /// <summary>
        /// DIAGnostic:LANGuage - 控制
        /// </summary>
        public iResponse SetLanguages(OpenCloseState state, MachineLanguages language)
        {
            List<iResult> results = new List<iResult>();

            // The current list is read first so that enabling or disabling one language keeps all
            // the others.
            iResponse<String> resp = GetLanguages();
            if (!resp.IsCorrect)
            {
                // A failed read returns Fault2003 with an empty result list and writes nothing.
                return new iResponse(results, iErrorCode.Fault2003);
            }
            else
            {
                // Hyphens are mapped to underscores so the reported entries can be compared with
                // MachineLanguages member names.
                string str = resp.Result.Replace('-','_');
                string[] list = str.Split(',');

                List<string> La = new List<string>(list);
                if (state == OpenCloseState.Open)
                {
                    // Adding is skipped when the language is already present, and removing is
                    // skipped when it is absent. Repeating a call therefore leaves the list
                    // unchanged, but the list is still written back.
                    if (!La.Contains(language.ToString()))
                    {
                        La.Add(language.ToString());
                    }
                }
                else if (state == OpenCloseState.Close)
                {
                    if(La.Contains(language.ToString()))
                    {
                        La.Remove(language.ToString());
                    }
                }
                else
                {
                    // A state other than Open or Close returns Fault4000 after the read, without
                    // writing.
                    return new iResponse(results, iErrorCode.Fault4000);
                }
                list = La.ToArray();

                // Worked example: if the device reports en-US,zh-CN and the call closes a member
                // named zh_CN, the list becomes en_US and the command reads DIAGnostic:LANGuage
                // "en_US" before the next step.
                string command = string.Format("DIAGnostic:LANGuage{0}\"{1}\"", " ", string.Join(",", list));
                // Every underscore in the whole command is turned back into a hyphen, restoring
                // the device's spelling, so the example above is sent as DIAGnostic:LANGuage
                // "en-US".
                command = command.Replace("_", "-");
                return OnExecuteCheckError(command);
            }
        }

    }

}
