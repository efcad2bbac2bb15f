/*
 * Finds the wireless master among Windows Plug and Play devices through WMI, and installs its
 * driver by running the bundled devcon executable through cmd.exe. GetWirelessMaster compares
 * WMD_DEVICE_ID against each PnP device ID; the static constructor may first replace that ID from
 * Version.ini. It then resolves the device's COM port name through GetMasterPort. InstallDriver
 * runs a fixed series of devcon commands, chooses each next step by searching the captured console
 * text for fixed English phrases, and reports every stage in the given text box.
 */
using System;
using ZigBeeDemo;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
namespace ZigBeeDemo
{
    public class WirelessMasterDriver
    {
        public static string configPath = Application.StartupPath + "\\WMDDriver\\Version.ini";
        public static string WMD_DEVICE_ID = "USB\\VID_FFFF&PID_0037";
        /// <summary>
        /// Runs once before the class is first used; an empty string from iProfile.GetValue keeps
        /// the built-in ID.
        /// </summary>
        static WirelessMasterDriver() 
        {
            string deviceId = iProfile.GetValue("Version", "DeviceID", configPath);
            if (deviceId != "") WMD_DEVICE_ID = deviceId;            
        }
        public string Name { get; set; }
        public string Port { get; set; }
        public bool IsUnknown { get; set; }
        public bool Online { get; set; }
        /// <summary>
        /// Returns the first PnP entity whose DeviceID contains WMD_DEVICE_ID, or null if none
        /// matches. The returned object is marked Online and flagged IsUnknown when its Status is
        /// non-empty and not OK. The USB controller pass above only writes the dependent device
        /// paths to the error log.
        /// </summary>
        public static WirelessMasterDriver GetWirelessMaster()
        {
            var dSearch = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");
            var nCollDev = dSearch.Get();
            if (nCollDev != null)
            {
                StringBuilder sbDevice = new StringBuilder();
                foreach (System.Management.ManagementObject oDevInfo in nCollDev)
                {
                    // Dependent holds a WMI object path; only the text between its first and
                    // second '=' is kept.
                    var dDependent = (oDevInfo["Dependent"] as string).Split('=')[1];
                    sbDevice.AppendLine(dDependent);
                }
                ErrorLog.Exception(new Exception(sbDevice.ToString()));
            }
            var nSearch = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity");
            var nColl = nSearch.Get();
            var nVal = new StringBuilder();
            foreach (System.Management.ManagementObject oInfo in nColl)
            {
                if (oInfo.Properties["DeviceID"] != null)
                {
                    var dVal = oInfo.Properties["DeviceID"].Value.ToString();
                    nVal.AppendLine(dVal);
                    if (dVal.Contains(WMD_DEVICE_ID))
                    {
                        var wmdDriver = new WirelessMasterDriver();
                        wmdDriver.Online = true;
                        // A null Status counts like OK, so only an explicit other status marks the
                        // device unknown.
                        string status = oInfo.Properties["Status"].Value == null ? "":oInfo.Properties["Status"].Value.ToString();
                        if (!string.IsNullOrEmpty(status) && status != "OK")
                        {
                            wmdDriver.IsUnknown = true;
                        }
                        wmdDriver.Name = oInfo.Properties["Name"].Value.ToString();
                        wmdDriver.Port = GetMasterPort(wmdDriver.Name);
                        return wmdDriver;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Steps: hwids finds the device; if none is found it rescans and searches again, stopping
        /// if still none. Output it does not recognise stops with a file-not-found message. Then
        /// driverfiles checks for an installed driver; if none, update runs with the bundled INF.
        /// </summary>
        public static void InstallDriver(System.Windows.Forms.TextBox textBoxMessage)
        {
            // Quoting keeps spaces in the startup path from splitting arguments on the cmd.exe
            // command line.
            string devconPath = "\"" + GetDevconPath() + "\"";
            string driverFilePath = "\"" + GetDriverFilePath() + "\"";
            string deviceHwid = "\"" + GetDeviceHardwareID() + "\"";
            textBoxMessage.Text = "";

            string arguments = "hwids";
            string cmdHwids = devconPath + " " + arguments + " " + deviceHwid;
            textBoxMessage.Text = Properties.Resources.InstallDriver_SearchingID+"\r\n";
            string hSearchResult = ExecuteCommand(cmdHwids);
            if (hSearchResult.Contains("No matching devices found."))
            {
                arguments = "rescan";
                string cmdRescan = devconPath + " " + arguments + " " + deviceHwid;
                textBoxMessage.Text += Properties.Resources.InstallDriver_NoDeviceFound+"\r\n"+Properties.Resources.InstallDriver_ScanHardware+"\r\n";
                hSearchResult = ExecuteCommand(cmdRescan);
                // If the rescan output lacks this phrase, the code goes on to the driver check
                // without searching again.
                if (hSearchResult.Contains("Scanning completed."))
                {
                    textBoxMessage.Text += Properties.Resources.InstallDriver_ScanComplete + "\r\n";
                    hSearchResult = ExecuteCommand(cmdHwids);
                    if (hSearchResult.Contains("No matching devices found."))
                    {
                        textBoxMessage.Text += Properties.Resources.InstallDriver_PlugIntoComputer;
                        return;
                    }
                }
            }
            else if (hSearchResult.Contains("matching device(s) found"))
            {
                textBoxMessage.Text += Properties.Resources.InstallDriver_OneDeviceFound + "\r\n";
            }
            else
            {
                textBoxMessage.Text += Properties.Resources.InstallDriver_FileNotFound + "\r\n";
                return;
            }

            arguments = "driverfiles";
            string cmdSearchDriver = devconPath + " " + arguments + " " + deviceHwid;
            textBoxMessage.Text += Properties.Resources.InstallDriver_SearchDriverFiles + "\r\n";
            hSearchResult = ExecuteCommand(cmdSearchDriver);
            if (hSearchResult.Contains("Driver installed from"))
            {
                textBoxMessage.Text += Properties.Resources.InstallDriver_InstalledAlready;
            }
            else
            {
                textBoxMessage.Text += Properties.Resources.InstallDriver_NoDeviceFound+"\r\n";
                // Besides updating with the INF, -r asks devcon to reboot only if the update needs
                // it.
                arguments = "-r update";
                string cmdUpdate = devconPath + " " + arguments + " " + driverFilePath + " " + deviceHwid;
                textBoxMessage.Text += Properties.Resources.InstallDriver_Installing + "\r\n";
                hSearchResult = ExecuteCommand(cmdUpdate);
                if (hSearchResult.Contains("Drivers updated successfully."))
                {
                    textBoxMessage.Text += Properties.Resources.InstallDriver_InstallSuccessfully + "\r\n";
                }
                else
                {
                    // When the update output lacks the success phrase, a second driverfiles query
                    // decides between success and failure.
                    arguments = "driverfiles";
                    cmdSearchDriver = devconPath + " " + arguments + " " + deviceHwid;
                    hSearchResult = ExecuteCommand(cmdSearchDriver);
                    if (hSearchResult.Contains("Driver installed from"))
                    {
                        textBoxMessage.Text += Properties.Resources.InstallDriver_InstallSuccessfully + "\r\n";
                    }
                    else
                    {
                        textBoxMessage.Text += Properties.Resources.InstallDriver_InstallFailed;
                        var os = Environment.OSVersion;
                        var pid = os.Platform;
                        var major = os.Version.Major;
                        var minor = os.Version.Minor;
                        // Only when Windows reports version 6.2 is the user offered the bundled
                        // instruction PDF after a failed install.
                        if (pid == PlatformID.Win32NT && major == 6 && minor == 2)
                        {
                            if (System.Windows.Forms.MessageBox.Show(Properties.Resources.InstallDriver_DisableDriverSignature, Properties.Resources.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                string msdnUrl = "Instruction for installing WMD Driver.pdf";
                                System.Diagnostics.Process.Start(string.Format("{0}\\WMDDriver\\{1}", Application.StartupPath, msdnUrl));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Pairs the two queries by position: finds the index whose Win32_SerialPort Name equals
        /// the device name, then returns the Win32_SerialPortConfiguration Name at that index. This
        /// relies on both queries listing ports in the same order. Returns an empty string when no
        /// name matches or the list lengths differ.
        /// </summary>
        private static string GetMasterPort(string name) {
            List<string> listName = MulGetHardwareInfo(HardwareEnum.Win32_SerialPort, "Name");
            int idx = -1;
            for (int i = 0; i < listName.Count; i++) {
                if (listName[i].Equals(name))
                {
                    idx = i;
                    break;
                }
            }
            if (idx < 0) return "";
            var configurationNames = MulGetHardwareInfo(HardwareEnum.Win32_SerialPortConfiguration, "Name");
            if (!(configurationNames.Count == listName.Count)) return "";
            return configurationNames[idx];
        }
        #region Install 
        private static string GetDriverFilePath()
        {
            return Application.StartupPath + "/WMDDriver/WMDDriver.inf";
        }

        /// <summary>
        /// Chooses the 32-bit or 64-bit devcon under WMDDriver from the processor address width;
        /// any other value shows a message and returns an empty path.
        /// </summary>
        private static string GetDevconPath()
        {
            string devconPath = string.Empty;
            string addressWidth = GetAddressWidth();
            switch (addressWidth)
            {
                case "32":
                    devconPath = Application.StartupPath + "/WMDDriver/i386/devcon32";
                    break;
                case "64":
                    devconPath = Application.StartupPath + "/WMDDriver/x64/devconX64";
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.InstallDriver_FailGetAddress);
                    break;
            }
            return devconPath;
        }
        /// <summary>
        /// 获取操作系统字长
        /// </summary>
        private static string GetAddressWidth()
        {
            // With several processors the last one's AddressWidth is kept; with none, null is
            // returned and GetDevconPath takes its default branch.
            System.Management.ConnectionOptions oConn = new System.Management.ConnectionOptions();
            System.Management.ManagementScope oMs = new System.Management.ManagementScope("\\\\localhost", oConn);
            System.Management.ObjectQuery oQuery = new System.Management.ObjectQuery("select AddressWidth from Win32_Processor");
            System.Management.ManagementObjectSearcher oSearcher = new System.Management.ManagementObjectSearcher(oMs, oQuery);
            System.Management.ManagementObjectCollection oReturnCollection = oSearcher.Get();
            string addressWidth = null;
            foreach (System.Management.ManagementObject oReturn in oReturnCollection)
            {
                addressWidth = oReturn["AddressWidth"].ToString();
            }
            return addressWidth;
        }
        /// <summary>
        /// Fixed ID that includes the revision and does not follow WMD_DEVICE_ID from Version.ini.
        /// </summary>
        private static string GetDeviceHardwareID()
        {
            return "USB\\VID_FFFF&PID_0037&REV_0000";
        }
        /// <summary>
        /// Member names are used verbatim as WMI class names in MulGetHardwareInfo's query.
        /// </summary>
        public enum HardwareEnum
        {
            Win32_SerialPort, //串口设备
            Win32_SerialPortConfiguration, //串口配置
            Win32_SerialPortSetting, //串口设置
        }
        /// <summary>
        /// Collects the propKey value of each instance of the WMI class named by hardType, in the
        /// order WMI returns them, which GetMasterPort's index pairing depends on.
        /// </summary>
        private static List<string> MulGetHardwareInfo(HardwareEnum hardType, string propKey)
        {
            List<string> strs = new List<string>();
            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("select * from " + hardType);
            System.Management.ManagementObjectCollection collection = searcher.Get();
            foreach (var mo in collection)
            {
                if (mo.Properties[propKey] != null)
                {
                    strs.Add(mo.Properties[propKey].Value.ToString());
                }
            }
            return strs;
        }

        /// <summary>
        /// Starts a hidden cmd.exe, types the command and then exit on its input, waits for the
        /// shell to end, and returns all it printed. That output includes cmd's own banner and
        /// prompt lines, which InstallDriver's phrase searches run over too.
        /// </summary>
        private static string ExecuteCommand(string command)
        {
            System.Diagnostics.Process pp = new System.Diagnostics.Process();
            pp.StartInfo.FileName = "cmd.exe";
            pp.StartInfo.CreateNoWindow = true;
            pp.StartInfo.UseShellExecute = false;

            pp.StartInfo.RedirectStandardInput = true;
            pp.StartInfo.RedirectStandardOutput = true;
            pp.Start();

            pp.StandardInput.WriteLine(command);

            // Without exit the shell would keep waiting for input and WaitForExit would not
            // return.
            pp.StandardInput.WriteLine("exit");

            pp.WaitForExit();

            string strRst = pp.StandardOutput.ReadToEnd();

            pp.Close();

            return strRst;
        }
        #endregion Install
    }
}
