/*
 * Adds binary CPPI commands, text query helpers and reply parsers to the PCB device. Each CPPI
 * method builds an iCPPICommand or iCPPIV3Command and sends it over the electrical or the control
 * transmission path, and a lambda turns the reply bytes into the result. Text queries go through
 * OnExecute with handlers that receive the reply fields as a string array and return false when a
 * reply cannot be parsed. The parsers split comma-separated replies and share GetUnitByID and
 * GetElectricityItemType to map numeric unit IDs and item names to domain types. Live data arrives
 * as Base64 text holding a protobuf message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.IO;

using System.Reflection;

using Selbera.Comm.Commander;
using Selbera.Comm.Data.IO;
using Selbera.Comm.Data.PCB;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain.Thermology;
using Selbera.Domain.Electricity;
using Selbera.Domain.Percent;
using Selbera.Domain.Pressure;
using System.Diagnostics;
using Selbera.Comm.Data.Common.Json;
using Selbera.Comm.Core.Commander.Commands;
using Selbera.Comm.Commander.CPPI;


namespace Selbera.Comm.Devices
{
    /// <summary>
    /// PCB设备基类
    /// </summary>
    public partial class PCBBase : SCPI_ECHO_BaseDevice,IResettable,IVersionStringReadable,ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable,ISystemDateTimeModifiable
    {




        #region CPPI

        /// <summary>
        /// CPPI读取电气PCB固件版本号
        /// </summary>
        /// <returns>返回结果字符串格式为：VX.XX.XX.XX</returns>
        public iResponse<string> CPPI_GetElectricalVersion()
        {
            // Sends code 0x0006 with an empty payload on the electrical path, and
            // HexByteArrayToString turns the whole reply into the version string.
            iCPPICommand cmd = new iCPPICommand(0x01, 0x0006, new byte[0]);
            return ElectricalTransmissionInstruction(cmd, ar => ar.HexByteArrayToString(0, ar.Length));
        }

        /// <summary>
        /// CPPI读取控制PCB固件版本号
        /// </summary>
        /// <returns>返回结果字符串格式为：VX.XX.XX.XX</returns>
        public iResponse<string> CPPI_GetControllerVersion()
        {
            // Uses the same code and payload as CPPI_GetElectricalVersion; only the transmission
            // path differs, so the controller board answers instead.
            iCPPICommand cmd = new iCPPICommand(0x01, 0x0006, new byte[0]);
            return ControlTransmissionInstruction(cmd, ar => ar.HexByteArrayToString(0, ar.Length));
        }

        /// <summary>
        /// CPPI设置PCB热电偶测温类型
        /// </summary>
        /// <param name="category">E-0，J-1，K-2，T-3，N-4</param>
        /// <returns>通信状态</returns>
        public iResponse CPPI_SetEleCategory(byte category = 1)
        {
            // Any value above 2 is replaced by 1, so only 0, 1 and 2 reach the device; for
            // example, 4 is sent as 1.
            if (category > 2)
            {
                category = 1;
            }
            var bytes = new List<byte>();
            bytes.Add(category);
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022F, bytes.ToArray());
            return ElectricalTransmissionInstruction(cmd);
        }

        /// <summary>
        /// Reads the category back with code 0x0230, one after the set code, and returns only the
        /// first reply byte; an empty reply would fail when indexed.
        /// </summary>
        public iResponse<byte> CPPI_GetEleCategory()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x0230, new byte[0]);
            return ElectricalTransmissionInstruction(cmd, ar => ar[0]);
        }

        /// <summary>
        /// CPPI设置PCB炉温
        /// </summary>
        /// <param name="temperature">温度值</param>
        /// <returns>控制PCB通信状态</returns>
        public iResponse CPPI_SetTemperature(Temperature temperature)
        {
            // The temperature is first converted to Celsius and narrowed to a float, so the device
            // always receives °C whatever unit the caller used.
            byte[] data = BitConverter.GetBytes((float)temperature.ToUnit(TemperatureUnit.C).Value);
            // BitConverter uses host byte order, so data[3] down to data[0] sends the float most
            // significant byte first on little-endian hosts. The leading 0x01 and the four
            // trailing bytes are fixed and sent unchanged.
            iCPPICommand cmd = new iCPPICommand(0x01, 0x01F4, new byte[] { 0x01, data[3], data[2], data[1], data[0], 0x42, 0x48, 0x00, 0x00 });
            return ControlTransmissionInstruction(cmd);
        }
        /// <summary>
        /// Writes to code 0x03E6 with the payload 0x01 followed by the value; CPPI_ReadWatchDogInfo
        /// uses the same code with 0x02 alone.
        /// </summary>
        public iResponse CPPI_SendToWatchDog(byte value )
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x03E6, new byte[] { 0x01, value });            
            return ControlTransmissionInstruction(cmd);
        }
        public iResponse<byte> CPPI_ReadWatchDogInfo( )
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x03E6, new byte[] {2 });      
            // Only the first reply byte is returned; any further bytes are dropped.
            return ControlTransmissionInstruction(cmd, ar => ar[0]);
        }


        /// <summary>
        /// Sends the same payload as CPPI_SendToWatchDog in iCPPIV3 framing. 998 equals 0x03E6, the
        /// code used by the CPPI watchdog methods, and BitConverter.GetBytes writes it as two bytes
        /// in host byte order.
        /// </summary>
        public iResponse CPPIV3_SendToWatchDog(byte value)
        {
            // The two three-byte arrays are passed to iCPPIV3Command in this order;
            // CPPIV3_ReadWatchDogInfo builds identical ones.
            List<Byte> time1 = new List<byte>();
            time1.Add(2);
            time1.Add(1);
            time1.Add(0);
            List<byte> time2 = new List<byte>();
            time2.Add(1);
            time2.Add(2);
            time2.Add(0);
            iCPPIV3Command cmd = new iCPPIV3Command(time1.ToArray(), time2.ToArray(),BitConverter.GetBytes((short)998) , 0x01, new byte[] { 0x01, value});
            return ControlTransmissionInstruction(cmd);
        }
         
        
        public iResponse<string> CPPIV3_ReadWatchDogInfo()
        {
            List<Byte> time1 = new List<byte>();
            time1.Add(2);
            time1.Add(1);
            time1.Add(0);
            List<byte> time2 = new List<byte>();
            time2.Add(1);
            time2.Add(2);
            time2.Add(0);
            iCPPIV3Command cmd = new iCPPIV3Command(time1.ToArray(), time2.ToArray(), BitConverter.GetBytes((short)998), 0x01, new byte[] { 0x02 });  
            // Unlike CPPI_ReadWatchDogInfo, this returns the whole reply as a hex string, not just
            // the first byte.
            return ControlTransmissionInstruction(cmd, ar => ar.HexByteArrayToString(0,ar.Length));
        }

        /// <summary>
        /// CPPI向铁电指定写入数据
        /// </summary>
        /// <param name="value">写入数据</param>
        /// <returns>操作状态</returns>
        public iResponse CPPI_SendToFerroelectric(byte value)
        {
            // Writes with code 0x03EA; the five zero bytes and 0x01 come before the value, and
            // CPPI_ReadDataFromFerroelectric sends the same six-byte prefix with code 0x03E9.
            iCPPICommand cmd = new iCPPICommand(0x01, 0x03EA, new byte[] { 0, 0, 0, 0, 0, 0x01, value });

            // This write skips ControlTransmissionInstruction. The command bytes are
            // Base64-encoded into a quoted DIAGnostic:CONTroller:COMMand text command, which goes
            // through OnExecuteCheckError with its own iPolicy.
            string commandString = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"", Convert.ToBase64String(cmd.Data));
            return OnExecuteCheckError(new iPolicy(2000, 300, 3), commandString);
        }

        /// <summary>
        /// CPPI读取指定铁电的数据
        /// </summary>
        /// <returns>读取到的数据</returns>
        public iResponse<byte> CPPI_ReadDataFromFerroelectric()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x03E9, new byte[] { 0, 0, 0, 0, 0, 0x01 });

            // Only the first reply byte is returned, so a reply of several bytes is truncated to
            // one value.
            return ControlTransmissionInstruction(cmd, ar => ar[0]);
        }
        #endregion

        #region 获取信息

        /// <summary>
        /// 获取十进制中的单位和传感器串口发送的数据
        /// </summary>
        /// <returns>1000 - 0x3E8 - K , 1001 - 0x3E9 - C , 1002 - 0x3EA - F , 1003 - 0x3EB - R , 
        /// 1209 - 0x4B9 - A , 1211 - 0x4BB - mA , 1212 - 0x4BC - μA , 
        /// 1240 - 0x4D8 - V , 1241 - 0x4D9 - mV , 1242 - 0x4DA - μ V , 
        /// 1281 - 0x501 - Ohm , 1283 - 0x503 - MOhm , 1284 - 0x504 - kOhm。</returns>
        public iResponse<LogIIT01ChannelInfoData> GetChannelInfoDecimalAndUnit(int channelCount)
        {
            // The handler reads the replies by position, so these six queries must stay in this
            // order.
            List<string> commands = new List<string>();

            commands.Add("DISPlay:DECimals:ELECtric?");
            commands.Add("DISPlay:DECimals:REF?");
            commands.Add("DISPlay:DECimals:CHTemp?");
            commands.Add("SENSe:ELECtricity:CHITem?");
            commands.Add("SENSor:REF:AVAilable?");
            commands.Add("UNIT:TEMPerature?");

            AnalyseReturnValueHandler<LogIIT01ChannelInfoData> handler = (string[] returnValue, out LogIIT01ChannelInfoData data) =>
            {
                data = new LogIIT01ChannelInfoData();

                // The REF reply must hold channelCount+1 comma-separated values. The first
                // channelCount are per-channel digits and the last is for the side plates; for
                // example, with channelCount 2, "3,3,2" gives channels 0 and 1 three digits each
                // and SidePlatesDecimalDigits 2.
                var decimalData = returnValue[1].Split(',');
                int decimalance;
                // The first reply, the electric decimals, sets ElectricityDataDecimalDigits. Any
                // unparsable value makes the whole result fail.
                if (!ValidDecimalString(returnValue[0], out decimalance)) return false;
                if (decimalData.Length != channelCount+1) return false;
                data.ElectricityDataDecimalDigits = decimalance;

                // counter starts at 1, so ChannelDec receives zero-based channel indexes, and the
                // entry where counter equals channelCount+1 is the side-plate value.
                int counter = 1;
                foreach (var item in decimalData)
                {
                    if (!ValidDecimalString(item, out decimalance)) return false;
                    if (counter < channelCount + 1)
                    {
                        data.ElectricityChannelInfoList.Add(new ChannelDec(counter - 1, decimalance));
                    }
                    else
                    {
                        data.SidePlatesDecimalDigits = decimalance;
                    }
                    counter++;
                }

                ElectricityItemType[] itemTypes;
                // The item list must have exactly channelCount entries. The loop below indexes
                // ElectricityChannelInfoList by position, so it relies on the decimal loop having
                // added one entry per channel in the same order.
                if (!ValidItemString(returnValue[3], channelCount, out itemTypes))return false ;

                for (int i = 0; i < channelCount ; i++)
                {
                    data.ElectricityChannelInfoList[i].ChannelItem = itemTypes[i];
                }

                ExternalSensorState state;
                // The fifth reply describes the external reference sensor; the sixth, handled
                // next, gives the temperature unit ID in its second field.
                if (!ValidExtChannel(returnValue[4], out state)) return false;
                data.SidePlatesSensorState = state;

                Unit temperatureUnit;
                if (!ValidUnitString(returnValue[5], out temperatureUnit)) return false;
                data.SensorTemperatureUnit = temperatureUnit;

                return true;
            };

            // The 6 passed with the handler matches the six queries above.
            return OnExecute(handler, 6, commands.ToArray());
        }

        /// <summary>
        /// 验证小数位数
        /// </summary>
        /// <param name="str"></param>
        /// <param name="decimalance"></param>
        /// <returns></returns>
        private bool ValidDecimalString(string str, out int decimalance)
        {
            // On null or empty input the method returns false with 3. On text that does not parse,
            // int.TryParse sets the value to 0, so 3 survives only in the empty case.
            decimalance = 3;
            if (!string.IsNullOrEmpty(str))
            {
                if (int.TryParse(str, out decimalance)) return true;
            }
            return false;
        }

        /// <summary>
        /// 验证通道子类型
        /// </summary>
        /// <param name="str"></param>
        /// <param name="channelCount"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool ValidItemString(string str, int channelCount, out ElectricityItemType[] result)
        {
            result = null;
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Length > 0)
                {
                    // Each field maps through GetElectricityItemType, so unknown names become None
                    // rather than failing. Only a count different from channelCount returns false,
                    // and result is still filled in that case.
                    string[] itemData = str.Split(',');
                    result = new ElectricityItemType[itemData.Length];
                    for (int i = 0; i < itemData.Length ; i++)
                    {
                        result[i] = GetElectricityItemType(itemData[i]);
                    }
                    if (result.Length == channelCount ) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 验证外部通道测量状态
        /// </summary>
        /// <param name="str"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private bool ValidExtChannel(string str, out ExternalSensorState state)
        {
            state = new ExternalSensorState();
            if (!string.IsNullOrEmpty(str))
            {
                // At least three fields are needed, and extra fields are ignored. Each flag is
                // true only for the exact text "1"; for example, "1,0,1" gives Online and Enable
                // true and IsSmart false.
                var data = str.Split(',');
                if (data.Length >= 3)
                {
                    state.Online = data[0].Equals("1");
                    state.IsSmart = data[1].Equals("1");
                    state.Enable = data[2].Equals("1");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 验证单位
        /// </summary>
        /// <param name="str"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private bool ValidUnitString(string str, out Unit unit)
        {
            unit = TemperatureUnit.unknown;
            if (!string.IsNullOrEmpty(str))
            {
                // The unit ID is the second field, so "x,1001" yields TemperatureUnit.C. With
                // fewer than two fields, or an ID GetUnitByID does not know, the result is false
                // with TemperatureUnit.unknown.
                var data = str.Split(',');
                if (data.Length >= 2)
                {
                    if (GetUnitByID(data[1], out unit)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取全部通道数据
        /// </summary>
        /// <returns></returns>
        public virtual iResponse<AllElectricityData> GetAllChannelData()
        {
            List<string> commands = new List<string>();
            commands.Add("MEASure:SCALar:AELectricity?");
            commands.Add("DIAGnostic:CONTroller:RUNinfo? 0");

            AnalyseReturnValueHandler<AllElectricityData> handler = (string[] returnValue, out AllElectricityData data) =>
            {
                data = new AllElectricityData();

                return true;
            };

            return OnExecute(handler, commands.ToArray());
        }

        protected virtual bool ValidAllChangelDataString(string str, out AllElectricityData result)
        {
            result = new AllElectricityData();
            return true;
        }



        /// <summary>
        /// 验证表示PCB实例的系统初始化电压电流值
        /// </summary>
        /// <param name="str"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool ValidINITValueString(string str, out double result)
        {
            // result stays NaN on failure. The reply needs at least 16 fields, and only the
            // fourth, index 3, is parsed with the IC number format.
            result = double.NaN;
            if (!string.IsNullOrEmpty(str))
            {
                var data = str.Split(',');
                if (data.Length >= 16)
                {
                    if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(data[3], out result))
                        return true;
                }
            }
            return false;
        }

        #endregion

        #region 获取实时数据

        private iResponse<string> GetLiveDataCom()
        {
            // The reply carries the live-data payload as a single Base64 string, returned
            // unchanged for GetLiveData to decode.
            string cmd = "Data:Live?";
            AnalyseReturnValueHandler<string> handler = (string[] returnValue, out string result) =>
            {
                result = returnValue[0];
                return true;
            };

            return OnExecute(handler, cmd);
        }

        /// <summary>
        /// Returns null when the query fails. A reply that is not valid Base64 or not a valid
        /// LiveData protobuf message throws, and the exception reaches the caller.
        /// </summary>
        public PCB.Data.PB.LiveData GetLiveData()
        {
            try
            {
                var communication = GetLiveDataCom();
                if (communication.IsCorrect)
                {
                    var bytes = Convert.FromBase64String(communication.Result);
                    using (MemoryStream ms = new MemoryStream(bytes))
                    {
                        // protobuf-net reads the LiveData message from the memory stream, and the
                        // using block disposes the stream once the message has been built.
                        var finalDatas = ProtoBuf.Serializer.Deserialize<PCB.Data.PB.LiveData>(ms);
                        return finalDatas;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        #endregion



        #region 内部管理和自定义的方法

        public override void Initialize()
        {
            
            // Sends the raw "255:R:OVER" text through InnerGetString, and a reply is split on ':'
            // for checking.
            string diagCmd = "255:R:OVER";
            var response = InnerGetString(diagCmd);
            if (response.IsCorrect)
            {
                string[] results = response.Result.Split(':');
                if (results.Length > 3)
                {
                    if (results[1] == "F" && results[2] == "OVER")
                    {
                    }
                }
            }
            else
            {
                // When the query fails, the reply text and the current time are appended to a
                // daily file named yy-MM-dd.txt. The file sits in a Xmas11Log folder beside the
                // executing assembly, and the folder is created first if it does not exist.
                string path = Assembly.GetExecutingAssembly().Location;
                string dir = Path.GetDirectoryName(path) + @"\Xmas11Log";
                string fileName = dir + @"\" + DateTime.Now.ToString("yy-MM-dd") + ".txt";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.AppendAllText(fileName, "初始化失败：" + response.Result + "\r\n" + DateTime.Now.ToString() + "\r\n");

            }
        }

        public override bool IsExist()
        {
            return base.IsExist();
        }

        /// <summary>
        /// Name is updated only when GetDevType succeeds. On failure the method returns an empty
        /// string and keeps the previous Name.
        /// </summary>
        public override string GetName()
        {
            iResponse<string> response = this.GetDevType();
            if (response.IsCorrect)
            {
                this.Name = response.Result;
                return response.Result;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Like GetName, this stores the serial number in SN only on success and otherwise returns
        /// an empty string, leaving SN unchanged.
        /// </summary>
        public override string GetSN()
        {
            iResponse<string> response = this.GetSerialNumber();
            if (response.IsCorrect)
            {
                this.SN = response.Result;
                return response.Result;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The match is case-insensitive and may fall anywhere in the prefix, so "v1-atc" matches;
        /// a null prefix would throw.
        /// </summary>
        private bool isATC(string versionPrefix)
        {
            if (versionPrefix.ToUpper().Contains("ATC"))
                return true;
            return false;
        }

        #endregion

        #region OnExcute

        private iResponse InnerSetTemperature(Temperature t, params string[] cmd)
        {

            // The reply is expected as "value,unitID". For example, for 25.0 °C the reply
            // "25,1001" succeeds, while "25,1002" or a value that differs after rounding fails.
            AnalyseReturnValueHandler handler = new AnalyseReturnValueHandler(returnValue =>
            {
                var data = returnValue[0].Split(',');
                if (data.Length >= 2)
                {
                    Unit unit = TemperatureUnit.unknown;
                    if (GetUnitByID(data[1], out unit))
                    {
                        double value;
                        if (iAnalyzer.ICStringToDouble(data[0], out value))
                        {
                            // Success compares the requested temperature, as sent to 7 decimals,
                            // with the reply's value and unit.
                            return Math.Round(t.Value, 7) == value && t.Unit == unit;
                        }
                    }

                }
                return false;
            });
            return OnExecute(handler,cmd);
        }

        private iResponse<string> InnerGetString(params string[] cmd)
        {
            return OnExecute(cmd);
        }

        private iResponse<Int32> InnerGetInt32(params string[] cmd)
        {
            // The Int32, Double and Boolean getters share the same iPolicy arguments and differ
            // only in the converter that parses the reply.
            AnalyseReturnValueHandler<Int32> handler = ConvertTo_Int32;
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd);
        }

        private iResponse<double> InnerGetDouble(params string[] cmd)
        {
            AnalyseReturnValueHandler<double> handler = ConvertTo_Double;
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd);
        }

        private iResponse<bool> InnerGetBoolean(params string[] cmd)
        {
            AnalyseReturnValueHandler<bool> handler = ConvertTo_Boolean;
            iPolicy policy = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute(handler, policy, cmd);
        }

        private iResponse<iVersion> InnerGetiVersion(string cmd)
        {
            AnalyseReturnValueHandler<iVersion> handler = ConvertTo_iVersion;
            return OnExecute(handler, new string[] { cmd });
        }

        private iResponse InnerSetParameter(string p, params string[] cmd)
        {
            // Success requires the first reply field to equal the sent parameter exactly, using
            // ordinal and case-sensitive comparison, so "ON" does not confirm "on".
            AnalyseReturnValueHandler_Check<string> handler = new AnalyseReturnValueHandler_Check<string>((returnValue, parameter) =>
            {
                return (returnValue[0] == parameter);
            });

            return OnExecute(handler, p, cmd);

        }

        private iResponse<OpenCloseState> InnerGetOpenCloseState(string cmd)
        {
            // Despite the converter's name, the handler produces an OpenCloseState from the single
            // reply.
            AnalyseReturnValueHandler<OpenCloseState> handler = Convert_StringTo_ExcludeState;
            return OnExecute(handler, new string[] { cmd });
        }

        private iResponse<Selbera.Domain.Thermology.TemperatureRange> InnerGetTemperatureRange(string cmd)
        {
            AnalyseReturnValueHandler<Selbera.Domain.Thermology.TemperatureRange> handle = ConvertTo_TemperatureRange;
            return OnExecute(handle, new string[] { cmd });
        }

        private iResponse<Temperature> InnerGetTemperature(string cmd)
        {
            AnalyseReturnValueHandler<Temperature> handle = ConvertTo_Temperature;
            return OnExecute(handle, new string[] { cmd });
        }


        private iResponse<CheckStata> InnerGetCheckState(string cmd)
        {
            AnalyseReturnValueHandler<CheckStata> handler = Convert_StringTo_CheckStata;
            return OnExecute(handler, new string[] { cmd });
        }


        #endregion

        #region 数据转换辅助方法

        #region 静态
        /// <summary>
        /// 根据IC电气协议得到信号线类型枚举
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ElectricityItemType GetElectricityItemType(string type)
        {
            // stringMemebers and intMembers are parallel arrays: the index of the matching name
            // selects the enum value. For example, "mA" gives CURRent and "TC" gives TC.
            string[] stringMemebers = new string[] { "None", "mA", "V", "TC", "Switch", "HART", "RTD" };

            ElectricityItemType[] intMembers = new ElectricityItemType[] { ElectricityItemType.None, ElectricityItemType.CURRent, ElectricityItemType.Volt,
                ElectricityItemType.TC, ElectricityItemType.SWITch, ElectricityItemType.HART, ElectricityItemType.RTD};


            for (int i = 0; i < stringMemebers.Length; i++)
            {
                // The comparison is case-sensitive, so "tc" or any unlisted name falls through to
                // None, the same result as a real "None".
                if (stringMemebers[i].Equals(type))
                {
                    return intMembers[i];
                }
            }
            return ElectricityItemType.None;
        }
        /// <summary>
        /// 根据单位名字获得单位类型，如果不能识别则返回false。
        /// </summary>
        /// <param name="unitID"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public bool GetUnitByID(string unitID, out Unit unit)
        {
            // Text that is not numeric returns false with Unit.unknown. The ID 32767 also yields
            // Unit.unknown but returns true, so callers can tell a reported unknown unit from an
            // unreadable ID.
            unit = Unit.unknown;
            int id;
            if (!Int32.TryParse(unitID, out id)) return false;

            //温度
            if (id == 1000) unit = TemperatureUnit.K;
            else if (id == 1001) unit = TemperatureUnit.C;
            else if (id == 1002) unit = TemperatureUnit.F;
            else if (id == 1003) unit = TemperatureUnit.R;
            else if (id == 999) unit = TemperatureUnit.Re;
            //电流
            else if (id == 1209) unit = CurrentUnit.A;
            else if (id == 1211) unit = CurrentUnit.mA;
            else if (id == 1212) unit = CurrentUnit.uA;
            //电压
            else if (id == 1240) unit = VoltageUnit.V;
            else if (id == 1241) unit = VoltageUnit.mV;
            else if (id == 1243) unit = VoltageUnit.mV;
            //电阻
            else if (id == 1281) unit = ResistanceUnit.Ohm;
            else if (id == 1284) unit = ResistanceUnit.kOhm;
            else if (id == 1283) unit = ResistanceUnit.MOhm;
            else if (id == 1342) unit = PercentUnit.Percent;
            else if (id == 32767) unit = Unit.unknown;
            else return false;

            return true;
        }
        /// <summary>
        /// 获得指定单位的通道ID。
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public string GetUnitID(Unit unit)
        {
            // This is the reverse of GetUnitByID for the listed units; for example,
            // TemperatureUnit.C gives "1001", which maps back to C. Any unit not listed gives
            // "32767", which GetUnitByID reads as Unit.unknown.
            if (unit == TemperatureUnit.K) { return "1000"; }
            else if (unit == TemperatureUnit.C) { return "1001"; }
            else if (unit == TemperatureUnit.F) { return "1002"; }
            else if (unit == TemperatureUnit.R) { return "1003"; }
            else if (unit == TemperatureUnit.Re) { return "999"; }
            else if (unit == CurrentUnit.A) { return "1209"; }
            else if (unit == CurrentUnit.mA) { return "1211"; }
            else if (unit == CurrentUnit.uA) { return "1212"; }
            else if (unit == VoltageUnit.V) { return "1240"; }
            else if (unit == VoltageUnit.V) { return "1240"; }
            else if (unit == VoltageUnit.mV) { return "1241"; }
            else if (unit == ResistanceUnit.Ohm) { return "1281"; }
            else if (unit == ResistanceUnit.MOhm) { return "1283"; }
            else if (unit == ResistanceUnit.kOhm) { return "1284"; }
            else if (unit == PercentUnit.Percent) { return "1342"; }
            else return "32767";

        }
        #endregion

        #region 成员类
        private bool ParseCurrentAndVoltage(string[] returnValue, out Tuple<PhysicalData, PhysicalData> result)
        {
            // The reply layout is current unit, current value, voltage unit, voltage value. All
            // four fields must parse, or none of the results are used.
            var data = returnValue[0].Split(',');
            if (data.Length >= 4)
            {
                Unit unitV, unitC;
                double value, current;
                if (GetUnitByID(data[0], out unitC) && GetUnitByID(data[2], out unitV) &&
                    iAnalyzer.ICStringToDouble(data[1], out current) && iAnalyzer.ICStringToDouble(data[3], out value))
                {
                    PhysicalData pdCurrent = new PhysicalData();
                    PhysicalData pdVoltage = new PhysicalData();

                    pdCurrent.Unit = unitC;
                    pdCurrent.Value = current;

                    pdVoltage.Unit = unitV;
                    pdVoltage.Value = value;

                    // Item1 holds the current and Item2 the voltage.
                    result = new Tuple<PhysicalData, PhysicalData>(pdCurrent, pdVoltage);
                    return true;
                }
            }
            // On failure the caller still gets a non-null tuple of two default PhysicalData
            // values, together with false.
            result = new Tuple<PhysicalData, PhysicalData>(new PhysicalData(), new PhysicalData());
            return false;
        }
        private bool ParseTCChannelInfo(string[] returnValue, out TCChannelInfo channel2)
        {
            channel2 = null;
            var data = returnValue[0].Split(',');
            // Only the field count decides success. A field that fails to parse leaves its
            // property at its default, yet the method still returns true with a partly filled
            // channel.
            if (data.Length >= 7)
            {
                Unit unit = Unit.unknown;
                TCChannelInfo channel = new TCChannelInfo();
                channel2 = channel;
                ElectricityItemType eleType;
                // Enum.TryParse accepts member names or numeric text, matching case-sensitively,
                // so "TC" or its numeric value both set Type.
                if (Enum.TryParse(data[0], out eleType))
                    channel.Type = eleType;

                double lower, upper;
                // The unit and both range limits are assigned only together, when all three parse;
                // otherwise none of them change.
                if (GetUnitByID(data[1], out unit) && iAnalyzer.ICStringToDouble(data[2], out lower) && iAnalyzer.ICStringToDouble(data[3], out upper))
                {
                    channel.MeausreLowerValue = lower;
                    channel.MeausreUpperValue = upper;
                    channel.Unit = unit;
                }
                channel.SensorName = data[4];

                CJCType cjctype;
                if (Enum.TryParse(data[5], out cjctype))
                    channel.CJCType = cjctype;

                double cjcCorrectedValue;
                if (iAnalyzer.ICStringToDouble(data[6], out cjcCorrectedValue))
                    channel.CJCCorrectedValue = cjcCorrectedValue;
                return true;
            }
            return false;
        }

        private bool ParseRTDChannelInfo(string[] returnValue, out RTDChannelInfo channel2)
        {
            channel2 = null;
            var data = returnValue[0].Split(',');
            if (data.Length >= 6)
            {
                Unit unit = Unit.unknown;
                RTDChannelInfo channel = new RTDChannelInfo();
                channel2 = channel;

                ElectricityItemType eleType;
                if (Enum.TryParse(data[0], out eleType))
                    channel.Type = eleType;

                double lower, upper;
                if (GetUnitByID(data[1], out unit) && iAnalyzer.ICStringToDouble(data[2], out lower) && iAnalyzer.ICStringToDouble(data[3], out upper))
                {
                    channel.MeausreLowerValue = lower;
                    channel.MeausreUpperValue = upper;
                    channel.Unit = unit;
                }
                channel.SensorName = data[4];
                List<string> wireType = new List<string>() { "two", "three", "four" };

                // The wire name matches case-insensitively, and its index plus 2 gives the wire
                // count: "three" is index 1, so WireType becomes 3. An unknown name leaves
                // WireType unset.
                int type = wireType.IndexOf(data[5].ToLower());
                if (type >= 0)
                    channel.WireType = type + 2;//Two=2
                return true;
            }
            return false;
        }

        private bool ParseElectricityItemTypes(string[] returnValue, out ElectricityItemType[] result)
        {
            result = null;
            // Unlike ValidItemString, this checks no expected count. Any non-empty reply succeeds,
            // and unknown names become None.
            if (returnValue[0].Length > 0)
            {
                string[] itemData = returnValue[0].Split(',');
                result = new ElectricityItemType[itemData.Length];
                for (int i = 0; i < itemData.Length; i++)
                {
                    result[i] = GetElectricityItemType(itemData[i]);
                }
                return true;
            }
            return false;
        }

        private bool ParseRTDChannelWireInfo(string[] returnValue, out RTDChannelInfo channel)
        {
            channel = null;
            var data = returnValue[0].Split(',');
            // Accepts five fields; the wire type in the sixth is optional, and the check on
            // data.Length avoids indexing past the end when it is absent.
            if (data.Length >= 5)
            {
                Unit unit = Unit.unknown;
                RTDChannelInfo tmp = new RTDChannelInfo();
                channel = tmp;

                ElectricityItemType eleType;
                if (Enum.TryParse(data[0], out eleType))
                    tmp.Type = eleType;

                double lower, upper;
                if (GetUnitByID(data[1], out unit) && iAnalyzer.ICStringToDouble(data[2], out lower) && iAnalyzer.ICStringToDouble(data[3], out upper))
                {
                    tmp.MeausreLowerValue = lower;
                    tmp.MeausreUpperValue = upper;
                    tmp.Unit = unit;
                }
                tmp.SensorName = data[4];
                List<string> wireType = new List<string>() { "two", "three", "four" };

                int type = data.Length > 5 ? wireType.IndexOf(data[5].ToLower()) : -1;
                if (type >= 0)
                    tmp.WireType = type + 2;//Two=2
                return true;
            }
            return false;
        }
        private bool ParseTemperatureControllerProcessValue(string[] returnValue, out TemperatureControllerProcessValue pv)
        {
            pv = null;
            string[] data = returnValue[0].Split(',');
            // At least eight fields are required. When the unit ID in field 0 is not recognised,
            // the method still returns true with an empty pv.
            if (data.Length >= 8)
            {
                Unit unit = TemperatureUnit.unknown;
                pv = new TemperatureControllerProcessValue();
                if (GetUnitByID(data[0], out unit))
                {
                    double value;
                    // The measured and difference temperatures share the unit from field 0. Each
                    // value is set only if its own field parses.
                    if (iAnalyzer.ICStringToDouble(data[1], out value)) pv.MeasureTemperature = new Temperature(value, unit);

                    double diffValue;
                    if (iAnalyzer.ICStringToDouble(data[2], out diffValue)) pv.DiffTemperature = new Temperature(diffValue, unit);

                    ControllingTemperatureState state;
                    if (Enum.TryParse(data[3], out state)) pv.ControlState = state;
                    double heatingPower;
                    if (iAnalyzer.ICStringToDouble(data[4], out heatingPower)) pv.HeatingPower = heatingPower;

                    double fanPower;
                    if (iAnalyzer.ICStringToDouble(data[5], out fanPower)) pv.FanPower = fanPower;

                    // IsStable and IsArrivedSetPoint are true only for the exact text "1"; any
                    // other text gives false.
                    pv.IsStable = data[6].Equals("1");

                    pv.IsArrivedSetPoint = data[7].Equals("1");
                }
                return true;
            }
            return false;
        }
        #endregion
        #endregion
    }
}
