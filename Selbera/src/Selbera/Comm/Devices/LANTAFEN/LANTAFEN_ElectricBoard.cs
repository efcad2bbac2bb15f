/*
 * Talks to a measurement board through the request machinery inherited from CPPIBaseDevice. Each
 * public method packs its arguments into a byte payload, sends it with a 16-bit command code
 * through OnExecute or Execute, and turns the reply bytes into a typed result with a handler
 * delegate. Every constructor ends in ConstructDefaultInfo, which sets the device name, timeouts,
 * address and control bytes that later requests share. Per-channel settings travel as 11-byte
 * records built by ChannelConfigToData and read back by DataToChannelConfig. SetNPLC and both
 * SetChannelConfig overloads call StopScan first and restart with StartScan(0) in a finally block,
 * so scanning is restarted on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Selbera.IO.USB;
using Selbera.Comm.Application;
using Selbera.Comm.Data;
using Selbera.Comm.Commander;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Core;
using System.Net;
using System.IO.Ports;
using Selbera.Comm.Data.Commander;
using Selbera.Comm.Data.LANTAFEN;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// The transport is chosen by the constructor overload: an IP endpoint, a serial port, a
    /// settings object or an existing client. The base class handles it; this class only builds
    /// commands and decodes replies.
    /// </summary>
    public class LANTAFEN_ElectricBoard : CPPIBaseDevice
    {
        /// <summary>
        /// These end-of-frame characters and the ASCII encoding below are used only by the text
        /// command in GetStartState; every other request goes through the binary OnExecute path.
        /// </summary>
        private char[] eofChars = new char[] { '\r', '\n' };
        private System.Text.Encoding encoding = System.Text.Encoding.ASCII;

        /// <summary>
        /// The third argument goes to the base class unchanged. Like every overload, this one calls
        /// ConstructDefaultInfo after the base constructor has run, so its name, policy, address
        /// and control values are applied last.
        /// </summary>
        public LANTAFEN_ElectricBoard(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        public LANTAFEN_ElectricBoard(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            ConstructDefaultInfo();
        }


        public LANTAFEN_ElectricBoard(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Serial overload that supplies 115200 baud, 8 data bits, one stop bit and no parity, the
        /// same values ConstructDefaultInfo registers as the device defaults.
        /// </summary>
        public LANTAFEN_ElectricBoard(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 115200, 8, StopBits.One, Parity.None))
        {
            ConstructDefaultInfo();
        }

        public LANTAFEN_ElectricBoard(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Wraps a communication client that already exists instead of opening an endpoint here.
        /// </summary>
        public LANTAFEN_ElectricBoard(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }


        /// <summary>
        /// Must stay the last step of each constructor so these values are the ones in effect. A
        /// fresh iPolicy replaces whatever Policy the base held before its two timeouts are set;
        /// RetryTimeSpan is set alongside.
        /// </summary>
        private void ConstructDefaultInfo()
        {
            base.SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 115200, 8, StopBits.One, Parity.None));
            base.Name = "T02-LANTAFEN_ElectricBoard";
            base.Policy = new iPolicy();
            base.Policy.RequestTimeOut = 500;
            base.Policy.ReceiveIdleTimeOut = 50;
            // Nothing else in this class changes the address and control bytes, so every request
            // made by one instance uses the same pair.
            base.Address = ((byte)0x01);
            base.Control = ((byte)0x02);
            base.RetryTimeSpan = 50;
        }

        #region ID 01
        /// <summary>
        /// 获取仪器名称
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDeviceType()
        {
            // Sends command 0x02 with an empty payload and decodes the reply as ASCII with all NUL
            // characters removed, so a zero-padded field such as "AB\0\0" becomes "AB". The
            // handler returns false for a reply that is empty or made only of NULs. The other
            // identity reads below use the same decoding.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)0x02,
                new byte[] { });
        }
        #endregion

        #region ID 04
        /// <summary>
        /// 获取序列号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetSerialNumber()
        {
            // Same ASCII decoding with NULs stripped as GetDeviceType, on command 0x04.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)0x04,
                new byte[] { });
        }

        /// <summary>
        /// 设置序列号
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public iResponse SetSerialNumber(string sn)
        {
            // The string is encoded as ASCII with no padding or terminator, so the payload length
            // equals sn.Length. The .NET ASCII encoder replaces non-ASCII characters with '?', and
            // a null sn throws ArgumentNullException.
            byte[] data = System.Text.ASCIIEncoding.ASCII.GetBytes(sn);
            return OnExecute((ushort)0x05, data);
        }
        #endregion

        #region ID 06
        /// <summary>
        /// 读固件版本
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetFirmwareVersion()
        {
            // Firmware version read on command 0x06, decoded like the other identity strings.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)0x06,
                new byte[] { });
        }
        #endregion

        #region ID 08
        /// <summary>
        /// 读硬件版本
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardwareVersion()
        {
            // Hardware version read on command 0x08. IsExist also uses this method as its
            // connection probe.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)0x08,
                new byte[] { });
        }
        #endregion

        #region ID 0A
        /// <summary>
        /// 读生产厂家
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetLable()
        {
            // Command 0x0A, decoded as ASCII with NULs stripped like the other identity reads.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)0x0A,
                new byte[] { });
        }
        #endregion

        #region ID 0C
        /// <summary>
        /// 读生产厂家版权信息。
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetCopyrightInformation()
        {
            // Command 0x0C. A reply that is empty or only NULs makes the handler return false.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)0x0C,
                new byte[] { });
        }

        /// <summary>
        /// 写生产厂家版权信息。
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public iResponse SetCopyrightInformation(string info)
        {
            // Same raw ASCII encoding as SetSerialNumber, sent with command 0x0D, with no length
            // prefix or terminator.
            byte[] data = System.Text.ASCIIEncoding.ASCII.GetBytes(info);
            return OnExecute((ushort)0x0D, data);
        }
        #endregion

        #region ID 0E
        /// <summary>
        /// 读生产日期。
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetProductionDate()
        {
            return OnExecute<DateTime>(
                new AnalyseReturnValueHandler_Byte<DateTime>(
                    (byte[] returnvalue, out DateTime result) =>
                    {
                        // If the reply is empty or the date fails to parse, result stays
                        // DateTime.MinValue and the handler returns false.
                        result = DateTime.MinValue;
                        if (returnvalue.Length > 0)
                        {
                            // The year arrives high byte first. Swapping bytes 0 and 1 lets
                            // BitConverter, which reads little-endian on common hosts, recover it.
                            // For example, bytes 0x07 0xD0 become the array {0xD0, 0x07}, which
                            // reads as 0x07D0 = 2000.
                            byte[] year = new byte[] { returnvalue[1], returnvalue[0] };
                            int y = BitConverter.ToInt16(year, 0);
                            int m = returnvalue[2];
                            int d = returnvalue[3];
                            // The parts are joined as "y-m-d" and parsed. An impossible
                            // combination such as month 13 makes TryParse fail, which leaves
                            // result at DateTime.MinValue and falls through to return false.
                            if (DateTime.TryParse(y + "-" + m + "-" + d, out result))
                            {
                                return true;
                            }
                        }
                        return false;
                    }),
                (ushort)0x0E,
                new byte[] { });
        }

        /// <summary>
        /// 写生产日期。
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public iResponse SetProductionDate(DateTime date)
        {
            return new iResponse();
        }
        #endregion

        #region ID 12
        /// <summary>
        /// 读标定日期。
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetManufactureDate()
        {
            return new iResponse<DateTime>(new List<iResult>(), DateTime.Now);
        }

        /// <summary>
        /// 写标定日期。
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public iResponse SetManufactureDate(DateTime dt)
        {
            return new iResponse();
        }
        #endregion

        #region ID 20
        /// <summary>
        /// 读取模拟信号积分周期。单位ms。
        /// </summary>
        /// <returns></returns>
        public iResponse<NPLCType> GetNPLC()
        {
            // Reads a two-byte period with command 520, using the same DataConverter flag (false)
            // that SetNPLC uses when writing, so the values round-trip.
            return OnExecute<NPLCType>(
                new AnalyseReturnValueHandler_Byte<NPLCType>(
                    (byte[] returnvalue, out NPLCType result) =>
                    {
                        // On an empty reply, result holds a default-constructed NPLCType and the
                        // handler returns false.
                        result = new NPLCType();
                        if (returnvalue.Length > 0)
                        {
                            // Medium is preset, so any non-empty reply is accepted. Only the exact
                            // values 100, 1000 and 4000 select Fast, Medium and Slow; an
                            // unexpected value such as 2000 still reports Medium with success.
                            result = NPLCType.Medium;
                            ushort nplc = DataConverter.ToUInt16(returnvalue, 0, false);
                            if (nplc == 100)
                            {
                                result = NPLCType.Fast;
                            }
                            else if (nplc == 1000)
                            {
                                result = NPLCType.Medium;
                            }
                            else if (nplc == 4000)
                            {
                                result = NPLCType.Slow;
                            }
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }),
                (ushort)520,
                new byte[] { });
        }
        /// <summary>
        /// 写取模拟信号积分周期。N个总线电压周期。1-500 对应6 位半全，0:速度0.55 未实现.小于等于2，设为1.2-5，设为5 。参考菜单接线模式
        /// </summary>
        /// <returns></returns>
        public iResponse SetNPLC(NPLCType type)
        {
            // Collects the Content of the scan stop and restart. The period is written only while
            // scanning is stopped. If the stop fails, the method returns at once with the stop's
            // error code and skips the write, but the finally block still runs.
            List<iResult> ret = new List<iResult>();
            try
            {
                var sr = StopScan();
                ret.AddRange(sr.Content);
                if (!sr.IsCorrect)
                {
                    return new iResponse(ret, false, sr.ErrorCode);
                }

                // Falls back to 1000, the Medium value, for any type the chain below does not
                // match.
                ushort nplc = 1000;
                if (type == NPLCType.Fast)
                {
                    nplc = 100;
                }
                else if (type == NPLCType.Medium)
                {
                    nplc = 1000;
                }
                else if (type == NPLCType.Slow)
                {
                    nplc = 4000;
                }
                // Two-byte encoding of the chosen period; for example, Slow sends 4000 = 0x0FA0.
                byte[] data = DataConverter.GetBytes(nplc, false);
                // The write uses command 530, while GetNPLC reads with 520.
                return OnExecute((ushort)530, data);
            }
            finally
            {
                // Runs on every exit, including the early return and exceptions. It restarts an
                // unlimited scan with count 0 and no channel list, which StartScan sends as four
                // zero bytes.
                var sr_ = StartScan(0);
                ret.AddRange(sr_.Content);
            }
        }

        #endregion

        #region ID 26 27
        /// <summary>
        /// 读取接线板固件版本
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse<string> GetTerminalBlockFirmwareVersion(byte index)
        {
            // The single payload byte selects which terminal block is queried, and the reply is
            // decoded as an ASCII string like the identity reads. Command 611 below is the
            // hardware-version counterpart.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)610,
                new byte[] { index });
        }

        /// <summary>
        /// 读取接线板硬件版本
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse<string> GetTerminalBlockHardwareVersion(byte index)
        {
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                    (byte[] returnvalue, out string result) =>
                    {
                        result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                        if (string.IsNullOrEmpty(result))
                            return false;
                        else
                            return true;
                    }),
                (ushort)611,
                new byte[] { index });
        }
        #endregion

        #region ID 33
        /// <summary>
        /// 停止扫描
        /// </summary>
        /// <returns></returns>
        public iResponse StopScan()
        {
            // Command 516 with no payload. SetNPLC and both SetChannelConfig overloads call it
            // first and check IsCorrect before changing any setting.
            return OnExecute((ushort)516, new byte[] { });
        }
        #endregion

        #region ID 34
        /// <summary>
        /// 设置开始扫描参数和开始扫描
        /// </summary>
        /// <param name="count">启用的站数，0表示无限扫描，但是标定程序下，它代表数据集数量。</param>
        /// <param name="channelNames">扫描的通道列表</param>
        /// <returns></returns>
        public iResponse<string> StartScan(ushort count, params string[] channelNames)
        {
            // Payload layout: a 2-byte count, a 2-byte channel count, then 2 bytes per channel
            // number. With count 10 and two channel names the payload is 8 bytes.
            List<byte> data = new List<byte>();
            //站数
            data.AddRange(DataConverter.GetBytes(count, false));

            // channelNames is null only when a caller passes null explicitly. A call with no names
            // gets an empty array and takes the else branch, which also writes a zero channel
            // count, so StartScan(0) and StartScan(0, null) send the same four bytes.
            if (channelNames == null)
                data.AddRange(new byte[2]);
            else
            {
                //通道数量
                data.AddRange(DataConverter.GetBytes((ushort)channelNames.Length, false));

                for (int i = 0; i < channelNames.Length; i++)
                {
                    // Each name is converted to a ChannelNumber and its LANTAFENNumber is sent.
                    // The same numbering identifies channels in ChannelConfigToData,
                    // GetChannelConfig and DataToChannelConfig.
                    ChannelNumber cn = new ChannelNumber(channelNames[i]);
                    var bytes = DataConverter.GetBytes(cn.LANTAFENNumber, false);
                    data.AddRange(bytes);
                }
            }

            // Command 515. The reply is decoded as ASCII with NULs stripped, and an empty or
            // all-NUL reply makes the handler return false.
            return OnExecute<string>(
                new AnalyseReturnValueHandler_Byte<string>(
                   (byte[] returnvalue, out string result) =>
                   {
                       result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                       if (string.IsNullOrEmpty(result))
                           return false;
                       else
                           return true;
                   }),
                (ushort)515,
                data.ToArray());
        }
        #endregion
        #region ID 37

        /// <summary>
        /// 设置通道配置
        /// </summary>
        /// <param name="config">1- 4 字节为通道编号，高两位为接线板序号，低两位为模拟信号输入收集卡序号。
        /// 0x0000 表示模拟信号接口卡0 的通道0；
        /// 0x0001 表示模拟信号接口卡0 的通道1；
        ///  .........。
        ///  5 字节为操作数据；
        ///  0x00 低表示直流电压；
        ///  0x01 低表示直流电流；
        ///  0x02 表示交流电压；
        ///  0x03 表示交流电流；
        ///  0x04 表示同时采集交流电压和交流电流
        ///  第7 位表示量程模式 0：手动 1：自动 ;
        ///  2-6 位表示测量范围、0x00：300mV（或100:::*1mA）
        ///  0x01：0.6V（或200:::*2mA） 0x02：3V（或400:::*4mA）
        ///  0x03：15V（或1:::*16mA） 0x04：250V（或2A）
        /// 6-9 字节为直流模式下合成时间，单位ms
        /// 10 -15 字节初始化为0
        /// 16： 0x00 表示直流电压仅100Ω衰减
        ///  0x01 仅高阻抗
        /// 16： 0x00 电阻二线制,仅电阻单方向
        /// 0x01 电阻三线制， 仅电阻单方向
        /// 0x04 电阻二线制，正反,一正一反
        /// 0x05 电阻三线制， 正反
        ///</param>
        public iResponse<string> SetChannelConfig(DIFunctionChannelConfig config)
        {
            // Same stop, write, restart pattern as SetNPLC. A failed stop returns a failed
            // response carrying the stop's error code and the string value "Falt", and the finally
            // block still restarts scanning.
            List<iResult> ret = new List<iResult>();
            try
            {
                var sr = StopScan();
                ret.AddRange(sr.Content);
                if (!sr.IsCorrect)
                {
                    return new iResponse<string>(ret, false, sr.ErrorCode, "Falt");
                }

                // One 11-byte record from ChannelConfigToData is sent with command 550; the reply
                // is decoded as an ASCII string.
                byte[] data = ChannelConfigToData(config);
                return OnExecute<string>(
                    new AnalyseReturnValueHandler_Byte<string>(
                        (byte[] returnvalue, out string result) =>
                        {
                            result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                            if (string.IsNullOrEmpty(result))
                                return false;
                            else
                                return true;
                        }),
                    (ushort)550, data);
            }
            finally
            {
                var sr_ = StartScan(0);
                ret.AddRange(sr_.Content);
            }
        }

        /// <summary>
        /// 设置多个通道配置
        /// </summary>
        /// <param name="configs"></param>
        /// <returns></returns>
        public iResponse<string> SetChannelConfig(List<DIFunctionChannelConfig> configs)
        {
            // Uses the same stop and restart handling as the single-channel overload and the same
            // command 550.
            List<iResult> ret = new List<iResult>();
            try
            {
                var sr = StopScan();
                ret.AddRange(sr.Content);
                if (!sr.IsCorrect)
                {
                    return new iResponse<string>(ret, false, sr.ErrorCode, "Falt");
                }

                // Records are joined in list order with no count prefix, so n configs give 11 × n
                // bytes. An empty list sends an empty payload, and a null list throws on ForEach.
                List<byte> bytes = new List<byte>();
                configs.ForEach(c =>
                {
                    bytes.AddRange(ChannelConfigToData(c));
                });

                return OnExecute<string>(
                   new AnalyseReturnValueHandler_Byte<string>(
                       (byte[] returnvalue, out string result) =>
                       {
                           result = System.Text.ASCIIEncoding.ASCII.GetString(returnvalue).Replace("\0", "");

                           if (string.IsNullOrEmpty(result))
                               return false;
                           else
                               return true;
                       }),
                   (ushort)550, bytes.ToArray());
            }
            finally
            {
                var sr_ = StartScan(0);
                ret.AddRange(sr_.Content);
            }
        }
        /// <summary>
        /// Builds the 11-byte record for command 550. Bytes 0-1 hold the channel number, byte 2 the
        /// function code, byte 3 the range with the auto-range flag, bytes 4-7 the delay, bytes 8-9
        /// the RTD compensation interval (otherwise 0), and byte 10 the mode flags.
        /// DataToChannelConfig reads the same positions back.
        /// </summary>
        private byte[] ChannelConfigToData(DIFunctionChannelConfig config)
        {
            byte[] data = new byte[11];

            ChannelNumber cn = new ChannelNumber(config.Name);
            var bytes = DataConverter.GetBytes(cn.LANTAFENNumber, false);
            //通道号
            data[0] = bytes[0];
            data[1] = bytes[1];
            //数据操作功能
            data[2] = 0;
            //量程，测量范围
            data[3] = config.IsAutoRange ? (byte)(config.Range + 128) : config.Range;

            // BitConverter on a little-endian host puts the least significant byte first. Copying
            // indices 3 down to 0 therefore stores the delay most significant byte first: a delay
            // of 1000 = 0x000003E8 gives 00 00 03 E8 in bytes 4-7.
            var bytes_ = BitConverter.GetBytes(config.Delay);
            //电阻模式下，这里是前馈延迟，转换过来的格式是低字符在高位
            data[4] = bytes_[3];
            data[5] = bytes_[2];
            data[6] = bytes_[1];
            data[7] = bytes_[0];
            data[8] = 0;
            data[9] = 0;

            // Several type numbers collapse onto the five function codes 0-4. For example, type
            // 105 sends 4, and any number not listed, such as 7, falls to the default 1.
            switch (config.ElectricalFunctionType)
            {
                case 0:
                case 103:
                    data[2] = 0;
                    break;
                case 1:
                case 104:
                    data[2] = 1;//"DC mA";
                    break;
                case 2:
                    data[2] = 2;//"ACV Ch1";
                    break;
                case 3:
                case 101:
                case 102:
                case 106:
                case 110:
                    data[2] = 3;//"AC mA Ch2";      
                    break;
                case 4:
                case 100:
                case 105:
                    data[2] = 4;//"AC Dual";
                    break;             
                default:
                    data[2] = 1;
                    break;
            }

            //判断当前的数据类型是什么，根据遵循的16D17标准。
            //需要和LIB里的ReadChannelConfig方法的解析对应
            if (config is DIFunctionCurrentChannelConfig)
            {
                DIFunctionCurrentChannelConfig ci = config as DIFunctionCurrentChannelConfig;
                // A current channel sends no mode flags.
                data[10] = 0;
            }
            else if (config is DIFunctionVoltageChannelConfig)
            {
                DIFunctionVoltageChannelConfig vi = config as DIFunctionVoltageChannelConfig;
                if (vi.HighImpedance)
                {
                    // Bit 0 marks high impedance. Byte 10 is still 0 here, so the result is 0x01,
                    // or 0x00 without the flag.
                    data[10] += 1;
                }
            }
            else if (config is DIFunctionResistanceChannelConfig)
            {
                DIFunctionResistanceChannelConfig ri = config as DIFunctionResistanceChannelConfig;
                // Wire count minus 2 fills the low two bits: two wires give 0, three give 1 and
                // four give 2. IsPosNegCurrent adds bit 2, so three wires with the flag give 5. In
                // the default unchecked context a Wire below 2 wraps the cast, so Wire 1 gives
                // 255.
                data[10] = (byte)(ri.Wire - 2);
                if (ri.IsPosNegCurrent)
                    data[10] += 4;
            }
            else if (config is DIFunctionTemperatureChannelConfig)
            {
                // For this type, byte 10 stays 0 until the box check below.
                DIFunctionTemperatureChannelConfig ti = config as DIFunctionTemperatureChannelConfig;
            }
            else if (config is DIFunctionRTDChannelConfig)
            {
                DIFunctionRTDChannelConfig ri = config as DIFunctionRTDChannelConfig;
                // Uses the same wire encoding as the resistance branch, with
                // IsSquareRooting2Current on bit 2.
                data[10] = (byte)(ri.Wire - 2);
                if (ri.IsSquareRooting2Current)
                    data[10] += 4;
                // On a little-endian host, index 1 is the high byte, so the interval is stored
                // high byte first. For example, 500 = 0x01F4 goes in as 01 F4, and
                // DataToChannelConfig reads it back from offset 8.
                var bytes__ = BitConverter.GetBytes(ri.CompensateInterval);
                data[8] = bytes__[1];
                data[9] = bytes__[0];
            }
            else if (config is DIFunctionThermistorChannelConfig)
            {
                DIFunctionThermistorChannelConfig ti = config as DIFunctionThermistorChannelConfig;
                data[10] = (byte)(ti.Wire - 2);
            }
            else if (config is DIFunctionTCChannelConfig)
            {
                DIFunctionTCChannelConfig ti = config as DIFunctionTCChannelConfig;
                // CjcType 2 sends 2 and every other value sends 1; IsOpenDetect adds bit 2, giving
                // 5 or 6.
                data[10] = ti.CjcType == 2 ? (byte)2 : (byte)1;
                if (ti.IsOpenDetect)
                    data[10] += 4;

            }
            else if (config is DIFunctionSwitchChannelConfig)
            {
                DIFunctionSwitchChannelConfig it = config as DIFunctionSwitchChannelConfig;
                // Categories 1-3 go into bits 4-5 as 0x10, 0x20 or 0x30, and any other category
                // adds nothing. Bit 6 (0x40) is then set for every switch channel, so category 2
                // gives 0x60.
                switch (it.SwitchCategory)
                {
                    case 1: data[10] += 0x10; break;
                    case 2: data[10] += 0x20; break;
                    case 3: data[10] += 0x30; break;
                    default: break;
                }
                data[10] += 0x40;
            }
            else if (config is DIFunctionTransmitterConfig)
            {
                DIFunctionTransmitterConfig ti = config as DIFunctionTransmitterConfig;
                // Only a three-wire transmitter sets bit 3 (value 8); other wire counts leave byte
                // 10 at 0.
                if (ti.Wire == 3) data[10] += 8;
            }
             
            // Applies after every type branch. A channel with BoxIndex of at least 1 and no
            // SubChannelIndex gets bit 7, so a 0x60 switch record becomes 0xE0.
            if (cn.BoxIndex >= 1 && cn.SubChannelIndex == null)
            {
                data[10] = (byte)(data[10] + 0x80);
            }

            return data;
        }

        /// <summary>
        /// 获取 指定通道的配置
        /// </summary>
        /// <param name="config">通道配置</param>
        /// <returns></returns>
        public iResponse<DIFunctionChannelConfig> GetChannelConfig(DIFunctionChannelConfig config)
        {
            // Sends only the 2-byte channel number with command 551 and passes the reply to
            // DataToChannelConfig, with the caller's config as the fallback. The handler always
            // reports success, even when the reply did not match the channel.
            ChannelNumber cn = new ChannelNumber(config.Name);

            //通道号
            var bytes = DataConverter.GetBytes(cn.LANTAFENNumber, false);

            return OnExecute<DIFunctionChannelConfig>(
               new AnalyseReturnValueHandler_Byte<DIFunctionChannelConfig>(
                   (byte[] returnvalue, out DIFunctionChannelConfig result) =>
                   {
                       result = DataToChannelConfig(config, returnvalue);

                       return true;
                   }),
               (ushort)551, bytes);
        }
        /// <summary>
        /// The request is the channel numbers placed back to back. The reply is expected to hold
        /// one 11-byte record per requested channel, in request order, each decoded against the
        /// config at the same index.
        /// </summary>
        public iResponse<List<DIFunctionChannelConfig>> GetChannelConfig(List<DIFunctionChannelConfig> configs)
        {
            List<byte> channelNumbers = new List<byte>();
            configs.ForEach(c =>
            {
                ChannelNumber cn = new ChannelNumber(c.Name);
                channelNumbers.AddRange(DataConverter.GetBytes(cn.LANTAFENNumber, false));
            });

            return OnExecute<List<DIFunctionChannelConfig>>(
              new AnalyseReturnValueHandler_Byte<List<DIFunctionChannelConfig>>(
                  (byte[] returnvalue, out List<DIFunctionChannelConfig> result) =>
                  {
                      result = new List<DIFunctionChannelConfig>();

                      for (int i = 0; i < configs.Count; i++)
                      {
                          // Records that the reply is too short to hold are skipped instead of
                          // failing. A 25-byte reply for three channels yields two configs, from
                          // bytes 0-10 and 11-21, and the last 3 bytes are ignored.
                          if (returnvalue.Length >= ((i + 1) * 11))
                          {
                              byte[] data = new byte[11];
                              Array.Copy(returnvalue, i * 11, data, 0, 11);
                              result.Add(DataToChannelConfig(configs[i], data));
                          }
                      }

                      return true;
                  }),
              (ushort)551, channelNumbers.ToArray());

        }
        /// <summary>
        /// Returns the passed object unchanged unless the data has at least 11 bytes and its first
        /// two bytes match this channel's number. This keeps a record for another channel from
        /// being applied.
        /// </summary>
        private DIFunctionChannelConfig DataToChannelConfig(DIFunctionChannelConfig config, byte[] data)
        {
            DIFunctionChannelConfig result = config;
            ChannelNumber cn = new ChannelNumber(config.Name);
            var cbytes = DataConverter.GetBytes(cn.LANTAFENNumber, false);

            if (data.Length >= 11 && cbytes[0] == data[0] && cbytes[1] == data[1])
            {
                // Function codes 0-4 create a new subclass instance, so properties of the caller's
                // object not set here are not carried over. Any other code keeps the caller's
                // object and only overwrites its common fields below.
                switch (data[2])
                {
                    case 0:
                        DIFunctionVoltageChannelConfig vi = new DIFunctionVoltageChannelConfig();
                        if ((data[10] & 0x01) > 0)
                        {
                            vi.HighImpedance = true;
                        }
                        result = vi;
                        break;
                    case 1:
                        DIFunctionCurrentChannelConfig ci = new DIFunctionCurrentChannelConfig();
                        result = ci;
                        break;
                    case 2:
                        DIFunctionResistanceChannelConfig ri = new DIFunctionResistanceChannelConfig();
                        if ((data[10] & 0x04) > 0)
                        {
                            ri.IsPosNegCurrent = true;
                        }
                        // The low two bits plus 2 recover the wire count; for example, 0x05 gives
                        // Wire 3 with IsPosNegCurrent true.
                        ri.Wire = (byte)((data[10] & 0x03) + 2);
                        result = ri;
                        break;
                    case 3:
                        DIFunctionRTDChannelConfig ri_ = new DIFunctionRTDChannelConfig();
                        ri_.Wire = (byte)((data[10] & 0x03) + 2);
                        if ((data[10] & 0x04) > 0)
                        {
                            ri_.IsSquareRooting2Current = true;
                        }
                        // Reads the interval from bytes 8-9, where ChannelConfigToData stores it
                        // for RTD channels.
                        ri_.CompensateInterval = DataConverter.ToUInt16(data, 8, false);
                        result = ri_;
                        break;
                    case 4:
                        DIFunctionThermistorChannelConfig ti = new DIFunctionThermistorChannelConfig();
                        ti.Wire = (byte)((data[10] & 0x03) + 2);
                        result = ti;
                        break;
                }
                // These fields are set on whichever object was chosen above.
                // ElectricalFunctionType becomes the raw function byte from the reply, not the
                // type number the caller may have passed in.
                result.Name = config.Name;
                result.ElectricalFunctionType = data[2];
                result.IsAutoRange = (data[3] & 0x80) > 0; //这里取到7位上的数据,类似 1000,0000 & 1111,1111 例如 0x80就是1,不是0。判断设置自动量程的位
                result.Range = (byte)(data[3] & 0x7F);//取量程的值，0111,1111
                // Reads bytes 4-7 in the order ChannelConfigToData wrote them, so a written 1000
                // reads back as 1000.
                result.Delay = DataConverter.ToUInt32(data, 4, false);//前馈积分
            }
            return result;
        }
        #endregion

        #region ID 550
        /// <summary>
        /// 读取封装数据格式，单精度浮点
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricalData> GetMeasurementData()
        {
            // The reply bytes go straight to the ElectricalData constructor, so all decoding rules
            // live in that type; the handler always returns true.
            return OnExecute<ElectricalData>(
              new AnalyseReturnValueHandler_Byte<ElectricalData>(
                  (byte[] returnvalue, out ElectricalData result) =>
                  {
                      result = new ElectricalData(returnvalue);
                      return true;
                  }),
              (ushort)0x0205, new byte[] { });
        }
        #endregion

        #region ID 552
        /// <summary>
        /// 获取启动状态
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetStartState()
        {
            // Unlike the other requests, this sends a text command through Execute, with the CR/LF
            // end characters and ASCII encoding from the fields.
            iTextCommand req = new iTextCommand("255:R:SWSTATE", eofChars, encoding);
            var ret = Execute(req);
            if (ret.IsCorrect)
            {
                string state = ret.GetResultString();
                if (!string.IsNullOrEmpty(state))
                {
                    // Only the exact text "0" builds a response with true; any other non-empty
                    // text, including "0 " with a trailing space, builds one with false. An empty
                    // reply gives Fault2001 and a failed exchange gives Fault0000, each with the
                    // raw result attached.
                    if (state == "0")
                    {
                        return new iResponse<bool>(new List<iResult>() { ret }, true);
                    }
                    else
                    {
                        return new iResponse<bool>(new List<iResult>() { ret }, false);
                    }
                }
                else
                {
                    return new iResponse<bool>(new List<iResult>() { ret }, iErrorCode.Fault2001);
                }
            }
            else
            {
                return new iResponse<bool>(new List<iResult>() { ret }, iErrorCode.Fault0000);
            }
        }
        #endregion

        #region ID 552
        /// <summary>
        /// 不属于调用ID 552的方法，但是都是和Calibration方法有关
        /// </summary>
        /// <param name="model"></param>
        /// <param name="function"></param>
        /// <param name="range"></param>
        /// <param name="channel"></param>
        /// <param name="scancount"></param>
        /// <returns></returns>
        public iResponse TriggerCalibration(CalScanMode model, CalScanFunction function, CalScanRange range, CalChannelMode channel, int scancount)
        {
            // Payload: a 2-byte mode, 1 byte each for function and range, and a 2-byte channel
            // mode id. The ADC, the three ratio modes and Noise append a 2-byte scan count, so
            // they send 8 bytes and other modes send 6.
            List<byte> datas = new List<byte>();
            datas.AddRange(DataConverter.GetBytes((ushort)model, false));
            datas.Add((byte)function);
            datas.Add((byte)range);
            // Convert.ToUInt32 throws for values it cannot convert, such as negative numbers or
            // non-numeric text. The ushort cast keeps only the low 16 bits, so 70000 becomes 4464.
            datas.AddRange(DataConverter.GetBytes((ushort)Convert.ToUInt32(channel.ModeID), false));

            switch (model)
            {
                case CalScanMode.ADC:
                case CalScanMode.ADC100ΩRatio:
                case CalScanMode.ADC200ΩRatio:
                case CalScanMode.ADC400ΩRatio:
                case CalScanMode.Noise:
                    {
                        // The cast keeps the low 16 bits: a scancount of 70000 sends 4464, and -1
                        // sends 65535.
                        datas.AddRange(DataConverter.GetBytes((ushort)scancount, false));
                        break;
                    }
                default:break;
            }                

            return OnExecute((ushort)0x0201, datas.ToArray());
        }

        #endregion

        #region ID 552
        /// <summary>
        /// 获取标定保存状态
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetSaveCalibrationState()
        {
            // The saved flag is the ninth reply byte. A reply of eight bytes or fewer fails
            // parsing with result false, and only the exact value 0x01 counts as saved.
            return OnExecute<bool>(
              new AnalyseReturnValueHandler_Byte<bool>(
                  (byte[] returnvalue, out bool result) =>
                  {
                      if (returnvalue.Length <= 8)
                      {
                          result = false;
                          return false;
                      }
                      else
                      {
                          result = (returnvalue[8] == 0x01 ? true : false);
                          return true;
                      }
                  }),
              (ushort)0x0202, new byte[] { });
        }
        #endregion

        #region ID 552
        /// <summary>
        /// 保存标定数据
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public iResponse SaveCalibration(DateTime date)
        {
            // Only Date is set on a blank ElectricCalibrationData. Its Datagram property supplies
            // the payload for command 711, so the byte layout is defined by that type.
            ElectricCalibrationData data = new ElectricCalibrationData();
            data.Date = date;
            return OnExecute((ushort)711, data.Datagram);
        }

        #endregion

        #region ID 552
        /// <summary>
        /// 读取指定标定数据
        /// </summary>
        /// <param name="function">功能</param>
        /// <param name="role">类型：RLO/RCH LO/HIGH</param>
        /// <returns></returns>
        public iResponse<ElectricCalibrationData> ReadCalibrationData(CalScanFunction function, RoleType role)
        {
            // Function and role are set on a blank ElectricCalibrationData whose Datagram forms
            // the request for command 811. The reply is parsed by ElectricCalibrationData.Parse,
            // and the handler always returns true.
            ElectricCalibrationData data_ = new ElectricCalibrationData();
            data_.Function = function;
            data_.Type = role;
            return OnExecute<ElectricCalibrationData>(
               new AnalyseReturnValueHandler_Byte<ElectricCalibrationData>(
                   (byte[] returnvalue, out ElectricCalibrationData result) =>
                   {
                       result = ElectricCalibrationData.Parse(returnvalue);
                       return true;
                   }),
               (ushort)811, data_.Datagram);
        }
        #endregion

        #region 是否和仪器连接着
        /// <summary>
        /// Probes the connection with a hardware version read and reports presence only when that
        /// response is correct.
        /// </summary>
        public override bool IsExist()
        {
            var ret = GetHardwareVersion();
            if (ret.IsCorrect)
            {
                return true;
            }
            else
                return false;
        }
        #endregion

    }
}
