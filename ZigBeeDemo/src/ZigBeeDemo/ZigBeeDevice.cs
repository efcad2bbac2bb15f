/*
 * Drives a USB HID radio adapter that talks to wireless modules using ASCII text commands.
 * GetInstance hands out one shared object, and its constructor scans for the adapter, opens it and
 * checks whether the adapter's firmware is older than the configured latest version. Every
 * exchange goes through SendCmd or SendTelegram, which hold one static lock while they open the
 * device, write the command with a NUL appended, then poll input reports. Per-module methods build
 * "MAC:255:R or W:CODE" commands and accept a reply only when it contains the module's MAC and
 * address followed by F and the same code; they then pick fields by position after splitting on
 * colons. Waits pump the Windows Forms message loop, so UI events can run while a command is
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Selbera.HID;
using System.Windows.Forms;
using MeterERP;
using System.IO;

namespace ZigBeeDemo
{
    public class ZigBeeDevice : MeterERP.Core.BindableBase, IDisposable
    {
        /// <summary>
        /// Raised by SendTelegram after each batch of reports, with a running package count and the
        /// caller's total, for progress display.
        /// </summary>
        public delegate void DataReceivingHandler(double currentPackageCount, double totalPackageCount);  //声明委托
        public event DataReceivingHandler DataReceiveEvent;

        private bool _isEnabled;
        public bool Enabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                this.OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Set only by ScanHIDDevice; a scan that finds nothing leaves any earlier device in place.
        /// </summary>
        private HidDevice _Device;

        /// <summary>
        /// Filled by ScanHIDDevice from IsNeedUpdateFirmware; it is true only when the configured
        /// latest version is strictly higher than the adapter's.
        /// </summary>
        private bool _IsNeedUpdate = false;
        public bool IsNeedUpdate
        {
            get { return _IsNeedUpdate; }
            private set
            {
                _IsNeedUpdate = value;
            }
        }

        /// <summary>
        /// Rescans on every read while no adapter has been found, so each read in that state
        /// repeats the HID enumeration.
        /// </summary>
        public HidDevice Device
        {
            get
            {
                if (_Device == null)
                {
                    this.ScanHIDDevice();
                }
                return _Device;
            }
        }

        private static ZigBeeDevice uniqueInstance;
        /// <summary>
        /// Creates the shared instance lazily, so the first call pays for the HID scan and the
        /// firmware query done in the constructor.
        /// </summary>
        public static ZigBeeDevice GetInstance()
        {
            if (uniqueInstance == null)
                uniqueInstance = new ZigBeeDevice();

            return uniqueInstance;
        }

        /// <summary>
        /// Appended to every written command as a NUL terminator.
        /// </summary>
        private string commandAppendix = "\0";
        /// <summary>
        /// Delay in milliseconds between polls in Read.
        /// </summary>
        private int readingTimeout = 50;
        /// <summary>
        /// Static, so command-and-reply exchanges from any thread run one at a time and replies
        /// can't interleave.
        /// </summary>
        private static readonly Object locker = new Object();
        private ZigBeeDevice()
        {
            ScanHIDDevice();
        }

        /// <summary>
        /// Takes the first HID device that matches the vendor id, product id and manufacturer name.
        /// If none matches, only the backing field is set to false, so no Enabled notification
        /// fires. On a match it opens the device and at once sends the version query, so each scan
        /// also costs a command round trip of up to about a second.
        /// </summary>
        public void ScanHIDDevice()
        {
            IEnumerable<HidDeviceAttributes> hidDevs = HidDevice.Enumerate().Where(x => x.Vid == 0x1FC9
                && x.Pid == 0x9003 && x.Manufacturer.Trim().Equals("Telveria", StringComparison.InvariantCultureIgnoreCase));
            if (hidDevs.Count() == 0)  //扫描不到，则禁用
            {
                _isEnabled = false;
                return;
            }
            _Device = new HidDevice(hidDevs.First());
            this.Open();

            _IsNeedUpdate = this.IsNeedUpdateFirmware();

             _isEnabled = true;
        }

        /// <summary>
        /// Returns true if the device is already open. A failed open is swallowed and reported as
        /// false, and the send methods still go on to write and read.
        /// </summary>
        public bool Open()
        {
            if (_Device == null)
                return false;
            if (_Device.IsOpen)
                return true;
            try
            {
                _Device.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets Enabled to false first, which raises a notification, and then closes the device;
        /// errors during close are ignored.
        /// </summary>
        public void Dispose()
        {
            Enabled = false;
            try
            {
                if (_Device == null) return;
                if (!_Device.IsOpen)
                    return;

                _Device.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sleeps in 20 ms steps and pumps the message loop after each step, so the UI stays
        /// responsive. The wait ends at the first check past the deadline, so Sleep(50) lasts about
        /// 60 ms (checks at 20, 40 and 60).
        /// </summary>
        public static void Sleep(int milliSeconds)
        {
            DateTime t = DateTime.Now;
            while (true)
            {
                Thread.Sleep(20);  //去除无线界面回位无效问题
                Application.DoEvents();
                if ((DateTime.Now - t).TotalMilliseconds >= milliSeconds) break;
            }
        }

        /// <summary>
        /// Does nothing if no device is open or the command is empty. Pending input reports are
        /// thrown away before writing, so the next Read sees only the reply to this command.
        /// </summary>
        private void Write(string command)
        {
            if (_Device == null) return;
            if (!_Device.IsOpen)
                return;
            if (!string.IsNullOrEmpty(command))
            {
                var bt = System.Text.Encoding.ASCII.GetBytes(command + commandAppendix);
                _Device.ClearInputReports();
                _Device.Write(bt);
            }
        }

        /// <summary>
        /// Collects bytes from input reports until the data holds a NUL, LF or CR, until more than
        /// overTimeMillisecond has passed, or until more than tryCount polls in a row return
        /// nothing. A poll with data resets the empty count, and a Sleep of readingTimeout follows
        /// each poll. With limits of 1000 ms and 10 and about 60 ms per poll, eleven empty polls
        /// end the read after roughly 660 ms. Terminators stay in the returned data, which may be
        /// empty.
        /// </summary>
        private List<byte> Read(int overTimeMillisecond, int tryCount)
        {
            var lstData = new List<byte>();

            if (_Device == null) return lstData;
            DateTime baseTime = DateTime.Now;
            int emptyTryCount = 0;

            do
            {
                var reports = _Device.ReadInputReports();
                if (reports.Count > 0)
                {
                    foreach (var item in reports)
                    {
                        lstData.AddRange(item.Data);
                    }
                    if (lstData.Contains(0x00) || lstData.Contains(0x0a) || lstData.Contains(0x0d))
                    {
                        break;
                    }
                    emptyTryCount = 0;
                }
                else //20140525 modify
                {
                    emptyTryCount++;
                }

                if ((DateTime.Now - baseTime).TotalMilliseconds > overTimeMillisecond)
                {
                    break;
                }
                ZigBeeDevice.Sleep(readingTimeout);  //20140710 modify
            } while (emptyTryCount <= tryCount);

            return lstData;
        }

        /// <summary>
        /// Decodes the reply as ASCII, so bytes above 0x7F become '?' and NUL and CR LF stay in the
        /// string; callers strip them where needed.
        /// </summary>
        public string SendCmd(string cmd, int overTimeMillisecond, int tryCount)
        {
            var responseBt = this.SendTelegrams(cmd, overTimeMillisecond, tryCount);

            string response = Encoding.ASCII.GetString(responseBt);

            return response;
        }

        /// <summary>
        /// Holds the shared lock across open, write and read, so one command's reply is never taken
        /// by another command.
        /// </summary>
        public byte[] SendTelegrams(string cmd, int overTimeMillisecond, int tryCount)
        {
            lock (locker)
            {
                this.Open();

                this.Write(cmd);

                var response = this.Read(overTimeMillisecond, tryCount).ToArray();

                return response;
            }

        }

        #region 发送数据,统一发送走这个函数,不能从后面写死函数(目前只发送日志包)
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="command">命令</param>
        /// <param name="emptyOutCount">数据读不到,尝试的次数</param>
        /// <param name="currentPackageCount">当前已到达包数</param>
        /// <param name="totalPackageCount">总包数</param>
        /// <returns></returns>
        public byte[] SendTelegram(string command, int emptyOutCount, int currentPackageCount, int totalPackageCount)
        {
            // Unlike Read, this loop has no terminator test. It polls every 10 ms with a blocking
            // sleep and stops only after emptyOutCount empty polls in a row, so a value of 100
            // needs about a second of silence. Progress counts two reports as one package: 6
            // reports with currentPackageCount 10 report 13. An exception while reading returns
            // the bytes gathered so far.
            lock (locker)
            {
                this.Open();

                this.Write(command);

                var lstData = new List<byte>();
                int packageCount = 0;
                int currentEmptyOutCount = 0;
                while (true)
                {
                    try
                    {
                        Thread.Sleep(10); //因为仪器返回的是两个包，第一个包和第二个包目前的时间是15ms（大约）

                        var reports = _Device.ReadInputReports();
                        if (reports.Count > 0)
                        {
                            foreach (var item in reports)
                            {
                                lstData.AddRange(item.Data);
                            }
                            packageCount += reports.Count;
                            if (DataReceiveEvent != null)
                            {
                                DataReceiveEvent(packageCount / 2 + currentPackageCount, totalPackageCount);
                            }
                            currentEmptyOutCount = 0;
                        }
                        else
                        {
                            if (++currentEmptyOutCount >= emptyOutCount)
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                        return lstData.ToArray();
                    }
                }

                return lstData.ToArray();
            };
        }
        #endregion

        /// <summary>
        /// Starts progress counting at zero, as for the first request of a log upload.
        /// </summary>
        public byte[] SendTelegram(string command, int emptyOutCount,int totalPackageCount)
        {
            return this.SendTelegram(command, emptyOutCount, 0, totalPackageCount);
        }

        /// <summary>
        /// Sends OFSAP with argument 1 and collects the reply, which spans many reports. ISO-8859-1
        /// maps each byte to exactly one character, so binary log bytes survive the conversion to a
        /// string. When raw-data recording is on, each received byte is also appended to the
        /// configured file as a decimal number on its own line, between dashed separators.
        /// </summary>
        public string GetLogData(IModule module, int totalPackageCount)
        {
            string cmd = string.Format("{0}:255:W:OFSAP:1", module.MAC);

            var response = this.SendTelegram(cmd, 100, totalPackageCount);

            string rtnValue = Encoding.GetEncoding("iso-8859-1").GetString(response);

            if (EBDemo.ucSlave.IsNoteOriData)
            {
                string filePath = GlobalParameters.OriDataFilePath;
                File.AppendAllText(filePath, "----------------------------------------------------------------------------");
                File.AppendAllText(filePath, DateTime.Now.ToString() + "_GetLogData:" + Environment.NewLine);
                File.AppendAllLines(filePath, response.ToList().Select(t => t.ToString()));
                File.AppendAllText(filePath, "----------------------------------------------------------------------------");
            }

            return rtnValue;
        }

        /// <summary>
        /// Requests one package with OFSSP followed by the caller's package number text. It passes
        /// currentPackageCount through so progress continues from earlier packages; decoding and
        /// recording work as in GetLogData.
        /// </summary>
        public string GetLogDataByPackageNumber(IModule module, string packageNumberString, int currentPackageCount, int totalPackageCount)
        {
            string cmd = string.Format("{0}:255:R:OFSSP{1}", module.MAC, packageNumberString);

            var response = this.SendTelegram(cmd, 100, currentPackageCount, totalPackageCount);

            string rtnValue = Encoding.GetEncoding("iso-8859-1").GetString(response);

            if (EBDemo.ucSlave.IsNoteOriData)
            {
                string filePath = GlobalParameters.OriDataFilePath;
                File.AppendAllText(filePath, "----------------------------------------------------------------------------");
                File.AppendAllText(filePath, DateTime.Now.ToString() + "_GetLogDataByPackageNumber:" + packageNumberString + Environment.NewLine);
                File.AppendAllLines(filePath, response.ToList().Select(t => t.ToString()));
                File.AppendAllText(filePath, "----------------------------------------------------------------------------");
            }

            return rtnValue;
        }

        /// <summary>
        /// Adapter command with no module address; IsNeedUpdateFirmware reads a version number from
        /// its reply.
        /// </summary>
        public string GetWMDVersion()
        {
            string cmd = string.Format("RFD:900");
            return this.SendCmd(cmd, 1000, 10);
        }

        /// <summary>
        /// Compares the number after the last V, in either case, in the configured latest version
        /// with the number in the adapter's reply. An empty setting, a missing V or a number that
        /// won't parse returns false. For example, V1.3 against an adapter version of V1.25 gives
        /// 1.3 &gt; 1.25, so true. Because the values are doubles, 1.10 counts as lower than 1.9.
        /// </summary>
        public bool IsNeedUpdateFirmware()
        {
            string LatestVersion = iProfile.GetValue("Version", "LatestVersion", WirelessMasterDriver.configPath);
            if (LatestVersion.Equals(""))
                return false;

            int index = LatestVersion.ToUpper().LastIndexOf("V");
            if (index < 0) return false;
            string sLatest = LatestVersion.Substring(index + 1);
            double dLatestVersion;

            if (!double.TryParse(sLatest, out dLatestVersion))
            {
                return false;
            }

            string CurrentVersion = this.GetWMDVersion();
            index = CurrentVersion.ToUpper().LastIndexOf("V");
            if (index < 0) return false;
            string sNow = CurrentVersion.Substring(index + 1);
            double dCurrentVersion;
            if (!double.TryParse(sNow, out dCurrentVersion))
            {
                return false;
            }

            //比较大小
            if (dLatestVersion <= dCurrentVersion)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the reply to this adapter command contains OK anywhere.
        /// </summary>
        public bool SetWMDToDisk()
        {
            string cmd = string.Format("RFD:999");
            string response = this.SendCmd(cmd, 1000, 10);

            return response.Contains("OK");
        }

        /// <summary>
        /// Closes any open device before rescanning, so the handle is reopened. The state query is
        /// retried once if the first reply is empty, and isOpen is true only if the reply shows the
        /// network joined. Exceptions are logged, not thrown. If the scan left the adapter
        /// disabled, the device is closed. The return value says whether an adapter was found and
        /// doesn't depend on isOpen.
        /// </summary>
        internal bool ScanWMD(out bool isOpen)
        {
            isOpen = false;

            if (_Device != null && _Device.IsOpen)
                _Device.Close();

            try
            {
                this.ScanHIDDevice();
                string response = this.SendCmd("RFD:010", 1000, 10);
                if (string.IsNullOrEmpty(response))
                    response = this.SendCmd("RFD:010", 1000, 10);
                isOpen = response.Contains("NETWORK_STATE_JOINED");
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
            }
            finally
            {
                if (!_isEnabled && _Device != null)
                    _Device.Close();
            }

            return this.Enabled;
        }

        /// <summary>
        /// Uses the same state query as ScanWMD and matches the reply text literally, spelling
        /// included.
        /// </summary>
        internal bool IsChannelConflict()
        {
                string cmd = string.Format("RFD:010");
                string response = this.SendCmd(cmd, 1000, 10);
                return response.Contains("PANID_CONFLICK"); //true, 有冲突，不能使用
        }

        /// <summary>
        /// The channel is written as two digits, so 5 gives "RFD:001:05:1". After an OK, the method
        /// polls the network state until JOINED appears or more than 8 s have passed; each poll can
        /// itself wait about a second, so the loop may run a little past 8 s. Without an OK, it
        /// waits 500 ms and resends up to three times, and any OK then returns true with no join
        /// check.
        /// </summary>
        internal bool Connect(int channel)
        {
            string cmd = string.Format("RFD:001:{0:00}:1", channel);
            string response = this.SendCmd(cmd, 1000, 10);

            if (response.Contains(":OK"))
            {
                DateTime dt = DateTime.Now;
                while (true)  //查询是否连接成功，如果8秒钟还未连接成功，则算连接失败！
                {
                    response = this.SendCmd(string.Format("RFD:010", channel), 1000, 10);
                    if (response.Contains("JOINED"))
                        return true;
                    else if ((DateTime.Now - dt).TotalSeconds > 8)
                        return false;
                }
            }

            Thread.Sleep(500);

            int i = 0;
            while (i++ < 3)
            {
                response = this.SendCmd(cmd, 1000, 10);
                if (response.Contains(":OK"))
                    return true;
            }

            return false;

        }

        /// <summary>
        /// Takes the fifth colon-separated field after removing CR LF and NUL. Fewer than five
        /// fields leave -1. A fifth field that isn't an integer gives 0, because int.TryParse sets
        /// its output to zero on failure.
        /// </summary>
        internal int ReadChannel()
        {
            int channel = -1;
            string response = this.SendCmd("RFD:008", 1000, 10).Replace("\r\n", string.Empty).Replace("\0","");
            string[] data = response.Split(':');
            if (data.Length >= 5)
                int.TryParse(data[4], out channel);
            return channel;
        }

        /// <summary>
        /// Sends the enabling command with argument 1; a reply containing :OK means success.
        /// </summary>
        internal bool EanbledMAC()
        {
            string response = this.SendCmd("RFD:006:1", 1000, 10);
            return response.Contains(":OK");
        }

        /// <summary>
        /// 读取模块映射关系(返回的列表是排序过的，方向是有节点向仪器排序)
        /// </summary>
        /// <returns></returns>
        internal List<IModule> ReadModuleMapping()
        {
            // Type codes in the fifth field that choose between an instrument record and a node
            // record.
            string SlaveAddress = "03";//仪器
            string NodeAddrres = "01";//节点

            List<IModule> lstModule = new List<IModule>(); //收集所有需要的类

            string responseRaw = this.SendCmd("RFD:004", 1000, 10); //返回的字符串不完整(日志用开始数据包后返回的字符串极限32，2016.01.18发现问题)

            // Removing spaces and NUL and turning each CR LF into '|' gives one record per reply
            // line.
            responseRaw = responseRaw.Replace(" ", "").Replace("\0", "").Replace("\r\n", "|");//把返回的数据格式转换成统一格式
            string[] moduleArr = responseRaw.Split('|');//数据包分类

            // Each record is kind:address:MAC:parent:type, with an optional unique address as the
            // seventh field. Records with fewer than five fields, an unknown kind, or a Device
            // with another type code are skipped. For example, "Device:12:0xAB:0xCD:03" becomes a
            // Slave with Address 12, MAC AB and ParentMAC CD.
            foreach (var module in moduleArr)//每个循环数据格式
            {
                if (string.IsNullOrEmpty(module))
                {
                    continue;
                }

                string[] moduleParam = module.Split(':');
                if (moduleParam.Length < 5)
                {
                    continue;
                }

                IModule mod = null;
                if (moduleParam[0] == "Master")
                {
                    mod = new Computer();
                }
                else if (moduleParam[0] == "Device")
                {
                    if (moduleParam[4] == SlaveAddress)//仪器
                    {
                        mod = new Slave();
                    }
                    else if (moduleParam[4] == NodeAddrres)//节点
                    {
                        mod = new Node();
                    }
                }

                //2015-7-20由于目前固件没有返回Msg地址的部分，本软件采用原地址信息
                if (mod != null && moduleParam.Length >= 7) mod.UniqueAddress = moduleParam[6];
                if (mod != null)
                {
                    mod.Address = moduleParam[1];
                    // The 0x test looks anywhere in the field, but Remove drops the first two
                    // characters. ParentMAC is set only when its field contains 0x; otherwise it
                    // keeps its default.
                    if (moduleParam[2].Contains("0x")) mod.MAC = moduleParam[2].Remove(0, 2); else mod.MAC = moduleParam[2];
                    if (moduleParam[3].Contains("0x")) mod.ParentMAC = moduleParam[3].Remove(0, 2);
                    lstModule.Add(mod);
                }
            }

            //排序，无线有应答:节点->仪器; 日志上传:仪器->电脑
            lstModule.Sort(this.Sort);

            // Sorted by Sort, so Computer entries come first, then Slave, then Node. List.Sort is
            // not stable, so order within each kind may change.
            return lstModule;
        }

        /// <summary>
        /// Ranks Computer first, Slave second and Node last; when m1 is none of these three, the
        /// result is 0.
        /// </summary>
        private int Sort(IModule m1, IModule m2)
        {
            if (m1 is Computer)
            {
                if (m2 is Computer)
                    return 0;
                else
                    return -1;
            }
            else if (m1 is Slave)
            {
                if (m2 is Computer)
                    return 1;
                else if (m2 is Slave)
                    return 0;
                else
                    return -1;
            }
            else if (m1 is Node)
            {
                if (m2 is Node)
                    return 0;
                else
                    return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Accepts the reply only if it contains the module's MAC and address followed by F:MRFDB
        /// and has at least five fields; the value is the fifth field as an integer. With MAC AB
        /// and Address 12, "AB:12:F:MRFDB:-60" gives -60. With limits of 5100 ms and 100 empty
        /// polls, a silent module costs about five seconds.
        /// </summary>
        internal bool ReadWirelessSignalStrength(IModule module, out int wirelessSignalStrength)
        {
            wirelessSignalStrength = 0;
            string cmd = this.SendCmd(string.Format("{0}:255:R:MRFDB:", module.MAC), 5100, 100);
            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (!cmd.Contains(string.Format("{0}:{1}:F:MRFDB:", module.MAC, module.Address)) || data.Length < 5)
                return false;

            int result = 0;
            if (!int.TryParse(data[4], out result))
                return false;

            wirelessSignalStrength = result;
            return true;
        }

        /// <summary>
        /// Maps the fifth field linearly from the range 1.6 to 3.2 onto 0 to 100, truncating and
        /// clamping, then stores 100 minus that. For example, 2.4 gives (0.8 / 1.6) * 100 = 50, so
        /// 50; 3.0 gives 87, so 13; anything at or above 3.2 gives 0.
        /// </summary>
        internal bool ReadBatteryEnergy(IModule module, out int batteryEnergy)
        {
            batteryEnergy = 0;

            string cmd = this.SendCmd(string.Format("{0}:255:R:OBATV:", module.MAC), 5100, 100);
            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (!cmd.Contains(string.Format("{0}:{1}:F:OBATV:", module.MAC, module.Address)) || data.Length < 5)
                return false;

            double result = 0.0;
            if (!DataConvert.ICStringToDouble(data[4], out result))
                return false;

            float max = 3.2f;//DPG1000B400K
            float min = 1.6f;
            int w = (int)((result - min) / (max - min) * 100);
            if (w > 100)
                w = 100;
            if (w < 0)
                w = 0;
            batteryEnergy = 100 - w;
            return true;
        }

        /// <summary>
        /// Judges success only by F:OPKZE:OK anywhere in the reply, without the MAC and address
        /// check the read methods use.
        /// </summary>
        internal bool ClearPressurePeak(IModule module)
        {
            string cmd = string.Format("{0}:255:W:OPKZE\0", module.MAC); //20140527 modify 清除峰值\0\0
            string data = this.SendCmd(cmd, 5100, 100);

            if (data.Contains("F:OPKZE:OK"))
            {
                return true;                
            }
            return false;            
        }

        /// <summary>
        /// 读取传感器机体温度
        /// </summary>
        /// <param name="temperature"></param>
        /// <returns></returns>
        internal bool ReadTemperature(IModule module, out double temperature)
        {
            // Requires six fields, although only the fifth is used.
            temperature = 0;

            string cmd = this.SendCmd(string.Format("{0}:255:R:OTEMP:0", module.MAC), 5100, 100); 
            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (!cmd.Contains(string.Format("{0}:{1}:F:OTEMP", module.MAC, module.Address)) || data.Length < 6)
                return false;

            double result = 0.0;
            if (!DataConvert.ICStringToDouble(data[4], out result))
                return false;

            temperature = result;
            return true;
        }

        /// <summary>
        /// 读取传感器压力
        /// </summary>
        /// <returns></returns>
        internal Pressure ReadPressure(IModule module)
        {
            // Returns null, not an empty Pressure, when the reply doesn't match. The unit goes
            // through FormatUnit, falls back to the raw field if that gives nothing, and
            // ConvertUnit then maps it to a display name.
            Pressure pu = new Pressure();

            string cmd = this.SendCmd(string.Format("{0}:255:R:MRMD:", module.MAC), 5100, 100);
            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (!cmd.Contains(string.Format("{0}:{1}:F:MRMD:", module.MAC, module.Address))
                || data.Length < 6)
                return null;

            pu.Value = data[4].Replace(" ", string.Empty);
            string unit = PressureConvert.FormatUnit(data[5]);//  返回的没有空格，直接导致左右排版也不对

            if (string.IsNullOrEmpty(unit))
            {
                unit = data[5];  //解决返回一个未知的单位导致显示出来是空的问题
            }

            pu.Unit = ConvertUnit(unit);
            return pu;
        }

        /// <summary>
        /// 读取传感器量程
        /// </summary>
        /// <returns></returns>
        internal PressureRange ReadPressurePeak(IModule module)
        {
            // A reply that doesn't match, or a limit that won't parse, returns a new empty range.
            // Here the fifth field is the upper value and the sixth the lower, the reverse of
            // ReadRange. The unit in the seventh field is handled as in ReadPressure.
            PressureRange range = new PressureRange();

            string cmd = this.SendCmd(string.Format("{0}:255:R:OPEAK:0", module.MAC), 5100, 100);
            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (!cmd.Contains(string.Format("{0}:{1}:F:OPEAK", module.MAC, module.Address)))
                return new PressureRange();

            double up = 0;
            if (!DataConvert.ICStringToDouble(data[4], out up))
                return new PressureRange();

            double down = 0;
            if (!DataConvert.ICStringToDouble(data[5], out down))
                return new PressureRange();

            range.Up = up;
            range.Down = down;
            string unit = PressureConvert.FormatUnit(data[6]);

            if (string.IsNullOrEmpty(unit))
            {
                unit = data[6];  //解决返回一个未知的单位导致显示出来是空的问题
            }

            range.Unit = ConvertUnit(unit);
            return range;
        }

        internal PressureRange ReadRange(IModule module)
        {
            // Needs seven fields and a non-empty unit; otherwise it returns the empty range r. The
            // fifth field is the lower bound and the sixth the upper. The unit passes through
            // FormatUnit only, not ConvertUnit.
            PressureRange r = new PressureRange();

            string cmd = this.SendCmd(string.Format("{0}:255:R:ORAN:", module.MAC), 5100, 100);
            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (data.Length < 7 || !cmd.Contains(string.Format("{0}:{1}:F:ORAN:", module.MAC, module.Address))) return r;

            double down, up;
            if (!DataConvert.ICStringToDouble(data[4], out down) || !DataConvert.ICStringToDouble(data[5], out up) || string.IsNullOrEmpty(data[6])) return r;

            r.Down = down;
            r.Up = up; 
            r.Unit = PressureConvert.FormatUnit(data[6]);
            
            return r;
        }

        internal Version ReadVersion(IModule module)
        {
            // Matches against the upper-cased reply and requires fixed text right after F:OVER:.
            // The fifth field must parse as a System.Version (two to four dot-separated numbers),
            // or the Version constructor throws.
            string cmd = this.SendCmd(string.Format("{0}:255:R:OVER", module.MAC), 5100, 100);
            if (!cmd.ToUpper().Contains(string.Format("{0}:{1}:F:OVER:DPG1", module.MAC, module.Address))) return null;

            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (data.Length < 5) return null;

            return new Version(data[4]);
        }

        internal bool UpdateRFRate(IModule module, double rate)
        {
            // The rate uses the default double format of the current culture. Any reply containing
            // :F:RFRATE counts as success, even without OK.
            string cmd = this.SendCmd(string.Format("{0}:255:W:RFRATE:{1}", module.MAC, rate), 5100, 100);
            return cmd.Contains(":F:RFRATE");
        }

        internal double GetRFRate(IModule module)
        {
            // NaN means no matching reply or too few fields. A fifth field that is present but
            // won't parse gives 0, since double.TryParse sets its output to zero on failure.
            double rate = double.NaN;
            string cmd = this.SendCmd(string.Format("{0}:255:R:RFRATE:", module.MAC), 5100, 100);
            if (cmd.Contains("F:RFRATE"))
            {
                string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
                if (data.Length >= 5)
                {
                    double.TryParse(data[4], out rate);
                }
            }
            return rate;
        }

        internal string ReadCode(IModule module)
        {
            // Returns the fifth field, or an empty string when the reply has fewer than five
            // fields or doesn't match.
            string cmd = this.SendCmd(string.Format("{0}:255:R:OCODE:", module.MAC), 5100, 100);
            string[] data = cmd.Replace(" ", "").Replace("\0", "").Split(':');
            if (data.Length < 5 || !cmd.Contains(string.Format("{0}:{1}:F:OCODE:", module.MAC, module.Address))) return string.Empty;
            return data[4];
        }

        internal string[] GetLogInfo(IModule module)
        {
            // The result always has four entries, left null when the reply has fewer than eight
            // fields. The order changes: entry 0 is the seventh field, entries 1 and 2 are the
            // fifth and sixth, and entry 3 is the eighth.
            string[] arg = new string[4];
            string cmd = string.Format("{0}:255:R:OFSTA\0", module.MAC);  //20140527 modify 日志是否开启\0\0
            string response = this.SendCmd(cmd, 5100, 100);
            string[] sp = response.Replace("\0", string.Empty).Split(':');
            if (sp != null && sp.Length >= 8)
            {
                arg[0] = sp[6];
                arg[1] = sp[4];
                arg[2] = sp[5];
                arg[3] = sp[7];
            }
            return arg;
        }


        internal string GetUnitCoefficient(IModule module)
        {
            // Takes the last field and returns its reciprocal as text, so a reply ending in 0.5
            // gives "2". An empty string means no matching reply; "Error" means the last field
            // isn't a number.
            string result = string.Empty;
            string cmd = this.SendCmd(string.Format("{0}:255:R:UNCOE", module.MAC), 5100, 100);
            string[] sp = cmd.Replace("\0", "").Split(':');
            if (cmd.Contains(string.Format("{0}:{1}:F:UNCOE", module.MAC, module.Address)) && sp.Length >= 4)
            {
                result = sp[sp.Length-1];
                double tmpResult = 0;
                if (double.TryParse(result, out tmpResult))
                {
                    result = (1/tmpResult).ToString();
                }
                else
                {
                    result = "Error";
                }
                
                
            }

            return result;
        }

        internal bool SetUnitCoefficient(IModule module, string arg)
        {
            bool result = false;
            // Sends the caller's text unchanged and allows only 10 empty polls, so a silent module
            // ends the wait in well under a second.
            string response = this.SendCmd(string.Format("{0}:255:W:UNCOE:{1}", module.MAC, arg), 5100, 10);
            if (response.Contains(string.Format("{0}:{1}:F:UNCOE:OK", module.MAC, module.Address)))
            {
                result = true;
            }
            return result;
        }

        internal bool SetLogInterval(IModule module, double interval)
        {
            // Success is F:OFTIM:OK anywhere in the reply; the interval uses the default double
            // format.
            string cmd = string.Format("{0}:255:W:OFTIM:{1}\0", module.MAC, interval);  //20140527 modify 设置采集时间间隔\0\0
            string response = this.SendCmd(cmd, 5100, 100);

            if (response.Contains("F:OFTIM:OK"))
            {
                return true;
            }
            return false;
        }

        internal bool SetLogStatus(IModule module, int status)
        {
            // The status is sent as an integer, and success is judged as in SetLogInterval.
            string cmd = string.Format("{0}:255:W:OFRUN:{1}\0", module.MAC, status);  //20140527 modify 读\0\0
            string response = this.SendCmd(cmd, 5100, 100);

            if (response.Contains("F:OFRUN:OK"))
            {
                return true;
            }
            return false;
        }

        internal bool DeleteLogData(IModule module, string password)
        {
            // The password goes into the command text unchanged.
            string cmd = string.Format("{0}:255:W:OFDEL:{1}\0", module.MAC, password);  //20140527 modify 删除日志\0\0
            string response = this.SendCmd(cmd, 5100, 100);

            if (response.Contains("F:OFDEL:OK"))
            {
                return true;
            }
            return false;
        }

        internal bool SyncDateTime(IModule module, DateTime time)
        {
            // Two digits each for year, month, day, hour (24-hour clock), minute and second of the
            // time the caller passes.
            string ss = time.ToString("yyMMddHHmmss");
            string cmd = this.SendCmd(string.Format("{0}:255:W:ORTC:{1}", module.MAC, ss), 5100, 100);
            if (!cmd.Contains(string.Format("{0}:{1}:F:ORTC:OK", module.MAC, module.Address))) //2015-7-20目前固件没有返回Msg地址的部分，因此需要修改：去掉Msg地址
                return false;
            return true;
        }

        //要判断是否全部都采集过来了：使用：<GetLogDataCount>函数返回的值"PackageNumber"对比
        internal bool StopLogUpload(IModule module)
        {
            // Argument 0 ends the upload that GetLogData starts with argument 1.
            string cmd = string.Format("{0}:255:W:OFSAP:0:", module.MAC);
            string response = this.SendCmd(cmd, 5100, 100);

            if (response.Contains("F:OFSAP:OK"))
            {
                return true;
            }
            return false;
        }

        internal string[] GetLogDataCount(IModule module)
        {
            // Returns fields five to seven in order, with no space or NUL removal; entries stay
            // null if the reply has fewer than seven fields.
            string[] arg = new string[3];
            string cmd = string.Format("{0}:255:R:OFSPA:", module.MAC);
            string response = this.SendCmd(cmd, 5100, 100);
            string[] sp = response.Split(':');
            if (sp != null && sp.Length >= 7)
            {
                arg[0] = sp[4];
                arg[1] = sp[5];
                arg[2] = sp[6];//package number
            }

            return arg;
        }

        #region 文件解析函数
        /// <summary>
        /// Turns the short unit codes listed here into display names; any other text, or a code in
        /// different case, is returned unchanged.
        /// </summary>
        private string ConvertUnit(string tmpUnit)
        {

            if (tmpUnit == "kgf")
            {
                tmpUnit = "kgf/cm2";
            }
            else if (tmpUnit == "OZF")
            {
                tmpUnit = "ozf/in2";
            }
            else if (tmpUnit == "H2O")
            {
                tmpUnit = "mmH2O";
            }
            else if (tmpUnit == "Hg")
            {
                tmpUnit = "mmHg";
            }
            else if (tmpUnit == "INH2O20C")
            {
                tmpUnit = "inH2O 20°C";
            }
            else if (tmpUnit == "INH2O60F")
            {
                tmpUnit = "inH2O 60°F";
            }
            else if (tmpUnit == "H2O20C")
            {
                tmpUnit = "mmH2O 20°C";
            }
            else if (tmpUnit == "H2O15C")
            {
                tmpUnit = "mmH2O 15°C";
            }
            else if (tmpUnit == "FTH2O60F")
            {
                tmpUnit = "ftH2O 60°F";
            }
            else if (tmpUnit == "FTH2O4C")
            {
                tmpUnit = "ftH2O 4°C";
            }
            return tmpUnit;
        }
        #endregion
    }
}
