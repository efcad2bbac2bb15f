/*
 * Drives one measurement instrument with text commands, whether it is reached over TCP or UDP, a
 * serial port, USB by vendor and product id, or a ready comm client. Each public method builds one
 * command string, or a few, and hands it to a base-class execute helper. Query methods pass a
 * small parser that receives the reply lines as a string array, fills a typed result and returns
 * whether parsing worked. Several setters write a value, read it back and report Fault5000 when
 * the two differ. The private helpers near the end decode JSON, with type names remapped by a
 * regex, and base64 protobuf payloads checked by CRC. Every constructor runs ConstructDefaultInfo,
 * which sets the newline terminator, the default policy and UTF-8 encoding before any command can
 * be sent.
 */
using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using System.Globalization;

using Selbera.Comm.Core;
using Selbera.Comm.Commander;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.LANTAFEN;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.LANTAFEN;
using Selbera.IO.USB;
using Newtonsoft.Json;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Selbera.Domain.DataProcessing;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 描述一台TAU/DMM设备
    /// </summary>
    /// <remarks>
    /// 该类加入GPIB支持
    /// </remarks>
    [Serializable]
    public partial class LANTAFENBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        /// <summary>
        /// Static vendor id shared by every instance. GetAllOnlineUSBDevices searches with it, so a
        /// change made through the VID property affects discovery for the whole process, not just
        /// one object.
        /// </summary>
        private static int _vid = 11801;    // VID
        /// <summary>
        /// Static product id that is always passed together with _vid to USBDevice.Find in
        /// GetAllOnlineUSBDevices.
        /// </summary>
        private static int _pid = 286;      // PID

        /// <summary>
        /// The public setter lets callers aim USB discovery at other hardware at run time. The
        /// backing field is static, so the new value is seen by all instances and by later static
        /// discovery calls alike.
        /// </summary>
        public static int VID
        {
            get { return _vid; }
            set { _vid = value; }
        }
        /// <summary>
        /// Counterpart of VID for the product id. It must be set before GetAllOnlineUSBDevices runs
        /// for the new value to count.
        /// </summary>
        public static int PID
        {
            get { return _pid; }
            set { _pid = value; }
        }
        #region 构造函数

        /// <summary>
        /// 使用IP地址、端口、是否为面向连接的连接类型等参数，初始化一个USB系列设备对象
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口号</param>
        /// <param name="isConnectionOriented">是否为面向连接的连接类型。如果为TRUE，则使用TCP连接；否则，使用UDP连接</param>
        /// <remarks>
        /// 环境标准系列的默认端口号一般为3520
        /// </remarks>
        public LANTAFENBase(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented) { ConstructDefaultInfo(); }
        /// <summary>
        /// 使用IP地址、端口参数，初始化<see cref="LANTAFENBase"/>，默认使用TCP "Keep-Alive"连接
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口号。</param>
        /// <remarks>
        /// 环境标准系列的默认端口号一般为3520
        /// </remarks>
        public LANTAFENBase(IPAddress ipAddress, int port) : base(ipAddress, port) { ConstructDefaultInfo(); }
        /// <summary>
        /// 使用<see cref="SerialPort"/>初始化<see cref="LANTAFENBase"/>
        /// </summary>
        /// <param name="serialPortName">要通讯的串口名称</param>
        /// <param name="baudrate">通讯波特率</param>
        /// <param name="databits">通讯数据位</param>
        /// <param name="stopBits">通讯停止位</param>
        /// <param name="parity">通讯校验策略</param>
        public LANTAFENBase(String serialPortName, Int32 baudrate, Int32 databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity) { ConstructDefaultInfo(); }
        /// <summary>
        /// 使用端口名初始化<see cref="LANTAFENBase"/>，波特率为9600，数据位为8，停止位为2，校验方式为<see cref="Parity"/>.None
        /// </summary>
        /// <param name="serialPortName">要通讯的串口名称</param>
        public LANTAFENBase(String serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None)) { ConstructDefaultInfo(); }
        /// <summary>
        /// The vid, pid and location given here go to the base class for this one connection. They
        /// are separate from the static VID and PID used only by discovery.
        /// </summary>
        public LANTAFENBase(System.UInt16 vid, System.UInt16 pid, string location)
            : base(vid, pid, location) { ConstructDefaultInfo(); }
        /// <summary>
        /// The settings object goes to the base class first. ConstructDefaultInfo then overwrites
        /// the comm instance's encoding and write buffer size, so those two values never come from
        /// the caller.
        /// </summary>
        public LANTAFENBase(CommSettings settings) : base(settings) { ConstructDefaultInfo(); }
        /// <summary>
        /// ConstructDefaultInfo casts CommInstance to IClient. If the wrapped client cannot be cast
        /// that way, construction throws InvalidCastException.
        /// </summary>
        public LANTAFENBase(ICommClient commInstance) : base(commInstance) { ConstructDefaultInfo(); }
        /// <summary>
        /// Shared tail of every constructor. CmdPostfixs is assigned before Policy because the
        /// default policy is built from that array. The settings are pushed back through
        /// SetCommSettings last, so the encoding and buffer changes reach the client.
        /// </summary>
        private void ConstructDefaultInfo()
        {
            // The default serial settings are 9600 baud, 8 data bits, two stop bits and no parity.
            // These are the same values the single-name serial constructor passes to its base.
            SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None));
            // Placeholder only. GetName replaces it with the model text read from the device once
            // that read succeeds.
            Name = "LANTAFEN"; // 设备型号，默认设置为TAU
            // Stays empty until GetSN reads a serial number from the device.
            SN = string.Empty;
            Tag = new object();
            // A single newline is the only terminator given to the default policy built next.
            CmdPostfixs = new char[] { '\n' };
            // Default policy for every command that passes no policy of its own. Its first
            // argument is a wait in milliseconds, as the per-command policies show: 5000 for slow
            // channel configuration and 2000 for the two-second readback.
            Policy = new iPolicy(4000, 300, 1, CmdPostfixs);
            // No retries by default. OnExecuteCheckError2 sets this property to 3 on each call,
            // and the value stays 3 on the instance afterwards.
            RetryCount = 0;
            // Pause in milliseconds between failed attempts inside OnExecuteCheckError2.
            RetryTimeSpan = 300;
            ((IClient)CommInstance).Settings.Encoding = Encoding.UTF8;
            ((IClient)CommInstance).Settings.WriteBufferSize = 4096 * 100;
            ((IClient)CommInstance).SetCommSettings(((IClient)CommInstance).Settings);
        }

        #endregion


        #region ">>> Find device.."
        /// <summary>
        /// Static so devices can be listed before any instance exists. It uses the static VID and
        /// PID, and the returned list may be empty.
        /// </summary>
        static public List<DeviceProperties> GetAllOnlineUSBDevices()
        {
            List<DeviceProperties> listDevices = new List<DeviceProperties>();
            // Find fills the list through the ref argument. Its bool result is not looked at here,
            // so the caller sees only the list.
            USBDevice.Find(_vid, _pid, ref listDevices);
            return listDevices;
        }
        #endregion

        #region 系统状态寄存器相关操作

        /// <summary>
        /// 执行*CLS命令，复位状态字节，清空“错误队列”
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 注:如果正在处理一个*OPC命令，*CLS不影响处理器的OPC位。
        /// </remarks>
        public iResponse ClearRegister()
        {
            // Unlike most setters in this class, *CLS is sent through ExetuteNonQuery rather than
            // OnExecuteCheckError. The one raw result is wrapped into a response as it is.
            List<iResult> results = new List<iResult>();

            // 执行监控
            iResult result = ExetuteNonQuery("*CLS");
            results.Add(result);

            return new iResponse(results);
        }
        /// <summary>
        /// 通过*ESE?查询允许寄存器的值，Bit位=1表示允许相应操作，Bit位=0表示禁止相应操作。
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetCanMakeEnableRegisterValue()
        {
            string cmd = "*ESE?";
            // The reply is read as a decimal integer by InnerGetInt32 under its 5000 ms policy.
            // For example, a reply of "32" gives Result 32.
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// 通过*ESE val命令，设置允许寄存器的值，Bit位=1表示允许相应操作，Bit位=0表示禁止相应操作。
        /// </summary>
        /// <param name="val">允许寄存器的值，Bit位=1表示允许相应操作，Bit位=0表示禁止相应操作。</param>
        /// <returns></returns>
        public iResponse SetCanMakeEnableRegisterValue(int val)
        {
            // The mask is written in decimal, so val 48 gives "*ESE 48". No range check is made,
            // and any int reaches the device unchanged.
            string cmd = string.Format("*ESE {0}", val);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 通过*ESR?查询事件状态寄存器的值，事件状态寄存器的值，查询后寄存器的值将自动清零，Bit位=1表示事件发生，Bit位=0表示无事件发生。
        /// </summary>
        /// <returns></returns>
        public iResponse<int> GetEnableRegisterValue()
        {
            string cmd = "*ESR?";
            return InnerGetInt32(cmd);
        }

        /// <summary>
        /// 查询设备的标识信息。
        /// </summary>
        /// <returns>仪表标识信息，格式如下<see cref="StringBuilder"/>：<list type="string">
        /// <item>SN:前四位代表设备型号和厂家代码；第5-10代表生产日期；第11-15位设备的唯一身份标示</item>
        /// <item>Model Code:设备型号名</item>
        /// <item>Options Numbers:设备特许选项号。</item>
        /// <item>Vision String:固件版本号</item>
        /// <item>第五行文字的格式如下"Firmware date,Boot date,Instrument Flag"</item>
        /// <item>Firmware date:固件发布时间。格式为YYYY/MM/DD HH:mm:SS</item>
        /// <item>Boot date:固件启动时间。格式为YYYY/MM/DD HH:mm:SS</item>
        /// <item>Instrument Flag:设备“自我Flag”。</item>
        /// <item>设备类型+厂家代码-SN序列-固件版本-固件编译日期-硬件批号-CPLD批号-FPGA批号-ADC批号-DAC批号-电池电量占比-FirmwareRevison.FirmwareDate.BootDate-lnitialized</item>
        /// </list></returns>
        public iResponse<List<string>> GetInstrumentIdentify()
        {
            string cmd = "*IDN?";
            return OnExecute<List<string>>((string[] returnValue, out List<string> result) =>
            {
                result = new List<string>();
                // Only the first reply line is split, on commas, and fields keep their surrounding
                // spaces. An empty reply line gives a one-item list that holds an empty string.
                string[] values = returnValue[0].Split(new char[] { ',' });

                // Split returns at least one element, so this branch decides the result whenever a
                // first reply line exists.
                if (values.Length > 0)
                {
                    foreach (string value in values)
                    {
                        result.Add(value);
                    }

                    return true;
                }

                return false;
            }, cmd);
        }
        /// <summary>
        /// 将“操作是否完成”标志位置1。
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// <para>通过发送*OPC命令，您可以使仪器针对所有以前发送的命令的处理情况设置操作完成位，如果不发送*OPC命令，则命令执行完成之前其他命令便被执行。</para>
        /// <para>根据经验，为了确保下一条命令(如：设置a量程之后再去设置b量程)能被处理，要求被操作量的执行需要一定的时间，您首先要直到前条量程控制命令己经被执行，如发送*OPC命令，则设置位是在所有待发命令数据应答前不被设置，否则，即便前条命令未被执行，下一条命令也有可能被执行。</para>
        /// <para>如果 远口有输出数据待发送，或您的程序在远程接口上进行读操作，那么除非数据己经完全发送完，否则操作完成位将不会被设置。
        /// <example>
        /// 下列程序段通过发送*OPC命令阻止仪器执行VOLT:RANG 10命令，保证设置当前通道电压量程为20V之前，设置当前通道电压量程为10V命令不被执行。
        /// <code>
        /// lantafen.SetCurrentChannelV_Range(20.00);//设置当前通道电压量程为20V
        /// lantafen.SetOperationComplete();
        /// lantafen.SetCurrentChannelV_Range(10.00);//设置当前通道电压量程为10V
        /// </code>
        /// </example>
        /// </para>
        /// </remarks>
        public iResponse SetOperationComplete()
        {
            // Sent through the checked path, so the response reflects whatever OnExecuteCheckError
            // reports after the command.
            string cmd = "*OPC";
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 检测状态字节寄存器中"Operation Complete"所有操作是否已经完成的的Bit位的值。
        /// </summary>
        /// <returns>仪器通过此命令检测状态字节中"Operation Complete"位的值，如果该位值=1，表示命令发过以前的所有操作均已完成。</returns>
        public iResponse<int> GetOperationComplete()
        {
            // The reply is parsed as an integer; 1 means that all earlier operations are complete.
            string cmd = "*OPC?";
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// 文字描述： 复位设备。
        /// </summary>
        /// <returns></returns>
        /// <remarks> 
        /// 命令语法： *RST
        /// <para>TAU设备未进行复位<see cref="Reset()"/>。</para>
        /// <para>所有TAU或者DMM设备复位后的状态信息如下：</para>
        /// <list type="bullet">
        /// <item>模拟量：类型：量程可选最小值，触发与冻结，删除所有测试计划，设置语言为英语，总线地址保持不变</item>
        /// <item>DMM：类型：量程可选最小值，触发模式自动触发，做为总线设备。</item>
        /// <item>TAU通道的缺省状态值参考如下表：</item>
        /// <item>V/mV：量程为100mV，A：量程为1A，Ω：量程为400Ω，平均滤波数为1， </item>
        /// <item>始终关闭零校，以上所有类型参数：通道延时均为0.1S ，内阻均为100K。温度：sRTD，类型ITS-90，0℃补偿，探头10类型为1.05496行型探头，0℃热电阻值100Ω。TC补偿为RJC，S型TC。</item>
        /// </list>
        /// </remarks>
        public iResponse ProgramReset()
        {
            // Same *RST command as Reset further down, but here it is sent through
            // OnExecuteCheckError instead of the raw ExetuteNonQuery used there.
            string cmd = "*RST";
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 通过*SRE val命令，设置状态字节允许寄存器的值，Bit位=1表示允许相应操作，Bit位=0表示禁止相应操作。
        /// </summary>
        /// <param name="val">状态字节允许寄存器的值，Bit位=1表示允许相应操作，Bit位=0表示禁止相应操作。</param>
        /// <returns></returns>
        public iResponse SetCanMakeStatusByteValue(int val)
        {
            // Written in decimal with no range check, the same way as the *ESE setter.
            string cmd = string.Format("*SRE {0}", val);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        ///查询状态字节寄存器的允许寄存器的值，Bit位=1表示允许相应操作，Bit位=0表示禁止相应操作。
        /// </summary>
        /// <returns>状态字节允许寄存器的值，Bit位=1表示允许相应操作，Bit位=0表示禁止相应操作。</returns>
        public iResponse<int> GetCanMakeStatusByteValue()
        {
            string cmd = "*SRE?";
            // The status byte enable mask comes back as a decimal integer through InnerGetInt32.
            return InnerGetInt32(cmd);
        }
        /// <summary>
        ///	读取状态字节寄存器的值，Bit位=1表示事件发生，Bit位=0表示无事件发生。
        /// </summary>
        /// <returns>状态字节寄存器的值，Bit位=1表示事件发生，Bit位=0表示无事件发生。</returns>
        /// <remarks>
        /// 与查询(*ESR)和设备允许(*ESE)寄存器位一道，是状态字节寄存器(Status byte register)位结构的一部分。寄存器位结构包括变化、条件和允许状态寄存器与位。在TAU和DMM命令集合简介章节中有寄存器与位的相关内容描述。仅应答标准IEERE488.2状态字节。用标准的状态字节查询命令STB?,状态、错误或仪器正在使用的位设置应答请求。寄存器在经过STB?命令读出后会自动更新。
        /// </remarks>
        public iResponse<int> GetStatusByteValue()
        {
            string cmd = "*STB?";
            // Read once. The value is not cached, so each call queries the device again.
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// 通过发送*WAI命令，阻止设备执行任何命令，知道所有以前发送的命令都完成执行为止。
        /// <para>它与*OPC的不同之处在于:不是将操作是否完成的标志位置1，而是阻止设备执行任何命令直到所有以前发送的命令都完成执行为止。</para>
        /// </summary>
        /// <returns></returns>
        public iResponse WaitOperationCompleted()
        {
            // Only sends the command; this method does not wait on the client side.
            string cmd = "*WAI";
            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region TAU以太网设备相关操作(LANTAFEN Instrument Specific Command Methods)

        /// <summary>
        /// 描述查询TAU设备以太网IP地址的操作。
        /// </summary>
        /// <returns>设备的以太网IP地址</returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess?
        /// </remarks>
        public iResponse<string> GetEthemetIPAddress()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess?";

            // The address is returned as raw text and is not parsed into IPAddress, so callers
            // must check its format themselves.
            return InnerGetString(cmd);
        }
        #endregion

        #region 软件升级接口

        /// <summary>
        /// 描述设备升级操作。
        /// </summary>
        /// <returns>返回升级标志，TRUE表示升级成功，FALSE表示升级失败</returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:SYSTem:UPDAte "\Hard Disk\FileName"
        /// <para>使用指定的升级包文件升级当前设备的固件，设备需要重新启动使升级生效。</para>
        /// <para>请求查询： NA</para>
        /// <para>请求响应： 0 = 升级成功。1 = 升级失败！请检查升级包的完整性。</para>
        /// </remarks>
        public iResponse SoftwareUpgrade(string fileName)
        {
            List<iResult> results = new List<iResult>();
            // The file name is placed between double quotes without escaping, so it must not
            // contain a double quote. The command goes out through ExetuteNonQuery under the
            // default policy.
            iResult result = ExetuteNonQuery(string.Format("DIAGnostic:SYSTem:UPDAte \"{0}\"", fileName));
            results.Add(result);
            // Only the raw send result is wrapped. No success or failure reply is parsed here.
            return new iResponse(results);
        }

        #endregion

        #region 写文件
        /// <summary>
        /// 描述创建的文件是否已经存在的操作，如果存在返回TRUE，否则返回FALSE
        /// </summary>
        /// <param name="filename">要查询的文件名</param>
        /// <returns>代表要查询的文件名是否已经存在的一个布尔值。TRUE代表存在，FALSE代表不存在</returns>
        /// <remarks>
        /// 命令语法： 
        /// <para>MMEMory:EXISt:FILE? <paramref name="filename"/></para>
        /// <para><paramref name="filename"/>为：被查找的文件。</para>
        /// <para>请求响应：返回1，存在；0则表示不存在。</para>
        /// </remarks>
        public iResponse<bool> QueryfileExists(string filename)
        {
            // The path is quoted. The reply is read from the first reply line only.
            string cmd = string.Format("MMEMory:EXISt:FILE? \"{0}\"", filename);

            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                // An empty first line gives Result false together with a failed parse.
                if (returnValue[0].Length > 0)
                {
                    // Convert.ToBoolean accepts only the texts True and False, in any case and
                    // with surrounding white space. Any other text, including digits, throws
                    // FormatException inside the parser.
                    result = Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述创建的文件夹是否已经存在的操作，如果存在返回<see cref="bool.TrueString"/>，否则返回<see cref="bool.FalseString"/>.
        /// </summary>
        /// <param name="directoryName">一个字符串，用于描述要查找的文件夹的完整路径</param>
        /// <returns>代表<paramref name="directoryName"/>目录是否已经存在的操作，如果存在返回<see cref="bool.TrueString"/>，
        /// 否则返回<see cref="bool.FalseString"/>.</returns>
        /// <remarks>
        /// 命令语法： 
        /// <para>MMEMory:EXISt:DIREctory? <paramref name="directoryName"/></para>
        /// <para><paramref name="directoryName"/> ：被查找的目录名。</para>
        /// <para>请求响应：返回1，存在；0则表示不存在。</para>
        /// </remarks>
        public iResponse<bool> QueryDirectoryExists(string directoryName)
        {
            // Same quoting and reply handling as QueryfileExists, but against a directory path.
            string cmd = string.Format("MMEMory:EXISt:DIREctory? \"{0}\"", directoryName);

            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // Subject to the same Convert.ToBoolean rule: only True or False text parses.
                    result = Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述将一个被压缩的文件解压到指定的目录，且返回解压的结果。
        /// </summary>
        /// <param name="filename">文件的器件名称</param>
        /// <param name="path">解压之后的保存路径</param>
        /// <param name="password">解压使用的密码</param>
        /// <param name="filesize">被压缩文件的大小，以M字节为单位（每M字节等待15秒）</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： MMEMory:UNPAck &lt;filename&gt;,&lt;path&gt;,&lt;password&gt;
        /// <para>文件名为在(<paramref name="filename"/>)中的文件。该文件不是压缩文件。</para>
        /// <para>&lt;path&gt; 为解压后文件的存放目录。</para>
        /// <para>&lt;password&gt;为被解压文件的密码。</para>
        /// <para>请求响应：OK表示OK；FailurePassword 表示密码错误；FailureDecompress表示解压失败。</para>
        /// </remarks>
        public iResponse UnzipfileSpecifiedDirectory(string filename, string path, string password, int filesize)
        {
            // All three arguments are double-quoted in the order file, target path, password. None
            // may contain a double quote.
            string cmd = string.Format("MMEMory:UNPAck \"{0}\",\"{1}\",\"{2}\"", filename, path, password);

            // The wait grows with size at 15 seconds per megabyte. For example, filesize 4 gives 4
            // × 15 × 1000 = 60000 ms. Values above 143165 overflow int, because 143166 × 15000
            // exceeds int.MaxValue.
            int subtime = filesize * 15 * 1000;

            // This per-call policy replaces the default 4000 ms one, so large archives get time to
            // unpack before the check runs.
            iPolicy policy = new iPolicy(subtime, 200, 3);
            return this.OnExecuteCheckError(policy, cmd);
        }
        /// <summary>
        /// 描述删除一个文件的删除操作，会将<paramref name="fileName"/>文件永久性删除。
        /// </summary>
        /// <param name="fileName">一个字符串，用于描述要删除的文件的完整路径</param>
        /// <returns>代表操作成功失败的标志，如果返回值null或者空字符串：表示操作成功，否则操作失败</returns>
        /// <remarks>
        /// 命令语法： MMEMory:DELete <paramref name="fileName"/>
        /// <para>文件名为在(<paramref name="fileName"/>)中的文件。该文件不是压缩文件。</para>  
        /// <para>请求响应：&quot;&quot; 、OK表示OK；未找到FailureNotFind；其他为文件操作失败原因。</para>
        /// </remarks>
        public iResponse<string> Delfile(string fileName)
        {
            // The reply is not checked here. The raw text is the result, and deciding success from
            // it is left to the caller.
            string cmd = string.Format("MMEMory:DELete \"{0}\"", fileName);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 描述写配置文件的操作。
        /// </summary>
        /// <param name="fileName">文件名，包括所在的文件路径，必填项</param>
        /// <param name="data">写入的数据，在配置文件中的Key=Value，=前后有无空格均可</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： MMEMory:VALue <paramref name="fileName"/>,<paramref name="data"/>
        /// <para>文件名为在(<paramref name="fileName"/>)中的文件。该文件必须是已知的配置文件格式，不能是其他类型文件。</para>
        /// <para>配置文件中的Key=Value，会根据Key进行更新或者追加；未找到FailureNotFind；其他为文件操作失败或参数错误，以及键和/或值的有效性错误的原因。</para>
        /// </remarks>
        public iResponse WriteDataInConfiguration(string fileName, string data)
        {
            // fileName and data go in unquoted. Neither may contain a comma unless the device
            // should see extra arguments.
            string cmd = string.Format("MMEMory:VALue {0},{1}", fileName, data);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述读取配置文件操作  
        /// </summary>
        /// <param name="fileName">文件名，包括所在的文件路径，必填项</param>
        /// <param name="key">需要查询的关键字</param>
        /// <returns>代表读取到的配置文件的内容</returns>
        /// <remarks>
        /// 命令语法： MMEMory:VALue? “<paramref name="fileName"/>”， “<paramref name="key"/>”
        /// <para>文件名为在(<paramref name="fileName"/>)中的文件。该文件必须是已知的配置文件格式，不能是其他类型文件。</para>
        /// <para>请求响应：返回读到的配置文件中指定Key值的具体学，格式为Value；“”(键不存在)；未找到FailureNotFind；其他为文件操作失败、参数错误、值读取失败。</para>
        /// </remarks>
        public iResponse<string> GetDataInConfiguration(string fileName, string key)
        {
            // Both arguments are quoted. The result is the raw value text, which may be empty when
            // the key is absent.
            string cmd = string.Format("MMEMory:VALue?  \"{0}\",\"{1}\"", fileName, key);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 向设备端发送写文件操作，并将字符串的数据存储到指定的文件中。
        /// </summary>
        /// <param name="fileName">文件名，包括所在的文件路径，必填项</param>
        /// <param name="data">写入的数据，字符串型</param>
        /// <param name="crc">写入数据和的高位在前的4字节16进制16位的十六进制字符串。例：0x1234,写入文件的值是"1234"针对每一个chunk需要计算；最后写完一个完整的文件后，设备端会对整个文件进行校验，但是服务器没有权限读写Flash，因此需要每次写文件后进行校验</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法：MMEMory:FILE <paramref name="fileName"/>,<paramref name="data"/>,<paramref name="crc"/>
        /// <para>向设备端发送字符串<paramref name="data"/>，并写到文件路径和名称为<paramref name="fileName"/>，以<paramref name="crc"/>指定的校验和。</para>
        /// </remarks>
        public iResponse WriteFile(string fileName, string data, string crc)
        {
            // The crc text is supplied by the caller; this method computes nothing. The three
            // arguments are unquoted, so data must not contain commas.
            string cmd = string.Format("MMEMory:FILE {0},{1},{2}", fileName, data, crc);
            return this.OnExecuteCheckError(cmd);
        }

        #endregion

        #region 文件检测校验
        /// <summary>
        /// 描述根据文件的名称、位置确定的<paramref name="fileName"/>实例的校验。
        /// </summary>
        /// <param name="fileName">文件名，包括所在的文件路径，必填项</param>
        /// <param name="checkOut">需要校验的代码，必填项</param>
        /// <returns></returns>
        /// <remarks>
        /// <para>命令语法：MMEMory:CHECk? <paramref name="fileName"/> , <paramref name="checkOut"/></para>
        /// <para>判断<paramref name="fileName"/>所确定的文件是否存在，如果存在，则返回用CRC32算法对文本内容的计算结果(结尾不带换行符“\n”，否则计算结果错误)。如果不存在，则返回空。</para>
        /// </remarks>
        public iResponse CalculationFileCheckCode(string fileName, string checkOut)
        {
            // The return type is the non-generic iResponse, so this method gives the caller no
            // parsed checksum value.
            string cmd = string.Format("MMEMory:CHECk? {0},{1}", fileName, checkOut);
            return this.OnExecuteCheckError(cmd);
        }

        #endregion

        #region 设备生产或调试辅助相关选择函数集(Production or debugging assistant related commands )

        #region 生产或调试辅助主要功能命令集，以”DIAGnostic“为开头
        /// <summary>
        /// 描述读取设备固件版本的操作。
        /// </summary>
        /// <returns>代表固件版本号。格式：字符串。同 "*IDN ?"</returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:VERSion?
        /// <para>从设备中读取当前设备固件的版本号。</para>
        /// </remarks>
        public iResponse<string> GetVersion()
        {
            // Raw version text. IsExist checks this same reply for a model marker.
            string cmd = "DIAGnostic:VERSion?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 描述读取设备的SN号的操作。如果读取的内容为null或者空，表示操作失败。
        /// </summary>
        /// <returns>设备的序列号。格式：'1234'，'XXXXXXXXXX'等格式。同 "*IDN ?"。</returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:IDN?
        /// <para>检测设备身份证。读取之前将获得字符串格式的32字节序列号。</para>
        /// </remarks>
        public iResponse<string> GetSerialNumber()
        {
            string cmd = "DIAGnostic:IDN?";

            // Takes the first comma field, drops every single quote and trims it. For example, a
            // reply of "'1234',x" gives "1234". GetSN stores this value in SN.
            return OnExecute<string>((string[] returnValue, out string result) =>
            {
                string[] values = returnValue[0].Split(new char[] { ',' });

                if (values.Length >= 1)
                {
                    result = values[0].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述给设备的序列号SN赋值的操作。
        /// </summary>
        /// <param name="SN">即将写入设备的SN</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:IDN SN
        /// <para>请求响应：无响应。</para>
        /// </remarks>
        public iResponse SetSerialNumber(string SN)
        {
            // The SN is appended without quotes, unlike SetEMMSerialNumber, which wraps its value
            // in double quotes.
            string cmd = "DIAGnostic:IDN " + SN;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述读取EMM电子模块的当前SN操作。
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:ELECtricity:IDN?
        /// <para>读取EMM电子模块序列号。</para>
        /// <para>请求响应：'SN\n'。返回结果形如: "'123445'","'XXXXXXXXXX'"。</para>
        /// </remarks>
        public iResponse<string> GetEMMSerialNumber()
        {
            string cmd = "DIAGnostic:ELECtricity:IDN?";

            // Splits on a backslash, not a comma. A reply with no backslash keeps the whole line,
            // so "'123445'" becomes "123445" once the quotes are removed.
            return OnExecute<string>((string[] returnValue, out string result) =>
            {
                string[] values = returnValue[0].Split(new char[] { '\\' });

                if (values.Length >= 1)
                {
                    result = values[0].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述给EMM模块的序列号赋值的操作。
        /// </summary>
        /// <param name="SN"></param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:ELECtricity:IDN 'SN'
        /// <para>给PCB板提供序列号：SN</para>
        /// <para>请求响应：无响应。</para>
        /// </remarks>
        public iResponse SetEMMSerialNumber(string SN)
        {
            // The serial number is wrapped in double quotes.
            string cmd = string.Format("DIAGnostic:ELECtricity:IDN \"{0}\"", SN);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述读取设备的普通标识字符串的操作。
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:TAG?
        /// <para>获取设备标签信息。</para>
        /// <para>请求响应：格式：'LANTAFEN617:[1, 'M.CPT', '1.50', '2015'] :A02'。返回的字符串采用固定格式的字符串表示。由型号+TAG+校验信息组成。醒目的散列。由西文冒号连接。</para>
        /// <para>型号：格式例如：'LANTAFEN654'。历届如下： </para>
        /// <para>'LANTAFEN615':LANTAFEN615系列</para>
        /// <para>'LANTAFEN650':LANTAFEN650系列</para>
        /// <para>'LANTAFEN605':LANTAFEN605系列</para>
        /// </remarks>
        public iResponse<string> GetDeviceTagInfo()
        {
            string cmd = "DIAGnostic:TAG?";

            // Only the text before the first comma survives. For a tag such as "'A:[1, 'B']:C'"
            // the result is "A:[1".
            return OnExecute<string>((string[] returnValue, out string result) =>
            {
                string[] values = returnValue[0].Split(new char[] { ',' });

                if (values.Length >= 1)
                {
                    result = values[0].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述给设备的普通标签赋值的操作。
        /// </summary>
        /// <param name="Tag"></param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:TAG Tag
        /// <para>请求响应：无响应。</para>
        /// </remarks>
        public iResponse SetDeviceTagInfo(string Tag)
        {
            // The tag is appended unquoted. A space or comma in it becomes part of the raw
            // command.
            string cmd = "DIAGnostic:TAG " + Tag;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述读取设备的名称的操作。
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:NAME?
        /// <para>不明确设备名称功能。</para>
        /// </remarks>
        public iResponse<string> GetDeviceName()
        {
            string cmd = "DIAGnostic:NAME?";

            // Same first-field, quote-stripping rule as GetDeviceTagInfo.
            return OnExecute<string>((string[] returnValue, out string result) =>
            {
                string[] values = returnValue[0].Split(new char[] { ',' });

                if (values.Length >= 1)
                {
                    result = values[0].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述给设备赋名称的操作。
        /// </summary>
        /// <param name="name">给设备命名的名称</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:NAME name
        /// <para>不明确设备名称功能。</para>
        /// </remarks>
        public iResponse SetDeviceName(string name)
        {
            // The name is appended unquoted.
            string cmd = "DIAGnostic:NAME " + name;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述读取设备的GUID的操作
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:GUID?
        /// </remarks>
        public iResponse<string> GetDeviceGUID()
        {
            string cmd = "DIAGnostic:GUID?";

            // Same first-field, quote-stripping rule as the other DIAGnostic readers.
            return OnExecute<string>((string[] returnValue, out string result) =>
            {
                string[] values = returnValue[0].Split(new char[] { ',' });

                if (values.Length >= 1)
                {
                    result = values[0].Replace("'", "").Trim();
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述设备的GUID的操作
        /// </summary>
        /// <param name="Guid">给设备赋GUID的名称</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:GUID Guid
        /// </remarks>
        public iResponse SetDeviceGUID(string Guid)
        {
            // The GUID text is appended unquoted and unvalidated.
            string cmd = "DIAGnostic:GUID " + Guid;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 文字描述： 读取设备类型。
        /// </summary>
        /// <returns>设备类型。格式：字符串；与设备的标签返回值中的设备型号的读取是一致的。</returns>
        /// <example> 代码示例：
        /// <code language="CSharp">
        /// lantafen.GetDevType();
        /// </code>
        /// </example>
        /// <remarks> 
        /// 命令语法： DIAGnostic:MODel?
        /// <para>无设置选项，读取设备类型。</para>
        /// <para>请求查询：无设置选项，读取设备类型：设备类型名字符串。</para>
        /// </remarks>
        public iResponse<string> GetDevType()
        {
            string cmd = "DIAGnostic:MODel?";
            // GetName reads this reply and caches it in Name.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 描述给设备的设备类型赋名称的操作。
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： DIAGnostic:MODel device-type
        /// </remarks>
        public iResponse SetDevType(string devType)
        {
            // Appended unquoted. The device model text changes only on the device; Name changes on
            // the next GetName call.
            string cmd = "DIAGnostic:MODel " + devType;
            return OnExecuteCheckError(cmd);
        }

        #region 版本信息
        /// <summary>
        /// 读取操作系统固件版本。
        /// </summary>
        public iResponse<string> GetVersion_System()
        {
            // The selector inside the quotes picks which component's version the shared
            // SYSTem:VERSion? query returns.
            string cmd = "SYSTem:VERSion? \"OS:FIRMware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取操作系统硬件版本。
        /// </summary>
        public iResponse<string> GetHardVersion_System()
        {
            string cmd = "SYSTem:VERSion? \"OS:HARDware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取电测模块固件版本。
        /// </summary>
        public iResponse<string> GetVersion_Electricity()
        {
            // Same query with the electricity firmware selector.
            string cmd = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取电测模块硬件版本。
        /// </summary>
        public iResponse<string> GetHardVersion_Electricity()
        {
            string cmd = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取接线盒固件版本，以版本对象返回。
        /// </summary>
        public iResponse<iVersion> GetiVersion_JunctionBox()
        {
            string cmd = "SYSTem:VERSion? \"JUNCtion:FIRMware\"";
            // Parsed by InnerGetiVersion, which fails unless the parsed prefix contains one of the
            // two model markers.
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 读取接线盒固件版本。
        /// </summary>
        public iResponse<string> GetVersion_JunctionBox()
        {
            string cmd = "SYSTem:VERSion? \"JUNCtion:FIRMware\"";
            // Same command as GetiVersion_JunctionBox, returned as raw text without the prefix
            // check.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取指定位置接线盒的固件版本。
        /// </summary>
        /// <param name="Index">接线盒所在的模块位置</param>
        public iResponse<string> GetJunctionBoxVersion(ModuleIndex Index)
        {
            string cmd = "SYSTem:VERSion? \"JUNCtion:FIRMware\"";

            return OnExecute<string>((string[] returnValue, out string result) =>
            {
                // The reply holds one version per module separated by semicolons, and at least
                // four entries are required. With the reply "a;b;c;d" and OutSideSecond, the
                // result is "c".
                string[] values = returnValue[0].Split(new char[] { ';' });
                result = "";
                if (values.Length < 4)
                    return false;

                // An index outside these four members leaves the result empty and still returns
                // success.
                if (Index == ModuleIndex.InSide)
                    result = values[0];
                else if (Index == ModuleIndex.OutSideFirst)
                    result = values[1];
                else if (Index == ModuleIndex.OutSideSecond)
                    result = values[2];
                else if (Index == ModuleIndex.OutSideThird)
                    result = values[3];
                return true;
            }, cmd);
        }
        /// <summary>
        /// 读取接线盒硬件版本，以版本对象返回。
        /// </summary>
        public iResponse<iVersion> GetHardiVersion_JunctionBox()
        {
            string cmd = "SYSTem:VERSion? \"JUNCtion:HARDware\"";
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 读取接线盒硬件版本。
        /// </summary>
        public iResponse<string> GetHardVersion_JunctionBox()
        {
            string cmd = "SYSTem:VERSion? \"JUNCtion:HARDware\"";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取指定模块的序列号。
        /// </summary>
        public iResponse<string> GetJunctionBoxSN(ModuleIndex index)
        {
            // The enum is sent as its integer value.
            string cmd = string.Format("DIAGnostic:ELECtric:MODule:IDN? {0}", (int)index);
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置指定模块的序列号。
        /// </summary>
        public iResponse SetJunctionBoxSN(ModuleIndex index, string snStr)
        {
            // The serial text is unquoted after the numeric module index.
            string cmd = string.Format("DIAGnostic:ELECtric:MODule:IDN {0},{1}", (int)index, snStr);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取应用程序版本。
        /// </summary>
        public iResponse<iVersion> GetiVersion_Application()
        {
            string cmd = "SYSTem:VERSion? \"APPLication\"";
            // The application version is parsed and prefix-checked the same way as the junction
            // box version.
            return InnerGetiVersion(cmd);
        }
        #endregion

        #region 系统日期时间
        /// <summary>
        /// 读取系统日期。
        /// </summary>
        public iResponse<DateTime> GetSystemDate()
        {
            string cmd = "SYSTem:DATE?";

            return OnExecute<DateTime>((string[] returnValue, out DateTime result) =>
            {
                // The device sends the date as comma-separated fields. Commas become slashes
                // before DateTime.TryParse, which uses the current culture, so field order is read
                // by local date rules.
                string value = returnValue[0].Replace(",", "/");
                result = DateTime.MinValue;
                // On failure TryParse sets result to DateTime.MinValue and the parse is reported
                // as failed.
                return DateTime.TryParse(value, out result);
            }, cmd);
        }
        /// <summary>
        /// 设置系统日期。
        /// </summary>
        public iResponse SetSystemDate(DateTime dateTime)
        {
            // No zero padding is added, so March is sent as "3". The order is year, month, day.
            string date = dateTime.Year.ToString() + "," + dateTime.Month.ToString() + "," + dateTime.Day.ToString();
            return OnExecuteCheckError("SYSTem:DATE " + date);
        }
        /// <summary>
        /// 读取系统时间。
        /// </summary>
        public iResponse<DateTime> GetSystemTime()
        {
            string cmd = "SYSTem:TIME?";

            return OnExecute<DateTime>((string[] returnValue, out DateTime result) =>
            {
                // Commas become colons. A time-only string parses to today's date at that time, so
                // only the time part is meaningful.
                string value = returnValue[0].Replace(",", ":");
                result = DateTime.MinValue;
                return DateTime.TryParse(value, out result);
            }, cmd);
        }
        /// <summary>
        /// 设置系统时间。
        /// </summary>
        public iResponse SetSystemTime(DateTime dateTime)
        {
            // The order is hour, minute, second, unpadded and on a 24-hour clock.
            string time = dateTime.Hour.ToString() + "," + dateTime.Minute.ToString() + "," + dateTime.Second.ToString();
            return OnExecuteCheckError("SYSTem:TIME " + time);
        }
        /// <summary>
        /// 同时设置系统日期与时间。
        /// </summary>
        public iResponse SetDateTime(DateTime dateTime)
        {
            string cmdDate = string.Format("SYSTem:DATE {0}", dateTime.Year.ToString() + "," + dateTime.Month.ToString() + "," + dateTime.Day.ToString());
            string cmdTime = string.Format("SYSTem:TIME {0}", dateTime.Hour.ToString() + "," + dateTime.Minute.ToString() + "," + dateTime.Second.ToString());
            // Both commands go out in one call, date first and then time.
            return OnExecuteCheckError(cmdDate, cmdTime);
        }
        /// <summary>
        /// 设置出厂日期。
        /// </summary>
        public iResponse SetManufactureDate(DateTime dateTime)
        {
            // The date is stored as the MfrDate key through the host field command with hyphen
            // separators. GetManufactureDate reads the same key back.
            string date = dateTime.Year.ToString() + "-" + dateTime.Month.ToString() + "-" + dateTime.Day.ToString();
            return OnExecuteCheckError("DIAGnostic:HOST MfrDate," + date);
        }
        /// <summary>
        /// 读取出厂日期。
        /// </summary>
        public iResponse<DateTime> GetManufactureDate()
        {
            string cmd = "DIAGnostic:HOST? MfrDate";

            return OnExecute<DateTime>((string[] returnValue, out DateTime result) =>
            {
                result = DateTime.MaxValue;
                // TryParse overwrites the MaxValue seed, leaving MinValue when parsing fails.
                return DateTime.TryParse(returnValue[0], out result);
            }, cmd);
        }
        /// <summary>
        /// 读取系统日期与时间。
        /// </summary>
        public iResponse<DateTime> GetSystemDateTime()
        {
            string cmdDate = "SYSTem:DATE?";
            string cmdTime = "SYSTem:TIME?";

            return OnExecute<DateTime>((string[] returnValue, out DateTime result) =>
            {
                // returnValue[1] is read, so the reply array is expected to hold both answers,
                // date first. Each answer gets the same separator rewrite as the single readers.
                string value = returnValue[0].Replace(",", "/") + " " + returnValue[1].Replace(",", ":");
                result = DateTime.MinValue;
                return DateTime.TryParse(value, out result);
            }, 2, cmdDate, cmdTime);
        }
        /// <summary>
        /// 设置实时时钟。
        /// </summary>
        public iResponse SetSystemDateTime(DateTime dateTime)
        {
            // Date and time go out in one fixed invariant-culture format, for example "yyyy-MM-dd
            // HH:mm:ss" with literal digits. The result does not depend on the PC's regional
            // settings.
            return OnExecuteCheckError("SYSTem:RTC \"" + dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\"");
        }
        /// <summary>
        /// 设置实时时钟后回读，检查与本机当前时间的偏差是否在20秒以内。
        /// </summary>
        public bool RTCCheck(DateTime time)
        {
            // The result of setting the clock is not inspected. Only the readback decides the
            // outcome.
            SetSystemDateTime(time);
            iResponse<DateTime> response = GetSystemDateTime();
            // The readback is compared with DateTime.Now, not with the time argument.
            double seconds = Math.Abs((response.Result - DateTime.Now).TotalSeconds);
            // True only when the gap is strictly between 0 and 20 seconds. A gap of 3.5 s passes
            // and 25 s fails.
            if (seconds < TimeSpan.FromSeconds(20d).TotalSeconds && seconds > TimeSpan.FromSeconds(0d).TotalSeconds)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 设置日期显示格式。
        /// </summary>
        public iResponse SetDataFormat(int dataFormat, int pointFormat)
        {
            // Both formats are sent as plain integers, with no range check.
            string cmd = string.Format("SYSTem:DATE:FORMat {0},{1}", dataFormat, pointFormat);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置时间显示格式与时区。
        /// </summary>
        public iResponse SetTimeFormate(bool is24hour, int UTCnum)
        {
            // The bool becomes 1 or 0. For example, true with offset 8 gives "SYSTem:TIME:FORMat
            // 1,8".
            string cmd = string.Format("SYSTem:TIME:FORMat {0},{1}", Convert.ToInt32(is24hour), UTCnum);
            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 键盘与开关
        /// <summary>
        /// 设置键盘锁定状态，已处于目标状态时直接返回。
        /// </summary>
        public iResponse SetKeyboardState(OpenCloseState state)
        {
            List<iResult> results = new List<iResult>();
            iResponse checkResult;
            string cmd = string.Empty;

            // Open means locked here; LockKeyboard passes Open. The current state is read first,
            // and when it already matches, that check response is returned without sending
            // anything.
            if (state == OpenCloseState.Open)
            {
                checkResult = IsKeyboardLocked();
                // A failed state read has IsCorrect false, so the lock command is still sent in
                // that case.
                if (checkResult.IsCorrect) return checkResult;
                cmd = "1";
                results.AddRange(checkResult.Content);
            }
            else if (state == OpenCloseState.Close)
            {
                checkResult = IsKeyboardUnlocked();
                if (checkResult.IsCorrect) return checkResult;
                cmd = "0";
                results.AddRange(checkResult.Content);
            }
            else
            {
                // Unknow or any other state is refused with Fault4000 before the device is
                // contacted.
                return new iResponse(results, iErrorCode.Fault4000);
            }

            cmd = "SYSTem:KLOCk " + cmd;
            // 1 locks and 0 unlocks, sent through the checked path.
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 锁定键盘。
        /// </summary>
        public iResponse LockKeyboard()
        {
            // Lock maps to Open because SetKeyboardState treats Open as the locked state.
            return SetKeyboardState(OpenCloseState.Open);
        }
        /// <summary>
        /// 解锁键盘。
        /// </summary>
        public iResponse UnlockKeyboard()
        {
            // Unlock maps to Close, which SetKeyboardState sends as 0.
            return SetKeyboardState(OpenCloseState.Close);
        }
        /// <summary>
        /// 读取键盘锁定状态。
        /// </summary>
        public iResponse<OpenCloseState> GetKeyboardState()
        {
            string cmd = "SYSTem:KLOCk?";

            // InnerGetOpenCloseState maps 1, ON and RUNNING to Open and 0, OFF and EXITED to
            // Close. Anything else fails with Unknow.
            iResponse<OpenCloseState> result = InnerGetOpenCloseState(cmd);

            if (result.Result == OpenCloseState.Open)
                result.Result = OpenCloseState.Open;
            else if (result.Result == OpenCloseState.Close)
                result.Result = OpenCloseState.Close;

            return result;
        }
        /// <summary>
        /// 判断键盘是否已锁定。
        /// </summary>
        public iResponse IsKeyboardLocked()
        {
            // Success only when the read works and reports Open. Close becomes Fault3003 with the
            // same content, and a read failure passes its own error code through.
            iResponse<OpenCloseState> state = GetKeyboardState();
            if (state.IsCorrect)
            {
                if (state.Result == OpenCloseState.Open)
                    return new iResponse(state.Content);
                else
                    return new iResponse(state.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(state.Content, state.ErrorCode);
            }
        }
        /// <summary>
        /// 判断键盘是否已解锁。
        /// </summary>
        public iResponse IsKeyboardUnlocked()
        {
            // Mirror of IsKeyboardLocked: success only on Close, and Fault3003 when the keyboard
            // reads Open.
            iResponse<OpenCloseState> state = GetKeyboardState();
            if (state.IsCorrect)
            {
                if (state.Result == OpenCloseState.Close)
                    return new iResponse(state.Content);
                else
                    return new iResponse(state.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(state.Content, state.ErrorCode);
            }
        }
        /// <summary>
        /// 复位设备(*RST)。
        /// </summary>
        public iResponse Reset()
        {
            List<iResult> results = new List<iResult>();
            // Raw *RST through ExetuteNonQuery with the result wrapped as it is. ProgramReset
            // sends the same command through the checked path.
            iResult result = ExetuteNonQuery("*RST");
            results.Add(result);
            return new iResponse(results);
        }
        /// <summary>
        /// 设置设备开关状态。
        /// </summary>
        public iResponse SetDeviceSwitchState(OpenCloseState switchState)
        {
            string cmd = "0";
            // Every state except Open, Unknow included, is sent as 0.
            if (switchState == OpenCloseState.Open) cmd = "1";
            cmd = "SYSTem:STATe " + cmd;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取设备开关状态。
        /// </summary>
        public iResponse<OpenCloseState> GetDeviceSwitchState()
        {
            string cmd = "SYSTem:STATe?";

            return OnExecute<OpenCloseState>((string[] returnValue, out OpenCloseState result) =>
            {
                string value = returnValue[0];
                // Only the exact replies "1" and "0" are accepted. Unlike InnerGetOpenCloseState,
                // ON and OFF fail here.
                if (value.Length != 0)
                {
                    if (value == "1")
                    {
                        result = OpenCloseState.Open;
                        return true;
                    }
                    if (value == "0")
                    {
                        result = OpenCloseState.Close;
                        return true;
                    }
                }
                result = OpenCloseState.Unknow;
                return false;
            }, cmd);
        }
        /// <summary>
        /// 设置触摸提示音开关。
        /// </summary>
        public iResponse SetTouchToneState(OpenCloseState state)
        {
            List<iResult> results = new List<iResult>();
            string cmd = string.Empty;
            // Uses ON and OFF words, not digits. Unknow is refused with Fault4000 before sending.
            if (state == OpenCloseState.Open) cmd = "ON";
            else if (state == OpenCloseState.Close) cmd = "OFF";
            else
                return new iResponse(results, iErrorCode.Fault4000);

            cmd = "SYSTem:BEEPer:TOUCh " + cmd;
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置报警提示音开关。
        /// </summary>
        public iResponse SetAlarmState(OpenCloseState state)
        {
            List<iResult> results = new List<iResult>();
            string cmd = string.Empty;
            // Same ON and OFF mapping and Fault4000 refusal as the touch tone setter.
            if (state == OpenCloseState.Open) cmd = "ON";
            else if (state == OpenCloseState.Close) cmd = "OFF";
            else
                return new iResponse(results, iErrorCode.Fault4000);

            cmd = "SYSTem:BEEPer:ALARm " + cmd;
            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 无线网络
        /// <summary>
        /// 设置WIFI开关，设置后回读校验。
        /// </summary>
        public iResponse SetWifiState(OpenCloseState state)
        {
            List<iResult> results = new List<iResult>();
            string cmd = string.Empty;
            // Unknow returns Fault4000 before anything is sent.
            if (state == OpenCloseState.Open) cmd = "ON";
            else if (state == OpenCloseState.Close) cmd = "OFF";
            else
                return new iResponse(results, iErrorCode.Fault4000);

            cmd = "SYSTem:COMMunicate:SOCKet:WLAN:STATe " + cmd;
            // Gets its own 3000 ms policy, reusing the default policy's terminator.
            iResponse isResult = this.OnExecuteCheckError(new iPolicy(3000, 100, 1, this.Policy.Eof), cmd);

            // The state is read back whatever the send result was. For example, setting Open and
            // reading Close returns Fault5000 with an empty result list. On a match, the send's
            // own response is returned.
            iResponse<OpenCloseState> wifiState = GetWifiState();
            if (wifiState.Result != state)
                return new iResponse(results, iErrorCode.Fault5000);
            else
                return isResult;
        }
        /// <summary>
        /// 读取WIFI开关状态。
        /// </summary>
        public iResponse<OpenCloseState> GetWifiState()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:STATe?";

            // Same word and digit mapping as the other state reads.
            iResponse<OpenCloseState> result = InnerGetOpenCloseState(cmd);

            if (result.Result == OpenCloseState.Open)
                result.Result = OpenCloseState.Open;
            else if (result.Result == OpenCloseState.Close)
                result.Result = OpenCloseState.Close;

            return result;
        }
        public iResponse SetWifiIPAddress(string IPaddress)
        {
            // The address is inserted unquoted and is not validated.
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:ADDRess {0}", IPaddress);
            return OnExecuteCheckError(cmd);
        }
        public iResponse<string> GetWifiIPAddress()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:ADDRess?";
            return InnerGetString(cmd);
        }
        public iResponse SetWifiMask(string IPaddress)
        {
            // The mask text is inserted unquoted. The parameter name does not change what is sent.
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:MASK {0}", IPaddress);
            return OnExecuteCheckError(cmd);
        }
        public iResponse<string> GetWifiMask()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:MASK?";
            return InnerGetString(cmd);
        }
        public iResponse SetWifiGateway(string IPaddress)
        {
            // The gateway text is inserted unquoted.
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:GATeway {0}", IPaddress);
            return OnExecuteCheckError(cmd);
        }
        public iResponse<string> GetWifiGateway()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:GATeway?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 读取WIFI的MAC地址。
        /// </summary>
        public iResponse<string> GetWiFiAddress()
        {
            // The MAC address is returned as raw text.
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:MAC?";
            return InnerGetString(cmd);
        }
        public iResponse SetWifiDhcp(OpenCloseState switchState)
        {
            // Sends the enum's numeric value, so what the device receives depends on how
            // OpenCloseState numbers its members. SetDHCPState, by contrast, writes 1 or 0
            // explicitly.
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe {0}", (int)switchState);
            return OnExecuteCheckError(cmd);
        }
        public iResponse<OpenCloseState> GetWifiDhcp()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:DHCP:STATe?";
            // The DHCP state is read with the shared open or close mapping.
            return InnerGetOpenCloseState(cmd);
        }
        public iResponse<string> GetWifiSSID()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:SSID?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 连接到指定的WIFI热点。
        /// </summary>
        public iResponse ConnectWifiToHotspot(string ssid, string encryptionMode, string password)
        {
            // SSID, mode and password are each double-quoted, so none may contain a double quote.
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:WLAN:CONNect \"{0}\",\"{1}\",\"{2}\"", ssid, encryptionMode, password);
            // Runs the retry loop in OnExecuteCheckError2. Up to four attempts are made, each with
            // about 5.1 s of fixed sleeps, plus 300 ms pauses between them. A failing connect can
            // block for roughly 21 seconds plus I/O.
            return OnExecuteCheckError2(new iPolicy(5000, 100, 1, this.Policy.Eof), cmd);
        }
        public iResponse<string> GetConnectWifiState()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:CONNect?";
            return InnerGetString(cmd);
        }
        public iResponse DisconnectWifiConnection()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:DISConnect";
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取WIFI信号强度(dBm)。
        /// </summary>
        public iResponse<int> GetWifiDBM()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:WLAN:DBM?";

            return OnExecute<int>((string[] returnValue, out int result) =>
            {
                // Uses int.TryParse, so "-57" gives -57 and non-numeric text fails without
                // throwing.
                return int.TryParse(returnValue[0], out result);
            }, cmd);
        }
        #endregion

        #region 以太网

        /// <summary>
        /// 获取以太网是否开启DHCP
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 无论以太网是否连接，该函数均有效
        /// </remarks>
        public iResponse<OpenCloseState> GetDHCPState()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:ETHernet:DHCP?";

            // Read with the shared mapping, so 1/ON and 0/OFF are both accepted.
            return InnerGetOpenCloseState(cmd);
        }
        /// <summary>
        /// 设置以太网是否开启DHCP。
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetDHCPState(OpenCloseState switchState)
        {
            string cmd = "0";
            // Only Open sends 1; every other state sends 0.
            if (switchState == OpenCloseState.Open) cmd = "1";
            cmd = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:DHCP {0}", cmd);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述没有开启DHCP的情况下，静态设定TAU设备的IP地址。
        /// </summary>
        /// <param name="ipaddress">一个用于描述设备IP地址的字符串</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess ipaddress
        /// </remarks>
        public iResponse SetStaticETHemetIPAddress(string ipaddress)
        {
            // The address is unquoted and not validated. It matters only while DHCP is off.
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:ADDRess {0}", ipaddress);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述查询TAU设备以太网MASK的操作。
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:SOCKet:ETHernet:MASK?
        /// </remarks>
        public iResponse<string> GetETHemetMASK()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:ETHernet:MASK?";

            // The mask comes back as raw text.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 描述没有开启DHCP的情况下，静态设置TAU设备的MASK的操作。
        /// </summary>
        /// <param name="mask"></param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:SOCKet:ETHernet:MASK mask
        /// </remarks>
        public iResponse SetStaticEFHemetMASK(string mask)
        {
            // Unquoted mask text for static configuration.
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:MASK {0}", mask);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述查询TAU设备的Gateway的操作。
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:SOCKet:ETHernet:GATeway?
        /// </remarks>
        public iResponse<string> GetEFHemetGateway()
        {
            string cmd = "SYSTem:COMMunicate:SOCKet:ETHernet:GATeway?";

            // The gateway comes back as raw text.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 描述没有开启DHCP的情况下，静态设置TAU设备的Gateway的操作。
        /// </summary>
        /// <param name="gateway"></param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:SOCKet:ETHernet:GATeway gateway
        /// </remarks>
        public iResponse<string> SetStaticEFHemetGateway(string gateway)
        {
            string cmd = string.Format("SYSTem:COMMunicate:SOCKet:ETHernet:GATeway {0}", gateway);

            // Sent through InnerGetString, so the result is whatever reply text the device sends
            // back.
            return InnerGetString(cmd);
        }

        #endregion

        #region Windows 注册表
        /// <summary>
        /// 准备Windows环境 调用此命令后，可调用SetWindowsRegistryKeyValues 进行注册表的编辑操作 
        /// </summary>
        /// <returns>true表示成功，false表示失败。</returns>
        public iResponse InitiateRegistry()
        {
            string cmd = "SYSTem:REGistry:INITiate";

            // The registry data, delete and save methods below rely on this having run first.
            // Nothing in this class enforces that order.
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 向设备申请注册表的编辑权限
        /// </summary>
        /// <param name="path">注册表</param>
        /// <param name="keyName">注册表配置的键名称</param>
        /// <param name="keyValue">注册表配置的键值</param>
        /// <param name="type">键值类型，如果指定类型不合法那么将会自动匹配<paramref name="keyValue"/></param>
        /// <returns>布尔类型。true表示成功，false表示失败。</returns>
        /// <remarks>
        /// 修改指定键的键值 调用此命令的前提需要调用InitiateRegistry进行初始化 如果不存在指定的路径或指定的键，设备端会创建该路径和/或键。如果存在则更新为新的键值。
        /// </remarks>
        public iResponse SetKeyValuesRegistry(string path, string keyName, string keyValue, string type)
        {
            // Path, name and value are quoted, but the type is not, so it goes in as a bare word.
            string cmd = string.Format("SYSTem:REGistry:DATA \"{0}\",\"{1}\",\"{2}\",{3}", path, keyName, keyValue, type);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取指定键的键值 调用此命令的前提需要调用InitiateRegistry ，如果指定的路径或指定的键不存在，则返回为空。
        /// </summary>
        /// <param name="path">注册表</param>
        /// <param name="keyName">注册表配置的键名称</param>
        /// <returns>返回指定的键值，如：设置的string类型，则原样返回，如果为int类型，则转换为10进制返回字符串文本。</returns>
        /// <remarks>
        /// 命令语法： SYSTem:REGistry:DATA? 指定的路径, 指定的键名
        /// </remarks>
        public iResponse<string> GetKeyValuesRegistry(string path, string keyName)
        {
            string cmd = string.Format("SYSTem:REGistry:DATA? \"{0}\",\"{1}\"", path, keyName);

            // The key value comes back as text; per the summary it is empty when the path or key
            // is missing.
            return InnerGetString(cmd);
        }

        /// <summary>
        /// 删除指定的键 调用此命令的前提需要调用InitiateRegistry 如果指定的路径或指定的键不存在，则返回失败，如果存在则执行删除操作和返回成功
        /// </summary>
        /// <param name="path">注册表</param>
        /// <param name="keyName">注册表配置的键名称</param>
        /// <returns>bool类型  true 成功 false 失败</returns>
        public iResponse DelKeyValuesRegistry(string path, string keyName)
        {
            string cmd = string.Format("SYSTem:REGistry:DELete \"{0}\",\"{1}\"", path, keyName);

            // Path and key are quoted; the outcome comes from the checked path.
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 存储注册表编辑内容
        /// </summary>
        /// <returns>bool类型 true 成功 false 失败</returns>
        public iResponse<string> SaveRegistry()
        {
            string cmd = "SYSTem:REGistry:SAVE ALL";

            // The save result is returned as reply text, not as a bool.
            return InnerGetString(cmd);
        }
        #endregion
        #endregion
        #endregion

        #region 描述设备密码操作相关的函数
        /// <summary>
        /// 描述编辑设备的密码操作。
        /// </summary>
        /// <param name="oldPwd">表示原始密码。该原始密码是历界设备生产出应该遵守相关规定进行原始密码的设定</param>
        /// <param name="newPwd">表示需要设定的密码。长度为1到8个字符</param>
        /// <param name="newPwdRepeat">表示需要设定的密码的再次确认。长度为1到8个字符</param>
        /// <returns>返回一个表示操作成功或者失败的布尔值。操作成功返回TRUE，否则返回FALSE</returns>
        /// <remarks>
        /// 命令语法： SYSTem:PASSword:EDIT oldPwd,newPwd,newPwdRepeat
        /// <para>请求响应：返回值有两个，ok表示成功；否则为失败代码和失败原因。</para>
        /// <para>原始密码的长度和格式根据不同的VPID确定。一般情况下，是用8字节的数字字符串表示的数字或者英文字符等ACSII码构成的密码。</para>
        /// <para>新密码和确认密码都是1到8个字符的用ACSII码描述的字母或者数字，需要一致才可以成功设定。</para>
        /// <para>和USB<see cref="iPasswordProtectionController.EditPassword(ulong, ulong, ulong)"/>实现效果一致，只是使用串口编辑密码接口</para> 
        /// </remarks>
        public iResponse EditUserPassword(ulong oldPwd, ulong newPwd, ulong newPwdRepeat)
        {
            // ulong values are written in decimal, so a numeric password loses leading zeros:
            // 00123 is sent as 123. The two new values are not compared here.
            string cmd = string.Format("SYSTem:PASSword:EDIT {0},{1},{2}", oldPwd, newPwd, newPwdRepeat);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述是否使用传感器开启密码保护。
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetPassWordProtectIsOpenBySensor()
        {
            //请求功能： 返回传感器触发密码保护功能是否开启。请求响应：0表示关闭，1表示开启
            string cmd = "SYSTem:PASSword:ENABle:SENSor?";

            // Read with the shared open or close mapping.
            return InnerGetOpenCloseState(cmd);
        }
        /// <summary>
        /// 设置是否使用传感器开启密码保护。
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetSensorPasswordProtect(OpenCloseState state)
        {
            // Sends the enum's numeric value rather than an explicit 1 or 0.
            string cmd = string.Format("SYSTem:PASSword:ENABle:SENSor {0}", (int)state);
            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 系统设置相关选择函数集
        /// <summary>
        /// 描述设置设备的蓝牙开关状态的操作。
        /// </summary>
        /// <param name="state">设置蓝牙开关的状态</param>
        /// <returns></returns>
        /// <remarks>
        /// 设置后通过 SYSTem:COMMunicate:BLUEtooth:STATe? 回读校验。
        /// </remarks>
        public iResponse SetBlueToothState(OpenCloseState state)
        {
            List<iResult> results = new List<iResult>();
            string cmd = string.Empty;

            // Uses 1 and 0, not the ON and OFF words used by the beeper setters. Unknow gets
            // Fault4000.
            if (state == OpenCloseState.Open)
                cmd = "1";
            else if (state == OpenCloseState.Close)
                cmd = "0";
            else
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }

            cmd = string.Format("SYSTem:COMMunicate:BLUEtooth:STATe {0}", cmd);

            // Sent under the default policy, unlike the WiFi setter's 3000 ms policy.
            iResponse isResult = this.OnExecuteCheckError(cmd);

            // Readback check: a mismatch returns Fault5000 with an empty result list, otherwise
            // the send result is returned.
            iResponse<OpenCloseState> blueToothState = GetBlueToothState();
            if (blueToothState.Result != state)
                return new iResponse(results, iErrorCode.Fault5000);
            else
                return isResult;

        }
        /// <summary>
        /// 描述是否打开蓝牙状态的操作。
        /// </summary>
        /// <returns>返回一个状态值，”0”表示关闭，”1”表示打开</returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:BLUEtooth:STATe?
        /// <para>查询蓝牙功能是否开启。</para>
        /// <para>请求响应：true'；false'。</para>
        /// </remarks>
        public iResponse<OpenCloseState> GetBlueToothState()
        {
            string cmd = "SYSTem:COMMunicate:BLUEtooth:STATe?";

            // Same shared mapping as the other state reads.
            iResponse<OpenCloseState> result = InnerGetOpenCloseState(cmd);

            if (result.Result == OpenCloseState.Open)
                result.Result = OpenCloseState.Open;
            else if (result.Result == OpenCloseState.Close)
                result.Result = OpenCloseState.Close;

            return result;
        }
        /// <summary>
        /// 描述读取设备的蓝牙名称的操作。
        /// </summary>
        /// <returns>该操作不需要传入参数，读取的西安只能会返回一个表示成功或者失败的布尔值；如果操作成功，将会返回字符串类型的蓝牙名称，否则返回null</returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:BLUEtooth:NAMe?
        /// <para>蓝牙名称。</para>
        /// <para>请求响应：蓝牙名称。</para>
        /// </remarks>
        public iResponse<string> GetBlueToothName()
        {
            string cmd = "SYSTem:COMMunicate:BLUEtooth:NAMe?";

            // The name comes back as raw text.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 描述给设备的蓝牙名称赋值的操作。
        /// </summary>
        /// <param name="name">设备(蓝牙)名称</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:COMMunicate:BLUEtooth:NAMe name
        /// <para>设置蓝牙的名称。</para>
        /// <para>请求响应：无响应。</para>
        /// </remarks>
        public iResponse SetBlueToothName(string name)
        {
            // The name is inserted unquoted, so spaces or commas go into the command as they are.
            string cmd = string.Format("SYSTem:COMMunicate:BLUEtooth:NAMe {0}", name);
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述获取可调节范围内的音量的操作，如果操作不成功，会设置data为null，否则为0到100之间的整数数字
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:VOLume?
        /// <para>获取可调节范围内的音量</para>
        /// <para>请求响应：输出为0到100之间的整数数字。</para>
        /// </remarks>
        public iResponse<int> GetSystemVolume()
        {
            string cmd = "SYSTem:VOLume?";

            // The volume is read as an integer through InnerGetInt32.
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// 描述按照百分比设置设备音量的操作。如果操作失败，则返回null，如果操作成功，则返回一个提示音量的文字信息
        /// </summary>
        /// <param name="per">要蛇者疾的音量范围，为0到100之间的整数数字百分比</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： SYSTem:VOLume per
        /// <para>设置可调节范围内的音量。将其调到各节点。实际音量计算：将per代入公式f(x)=aexp(4x^2-x)+bx+c得出实际音量，系数OAUDIO_DEFAULT_VOLUME_CURVE_A=4.8     OAUDIO_DEFAULT_VOLUME_CURVE_B=-1.23   OAUDIO_DEFAULT_VOLUME_CURVE_C=-2.9。</para>
        /// <para>请求响应：设置成功返回Pass：实际音量实际音量。</para>
        /// </remarks>
        public iResponse SetSystemVolume(int per)
        {
            // No clamping to 0–100 is done here; any int is sent.
            string cmd = string.Format("SYSTem:VOLume {0}", per);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取USB底板的XML配置文件里，所配置厂家关联的USB-PID和USB-VID相同的设备连接端口。
        /// </summary>
        /// <returns></returns>
        /// <remarks> 
        /// 命令语法： DIAGnostic:SYSTem:VPID? 
        /// </remarks>
        public iResponse<List<string>> GetUSB_Location()
        {
            string cmd = "DIAGnostic:SYSTem:VPID?";

            return OnExecute((string[] returnValue, out List<string> result) =>
            {
                result = new List<string>();
                ushort pid, vid;

                // The reply is expected as "vid,pid" in hexadecimal; a single field makes
                // values[1] throw. For example, "1A2B,3C4D" gives vid 6699 and pid 15437.
                string[] values = returnValue[0].Split(new char[] { ',' });
                string vidStr = values[0];
                string pidStr = values[1];
                // AllowHexSpecifier accepts bare hex digits only, so a "0x" prefix makes parsing
                // fail and the query returns false.
                if (ushort.TryParse(pidStr, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out pid))
                {
                    if (ushort.TryParse(vidStr, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out vid))
                    {
                        List<DeviceProperties> USBPorNames = new List<DeviceProperties>();
                        bool isSpecial = false;
                        // The host's own USB enumeration is searched with the ids reported by the
                        // device. Each distinct DeviceLocation is collected once.
                        if (USBDevice.Find(vid, pid, ref USBPorNames))
                        {
                            foreach (var item in USBPorNames)
                            {
                                if (!result.Contains(item.DeviceLocation))
                                {
                                    result.Add(item.DeviceLocation);
                                    isSpecial = true;
                                }
                            }
                            if (!isSpecial)
                            {
                                result.Add(USBPorNames[0].DeviceLocation);
                            }
                            return true;
                        }
                    }
                }
                // Reached when either id fails to parse or no matching USB device is found.
                return false;
            }, cmd);
        }

        #endregion

        #region 文件相关操作(包括MMEMory:/相关命令)
        /// <summary>
        /// 该函数读取文件的数据。
        /// </summary>
        /// <param name="fileName">文件名称，TAU使用USB连接时，设备返回文件名称路径为"\\Hard Disk\\FileName"。</param>
        /// <returns></returns>
        public iResponse<string> ReadDatatoUSB(string fileName)
        {
            // Prefixes the internal disk folder, so fileName is relative to that folder, for
            // example "a.txt" becomes "\Hard Disk\a.txt".
            string filePath = string.Format("\\Hard Disk\\{0}", fileName);
            return GetFileData(filePath);
        }
        /// <summary>
        /// 该函数向TAU设备内写数据。
        /// </summary>
        /// <param name="fileName">文件名称，与<see cref="ReadDatatoUSB"/>函数相同</param>
        /// <param name="fileData">需要写入的数据</param>
        /// <returns>代表操作后设备的返回信息。</returns>
        public iResponse AddDatatoUSB(string fileName, string fileData, FileWriteType type)
        {
            // Same prefix as ReadDatatoUSB. The write is delegated to WriteDataToFile.
            string filePath = string.Format("\\Hard Disk\\{0}", fileName);
            return WriteDataToFile(filePath, fileData, type);
        }
        /// <summary>
        /// 该函数读取文件存储卡文件的数据。
        /// </summary>
        /// <param name="fileName">文件名称，设备返回文件名称路径为"\\Storage_Card\\FileName"。</param>
        /// <returns></returns>
        public iResponse<string> DataReadtoStorageCard(string fileName)
        {
            // Prefixes the storage card folder before reading.
            string filePath = string.Format("\\Storage_Card\\{0}", fileName);
            return GetFileData(filePath);
        }
        /// <summary>
        /// 该函数向TAU设备存储卡内写数据。
        /// </summary>
        /// <param name="fileName">文件名称，与<see cref="DataReadtoStorageCard"/>函数相同</param>
        /// <param name="fileData">需要写入的数据</param>
        /// <returns>代表操作后设备的返回信息。TRUE真代表操作成功，否则操作失败，可能写入失败、比如文件路径不对、会被判定操作失败。</returns>
        public iResponse<bool> DataAddtoStorageCard(string fileName, string fileData, FileWriteType type)
        {
            string filePath = string.Format("\\Storage_Card\\{0}", fileName);
            // WriteDataToFile reports Result true only when the device answers exactly OK.
            return WriteDataToFile(filePath, fileData, type);
        }
        /// <summary>
        /// 该函数查询TAU设备是否有存储卡。
        /// </summary>
        /// <returns>
        /// 操作成功返回存储卡状态，否则返回null。
        /// </returns>
        public iResponse<bool> StorageCardState()
        {
            string cmd = "MMEMory:EXISt:DIREctory? \"\\Storage_Card\"";
            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                // The match is exact and case-sensitive, so only "TRUE" counts as present and
                // "True" gives false.
                if (returnValue[0].Length > 0)
                {
                    if (returnValue[0] == "TRUE")
                        result = true;
                    else
                        result = false;
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 该函数查询TAU设备的USB磁盘是否存在。
        /// </summary>
        /// <returns>
        /// 操作成功返回磁盘状态，否则返回null。
        /// </returns>
        public iResponse<bool> USBdriveState()
        {
            string cmd = "MMEMory:EXISt:DIREctory? \"\\Hard Disk\"";
            return OnExecute<bool>(
                (string[] returnValue, out bool result) =>
                {
                    if (returnValue[0].Length > 0)
                    {
                        // Unlike StorageCardState, this uses Convert.ToBoolean, which accepts True
                        // or False in any case and throws on other text.
                        result = Convert.ToBoolean(returnValue[0]);
                        return true;
                    }
                    else
                    {
                        result = false;
                        return false;
                    }
                }, cmd);
        }

        #endregion

        #region 与多功能板回路控制相关的描述函数集

        #region 与系统监控相关的描述函数集
        /// <summary>
        /// 描述读取系统的5V电压是否正常的操作。
        /// </summary>
        /// <returns>返回系统的5V电压是否正常的操作，布尔类型。</returns>
        public iResponse<bool> GetSystem5V()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                // The voltage reply needs at least three fields: field 0 is the 12 V value, field
                // 1 the 5 V flag and field 2 the 3.3 V flag. For example, "12.03,1,0" means 5 V OK
                // and 3.3 V not OK.
                string[] values = returnValue[0].Split(new char[] { ',' });
                if (values.Length >= 3)
                {
                    result = (values[1] == "1");
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, cmd);

        }
        /// <summary>
        /// 描述读取系统的12V电压的操作。
        /// </summary>
        /// <returns>返回系统的12V电压值。</returns>
        public iResponse<double> GetSystem12V()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<double>((string[] returnValue, out double result) =>
            {
                string[] values = returnValue[0].Split(new char[] { ',' });
                if (values.Length >= 3)
                {
                    // Parsed with the invariant culture, so the dot is always the decimal
                    // separator. From "12.03,1,0" this gives 12.03.
                    result = Convert.ToDouble(values[0], CultureInfo.InvariantCulture);
                    return true;
                }
                else
                {
                    result = 0;
                    return false;
                }
            }, cmd);
        }

        /// <summary>
        /// 描述读取系统的3.3v电压是否正常的操作 <see cref="GetSystem5V"/>
        /// </summary>
        public iResponse<bool> GetSystem3_3V()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";
            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                string[] values = returnValue[0].Split(new char[] { ',' });
                if (values.Length >= 3)
                {
                    // Only an exact "1" in the third field counts as normal.
                    result = (values[2] == "1");
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, cmd);
        }

        #endregion

        #region 自检输出功能相关
        /// <summary>
        /// 描述读取自检模块状态操作。
        /// </summary>
        /// <returns>返回自检模块状态操作。</returns>
        public iResponse<DAQScanState> GetDAQScanState()
        {
            string cmd = "PATTern:DAQ:MGR?";

            return OnExecute<DAQScanState>(
                (string[] returnValue, out DAQScanState result) =>
                {
                    // PrepareScan is the fallback when parsing fails.
                    result = DAQScanState.PrepareScan;
                    string[] values = returnValue[0].Split(new char[] { ',' });

                    if (values.Length >= 1)
                    {
                        int intValue = 0;
                        string command = values[0];
                        if (int.TryParse(command, out intValue))
                        {
                            // The integer is cast without checking that it names an enum member,
                            // so 9 becomes (DAQScanState)9.
                            result = (DAQScanState)intValue;
                            return true;
                        }
                    }

                    return false;
                }, cmd);
        }
        /// <summary>
        /// 描述读取自检扫描通道。
        /// </summary>
        /// <returns>返回自检扫描通道。</returns>
        public iResponse<List<string>> GetDAQScanChanels()
        {
            string cmd = "PATTern:DAQ:MGR:LIST?";

            return OnExecute<List<string>>(
                (string[] returnValue, out List<string> result) =>
                {
                    result = new List<string>();
                    string[] values = returnValue[0].Split(new char[] { ',' });

                    if (values.Length >= 1)
                    {
                        // The first field is skipped. "3,CH1,CH2" gives [CH1, CH2], and a
                        // one-field reply gives an empty list that still counts as success.
                        for (int i = 1; i < values.Length; i++)
                        {
                            result.Add(values[i]);
                        }
                        return true;
                    }

                    return false;
                }, cmd);
        }
        /// <summary>
        /// 开启自检扫描操作
        /// </summary>
        /// <returns></returns>
        public iResponse StartDAQScan()
        {
            // Start, Pause and Stop all use this command with the enum's numeric value.
            string cmd = string.Format("PATTern:DAQ:MGR {0}", (int)DAQScanState.Start);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 暂停自检扫描的操作
        /// </summary>
        /// <returns></returns>
        public iResponse PauseDAQScan()
        {
            string cmd = string.Format("PATTern:DAQ:MGR {0}", (int)DAQScanState.Pause);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 停止自检扫描的操作
        /// </summary>
        /// <returns></returns>
        public iResponse StopDAQScan()
        {
            string cmd = string.Format("PATTern:DAQ:MGR {0}", (int)DAQScanState.Stop);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置自检模式,读取规则:如果 Count 位数值为255,表示为连续扫描，否则为 Count 数值扫描(范围1-253)次。
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public iResponse SetDAQScanConfig(DAQScanConfig config)
        {
            int count = config.Count;
            // A negative count is clamped, so -5 is sent as 0. Values above the documented 253 are
            // not limited.
            if (count < 0)
                count = 0;
            // The NPLC enum is turned into its number through ushort before being formatted.
            string cmd = string.Format("PATTern:DAQ:MGR:SCONfig {0},{1}", count, (int)(ushort)config.NPLC);

            //设置自检模式
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取自检模式，读取规则:如果 Count 位数值为255,表示为连续扫描，否则为 Count 数值扫描(范围1-253)次。
        /// </summary>
        public iResponse<DAQScanConfig> GetDAQScanConfig()
        {
            string cmd = string.Format("PATTern:DAQ:MGR:SCONfig?");

            return OnExecute<DAQScanConfig>(
                (string[] returnValue, out DAQScanConfig result) =>
                {
                    result = null;
                    //240,0
                    if (returnValue.Length != 0)
                    {
                        var all = returnValue[0].Split(',');
                        // Exactly two fields are required. Convert.ToInt32 throws on non-numeric
                        // text, and the second number is cast to NPLCType without a range check.
                        if (all.Length == 2)
                        {
                            int times = Convert.ToInt32(all[0]);
                            NPLCType nplc = (NPLCType)Enum.ToObject(typeof(NPLCType), Convert.ToInt32(all[1]));
                            result = new DAQScanConfig(times, nplc);
                            return true;
                        }
                    }
                    return false;
                }, cmd);
        }

        #endregion

        #region JSON通信
        /// <summary>
        /// 该函数描述获取板卡及模块名称信息：获取底板内所有模块信息，包括模块名称，模块类型，模块连接状态、模块可使用的测量功能列表。
        /// </summary>
        public iResponse<List<DIModuleInfo>> GetModuleInfo()
        {
            string cmd = "JSON:MODule:INFormation?";
            // The JSON reply has its type names remapped before it is deserialized into module
            // info objects.
            return GetLANTAFENData<List<DIModuleInfo>>(cmd);
        }
        /// <summary>
        ///  描述板卡的更新名称操作描述。
        /// </summary>
        /// <param name="index">使用有效的模块位置以更新该模块名称(之前之后的空格将被系统自动忽略)。</param>
        /// <param name="labelStr">底板编号值</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： MODule:LABel index, <paramref name="labelStr"/>
        /// <para>设置<paramref name="index"/>的模块的标签为<paramref name="labelStr"/>描述的字符串，其中<paramref name="index"/>为使用<see cref="ModuleIndex"/>描述的有效的模块位置。</para>
        /// </remarks>
        public iResponse SetBlockLabel(ModuleIndex index, string labelStr)
        {
            // The label is double-quoted after the numeric module index.
            string cmd = string.Format("MODule:LABel {0},\"{1}\"", (int)index, labelStr);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 读取通道配置-模块信息 
        /// </summary>
        /// <param name="moduleIndex">模块索引号 对应查询回来的moduleIndex, IO模块为1至4减1 ,TSENs为50 ,JUNCs为20,电子插板模块为190</param>
        /// <returns></returns>
        public iResponse<List<DIFunctionChannelConfig>> GetChannelConfig(byte moduleIndex)
        {
            string cmd = string.Format("JSON:MODule:CONFig? {0}", moduleIndex);
            // The module index is sent as a plain number. The reply JSON is decoded by
            // GetLANTAFENData.
            return GetLANTAFENData<List<DIFunctionChannelConfig>>(cmd);
        }
        /// <summary>
        /// 设置通道配置-模块信息 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="configs"></param>
        public iResponse SetChannelConfig(ModuleIndex index, List<DIFunctionChannelConfig> configs)
        {
            // The configs are serialized with a $type on every object and placed inside double
            // quotes after the module number.
            string cmd = string.Format("JSON:MODule:CONFig {0},\"{1}\"", (int)index, SetLANTAFENData<List<DIFunctionChannelConfig>>(configs));
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置通道配置信息通道配置 
        /// </summary>
        /// <param name="configs">通道配置缓存</param>
        public iResponse SetChannelConfig(List<DIFunctionChannelConfig> configs)
        {
            string cmd = string.Format("JSON:CHANnel:CONFig \"{0}\"", SetLANTAFENData<List<DIFunctionChannelConfig>>(configs));
            // Runs the four-attempt retry loop of OnExecuteCheckError2 rather than the single
            // checked send.
            return OnExecuteCheckError2(new iPolicy(5000, 100, 1, this.Policy.Eof), cmd);//设置SP-RTD的圆角系数计算有时会超过4s,所以设置为5s
        }
        public iResponse SetChannelResistanceCommutation(bool enable)
        {
            // The bool becomes ON or OFF.
            string cmd = string.Format("CHANnel:RESIstance:COMMutation {0}", enable ? "ON" : "OFF");
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置单个通道配置信息通道配置 
        /// </summary>
        /// <param name="configs">通道配置缓存</param>
        public iResponse SetChannelConfig(DIFunctionChannelConfig configs)
        {
            // Builds a positional list: quoted name, 1/0 enabled, quoted label, function type,
            // range, delay, 1/0 auto-range, filter count, quoted other parameters. Field order
            // must match the device's argument order.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("MEASure:CHANnel:CONFig ");
            stringBuilder.Append(string.Format("\"{0}\"", configs.Name) + ",");
            stringBuilder.Append(configs.Enabled ? 1 + "," : 0 + ",");
            stringBuilder.Append(string.Format("\"{0}\"", configs.Label) + ",");
            stringBuilder.Append(configs.ElectricalFunctionType + ",");
            stringBuilder.Append(configs.Range + ",");
            stringBuilder.Append(configs.Delay + ",");
            stringBuilder.Append(configs.IsAutoRange ? 1 + "," : 0 + ",");
            stringBuilder.Append(configs.FilteringCount + ",");
            // The extra parameters come from GetChannelOtherParams and are quoted as one argument.
            stringBuilder.Append(string.Format("\"{0}\"", configs.GetChannelOtherParams()));
            return OnExecuteCheckError(stringBuilder.ToString());
        }

        /// <summary>
        /// 启动测量模式、测量一个或多个通道的数据-设置扫描。
        /// </summary>
        /// <param name="info">定义测量的内容格式</param>
        public iResponse StartScanChannel(DIScanInfo info)
        {
            // One scan description is serialized to JSON and quoted as the single argument.
            string cmd = string.Format("JSON:SCAN:STARt \"{0}\"", SetLANTAFENData<DIScanInfo>(info));
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 批量启动内置应用模式、测量多个模块通道的数据-设置扫描。
        /// </summary>
        /// <param name="infos">定义测量的内容格式</param>
        public iResponse StartScanChannels(List<DIScanInfo> infos)
        {
            // The list form uses the MULT variant of the start command.
            string cmd = string.Format("JSON:SCAN:MULT:STARt \"{0}\"", SetLANTAFENData<List<DIScanInfo>>(infos));
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取测量模式、测量一个或多个通道的数据-设置扫描。
        /// </summary>
        /// <returns></returns>
        public iResponse<DIScanInfo> GetScanChannel()
        {
            string cmd = "JSON:SCAN:STARt?";
            // The current scan settings come back as one JSON object.
            return GetLANTAFENData<DIScanInfo>(cmd);
        }

        /// <summary>
        /// 获得当前测量配置信息。
        /// </summary>
        public iResponse<List<DIScanInfo>> GetAllScanChannel()
        {
            string cmd = "JSON:SCAN:STARt? 1";
            // The trailing argument 1 asks for the list form, which is decoded as a list of scan
            // infos.
            return GetLANTAFENData<List<DIScanInfo>>(cmd);
        }
        /// <summary>
        /// 获取测量的数据-回读。
        /// </summary>
        /// <param name="count">当前期待的测量值的个数。TAU测量系统收到命令之后将返回“期待数据数”与“每项数据的长度”之积。</param>
        public iResponse<DIReading> GetMeasureValue(int count)
        {
            // Counts below 1 become 1, so 0 or -3 both request one reading.
            if (count < 1)
                count = 1;
            string cmd = string.Format("JSON:SCAN:DATA? {0}", count);
            // ParseFirstReading keeps only the first decoded reading even when more come back.
            return OnExecute<DIReading>(ParseFirstReading, cmd);
        }

        /// <summary>
        /// 获取测量的多个通道数据-回读。
        /// </summary>
        /// <param name="count">当前期待的测量值的个数。TAU测量系统收到命令之后将返回“期待数据数”与“每项数据的长度”之积。</param>
        public iResponse<List<DIReading>> GetMeasureValues(int count)
        {
            if (count < 1)
                count = 1;
            string cmd = string.Format("JSON:SCAN:DATA? {0}", count);
            // TryParseReadingList turns any deserialization exception into a failed parse.
            return OnExecute<List<DIReading>>(TryParseReadingList, cmd);
        }
        /// <summary>
        /// 获取当前通道的测量数据-回读，超时时间为2秒。
        /// </summary>
        /// <param name="count">当前期待的测量值的个数</param>
        /// <returns></returns>
        public iResponse<DIReading> GetCurrentCHMeaValue(int count)
        {
            if (count < 1)
                count = 1;
            string cmd = string.Format("JSON:SCAN:DATA? {0}", count);
            // Uses a 2000 ms policy, matching the two-second wait in the summary.
            return OnExecute<DIReading>(ParseFirstReading, new iPolicy(2000, 100, 1, this.Policy.Eof), cmd);
        }

        /// <summary>
        /// 获取测量的数据-回读。
        /// </summary>
        /// <param name="count">当前期待的测量值的个数。TAU测量系统收到命令之后将返回“期待数据数”与“每项数据的长度”之积。</param>
        public iResponse<List<DIReading>> GetAllMeasureValue(int count)
        {
            if (count < 1)
                count = 1;
            string cmd = string.Format("JSON:SCAN:DATA? {0}", count);
            // ParseReadingList fails on a null or empty list rather than returning an empty one.
            return OnExecute<List<DIReading>>(ParseReadingList, cmd);
        }
        /// <summary>
        /// 获取测量的数据-回读。
        /// </summary>
        /// <param name="time">时间戳，以<see cref="DateTime.Ticks"/>发送；形如：635513052933239400的一个整数。</param>
        public iResponse<List<DIReading>> GetAllMeasureValue(DateTime time)
        {
            // A fixed first argument of 100 is followed by the time's Ticks as a plain integer.
            string cmd = string.Format("JSON:SCAN:DATA? {0},{1}", 100, time.Ticks);
            return OnExecute<List<DIReading>>(ParseReadingList, cmd);
        }

        /// <summary>
        /// 获取PB测量的数据-回读。
        /// </summary>
        /// <param name="count">当前期待的测量值的个数。TAU测量系统收到命令之后将返回“期待数据数”与“每项数据的长度”之积。</param>
        public iResponse<List<DIReading>> GetAllMeasureValuePBData(int count)
        {
            if (count < 1)
                count = 1;
            string cmd = string.Format("PB:MEASure:SCAN:SDATa? {0}", count);
            // Protobuf variant: ParsePBReadings requires a three-field head,data,crc reply and
            // checks the CRC.
            return OnExecute<List<DIReading>>(ParsePBReadings, cmd);
        }
        /// <summary>
        /// 获取PB测量的数据-回读。
        /// </summary>
        /// <param name="time">时间戳，以<see cref="DateTime.Ticks"/>发送；形如：635513052933239400的一个整数。</param>
        public iResponse<List<DIReading>> GetAllMeasureValuePBData(DateTime time)
        {
            string cmd = string.Format("PB:MEASure:SCAN:SDATa? {0},{1}", 100, time.Ticks);
            // Same fixed 100 and Ticks arguments as the JSON overload, decoded as protobuf.
            return OnExecute<List<DIReading>>(ParsePBReadings, cmd);
        }
        #endregion

        #region 与当前连接通道控制相关函数集

        /// <summary>
        ///描述打开当前通道零极化的操作。
        /// </summary>
        /// <returns>代表操作是否成功标志，如果返回TRUE，表示成功，否则表示失败。</returns> 
        public iResponse OpenCurrentChannelZero()
        {
            // Passes true, which the shared setter sends as 1.
            return this.SetCurrentChannelZeroStatus(true);
        }
        /// <summary>
        /// 同<see cref="OpenCurrentChannelZero()"/>
        /// </summary>
        public iResponse CloseCurrentChannelZero()
        {
            return this.SetCurrentChannelZeroStatus(false);
        }
        /// <summary>
        /// 描述打开或者关闭当前通道零极化的操作
        /// </summary>
        /// <param name="isEnable">一个布尔值，用于描述打开或者关闭零极点。</param>
        /// <returns>代表操作是否成功标志，如果返回TRUE，表示成功，否则表示失败。</returns>
        public iResponse SetCurrentChannelZeroStatus(bool isEnable)
        {
            // The bool is sent as 1 or 0.
            string cmd = string.Format("CHANnel:ZERo {0}", isEnable ? 1 : 0);
            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 与零极点校正相关函数集

        /// <summary>
        /// 清除指定的零点校正数据
        /// </summary>
        /// <param name="function"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public iResponse ClearZeroCalData(CalScanFunction function, CalScanRange range)
        {
            // Function and range go out as the enums' integer values.
            string cmd = string.Format("CALibration:ELECtricity:CZERo {0},{1}", (int)function, (int)range);

            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 更新测量-描述帮助上位机获取当前设备的测量情况的命令行用法
        /// <summary>
        /// 描述停止当前测量配置操作。
        /// </summary>
        /// <returns>返回停止操作是否成功的标志，如果返回值为TRUE，表示成功，否则表示失败。</returns>
        /// <remarks>
        /// 命令语法： SCAN:STOP
        /// <para>通道测量模式下设备停止当前配置的通道测量-监控。</para>
        /// <para>请求响应：无响应。</para>
        /// </remarks>
        public iResponse StopScan()
        {
            string cmd = "SCAN:STOP";
            // Stops the channel scan through the checked path.
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 读取系统的最近一次测量数据。
        /// </summary>
        /// <remarks>
        /// 命令语法： SCAN:DATA:Last? [2]
        /// <para>该命令返回TAU最近一次测量数据，“[2]”表示是否显示电子模块测量时间，数值为2或者不加数值则显示测量时间，其他数值则读取不到测量时间，测量时间以UTC/毫秒方式显示，格式为：“12305621552:-1”。</para>
        /// <para>请求响应：-&gt; SCAN:DATA? 返回 TAU测量参数值。</para>
        /// </remarks>
        public iResponse<string> GetScanData(bool isShowTime = false)
        {
            string cmd = "SCAN:DATA:Last?";
            // With isShowTime the argument 2 is appended; without it the command has no argument.
            if (isShowTime)
            {
                cmd += " 2";
            }

            return InnerGetString(cmd);
        }
        #endregion

        #endregion

        #region 显示屏处理相关函数

        /// <summary>
        /// 设置当前主界面的精度
        /// </summary>
        /// <param name="digits">常规值的精度设置</param>
        /// <param name="tempDigits">温度值的精度设置</param>
        /// <param name="type">常规值NPLC类型</param>
        /// <param name="filterNum">常规值NPLC数值</param>
        public iResponse SetDisplayParams(int digits, int tempDigits, NPLCType type, int filterNum)
        {
            // The NPLC type is sent as its numeric value through Convert.ToInt32.
            string cmd = string.Format("SYSTem:DISPlaysetting {0},{1},{2},{3}", digits, tempDigits, Convert.ToInt32(type), filterNum);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取当前主界面的精度
        /// </summary>
        public iResponse<string> GetDisplayParams()
        {
            string cmd = "SYSTem:DISPlaysetting?";
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置自定义图表类型
        /// </summary>
        /// <param name="singleChannelType">单通道类型</param>
        /// <param name="channelType">多通道类型</param>
        public iResponse SetChartType(int singleChannelType, int channelType)
        {
            string cmd = string.Format("PATTern:SCMM:CHARttype {0}", singleChannelType);
            string cmd1 = string.Format("PATTern:DTM:CHARttype {0}", channelType);
            // Both commands go out in one call, single-channel type first.
            return OnExecuteCheckError(cmd, cmd1);
        }
        #endregion

        #region 智能连接
        /// <summary>
        /// 读取智能连接的测量数据。
        /// </summary>
        public iResponse<List<DIReading>> ReadSmartConnectionData()
        {
            string cmd = string.Format("JSON:SCAN:SCONnection:DATA? {0}", 1);
            // Fixed argument 1. The JSON list is decoded by ParseReadingList.
            return OnExecute<List<DIReading>>(ParseReadingList, cmd);
        }
        /// <summary>
        /// 设置智能连接的通道匹配信息。
        /// </summary>
        public iResponse SetSmartConnectionChannelMatchInfo(ChannelInfoType type, string matchstr)
        {
            // The match string is quoted after the numeric info type.
            string cmd = string.Format("PATTern:SCONn:MATCh {0},\"{1}\"", (int)type, matchstr);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 打开智能连接界面，模块索引为2、3、4时附带模块索引。
        /// </summary>
        public iResponse OpenSmartConnection(byte moduleIndex)
        {
            string cmd = string.Empty;
            // Only indexes 2, 3 and 4 add the quoted index. For example, 3 gives SConn,"3", while
            // 0, 1 or 5 send the bare form.
            bool withIndex = moduleIndex == 2 || moduleIndex == 3 || moduleIndex == 4;
            if (withIndex)
                cmd = string.Format("PATTern:MAIN:PATTerns SConn,\"{0}\"", moduleIndex);
            else
                cmd = "PATTern:MAIN:PATTerns SConn";
            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 用户界面相关操作(User Interface )

        /// <summary>
        /// 设置UI的功能。
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public iResponse SetUIFunction(UIFunctionType type)
        {
            // Uses the enum member name, so renaming a UIFunctionType member changes the command
            // text.
            string cmd = string.Format("PATTern:MAIN:PATTerns {0}", type.ToString());
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获得当前UI的功能。
        /// </summary>
        /// <returns></returns>
        public iResponse<UIFunctionType> GetUIFunction()
        {
            string cmd = "PATTern:MAIN:PATTerns?";

            return OnExecute<UIFunctionType>((string[] returnValue, out UIFunctionType result) =>
            {
                result = UIFunctionType.SCMM;
                string pattern = returnValue[0];

                // Builds a table from member names to values on each call. On an int-backed enum,
                // GetHashCode of a member equals its underlying value.
                Dictionary<string, int> values = new Dictionary<string, int>();
                Array arr = Enum.GetValues(typeof(UIFunctionType));
                foreach (var item in arr)
                {
                    values.Add(item.ToString(), item.GetHashCode());
                }

                // The match ignores case, so a reply of "scmm" resolves to SCMM. With no match the
                // parse fails and Result stays SCMM.
                string key = values.Keys.FirstOrDefault(t => t.ToUpper().Equals(pattern.ToUpper()));
                if (!string.IsNullOrEmpty(key))
                {
                    result = (UIFunctionType)values[key];
                    return true;
                }
                else return false;
            }, cmd);
        }
        /// <summary>
        /// 描述是否显示单通道准确度。
        /// </summary>
        public iResponse SetScmmChartState(bool isShow)
        {
            string cmd = string.Format("PATTern:SCMM:VCHart {0}", isShow ? "1" : "0");
            // Sent through the plain OnExecute used by InnerGetString, not the checked path.
            return OnExecute(cmd);
        }
        #endregion

        #region 已正式列入命令集，但属于应用层控制操作的函数
        /// <summary>
        /// 检测设备是否支持相关的命令。
        /// </summary>
        /// <param name="commandRegx">一个字符串，用“？”代表全部命令。实际应用：使用该字符串验证相关命令是否存在。实测只能批量有效，指定命令的支持情况不能有效的获取</param>
        /// <returns> true=存在，false反之。</returns>
        /// <remarks>
        /// 命令语法： *Help? “命令”
        /// </remarks>
        public iResponse<bool> IsSupportedCommand(string commandRegx)
        {
            // The argument is inserted unquoted. A question mark asks about all commands, per the
            // parameter note.
            string cmd = string.Format("*HELP? {0}", commandRegx);
            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                result = false;

                if (string.IsNullOrEmpty(returnValue[0]))
                {
                    return false;
                }
                else
                {
                    // Looks for "TOTAL:" in any case. The character six places later, right after
                    // the colon, decides the result.
                    int index = returnValue[0].ToUpper().IndexOf("TOTAL:");
                    if (index < 0)
                    {
                        return false;
                    }
                    else
                    {
                        // At least one character must follow "TOTAL:", otherwise the parse fails.
                        if (returnValue[0].Length < index + 7)
                        {
                            return false;
                        }
                        else
                        {
                            // Only the first digit is checked. "Total:12" gives true, while
                            // "Total:0" gives false and also reports the parse as failed.
                            result = returnValue[0][index + 6] == '0' ? false : true;
                            return result;
                        }
                    }
                }
            }, cmd);
        }
        #endregion

        #region 设备校正相关选择函数集

        /// <summary>
        /// 开始设备的校准。调用此方法前需要加对应的校准摸底
        /// </summary>
        /// <param name="mode">校准模式</param>
        /// <param name="function">校准功能</param>
        /// <param name="range">校准量程</param>
        /// <param name="channel">校准通道</param>
        public iResponse StartCalibrationScan(CalScanMode mode, CalScanFunction function, CalScanRange range, CalChannelMode channel)
        {
            // Mode, function and range are the enums' integer values; the channel uses its ModeID.
            string cmd = string.Format("CALibration:ELECtricity:SCAN {0},{1},{2},{3}", (int)mode, (int)function, (int)range, channel.ModeID);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述开启冷端补偿操作。
        /// </summary>
        /// <param name="isEnable"></param>
        /// <returns></returns>
        public iResponse StartCjcCalibrationScan(bool isEnable)
        {
            string cmd = string.Format("CALibration:ELECtricity:CJCenable " + (isEnable ? "1" : "0"));

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取当前校准的结果。
        /// </summary>
        /// <returns></returns>
        public iResponse<CalibrationResult> GetCalibrationScan()
        {
            string cmd = "CALibration:ELECtricity:SCAN?";

            return OnExecute<CalibrationResult>((string[] returnValue, out CalibrationResult result) =>
            {
                result = new CalibrationResult();

                string[] values = returnValue[0].Split(new char[] { ',' });
                // At least five fields are required, and a sixth one is optional.
                if (values.Length < 5)
                {
                    result = new CalibrationResult();
                    return false;
                }
                result.ErrorCode = values[0];
                // The mode tests use Contains and run in order, and the first hit wins. Any text
                // not matching 10 to 15 becomes APF.
                if (values[1].Contains("10")) result.CalibrationMode = CalScanMode.ADC;
                else if (values[1].Contains("11")) result.CalibrationMode = CalScanMode.ADCLiner;
                else if (values[1].Contains("12")) result.CalibrationMode = CalScanMode.ADC400ΩRatio;
                else if (values[1].Contains("13")) result.CalibrationMode = CalScanMode.ADC200ΩRatio;
                else if (values[1].Contains("14")) result.CalibrationMode = CalScanMode.ADC100ΩRatio;
                else if (values[1].Contains("15")) result.CalibrationMode = CalScanMode.Noise;
                else result.CalibrationMode = CalScanMode.APF;

                // Function and range are also found with Contains in fixed order. For example,
                // "0,12,2,3,1,-0.0012" gives mode ADC400ΩRatio, function R, range V_50, success,
                // and an original value of -0.0012.
                if (values[2].Contains("0"))
                {
                    result.CalibrationFunction = CalScanFunction.V;
                    if (values[3].Contains("0"))
                        result.CalibrationRange = CalScanRange.mV_100;
                    else if (values[3].Contains("1"))
                        result.CalibrationRange = CalScanRange.V_1;
                    else if (values[3].Contains("2"))
                        result.CalibrationRange = CalScanRange.V_10;
                    else if (values[3].Contains("3"))
                        result.CalibrationRange = CalScanRange.V_50;

                }
                else if (values[2].Contains("1"))
                {
                    result.CalibrationFunction = CalScanFunction.I;
                    if (values[3].Contains("0"))
                        result.CalibrationRange = CalScanRange.mV_100;
                    else if (values[3].Contains("1"))
                        result.CalibrationRange = CalScanRange.V_1;
                    else if (values[3].Contains("2"))
                        result.CalibrationRange = CalScanRange.V_10;
                    else if (values[3].Contains("3"))
                        result.CalibrationRange = CalScanRange.V_50;

                }
                else if (values[2].Contains("2"))
                {
                    result.CalibrationFunction = CalScanFunction.R;
                    if (values[3].Contains("0"))
                        result.CalibrationRange = CalScanRange.mV_100;
                    else if (values[3].Contains("1"))
                        result.CalibrationRange = CalScanRange.V_1;
                    else if (values[3].Contains("2"))
                        result.CalibrationRange = CalScanRange.V_10;
                    else if (values[3].Contains("3"))
                        result.CalibrationRange = CalScanRange.V_50;
                    else if (values[3].Contains("4"))
                        result.CalibrationRange = CalScanRange.MR_1;
                    else if (values[3].Contains("5"))
                        result.CalibrationRange = CalScanRange.MR_10;
                    else if (values[3].Contains("6"))
                        result.CalibrationRange = CalScanRange.MR_100;
                }
                else if (values[2].Contains("3"))
                {
                    result.CalibrationFunction = CalScanFunction.PRT;
                    if (values[3].Contains("0"))
                        result.CalibrationRange = CalScanRange.mV_100;
                    else if (values[3].Contains("1"))
                        result.CalibrationRange = CalScanRange.V_1;
                    else if (values[3].Contains("2"))
                        result.CalibrationRange = CalScanRange.V_10;
                }
                else if (values[2].Contains("4"))
                {
                    result.CalibrationFunction = CalScanFunction.RTC;
                    if (values[3].Contains("0"))
                        result.CalibrationRange = CalScanRange.mV_100;
                    else if (values[3].Contains("1"))
                        result.CalibrationRange = CalScanRange.V_1;
                    else if (values[3].Contains("2"))
                        result.CalibrationRange = CalScanRange.V_10;
                }

                // Only a field containing 1 counts as a successful calibration; anything else is
                // recorded as failure.
                if (values[4].Contains("1"))
                    result.CalibrationFinishSate = CalibrationSate.CalibrationSuccess;
                else
                    result.CalibrationFinishSate = CalibrationSate.CalibrationFailure;

                // Stays NaN when there is no sixth field.
                double originalvalue = double.NaN;
                if (values.Length > 5)
                    DataConverter.ICStringToDouble(values[5], out originalvalue);
                result.OriginalValue = originalvalue;
                return true;
            }, cmd);

        }
        /// <summary>
        /// 设置校准数据。
        /// </summary>
        /// <param name="unitID">校准的温度单位</param>
        /// <param name="channel">校准通道</param>
        /// <param name="function">校准功能</param>
        /// <param name="range">校准量程</param>
        /// <param name="points">校准参考值</param>
        /// <param name="value">校准实际值</param>
        /// <param name="date">校准日期</param>
        public iResponse SetCalibrationData(string unitID, CalChannelMode channel, CalScanFunction function, CalScanRange range,
            List<double> points, List<double> value, DateTime date)
        {
            StringBuilder command = new StringBuilder();
            // The fixed leading arguments are shared by the other calibration data commands in
            // this region.
            command.Append("CALibration:ElECtricity:DATA Manufactor,3721,");
            command.Append(channel.ModeID + ",");
            command.Append((int)function + ",");
            command.Append((int)range + ",");
            command.Append(unitID + ",");
            command.Append(points.Count + ",\"");
            // Writes the references as one quoted, comma-joined argument. For example, [1, 2]
            // gives "1,2". The list must not be empty, since the trailing comma is removed right
            // after.
            for (int i = 0; i < points.Count; i++)
            {
                // Numbers are turned into text through string concatenation, which uses the
                // current culture's decimal separator.
                command.Append(points[i] + ",");
            }
            command.Remove(command.Length - 1, 1);
            command.Append("\",\"");
            // The measured values follow as a second quoted list, with the same non-empty rule and
            // the same formatting.
            for (int i = 0; i < value.Count; i++)
            {
                command.Append(value[i] + ",");
            }
            command.Remove(command.Length - 1, 1);
            command.Append("\",");
            // The date is written as year, month, day without padding.
            command.Append(date.Year + ",");
            command.Append(date.Month + ",");
            command.Append(date.Day);

            return this.OnExecuteCheckError(command.ToString());
        }
        /// <summary>
        /// 获取校准数据。
        /// </summary>
        /// <param name="channel">校准通道</param>
        /// <param name="function">校准功能</param>
        /// <param name="range">校准量程</param>
        /// <returns></returns>
        public iResponse<CalibrationData> GetCalibrationData(CalChannelMode channel, CalScanFunction function, CalScanRange range)
        {
            string cmd = "CALibration:ELECtricity:DATA? Manufactor,3721," + channel.ModeID + "," + (int)function + "," + (int)range;

            return OnExecute<CalibrationData>((string[] returnValue, out CalibrationData result) =>
            {
                result = new CalibrationData();

                string[] values = returnValue[0].Split(new char[] { ',' });
                // At least seven fields are needed: the unit id, the point count, the two value
                // halves and three date fields at the end.
                if (values.Length < 7)
                {
                    return false;
                }
                int unitID;
                if (!int.TryParse(values[0], out unitID)) return false;
                result.CurrentUnit = Unit.Parse(unitID);

                int pointcount;
                if (!int.TryParse(values[1], out pointcount)) return false;
                result.CalibrationPointCount = pointcount;

                DateTime time;
                // The last three fields are joined with hyphens into a date.
                if (!DateTime.TryParse(values[values.Length - 3] + "-" + values[values.Length - 2] + "-" + values[values.Length - 1], out time)) return false;
                result.CalibrationDateTime = time;

                List<double> points = new List<double>();
                List<double> calibrationPoints = new List<double>();
                // The fields between the count and the date are split into two halves. For
                // "1001,2,10,20,10.1,20.2,Y,M,D" the count is (9−5)/2 = 2, the references are 10
                // and 20, and the calibrated values are 10.1 and 20.2.
                int count = (values.Length - 5) / 2;
                for (int i = 0; i < count; i++)
                {
                    double temp;
                    // Any field that fails to convert makes the whole parse fail.
                    if (!DataConverter.ICStringToDouble(values[2 + i], out temp)) return false;
                    points.Add(temp);
                    if (!DataConverter.ICStringToDouble(values[2 + count + i], out temp)) return false;
                    calibrationPoints.Add(temp);
                }
                result.RefValueList = points;
                result.CalibrationPointList = calibrationPoints;

                return true;
            }, cmd);
        }
        /// <summary>
        /// 设置A/D自校准状态，调用此方法后会设置当前A/D自校准的状态，格式为<see cref="System.Globalization.DateTimeFormatInfo.ShortDatePattern"/>，用户参数根据该格式书写。
        /// </summary>
        /// <param name="date">当前校准的时间。</param>
        public iResponse SetADCSelfCalibrationData(DateTime date)
        {
            StringBuilder command = new StringBuilder();
            command.Append("CALibration:ELECtricity:DATA:ADC 3721,");
            command.Append(date.Year + ",");
            command.Append(date.Month + ",");
            command.Append(date.Day);
            // Write, then read back. A failed write returns Fault3002 before any read is tried.
            iResponse isResult = this.OnExecuteCheckError(command.ToString());
            iResponse<DateTime> selfDate;
            if (!isResult.IsCorrect)
                return new iResponse(new List<iResult>(), new iErrorCode("Fault3002"));//设置A/D自校准状态未成功
            // The readback uses GetADCSelfCalibrationData; only year, month and day are compared.
            selfDate = GetADCSelfCalibrationData();
            if (!selfDate.IsCorrect)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault2005"));//查询ADC校准状态失败
            }
            else if (selfDate.Result.Year != date.Year || selfDate.Result.Month != date.Month || selfDate.Result.Day != date.Day)
            {
                // The date read back differs from the one written.
                return new iResponse(new List<iResult>(), new iErrorCode("Fault5000"));
            }
            return isResult;
        }
        /// <summary>
        /// 设置冷端补偿校准状态，调用此方法后会设置冷端补偿校准的状态，格式为<see cref="System.Globalization.DateTimeFormatInfo.ShortDatePattern"/>，用户参数根据该格式书写。
        /// </summary>
        /// <param name="channel">校准通道</param>
        /// <param name="isembeddedbox">是否内嵌模块</param>
        /// <param name="offset">补偿值</param>
        /// <param name="date">当前校准的时间。</param>
        public iResponse SetCJCCalibrationData(CalChannelMode channel, bool isembeddedbox, double offset, DateTime date)
        {
            StringBuilder command = new StringBuilder();
            command.Append("CALibration:ELECtricity:DATA:CJC Manufactor,3721,");
            // The embedded-box flag comes before the channel id here, which is the reverse of the
            // constructor-style argument order used elsewhere.
            command.Append((isembeddedbox ? 1 : 0) + ",");
            command.Append(channel.ModeID + ",");
            // The offset is formatted by DataConverter.DoubleToICString rather than by
            // culture-dependent concatenation.
            command.Append(DataConverter.DoubleToICString(offset) + ",");
            command.Append(date.Year + ",");
            command.Append(date.Month + ",");
            command.Append(date.Day);

            return this.OnExecuteCheckError(command.ToString());
        }
        /// <summary>
        /// 获取冷端补偿校准状态，调用此方法会获取冷端补偿校准的状态。
        /// </summary>
        /// <returns></returns>
        public iResponse<CJCCalibrationData> GetCJCCalibrationData(CalChannelMode channel, bool isembeddedbox)
        {
            string cmd = "CALibration:ELECtricity:DATA:CJC? Manufactor,3721," + (isembeddedbox ? 1 : 0) + "," + channel.ModeID;
            return OnExecute<CJCCalibrationData>((string[] returnValue, out CJCCalibrationData result) =>
            {
                result = new CJCCalibrationData();

                string[] values = returnValue[0].Split(new char[] { ',' });
                // Eight or more fields are required. int.Parse on the channel field throws on
                // non-numeric text.
                if (values.Length < 8)
                {
                    return false;
                }
                result.CurrentChannel = default(CalChannelMode).Parse(int.Parse(values[0]), isembeddedbox);

                if (values[1] == "1")
                {
                    result.IsEmbeddedBox = true;
                }
                else
                {
                    result.IsEmbeddedBox = false;
                }
                // Only exact 1 or 0 set DataType; any other text leaves the default from the
                // constructor.
                if (values[2] == "1")
                {
                    result.DataType = RoleType.F;
                }
                else if (values[2] == "0")
                {
                    result.DataType = RoleType.U;
                }
                if (values[3] == "1")
                {
                    result.IsEffective = true;
                }
                else if (values[3] == "0")
                {
                    result.IsEffective = false;
                }
                // A conversion failure here does not fail the parse; only the date fields can do
                // that.
                double offset = double.NaN;
                DataConverter.ICStringToDouble(values[4], out offset);
                result.OffSet = offset;
                DateTime time;
                // The date comes from the last three fields joined with hyphens.
                if (!DateTime.TryParse(values[values.Length - 3] + "-" + values[values.Length - 2] + "-" + values[values.Length - 1], out time)) return false;
                result.CalibrationDateTime = time;
                return true;
            }, cmd);
        }
        /// <summary>
        /// 获取A/D自校准状态，调用此方法会获取A/D自校准的状态。
        /// </summary>
        public iResponse<DateTime> GetADCSelfCalibrationData()
        {
            string cmd = "CALibration:ELECtricity:DATA:ADC? 3721";

            return OnExecute<DateTime>((string[] returnValue, out DateTime result) =>
            {
                result = DateTime.MinValue;
                string[] values = returnValue[0].Split(new char[] { ',' });
                // Fields one to three hold the date, and field zero is not read.
                if (values.Length < 4)
                {
                    return false;
                }
                if (!DateTime.TryParse(values[1] + "-" + values[2] + "-" + values[3], out result)) return false;// 3721,2014,9,23

                return true;
            }, cmd);
        }
        /// <summary>
        /// 获取当前的校零值
        /// </summary>
        public iResponse<ClearZeroData> GetClearZeroData(CalScanFunction function, CalScanRange range)
        {
            string cmd = "CALibration:ELECtricity:ZErocal? " + (int)function + "," + (int)range;

            return OnExecute<ClearZeroData>((string[] returnValue, out ClearZeroData result) =>
            {
                result = new ClearZeroData();
                string[] values = returnValue[0].Split(new char[] { ',' });
                // Field 0 is the value, field 1 the unit id and field 2 a single date field. Each
                // must parse, or the whole result fails.
                if (values.Length < 3)
                {
                    return false;
                }
                int unitID;
                if (!int.TryParse(values[1], out unitID)) return false;
                result.CurrentUnit = Unit.Parse(unitID);
                double value;
                if (!DataConverter.ICStringToDouble(values[0], out value)) return false;
                result.ClearZeroValue = value;

                DateTime time;
                if (!DateTime.TryParse(values[2], out time)) return false;
                result.ClearZeroDateTime = time;

                return true;
            }, cmd);
        }
        /// <summary>
        /// 设置当前的校零值
        /// </summary>
        public iResponse SetClearZeroData(CalScanFunction function, CalScanRange range, double value, string unitID, DateTime datetime)
        {
            StringBuilder command = new StringBuilder();
            command.Append("CALibration:ELECtricity:ZErocal ");
            // Function and range are integers, the value uses DoubleToICString, and the unit id is
            // inserted as text.
            command.Append((int)function + ",");
            command.Append((int)range + ",");
            command.Append(DataConverter.DoubleToICString(value) + ",");
            command.Append(unitID + ",");
            command.Append(datetime.Year + ",");
            command.Append(datetime.Month + ",");
            command.Append(datetime.Day);

            return this.OnExecuteCheckError(command.ToString());
        }
        /// <summary>
        /// 清除指定通道的零点校正数据
        /// </summary>
        /// <returns></returns>
        public iResponse ClearClearZeroCalibrationData(CalScanFunction function, CalScanRange range)
        {
            StringBuilder command = new StringBuilder();
            // Same command and arguments as ClearZeroCalData.
            command.Append("CALibration:ELECtricity:CZERo ");
            command.Append((int)function + ",");
            command.Append((int)range);
            return this.OnExecuteCheckError(command.ToString());
        }
        /// <summary>
        /// 描述删除标准数据的操作。
        /// </summary>
        /// <param name="function">表示校准的功能选项。</param>
        /// <param name="roleType">表示角色标号。</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： CALibration:ELECtricity:CLEar 功能(<paramref name="function"/>)，角色标号(<paramref name="roleType"/>)
        /// </remarks>
        public iResponse DeleteCalibrationData(CalScanFunction function, RoleType roleType)
        {
            // RoleType.All is sent as 255. Any other member sends the ASCII code of its name's
            // first letter in decimal, so F gives 70 and U gives 85.
            byte roleTypeAll = roleType == RoleType.All ? (byte)0xff : System.Text.Encoding.ASCII.GetBytes(roleType.ToString())[0];
            string cmd = string.Format("CALibration:ELECtricity:CLEar {0},{1}", (int)function, roleTypeAll);

            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 描述查询并删除错误操作
        /// <summary>
        /// 描述读取并删除设备报错的操作。
        /// </summary>
        /// <returns></returns>
        public iResponse QueryAndDel()
        {
            string cmd = "SYSTem:ERRor:NEXT?";
            List<iResult> results = new List<iResult>();

            // The query goes through ExetuteNonQuery, so the error text is not parsed or returned
            // as a typed value.
            iResult result = ExetuteNonQuery(cmd);
            results.Add(result);

            return new iResponse(results);
        }
        #endregion

        #region 程序操作

        /// <summary>
        /// 描述运行程序的操作。
        /// </summary>
        /// <param name="progname"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： PROGram:RUN 名称,参数
        /// <para>(重新)启动指定的程序，如果要启动的程序已在运行，那么将强制执行“退出”命令.</para>
        /// <para>执行成功返回OK；失败返回FailureInvalidProgramName。</para>
        /// </remarks>
        public iResponse RunProgram(string progname, string parameters)
        {
            // Both the name and the parameters are double-quoted.
            string cmd = string.Format("PROGram:RUN \"{0}\",\"{1}\"", progname, parameters);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述关闭程序操作
        /// </summary>
        /// <param name="progname"></param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法： PROGram:EXIT Name 
        /// </remarks>
        public iResponse StopProgram(params string[] progname)
        {
            string cmd = string.Empty;
            // Only the first name is used; further names are ignored. With no name the bare
            // command is sent.
            if (progname.Length > 0)
                cmd = string.Format("PROGram:EXIT \"{0}\"", progname[0]);
            else
                cmd = "PROGram:EXIT";

            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述检查后台程序当前的状态操作 
        /// </summary>
        /// <param name="progname">表示被服务的程序集。</param>
        /// <returns>》》返回的数值为：当前的状态，“running”或者“exited”；如果要查询的程序不存在，则返回“FailureInvalidProgramName”</returns>
        public iResponse<string> CheckProgramState(params string[] progname)
        {
            string cmd = string.Empty;
            // Same first-name rule as StopProgram. The reply is raw state text.
            if (progname.Length > 0)
                cmd = string.Format("PROGram:STATe? \"{0}\"", progname[0]);
            else
                cmd = "PROGram:STATe?";

            return InnerGetString(cmd);
        }
        #endregion

        #region 日志记录管理相关函数集

        /// <summary>
        /// 获取日志记录所有文件
        /// </summary>
        /// <returns></returns>
        public iResponse<string[]> GetAllLog()
        {
            string cmd = "TRACe:CATalog?";

            return OnExecute((string[] returnValue, out string[] result) =>
            {
                // An empty reply fails with a null result. Otherwise the names are split on commas
                // without trimming.
                if (returnValue[0] != string.Empty)
                {
                    result = returnValue[0].Split(new char[] { ',' });
                    return true;
                }
                else
                {
                    result = null;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 获取指定的日志记录文件
        /// </summary>
        /// <param name="trace">日志记录文件的编号，从1开始</param>
        /// <returns></returns>
        public iResponse<string> GetLogData(int trace)
        {
            // The number is placed in the header, so 3 gives "TRACe3:DATA?". No lower bound is
            // checked.
            string cmd = string.Format("TRACe{0}:DATA?", trace);

            return InnerGetString(cmd);
        }
        /// <summary>
        /// 开始记录日志
        /// </summary>
        /// <returns></returns>
        public iResponse StartLogging()
        {
            string cmd = "TRACe:STARt";

            // Logging is started through the checked path.
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 停止记录日志
        /// </summary>
        /// <returns></returns>
        public iResponse StopLogging()
        {
            string cmd = "TRACe:STOP";

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 查询日志功能是否正在记录日志
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetLogState()
        {
            string cmd = "TRACe:STATe?";

            // The state comes back as raw text, not mapped to OpenCloseState.
            return InnerGetString(cmd);
        }

        #endregion

        #region 显示屏相关函数

        /// <summary>
        /// 设置终端屏幕亮度。
        /// </summary>
        /// <param name="type">亮度类型。类型： 1：背光亮度；2：背光唤醒后的亮度；3：最黑背光亮度。</param>
        /// <param name="level">亮度等级。等级范围：1-3。</param>
        public iResponse SetBrightness(BrightnessType type, string level)
        {
            // string.Format writes the enum member name, not its number. level is inserted as
            // given.
            string cmd = string.Format("DISPlay:BRIGhtness {0},{1}", type, level);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取终端屏幕亮度。
        /// </summary>
        /// <param name="type">亮度类型。类型： 1：背光亮度；2：背光唤醒后的亮度；3：最黑背光亮度。</param>
        public iResponse<string> GetBrightness(BrightnessType type)
        {
            // The type again goes in as its member name.
            string cmd = string.Format("DISPlay:BRIGhtness? {0}", type);

            return InnerGetString(cmd);
        }
        /// <summary>
        /// 在TAU上显示对话框。
        /// </summary>
        /// <param name="Message">传输的字符串。下文的“字符串”均表示为引号括起来的ASCLL字符序列。</param>
        public iResponse DisplayDialogBox(string Message)
        {
            string cmd = string.Format("DISPlay:MESSagebox \"{0}\"", Message);

            // Uses a 6000 ms policy, longer than the default 4000 ms.
            return this.OnExecuteCheckError(new iPolicy(6000, 300, 1), cmd);
        }
        /// <summary>
        /// 描述查询当前界面状态的操作。
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetDeviceIsShowMainForm()
        {
            string cmd = "DISPlay:HOME?";

            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                // Only exact "0" or "1" parse; anything else fails with false.
                if (returnValue[0].Equals("0"))
                {
                    result = false;
                    return true;
                }
                else if (returnValue[0].Equals("1"))
                {
                    result = true;
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述设置设备返回到主界面的操作。
        /// </summary>
        public iResponse SetDeviceGoBackToMainForm()
        {
            string cmd = "DISPlay:HOME";

            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取设备的主题类型。
        /// </summary>
        /// <returns></returns>
        public iResponse<SystemThemeModel> GetSystemTheme()
        {
            string cmd = "DISPlay:THEMe?";

            return OnExecute<SystemThemeModel>((string[] returnValue, out SystemThemeModel result) =>
            {
                // The comparison is exact and case-sensitive, so "dark" fails with Unknow.
                if (returnValue[0] == "Dark")
                {
                    result = SystemThemeModel.Dark;
                    return true;
                }
                else if (returnValue[0] == "Light")
                {
                    result = SystemThemeModel.Light;
                    return true;
                }
                else
                {
                    result = SystemThemeModel.Unknow;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 终端设备设置主题类型。
        /// </summary>
        /// <param name="model">主题类型。</param>
        /// <param name="restartSwitch">使能主题类型的更换操作。<see cref="OpenCloseState.Open"/>设置立刻生效 ，<see cref="OpenCloseState.Close"/>重启设备生效。</param>
        public iResponse SetSystemTheme(SystemThemeModel model, OpenCloseState restartSwitch)
        {
            string cmd = string.Empty;
            // Every model other than Light, Unknow included, sends Dark. The switch is sent as its
            // enum number.
            if (model == SystemThemeModel.Light)
                cmd = string.Format("DISPlay:THEMe Light,{0}", Convert.ToInt32(restartSwitch));
            else
                cmd = string.Format("DISPlay:THEMe Dark,{0}", Convert.ToInt32(restartSwitch));

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取所有的主题信息。
        /// </summary>
        public iResponse<List<string>> GetAllThemeName()
        {
            string cmd = "DISPlay:THEMe:ALLNames?";

            return OnExecute<List<string>>((string[] returnValue, out List<string> result) =>
            {
                result = new List<string>();
                // Names are split on commas and not trimmed, and an empty reply gives one empty
                // name.
                string[] values = returnValue[0].Split(new char[] { ',' });

                if (values.Length >= 1)
                {
                    foreach (string value in values)
                    {
                        result.Add(value);
                    }
                    return true;
                }

                return false;
            }, cmd);
        }

        #endregion

        #region 描述设备设备温度单位设置操作的相关函数集

        /// <summary>
        /// 描述设置设备当前的温度单位操作。
        /// </summary>
        /// <param name="unit">设置的温度单位单位</param>
        /// <returns></returns>
        public iResponse SetTemperatureUnit(Unit unit)
        {
            // GetUnitID falls back to 32767 for units it does not map.
            string cmd = string.Format("UNIT:TEMPerature {0}", GetUnitID(unit));
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 描述获取设备温度单位设置操作
        /// </summary>
        /// <returns></returns>
        public iResponse<Unit> GetTemperatureUnit()
        {
            string cmd = "UNIT:TEMPerature?";

            // ParseTemperatureUnit reads the unit id from the second reply field.
            return OnExecute<Unit>(ParseTemperatureUnit, cmd);
        }
        /// <summary>
        /// 将VPID内部的定义转换成为用户界面显示的单位对象
        /// </summary>
        /// <param name="unitID">温度单位索引</param>
        /// <param name="unit">获取的温度单位</param>
        /// <returns></returns>
        public bool GetUnitByID(string unitID, out Unit unit)
        {
            unit = Unit.unknown;
            int uid;
            // Non-numeric text fails with unit left unknown. For example, "1001" maps to Celsius.
            if (!int.TryParse(unitID, out uid))
                return false;
            if (uid == 1000) unit = TemperatureUnit.K;
            else if (uid == 1001) unit = TemperatureUnit.C;
            else if (uid == 1002) unit = TemperatureUnit.F;
            else if (uid == 1003) unit = TemperatureUnit.R;
            else if (uid == 999) unit = TemperatureUnit.Re;
            else if (uid == 1209) unit = CurrentUnit.A;
            else if (uid == 1211) unit = CurrentUnit.mA;
            else if (uid == 1212) unit = CurrentUnit.uA;
            else if (uid == 1240) unit = VoltageUnit.V;
            else if (uid == 1241) unit = VoltageUnit.mV;
            else if (uid == 1243) unit = VoltageUnit.mV;
            else if (uid == 1281) unit = ResistanceUnit.Ohm;
            else if (uid == 1284) unit = ResistanceUnit.kOhm;
            else if (uid == 1283) unit = ResistanceUnit.MOhm;
            else if (uid == 1342) unit = Domain.Percent.PercentUnit.Percent;
            else if (uid == 32767) unit = Unit.unknown;
            else return false;
            return true;
        }
        /// <summary>
        /// 将显示的单位转换成为内部的单位索引
        /// </summary>
        /// <param name="unit">要转换的单位</param>
        /// <returns>单位索引</returns>
        public static string GetUnitID(Unit unit)
        {
            // Reverse of GetUnitByID. For example, kOhm gives "1284". A unit not listed gives
            // "32767", which GetUnitByID turns back into unknown.
            if (unit == TemperatureUnit.K)
                return "1000";
            else if (unit == TemperatureUnit.C)
                return "1001";
            else if (unit == TemperatureUnit.F)
                return "1002";
            else if (unit == TemperatureUnit.R)
                return "1003";
            else if (unit == TemperatureUnit.Re)
                return "999";
            else if (unit == CurrentUnit.A)
                return "1209";
            else if (unit == CurrentUnit.mA)
                return "1211";
            else if (unit == CurrentUnit.uA)
                return "1212";
            else if (unit == VoltageUnit.V)
                return "1240";
            else if (unit == VoltageUnit.mV)
                return "1241";
            else if (unit == ResistanceUnit.Ohm)
                return "1281";
            else if (unit == ResistanceUnit.MOhm)
                return "1283";
            else if (unit == ResistanceUnit.kOhm)
                return "1284";
            else if (unit == Domain.Percent.PercentUnit.Percent)
                return "1342";
            return "32767";
        }
        #endregion

        #region 存储操作函数集

        /// <summary>
        /// 获取TAU设备存储器的总大小与已经使用的存储器大小
        /// </summary>
        /// <returns>存储器已经使用的值和未使用的值。如果操作不成功，则返回NULL；否则，返回包含两个整数数字的整型数组。第一个整数值下标为0的值代表已经使用的存储器大小，单位为字节；第二个下标为1的整数代表未使用的存储器的大小。</returns>
        public iResponse<int[]> MemorySize()
        {
            string cmd = "MMEMory:FREE:ALL?";

            return OnExecute<int[]>((string[] returnValue, out int[] result) =>
            {
                // The first two comma fields become used and free bytes. Convert.ToInt32 throws
                // OverflowException beyond about 2 GB, unlike DiskSize, which uses Int64.
                string[] values = returnValue[0].Split(new char[] { ',' });
                result = new int[2];
                if (values.Length >= 2)
                {
                    result[0] = Convert.ToInt32(values[0]);
                    result[1] = Convert.ToInt32(values[1]);
                    return true;
                }
                else
                    return false;
            }, cmd);
        }
        /// <summary>
        /// 获得模块磁盘的容量大小。
        /// </summary>
        /// <param name="diskName">磁盘：“List”（列表）或“Hard Disk”（硬盘）</param>
        /// <returns>名为diskName的磁盘的容量大小(以字节为单位)。 磁盘的指定大小（以字节返回）、磁盘的总大小（以字节返回）。</returns>
        public iResponse<long[]> DiskSize(string diskName)
        {
            string cmd = string.Format("MMEMory:DISK:FREE? {0}", diskName);

            return OnExecute<long[]>((string[] returnValue, out long[] result) =>
            {
                // Int64 fields, so disks larger than 2 GB parse. At least two fields are required.
                string[] values = returnValue[0].Split(new char[] { ',' });
                result = new long[2];
                if (values.Length >= 2)
                {
                    result[0] = Convert.ToInt64(values[0]);
                    result[1] = Convert.ToInt64(values[1]);
                    return true;
                }
                else
                    return false;
            }, cmd);
        }
        /// <summary>
        /// 获得给定目录（如：MMEMory:CATalog? "\Hard Disk\Recall"）的已使用的未使用的剩余内存总数（字节数）。
        /// </summary>
        /// <param name="directotyName">目录名称。（例："\Hard Disk\Recall"）/列表（例："List" 或 "Hard Disk"）/存储卡（例："\Storage_Card"）。</param>
        /// <returns>指定目录已使用的和未使用的剩余内存总数（字节）。</returns>
        public iResponse<int[]> MemoryCatalog(string directotyName)
        {
            // The directory is quoted. The same two-field Int32 parsing applies as in MemorySize.
            string cmd = string.Format("MMEMory:CATalog? \"{0}\"", directotyName);

            return OnExecute<int[]>((string[] returnValue, out int[] result) =>
            {
                string[] values = returnValue[0].Split(new char[] { ',' });
                result = new int[2];
                if (values.Length >= 2)
                {
                    result[0] = Convert.ToInt32(values[0]);
                    result[1] = Convert.ToInt32(values[1]);
                    return true;
                }
                else
                    return false;
            }, cmd);
        }

        /// <summary>
        /// 将字符和文件数据写入大容量存储文件中。
        /// </summary>
        /// <param name="filename">表示数据文件的目录路径和文件名的字符串。该路径必须存在，否则出错。如果文件已存在，则覆盖该文件。</param>
        /// <param name="data">表示要写入文件的文本的字符串。最大长度只受可用内存（暂时缓冲数据）的限制。</param>
        /// <param name="type">"write" 或"append"的旧值，它将文件数据附加到现有文件中。</param>
        /// <returns>操作是否成功标志，如果返回null，表示操作失败</returns>
        /// <remarks>
        /// 命令语法:    MMEMory:DATA <paramref name="filename"/> <paramref name="data"/> “type”
        /// </remarks>
        public iResponse<bool> WriteDataToFile(string filename, string data, FileWriteType type)
        {
            // File and data are double-quoted; the write type is its enum member name.
            string cmd = string.Format("MMEMory:DATA \"{0}\",\"{1}\",{2}", filename, data, type.ToString());

            return OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                // Any reply line counts as a parse success, while Result is true only for the
                // exact text OK.
                if (returnValue.Length != 0)
                {
                    result = returnValue[0] == "OK";
                    return true;
                }
                else
                {
                    result = false;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 读取文件的存储数据。
        /// </summary>
        /// <param name="fileName">文件名的完整路径。</param>
        /// <returns></returns>
        /// <remarks>
        /// 命令语法:    MMEMory:DATA? <paramref name="fileName"/>
        /// <para>文件名为在(<paramref name="fileName"/>)中的文件。</para>
        /// <para>请求响应：文件内容</para>
        /// </remarks>
        public iResponse<string> GetFileData(string fileName)
        {
            string cmd = string.Format("MMEMory:DATA? \"{0}\"", fileName);
            // The path is quoted. The file content comes back as one raw reply string.
            return InnerGetString(cmd);
        }

        #endregion

        #region 日志记录管理相关函数集

        /// <summary>
        /// 获取存储的日志历史记录数。
        /// </summary>
        public iResponse<int> GetDAQFilesCount()
        {
            string cmd = "PATTern:DAQ:COUNt?";
            // The count is read as an integer through InnerGetInt32.
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// 获取存储的日志历史记录文件。
        /// </summary>
        /// <param name="startIndex">起始索引</param>
        /// <param name="length"></param>
        public iResponse<List<FileResultItem>> GetDAQFilesInfo(int startIndex, int length)
        {
            // A negative start index becomes 0. length is sent unchecked.
            if (startIndex < 0) startIndex = 0;
            string cmd = string.Format("PATTern:DAQ:HEADer:JSON? {0},{1}", startIndex, length);
            return OnExecute<List<FileResultItem>>(ParseFileResultItems, cmd);
        }
        /// <summary>
        /// 将Dqa文件分块保存。
        /// </summary>
        /// <param name="fileResultItem"></param>
        /// <param name="saveFilePath"></param>
        /// <returns></returns>
        public iResponse SaveDAQFile(FileResultItem fileResultItem, string saveFilePath)
        {
            int offset = 0;
            // Reads the file in 2048-byte chunks. For a length of 5000 the requests are (0, 2048),
            // (2048, 2048) and then (4096, 904).
            int length = (int)fileResultItem.Length;
            //每次传输2048字节
            int bufferlength = 2048;

            while (length >= offset + bufferlength)
            {
                // The full file name is quoted; offset and chunk size follow as numbers.
                string cmd = string.Format("PATTern:DAQ:DATA?  {0},{1},{2}", "\"" + fileResultItem.FileFullName + "\"", offset, bufferlength);
                iResponse isResult = AppendDAQFile(cmd, saveFilePath);
                // The first failed chunk stops the copy, leaving the bytes already appended in the
                // target file.
                if (!isResult.IsCorrect)
                {
                    return isResult;
                }
                offset = offset + bufferlength;

            }

            // The final request asks for whatever remains after the last full chunk.
            if (length < offset + bufferlength)
            {
                string cmd = string.Format("PATTern:DAQ:DATA?  {0},{1},{2}", "\"" + fileResultItem.FileFullName + "\"", offset, length - offset);

                iResponse isResult = AppendDAQFile(cmd, saveFilePath);
                if (!isResult.IsCorrect)
                {
                    return isResult;
                }
            }
            // On success the response carries a null result list.
            return new iResponse((List<iResult>)null, true, new iErrorCode());
        }

        private iResponse AppendDAQFile(string cmd, string saveFilePath)
        {
            // Each reply must have exactly two comma fields. Only the first, base64 data, is used,
            // and invalid base64 throws FormatException.
            return OnExecute<iResponse>((string[] returnValue, out iResponse result) =>
            {
                if (returnValue.Length != 0)
                {
                    string reply = returnValue[0];
                    string[] fields = reply.Split(',');
                    if (fields.Length == 2)
                    {
                        string base64 = fields[0];
                        //转换解码
                        byte[] filestr = Convert.FromBase64String(base64);
                        // FileMode.Append creates the file or adds to its end. An existing file is
                        // extended rather than replaced, so callers must clear it before saving
                        // again.
                        Stream fileData = new FileStream(saveFilePath, FileMode.Append);
                        fileData.Write(filestr, 0, filestr.Length);
                        fileData.Close();

                        result = new iResponse();
                        return true;
                    }
                }
                result = null;
                return false;
            }, cmd);
        }
        /// <summary>
        /// 删除Dqa文件
        /// </summary>
        /// <param name="fileNameList"></param>
        /// <returns></returns>
        public iResponse DeleteDQARecord(List<string> fileNameList)
        {
            // Names are joined with a pipe, so ["a", "b"] becomes "a|b". An empty list sends an
            // empty quoted string.
            string fileName = string.Join("|", fileNameList);
            string cmd = string.Format("PATTern:DAQ:DATA:DELete {0}", "\"" + fileName + "\"");

            return OnExecuteCheckError(cmd);
        }

        #endregion

        #region logo信息操作函数集

        /// <summary>
        /// 把设备的开机logo切换成bootLogo.bmp
        /// </summary>
        public iResponse SetChangeStartLogo()
        {
            string cmd = "bootLogo.bmp";
            // A fixed file name is sent in double quotes.
            cmd = "DIAGnostic:BLOGo \"" + cmd + "\"";

            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获得设备所有的开机logo信息
        /// </summary>
        public iResponse<List<string>> GetAllLogoImage()
        {
            string cmd = "DIAGnostic:LOGO?";

            return OnExecute<List<string>>((string[] returnValue, out List<string> result) =>
            {
                result = new List<string>();
                // Every comma field is kept, untrimmed.
                string[] values = returnValue[0].Split(new char[] { ',' });

                if (values.Length >= 1)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        result.Add(values[i]);
                    }
                    return true;
                }

                return false;
            }, cmd);
        }
        /// <summary>
        /// 设备开机logo设置操作。
        /// </summary>
        /// <param name="Company"></param>
        public iResponse SetDeviceBootLogo(CompanyName Company)
        {
            List<iResult> results = new List<iResult>();

            string cmd = string.Empty;
            // Only the two listed members have a logo file. Any other value gets Fault4000 before
            // sending.
            if (Company == CompanyName.ConST)
                cmd = "ConST.bmp";
            else if (Company == CompanyName.Telveria)
                cmd = "Telveria.bmp";
            else
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }

            // The file name goes in single quotes here, while SetChangeStartLogo uses double
            // quotes.
            cmd = "DIAGnostic:LOGO '" + cmd + "'";

            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设备开机logo删除操作
        /// </summary>
        /// <param name="Company"></param>
        public iResponse DelDeviceBootLogo(CompanyName Company)
        {
            List<iResult> results = new List<iResult>();
            string cmd = string.Empty;
            // Same member-to-file mapping and Fault4000 refusal as SetDeviceBootLogo.
            if (Company == CompanyName.ConST)
                cmd = "ConST.bmp";
            else if (Company == CompanyName.Telveria)
                cmd = "Telveria.bmp";
            else
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }
            cmd = "DIAGnostic:LOGO:DELete '" + cmd + "'";

            return this.OnExecuteCheckError(cmd);
        }

        #endregion

        #region 芯片版本相关操作(Sample Version Function )

        /// <summary>
        /// 获取当前芯片的发布版本
        /// </summary>
        public iResponse<ReleaseCategory> GetDeviceReleaseCategory()
        {
            string cmd = "DIAGnostic:CATEGORY?";

            return OnExecute<ReleaseCategory>((string[] returnValue, out ReleaseCategory result) =>
                {
                    // The tests run in order and the first hit wins: a reply containing the digit
                    // 1 anywhere is matched before 0 or 2 are tested.
                    if (returnValue[0].Contains("1") || returnValue[0].Contains("SimplifiedVerison"))
                    {
                        result = ReleaseCategory.SimplifiedVerison;
                        return true;
                    }
                    else if (returnValue[0].Contains("0") || returnValue[0].Contains("UniversalVersion"))
                    {
                        result = ReleaseCategory.UniversalVersion;
                        return true;
                    }
                    else if (returnValue[0].Contains("2") || returnValue[0].Contains("ConST685_H"))
                    {
                        result = ReleaseCategory.ConST685_H;
                        return true;
                    }
                    else
                    {
                        result = ReleaseCategory.Unknow;
                        return false;
                    }
                }, cmd);
        }
        /// <summary>
        /// 设定当前芯片的发布版本
        /// </summary>
        public iResponse SetDeviceReleaseCategory(ReleaseCategory category)
        {
            List<iResult> results = new List<iResult>();
            string cmd = string.Empty;

            // The categories map to 1, 0 and 2, in the same digit scheme GetDeviceReleaseCategory
            // parses.
            if (category == ReleaseCategory.SimplifiedVerison)
                cmd = "1";
            else if (category == ReleaseCategory.UniversalVersion)
                cmd = "0";
            else if (category == ReleaseCategory.ConST685_H)
                cmd = "2";
            else
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }

            cmd = "DIAGnostic:CATEGORY " + cmd;

            iResponse isResult = this.OnExecuteCheckError(cmd);

            // Readback check: a mismatch returns Fault5000 with an empty result list, otherwise
            // the send result is returned.
            iResponse<ReleaseCategory> deviceCategory = GetDeviceReleaseCategory();
            if (deviceCategory.Result != category)
                return new iResponse(results, iErrorCode.Fault5000);
            else
                return isResult;
        }
        #endregion

        #region V2设备相关函数

        /// <summary>
        /// 设置是否强制启用前端面板液晶显示
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetForwardFormState(OpenCloseState state)
        {
            List<iResult> results = new List<iResult>();
            string cmd = string.Empty;
            // Unknow gets Fault4000 before sending.
            if (state == OpenCloseState.Open) cmd = "1";
            else if (state == OpenCloseState.Close) cmd = "0";
            else
                return new iResponse(results, iErrorCode.Fault4000);
            //'1','' 或者 '0',''
            cmd = "DIAGnostic:FORWardform " + cmd + ",''";

            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 生产调试函数相关 (Maker Function)

        /// <summary>
        /// 获取系统开机运行时间
        /// </summary>
        public iResponse<double> GetSystemRunningTime()
        {
            string cmd = "DIAGnostic:SYSTem:RUNTime?";

            return OnExecute<double>(
                (string[] returnValue, out double result) =>
                {
                    // The converter's result is not checked, so any non-empty reply counts as
                    // success.
                    if (returnValue[0].Length > 0)
                    {
                        DataConverter.ICStringToDouble(returnValue[0], out result);
                        return true;
                    }
                    else
                    {
                        result = 0d;
                        return false;
                    }
                }, cmd);
        }
        /// <summary>
        /// 设备复位
        /// </summary>
        public iResponse SetDeviceReset()
        {
            string cmd = "DIAGnostic:SYSTem:RESTore Manufactor,3721";

            // The fixed sleep follows whether the command succeeded or not, so the calling thread
            // is always blocked for that time.
            iResponse isResult = this.OnExecuteCheckError(cmd);
            Thread.Sleep(22000);
            //TAU加密算法耗时22s
            return isResult;
        }
        /// <summary>
        /// 获取通用字段keyName的值
        /// </summary>
        /// <param name="keyName">通用字段</param>
        public iResponse<string> GetHostCustomField(string keyName)
        {
            // The key is inserted unquoted.
            string cmd = string.Format("DIAGnostic:HOST? {0}", keyName);

            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置通用字段keyName的值
        /// </summary>
        /// <param name="keyName">通用字段名称</param>
        /// <param name="value">通用字段值</param>
        public iResponse SetHostCustomField(string keyName, string value)
        {
            // Key and value are unquoted, so a comma in the value becomes an extra argument.
            string cmd = string.Format("DIAGnostic:HOST {0},{1}", keyName, value);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取配置文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="section">节</param>
        /// <param name="key">键</param>
        public iResponse<string> GetConfigurationFile(string fileName, string section, string key)
        {
            // All three arguments are unquoted.
            string cmd = string.Format("DIAGnostic:PROFile? {0},{1},{2}", fileName, section, key);

            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置配置文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="section">节</param>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        public iResponse SetConfigurationFile(string fileName, string section, string key, string value)
        {
            // All four arguments are unquoted.
            string cmd = string.Format("DIAGnostic:PROFile {0},{1},{2},{3}", fileName, section, key, value);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 通过名字获取固件版本
        /// </summary>
        /// <param name="fileName">文件名称</param>
        public iResponse<iVersion> GetHostSoftwareVersionNumberByName(string fileName)
        {
            string cmd = string.Format("DIAGnostic:VERSion? {0}", fileName);

            // The returned version must carry one of the model markers in its prefix to count as
            // valid.
            return InnerGetiVersion(cmd);
        }
        /// <summary>
        /// 描述获取功能位的操作。
        /// </summary>
        public iResponse<List<bool>> GetFunctionState(ProjectType pjcType)
        {
            string cmd = "DIAGnostic:FEATures:ENABle? " + ((int)pjcType).ToString();

            return OnExecute<List<bool>>((string[] returnValue, out List<bool> result) =>
            {
                string val = returnValue[0];
                if (val.Length > 0)
                {
                    result = new List<bool>();
                    // Empty fields are dropped. "1,0,,1" gives [true, false, true], and anything
                    // not exactly 1 becomes false.
                    string[] values = val.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string item in values)
                    {
                        if (item.Equals("1"))
                            result.Add(true);
                        else
                            result.Add(false);
                    }
                    return true;
                }
                else
                {
                    // An empty reply fails with a null list.
                    result = null;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 描述设置功能位的操作。
        /// </summary>
        /// <param name="pjcType">当前软件的功能模式</param>
        /// <param name="state">开或者关</param>
        public iResponse SetFunctionState(ProjectType pjcType, OpenCloseState state)
        {
            // Both enums are sent as their numbers.
            string cmd = string.Format("DIAGnostic:FEATures:ENABle {0},{1}", (int)pjcType, (int)state);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 获取VPID数值
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetEquipmentVPID()
        {
            string cmd = "DIAGnostic:SYSTem:VPID?";

            // Raw text of the same VPID query that GetUSB_Location parses.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置VPID为改编后的VPID名称
        /// </summary>
        public iResponse SetEquipmentVPID()
        {
            // Sends a fixed literal name and takes no argument.
            string cmd = "DIAGnostic:SYSTem:VPID TelveRia";

            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 语言相关函数集 (SYSTEM:LANGAUGE Function)

        /// <summary>
        /// 获取当前语言
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetLanguage()
        {
            string cmd = "DIAGnostic:LANGuage?";

            // The language comes back as raw text.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 设置当前语言(该指令设置完毕不重启)
        /// </summary>
        /// <returns></returns>
        public iResponse SetLanguage(string icid)
        {
            // The identifier is inserted unquoted.
            string cmd = string.Format("DIAGnostic:LANGuage {0}", icid);

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置当前语言(该指令设置完毕可选重启)
        /// </summary>
        /// <returns></returns>
        public iResponse SetLanguage(string icid, bool reboot)
        {
            // The reboot flag is sent as 1 or 0 after the identifier.
            string cmd = string.Format("DIAGnostic:LANGuage {0},{1}", icid, reboot ? 1 : 0);

            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 系统电压相关函数集

        /// <summary>
        /// 查询通用模块系统电压
        /// </summary>
        public iResponse<double> GetSystemVoltage()
        {
            string cmd = "DIAGnostic:SYSTem:INFOs:VOLTages?";

            // Uses the same command as GetSystem12V but passes the whole first line to the
            // converter without splitting on commas.
            return OnExecute<double>(
                (string[] returnValue, out double result) =>
                {
                    if (returnValue[0].Length > 0)
                    {
                        DataConverter.ICStringToDouble(returnValue[0], out result);
                        return true;
                    }
                    else
                    {
                        result = 0d;
                        return false;
                    }
                }, cmd);
        }
        #endregion

        #region 其他
        /// <summary>
        /// 生产线工程模式下串口通讯校验
        /// </summary>
        public iResponse<string> CheckSerialPortCom0()
        {
            string cmd = "DIAGnostic:COM:CHECker COM0";
            // The device's checker reply is returned as raw text.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 生产线工程模式下读取蓝牙名称操作
        /// </summary>
        /// <returns></returns>
        public iResponse<string> CheckSerialPortCom3()
        {
            string cmd = "DIAGnostic:COM:CHECker COM3";
            // Same checker command aimed at the other port.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 生产线工程模式下关闭选择功能项
        /// </summary>
        /// <returns></returns>
        public iResponse SetCheckerClose()
        {
            string cmd = "DIAGnostic:SCREen:CHECker 0";

            // Leading 0 selects the close action in this checker command.
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 生产线工程模式下打开选择功能项
        /// </summary>
        /// <returns></returns>
        public iResponse SetCheckerOpen(ProgramFunction function)
        {
            string cmd = string.Format("DIAGnostic:SCREen:CHECker 1,{0}", Convert.ToInt32(function));

            // Gets its own policy with a 3000 ms first argument instead of the default.
            iPolicy policy = new iPolicy(3000, 300, 3);

            return OnExecuteCheckError(policy, cmd);
        }
        /// <summary>
        /// 生产线工程模式下选择功能项
        /// </summary>
        /// <returns></returns>
        public iResponse SetCheckerSelect(ProgramFunction function)
        {
            // Leading 2 selects the select action; the function is sent as its number.
            string cmd = string.Format("DIAGnostic:SCREen:CHECker 2,{0}", Convert.ToInt32(function));

            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 生产线工程模式下读取状态
        /// </summary>
        /// <returns></returns>
        public iResponse<List<string>> GetCheckerState()
        {
            string cmd = "DIAGnostic:SCREen:CHECker 3";

            return OnExecute<List<string>>(
                (string[] returnValue, out List<string> result) =>
                {
                    List<string> states = new List<string>();
                    // The reply is base64, and invalid text throws FormatException. At least three
                    // bytes are needed: the item code, the progress flag and the result flag.
                    byte[] All = Convert.FromBase64String(returnValue[0]);
                    if (All.Length < 3)
                    {
                        result = states;
                        return false;
                    }
                    // Codes 0 to 7 add a name. Any other code adds nothing, so the list then holds
                    // only two entries.
                    if (All[0] == 0)
                    {
                        states.Add("Badpixel");
                    }
                    else if (All[0] == 1)
                    {
                        states.Add("Touch");
                    }
                    else if (All[0] == 2)
                    {
                        states.Add("Speaker");
                    }
                    else if (All[0] == 3)
                    {
                        states.Add("LAN");
                    }
                    else if (All[0] == 4)
                    {
                        states.Add("Wifi");
                    }
                    else if (All[0] == 5)
                    {
                        states.Add("ABButton");
                    }
                    else if (All[0] == 6)
                    {
                        states.Add("USBPrincipal");
                    }
                    else if (All[0] == 7)
                    {
                        states.Add("BLE");
                    }

                    // For example, the bytes {3, 1, 1} give ["LAN", "TestCompletion",
                    // "TestSuccess"].
                    if (All[1] == 0)
                        states.Add(("BeingTested"));
                    else
                        states.Add("TestCompletion");
                    if (All[2] == 0)
                        states.Add("TestFailure");
                    else
                        states.Add("TestSuccess");

                    result = states;
                    return true;
                }, cmd);
        }
        /// <summary>
        /// 指定模块的继电器开关次数
        /// </summary>
        public iResponse<int> GetRelaySwithCount(ModuleIndex index)
        {
            // The count is read as an integer for the numeric module index.
            string cmd = string.Format("DIAGnostic:ELECtric:MODule:RELay? {0}", Convert.ToInt32(index));
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// 设置指定模块的继电器开关次数
        /// </summary>
        public iResponse SetRelaySwithCount(ModuleIndex index, int count)
        {
            // Both arguments are plain numbers.
            string cmd = string.Format("DIAGnostic:ELECtric:MODule:RELay {0},{1}", Convert.ToInt32(index), count);
            return OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置设备发行类型，类型中为正常发行类型和顾客定制类型，对应软件中出厂模式和客户模式
        /// </summary>
        /// <param name="type">发行类型</param>
        /// <returns></returns>
        public iResponse SetDeviceIssuanceType(IssuanceType type)
        {
            // Same command as SetDeviceReleaseCategory, but sent with the IssuanceType number and
            // no readback check.
            string cmd = string.Format("DIAGnostic:CATEGORY {0}", (int)type);

            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设备本次启动的开机时间
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetBootTime()
        {
            string cmd = "DIAGnostic:SYSTem:RUNTime?";
            // Same query as GetSystemRunningTime, returned as raw text rather than a number.
            return InnerGetString(cmd);
        }
        /// <summary>
        /// 重启驱动板操作。
        /// </summary>
        /// <returns></returns>
        public iResponse RestartElectricBoard()
        {
            string cmd = string.Format("DIAGnostic:ELECtricity:REBoot");
            // string.Format has no placeholders here, so the literal goes out unchanged.
            return OnExecuteCheckError(cmd);
        }
        #endregion

        #region 传感器相关函数集

        /// <summary>
        /// 传感器信息总个数
        /// </summary>
        /// <param name="type">查询传感器数据类型</param>
        public iResponse<int> GetSensorCount(SensorType type)
        {
            string cmd = string.Format("SENSor:COUNt? {0}", (int)type);
            // The count is read for the sensor type sent as its number.
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// 按条件查询获取传感器信息列表
        /// </summary>
        /// <param name="type">查询传感器数据类型</param>
        /// <param name="offset">起始位置</param>
        /// <param name="count">总数</param>
        public iResponse<List<SensorHeaderInfo>> GetSensorHeaders(SensorType type, int offset, int count)
        {
            string cmd = string.Format("SENSor:CATalog? {0},{1},{2}", (int)type, offset, count);
            // The reply is decoded as a CRC-checked protobuf list.
            return GetSensorData<List<SensorHeaderInfo>>(cmd);
        }
        /// <summary>
        /// 搜索返回实体对象
        /// </summary>
        public iResponse<List<SensorHeaderInfo>> GetSensorHeaders<T>(T condition)
        {
            string cmd = "";
            ushort crc;
            // Serialization runs before the type check below, and the CRC it produces is not sent.
            ObjectToProtobufBase64String(condition, out cmd, out crc);
            string prefix = "";
            // The prefix comes from the condition's runtime type. Any other type throws
            // ArgumentException before anything is sent.
            if (condition is SearchCondition)
            {
                prefix = InstrumentType.SensorUUT.ToString();
            }
            else if (condition is TransSearchCondition)
            {
                prefix = InstrumentType.TransmitterUUT.ToString();
            }
            else if (condition is SResSearchCondition)
            {
                prefix = InstrumentType.RS.ToString();
            }
            else
            {
                throw new ArgumentException("invalid condition!");
            }
            string cmdstr = string.Format("SENSor:SEARch? {0},\"{1}\"", prefix, cmd);
            return GetSensorData<List<SensorHeaderInfo>>(cmdstr);
        }
        /// <summary>
        /// 删除传感器信息
        /// </summary>
        /// <param name="type"><see cref="SensorHeaderInfo.Type"/>传感器类型</param>
        /// <param name="ids">传感器guid，多个时进行拼接，使用'|'分割</param>
        public iResponse SensorInfoDelete(InstrumentType type, string ids)
        {
            // The type goes in as its member name and the ids as one quoted, pipe-joined string.
            string cmd = string.Format("SENSor:Delete {0},\"{1}\"", type.ToString(), ids);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 根据传感器GUID读取传感器信息
        /// </summary>
        /// <typeparam name="T">正确的传感器信息对象</typeparam>
        public iResponse<T> GetSensorInfo<T>(string guid) where T : class
        {
            string cmd = string.Format("SENSor:INFormations? \"{0}\"", guid);
            // The GUID is quoted. T must match the stored sensor class, or protobuf decoding
            // produces the wrong shape.
            return GetSensorData<T>(cmd);
        }
        /// <summary>
        /// 添加传感器信息
        /// </summary>
        /// <param name="type">传感器类型</param>
        /// <param name="sensorInfo">传感器信息对象，已<see cref="SensorInfoBase"/>基类的<see cref="InstrumentType"/>区分</param>
        public iResponse SensorInfoAdd(SensorType type, object sensorInfo)
        {
            string sensorData;
            ushort checkCode;
            // Only the base64 text goes into the command; the check code is computed but left out.
            this.ObjectToProtobufBase64String(sensorInfo, out sensorData, out checkCode);

            string cmd = string.Format("SENSor:SETSensorinfo:ADD {0},\"{1}\"", (int)type, sensorData);
            return OnExecuteCheckError(cmd);
        }

        #endregion

        #region 新Dqa数据相关函数集
        /// <summary>
        /// 获取指定物理量的数据个数
        /// </summary>
        public iResponse<int> GetApplicationFilesCount(ApplicationTypes type)
        {
            // The dictionary lookup throws KeyNotFoundException for a type with no entry.
            string Des = ConverterTypeToString.DicTypeToString[type];
            string cmd = string.Format("TDATa:COUNt:{0}?", Des);

            return OnExecute<int>((string[] returnValue, out int result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // Convert.ToInt32 throws on non-numeric text.
                    result = Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else
                {
                    result = 0;
                    return false;
                }
            }, cmd);
        }
        /// <summary>
        /// 获取指定数据类型
        /// </summary>
        public iResponse<List<FileResultItem>> GetFilesInfo_ETF(int startIndex, int num)
        {
            string cmd = string.Format("JSON:TDINfo:ETF? {0},{1}", startIndex, num);
            // The reply is decoded as a JSON list of file items.
            return GetETFFilesInfo<List<FileResultItem>>(cmd);
        }
        /// <summary>
        /// 获取指定物理量的数据表头信息
        /// </summary>
        public iResponse<List<FileResultItem>> GetApplicationFileInfo(ApplicationDataSearchCondition searchCondition, ApplicationTypes type)
        {
            string cond = string.Empty;
            // The search condition is serialized by its own helper into a quoted argument.
            ApplicationDataSearchCondition.SerializeSearchCondition(searchCondition, out cond);

            string typeStr = ConverterTypeToString.DicTypeToString[type];
            string cmd = string.Format("SEARch:JSON:TDINfo:{0}? \"{1}\"", typeStr, cond);
            var items = GetETFFilesInfo<List<FileResultItem>>(cmd);
            // All visits every item because the lambda always returns true, tagging each with the
            // requested type. The null-conditional operator skips this when there is no result.
            items.Result?.All(t =>
            {
                t.ApplicationType = type;
                return true;
            });
            return items;
        }
        /// <summary>
        /// 获取文件PB数据
        /// </summary>
        public iResponse<List<T>> GetApplicationPBData<T>(string fileFullName, ApplicationTypes type) where T : class
        {
            string typeStr = ConverterTypeToString.DicTypeToString[type];
            string cmd = string.Format("PB:TDATa:{0}? \"{1}\"", typeStr, fileFullName);
            // Protobuf decode with an optional CRC list, handled by GetApplicationFilesData.
            return GetApplicationFilesData<T>(cmd);
        }
        /// <summary>
        /// 删除Dqa文件
        /// </summary>
        public iResponse<string> DelApplicationDataFile(string fileName, ApplicationTypes type)
        {
            string Des = ConverterTypeToString.DicTypeToString[type];
            string cmd = string.Format("DELete:TDATa:{0} \"{1}\"", Des, fileName);

            // The raw reply is returned as the result.
            return OnExecute(cmd);
        }
        #endregion

        public override void Initialize()
        {
            //判定是否支持ECHO

            string cmd = "255:R:OVER";
            // The probe reply must have at least four colon fields with "F" and "OVER" in
            // positions one and two and "ECHO" somewhere in the fourth. For example,
            // "255:F:OVER:ECHO" sets the flag.
            iResponse<string> response = InnerGetString(cmd);
            if (response.IsCorrect)
            {
                string[] values = response.Result.Split(new char[] { ':' });
                if (values.Length > 3)
                {
                    if (values[1] == "F" && values[2] == "OVER")
                    {
                        if (values[3].Contains("ECHO"))
                        {
                            // Only ever set to true here, so an earlier true value survives a
                            // later failed probe.
                            IsSupportECHO = true;
                        }
                    }
                }


            }

        }
        public override bool IsExist()
        {
            // The device counts as present when the version text contains either model marker in
            // any case.
            iResponse<string> response = this.GetVersion();
            if (response.IsCorrect)
            {
                if (isLANTAFEN(response.Result) || isDMM(response.Result))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        public override string GetName()
        {
            iResponse<string> response = this.GetDevType();
            if (response.IsCorrect)
            {
                // Name is cached only on success; a failed read leaves the old value and returns
                // an empty string.
                Name = response.Result;
                return response.Result;
            }
            else
                return string.Empty;
        }
        public override string GetSN()
        {
            iResponse<string> response = this.GetSerialNumber();
            if (response.IsCorrect)
            {
                // SN is cached only on success, using the quote-stripped first field.
                SN = response.Result;
                return response.Result;
            }
            else
                return string.Empty;
        }
        private bool isLANTAFEN(string versionPrefix)
        {
            // Upper-casing makes the marker test case-insensitive.
            if (versionPrefix.ToUpper().Contains("LANTAFEN"))
                return true;
            else
                return false;
        }
        private bool isDMM(string versionPrefix)
        {
            // Same case-insensitive test for the second marker.
            if (versionPrefix.ToUpper().Contains("DMM"))
                return true;
            else
                return false;
        }
        #region 正常的执行命令
        /// <summary>
        /// 操作命令，包含重试功能。
        /// </summary>
        /// <param name="policy"></param>
        /// <param name="commands"></param>
        /// <returns></returns>
        private iResponse OnExecuteCheckError2(iPolicy policy, params string[] commands)
        {
            // The lock keeps other callers' commands from interleaving with the clear, send and
            // check sequence.
            lock (ExecuteLock)
            {
                List<iResult> results = new List<iResult>();

                iErrorCode errorCode = new iErrorCode();
                int failingTimes = 0;

                // This raises the instance-wide RetryCount, and the value stays 3 after the call
                // returns.
                this.RetryCount = 3;

                do
                {

                    // Each attempt first calls CLS and ExecuteScalar, then sends. Results from
                    // every attempt accumulate in one list.
                    iResponse isResult = this.CLS();
                    results.AddRange(isResult.Content);
                    System.Threading.Thread.Sleep(50);

                    //查询ESR寄存器，用于清除ESR寄存器
                    iResult result = this.ExecuteScalar();
                    results.Add(result);
                    System.Threading.Thread.Sleep(50);

                    result = ExetuteNonQuery(commands);
                    results.Add(result);
                    // A fixed five-second wait whatever the policy says, so each attempt takes at
                    // least about 5.1 s.
                    Thread.Sleep(5000);

                    isResult = this.ERR(policy);
                    results.AddRange(isResult.Content);
                    // Success returns at once with all results collected so far.
                    if (isResult.IsCorrect)
                        return new iResponse(results);
                    else
                        errorCode = isResult.ErrorCode;

                    failingTimes++;
                    // failingTimes reaches 4 on the fourth failure, which exceeds 3, so at most
                    // four attempts are made.
                    if (failingTimes > RetryCount) break;

                    Thread.Sleep(this.RetryTimeSpan);

                } while (true);

                // The error code from the last failed attempt is returned.
                return new iResponse(results, errorCode);
            }
        }


        #endregion

        #region 把文件数据和大对象之间接口序列化并写入flash ，转化方法

        /// <summary>
        /// Object to Protobuf base64 string
        /// </summary>
        /// <param name="obj">要序列化的对象</param>
        /// <param name="dataStr">序列化后的base64字符串</param>
        /// <returns>序列化后的字节数组</returns>
        public byte[] ObjectToProtobufBase64String(object obj, out string dataStr)
        {
            ushort crc;
            // Overload that discards the CRC.
            return ObjectToProtobufBase64String(obj, out dataStr, out crc);
        }

        /// <summary>
        /// Object to Protobuf base64 string
        /// </summary>
        /// <param name="obj">要序列化的对象</param>
        /// <param name="dataStr">序列化后的base64字符串</param>
        /// <param name="crc">序列化数据的CRC校验值</param>
        /// <returns>序列化后的字节数组</returns>
        public byte[] ObjectToProtobufBase64String(object obj, out string dataStr, out ushort crc)
        {

            MemoryStream memSream = new MemoryStream();

            // Protobuf-net writes the object into the stream; the position is then reset so the
            // bytes can be read back.
            ProtoBuf.Serializer.Serialize(memSream, obj);
            memSream.Position = 0;
            byte[] byteDataArray = new byte[memSream.Length];
            memSream.Read(byteDataArray, 0, byteDataArray.Length);
            // The base64 text is what goes into commands.
            dataStr = Convert.ToBase64String(byteDataArray);

            CRCEntity Check = new CRCEntity(CRCCoding.CRC16);
            // The CRC16 is computed over the raw bytes, not over the base64 text.
            crc = (ushort)Check.Sum(byteDataArray);

            memSream.Close();
            memSream.Dispose();
            // The raw serialized bytes are returned alongside the out values.
            return byteDataArray;
        }

        #endregion

        #region JSON通信private


        /// <summary>
        /// 描获取历史记录文件PB数据。
        /// </summary>
        /// <typeparam name="T">正确的历史记录文件数据相应对象格式</typeparam>
        /// <param name="cmd">执行的命令字符串及参数</param>
        private iResponse<List<T>> GetApplicationFilesData<T>(string cmd) where T : class
        {
            return OnExecute<List<T>>((string[] returnValue, out List<T> result) =>
            {
                result = new List<T>();
                if (returnValue.Length != 0)
                {
                    string reply = returnValue[0];
                    string FirstHead = reply.Split(',').FirstOrDefault();
                    // Two reply shapes are handled. If the first comma field contains "pbdata" in
                    // any case, the reply carries per-item CRCs; otherwise it is a plain list of
                    // base64 items.
                    if (FirstHead.ToLower().Contains("pbdata"))
                    {

                        // Splitting on a comma followed by a quote separates head, data list and
                        // CRC list. For example, pbdata,"X,Y","1,2" gives "X,Y" and "1,2" once the
                        // quotes are removed.
                        string[] parts = reply.Split(new string[] { ",\"" }, StringSplitOptions.None);
                        // Any other part count fails the parse.
                        if (parts.Length != 3) return false;

                        //字符串数据
                        string[] dataItems = parts[1].Replace("\"", "").Split(',');
                        //crc数据
                        string[] crcItems = parts[2].Replace("\"", "").Split(',');

                        // Empty items are skipped. crcItems is indexed in step with dataItems, so
                        // the CRC list must be at least as long.
                        for (int i = 0; i < dataItems.Length; i++)
                        {
                            char[] charData = dataItems[i].ToCharArray();
                            if (charData.Length == 0) continue;
                            //字符串数据转换——>Byte[]
                            byte[] byteData = Convert.FromBase64CharArray(charData, 0, charData.Length);
                            Int32 crc = Convert.ToInt32(crcItems[i]);
                            CRCEntity check = new CRCEntity(CRCCoding.CCITT);
                            Int32 checkCrc = Convert.ToInt32(check.Sum(byteData));
                            //CRC校验成功
                            if (checkCrc == crc)
                            {
                                MemoryStream memSream = new MemoryStream(byteData);
                                result.Add(ProtoBuf.Serializer.Deserialize<T>(memSream));
                            }
                        }

                        return true;
                    }
                    else
                    {
                        // Strips an optional surrounding pair of brackets before splitting.
                        if (reply.FirstOrDefault() == '[') reply = reply.Remove(0, 1);
                        if (reply.LastOrDefault() == ']')  reply = reply.Remove(reply.Length-1, 1);


                        string[] items = reply.Split(',');
                        foreach (var item in items)
                        {
                            string itemData = item;
                            // Each item loses one surrounding quote pair and is decoded without
                            // any CRC check.
                            if (itemData.FirstOrDefault() == '"') itemData = itemData.Remove(0, 1);
                            if (itemData.LastOrDefault() == '"') itemData = itemData.Remove(itemData.Length - 1, 1);

                            //字符串数据转换——>Byte[]
                            byte[] byteData = Convert.FromBase64String(itemData);
                            MemoryStream memSream = new MemoryStream(byteData);
                            result.Add(ProtoBuf.Serializer.Deserialize<T>(memSream));
                        }
                        return true;
                    }
                }
                else
                    return false;
            }, cmd);
        }

        /// <summary>
        /// 获取ETF历史记录文件数据。
        /// </summary>
        /// <typeparam name="T">正确的历史记录文件数据相应对象格式</typeparam>
        /// <param name="cmd">执行的命令字符串及参数</param>
        private iResponse<T> GetETFFilesInfo<T>(string cmd) where T : class
        {
            return OnExecute<T>((string[] returnValue, out T result) =>
            {

                result = null;
                if (returnValue.Length != 0)
                {
                    // Always deserializes as a list of FileResultItem. If T is any other type, the
                    // as cast yields null while the parse still reports success.
                    List<FileResultItem> lists = JsonConvert.DeserializeObject<List<FileResultItem>>(returnValue[0]);
                    result = lists as T;
                    return true;
                }
                else
                    return false;
            }, cmd);
        }
        /// <summary>
        /// 描获取TAU模块测量数据。
        /// </summary>
        /// <typeparam name="T">正确的TAU模块测量数据相应对象格式</typeparam>
        /// <param name="cmd">执行的命令字符串及参数</param>
        private iResponse<T> GetLANTAFENData<T>(string cmd) where T : class
        {

            return OnExecute<T>((string[] returnValue, out T result) =>
            {
                result = null;
                if (returnValue.Length != 0)
                {
                    // Remaps type names first so TypeNameHandling.Auto can resolve the $type
                    // values to local classes.
                    string lantafenSerializeString = ConvertToXmasTypeName(returnValue[0]);

                    JsonSerializerSettings setting = new JsonSerializerSettings();
                    setting.NullValueHandling = NullValueHandling.Ignore;
                    setting.TypeNameHandling = TypeNameHandling.Auto;

                    result = JsonConvert.DeserializeObject<T>(lantafenSerializeString, setting);
                    return true;
                }
                else
                    return false;
            }, cmd);
        }
        /// <summary>
        /// 获取传感器PB数据，返回格式为：头,base64数据,CRC。
        /// </summary>
        /// <typeparam name="T">正确的传感器数据相应对象格式</typeparam>
        /// <param name="cmd">执行的命令字符串及参数</param>
        private iResponse<T> GetSensorData<T>(string cmd) where T : class
        {
            return OnExecute<T>((string[] returnValue, out T result) =>
            {
                result = null;
                // Expects head, data, crc. With two or more fields, values[2] is read, so a
                // two-field reply throws.
                string[] values = returnValue[0].Split(new char[] { ',' });
                if (values.Length > 1)
                {
                    char[] charData = values[1].ToCharArray();
                    // An empty data field returns success with a null result.
                    if (charData.Length == 0) return true;
                    byte[] byteData = Convert.FromBase64CharArray(charData, 0, charData.Length);
                    int crc = Convert.ToInt32(values[2]);
                    CRCEntity check = new CRCEntity(CRCCoding.CCITT);
                    // Only a matching CCITT checksum leads to deserialization; a mismatch fails
                    // the parse.
                    if (check.SumCcitt(byteData) == crc)
                    {
                        Stream memSream = new MemoryStream(byteData);
                        result = ProtoBuf.Serializer.Deserialize<T>(memSream);
                        return true;
                    }
                }
                return false;
            }, cmd);
        }
        /// <summary>
        ///     TAU监控软件内部数据类型不能自动转换，因此需要内部处理
        /// </summary>
        private string ConvertToXmasTypeName(string lantafenJson)
        {
            // Captures the short class name between the remote namespace and assembly parts.
            string regResolver = @"(LANTAFEN.Module.Channels.DI.)(\w+)(, LANTAFEN.Module.Channels)";
            Regex r = new Regex(regResolver, RegexOptions.Compiled);
            // For example, "LANTAFEN.Module.Channels.DI.DIReading, LANTAFEN.Module.Channels"
            // becomes "Selbera.Comm.Data.LANTAFEN.DIReading," followed by DIReading's own assembly
            // name.
            return r.Replace(lantafenJson, "Selbera.Comm.Data.LANTAFEN.$2," + typeof(DIReading).Assembly.GetName().Name);
        }
        /// <summary>
        /// 描设置TAU模块数据
        /// </summary>
        /// <typeparam name="T">正确的TAU模块测量数据相应对象格式</typeparam>
        /// <param name="t">要序列化的对象</param>
        private string SetLANTAFENData<T>(T t) where T : class
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();
            setting.NullValueHandling = NullValueHandling.Ignore;
            // All writes $type for every object using this side's type names.
            setting.TypeNameHandling = TypeNameHandling.All;

            return JsonConvert.SerializeObject(t, setting);
        }
        /// <summary>
        /// 将JSON测量数据反序列化为测量数据列表。
        /// </summary>
        private List<DIReading> DeserializeReadings(string[] returnValue)
        {
            List<DIReading> readings = null;
            // No reply lines, or a JSON null, leave the list null.
            if (returnValue.Length != 0)
            {
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = NullValueHandling.Ignore;
                setting.TypeNameHandling = TypeNameHandling.Auto;

                readings = JsonConvert.DeserializeObject<List<DIReading>>(ConvertToXmasTypeName(returnValue[0]), setting);
            }
            return readings;
        }
        /// <summary>
        /// 解析测量数据，返回第一项。
        /// </summary>
        private bool ParseFirstReading(string[] returnValue, out DIReading result)
        {
            List<DIReading> readings = DeserializeReadings(returnValue);
            // A null or empty list fails, and only the first reading is kept.
            if (readings == null || readings.Count == 0)
            {
                result = null;
                return false;
            }
            result = readings[0];
            return true;
        }
        /// <summary>
        /// 解析测量数据列表。
        /// </summary>
        private bool ParseReadingList(string[] returnValue, out List<DIReading> result)
        {
            // A null or empty list fails instead of returning an empty list.
            List<DIReading> readings = DeserializeReadings(returnValue);
            if (readings == null || readings.Count == 0)
            {
                result = null;
                return false;
            }
            result = readings;
            return true;
        }
        /// <summary>
        /// 解析测量数据列表，解析异常时返回失败。
        /// </summary>
        private bool TryParseReadingList(string[] returnValue, out List<DIReading> result)
        {
            // Catches any exception from deserialization and reports failure with a null result.
            try
            {
                return ParseReadingList(returnValue, out result);
            }
            catch
            {
                result = null;
                return false;
            }
        }
        /// <summary>
        /// 解析PB格式的测量数据，返回格式为：头,base64数据,CRC。
        /// </summary>
        private bool ParsePBReadings(string[] returnValue, out List<DIReading> result)
        {
            result = null;
            if (returnValue.Length != 0)
            {
                string[] values = returnValue[0].Split(new char[] { ',' });
                // Exactly three fields are required. An empty data field gives an empty list and
                // success.
                if (values.Length == 3)
                {
                    string data = values[1];
                    int crc = Convert.ToInt32(values[2]);
                    char[] charData = data.ToCharArray();
                    if (charData.Length == 0)
                    {
                        result = new List<DIReading>();
                        return true;
                    }
                    byte[] byteData = Convert.FromBase64CharArray(charData, 0, charData.Length);
                    CRCEntity check = new CRCEntity(CRCCoding.CCITT);
                    // Only a matching CCITT CRC allows deserialization.
                    if (check.SumCcitt(byteData) == crc)
                    {
                        Stream memSream = new MemoryStream(byteData);
                        result = ProtoBuf.Serializer.Deserialize<List<DIReading>>(memSream);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 解析温度单位应答，格式为：值,单位索引。
        /// </summary>
        private bool ParseTemperatureUnit(string[] returnValue, out Unit unit)
        {
            unit = TemperatureUnit.unknown;
            // The first field is ignored and the second is the unit id. For example, "25.3,1001"
            // gives Celsius.
            string[] values = returnValue[0].Split(new char[] { ',' });
            if (values.Length >= 2)
            {
                if (GetUnitByID(values[1], out unit))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 解析历史记录文件表头列表。
        /// </summary>
        private bool ParseFileResultItems(string[] returnValue, out List<FileResultItem> result)
        {
            List<FileResultItem> items = null;
            if (returnValue.Length != 0)
            {
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = NullValueHandling.Ignore;
                setting.TypeNameHandling = TypeNameHandling.Auto;

                items = JsonConvert.DeserializeObject<List<FileResultItem>>(ConvertToXmasTypeName(returnValue[0]), setting);
            }
            // A null or empty list fails.
            if (items == null || items.Count == 0)
            {
                result = null;
                return false;
            }
            result = items;
            return true;
        }
        #endregion

        #region Internal IG命令
        /// <summary>
        /// 查询字符串值。
        /// </summary>
        private iResponse<string> InnerGetString(params string[] cmd)
        {
            // Plain OnExecute with the default policy; the reply text is the result.
            return this.OnExecute(cmd);
        }
        /// <summary>
        /// 查询Int32整数值。
        /// </summary>
        private iResponse<int> InnerGetInt32(params string[] cmd)
        {
            return this.OnExecute<int>((string[] returnValue, out int result) =>
            {
                // An empty first line fails with 0. Convert.ToInt32 throws on text like "1.5".
                if (returnValue[0].Length > 0)
                {
                    result = Convert.ToInt32(returnValue[0]);
                    return true;
                }
                else
                {
                    result = new int();
                    return false;
                }
            }, new iPolicy(5000, 100, 1, this.Policy.Eof), cmd);
        }
        /// <summary>
        /// 查询Double值。
        /// </summary>
        private iResponse<double> InnerGetDouble(params string[] cmd)
        {
            return this.OnExecute<double>((string[] returnValue, out double result) =>
            {
                // The converter's result is not checked, so any non-empty text counts as success.
                if (returnValue[0].Length > 0)
                {
                    DataConverter.ICStringToDouble(returnValue[0], out result);
                    return true;
                }
                else
                {
                    result = new double();
                    return false;
                }
            }, new iPolicy(5000, 100, 1, this.Policy.Eof), cmd);
        }
        /// <summary>
        /// 查询布尔值。
        /// </summary>
        private iResponse<bool> InnerGetBoolean(params string[] cmd)
        {
            return this.OnExecute<bool>((string[] returnValue, out bool result) =>
            {
                // Only exact "1" is true, and any other non-empty text is false.
                if (returnValue[0].Length > 0)
                {
                    result = returnValue[0].Equals("1");
                    return true;
                }
                else
                {
                    result = new bool();
                    return false;
                }
            }, new iPolicy(5000, 100, 1, this.Policy.Eof), cmd);
        }
        /// <summary>
        /// 查询版本信息，与USB底层约束不同，第四位有普通发行、工厂出厂和客户定制之分
        /// </summary>
        private iResponse<iVersion> InnerGetiVersion(string cmd)
        {
            return OnExecute<iVersion>((string[] returnValue, out iVersion result) =>
            {
                // Succeeds only when the parsed prefix contains either model marker.
                result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);

                if (isLANTAFEN(result.Prefix) || isDMM(result.Prefix))
                    return true;
                else
                    return false;
            }, cmd);
        }
        /// <summary>
        /// 设置内部变量
        /// </summary>
        /// <param name="p"> 查到的某个字符串</param>
        /// <param name="cmd"> 发送的指令</param>
        /// <returns></returns>
        private iResponse InnerSetParameter(string p, params string[] cmd)
        {
            AnalyseReturnValueHandler_Check<string> handler = delegate(string[] returnValue, string parameter)
            {
                // Success means the first reply line equals the expected text exactly.
                return returnValue[0] == parameter;
            };
            return this.OnExecute<string>(handler, p, cmd);
        }

        /// <summary>
        /// 查询TAU设备的开或者关的状态的答复。
        /// </summary>
        private iResponse<OpenCloseState> InnerGetOpenCloseState(string cmd)
        {
            return OnExecute<OpenCloseState>((string[] returnValue, out OpenCloseState result) =>
            {
                // Digits are compared exactly and the words ignore case, so "On", "running" and
                // "1" all give Open.
                if (returnValue[0].Equals("1") || returnValue[0].ToUpper().Equals("ON") || returnValue[0].ToUpper().Equals("RUNNING"))
                {
                    result = OpenCloseState.Open;
                    return true;
                }
                else if (returnValue[0].Equals("0") || returnValue[0].ToUpper().Equals("OFF") || returnValue[0].ToUpper().Equals("EXITED"))
                {
                    result = OpenCloseState.Close;
                    return true;
                }
                else
                {
                    result = OpenCloseState.Unknow;
                    return false;
                }
            }, cmd);
        }
        #endregion
    }
}
