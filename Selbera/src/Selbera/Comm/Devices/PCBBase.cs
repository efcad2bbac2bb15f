/*
 * Drives an instrument board over SCPI-style text commands. Each public method builds a command
 * string and hands it to the inherited OnExecute, OnExecuteCheckError or InnerGetString helpers;
 * queries also pass a parser delegate that turns the reply into a typed value wrapped in an
 * iResponse. Every constructor forwards its transport arguments (TCP address, serial port, USB
 * vid/pid, ready settings or a client) to the base and then calls ConstructDefaultInfo, which sets
 * the name, line terminator, default Policy, retries and UTF-8 encoding that later calls rely on.
 * Several getters send the identical query and differ only in the parser that picks a field from
 * the reply. The Create*Command methods return the exact text their Set* partners send.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.Interface;
using System.Text;
using System.Net.Sockets;
using System.Net;
using Selbera.Comm.Data.Common;
using Selbera.Utility.XmlToolGenerator;
using Selbera.Comm.Data.HeatingObject;
using System.IO.Ports;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Commander.v2;
using Selbera.Comm.Commander.v2.ValuePickStrategy;
using Selbera.Comm.Core.Client;
using Selbera.Comm.Devices.Exceptions;
using Selbera.Comm.Core.Data;
using Selbera.Domain.Electricity;
using EnumDescription = Selbera.Comm.Devices.PCB.Task.Types.EnumDescription;


namespace Selbera.Comm.Devices
{
    [Serializable]
    //此类需要考虑super policy问题, 采样率, 测量点数发生改变, policy值也要改变
    //Precondition: 采集时间为固定的250ms
    public partial class PCBBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        #region constructors
        /// <summary>
        /// 默认通过SocketTCP进行通讯并且是Quiet的模式
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        /// <param name="isConnectionOriented"></param>
        public PCBBase(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            //仅限于单独创建对象时使用, 也就是单独使用通讯端口来创建通讯对象时使用
            ConstructDefaultInfo();
        }
        /// <summary>
        /// 默认采用connection oriented = true的方式来创建对象
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public PCBBase(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            //仅限于单独创建对象时使用, 也就是单独使用通讯端口来创建通讯对象时使用
            //这里可以直接读写device的name和serial number,hostname
            ConstructDefaultInfo();
        }
        /// <summary>
        /// 默认通过SerialPort进行通讯并且是Quiet的模式
        /// </summary>
        /// <param name="serialPortName"></param>
        public PCBBase(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            //仅限于单独创建对象时使用, 也就是单独使用通讯端口来创建通讯对象时使用
            ConstructDefaultInfo();
        }
        /// <summary>
        /// 默认通过SerialPort进行通讯并且是Quiet的模式
        /// </summary>
        /// <param name="serialPortName"></param>
        public PCBBase(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None))
        {
            //仅限于单独创建对象时使用, 也就是单独使用通讯端口来创建通讯对象时使用
            //这里可以直接读写device的name和serial number,hostname
            ConstructDefaultInfo();
        }
        /// <summary>
        /// Opens the device by USB vendor id, product id and location, then applies the same
        /// defaults as the other constructors.
        /// </summary>
        public PCBBase(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
            //仅限于单独创建对象时使用, 也就是单独使用通讯端口来创建通讯对象时使用
            //这里可以直接读写device的name和serial number,hostname
            ConstructDefaultInfo();

        }
        /// <summary>
        /// 通过serailport,network等已经初始化好的端口来构建对象
        /// </summary>
        /// <param name="settings"></param>
        public PCBBase(CommSettings settings)
            : base(settings)
        {
            //这里虽然给有通讯类传递过来, 但只以为这通讯通讯类已经初始化完成, 所以不需要在初始化其settings
            //这里可以直接读写device的name和serial number, hostname
            ConstructDefaultInfo();
        }
        /// <summary>
        /// Wraps an already built comm client; unlike the settings-based constructors, the
        /// transport object itself comes from the caller.
        /// </summary>
        public PCBBase(ICommClient commInstance)
            : base(commInstance)
        {
            // ConstructDefaultInfo is virtual and is called from every constructor, so an override
            // in a subclass runs before that subclass's own constructor body has executed.
            ConstructDefaultInfo();
        }
        /// <summary>
        /// 初始化仪器的基本信息, 并且创建名为device的实例
        /// 需要EnableDevice()后才能使用device
        /// </summary>
        protected virtual void ConstructDefaultInfo()
        {
            // These defaults match the ones the serialPortName-only constructor passes to its
            // base: 9600 baud, 8 data bits, two stop bits, no parity.
            SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None));
            Name = "PCB";
            SN = string.Empty;
            Tag = new object();
            // CmdPostfixs must be set before Policy, because the Policy constructor takes it as
            // the end-of-frame set; swapping the two lines would hand Policy the previous value.
            CmdPostfixs = new char[] { '\n' };
            // This Policy is the default for every OnExecute call that does not pass its own;
            // GetVoltageChannelProfile builds a separate one.
            Policy = new iPolicy(2000, 100, 1, CmdPostfixs);
            // RetryCount and RetryTimeSpan are only stored here; the inherited execution helpers
            // read them.
            RetryCount = 3;
            RetryTimeSpan = 300;

            // Encoding is changed on the shared Settings object and then passed back through
            // SetCommSettings, so the client applies UTF-8 for every later command and reply.
            CommInstance.Settings.Encoding = Encoding.UTF8;  //早期程序开发时没有设置
            CommInstance.SetCommSettings(CommInstance.Settings);
        }
        #endregion

        #region Common SCPI operation (IEEE-488.2)
        /// <summary>
        /// 设置状态使能寄存器位，使STB状态寄存器的第5位（ESB），有效
        /// ESB：标准事件寄存器位，当SCR中有任何事件使能位有效(true)，则为true
        /// </summary>
        public iResponse SetUpRegister(int enableValue)
        {
            // The integer is written in decimal after a space, for example enableValue 32 gives
            // "*ESE 32".
            string cmdstr = string.Format("*ESE {0}", enableValue);
            // OnExecuteCheckError returns a plain iResponse with no payload, unlike the query
            // methods, which return iResponse<string>.
            return OnExecuteCheckError(cmdstr);
        }
        //获取状态使能寄存器的值
        public iResponse<string> GetRegister()
        {
            string cmdstr = "*ESE?";
            // The raw reply text is returned unparsed; callers must convert the register value
            // themselves.
            return InnerGetString(cmdstr);
        }
        /// <summary>
        /// 获取状态寄存器的值，并清空
        /// </summary>
        public iResponse<string> GetandClearRsgister()
        {
            string cmdstr = "*ESR?";
            // Reading *ESR? also clears the event register on the device, so a second call right
            // after returns the cleared state.
            return InnerGetString(cmdstr);

        }
        /// <summary>
        /// 清空所有的寄存器，包括状态（STB）,标准事件(ESR)和错误队列。
        /// </summary>
        public iResponse ClearRegister()
        {
            // Goes through ExetuteNonQuery directly and wraps its single iResult in a new
            // iResponse, instead of using OnExecuteCheckError like the other setters.
            var result = new List<iResult>();
            iResult ir = ExetuteNonQuery("*CLS");
            result.Add(ir);
            return new iResponse(result);
        }
        /// <summary>
        /// 查询仪器的标识字符串，返回仪器公司名称，型号，序列号，固件版本
        /// </summary>
        public iResponse<string> GetInstrumentLogo()
        {
            string cmdstr = "*IDN?";
            // Returns the identification reply as one string; it is not split into fields here.
            return InnerGetString(cmdstr);
        }

        /// <summary>
        /// The OPC command cause the instrument to set the OPC annunciator (bit0) in the standard event the register bit after all pending operations complete.
        /// </summary>
        public iResponse<string> OperationComplete()
        {
            string cmdstr = "*OPC";
            // *OPC is sent through InnerGetString, the same helper the queries use, so the call
            // waits for and returns a reply string.
            return InnerGetString(cmdstr);
        }
        /// <summary>
        /// The OPC? query  causes the instrument to place an acsii1 into the output queue after all pending commands complete.
        /// </summary>
        public iResponse<string> OperationCompletes()
        {
            string cmdstr = "*OPC?";
            // The reply is returned as text and is not parsed into a number or flag.
            return InnerGetString(cmdstr);
        }
        /// <summary>
        /// 设置服务请求（SRQ）寄存器，每个开启使能位表示，当状态字节（STB）寄存器中的条件发生时，就产生服务请求。SRQ:服务请求寄存器/
        /// </summary>
        /// <returns></returns>
        public iResponse SetStatusRegister(int enableValue)
        {
            string cmdstr = string.Format("*SRE {0}", enableValue);
            // Same format as SetUpRegister, for example enableValue 16 gives "*SRE 16".
            return OnExecuteCheckError(cmdstr);
        }
        /// <summary>
        /// 查询状态使能（SRE）寄存器的值
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetStatusRegister()
        {
            string cmdstr = "*SRE?";
            return InnerGetString(cmdstr);
        }
        /// <summary>
        /// 查询寄存器的值
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetRegisterValue()
        {
            string cmdstr = "*STB?";
            // The status byte comes back as raw text, like the other register reads in this
            // region.
            return InnerGetString(cmdstr);
        }
        /// <summary>
        ///停止所有命令和查询的处理，直到操作完成
        /// </summary>
        /// <returns></returns>
        public iResponse<string> WaitOperationComplete()
        {
            string cmdstr = "*WAI";
            // *WAI goes through InnerGetString as well, so the call waits for a reply string.
            return InnerGetString(cmdstr);
        }

        /// <summary>
        /// 使PCB复位为初始状态
        /// </summary>
        /// <returns></returns>
        public iResponse Reset()
        {
            // Uses the same single-result wrapping as ClearRegister, so the returned iResponse
            // carries exactly one iResult from ExetuteNonQuery.
            var result = new List<iResult>();
            iResult ir = ExetuteNonQuery("*RST");
            result.Add(ir);
            return new iResponse(result);
        }

        /// <summary>
        /// 查询命令帮助，返回当前指令支持的指令语法信息
        /// </summary>
        /// <param name="commandRegx">指令的正则表达式</param>
        /// <returns>布尔型, 表示当前集直接格式是否合法</returns>
        /// <example>*HELP? :MEASure:Scalar? :INSTrument#</example>
        public iResponse<bool> IsSupportedCommand(string commandRegx)
        {
            // commandRegx is appended after a single space without quoting or escaping, so the
            // caller must pass text in the form the device accepts, as in the example above.
            string cmdstr = string.Format("*HELP? {0}", commandRegx);
            // Parsers.TryParseFlag turns the reply into the bool held by the response.
            return OnExecute<bool>(Parsers.TryParseFlag, cmdstr);
        }
        #endregion

        /// <summary>
        /// 通过串口接受外部热电偶通道数据
        /// </summary>
        ///  <returns></returns>
        public iResponse<ChannelData> GetExternalChannelData()
        {
            string cmdstr = "MEASure:SCALar:AELectricity?";
            // AnalyzerChannelData parses the AELectricity reply into a ChannelData object.
            return OnExecute<ChannelData>(AnalyzerChannelData, cmdstr);
        }

        /// <summary>
        /// 获取参考电阻值
        /// </summary>
        /// <returns></returns>
        public virtual iResponse<ValueUnitData> GetRefResistanceValue()
        {
            string cmdstr = "MEASure:SCALar:AELectricity?";
            // Sends the same AELectricity query as GetExternalChannelData; only the parser
            // differs, so each of these getters makes its own round trip for one field.
            return OnExecute<ValueUnitData>(Parsers.TryParseValueUnitData, cmdstr);
        }

        /// <summary>
        /// 获取参考电阻的原始值
        /// </summary>
        /// <returns></returns>
        public virtual iResponse<ValueUnitData> GetRefResistanceOriginalValue()
        {
            string cmdstr = "MEASure:SCALar:AELectricity?";
            // Same query as above; ParseRefResistanceOriginalValue picks a different field from
            // that reply.
            return OnExecute<ValueUnitData>(ParseRefResistanceOriginalValue, cmdstr);
        }

        /// <summary>
        /// 获取2.4V数字电压
        /// </summary>
        /// <returns></returns>
        public iResponse<Voltage> GetChA24V()
        {
            string cmdstr = "MEASure:SCALar:AELectricity?";
            // ParseChA24V and ParseChB24V read the channel A and channel B voltages from one
            // AELectricity reply format.
            return OnExecute<Voltage>(ParseChA24V, cmdstr);

        }

        /// <summary>
        /// 获取2.4V数字电压
        /// </summary>
        /// <returns></returns>
        public iResponse<Voltage> GetChB24V()
        {
            string cmdstr = "MEASure:SCALar:AELectricity?";
            // Identical command to GetChA24V; only the parser changes.
            return OnExecute<Voltage>(ParseChB24V, cmdstr);
        }

        /// <summary>
        /// 获取参考电压值，返回数据：C mV 
        /// </summary>
        /// <returns></returns>
        public iResponse<Voltage> GetChATCmV()
        {
            string cmdstr = "MEASure:SCALar:AEINfo?";
            // The AEINfo query feeds four getters, two voltages and two resistances; each parser
            // extracts its own channel field.
            return OnExecute<Voltage>(ParseChASmV, cmdstr);
        }

        /// <summary>
        /// 获取参考电压值，返回数据：C mV 
        /// </summary>
        /// <returns></returns>
        public iResponse<Voltage> GetChBTCmV()
        {
            string cmdstr = "MEASure:SCALar:AEINfo?";
            // Same AEINfo command as GetChATCmV, parsed for channel B.
            return OnExecute<Voltage>(ParseChBSmV, cmdstr);
        }

        /// <summary>
        /// 获取标准电阻阻值,返回数据：C ohm
        /// </summary>
        /// <returns></returns>
        public iResponse<Resistance> GetChATCResistance()
        {
            string cmdstr = "MEASure:SCALar:AEINfo?";
            // Same AEINfo command, parsed into a Resistance for channel A.
            return OnExecute<Resistance>(ParseChAStandardResistance, cmdstr);
        }

        /// <summary>
        /// 获取标准电阻阻值,返回数据：C ohm
        /// </summary>
        /// <returns></returns>
        public iResponse<Resistance> GetChBTCResistance()
        {
            string cmdstr = "MEASure:SCALar:AEINfo?";
            // Same AEINfo command, parsed into a Resistance for channel B.
            return OnExecute<Resistance>(ParseChBStandardResistance, cmdstr);
        }

        /// <summary>
        /// 获取所有参考通道的测量值
        /// </summary>
        /// <param name="channelType"></param>
        /// <returns></returns>
        public iResponse<Tuple<PhysicalData, PhysicalData>> GetChannelValues(RequestChannelValueType channelType)
        {
            // The enum member name, not its number, is appended after a space, so renaming a
            // RequestChannelValueType member changes the command sent.
            string cmdstr = "MEASure:SCALar:CH? " + channelType.ToString();
            // ParseCurrentAndVoltage yields a pair of PhysicalData values from one reply.
            return OnExecute<Tuple<PhysicalData, PhysicalData>>(ParseCurrentAndVoltage, cmdstr);
        }

        /// <summary>
        /// 设置TC通道配置参数
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="sensorName"></param>
        /// <param name="cjcType"></param>
        /// <param name="correctedValue"></param>
        /// <returns></returns>
        public iResponse SetTCChannelProfile(ChannelEnum channel, TCSensorTypeList sensorName, CJCType cjcType, double correctedValue)
        {
            // Builds the command with the enum overload of CreateSetTCChannelProfileCommand, which
            // turns sensorName into its description text before formatting.
            return OnExecuteCheckError(CreateSetTCChannelProfileCommand(channel, sensorName, cjcType, correctedValue));
        }

        public string CreateSetTCChannelProfileCommand(ChannelEnum channel, TCSensorTypeList sensorName, CJCType cjcType, double correctedValue)
        {
            // Converts the sensor enum to its description string, so the device receives that text
            // rather than the enum member name.
            return CreateSetTCChannelProfileCommand(channel, EnumDescription.GetEnumDescription(sensorName), cjcType, correctedValue);
        }

        public string CreateSetTCChannelProfileCommand(ChannelEnum channel, string sensorName, CJCType cjcType, double correctedValue)
        {
            // manufacturerMeasurement is never sent through this builder; it is rewritten to
            // manufacturerConfigure before formatting, and every other CJCType passes through
            // unchanged.
            if (cjcType == CJCType.manufacturerMeasurement) cjcType = CJCType.manufacturerConfigure;

            // The sensor name is quoted and the CJC type goes by its enum name; correctedValue is
            // formatted with the invariant culture, so the decimal separator is always a point.
            string cmdstr = string.Format("SENSe:ELECtricity:TCCHannel{0} \"{1}\",{2},{3}", Convert.ToInt32(channel), sensorName, cjcType.ToString(), iAnalyzer.DoubleToICString(correctedValue));//CHANNEL,SENSOR,CJC

            return cmdstr;
        }

        /// <summary>
        /// 获取TC通道配置参数
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse<TCChannelInfo> GetTCChannelProfile(int channel)
        {
            // Here channel is a plain int, while the setter takes ChannelEnum; the number goes
            // straight into the path.
            string cmdstr = string.Format("SENSe:ELECtricity:TCCHannel{0}?", channel);
            return OnExecute<TCChannelInfo>(ParseTCChannelInfo, cmdstr);
        }

        /// <summary>
        /// The sensor text ends up quoted in the command; see CreateSetRTDChannelProfileCommand.
        /// </summary>
        public iResponse SetRTDChannelProfile(ChannelEnum channel, RTDSensorTypeList sensorName, string sn, Wire wireType)
        {
            // This overload passes sensorName to the enum overload of
            // CreateSetRTDChannelProfileCommand, which uses the description text.
            return OnExecuteCheckError(CreateSetRTDChannelProfileCommand(channel, sensorName, sn, wireType));
        }
        /// <summary>
        /// Takes the sensor name as free text, bypassing the enum description lookup.
        /// </summary>
        public iResponse SetRTDChannelProfile(ChannelEnum channel, string sensorName, string sn, Wire wireType)
        {
            return OnExecuteCheckError(CreateSetRTDChannelProfileCommand(channel, sensorName, sn, wireType));
        }
        public string CreateSetRTDChannelProfileCommand(ChannelEnum channel, RTDSensorTypeList sensorName, string sn, Wire wireType)
        {
            // Resolves the enum to its description text and then formats through the string
            // overload, so both forms produce the same layout.
            return CreateSetRTDChannelProfileCommand(channel, EnumDescription.GetEnumDescription(sensorName), sn, wireType);
        }
        /// <summary>
        /// Both sensorName and sn are wrapped in double quotes, while the wire type is sent as the
        /// enum's integer value.
        /// </summary>
        public string CreateSetRTDChannelProfileCommand(ChannelEnum channel, string sensorName, string sn, Wire wireType)
        {
            // For example, a channel with value 2, sensor "PT100", serial "A1" and a wire type
            // whose value is 2 give: SENSe:ELECtricity:RTDChannel2 "PT100","A1",2
            string cmdstr = string.Format("SENSe:ELECtricity:RTDChannel{0} \"{1}\",\"{2}\",{3}", Convert.ToInt32(channel), sensorName, sn, Convert.ToInt32(wireType));//CHANNEL,SENSORNAME,SERIAL,METHOD
            return cmdstr;
        }

        /// <summary>
        /// 设置RTD通道配置参数  
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="sensorName"></param>
        /// <param name="wireType"> 0:2Wire,1:3Wire ,2:4Wire</param>
        /// <param name="r0"></param>
        /// <returns></returns>
        public iResponse SetRTDChannelProfile(int channel, string sensorName, int wireType, double r0)
        {
            // This form uses the LRTD# path with the sensor name unquoted, and r0 comes before
            // wireType, unlike the parameter order; r0 is formatted with the invariant culture.
            string cmdstr = string.Format("SENSe:ELECtricity:RTDChannel:LRTD#{0} {1},{2},{3}", channel, sensorName, iAnalyzer.DoubleToICString(r0), wireType);
            // The int channel is used as-is after "LRTD#", without the ChannelEnum conversion the
            // other RTD setters use.
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 获取RTD通道配置参数 
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse<RTDChannelInfo> GetRTDChannelProfile(ChannelEnum channel)
        {
            string cmdstr = string.Format("SENSe:ELECtricity:RTDChannel{0}?", Convert.ToInt32(channel));
            // ParseRTDChannelInfo turns the reply into an RTDChannelInfo.
            return OnExecute<RTDChannelInfo>(ParseRTDChannelInfo, cmdstr);
        }
        /// <summary>
        /// 指定频道1和2的测量项目
        /// </summary>
        /// <param name="channel">频道1和2</param>
        /// <param name="item">测量的项目</param>
        /// <returns></returns>
        public iResponse SetChannelItem(ChannelEnum channel, ElectricityItemType item)
        {
            return OnExecuteCheckError(CreateSetChannelItemCommand(channel, item));
        }

        public string CreateSetChannelItemCommand(ChannelEnum channel, ElectricityItemType item)
        {
            // item is formatted by its enum member name, like the other enum arguments sent with
            // ToString.
            string cmdstr = string.Format("SENSe:ELECtricity:CHITem{0} {1}", Convert.ToInt32(channel), item);
            return cmdstr;
        }

        /// <summary>
        /// 指定频道1和2的测量项目
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricityItemType[]> GetChannelItem()
        {
            string cmdstr = "SENSe:ELECtricity:CHITem?";
            // The reply is parsed into an array of item types, one entry per channel entry in the
            // reply.
            return OnExecute<ElectricityItemType[]>(ParseElectricityItemTypes, cmdstr);
        }

        /// <summary>
        /// 获取Electricity1的值
        /// </summary>
        /// <returns></returns>
        public iResponse<ValueUnitData> GetChAMeasureValue()
        {
            string cmdstr = "MEASure:SCALar:ELECtricity1?";
            // Parsers.TryParseValueUnitData produces a value with its unit; channel B and the
            // reference temperature use the same parser with ELECtricity2 and ELECtricity3.
            return OnExecute<ValueUnitData>(Parsers.TryParseValueUnitData, cmdstr);
        }

        /// <summary>
        /// 获取Electricity1的值,使用旧的方式来得到D:的数据，实测->旧方式与新方式是一样的
        /// </summary>
        /// <returns></returns>
        public iResponse<ValueUnitData> GetChAElectricSignalOldValue()
        {
            string cmdstr = "MEASure:SCALar:ELECtricity1?";
            // Same command as GetChAMeasureValue; only the parser is ParseElectricityOldValue.
            return OnExecute<ValueUnitData>(ParseElectricityOldValue, cmdstr);
        }

        /// <summary>
        /// 获取Electricity2的值
        /// </summary>
        /// <returns></returns>
        public iResponse<ValueUnitData> GetChBMeasureValue()
        {
            string cmdstr = "MEASure:SCALar:ELECtricity2?";
            // Differs from GetChAMeasureValue only in the channel index in the path.
            return OnExecute<ValueUnitData>(Parsers.TryParseValueUnitData, cmdstr);
        }

        /// <summary>
        /// 获取Electricity2的值,使用旧的方式来得到D:的数据，实测->旧方式与新方式是一样的
        /// </summary>
        /// <returns></returns>
        public iResponse<ValueUnitData> GetChBElectricSignalOldValue()
        {
            string cmdstr = "MEASure:SCALar:ELECtricity2?";
            // Same command as GetChBMeasureValue, parsed by ParseElectricityOldValue.
            return OnExecute<ValueUnitData>(ParseElectricityOldValue, cmdstr);
        }

        /// <summary>
        /// 获取Electricity3的值
        /// </summary>
        /// <returns></returns>
        public iResponse<ValueUnitData> GetRefTemperatureValue()
        {
            string cmdstr = "MEASure:SCALar:ELECtricity3?";
            // ELECtricity3 is read with the same value-and-unit parser as the other two channels.
            return OnExecute<ValueUnitData>(Parsers.TryParseValueUnitData, cmdstr);
        }




        /// <summary>
        /// 获取电阻或者电压的标度
        /// </summary>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public iResponse<RTDChannelInfo> GetChannelInformation(int Channel)
        {
            string cmdstr = string.Format("SENSe:ElECtricity:CHINfo{0}?", Channel);//量程需要参数1电压或者2RTD的量程
            // ParseRTDChannelWireInfo is used here instead of ParseRTDChannelInfo, so the
            // RTDChannelInfo from this call is filled from the CHINfo reply format.
            return OnExecute<RTDChannelInfo>(ParseRTDChannelWireInfo, cmdstr);
        }

        /// <summary>
        /// 查询通道projectRange量程
        /// </summary>
        /// <param name="item"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        public iResponse<VoltageRange> GetProjectRange(int channel, ElectricityItemType item)
        {
            string cmdstr = string.Format("SENSe:ElECtricity:RANGe{0}? {1}", channel, item);//量程需要参数1电压或者2RTD的量程
            // The item's enum name follows the query after a space, and the reply is parsed as a
            // VoltageRange.
            return OnExecute<VoltageRange>(Parsers.TryParseVoltageRange, cmdstr);
        }
        //设置通道测量类型
        public iResponse SetVoltageChannelProfile(int channel, VoltageType type)
        {
            return OnExecuteCheckError(CreateSetVoltageChannelProfileCommand(channel, type));
        }
        /// <summary>
        /// The VoltageType name is sent after a space, for example channel 1 gives
        /// "SENSe:ELECtricity:VOLTchannel1 " followed by that name.
        /// </summary>
        public string CreateSetVoltageChannelProfileCommand(int channel, VoltageType type)
        {
            string cmdstr = string.Format("SENSe:ELECtricity:VOLTchannel{0} {1}", channel, type.ToString());
            return cmdstr;
        }
        public iResponse<VoltageType> GetVoltageChannelProfile(int channel)
        {
            string cmdstr = string.Format("SENSe:ELECtricity:VOLTchannel{0}?", channel);
            // This one query uses its own iPolicy, which differs from the default only in its
            // first argument (5000 instead of 2000) and keeps the same Eof terminators.
            var policy = new iPolicy(5000, 100, 1, this.Policy.Eof);
            // This overload of OnExecute takes the policy explicitly, so the instance Policy is
            // left unchanged.
            return OnExecute<VoltageType>(Parsers.TryParseVoltageType, policy, cmdstr);

        }
        public iResponse SetSwitchChannelProfile(int channel, TemperatureSwitchType type)
        {
            return OnExecuteCheckError(CreateSetSwitchChannelProfileCommand(channel, type));
        }
        public string CreateSetSwitchChannelProfileCommand(int channel, TemperatureSwitchType type)
        {
            // The switch type is sent by its enum member name, the same way as the voltage profile
            // command.
            string cmdstr = string.Format("SENSe:ELECtricity:SWITchchannel{0} {1}", channel, type.ToString());
            return cmdstr;
        }
        public iResponse<TemperatureSwitchType> GetSwitchChannelProfile(int channel)
        {
            string cmdstr = string.Format("SENSe:ELECtricity:SWITchchannel{0}?", channel);
            // Parsers.TryParseTemperatureSwitch maps the reply back to a TemperatureSwitchType.
            return OnExecute<TemperatureSwitchType>(Parsers.TryParseTemperatureSwitch, cmdstr);
        }

        public iResponse SetChannelClearZero(int channel, ClearZeroState state)
        {
            // The ClearZeroState member name is sent after the channel index, for example channel
            // 2 gives "SENSe:ELECtricity:ZERo2 " followed by that name.
            string cmdstr = string.Format("SENSe:ELECtricity:ZERo{0} {1}", channel, state.ToString());
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 设备出场的R0
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="type"></param>
        /// <param name="password"></param>
        /// <param name="r0"></param>
        /// <returns></returns>
        public iResponse SetCoolendChannelR0(ChannelEnum channel, TypeOfUse type, string password, double r0)
        {
            // As in the other set commands, r0 goes through DoubleToICString, and the password is
            // sent as plain text inside the command.
            string cmdstr = string.Format("SENSe:ELECtricity:CJC:R0_{0} {1},{2},{3}", Convert.ToInt32(channel), type.ToString(), password, iAnalyzer.DoubleToICString(r0));
            // Fields are comma separated with no quoting, so a password containing a comma would
            // shift the later fields.
            return OnExecuteCheckError(cmdstr);
        }


        /// <summary>
        /// 获取Manufactor的R0值 
        /// </summary>
        /// <returns></returns>
        public iResponse<Resistance> GetManufactor_ChAR0()
        {
            // The four R0 getters below and GetCoolendChannelR0 send the same query; each parser
            // extracts a different value from the reply.
            string cmdstr = string.Format("SENSe:ELECtricity:CJC:R0_?");  //此参数为返回值，
            return OnExecute<Resistance>(Parsers.TryParseRWAD, cmdstr);
        }

        /// <summary>
        /// 获取Manufactor的R0值
        /// </summary>
        /// <returns></returns>
        public iResponse<Resistance> GetManufactor_ChBR0()
        {
            string cmdstr = string.Format("SENSe:ELECtricity:CJC:R0_?");  //此参数为返回值，
            // Same query as GetManufactor_ChAR0; Parsers.TryParseRWBD reads the channel B value.
            return OnExecute<Resistance>(Parsers.TryParseRWBD, cmdstr);
        }


        /// <summary>
        /// 获取user的R0值
        /// </summary>
        /// <returns></returns>
        public iResponse<Resistance> GetUser_ChAR0()
        {
            string cmdstr = string.Format("SENSe:ELECtricity:CJC:R0_?");  //此参数为返回值，
            // Same query, read with Parsers.TryParseRWA.
            return OnExecute<Resistance>(Parsers.TryParseRWA, cmdstr);
        }

        /// <summary>
        /// 获取user的R0值
        /// </summary>
        /// <returns></returns>
        public iResponse<Resistance> GetUser_ChBR0()
        {
            string cmdstr = string.Format("SENSe:ELECtricity:CJC:R0_?");  //此参数为返回值，
            // Same query, read with Parsers.TryParseRWB.
            return OnExecute<Resistance>(Parsers.TryParseRWB, cmdstr);
        }



        /// <summary>
        /// 获取冷端补偿的r0值    
        /// </summary>
        /// <returns>double[] {d:0值,e:更改值,f:user0值}</returns>
        public iResponse<double[]> GetCoolendChannelR0()
        {
            string cmdstr = string.Format("SENSe:ELECtricity:CJC:R0_?");  //此参数为返回值，{d:0值,e:更改值,f:user0值}
            // Parsers.TryParseSPT returns all values of the reply at once as a double array, in
            // the order given in the returns note above.
            return OnExecute<double[]>(Parsers.TryParseSPT, cmdstr);
        }

        public iResponse SetCHRelation(Relation state)
        {
            // The Relation is sent as its integer value, unlike most enum arguments in this class,
            // which go by name.
            string cmdstr = string.Format("SENSe:ELECtricity:CHATtached {0}", (int)state);
            // Sent with OnExecute instead of OnExecuteCheckError, which the other setters use.
            return OnExecute(cmdstr);
        }
        public iResponse<Relation> GetCHRelation()
        {
            string cmdstr = string.Format("SENSe:ELECtricity:CHATtached?");
            // Parsers.TryParseRelation maps the reply back to the Relation enum.
            return OnExecute<Relation>(Parsers.TryParseRelation, cmdstr);
        }

        /// <summary>
        ///获取均值和短时波动误差
        /// </summary>
        public iResponse<TemperatureDataValue> GetTemperatureDataValue()
        {
            string strCmd = "MEASure:SCALar:TEMPerature?";
            // Parsers.TryParseTemperatureData builds the TemperatureDataValue from the single
            // TEMPerature reply.
            return OnExecute<TemperatureDataValue>(Parsers.TryParseTemperatureData, strCmd);
        }

        /// <summary>
        /// 查询加热控制器的实际温度
        /// </summary>
        /// <returns></returns>
        public virtual iResponse<TemperatureControllerProcessValue> GetCurrentControlData()
        {
            //获取实际加热块温度的。
            string strCmd = "MEASure:SCALar:CONTrol?";
            // GetHeatingPower sends this same CONTrol query; the two virtual methods differ only
            // in the parser.
            return OnExecute<TemperatureControllerProcessValue>(ParseTemperatureControllerProcessValue, strCmd);
        }

        /// <summary>
        /// 获取加热功率
        /// </summary>
        /// <returns></returns>
        public virtual iResponse<double> GetHeatingPower()
        {
            string cmdstr = "MEASure:SCALar:CONTrol?";
            // ParseHeatingPower reads a single double from the CONTrol reply.
            return OnExecute<double>(ParseHeatingPower, cmdstr);
        }

        /// <summary>
        /// 设置分析仪的模式（测量/加热）
        /// </summary>
        /// <returns></returns>
        public iResponse SetTemperatureMeasureMode()
        {
            string cmdstr = "SOURce:TEMPerature:STATus:MEASure";
            // The command carries no argument; the mode keyword is part of the path itself.
            return OnExecuteCheckError(cmdstr);
        }

        /// <summary>
        /// 分析仪开始测量
        /// </summary>
        /// <returns></returns>
        public iResponse SetMeasurementState()
        {
            string cmdstr = "SOURce:TEMPerature:STATus:MEASure";
            // Sends the same command string as SetTemperatureMeasureMode.
            return OnExecuteCheckError(cmdstr);
        }

    }
}
