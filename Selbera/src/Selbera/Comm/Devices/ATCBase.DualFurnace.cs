/*
 * Queries the dual-furnace bath with text orders and turns the replies into numbers, states and
 * strings. Most getters pass CommunicateOrder a query, a timeout and a lambda. The lambda receives
 * the reply lines and reads the first one in one of two ways: it Base64-decodes the line into a
 * CDatagram and takes a value from its Block at a fixed byte offset, or it splits the line on
 * commas. The identity setters at the end first read back the current serial number or device
 * type. When that value already matches, they skip the write. The methods keep no fields of their
 * own, so each call is a separate round trip.
 */
using System;
using System.Text;
using Selbera.Comm.Devices.Dataset;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain.Thermology;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Comm.Data.ATC;
using Selbera.Comm.Commander.CPPI;
using Selbera.Domain.DataProcessing;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 双炉恒温槽
    /// </summary>
    [Serializable]
    public partial class ATCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        #region 仪器命令接口

        /// <summary>
        /// 查询当前上炉控制温度
        /// </summary>
        /// <returns></returns>
        public double GetUpControllerTemperture()
        {
            string order = ":Itermal:Temperature:CH2?\n";
            double value = 0;
            // The lambda reports success only when the decoded block is at least 59 bytes long.
            // The value is then taken at offset 59 - 32 = 27 through DataConverter.ToSingle with
            // its flag set to false.
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    // Only the first reply line is used, and it must be Base64 text.
                    // Convert.FromBase64String throws FormatException on any other text.
                    var data = new CDatagram(Convert.FromBase64String(returnValue[0]));

                    if (data.Block.Length >= 59)
                    {
                        result = DataConverter.ToSingle(data.Block, (59 - 32), false);                       
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }

               );
            // Only the value is handed back. The parsed flag stays inside the method, so a caller
            // sees whatever CommunicateOrder left in value.
            return value;

        }

        /// <summary>
        /// 查询当前下炉控制温度
        /// </summary>
        /// <returns></returns>
        public double GetDownControllerTemperture()
        {
            // Sends the same CH2 query as GetUpControllerTemperture. The two methods differ only
            // in the length guard and the block offset they use.
            string order = ":Itermal:Temperature:CH2?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    var data = new CDatagram(Convert.FromBase64String(returnValue[0]));

                    // The guard is 115 - 32 = 83 bytes. The value is read at offset 59, past the
                    // 27 used for the up furnace.
                    if (data.Block.Length >= 115 - 32)
                    {
                        result = DataConverter.ToSingle(data.Block, 59, false);
                         return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }

              );
            return value;
        }

        /// <summary>
        /// 查询槽内原始温度
        /// </summary>
        /// <returns></returns>
        public double GetInsideOriginalT()
        {
            string order = ":Itermal:Temperature:CH2?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    var data = new CDatagram(Convert.FromBase64String(returnValue[0]));

                    // This getter needs only 75 bytes and reads offset 67. GetOutsideOriginalT
                    // reads the same offset 67 behind the larger 83-byte guard.
                    if (data.Block.Length >= 75)
                    {
                        result = DataConverter.ToSingle(data.Block, 67, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }

                );
            return value;
        }

        /// <summary>
        /// 查询槽内温度修调系数k
        /// </summary>
        /// <returns></returns>
        public double GetInsideTemperatureK()
        {
            // The inside and outside values all come from this one CH2 reply layout. This getter
            // reads offset 71, the outside resistance 63, the outside k 75 and both raw
            // temperatures 67.
            string order = ":Itermal:Temperature:CH2?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    var data = new CDatagram(Convert.FromBase64String(returnValue[0]));

                    if (data.Block.Length >= 83)
                    {
                        result = DataConverter.ToSingle(data.Block, 71, false);                       
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                });
            return value;
        }

        /// <summary>
        /// 查询槽外原始温度
        /// </summary>
        /// <returns></returns>
        public double GetOutsideOriginalT()
        {
            string order = ":Itermal:Temperature:CH2?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    var data = new CDatagram(Convert.FromBase64String(returnValue[0]));

                    if (data.Block.Length >= 83)
                    {
                        result = DataConverter.ToSingle(data.Block, 67, false);                       
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                });
            return value;
        }

        /// <summary>
        /// 查询槽外原始阻值
        /// </summary>
        /// <returns></returns>
        public double GetOutsideOriginalR()
        {
            string order = ":Itermal:Temperature:CH2?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    var data = new CDatagram(Convert.FromBase64String(returnValue[0]));

                    // Offset 63 sits four bytes below the raw-temperature offset 67 in the same
                    // block.
                    if (data.Block.Length >= 83)
                    {
                        result = DataConverter.ToSingle(data.Block, 63, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }

                );
            return value;
        }

        /// <summary>
        /// 查询槽外温度修调系数k
        /// </summary>
        /// <returns></returns>
        public double GetOutsideTemperatureK()
        {
            string order = ":Itermal:Temperature:CH2?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    var data = new CDatagram(Convert.FromBase64String(returnValue[0]));

                    if (data.Block.Length >= 83)
                    {
                        result = DataConverter.ToSingle(data.Block, 75, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                });
            return value;
        }


        /// <summary>
        ///查询电压查问
        /// </summary>
        ///返回组合模块电压值电流值
        ///  
        public  bool GetResult(out ControllerRunInfo controllerRunInfo)
        {
             string order = ":.GetResult?\n";
             controllerRunInfo = new ControllerRunInfo();
            // controllerRunInfo gets a fresh instance so the out parameter is assigned before
            // CommunicateOrder runs. The lambda then builds its own instance and hands it back as
            // runInfo.
            bool parsed = this.CommunicateOrder(order, 2000, out controllerRunInfo,
                (string[] returnValue, out ControllerRunInfo runInfo) => {
                    // The reply is one comma-separated line. Fields 1 and 2 (control mode and
                    // measure configuration) and field 15 (error code) are kept as text, and every
                    // other field is parsed as a number.
                    string[] datas = returnValue[0].Split(',');
                    ControllerRunInfo data = new ControllerRunInfo();
                    // Fields 0 to 18 are required. A reply with 18 or fewer fields returns an
                    // empty ControllerRunInfo and false.
                    if (datas.Length > 18)
                    {
                        double result;
                        // Each numeric field is parsed on its own. A field that ICStringToDouble
                        // rejects leaves that property as the new instance had it, and the lambda
                        // still returns true.
                        if (iAnalyzer.ICStringToDouble(datas[0], out result))
                            data.TickCounter = result;
                        data.ControlMode = datas[1];
                        data.MeasureConfiguration = datas[2];
                        if (iAnalyzer.ICStringToDouble(datas[3], out result))
                            data.Tint2 = result;
                        if (iAnalyzer.ICStringToDouble(datas[4], out result))
                            data.Tint1 = result;
                        if (iAnalyzer.ICStringToDouble(datas[5], out result))
                            data.Dtc = result;
                        if (iAnalyzer.ICStringToDouble(datas[6], out result))
                            data.Tex = result;
                        if (iAnalyzer.ICStringToDouble(datas[7], out result))
                            data.DTex = result;
                        if (iAnalyzer.ICStringToDouble(datas[8], out result))
                            data.Tair = result;
                        if (iAnalyzer.ICStringToDouble(datas[9], out result))
                            data.Atmos = result;
                        if (iAnalyzer.ICStringToDouble(datas[10], out result))
                            data.OL = result;
                        if (iAnalyzer.ICStringToDouble(datas[11], out result))
                            data.OH = result;
                        if (iAnalyzer.ICStringToDouble(datas[12], out result))
                            data.OF = result;
                        // Index 13 fills OM and index 14 fills RPM, so any change to the field
                        // order has to account for these two lines.
                        if (iAnalyzer.ICStringToDouble(datas[13], out result))
                            data.OM = result;
                        if (iAnalyzer.ICStringToDouble(datas[14], out result))
                            data.RPM = result;
                        data.ErrorCode = datas[15];
                        if (iAnalyzer.ICStringToDouble(datas[16], out result))
                            data.Tint0 = result;
                        if (iAnalyzer.ICStringToDouble(datas[17], out result))
                            data.DT0 = result;
                        if (iAnalyzer.ICStringToDouble(datas[18], out result))
                            data.V = result;
                      if (datas.Length > 19 && iAnalyzer.ICStringToDouble(datas[19], out result))
                            data.I = result;
                        runInfo = data;
                        return true;
                    }
                    else
                    {
                        runInfo = data;
                        return false;
                    }
                }
     );
             // Unlike the double getters, this method returns the parse flag and passes the filled
             // data back through the out parameter.
             return parsed;

        }

        /// <summary>
        /// 查询水槽温度测量数据
        /// </summary>
        /// <returns></returns>
        public bool GetCH2RealTimeData(out TemperatureDataValue tdv)
        {
            tdv = new TemperatureDataValue();
            string order = ":FETCh:CH2Data?\n";
            string[] temps;
            // No parser lambda is given here. The raw reply lines come back in temps and are split
            // below.
            var communicateResult = this.CommunicateOrder(order, 2000, out temps);

            // communicateResult is not consulted; the first reply line is split on commas
            // directly.
            string[] infos = temps[0].Split(',');
            // At least 9 fields are required, although only fields 0 to 7 are read. A field that
            // fails to parse leaves its property unset.
            if (infos.Length > 8)
            {
                bool fetchResult = true;
                double temp;
                // Fields 0 to 4 and 6 are temperatures in degrees Celsius, field 5 is a resistance
                // in ohms and field 7 is a voltage difference in millivolts.
                if (iAnalyzer.ICStringToDouble(infos[0], out temp))
                    tdv.CurrentTemperature = new Temperature(temp, TemperatureUnit.C);
                double temp1;
                if (iAnalyzer.ICStringToDouble(infos[1], out temp1))
                    tdv.InsideTemperature = new Temperature(temp1, TemperatureUnit.C);
                double temp2;
                if (iAnalyzer.ICStringToDouble(infos[2], out temp2))
                    tdv.ExternalTemperature = new Temperature(temp2, TemperatureUnit.C);
                double temp3;
                if (iAnalyzer.ICStringToDouble(infos[3], out temp3))
                    tdv.ExternalCH1TemperatureDifference = new Temperature(temp3, TemperatureUnit.C);

                double temp4;
                if (iAnalyzer.ICStringToDouble(infos[4], out temp4))
                    tdv.InsideOriginalTemperature = new Temperature(temp4, TemperatureUnit.C);

                double temp5;
                if (iAnalyzer.ICStringToDouble(infos[5], out temp5))
                    tdv.OriginalResistanceValue = new Resistance(temp5, ResistanceUnit.Ohm);
                double temp6;
                if (iAnalyzer.ICStringToDouble(infos[6], out temp6))
                    tdv.TemperatureDifference = new Temperature (temp6, TemperatureUnit.C);
                double temp7;
                if (iAnalyzer.ICStringToDouble(infos[7], out temp7))
                    tdv.VoltageDifference = new Voltage(temp7, VoltageUnit.mV);
                // fetchResult is never set to false, so any reply with 9 or more fields returns
                // true.
                if (fetchResult)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 读取修正后控制泵A温度数据
        /// </summary>
        /// <returns></returns>
        public double GetAOUT1()
        {
            // Each AOUT and CNM1 to CNM3 getter from here on Base64-decodes the first reply line
            // and accepts it only when the Block is longer than 45 bytes. The getters differ in
            // the query they send and the offset they read; this one reads offset 5.
            string order = ":FETCh:UpControllerTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        result=  DataConverter.ToSingle(datagram.Block, 5, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
           );
            return value;
        }

        /// <summary>
        /// 读取修正后控制泵B温度数据
        /// </summary>
        /// <returns></returns>
        public double GetAOUT2()
        {
            // Uses its own DownControllerTemperture query and reads offset 9 of that block.
            string order = ":FETCh:DownControllerTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        result = DataConverter.ToSingle(datagram.Block, 9, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询校验高温度点控制设定
        /// </summary>
        /// <returns></returns>
        public double GetAOUT3()
        {
            // GetAOUT3, GetAOUT4, GetAOUT6, GetAOUT71, GetAOUT73, GetAOUT8 and GetCNM1 to GetCNM3
            // all send this same PrecisionTemperture query, so reading several of them costs one
            // round trip each. This one reads offset 1.
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        result = DataConverter.ToSingle(datagram.Block, 1, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询校验低温度点控制设定
        /// </summary>
        /// <returns></returns>
        public double GetAOUT4()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 13 of the shared PrecisionTemperture block.
                        result = DataConverter.ToSingle(datagram.Block, 13, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询查表格偏差（用于围棋输出寄存器 1：气压——Pa；2：查位 3：外部温度偏差 4：外部温度阻值 5：时间间隔 6：当前温度值）
        /// </summary>
        /// <returns></returns>
        public double GetAOUT6()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 21 of the shared block; the summary's numbered list is not used
                        // by the code.
                        result = DataConverter.ToSingle(datagram.Block, 21, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询下炉视波动度
        /// </summary>
        /// <returns></returns>
        public double GetAOUT71()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 29 of the shared block.
                        result = DataConverter.ToSingle(datagram.Block, 29, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询下炉视水温
        /// </summary>
        /// <returns></returns>
        public double GetAOUT73()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 53 of the shared block, the four bytes after the 49 used by
                        // GetCNM3.
                        result = DataConverter.ToSingle(datagram.Block, 53, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询压力值
        /// </summary>
        /// <returns></returns>
        public double GetAOUT8()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 81 of the shared block, read behind the same greater-than-45
                        // guard as the others.
                        result = DataConverter.ToSingle(datagram.Block, 81, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询样机状态
        /// </summary>
        /// <returns></returns>
        public OpenCloseState GetCNM()
        {
            // Returns a state rather than a number. Only the first block byte is checked, so any
            // non-empty block is accepted here instead of the 45-byte guard.
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            OpenCloseState state;
            bool parsed = this.CommunicateOrder(order, 2000, out state,
                (string[] returnValue, out OpenCloseState result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length != 0)
                    {
                        // A zero byte means Open and any other byte means Close. An empty block
                        // yields unknown and false.
                        int status = datagram.Block[0];
                        if (status == 0)
                            result = OpenCloseState.Open;
                        else
                            result = OpenCloseState.Close;
                        return true;
                    }
                    else
                    {
                        result = OpenCloseState.unknown;
                        return false;
                    }

                }
          );
            return state;
        }

        /// <summary>
        /// 查询CRC系数
        /// </summary>
        /// <returns></returns>
        public double GetCNM1()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 57 of the shared PrecisionTemperture block.
                        result = DataConverter.ToSingle(datagram.Block, 57, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询功率系数
        /// </summary>
        /// <returns></returns>
        public double GetCNM2()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 61 of the shared block.
                        result = DataConverter.ToSingle(datagram.Block, 61, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        /// <summary>
        /// 查询水温
        /// </summary>
        /// <returns></returns>
        public double GetCNM3()
        {
            string order = ":FETCh:[T]PrecisionTemperture?\n";
            double value = 0;
            bool parsed = this.CommunicateOrder(order, 2000, out value,
                (string[] returnValue, out double result) =>
                {
                    CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (datagram.Block.Length > 45)
                    {
                        // Offset 49 of the shared block.
                        result = DataConverter.ToSingle(datagram.Block, 49, false);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
          );
            return value;
        }

        #endregion

        #region IResettable Members

        public bool Reset()
        {
            string order = "*RST\n";

            // *RST is the IEEE 488.2 reset command. It and the identity and setup orders below
            // wait 5000 ms instead of 2000.
            return this.CommunicateOrder(order, 5000);
        }

        #endregion

        #region IVersionStringReadable Members

        public bool ReadVersionString(out string versionString)
        {
            string order = "*IDN?\n";
            versionString = string.Empty;
            // The *IDN? reply is Base64 like the binary getters. The decoded block becomes text
            // through Encoding.ASCII, which turns bytes above 127 into '?'.
            bool response = this.CommunicateOrder(order, 5000, out versionString,
                   (string[] returnValue, out string result) =>
                   {
                       CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                       if (datagram.Block.Length != 0)
                       {
                           result = Encoding.ASCII.GetString(datagram.Block);
                           return true;
                       }
                       // An empty block gives an empty string and false.
                       result = string.Empty;
                       return false;
                   });
            return response;
        }

        #endregion

        #region ISerialNumberReadable Members

        public bool ReadSerialNumber(out string serialNumber)
        {
            string order = ":System:SerialNumber?\n";
            serialNumber = string.Empty;
            // Decoded the same way as ReadVersionString. SetSerialNumber relies on this read to
            // decide whether a write is needed.
            bool response = this.CommunicateOrder(order, 5000, out serialNumber,
                   (string[] returnValue, out string result) =>
                   {
                       CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
                       if (datagram.Block.Length != 0)
                       {
                           result = Encoding.ASCII.GetString(datagram.Block);
                           return true;
                       }
                       result = string.Empty;
                       return false;
                   });
            return response;
        }

        #endregion

        #region ISerialNumberModifiable Members

        public bool SetSerialNumber(string serialNumber, out int configBitCount)
        {
            // The *OPC? after the semicolon is the IEEE 488.2 operation-complete query, so the
            // device answers once the set has been processed.
            string order = string.Format(":SYSTem:SerialNumber {0};*OPC?\n", serialNumber);

            // configBitCount stays 0 whenever the write is sent; it is computed only on the
            // no-write path.
            configBitCount = 0;

            // A matching read-back returns true without sending the order. The comparison is exact
            // and case-sensitive.
            if (this.ReadSerialNumber(out var aString) && (aString == serialNumber))
            {
                // The count is the position of the first space plus one: "AB 123" gives 2 + 1 = 3,
                // and a number with no space gives -1 + 1 = 0.
                configBitCount = serialNumber.IndexOf(' ') + 1;
                return true;
            }

            return this.CommunicateOrder(order, 5000);
        }

        #endregion

        #region IModelStringReadable Members

        public bool ReadDevType(out string devType)
        {
            string order = ":System:DevType?\n";
            devType = string.Empty;
            bool response = this.CommunicateOrder(order, 5000, out devType,
                   (string[] returnValue, out string result) =>
                   {
                       // This reply is plain text, not Base64. The first comma field is kept, its
                       // single quotes are removed and it is trimmed, so 'X-1',7 gives X-1.
                       string[] modelInfoes = returnValue[0].Split(',');

                       if (!(modelInfoes.Length < 1))
                       {
                           result = modelInfoes[0].Replace("'", "").Trim();
                           return true;
                       }
                       result = string.Empty;
                       return false;
                   });
            return response;
        }

        #endregion

        #region IDevTypeModifiable Members

        public bool SetDevType(string devType)
        {
            string order = string.Format(":System:DevType {0};*OPC?\n", devType);
            // The read-back is compared with the trimmed devType, while the order sends devType
            // untrimmed.
            if (this.ReadDevType(out var aString) && (aString == devType.Trim())) return true;

            return this.CommunicateOrder(order, 5000);
        }

        public bool SetDevType(string devType, string style, string uniqueIdentifier)
        {
            // For example, devType X, style 1 and identifier 7 give :System:DevType X-1,7;*OPC?.
            string order = string.Format(":System:DevType {0}-{1},{2};*OPC?\n", devType,
                style, uniqueIdentifier);
            // ReadDevType keeps only the text before the first comma, so the check covers
            // devType-style and ignores uniqueIdentifier. A device with the same type and style
            // but another identifier is therefore not rewritten.
            if (this.ReadDevType(out var aString) && (aString == devType.Trim() + '-' + style.Trim())) return true;

            return this.CommunicateOrder(order, 5000);
        }

        #endregion

        #region ISystemDateTimeModifiable Members

        public bool SetSystemDateTime(DateTime dateTime)
        {
            // Sends six comma-separated fields: a four-digit year, two-digit month and day, then
            // the 24-hour hour, minute and second, each zero-padded.
            string order = string.Format(":SYSTem:HandTimeSet {0},{1};*OPC?\n",
                dateTime.ToString("yyyy,MM,dd"), dateTime.ToString("HH,mm,ss"));
            return this.CommunicateOrder(order, 5000);
        }

        #endregion
    }
}
