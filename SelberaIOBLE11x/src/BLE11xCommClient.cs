/*
 * Drives a serial-attached BLE central (BLE11xDevice) to reach one peripheral and exchange
 * request/response frames with it. Connect builds the device proxy, turns the Settings address
 * into a MAC, connects, finds the service with its notify and write characteristics, and sends an
 * initial ASCII line. Close tears all of that down and nulls the shared fields. Outgoing bytes go
 * to the write characteristic through Write, while notifications arrive in OnDataRecved and queue
 * in _ReadBuffers. Execute and ExecuteScalar, serialized by _lock, poll that buffer until
 * GetValidData sees the policy's Eof, an idle gap ends the frame, or the timeouts run out;
 * ScanStation, FindStionList and Find run short discoveries and filter stations by advertisement
 * or name.
 */
using BGLib.SDK.V4.Connection;
using BGLib.Wand;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using Selbera.Comm.Core;
using System.IO.Ports;
using Selbera.Comm.Commander;
using Selbera.Comm.Core.Data;
using Selbera.IO.BLECommon;

namespace Selbera.IO.BLE11x
{
    /// <summary>
    /// Keeps one proxy, one peripheral handle and one write characteristic at a time; Connect and
    /// Close replace or clear them together, and Settings must be set before Connect or the
    /// forwarding properties are used.
    /// </summary>
    public class BLE11xCommClient : ICommClient
    {
        private iPolicy policy;
        public iPolicy Policy { get => policy; set => policy = value; }
        /// <summary>
        /// A non-null handle is all IsOpen checks, and its MAC filters incoming notifications in
        /// OnDataRecved.
        /// </summary>
        private Peripheral _DeviceHandle;
        public Peripheral DeviceHandle { get => _DeviceHandle; set => _DeviceHandle = value; } 
        private BLE11xDevice _hostProxy;
        public BLE11xDevice Client { get { return _hostProxy; } }
        private GattCharacteristic _characteristic;
        /// <summary>
        /// Holds the write characteristic chosen in SetCurrentCharacteristicAsync, not the
        /// notifying one; Close clears it.
        /// </summary>
        internal GattCharacteristic Characteristic { get => _characteristic; set => _characteristic = value; }
        GattService _communicationService;
        /// <summary>
        /// Held by Execute and ExecuteScalar for a whole exchange, so only one request-response
        /// pass uses the shared read buffer at a time.
        /// </summary>
        private object _lock = new object();
        private CommSettings _Settings;

        #region 默认只拥有读缓冲区,写使用蓝牙特征

        /// <summary>
        /// Filled only by OnDataRecved from notifications and drained by Read; every constructor
        /// creates it with 4096 as its argument.
        /// </summary>
        private DataBuffer<byte> _ReadBuffers = null;

        #endregion

        public BLEStation Station { get => _station; set => _station = value; } BLEStation _station = null;

        /// <summary>
        /// Wraps an already connected peripheral and proxy; no Settings are assigned here, so
        /// Connect and the size and timeout properties need SetCommSettings first.
        /// </summary>
        internal BLE11xCommClient(Peripheral peripheral, BLE11xDevice proxy)
        {
            DeviceHandle = peripheral;
            _hostProxy = proxy;
            _ReadBuffers = new DataBuffer<byte>(4096);
        }

        /// <summary>
        /// The settings given here are what Connect later reads for the serial port, address and
        /// UUID strings.
        /// </summary>
        public BLE11xCommClient(CommSettings settings)
        {
            SetCommSettings(settings);
            _ReadBuffers = new DataBuffer<byte>(4096);
        }
        public BLE11xCommClient()
        {
            _ReadBuffers = new DataBuffer<byte>(4096);
        }
        #region IClient
        /// <summary>
        /// Uses the Policy property, which must be set, since the overload reads its counts and
        /// timeouts without a null check.
        /// </summary>
        public iResult Execute(iCommand command)
        {
            return Execute(command, Policy);
        }

        /// <summary>
        /// Each attempt clears the read buffer, writes once and polls every 10 ms in two phases:
        /// until the first chunk, total wait from start1 is held against RequestTimeOut; after it,
        /// the gap since the last chunk, from start2, is held against ReceiveIdleTimeOut. A frame
        /// containing Eof returns at once, and an idle gap with data returns that data unchecked.
        /// </summary>
        public iResult Execute(iCommand command, iPolicy policy)
        {
            // A null payload returns an empty result without taking the lock or connecting.
            if (command.Data == null)
                return new iResult();
            lock (_lock)
            {
                if (!IsOpen)
                    if (!Connect())
                        return new iResult();
                #region 去除头部，默认返回数据帧以响应的EOF结尾

                // A TryCount of 0 or below still gives one attempt.
                int TryTimes = policy.TryCount;
                if (TryTimes < 1) TryTimes = 1;
                int count = 0;

                #endregion
                while (count < TryTimes)
                {
                    count++;
                    // Clearing before the write drops stale notifications, so only bytes that
                    // arrive after this send can form the reply.
                    ClearAllBuffer(); Write(command.Data);//发送命令
                    List<byte> buffersTemp = new List<byte>();
                    DateTime start1 = DateTime.Now;
                    DateTime start2 = DateTime.Now;
                    bool hasStart = false;
                    while (true)
                    {
                        Thread.Sleep(10);
                        
                        if (!_ReadBuffers.IsEmpty())
                        {
                            byte[] rx;
                            int len = Read(out rx);//循环读串口数据到缓冲区
                            if (len > 0)
                            {
                                #region 去除头部，默认返回数据帧以响应的EOF结尾
                                // Only on the first chunk of a frame are leading Eof characters
                                // skipped. Example with Eof {'\r','\n'}: rx "\r\nOK\r\n" finds its
                                // first other byte at i = 2, so buffersTemp holds "OK\r\n".
                                if (policy.Eof != null && policy.Eof.Length != 0&&buffersTemp.Count == 0)
                                {
                                    for (int i = 0; i < rx.Length; i++)
                                    {
                                        if (!policy.Eof.Contains((char)rx[i]))
                                        {
                                            //恰巧是前缀起始字符,,则缓存起来
                                            buffersTemp.AddRange(rx);
                                            //移除非前缀字符
                                            buffersTemp.RemoveRange(0, i);
                                            break;
                                        }
                                    }
                                    // A chunk made only of Eof characters is dropped, and continue
                                    // restarts the poll without touching start2 or running this
                                    // pass's timeout checks.
                                    if (buffersTemp.Count == 0)
                                        continue;
                                }
                                else
                                {
                                    buffersTemp.AddRange(rx);
                                }

                                #endregion
                                // Each accepted chunk restarts the idle clock, so a slow but
                                // steady stream keeps the frame open.
                                start2 = DateTime.Now;//有数据返回，开始计时
                                if (!hasStart) hasStart = true;//首次开始接受

                                byte[] validData;
                                // The whole collected buffer is checked again after every chunk,
                                // so an Eof split across two notifications is found once both have
                                // arrived.
                                if (GetValidData(buffersTemp.ToArray(), policy, out validData))
                                    return new iResult(this, command, policy, validData);//数据校验成功，返回成功
                            }
                        }
                        //数据校验失败则继续接收数据直到超时时间
                        if (!hasStart)
                        {
                            TimeSpan totalreceive = (DateTime.Now - start1);
                            Debug.WriteLine(string.Format("等待时间为:{0}ms", totalreceive.TotalMilliseconds));
                            //总接收时间
                            if (totalreceive.TotalMilliseconds > policy.RequestTimeOut) //发送接受总时间
                            {
                                break;//发送接受总时间大于发送接收超时时间 跳过重新发送
                            }
                        }
                        else
                        {
                            TimeSpan idleTime = DateTime.Now - start2;
                            //空闲时间
                            if (idleTime.TotalMilliseconds > policy.ReceiveIdleTimeOut)
                            {
                                // After an idle gap the bytes gathered so far are returned even
                                // without an Eof; only an empty buffer leads to another attempt.
                                if (buffersTemp.Count > 0)
                                    return new iResult(this, command, policy, buffersTemp.ToArray());
                                else break;//既不等待，也没有数据返回，跳过重新发送
                            }
                        }

                    }
                }
                // Reached after every attempt timed out with no data; the result carries the
                // command and policy but no payload.
                return new iResult(this, command, policy);
            }
        }

        //放弃写
        public void ExetuteNonQuery(iCommand command)
        {
            // Reconnects only when no proxy exists; an existing Client is taken as enough to
            // write.
            if (Client == null)
            {
                if (!Connect())
                {
                    return;
                }
            }
            // Uses the NoResponse write type and reads nothing back, so the caller gets no reply.
            Client.SetCharacteristicValue(Characteristic, command.Data, GattCharacteristicWriteType.NoResponse);
        }
        public iResult ExecuteScalar()
        {
            var policy = Policy;
            return ExecuteScalar(policy);
        }

        /// <summary>
        /// Listens without sending: unlike Execute it neither clears the buffer nor writes, so
        /// bytes already queued from earlier notifications count toward the frame. Timing, Eof
        /// skipping and retry rules match Execute, and the final result holds an empty array rather
        /// than no data.
        /// </summary>
        public iResult ExecuteScalar(iPolicy policy)
        {
            if (policy == null)
                return new iResult();
            lock (_lock)
            {
                if (!IsOpen)
                    if (!Connect())
                        return new iResult();

                #region 去除头部，默认返回数据帧以响应的EOF结尾

                int TryTimes = policy.TryCount;
                if (TryTimes < 1) TryTimes = 1;

                #endregion
                int count = 0;
                while (count < TryTimes)
                {
                    count++;
                    List<byte> buffersTemp = new List<byte>();
                    DateTime start1 = DateTime.Now;
                    DateTime start2 = DateTime.Now;
                    bool hasStart = false;
                    while (true)
                    {
                        Thread.Sleep(10);
                        if (Available > 0)
                        {
                            byte[] rx;
                            int len = Read(out rx);//循环读串口数据到缓冲区
                            if (len > 0)
                            {
                                #region 去除头部，默认返回数据帧以响应的EOF结尾
                                if (policy.Eof != null && policy.Eof.Length != 0&&buffersTemp.Count==0)
                                {
                                    for (int i = 0; i < rx.Length; i++)
                                    {
                                        if (!policy.Eof.Contains((char)rx[i]))
                                        {
                                            //恰巧是前缀起始字符,,则缓存起来
                                            buffersTemp.AddRange(rx);
                                            //移除非前缀字符
                                            buffersTemp.RemoveRange(0, i);
                                            break;
                                        }
                                    }
                                    if (buffersTemp.Count == 0)
                                        continue;
                                }
                                else
                                {
                                    buffersTemp.AddRange(rx);
                                }

                                #endregion
                                start2 = DateTime.Now;//有数据返回，开始计时
                                if (!hasStart) hasStart = true;//首次开始接受
                                byte[] validData;
                                if (GetValidData(buffersTemp.ToArray(), policy, out validData))
                                    return new iResult(this, policy, validData);//数据校验成功，返回成功
                            }
                        }
                        //数据校验失败则继续接收数据直到超时时间
                        if (!hasStart)
                        {
                            if ((DateTime.Now - start1).TotalMilliseconds > policy.RequestTimeOut) //发送接受总时间
                            {
                                break;//发送接受总时间大于发送接收超时时间 跳过重新发送
                            }
                        }
                        else
                        {
                            TimeSpan idleTime = DateTime.Now - start2;
                            if (idleTime.TotalMilliseconds > policy.ReceiveIdleTimeOut)
                            {
                                if (buffersTemp.Count > 0)
                                    return new iResult(this, policy, buffersTemp.ToArray());
                                else break;//既不等待，也没有数据返回，跳过重新发送
                            }
                        }
                    }
                }
                return new iResult(this, policy, new byte[] { });

            }
        }

        /// <summary>
        /// Decodes the bytes with Settings.Encoding and accepts them when the text contains the
        /// whole Eof sequence anywhere, not only at the end. validData is the raw input, Eof
        /// included: with Eof "\r\n", bytes "OK\r\n" give true and all four bytes, while "OK\r"
        /// gives false.
        /// </summary>
        private bool GetValidData(byte[] data, iPolicy policy, out byte[] validData)
        {
            validData = null;
            if (data == null || data.Length == 0) return false;
            // Without an Eof in the policy nothing validates, so Execute and ExecuteScalar can
            // then only end a frame through the idle timeout.
            if (policy == null || policy.Eof == null || policy.Eof.Length == 0) return false;

            //转换为ASCii字符串
            string dataString = Settings.Encoding.GetString(data);
            //获取结束符
            string eofString = new string(policy.Eof);

            //如果数据包含eof
            if (dataString.Contains(eofString))
            {
                validData = data;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region iCommClient
        public CommSettings Settings
        {
            get
            {
                return _Settings;
            }
        }
        public void SetCommSettings(CommSettings value)
        {
            _Settings = value;
        }
        public int Available
        {
            get
            {
                return _ReadBuffers.Available;
            }
        }
        /// <summary>
        /// True as soon as a peripheral handle exists; the proxy and characteristic are not looked
        /// at.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return DeviceHandle != null;
            }
        }
        /// <summary>
        /// This and the three properties below forward to Settings and throw NullReferenceException
        /// when no settings were given.
        /// </summary>
        public int ReadBufferSize
        {
            get
            {
                return Settings.ReadBufferSize;
            }
            set
            {
                Settings.ReadBufferSize = value;
            }
        }
        public int ReadTimeout
        {
            get
            {
                return Settings.ReadTimeout;
            }
            set
            {
                Settings.ReadTimeout = value;
            }
        }
        public int WriteBufferSize
        {
            get
            {
                return Settings.WriteBufferSize;
            }
            set
            {
                Settings.WriteBufferSize = value;
            }
        }
        public int WriteTimeout
        {
            get
            {
                return Settings.WriteTimeout;
            }
            set
            {
                Settings.WriteTimeout = value;
            }
        }

        DataReceivedEventHandler _dataReceivedEventHandler;
        public event DataReceivedEventHandler DataReceived
        {
            add
            {
                _dataReceivedEventHandler += value;
            }
            remove
            {
                _dataReceivedEventHandler -= value;
            }
        }

        #endregion
        /// <summary>
        /// Always starts from a fresh proxy, closing any existing one first. Up to four handle
        /// creations are tried, each on a new proxy since Close clears it; then it waits for the
        /// first notified data, reconnecting after each 1000 ms without any, and gives up on the
        /// third timeout.
        /// </summary>
        public bool Connect()
        {
            int index = 0;
            #region 创建新代理,并订阅回调
            if (_hostProxy != null) Close();
            // Opens the serial adapter named in the settings at 256000 baud, 8 data bits, no
            // parity, one stop bit; the two handlers feed the read buffer and watch for lost
            // connections.
            _hostProxy = new BLE11xDevice((Settings as BLEDCommSettings).SerialPort, 256_000, Parity.None, 8, StopBits.One);
            _hostProxy.CharacteristicValueChanged += OnDataRecved;
            _hostProxy.Central.ConnectionLost += OnConnectLost;
            #endregion 

            #region 进行连接-首次连接

            // Builds a colon-separated MAC from the numeric address. Example: 0x1A2B3C4D5E formats
            // as "1a2b3c4d5e", is left-padded to "001a2b3c4d5e", and the regex plus Trim give
            // "00:1a:2b:3c:4d:5e".
            string mac = string.Format("{0:x}", (Settings as BLECommSettings).Address);
            while (mac.Length < 12)
            {
                mac = '0' + mac;
            }

            var originMac = new MAC(Regex.Replace(mac, @"(\w{2})", "$1:").Trim(':'));

            // Trace: each failure increments index and closes; after the fourth failed call index
            // is 4 and the method returns false.
            while (!CreatDeviceHandle(originMac))
            {
                Debug.WriteLine("重新创建设备实例");
                index++;
                Close();
                if (index > 3)
                {
                    return false;
                }
            }
            #endregion
            byte[] buffer = null;
            int timeCount = 0;
            index = 0;
            // Loops until Read produces a non-null array; each pass counts 20 ms toward the
            // one-second window.
            while (buffer == null)
            {
                #region 尝试1秒等待数据
                Thread.Sleep(20);
                Read(out buffer);
                Debug.WriteLine(string.Format("等待响应 {0} ms", timeCount));
                timeCount += 20;
                // After 1000 ms without data, index 1 and 2 close and rebuild the handle, and
                // index 3 closes and leaves the loop.
                if (timeCount > 1000)
                {
                    index++;
                    timeCount = 0;
                    Close();
                    if (index < 3)
                    {
                        // Close has just set the proxy to null, so CreatDeviceHandle builds a
                        // fresh one before connecting.
                        CreatDeviceHandle(originMac);
                    }
                    else break;
                }
                #endregion
            } 
            // Only when data arrived within the allowed rounds is the ASCII line sent, followed by
            // a 500 ms pause; after the third timeout Close has already cleared DeviceHandle, so
            // IsOpen returns false.
            if (index < 3)
            {
                byte[] data = Encoding.ASCII.GetBytes("@BGLib\r\n");
                Write(data);
                Thread.Sleep(500);
            }
            return IsOpen;
        }
        /// <summary>
        /// Connects to mac with up to four ConnectAsync calls of 3000 ms each, then needs all three
        /// UUID strings in the settings to parse and the characteristics to be found; any failure
        /// clears DeviceHandle so IsOpen reports false.
        /// </summary>
        private bool CreatDeviceHandle(MAC mac)
        {
            if (Client == null)
            {
                _hostProxy = new BLE11xDevice((Settings as BLEDCommSettings).SerialPort, 256_000, Parity.None, 8, StopBits.One);
                _hostProxy.CharacteristicValueChanged += OnDataRecved;
                _hostProxy.Central.ConnectionLost += OnConnectLost;
            }

            int index = 0;
            DeviceHandle = AsyncToSyncHelper.AsyncToSync<MAC, MacType, Peripheral>(ConnectAsync, mac, default(MacType), 3000);
            while (DeviceHandle == null && index < 3)
            {
                index++;
                DeviceHandle = AsyncToSyncHelper.AsyncToSync<MAC, MacType, Peripheral>(ConnectAsync, mac, default(MacType), 3000);
            }
            if (DeviceHandle != null)
            {
                var bleSettings = Settings as BLECommSettings;
                bool sucess = Guid.TryParse((Settings as BLECommSettings).CharacteristicUuid, out Guid CharacteristicUuid);
                // Each TryParse runs before && with the earlier result, so every string is parsed
                // and one bad UUID fails the whole set.
                sucess = Guid.TryParse((Settings as BLECommSettings).ServiceUuid, out Guid ServiceUuid) && sucess;
                sucess = Guid.TryParse((Settings as BLECommSettings).WriteCharacteristicUuid, out Guid WriteCharacteristicUuid) && sucess; ;
                if (!sucess)
                {
                    DeviceHandle = null;
                    return false;
                }

                index = 0;
                if (!SetCurrentCharacteristic(this, CharacteristicUuid, ServiceUuid, WriteCharacteristicUuid))
                {
                    Debug.WriteLine("设置特征值失败");
                    DeviceHandle = null;
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }



        }
        /// <summary>
        /// 只返回BLED 0XX0000C这种格式的设备
        /// </summary>
        /// <returns></returns>
        public List<BLEStation> ScanStation(string BLEDSerialPort, string deviceFeatures, string deviceVid)
        {
            #region 每次都创建新代理
            // The proxy is created only when none exists; an existing one is reused with its
            // subscriptions.
            if (_hostProxy == null)
            {
                _hostProxy = new BLE11xDevice(BLEDSerialPort, 256_000, Parity.None, 8, StopBits.One);
                _hostProxy.CharacteristicValueChanged += OnDataRecved;
                _hostProxy.Central.ConnectionLost += OnConnectLost;
            }
            #endregion
            // Discovery runs for about 50 ms before the proxy's ScanedSlaveStations list is read.
            _hostProxy.StartDiscovery();
            Thread.Sleep(50);//扫描50ms
            _hostProxy.StopDiscovery();
            List<BLEStation> scanedSlaveStations = _hostProxy.ScanedSlaveStations;
            // The single feature string becomes a one-element list; a null or empty one matches
            // every station on the manufacturer path but none on the service path.
            return FindBLEStation(scanedSlaveStations, new List<string>() { deviceFeatures }, new List<string>() { deviceVid });
        }
        /// <param name="deviceFeatures">8421的后4位对应的字符串</param>
        private List<BLEStation> FindBLEStation(List<BLEStation> scanedSlaveStations, List<string> deviceFeatures, List<string> deviceVid)
        {
            // Keeps stations whose advertisement has key 9 plus key 7 or key 255. With key 7 only
            // that path is tried; otherwise the key 255 bytes are split into VID, feature and
            // serial fields, Pid and Vid are written onto the station, and the VID and feature
            // lists filter it.
            List<BLEStation> result = new List<BLEStation>();
            int len = scanedSlaveStations.Count;
            for (int i = 0; i < len; i++)
            {
                bool localName = scanedSlaveStations[i].Advertisement.ContainsKey((byte)9);
                bool serviceUuids = scanedSlaveStations[i].Advertisement.ContainsKey((byte)7);
                bool manufacture = scanedSlaveStations[i].Advertisement.ContainsKey((byte)255);
                if (!localName) continue;
                if (!serviceUuids && !manufacture) continue;
                //如果为空则检查系列名称
                if (serviceUuids)
                {
                    byte[] UUID = scanedSlaveStations[i].Advertisement[(byte)7];
                    if (UUID == null || UUID.Length != 16) continue;
                    // The bytes are reversed, joined as 32 lowercase hex digits and parsed, so the
                    // comparison with BLEUuids.CUSTOM_SERVICE uses the reversed byte order.
                    Array.Reverse(UUID, 0, UUID.Length);
                    string stringUUid = Guid.Parse(BitConverter.ToString(UUID, 0).Replace("-", string.Empty).ToLower()).ToString();
                    if (Guid.Parse(stringUUid) != BLEUuids.CUSTOM_SERVICE) continue;
                    byte[] localNameBytes = scanedSlaveStations[i].Advertisement[(byte)9];
                    //匹配 localName
                    string localNameString = Encoding.ASCII.GetString(localNameBytes);
                    // One letter from the listed set, three digits, then four characters from the
                    // class, matched case-insensitively; for "Q123ABCD" NUMBER is "123", and only
                    // NUMBER takes part in the filter.
                    string pattern = @"(?<LETTER>[ACQRSabc])(?<NUMBER>\d{3})(?<MAC>(?i)[A-F|0-9]{4})";
                    Match match = Regex.Match(localNameString, pattern);
                    if (match.Success)
                    {
                        string letter = match.Groups["LETTER"].Value.ToUpper();
                        string number = match.Groups["NUMBER"].Value;
                        if (deviceFeatures.Any(t => number.Equals(t) && !string.IsNullOrEmpty(t)))
                        {
                            result.Add(scanedSlaveStations[i]);
                        }
                        // A name-matched station with the wrong NUMBER is not tried on the
                        // manufacturer path; continue moves to the next station.
                        continue;
                    }
                }
                else
                {
                    byte[] manufactureBytes = scanedSlaveStations[i].Advertisement[(byte)255];
                    // Fewer than 11 bytes are skipped, since the shorter layout reads up to index
                    // 10.
                    if (manufactureBytes == null || manufactureBytes.Length < 11) continue;
                    byte[] manufactureProdCode = new byte[2];
                    byte[] manufactureFeature = new byte[2];
                    byte[] manufactureVerNum = new byte[1];
                    byte[] manufacturePortableByte = new byte[6];
                    Array.Copy(manufactureBytes, 0, manufactureProdCode, 0, 2);
                    // Two layouts: 13 bytes carry a 4-byte feature at 2 and six serial bytes at 6;
                    // any other length from 11 up carries a 2-byte feature at 2, one version byte
                    // at 4 and six serial bytes at 5.
                    if (manufactureBytes.Length == 13)
                    {
                        manufactureFeature = new byte[4];
                        Array.Copy(manufactureBytes, 2, manufactureFeature, 0, 4);
                        Array.Copy(manufactureBytes, 6, manufacturePortableByte, 0, 6);
                    }
                    else
                    {
                        Array.Copy(manufactureBytes, 2, manufactureFeature, 0, 2);
                        Array.Copy(manufactureBytes, 4, manufactureVerNum, 0, 1);
                        Array.Copy(manufactureBytes, 5, manufacturePortableByte, 0, 6);

                    }
                    // VID is the first two bytes read in BitConverter's host byte order as four
                    // uppercase hex digits; on a little-endian host bytes 0x34 0x12 give "1234".
                    string VID = BitConverter.ToUInt16(manufactureProdCode, 0).ToString("X4");
                    // A station is dropped unless some entry equals VID; an empty list therefore
                    // drops every station on this path.
                    if (deviceVid.All(t => VID != t))
                        //只解析 设备 Vid
                        continue;
                    string Pid;//新设备，特征为新的4位
                    string PortableSn;
                    if (manufactureBytes.Length == 13)
                    {
                        // In the 13-byte layout the feature bytes are read as ASCII text;
                        // otherwise they are formatted like VID.
                        Pid = Encoding.ASCII.GetString(manufactureFeature);
                        PortableSn = BitConverter.ToString(manufacturePortableByte, 0).Replace("-", ":");
                    }
                    else
                    {
                        Pid = BitConverter.ToUInt16(manufactureFeature, 0).ToString("X4");
                    }
                    scanedSlaveStations[i].Pid = Pid;
                    scanedSlaveStations[i].Vid = VID;
                    // A null or empty feature list, or any null or empty entry, accepts every
                    // station that passed the VID check.
                    if (deviceFeatures == null || deviceFeatures.Count < 1 || deviceFeatures.Any(t => t == Pid || string.IsNullOrEmpty(t)))
                    {
                        result.Add(scanedSlaveStations[i]);
                    }
                }

            }
            return result;
        }
        /// <param name="deviceFeatures">8421的后4位对应的字符串</param>
        public List<BLEStation> FindStionList(string BLEDSerialPort, List<string> deviceFeatures, List<string> deviceVid)
        {

            #region 每次都创建新代理
            // Same 50 ms scan as ScanStation, but the whole feature and VID lists go straight to
            // the filter.
            if (_hostProxy == null)
            {
                _hostProxy = new BLE11xDevice(BLEDSerialPort, 256_000, Parity.None, 8, StopBits.One);
                _hostProxy.CharacteristicValueChanged += OnDataRecved;
                _hostProxy.Central.ConnectionLost += OnConnectLost;
            }
            #endregion
            _hostProxy.StartDiscovery();
            Thread.Sleep(50);//扫描50ms
            _hostProxy.StopDiscovery();
            List<BLEStation> scanedSlaveStations = _hostProxy.ScanedSlaveStations;
            return FindBLEStation(scanedSlaveStations, deviceFeatures, deviceVid);
        }
        /// <summary>
        /// Detaches both handlers, disconnects the peripheral with a 3000 ms limit, disposes the
        /// central and waits one second before clearing service, handle, proxy and characteristic,
        /// so every call costs at least a second. Exceptions are swallowed; a throw part-way leaves
        /// the later fields as they were.
        /// </summary>
        public void Close()
        {
            try
            {
                Debug.WriteLine("设备关闭中..");
                if (_hostProxy != null)
                {
                    _hostProxy.CharacteristicValueChanged -= OnDataRecved;
                    _hostProxy.Central.ConnectionLost -= OnConnectLost;
                }
                AsyncToSyncHelper.AsyncToSync(DisConnectAsync, this, 3000);
                Client?.Central.Dispose();
                Thread.Sleep(1000);
                _communicationService = null;
                DeviceHandle = null;
                _hostProxy = null;
                Characteristic = null;
                Debug.WriteLine("设备已关闭");
            }
            catch
            {

            }
        }
        public void ClearAllBuffer()
        {
            ClearInBuffer();
            ClearOutBuffer();
        }
        public void ClearInBuffer()
        {
            _ReadBuffers.Clear();
        }
        public void ClearOutBuffer()
        {
        }

        /// <summary>
        /// Takes what the buffer hands out; a null array counts as 0 bytes.
        /// </summary>
        public int Read(out byte[] data)
        {
            _ReadBuffers.Read(out data);
            return data == null ? 0 : data.Length;
        }

        public int Read(out byte[] data, int count)
        {
            _ReadBuffers.Read(out data, count);
            return data == null ? 0 : data.Length;
        }

        /// <summary>
        /// Writes with response to the characteristic chosen in SetCurrentCharacteristicAsync; it
        /// reconnects only when no proxy exists and returns silently if that fails.
        /// </summary>
        public void Write(byte[] data)
        {
            if (Client == null)
            {
                if (!Connect())
                {
                    return;
                }
            }
            Client.SetCharacteristicValue(Characteristic, data, GattCharacteristicWriteType.Default);

        }

        /// <summary>
        /// Sends the tail from offset: 5 bytes with offset 2 sends 3 bytes, and an offset at or
        /// past the end sends nothing.
        /// </summary>
        public void Write(byte[] data, int offset)
        {
            if (!(data.Length > offset))
                return;
            byte[] part = new byte[data.Length - offset];
            Array.Copy(data, offset, part, 0, part.Length);
            Write(part);
        }

        /// <summary>
        /// Sends count bytes from offset; a range past the end is ignored, e.g. length 5, offset 3,
        /// count 3 sends nothing.
        /// </summary>
        public void Write(byte[] data, int offset, int count)
        {
            if (data.Length < offset + count)
                return;
            byte[] part = new byte[count];
            Array.Copy(data, offset, part, 0, part.Length);
            Write(part);

        }
        public void Dispose() 
        {
            try
            { 
                Close(); 
            }
            catch { }
        }

        #region Hiden Method
        /// <summary>
        /// Runs from the proxy's CharacteristicValueChanged; notifications from any other MAC are
        /// ignored, so only the connected peripheral fills the buffer that Execute polls.
        /// </summary>
        internal void OnDataRecved(Peripheral peripheral, GattCharacteristic characteristic, byte[] data)
        {
            if (peripheral.MAC != this.DeviceHandle.MAC)
            {
                return;
            }

            _ReadBuffers.Write(data);
            Debug.WriteLine("readBuffers.add=" + _ReadBuffers.Available);
        }

        public void OnConnectLost(object sender, PeripheralEventArgs per)
        {
        }
        //线程不安全
        /// <summary>
        /// 设计此函数的准则是 尽可能不抛异常找不到设备，使用state判断！
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public BLEStation Find(string name)
        {
            // Needs an existing proxy, since _hostProxy is used without a check; with the 500 ms
            // wait inside each FindStation call, a miss takes about two seconds.
            _hostProxy.StartDiscovery();
            Debug.WriteLine("Start discory BLE Stations!");
            var station = FindStation(_hostProxy, name);
            int index = 0;
            // Find restarts discovery for up to three more rounds until a match appears; without
            // one it returns null.
            while (station == null && index < 3)
            {
                index++;
                _hostProxy.StopDiscovery();
                _hostProxy.StartDiscovery();
                Debug.WriteLine("Find no device!");
                station = FindStation(_hostProxy, name);

            }
            Debug.WriteLine("Find device!");
            return station;
        }

        /// <summary>
        /// Waits 500 ms for discovery results, then returns the first station whose Name equals
        /// deviceName or whose name matches the pattern with NUMBER equal to deviceName; for
        /// "R042ABCD" a deviceName of "042" matches.
        /// </summary>
        private BLEStation FindStation(BLE11xDevice device, string deviceName)
        {
            Thread.Sleep(500);
            BLEStation result = null;
            int len = device.ScanedSlaveStations.Count;
            for (int i = 0; i < len; i++)
            {
                if (device.ScanedSlaveStations[i].Name == deviceName)
                {
                    result = device.ScanedSlaveStations[i];
                    return result;
                }
                if (!string.IsNullOrEmpty(device.ScanedSlaveStations[i].Name))
                {
                    var localName = device.ScanedSlaveStations[i].Name;
                    string pattern = @"(?<LETTER>[ACQRSabc])(?<NUMBER>\d{3})(?<MAC>(?i)[A-F|0-9]{4})";
                    Match match = Regex.Match(localName, pattern);
                    if (match.Success)
                    {
                        string letter = match.Groups["LETTER"].Value.ToUpper();
                        string number = match.Groups["NUMBER"].Value;
                        if (number.Equals(deviceName))
                        {
                            result = device.ScanedSlaveStations[i];
                            return result;
                        }
                    }
                }

            }
            return result;
        }
        #endregion
        #region 辅助函数
        /// <summary>
        /// Subscribes to connection status before sending the direct-connect request, so a quick
        /// status event is not missed. Only an event with the same MAC and address type completes
        /// the task, and TrySetResult makes repeats harmless. The connection byte keys the new
        /// Peripheral in the central's table, and the handler is removed in finally even when the
        /// request throws.
        /// </summary>
        public async Task<Peripheral> ConnectAsync(MAC mac, MacType macType)
        {
            var connectionTCS = new TaskCompletionSource<byte>();

            EventHandler<StatusEventArgs> onStatus = (s, e) =>
            {
                var tempMac = new MAC(e.Address);
                MacType tempType = (MacType)e.AddressType;
                if (tempMac != mac || tempType != macType)
                    return;
                connectionTCS.TrySetResult(e.Connection);
            };
            Client.Central.MessageHub.Connection.Status += onStatus;

            try
            {
                byte[] address = mac.ToArray();
                BGLib.SDK.V4.GAP.AddressType addressType = (BGLib.SDK.V4.GAP.AddressType)macType;

                await Client.Central.MessageHub.GAP.ConnectDirectAsync(address, addressType, 32, 48, 256, 0);

                byte connection = await connectionTCS.Task;
                Peripheral peripheral = new Peripheral(connection, mac, macType);
                Client.Central.Peripherals[connection] = peripheral;
                return peripheral;
            }
            finally
            {
                Client.Central.MessageHub.Connection.Status -= onStatus;
            }
        }

        /// <summary>
        /// Runs the async lookup on a separate thread and polls it every 20 ms; past 3000 ms the
        /// thread is aborted and false returned, so the caller waits no longer than that.
        /// </summary>
        public bool SetCurrentCharacteristic(ICommClient comm, Guid characteristicUuid, Guid serviceUuid, Guid writeCharacteristicUuid)
        {
            bool sucess = false;
            int time = 0;
            Thread thread = new Thread(() =>
            {
                sucess = AsyncToSyncHelper.AsyncToSync<ICommClient, Guid, Guid, Guid, bool>(SetCurrentCharacteristicAsync, comm, characteristicUuid, serviceUuid, writeCharacteristicUuid, 3000);
            });
            thread.Start();
            while (thread.IsAlive)
            {
                Thread.Sleep(20);
                time += 20;
                if (time > 3000)
                {
                    thread.Abort();
                    return false;
                }

            }
            return sucess;
        }
        /// <summary>
        /// Returns true at once when the stored characteristic already carries characteristicUuid.
        /// Otherwise both characteristics must exist in the service: the write one becomes
        /// Characteristic, used by Write, and notifications are enabled on the other so its value
        /// changes are reported.
        /// </summary>
        public async Task<bool> SetCurrentCharacteristicAsync(ICommClient comm, Guid characteristicUuid, Guid serviceUuid, Guid writeCharacteristicUuid)
        {
            BLE11xCommClient bleClient = comm as BLE11xCommClient;
            if (bleClient != null)
            {
                if (bleClient.Characteristic != null && bleClient.Characteristic.UUID.Equals(characteristicUuid))
                    return true;
                GattService _communicationService = await GetServiceForUuidAsync(comm, serviceUuid);

                if (_communicationService == null)
                {
                    return false;
                }
                var character = await GetCharacteristicsForUuidAsync(_communicationService, characteristicUuid);
                var writeCharacter = await GetCharacteristicsForUuidAsync(_communicationService, writeCharacteristicUuid);
                if (character != null && writeCharacter != null)
                {
                    bleClient.Characteristic = writeCharacter;
                    await OpenNotifyAsync(comm, character);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lists the services of comm's peripheral through this instance's central and returns the
        /// first with the UUID, or null.
        /// </summary>
        internal async Task<GattService> GetServiceForUuidAsync(ICommClient comm, Guid serviceUuid)

        {
            BLE11xCommClient bleClient = comm as BLE11xCommClient;
            if (bleClient != null)
            {
                var services = await Client.Central.GetServicesAsync(bleClient.DeviceHandle);
                var service = services.FirstOrDefault(s => s.UUID.Equals(serviceUuid));
                return service;
            }

            return null;
        }



        internal async Task<GattCharacteristic> GetCharacteristicsForUuidAsync(GattService service, Guid characteristicUuid)
        {
            var chs = await Client.Central.GetCharacteristicsAsync(service);

            var ch = chs.FirstOrDefault(c => c.UUID.Equals(characteristicUuid));
            return ch;
        }

        /// <summary>
        /// Returns true once the notify configuration has been awaited; a client that is not a
        /// BLE11xCommClient gets false.
        /// </summary>
        internal async Task<bool> OpenNotifyAsync(ICommClient comm, GattCharacteristic characteristic)
        {
            BLE11xCommClient bleComm = comm as BLE11xCommClient;
            if (bleComm != null)
            {
                await Client.Central.ConfigAsync(characteristic, GattCharacteristicSettings.Notify);
                return true;
            }

            return false;
        }



        /// <summary>
        /// Does nothing when the client has no peripheral handle, so Close can run on a client that
        /// never connected.
        /// </summary>
        public async Task DisConnectAsync(ICommClient client)
        {
            BLE11xCommClient bleCilent = client as BLE11xCommClient;
            if (bleCilent != null)
            {
                var peripheral = bleCilent.DeviceHandle;
                if(peripheral!=null)
                await Client.Central.DisconnectAsync(peripheral);
            }
        }
        #endregion
    }

}
