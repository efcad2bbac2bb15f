/*
 * Sends text commands to a UTC device and turns its comma- or semicolon-separated replies into
 * domain objects, over whichever transport the chosen base constructor sets up. Setter methods
 * format their arguments into one command string and pass it to the base OnExecuteCheckError.
 * Query methods pair a command with an AnalyseReturnValueHandler delegate that reads only the
 * first string it is given, checks the field count and fills a result. The handler returns false
 * when the reply is too short. Many controller getters send the same RUNinfo query and each keeps
 * a single field by index, so every getter call is its own round trip. The static VID and PID are
 * shared by all instances and decide which devices GetAllOnlineUSBDevices finds.
 */
using System;
using System.Net;
using System.Collections.Generic;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.ATCU.Data;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.ATCU;
using Selbera.Comm.Common;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.IO.USB;
using Selbera.Domain.Thermology;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Data.PCB;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// UTC设备类
    /// </summary>
    [Serializable]
    public class UTC : ATCUBase
    {
        /// <summary>
        /// UTC构造函数
        /// </summary>
        /// <param name="ipAddress">ip地址</param>
        /// <param name="port">端口号</param>
        /// <param name="isConnectionOriented">连接类型</param>
        public UTC(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {

        }
        /// <summary>
        /// UTC构造函数
        /// </summary>
        /// <param name="ipAddress">ip地址</param>
        /// <param name="port">端口号</param>
        public UTC(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {

        }
        /// <summary>
        /// UTC构造函数
        /// </summary>
        /// <param name="serialPortName">串口名</param>
        /// <param name="baudrate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="parity">校验位</param>
        public UTC(string serialPortName, int baudrate, int databits, System.IO.Ports.StopBits stopBits, System.IO.Ports.Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {

        }
        /// <summary>
        /// UTC构造函数
        /// </summary>
        /// <param name="serialPortName">串口名</param>
        public UTC(string serialPortName)
            : base(serialPortName)
        {

        }
        /// <summary>
        /// UTC的构造函数
        /// </summary>
        /// <param name="vid">vid</param>
        /// <param name="pid">pid</param>
        /// <param name="location">USB的排口</param>
        public UTC(ushort vid,ushort pid,string location): base( vid,pid,location)
        {

        }

        /// <summary>
        /// Default vendor ID for the USB search. It is static, so a change made through VID affects
        /// every later GetAllOnlineUSBDevices call in the process, not just one instance.
        /// </summary>
        private static int _vid = 0x2E19;
        /// <summary>
        /// USB通信模块的Vid
        /// </summary>
        public static int VID
        {
            get { return _vid; }
            // There is no range check: the value is stored as given and used unchanged by the next
            // device search.
            set { _vid = value; }
        }

        /// <summary>
        /// Default product ID, paired with _vid in the USB search and shared by all instances in
        /// the same way.
        /// </summary>
        private static int _pid = 0x518B;
        /// <summary>
        /// USB通信模块的Pid
        /// </summary>
        public static int PID
        {
            get { return _pid; }
            // Like the VID setter, this only changes the value used by later searches; it has no
            // effect on instances that are already constructed.
            set { _pid = value; }
        }

        /// <summary>
        /// Lists the devices that match the current static _vid and _pid without connecting to any
        /// of them. A new list is built on each call, so the result reflects only the moment of the
        /// search.
        /// </summary>
        public static List<DeviceProperties> GetAllOnlineUSBDevices()
        {
            // The list is passed by ref, so USBDevice.Find may fill it or replace it. The method
            // returns whatever the variable refers to after the call.
            List<DeviceProperties> devices = new List<DeviceProperties>();
            //获取所有设备
            USBDevice.Find(_vid, _pid,ref devices);
            return devices;

        }
        

        /// <summary>
        /// 构造函数(new接口USB通信)
        /// </summary>
        /// <param name="settings">通信设置</param>
        public UTC(CommSettings settings)
            : base(settings)
        {

        }
        /// <summary>
        /// 构造函数(使用现有的接口和通信实例，进行通信)
        /// </summary>
        /// <param name="commInstance">通信接口实例</param>
        public UTC(ICommClient commInstance)
            : base(commInstance)
        {

        }



        /// <summary>
        /// 判断设备是否是UTC
        /// </summary>
        /// <param name="versionPrefix"></param>
        /// <returns></returns>
        private bool isUTC(string versionPrefix)
        {
            // The check ignores case and position because the version text is upper-cased before
            // the search. A reply such as "abc atc-uc 1.0" matches, and so does one that starts
            // with "ATC-UC".
            if (versionPrefix.ToUpper().Contains("ATC-UC"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 检验UTC
        /// </summary>
        /// <returns></returns>
        public override bool IsExist()
        {
            // The device counts as present only when the base version query reports a correct
            // result and its text contains the ATC-UC marker. A failed query and a non-matching
            // device both return false, so a caller cannot tell the two apart from this method.
            var iResult = GetVersion_Controller();
            if (iResult.IsCorrect)
            {
                if (this.isUTC(iResult.Result))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// 设置UTC通道类型
        /// </summary>
        /// <param name="itemTypeCH1">测量电信号</param>
        /// <param name="itemTypeCH2">测量电信号</param>
        /// <param name="itemTypeCH3">测量电信号</param>
        /// <param name="itemTypeCH4">测量电信号</param>
        /// <returns></returns>
        public iResponse SetElectricityItemTypes(ElectricityItemType itemTypeCH1, ElectricityItemType itemTypeCH2,
                                                    ElectricityItemType itemTypeCH3, ElectricityItemType itemTypeCH4)
        {
            // string.Format writes each enum argument as its member name, and the four names are
            // sent comma-separated in CH1 to CH4 order. Renaming an ElectricityItemType member
            // therefore changes the text sent to the device.
            string cmd = string.Format("SENSe:ELECtricity:CHITems {0},{1},{2},{3}", itemTypeCH1, itemTypeCH2, itemTypeCH3, itemTypeCH4);
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置UTC通道类型
        /// </summary>
        /// <param name="channelCode">通道序列</param>
        /// <param name="itemType">测量电信号</param>
        /// <returns></returns>
        public iResponse SetElectricityItemType(ChannelEnum channelCode, ElectricityItemType itemType)
        {
            // The channel's integer value is joined directly onto CHITem with no space, and the
            // item type follows after one space as its member name. For example, a channel code
            // whose integer value is 3 gives "SENSe:ELECtricity:CHITem3 <name>".
            string cmd = "SENSe:ELECtricity:CHITem" + (int)channelCode + " " + itemType;
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 解析double数据
        /// </summary>
        /// <param name="icStr"></param>
        /// <param name="IsParse"></param>
        /// <returns></returns>
        private double ParseToDouble(string icStr, out bool IsParse)
        {
            // This is a thin wrapper over DataConverter.ICStringToDouble. Both the out flag and
            // the returned number come from that call, so the value returned after a failed parse
            // is whatever the converter wrote.
            IsParse = false;
            double result = double.MinValue;
            IsParse = DataConverter.ICStringToDouble(icStr, out result);
            return result;
        }

        /// <summary>
        /// 解析double数据，并累计解析结果
        /// </summary>
        private double ParseToDoubleAll(string icStr, ref bool allParsed)
        {
            // The parse runs before the flags are combined, so each field is still parsed after an
            // earlier failure, and the flag can only go from true to false. For example, starting
            // from true, the results true, false, true leave allParsed false.
            bool ok;
            double result = ParseToDouble(icStr, out ok);
            allParsed = allParsed && ok;
            return result;
        }

        /// <summary>
        /// 获取UTC通道的所有测量值
        /// </summary>
        /// <returns></returns>
        public iResponse<AllMeasureValueItem> GetAllMeasureValue()
        {
            // AnalyseGetChlAllMeasureValue parses the reply. The call succeeds only when at least
            // 30 fields arrive and every numeric field converts.
            string cmd = "MEASure:AEINfo?";
            AnalyseReturnValueHandler<AllMeasureValueItem> handler = new AnalyseReturnValueHandler<AllMeasureValueItem>(this.AnalyseGetChlAllMeasureValue);
            return this.OnExecute(handler, cmd);
        }

        /// <summary>
        /// 获取所有的通道最终值
        /// </summary>
        /// <returns></returns>
        public iResponse<AllElectricityData> GetAllChannelData()
        {
            // The reply to this query is split into semicolon-separated channel blocks, which
            // AnalyzeGetAllChangelData hands to ValidAllChangelDataString. The other measurement
            // queries use flat comma lists instead.
            string cmd = "MEASure:SCALar:AELectricity?";
            AnalyseReturnValueHandler<AllElectricityData> handler = new AnalyseReturnValueHandler<AllElectricityData>(this.AnalyzeGetAllChangelData);
            return this.OnExecute(handler, cmd);
        }

        /// <summary>
        /// 设置通道诊断
        /// </summary>
        /// <param name="channelCode"></param>
        /// <returns></returns>
        public iResponse SetGetIntoItemDiagnosed(CalibrationChannelCodeEnum channelCode)
        {
            // The cast sends the channel code's integer value as the IDIagnosis argument.
            string cmd = "DIAGnostic:ELECtricity:IDIagnosis " + (int)channelCode;
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置退出诊断
        /// </summary>
        /// <returns></returns>
        public iResponse SetEndItemDiagnosed()
        {
            // This sends the same command as SetGetIntoItemDiagnosed, with the literal 255 in
            // place of a channel code's integer value.
            string cmd = "DIAGnostic:ELECtricity:IDIagnosis " + 255;
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取诊断模式下所有通道电信号测量值
        /// </summary>
        /// <returns></returns>
        public iResponse<AllMeasureRealValueItem> GetAllMeasureRealValue()
        {
            // AnalyseGetAllMeasureRealValue decodes the reply, which needs at least 28 comma
            // fields.
            string cmd = "DIAGnostic:ELECtricity:IDIRead?";
            AnalyseReturnValueHandler<AllMeasureRealValueItem> handler = new AnalyseReturnValueHandler<AllMeasureRealValueItem>(this.AnalyseGetAllMeasureRealValue);
            return this.OnExecute(handler, cmd);
        }

        /// <summary>
        /// 设置EXT通道热电偶
        /// </summary>
        /// <param name="sensorName">热电偶类型名称</param>
        /// <returns></returns>
        public iResponse SetTCEXTProfile(TCSensorTypeList sensorName, CJCType cjcType, double correctedValue)
        {
            // The sensor name is sent quoted, using its enum description rather than its
            // identifier. correctedValue is formatted with the invariant culture.
            string cmd = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SENSe:ELECtricity:TCCHannel:EXT \"{0}\",{1},{2}", sensorName.GetEnumDescription(), cjcType.ToString(), correctedValue);
            // This method differs from SetTCProfile only in the command path: EXT is fixed after
            // TCCHannel, and no channel number is appended.
            return this.OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 设置热电偶
        /// </summary>
        /// <param name="channel">通道</param>
        /// <param name="sensorName">热电偶类型名称</param>
        /// <returns></returns>
        public iResponse SetTCProfile(int channel, TCSensorTypeList sensorName, CJCType cjcType, double correctedValue)
        {
            // The channel number follows TCCHannel directly, the sensor description is quoted and
            // the CJC type is sent by member name. With channel 2 and correctedValue 0.5, the
            // command is SENSe:ELECtricity:TCCHannel2 "<description>",<cjc name>,0.5. The
            // invariant culture keeps the decimal point even on systems that use a decimal comma.
            string cmd = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SENSe:ELECtricity:TCCHannel{0} \"{1}\",{2},{3}", channel, sensorName.GetEnumDescription(), cjcType.ToString(), correctedValue);
            return this.OnExecuteCheckError(cmd);
        }



        /// <summary>
        /// 获取闭环控制过程数据
        /// </summary>
        /// <returns></returns>
        public override iResponse<TemperatureControllerProcessValue> GetCurrentControlData()
        {
            // GetHeatingPower sends the same CONTrol? query. Here AnalyseGetPRValue_Control
            // decodes the whole seven-field reply.
            string cmd = "MEASure:SCALar:CONTrol?";
            AnalyseReturnValueHandler<TemperatureControllerProcessValue> handler = new AnalyseReturnValueHandler<TemperatureControllerProcessValue>(this.AnalyseGetPRValue_Control);
            return this.OnExecute<TemperatureControllerProcessValue>(handler, cmd);
        }


        /// <summary>
        /// 获取加热功率
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetHeatingPower()
        {
            // Reuses the control query and keeps only the fourth field (index 3), the same
            // position that AnalyseGetPRValue_Control stores as HeatingPower.
            string cmd = "MEASure:SCALar:CONTrol?";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double result)
            {
                string[] arr = returnValue[0].Split(',');
                // The same seven-field minimum as the full parser applies even though only index 3
                // is read, so a shorter reply fails rather than returning a value.
                if (arr.Length >= 7)
                {
                    result = Convert.ToDouble(arr[3], System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }
                else
                {
                    // An out value must be assigned on every path, so 0 is reported alongside the
                    // false return.
                    result = 00.00;
                    return false;
                }
            };
            return this.OnExecute<double>(handler, cmd);
        }

        

        /// <summary>
        /// 设置半自动控制状态
        /// </summary>
        /// <param name="TargetTemperature">目标温度</param>
        /// <param name="DiffTemperature1">差值温度1</param>
        /// <param name="DiffTemperature2">差值温度2</param>
        /// <param name="SlewRate">保持速率</param>
        /// <returns></returns>
        public iResponse SetSemiAutomaticControlState(string TargetTemperature, string DiffTemperature1, string DiffTemperature2, string SlewRate)
        {
            // The arguments are inserted unchanged, so callers must pass strings already in the
            // form the device expects. A decimal comma inside one of them would split it into two
            // fields of the comma-separated list.
            string cmd = string.Format("SENSe:CONTrol:STATus:SEMiAuto {0},{1},{2},{3}", TargetTemperature, DiffTemperature1, DiffTemperature2, SlewRate);
            return this.OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 设置手动控制状态 UTC6000
        /// </summary>
        /// <param name="lowlevel">外电加热下限值 W</param>
        /// <param name="highlevle">外电加热上限值 W</param>
        /// <param name="middlelevel">外电加热中间值W</param>
        /// <param name="fanduty">风扇速度 占空比 0--1 特指风扇定速控制，值为0则停风扇，为1则风扇全速</param>
        /// <param name="airvalue">风阀控制0—1</param>
        /// <returns></returns>
        public iResponse SetManualTemperatureControl(string lowlevel, string highlevle, string middlelevel, string fanduty, string airvalue)
        {
            // Sends the same MANual command as SetControllerManualControl, but takes
            // caller-formatted strings in the order lower, upper, middle, fan duty, air valve. No
            // culture conversion happens here.
            string cmd = string.Format("SENSe:CONTrol:STATus:MANual {0},{1},{2},{3},{4}", lowlevel, highlevle, middlelevel, fanduty, airvalue);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置制冷控制模式
        /// </summary>
        /// <param name="coolingControlMode"></param>
        /// <returns></returns>
        public iResponse SetCoolingControlMode(CoolingControlModeEnum coolingControlMode)
        {
            // The enum is sent as its integer value, so the numeric values of
            // CoolingControlModeEnum decide what the controller receives.
            string cmd = "SOURce:TEMPerature:OPTions:COOLing " + (int)coolingControlMode;
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取制冷控制模式
        /// </summary>
        /// <returns></returns>
        public iResponse<CoolingControlModeEnum> GetCoolingControlMode()
        {
            string cmd = "SOURce:TEMPerature:OPTions:COOLing?";
            AnalyseReturnValueHandler<CoolingControlModeEnum> handler = delegate(string[] returnValue, out CoolingControlModeEnum result)
            {
                int retValue = 2;
                // Any integer is cast to the enum, including values with no named member. Only a
                // reply that is not an integer gives Unkown with a false return.
                if (int.TryParse(returnValue[0], out retValue))
                {
                    result = (CoolingControlModeEnum)retValue;
                    return true;
                }
                else
                {
                    result = CoolingControlModeEnum.Unkown;
                    return false;
                }
            };

            return this.OnExecute<CoolingControlModeEnum>(handler, cmd);
        }
        /// <summary>
        /// 设置手动控制状态 
        /// </summary>
        /// <param name="lowerTem">外电加热下限值 W</param>
        /// <param name="upperTem">外电加热上限值 W</param>
        /// <param name="middleTem">外电加热中间值W</param>
        /// <param name="fanOutputValue">风扇速度 占空比 0--1 特指风扇定速控制，值为0则停风扇，为1则风扇全速</param>
        /// <param name="fanOpenValue">风阀控制0—1</param>
        /// <returns></returns>
        public iResponse SetControllerManualControl(double lowerTem, double upperTem, double middleTem, double fanOutputValue, double fanOpenValue)
        {
            // The doubles are formatted with the invariant culture, so a decimal comma never
            // breaks the comma-separated argument list.
            string cmd = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SENSe:CONTrol:STATus:MANual {0},{1},{2},{3},{4}", lowerTem, upperTem, middleTem, fanOutputValue, fanOpenValue);
            // For example, the arguments (100, 200, 150, 0.5, 1) give "SENSe:CONTrol:STATus:MANual
            // 100,200,150,0.5,1". The single-value setters and SetControllerFanSpeed below all
            // send their values through this method.
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取风阀
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetAirValue()
        {
            // Uses the OnExecute overload that takes no handler, so the reply is returned as an
            // unparsed string.
            string cmd = "DIAGnostic:CONTroller:AIRValvecheck?";
            return this.OnExecute(cmd);
        }

        /// <summary>
        /// 设置下限功率
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public override iResponse SetControllerLowerPower(double value)
        {
            // Only the lower-power slot carries the value; the other four MANual fields are sent
            // as 0 in the same command.
            return this.SetControllerManualControl(value, 0, 0, 0, 0);
        }

        /// <summary>
        /// 设置上限功率
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public override iResponse SetControllerUpperPower(double value)
        {
            // The upper-power slot is the second of the five fields; the remaining four are sent
            // as 0.
            return this.SetControllerManualControl(0, value, 0, 0, 0);
        }

        /// <summary>
        /// 控制外电中间功率
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public iResponse SetControllerMiddlePower(double value)
        {
            // The middle power goes in the third slot, with zeros in all the others.
            return this.SetControllerManualControl(0, 0, value, 0, 0);
        }

        /// <summary>
        /// 设置风机占空比
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public override iResponse SetControllerFanOutputValue(double value)
        {
            // The fan duty is the fourth field. The three power fields and the valve field are
            // sent as 0, so the valve is set to 0 in the same command.
            return this.SetControllerManualControl(0, 0, 0, value, 0);
        }

        /// <summary>
        /// 设置风阀开放率
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public override iResponse SetControllerFanOpenValue(double value)
        {
            // The valve opening is the fifth and last field, with zeros in the four before it.
            return this.SetControllerManualControl(0, 0, 0, 0, value);
        }

        /// <summary>
        /// 设置风扇转速
        /// </summary>
        /// <param name="speed">速度枚举</param>
        /// <returns>返回结果</returns>
        public override iResponse SetControllerFanSpeed(FanSpeed speed)
        {
            // Maps each enum value to a fan duty and valve pair. FullSpeed gives 1.0 and 1.0, and
            // HalfSpeed gives 0.5 and 1.0. Any other value, including members added later, falls
            // through to 0.0 and 0.0. The three power fields are 0 in every case.
            switch (speed)
            {
                case FanSpeed.FullSpeed:
                    return this.SetControllerManualControl(0, 0, 0, 1.0, 1.0);
                case FanSpeed.HalfSpeed:
                    return this.SetControllerManualControl(0, 0, 0, 0.5, 1.0);
                default:
                    return this.SetControllerManualControl(0, 0, 0, 0.0, 0.0);
            }
        }

        /// <summary>
        /// 获取闭环运行信息
        /// </summary>
        /// <returns></returns>
        public override iResponse<ControllerRunInfo> GetControllerRunInfo()
        {
            // Argument 2 selects the RUNinfo layout that is parsed here into twenty named fields.
            // The single-value getters below send the same command with argument 0, 2 or 3, and
            // each applies its own length check.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            AnalyseReturnValueHandler<ControllerRunInfo> handler = delegate(string[] returnValue, out ControllerRunInfo Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = new ControllerRunInfo();
                // At least 20 fields are needed so that index 19 exists; any extra trailing fields
                // are ignored.
                if (arr.Length > 19)
                {
                    double value;
                    // Each numeric field is set only when it parses, so a bad field keeps the
                    // ControllerRunInfo default and does not fail the call. Once the length check
                    // passes, the handler returns true.
                    if (iAnalyzer.ICStringToDouble(arr[0], out value))
                        Result.TickCounter = value;
                    // ControlMode, MeasureConfiguration and ErrorCode (index 16) are kept as raw
                    // strings with no validation.
                    Result.ControlMode = arr[1];
                    Result.MeasureConfiguration = arr[2];
                    if (iAnalyzer.ICStringToDouble(arr[3], out value))
                        Result.Tint2 = value;
                    if (iAnalyzer.ICStringToDouble(arr[4], out value))
                        Result.Tint1 = value;
                    if (iAnalyzer.ICStringToDouble(arr[5], out value))
                        Result.Tex = value;
                    if (iAnalyzer.ICStringToDouble(arr[6], out value))
                        Result.DTex = value;
                    if (iAnalyzer.ICStringToDouble(arr[7], out value))
                        Result.DTex2 = value;
                    if (iAnalyzer.ICStringToDouble(arr[8], out value))
                        Result.Tair = value;
                    if (iAnalyzer.ICStringToDouble(arr[9], out value))
                        Result.Atmos = value;
                    if (iAnalyzer.ICStringToDouble(arr[10], out value))
                        Result.OL = value;
                    if (iAnalyzer.ICStringToDouble(arr[11], out value))
                        Result.OH = value;
                    if (iAnalyzer.ICStringToDouble(arr[12], out value))
                        Result.OH2 = value;
                    if (iAnalyzer.ICStringToDouble(arr[13], out value))
                        Result.OF = value;
                    if (iAnalyzer.ICStringToDouble(arr[14], out value))
                        Result.OM = value;
                    if (iAnalyzer.ICStringToDouble(arr[15], out value))
                        Result.RPM = value;
                    Result.ErrorCode = arr[16];
                    if (iAnalyzer.ICStringToDouble(arr[17], out value))
                        Result.Tint0 = value;
                    if (iAnalyzer.ICStringToDouble(arr[18], out value))
                        Result.V = value;
                    if (iAnalyzer.ICStringToDouble(arr[19], out value))
                        Result.I = value;
                    return true;
                }
                // On this path, Result is still the new, empty ControllerRunInfo created above.
                return false;
            };
            return this.OnExecute<ControllerRunInfo>(handler, cmd);
        }

        /// <summary>
        /// 获取外电下限功率
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerLowerPower()
        {
            // This getter and the others that use argument 0 require at least 17 fields and each
            // reads a single index; this one reads index 10.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    // Result takes the converter's output directly, so a false return after a
                    // failed parse comes with whatever value the converter wrote, not necessarily
                    // the 0 set above.
                    if (iAnalyzer.ICStringToDouble(arr[10], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 获取外电上限功率
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerUpperPower()
        {
            // Reads index 11 of the argument-0 layout, just after the lower power at index 10.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[11], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }
        /// <summary>
        /// 获取外电中值功率
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetControllerMiddlePower()
        {
            // Reads index 12; in the argument-0 layout the middle power follows the lower power
            // (10) and the upper power (11).
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[12], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }



        /// <summary>
        /// 获取风阀开放率
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerFanOpenValue()
        {
            // Reads index 14 of the argument-0 layout. The fan output value that
            // GetControllerFanOutputValue reads is the field just before it, at index 13.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[14], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 风机占空比
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerFanOutputValue()
        {
            // Reads index 13, which lies between the middle power (12) and the valve opening (14)
            // in the argument-0 layout.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[13], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 风扇转速
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerFanSpeed()
        {
            // Reads index 15, the last numeric field before the dash-separated state field at
            // index 16 that the two status getters below inspect.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[15], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 获取外温差值1
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetControllErexternalTemperatureDifference1()
        {
            // Reads index 6 of the argument-0 layout; the second difference follows at index 7.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[6], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }
        /// <summary>
        /// 获取外温差值2
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetControllerExternalTemperatureDifference2()
        {
            // Reads index 7 of the argument-0 layout, the field after the one
            // GetControllErexternalTemperatureDifference1 reads.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[7], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        

        /// <summary>
        /// 获取闭环修正温度
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerRevisedTemperature()
        {
            // Reads index 3 of the argument-0 layout, the lowest index any of the argument-0
            // getters reads.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[3], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 闭环传感器温度
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerSensorTemperature()
        {
            // Uses the argument-2 layout, so at least 20 fields are required. Index 17 is the
            // field that GetControllerRunInfo stores as Tint0.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 20)
                {
                    if (iAnalyzer.ICStringToDouble(arr[17], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 获取大气压
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerAtmos()
        {
            // Reads index 9 of the argument-0 layout.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 17)
                {
                    if (iAnalyzer.ICStringToDouble(arr[9], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 大气压传感器状态
        /// </summary>
        /// <returns></returns>
        public override iResponse<bool> GetControllerAtmosState()
        {
            // Field 16 holds dash-separated numbers. The first part must be a decimal value from 0
            // to 255, because Convert.ToByte throws on anything else.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<bool> handler = delegate(string[] returnValue, out bool Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = true;
                if (arr.Length >= 17)
                {
                    string[] state = arr[16].Split('-');
                    if (state.Length >= 4)
                    {
                        // If bit 0x20 of the first part is set, the result is false. For example,
                        // "32-0-0-0" gives 32 & 0x20 = 32, so false, while "0-0-0-0" gives true.
                        // Result starts as true, which is the value a caller receives alongside a
                        // false return.
                        if ((Convert.ToByte(state[0]) & 0x20) == 0x20)
                            Result = false;
                        else
                            Result = true;
                        return true;
                    }

                }
                return false;
            };
            return this.OnExecute<bool>(handler, cmd);
        }
        /// <summary>
        /// 温度报警状态
        /// </summary>
        /// <returns></returns>
        public override iResponse<bool> GetControllerTemperatureAlarmStatus()
        {
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 0";
            AnalyseReturnValueHandler<bool> handler = delegate(string[] returnValue, out bool Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = true;
                if (arr.Length >= 17)
                {
                    string[] state = arr[16].Split('-');
                    if (state.Length >= 4)
                    {
                        // Tests bit 0x01 of the second part, with the opposite sense to the
                        // atmosphere check. For example, "0-1-0-0" gives true, while "0-2-0-0"
                        // gives 2 & 1 = 0 and so false.
                        if ((Convert.ToByte(state[1]) & 0x01) == 0x01)
                            Result = true;
                        else
                            Result = false;
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<bool>(handler, cmd);
        }

        /// <summary>
        /// 获取交流电压
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerAlternatingVoltage()
        {
            // Reads index 18 of the argument-2 layout, which GetControllerRunInfo stores as V.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 20)
                {
                    if (iAnalyzer.ICStringToDouble(arr[18], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 获取电源电流
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerPowerCurrent()
        {
            // Reads index 19, the last field guaranteed by the argument-2 length check;
            // GetControllerRunInfo stores it as I.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 2";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 20)
                {
                    if (iAnalyzer.ICStringToDouble(arr[19], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 获取BCB箱板温度
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerPCBTemperature()
        {
            // Argument 3 selects a longer layout of at least 22 fields. Indexes 17 to 21 feed this
            // getter and the four voltage getters after it.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(arr[17], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 获取12V
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetController12V()
        {
            // Reads index 18 of the argument-3 layout.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(arr[18], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }
        /// <summary>
        /// 获取5.85V
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetController5_85V()
        {
            // Reads index 19 of the argument-3 layout.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(arr[19], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }

        /// <summary>
        /// 获取5V
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetController5V()
        {
            // Reads index 20 of the argument-3 layout.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(arr[20], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }
        /// <summary>
        /// 获取24V
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetController24V()
        {
            // Reads index 21, the last field the argument-3 length check guarantees.
            string cmd = "DIAGnostic:CONTroller:RUNinfo? 3";
            AnalyseReturnValueHandler<double> handler = delegate(string[] returnValue, out double Result)
            {
                string[] arr = returnValue[0].Split(',');
                Result = 0;
                if (arr.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(arr[21], out Result))
                    {
                        return true;
                    }
                }
                return false;
            };
            return this.OnExecute<double>(handler, cmd);
        }


        /// <summary>
        /// 获取所有的最终值数据
        /// </summary>
        /// <param name="str"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool ValidAllChangelDataString(string str, out AllElectricityData result)
        {
            // The result stays null for an empty string or for fewer than six semicolon blocks,
            // and both cases return false.
            result = null;
            if (!string.IsNullOrEmpty(str))
            {
                string[] infos = str.Split(';');
                if (infos.Length >= 6)
                {
                    result = new AllElectricityData();
                    //实现对象的初始化
                    result.CH1 = new ChannelData();
                    result.CH2 = new ChannelData();
                    result.CH3 = new ChannelData();
                    result.CH4 = new ChannelData();
                    result.EXT = new ChannelData();

                    // The order of these Add calls fixes which block goes where: block 0 is EXT
                    // and blocks 1 to 4 are CH1 to CH4. Reordering the calls remaps the channels.
                    List<ChannelData> channelValues = new List<ChannelData>();
                    channelValues.Add(result.EXT);
                    channelValues.Add(result.CH1);
                    channelValues.Add(result.CH2);
                    channelValues.Add(result.CH3);
                    channelValues.Add(result.CH4);

                    int i = 0;
                    Unit unit;
                    double doubleValue;
                    //遍历解析值中数值和单位 5个通道
                    foreach (var item in channelValues)
                    {
                        // Each channel block needs at least seven comma fields: PV unit id, PV, SV
                        // unit id, SV, TV, Extra1 and Extra2. A shorter block makes the indexing
                        // throw IndexOutOfRangeException.
                        string[] values = infos[i].Split(',');
                        //PV
                        if (!GetUnitByID(values[0], out unit))
                        {
                            // An unknown unit id does not fail the parse: the unit is recorded as
                            // Unit.unknown and the value is still read.
                            unit = Unit.unknown;
                        }
                        item.PVUnit = unit;
                        // A number that does not parse leaves the ChannelData default in place.
                        // Only the block count decides the return value.
                        if (iAnalyzer.ICStringToDouble(values[1], out doubleValue))
                        {
                            item.PV = doubleValue;
                        }
                        //SV   
                        if (!GetUnitByID(values[2], out unit))
                        {
                            unit = Unit.unknown;
                        }
                        item.SVUnit = unit;
                        if (iAnalyzer.ICStringToDouble(values[3], out doubleValue))
                        {
                            item.SV = doubleValue;
                        }

                        //TV
                        if (iAnalyzer.ICStringToDouble(values[4], out doubleValue))
                        {
                            item.TV = doubleValue;
                        }

                        //Extra1
                        if (iAnalyzer.ICStringToDouble(values[5], out doubleValue))
                        {
                            item.Extra1 = doubleValue;
                        }

                        //Extra2
                        if (iAnalyzer.ICStringToDouble(values[6], out doubleValue))
                        {
                            item.Extra2 = doubleValue;
                        }

                        // i keeps the block index in step with the foreach over channelValues.
                        i++;
                    }

                    // Block 5 carries the shared data: an error code, then nine numbers at indexes
                    // 1 to 9, so it needs at least ten comma fields. Any blocks after it are
                    // ignored.
                    string[] extendInfos = infos[5].Split(',');

                    //ErrorCode
                    result.ErrorCode = extendInfos[0];

                    //Volt24Value
                    if (iAnalyzer.ICStringToDouble(extendInfos[1], out doubleValue))
                    {
                        result.Volt24Value = doubleValue;
                    }

                    //ADTemperature
                    if (iAnalyzer.ICStringToDouble(extendInfos[2], out doubleValue))
                    {
                        result.ADTemperature = doubleValue;
                    }

                    //CH124
                    if (iAnalyzer.ICStringToDouble(extendInfos[3], out doubleValue))
                    {
                        result.CH124Value = doubleValue;
                    }
                    //CH224Value
                    if (iAnalyzer.ICStringToDouble(extendInfos[4], out doubleValue))
                    {
                        result.CH224Value = doubleValue;
                    }

                    //positive2P5
                    if (iAnalyzer.ICStringToDouble(extendInfos[5], out doubleValue))
                    {
                        result.Positive2P5Value = doubleValue;
                    }

                    //negative2P5
                    if (iAnalyzer.ICStringToDouble(extendInfos[6], out doubleValue))
                    {
                        result.Negative2P5Value = doubleValue;
                    }
                    //positive5
                    if (iAnalyzer.ICStringToDouble(extendInfos[7], out doubleValue))
                    {
                        result.Positive5Value = doubleValue;
                    }

                    //negatvie5
                    if (iAnalyzer.ICStringToDouble(extendInfos[8], out doubleValue))
                    {
                        result.Negative5Value = doubleValue;
                    }

                    //negative5P8
                    if (iAnalyzer.ICStringToDouble(extendInfos[9], out doubleValue))
                    {
                        result.Negative5P8Value = doubleValue;
                    }

                    // Returns true once the layout is long enough, even if some numbers failed to
                    // parse.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decodes the AEINfo reply. Fields 0 to 19 hold four values per channel (signal, original
        /// signal, CoolJunction signal, CoolJunction original) in EXT, CH1, CH2, CH3, CH4 order.
        /// Field 20 is an exception text, and fields 21 to 29 are nine more numbers.
        /// </summary>
        private bool AnalyseGetChlAllMeasureValue(string[] returnValue, out AllMeasureValueItem result)
        {
            result = new AllMeasureValueItem();
            string[] items = returnValue[0].Split(',');
            // At least 30 fields are needed so that index 29 exists. With fewer, the method
            // returns false together with an empty result object, not null.
            if (items.Length >= 30)
            {
                bool isParse = true;
                result.EXTElectricSignalValue = ParseToDoubleAll(items[0], ref isParse);
                result.EXTElectricSignalOriginalValue = ParseToDoubleAll(items[1], ref isParse);
                result.EXTCoolJunctionElectricSignalValue = ParseToDoubleAll(items[2], ref isParse);
                result.EXTCoolJunctionElectricSignalOriginalValue = ParseToDoubleAll(items[3], ref isParse);
                result.Ch1ElectricSignalValue = ParseToDoubleAll(items[4], ref isParse);
                result.Ch1ElectricSignalOriginalValue = ParseToDoubleAll(items[5], ref isParse);
                result.Ch1CoolJunctionElectricSignalValue = ParseToDoubleAll(items[6], ref isParse);
                result.Ch1CoolJunctionElectricSignalOriginalValue = ParseToDoubleAll(items[7], ref isParse);
                result.Ch2ElectricSignalValue = ParseToDoubleAll(items[8], ref isParse);
                result.Ch2ElectricSignalOriginalValue = ParseToDoubleAll(items[9], ref isParse);
                result.Ch2CoolJunctionElectricSignalValue = ParseToDoubleAll(items[10], ref isParse);
                result.Ch2CoolJunctionElectricSignalOriginalValue = ParseToDoubleAll(items[11], ref isParse);
                result.Ch3ElectricSignalValue = ParseToDoubleAll(items[12], ref isParse);
                result.Ch3ElectricSignalOriginalValue = ParseToDoubleAll(items[13], ref isParse);
                result.Ch3CoolJunctionElectricSignalValue = ParseToDoubleAll(items[14], ref isParse);
                result.Ch3CoolJunctionElectricSignalOriginalValue = ParseToDoubleAll(items[15], ref isParse);
                result.Ch4ElectricSignalValue = ParseToDoubleAll(items[16], ref isParse);
                result.Ch4ElectricSignalOriginalValue = ParseToDoubleAll(items[17], ref isParse);
                result.Ch4CoolJunctionElectricSignalValue = ParseToDoubleAll(items[18], ref isParse);
                result.Ch4CoolJunctionElectricSignalOriginalValue = ParseToDoubleAll(items[19], ref isParse);
                // The exception text is passed unchanged to ElectricException and plays no part in
                // isParse.
                result.Exception = new ElectricException(items[20]);
                result.Total24V = ParseToDoubleAll(items[21], ref isParse);
                result.TemPAD = ParseToDoubleAll(items[22], ref isParse);
                result.Ch2_24V = ParseToDoubleAll(items[23], ref isParse);
                result.Ch3_24V = ParseToDoubleAll(items[24], ref isParse);
                result.Positive205V = ParseToDoubleAll(items[25], ref isParse);
                result.Negative205V = ParseToDoubleAll(items[26], ref isParse);
                result.Positive5V = ParseToDoubleAll(items[27], ref isParse);
                result.Negative5V = ParseToDoubleAll(items[28], ref isParse);
                result.Total508V = ParseToDoubleAll(items[29], ref isParse);
                // isParse is true only if every numeric field parsed.
                return isParse;
            }
            else
                return false;
        }
        /// <summary>
        /// The new object assigned here is replaced by the out value from
        /// ValidAllChangelDataString. On failure the caller therefore receives null, whereas the
        /// other analysers here hand back an empty object.
        /// </summary>
        private bool AnalyzeGetAllChangelData(string[] returnValue, out AllElectricityData result)
        {
            result = new AllElectricityData();
            if (ValidAllChangelDataString(returnValue[0], out result))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Decodes the IDIRead reply. Field 0 is a raw state string, fields 1 to 8 are final and
        /// original pairs for Ch2 to Ch5, and fields 9 to 12 are the A and B cool-end pairs. Fields
        /// 13 to 16 are Ch1 and its cool end, 17 is a timestamp, 18 is the exception text and 19 to
        /// 27 are nine more numbers.
        /// </summary>
        private bool AnalyseGetAllMeasureRealValue(string[] returnValue, out AllMeasureRealValueItem result)
        {
            result = new AllMeasureRealValueItem();
            string[] items = returnValue[0].Split(',');
            // Requires 28 fields. State and Exception are not numeric, so they are left out of the
            // isParse check.
            if (items.Length >= 28)
            {
                bool isParse = true;
                result.State = items[0];
                result.Ch2FinalValue = ParseToDoubleAll(items[1], ref isParse);
                result.Ch2OriginalValue = ParseToDoubleAll(items[2], ref isParse);
                result.Ch3FinalValue = ParseToDoubleAll(items[3], ref isParse);
                result.Ch3OriginalValue = ParseToDoubleAll(items[4], ref isParse);
                result.Ch4FinalValue = ParseToDoubleAll(items[5], ref isParse);
                result.Ch4OriginalValue = ParseToDoubleAll(items[6], ref isParse);
                result.Ch5FinalValue = ParseToDoubleAll(items[7], ref isParse);
                result.Ch5OriginalValue = ParseToDoubleAll(items[8], ref isParse);
                result.ChACoolEndFinalValue = ParseToDoubleAll(items[9], ref isParse);
                result.ChACoolEndOriginalValue = ParseToDoubleAll(items[10], ref isParse);
                result.ChBCoolEndFinalValue = ParseToDoubleAll(items[11], ref isParse);
                result.ChBCoolEndOriginalValue = ParseToDoubleAll(items[12], ref isParse);
                result.Ch1FinalValue = ParseToDoubleAll(items[13], ref isParse);
                result.Ch1OriginalValue = ParseToDoubleAll(items[14], ref isParse);
                result.Ch1CoolEndFinalValue = ParseToDoubleAll(items[15], ref isParse);
                result.Ch1CoolEndOriginalValue = ParseToDoubleAll(items[16], ref isParse);
                result.Ch1SampleTimestampValue = ParseToDoubleAll(items[17], ref isParse);
                result.Exception = new ElectricException(items[18]);
                result.PlankTemP = ParseToDoubleAll(items[19], ref isParse);
                result.Total24V = ParseToDoubleAll(items[20], ref isParse);
                result.Ch2_24V = ParseToDoubleAll(items[21], ref isParse);
                result.Ch3_24V = ParseToDoubleAll(items[22], ref isParse);
                result.Positive205V = ParseToDoubleAll(items[23], ref isParse);
                result.Negative205V = ParseToDoubleAll(items[24], ref isParse);
                result.Positive5V = ParseToDoubleAll(items[25], ref isParse);
                result.Negative5V = ParseToDoubleAll(items[26], ref isParse);
                result.Total508V = ParseToDoubleAll(items[27], ref isParse);
                // The call succeeds only if every numeric field parsed.
                return isParse;
            }
            else
                return false;
        }
        /// <summary>
        /// Decodes the CONTrol? reply. pv is null only when fewer than seven fields arrive;
        /// otherwise a new object is returned with true.
        /// </summary>
        private bool AnalyseGetPRValue_Control(string[] returnValue, out TemperatureControllerProcessValue pv)
        {
            pv = null;
            string[] items = returnValue[0].Split(',');
            //unit, PV, State, Pheating, Pex, StatePV, isArrivedSetPoint
            if (items.Length >= 7)
            {
                Unit unit = Selbera.Domain.Thermology.TemperatureUnit.unknown;
                pv = new TemperatureControllerProcessValue();
                // An unrecognised unit id skips all field parsing but still returns true with an
                // empty pv, so a true return does not by itself mean the fields were read.
                if (GetUnitByID(items[0], out unit))
                {
                    double dValue;
                    if (iAnalyzer.ICStringToDouble(items[1], out dValue))
                    {
                        pv.MeasureTemperature = new Temperature(dValue, unit);
                    }
                    ControllingTemperatureState cstState;
                    // Enum.TryParse accepts either a member name or a numeric string. On failure,
                    // ControlState keeps its default.
                    if (Enum.TryParse<ControllingTemperatureState>(items[2], out cstState))
                    {
                        pv.ControlState = cstState;
                    }
                    if (iAnalyzer.ICStringToDouble(items[3], out dValue))
                    {
                        pv.HeatingPower = dValue;
                    }
                    if (iAnalyzer.ICStringToDouble(items[4], out dValue))
                    {
                        pv.FanPower = dValue;
                    }
                    // Only the exact text "1" counts as true, so "1.0" or " 1" both give false.
                    pv.IsStable = items[5].Equals("1");
                    pv.IsArrivedSetPoint = items[6].Equals("1");
                }
                return true;
            }
            return false;
        }

    }
}
