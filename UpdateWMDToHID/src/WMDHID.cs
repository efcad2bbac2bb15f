/*
 * Drives one wireless module through a HID device with ASCII commands. Write sends a
 * NUL-terminated command, Read gathers input reports until a NUL, LF or CR byte or a time limit,
 * and SendCmd pairs them with retries. The other methods build RFD or MAC-addressed commands on
 * SendCmd and judge replies by marker text or colon-separated fields. The constructor already
 * queries the device version, so creating an instance talks to the device and can block for
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selbera.HID;
using System.Threading;
using System.Windows.Forms;

namespace UpdateWMDToHID
{
    public class WMDHID : IDisposable
    {
        bool _IsNeedUpdate = false;
        public bool IsNeedUpdate
        {
            get
            {
                return _IsNeedUpdate;
            }
            private set
            {
                _IsNeedUpdate = value;
            }
        }

        HidDevice _Device = null;

        public HidDevice Device { get { return _Device; } set { _Device = value; } }

        public WMDHID(HidDevice hidDevice)
        {
            Device = hidDevice;
            // Computed once here; setting Device later does not refresh it.
            _IsNeedUpdate = IsNeedUpdateFirmware();
        }

        /// <summary>
        /// An already open device counts as success, and an exception from Open becomes false.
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
            catch (Exception ex)
            {
                return false;
            }
        }

        public void Dispose()
        {
            try
            {
                if (_Device == null || !_Device.IsOpen) return;
                _Device.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sleeps in 20 ms steps and calls DoEvents between them so the UI keeps processing
        /// messages; the wait rounds up to whole steps, so Sleep(50) takes about 60 ms.
        /// </summary>
        public static void Sleep(int milliSeconds)
        {
            DateTime st = DateTime.Now;
            while (true)
            {
                System.Threading.Thread.Sleep(20);
                Application.DoEvents();
                if ((DateTime.Now - st).TotalMilliseconds >= milliSeconds) break;
            }
        }

        /// <summary>
        /// Pending input reports are cleared first so the following Read only sees data that came
        /// after this command.
        /// </summary>
        private void Write(string command)
        {
            if (_Device == null || !_Device.IsOpen) return;
            if (!string.IsNullOrEmpty(command))
            {
                byte[] sd = System.Text.Encoding.ASCII.GetBytes(string.Format("{0}\0", command));
                _Device.ClearInputReports();
                _Device.Write(sd);
            }
        }

        /// <summary>
        /// Each poll waits Sleep(50) and appends all report data. The loop ends when the collected
        /// bytes contain 0, 10 or 13, when overTimeMillisecond has passed, or after tryCount + 1
        /// empty polls in a row, a poll with data resetting that count. With 1000 and 20, 21 empty
        /// polls take over a second, so the time limit comes first.
        /// </summary>
        private List<byte> Read(int overTimeMillisecond, int tryCount)
        {
            List<byte> byteList = new List<byte>();
            if (_Device == null) return byteList;
            DateTime st = DateTime.Now;
            TimeSpan ts = new TimeSpan();
            int readNoDataCount = 0;
            do
            {
                Sleep(50);
                List<HidReport> reports = _Device.ReadInputReports();
                if (reports.Count > 0)
                {
                    foreach (HidReport report in reports)
                    {
                        byteList.AddRange(report.Data);
                    }
                    if (byteList.Contains((byte)0) || byteList.Contains((byte)10) || byteList.Contains((byte)13)) { break; }
                    readNoDataCount = 0;
                }
                else
                {
                    readNoDataCount++;
                }
                ts = DateTime.Now - st;
                if (ts.TotalMilliseconds > overTimeMillisecond) { break; }
            } while (readNoDataCount <= tryCount);

            return byteList;
        }

        /// <summary>
        /// Sends and reads again while the reply is empty, at most four times: cmdCount is 4 after
        /// the fourth try and &gt; 3 ends the loop. With a 1000 ms read limit, a silent device
        /// costs about four seconds.
        /// </summary>
        public string SendCmd(string cmd, int delayTimeMillisecond, int overTimeMillisecond, int tryCount)
        {
            this.Open();
            string resMsg = string.Empty;
            int cmdCount = 0;
            do
            {
                this.Write(cmd);
                Sleep(delayTimeMillisecond);
                byte[] rec = this.Read(overTimeMillisecond, tryCount).ToArray();
                resMsg = System.Text.Encoding.ASCII.GetString(rec);
                cmdCount++;
                if (cmdCount > 3)
                {
                    break;
                }
            }
            while (string.IsNullOrEmpty(resMsg));

            return resMsg;
        }

        public string SendCmd(string cmd, int overTimeMillisecond, int tryCount)
        {
            return this.SendCmd(cmd, 50, overTimeMillisecond, tryCount);
        }

        /// <summary>
        /// Takes the value FileManager reads for Version/LatestVersion from HIDFirmware\Version.ini
        /// in the application folder, and the GetWMDVersion reply. It cuts each after its last V in
        /// any case and parses the rest as double. An empty file value, no V or unparsable text
        /// gives false; true needs the file number to be strictly greater, e.g. V2.1 against V2.0.
        /// </summary>
        private bool IsNeedUpdateFirmware()
        {
            string filePath = string.Format("{0}\\HIDFirmware\\Version.ini", System.AppDomain.CurrentDomain.BaseDirectory);
            string ver = FileManager.GetValue("Version", "LatestVersion", filePath);
            if (ver.Equals("")) return false;
            int ixV = ver.ToUpper().LastIndexOf("V");
            if (ixV < 0) return false;
            string strVersion = ver.Substring(ixV + 1);
            double fileVersion;
            if (!double.TryParse(strVersion, out fileVersion))
            {
                return false;
            }
            string wmdVersion = this.GetWMDVersion();
            ixV = wmdVersion.ToUpper().LastIndexOf("V");
            if (ixV < 0)
            {
                return false;
            }
            strVersion = wmdVersion.Substring(ixV + 1);
            double wmdDVersion;
            if (!double.TryParse(strVersion, out wmdDVersion))
            {
                return false;
            }
            if (fileVersion <= wmdDVersion)
            {
                return false;
            }
            return true;
        }

        public string GetWMDVersion()
        {

            string cmd = string.Format("RFD:900");
            return this.SendCmd(cmd, 1000, 20);
        }

        public bool SetWMDToDisk()
        {
            string cmd = string.Format("RFD:999");
            string resMsg = this.SendCmd(cmd, 1000, 20);
            return resMsg.Contains("OK");
        }

        /// <summary>
        /// CR LF and NUL are removed before splitting on colons, so a reply a:b:c:d:12 gives 12.
        /// Fewer than five fields leave -1, but a non-numeric fifth field gives 0, since
        /// int.TryParse writes 0 on failure.
        /// </summary>
        public int ReadChannel()
        {
            int channel = -1;
            string msg = this.SendCmd("RFD:008", 1000, 20);
            string[] content = msg.Replace("\r\n", string.Empty).Replace("\0", "").Split(new char[] { ':' });
            if (content.Length >= 5)
                int.TryParse(content[4], out channel);
            return channel;
        }

        /// <summary>
        /// The channel gets two digits, so 5 becomes RFD:001:05:1. After :OK, RFD:010 is repeated
        /// until a reply contains JOINED. The 8 second limit is checked only after each reply, so
        /// the method can run well past 8 seconds.
        /// </summary>
        public bool SetChannel(int channel)
        {
            string msg = this.SendCmd(string.Format("RFD:001:{0:00}:1", channel), 1000, 20);
            if (msg.Contains(":OK"))
            {
                DateTime st = DateTime.Now;
                while (true)
                {
                    msg = this.SendCmd(string.Format("RFD:010", channel), 1000, 20);
                    if (msg.Contains("JOINED")) return true;
                    if ((DateTime.Now - st).TotalSeconds > 8) return false;
                }
            }
            return false;
        }

        /// <summary>
        /// IsChannelConflict sends the same RFD:010 query and only looks for another marker; each
        /// call queries the device anew.
        /// </summary>
        public bool ReadNetJoined()
        {
            string msg = this.SendCmd("RFD:010", 1000, 20);
            return msg.Contains("JOINED");
        }

        public bool IsChannelConflict()
        {
            string msg = this.SendCmd("RFD:010", 1000, 20);
            return msg.Contains("PANID_CONFLICK");
        }

        public bool SetShortAddress()
        {
            string msg = this.SendCmd("RFD:006:1", 1000, 20);
            return msg.Contains("OK");
        }

        /// <summary>
        /// Line breaks become | before splitting, so a reply A CR LF B CR LF becomes A|B| and
        /// splits into A, B and an empty last entry.
        /// </summary>
        public string[] GetMeters()
        {
            string msg = this.SendCmd("RFD:004", 50, 1000, 20);
            msg = msg.Replace(" ", "").Replace("\0", "").Replace("\r\n", "|").Replace("\n", "|");
            return msg.Split(new char[] { '|' });
        }

        /// <summary>
        /// Only the MAC goes into the command, with 255 as address. The reply needs exactly five
        /// colon fields after spaces and NUL are removed, plus the MAC:Address:F:MRFDB: marker. A
        /// trailing CR or LF on the fifth field still parses, since int.TryParse allows trailing
        /// white space. On failure the out value stays 0.
        /// </summary>
        internal bool ReadWirelessSignalStrength(UC_HID module, out int wirelessSignalStrength)
        {
            wirelessSignalStrength = 0;
            string reply = this.SendCmd(string.Format("{0}:255:R:MRFDB:", module.MAC, module.Address), 2000, 40);
            string[] msg = reply.Replace(" ", "").Replace("\0", "").Split(new char[] { ':' });
            if (msg.Length != 5) return false;
            if (!reply.Contains(string.Format("{0}:{1}:F:MRFDB:", module.MAC, module.Address))) return false;
            int signalStrenth = 0;
            if (!int.TryParse(msg[4], out signalStrenth)) return false;
            wirelessSignalStrength = signalStrenth;
            return true;
        }

        /// <summary>
        /// Needs exactly six fields and the MAC:Address:F:OTEMP marker; the fifth field is returned
        /// unparsed.
        /// </summary>
        internal bool ReadTemperature(UC_HID module, out string temperature)
        {
            temperature = string.Empty;
            string reply = this.SendCmd(string.Format("{0}:255:R:OTEMP:0", module.MAC), 2000, 40);
            string[] msg = reply.Replace(" ", "").Replace("\0", "").Split(new char[] { ':' });
            if (msg.Length != 6) return false;
            if (!reply.Contains(string.Format("{0}:{1}:F:OTEMP", module.MAC, module.Address))) return false;
            temperature = msg[4];
            return true;
        }

        /// <summary>
        /// The fifth field is the value and the sixth the unit; both must be non-empty, e.g. 12 and
        /// U give "12 U".
        /// </summary>
        internal bool ReadPressure(UC_HID module, out string pressure)
        {
            pressure = string.Empty;
            string reply = this.SendCmd(string.Format("{0}:255:R:MRMD:", module.MAC), 2000, 40);
            string[] msg = reply.Replace(" ", "").Replace("\0", "").Split(new char[] { ':' });
            if (msg.Length != 6) return false;
            if (!reply.Contains(string.Format("{0}:{1}:F:MRMD:", module.MAC, module.Address))) return false;
            string value = msg[4];
            string unit = msg[5];
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(unit)) return false;
            pressure = string.Format("{0} {1}", value, unit);
            return true;
        }
    }
}
