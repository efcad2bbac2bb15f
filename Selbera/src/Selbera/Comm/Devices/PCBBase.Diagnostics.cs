/*
 * Builds the diagnostic command set for the PCB device as text commands under the "DIAGnostic:"
 * tree, plus one binary CPPI request. Each setter formats its arguments into a command and passes
 * it to OnExecuteCheckError. Each query either uses InnerGetString or InnerGetDouble, or uses
 * OnExecute with a PCBAnalyse parser that turns the raw reply into a typed result. No state is
 * kept between calls, and every method does one exchange except SetLanguages, which reads the
 * enabled language list, edits it and writes it back. Many getters send the same query and differ
 * only in their parser, so each value read costs its own round trip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selbera.Comm.Core;
using Selbera.Comm.IO;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Communication;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.Communication.Filter;
using Selbera.Comm.Data.Json;
using Selbera.Comm.Data.Protocol;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Squeue.Attribute;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.Data.Attribute;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.Interface.Protocol;
using Selbera.Comm.Devices.PCB.Data.Attribute;
using Selbera.Comm.IO.USB;
using Selbera.Comm.Basic.Base;
using Selbera.Comm.Devices.PCB.Data.V2;

using Selbera.Comm.Commander;
using Selbera.Comm.Devices.PCB.Protocol;
using Selbera.Comm.Interface;
using Selbera.Comm.Utils;
using Selbera.Comm.Data.PCB;
using Selbera.Comm.Commander.CPPI;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        /// <summary>
        /// Normalises the controller serial number to exactly 20 characters before sending. The
        /// input is trimmed, then cut to its first 20 characters or right-padded with spaces. For
        /// example, " AB12 " becomes "AB12" followed by 16 spaces. A null sn throws at Trim before
        /// anything is sent.
        /// </summary>
        public iResponse SetControlSN(string sn)
        {
            string newsn = sn.Trim();
            if (newsn.Length > 20)
            {
                newsn = newsn.Substring(0, 20);
            }
            else
            {
                newsn = newsn.PadRight(20);
            }
            // The fixed-width value is wrapped in double quotes so the padding spaces reach the
            // device as part of the argument.
            string cmd = string.Format("DIAGnostic:CONTroller:IDN \"{0}\"", newsn);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetControlTag()
        {
            string cmd = "DIAGnostic:CONTroller:TAG?";
            return this.InnerGetString(cmd);
        }

        public iResponse SetControlTag(string tag)
        {
            // The tag is inserted between quotes exactly as given, with no trimming or length
            // limit, unlike the serial-number setter.
            string cmd = string.Format("DIAGnostic:CONTroller:TAG \"{0}\"", tag);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetControlDiagnosisData()
        {
            string cmd = "DIAGnostic:CONTroller:DIAGnosis?";
            return this.InnerGetString(cmd);
        }

        public iResponse<string> GetControllerFerroelectricData(string address, string dataLenth)
        {
            // Requests a region of the controller's FRAM by address and length, with the "B64"
            // argument asking for Base64-encoded data. Both values are inserted as strings, so the
            // caller supplies them already formatted.
            string cmd = string.Format("DIAGnostic:CONTroller:FRAM? B64,{0},{1}", address, dataLenth);
            return this.InnerGetString(cmd);
        }

        public iResponse SetControllerFerroelectricData(string address, string dataLength, string datas)
        {
            // Writes caller-supplied Base64 text at the given address; the datas string is quoted
            // and sent as is.
            string cmd = string.Format("DIAGnostic:CONTroller:FRAM B64,{0},\"{1}\"", address, datas);
            return this.OnExecuteCheckError(cmd);
        }


        public iResponse TestControllerSendToFerroelectric(byte value)
        {
            // Encodes the single test byte as Base64 and writes it at address 0. For example, a
            // value of 65 becomes "QQ==". TestControllerReadDataFromFerroelectric reads the same
            // byte back, so calling the two in sequence gives a write/read check.
            string cmd = string.Format("DIAGnostic:CONTroller:FRAM B64,{0},\"{1}\"", 0, Convert.ToBase64String(new byte[] { value }));
            // Uses the overload that takes an explicit iPolicy instead of the default execution
            // settings.
            return this.OnExecuteCheckError(new iPolicy(2000, 300, 3),cmd);
        }

        public iResponse<byte> TestControllerReadDataFromFerroelectric()
        {
            // Reads one byte at address 0, the location written by
            // TestControllerSendToFerroelectric, and AnalyseSingleByte2 turns the reply into the
            // byte result.
            string cmd = string.Format("DIAGnostic:CONTroller:FRAM? B64,{0},{1}", 0, 1);

            return this.OnExecute<byte>(p => PCBAnalyse.AnalyseSingleByte2(p), cmd);
        }
        


        public iResponse SetComparisonResistanceData(double value)
        {
            // The first argument is the fixed string "3721", and GetComparisonResistanceData sends
            // the same value, so both address the same entry. The double is formatted with
            // string.Format and the current culture.
            string cmd = string.Format("DIAGnostic:CONTroller:COMParisonres {0},{1}", "3721", value);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<double> GetComparisonResistanceData()
        {
            string cmd = string.Format("DIAGnostic:CONTroller:COMParisonres? {0}", "3721");
            return this.InnerGetDouble(cmd);
        }

        public iResponse<string> GetElectricalModel()
        {
            string cmd = "DIAGnostic:ELECtricity:DEVicetype?";
            return this.InnerGetString(cmd);
        }

        public iResponse<string> GetElectricalPlateNumber()
        {
            string cmd = "DIAGnostic:ELECtricity:IDN?";
            // The plate number is stored padded to 16 characters by SetElectricalPlateNumber, so a
            // successful reply is trimmed to drop that padding. A failed response is returned
            // unchanged.
            var response = this.InnerGetString(cmd);
            if (response.IsCorrect)
            {
                response.Result = response.Result.Trim();
            }
            return response;
        }

        public iResponse SetElectricalPlateNumber(string sn)
        {
            // Same normalisation as SetControlSN but to 16 characters: trim, then truncate or
            // right-pad with spaces. For example, "X9" is sent as "X9" followed by 14 spaces.
            string orgSn = sn.Trim();
            string newsn;
            if (orgSn.Length > 16)
            {
                newsn = orgSn.Substring(0, 16);
            }
            else
            {
                newsn = orgSn.PadRight(16);
            }

            string cmd = string.Format("DIAGnostic:ELECtricity:IDN \"{0}\"", newsn);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetElectricalTag()
        {
            string cmd = "DIAGnostic:ELECtricity:TAG?";
            return this.InnerGetString(cmd);
        }

        public iResponse SetElectricalTag(string tag)
        {
            string cmd = string.Format("DIAGnostic:ELECtricity:TAG \"{0}\"", tag);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetElectricalCopyrightData()
        {
            string cmd = "DIAGnostic:ELECtricity:CRINfo?";
            return this.InnerGetString(cmd);
        }

        public iResponse SetElectricalCopyrightData(string info)
        {
            string cmd = string.Format("DIAGnostic:ELECtricity:CRINfo \"{0}\"", info);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<DateTime> GetElectricalProductionDate()
        {
            string cmd = "DIAGnostic:ELECtricity:MFRDate?";
            return this.OnExecute<DateTime>(p => PCBAnalyse.AnalyseElectricalDate(p), cmd);
        }

        public iResponse SetElectricalProductionDate(DateTime date)
        {
            // The production date is sent as year, month and day separated by commas, with no zero
            // padding. The reply is parsed by AnalyseElectricalDate, while the factory date below
            // uses AnalyseDateTime.
            string cmd = string.Format("DIAGnostic:ELECtricity:MFRDate {0},{1},{2}", date.Year, date.Month, date.Day);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<DateTime> GetElectricalFactoryDate()
        {
            string cmd = "DIAGnostic:ELECtricity:LFRDate?";
            return this.OnExecute<DateTime>(p => PCBAnalyse.AnalyseDateTime(p), cmd);
        }

        public iResponse SetElectricalFactoryDate(DateTime date)
        {
            // Unlike the production date, the factory date is sent with hyphens between year,
            // month and day, again without zero padding of month or day.
            string cmd = string.Format("DIAGnostic:ELECtricity:LFRDate {0}-{1}-{2}", date.Year, date.Month, date.Day);
            return this.OnExecuteCheckError(cmd);
        }


        public iResponse<List<double>> GetElectricalPowerSupplyState()
        {
            string cmd = "DIAGnostic:ELECtricity:POWerstatus?";
            // The power-status reply is split by AnalyseDoubleGroup into a list of numbers, one
            // per reported value.
            return this.OnExecute<List<double>>(p => PCBAnalyse.AnalyseDoubleGroup(p), cmd);
        }

        public iResponse<string> GetElectricalLoaderVersion()
        {
            string cmd = "DIAGnostic:ELECtricity:LOADer?";
            // Text-protocol read of the electrical loader version; CPPI_GetElectricalLoaderVersion
            // fetches the same item over the binary CPPI path.
            return this.OnExecute<string>(p => PCBAnalyse.AnalyseString<string>(p), cmd);
        }



        public iResponse<string> CPPI_GetElectricalLoaderVersion()
        {
            // Builds a binary CPPI request with a fixed address and instruction code instead of a
            // text command. ElectricalTransmissionInstruction sends it, and
            // AnalyseElectricalLoaderVersionRead decodes the reply.
            var cmd = new iCPPICommand(address: 0x01, instruction: 0x03EB);
            return this.ElectricalTransmissionInstruction(cmd, PCBAnalyse.AnalyseElectricalLoaderVersionRead);
        }



        public iResponse SetLanguage(MachineLanguages lang, OpenCloseState restartSwitch)
        {
            string cmd = string.Empty;
            // Only zh_CN selects the Chinese code; every other enum value, including Unknow, falls
            // through to en-US. The restart switch is sent as the numeric value of the
            // OpenCloseState enum.
            if (lang == MachineLanguages.zh_CN)
                cmd = string.Format("DIAGnostic:LANGuage zh-CN,{0}", Convert.ToInt32(restartSwitch));
            else
                cmd = string.Format("DIAGnostic:LANGuage en-US,{0}", Convert.ToInt32(restartSwitch));
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse SetMachineLanguage()
        {
            List<string> listLan = new List<string>();
            foreach (string item in Enum.GetNames(typeof(MachineLanguages)))
            {

                // Every MachineLanguages name except en_JM, es_EC and Unknow is included.
                // Underscores are then turned into hyphens so each enum name matches the device's
                // code form, for example zh_CN becomes zh-CN.
                if (item != MachineLanguages.en_JM.ToString() && item != MachineLanguages.es_EC.ToString() && item != MachineLanguages.Unknow.ToString())
                {
                    string strorg = item.Replace("_", "-");
                    listLan.Add(strorg);
                }
            }
            string[] arrayLan = listLan.ToArray();

            // The format argument is a single space, so the command is the ECHO keyword, a space
            // and one quoted comma-separated list of all remaining languages.
            string cmd = string.Format("DIAGnostic:LANGuage:CONFig:ECHO{0}\"{1}\"", " ", string.Join(",", arrayLan));
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<MachineLanguages> GetLanguage()
        {
            string cmd = "DIAGnostic:LANGuage?";
            // Uses the same query as GetSysLanguage, but parses the reply into a MachineLanguages
            // value instead of returning the raw text.
            return this.OnExecute<MachineLanguages>(p => PCBAnalyse.AnalyseLangue<MachineLanguages>(p), cmd);
        }


        public iResponse<string> GetSysLanguage()
        {
            string cmd = "DIAGnostic:LANGuage?";
            return this.InnerGetString(cmd);
        }


        public iResponse SetSysLanguage(string language)
        {
            // The language string is appended unquoted, so it must already be in the device's code
            // form, such as en-US.
            string cmd = "DIAGnostic:LANGuage " + language;
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<string> GetLanguages()
        {
            string cmd = "DIAGnostic:LANGuage:CONFig?";
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// Enables or disables one language by reading the current list, editing it and writing the
        /// whole list back. If the read fails, the method returns Fault2003 without writing. A
        /// state other than Open or Close returns Fault4000. Both error responses carry an empty
        /// result list.
        /// </summary>
        public iResponse SetLanguages(OpenCloseState state, AvailableLanguagesPack language)
        {
            List<iResult> VersionErrors = new List<iResult>();

            var last = this.GetLanguages();
            if (!last.IsCorrect)
            {
                return new iResponse(VersionErrors, iErrorCode.Fault2003);
            }

            // The device reports codes with hyphens, and AvailableLanguagesPack names use
            // underscores. Converting '-' to '_' lets Contains and Remove compare entries with
            // language.ToString(). For example, "zh-CN,en-US" becomes the entries zh_CN and en_US.
            var echo = last.Result.Replace('-', '_');
            var collection = echo.Split(',');
            var languages = new List<string>(collection);

            if (state == OpenCloseState.Open)
            {
                // The Contains check keeps the list free of duplicates when a language that is
                // already enabled is opened again.
                if (!languages.Contains(language.ToString()))
                {
                    languages.Add(language.ToString());
                }
            }
            else if (state == OpenCloseState.Close)
            {
                if (languages.Contains(language.ToString()))
                {
                    languages.Remove(language.ToString());
                }
            }
            else
            {
                return new iResponse(VersionErrors, iErrorCode.Fault4000);
            }

            collection = languages.ToArray();

            string cmd = string.Format("DIAGnostic:LANGuage:CONFig{0}\"{1}\"", " ", string.Join(",", collection));
            // Converts the underscores back so every entry is sent in hyphen form, for example
            // en_US becomes en-US again. The command keyword itself has no underscores, so the
            // replace touches only the list.
            cmd = cmd.Replace("_", "-");
            return this.OnExecuteCheckError(cmd);

        }

        #region 控制部分

        public virtual iResponse<ControllerRunInfo> GetControllerRunInfo()
        {
            // The numeric argument of RUNinfo? selects which group of run information is returned,
            // and each getter below picks one field from that group with its own parser. Getters
            // that share an argument, such as the many using 0, still send a separate query each.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<ControllerRunInfo>(p => PCBAnalyse.AnalyseControllerRunInfo(p), cmd);
        }

        public virtual iResponse<double> GetControllerLowerPower()
        {
            // The lower-power, upper-power, fan, temperature-difference, revised-temperature,
            // atmos and alarm getters all send this same group-0 query and differ only in the
            // parser applied.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerLowerPower(p), cmd);
        }

        public virtual iResponse<double> GetControllerUpperPower()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerHighPower(p), cmd);
        }

        public virtual iResponse<double> GetControllerFanOpenValue()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerFanOpen(p), cmd);
        }

        public virtual iResponse<double> GetControllerFanOutputValue()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerFanOutput(p), cmd);
        }

        public virtual iResponse<double> GetControllerFanSpeed()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerFanSpeed(p), cmd);
        }

        public iResponse<double> GetControllerTemperatureDifference()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerTemperatureDifference(p), cmd);
        }

        public virtual iResponse<double> GetControllerRevisedTemperature()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerRevisedTemperature(p), cmd);
        }

        public virtual iResponse<double> GetControllerSensorTemperature()
        {
            // The sensor temperature, alternating voltage and power current are taken from group
            // 2, like the full ControllerRunInfo above, not from group 0.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerSensorTemperature(p), cmd);
        }

        public virtual iResponse<double> GetControllerAtmos()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerAtmosValue(p), cmd);
        }

        public virtual iResponse<bool> GetControllerAtmosState()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<bool>(p => PCBAnalyse.AnalyseControllerAtmosState(p), cmd);
        }

        public virtual iResponse<bool> GetControllerTemperatureAlarmStatus()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<bool>(p => PCBAnalyse.AnalyseControllerTemperatureAlarmStatus(p), cmd);
        }

        public virtual iResponse<string> GetControllerAlarm()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<string>(p => PCBAnalyse.AnalyseControllerAlarm(p), cmd);
        }

        public virtual iResponse<double> GetControllerAlternatingVoltage()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerAlternatingVoltage(p), cmd);
        }

        public virtual iResponse<double> GetControllerPowerCurrent()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerPowerCurrent(p), cmd);
        }

        public virtual iResponse<double> GetControllerPCBTemperature()
        {
            // The PCB temperature and the 12V, 5.85V, 5V and 24V rail getters all read group 3.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseControllerPCBTemperature(p), cmd);
        }

        public virtual iResponse<double> GetController12V()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseController12V(p), cmd);
        }

        public virtual iResponse<double> GetController5_85V()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseController5_85V(p), cmd);
        }

        public virtual iResponse<double> GetController5V()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseController5V(p), cmd);
        }

        public virtual iResponse<double> GetController24V()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyseController24V(p), cmd);
        }

        public iResponse SetControllerPower(OpenCloseState state)
        {
            string cmd = "";
            // Open sends 1 and any other state sends 0. The command is run with an explicit
            // iPolicy instead of the default settings.
            if (state == OpenCloseState.Open) cmd = "DIAGnostic:CONTroller:POWer 1";
            else cmd = "DIAGnostic:CONTroller:POWer 0";
            return this.OnExecuteCheckError(new iPolicy(3000, 600, 3), cmd);
        }

        public iResponse SetEleCtricityPower(OpenCloseState state)
        {
            string cmd = "";
            // The electrical-side power switch follows the same mapping, Open to 1 and anything
            // else to 0, and also passes its own iPolicy.
            if (state == OpenCloseState.Open) cmd = "DIAGnostic:ELECtricity:POWer 1";
            else cmd = "DIAGnostic:ELECtricity:POWer 0";
            return this.OnExecuteCheckError(new iPolicy(2000, 500, 3), cmd);
        }

        public iResponse SetControllerSoftClose(OpenCloseState state)
        {
            string cmd = "";
            // Soft cutdown uses the same mapping of Open to 1 and anything else to 0, but runs
            // with the default execution settings.
            if (state == OpenCloseState.Open) cmd = "DIAGnostic:CONTroller:SOFTcutdown 1";
            else cmd = "DIAGnostic:CONTroller:SOFTcutdown 0";
            return this.OnExecuteCheckError(cmd);
        }

        #endregion

        #region 系统信息
        public iResponse<double> GetSystemVoltage()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            // All four system-voltage getters send this same query, and the parser chosen for each
            // one extracts a single reading from the shared reply.
            return this.OnExecute<double>(p => PCBAnalyse.AnalyzeSystemVoltage(p), cmd);
        }

        public iResponse<double> GetSystem5V()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyzeSystem5V(p), cmd);
        }

        public iResponse<double> GetSystem12V()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyzeSystem12V(p), cmd);
        }

        public iResponse<double> GetSystem3_3V()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return this.OnExecute<double>(p => PCBAnalyse.AnalyzeSystem3_3V(p), cmd);
        }
        #endregion

        #region 开机自检

        public iResponse SetCheckerClose()
        {
            // The first CHECker argument selects the mode: 0 closes the checker, 1 opens it, 2
            // selects a function and 3 queries state. Modes 1 and 2 also send the numeric value of
            // the ProgramFunction enum.
            string cmd = "DIAGnostic:SCREen:CHECker 0";
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse SetCheckerOpen(ProgramFunction function)
        {
            string cmd = string.Format("DIAGnostic:SCREen:CHECker 1,{0}", Convert.ToInt32(function));
            // Opening the checker uses an explicit iPolicy, while close and select use the default
            // settings.
            return this.OnExecuteCheckError(new iPolicy(3000, 300, 3), cmd);
        }

        public iResponse SetCheckerSelect(ProgramFunction function)
        {
            string cmd = string.Format("DIAGnostic:SCREen:CHECker 2,{0}", Convert.ToInt32(function));
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<List<string>> GetCheckerState()
        {
            // The state request is the mode-3 command with no '?'. It still goes through OnExecute
            // so that AnalyseCheckerState can turn the reply into a list of strings.
            string cmd = "DIAGnostic:SCREen:CHECker 3";
            return this.OnExecute<List<string>>(p => PCBAnalyse.AnalyseCheckerState(p), cmd);
        }

        #endregion

        #region 温度校准
        public iResponse SetTemperatureCalibrationStage(CalibrationStage stage)
        {
            string cmd = string.Empty;
            // StageOne maps to the P1 argument and StageTwo maps to P2.
            if (stage == CalibrationStage.StageOne)
                cmd = "DIAGnostic:CONTroller:TEMP:STARt P1";
            else if (stage == CalibrationStage.StageTwo)
                cmd = "DIAGnostic:CONTroller:TEMP:STARt P2";
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<TemperatureTestData> GetTemperatureTestData()
        {
            string cmd = "DIAGnostic:CONTroller:TEMP:QDIFfdata?";
            return this.OnExecute<TemperatureTestData>(p => PCBAnalyse.AnalyseTemperatureTestData(p), cmd);
        }

        public iResponse<TemperatureCalibrationState> GetTemperatureFieldData()
        {
            string cmd = "DIAGnostic:CONTroller:TEMP:QUERy?";
            return this.OnExecute<TemperatureCalibrationState>(p => PCBAnalyse.AnalyseTemperatureFieldData(p), cmd);
        }


        public iResponse<TemperatureCalibrationData> GetTemperatureCalibrationData()
        {
            string cmd = "DIAGnostic:CONTroller:TEMP:CALData?";
            return this.OnExecute<TemperatureCalibrationData>(p => PCBAnalyse.AnalyzeTemperatureCalibrationData(p), cmd);
        }

        public iResponse ThermalFielSavedDataAndClose()
        {
            // Sends the save command for the thermal-field calibration with no arguments.
            string cmd = "DIAGnostic:CONTroller:TEMP:CALSave";
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<CalibrationInterfaceData> GetCalibrationInterfaceData()
        {
            string cmd = "DIAGnostic:CONTroller:TEMP:SDATa?";
            return this.OnExecute<CalibrationInterfaceData>(p => PCBAnalyse.AnalyseCalibrationInterfaceData(p), cmd);
        }

        public iResponse SetTemperatureCalibrationPoint(List<double> Point)
        {

            // Builds a comma-separated list of points with iAnalyzer.DoubleToICString, adding a
            // comma after each point. The final Remove deletes the trailing comma. An empty list
            // makes Remove throw ArgumentOutOfRangeException, so at least one point is required.
            StringBuilder SBP = new StringBuilder();
            foreach (double pitem in Point)
            {
                SBP.Append(iAnalyzer.DoubleToICString(pitem) + ",");
            }

            SBP.Remove(SBP.Length - 1, 1);
            // The second argument is the index range of the points, from 0 to Count - 1. For
            // example, three points a, b and c produce "a,b,c" and "0,2".
            string STG = string.Format("{0},{1}", 0, Point.Count - 1);
            string cmd = string.Format("DIAGnostic:CONTroller:TEMP:RSETfacsetpoints \"{0}\",\"{1}\"", SBP.ToString(), STG);

            return this.OnExecuteCheckError(cmd);
        }
        #endregion


        public iResponse SetRestart()
        {
            string cmd = string.Format("DIAGnostic:SYSTem:REBoot");
            // The reboot command is sent with OnExecute, not OnExecuteCheckError, unlike the other
            // setters in this file.
            return this.OnExecute(cmd);
        }







        public iResponse SetDeviceCalDueDate(bool enable, DateTime date)
        {
            string cmd = string.Empty;
            // When enabled, the command carries 1 followed by year, month and day separated by
            // commas. When disabled, only 0 is sent and the date argument is ignored.
            if (enable)
                cmd = string.Format("DIAGnostic:CalDueDate {0},{1},{2},{3}", 1,date.Year,date.Month,date.Day);
            else
                cmd = string.Format("DIAGnostic:CalDueDate 0");
            return this.OnExecuteCheckError(cmd);
        }


        public iResponse<DateTime> GetDeviceCalDueDate()
        {
            string cmd = "DIAGnostic:CalDueDate?";
            // GetDeviceCalDueDate and GetDeviceCalDueState send the same query. This one parses
            // the reply as a date, and the next one uses AnalyzeDateTimeExpried to get a bool.
            return this.OnExecute<DateTime>(p => PCBAnalyse.AnalyseDateTime(p), cmd);
        }

        public iResponse<bool> GetDeviceCalDueState()
        {
            string cmd = "DIAGnostic:CalDueDate?";
            return this.OnExecute<bool>(p => PCBAnalyse.AnalyzeDateTimeExpried(p), cmd);
        }
        public iResponse SetSelfCheckState(OpenCloseState switchState)
        {
            // Defaults to "0", so every state other than Open turns self-check off.
            string state = "0";
            if (switchState == OpenCloseState.Open)
            {
                state = "1";
            }
            string cmd = "DIAGnostic:DIAGnosis "+state;
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse<Dictionary<string, string>> GetStatisticalTime()
        {
            string cmd = "DIAGnostic:StatisticalTime?";
            // AnalyzeStatisticalTime turns the reply into name/value string pairs.
            return this.OnExecute<Dictionary<string, string>>(p => PCBAnalyse.AnalyzeStatisticalTime(p), cmd);
        }

        public iResponse SetLiveDateRun(OpenCloseState state) 
        {
            // The state is sent as the integer value of the OpenCloseState enum, not mapped to 1
            // or 0 explicitly as the other switch setters do.
            string cmd = string.Format(string.Format("DIAGnostic:LiveDate:Run {0}",(int)state));
            return this.OnExecuteCheckError(cmd);
        }
    }
}
