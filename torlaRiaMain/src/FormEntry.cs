/*
 * Runs the application's main window and the INI profile access it relies on. The constructor
 * fills in default USB identifiers and shows the version. The menu handlers open dialogs and
 * folders, open the help PDF, zip the error logs, and refresh and launch the external updater. The
 * ribbon button and the scan menu item both call ScanInstrument, which reads serial settings from
 * the profile into the instrument box and then scans. Closing releases the box, clears the
 * temporary resource folder and ends the process, unless the user is closing while an updater
 * process is running. iProfile wraps the kernel32 INI functions and is how this form reads and
 * writes every profile value.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Management;
using torlaRia.Main.Resource;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using SystemEx.ICEZipLib;
using System.Text;
using LanguageSelect;
using Selbera.Drivers.DriverInstaller;
using ZigBeeDemo;
namespace torlaRia.Main {
    public partial class FormEntry : Form {
        /// <summary>
        /// Raised by Reboot with this form as the argument; the subscriber decides what a reboot
        /// actually does.
        /// </summary>
        public delegate void RebootSystemDelegate(Form mainForm);
        public event RebootSystemDelegate RebootSystem;

        /// <summary>
        /// Reboot sets this to true before raising the event, so listeners can tell a reboot from a
        /// normal exit; nothing in this class sets it back to false.
        /// </summary>
        public bool IsReboot { get; set; }

        #region Method
        /// <summary>
        /// InitializeComponent must run first so that the controls exist before the profile-driven
        /// adjustments below are applied.
        /// </summary>
        public FormEntry() {
            InitializeComponent();
            instrumentBox.EnumAvailableInstrumentOnly = true;
            if (!SoftwareLangService.IsMultiLangsSupport) {
                this.menuLanguage.Visible = false;
            }
            // GetValue returns an empty string when the key or the file is missing, so these
            // checks write the default vendor and product IDs only when the keys are absent;
            // existing values are left untouched.
            if (string.IsNullOrEmpty(iProfile.GetValue("Instrument", "USBVID", GlobalParameters.ProfileFilePath))) {
                iProfile.SetValue("Instrument", "USBVID", "2E19", GlobalParameters.ProfileFilePath);
            }
            if (string.IsNullOrEmpty(iProfile.GetValue("Instrument", "USBPID", GlobalParameters.ProfileFilePath))) {
                iProfile.SetValue("Instrument", "USBPID", "02F8", GlobalParameters.ProfileFilePath);
            }
            lblVersion.Text = iResource.GetString("Version") + ":" + GlobalParameters.SoftVersion;
            // An exact, case-sensitive match on "ADT" picks the submenu label; any other value,
            // including "adt", gets the other label.
            aPC2ToolStripMenuItem.Text = GlobalParameters.SoftwareAppType.Equals("ADT") ? "Telveria761A" : "ConST811A";
        }


        private void menuScan_Click(object sender, EventArgs e) {
            ScanInstrument();

        }

        private void menuSerialPort_Click(object sender, EventArgs e) {
            FormSerialport serialPort = new FormSerialport();
            serialPort.ShowDialog();
        }
        private void menuAbout_Click(object sender, EventArgs e) {
            new AboutProduct().ShowDialog();
        }

        private void menuExit_Click(object sender, EventArgs e) {
            this.Close();
        }
        /// <summary>
        /// ShowLanguageDialog returns true only when the language changed. The app then starts a
        /// new copy of its own executable and kills the current one, so the new culture loads from
        /// scratch. Kill bypasses FormClosing, so the closing cleanup does not run on this path.
        /// </summary>
        private void menuLanguageSelected_Click(object sender, EventArgs e) {
            bool isChanged = SoftwareLangService.ShowLanguageDialog();
            if (isChanged) {
                this.Activate();
                Process.Start(System.Windows.Forms.Application.ExecutablePath);//重新运行
                Process.GetCurrentProcess().Kill();//结束本身进程
            }
        }
        private void menuLanguage_DropDownOpening(object sender, EventArgs e) {

        }
        /// <summary>
        /// The templates folder is chosen by culture: a Culture of en-US gives
        /// &lt;startup&gt;\en-US\Templates. When the folder is absent, the click does nothing and
        /// shows no message.
        /// </summary>
        private void menuOpenRoot_Click(object sender, EventArgs e) {
            string cultureName = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            string directory = string.Format("{0}\\{1}\\Templates", Application.StartupPath, cultureName);
            if (Directory.Exists(directory)) {
                Process.Start("explorer.exe", directory);
            }
        }

        private void menuCertificate_Click(object sender, EventArgs e) {
            FormCertifiicate certificate = new FormCertifiicate();
            certificate.ShowDialog();
        }

        private void menuErrorlog_Click(object sender, EventArgs e) {
            // The save dialog appears only if the Logs folder exists under the roaming app-data
            // path; otherwise the click has no effect.
            string logDirPath = GlobalParameters.SoftwareAppDataRoamingDirectoryPath + "\\Logs";
            if (Directory.Exists(logDirPath)) {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                dialog.Filter = "ZIP|*.zip";
                // The suggested name ends in an eight-digit year-month-day stamp, and the ZIP
                // filter supplies the extension.
                dialog.FileName = string.Format("Telveria_Land_ErrorLog_{0}", DateTime.Now.ToString("yyyyMMdd"));
                if (dialog.ShowDialog() == DialogResult.OK) {
                    try {

                        string versionText = "Version:" + GlobalParameters.SoftVersion;
                        LogWrapper.Info(versionText);

                        ZipHelper zipHelper = new ZipHelper();
                        zipHelper.Compress(dialog.FileName, "123", logDirPath);
                        // Takes the folder part of the chosen path, up to the last backslash, and
                        // opens it in Explorer after compressing. Any failure while zipping or
                        // opening is only logged, and the user sees nothing.
                        string explorerDirectory = dialog.FileName.Substring(0, dialog.FileName.LastIndexOf("\\"));
                        if (Directory.Exists(explorerDirectory)) {
                            System.Diagnostics.Process.Start("explorer.exe", explorerDirectory);
                        }
                    } catch (Exception ex) {
                        LogWrapper.Exception(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Any chosen .xls or .pdf is copied under the fixed name BREAtherValve.xls in the custom
        /// directory. The directory is created on first use, and an earlier import is deleted
        /// first, because File.Copy without overwrite throws when the target exists.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                OpenFileDialog openfileDig = new OpenFileDialog();
                openfileDig.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                if (openfileDig.ShowDialog() == DialogResult.OK) {
                    if (!Directory.Exists(GlobalParameters.APC2CustomDictionaryName)) {
                        Directory.CreateDirectory(GlobalParameters.APC2CustomDictionaryName);
                    }
                    string destfile = GlobalParameters.APC2CustomDictionaryName + "\\" + "BREAtherValve.xls";
                    if (File.Exists(destfile)) {
                        File.Delete(destfile);
                    }
                    // Delete is enabled before the copy runs, so it is already enabled if the copy
                    // then throws.
                    deleteToolStripMenuItem.Enabled = true;
                    File.Copy(openfileDig.FileName, destfile);
                    MessageBox.Show(iResource.GetString("ImportSuccessful"), iResource.GetString("ExportAll_Information"));
                }
            } catch (Exception ex) {
                LogWrapper.Exception(ex);
                MessageBox.Show(iResource.GetString("ImportFailed"), iResource.GetString("ExportAll_Information"));
            }

        }

        /// <summary>
        /// A missing file still reports success, because only an exception from File.Delete leads
        /// to the failure message. Delete is disabled only after the message box closes.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                string destfile = GlobalParameters.APC2CustomDictionaryName + "\\" + "BREAtherValve.xls";
                if (File.Exists(destfile)) {
                    File.Delete(destfile);
                }
                MessageBox.Show(iResource.GetString("DeleteSuccess"), iResource.GetString("ExportAll_Information"));
                deleteToolStripMenuItem.Enabled = false;
            } catch (Exception ex) {
                LogWrapper.Exception(ex);
                MessageBox.Show(iResource.GetString("DeleteFailed"), iResource.GetString("ExportAll_Information"));
            }
        }

        /// <summary>
        /// The manual is picked by culture: with Culture de-DE, the PDF under
        /// &lt;startup&gt;\Documents whose name ends in _de-DE.pdf is opened with its associated
        /// viewer. If the culture is empty or the file is missing, nothing happens.
        /// </summary>
        private void helpDocumentToolStripMenuItem_Click(object sender, EventArgs e) {
            string cultureName = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            if (!string.IsNullOrEmpty(cultureName)) {
                string helpDocumentPath = string.Format("{0}\\Documents\\Telveria Land Manual_{1}.pdf", Application.StartupPath, cultureName);
                if (File.Exists(helpDocumentPath)) {
                    try {
                        Process.Start(helpDocumentPath);
                    } catch (Exception ex) {
                        LogWrapper.Exception(ex);
                    }
                }
            }
        }


        /// <summary>
        /// Works in two phases: it first refreshes the updater copy in roaming app-data from the
        /// bundled LiveUpdater folder, then launches the updater. An error in the first phase is
        /// logged, and the second phase still runs.
        /// </summary>
        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                if (Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\LiveUpdater")) {
                    if (!File.Exists(string.Format("{0}\\LiveUpdater.exe", GlobalParameters.SoftwareAppDataRoamingDirectoryPath))) {
                        FileCover.SetUpdateFile(System.Windows.Forms.Application.StartupPath + "\\LiveUpdater", GlobalParameters.SoftwareAppDataRoamingDirectoryPath);
                    } else {
                        Version liveUpdaterVersion = GetVersionFromFile(string.Format("{0}\\LiveUpdater\\LiveUpdater.exe", Application.StartupPath));
                        Version appdataLiveUpdaterVersion = GetVersionFromFile(string.Format("{0}\\LiveUpdater.exe", GlobalParameters.SoftwareAppDataRoamingDirectoryPath));
                        if (liveUpdaterVersion.Major > appdataLiveUpdaterVersion.Major || (liveUpdaterVersion.Major == appdataLiveUpdaterVersion.Major && liveUpdaterVersion.Minor > appdataLiveUpdaterVersion.Minor) ||
                               (liveUpdaterVersion.Major == appdataLiveUpdaterVersion.Major && liveUpdaterVersion.Minor == appdataLiveUpdaterVersion.Minor && liveUpdaterVersion.Build > appdataLiveUpdaterVersion.Build)) {
                            FileCover.SetUpdateFile(System.Windows.Forms.Application.StartupPath + "\\LiveUpdater", GlobalParameters.SoftwareAppDataRoamingDirectoryPath);
                        }
                    }
                }
            } catch (Exception ex) {
                LogWrapper.Exception(ex);
            }
            try {
                string liveUpdaterFilePath = string.Format("{0}\\LiveUpdater.exe", GlobalParameters.SoftwareAppDataRoamingDirectoryPath);
                // Prefers the app-data copy and falls back to an executable directly in the
                // startup folder.
                if (!System.IO.File.Exists(liveUpdaterFilePath)) {
                    liveUpdaterFilePath = string.Format("{0}\\LiveUpdater.exe", System.Windows.Forms.Application.StartupPath);
                }
                if (File.Exists(liveUpdaterFilePath)) {
                    Process curLandPath = System.Diagnostics.Process.GetCurrentProcess();
                    string softwareName = GlobalParameters.AssemblyTitle;
                    string softwareCopyright = GlobalParameters.AssemblyCopyright;
                    string softwareCompany = GlobalParameters.AssemblyCompany;
                    string softwareVersion = GlobalParameters.SoftVersion + ".0";
                    string softwareCoverPath = System.Windows.Forms.Application.StartupPath;
                    // Both update URLs come from the INI file at <startup>\Version, not from the
                    // main profile.
                    string updateZipUrl = iProfile.GetValue("Update", "UpdateZipURL", System.Windows.Forms.Application.StartupPath + @"\Version");
                    string updateIniUrl = iProfile.GetValue("Update", "INIURL", System.Windows.Forms.Application.StartupPath + @"\Version");
                    List<string> argsCollection = new List<string>();
                    argsCollection.Add(string.Format("SoftWarePID={0}", curLandPath.Id.ToString()));
                    argsCollection.Add(string.Format("SoftWareFileName={0}", curLandPath.MainModule.FileName));
                    argsCollection.Add(string.Format("SoftWareName={0}", softwareName));
                    argsCollection.Add(string.Format("SoftWareVersion={0}", softwareVersion));
                    argsCollection.Add(string.Format("SoftWareUpdatePackURL={0}", updateZipUrl));
                    argsCollection.Add(string.Format("SoftWareUpdateINIURL={0}", updateIniUrl));
                    argsCollection.Add(string.Format("SoftWareCulture={0}", System.Threading.Thread.CurrentThread.CurrentUICulture));
                    argsCollection.Add(string.Format("SoftWareCoverPath={0}", softwareCoverPath));
                    argsCollection.Add(string.Format("SoftWareCompany={0}", softwareCompany));
                    string args = string.Empty;
                    // Joins the key=value pairs with '&', encodes them in the system's default
                    // ANSI code page, then Base64-encodes the bytes. The updater therefore gets
                    // one argument with no spaces or quotes to escape. For example,
                    // "SoftWarePID=1234&SoftWareFileName=…" becomes a single Base64 token.
                    args = string.Join("&", argsCollection.ToArray());
                    byte[] btArgs = Encoding.Default.GetBytes(args);
                    args = Convert.ToBase64String(btArgs);
                    System.Diagnostics.ProcessStartInfo processStart = new System.Diagnostics.ProcessStartInfo();
                    processStart.FileName = liveUpdaterFilePath;
                    processStart.Arguments = args;
                    System.Diagnostics.Process.Start(processStart);
                } else {
                    MessageBox.Show(iResource.GetString("Update_Software_Not_Exist"), iResource.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            } catch (System.ComponentModel.Win32Exception ex) {
                LogWrapper.Exception(ex);
            } catch (Exception e1) {
                MessageBox.Show(e1.Message + "\r\n" + e1.StackTrace);
            }
        }
        #endregion
        /// <summary>
        /// Runs for every close reason. The instrument box is closed and the temporary folder
        /// deleted before the updater check, so they are released even when the close is then
        /// cancelled. The finally block kills the process whenever the close is not cancelled,
        /// including after an exception.
        /// </summary>
        private void FormEntry_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                this.instrumentBox.aClose();
                Instrument.T01DataLoggingCore.DeleteTemporaryResourceFolder();
                if (e.CloseReason == CloseReason.UserClosing) {
                    Process[] liveuplater = Process.GetProcessesByName("LiveUpdater");

                    if (liveuplater.Length != 0) {
                        MessageBox.Show(iResource.GetString("Exit_Software_With_Updater_Running"), iResource.GetString("Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }
                }

            } catch (Exception ex) {
                LogWrapper.Exception(ex);
            } finally {
                if (!e.Cancel) {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }
        private void btnScan_Click(object sender, EventArgs e) {
            ScanInstrument();

        }
        #region reboot
        /// <summary>
        /// With no subscriber, only the flag changes.
        /// </summary>
        public void Reboot() {
            IsReboot = true;
            if (RebootSystem != null) {
                RebootSystem(this);
            }
        }
        #endregion region
        #region Private Function

        /// <summary>
        /// Parses FileVersionInfo.FileVersion into a Version. A file without a version resource
        /// gives a null string, and new Version then throws; the caller's try block logs that.
        /// </summary>
        Version GetVersionFromFile(string filePath) {
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(filePath);
            Version fileVersion = new Version(info.FileVersion);
            return fileVersion;
        }

        /// <summary>
        /// Disables the ribbon and hides the box while the scan runs on the UI thread. The finally
        /// block restores both and the cursor whether or not the scan throws.
        /// </summary>
        private void ScanInstrument() {
            try {
                this.Cursor = Cursors.WaitCursor;
                tabPanelEntry.Enabled = false;
                instrumentBox.Visible = false;
                int baudrate = 0;
                // Parsed with NumberStyles.Any under the zh-CHS culture; a missing or non-numeric
                // value falls back to 9600. For example, "19200" gives 19200 and "" gives 9600.
                if (!int.TryParse(iProfile.GetValue("Instrument", "Baudrate", GlobalParameters.ProfileFilePath),
                     System.Globalization.NumberStyles.Any, new CultureInfo("zh-CHS"), out baudrate)) {
                    baudrate = 9600;
                }
                instrumentBox.BaudRate = baudrate;
                StopBits stopbit = StopBits.Two;
                // Only the exact text "One" selects one stop bit; anything else, including an
                // empty value, keeps two.
                if (iProfile.GetValue("Instrument", "StopBits", GlobalParameters.ProfileFilePath).Equals("One")) {
                    stopbit = StopBits.One;
                }
                instrumentBox.StopBit = stopbit;
                bool enabledSerialPort = true;
                // bool.TryParse ignores case, so "false" or "False" disables the serial port. An
                // empty or unparseable value enables it.
                if (bool.TryParse(iProfile.GetValue("Instrument", "EnabledSerialport", GlobalParameters.ProfileFilePath), out enabledSerialPort)) {
                } else {
                    enabledSerialPort = true;
                }
                instrumentBox.EnabledSerialPort = enabledSerialPort;
                LogWrapper.Info("Detect and display the uninstalled driver device......");
                // The check for devices lacking a driver runs before every scan, not only the
                // first one.
                USBDriverInstaller.DetectAndShowUninstallDriverDevices(TelveriaSoftwareName.ADTLand, Thread.CurrentThread.CurrentUICulture);
                LogWrapper.Info("Start scanning for devices......");
                // label1 is the label in panel1 beside the version label.
                instrumentBox.aScanInstruments(label1);
            } catch (Exception ex) {
                LogWrapper.Exception(ex);
            } finally {
                instrumentBox.Visible = true;
                tabPanelEntry.Enabled = true;
                this.Cursor = Cursors.Arrow;
                // The warning also appears after an exception, because the count is checked in
                // finally.
                if (instrumentBox.AvailableInstrumentCount == 0) {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        }

        #endregion

    }
/*用于修改配置文件里的键值*/
    public class iProfile {
        //声明读写INI文件的API函数

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// The StringBuilder overload reads a single value; the byte-array overload below is used
        /// for lists, where the API returns null-separated names.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, Byte[] retVal, int size, string filePath);

        //写INI文件

        public static void SetValue(string Section, string Key, string Value, string filepath) {
            // For a new file, only the directory is created; the write call creates the file
            // itself. An existing read-only file is made writable first. The return value is
            // ignored, so a failed write is silent.
            if (!File.Exists(filepath)) {
                Directory.CreateDirectory(Path.GetDirectoryName(filepath));
            } else {
                FileInfo fileInfo = new FileInfo(filepath);
                if (fileInfo.IsReadOnly) {
                    fileInfo.IsReadOnly = false;
                }
            }
            WritePrivateProfileString(Section, Key, Value, filepath);
        }

        public static string GetValue(string Section, string Key, string filepath) {

            // The buffer holds 256 characters including the terminator, so values longer than 255
            // characters come back truncated.
            StringBuilder strBuilder = new StringBuilder(256);

            //每次从ini中读取多少字节   
            GetPrivateProfileString(Section, Key, "", strBuilder, 256, filepath);
            return strBuilder.ToString();
        }

        /// <summary>
        /// 读取所有的Sections
        /// </summary>
        public static List<string> GetSectionsList(string filePath) {
            // A null section asks the API for all section names, each ending in a null character.
            // Empty entries left by Split are not removed here, unlike in GetKeysList.
            ASCIIEncoding encoding = new ASCIIEncoding();
            Byte[] by = GetBytesValue(null, null, filePath);
            List<string> keyLst = new List<string>(encoding.GetString(by).Split('\0'));
            return keyLst;
        }

        /// <summary>
        /// 读取指定Section下所有的Keys
        /// </summary>
        public static List<string> GetKeysList(string section, string filePath) {
            ASCIIEncoding encoding = new ASCIIEncoding();
            // A null key asks for every key name in the section; empty strings produced by the
            // trailing nulls are then removed.
            Byte[] by = GetBytesValue(section, null, filePath);
            List<string> keyLst = new List<string>(encoding.GetString(by).Split('\0'));
            keyLst.RemoveAll(key => string.IsNullOrEmpty(key));
            return keyLst;
        }
        private static Byte[] GetBytesValue(string section, string key, string filePath) {
            // The 256-byte array limits the combined length of all names returned. Bytes outside
            // ASCII are decoded by the callers as '?'.
            Byte[] bys = new Byte[256];
            //每次从ini中读取多少字节   
            GetPrivateProfileString(section, key, "", bys, 256, filePath);
            return bys;
        }
    }
}
