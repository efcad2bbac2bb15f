/*
 * Provides the data-logger window for a DPG3 or DPG4 gauge. It reads the logging state and
 * settings, lists the recordings stored on the gauge, starts and stops logging, writes settings,
 * erases recordings after a password prompt, and downloads one recording to build an Excel or PDF
 * report or a chart. Device reads run on background threads and touch controls only through
 * Invoke. An export runs btnExport_Click → RefreshLogData → GetDataloggerFileData → GetAllLogData
 * → GetDataLoggerBYIndex, and VerifyMark records time marks as the bytes are decoded. The decoded
 * rows land in the shared listviewItems, which ExportDataLogger and GetPointList read afterwards,
 * so a recording must be downloaded before it can be exported or charted.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Globalization;

using Selbera.Domain;
using Selbera.Domain.Thermology;
using Selbera.Domain.DataProcessing;
using Selbera.Drivers.WinUSB;
using Selbera.Data.Access;
using Selbera.Data.ObjectAccess;
using Selbera.Comm.Common;
using Selbera.Comm.Core;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.ATC;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Devices.DPSEX;
using Selbera.Comm.Devices.CDP;
using Selbera.Drivers.DriverInstaller;
using Selbera.IO.USB;
using Selbera.Comm.Devices.ATCU;

using RibbonStyle;

using torlaRia.Main.Editors;
using torlaRia.Main.Device;
using torlaRia.Main.Base;
using torlaRia.Main.Resource;
using torlaRia.Main.Instrument.iInstrumentApp.IDPG2;
using torlaRia.Main.Com;
using System.Management;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Each instance is tied to the one gauge passed to the constructor. Every device call goes
    /// through InstrumentInstance, and the form's own controls hold the only copy of the state last
    /// read from the gauge.
    /// </summary>
    public class iDPG3Instrument : Form
    {
        /// <summary>
        /// Win32 call used by ClearMemory to trim the process working set. Both sizes are passed as
        /// int, and -1 for both has the meaning described in ClearMemory.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        private static extern int SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);

        /// <summary>
        /// Background thread started by Instrument_Load to run RefreshLogState. Because it is a
        /// background thread, it does not keep the process alive after the window closes.
        /// </summary>
        private Thread ThrState;
        /// <summary>
        /// Companion of ThrState that runs RefreshLogInfo at load. The two run at the same time,
        /// and each reaches the gauge through InstrumentInstance.
        /// </summary>
        private Thread ThrInfo;
        /// <summary>
        /// Guards GetDataloggerFileData so only one download talks to the gauge at a time.
        /// </summary>
        private object locker = new object();
        // 每 100W 行 为一个sheet
        private const int SHEETNUMBER = 1000000;
        /// <summary>
        /// Set only in the constructor, when the gauge is an iDPG4. It trims the logger type list,
        /// shows the override controls, enables the override read and write, and keeps BLE
        /// downloads out of the 512-byte chunk rule.
        /// </summary>
        bool _IsDPG4 = false;
        /// <summary>
        /// These are the rows of the last downloaded recording. The download fills them, and the
        /// export and chart read them.
        /// </summary>
        private List<ReplaceListViewItem> listviewItems = new List<ReplaceListViewItem>();

        /// <summary>
        /// Typed as iDPG3 but also holds an iDPG4, which compiles only because iDPG4 converts to
        /// iDPG3. It is null when the constructor receives neither type, and the close handler
        /// checks for that case.
        /// </summary>
        private iDPG3 InstrumentInstance { get; set; }

        public iDPG3Instrument(iInstrument inst)
        {
            // The controls must exist before the style is applied and the logger-type items are
            // removed below.
            InitializeComponent();
            // "Azure" matches no case in SetStyle, so the default theme is applied: background
            // 191,219,255 and base 215,227,242.
            this.SetStyle("Azure");
            if (inst is iDPG4)
            {
                InstrumentInstance = inst as iDPG4;
                _IsDPG4 = true;
                // Index 3 is removed before index 2 so the second removal is not shifted. DPG4
                // keeps only the first two logger types.
                cboLoggerType.Items.RemoveAt(3);
                cboLoggerType.Items.RemoveAt(2);
                // label5 and the two override radio buttons are made visible only here, for DPG4.
                label5.Visible = true;
                rbtOverrideRecOn.Visible = true;
                rbtOverrideRecOff.Visible = true;
            }
            else
                InstrumentInstance = inst as iDPG3;
            // The window caption is the model followed by the custom name in parentheses.
            this.Text = string.Format("{0} ({1})", inst.Model, inst.CustomName);
            this.Tag = 1;
            inst.DiscardString = null;
        }

        private void Instrument_Load(object sender, EventArgs e)
        {
            // Only creating and starting the threads can throw here. Errors inside the two
            // refreshes are caught and logged by the refresh methods themselves, so a failed read
            // does not reach this catch.
            try
            {
                // State and file list are loaded by two separate threads at the same time. Both
                // marshal all control access back through Invoke.
                ThrState = new Thread(() =>
                {
                    this.RefreshLogState();
                });
                ThrState.IsBackground = true;
                ThrState.Start();
                ThrInfo = new Thread(() =>
                {
                    this.RefreshLogInfo();
                });
                ThrInfo.IsBackground = true;
                ThrInfo.Start();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        private void Instrument_FormClosed(object sender, FormClosedEventArgs e)
        {
            // BLE connections stay open when the window closes. Every other link is closed.
            if (InstrumentInstance != null && !(InstrumentInstance.DeviceInstance.CommInstance.Settings is BLECommSettings))
            {
                InstrumentInstance.DeviceInstance.Close();
            }
            // base.Dispose() releases the form and its controls as soon as it closes, so this
            // window object cannot be shown again afterwards.
            base.Dispose();
        }
        void btnRefresh_Click(object sender, EventArgs e)
        {
            // IsExist is checked on the UI thread before any work starts. When the gauge is gone,
            // the user gets a warning and nothing else runs.
            if (!InstrumentInstance.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // RefreshStateAndInfo takes an object, so it binds to ParameterizedThreadStart, and
            // Start() with no argument passes null, which the method ignores. Copying
            // CurrentUICulture makes resource strings fetched on the thread come out in the
            // window's language.
            Thread Thr = new Thread(RefreshStateAndInfo);
            Thr.IsBackground = true;
            Thr.Name = "RefreshLogger";
            Thr.CurrentUICulture = CultureInfo.CurrentUICulture;
            Thr.Start();
        }

        void btnExport_Click(object sender, EventArgs e)
        {
            if (!InstrumentInstance.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // Nothing happens without a selected recording. The selected item's Tag is the
                // DataloggerFileInfo that RefreshLogInfo stored there.
                if (this.lstLoggerInfo != null && this.lstLoggerInfo.SelectedItems != null && this.lstLoggerInfo.SelectedItems.Count > 0)
                {
                    // Both tabs stay disabled until the download finishes or the dialog is
                    // cancelled, so the ribbon buttons cannot start another device command in the
                    // meantime.
                    tabDataLogger.Enabled = false;
                    tabLogging.Enabled = false;
                    SaveFileDialog saveDlg = new SaveFileDialog();
                    // The profile's default directory is used only when it exists on disk.
                    // Otherwise the dialog opens at its own default.
                    string saveFolder = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                    if (Directory.Exists(saveFolder))
                    {
                        saveDlg.InitialDirectory = saveFolder;
                    }
                    saveDlg.Filter = "*.xlsx|*.xlsx";
                    // A user-chosen gauge name is looked up in the GaugeName section by serial
                    // number. An empty value falls back to the serial number.
                    string gaugeName = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
                    if (string.IsNullOrEmpty(gaugeName)) { gaugeName = InstrumentInstance.SerialNumber; }
                    object tag = this.lstLoggerInfo.SelectedItems[0].Tag;
                    DataloggerFileInfo fileInfo = (DataloggerFileInfo)tag;
                    // The default file name is the gauge name or serial number plus the recording
                    // start as yyyyMMddHHmmss.
                    saveDlg.FileName = gaugeName + "_" + Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':')).ToString("yyyyMMddHHmmss");
                    if (saveDlg.ShowDialog() == DialogResult.OK)
                    {
                        labLoadingText.Text = iResource.GetString("DownloadingData");
                        labLoadingText.BringToFront();
                        loadLoggerInfo.BringToFront();
                        // pdf 转换时，检测 office 组件
                        if (Path.GetExtension(saveDlg.FileName).Equals(".pdf"))
                        {
                            if (!OfficeHelper.CheckOfficeComponents(true, true))
                            {
                                return;
                            }
                        }
                        new Thread(() =>
                        {
                            // The download runs off the UI thread. An empty listviewItems
                            // afterwards is treated as a failed download.
                            bool isSuccess = this.RefreshLogData((DataloggerFileInfo)lstLoggerInfo.SelectedItems[0].Tag);
                            try
                            {
                                // The result is handled on the UI thread, and the row count
                                // decides the outcome. RefreshLogData clears listviewItems before
                                // reading, so rows from an earlier recording cannot be mistaken
                                // for this one.
                                this.Invoke((MethodInvoker)(() =>
                                {
                                    // Hides the progress bar that the download was updating.
                                    tspMsg.Visible = false;
                                    int count = listviewItems.Count;
                                    if (count == 0)
                                    {
                                        MessageBox.Show(iResource.GetString("MSGGetDataFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        loadLoggerInfo.SendToBack();
                                        labLoadingText.SendToBack();
                                    }
                                    else
                                    {
                                        labLoadingText.Text = iResource.GetString("GeneratingReport");
                                        // The report is built on a second thread. The UI is only
                                        // touched through Invoke, and the tabs are re-enabled
                                        // before the report is finished.
                                        new Thread(() =>
                                        {
                                            // Any export exception is turned into its message text
                                            // and shown on the UI thread, because ExportDataLogger
                                            // logs and rethrows.
                                            string exportError = null;
                                            try
                                            {
                                                ExportDataLogger(saveDlg.FileName, fileInfo);
                                            }
                                            catch (Exception exportEx)
                                            {
                                                exportError = exportEx.Message;
                                            }
                                            this.Invoke((MethodInvoker)(() =>
                                                {
                                                    loadLoggerInfo.SendToBack();
                                                    labLoadingText.SendToBack();
                                                    if (exportError != null)
                                                    {
                                                        MessageBox.Show(exportError, iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    }
                                                    else if (MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                                    {
                                                        // Process.Start on a file path opens the file with
                                                        // the application the system associates with its
                                                        // extension.
                                                        System.Diagnostics.Process.Start(saveDlg.FileName);
                                                    }
                                                }));
                                        }).Start();
                                    }
                                    tabDataLogger.Enabled = true;
                                    tabLogging.Enabled = true;
                                    tssLab.Text = iResource.GetString("Ready");
                                }));
                            }
                            catch (Exception) { }
                        }).Start();
                    }
                    else
                    {
                        // Cancelling the dialog restores the tabs and the Ready text that were
                        // changed above.
                        tabDataLogger.Enabled = true;
                        tabLogging.Enabled = true;
                        tssLab.Text = iResource.GetString("Ready");
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors raised on the UI thread before the download thread starts reach this
                // catch. The overlay is sent back so the list becomes visible again.
                this.labLoadingText.SendToBack();
                this.loadLoggerInfo.SendToBack();
                LogWrapper.Exception(ex);
            }
        }
        void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (!InstrumentInstance.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // ClearDataloggers asks for the password, asks the gauge to erase, and reloads the
            // file list.
            ClearDataloggers();
        }
        void btnChart_Click(object sender, EventArgs e)
        {
            // The chart uses the rows from the last download held in listviewItems, not the
            // currently selected recording. Before any download, GetPointList returns an empty
            // list.
            DPG2Curve DPGForm = new DPG2Curve(this.GetPointList(),(iInstrument)InstrumentInstance);
            DPGForm.ShowDialog();
        }
        void btnLog_Click(object sender, EventArgs e)
        {
            try
            {
                if (!InstrumentInstance.IsExist())
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Success is judged by reading the state back from the gauge, not by the reply to
                // the command.
                bool response = InstrumentInstance.SetLogging(OpenCloseState.On);
                OpenCloseState ocState = InstrumentInstance.GetDataloggerState();
                // Only Off counts as a failure. Any other state read back is treated as started.
                if (ocState == OpenCloseState.Off)
                {
                    MessageBox.Show(iResource.GetString("MSGLogError"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // RefreshLogState runs on the UI thread here, so its Invoke calls execute directly
                // and the window waits for the device reads to finish.
                btnLog.Enabled = false;
                btnStop.Enabled = true;
                this.RefreshLogState();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

        }
        void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                if (!InstrumentInstance.IsExist())
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The buttons stay in the logging layout until the refresh in finally reads the
                // real state and sets them.
                btnLog.Enabled = false;
                btnStop.Enabled = true;
                bool response = InstrumentInstance.SetLogging(OpenCloseState.Off);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // The refresh runs in finally, so the buttons reflect the gauge's real state even
                // when the stop command throws.
                Thread Thr = new Thread(RefreshStateAndInfo);
                Thr.IsBackground = true;
                Thr.Name = "RefreshLogger";
                Thr.CurrentUICulture = CultureInfo.CurrentUICulture;
                Thr.Start();
            }

        }
        void btnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                if (!InstrumentInstance.IsExist())
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bool rst;
                // Each setting's result is ANDed in, so one failed setting skips the state
                // refresh. The DPG4 override setting is not part of this result.
                rst = InstrumentInstance.SetLoggingInterval(Convert.ToDouble(nudInterval.Value));
                // Blank unit text skips that setting and leaves the gauge's unit unchanged.
                if (!string.IsNullOrEmpty(cbxPUnit.Text))
                {
                    rst &= InstrumentInstance.SetCurrentUnit(cbxPUnit.Text);
                }
                if (!string.IsNullOrEmpty(cbxTUnit.Text))
                {
                    // The gauge takes the temperature unit as the numeric value of the unit
                    // rendered as text, not as its symbol.
                    if (cbxTUnit.Text.Equals(TemperatureUnit.F.Symbol))
                    {
                        rst &= InstrumentInstance.SetTemperatureUnit(TemperatureUnit.F.Value.ToString());
                    }
                    else
                    {
                        rst &= InstrumentInstance.SetTemperatureUnit(TemperatureUnit.C.Value.ToString());
                    }
                }
                // The selected index is matched against DataLoggerType values, which relies on the
                // same item order.
                if (cboLoggerType != null || !string.IsNullOrEmpty(cboLoggerType.Text))
                {
                    // SelectedIndex -1, meaning no selection, matches no case, so no type is sent.
                    switch (cboLoggerType.SelectedIndex)
                    {
                        case (int)DataLoggerType.Pressure:
                            rst &= InstrumentInstance.SetDataloggerType(DataLoggerType.Pressure);
                            break;
                        case (int)DataLoggerType.PressureTemperature:
                            rst &= InstrumentInstance.SetDataloggerType(DataLoggerType.PressureTemperature);
                            break;
                        case (int)DataLoggerType.PressureAtm:
                            rst &= InstrumentInstance.SetDataloggerType(DataLoggerType.PressureAtm);
                            break;
                        case (int)DataLoggerType.PressureTemperatureAtm:
                            rst &= InstrumentInstance.SetDataloggerType(DataLoggerType.PressureTemperatureAtm);
                            break;
                    }
                }
                // DPG4 独有的覆盖设置
                if (_IsDPG4)
                {
                    // The On radio button decides the value sent. rbtOverrideRecOff is its partner
                    // in the same group box.
                    InstrumentInstance.SetDataLoggingOverrideState(rbtOverrideRecOn.Checked);
                }
                // On success the state panel is read again on the UI thread, so it shows what the
                // gauge now holds. On failure the controls keep the user's edits.
                if (rst)
                {
                    this.RefreshLogState();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// Wired to the temperature-unit combo in InitializeComponent. Its body is empty, so a new
        /// unit reaches the gauge only through btnSetting_Click.
        /// </summary>
        private void cbxTUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the recording list. A selection change only matters when an export later reads
        /// SelectedItems.
        /// </summary>
        private void lstLoggingInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetStyle("Azure");
        }

        #region 主界面背景色调整
        /// <summary>
        /// Each theme sets the form's background and passes a base colour and a halo colour to
        /// SetBase, which derives every other colour. Names not listed fall to the default theme.
        /// </summary>
        public void SetStyle(string Name)
        {
            // White is only a starting value. The Dark and Nature cases replace it before passing
            // it on.
            Color c = Color.White;
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    c = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, c);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    c = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, c);
                    break;
                case "Dawn":
                    this.BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    this.BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    this.BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    this.BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    this.BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    this.BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Layout is suspended while the colours change, so the controls are not laid out once
            // per property change. ResumeLayout(false) at the end does not force an immediate
            // layout pass.
            this.SuspendLayout();
            // Only direct children of panel1 are examined, and types are matched by GetType
            // equality, so a subclass of TabStrip or TabPageSwitcher is not recoloured.
            foreach (Control ctrls in panel1.Controls)
            {
                if (typeof(TabStrip) == ctrls.GetType())
                {
                    ((TabStripProfessionalRenderer)((TabStrip)ctrls).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)ctrls).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    // The strip renderer's base is the base colour raised by 4,3,3. For the
                    // default 215,227,242 it is 219,230,245.
                    for (int k = 0; k < ((TabStrip)ctrls).Items.Count; k++)
                    {
                        Tab tab = (Tab)((TabStrip)ctrls).Items[k];
                        // Dark bases get lighter text and light bases get darker text.
                        // Color.FromArgb throws when a component leaves 0 to 255, so the catch
                        // falls back to near-white or near-black. For example, base 87,61,53 gives
                        // text 163,132,119.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try { tab.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            // GetBrightness is the HSL lightness, (max+min)/2 divided by 255. For
                            // the default 215,227,242 that is about 0.90, so this branch gives tab
                            // text 119,136,156.
                            try
                            {
                                tab.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // The strip background is offset from the base. For example, the default
                    // 215,227,242 gives 191,219,254.
                    ctrls.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(TabPageSwitcher) == ctrls.GetType())
                {
                    // Uses the same offset as the tab strip, so both bars share one background.
                    ctrls.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control TTS in ctrls.Controls)
                    {
                        // Each TabStripPage gets the plain base colour for both its normal and its
                        // active state.
                        if (typeof(TabStripPage) == TTS.GetType())
                        {
                            ((RibbonPanel)((TabStripPage)TTS)).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonPanel)((TabStripPage)TTS)).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control TP in TTS.Controls)
                            {
                                // Panels follow the same light/dark text rule as the tabs. Their
                                // active colour is the base raised by 16,11,6, which is
                                // 231,238,248 for the default.
                                if (typeof(TabPanel) == TP.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            TP.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            TP.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            TP.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            TP.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((TabPanel)TP).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)TP).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    foreach (Control cs in TP.Controls)
                                    {
                                        // RibbonButtons inside each panel get the base as their
                                        // info colour and the same text rule. Other control types
                                        // inside a panel are left alone.
                                        if (typeof(RibbonButton) == cs.GetType())
                                        {
                                            ((RibbonButton)cs).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton btn = (RibbonButton)cs;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try { btn.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                                                catch
                                                {
                                                    btn.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    btn.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    btn.ForeColor = Color.FromArgb(10, 10, 10);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.ResumeLayout(false);
        }
        #endregion

        #region 刷新状态和数据
        /// <summary>
        /// The parameter exists only to fit a thread start and is not read. Here the state and the
        /// file list are read one after the other, unlike Instrument_Load, which runs them on two
        /// threads at once.
        /// </summary>
        private void RefreshStateAndInfo(object param)
        {
            this.RefreshLogState();
            this.RefreshLogInfo();
        }
        /// <summary>
        /// Reads the logger state, settings and clock from the gauge and shows them. It may run on
        /// a background thread or on the UI thread, and each control access goes through Invoke,
        /// which runs inline when already on the UI thread.
        /// </summary>
        private void RefreshLogState()
        {
            try
            {
                // Invoke needs a live handle. The same check is repeated after the device calls
                // because the form can close while they run.
                if (this.IsDisposed ||!this.IsHandleCreated)
                {
                    return;
                }
                this.Invoke((MethodInvoker)(() =>
                {
                    // The tabs stay disabled while the gauge is read, and the finally block turns
                    // them back on.
                    tabDataLogger.Enabled = false;
                    tabLogging.Enabled = false;
                    // The pressure units are cleared before the list is reloaded, so repeated
                    // refreshes do not add duplicates.
                    cbxPUnit.Items.Clear();
                }));
                // These seven reads, plus the override read on DPG4, happen on the calling thread
                // between the two Invoke calls. On a background thread, the window therefore stays
                // responsive while the gauge answers.
                DataloggerFileInfo response = InstrumentInstance.GetDataloggerInfo();
                OpenCloseState state = InstrumentInstance.GetDataloggerState();
                List<Unit> pressureuUnits = InstrumentInstance.GetPressureSupportUnit();
                // The clock is turned into text here with the current culture of the thread
                // running the refresh.
                string rtcTime = InstrumentInstance.GetRTCTime().ToString();
                string currentPUnit = InstrumentInstance.GetPressureUnit();
                string currentTUnit = GetTemperatureUnit();
                int dataLoggerType = (int)InstrumentInstance.GetDataloggerType();

                // On DPG3 the override is not read, and the radio buttons are left untouched
                // below.
                OpenCloseState overrideState = OpenCloseState.Off;
                if (_IsDPG4)
                    overrideState = InstrumentInstance.GetDataLoggingOverrideState();

                if (this.IsDisposed || !this.IsHandleCreated)
                {
                    return;
                }
                this.Invoke((MethodInvoker)(() =>
                {
                    // Symbols are added in the order the gauge reports them.
                    if (pressureuUnits.Count > 0)
                    {
                        foreach (var item in pressureuUnits)
                        {
                            this.cbxPUnit.Items.Add(item.Symbol);
                        }
                    }
                    // ON or OFF is set first and may be replaced by FULL just below.
                    lblState.Text = state == OpenCloseState.On ? iResource.GetString("LogState_ON") : iResource.GetString("LogState_OFF");
                    if (state == OpenCloseState.On)
                    {
                        btnStop.Enabled = true;
                        btnLog.Enabled = false;
                    }
                    else
                    {
                        btnStop.Enabled = false;
                        btnLog.Enabled = true;
                    }
                    // LoggerSpace is a percentage of memory used. At 100, within 0.001, the FULL
                    // text replaces ON or OFF.
                    if (Math.Abs(Convert.ToDouble(response.LoggerSpace) - 100) < 0.001)
                    {
                        lblState.Text = iResource.GetString("LogState_FULL");
                    }
                    // LoggerInterval is shown with an S suffix and copied into the settings
                    // spinner, so the settings panel starts from the gauge's current values.
                    lblInterval.Text = string.Format("{0} S", response.LoggerInterval);
                    // The value must lie between the control's 0.1 and 99999. If it does not, the
                    // assignment throws and the rest of this update is skipped.
                    nudInterval.Value = (decimal)response.LoggerInterval;
                    lblCapacity.Text = string.Format("{0}%", response.LoggerSpace);
                    // The panel shows the logger summary's end index as its data count.
                    lblDataCounts.Text = response.LoggerEndIndex.ToString();
                    lblDateTime.Text = rtcTime;
                    // Units are selected by text. currentTUnit has already been mapped to a symbol
                    // by GetTemperatureUnit, so it can match the combo's items.
                    cbxPUnit.Text = currentPUnit;
                    cbxTUnit.Text = currentTUnit;
                    // The combo index is set straight from the numeric logger type. Item order
                    // must therefore match DataLoggerType, and on DPG4 only types 0 and 1 have
                    // items.
                    cboLoggerType.SelectedIndex = dataLoggerType;
                    if (_IsDPG4)
                        rbtOverrideRecOn.Checked = overrideState.Equals(OpenCloseState.On);
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // The tabs are re-enabled even after a failure, as long as the form still exists.
                if (!this.IsDisposed && this.IsHandleCreated)
                {
                    try
                    {
                        this.Invoke((MethodInvoker)(() =>
                        {
                            tabDataLogger.Enabled = true;
                            tabLogging.Enabled = true;
                        }));
                    }
                    catch { }
                }
            }

        }
        /// <summary>
        /// Rebuilds the recording list. It reads the logger summary, then one file record per
        /// index, updating the status bar after each record. Finally it replaces the list's columns
        /// and items in one UI call. Like RefreshLogState, it may run on either thread.
        /// </summary>
        private void RefreshLogInfo()
        {
            try
            {
                if (this.IsDisposed || !this.IsHandleCreated)
                {
                    return;
                }
                this.Invoke((MethodInvoker)(() =>
                {
                    labLoadingText.Text = iResource.GetString("DownloadingData");
                    labLoadingText.BringToFront();
                    loadLoggerInfo.BringToFront();
                }));
                // The summary supplies the start and end file indices used by the loop below.
                DataloggerFileInfo loggerinfo = InstrumentInstance.GetDataloggerInfo();
                if (this.IsDisposed || !this.IsHandleCreated)
                {
                    return;
                }
                this.Invoke((MethodInvoker)(() =>
                {
                    tspMsg.Visible = true;
                    // The numerators are literal zeros, so this always shows 0% with counts of 0
                    // before the first file is read.
                    tssLab.Text = (loggerinfo.LoggerEndIndex > 0) ? string.Format("0.00%({0}/{1})", 0 / loggerinfo.LoggerEndIndex, 0 / loggerinfo.LoggerEndIndex) : "0.00%";
                    tspMsg.Value = (loggerinfo.LoggerEndIndex > 0) ? Convert.ToInt32((0 / (double)loggerinfo.LoggerEndIndex) * 100) : 0;
                }));

                // Items are built off the UI thread and added with one AddRange, so the list is
                // not redrawn once per file.
                List<ListViewItem> listViewItems = new List<ListViewItem>();
                int count = 0;
                // Files run from the start index up to, but not including, the end index. The loop
                // body only runs when that span is positive, so total is never zero inside it.
                for (int i = loggerinfo.LoggerStartIndex; i < loggerinfo.LoggerEndIndex; ++i)
                {
                    // One request is made per recording. If it throws, the loop ends and control
                    // goes to the catch, leaving the list as it was before this refresh.
                    DataloggerFileInfo fileInfo = InstrumentInstance.GetDataloggerFileInfo(i);

                    // The interval is in milliseconds and is shown in seconds; for example, 1500
                    // shows as 1.5.
                    TimeSpan ts = TimeSpan.FromMilliseconds(fileInfo.LoggerInterval);
                    TimeSpan ts2 = TimeSpan.FromMilliseconds(fileInfo.LoggerTotalTime);
                    // The column order matches the columns added below: hidden blank, number,
                    // start date and time, interval, content type and size.
                    string[] lvsi0 = new string[]
                    {
                        "",
                        string.Format("{0}", ++count),
                        fileInfo.LoggerDate + " " + fileInfo.LoggerTime,
                        ts.TotalSeconds.ToString(),
                        string.Format("{0}",fileInfo.ContentType),
                        CalFileSize(fileInfo.FileSize,2),
                    };

                    ListViewItem lv = new ListViewItem(lvsi0);
                    lv.Tag = fileInfo;
                    listViewItems.Add(lv);
                    // Invoke waits for the UI thread, so count is read at the value this pass
                    // reached. With start 0 and end 4, the second pass reports 2 of 4, which is 50
                    // percent.
                    this.Invoke((MethodInvoker)(() =>
                    {
                        int total = loggerinfo.LoggerEndIndex - loggerinfo.LoggerStartIndex;
                        tssLab.Text = string.Format("{0}%({1}/{2})", DataConverter.Round45((count * 1.0 / total) * 100, 2), count, total);
                        tspMsg.Value = Convert.ToInt32(count * 1.0 / total * 100);
                    }));
                }
                if (this.IsDisposed || !this.IsHandleCreated)
                {
                    return;
                }
                this.Invoke((MethodInvoker)(() =>
                {
                    this.labLoadingText.SendToBack();
                    this.loadLoggerInfo.SendToBack();
                    // Clear removes both items and columns, so the columns are added again on
                    // every refresh and do not pile up.
                    lstLoggerInfo.Clear();
                    // Width 0 hides this column. The TaskCategory column below is hidden the same
                    // way.
                    lstLoggerInfo.Columns.Add("", 0, HorizontalAlignment.Right);
                    lstLoggerInfo.Columns.Add(iResource.GetString("No."), 60, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("LogTime"), 150, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("Interval"), 150, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("TaskCategory"), 0, HorizontalAlignment.Center);
                    lstLoggerInfo.Columns.Add(iResource.GetString("FileSize"), 150, HorizontalAlignment.Center);
                   

                    lstLoggerInfo.Items.AddRange(listViewItems.ToArray());
                    // The list's Tag keeps the logger summary. Each item's Tag keeps its own file
                    // info, which export reads back.
                    lstLoggerInfo.Tag = loggerinfo;
                    if (lstLoggerInfo.Items.Count > 0)
                    {
                        // The first recording is selected so Export has a target. With no
                        // recordings, Delete, Export and Chart are turned off.
                        lstLoggerInfo.Items[0].Selected = true;
                        btnDeleteAll.Enabled = btnExport.Enabled = btnChart.Enabled = true;
                    }
                    else
                    {
                        btnDeleteAll.Enabled = btnExport.Enabled = btnChart.Enabled = false;
                    }

                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                if (!this.IsDisposed && this.IsHandleCreated)
                {
                    try
                    {
                        this.Invoke((MethodInvoker)(() =>
                        {
                            tspMsg.Visible = false;
                            tssLab.Text = iResource.GetString("Ready");
                            lstLoggerInfo.Visible = true;
                            tabDataLogger.Enabled = true;
                            tabLogging.Enabled = true;
                        }));
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Formats a byte count with dec decimals. The MB test uses integer division, so 1048575
        /// bytes still counts as under 1 MiB and is printed in KB as 1024.00KB.
        /// </summary>
        private string CalFileSize(int size,int dec)
        {
            // Sizes of at least 1 MiB are shown in MB and anything smaller in KB. For example,
            // 1572864 gives "1.50MB" and 2048 gives "2.00KB".
            if (size / 1024 / 1024 > 0) return (size / 1024.0F / 1024.0F).ToString(string.Format("F{0}", dec)) + "MB";
            else return (size / 1024.0F).ToString(string.Format("F{0}", dec)) + "KB";
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        private bool RefreshLogData(object param)
        {
            // Downloads the recording passed in param and turns it into rows in listviewItems. It
            // runs on a background thread started by btnExport_Click and returns false only when
            // an exception is caught.
            try
            {
                // ll disables the tabs and the list on the UI thread for the whole download, and
                // lm re-enables them on the success paths.
                this.Invoke((MethodInvoker)(ll));

                // The list is cleared first, so rows from an earlier recording do not mix with
                // this one.
                listviewItems.Clear();
                // VerifyMark fills this during decoding. Each key is a row index, and each value
                // is the time stamped at that row.
                Dictionary<int, DateTime> startTimeMark = new Dictionary<int, DateTime>();
                // 得到数据
                DataloggerFileInfo fileInfo = (DataloggerFileInfo)param;
                // Blocks until the whole recording has been read or the read gives up. A partial
                // read still yields rows for the bytes that arrived.
                DataloggerFileData fileData = this.GetDataloggerFileData(fileInfo, ref startTimeMark);

                DataLoggerStruct data = new DataLoggerStruct()
                {
                    DataLoggerFileInfo = fileInfo,
                    DataLoggerFileData = fileData
                };
                PressureModelRange pressureRange = InstrumentInstance.PressureModelRange;
                // The default pressure decimals come from the gauge range in the file's unit. A
                // positive decimal count stored in the file takes precedence.
                int pressureDigi = DataLengthRound.GetDigits(pressureRange.PressureRange, fileInfo.PressureUnitID, 6);
                if (fileInfo.PressureDecimal > 0)
                    pressureDigi = fileInfo.PressureDecimal;
                ReplaceListViewItem item = new ReplaceListViewItem();
                Unit curUnit = InstrumentInstance.GetCustomeUnit(fileInfo.PressureUnitID);
                string tempUnit = cbxTUnit.Text;
                // With no pressure list, no rows are added. The caller then sees an empty list and
                // reports that the data could not be read.
                if (data.DataLoggerFileData.PressureDatas == null)
                {
                    this.Invoke((MethodInvoker)(lm));
                    return true;
                }
                // The row count follows the pressure list. The temperature and atmosphere lists
                // are indexed by the same row, which works because the decoder adds one value to
                // each list per record.
                int rows = data.DataLoggerFileData.PressureDatas.Count;
                // Logger time is stored with '-' between hours, minutes and seconds. Swapping them
                // for ':' lets Convert.ToDateTime parse it; for example, "12-30-05" becomes
                // "12:30:05".
                DateTime startTime = Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':'));
                int startMarkIndex = 0;
                // Decimals for the atmosphere column. The value carries over between rows, so a
                // failed computation reuses the last value.
                int edigit = 3;
                // 从第一条数据开始记录时间，而不是当前时间
                for (int version = 0; version < rows; ++version) // 每一行
                {
                    // Reaching a marked row resets the base time and the row from which the time
                    // offset is counted.
                    if (startTimeMark.ContainsKey(version))
                    {
                        startTime = startTimeMark[version];
                        startMarkIndex = version;
                    }
                    if (fileInfo.ContentType == DataLoggerType.Pressure)
                    {
                        // A row's time is the current start time plus interval × (row − row of the
                        // last mark). For example, with a 500 ms interval, row 10 after a mark at
                        // row 6 is 2000 ms after that mark. Columns are: 0 row number, 1 time, 2
                        // pressure, 3 atmosphere, 4 temperature. "-----" fills any column the
                        // content type lacks.
                        item = new ReplaceListViewItem(new string[]{
                                string.Format("{0}", version + 1),
                                startTime.AddMilliseconds((long)fileInfo.LoggerInterval*(version-startMarkIndex)).ToString(),
                                data.DataLoggerFileData.PressureDatas[version].ToString("F"+pressureDigi) ?? "",
                                "-----",
                                "-----",
                            });
                        listviewItems.Add(item);
                    }
                    else if (fileInfo.ContentType == DataLoggerType.PressureAtm)
                    {
                        try
                        {
                            // The atmosphere reading gets 6 minus the number of its integer digits
                            // as decimals. For example, 101.3 has three integer digits, so it gets
                            // 3 decimals. If this fails, the previous value is kept, which starts
                            // at 3.
                            edigit = (6 - Math.Abs((int)data.DataLoggerFileData.AtmDatas[version]).ToString().Length);
                        }
                        catch
                        {
                        }
                        item = new ReplaceListViewItem(new string[]{
                                string.Format("{0}", version + 1),
                                startTime.AddMilliseconds((long)fileInfo.LoggerInterval*(version-startMarkIndex)).ToString(),
                                data.DataLoggerFileData.PressureDatas[version].ToString("F"+pressureDigi) ?? "",
                                data.DataLoggerFileData.AtmDatas[version].ToString("F"+edigit) ?? "",
                                "-----",
                            });
                        listviewItems.Add(item);
                    }
                    else if (fileInfo.ContentType == DataLoggerType.PressureTemperature)
                    {
                        // Temperature gets two decimals, unlike pressure and atmosphere.
                        item = new ReplaceListViewItem(new string[]{
                                string.Format("{0}", version + 1),
                                startTime.AddMilliseconds((long)fileInfo.LoggerInterval*(version-startMarkIndex)).ToString(),
                                data.DataLoggerFileData.PressureDatas[version].ToString("F"+pressureDigi) ?? "",
                                "-----",
                                data.DataLoggerFileData.TemperatureDatas[version].ToString("F2") ?? "",
                            });
                        listviewItems.Add(item);
                    }
                    else if (fileInfo.ContentType == DataLoggerType.PressureTemperatureAtm)
                    {
                        try
                        {
                            edigit = (6 - Math.Abs((int)data.DataLoggerFileData.AtmDatas[version]).ToString().Length);
                        }
                        catch
                        {
                        }
                        item = new ReplaceListViewItem(new string[]{
                                string.Format("{0}", version + 1),
                                startTime.AddMilliseconds((long)fileInfo.LoggerInterval*(version-startMarkIndex)).ToString(),
                                data.DataLoggerFileData.PressureDatas[version].ToString("F"+pressureDigi) ?? "",
                                data.DataLoggerFileData.AtmDatas[version].ToString("F"+edigit) ?? "",
                                data.DataLoggerFileData.TemperatureDatas[version].ToString("F2") ?? "",
                            });
                        listviewItems.Add(item);
                    }
                }
                // The decoded float lists are dropped once they have been turned into rows. The
                // working set is then trimmed before the export builds its own copies.
                data.DataLoggerFileData = new DataloggerFileData();
                ClearMemory();
                this.Invoke((MethodInvoker)(lm));
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and false is returned. btnExport_Click judges the
                // outcome by the rows in listviewItems.
                LogWrapper.Exception(ex);
                return false;
            }
        }
        #endregion
        #region 数据导出相关功能方法

        /// <summary>
        /// 导出日志数据到 Excel
        /// </summary>
        private void ExportDataLogger(string fileName, DataloggerFileInfo fileInfo)
        {
            // Fills the template from the rows in listviewItems and saves the result as fileName.
            // It runs on a background thread after the download, and exceptions are logged and
            // rethrown so the caller can show the message.
            try
            {
                string cu = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The template path depends on the culture name from the profile: a folder of that
                // name beside the executable, holding Templates\iDPG3\DataLogging.xlsx.
                string template = $@"{Application.StartupPath}\{cu}\Templates\iDPG3\DataLogging.xlsx";
                // This is a new list over the same row objects, so clearing listviewItems later
                // does not shrink it while the report is built.
                List<ReplaceListViewItem> cacheItems = new List<ReplaceListViewItem>(listviewItems);
                // Every row of a recording has the same content type, so the first row decides
                // which columns exist. Column 3 is atmosphere and column 4 is temperature. This
                // line needs at least one row; btnExport_Click only exports when listviewItems is
                // not empty.
                bool hasTemperature = !cacheItems[0].Item[3].Equals("-----");
                bool hasTemperature2 = !cacheItems[0].Item[4].Equals("-----");
                AsposeHelper asposeHelp = new AsposeHelper(template);
                List<CellValue> list_writeTask = new List<CellValue>();
                // The unit at the gauge's UnitIndex is the fallback. A unit ID stored in the
                // recording replaces it when Unit.Parse recognizes it. Temperature works the same
                // way but falls back to the combo text.
                string pressureUnit = PRESUnit.Items[InstrumentInstance.UnitIndex].Name;
                string temperatureUnit = cbxTUnit.Text;
                Unit unitTemp = Unit.Parse(fileInfo.PressureUnitID);
                if (!unitTemp.Equals(Unit.unknown))
                {
                    pressureUnit = unitTemp.Display;
                }
                unitTemp = Unit.Parse(fileInfo.TemperatureUnitID);
                if (!unitTemp.Equals(Unit.unknown))
                {
                    temperatureUnit = unitTemp.Display;
                }
                PressureModelRange pressureRange = InstrumentInstance.PressureModelRange;
                // These digits round the pressure and column-3 statistics, and they come from the
                // gauge range alone.
                int pressureDigit = DataLengthRound.GetDigits(pressureRange.PressureRange, fileInfo.PressureUnitID, 6);
                // Header block, with values in columns 2 and 4. Row 4 holds model and serial
                // number, row 5 range and content type, row 6 start time and interval in ms, and
                // row 7 the first comma-separated part of the version and the row count.
                int startIndex = 4;
                list_writeTask.Add(new CellValue(startIndex, 2, InstrumentInstance.Model));
                list_writeTask.Add(new CellValue(startIndex, 4, InstrumentInstance.SerialNumber));
                list_writeTask.Add(new CellValue(startIndex + 1, 2, string.Format("({0}~{1}){2}", pressureRange.PressureRange.LowerValue.ToString(), pressureRange.PressureRange.UpperValue.ToString(), pressureRange.PressureRange.Unit)));
                list_writeTask.Add(new CellValue(startIndex + 1, 4, fileInfo.ContentType.ToString()));
                list_writeTask.Add(new CellValue(startIndex + 2, 2, Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':')).ToString()));
                list_writeTask.Add(new CellValue(startIndex + 2, 4, string.Format("{0}ms", fileInfo.LoggerInterval)));
                list_writeTask.Add(new CellValue(startIndex + 3, 2, this.InstrumentInstance.Version.Text.Split(new char[] { ',' }).FirstOrDefault() ?? string.Empty));
                list_writeTask.Add(new CellValue(startIndex + 3, 4, cacheItems.Count().ToString()));
                // Header captions are read from row 9 of the template, and the unit is appended in
                // parentheses. Rows 9 and 20 both take their captions from row 9.
                string x = asposeHelp.GetCellValue("Certificate", 9, 2);
                list_writeTask.Add(new CellValue(9, 2, x + "(" + pressureUnit + ")"));
                string x2 = asposeHelp.GetCellValue("Certificate", 9, 3);
                list_writeTask.Add(new CellValue(9, 3, x2 + "(" + pressureUnit + ")"));
                string x4 = asposeHelp.GetCellValue("Certificate", 9, 4);
                list_writeTask.Add(new CellValue(9, 4, x4 + "(" + temperatureUnit + ")"));

                // Row 10 holds the first reading and row 11 the last, in columns 2 to 4 for
                // pressure, atmosphere and temperature.
                list_writeTask.Add(new CellValue(10, 2, cacheItems[0].Item[2] ?? ""));
                list_writeTask.Add(new CellValue(10, 3, cacheItems[0].Item[3] ?? ""));
                list_writeTask.Add(new CellValue(10, 4, cacheItems[0].Item[4] ?? ""));

                list_writeTask.Add(new CellValue(11, 2, cacheItems[cacheItems.Count - 1].Item[2] ?? ""));
                list_writeTask.Add(new CellValue(11, 3, cacheItems[cacheItems.Count - 1].Item[3] ?? ""));
                list_writeTask.Add(new CellValue(11, 4, cacheItems[cacheItems.Count - 1].Item[4] ?? ""));

                // The helper returns the whole row holding the extreme value. Index 1 of that row
                // is its time, and the value sits at the requested column.
                string[] allItemMax = StatisticsHelper.GetMaxAtIndex(cacheItems, 2);
                list_writeTask.Add(new CellValue(12, 2, allItemMax[2] ?? ""));
                list_writeTask.Add(new CellValue(13, 2, allItemMax[1] ?? ""));
                string[] allItemMax1 = StatisticsHelper.GetMaxAtIndex(cacheItems, 3);
                // Where the first row holds "-----", the column has no data, and "-----" is
                // written instead of a statistic.
                list_writeTask.Add(new CellValue(12, 3, hasTemperature ? (allItemMax1[3] ?? "") : "-----"));
                list_writeTask.Add(new CellValue(13, 3, hasTemperature ? (allItemMax1[1] ?? "") : "-----"));
                string[] allItemMax2 = StatisticsHelper.GetMaxAtIndex(cacheItems, 4);
                list_writeTask.Add(new CellValue(12, 4, hasTemperature2 ? (allItemMax2[4] ?? "") : "-----"));
                list_writeTask.Add(new CellValue(13, 4, hasTemperature2 ? (allItemMax2[1] ?? "") : "-----"));

                string[] allItemMin = StatisticsHelper.GetMinAtIndex(cacheItems, 2);
                list_writeTask.Add(new CellValue(14, 2, allItemMin[2] ?? ""));
                list_writeTask.Add(new CellValue(15, 2, allItemMin[1] ?? ""));
                string[] allItemMin1 = StatisticsHelper.GetMinAtIndex(cacheItems, 3);
                list_writeTask.Add(new CellValue(14, 3, hasTemperature ? (allItemMin1[3] ?? "") : "-----"));
                list_writeTask.Add(new CellValue(15, 3, hasTemperature ? (allItemMin1[1] ?? "") : "-----"));
                string[] allItemMin2 = StatisticsHelper.GetMinAtIndex(cacheItems, 4);
                list_writeTask.Add(new CellValue(14, 4, hasTemperature2 ? (allItemMin2[4] ?? "") : "-----"));
                list_writeTask.Add(new CellValue(15, 4, hasTemperature2 ? (allItemMin2[1] ?? "") : "-----"));


                // Row 16 holds the averages. Pressure and column 3 are rounded to pressureDigit,
                // and temperature to 2 decimals.
                double dimensionless = StatisticsHelper.GetAvgAtIndex(cacheItems, 2);
                list_writeTask.Add(new CellValue(16, 2, string.Format("{0}", Math.Round(dimensionless, pressureDigit))));
                double @decimal1 = StatisticsHelper.GetAvgAtIndex(cacheItems, 3);
                list_writeTask.Add(new CellValue(16, 3, hasTemperature ? string.Format("{0}", Math.Round(@decimal1, pressureDigit)) : "-----"));
                double @decimal2 = StatisticsHelper.GetAvgAtIndex(cacheItems, 4);
                list_writeTask.Add(new CellValue(16, 4, hasTemperature2 ? string.Format("{0}", Math.Round(@decimal2, 2)) : "-----"));

                // The range is the maximum minus the minimum, parsed back from the displayed
                // strings. Parsing uses the current culture, so the values must have been
                // formatted in that same culture.
                list_writeTask.Add(new CellValue(17, 2, string.Format("{0}", Math.Round((double.Parse(allItemMax[2]) - double.Parse(allItemMin[2])), pressureDigit))));
                list_writeTask.Add(new CellValue(17, 3, hasTemperature ? string.Format("{0}", Math.Round((double.Parse(allItemMax1[3]) - double.Parse(allItemMin1[3])), pressureDigit)) : "-----"));
                list_writeTask.Add(new CellValue(17, 4, hasTemperature2 ? string.Format("{0}", Math.Round((double.Parse(allItemMax2[4]) - double.Parse(allItemMin2[4])), 2)) : "-----"));

                // Row 18 holds standard deviations for all three columns. Values for columns
                // without data are computed but replaced by "-----" when written.
                double dynamiclyRange = StatisticsHelper.GetCalculateStandardDeviation(cacheItems, 2);
                double dynamiclyRange1 = StatisticsHelper.GetCalculateStandardDeviation(cacheItems, 3);
                double dynamiclyRange2 = StatisticsHelper.GetCalculateStandardDeviation(cacheItems, 4);
                list_writeTask.Add(new CellValue(18, 2, string.Format("{0}", Math.Round(dynamiclyRange, pressureDigit))));
                list_writeTask.Add(new CellValue(18, 3, hasTemperature ? string.Format("{0}", Math.Round(dynamiclyRange1, pressureDigit)) : "-----"));
                list_writeTask.Add(new CellValue(18, 4, hasTemperature2 ? string.Format("{0}", Math.Round(dynamiclyRange2, 2)) : "-----"));
                list_writeTask.Add(new CellValue(20, 2, asposeHelp.GetCellValue("Certificate", 9, 2) + "(" + pressureUnit + ")"));
                list_writeTask.Add(new CellValue(20, 3, asposeHelp.GetCellValue("Certificate", 9, 3) + "(" + pressureUnit + ")"));
                list_writeTask.Add(new CellValue(20, 4, asposeHelp.GetCellValue("Certificate", 9, 4) + "(" + temperatureUnit + ")"));
                // The statistics block is written to the Certificate sheet before any sheet is
                // copied, so every extra data sheet carries the same header and statistics.
                asposeHelp.SetDataByLocation(list_writeTask, "Certificate", false);
                // Released so it can be collected before the much larger data lists are built.
                list_writeTask = null;
                // Each sheet holds at most SHEETNUMBER rows. For example, 2,500,000 rows need 3
                // sheets, so Certificate1 and Certificate2 are copied from Certificate.
                double sheetTotal = Math.Ceiling(cacheItems.Count * 1.0 / SHEETNUMBER);
                // Copies start at 1, because the template's own Certificate sheet serves as sheet
                // 0.
                for (int i = 1; i < sheetTotal; i++)
                {
                    asposeHelp.CopySheet("Certificate", $"Certificate{i}");
                }
                // Rows are copied into plain string lists, the form the chunking and chart code
                // take.
                List<List<string>> lvItems = new List<List<string>>();
                for (int i = 0; i < cacheItems.Count; i++)
                {
                    List<string> lsx = new List<string>();
                    for (int j = 0; j < cacheItems[i].Item.Length; j++)
                    {
                        lsx.Add(cacheItems[i].Item[j]);
                    }
                    lvItems.Add(lsx);
                }
                // sheetSize is the exclusive end of the current chunk, not its length.
                int sheetSize = SHEETNUMBER;
                // 分组数据
                List<List<List<string>>> lvSheets = new List<List<List<string>>>();
                // Each pass takes the first sheetSize rows and skips i of them. sheetSize grows by
                // SHEETNUMBER but is capped at the row count. For 2,500,000 rows the chunks are
                // rows 0 to 999,999, then 1,000,000 to 1,999,999, then 2,000,000 to 2,499,999.
                for (int i = 0; i < lvItems.Count; i += SHEETNUMBER)
                {
                    List<List<string>> _lvSheet = lvItems.Take(sheetSize).Skip(i).ToList();
                    sheetSize = sheetSize + SHEETNUMBER < lvItems.Count ? sheetSize + SHEETNUMBER : lvItems.Count;
                    lvSheets.Add(_lvSheet);
                }
                // The culture name from the profile must be valid for CultureInfo. Otherwise this
                // throws, and the export fails through the catch.
                var culture = new CultureInfo(cu);
                // Charts are built from the full row list before it is released on the next line.
                // The chart titles use the culture from the profile, not the thread culture.
                asposeHelp.SetPicturesByComment(
                    asposeHelp.ExportCharts(
                        lvItems,
                        this,
                        new List<string> { iResource.GetString("Pressure", culture), iResource.GetString("Atmosphere", culture), iResource.GetString("Temperature", culture) },
                        new List<string> { pressureUnit, pressureUnit, temperatureUnit }
                        )
                    );
                lvItems = null;

                // Data rows are placed from row 21 on every sheet, below the row-20 captions.
                startIndex = 20;
                for (int i = 0; i < lvSheets.Count; i++)
                {
                    // Memory is trimmed before each sheet's cells are built, since one sheet can
                    // hold a million rows of strings.
                    ClearMemory();
                    List<CellValue> list_writeSheet = new List<CellValue>();
                    List<List<string>> subItems = lvSheets[i];
                    for (int j = 0; j < subItems.Count; j++)
                    {
                        List<string> subsub = subItems[j];
                        for (int k = 0; k < subsub.Count; k++)
                        {
                            // Data rows start one row below startIndex, at row 21. Columns start
                            // at 0, so the row-number column lands in the first column.
                            list_writeSheet.Add(new CellValue(startIndex + 1 + j, k, subsub[k]));
                        }
                    }
                    // Chunk 0 goes to Certificate and chunk i to Certificate{i}, the names
                    // CopySheet used above.
                    if (i == 0)
                    {
                        asposeHelp.SetDataByLocation(list_writeSheet, "Certificate", true);
                    }
                    else
                    {
                        asposeHelp.SetDataByLocation(list_writeSheet, $"Certificate{i}", true);
                    }
                }
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // For PDF output, an .xlsx is written next to the target, converted, and then
                    // deleted. The 100 ms pause comes before the delete.
                    string tempPdf =  Path.ChangeExtension(fileName, "xlsx");
                    asposeHelp.WriteToFile(tempPdf);
                    ExportHelper.XLSConvertToPDF(tempPdf, fileName);
                    Thread.Sleep(100);
                    File.Delete(tempPdf);
                }
                else
                {
                    asposeHelp.WriteToFile(fileName);
                }
            }
            catch (Exception ex)
            {
                // Logged here and rethrown, so the exporting thread can show the message to the
                // user.
                LogWrapper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// 清除内存
        /// </summary>
        public void ClearMemory()
        {
            // A full collection runs first, then the working set is trimmed. Passing -1 for both
            // sizes asks Windows to remove as many pages as it can. After this call the form's own
            // finalizer will not run.
            GC.Collect();
            GC.SuppressFinalize(this);
            // The trim is attempted only on Windows NT platforms, where the kernel32 import is
            // available.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public void ClearDataloggers()
        {
            try
            {
                // The password typed into the dialog comes back in its Tag. The gauge decides
                // whether it is accepted. The list is reloaded whether or not the erase succeeded.
                Password pwd = new Password(true);
                if (pwd.ShowDialog() == DialogResult.OK)
                {
                    // Tag holds the entered password as an object, and ToString turns it into the
                    // string the gauge checks.
                    string pwdStr = pwd.Tag.ToString();
                    if (InstrumentInstance.ClearDatalogger(pwdStr))
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // When called from btnDeleteAll_Click this runs on the UI thread, so the
                    // window waits while the list is read again.
                    this.RefreshLogInfo();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// 获取listView所有的数据，转换List<PressureData>类型
        /// </summary>
        private List<PressureData> GetPointList()
        {
            iDPG3 idpg3Instrument = this.InstrumentInstance as iDPG3;
            // The gauge's current unit is both source and target here, so the conversion inside
            // does not change the value.
            int digit = GetPressureDigits(idpg3Instrument, idpg3Instrument.UnitIndex);

            List<PressureData> points = new List<PressureData>();
            PressureData point = null;
            // One chart point is made per downloaded row, in row order.
            for (int i = 0; i < listviewItems.Count; i++)
            {
                float decimal4 = 0;
                string decimalFormat = listviewItems[i].Item[3];
                if (float.TryParse(decimalFormat, out decimal4))
                {
                    decimalFormat = decimal4.ToString($"F{digit}");
                }
                // A row holds number, time, pressure, atmosphere, temperature ("-----" where the record has none).
                float temperature;
                // TryParse leaves 0 for "-----", so recordings without temperature chart a
                // temperature of 0.
                float.TryParse(listviewItems[i].Item[4], out temperature);
                // Time and pressure are parsed back from the row text with the current culture.
                // Pressure uses float.Parse, which throws on text it cannot read.
                point = new PressureData(DateTime.Parse(listviewItems[i].Item[1]), float.Parse(listviewItems[i].Item[2]), null, temperature, null, 0);
                points.Add(point);
            }
            return points;
        }

        /// <summary>
        /// 获取 dpi 对应单位下的小数位数
        /// </summary>
        private int GetPressureDigits(iDPG3 idpg3, int destUnitIndex)
        {
            // Decimals are 5 minus the number of integer digits of the upper range value after
            // unit conversion, never below 0. For example, 700 gives 2 and 123456 gives 0.
            double urv = idpg3.URV;
            double url = UnitCollection.Convert(urv, idpg3.UnitIndex, destUnitIndex);
            // Rounding happens before the characters are counted, and a minus sign counts. For
            // example, -700 gives "-700", four characters, so 1 decimal.
            int len = Math.Round(url).ToString().Length;
            int digits = 5 - len;
            return digits > 0 ? digits : 0;
        }
        /// <summary>
        /// 获取DPG仪表的温度单位
        /// </summary>
        /// <returns>°C 或者 °F</returns>
        private string GetTemperatureUnit()
        {
            // Any unit string containing "C" maps to the Celsius symbol and any containing "F" to
            // Fahrenheit. Other strings are returned unchanged. "C" is tested first.
            string tempUnit = InstrumentInstance.GetTemperatureUnit();
            if (tempUnit.Contains("C"))
            {
                return TemperatureUnit.C.Symbol;
            }
            else if (tempUnit.Contains("F"))
            {
                return TemperatureUnit.F.Symbol;
            }
            return tempUnit;
        }
        #endregion
        #region 获取数据方法

        /// <summary>
        /// Reads the recording's bytes from the gauge and decodes them into pressure, temperature
        /// and atmosphere lists. Time marks found while decoding are written into startTimeMark,
        /// keyed by row.
        /// </summary>
        public DataloggerFileData GetDataloggerFileData(DataloggerFileInfo fileInfo, ref Dictionary<int, DateTime> startTimeMark)
        {
            // Downloads are serialized, so two exports cannot interleave requests to the gauge.
            lock (locker)
            {
                // The three lists start empty, so callers get empty lists rather than nulls when
                // nothing was read.
                DataloggerFileData _fileData = new DataloggerFileData()
                {
                    PressureDatas = new List<float>(),
                    AtmDatas = new List<float>(),
                    TemperatureDatas = new List<float>()
                };
                try
                {
                    int defaultReadSize = 2048;
                    bool isSTM32 = false;
                    try
                    {
                        // Only serial links are checked for an STM32 driver. Other links skip the
                        // driver query.
                        CommSettings stmSettings = InstrumentInstance.DeviceInstance.CommInstance.Settings;
                        if (stmSettings is SerialPortCommSettings settings)
                        {
                            // A serial link counts as STM32 only when one of the detected drivers
                            // named STM32 maps to a COM name containing this port name. Any
                            // failure here is logged and the small default chunk is kept.
                            List<DeviceInfo> deviceInfos = USBDriverInstaller.GetDetectedDeviceDrivers(TelveriaSoftwareName.PGC2, true);
                            deviceInfos.ForEach(t =>
                            {
                                if (t.DeviceName.StartsWith("STM32"))
                                {
                                    // Contains is used, so the port name only needs to appear
                                    // inside the COM name the query returns.
                                    string currComName = USBQuery.GetComByVidPid(t.Vid, t.Pid);
                                    if (currComName.Contains(settings.PortName))
                                        isSTM32 = true;
                                }
                            });
                        }
                    }
                    catch(Exception ex)
                    {
                        LogWrapper.Exception(ex);
                    }
                    // Chunk size depends on the link: 204800 bytes for a serial port backed by a
                    // detected STM32 device, 200 for BLED, 512 for BLE on a non-DPG4 gauge, and
                    // 2048 otherwise. A later rule overrides an earlier one.
                    defaultReadSize = isSTM32 ? 204800 : 2048;
                    if (InstrumentInstance.DeviceInstance.CommInstance.Settings is BLEDCommSettings)
                        defaultReadSize = 200;
                    if (!_IsDPG4 && InstrumentInstance.DeviceInstance.CommInstance.Settings is BLECommSettings)
                        defaultReadSize = 512;
                    // readLength keeps the unclamped chunk size. Only defaultReadSize is clamped
                    // to the file size on the next line, so a file smaller than one chunk is asked
                    // for in a single request.
                    int readLength = defaultReadSize;
                    // Example: a 1000-byte file with a 2048 chunk sets defaultReadSize to 1000
                    // while readLength stays 2048. The 1000 returned bytes are then shorter than
                    // readLength, so GetAllLogData stops after that one request.
                    if (defaultReadSize > fileInfo.FileSize)
                        defaultReadSize = fileInfo.FileSize;
                    List<byte> byteDatas = new List<byte>();
                    // startIndex is an absolute gauge address, not an offset into the file.
                    int startIndex = fileInfo.OffsetAddress;
                    // This is the number of bytes in one record. Every value is a 4-byte float, so
                    // the sizes are 4 for pressure only, 8 for pressure with temperature or
                    // atmosphere, and 12 for all three. It only drives row counts in the progress
                    // display.
                    int recordOnce = 4;
                    switch (fileInfo.ContentType)
                    {
                        case Selbera.Comm.Devices.DPG2.DataLoggerType.Pressure:
                            recordOnce = recordOnce;
                            break;
                        case Selbera.Comm.Devices.DPG2.DataLoggerType.PressureTemperature:
                            recordOnce *= 2;
                            break;
                        case Selbera.Comm.Devices.DPG2.DataLoggerType.PressureAtm:
                            recordOnce *= 2;
                            break;
                        case Selbera.Comm.Devices.DPG2.DataLoggerType.PressureTemperatureAtm:
                            recordOnce *= 3;
                            break;
                        default:
                            break;
                    }
                    // Before any bytes arrive, startIndex equals the offset, so this shows 0 of
                    // FileSize/recordOnce rows. For a 1200-byte file with 12-byte records, that is
                    // 0.00%(0/100).
                    this.Invoke((MethodInvoker)(() =>
                    {
                        tspMsg.Visible = true;
                        tssLab.Text = (fileInfo.FileSize > 0) ? string.Format("0.00%({0}/{1})", (startIndex - fileInfo.OffsetAddress) / recordOnce, fileInfo.FileSize / recordOnce) : "0.00%(0/0)";
                        tspMsg.Value = (fileInfo.FileSize > 0) ? Convert.ToInt32(((startIndex - fileInfo.OffsetAddress) * 1.0 / fileInfo.FileSize) * 100) : 0;
                    }));
                    // The end address is absolute: the file size plus the offset address. Reading
                    // starts at the offset address and advances startIndex by ref. For example,
                    // offset 4096 and size 1000 read addresses 4096 to 5095.
                    GetAllLogData(fileInfo.FileIndex, fileInfo.FileSize + fileInfo.OffsetAddress, defaultReadSize, ref readLength, byteDatas, ref startIndex, recordOnce, fileInfo.OffsetAddress);
                    // With no bytes, the three lists are returned empty.
                    if (byteDatas.Count > 0)
                    {
                        // The content type is switched on as an int, so cases 0 to 3 depend on the
                        // numeric values of DataLoggerType. Each case's step (4, 8, 8, 12) must
                        // match recordOnce and the record layout. Type 1 stores temperature after
                        // pressure. Type 3 stores temperature and then atmosphere.
                        switch ((Int32)fileInfo.ContentType)
                        {
                            // -1 and any other type value decode nothing.
                            case -1:
                                break;
                            case 0:
                                // VerifyMark may move index past mark bytes by ref, so the next
                                // step starts after them. For example, a mark at index 0 in a
                                // pressure-only file moves index to 8, the pressure is read from 8
                                // to 11, and the next pass starts at 12.
                                for (int index = 0; index < byteDatas.Count; index += 4)
                                {
                                    byte[] bytePressure1 = new byte[] { byteDatas[index], byteDatas[index + 1], byteDatas[index + 2], byteDatas[index + 3] };
                                    VerifyMark(startTimeMark, _fileData, byteDatas, ref index, ref bytePressure1);
                                    _fileData.PressureDatas.Add(BitConverter.ToSingle(bytePressure1, 0));
                                }
                                break;
                            case 1:
                                for (int index = 0; index < byteDatas.Count; index += 8)
                                {
                                    byte[] bytePressure = new byte[] { byteDatas[index], byteDatas[index + 1], byteDatas[index + 2], byteDatas[index + 3] };
                                    // After a mark at index 0, index is 8 here, so temperature is
                                    // read from 12 to 15 and the next record starts at 16.
                                    VerifyMark(startTimeMark, _fileData, byteDatas, ref index, ref bytePressure);
                                    byte[] byteTemperature = new byte[] { byteDatas[index + 4], byteDatas[index + 5], byteDatas[index + 6], byteDatas[index + 7] };
                                    _fileData.PressureDatas.Add(BitConverter.ToSingle(bytePressure, 0));
                                    _fileData.TemperatureDatas.Add(BitConverter.ToSingle(byteTemperature, 0));
                                }
                                break;
                            case 2:
                                for (int index = 0; index < byteDatas.Count; index += 8)
                                {
                                    byte[] bytePressure = new byte[] { byteDatas[index], byteDatas[index + 1], byteDatas[index + 2], byteDatas[index + 3] };
                                    VerifyMark(startTimeMark, _fileData, byteDatas, ref index, ref bytePressure);
                                    byte[] bytrAtm = new byte[] { byteDatas[index + 4], byteDatas[index + 5], byteDatas[index + 6], byteDatas[index + 7] };
                                    _fileData.PressureDatas.Add(BitConverter.ToSingle(bytePressure, 0));
                                    _fileData.AtmDatas.Add(BitConverter.ToSingle(bytrAtm, 0));
                                }
                                break;
                            case 3:
                                for (int index = 0; index < byteDatas.Count; index += 12)
                                {
                                    byte[] bytePressure = new byte[] { byteDatas[index], byteDatas[index + 1], byteDatas[index + 2], byteDatas[index + 3] };
                                    VerifyMark(startTimeMark, _fileData, byteDatas, ref index, ref bytePressure);
                                    byte[] byteTemperature1 = new byte[] { byteDatas[index + 4], byteDatas[index + 5], byteDatas[index + 6], byteDatas[index + 7] };
                                    byte[] bytrAtm1 = new byte[] { byteDatas[index + 8], byteDatas[index + 9], byteDatas[index + 10], byteDatas[index + 11] };
                                    _fileData.PressureDatas.Add(BitConverter.ToSingle(bytePressure, 0));
                                    _fileData.TemperatureDatas.Add(BitConverter.ToSingle(byteTemperature1, 0));
                                    _fileData.AtmDatas.Add(BitConverter.ToSingle(bytrAtm1, 0));
                                }
                                break;
                            default:
                                break;
                        }

                    }
                    return _fileData;
                }
                catch (Exception ex)
                {
                    // Lists already filled are returned as they stand, so a failure partway
                    // through still yields the rows decoded so far.
                    LogWrapper.Exception(ex);
                    return _fileData;
                }
            }

        }
        /// <summary>
        /// 验证是否存在FF FF FF FF
        /// </summary>
        private void VerifyMark(Dictionary<int, DateTime> startTimeMark, DataloggerFileData fileData, List<byte> byteDatas, ref int tempIndex, ref byte[] bytePressure)
        {
            // A run of four 0xFF bytes in the pressure slot is a time mark, not a reading. The
            // next four bytes are an Int32 count of seconds after 2020-01-01 00:00:00; for
            // example, 86400 gives 2020-01-02 00:00:00. The four bytes after that are taken as the
            // real pressure. The loop repeats for marks that follow each other directly.
            byte[] whole = new byte[] { 0xff, 0xff, 0xff, 0xff };
            // SequenceEqual compares contents, so only four actual 0xFF bytes in the pressure slot
            // count as a mark.
            while (bytePressure.SequenceEqual(whole))
            {
                // 获取有效数据的时间的标记
                tempIndex = tempIndex + 4;
                bytePressure = new byte[] { byteDatas[tempIndex], byteDatas[tempIndex + 1], byteDatas[tempIndex + 2], byteDatas[tempIndex + 3] };
                // The mark is keyed by how many pressure values were decoded before it.
                // RefreshLogData restarts its time arithmetic at that row. Because tempIndex is
                // passed by ref, the caller reads temperature and atmosphere after the skipped
                // mark bytes.
                startTimeMark[fileData.PressureDatas.Count()] = new DateTime(new DateTime(2020, 01, 01).Ticks + BitConverter.ToInt32(bytePressure, 0) * 10000000L);
                // 获取后边四位,确保实际数据处于有效位置
                tempIndex = tempIndex + 4;
                bytePressure = new byte[] { byteDatas[tempIndex], byteDatas[tempIndex + 1], byteDatas[tempIndex + 2], byteDatas[tempIndex + 3] };
            }
        }

        /// <summary>
        /// 导数据的方法进度条修改
        /// </summary>
        private void GetAllLogData(int fileIndex, int endIndex, int defaultReadSize, ref int readLength, List<byte> byteDatas, ref int startIndex, int recordOnce, int offsetAddress)
        {
            // The body runs at least once before the end test. Each pass requests one chunk from
            // startIndex and appends it, updates the progress display, and then either stops on a
            // short or missing chunk or advances.
            do
            {
                try
                {
                    byte[] tempBytes = GetDataLoggerBYIndex(fileIndex, startIndex, ref readLength, endIndex);
                    if (tempBytes != null)
                    {
                        byteDatas.AddRange(tempBytes);
                    }
                    this.Invoke((MethodInvoker)(() =>
                    {
                        // Progress counts whole records received. With 12-byte records, 600 bytes
                        // show as 50 rows.
                        int curCount = byteDatas.Count / recordOnce;
                        // The expected row count comes from the byte span. If more rows arrive
                        // than expected, the total is raised to match so the bar never passes
                        // 100%. For example, 1000 bytes at 8 bytes per record gives 125 rows.
                        int totalCount = (endIndex - offsetAddress) / recordOnce;
                        if (curCount > totalCount)// 实际读取行数大于预估行数 100%
                            totalCount = curCount;
                        double percent = curCount * 1.0 / totalCount * 100;
                        tssLab.Text = endIndex > 0 ? string.Format("{0}%({1}/{2})", DataConverter.Round45(percent, 2), curCount, totalCount) : "0.00%(0/0)";
                        // tspMsg keeps its default maximum of 100, so the percentage is used
                        // directly as the bar value.
                        tspMsg.Value = endIndex > 0 ? Convert.ToInt32(percent) : 0;
                    }));
                    // A null or short chunk ends the download. startIndex advances only by the
                    // bytes that actually arrived, and whatever was collected so far is still
                    // decoded.
                    if ((tempBytes == null) || (tempBytes.Length < readLength))
                    {
                        startIndex += (tempBytes == null ? 0 : tempBytes.Length);
                        break;
                    }
                    startIndex += readLength;
                    // This restores the normal chunk size. GetDataLoggerBYIndex can lower
                    // readLength to the 512-byte fallback for a single step.
                    readLength = defaultReadSize;
                }
                catch (Exception ex)
                {
                    // Any throw, including one from Invoke after the form is gone, ends the loop.
                    // The bytes collected so far are kept for decoding.
                    LogWrapper.Exception(ex);
                    break;
                }
            }
            while (endIndex > startIndex);
        }
        /// <summary>
        /// Requests one chunk starting at startIndex and returns its decoded bytes, or null when
        /// the gauge gives no correct reply after the retries. It may lower readLength by ref when
        /// the small-package fallback succeeds.
        /// </summary>
        private byte[] GetDataLoggerBYIndex(int fileIndex, int startIndex, ref int readLength, int endIndex)
        {
            int newReadLength = readLength;
            // The last request is trimmed so it never reads past the end address. For example,
            // start 5000, length 2048, end 6000 asks for 1000 bytes.
            if (startIndex + readLength > endIndex)
                newReadLength = endIndex - startIndex;
            // The gauge returns the chunk as a Base64 string inside iResponse, and IsCorrect tells
            // whether the reply was accepted.
            iResponse<string> repcode = InstrumentInstance.GetDataLoggerDataByTerminator(fileIndex, startIndex, newReadLength);
            if (!repcode.IsCorrect)
            {
                // A failed request is repeated up to three more times, and the status label shows
                // the retry number. A null return means all four attempts failed.
                for (int i = 0; i < 3; i++)
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        // Invoke completes before the loop moves on, so the label shows the
                        // current attempt: 0, then 1, then 2.
                        tssLab.Text = $"{iResource.GetString("Common_Retry")}...{i}";
                    }));
                    repcode = InstrumentInstance.GetDataLoggerDataByTerminator(fileIndex, startIndex, newReadLength);
                    if (repcode.IsCorrect)
                        break;
                }
            }
            if (!repcode.IsCorrect)
                return null;
            byte[] result = new byte[0];
            try
            {
                // A reply that is not valid Base64 leaves an empty array. That array counts as a
                // short read.
                result = Convert.FromBase64String(repcode.Result);
            }
            catch
            {
            }
            // A short reply that does not reach the end of the file is retried as one package of
            // at most 512 bytes. If that package comes back complete, readLength is lowered so the
            // caller advances by exactly that amount. Otherwise the short result is returned and
            // the caller stops.
            if (result.Length != newReadLength && (result.Length + startIndex) < endIndex) // 如果读取回来的数据不足，尝试小数据执行
            {
                // Example: start 5000 and end 5300 give a 300-byte package. With end 9000, the
                // package is 512 bytes.
                int retryPackage = 512;
                if ((endIndex - startIndex) < 512)
                {
                    retryPackage = endIndex - startIndex;
                }
                byte[] resultSm = GetDataLoggerBYSmallPackage(fileIndex, startIndex, retryPackage);
                // readLength changes only when the full package arrived. GetAllLogData then treats
                // it as a complete chunk and advances by that amount.
                if (resultSm != null && resultSm.Length == retryPackage)
                {
                    readLength = retryPackage;
                    result = resultSm.ToArray();
                }
            }
            return result;
        }
        /// <summary>
        /// 分组读取 DPG4 的日志，增加日志下载的成功命中率
        /// </summary>
        private byte[] GetDataLoggerBYSmallPackage(int fileIndex, int startIndex, int readLength)
        {
            List<byte> result = new List<byte>();
            // A single request is tried first. A reply of the wrong size, or one that is not valid
            // Base64, falls through to the retry loop.
            iResponse<string> response = InstrumentInstance.GetDataLoggerDataByTerminator(fileIndex, startIndex, readLength);
            if (response.IsCorrect)
            {
                try
                {
                    byte[] _result = Convert.FromBase64String(response.Result);
                    if (_result.Length == readLength)
                    {
                        return _result.ToArray();
                    }
                }
                catch { }
            }
            // After the first attempt, up to 20 more are made, so one package can cost 21
            // requests. Only a reply of exactly readLength bytes is accepted.
            for (int i = 0; i < 20; i++)
            {
                response = InstrumentInstance.GetDataLoggerDataByTerminator(fileIndex, startIndex, readLength);
                try
                {
                    // The Base64 text is decoded before IsCorrect is checked, so a failed reply
                    // whose text is not Base64 is logged and the loop tries again.
                    byte[] _result = Convert.FromBase64String(response.Result);
                    if (response.IsCorrect && _result.Length == readLength)
                    {
                        return _result.ToArray();
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
            return null;
        }


        #endregion
        private void labLoadingText_SizeChanged(object sender, EventArgs e)
        {
            base.OnResize(e);
            // Centers the loading text horizontally over the list.
            int x = (int)(0.5 * (lstLoggerInfo.Width - label1.Width));
            int y = labLoadingText.Location.Y;
            labLoadingText.Location = new Point(x, y);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created parts such as the context menu and the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDPG3Instrument));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.rbtOverrideRecOff = new System.Windows.Forms.RadioButton();
            this.rbtOverrideRecOn = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxPUnit = new System.Windows.Forms.ComboBox();
            this.cbxTUnit = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboLoggerType = new System.Windows.Forms.ComboBox();
            this.lblIntervalUnit = new System.Windows.Forms.Label();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.gbState = new System.Windows.Forms.GroupBox();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.lblDataCounts = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblCapacity = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblInterval = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.labLoadingText = new System.Windows.Forms.Label();
            this.loadLoggerInfo = new torlaRia.Main.Base.MyOpaqueLayer();
            this.lstLoggerInfo = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.tabLogging = new RibbonStyle.TabPanel();
            this.btnStop = new RibbonStyle.RibbonButton();
            this.btnLog = new RibbonStyle.RibbonButton();
            this.btnSetting = new RibbonStyle.RibbonButton();
            this.btnDeleteAll = new RibbonStyle.RibbonButton();
            this.btnChart = new RibbonStyle.RibbonButton();
            this.btnExport = new RibbonStyle.RibbonButton();
            this.btnRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabDataLogger = new RibbonStyle.Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tspMsg = new System.Windows.Forms.ToolStripProgressBar();
            this.tssLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.gbState.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gbSettings);
            this.splitContainer1.Panel1.Controls.Add(this.gbState);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox7);
            // 
            // gbSettings
            // 
            this.gbSettings.BackColor = System.Drawing.Color.White;
            this.gbSettings.Controls.Add(this.rbtOverrideRecOff);
            this.gbSettings.Controls.Add(this.rbtOverrideRecOn);
            this.gbSettings.Controls.Add(this.label5);
            this.gbSettings.Controls.Add(this.cbxPUnit);
            this.gbSettings.Controls.Add(this.cbxTUnit);
            this.gbSettings.Controls.Add(this.label4);
            this.gbSettings.Controls.Add(this.label3);
            this.gbSettings.Controls.Add(this.label2);
            this.gbSettings.Controls.Add(this.label1);
            this.gbSettings.Controls.Add(this.cboLoggerType);
            this.gbSettings.Controls.Add(this.lblIntervalUnit);
            this.gbSettings.Controls.Add(this.nudInterval);
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.TabStop = false;
            // 
            // rbtOverrideRecOff
            // 
            resources.ApplyResources(this.rbtOverrideRecOff, "rbtOverrideRecOff");
            this.rbtOverrideRecOff.Checked = true;
            this.rbtOverrideRecOff.Name = "rbtOverrideRecOff";
            this.rbtOverrideRecOff.TabStop = true;
            this.rbtOverrideRecOff.UseVisualStyleBackColor = true;
            // 
            // rbtOverrideRecOn
            // 
            resources.ApplyResources(this.rbtOverrideRecOn, "rbtOverrideRecOn");
            this.rbtOverrideRecOn.Name = "rbtOverrideRecOn";
            this.rbtOverrideRecOn.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cbxPUnit
            // 
            this.cbxPUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPUnit.FormattingEnabled = true;
            resources.ApplyResources(this.cbxPUnit, "cbxPUnit");
            this.cbxPUnit.Name = "cbxPUnit";
            // 
            // cbxTUnit
            // 
            this.cbxTUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTUnit.FormattingEnabled = true;
            this.cbxTUnit.Items.AddRange(new object[] {
            resources.GetString("cbxTUnit.Items"),
            resources.GetString("cbxTUnit.Items1")});
            resources.ApplyResources(this.cbxTUnit, "cbxTUnit");
            this.cbxTUnit.Name = "cbxTUnit";
            this.cbxTUnit.SelectedIndexChanged += new System.EventHandler(this.cbxTUnit_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboLoggerType
            // 
            this.cboLoggerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLoggerType.FormattingEnabled = true;
            this.cboLoggerType.Items.AddRange(new object[] {
            resources.GetString("cboLoggerType.Items"),
            resources.GetString("cboLoggerType.Items1"),
            resources.GetString("cboLoggerType.Items2"),
            resources.GetString("cboLoggerType.Items3")});
            resources.ApplyResources(this.cboLoggerType, "cboLoggerType");
            this.cboLoggerType.Name = "cboLoggerType";
            // 
            // lblIntervalUnit
            // 
            resources.ApplyResources(this.lblIntervalUnit, "lblIntervalUnit");
            this.lblIntervalUnit.Name = "lblIntervalUnit";
            // 
            // nudInterval
            // 
            this.nudInterval.DecimalPlaces = 1;
            this.nudInterval.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudInterval, "nudInterval");
            this.nudInterval.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // gbState
            // 
            this.gbState.BackColor = System.Drawing.Color.White;
            this.gbState.Controls.Add(this.lblDateTime);
            this.gbState.Controls.Add(this.label19);
            this.gbState.Controls.Add(this.lblDataCounts);
            this.gbState.Controls.Add(this.label17);
            this.gbState.Controls.Add(this.lblCapacity);
            this.gbState.Controls.Add(this.label15);
            this.gbState.Controls.Add(this.lblInterval);
            this.gbState.Controls.Add(this.label13);
            this.gbState.Controls.Add(this.lblState);
            this.gbState.Controls.Add(this.label6);
            resources.ApplyResources(this.gbState, "gbState");
            this.gbState.Name = "gbState";
            this.gbState.TabStop = false;
            // 
            // lblDateTime
            // 
            resources.ApplyResources(this.lblDateTime, "lblDateTime");
            this.lblDateTime.Name = "lblDateTime";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // lblDataCounts
            // 
            resources.ApplyResources(this.lblDataCounts, "lblDataCounts");
            this.lblDataCounts.Name = "lblDataCounts";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // lblCapacity
            // 
            resources.ApplyResources(this.lblCapacity, "lblCapacity");
            this.lblCapacity.Name = "lblCapacity";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // lblInterval
            // 
            resources.ApplyResources(this.lblInterval, "lblInterval");
            this.lblInterval.Name = "lblInterval";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // lblState
            // 
            resources.ApplyResources(this.lblState, "lblState");
            this.lblState.Name = "lblState";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.labLoadingText);
            this.groupBox7.Controls.Add(this.loadLoggerInfo);
            this.groupBox7.Controls.Add(this.lstLoggerInfo);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // labLoadingText
            // 
            resources.ApplyResources(this.labLoadingText, "labLoadingText");
            this.labLoadingText.BackColor = System.Drawing.Color.White;
            this.labLoadingText.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labLoadingText.Name = "labLoadingText";
            this.labLoadingText.SizeChanged += new System.EventHandler(this.labLoadingText_SizeChanged);
            // 
            // loadLoggerInfo
            // 
            this.loadLoggerInfo.Alpha = ((byte)(125));
            resources.ApplyResources(this.loadLoggerInfo, "loadLoggerInfo");
            this.loadLoggerInfo.IsShowLoadingImage = true;
            this.loadLoggerInfo.Name = "loadLoggerInfo";
            this.loadLoggerInfo.TransparentBG = true;
            // 
            // lstLoggerInfo
            // 
            this.lstLoggerInfo.AutoArrange = false;
            this.lstLoggerInfo.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstLoggerInfo, "lstLoggerInfo");
            this.lstLoggerInfo.FullRowSelect = true;
            this.lstLoggerInfo.GridLines = true;
            this.lstLoggerInfo.HideSelection = false;
            this.lstLoggerInfo.MultiSelect = false;
            this.lstLoggerInfo.Name = "lstLoggerInfo";
            this.lstLoggerInfo.UseCompatibleStateImageBehavior = false;
            this.lstLoggerInfo.View = System.Windows.Forms.View.Details;
            this.lstLoggerInfo.SelectedIndexChanged += new System.EventHandler(this.lstLoggingInfo_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabInstrument);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.splitContainer1);
            this.tabStripPage1.Controls.Add(this.tabLogging);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            // 
            // tabLogging
            // 
            this.tabLogging.BackColor = System.Drawing.Color.Transparent;
            this.tabLogging.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.Caption = "";
            this.tabLogging.Controls.Add(this.btnStop);
            this.tabLogging.Controls.Add(this.btnLog);
            this.tabLogging.Controls.Add(this.btnSetting);
            this.tabLogging.Controls.Add(this.btnDeleteAll);
            this.tabLogging.Controls.Add(this.btnChart);
            this.tabLogging.Controls.Add(this.btnExport);
            this.tabLogging.Controls.Add(this.btnRefresh);
            resources.ApplyResources(this.tabLogging, "tabLogging");
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Opacity = 255;
            this.tabLogging.Speed = 1;
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.filename = null;
            this.btnStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStop.folder = null;
            this.btnStop.Image = global::torlaRia.Properties.Resources.Stop;
            this.btnStop.img = global::torlaRia.Properties.Resources.Stop;
            this.btnStop.img_back = null;
            this.btnStop.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnStop.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnStop.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnStop.InfoComment = "Watch the last and critical error logs";
            this.btnStop.InfoImage = "";
            this.btnStop.InfoTitle = "Log Window";
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnLog
            // 
            this.btnLog.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnLog, "btnLog");
            this.btnLog.filename = null;
            this.btnLog.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLog.FlatAppearance.BorderSize = 0;
            this.btnLog.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLog.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLog.folder = null;
            this.btnLog.Image = global::torlaRia.Properties.Resources.Start;
            this.btnLog.img = global::torlaRia.Properties.Resources.Start;
            this.btnLog.img_back = null;
            this.btnLog.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnLog.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnLog.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnLog.InfoComment = "Watch the last and critical error logs";
            this.btnLog.InfoImage = "";
            this.btnLog.InfoTitle = "Log Window";
            this.btnLog.Name = "btnLog";
            this.btnLog.UseVisualStyleBackColor = true;
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.filename = null;
            this.btnSetting.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSetting.FlatAppearance.BorderSize = 0;
            this.btnSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSetting.folder = null;
            this.btnSetting.Image = global::torlaRia.Properties.Resources.save;
            this.btnSetting.img = global::torlaRia.Properties.Resources.save;
            this.btnSetting.img_back = null;
            this.btnSetting.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSetting.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSetting.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnSetting.InfoComment = "Watch the last and critical error logs";
            this.btnSetting.InfoImage = "";
            this.btnSetting.InfoTitle = "Log Window";
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnDeleteAll, "btnDeleteAll");
            this.btnDeleteAll.filename = null;
            this.btnDeleteAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDeleteAll.FlatAppearance.BorderSize = 0;
            this.btnDeleteAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDeleteAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDeleteAll.folder = null;
            this.btnDeleteAll.img = ((System.Drawing.Image)(resources.GetObject("btnDeleteAll.img")));
            this.btnDeleteAll.img_back = null;
            this.btnDeleteAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDeleteAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDeleteAll.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDeleteAll.InfoComment = "Watch the last and critical error logs";
            this.btnDeleteAll.InfoImage = "";
            this.btnDeleteAll.InfoTitle = "Log Window";
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Tag = "";
            this.btnDeleteAll.UseVisualStyleBackColor = true;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnChart
            // 
            this.btnChart.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnChart, "btnChart");
            this.btnChart.filename = null;
            this.btnChart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnChart.FlatAppearance.BorderSize = 0;
            this.btnChart.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnChart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnChart.folder = null;
            this.btnChart.Image = global::torlaRia.Properties.Resources.Powerpoint32x32;
            this.btnChart.img = global::torlaRia.Properties.Resources.Powerpoint32x32;
            this.btnChart.img_back = null;
            this.btnChart.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnChart.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnChart.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnChart.InfoComment = "Watch the last and critical error logs";
            this.btnChart.InfoImage = "";
            this.btnChart.InfoTitle = "Log Window";
            this.btnChart.Name = "btnChart";
            this.btnChart.UseVisualStyleBackColor = true;
            this.btnChart.Click += new System.EventHandler(this.btnChart_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.filename = null;
            this.btnExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnExport.folder = null;
            this.btnExport.img = ((System.Drawing.Image)(resources.GetObject("btnExport.img")));
            this.btnExport.img_back = null;
            this.btnExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnExport.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnExport.InfoComment = "Watch the last and critical error logs";
            this.btnExport.InfoImage = "";
            this.btnExport.InfoTitle = "Log Window";
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.filename = null;
            this.btnRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefresh.folder = null;
            this.btnRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnRefresh.img")));
            this.btnRefresh.img_back = null;
            this.btnRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRefresh.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefresh.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnRefresh.InfoImage = "diagram.png";
            this.btnRefresh.InfoTitle = "Set the main parameters";
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Speed = 8;
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.Caption = "";
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.Caption = "";
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.Caption = "";
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabDataLogger});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabDataLogger
            // 
            resources.ApplyResources(this.tabDataLogger, "tabDataLogger");
            this.tabDataLogger.Checked = true;
            this.tabDataLogger.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabDataLogger.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabDataLogger.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabDataLogger.Name = "tabDataLogger";
            this.tabDataLogger.TabStripPage = this.tabStripPage1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRemove,
            this.toolStripSeparator1,
            this.menuLoad,
            this.menuVerify});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // menuRemove
            // 
            this.menuRemove.Name = "menuRemove";
            resources.ApplyResources(this.menuRemove, "menuRemove");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuLoad
            // 
            this.menuLoad.Name = "menuLoad";
            resources.ApplyResources(this.menuLoad, "menuLoad");
            // 
            // menuVerify
            // 
            this.menuVerify.Name = "menuVerify";
            resources.ApplyResources(this.menuVerify, "menuVerify");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspMsg,
            this.tssLab});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tspMsg
            // 
            this.tspMsg.Name = "tspMsg";
            resources.ApplyResources(this.tspMsg, "tspMsg");
            this.tspMsg.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // tssLab
            // 
            this.tssLab.Name = "tssLab";
            resources.ApplyResources(this.tssLab, "tssLab");
            this.tssLab.Spring = true;
            // 
            // iDPG3Instrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "iDPG3Instrument";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Instrument_FormClosed);
            this.Load += new System.EventHandler(this.Instrument_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.gbState.ResumeLayout(false);
            this.gbState.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.tabLogging.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabDataLogger;
        private RibbonStyle.TabPanel tabLogging;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.RibbonButton btnRefresh;
        private RibbonStyle.RibbonButton btnExport;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tssLab;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuRemove;
        private System.Windows.Forms.ToolStripMenuItem menuLoad;
        private System.Windows.Forms.ToolStripMenuItem menuVerify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private RibbonStyle.RibbonButton btnChart;
        private System.Windows.Forms.GroupBox gbState;
        private System.Windows.Forms.Label lblDateTime;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lblDataCounts;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblCapacity;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.Label lblIntervalUnit;
        /// <summary>
        /// The designer sets a range of 0.1 to 99999 with one decimal place. RefreshLogState writes
        /// the gauge's interval into it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudInterval;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox7;
        /// <summary>
        /// Single selection in Details view. Each item's Tag carries its DataloggerFileInfo.
        /// </summary>
        private System.Windows.Forms.ListView lstLoggerInfo;
        private RibbonStyle.RibbonButton btnDeleteAll;
        /// <summary>
        /// The designer fills four items from resources, and on DPG4 the constructor removes the
        /// last two.
        /// </summary>
        private System.Windows.Forms.ComboBox cboLoggerType;
        private RibbonStyle.RibbonButton btnSetting;
        private System.Windows.Forms.ComboBox cbxPUnit;
        /// <summary>
        /// Holds two items loaded from resources. RefreshLogState selects one by setting Text to a
        /// temperature symbol.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxTUnit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private RibbonStyle.RibbonButton btnLog;
        private RibbonStyle.RibbonButton btnStop;
        /// <summary>
        /// Its values are percentages. It is shown during downloads and hidden when they end.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar tspMsg;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Semi-transparent overlay with alpha 125, brought in front of the list while data loads
        /// and sent back afterwards.
        /// </summary>
        private torlaRia.Main.Base.MyOpaqueLayer loadLoggerInfo;
        private System.Windows.Forms.Label labLoadingText;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// The constructor shows these radios and label5 only for DPG4, and Off starts checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtOverrideRecOff;
        private System.Windows.Forms.RadioButton rbtOverrideRecOn;

        /// <summary>
        /// Locks the tabs and the list while a recording downloads. lm below unlocks them.
        /// </summary>
        void ll()
        {
            tabDataLogger.Enabled = false;
            tabLogging.Enabled = false;
            lstLoggerInfo.Enabled = false;
        }
        /// <summary>
        /// Undoes ll. RefreshLogData calls it through Invoke when its reading finishes without an
        /// exception.
        /// </summary>
        void lm()
        {
            lstLoggerInfo.Enabled = true;
            tabDataLogger.Enabled = true;
            tabLogging.Enabled = true;
        }
    }
}
