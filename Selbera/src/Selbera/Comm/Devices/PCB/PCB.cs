/*
 * Controls and reads a PCB-type instrument controller by building SCPI-style text commands,
 * sending them through the inherited OnExecute or OnExecuteCheckError calls, and turning the
 * comma- or semicolon-separated reply into typed values. The parsing is done by small delegates
 * that fill an out value and report success as a bool. Many single-value getters send the same
 * DIAGnostic:CONTroller:RUNinfo? query with a 0, 1 or 2 argument and pick one field by position,
 * so each such call is its own round trip. GetControllerRunInfo, by contrast, decodes the whole
 * mode 2 reply at once. Most output setters funnel into SetControllerManualControl, whose six
 * positional slots carry the heater, stirrer, blower, fan and compressor levels. Static VID and
 * PID values, shared by every instance, select which USB devices the discovery method lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Globalization;
using System.IO.Ports;
using Selbera.Comm.Core;
using Selbera.IO.USB;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Data.PCB;

namespace Selbera.Comm.Devices.PCB
{
    /// <summary>
    /// Serializable subclass of PCBBase; its constructors have empty bodies and only forward their
    /// connection arguments to the base, and the class adds command wrappers on top of the
    /// inherited transport.
    /// </summary>
    [Serializable]
    public class PCB : PCBBase
    {
        /// <summary>
        /// Identifiers handed to USBDevice.Find by GetAllOnlineUSBDevices; because they are static,
        /// a change through the VID or PID setter affects every instance and every later discovery
        /// call.
        /// </summary>
        private static int _vid = 0x2E19;
        private static int _pid = 0x518B;

        /// <summary>
        /// Declared with new, so it hides rather than overrides the base member: PCBBase.VID still
        /// names the base value, while PCB.VID reads and writes _vid.
        /// </summary>
        public static new int VID
        {
            get
            {
                return PCB._vid;
            }
            set
            {
                PCB._vid = value;
            }
        }

        /// <summary>
        /// Same hiding rule as VID; PCB.PID reads and writes _pid, which GetAllOnlineUSBDevices
        /// passes to USBDevice.Find.
        /// </summary>
        public static new int PID
        {
            get
            {
                return PCB._pid;
            }
            set
            {
                PCB._pid = value;
            }
        }
        /// <summary>
        /// 通过USB方式获取
        /// </summary>       
        public static List<DeviceProperties> GetAllOnlineUSBDevices()
        {
            // A fresh empty list is handed to USBDevice.Find by ref together with the current
            // static _vid and _pid, and whatever list that call leaves in the variable is
            // returned.
            List<DeviceProperties> deviceList = new List<DeviceProperties>();
            USBDevice.Find(_vid, _pid, ref deviceList);
            return deviceList;
        }
        #region Construct
        /// <summary>
        /// 构造一个网络方式的实例对象
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口 一般是8080</param>
        /// <param name="isConnectionOriented">是否是面向连接的协议，如果是TCP则面向连接，如果是UDP则为非面向连接 默认 true</param>
        public PCB(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        { }
        /// <summary>
        /// 构造一个网络方式的实例对象
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口 一般是8080</param>
        public PCB(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        { }

        /// <summary>
        /// Serial-port variant: every line parameter is forwarded unchanged to the base
        /// constructor.
        /// </summary>
        public PCB(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        { }

        /// <summary>
        /// Serial-port variant that passes only the port name, leaving the remaining line settings
        /// to the base class.
        /// </summary>
        public PCB(string serialPortName)
            : base(serialPortName)
        { }

        /// <summary>
        /// USB variant: vid and pid here are per-instance arguments passed to the base and do not
        /// change the static VID and PID used for discovery.
        /// </summary>
        public PCB(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        { }

        /// <summary>
        /// The settings object is forwarded unchanged to the base constructor.
        /// </summary>
        public PCB(CommSettings settings)
            : base(settings)
        { }

        /// <summary>
        /// 构造一个通讯接口<see cref="ICommClient"/>是实例对象.
        /// </summary>
        /// <param name="commInstance">该实例创建好连接</param>
        public PCB(ICommClient commInstance)
            : base(commInstance)
        { }

        /// <summary>
        /// Runs the base defaults first, so the Name assigned afterwards replaces whatever name the
        /// base set.
        /// </summary>
        protected override void ConstructDefaultInfo()
        {
            base.ConstructDefaultInfo();
            base.Name = "PCB";
        }
        #endregion

        #region SCPI Command
        /// <summary>
        /// 检测是否存在。
        /// 1、发送：*IDN?<CR>
        /// 2、接收：selbera,PCB,0020,1.0.0.1<LF>
        /// 3、验证：接收到的值有PCB
        /// </summary>
        /// <returns></returns>     
        public override bool IsExist()
        {
            // Identification rests on the inherited GetVersion reply: a failed query and a reply
            // without the PCB marker both give false.
            iResponse<string> result = this.GetVersion();
            if (result.IsCorrect)
            {
                if (isPCB(result.Result))
                {
                    return true;
                }
            }
            return false;
        }

        private bool isPCB(string versionPrefix)
        {
            if (versionPrefix.ToUpper().Contains("PCB"))
                return true;
            return false;
        }

        /// <summary>
        /// 1.定义电量单位类型 发送：SENSe:ELECtricity:CHITem<x>?<CR> (CH1对应的是1，CH2对应的是2，EXT增加了一组，对应的是3)
        /// 2.<x>取值：1~3
        /// 3.命令用途：1-2号值点为操作传感器系统，点击即可执行；3号为电源系统，点击CH3后开启关闭输出成功后方可执行此命令切换CH3单位。
        /// </summary>
        /// <param name="channelCode">通道类型</param>
        /// <param name="itemType">单位类型</param>
        public iResponse SetElectricityItemType(ChannelEnum channelCode, ElectricityItemType itemType)
        {
            // The enum's integer value becomes the channel suffix and the item type is sent by its
            // enum member name, so a channel value of 2 gives SENSe:ELECtricity:CHITem2 followed
            // by a space and that name.
            string commText = "SENSe:ELECtricity:CHITem" + ((int)channelCode).ToString()
                + " " + itemType.ToString();

            return OnExecuteCheckError(commText);
        }

        /// <summary>
        /// Thin wrapper around DataConverter.ICStringToDouble that exposes its success flag through
        /// IsParse; the double.MinValue start value is replaced by whatever the converter writes to
        /// its out argument.
        /// </summary>
        private double ParseToDouble(string icStr, out bool IsParse)
        {
            IsParse = false;
            double result = double.MinValue;
            IsParse = DataConverter.ICStringToDouble(icStr, out result);
            return result;
        }

        /// <summary>
        /// 1.发送：MEASure:AEINfo?<CR>
        /// 2.接收：:MEASure:AEINfo:EXTE<2-5>,<x>,<y>,<z>;:MEASure:AEINfo:CH<x>,<y>,<z>;:MEASure:AEINfo:EXCH,<x>,<y>,<z>,<…>,<>,<>,<>;:SYST:EXCT,<xxxxx>;
        /// 3.命令用途：获取硬件所有的测量信息
        /// </summary>
        /// <returns>Returns the AllMeasureValueItem</returns>
        public iResponse<AllMeasureValueItem> GetAllMeasureValue()
        {
            // Asks for every measurement in one query; the parse delegate reads only the first
            // reply line.
            string commText = "MEASure:AEINfo?";
            return OnExecute<AllMeasureValueItem>(delegate(string[] returnValue, out AllMeasureValueItem result)
            {
                result = new AllMeasureValueItem();
                // The first reply line is split on commas only, so values are addressed purely by
                // position: 0 to 3 belong to EXT, 4 to 19 to channels 1 to 4 in groups of four, 20
                // is the exception text and 21 to 29 are supply and board values.
                string[] strArray = returnValue[0].Split(',');
                // Thirty fields are needed because index 29 is the highest one read; a shorter
                // reply returns false, with an empty AllMeasureValueItem still assigned to result.
                if (strArray.Length >= 30)
                {
                    bool IsParse = true;
                    // Each group of four is ordered as signal value, original signal value,
                    // cold-junction value and original cold-junction value.
                    result.EXTElectricSignalValue = ParseToDouble(strArray[0], out IsParse);
                    result.EXTElectricSignalOriginalValue = ParseToDouble(strArray[1], out IsParse);
                    result.EXTCoolJunctionElectricSignalValue = ParseToDouble(strArray[2], out IsParse);
                    result.EXTCoolJunctionElectricSignalOriginalValue = ParseToDouble(strArray[3], out IsParse);

                    result.Ch1ElectricSignalValue = ParseToDouble(strArray[4], out IsParse);
                    result.Ch1ElectricSignalOriginalValue = ParseToDouble(strArray[5], out IsParse);
                    result.Ch1CoolJunctionElectricSignalValue = ParseToDouble(strArray[6], out IsParse);
                    result.Ch1CoolJunctionElectricSignalOriginalValue = ParseToDouble(strArray[7], out IsParse);

                    result.Ch2ElectricSignalValue = ParseToDouble(strArray[8], out IsParse);
                    result.Ch2ElectricSignalOriginalValue = ParseToDouble(strArray[9], out IsParse);
                    result.Ch2CoolJunctionElectricSignalValue = ParseToDouble(strArray[10], out IsParse);
                    result.Ch2CoolJunctionElectricSignalOriginalValue = ParseToDouble(strArray[11], out IsParse);

                    result.Ch3ElectricSignalValue = ParseToDouble(strArray[12], out IsParse);
                    result.Ch3ElectricSignalOriginalValue = ParseToDouble(strArray[13], out IsParse);
                    result.Ch3CoolJunctionElectricSignalValue = ParseToDouble(strArray[14], out IsParse);
                    result.Ch3CoolJunctionElectricSignalOriginalValue = ParseToDouble(strArray[15], out IsParse);

                    result.Ch4ElectricSignalValue = ParseToDouble(strArray[16], out IsParse);
                    result.Ch4ElectricSignalOriginalValue = ParseToDouble(strArray[17], out IsParse);
                    result.Ch4CoolJunctionElectricSignalValue = ParseToDouble(strArray[18], out IsParse);
                    result.Ch4CoolJunctionElectricSignalOriginalValue = ParseToDouble(strArray[19], out IsParse);

                    // Field 20 is handed as raw text to the ElectricException constructor rather
                    // than parsed as a number.
                    result.Exception = new ElectricException(strArray[20]);

                    // Fields 21 to 29 map in order to Total24V, TemPAD, Ch2_24V, Ch3_24V,
                    // Positive205V, Negative205V, Positive5V, Negative5V and Total508V.
                    result.Total24V = ParseToDouble(strArray[21], out IsParse);
                    result.TemPAD = ParseToDouble(strArray[22], out IsParse);
                    result.Ch2_24V = ParseToDouble(strArray[23], out IsParse);
                    result.Ch3_24V = ParseToDouble(strArray[24], out IsParse);
                    result.Positive205V = ParseToDouble(strArray[25], out IsParse);
                    result.Negative205V = ParseToDouble(strArray[26], out IsParse);
                    result.Positive5V = ParseToDouble(strArray[27], out IsParse);
                    result.Negative5V = ParseToDouble(strArray[28], out IsParse);
                    result.Total508V = ParseToDouble(strArray[29], out IsParse);

                    // The value returned is the IsParse left by the last ParseToDouble call, the
                    // one for field 29.
                    return IsParse;
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 1.定义电量单位类型 SENSe:ELECtricity:CHITems<x>,<x>,<x>,<x> (EXT增加了一组，对应的是4-其中可定义3加热+1制冷，总共四组单位)
        /// 2.<x>取值：1~11
        /// 3.命令用途：1-3号值点为操作传感器系统，点击即可执行；4为制冷系统，硬件控制器内部定义的模式为单一(不能是混合制冷)。
        /// </summary>
        /// <param name="itemTypeCH1">CH1电量单位类型</param>
        /// <param name="itemTypeCH2">CH2电量单位类型</param>
        /// <param name="itemTypeCH3">CH3电量单位类型</param>
        /// <param name="itemTypeCH4">CH4电量单位类型</param>
        public iResponse SetElectricityItemTypes(ElectricityItemType itemTypeCH1, ElectricityItemType itemTypeCH2, ElectricityItemType itemTypeCH3, ElectricityItemType itemTypeCH4)
        {
            // The four item types are inserted by their enum names in channel order CH1 to CH4,
            // separated by commas with no spaces and preceded by a single space after the command.
            string commText = string.Format("SENSe:ELECtricity:CHITems {0},{1},{2},{3}", itemTypeCH1, itemTypeCH2, itemTypeCH3, itemTypeCH4);
            return OnExecuteCheckError(commText);
        }

        /// <summary>
        /// 1、发送： DIAGnostic:ELECtricity:IDIagnosis<x> (CH1对应的是1，CH2对应的是2)
        /// 2、<x>取值：1~4
        /// 3、命令用途：1-2号对应的是CH1、CH2 LED灯驱动(如果校准界面不需要，可提供类似的该命令来使能PCB LED驱动即可，注：3、4号是EXT)
        /// </summary>
        public iResponse SetGetIntoItemDiagnosed(CalibrationChannelCodeEnum channelCode)
        {
            // The CalibrationChannelCodeEnum integer value is appended after a space, so a member
            // whose value is 1 produces DIAGnostic:ELECtricity:IDIagnosis 1.
            string commText = "DIAGnostic:ELECtricity:IDIagnosis " + ((int)channelCode).ToString();
            return OnExecuteCheckError(commText);
        }

        /// <summary>
        /// 1、发送： DIAGnostic:ELECtricity:IDIagnosis 255 <CR>
        /// 2、<x>取值：1~4
        /// 3、命令用途：1-2号对应的是CH1、CH2 LED灯驱动(如果校准界面不需要，可提供类似的该命令来使能PCB LED驱动即可，注：3、4号是EXT)
        /// </summary>
        public iResponse SetEndItemDiagnosed()
        {
            // Sends the fixed argument 255 on the same command that SetGetIntoItemDiagnosed sends
            // with a channel number.
            string commText = "DIAGnostic:ELECtricity:IDIagnosis " + 255.ToString();
            return OnExecuteCheckError(commText);
        }
        /// <summary>
        /// 1、发送：DIAGnostic:ELECtricity:IDIRead?<CR>
        /// 2、接收：X,State,P2:FV:OV:CH:P3:FV:OV:CH:P4:FV:OV:CH:CR:FV:OV:CH, PR: FV:OV:CH,PilT:E:CE,: xx當前狀態 : xx取值 : 10~1000，採樣數 ;xx :實際值,xx :實時值;xx :實際值 ,xx:實時值 ;xxx :通道值,xx :實際值,註:PV可能為 nan ' xxx :時間
        /// 3、命令用途：主要是查询仪器传感器端的10毫秒同步值（实际采集AD值，一般百度十毫秒去取值，如果桌面端未跳转前需要取最新值（错误信息，电压VV等用默认即可），由于中位机目前已支持PV+5软件同样支持一起跳转），补偿功能是否开启。
        /// </summary>
        /// <returns></returns>
        public iResponse<AllMeasureRealValueItem> GetAllMeasureRealValue()
        {
            // Reads the real-time diagnostic values; only the first reply line is parsed.
            string commText = "DIAGnostic:ELECtricity:IDIRead?";

            return this.OnExecute<AllMeasureRealValueItem>(delegate(string[] returnValue, out AllMeasureRealValueItem result)
            {
                result = new AllMeasureRealValueItem();
                // Comma split with position 0 as the state text and the rest as final/original
                // pairs: 1 to 8 for channels 2 to 5, 9 to 12 for cold ends A and B, 13 to 16 for
                // channel 1 and its cold end.
                string[] channelData = returnValue[0].Split(',');
                // Twenty-eight fields cover the highest index read, 27; anything shorter returns
                // false with an empty result object.
                if (channelData.Length >= 28)
                {
                    bool IsParse = true;
                    // The state field is kept as text without any check.
                    result.State = channelData[0];

                    result.Ch2FinalValue = ParseToDouble(channelData[1], out IsParse);
                    result.Ch2OriginalValue = ParseToDouble(channelData[2], out IsParse);

                    result.Ch3FinalValue = ParseToDouble(channelData[3], out IsParse);
                    result.Ch3OriginalValue = ParseToDouble(channelData[4], out IsParse);

                    result.Ch4FinalValue = ParseToDouble(channelData[5], out IsParse);
                    result.Ch4OriginalValue = ParseToDouble(channelData[6], out IsParse);

                    result.Ch5FinalValue = ParseToDouble(channelData[7], out IsParse);
                    result.Ch5OriginalValue = ParseToDouble(channelData[8], out IsParse);

                    // Fields 9 to 12 hold the A and B cold-end pairs, each as final value then
                    // original value.
                    result.ChACoolEndFinalValue = ParseToDouble(channelData[9], out IsParse);
                    result.ChACoolEndOriginalValue = ParseToDouble(channelData[10], out IsParse);

                    result.ChBCoolEndFinalValue = ParseToDouble(channelData[11], out IsParse);
                    result.ChBCoolEndOriginalValue = ParseToDouble(channelData[12], out IsParse);

                    // Channel 1 comes after the other channels in this reply, whereas in the
                    // GetAllMeasureValue reply it follows the EXT group.
                    result.Ch1FinalValue = ParseToDouble(channelData[13], out IsParse);
                    result.Ch1OriginalValue = ParseToDouble(channelData[14], out IsParse);

                    result.Ch1CoolEndFinalValue = ParseToDouble(channelData[15], out IsParse);
                    result.Ch1CoolEndOriginalValue = ParseToDouble(channelData[16], out IsParse);

                    // Field 17 goes through the same numeric parser as the measurements and is
                    // stored as a double.
                    result.Ch1SampleTimestampValue = ParseToDouble(channelData[17], out IsParse);

                    // Field 18 is passed as raw text to ElectricException, the same way field 20
                    // is in GetAllMeasureValue.
                    result.Exception = new ElectricException(channelData[18]);

                    // Fields 19 to 27 hold the board temperature and supply readings; unlike the
                    // tail of the GetAllMeasureValue reply, the temperature comes before Total24V
                    // here.
                    result.PlankTemP = ParseToDouble(channelData[19], out IsParse);
                    result.Total24V = ParseToDouble(channelData[20], out IsParse);
                    result.Ch2_24V = ParseToDouble(channelData[21], out IsParse);
                    result.Ch3_24V = ParseToDouble(channelData[22], out IsParse);


                    result.Positive205V = ParseToDouble(channelData[23], out IsParse);
                    result.Negative205V = ParseToDouble(channelData[24], out IsParse);
                    result.Positive5V = ParseToDouble(channelData[25], out IsParse);
                    result.Negative5V = ParseToDouble(channelData[26], out IsParse);
                    result.Total508V = ParseToDouble(channelData[27], out IsParse);

                    // As in GetAllMeasureValue, the success flag comes from the last ParseToDouble
                    // call, here the one for field 27.
                    return IsParse;
                }
                else
                    return false;
            }, commText);
        }

        /// <summary>
        /// 1.Code：SENSe:ELECtricity:TCCHannel:EXT “sensorName”,cjcType,correctedValue
        /// 2.命令用途：设置TC传感器参数。
        /// </summary>
        /// <returns>Return value</returns>
        public iResponse SetTCEXTProfile(TCSensorTypeList sensorName, CJCType cjcType, double correctedValue)
        {
            // The sensor is sent as its enum description in quotes, and the correction value uses
            // invariant-culture formatting.
            string commText = string.Format(CultureInfo.InvariantCulture, "SENSe:ELECtricity:TCCHannel:EXT \"{0}\",{1},{2}", sensorName.GetEnumDescription(), cjcType.ToString(), correctedValue);
            // The command is sent once; the read-back loop below runs only when that send came
            // back correct.
            iResponse result = this.OnExecuteCheckError(commText);
            if (result.IsCorrect)
            {
                // Up to three read-back rounds: each reads the stored profile, and if its sensor
                // name does not match, the set command is sent again and result is replaced by
                // that send's outcome.
                for (int i = 0; i < 3; i++)
                {
                    // GetTCEXTProfile yields the fourth semicolon segment of its reply, or an
                    // empty string when the reply had fewer than four segments.
                    string Profile = this.GetTCEXTProfile().Result;
                    string[] strA = Profile.Split(':');
                    // An empty or colon-free profile splits into a single element; that round is
                    // skipped without resending, yet it still uses up one of the three tries.
                    if (strA.Length < 2)
                        continue;
                    // The part after the first colon is compared, ignoring case, with the enum
                    // description that was sent; a match ends the loop and keeps the current
                    // result.
                    if (strA[1].ToUpper() == sensorName.GetEnumDescription().ToUpper())
                        break;
                    result = this.OnExecuteCheckError(commText);
                }
            }
            // The returned response is that of the most recent set command; the read-back
            // comparison itself does not change IsCorrect.
            return result;
        }

        /// <summary>
        /// 1.函数用途：获取仪器当前配置的TC类型传感器参数。
        /// </summary>
        /// <returns>
        /// 2.Code：SENSe:ELECtricity:TCCHannel:EXT:PARams?
        /// </returns>
        public iResponse<string> GetTCEXTProfile()
        {
            // Queries the stored EXT thermocouple profile; SetTCEXTProfile uses it to confirm its
            // write.
            string commText = "SENSe:ELECtricity:TCCHannel:EXT:PARams?";

            return this.OnExecute<string>(delegate(string[] returnValue, out string result)
            {
                result = String.Empty;
                // The reply is split on semicolons and only segment 3, the fourth one, is
                // returned, unparsed.
                string[] strArray = returnValue[0].Split(';');

                // Fewer than four segments leave result as an empty string and report failure.
                if (strArray.Length >= 4)
                {
                    bool IsParse = true;
                    result = strArray[3];
                    return IsParse;
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 1.Code：SENSe:ELECtricity:TCCHannel<x>“sensorName”,cjcType,correctedValue
        /// 2.<x>取值：：1、2      う 频道是指定用户操纵o传感器系统被配置成TC类型() 注：有修改时需查看此接口是否存在，不存在需执行上层重新拔出配置即可，如果通道变了需参考桌面端执行顺序
        /// 3.命令用途：设置TC传感器参数。
        /// </summary>
        /// <returns>Return value</returns>
        public iResponse SetTCProfile(int channel, TCSensorTypeList sensorName, CJCType cjcType, double correctedValue)
        {
            // Same layout as SetTCEXTProfile but with the channel number attached to TCCHannel and
            // no read-back; channel 1 gives SENSe:ELECtricity:TCCHannel1, a space and the quoted
            // sensor description, then cjcType by enum name and correctedValue in invariant
            // format.
            string commText = string.Format(CultureInfo.InvariantCulture, "SENSe:ELECtricity:TCCHannel{0} \"{1}\",{2},{3}", channel, sensorName.GetEnumDescription(), cjcType, correctedValue);
            return this.OnExecuteCheckError(commText);
        }

        /// <summary>
        /// 1.SOURce:TEMPerature:OPTions:COOLing <value-coding>
        /// <CR>-1:未知
        /// <CR>0:压缩机
        /// <CR>1:TEC
        /// <CR>2:风冷
        /// <CR>3:混合
        /// 2.命令用途：设置制冷控制方式
        /// </summary>
        /// <returns>Return value</returns>
        public iResponse SetCoolingControlMode(CoolingControlModeEnum coolingControlMode)
        {
            // The mode is sent as its integer value, so the enum values must line up with the
            // device codes listed in the summary.
            string commText = "SOURce:TEMPerature:OPTions:COOLing " + ((int)coolingControlMode).ToString();
            return this.OnExecuteCheckError(commText);
        }

        /// <summary>
        /// 1.Code：SOURce:TEMPerature:OPTions:COOLing?
        /// 2.接收：:ControlCool:Mode A:,<value-coding>
        /// 3.注释：制冷方式:
        /// <CR>-1:未知
        /// <CR>0:压缩机
        /// <CR>1:TEC
        /// 2:风冷
        /// 3:混合
        /// </summary>
        /// <returns>Return value</returns>
        public iResponse<CoolingControlModeEnum> GetCoolingControlMode()
        {
            // The whole first reply line is parsed as a single integer.
            string commText = "SOURce:TEMPerature:OPTions:COOLing?";
            return this.OnExecute<CoolingControlModeEnum>(delegate(string[] returnValue, out CoolingControlModeEnum result)
            {
                int iResult = 2;
                // int.TryParse with default settings accepts surrounding whitespace and a leading
                // sign, so a reply of -1 parses; text with any other characters around the number
                // fails.
                if (int.TryParse(returnValue[0], out iResult))
                {
                    // The cast accepts any integer, including values that no
                    // CoolingControlModeEnum member defines, so callers may receive an undefined
                    // enum value.
                    result = (CoolingControlModeEnum)iResult;
                    return true;
                }
                else
                {
                    // On parse failure the result is set to the Unkown member and the delegate
                    // reports false.
                    result = CoolingControlModeEnum.Unkown;
                    return false;
                }
            }, commText);
        }

        /// <summary>
        /// 1.Code：DIAGnostic:CONTroller:ROOMtemp?
        /// 2.命令用途：环境温度查询
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetControllerRoomTempValue()
        {
            // Room temperature query; only the first comma field is converted.
            string commText = "DIAGnostic:CONTroller:ROOMtemp?";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                // At least two fields are required before field 0 is parsed, so a single-value
                // reply counts as a failure even when it is numeric.
                if (strArray.Length >= 2)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[0], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 1.函数用途：设置内部控制器的手动值
        /// 2.Housekeeping Code：SENSe:CONTrol:STATus:MANual <x1>,<x2>,<x3>,<x4>,<x5>,<x6>
        /// </summary>
        /// <param name="extHeatingOutput">xl:ext加热输出模拟量0-1,因以前有ext，为兼容现有软件，此处保留ext</param>
        /// <param name="intHeatingOutput">x2:内部加热输出模拟量0-1 ,本质是CH2的加热通道</param>
        /// <param name="propellerSpeed">x3:搅拌转速模拟量0-1</param>
        /// <param name="blowerSpeed">x4:风机转速模拟量O-1</param>
        /// <param name="fanSpeed">x5:风扇转速模拟量0-1</param>
        /// <param name="compressorFrequency">:x6:压缩机频率模拟量n-1 (可为空)</param>
        /// <returns></returns>
        public iResponse SetControllerManualControl(double extHeatingOutput, double intHeatingOutput, double propellerSpeed, double blowerSpeed, double fanSpeed, double compressorFrequency = 0)
        {
            // Each double is formatted with the invariant culture by string.Format, so the
            // decimal separator is always a point.
            string commText = string.Format(CultureInfo.InvariantCulture, "SENSe:CONTrol:STATus:MANual {0},{1},{2},{3},{4},{5}", extHeatingOutput, intHeatingOutput, propellerSpeed, blowerSpeed, fanSpeed, compressorFrequency);
            return this.OnExecuteCheckError(commText);
        }

        /// <summary>
        /// 阀门检查。执行后持续响约30秒，有执行一次获取一次，其间命令不必执行，由下位机自行检查完毕。
        /// </summary>
        /// <returns></returns> 
        public iResponse<string> GetAirValue()
        {
            // Returns the raw reply text from the plain OnExecute overload without parsing it.
            string commText = "DIAGnostic:CONTroller:AIRValvecheck?";
            return this.OnExecute(commText);
        }

        #region SCPIInterfaceRealized

        /// <summary>
        /// 控制器设置下加热器输出值
        /// </summary>
        /// <param name="value">0～1 之间</param>
        public override iResponse SetControllerLowerPower(double value)
        {
            // The lower heater goes in slot 1 of the manual-control command, the extHeatingOutput
            // position; the other five slots are sent as 0, so this call also commands zero for
            // every other output.
            return this.SetControllerManualControl(value, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// 控制器设置上加热器输出值
        /// </summary>
        /// <param name="value">0～1之间</param>
        public override iResponse SetControllerUpperPower(double value)
        {
            // Upper heater uses slot 2, the intHeatingOutput position, with zeros elsewhere; a
            // value of 0.25 yields MANual 0,0.25,0,0,0,0.
            return this.SetControllerManualControl(0, value, 0, 0, 0, 0);
        }

        /// <summary>
        /// 控制器设置中间加热器输出值
        /// </summary>
        /// <param name="value"></param>
        public iResponse SetControllerMiddlePower(double value)
        {
            // Middle heater uses slot 3, the propellerSpeed position, which SetMixingMotorPWM also
            // writes.
            return this.SetControllerManualControl(0, 0, value, 0, 0, 0);
        }

        /// <summary>
        /// 控制器设置风机加热器输出值
        /// </summary>
        /// <param name="value"></param>
        public override iResponse SetControllerFanOutputValue(double value)
        {
            // Slot 4, the blowerSpeed position, with the other outputs zeroed.
            return this.SetControllerManualControl(0, 0, 0, value, 0, 0);
        }

        /// <summary>
        /// 控制器设置风机开启输出值
        /// </summary>
        /// <param name="value"></param>
        public override iResponse SetControllerFanOpenValue(double value)
        {
            // Slot 5, the fanSpeed position, which SetControllerFanSpeed writes as well.
            return this.SetControllerManualControl(0, 0, 0, 0, value, 0);
        }


        /// <summary>
        /// 控制器设置风机转速
        /// </summary>
        /// <param name="speed">速度档位</param>
        public override iResponse SetControllerFanSpeed(FanSpeed speed)
        {
            // FullSpeed sends 1 and HalfSpeed sends 0.5 in slot 5, so HalfSpeed gives MANual
            // 0,0,0,0,0.5,0; any other FanSpeed value sends 0, leaving every slot at zero.
            if (speed == FanSpeed.FullSpeed)
                return this.SetControllerManualControl(0, 0, 0, 0, 1, 0);
            else if (speed == FanSpeed.HalfSpeed)
                return this.SetControllerManualControl(0, 0, 0, 0, 0.5, 0);
            else
                return this.SetControllerManualControl(0, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// 控制器获取运行参数（控制器通道运行情况信息查询）
        /// </summary>
        public override iResponse<ControllerRunInfo> GetControllerRunInfo()
        {
            // Mode 2 of the run-info query is decoded field by field into a ControllerRunInfo in
            // one round trip.
            string commText = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<ControllerRunInfo>(delegate(string[] returnValue, out ControllerRunInfo Result)
            {
                // Index map for mode 2: 0 tick counter, 1 control mode text, 2 measure
                // configuration text, 3 to 15 numeric readings, 16 error code text, 17 Tint0, 18
                // V, 19 I.
                string[] strArray = returnValue[0].Split(',');
                Result = new ControllerRunInfo();
                // More than 19 fields, that is at least 20, are needed because index 19 is read;
                // extra fields are ignored.
                if (strArray.Length > 19)
                {
                    double d;
                    // A field that fails to convert leaves its property at its default instead of
                    // failing the call, so true is returned once the length check passes.
                    if (iAnalyzer.ICStringToDouble(strArray[0], out d))
                    {
                        Result.TickCounter = d;
                    }
                    // Fields 1 and 2 are copied as text without checks.
                    Result.ControlMode = strArray[1];
                    Result.MeasureConfiguration = strArray[2];
                    if (iAnalyzer.ICStringToDouble(strArray[3], out d))
                    {
                        Result.Tint2 = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[4], out d))
                    {
                        Result.Tint1 = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[5], out d))
                    {
                        Result.Tex = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[6], out d))
                    {
                        Result.DTex = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[7], out d))
                    {
                        Result.DTex2 = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[8], out d))
                    {
                        Result.Tair = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[9], out d))
                    {
                        Result.Atmos = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[10], out d))
                    {
                        Result.OL = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[11], out d))
                    {
                        Result.OH = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[12], out d))
                    {
                        Result.OH2 = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[13], out d))
                    {
                        Result.OF = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[14], out d))
                    {
                        Result.OM = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[15], out d))
                    {
                        Result.RPM = d;
                    }
                    // Field 16 is kept as raw error-code text.
                    Result.ErrorCode = strArray[16];
                    if (iAnalyzer.ICStringToDouble(strArray[17], out d))
                    {
                        Result.Tint0 = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[18], out d))
                    {
                        Result.V = d;
                    }
                    if (iAnalyzer.ICStringToDouble(strArray[19], out d))
                    {
                        Result.I = d;
                    }
                    return true;
                }
                else
                    return false;
            }, commText);
        }
        /// <summary>
        /// 控制器获取下层加热器输出值
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerLowerPower()
        {
            // Each mode 0 run-info getter sends its own query and picks one field, so calling
            // several of them costs several round trips and the values may come from different
            // moments. Here field 10 is the lower heater output.
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                // The first reply line is split on commas, and the field position is the only link
                // to the quantity.
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                // Each mode 0 getter requires at least 16 fields whichever index it reads; a
                // shorter reply returns false with Result left at 0.
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[10], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取上层加热器输出值
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerUpperPower()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    // Field 11 carries the upper heater output, the neighbour of the lower
                    // heater's field 10.
                    if (iAnalyzer.ICStringToDouble(strArray[11], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Reads field 12 of the mode 0 reply, the position after the upper heater output;
        /// GetCoolingFanSpeed reads the same field.
        /// </summary>
        public iResponse<double> GetControllerMiddlePower()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[12], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取风机开启输出值
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerFanOpenValue()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    // Field 14 of mode 0, the same field GetControllerFanSpeed returns.
                    if (iAnalyzer.ICStringToDouble(strArray[14], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取风机加热器输出值
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerFanOutputValue()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    // Field 13 of mode 0, the same field GetMixingMotorSpeed returns.
                    if (iAnalyzer.ICStringToDouble(strArray[13], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取风机转速
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerFanSpeed()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    // Field 14 of mode 0, shared with GetControllerFanOpenValue, so both calls
                    // report the same number.
                    if (iAnalyzer.ICStringToDouble(strArray[14], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 6 of the mode 0 reply, shared with GetSoakingPlateTemperature.
        /// </summary>
        public iResponse<double> GetControllErexternalTemperatureDifference1()
        {

            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[6], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 7 of the mode 0 reply, next to the field 6 read by
        /// GetControllErexternalTemperatureDifference1.
        /// </summary>
        public iResponse<double> GetControllerExternalTemperatureDifference2()
        {

            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[7], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取修正后的温度
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerRevisedTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    // Field 3 of mode 0, also returned by GetInnerTemperature.
                    if (iAnalyzer.ICStringToDouble(strArray[3], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取传感器温度
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerSensorTemperature()
        {
            // Mode 2 query; field 17 is the same position GetControllerRunInfo stores as Tint0,
            // and at least 20 fields are required.
            string commText = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 20)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[17], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取大气压值
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerAtmos()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    // Atmospheric pressure is taken from field 9 of the mode 0 reply.
                    if (iAnalyzer.ICStringToDouble(strArray[9], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取交流电压
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerAlternatingVoltage()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 20)
                {
                    // Field 18 of mode 2, the position GetControllerRunInfo stores as V.
                    if (iAnalyzer.ICStringToDouble(strArray[18], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器获取功率电流
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetControllerPowerCurrent()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 2";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 20)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[19], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Mode 1 of the run-info query carries board-level readings; field 16 is returned here,
        /// and at least 22 fields are required.
        /// </summary>
        public override iResponse<double> GetControllerPCBTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[16], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 17 of the mode 1 reply, under the same 22-field minimum.
        /// </summary>
        public override iResponse<double> GetController12V()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[17], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 18 of the mode 1 reply, under the 22-field minimum.
        /// </summary>
        public iResponse<double> GetController3_3V()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[18], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 19 of the mode 1 reply, under the 22-field minimum.
        /// </summary>
        public override iResponse<double> GetController5V()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[19], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 20 of the mode 1 reply, under the 22-field minimum.
        /// </summary>
        public override iResponse<double> GetController24V()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[20], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 21 of mode 1, the highest index the shared 22-field minimum covers.
        /// </summary>
        public iResponse<double> GetControllerAC()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 22)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[21], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 22 of mode 1; this getter raises its minimum to 23 fields so that index 22 exists.
        /// </summary>
        public iResponse<double> GetCurrentSourceCurrent()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 23)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[22], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 23 of mode 1 with a 24-field minimum, one more than the index read.
        /// </summary>
        public iResponse<double> GetMCUTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 24)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[23], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 7 of the mode 1 reply; unlike most mode 1 getters it asks for only 16 fields,
        /// which is enough for index 7.
        /// </summary>
        public iResponse<double> GetMixingCoolingFanSpeed()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[7], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Sends the PWM value in slot 3 of the manual-control command, the same slot
        /// SetControllerMiddlePower writes, with the rest zeroed.
        /// </summary>
        public iResponse SetMixingMotorPWM(double value)
        {
            return SetControllerManualControl(0, 0, value, 0, 0, 0);
        }

        /// <summary>
        /// Field 13 of the mode 0 reply, shared with GetControllerFanOutputValue.
        /// </summary>
        public iResponse<double> GetMixingMotorSpeed()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[13], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 3 of the mode 0 reply, the same value GetControllerRevisedTemperature returns.
        /// </summary>
        public iResponse<double> GetInnerTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[3], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 4 of the mode 0 reply, under the 16-field minimum.
        /// </summary>
        public iResponse<double> GetCompressorOutletTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[4], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 8 of the mode 0 reply, under the 16-field minimum.
        /// </summary>
        public iResponse<double> GetAirInletTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[8], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 5 of the mode 0 reply, under the 16-field minimum.
        /// </summary>
        public iResponse<double> GetKThermocoupleTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[5], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Field 6 of the mode 0 reply, also read by GetControllErexternalTemperatureDifference1.
        /// </summary>
        public iResponse<double> GetSoakingPlateTemperature()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[6], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// Writes slot 2, the same slot SetControllerUpperPower uses, with zeros elsewhere.
        /// </summary>
        public iResponse SetInnerHeatingPower(double value)
        {
            return SetControllerManualControl(0, value, 0, 0, 0, 0);
        }

        /// <summary>
        /// Writes slot 1, the same slot SetControllerLowerPower uses, with zeros elsewhere.
        /// </summary>
        public iResponse SetSoakingPlateHeatingPower(double value)
        {
            return SetControllerManualControl(value, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Field 12 of the mode 0 reply, shared with GetControllerMiddlePower.
        /// </summary>
        public iResponse<double> GetCoolingFanSpeed()
        {
            string commText = "DIAGnostic:CONTroller:RUNinfo? 0";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 16)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[12], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 铁电存储写入接口
        /// value:铁电值的16进制数值
        /// </summary>
        /// <returns></returns>
        public iResponse SendToFerroelectric(byte value)
        {
            // The byte is formatted as two lower-case hex digits inside quotes, so 10 is sent as
            // "0a" and 255 as "ff"; the HEX,12 prefix is fixed and matches the one
            // ReadDataFromFerroelectric sends.
            string commText = string.Format("DIAGnostic:CONTroller:FRAM HEX,12,\"{0}\"", string.Format("{0:x2}", value));
            return OnExecuteCheckError(commText);
        }

        /// <summary>
        /// 铁电存储读取接口
        /// </summary>
        /// <returns></returns>
        public iResponse<string> ReadDataFromFerroelectric()
        {
            // Reads back with the same HEX,12 arguments the writer uses, plus a trailing 1.
            string commText = "DIAGnostic:CONTroller:FRAM? HEX,12,1";

            return this.OnExecute<string>(delegate(string[] returnValue, out string Result)
            {
                // The first reply line is returned verbatim; no hex decoding happens here, and an
                // empty reply array gives an empty string and false.
                if (returnValue.Length > 0)
                {
                    Result = returnValue[0];
                    return true;
                }
                else
                {
                    Result = string.Empty;
                    return false;
                }
            }, commText);
        }

        /// <summary>
        /// 控制器获取控温温度滑速
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetControlTemperatureSlew()
        {
            // Field 24 of the mode 1 reply; its 25-field minimum is the highest among the mode 1
            // getters.
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            return this.OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                string[] strArray = returnValue[0].Split(',');
                Result = 0;
                if (strArray.Length >= 25)
                {
                    if (iAnalyzer.ICStringToDouble(strArray[24], out Result))
                    {
                        return true;
                    }
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 解析各通道电量数据：CH1、CH2、EXT及其他电压信息
        /// </summary>
        /// <param name="str"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        protected override bool ValidAllChangelDataString(string str, out AllElectricityData result)
        {
            // result stays null unless the string has at least four semicolon segments, and the
            // method then returns false.
            result = null;

            if (!string.IsNullOrEmpty(str))
            {
                // Segment layout: 0 is CH1, 1 is CH2, 2 is EXT, and 3 holds the error code and
                // supply values; each segment is split further on commas.
                string[] elecEleArray = str.Split(';');

                if (elecEleArray.Length >= 4)
                {
                    result = new AllElectricityData();
                    result.CH1 = new ChannelData();
                    result.CH2 = new ChannelData();
                    result.EXT = new ChannelData();

                    // CH1 and CH2 share one layout, so they are walked in order with index
                    // tracking the matching segment; EXT has a different layout and is handled
                    // after the loop.
                    List<ChannelData> items = new List<ChannelData>();
                    items.Add(result.CH1);
                    items.Add(result.CH2);

                    int index = 0;
                    double doubleValue;

                    foreach (ChannelData item in items)
                    {
                        // Each channel segment must have at least seven comma fields or the
                        // indexing throws; in order they are PV unit id, PV, SV unit id, SV, TV,
                        // Extra1 and Extra2.
                        string[] element = elecEleArray[index].Split(',');

                        Unit unit;
                        // An unrecognised unit id falls back to Unit.unknown rather than failing
                        // the parse.
                        if (!GetUnitByID(element[0], out unit))
                        {
                            unit = Unit.unknown;
                        }
                        item.PVUnit = unit;

                        // A numeric field that does not convert leaves its property unchanged, so
                        // a partly unreadable segment still yields true.
                        if (iAnalyzer.ICStringToDouble(element[1], out doubleValue))
                        {
                            item.PV = doubleValue;
                        }

                        if (!GetUnitByID(element[2], out unit))
                        {
                            unit = Unit.unknown;
                        }
                        item.SVUnit = unit;

                        if (iAnalyzer.ICStringToDouble(element[3], out doubleValue))
                        {
                            item.SV = doubleValue;
                        }
                        if (iAnalyzer.ICStringToDouble(element[4], out doubleValue))
                        {
                            item.TV = doubleValue;
                        }
                        if (iAnalyzer.ICStringToDouble(element[5], out doubleValue))
                        {
                            item.Extra1 = doubleValue;
                        }
                        if (iAnalyzer.ICStringToDouble(element[6], out doubleValue))
                        {
                            item.Extra2 = doubleValue;
                        }

                        // After the two rounds index is 2, which is why the EXT segment below is
                        // read through index.
                        index++;
                    }

                    // In the EXT segment, field 0 is an on/off flag, field 1 is not read, field 2
                    // is the unit id, and fields 3 to 5 are PV, SV and TV.
                    string[] extArray = elecEleArray[index].Split(',');

                    // Convert.ToBoolean accepts True or False text in any letter case and throws
                    // FormatException for any other text.
                    if (Convert.ToBoolean(extArray[0]))
                    {
                        Unit extUnit;
                        if (!GetUnitByID(extArray[2], out extUnit))
                        {
                            extUnit = Unit.unknown;
                        }
                        result.EXT.PVUnit = extUnit;

                        double extValue;
                        if (iAnalyzer.ICStringToDouble(extArray[3], out extValue))
                        {
                            result.EXT.PV = extValue;
                        }
                        if (iAnalyzer.ICStringToDouble(extArray[4], out extValue))
                        {
                            result.EXT.SV = extValue;
                        }
                        // The EXT SV unit is set to ohms rather than read from the reply.
                        result.EXT.SVUnit = ResistanceUnit.Ohm;
                        if (iAnalyzer.ICStringToDouble(extArray[5], out extValue))
                        {
                            result.EXT.TV = extValue;
                        }
                    }
                    else
                    {
                        // A disabled EXT gets unknown units, and its numeric values keep their
                        // defaults.
                        result.EXT.PVUnit = Unit.unknown;
                        result.EXT.SVUnit = Unit.unknown;
                    }

                    // Segment 3 is indexed directly rather than through index, and it needs at
                    // least ten comma fields.
                    string[] otherValue = elecEleArray[3].Split(',');
                    // Field 0 is the error code as text; fields 1 to 9 map in order to
                    // Volt24Value, ADTemperature, CH124Value, CH224Value, Positive2P5Value,
                    // Negative2P5Value, Positive5Value, Negative5Value and Negative5P8Value.
                    result.ErrorCode = otherValue[0];

                    if (iAnalyzer.ICStringToDouble(otherValue[1], out doubleValue))
                    {
                        result.Volt24Value = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[2], out doubleValue))
                    {
                        result.ADTemperature = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[3], out doubleValue))
                    {
                        result.CH124Value = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[4], out doubleValue))
                    {
                        result.CH224Value = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[5], out doubleValue))
                    {
                        result.Positive2P5Value = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[6], out doubleValue))
                    {
                        result.Negative2P5Value = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[7], out doubleValue))
                    {
                        result.Positive5Value = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[8], out doubleValue))
                    {
                        result.Negative5Value = doubleValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherValue[9], out doubleValue))
                    {
                        result.Negative5P8Value = doubleValue;
                    }

                    // True once the segment count check passes, however many numeric fields
                    // converted.
                    return true;
                }
            }
            // A null or empty string, or fewer than four segments, ends here with result null.
            return false;
        }

        /// <summary>
        /// 控制器实现通道的控制状态及1秒传感器温度的接口
        /// </summary>
        /// <returns></returns>
        public override iResponse<TemperatureControllerProcessValue> GetCurrentControlData()
        {
            string commText = "MEASure:SCALar:CONTrol?";
            return this.OnExecute<TemperatureControllerProcessValue>(delegate(string[] returnValue, out TemperatureControllerProcessValue pv)
            {
                // pv stays null and false is returned when the reply has fewer than eight fields.
                pv = null;
                string[] strArray = returnValue[0].Split(',');
                // Field order: unit id, measured temperature, difference temperature, control
                // state, heating power, fan power, stable flag, set-point flag.
                if (strArray.Length >= 8)
                {
                    Unit unit = TemperatureUnit.unknown;
                    pv = new TemperatureControllerProcessValue();
                    // An unrecognised unit id still returns true, with a
                    // TemperatureControllerProcessValue whose properties are left as constructed.
                    if (GetUnitByID(strArray[0], out unit))
                    {
                        double doubValue;
                        if (iAnalyzer.ICStringToDouble(strArray[1], out doubValue))
                        {
                            // The unit from GetUnitByID is cast to TemperatureUnit and shared by
                            // both temperatures, so fields 1 and 2 are taken in the same unit.
                            pv.MeasureTemperature = new Temperature(doubValue, (TemperatureUnit)unit);
                        }
                        if (iAnalyzer.ICStringToDouble(strArray[2], out doubValue))
                        {
                            pv.DiffTemperature = new Temperature(doubValue, (TemperatureUnit)unit);
                        }
                        ControllingTemperatureState cstValue;
                        // Enum.TryParse accepts a member name or a number, so the state field may
                        // use either form; on failure ControlState keeps its default.
                        if (Enum.TryParse<ControllingTemperatureState>(strArray[3], out cstValue))
                        {
                            pv.ControlState = cstValue;
                        }
                        if (iAnalyzer.ICStringToDouble(strArray[4], out doubValue))
                        {
                            pv.HeatingPower = doubValue;
                        }
                        if (iAnalyzer.ICStringToDouble(strArray[5], out doubValue))
                        {
                            pv.FanPower = doubValue;
                        }
                        // Only the exact text 1 counts as true for the stable and arrived flags;
                        // 0, true or a 1 with spaces around it give false.
                        pv.IsStable = strArray[6].Equals("1");
                        pv.IsArrivedSetPoint = strArray[7].Equals("1");
                    }
                    return true;
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 获取当前的加热功率
        /// </summary>
        /// <returns></returns>
        public override iResponse<double> GetHeatingPower()
        {
            // Same query as GetCurrentControlData, reading just field 4, the heating power.
            string commText = "MEASure:SCALar:CONTrol?";
            return this.OnExecute<double>(delegate(string[] returnValue, out double result)
            {
                string[] strArray = returnValue[0].Split(',');
                // Seven fields are required here, against eight in GetCurrentControlData, though
                // only index 4 is read.
                if (strArray.Length >= 7)
                {
                    result = Convert.ToDouble(strArray[4]);
                    return true;
                }
                else
                {
                    result = 0;
                    return false;
                }
            }, commText);
        }
        /// <summary>
        /// 1.Code：SENSe:CONTrol:STATus:SEMiAuto
        /// <ICFORM: TargetTemperature>
        /// <ICFORM: DiffTemperature1>
        /// <ICFORM: DiffTemperature2>
        /// <ICFORM: SlewRate>
        /// </summary>
        /// <returns>
        /// 0: Error
        /// 1: OK
        /// </returns>
        public iResponse SetSemiAutomaticControlState(string TargetTemperature, string DiffTemperature1, string DiffTemperature2, string SlewRate)
        {
            // The four values are sent verbatim as the caller formatted them.
            string commText = string.Format("SENSe:CONTrol:STATus:SEMiAuto {0},{1},{2},{3}", TargetTemperature, DiffTemperature1, DiffTemperature2, SlewRate);
            return OnExecuteCheckError(commText);
        }

        /// <summary>
        /// 1.Code：SENSe:CONTrol:STATus:MANual
        /// <ICFORM: lowlevel>
        /// <ICFORM: highlevle>
        /// <ICFORM: middlelevel>
        /// <ICFORM: fanduty>
        /// <ICFORM: airvalue>
        /// </summary>
        /// <returns>
        /// OK
        /// </returns>
        public iResponse SetManualTemperatureControl(string lowlevel, string highlevle, string middlelevel, string fanduty, string airvalue)
        {
            // Five caller-formatted strings fill the MANual command, one slot fewer than
            // SetControllerManualControl sends; nothing is reformatted or checked here.
            string commText = string.Format("SENSe:CONTrol:STATus:MANual {0},{1},{2},{3},{4}", lowlevel, highlevle, middlelevel, fanduty, airvalue);
            return OnExecuteCheckError(commText);
        }
        #endregion



        public iResponse SetFanConfig(string Config)
        {
            // Config is appended after a single space exactly as given, so it must already be in
            // the device's parameter syntax.
            string commText = "DIAGnostic:CONTroller:ACFan:PWMParameter " + Config;
            return OnExecuteCheckError(commText);
        }

        public iResponse<string> GetFanConfig()
        {
            string commText = "DIAGnostic:CONTroller:ACFan:PWMParameter?";
            // Returns the raw reply text, unparsed.
            return this.OnExecute(commText);
        }

        public iResponse<string> SetFanSpeed(string speed)
        {
            // The speed string goes in the sixth slot of the MANual command, with zeros in the
            // first five; for a speed of 0.5 the command ends with 0,0,0,0,0,0.5.
            string commText = "SENSe:CONTrol:STATus:MANual 0,0,0,0,0," + speed;

            // Sent through OnExecute rather than OnExecuteCheckError, so the caller receives the
            // reply text as an iResponse<string>.
            return this.OnExecute(commText);
        }

        public iResponse<double> GetFanSpeed()
        {
            string commText = "DIAGnostic:CONTroller:ACFanSpeed?";

            return OnExecute<double>(delegate(string[] returnValue, out double Result)
            {
                // Whitespace is trimmed first; double.TryParse then parses with the current
                // culture, unlike the iAnalyzer-based getters.
                var strResult = returnValue[0].Trim();
                if (double.TryParse(strResult, out Result))
                {
                    return true;
                }
                return false;
            }, commText);
        }

        /// <summary>
        /// 控制器用来实现告警状态的信息
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetController_Alarm()
        {
            // Echo support is turned off around this query and set to true afterwards, whatever it
            // was before the call.
            this.IsSupportECHO = false;
            string commText = "DIAGnostic:CONTroller:RUNinfo? 1";
            var result = this.OnExecute<string>(delegate(string[] returnValue, out string Result)
            {
                // The first reply line of the mode 1 query is returned whole and reported as
                // successful without any check.
                Result = returnValue[0];
                return true;
            }, commText);
            this.IsSupportECHO = true;

            return result;
        }
        #endregion
	}
}
