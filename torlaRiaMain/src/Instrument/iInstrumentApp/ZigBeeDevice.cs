/*
 * Wraps one HID wireless master as a lazily created singleton and runs ASCII command/response
 * exchanges with it. Construction scans for a fixed vendor/product pair with a matching
 * manufacturer name and opens the device. It also compares the device's firmware version with
 * LatestVersion in WirelessMasterDriver's config file. SendTelegrams serialises each exchange
 * under a static lock: it opens the device if needed, clears stale input, and writes the command
 * with a NUL terminator. It then polls input reports until a terminator byte arrives, the time
 * runs out, or too many polls come back empty. Dispose clears Enabled with a change notification,
 * while scans set the field silently.
 */
using Selbera.HID;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Selbera.Log;
using MeterERP.Core;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public class ZigBeeDevice : BindableBase, IDisposable
    {
        /// <summary>
        /// Static, so exchanges are serialised across the whole process; SendTelegrams is the only
        /// place that takes it.
        /// </summary>
        static readonly object locker = new object();

        private bool _isEnabled = false;
        public bool Enabled
        {
            get { return _isEnabled; } set { _isEnabled = value; OnPropertyChanged("Enabled"); }
        }

        private HidDevice _Device;

        private bool _IsNeedUpdate = false;

        public bool IsNeedUpdate
        {
            get { return _IsNeedUpdate; } private set { _IsNeedUpdate = value; }
        }

        /// <summary>
        /// Appended to every written command as a terminating NUL byte.
        /// </summary>
        private string commandAppendix = "\0";
        /// <summary>
        /// The delay in milliseconds between read polls, passed to Sleep.
        /// </summary>
        private int readingTimeout = 50;

        public HidDevice Device
        {
            // Rescans on every access while no device has been found, so reading this property
            // repeats the HID enumeration.
            get
            {
                if (_Device == null)
                {
                    ScanHIDDevice();
                }
                return _Device;
            }
        }

        #region 单例模式
        private ZigBeeDevice()
        {
            ScanHIDDevice();
        }

        private static ZigBeeDevice uniqueInstance; //静态类无需初始化，在第一次搜索时初始化

        /// <summary>
        /// Creation takes no lock; the first call constructs the instance, and that also scans for
        /// and queries the hardware.
        /// </summary>
        public static ZigBeeDevice GetInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new ZigBeeDevice();
            }

            return uniqueInstance;
        }
        #endregion

        public void ScanHIDDevice()
        {
            var vendors = HidDevice.Enumerate();  //枚举（直译过来为数也、计数）
            // Filters on fixed VID and PID values plus the manufacturer string, which is trimmed
            // and compared case-insensitively.
            var hollyvendor = from x in vendors where x.Vid == 8137 && x.Pid == 36867 && x.Manufacturer.Trim().Equals("Telveria", StringComparison.InvariantCultureIgnoreCase) select x;

            if (hollyvendor.Count() == 0)
            {
                // With no match, _Device keeps whatever it held before and only the flag is
                // cleared, with no change notification.
                _isEnabled = false;
                return;
            }

            _Device = new HidDevice(hollyvendor.First());
            Open(); //打开连接到设备的实例

            // Queries the device right after opening, so a scan blocks for one version exchange of
            // up to about a second.
            _IsNeedUpdate = IsNeedUpdateFirmware();

            _isEnabled = true; //使用使能的方式控制本地设备的初始化、释放
        }

        /// <summary>
        /// 获取主机版本
        /// </summary>
        public string GetWMDVersion()
        {
            string cmd = string.Format("RFD:900");
            // Waits up to 1000 ms or 10 consecutive empty polls, and returns the raw ASCII reply
            // including any terminator bytes.
            return SendCmd(cmd, 1000, 10);
        }

        /// <summary>
        /// 判断是否需要更新固件，返回true则说明需要更新
        /// </summary>
        public bool IsNeedUpdateFirmware()
        {
            string latestVersion = iProfile.GetValue("Version", "LatestVersion", WirelessMasterDriver.configPath);
            if (latestVersion.Equals(""))
                return false;

            // Parses the text after the last V, matched case-insensitively: "WMD V1.5" gives 1.5,
            // while "V1.2.3" fails TryParse and the method returns false.
            int index = latestVersion.ToUpper().LastIndexOf("V");
            //定位到版本号否则解析失败
            if (index < 0)
                return false;

            string parseVersion = latestVersion.Substring(index + 1);
            double latestVersionD;

            //如果是带点的版本号字符串则开起来无法解析
            if (!double.TryParse(parseVersion, out latestVersionD))
            {
                return false;
            }

            string deviceVersion = GetWMDVersion();
            index = deviceVersion.ToUpper().LastIndexOf("V");
            if (index < 0)
            {
                return false;
            }

            parseVersion = deviceVersion.Substring(index + 1);
            double deviceVersionD;
            //如果是带点的版本号字符串则开起来无法解析
            if (!double.TryParse(parseVersion, out deviceVersionD))
            {
                return false;
            }

            // An update is needed only when the latest version is strictly greater: 2.1 against
            // 2.0 gives true, and 2.0 against 2.0 gives false.
            if (latestVersionD <= deviceVersionD)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true when the device is already open; exceptions from opening are swallowed and
        /// reported as false.
        /// </summary>
        public bool Open()
        {
            if (_Device == null) return false;
            if (_Device.IsOpen) return true;

            try
            {
                _Device.Open();

                return true;
            }
            catch //设备失败则跳出
            { return false; }
        }

        public void Dispose()
        {
            Enabled = false;

            try
            {
                if ((_Device == null) || !_Device.IsOpen) return;
                _Device.Close();
            }
            catch { }
        }

        //等待一段时间
        public static void Sleep(int milliSeconds)
        {
            // Waits in 20 ms steps while pumping the message loop, so UI events can run during the
            // wait; Sleep(50) returns after about 60 ms.
            DateTime start = DateTime.Now;
            while (true)
            {
                Thread.Sleep(20);
                Application.DoEvents(); //处理所有尚未处理完的任务
                if ((DateTime.Now - start).TotalMilliseconds >= milliSeconds) break;
            }
        }

        private void Write(string command)
        {
            if ((_Device == null) || !_Device.IsOpen) return;

            if (!string.IsNullOrEmpty(command))
            {
                byte[] buffer = Encoding.ASCII.GetBytes(string.Format("{0}{1}", command, commandAppendix));
                // Clearing first keeps replies to earlier commands from being read as this
                // command's answer.
                _Device.ClearInputReports(); //在发送指令之前，先清除所有设备之前的应答数据
                _Device.Write(buffer);
            }
        }

        private List<byte> Read(int overTimeMillisecond, int tryCount)
        {
            List<byte> list = new List<byte>();
            if (_Device == null) return list;

            DateTime StartTime = DateTime.Now;
            int currTryCount = 0;
            // With tryCount 10, eleven consecutive empty polls end the loop, since the counter
            // must exceed 10. At about 60 ms each, that is roughly 660 ms, which stays below a
            // 1000 ms timeout.
            do
            {
                var ls = _Device.ReadInputReports();
                if (ls.Count > 0)
                {
                    foreach (var item in ls) list.AddRange(item.Data);
                    // Stops once any accumulated byte is 0, LF or CR; the terminator stays in the
                    // returned data.
                    if (list.Contains(0) || list.Contains(10) || list.Contains(13)) break;
                    // Any received report resets the counter, so only consecutive empty polls
                    // count toward tryCount.
                    currTryCount = 0;
                }
                else
                {
                    currTryCount++;
                }

                if ((DateTime.Now - StartTime).TotalMilliseconds > overTimeMillisecond) break;
                Sleep(readingTimeout);
            } while (currTryCount <= tryCount);

            return list;
        }

        public string SendCmd(string cmd, int overTimeMillisecond, int tryCount)
        {
            byte[] ret = SendTelegrams(cmd, overTimeMillisecond, tryCount);
            // An empty read decodes to an empty string.
            string result = Encoding.ASCII.GetString(ret);

            return result;
        }

        public byte[] SendTelegrams(string cmd, int overTimeMillisecond, int tryCount)
        {
            // Holding the lock across both the write and the read keeps another caller from
            // consuming this exchange's reply.
            lock (locker)
            {
                Open();

                Write(cmd);

                byte[] list = Read(overTimeMillisecond, tryCount).ToArray();
                return list;
            }
        }
    }
}
