/*
 * Runs a window for one instrument's data logger. It shows the logger state and the stored
 * sessions, controls logging and its settings, clears the memory, charts a session and exports one
 * to a spreadsheet or PDF. Device calls run on background threads, and each UI change goes back
 * through Invoke after a check that the form still has a handle. An export takes the selected
 * row's DataloggerFileInfo, downloads and decodes its bytes in GetDataloggerFileData, turns them
 * into text rows in the shared listviewItems with RefreshLogData, and writes those rows with
 * ExportDataLogger. The chart reads the same listviewItems, so it shows the last downloaded
 * session.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using torlaRia.Main.Base;
using torlaRia.Main.Resource;
using SystemEx.Selbera.Comm;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPG2;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Thermology;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Holds one iDPG2 for its whole life and keeps two pieces of state shared across threads: the
    /// lock that serialises downloads and the row list of the last downloaded session. The list is
    /// written by the export worker thread and read later by the chart button and by the export
    /// thread.
    /// </summary>
    public class iDPG2Instrument : Form
    {
        #region Property & Filed
        /// <summary>
        /// Set once in the constructor with an as-cast, so it is null when the constructor gets an
        /// instrument that is not an iDPG2. Of all the handlers, only the FormClosed handler tests
        /// it for null.
        /// </summary>
        private iDPG2 InstrumentInstance { get; set; }
        /// <summary>
        /// Taken only inside GetDataloggerFileData, around the whole chunked read and decode of a
        /// session.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Rows of the most recently downloaded session. Each row's Item array holds sample number,
        /// time, pressure, atmosphere and temperature as text. RefreshLogData clears and refills
        /// it, ExportDataLogger copies it before use and GetPointList reads it by column index.
        /// </summary>
        private List<ReplaceListViewItem> listviewItems = new List<ReplaceListViewItem>();
        /// <summary>
        /// The threads are started in Instrument_Load and marked as background threads, so an
        /// unfinished device read does not keep the process alive after the last window closes.
        /// </summary>
        private Thread ThrState;
        private Thread ThrInfo;
        /// <summary>
        /// Data rows per sheet. 65500 rows starting at row 12 end at row 65511, within the
        /// 65,536-row limit of the .xls template format.
        /// </summary>
        private const int SHEETNUMBER = 65500;
        #endregion

        #region 事件处理

        /// <summary>
        /// 构造函数
        /// </summary>
        public iDPG2Instrument(iInstrument inst)
        {
            // Must run before SetStyle, because SetStyle walks the controls under panel1 that the
            // designer code creates.
            InitializeComponent();
            // "Azure" has no case in SetStyle, so this applies the default colours, which match
            // the colours the designer code already sets.
            SetStyle("Azure");
            InstrumentInstance = inst as iDPG2;
            // The title reads as the model followed by the custom name in parentheses.
            this.Text = string.Format("{0} ({1})", inst.Model, inst.CustomName);
            this.Tag = 1;
            inst.DiscardString = null;
        }

        /// <summary>
        /// 加载时开启后台线程，历史数据，状态线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instrument_Load(object sender, EventArgs e)
        {
            // Only creating and starting the threads is covered by this catch. Errors inside
            // RefreshLogState and RefreshLogInfo are caught and logged within those methods.
            try
            {
                // State and session list load on two separate threads, so they run at the same
                // time.
                ThrState = new Thread(() =>
                {
                    // Runs at the same time as RefreshLogInfo, so both send requests to the device
                    // in parallel. Each marshals its own UI updates and re-enables the tabs on its
                    // own.
                    RefreshLogState();
                });
                ThrState.IsBackground = true;
                ThrState.Start();

                ThrInfo = new Thread(() =>
                {
                    RefreshLogInfo();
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
            // The cast assumes DeviceInstance is a BaseDevice. For any other connection settings
            // type the device connection is closed here, before the form is disposed.
            if (InstrumentInstance != null && !(((BaseDevice)InstrumentInstance.DeviceInstance).CommInstance.Settings is BLECommSettings))//BLE通讯下不关闭设备，目的为了方便开启Instrument包含ble主页
            {
                ((BaseDevice)(InstrumentInstance.DeviceInstance)).Close();
            }

            // After disposal, the background refresh methods find IsDisposed true at their next
            // check and return without touching controls.
            this.Dispose();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The same existence check guards every button that talks to the device, and a missing
            // instrument only shows a warning.
            if (!InstrumentInstance.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // RefreshStateAndInfo takes an object so it fits ParameterizedThreadStart. Start()
            // with no argument passes null, which the method ignores. Unlike the load path, state
            // and session list are read one after the other on this single thread.
            Thread thr = new Thread(RefreshStateAndInfo);
            thr.IsBackground = true;
            thr.Name = "RefreshLogger";
            // The thread gets the UI culture so resource strings it loads match the window's
            // language.
            thr.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            // Refresh work runs off the UI thread, so the window stays responsive while every
            // session header is queried.
            thr.Start();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (!InstrumentInstance.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // Only the first selected row is used. The designer sets MultiSelect to false, so
                // at most one row is selected anyway. With no selection the click does nothing.
                if (lstLoggerInfo != null && lstLoggerInfo.SelectedItems != null && lstLoggerInfo.SelectedItems.Count > 0)
                {
                    // Both tabs stay disabled until the worker's UI callback or the cancel branch
                    // re-enables them, which stops a second export from starting on the same data.
                    tabDataLogger.Enabled = false;
                    tabLogging.Enabled = false;
                    SaveFileDialog saveDlg = new SaveFileDialog();
                    // The profile's default directory is used only when it exists on disk.
                    // Otherwise the dialog opens wherever it chooses.
                    string directoryPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                    if (Directory.Exists(directoryPath))
                    {
                        saveDlg.InitialDirectory = directoryPath;
                    }
                    saveDlg.Filter = "*.xlsx|*.xlsx";
                    // The file name prefix is the profile's gauge name for this serial number, or
                    // the serial number itself when the profile has none. The prefix is followed
                    // by an underscore and the session start time as 14 digits in yyyyMMddHHmmss
                    // form.
                    string customName = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
                    if (String.IsNullOrEmpty(customName)) customName = InstrumentInstance.SerialNumber;

                    object tagObj = lstLoggerInfo.SelectedItems[0].Tag;
                    DataloggerFileInfo fileInfo = (DataloggerFileInfo)tagObj;
                    // The device time uses '-' separators, which are swapped for ':' so
                    // Convert.ToDateTime can parse it.
                    saveDlg.FileName = string.Format("{0}_{1}", customName, Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':')).ToString("yyyyMMddHHmmss"));

                    if (saveDlg.ShowDialog() == DialogResult.OK)
                    {
                        labLoadingText.Text = iResource.GetString("DownloadingData");
                        labLoadingText.BringToFront();
                        loadLoggerInfo.BringToFront();
                        // The comparison is case-sensitive, so only a lower-case .pdf extension
                        // takes the PDF path and its office-components check.
                        if (Path.GetExtension(saveDlg.FileName).Equals(".pdf"))
                        {
                            if (!OfficeHelper.CheckOfficeComponents(true, true))
                            {
                                return;
                            }
                        }
                        // The download runs on a new thread. RefreshLogData hops to the UI thread
                        // itself, so calling it from the UI thread here would block the window for
                        // the whole transfer.
                        new Thread(() =>
                        {
                            bool result = RefreshLogData(fileInfo);
                            try
                            {
                                // Any exception from Invoke, such as the window closing during the
                                // download, is swallowed by the empty catch below.
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    tspMsg.Visible = false;

                                    // The row count, not the return value of RefreshLogData,
                                    // decides between failure, partial export and full export.
                                    int itemsCounts = listviewItems.Count;
                                    if (itemsCounts == 0)
                                    {
                                        MessageBox.Show(iResource.GetString("MSGGetDataFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        loadLoggerInfo.SendToBack();
                                        labLoadingText.SendToBack();
                                    }
                                    else
                                    {
                                        // Fewer rows than the session's DataCounts means the
                                        // download stopped early. The user chooses whether to
                                        // export the partial data.
                                        if (itemsCounts > 0 && itemsCounts < fileInfo.DataCounts)
                                        {
                                            DialogResult dr = MessageBox.Show(string.Format(iResource.GetString("MSGGetDataBreak"), itemsCounts, fileInfo.DataCounts), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                            if (dr == DialogResult.Yes)
                                            {
                                                labLoadingText.Text = iResource.GetString("GeneratingReport");
                                                // The report is generated on yet another thread so
                                                // the window keeps responding. The UI callback goes
                                                // on at once and re-enables the tabs, so they become
                                                // usable before the file is written.
                                                new Thread(() =>
                                                {
                                                    ExportDataLogger(saveDlg.FileName, fileInfo);
                                                    this.Invoke(new MethodInvoker(() =>
                                                    {
                                                        labLoadingText.SendToBack();
                                                        loadLoggerInfo.SendToBack();

                                                        // File.Exists is checked because ExportDataLogger
                                                        // logs its errors instead of throwing. A failed
                                                        // export therefore shows no prompt. Process.Start on
                                                        // the file path opens it with the program Windows
                                                        // associates with the extension.
                                                        if (File.Exists(saveDlg.FileName) && MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                                        {
                                                            System.Diagnostics.Process.Start(saveDlg.FileName);
                                                        }
                                                    }));
                                                }).Start();
                                            }

                                            else
                                            {
                                                // Declining the partial export only hides the
                                                // overlay. The partial rows stay in listviewItems
                                                // and the chart button can still show them.
                                                loadLoggerInfo.SendToBack();
                                                labLoadingText.SendToBack();
                                            }
                                        }
                                        else
                                        {
                                            labLoadingText.Text = iResource.GetString("GeneratingReport");
                                            new Thread(() =>
                                            {
                                                ExportDataLogger(saveDlg.FileName, fileInfo);
                                                this.Invoke(new MethodInvoker(() =>
                                                {
                                                    loadLoggerInfo.SendToBack();
                                                    labLoadingText.SendToBack();
                                                    if (File.Exists(saveDlg.FileName) && MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                                    {
                                                        System.Diagnostics.Process.Start(saveDlg.FileName);
                                                    }
                                                }));

                                            }).Start();
                                        }
                                    }
                                    tabDataLogger.Enabled = true;
                                    tabLogging.Enabled = true;
                                    tssLab.Text = iResource.GetString("Ready");

                                }));
                            }
                            catch (Exception)
                            {
                            }

                        }).Start();
                    }
                    else
                    {
                        // Cancelling the save dialog re-enables the tabs here, because no worker
                        // thread runs to do it.
                        tabDataLogger.Enabled = true;
                        tabLogging.Enabled = true;
                        tssLab.Text = iResource.GetString("Ready");
                    }

                }
            }

            catch (Exception ex)
            {
                // Hides the loading overlay if anything fails before the worker thread starts, for
                // example a date that Convert.ToDateTime cannot parse.
                labLoadingText.SendToBack();
                loadLoggerInfo.SendToBack();
                LogWrapper.Exception(ex);
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (!InstrumentInstance.IsExist())
            {
                MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Runs on the UI thread, including the RefreshLogInfo call in its finally block, so
            // the window waits while the session list is read again.
            ClearDataloggers();
        }

        private void btnChart_Click(object sender, EventArgs e)
        {
            // Reads no device data. The points come from listviewItems, so the chart is empty
            // until a session has been downloaded by an export.
            DPG2Curve curve = new DPG2Curve(GetPointList(), InstrumentInstance);
            curve.ShowDialog();
        }

        private void btnLog_Click(object sender, EventArgs e)
        {
            try
            {
                if (!InstrumentInstance.IsExist())
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Success is judged by reading the state back, not by the value SetLogging
                // returns.
                bool isSuccess = InstrumentInstance.SetLogging(OpenCloseState.Open);
                // Only a state of Close counts as failure. Any other state enables Stop and
                // refreshes the state panel.
                OpenCloseState currentState = InstrumentInstance.GetDataloggerState();

                if (currentState == OpenCloseState.Close)
                {
                    MessageBox.Show(iResource.GetString("MSGLogError"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    btnLog.Enabled = false;
                    btnStop.Enabled = true;
                    // Called on the UI thread, so its Invoke calls run inline and the window
                    // blocks while the logger state is read.
                    RefreshLogState();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                if (!InstrumentInstance.IsExist())
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The buttons are set before the call. RefreshLogState then sets them from the
                // state read from the device.
                btnLog.Enabled = false;
                btnStop.Enabled = true;

                // The return value is not checked. The button states come from RefreshLogState,
                // which reads the logging state back from the device.
                InstrumentInstance.SetLogging(OpenCloseState.Close);

                RefreshLogState();

            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                if (!InstrumentInstance.IsExist())
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Each setting is sent separately. The state is refreshed only if every one
                // succeeds.
                bool result = InstrumentInstance.SetLoggingInterval(Decimal.ToDouble(nudInterval.Value));

                if (!String.IsNullOrEmpty(cbxPUnit.Text))
                {
                    // The pressure unit is sent as the symbol shown in the list, which
                    // RefreshLogState filled from the device's supported units.
                    result &= InstrumentInstance.SetCurrentUnit(cbxPUnit.Text);
                }

                if (!String.IsNullOrEmpty(cbxTUnit.Text))
                {
                    // The device takes the unit's numeric value as text, not its symbol.
                    if (cbxTUnit.Text.Equals(TemperatureUnit.F.Symbol))
                    {
                        result &= InstrumentInstance.SetTemperatureUnit(TemperatureUnit.F.Value.ToString());
                    }
                    else
                    {
                        result &= InstrumentInstance.SetTemperatureUnit(TemperatureUnit.C.Value.ToString());
                    }
                }

                if (cboLoggerType != null || !String.IsNullOrEmpty(cboLoggerType.Text))
                {
                    // SelectedIndex is -1 when nothing is selected. That falls to the default case
                    // and sends no record type.
                    switch (cboLoggerType.SelectedIndex)
                    {
                        // Index order must match the combo items and the enum order read back in
                        // RefreshLogState.
                        case 0: result &= InstrumentInstance.SetDataloggerType(DataLoggerType.Pressure); break;
                        case 1: result &= InstrumentInstance.SetDataloggerType(DataLoggerType.PressureTemperature); break;
                        case 2: result &= InstrumentInstance.SetDataloggerType(DataLoggerType.PressureAtm); break;
                        case 3: result &= InstrumentInstance.SetDataloggerType(DataLoggerType.PressureAtmTemperature); break;
                        default: break;
                    }
                }

                // If any one setting fails, the state panel is not refreshed and no message is
                // shown, so the controls keep the user's values rather than the device's.
                if (result)
                {
                    RefreshLogState();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Left empty, but the designer code subscribes it to the combo box event, so removing the
        /// method also needs that subscription removed.
        /// </summary>
        private void cbxTUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void lstLoggingInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region 方法

        /// <summary>
        /// Applies the fixed "Azure" style whatever the selection is.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetStyle("Azure");
        }

        /// <summary>
        /// Any name not listed, including the "Azure" used by this form, takes the default colours.
        /// </summary>
        public void SetStyle(String Name)
        {
            // The halo colour only varies for Dark and Nature. Every other case passes its own
            // halo colour directly, and foreColorTemp stays unused.
            Color foreColorTemp = Color.White;
            // Each theme sets the form background and passes a base RGB to SetBase. SetBase
            // derives every ribbon colour from that base, so the base components must leave room
            // for the offsets it adds and subtracts.
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69); foreColorTemp = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, foreColorTemp);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52); foreColorTemp = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, foreColorTemp);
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
                // The default base 215,227,242 reproduces the colours that the designer code
                // assigns to the pages and panels.
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// Recolours the ribbon: the tab strip, its pages, panels and buttons under panel1.
        /// Children are matched by exact type, so subclasses are skipped.
        /// </summary>
        public void SetBase(Int32 R, Int32 G, Int32 B, Color HaloColor)
        {
            // Layout is suspended while colours change across many controls. ResumeLayout(false)
            // at the end does not force an immediate layout pass.
            this.SuspendLayout();
            // Only direct children of panel1 are visited. The strip and page switcher are matched
            // by exact type, and the switcher's descendants are searched three levels down.
            foreach (Control A_ctl in this.panel1.Controls)
            {
                if (typeof(RibbonStyle.TabStrip) == A_ctl.GetType())
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)A_ctl).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)A_ctl).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    // Each item is cast to Tab, so a strip holding any other item type would throw
                    // InvalidCastException here.
                    for (Int32 i = 0; i < ((RibbonStyle.TabStrip)A_ctl).Items.Count; i++)
                    {
                        RibbonStyle.Tab TabButton = (RibbonStyle.Tab)((RibbonStyle.TabStrip)A_ctl).Items[i];
                        // A dark base colour gets a lighter text colour, and a light one gets a
                        // darker text colour.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            // GetBrightness gives HSL lightness from 0 to 1. Example: Dark passes
                            // 87,61,53, whose lightness is (87+53)/2/255, about 0.27, so the
                            // lighter text colour 163,132,119 is used.
                            try
                            {
                                // Color.FromArgb throws when a component leaves 0–255. The catch
                                // falls back to near-white here and near-black in the dark-text
                                // branch. Example: base 215,227,242 gives text 119,136,156.
                                TabButton.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                TabButton.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                TabButton.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                TabButton.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // With the default base 215,227,242 the strip background becomes 191,219,254.
                    A_ctl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }

                // The page switcher gets the same shifted background as the tab strip, so the two
                // areas match.
                if (typeof(RibbonStyle.TabPageSwitcher) == A_ctl.GetType())
                {
                    A_ctl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control B_ctl in A_ctl.Controls)
                    {
                        // Pages use the unshifted base for both their normal and active colours.
                        if (typeof(RibbonStyle.TabStripPage) == B_ctl.GetType())
                        {
                            ((RibbonStyle.TabStripPage)B_ctl).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)B_ctl).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control C_ctl in B_ctl.Controls)
                            {
                                if (typeof(RibbonStyle.TabPanel) == C_ctl.GetType())
                                {
                                    // Panels choose their caption colour with the same brightness
                                    // rule and the same fallback colours as the tabs.
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            C_ctl.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            C_ctl.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            C_ctl.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            C_ctl.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }


                                    ((RibbonStyle.TabPanel)C_ctl).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)C_ctl).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    foreach (Control D_ctl in C_ctl.Controls)
                                    {
                                        // Only RibbonButton children are recoloured. Their
                                        // InfoColor is the base colour, and their text follows the
                                        // same brightness rule.
                                        if (typeof(RibbonStyle.RibbonButton) == D_ctl.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)D_ctl).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton btn1 = (RibbonStyle.RibbonButton)D_ctl;

                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    btn1.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    btn1.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    btn1.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    btn1.ForeColor = Color.FromArgb(10, 10, 10);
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

        /// <summary>
        /// Reads state first and then the session list, both on the calling thread. The parameter
        /// exists only so the method fits a thread start delegate.
        /// </summary>
        private void RefreshStateAndInfo(object param)
        {
            RefreshLogState();
            RefreshLogInfo();
        }

        /// <summary>
        /// Reads the logging state, interval, capacity, units and record type from the gauge off
        /// the UI thread, then shows them in one UI update. The tabs are disabled while it runs and
        /// re-enabled in every case.
        /// </summary>
        private void RefreshLogState()
        {
            try
            {
                #region 获取
                try
                {
                    // This runs on a background thread, and Invoke on a disposed form or a form
                    // without a handle throws. So the form is checked before each hop to the UI
                    // thread.
                    if (this.IsDisposed || !this.IsHandleCreated)
                    {
                        return;
                    }
                    // The tabs are disabled and the pressure unit list is emptied before any
                    // device read, so the user cannot send settings while old and new values are
                    // mixed.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        tabDataLogger.Enabled = false;
                        tabLogging.Enabled = false;
                        cbxPUnit.Items.Clear();
                    }));
                    // All seven device reads run on the calling thread, between the two Invoke
                    // calls, so the UI thread is not held during device communication.
                    DataloggerFileInfo response = InstrumentInstance.GetDataloggerInfo();
                    OpenCloseState state = InstrumentInstance.GetDataloggerState();
                    List<Selbera.Domain.Unit> pressureuUnits = InstrumentInstance.GetPressureSupportUnit();
                    // The clock value is turned into text here with the thread's current culture,
                    // before the UI update.
                    string rtcTime = InstrumentInstance.GetRTCTime().ToString();
                    string currentPUnit = InstrumentInstance.GetPressureUnit();
                    // GetTemperatureUnit turns the device text into the local C or F symbol, so it
                    // matches an entry in cbxTUnit.
                    string currentTUnit = GetTemperatureUnit();
                    int dataLoggerType = (int)InstrumentInstance.GetDataloggerType();
                    if (this.IsDisposed || !this.IsHandleCreated)
                    {
                        return;
                    }
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // The list was cleared in the first Invoke, so repeated refreshes do not
                        // add duplicate units.
                        if (pressureuUnits.Count > 0)
                        {
                            foreach (var item in pressureuUnits)
                            {
                                cbxPUnit.Items.Add(item.Symbol);
                            }
                        }
                        lblState.Text = state == OpenCloseState.Open ? iResource.GetString("LogState_ON") : iResource.GetString("LogState_OFF");
                        // Stop is enabled only while logging is on, and Log only while it is off,
                        // so exactly one of them is available after a refresh.
                        if (state == OpenCloseState.Open)
                        {
                            btnStop.Enabled = true;
                            btnLog.Enabled = false;
                        }
                        else
                        {
                            btnStop.Enabled = false;
                            btnLog.Enabled = true;
                        }

                        // A memory use of 100% (within 0.001) overrides the On/Off text with Full.
                        if (Math.Abs(Convert.ToDouble(response.LoggerSpace) - 100) < 0.001)
                        {
                            lblState.Text = iResource.GetString("LogState_FULL");
                        }

                        // The interval label shows the raw LoggerInterval with an " S" suffix, and
                        // the same value goes into the interval control.
                        lblInterval.Text = string.Format("{0} S", response.LoggerInterval);
                        // Setting NumericUpDown.Value outside 0.1 to 99999 throws. The catch below
                        // logs it and the remaining fields in this block stay unset, but the
                        // finally block still re-enables the tabs.
                        nudInterval.Value = (decimal)response.LoggerInterval;
                        lblCapacity.Text = string.Format("{0}%", response.LoggerSpace);
                        lblDataCounts.Text = response.LoggerEndIndex.ToString();
                        lblDateTime.Text = rtcTime;
                        // Both unit boxes are set by text. The pressure list has just been
                        // refilled, and the temperature list holds the two fixed items from the
                        // designer.
                        cbxPUnit.Text = currentPUnit;
                        cbxTUnit.Text = currentTUnit;
                        // The record-type enum value is used directly as the list index. The combo
                        // items must stay in enum order, the same order btnSetting_Click maps
                        // back.
                        cboLoggerType.SelectedIndex = dataLoggerType;
                    }));

                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                finally
                {
                    // When the form is gone, nothing is touched. Otherwise the tabs are
                    // re-enabled, even after an exception, because the first Invoke disabled them.
                    if (this.IsDisposed || !this.IsHandleCreated)
                    {
                    }
                    else
                    {
                        // The empty catch covers the form closing between the handle check and the
                        // Invoke.
                        try
                        {
                            this.Invoke(new MethodInvoker(() =>
                            {
                                tabDataLogger.Enabled = true;
                                tabLogging.Enabled = true;
                            }));
                        }
                        catch
                        {
                        }
                    }

                }
                #endregion
            }
            finally
            {
            }

        }

        /// <summary>
        /// Lists every stored session by querying each index from 0 to LoggerEndIndex − 1. Each
        /// row's Tag holds its DataloggerFileInfo, which export reads. When called from the UI
        /// thread, as ClearDataloggers does, each Invoke runs inline and the window blocks until
        /// every session is read.
        /// </summary>
        private void RefreshLogInfo()
        {
            try
            {
                #region 获取
                try
                {
                    if (this.IsDisposed || !this.IsHandleCreated)
                    {
                        return;
                    }
                    // The translucent overlay and its label cover the session list while headers
                    // download.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        labLoadingText.Text = iResource.GetString("DownloadingData");
                        labLoadingText.BringToFront();
                        loadLoggerInfo.BringToFront();
                    }));
                    // LoggerEndIndex from this summary is the number of sessions queried below.
                    // Sessions are numbered from 0 on the device and from 1 in the list.
                    DataloggerFileInfo loggerinfo = InstrumentInstance.GetDataloggerInfo();
                    if (this.IsDisposed || !this.IsHandleCreated)
                    {
                        return;
                    }
                    this.Invoke(new MethodInvoker(() =>
                    {
                        tspMsg.Visible = true;
                        // Both numerators are 0, so this always shows zero progress before the
                        // loop starts.
                        tssLab.Text = loggerinfo.LoggerEndIndex > 0 ? string.Format("0.00%({0}/{1})", 0 / loggerinfo.LoggerEndIndex, 0 / loggerinfo.LoggerEndIndex) : "0.00%";
                        tspMsg.Value = loggerinfo.LoggerEndIndex > 0 ? Convert.ToInt32(0 * 1.0 / loggerinfo.LoggerEndIndex * 100) : 0;

                    }));

                    List<ListViewItem> listViewItems = new List<ListViewItem>();
                    // One device request per session, so the time to refresh grows with the number
                    // of stored sessions.
                    for (int i = 0; i < loggerinfo.LoggerEndIndex; i++)
                    {
                        DataloggerFileInfo info = InstrumentInstance.GetDataloggerFileInfo(i);
                        // Interval and total time are stored in milliseconds. The Interval column
                        // shows seconds, so 1500 shows as 1.5.
                        TimeSpan interval = TimeSpan.FromMilliseconds(info.LoggerInterval);
                        TimeSpan totaltime = TimeSpan.FromMilliseconds(info.LoggerTotalTime);
                        // Column order: hidden blank, number, start date and time, interval in
                        // seconds, record type name, span, sample count. Example span: 90061500 ms
                        // is 1 day, 1 h, 1 min and 1.5 s, shown as 01.01:01:01.5.
                        ListViewItem item = new ListViewItem(new string[] { "",
                            string.Format("{0}", i + 1),
                            info.LoggerDate + " " + info.LoggerTime,
                            interval.TotalSeconds.ToString(),
                            string.Format("{0}",info.ContentType),
                            totaltime.ToString(@"dd\.hh\:mm\:ss\.f"),
                            string.Format("{0}",info.DataCounts)
                        });
                        item.Tag = info;
                        listViewItems.Add(item);

                        // Invoke waits for the UI thread, so the lambda reads the shared loop
                        // variable i before the loop moves on, and each update shows the right
                        // count.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            // Progress by sessions read. With 3 sessions it shows 33.33%, 66.67%
                            // and then 100%.
                            tssLab.Text = string.Format("{0}%({1}/{2})", DataConverter.Round45(((i + 1) * 1.0 / loggerinfo.LoggerEndIndex) * 100, 2), i + 1, loggerinfo.LoggerEndIndex);
                            tspMsg.Value = Convert.ToInt32((i + 1) * 1.0 / loggerinfo.LoggerEndIndex * 100);
                        }));
                    }
                    if (this.IsDisposed || !this.IsHandleCreated)
                    {
                        return;
                    }
                    this.Invoke(new MethodInvoker(() =>
                    {
                        labLoadingText.SendToBack();
                        loadLoggerInfo.SendToBack();

                        // ListView.Clear removes both the items and the columns, which is why the
                        // columns are added again on every refresh.
                        lstLoggerInfo.Clear();
                        // The first column and the TaskCategory column have width 0, so they stay
                        // hidden but keep row field indexes aligned.
                        lstLoggerInfo.Columns.Add("", 0, HorizontalAlignment.Right);
                        lstLoggerInfo.Columns.Add(iResource.GetString("No."), 60, HorizontalAlignment.Center);
                        lstLoggerInfo.Columns.Add(iResource.GetString("LogTime"), 150, HorizontalAlignment.Center);
                        lstLoggerInfo.Columns.Add(iResource.GetString("Interval"), 150, HorizontalAlignment.Center);
                        lstLoggerInfo.Columns.Add(iResource.GetString("TaskCategory"), 0, HorizontalAlignment.Center);
                        lstLoggerInfo.Columns.Add(iResource.GetString("LogSpan"), 150, HorizontalAlignment.Center);
                        lstLoggerInfo.Columns.Add(iResource.GetString("Samples"), 150, HorizontalAlignment.Center);
                        lstLoggerInfo.Items.AddRange(listViewItems.ToArray());
                        // The list's own Tag keeps the summary, while each row's Tag keeps its
                        // session's info.
                        lstLoggerInfo.Tag = loggerinfo;

                        // Export, Clear and Chart are enabled only when at least one session
                        // exists. The first row is preselected so Export has a target.
                        if (lstLoggerInfo.Items.Count > 0)
                        {
                            // Selecting row 0 gives Export a target without a click. After a
                            // refresh any earlier selection is lost.
                            lstLoggerInfo.Items[0].Selected = true;
                            btnExport.Enabled = btnDeleteAll.Enabled = btnChart.Enabled = true;
                        }
                        else
                        {
                            btnExport.Enabled = btnDeleteAll.Enabled = btnChart.Enabled = false;
                        }



                    }));

                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                finally
                {
                    // Runs after success or failure: it hides the progress bar, resets the status
                    // text, shows the list and re-enables both tabs.
                    if (this.IsDisposed || !this.IsHandleCreated)
                    {
                    }
                    else
                    {
                        try
                        {
                            this.Invoke(new MethodInvoker(() =>
                            {
                                tspMsg.Visible = false;
                                tssLab.Text = iResource.GetString("Ready");
                                lstLoggerInfo.Visible = true;
                                tabDataLogger.Enabled = true;
                                tabLogging.Enabled = true;
                            }));
                        }
                        catch
                        {
                        }
                    }

                }
                #endregion
            }
            finally
            {
            }
        }

        /// <summary>
        /// Turns the selected session into display rows in listviewItems. It returns false only
        /// when an exception is thrown. listviewItems is cleared first, so after a failure it holds
        /// at most the rows built before the error.
        /// </summary>
        private bool RefreshLogData(DataloggerFileInfo fileInfo)
        {

            try
            {
                // Disables the tabs and the session list while the data is read, so another export
                // cannot change the selection mid-download.
                this.Invoke(new MethodInvoker(() =>
                {
                    tabDataLogger.Enabled = false;
                    tabLogging.Enabled = false;
                    lstLoggerInfo.Enabled = false;
                }));
                // Cleared before the download, so if the download throws, the chart and export see
                // only rows built before the error.
                listviewItems.Clear();
                // Called on the export worker thread. The method takes the download lock and
                // updates the session row and the progress bar through Invoke.
                DataloggerFileData fileData = GetDataloggerFileData(fileInfo);
                DataLoggerStruct data = new DataLoggerStruct { DataLoggerFileInfo = fileInfo, DataLoggerFileData = fileData };

                PressureModelRange prm = InstrumentInstance.PressureModelRange;
                // Pressure decimals come from the gauge range in the session's unit, with 6 as the
                // third argument. Temperature is always rounded to 2 places.
                int digitPreF = DataLengthRound.GetDigits(prm.PressureRange, fileInfo.PressureUnitID, 6);

                ReplaceListViewItem item = new ReplaceListViewItem();
                Unit pressureUnit = InstrumentInstance.GetCustomeUnit(fileInfo.PressureUnitID);
                string temperatureUnit = cbxTUnit.Text;
                if (null != data.DataLoggerFileData.PressureDatas)
                {
                    // The loop runs over the pressure list. The atmosphere and temperature lists
                    // are indexed with the same i, which holds because the decoder adds one value
                    // to each of its lists per record.
                    int count = data.DataLoggerFileData.PressureDatas.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // A record type outside these four adds no row for that sample, so
                        // listviewItems would end up shorter than the pressure list.
                        if (fileInfo.ContentType == DataLoggerType.Pressure)
                        {
                            // Row layout: number (from 1), sample time, pressure, atmosphere,
                            // temperature. "-----" fills any column the record type does not
                            // contain. The sample time is the start time plus interval × i
                            // milliseconds. Example: a 500 ms interval puts sample 3 (i = 2) one
                            // second after the start.
                            item = new ReplaceListViewItem(new string[] { 
                            string.Format("{0}",i+1),
                            Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':')).AddMilliseconds(fileInfo.LoggerInterval * i).ToString(),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.PressureDatas[i],digitPreF)),
                            string.Format("{0}","-----"),
                            string.Format("{0}","-----")
                               });
                            listviewItems.Add(item);
                        }
                        else if (fileInfo.ContentType == DataLoggerType.PressureAtm)
                        {
                            // The sample time is written with DateTime.ToString under the current
                            // culture. GetPointList parses it back with DateTime.Parse, so both
                            // must run under the same culture.
                            item = new ReplaceListViewItem(new string[] { 
                            string.Format("{0}",i+1),
                            Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':')).AddMilliseconds(fileInfo.LoggerInterval * i).ToString(),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.PressureDatas[i],digitPreF)),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.AtmDatas[i],digitPreF)),
                            string.Format("{0}","-----")
                               });
                            listviewItems.Add(item);
                        }
                        else if (fileInfo.ContentType == DataLoggerType.PressureTemperature)
                        {
                            // Temperature always gets 2 decimals. Example: 23.456 becomes 23.46 if
                            // DataConverter.Round rounds half away from zero.
                            item = new ReplaceListViewItem(new string[] { 
                            string.Format("{0}",i+1),
                            Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':')).AddMilliseconds(fileInfo.LoggerInterval * i).ToString(),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.PressureDatas[i],digitPreF)),
                            string.Format("{0}","-----"),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.TemperatureDatas[i],2))
                               });
                            listviewItems.Add(item);
                        }
                        else if (fileInfo.ContentType == DataLoggerType.PressureAtmTemperature)
                        {
                            item = new ReplaceListViewItem(new string[] { 
                            string.Format("{0}",i+1),
                            Convert.ToDateTime(fileInfo.LoggerDate + " " + fileInfo.LoggerTime.Replace('-', ':')).AddMilliseconds(fileInfo.LoggerInterval * i).ToString(),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.PressureDatas[i],digitPreF)),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.AtmDatas[i],digitPreF)),
                            string.Format("{0}",DataConverter.Round(data.DataLoggerFileData.TemperatureDatas[i],2))
                               });
                            listviewItems.Add(item);
                        }
                    }
                    // The raw float lists are dropped once the rows are built, because the rows
                    // alone are needed for export and charting.
                    data.DataLoggerFileData = default(DataloggerFileData);
                    // Runs after the float lists are dropped, so the collection can reclaim them
                    // before the next step.
                    ClearMemory();
                }
                // Re-enables only on the success path. In the catch below, the controls disabled
                // at the start stay disabled.
                this.Invoke(new MethodInvoker(() =>
                {
                    lstLoggerInfo.Enabled = true;
                    tabDataLogger.Enabled = true;
                    tabLogging.Enabled = true;
                }));
                // Also true when the download gave no pressure list at all, so the caller relies
                // on the row count rather than this value.
                return true;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }

        }

        private void ExportDataLogger(string fileName, DataloggerFileInfo fileInfo)
        {
            try
            {
                // The profile culture picks the template folder and the chart label language,
                // independently of the window's UI culture.
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The template path depends on the profile culture and on the instrument class
                // name, so each model and language needs its own DataLogging.xls.
                string templateFileName = string.Format("{0}\\{1}\\Templates\\{2}\\DataLogging.xls",
                    System.Windows.Forms.Application.StartupPath, culture, InstrumentInstance.GetType().Name);
                // Works on a copy, so clearing listviewItems later does not change the rows being
                // written.
                List<ReplaceListViewItem> logger = new List<ReplaceListViewItem>(listviewItems);
                AsposeHelper helper = new AsposeHelper(templateFileName);
                List<CellValue> cellValues = new List<CellValue>();
                string punit = PRESUnit.Items[InstrumentInstance.UnitIndex].Name;
                string tunit = cbxTUnit.Text;
                PressureModelRange prm = InstrumentInstance.PressureModelRange;
                // Instrument details fill column 2 of rows 4 to 9, in this order: model, serial
                // number, range, version, birthday, saving function.
                int rowIndex = 4;
                // Header cells are written to the template sheet before any copy is made, so each
                // copy inherits them.
                cellValues.Add(new CellValue(rowIndex, 2, InstrumentInstance.Model));
                cellValues.Add(new CellValue(rowIndex + 1, 2, InstrumentInstance.SerialNumber));
                // The range cell reads as lower value, a tilde, upper value in parentheses,
                // followed by the unit.
                cellValues.Add(new CellValue(rowIndex + 2, 2, string.Format("({0}~{1}){2}", prm.PressureRange.LowerValue.ToString(),
                   prm.PressureRange.UpperValue.ToString(), prm.PressureRange.Unit)));
                cellValues.Add(new CellValue(rowIndex + 3, 2, InstrumentInstance.Version.ToString()));
                cellValues.Add(new CellValue(rowIndex + 4, 2, InstrumentInstance.Birthday));
                cellValues.Add(new CellValue(rowIndex + 5, 2, InstrumentInstance.FunOfSave));

                // Headings carry the units stored with the session, not the units currently set on
                // the gauge.
                cellValues.Add(new CellValue(rowIndex + 7, 2, iResource.GetString("Pressure") + string.Format("({0})", Unit.Parse(fileInfo.PressureUnitID))));
                cellValues.Add(new CellValue(rowIndex + 7, 3, iResource.GetString("Atmosphere") + string.Format("({0})", Unit.Parse(fileInfo.PressureUnitID))));
                cellValues.Add(new CellValue(rowIndex + 7, 4, iResource.GetString("Temperature") + string.Format("({0})", Unit.Parse(fileInfo.TemperatureUnitID))));

                helper.SetDataByLocation(cellValues, "Certificate", false);
                cellValues = null;

                // Number of sheets is the row count divided by SHEETNUMBER, rounded up. Example:
                // 140000 rows gives 3 sheets, named Certificate, Certificate1 and Certificate2. An
                // empty download gives 0, and only the template sheet is used.
                int sheetIndex = (int)Math.Ceiling(logger.Count * 1.0 / SHEETNUMBER);
                // Copies are made after the header cells are written to Certificate, so every
                // extra sheet carries the same header.
                for (int i = 1; i < sheetIndex; i++)
                {
                    helper.CopySheet("Certificate", string.Format("Certificate{0}", i));
                }
                List<List<string>> list = new List<List<string>>();
                // Flattens each row into a list of strings. This full list feeds the charts and is
                // also sliced into per-sheet chunks below.
                for (int i = 0; i < logger.Count; i++)
                {
                    List<string> arrays = new List<string>();
                    for (int j = 0; j < logger[i].Item.Length; j++)
                    {
                        arrays.Add(logger[i].Item[j]);
                    }
                    list.Add(arrays);
                }
                int count = SHEETNUMBER;
                List<List<List<string>>> tmp = new List<List<List<string>>>();
                for (var i = 0; i < list.Count; i = i + SHEETNUMBER)
                {
                    // Take then Skip cuts consecutive slices. With 140000 rows, count runs 65500,
                    // 131000, 140000, and the slices are [0,65500), [65500,131000) and
                    // [131000,140000). The last slice is clamped to the list size, not to a
                    // multiple of SHEETNUMBER.
                    List<List<string>> listTmp = list.Take(count).Skip(i).ToList();
                    // The next Take limit grows by SHEETNUMBER but is clamped to the row count.
                    // Example with 100 rows: the first slice is Take(65500).Skip(0), giving 100
                    // rows, count becomes 100, and the loop ends.
                    count = count + SHEETNUMBER < list.Count ? count + SHEETNUMBER : list.Count;
                    tmp.Add(listTmp);
                }

                // A culture name the framework does not recognise throws here. The outer catch
                // logs it, and no file is written.
                System.Globalization.CultureInfo info = new System.Globalization.CultureInfo(culture);
                // Charts are built from the full row list before it is released, so they cover
                // every sample, not one sheet's slice. Chart labels use the profile culture so
                // they match the template's language.
                helper.SetPicturesByComment(helper.ExportCharts(list, this, new List<string> {
                    iResource.GetString("Pressure", info),
                    iResource.GetString("Atmosphere", info),
                    iResource.GetString("Temperature",info)
                }, new List<string> {
                     Unit.Parse(fileInfo.PressureUnitID).ToString(),
                     Unit.Parse(fileInfo.PressureUnitID).ToString(),
                     Unit.Parse(fileInfo.TemperatureUnitID).ToString()
                 }));
                list = null;

                // Column headings go in row 11 (rowIndex 4 + 7). Data rows are written from row 12
                // on every sheet. Column k of a row is the k-th field of the list row: number,
                // time, pressure, atmosphere, temperature.
                int dataRowIndex = 11;
                for (int i = 0; i < tmp.Count; i++)
                {
                    // Forces a collection before each sheet, so the previous sheet's cell list can
                    // be reclaimed before the next is built.
                    ClearMemory();
                    List<CellValue> cellValuesTmp = new List<CellValue>();

                    List<List<string>> entityTmp = tmp[i];
                    for (int j = 0; j < entityTmp.Count; j++)
                    {
                        List<string> entityTmp2 = entityTmp[j];
                        for (int k = 0; k < entityTmp2.Count; k++)
                        {
                            // The row index is 12 plus j, and the column index starts at 0.
                            // Example: field 2 (pressure) of the first row of a slice goes to row
                            // 12, column 2.
                            cellValuesTmp.Add(new CellValue(dataRowIndex + 1 + j, k, entityTmp2[k]));
                        }

                    }
                    // Slice 0 goes to the template sheet and slice i to the copy named
                    // Certificate{i}. The names must match those made by CopySheet above.
                    if (i == 0)
                    {
                        helper.SetDataByLocation(cellValuesTmp, "Certificate", true);
                    }
                    else
                    {
                        helper.SetDataByLocation(cellValuesTmp, string.Format("Certificate{0}", i), true);
                    }
                }
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // A PDF is produced from a temporary .xlsx of the same name next to the
                    // target. That file is deleted after conversion, so an existing .xlsx with
                    // that name is overwritten and then removed.
                    String filePath = Path.ChangeExtension(fileName, "xlsx");

                    helper.WriteToFile(filePath);
                    // The conversion reads the temporary .xlsx and writes the PDF at the requested
                    // path.
                    ExportHelper.XLSConvertToPDF(filePath, fileName);
                    System.Threading.Thread.Sleep(100);
                    // If the delete throws, for example because the file is still locked, the
                    // catch below logs it. The PDF has already been written.
                    File.Delete(filePath);
                }
                else { helper.WriteToFile(fileName); }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Imports the Windows function that sets the process working set limits. ClearMemory
        /// passes -1 for both limits.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        private static extern int SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);
        /// <summary>
        /// Forces a collection, then asks Windows to trim the process working set. Passing -1 for
        /// both sizes removes as many pages as possible.
        /// </summary>
        public void ClearMemory()
        {
            // GC.Collect blocks the calling thread. ClearMemory is called once per sheet during
            // export and once after decoding, which adds to their time.
            GC.Collect();
            GC.SuppressFinalize(this);
            // The native call is only made on Windows NT-family platforms. Elsewhere only the
            // collection runs.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// The password entered in the dialog is passed to the gauge, which decides whether to
        /// clear. The list is reloaded in the finally block, so it is reloaded after success,
        /// failure or cancel.
        /// </summary>
        public void ClearDataloggers()
        {
            try
            {
                Password pw = new Password(true);
                if (pw.ShowDialog() == DialogResult.OK)
                {
                    // The dialog returns the entered password through its Tag. An exception here
                    // is logged, and the finally block still reloads the list.
                    string password = pw.Tag.ToString();
                    if (InstrumentInstance.ClearDatalogger(password))
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Runs on the caller's thread. From the button handler that is the UI thread, so
                // the reload blocks the window until every session is read.
                RefreshLogInfo();
            }
        }

        /// <summary>
        /// Builds chart points from the rows of the last downloaded session. With nothing
        /// downloaded, the list is empty.
        /// </summary>
        private List<PressureData> GetPointList()
        {
            iDPG2 dpg2 = InstrumentInstance;
            // GetPressureDigits is called with the gauge's own unit as the target, so the
            // conversion is from that unit to itself.
            int digitCount = GetPressureDigits(dpg2, dpg2.UnitIndex);
            List<PressureData> list = new List<PressureData>();
            PressureData data = null;
            for (int i = 0; i < listviewItems.Count; i++)
            {
                float result = 0f;
                string atmText = listviewItems[i].Item[3];
                if (float.TryParse(atmText, out result))
                {
                    atmText = result.ToString(string.Format("F{0}", digitCount));
                }
                // A row holds number, time, pressure, atmosphere, temperature ("-----" where the record has none).
                float temperature;
                // Columns without a value hold "-----". TryParse fails on them and temperature
                // stays 0, so a pressure-only session charts a temperature of 0.
                float.TryParse(listviewItems[i].Item[4], out temperature);
                // Time and pressure are parsed without a fallback. Text that does not parse under
                // the current culture throws out of the chart button handler.
                data = new PressureData(DateTime.Parse(listviewItems[i].Item[1]), float.Parse(listviewItems[i].Item[2]), null, temperature, null, 0);
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Digits are 5 minus the number of digits in the range's rounded upper value in the target
        /// unit, with a minimum of 0. Examples: a converted range of 700 gives 2 decimals, and
        /// 250000 gives -1, which is raised to 0.
        /// </summary>
        private int GetPressureDigits(iDPG2 idpg2, int destUnitIndex)
        {
            //1.取出当前量程,找到量程对应的基础单位带来的数值(URV)
            //2.根据目标单位,将基础单位值转换为目标单位的数值
            //3.求出目标单位数值的数字长度
            //4.默认总长度为5,根据求出的数字长度,求出小数点位数
            double urv = idpg2.URV;//基础单位量程,如1psi其基础单位为0.069047,单位为bar,那么urv=0.069047
            double capcityUrv = UnitCollection.Convert(urv, idpg2.UnitIndex, destUnitIndex);//根据箭头所指单位的规则,将对应单位转换,如1psi,目标单位是mmHg,则转换后为51.715
            int capacityLength = Math.Round(capcityUrv).ToString().Length;//求出转换后,数值的长度,如51.715的长度为2
            int digitcount = 5 - capacityLength;//求出小数点位数,实际上lengh选取是根据统一特定单位下转换后的数值长度
            return digitcount > 0 ? digitcount : 0;//小数点位数最小为0
        }

        /// <summary>
        /// Maps the device's unit text to the local symbol when it contains C or F. Any other text
        /// is returned unchanged.
        /// </summary>
        private string GetTemperatureUnit()
        {
            // Contains is case-sensitive and C is tested first, so text holding both letters maps
            // to C, and lower-case text is returned unchanged.
            string temperature = InstrumentInstance.GetTemperatureUnit();
            if (temperature.Contains("C"))
            {
                return TemperatureUnit.C.Symbol;
            }
            else if (temperature.Contains("F"))
            {
                return TemperatureUnit.F.Symbol;
            }
            return temperature;
        }

        public DataloggerFileData GetDataloggerFileData(DataloggerFileInfo fileInfo)
        {
            // The three lists start empty, so callers always get non-null lists, even after a
            // failure.
            DataloggerFileData dataloggerFileData = new DataloggerFileData()
            {
                PressureDatas = new List<float>(),
                AtmDatas = new List<float>(),
                TemperatureDatas = new List<float>()
            };

            // Serialises downloads so two exports cannot interleave requests to the device or
            // share the progress state.
            lock (locker)
            {
                try
                {
                    int defaultReadSize = 2048;//每次读取的长度
                    // Over this connection type each request asks for 200 bytes instead of 2048.
                    if (((BaseDevice)InstrumentInstance.DeviceInstance).CommInstance.Settings is Selbera.Comm.Core.BLEDCommSettings) defaultReadSize = 200;
                    // Passed by ref into GetAllLogData, which resets it to defaultReadSize after
                    // each chunk.
                    int readDataLength = defaultReadSize;
                    List<byte> byteDatas = new List<byte>();
                    // Byte offset into the session. GetAllLogData advances it by ref, so each
                    // extra read round continues from where the last one stopped.
                    int startIndex = 0;
                    // Bytes per stored record: each value is a 4-byte float. Pressure is 4 bytes,
                    // pressure+temperature and pressure+atmosphere are 8, and all three are 12.
                    // The decode loops below step through the bytes by this size.
                    int recordOnce = 4;
                    // A record type outside the four cases keeps the 4-byte size.
                    switch (fileInfo.ContentType)
                    {
                        case DataLoggerType.Pressure:
                            recordOnce = recordOnce;
                            break;

                        case DataLoggerType.PressureTemperature:
                            recordOnce *= 2;
                            break;

                        case DataLoggerType.PressureAtm:
                            recordOnce *= 2;
                            break;

                        case DataLoggerType.PressureAtmTemperature:
                            recordOnce *= 3;
                            break;
                    }

                    this.Invoke(new MethodInvoker(() =>
                            {
                                tspMsg.Visible = true;
                                // Shows zero progress in records before the first chunk. A file
                                // size of 0 shows 0.00%(0/0) so there is no division by zero.
                                tssLab.Text = fileInfo.FileSize > 0 ? string.Format("0.00%({0}/{1})", startIndex / recordOnce, fileInfo.FileSize / recordOnce) : "0.00%(0/0)";
                                tspMsg.Value = fileInfo.FileSize > 0 ? Convert.ToInt32(startIndex * 1.0 / fileInfo.FileSize * 100) : 0;
                            }));

                    // Reads everything the session held when it was listed.
                    GetAllLogData(fileInfo.FileIndex, fileInfo.FileSize, defaultReadSize, ref readDataLength, byteDatas, ref startIndex, recordOnce);
                    // The session is re-queried because its size can grow while it is being read.
                    // Each extra round continues from startIndex and reads only the new bytes. The
                    // loop ends once the size stops growing, and fileInfo then describes the data
                    // actually read.
                    DataloggerFileInfo newFileInfo = InstrumentInstance.GetDataloggerFileInfo(fileInfo.FileIndex);
                    while (newFileInfo.FileSize > fileInfo.FileSize)
                    {
                        fileInfo = newFileInfo;
                        GetAllLogData(fileInfo.FileIndex, fileInfo.FileSize, defaultReadSize, ref readDataLength, byteDatas, ref startIndex, recordOnce);
                        newFileInfo = InstrumentInstance.GetDataloggerFileInfo(fileInfo.FileIndex);
                    }

                    this.Invoke(new MethodInvoker(() =>
                    {
                        TimeSpan interval = TimeSpan.FromMilliseconds(fileInfo.LoggerInterval);
                        TimeSpan totaltime = TimeSpan.FromMilliseconds(fileInfo.LoggerTotalTime);
                        ListViewItem item = new ListViewItem(new string[] { "",
                            string.Format("{0}",fileInfo.FileIndex+1),
                            fileInfo.LoggerDate + " " + fileInfo.LoggerTime,
                            interval.TotalSeconds.ToString(),
                            string.Format("{0}",fileInfo.ContentType),
                            totaltime.ToString(@"dd\.hh\:mm\:ss\.f"),
                            string.Format("{0}",fileInfo.DataCounts)
                        });
                        // The replaced row's Tag gets the re-queried info, so a later export of
                        // the same row expects the grown size.
                        item.Tag = fileInfo;
                        // This relies on list row i being session i, the order RefreshLogInfo adds
                        // them in. The row is replaced so its sample count and span match the data
                        // just read, and it is reselected.
                        lstLoggerInfo.Items[fileInfo.FileIndex] = item;
                        lstLoggerInfo.Refresh();
                        lstLoggerInfo.Items[fileInfo.FileIndex].Selected = true;
                    }));
                    // With no bytes, all three lists stay empty. The do-while loops below run once
                    // before testing, so they must not run on empty input.
                    if (byteDatas.Count <= 0)
                    {
                    }
                    else
                    {
                        // Values are decoded with BitConverter, which uses the machine's byte
                        // order. Each record is split at offsets 0, 4 and 8.
                        switch ((int)fileInfo.ContentType)
                        {
                            case (int)DataLoggerType.Pressure:
                                {

                                    int execCount = 0;
                                    // Steps through the bytes one record at a time. If the byte
                                    // count is not a multiple of the record size, the last partial
                                    // record indexes past the end. The catch below then returns
                                    // the values decoded before it.
                                    do
                                    {
                                        byte[] array1tmp = { byteDatas[execCount], byteDatas[execCount + 1], byteDatas[execCount + 2], byteDatas[execCount + 3] };
                                        dataloggerFileData.PressureDatas.Add(BitConverter.ToSingle(array1tmp, 0));
                                        execCount = execCount + recordOnce;
                                    } while (execCount < byteDatas.Count);
                                    break;
                                }
                            case (int)DataLoggerType.PressureTemperature:
                                {
                                    int execCount = 0;
                                    // Example: 16 bytes give two records at offsets 0 and 8. Each
                                    // record yields one pressure value and one temperature value.
                                    do
                                    {
                                        byte[] array1tmp = { byteDatas[execCount], byteDatas[execCount + 1], byteDatas[execCount + 2], byteDatas[execCount + 3] };
                                        byte[] array2tmp = { byteDatas[execCount + 4], byteDatas[execCount + 5], byteDatas[execCount + 6], byteDatas[execCount + 7] };
                                        dataloggerFileData.PressureDatas.Add(BitConverter.ToSingle(array1tmp, 0));
                                        dataloggerFileData.TemperatureDatas.Add(BitConverter.ToSingle(array2tmp, 0));
                                        execCount = execCount + recordOnce;
                                    } while (execCount < byteDatas.Count);
                                    break;
                                }
                            case (int)DataLoggerType.PressureAtm:
                                {
                                    int execCount = 0;
                                    do
                                    {
                                        byte[] array1tmp = { byteDatas[execCount], byteDatas[execCount + 1], byteDatas[execCount + 2], byteDatas[execCount + 3] };
                                        byte[] array2tmp = { byteDatas[execCount + 4], byteDatas[execCount + 5], byteDatas[execCount + 6], byteDatas[execCount + 7] };
                                        dataloggerFileData.PressureDatas.Add(BitConverter.ToSingle(array1tmp, 0));
                                        dataloggerFileData.AtmDatas.Add(BitConverter.ToSingle(array2tmp, 0));
                                        execCount = execCount + recordOnce;
                                    } while (execCount < byteDatas.Count);
                                    break;
                                }
                            case (int)DataLoggerType.PressureAtmTemperature:
                                {
                                    int execCount = 0;
                                    do
                                    {
                                        // Within a three-value record, the byte order is pressure,
                                        // then temperature, then atmosphere. The columns built
                                        // from it in RefreshLogData are in a different order:
                                        // pressure, atmosphere, temperature.
                                        byte[] array1tmp = { byteDatas[execCount], byteDatas[execCount + 1], byteDatas[execCount + 2], byteDatas[execCount + 3] };
                                        byte[] array2tmp = { byteDatas[execCount + 4], byteDatas[execCount + 5], byteDatas[execCount + 6], byteDatas[execCount + 7] };
                                        byte[] array3tmp = { byteDatas[execCount + 8], byteDatas[execCount + 9], byteDatas[execCount + 10], byteDatas[execCount + 11] };

                                        dataloggerFileData.PressureDatas.Add(BitConverter.ToSingle(array1tmp, 0));
                                        dataloggerFileData.TemperatureDatas.Add(BitConverter.ToSingle(array2tmp, 0));
                                        dataloggerFileData.AtmDatas.Add(BitConverter.ToSingle(array3tmp, 0));
                                        execCount = execCount + recordOnce;
                                    } while (execCount < byteDatas.Count);
                                    break;
                                }
                        }
                    }
                    return dataloggerFileData;
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    // Returns whatever the lists hold at the moment of the error, so the caller
                    // may get fewer samples than the session has.
                    return dataloggerFileData;
                }
            }

        }

        /// <summary>
        /// Reads one session's bytes in chunks starting at startIndex and appends them to
        /// byteDatas. On return, startIndex is the count of bytes actually received. A null or
        /// short chunk ends the loop, so the loop stops at the end of the data or on a failed read.
        /// An exception is logged and also ends the loop, and the bytes read so far are kept.
        /// startIndex and readLength are passed by ref so a second call can continue where this one
        /// stopped.
        /// </summary>
        private void GetAllLogData(int fileIndex, int fileSize, int defaultReadSize, ref int readLength, List<byte> byteDatas, ref int startIndex, int recordOnce)
        {
            // The body runs before the size test, so one request is sent even when startIndex has
            // already reached fileSize.
            do
            {
                try
                {
                    // Returns null when every attempt failed, or a chunk whose length can differ
                    // from readLength.
                    byte[] datas = GetDataLoggerBYIndex(fileIndex, startIndex, ref readLength, fileSize);
                    if (datas != null)
                    {
                        byteDatas.AddRange(datas);
                    }
                    // The status bar is updated after every chunk, including the final short one.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Progress counts whole records, not bytes. If the device returned more
                        // than the recorded file size, total is raised to count so the bar never
                        // passes 100. Example: 2400 bytes of 8-byte records gives a total of 300.
                        int count = byteDatas.Count / recordOnce;
                        int total = fileSize / recordOnce;
                        if (count > total)
                            total = count;
                        double percent = count * 1.0 / total * 100;
                        tssLab.Text = fileSize > 0 ? string.Format("{0}%({1}/{2})", DataConverter.Round45(percent, 2), count, total) : "0.00%(0/0)";
                        tspMsg.Value = fileSize > 0 ? Convert.ToInt32(percent) : 0;
                    }));

                    // A chunk shorter than the requested length is taken as the end of the data.
                    // startIndex then moves by the bytes really received, not by readLength, so a
                    // later round resumes at the right offset. Example: requesting 2048 at offset
                    // 4096 and getting 700 leaves startIndex at 4796.
                    if (datas == null || datas.Length < readLength)
                    {
                        startIndex += datas == null ? 0 : datas.Length;
                        break;
                    }
                    else
                    {
                        // A full chunk advances by the requested length. Readlength is still 512
                        // here if the small-package fallback supplied the chunk.
                        startIndex += readLength;
                    }
                    // GetDataLoggerBYIndex may have lowered readLength to 512 for a fallback read.
                    // It is set back here so the next chunk asks for the full size again.
                    readLength = defaultReadSize;
                }
                catch (Exception ex)
                {
                    // Any exception, including one from a decode in the small-package path, ends
                    // this read round. The bytes already received stay in byteDatas.
                    LogWrapper.Exception(ex);
                    break;
                }
            } while (fileSize > startIndex);
        }

        /// <summary>
        /// Returns one chunk as raw bytes, or null if every attempt failed. readLength is by ref
        /// because a fallback read can change the step the caller advances by.
        /// </summary>
        private byte[] GetDataLoggerBYIndex(int fileIndex, int startIndex, ref int readLength, int fileSize)
        {
            iResponse<string> result = InstrumentInstance.GetDataLoggerData(fileIndex, startIndex, readLength);
            if (!result.IsCorrect)
            {
                // The first request plus up to three retries makes four attempts in all. The
                // status bar shows the retry number (0, 1, 2) while this runs.
                for (int i = 0; i < 3; i++)
                {
                    // Invoke waits, so the lambda sees the retry number of the current pass.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        tssLab.Text = string.Format("{0}...{1}", iResource.GetString("Common_Retry"), i);
                    }));
                    result = InstrumentInstance.GetDataLoggerData(fileIndex, startIndex, readLength);
                    if (result.IsCorrect)
                    {
                        break;
                    }
                }
            }
            // Null tells GetAllLogData to stop this round without advancing startIndex.
            if (!result.IsCorrect)
                return null;
            else
            {
                // If the payload is not valid Base64, the chunk stays empty. An empty chunk is
                // shorter than readLength, so the caller treats it as end of data.
                var datas = new byte[] { };
                try
                {
                    // The payload arrives as Base64 text and is decoded into raw record bytes.
                    datas = Convert.FromBase64String(result.Result);
                }
                catch { }
                // A chunk that is short while more data should remain is re-read as a 512-byte
                // package from the same offset. Example: asking for 2048 at offset 4096 of a
                // 10000-byte file and getting 1500 triggers the fallback. If exactly 512 bytes
                // come back, readLength becomes 512 so the caller advances by 512, not 2048.
                // Otherwise the short chunk is returned as received.
                if (datas.Length != readLength && datas.Length + startIndex < fileSize)
                {
                    // The fallback fetches only 512 bytes from the same offset. The rest of the
                    // chunk is requested by the next loop pass in GetAllLogData.
                    int smallReadSize = 512;
                    var smallDatas = GetDataLoggerBYSmallPackage(fileIndex, startIndex, smallReadSize);
                    if (smallDatas != null && smallDatas.Length == smallReadSize)
                    {
                        // Changing the caller's readLength keeps GetAllLogData from treating the
                        // 512 bytes as a short chunk, so it advances startIndex by 512 and goes
                        // on.
                        readLength = smallReadSize;
                        datas = smallDatas.ToArray();
                    }
                }
                return datas;
            }
        }

        /// <summary>
        /// Makes one attempt, then up to 20 more. Only a reply of exactly readLength bytes is
        /// accepted, and null means none was.
        /// </summary>
        private byte[] GetDataLoggerBYSmallPackage(int fileIndex, int startIndex, int readLength)
        {
            List<byte> byteDatas = new List<byte>();
            iResponse<string> result = InstrumentInstance.GetDataLoggerData(fileIndex, startIndex, readLength);
            if (result.IsCorrect)
            {
                // The first attempt's decode is outside a try. A payload that is not valid Base64
                // throws to GetAllLogData, which logs it and ends the read round.
                var resultTmp = Convert.FromBase64String(result.Result);
                if (resultTmp.Length == readLength)
                {
                    return resultTmp.ToArray();
                }
            }
            // Twenty more requests at most, each with the same offset and length. A reply of any
            // other length is ignored.
            for (int i = 0; i < 20; i++)
            {
                result = InstrumentInstance.GetDataLoggerData(fileIndex, startIndex, readLength);
                try
                {
                    var resultTmp = Convert.FromBase64String(result.Result);
                    // Decoding comes before the IsCorrect test here, and a decode failure is
                    // logged before the next retry.
                    if (result.IsCorrect && resultTmp.Length == readLength)
                    {
                        return resultTmp.ToArray();
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }

            }
            // Null leaves GetDataLoggerBYIndex with the short chunk it already had.
            return null;
        }
        #endregion

        private void labLoadingText_SizeChanged(object sender, EventArgs e)
        {
            // Raises the form's Resize handling before the loading label is moved.
            OnResize(e);
            // The label goes to half the difference between the list width and label1's width. Its
            // vertical position is kept.
            int x = (int)(0.5 * (lstLoggerInfo.Width - label1.Width));
            int y = labLoadingText.Location.Y;
            labLoadingText.Location = new Point(x, y);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// Holds the components that need disposal, such as the context menu and the tooltip.
        /// Dispose releases them.
        /// </summary>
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
        /// Limited by the designer to 0.1 through 99999 with one decimal place, so RefreshLogState
        /// cannot put values outside that range into it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudInterval;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox7;
        /// <summary>
        /// Row i must stay session i, because GetDataloggerFileData replaces and reselects rows by
        /// FileIndex.
        /// </summary>
        private System.Windows.Forms.ListView lstLoggerInfo;
        private RibbonStyle.RibbonButton btnDeleteAll;
        /// <summary>
        /// The four items come from resources in the order Pressure, PressureTemperature,
        /// PressureAtm, PressureAtmTemperature, which btnSetting_Click and RefreshLogState rely on.
        /// </summary>
        private System.Windows.Forms.ComboBox cboLoggerType;
        private RibbonStyle.RibbonButton btnSetting;
        private System.Windows.Forms.ComboBox cbxPUnit;
        private System.Windows.Forms.ComboBox cbxTUnit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private RibbonStyle.RibbonButton btnLog;
        private RibbonStyle.RibbonButton btnStop;
        /// <summary>
        /// Shared by session listing and data download. Both set it from 0 to 100 and hide it when
        /// they finish.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar tspMsg;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// The translucent layer brought in front of the session list while data downloads. Each
        /// path that shows it also sends it back when the work ends.
        /// </summary>
        private torlaRia.Main.Base.MyOpaqueLayer loadLoggerInfo;
        private System.Windows.Forms.Label labLoadingText;

        /// <summary>
        /// Releases the designer components, then the form itself. FormClosed calls Dispose
        /// directly after closing the device.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the events. Load starts the background refresh and
        /// FormClosed closes the device. The interval control has one decimal place, a step and
        /// minimum of 0.1, a maximum of 99999 and a start value of 1. The page and panel colours
        /// equal SetBase's default base.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDPG2Instrument));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbSettings = new System.Windows.Forms.GroupBox();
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
            this.loadLoggerInfo.Alpha = 125;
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
            // iDPG2Instrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "iDPG2Instrument";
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
    }
}
