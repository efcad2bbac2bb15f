/*
 * Builds text commands for an ATC device's controller and electricity boards, sends them through
 * inherited OnExecute and OnExecuteCheckError helpers, and turns the replies into domain values.
 * Queries end in '?' and go either to InnerGetString, which returns the reply text, or to
 * OnExecute with an analyzer delegate. Setters format a command name followed by quoted or
 * comma-separated arguments, and only check for an error. The private Inner* helpers and the
 * Parse* methods split the first reply line on commas and fill result objects by field position.
 * GetUnitByID and GetUnitID convert between the device's numeric unit codes and Unit values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selbera.Comm.Exceptions;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Commander;
using Selbera.Comm.Data;
using Selbera.Comm.Data.ATC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Device.Config;

using Selbera.Domain.Thermology;
using Selbera.Domain.Electricity;
using Selbera.Domain;
using Selbera.Utility.Text;
using Selbera.Comm.Devices.PCB.Data;
using CheckStata = Selbera.Comm.Data.PCB.CheckStata;
using Selbera.Comm.Commander.CPPI;
using ElectricityItemType = Selbera.Comm.Devices.ATC.Data.ElectricityItemType;
using TCChannelInfo = Selbera.Comm.Devices.ATC.Data.TCChannelInfo;
using RTDChannelInfo = Selbera.Comm.Devices.ATC.Data.RTDChannelInfo;
using AllElectricityData = Selbera.Comm.Devices.ATC.Data.AllElectricityData;
using CJCType = Selbera.Comm.Devices.ATC.Data.CJCType;

namespace Selbera.Comm.Devices
{    /// <summary>
    /// ATC的设备基类
    /// </summary>
    public partial class ATCBase : SCPI_ECHO_BaseDevice, IResettable
                                              , IVersionStringReadable
                                              , ISerialNumberModifiable
                                              , IDevTypeModifiable
                                              , IKeyboardLockable
                                              , ISystemDateTimeModifiable
    {
        #region ISerialNumberModifiable 成员
        /// <summary>
        /// Sends the controller serial number as a field of exactly 20 characters. "AB12 " is
        /// trimmed to "AB12" and padded with 16 trailing spaces, and a 25-character input keeps
        /// only its first 20 characters.
        /// </summary>
        public iResponse SetControlSN(string sn)
        {
            // sn must not be null, because calling Trim on null throws a NullReferenceException
            // before any command is sent.
            string tmp = sn.Trim();
            if (tmp.Length > 20)
            { tmp = tmp.Substring(0, 20); }
            else
            { tmp = tmp.PadRight(20); }

            // Produces a command such as DIAGnostic:CONTroller:IDN "AB12" followed by 16 spaces
            // inside the quotes. The quotes keep the padding as part of one argument.
            string cmd = string.Format("{0} \"{1}\"", "DIAGnostic:CONTroller:IDN", tmp);

            // The command is wrapped in a one-element array. The response reports only success or
            // error and carries no parsed value.
            return OnExecuteCheckError(new string[] { cmd });
        }
        #endregion

        #region IDevType 成员
        /// <summary>
        /// 获取控制板标签
        /// </summary>
        /// <returns>控制板标签</returns>
        public iResponse<string> GetControlTag()
        {
            string cmd = "DIAGnostic:CONTroller:TAG?";
            // InnerGetString passes the query to OnExecute without an analyzer, so the caller gets
            // the reply text untrimmed.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置控制板标签
        /// </summary>
        public iResponse SetControlTag(string tag)
        {
            // Unlike the serial number, the tag is neither trimmed nor limited in length before it
            // is quoted into the command.
            string cmd = string.Format("{0} \"{1}\"", "DIAGnostic:CONTroller:TAG", tag);
            return OnExecuteCheckError(new string[] { cmd });
        }
        /// <summary>
        /// 获取控制板诊断数据
        /// </summary>
        /// <returns>控制板诊断数据</returns>
        public iResponse<string> GetControlDiagnosisData()
        {
            string cmd = "DIAGnostic:CONTroller:DIAGnosis?";
            return InnerGetString(cmd);
        }
        #endregion

        #region 铁电数据
        /// <summary>
        /// 读取控制板铁电数据
        /// </summary>
        /// <param name="address">铁电数据地址</param>
        /// <param name="dataLenth">铁电数据长度</param>
        /// <returns>铁电数据</returns>
        public iResponse<string> GetFerroelectricData(string address, string dataLenth)
        {
            // Address and length are inserted exactly as given. For example, "100" and "4" give
            // DIAGnostic:CONTroller:FRAM? 100,4, so the caller controls their format.
            string cmd = string.Format("{0} {1},{2}", "DIAGnostic:CONTroller:FRAM?", address, dataLenth);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置控制板铁电数据指定地址的数据（需要确保地址的正确性）
        /// 修改涉及到系统参数，请谨慎
        /// </summary>
        /// <param name="address">地址</param>
        /// <param name="dataLength">数据长度</param>
        /// <param name="datas">数据</param>
        public iResponse SetFerroelectricData(string address, string dataLength, string datas)
        {
            // Writes raw data at the given address. No range or format check is made here, so the
            // caller must supply a valid address, length and data string for the board.
            string cmd = string.Format("{0} {1},{2},{3}", "DIAGnostic:CONTroller:FRAM", address, dataLength, datas);
            return OnExecuteCheckError(new string[] { cmd });
        }
        #endregion

        #region IDevice DeviceInformation
        /// <summary>
        /// 读取电气板设备型号
        /// </summary>
        /// <returns>电气板设备型号(新增)</returns>
        public iResponse<string> GetEquipmentModel()
        {
            string cmd = "DIAGnostic:ELECtricity:DEVicetype?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取电气板板卡编号
        /// </summary>
        /// <returns>电气板板卡编号(新增)</returns>
        public iResponse<string> GetElectricalPlateNumber()
        {
            // Unlike GetControlTag, the reply to this query is trimmed. This suits the
            // space-padded 16-character value that SetElectricalPlateNumber writes.
            string cmd = "DIAGnostic:ELECtricity:IDN?";
            iResponse<string> rst1 = InnerGetString(cmd);
            // Trims only on success, since Result is not used as a value when the response is not
            // correct.
            if (rst1.IsCorrect)
            { rst1.Result = rst1.Result.Trim(); }
            return rst1;
        }
        /// <summary>
        /// 设置电气板板卡编号
        /// </summary>
        public iResponse SetElectricalPlateNumber(string sn)
        {
            // Same scheme as SetControlSN, but with a 16-character field. Longer input is cut to
            // 16 characters and shorter input is right-padded with spaces. sn must not be null.
            string tmp = sn.Trim();
            if (tmp.Length > 16)
            { tmp = tmp.Substring(0, 16); }
            else
            { tmp = tmp.PadRight(16); }

            string cmd = string.Format("{0} \"{1}\"", "DIAGnostic:ELECtricity:IDN", tmp);
            return OnExecuteCheckError(new string[] { cmd });
        }
        /// <summary>
        /// 获取电气板Loader版本
        /// </summary>
        /// <returns>电气板Loader版本</returns>
        public iResponse<string> GetElectricalLoaderVersion()
        {
            string cmd = "DIAGnostic:ELECtricity:LOADer?";
            // The reply goes through emAnalyzer.AnalyseLoaderVersion instead of being returned as
            // raw text.
            AnalyseReturnValueHandler<string> handler = emAnalyzer.AnalyseLoaderVersion;
            return OnExecute(handler, cmd);
        }
        /// <summary>
        /// 使用三分线发送指令获取电气板Loader版本
        /// </summary>
        /// <returns>电气板Loader版本</returns>
        public iResponse<string> CPPI_GetElectricalLoaderVersion()
        {
            // Builds a CPPI command object instead of an SCPI text line: the arguments 0x01 and
            // 1003 and an empty payload. It sends it through ElectricalTransmissionInstruction,
            // and CPPIAnalyzeLoaderVersion decodes the reply.
            iCPPICommand command = new iCPPICommand(0x01, 1003, new byte[] { });
            AnalyseReturnValueHandler<string> handler = emAnalyzer.CPPIAnalyzeLoaderVersion;
            return ElectricalTransmissionInstruction(command, handler);
        }

        /// <summary>
        /// 获取电气板标签
        /// </summary>
        /// <returns>电气板标签</returns>
        public iResponse<string> GetDeviceTag()
        {
            string cmd = "DIAGnostic:ELECtricity:TAG?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置电气板标签
        /// </summary>
        public iResponse SetDeviceTag(string tag)
        {
            string cmd = string.Format("{0} \"{1}\"", "DIAGnostic:ELECtricity:TAG", tag);
            return OnExecuteCheckError(new string[] { cmd });
        }
        /// <summary>
        /// 获取版权信息
        /// </summary>
        /// <returns>版权信息</returns>
        public iResponse<string> GetDeviceCopyrightData()
        {
            string cmd = "DIAGnostic:ELECtricity:CRINfo?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置版权信息
        /// </summary>
        public iResponse SetDeviceCopyrightData(string info)
        {
            string cmd = string.Format("{0} \"{1}\"", "DIAGnostic:ELECtricity:CRINfo", info);
            return OnExecuteCheckError(new string[] { cmd });
        }
        /// <summary>
        /// 获取生产日期
        /// </summary>
        /// <returns>生产日期</returns>
        public iResponse<DateTime> GetDeviceProductionDate()
        {
            string cmd = "DIAGnostic:ELECtricity:MFRDate?";
            // emAnalyzer.AnalyseDateTiem turns the reply into a DateTime. SetDeviceProductionDate
            // writes the same field.
            AnalyseReturnValueHandler<DateTime> handler = emAnalyzer.AnalyseDateTiem;
            return OnExecute(handler, cmd);
        }
        /// <summary>
        /// 设置生产日期
        /// </summary>
        public iResponse SetDeviceProductionDate(DateTime date)
        {
            // Sends year, month and day as plain integers separated by commas, with no zero
            // padding. The time-of-day part of date is dropped.
            string cmd = string.Format("{0} {1},{2},{3}", "DIAGnostic:ELECtricity:MFRDate",
                date.Year, date.Month, date.Day);
            return OnExecuteCheckError(new string[] { cmd });
        }
        /// <summary>
        /// 获取出厂日期
        /// </summary>
        /// <returns>出厂日期</returns>
        public iResponse<DateTime> GetDeviceFactoryDate()
        {
            string cmd = "DIAGnostic:ELECtricity:LFRDate?";

            // Uses the same date analyzer as GetDeviceProductionDate. Only the command differs
            // (LFRDate instead of MFRDate).
            AnalyseReturnValueHandler<DateTime> handler = emAnalyzer.AnalyseDateTiem; 
            return OnExecute(handler, cmd);

        }
        /// <summary>
        /// 设置出厂日期
        /// </summary>
        public iResponse SetDeviceFactoryDate(DateTime date)
        {
            // Same year,month,day format as SetDeviceProductionDate, written to the LFRDate field.
            string cmd = string.Format("{0} {1},{2},{3}", "DIAGnostic:ELECtricity:LFRDate",
               date.Year, date.Month, date.Day);
            return OnExecuteCheckError(new string[] { cmd });
        }

        /// <summary>
        /// 获取电源状态
        /// </summary>
        /// <returns>电源状态。电源电压，频率</returns>
        public iResponse<System.Collections.Generic.List<double>> GetElectricalPowerSupplyState()
        {
            string cmd = "DIAGnostic:ELECtricity:POWerstatus?";

            // AnalyseElectricalPowerSupplyState returns a list of doubles. Per the summary, these
            // hold the supply voltage and frequency.
            AnalyseReturnValueHandler<System.Collections.Generic.List<double>> handler = emAnalyzer.AnalyseElectricalPowerSupplyState;
            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// 获取设置语言状态
        /// </summary>
        /// <returns>语言状态</returns>
        public iResponse<string> GetLanguageState()
        {
            string cmd = "DIAGnostic:LANGuage?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 获取设置语言状态集合
        /// </summary>
        /// <returns>语言状态集合</returns>
        public iResponse<string> GetLanguageStates()
        {
            string cmd = "DIAGnostic:LANGuage:CONFig?";
            return InnerGetString(cmd);
        }
        #endregion

        #region 基本设备操作
        /// <summary>
        /// Probes the device for ECHO support by sending "255:R:OVER" and inspecting the
        /// colon-separated reply. IsSupportECHO is only ever set to true here. If the query fails
        /// or the reply does not match, the property keeps its previous value.
        /// </summary>
        public override void Initialize()
        {
            string cmd = "255:R:OVER";
            iResponse<string> rst = InnerGetString(cmd);
            if (rst.IsCorrect)
            {
                // A reply of "255:F:OVER:ECHO" splits into four fields: "255", "F", "OVER" and
                // "ECHO". It passes every check below and enables ECHO.
                string[] tmp = rst.Result.Split(':');
                // Requires at least four fields, so that tmp[3] can be indexed.
                if (tmp.Length > 3)
                {
                    if (tmp[1] == "F" && tmp[2] == "OVER")
                    {
                        // Contains is used, so any fourth field that includes the text ECHO
                        // counts, for example one with other flags around it.
                        if (tmp[3].Contains("ECHO"))
                        { IsSupportECHO = true; }
                    }
                }
            }
        }
        /// <summary>
        /// Treats the device as present only when the version query succeeds and its text contains
        /// "ATC". A communication failure and a non-ATC device both give false.
        /// </summary>
        public override bool IsExist()
        {
            iResponse<string> rst = this.GetVersion();
            if (rst.IsCorrect)
            {
                if (isATC(rst.Result))
                    return true;
                else
                    return false;
            }
            else
            { return false; }

        }
        /// <summary>
        /// Caches the device type in Name only on success. On failure it returns an empty string
        /// and leaves Name unchanged.
        /// </summary>
        public override string GetName()
        {
            iResponse<string> rst = this.GetDevType();
            if (rst.IsCorrect)
            {
                this.Name = rst.Result;
                return rst.Result;
            }
            else
            { return string.Empty; }
        }

        /// <summary>
        /// Same pattern as GetName: a successful serial number read is cached in SN, and a failure
        /// returns an empty string without touching SN.
        /// </summary>
        public override string GetSN()
        {
            iResponse<string> rst = this.GetSerialNumber();
            if (rst.IsCorrect)
            {
                this.SN = rst.Result;
                return rst.Result;
            }
            else
            { return string.Empty; }
        }
        #endregion

        #region sbfk
        static int _vid = 0x045e;
        static int _pid = 0x00ce;

        private bool isATC(string versionPrefix)
        {
            // ToUpper makes the match case-insensitive, so "atc" in the version text also counts.
            // A null version string would throw.
            if (versionPrefix.ToUpper().Contains("ATC"))
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// Sends the set command, then treats the device's reply as a read-back that must equal the
        /// requested temperature. The reply's first line must be "value,unitID". For t = 25 °C, a
        /// reply of "25,1001" parses to 25 and C, so the check passes. A reply of "25.1,1001" or
        /// "25,1000" fails.
        /// </summary>
        private iResponse InnerSetTemperature(Temperature t, params string[] cmd)
        {
            AnalyseReturnValueHandler handler = delegate(string[] returnValue)
            {
                string[] tmp = returnValue[0].Split(',');
                if (tmp.Length < 2)
                { return false; }

                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(tmp[1], out unit))
                {
                    double value;
                    if (iAnalyzer.ICStringToDouble(tmp[0], out value))
                    {
                        // t.Value is rounded to 7 decimal places and then compared with == to the
                        // parsed double. The device's text must therefore parse to exactly that
                        // rounded value, and the units must match.
                        return Math.Round(t.Value, 7) == value && t.Unit == unit;
                    }
                }
                return false;
            };

            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// Returns the first reply as text with no analyzer, so no parsing or trimming happens
        /// here.
        /// </summary>
        private iResponse<string> InnerGetString(params string[] cmd)
        {
            return OnExecute(cmd);
        }
        private iResponse<int> InnerGetInt32(params string[] cmd)
        {
            AnalyseReturnValueHandler<int> handler = emAnalyzer.AnalyzeInt32;
            // InnerGetInt32, InnerGetDouble and InnerGetBoolean all pass the same iPolicy. They
            // differ only in which emAnalyzer method converts the reply.
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd);
        }
        private iResponse<double> InnerGetDouble(params string[] cmd)
        {
            AnalyseReturnValueHandler<double> handler = emAnalyzer.AnalyzeDouble;
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd);
        }
        private iResponse<bool> InnerGetBoolean(params string[] cmd)
        {
            AnalyseReturnValueHandler<bool> handler = emAnalyzer.AnalyzeBoolean;
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd);
        }
        /// <summary>
        /// Parses a version reply. Only text containing a colon is accepted. Anything else makes
        /// the handler return false with a null result.
        /// </summary>
        private iResponse<iVersion> InnerGetiVersion(string cmd)
        {
            Selbera.Comm.Devices.AnalyseReturnValueHandler<iVersion> handler = delegate(string[] returnValue, out iVersion result)
            {
                result = null;
                if (returnValue[0].Contains(":"))
                {
                    result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);
                    return true;
                }
                return false;
            };

            return OnExecute(handler, cmd);

        }
        /// <summary>
        /// Sends cmd, then accepts the response only when the first reply line equals p exactly,
        /// character for character and case-sensitive. OnExecute&lt;string&gt; passes p to the
        /// handler as its parameter argument.
        /// </summary>
        private iResponse InnerSetParameter(string p, params string[] cmd)
        {
            AnalyseReturnValueHandler_Check<string> handler = delegate(string[] returnValue, string parameter)
            {
                return returnValue[0] == parameter;
            };
            return OnExecute<string>(handler, p, cmd);
        }
        private iResponse<OpenCloseState> InnerGetOpenCloseState(string cmd)
        {
            AnalyseReturnValueHandler<OpenCloseState> handler = emAnalyzer.AnalyzeOpenCloseState;

            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// Expects "lower,upper,unitID" in the first reply line. For example, "-30,150,1001" yields
        /// a range from -30 to 150 in C. Fewer than three fields, an unknown unit code or a
        /// non-numeric bound returns false with the default range.
        /// </summary>
        private iResponse<TemperatureRange> InnerGetTemperatureRange(string cmd)
        {
            Selbera.Comm.Devices.AnalyseReturnValueHandler<TemperatureRange> handler = delegate(string[] returnValue, out TemperatureRange result)
            {
                result = default(TemperatureRange);
                string[] tmp = returnValue[0].Split(',');
                if (tmp.Length < 3)
                { return false; }

                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(tmp[2], out unit))
                {
                    double lower;
                    double upper;
                    if (iAnalyzer.ICStringToDouble(tmp[0], out lower) && iAnalyzer.ICStringToDouble(tmp[1], out upper))
                    {
                        result = new TemperatureRange(lower, upper, unit);
                        return true;
                    }
                }

                return false;
            };

            return OnExecute(handler, cmd);
        }
        /// <summary>
        /// Expects "value,unitID". For example, "23.5,1001" gives 23.5 C. A reply with one field,
        /// an unlisted unit code or a non-numeric value returns false.
        /// </summary>
        private iResponse<Temperature> InnerGetTemperature(string cmd)
        {
            Selbera.Comm.Devices.AnalyseReturnValueHandler<Temperature> handler = delegate(string[] returnValue, out Temperature result)
            {
                result = default(Temperature);
                string[] tmp = returnValue[0].Split(',');
                if (tmp.Length < 2)
                { return false; }

                Unit unit = TemperatureUnit.unknown;
                if (GetUnitByID(tmp[1], out unit))
                {
                    double value;
                    if (iAnalyzer.ICStringToDouble(tmp[0], out value))
                    {
                        result = new Temperature(value, unit);
                        return true;
                    }
                }

                return false;
            };

            return OnExecute(handler, cmd);
        }
        private iResponse<CheckStata> InnerGetCheckState(string cmd)
        {
            AnalyseReturnValueHandler<CheckStata> handler = emAnalyzer.AnalyzeCheckState;

            return OnExecute(handler, cmd);
        }

        #region Convert

        /// <summary>
        /// Maps the device's type tokens to ElectricityItemType through two parallel arrays, so
        /// strs[i] pairs with types[i]. The match is exact and case-sensitive: "mA" gives CURRent,
        /// while "ma" or any unlisted token falls through to None, the same result as the token
        /// "None".
        /// </summary>
        public ElectricityItemType GetElectricityItemType(string type)
        {
            string[] strs = new string[] { "None", "mA", "V", "RTD", "TC", "Switch", "HART" };
            ElectricityItemType[] types = new ElectricityItemType[] {
                 ElectricityItemType.None, ElectricityItemType.CURRent, ElectricityItemType.Volt,
                ElectricityItemType.RTD, ElectricityItemType.TC,ElectricityItemType.SWITch,
                ElectricityItemType.HART };
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i].Equals(type))
                {
                    return types[i];
                }
            }
            return ElectricityItemType.None;
        }
        /// <summary>
        /// 从单位ID中提取单位信息
        /// </summary>
        /// <param name="unitID">单位ID</param>
        /// <param name="unit">单位信息</param>
        /// <returns>是否提取成功</returns>
        public bool GetUnitByID(string unitID, out Unit unit)
        {
            unit = Selbera.Domain.Unit.unknown;
            int result;
            if (!int.TryParse(unitID, out result))
                return false;

            if (result == 1000)
                unit = TemperatureUnit.K;
            else if (result == 1001)
                unit = TemperatureUnit.C;
            else if (result == 1002)
                unit = TemperatureUnit.F;
            else if (result == 1003)
                unit = TemperatureUnit.R;
            else if (result == 999)
                unit = TemperatureUnit.Re;

            else if (result == 1209)
                unit = CurrentUnit.A;
            else if (result == 1211)
                unit = CurrentUnit.mA;
            else if (result == 1212)
                unit = CurrentUnit.uA;
            else if (result == 1240)
                unit = VoltageUnit.V;
            else if (result == 1241)
                unit = VoltageUnit.mV;
            else if (result == 1243)
                unit = VoltageUnit.mV;
            else if (result == 1281)
                unit = ResistanceUnit.Ohm;
            else if (result == 1284)
                unit = ResistanceUnit.kOhm;
            else if (result == 1283)
                unit = ResistanceUnit.MOhm;

            else if (result == 1342)
                unit = Selbera.Domain.Percent.PercentUnit.Percent;
            else if (result == 32767)
                unit = Unit.unknown;
            else return false;

            return true;
        }
        /// <summary>
        /// Reverse of GetUnitByID, used when a unit has to be sent to the device. Any unit not
        /// matched below, including unknown, becomes "32767", which GetUnitByID reads back as
        /// unknown with success. mV always maps to "1241", so a unit read from code 1243 is written
        /// back as "1241".
        /// </summary>
        public string GetUnitID(Unit unit)
        {
            if (unit == TemperatureUnit.K)
            {
                return "1000";
            }
            else if (unit == TemperatureUnit.C)
            {
                return "1001";
            }
            else if (unit == TemperatureUnit.F)
            {
                return "1002";
            }
            else if (unit == TemperatureUnit.R)
            {
                return "1003";
            }
            else if (unit == TemperatureUnit.Re)
            {
                return "999";
            }
            else if (unit == CurrentUnit.A)
            {
                return "1209";
            }
            else if (unit == CurrentUnit.mA)
            {
                return "1211";
            }
            else if (unit == CurrentUnit.uA)
            {
                return "1212";
            }
            else if (unit == VoltageUnit.V)
            {
                return "1240";
            }
            else if (unit == VoltageUnit.V)
            {
                return "1240";
            }
            else if (unit == VoltageUnit.mV)
            {
                return "1241";
            }
            else if (unit == ResistanceUnit.Ohm)
            {
                return "1281";
            }
            else if (unit == ResistanceUnit.MOhm)
            {
                return "1283";
            }
            else if (unit == ResistanceUnit.kOhm)
            {
                return "1284";
            }
            else if (unit == Selbera.Domain.Percent.PercentUnit.Percent)
            {
                return "1342";
            }
            else
            {
                return "32767";
            }
        }
        /// <summary>
        /// Fills ControllingTemperatureSettings from at least ten comma fields. Their order is:
        /// unit code, stability, stability duration in whole numbers, control deviation, slew-rate
        /// percentage, slew rate, set-point-limit flag, lower and upper set-point limits, and
        /// control method, with an optional air-valve flag as the eleventh field.
        /// Temperature-valued fields all use the unit from field 0.
        /// </summary>
        bool ParseControllingTemperatureSettings(string[] returnValue, out ControllingTemperatureSettings options)
        {
            options = null;
            string[] tmp = returnValue[0].Split(',');
            // Fewer than ten fields returns false with options still null.
            if (tmp.Length > 9)
            {
                Unit unit = TemperatureUnit.unknown;
                options = new ControllingTemperatureSettings();
                // When the unit code is not recognised, the method returns false. By then options
                // already holds a new, empty settings object.
                if (GetUnitByID(tmp[0], out unit))
                {
                    // Fields after the unit that fail to parse are skipped without error. Their
                    // properties keep whatever a new ControllingTemperatureSettings starts with,
                    // and the method still returns true.
                    options.Unit = unit;
                    double value;
                    if (iAnalyzer.ICStringToDouble(tmp[1], out value))
                    {
                        options.Stability = new Temperature(value, unit);
                    }
                    int sTime;
                    if (int.TryParse(tmp[2], out sTime))
                    {
                        options.StabilityDurationTime = sTime;
                    }
                    double value2;
                    if (iAnalyzer.ICStringToDouble(tmp[3], out value2))
                    {
                        options.ControlDeviation = new Temperature(value2, unit);
                    }
                    double value3;
                    if (iAnalyzer.ICStringToDouble(tmp[4], out value3))
                    {
                        options.PercentOfSlewrate = value3;
                    }
                    double value4;
                    if (iAnalyzer.ICStringToDouble(tmp[5], out value4))
                    {
                        options.Slewrate = new Temperature(value4, unit);
                    }
                    // Only the exact text "1" enables the limit. "0", "true" or any other value
                    // gives false.
                    options.EnabledSetPointLimit = tmp[6].Equals("1");
                    double lower;
                    double upper;
                    if (iAnalyzer.ICStringToDouble(tmp[7], out lower) && iAnalyzer.ICStringToDouble(tmp[8], out upper))
                    {
                        options.SetPointRange = new TemperatureRange(lower, upper, unit);
                    }

                    ControllingTemperatureMethod method;
                    // Enum.TryParse accepts either a member name or a number in the text. A
                    // numeric string is accepted even when it is not a defined member.
                    if (Enum.TryParse(tmp[9], out method))
                    {
                        options.ControlMethod = method;
                    }
                    // The eleventh field is optional, so replies with only ten fields still parse
                    // and leave AirValueState unset.
                    if (tmp.Length > 10)
                        options.AirValueState = tmp[10].Equals("1");

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Reads the process value from at least six fields: unit code, measured temperature,
        /// difference, control state, heating power and fan power. It can also read optional stable
        /// and arrived-at-set-point flags as fields 7 and 8. Unlike
        /// ParseControllingTemperatureSettings, it returns true even when the unit code is
        /// unrecognised. In that case pv is an empty object.
        /// </summary>
        bool ParseProcessValue(string[] returnValue, out TemperatureControllerProcessValue pv)
        {
            pv = null;
            string[] tmp = returnValue[0].Split(',');
            if (tmp.Length > 5)
            {
                Unit unit = TemperatureUnit.unknown;
                pv = new TemperatureControllerProcessValue();
                if (GetUnitByID(tmp[0], out unit))
                {
                    double value;
                    if (iAnalyzer.ICStringToDouble(tmp[1], out value))
                    {
                        pv.MeasureTemperature = new Temperature(value, unit);
                    }
                    double value2;
                    if (iAnalyzer.ICStringToDouble(tmp[2], out value2))
                    {
                        pv.DiffTemperature = new Temperature(value2, unit);
                    }
                    ControllingTemperatureState state;
                    if (Enum.TryParse(tmp[3], out state))
                    {
                        pv.ControlState = state;
                    }
                    double value3;
                    if (iAnalyzer.ICStringToDouble(tmp[4], out value3))
                    {
                        pv.HeatingPower = value3;
                    }
                    double value4;
                    if (iAnalyzer.ICStringToDouble(tmp[5], out value4))
                    {
                        pv.FanPower = value4;
                    }
                    // The trailing flags are checked one at a time, so a reply with seven fields
                    // sets IsStable but not IsArrivedSetPoint. Only "1" counts as true.
                    if (tmp.Length > 6)
                        pv.IsStable = tmp[6].Equals("1");
                    if (tmp.Length > 7)
                        pv.IsArrivedSetPoint = tmp[7].Equals("1");
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads the unit from the second field of a "value,unitID" reply and ignores the first. A
        /// single-field reply or an unrecognised code returns false with unit unknown.
        /// </summary>
        bool ParseUnit(string[] returnValue, out Unit unit)
        {
            unit = TemperatureUnit.unknown;

            string[] tmp = returnValue[0].Split(',');
            if (tmp.Length < 2)
            { return false; }

            if (GetUnitByID(tmp[1], out unit))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// An empty first reply line returns false. Otherwise each comma item goes through
        /// GetElectricityItemType, so "mA,TC,X" gives CURRent, TC and None, and unknown tokens
        /// never cause a failure.
        /// </summary>
        bool ParseElectricityItemTypes(string[] returnValue, out ElectricityItemType[] result)
        {
            result = null;
            if (returnValue[0].Length > 0)
            {
                string[] types = returnValue[0].Split(',');
                result = new ElectricityItemType[types.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    result[i] = GetElectricityItemType(types[i]);
                }
                return true;
            }
            else
            { return false; }
        }
        /// <summary>
        /// Requires seven fields: type, unit code, lower and upper measure limits, sensor name, CJC
        /// type and CJC correction value. The type here goes through Enum.TryParse, so it must be a
        /// member name or number, not a token such as "mA" handled by GetElectricityItemType.
        /// </summary>
        bool ParseTCChannelInfo(string[] returnValue, out TCChannelInfo channel)
        {
            channel = null;
            string[] tmp = returnValue[0].Split(',');
            if (tmp.Length < 7)
            { return false; }
            Unit unit = Unit.unknown;
            TCChannelInfo result = new TCChannelInfo();
            channel = result;

            ElectricityItemType type;
            if (Enum.TryParse<ElectricityItemType>(tmp[0], out type))
            {
                result.Type = type;
            }
            double lower, upper;
            // Unit and both limits are set together or not at all. If any one of the three fails
            // to parse, all three properties keep their defaults.
            if (GetUnitByID(tmp[1], out unit) && iAnalyzer.ICStringToDouble(tmp[2], out lower) && iAnalyzer.ICStringToDouble(tmp[3], out upper))
            {
                result.MeausreLowerValue = lower;
                result.MeausreUpperValue = upper;
                result.Unit = unit;
            }

            // The sensor name is copied verbatim, including any surrounding spaces.
            result.SensorName = tmp[4];
            CJCType cjcType;
            if (Enum.TryParse(tmp[5], out cjcType))
            {
                result.CJCType = cjcType;
            }
            double value;
            if (iAnalyzer.ICStringToDouble(tmp[6], out value))
            {
                result.CJCCorrectedValue = value;
            }

            // Returns true whenever there are at least seven fields, even if every value inside
            // failed to parse.
            return true;
        }
        /// <summary>
        /// Same first five fields as ParseTCChannelInfo, with a sixth field giving the wire count
        /// as a word instead of the CJC data.
        /// </summary>
        bool ParseRTDChannelInfo(string[] returnValue, out RTDChannelInfo channel)
        {
            channel = null;
            string[] tmp = returnValue[0].Split(',');
            if (tmp.Length < 6)
            { return false; }
            Unit unit = Unit.unknown;
            RTDChannelInfo result = new RTDChannelInfo();
            channel = result;

            ElectricityItemType type;
            if (Enum.TryParse<ElectricityItemType>(tmp[0], out type))
            {
                result.Type = type;
            }
            double lower, upper;
            if (GetUnitByID(tmp[1], out unit) && iAnalyzer.ICStringToDouble(tmp[2], out lower) && iAnalyzer.ICStringToDouble(tmp[3], out upper))
            {
                result.MeausreLowerValue = lower;
                result.MeausreUpperValue = upper;
                result.Unit = unit;
            }

            result.SensorName = tmp[4];
            List<string> l = new List<string> { "two", "three", "four" };
            // The word is matched after lowering its case, and WireType is its list index plus 2.
            // For example, "Three" gives index 1 and WireType 3. An unlisted word such as "five"
            // leaves WireType unset, and the method still returns true.
            int index = l.IndexOf(tmp[5].ToLower());
            if (index >= 0)
                result.WireType = index + 2;

            return true;
        }

        /// <summary>
        /// Splits one reply of at least 24 fields into two channels, an external standard sensor
        /// and board status. Fields 0-6 are CH1 and 7-13 are CH2, each in the order PV unit, PV, SV
        /// unit, SV, TV, Extra1, Extra2. Fields 14-19 describe the standard sensor: online flag,
        /// type, PV unit, PV, SV, TV. Fields 20-23 are controller time, error code, the Volt24Value
        /// reading and AD temperature.
        /// </summary>
        bool ParseAllElectricityData(string[] returnValue, out  AllElectricityData result)
        {
            result = null;
            string[] tmp = returnValue[0].Split(',');
            if (tmp.Length < 24)
            { return false; }

            result = new AllElectricityData();
            result.CH1 = new ChannelData();
            result.CH2 = new ChannelData();
            result.StandardSensorData = new ChannelData();

            List<ChannelData> list = new List<ChannelData>();
            list.Add(result.CH1);
            list.Add(result.CH2);
            int index = 0;
            foreach (ChannelData ch in list)
            {
                Unit unit;
                // An unrecognised unit code is stored as unknown, not treated as failure. Numbers
                // that fail to parse just leave their property unset, so the method fails only on
                // a short reply.
                if (!GetUnitByID(tmp[index], out unit))
                {
                    unit = Unit.unknown;
                }
                ch.PVUnit = unit;
                double v;
                if (iAnalyzer.ICStringToDouble(tmp[index + 1], out v))
                {
                    ch.PV = v;
                }
                if (!GetUnitByID(tmp[index + 2], out unit))
                {
                    unit = Unit.unknown;
                }
                ch.SVUnit = unit;
                if (iAnalyzer.ICStringToDouble(tmp[index + 3], out v))
                {
                    ch.SV = v;
                }
                if (iAnalyzer.ICStringToDouble(tmp[index + 4], out v))
                {
                    ch.TV = v;
                }
                if (iAnalyzer.ICStringToDouble(tmp[index + 5], out v))
                {
                    ch.Extra1 = v;
                }
                if (iAnalyzer.ICStringToDouble(tmp[index + 6], out v))
                {
                    ch.Extra2 = v;
                }
                // Advances to the next seven-field block, so CH1 reads tmp[0..6] and CH2 reads
                // tmp[7..13].
                index += 7;
            }
            // Field 14 marks the external standard sensor as online only when it is exactly "1".
            result.IsOnlineOfExternalStandardSensor = tmp[14].Equals("1");
            ExternalStandardSensorType type;
            if (Enum.TryParse(tmp[15], out type))
            {
                result.StandardSensorType = type;
            }

            Unit u;
            if (!GetUnitByID(tmp[16], out u))
            {
                u = Unit.unknown;
            }
            result.StandardSensorData.PVUnit = u;
            double vu;
            if (iAnalyzer.ICStringToDouble(tmp[17], out vu))
            {
                result.StandardSensorData.PV = vu;
            }
            // The standard sensor's SV unit is not read from the reply. It is always set to Ohm,
            // and field 18 supplies only the number.
            result.StandardSensorData.SVUnit = ResistanceUnit.Ohm;
            if (iAnalyzer.ICStringToDouble(tmp[18], out vu))
            {
                result.StandardSensorData.SV = vu;
            }
            if (iAnalyzer.ICStringToDouble(tmp[19], out vu))
            {
                result.StandardSensorData.TV = vu;
            }
            if (iAnalyzer.ICStringToDouble(tmp[22], out vu))
            {
                result.Volt24Value = vu;
            }
            if (iAnalyzer.ICStringToDouble(tmp[23], out vu))
            {
                result.ADTemperature = vu;
            }
            // Controller time and error code are kept as raw strings without parsing.
            result.ControlBoardTime = tmp[20];
            result.ErrorCode = tmp[21];

            return true;
        }
        /// <summary>
        /// Parses a single seven-field channel block in the same order as each channel in
        /// ParseAllElectricityData. An unrecognised PV unit code is stored as unknown.
        /// </summary>
        bool ParseChannelData(string[] returnValue, out ChannelData result)
        {
            result = null;
            string[] tmp = returnValue[0].Split(',');
            if (tmp.Length < 7)
            { return false; }

            result = new ChannelData();

            Unit unit;
            if (!GetUnitByID(tmp[0], out unit))
            {
                result.PVUnit = Unit.unknown;
            }
            else
            {
                result.PVUnit = unit;
            }
            double v;
            if (iAnalyzer.ICStringToDouble(tmp[1], out v))
            {
                result.PV = v;
            }
            // When the SV unit code is not recognised, SVUnit is not assigned and keeps the value
            // a new ChannelData starts with. Only a recognised code is written.
            if (!GetUnitByID(tmp[2], out unit))
            {
                unit = Unit.unknown;
            }
            else
            {
                result.SVUnit = unit;

            }
            double v1;
            if (iAnalyzer.ICStringToDouble(tmp[3], out v1))
            {
                result.SV = v1;
            }
            double v2;
            if (iAnalyzer.ICStringToDouble(tmp[4], out v2))
            {
                result.TV = v2;
            }
            double v3;
            if (iAnalyzer.ICStringToDouble(tmp[5], out v3))
            {
                result.Extra1 = v3;
            }
            double v4;
            if (iAnalyzer.ICStringToDouble(tmp[6], out v4))
            {
                result.Extra2 = v4;
            }
            // Returns true for any reply with at least seven fields, whether or not its numbers
            // parsed.
            return true;
        }
        #endregion
    }
}
