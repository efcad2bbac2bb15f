using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO.Ports;
using Selbera.Comm.Core;
using Selbera.Comm.Commander;
using Selbera.Domain.DataProcessing;

namespace Selbera.Comm.Devices.LANTAFEN
{
    public class LANTAFEN_Box3_Biam : LANTAFEN_Box3
    {
        public static readonly double AbsoluteZero = -273.15;
        public static readonly double B = 3976.0;
        public static readonly double Tn = 25.0;
        public static readonly double Rn = 10000.0;

        /// <summary>
        /// Cached after the first read; an empty dictionary from a box that did not answer is
        /// read again on the next access.
        /// </summary>
        private Dictionary<int, double> _AllChannelsCJC = null;
        /// <summary>
        /// 获取盒内所有通道的cjc校准值，首次访问时从设备读取。
        /// </summary>
        public Dictionary<int, double> AllChannelsCJC
        {
            get {
                if (_AllChannelsCJC == null || _AllChannelsCJC.Count == 0)
                {
                    _AllChannelsCJC = GetAllChannelCJCCalValue();
                }
                return _AllChannelsCJC; 
            }
        }

        /// <summary>
        /// Construct a LANTAFEN_Box3_Biam object using the specified IP address, TCP port and connection behavior.
        /// </summary>
        /// <param name="ipAddress">The IP address of the remote host.</param>
        /// <param name="port">The port number of the remote host.</param>
        /// <param name="isConnectionOriented">Indicates whether the communication is connection oriented.</param>
        public LANTAFEN_Box3_Biam(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Construct a LANTAFEN_Box3_Biam object using the specified IP address and TCP port number.
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public LANTAFEN_Box3_Biam(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Construct a LANTAFEN_Box3_Biam object using the provided communication settings.
        /// </summary>
        /// <param name="serialPortName"></param>
        /// <param name="baudrate"></param>
        /// <param name="databits"></param>
        /// <param name="stopBits"></param>
        /// <param name="parity"></param>
        public LANTAFEN_Box3_Biam(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Construct a LANTAFEN_Box3_Biam object using the specified serial port name.
        /// </summary>
        /// <param name="serialPortName"></param>
        public LANTAFEN_Box3_Biam(string serialPortName)
            : base(serialPortName)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        ///  Construct a LANTAFEN_Box3_Biam object using the provided communication settings.
        /// </summary>
        /// <param name="settings"></param>
        public LANTAFEN_Box3_Biam(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Construct a LANTAFEN_Box3_Biam object using an existing ICommClient instance.
        /// </summary>
        /// <param name="commInstance"></param>
        public LANTAFEN_Box3_Biam(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        private void ConstructDefaultInfo()
        {
            SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true
                , true, 115200, 8, StopBits.One, Parity.None));

            Name = "LANTAFEN_Box3_Biam";
            SN = string.Empty;
            Tag = new object();
            Policy = new iPolicy();
            Policy.RequestTimeOut = 3000;
            Address = 0xff;
            Control = 0x02;
            RetryCount = 1;
            RetryTimeSpan = 300;
        }

        /// <summary>
        /// Determines whether the instrument is present by checking its firmware version. Returns true if it is, otherwise false.
        /// </summary>
        /// <returns></returns>
        public override bool IsExist()
        {
            iResponse<string> fw = this.GetFirmwareVersion();
            // The box counts as present only if the firmware reply contains "TST-M".
            if (fw.IsCorrect && fw.Result.Contains("TST-M"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取盒内指定通道的当前cjc温度值。参数channelNo为通道编号(1-20)。
        /// </summary>
        /// <param name="channelNo"></param>
        /// <returns></returns>
        public iResponse<double> GetChannelCJC(byte channelNo)
        {
            // Two channels share one board. Example: channels 1 and 2 both map to board 1, and
            // channel 20 maps to board 10.
            int boardNo = (channelNo + 1) / 2;
            byte[] data = new byte[] { (byte)boardNo };
            AnalyseReturnValueHandler_Byte<double> analyzeReturnValue = delegate(byte[] returnValue, out double result)
            {
                result = double.NaN;
                if (returnValue.Length == 6)
                {
                    // Bytes 1-4 of the 6-byte reply hold a float resistance in ohms.
                    byte[] floatBytes = returnValue.Skip(1).Take(4).ToArray();
                    result = RtoT(DataConverter.ToSingle(floatBytes, 0, false));
                    // Reading AllChannelsCJC inside the reply handler can send another request to
                    // the box the first time it is used.
                    if (AllChannelsCJC != null && AllChannelsCJC.ContainsKey(channelNo))
                        result -= AllChannelsCJC[channelNo];
                    return true;
                }
                else
                    return false;
            };
            return OnExecute<double>(analyzeReturnValue, 0x03F2, data);
        }

        /// <summary>
        /// Beta-model NTC conversion from ohms to Celsius. Example: 10000 ohm gives 25 C, since
        /// ln(1) is 0.
        /// </summary>
        public static double RtoT(double ohm)
        {
            double T = 1 / (Math.Log(ohm / Rn) / B + 1 / (Tn - AbsoluteZero));
            return T + AbsoluteZero;
        }

        /// <summary>
        /// 获取盒内所有通道的cjc校准值。
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, double> GetAllChannelCJCCalValue()
        {
            Dictionary<int, double> cjcs = new Dictionary<int, double>();
            // The handlers write into the outer cjcs dictionary, not into result; the responses
            // themselves are not used.
            AnalyseReturnValueHandler_Byte<Dictionary<int, double>> analyzeReturnValue1 = delegate(byte[] returnValue, out Dictionary<int, double> result)
            {
                result = new Dictionary<int, double>();
                if (returnValue.Length == 100)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        byte[] record = returnValue.Skip(i * 10).Take(10).ToArray();
                        byte[] floatBytes = record.Skip(2).Take(4).ToArray();
                        // Block 0 holds the odd channels 1, 3, ... 19; each 10-byte record has a
                        // float at offset 2.
                        cjcs.Add(i * 2 + 1, DataConverter.ToSingle(floatBytes, 0, false));
                    }
                    return true;
                }
                else
                    return false;
            };
            AnalyseReturnValueHandler_Byte<Dictionary<int, double>> analyzeReturnValue2 = delegate(byte[] returnValue, out Dictionary<int, double> result)
            {
                result = new Dictionary<int, double>();
                if (returnValue.Length == 100)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        byte[] record = returnValue.Skip(i * 10).Take(10).ToArray();
                        byte[] floatBytes = record.Skip(2).Take(4).ToArray();
                        // Block 100 holds the even channels 2, 4, ... 20.
                        cjcs.Add((i + 1) * 2, DataConverter.ToSingle(floatBytes, 0, false));
                    }
                    return true;
                }
                else
                    return false;
            };
            iResponse<Dictionary<int, double>> oddResponse = OnExecute<Dictionary<int, double>>(analyzeReturnValue1, 0x03F4, new byte[] { 0x00 });
            iResponse<Dictionary<int, double>> evenResponse = OnExecute<Dictionary<int, double>>(analyzeReturnValue2, 0x03F4, new byte[] { 100 });
            // Sorted by channel so the odd and even entries end up interleaved in order.
            cjcs = cjcs.OrderBy(t => t.Key).ToDictionary(t => t.Key, t => t.Value);
            return cjcs;
        }

        /// <summary>
        /// 获取盒内所有通道的cjc校准值。
        /// </summary>
        /// <param name="cascade">是否获取级连开启的通道盒cjc值，其值为true表示级连开启，为false表示级连关闭。</param>
        /// <returns></returns>
        public Dictionary<int, double> GetAllChannelCJCCalValue(bool cascade)
        {
            Dictionary<int, double> cjcs = new Dictionary<int, double>();
            AnalyseReturnValueHandler_Byte<double> analyzeReturnValue = delegate(byte[] returnValue, out double result)
            {
                result = double.NaN;
                if (returnValue.Length == 12)
                {
                    byte[] floatBytes = returnValue.Skip(4).Take(4).ToArray();
                    result = DataConverter.ToSingle(floatBytes, 0, false);
                    return true;
                }
                else
                    return false;
            };
            for (int i = 0; i < 10; i++)
            {
                // Channels 1-10 fill the odd keys and channels 11-20 fill the even keys. Example:
                // with i = 0, channel 1 maps to key 1 and channel 11 maps to key 2.
                iResponse<double> oddResponse = OnExecute<double>(analyzeReturnValue, 0x03F7, new byte[] { (byte)(i + 1), (byte)(cascade ? 0x01 : 0x00), 0x01 });
                iResponse<double> evenResponse = OnExecute<double>(analyzeReturnValue, 0x03F7, new byte[] { (byte)(i + 11), (byte)(cascade ? 0x01 : 0x00), 0x01 });
                // A channel that did not answer is left out, so the dictionary can have fewer than
                // 20 entries.
                if (oddResponse.IsCorrect)
                    cjcs.Add(i * 2 + 1, oddResponse.Result);
                if (evenResponse.IsCorrect)
                    cjcs.Add((i + 1) * 2, evenResponse.Result);
            }
            cjcs = cjcs.OrderBy(t => t.Key).ToDictionary(t => t.Key, t => t.Value);
            return cjcs;
        }
    }
}
