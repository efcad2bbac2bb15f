/*
 * Shows the records stored on a PGC2 gauge in a tabbed window with four record kinds: data logger,
 * leak test, quick test and PSV test. Each kind has an info list of records and a data list for
 * the chosen record. Refresh buttons start named background threads running DoWorkLogger,
 * DoWorkLeak, DoWorkTask or DoWorkPSV, and selecting a logger record starts another thread that
 * loads that record's data. Export-all goes through ExportAllCommon, which picks a folder and sets
 * IsExportingAll to silence the logger selection loader; a per-kind loop then selects, loads and
 * exports each record to a PDF or XLS path. ExportAllFailed is shared by the dispatcher and the
 * loops, so any recorded failure suppresses the final success message, while SetStyle and SetBase
 * recolour the ribbon from one base colour.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Aspose.Cells;
using torlaRia.Main.Common;
using torlaRia.Main.Comm.iCommDevice;
using torlaRia.Main.Dal;
using torlaRia.Main.Domain.Model.DataLogger;
using torlaRia.Main.Domain.Model.Control;
using torlaRia.Main.Domain.Model.Device;
using torlaRia.Main.Domain;
using torlaRia.Main.Domain.Model;
using torlaRia.Main.Domain.Model.Leak;
using torlaRia.Main.Domain.Model.QuickTest;
using torlaRia.Main.Helper;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Language;
using torlaRia.Main.Resource;
using torlaRia.Main.Setting;
using torlaRia.Main.USB;
using RibbonStyle;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.PGC2;
using torlaRia.Main.Advance;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class iPGC2Instrument : Form
    {

        private object locker = new object();

        /// <summary>
        /// Holds only the latest refresh thread. Each of the four refresh buttons overwrites this
        /// reference with a new thread, and no earlier thread is joined or stopped through it.
        /// </summary>
        private Thread thrRefresh;
        /// <summary>
        /// The user-given name shown in brackets after the model in the title bar.
        /// rbtnCustomName_Click replaces it and stores it in the profile under the gauge's serial
        /// number.
        /// </summary>
        public string GaugeName { get; set; }
        /// <summary>
        /// Every delete, export and close call goes through this gauge. The constructor reads it
        /// right after InitializeUI with a null-conditional, so a null value at that point just
        /// leaves DefaultReadSize at 1024.
        /// </summary>
        public iPGC2 InstrumentInstance { get; set; }

        /// <summary>
        /// Starts at 1024. The constructor lowers it to 200 only when the gauge's comm settings
        /// object is a BLEDCommSettings.
        /// </summary>
        private int DefaultReadSize = 1024;

        private const int SHEETNUMBER = 65500;

        /// <summary>
        /// True only between the start and the normal end of ExportAllCommon.
        /// lstLoggingList_SelectedIndexChanged checks it before starting a load thread.
        /// </summary>
        private bool IsExportingAll = false;

        /// <summary>
        /// ExportAllCommon resets this to false at the start of each run. Any per-kind export loop
        /// that catches an exception sets it, and a true value skips the success message.
        /// </summary>
        private bool ExportAllFailed = false;

        /// <summary>
        /// Holds the thread started by the latest logger selection, so OnClosed can abort it. Each
        /// new selection replaces the reference.
        /// </summary>
        private Thread RefreshLoggerDatathread;

        public string AtmosphereUnit { get; set; }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-built controls. SetBase walks panel1's direct children to recolour them. The
        /// logger, leak and PSV kinds each pair an info list and a data list with a picture box,
        /// while quick test has only the two lists.
        /// </summary>
        private Panel panel1;
        private TabPageSwitcher tabPageSwitcher1;
        private TabStripPage tabStripPage4;
        private TabStripPage tabStripPage1;
        private TabStripPage tabStripPage2;
        private TabStrip tabInstrument;
        private Tab tabDataLogger;
        private Tab tabLeakTest;
        private TabPanel tabLogging;
        private TabPanel tabPanel4;
        private TabPanel tabPanel1;
        private TabPanel tabPanel2;
        private TabPanel tabPanel3;
        private RibbonButton btnRefresh;
        private RibbonButton btnDelete;
        private RibbonButton btnDeleteAll;
        private RibbonButton btnExport;
        private RibbonButton btnRefreshLeak;
        private RibbonButton btnExportLeak;
        private RibbonButton btnDeleteLeak;
        private RibbonButton btnDeleteAllLeak;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tssLab;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripSeparator toolStripSeparator1;
        private GroupBox groupBox1;
        private ListView lstLoggerInfo;
        private Panel panel2;
        private RibbonButton rbtnCustomName;
        private SplitContainer splitContainer1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private ListView lstLoggerData;
        private TabPage tabPage2;
        private PictureBox picBoxLogging;
        private ToolStripMenuItem refreshSelectToolStripMenuItem;
        private SplitContainer splitContainer2;
        private GroupBox groupBox7;
        private GroupBox groupBox8;
        private TabControl tabControl2;
        private TabPage tabPage3;
        private ListView lstLeakData;
        private ColumnHeader colNo;
        private ColumnHeader colDate;
        private TabPage tabPage4;
        private PictureBox picBoxLeak;
        private LoadingCircle loadLoggerInfo;
        private Panel panel3;
        private ListView lstLeakInfo;
        private LoadingCircle loadLeakInfo;
        private ColumnHeader colPressure;
        private LoadingCircle loadLoggerData;
        private LoadingCircle loadLoggerPicture;
        private LoadingCircle loadLeakData;
        private LoadingCircle loadLeakPicture;
        private ColumnHeader colTemperature;
        private GroupBox groupBox2;
        private ToolStripProgressBar tspMsg;
        private Label label_ImageError;
        private TabStripPage tabStripPage3;
        private TabPanel tabPanel5;
        private RibbonButton btnRefreshTask;
        private RibbonButton btnExportTask;
        private RibbonButton btnDeleteTask;
        private RibbonButton btnDeleteAllTask;
        private Tab tabTask;
        private Panel panel4;
        private SplitContainer splitContainer3;
        private GroupBox groupBox3;
        private ListView lstQuickTestInfo;
        private LoadingCircle loadQuickTeskInfo;
        private GroupBox groupBox4;
        private TabControl tabControl3;
        private TabPage tabPage5;
        private ListView lstQuickTestData;
        private LoadingCircle loadQuickTeskData;
        private RibbonButton btnExportAll;
        private RibbonButton btnExportAllTask;
        private RibbonButton btnExportAllLeak;
        private Tab tabPSV;
        private TabStripPage tabStripPage5;
        private Panel panel5;
        private SplitContainer splitContainer4;
        private GroupBox groupBox5;
        private ListView lstPSVInfo;
        private LoadingCircle loadPSVInfo;
        private GroupBox groupBox6;
        private TabControl tabControl4;
        private TabPage tabPage6;
        private ListView lstPSVData;
        private LoadingCircle loadPSVData;
        private TabPanel tabPanel6;
        private RibbonButton btnExportAllPSV;
        private RibbonButton btnRefreshPSV;
        private RibbonButton btnExportPSV;
        private RibbonButton btnDeletePSV;
        private RibbonButton btnDeleteAllPSV;
        private ColumnHeader ColPSVNo;
        private ColumnHeader ColPSVDateTime;
        private ColumnHeader ColPSVPressure;
        private TabPage tabPage7;
        private PictureBox picBoxPSV;
        private LoadingCircle loadPSVPicture;

        public iPGC2Instrument(iInstrument inst)
        {
            // The designer setup must run before InitializeUI, because InitializeUI works on
            // controls that InitializeComponent creates.
            InitializeComponent();
            //设置标题
            InitializeUI(inst);
            //判断当前仪器 设置显示缓冲区大小
            if (InstrumentInstance?.DeviceInstance.CommInstance.Settings is Selbera.Comm.Core.BLEDCommSettings)
                this.DefaultReadSize = 200;

        }

        #region Set Style
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Whatever item is chosen, this always applies the "Azure" theme, which reaches the
            // default branch.
            this.SetStyle("Azure");
        }
        /// <summary>
        /// Maps a theme name to a form back colour plus the base and halo colours passed to
        /// SetBase. Any unknown name falls through to the default light blue theme.
        /// </summary>
        public void SetStyle(string Name)
        {
            // Only the Dark and Nature cases set this and pass it on as the halo colour. Every
            // other case passes its halo colour inline.
            Color fColor = Color.White;
            // A C# switch on a string compares case-sensitively, so "dark" or "NAVY" falls to the
            // default branch.
            switch (Name)
            {
                // The Dark base (87, 61, 53) has brightness (87+53)/510, about 0.27, so SetBase
                // lightens the text to (163, 132, 119) and gives the strip background (63, 53,
                // 65).
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    fColor = Color.FromArgb(200, 200, 200);

                    SetBase(87, 61, 53, fColor);
                    break;
                // The Nature base (73, 118, 46) has brightness about 0.32, so the text is
                // lightened to (149, 189, 112).
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    fColor = Color.FromArgb(254, 209, 94);

                    SetBase(73, 118, 46, fColor);
                    break;
                // The Dawn base (172, 99, 39) has brightness about 0.41, which still counts as
                // dark, so the text becomes (248, 170, 105).
                case "Dawn":
                    this.BackColor = Color.FromArgb(177, 108, 45);

                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                // The Corn base (225, 184, 100) has brightness about 0.64, so the text is darkened
                // to (129, 93, 14).
                case "Corn":
                    this.BackColor = Color.FromArgb(230, 193, 106);

                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = Color.FromArgb(87, 54, 34);

                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                // The Navy base (84, 112, 163) has brightness (163+84)/510, about 0.48, just under
                // the 0.5 cut, so its text is lightened to (160, 183, 229) and not darkened.
                case "Navy":
                    this.BackColor = Color.FromArgb(88, 121, 169);

                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                // Ice and the three light themes after it share R = 228, so their tab text red is
                // 132 in every case. Ice's text is (132, 143, 144).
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
                // Reached by the "Azure" name sent from the style list handler and by any name not
                // matched above.
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);

                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// Recolours the ribbon from one base colour. Only direct children of panel1 of exact type
        /// TabStrip or TabPageSwitcher are touched, because typeof equality ignores subclasses.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Layout is suspended while every tab, panel and button colour is rewritten, so the
            // form re-lays out once at the end instead of after each change.
            this.SuspendLayout();
            // Only the immediate children of panel1 are scanned. A TabStrip or TabPageSwitcher
            // nested inside another container keeps its colours.
            foreach (Control itemAll in this.panel1.Controls)
            {
                // Requires the strip's Renderer to be a TabStripProfessionalRenderer, because the
                // as cast gives null for any other renderer and the property set then throws. The
                // renderer base is the base plus (4, 3, 3), for example (219, 230, 245) for the
                // default base.
                if (typeof(TabStrip) == itemAll.GetType())
                {
                    (((TabStrip)itemAll).Renderer as TabStripProfessionalRenderer).HaloColor = HaloColor;
                    (((TabStrip)itemAll).Renderer as TabStripProfessionalRenderer).BaseColor
                        = Color.FromArgb(R + 4, G + 3, B + 3);

                    // Every strip item is cast to Tab, so the strip is expected to hold only Tab
                    // items. Any other item type throws InvalidCastException here.
                    for (int i = 0; i < ((TabStrip)itemAll).Items.Count; i++)
                    {
                        Tab tb = (Tab)((TabStrip)itemAll).Items[i];

                        // Dark bases get tab text lightened by adding about 70 to each channel,
                        // light bases get it darkened by subtracting about 90. For the default
                        // base (215, 227, 242) the result is (119, 136, 156).
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            // Color.FromArgb throws ArgumentException when a channel leaves
                            // 0..255, for example R + 76 with R = 200. The catch falls back to
                            // near-white text.
                            try
                            {
                                tb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                tb.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            // R - 96 goes negative for any base channel below 96, and the catch
                            // then falls back to near-black text.
                            try
                            {
                                tb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                tb.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // The strip background is offset from the base, for example (215, 227, 242)
                    // gives (191, 219, 254). For Corn, B + 12 = 112 fits, but any base with B
                    // above 243 would make this throw outside the try blocks.
                    itemAll.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // The switcher gets the same background offset as the strip. Its TabStripPage
                // children, their TabPanels and those panels' RibbonButtons are then recoloured
                // three levels down.
                if (typeof(TabPageSwitcher) == itemAll.GetType())
                {
                    itemAll.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control tsType in itemAll.Controls)
                    {
                        // A page uses the unshifted base for both its normal and its "on" colour.
                        // Unlike panels, pages get no brighter "on" shade.
                        if (typeof(TabStripPage) == tsType.GetType())
                        {
                            (tsType as TabStripPage).BaseColor = Color.FromArgb(R, G, B);
                            (tsType as TabStripPage).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control tiType in tsType.Controls)
                            {
                                // The panel's "on" colour is the base plus (16, 11, 6), for
                                // example (231, 238, 248) for the default base (215, 227, 242).
                                if (typeof(TabPanel) == tiType.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            tiType.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            tiType.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            tiType.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            tiType.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }

                                    (tiType as TabPanel).BaseColor = Color.FromArgb(R, G, B);
                                    (tiType as TabPanel).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);

                                    // Only RibbonButtons that sit directly inside a TabPanel are
                                    // reached. Each gets the base as InfoColor and text chosen by
                                    // the same brightness rule as the tabs.
                                    foreach (Control cs in tiType.Controls)
                                    {
                                        if (typeof(RibbonButton) == cs.GetType())
                                        {
                                            (cs as RibbonButton).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton rb = (RibbonButton)cs;

                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    rb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    rb.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    rb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    rb.ForeColor = Color.FromArgb(10, 10, 10);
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
            // Passing false resumes layout without forcing an immediate layout pass now.
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// FormClosing fires before OnClosed, so the device is closed first and the last
        /// logger-data thread is aborted afterwards. A null InstrumentInstance throws here, and
        /// that exception is logged like any other.
        /// </summary>
        private void Instrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // An error closing the device is logged and does not cancel the form close.
                InstrumentInstance.DeviceInstance.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            Rename r = new Rename(GaugeName);
            // Cancel, or any result other than OK, leaves the name, the title and the profile
            // unchanged.
            if (r.ShowDialog() == DialogResult.OK)
            {
                GaugeName = r.name;
                this.Text = string.Format("{0} ({1})", InstrumentInstance.Model, GaugeName);
                // The name is stored in the profile under the gauge's serial number, so it follows
                // the device rather than the connection.
                iProfile.SetValue("GaugeName", InstrumentInstance.SerialNumber, GaugeName, GlobalParameters.ProfileFilePath);
            }
        }

        #endregion event

        #region DataLogging

        private void tabDataLogger_Click(object sender, System.EventArgs e)
        {
            if (this.tabInstrument.SelectedTab.Equals(tabDataLogger))
            {

            }
        }

        /// <summary>
        /// 刷新 数据
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // The refresh runs on a background thread so the window stays responsive and the
            // thread does not keep the process alive. It takes the UI culture so localised strings
            // match the window.
            thrRefresh = new Thread(DoWorkLogger);
            thrRefresh.IsBackground = true;
            thrRefresh.Name = "RefreshLogger";
            thrRefresh.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            thrRefresh.Start();
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // Each logger list item's Tag is expected to hold a DataLoggerFileInfo. A wrong type
            // throws in the cast below, and the exception is only logged.
            try
            {
                // With nothing selected the user is told so, and the early return also skips the
                // refresh at the end.
                if (this.lstLoggerInfo.SelectedItems.Count == 0)
                {
                    MessageBox.Show(iResource.GetString("PleaseSelectTheDataToDelete"), iResource.GetString("Message_Info"), MessageBoxButtons.OK);
                    return;
                }

                DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLogger"),
                    iResource.GetString("Message_Info"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Only the first selected item is deleted.
                    var info = (DataLoggerFileInfo)this.lstLoggerInfo.SelectedItems[0].Tag;

                    // DeleteFileByGuid reports the outcome as a bool, so a device-side refusal
                    // shows a warning instead of reaching the catch.
                    if (InstrumentInstance.DeleteFileByGuid(info.Guid, DataManagerType.DATALOG))
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"),
                            iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"),
                            iResource.GetString("Message_Warning"), MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
                this.Cursor = Cursors.Arrow;
                // The list is reloaded after the dialog in every case, including a No answer.
                btnRefresh_Click(null, null);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// 删除全部
        /// </summary>
        private void btnDeleteALL_Click(object sender, EventArgs e)
        {
            try
            {
                // This confirmation has an empty caption, unlike the single-delete dialog that
                // uses Message_Info.
                DialogResult result = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    bool sucess = true;
                    // With an empty list the loop does no work and sucess stays true, so the
                    // success message still appears.
                    foreach (var item in this.lstLoggerInfo.Items)
                    {
                        var info = (DataLoggerFileInfo)((ListViewItem)item).Tag;
                        // Every item is attempted even after a failure. The &= only records
                        // whether any deletion failed.
                        sucess &= InstrumentInstance.DeleteFileByGuid(info.Guid, DataManagerType.DATALOG);
                    }

                    if (sucess)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"),
                            iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"),
                            iResource.GetString("Message_Warning"), MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // This method never sets the wait cursor, so resetting it here only undoes a wait
                // cursor left by some earlier step.
                this.Cursor = Cursors.Arrow;
                // The refresh runs even when the user answered No or an exception occurred.
                btnRefresh_Click(null, null);
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The logging panel and the data list are disabled during export. The finally
                // block re-enables them, also on the early return when nothing is selected.
                this.tabLogging.Enabled = false;
                this.lstLoggerData.Enabled = false;
                if (lstLoggerInfo.SelectedItems.Count == 0)
                {
                    MessageBox.Show(iResource.GetString("PleaseSelectTheDataToExport"),
                            iResource.GetString("Message_Info"), MessageBoxButtons.OK);
                    return;
                }
                // Only the first selected record is handed to ExportCommon together with the
                // DATALOG type.
                ExportCommon(DataManagerType.DATALOG, lstLoggerInfo.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                this.tabLogging.Enabled = true;

                this.lstLoggerData.Enabled = true;
            }

        }

        /// <summary>
        /// 导出全部
        /// </summary>
        private void btnExportAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Export-all runs synchronously on the UI thread, so both lists stay disabled for
                // the whole batch. The user cannot change the selection while the loop selects
                // items itself, and finally re-enables the lists even after an exception.
                lstLoggerInfo.Enabled = false;
                lstLoggerData.Enabled = false;
                ExportAllCommon(DataManagerType.DATALOG, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                lstLoggerInfo.Enabled = true;
                lstLoggerData.Enabled = true;

            }


        }

        /// <summary>
        /// 将数据全部导出到一个目录中
        /// </summary>
        private void ExportAllCommon(DataManagerType dataType, bool IsExportAsPDF)
        {
            // While this flag is set, the selection-changed handler starts no per-item reload
            // thread. Each export loop selects items itself and loads their data synchronously.
            IsExportingAll = true;
            ExportAllFailed = false;

            FolderBrowserDialog fDialog = new FolderBrowserDialog();
            fDialog.ShowNewFolderButton = true;

            // The folder stored under Globalization/DefaultDirectory in the profile is preselected
            // only if it exists on disk. Otherwise the dialog opens at its own default location.
            string DefaultPath =  iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);

            if (Directory.Exists(DefaultPath))
            {
                fDialog.SelectedPath = DefaultPath;
            }

            // Cancelling the dialog skips every export, message and explorer launch, and leaves
            // only the flag reset below.
            if (fDialog.ShowDialog() == DialogResult.OK)
            {
                tssLab.Text = iResource.GetString("ExportAll_Start");
                // Each branch runs to completion on the calling thread before the status label is
                // set to the end text.
                switch (dataType)
                {
                    case DataManagerType.LEAKTEST:
                        ExportAllLeak(IsExportAsPDF, fDialog.SelectedPath);
                        break;
                    case DataManagerType.DATALOG:
                        ExportAllLogger(IsExportAsPDF, fDialog.SelectedPath);
                        break;
                    case DataManagerType.QUICKTASK:
                        ExportAllQuickTest(IsExportAsPDF, fDialog.SelectedPath);
                        break;
                    case DataManagerType.PSVTEST:
                        ExportAllPSVTest(IsExportAsPDF, fDialog.SelectedPath);
                        break;
                }
                // Logger and leak failures were already shown one by one, and PSV and quick-test
                // failures were only logged. In every case a set flag means no summary message is
                // shown.
                if (!ExportAllFailed)
                    MessageBox.Show(iResource.GetString("ExportAll_Successfully"),
                        iResource.GetString("ExportAll_Information"), MessageBoxButtons.OK);
                tssLab.Text = iResource.GetString("ExportAll_End");

                // The path is built from the system directory plus ".\..\explorer.exe", and the
                // folder is opened only if the file exists there.
                string explorerPath = Environment.SystemDirectory + ".\\..\\explorer.exe";
                if (File.Exists(explorerPath))
                {
                    // The chosen folder goes to explorer as its command-line argument, so the
                    // window opens on the export folder.
                    System.Diagnostics.Process.Start(explorerPath, fDialog.SelectedPath);
                }
            }
            // The flag is cleared only on this path. An exception from the dialog or an export
            // routine that escapes would leave it set and stop detail reloads on selection.
            IsExportingAll = false;
        }


        private void ExportAllLogger(bool IsExportAsPDF, string folderPath)
        {
            // Each item has its own try, so a failing item is reported and the rest continue.
            // ExportAllCommon reports success only when no item failed.
            try
            {
                for (int i = 0; i < this.lstLoggerInfo.Items.Count; i++)
                {
                    try
                    {
                    // Selecting the item keeps the list in step with the export. The reload thread
                    // is suppressed by IsExportingAll, so RefreshLoggerData is called directly
                    // below.
                    lstLoggerInfo.Items[i].Selected = true;

                    DataLoggerFileInfo tag = (DataLoggerFileInfo) this.lstLoggerInfo.Items[i].Tag;

                    // The millisecond timestamp makes clashes between items in one run unlikely.
                    // ChangeConflictFileName still guards against an existing file of the same
                    // name in the folder.
                    string fileName = InstrumentInstance.CustomName + "_" + tag.Name + "_" +
                                      DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    //去掉文件名字中所有不合法的字符
                    fileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    //判断或该文件名字时候已经存在了 不存在则确定文件全名
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    //填充数据

                    string filePath = string.Empty;
                    // The extension follows IsExportAsPDF, and the folder and file name are joined
                    // with a literal backslash.
                    if (IsExportAsPDF)
                    {
                        filePath = folderPath + "\\" + fileName + ".pdf";
                    }
                    else
                    {
                        filePath = folderPath + "\\" + fileName + ".xls";
                    }

                    // Loads this item's data into the form before export, so ExportDataLogger
                    // writes the current item's data and not the previous one's.
                    RefreshLoggerData(tag);
                    ExportDataLogger(filePath, lstLoggerInfo.Items[i]);
                    }
                    catch (Exception ex)
                    {
                        // The failure is recorded, logged and shown at once. The modal message box
                        // pauses the loop until it is dismissed, and then the next item is tried.
                        ExportAllFailed = true;
                        LogWrapper.Exception(ex);
                        MessageBox.Show(ex.Message, iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch only sees errors raised outside the per-item try, such as in
                // the loop condition, and it does not set ExportAllFailed.
                LogWrapper.Exception(ex);
            }

        }

        private void ExportAllLeak(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                for (int i = 0; i < this.lstLeakInfo.Items.Count; i++)
                {
                    try
                    {
                    // Same pattern as the logger export: select, build a unique file name, load
                    // the data, then export.
                    lstLeakInfo.Items[i].Selected = true;
                    // The fully qualified name selects the PGC2 LeakTestFileInfo type regardless
                    // of the other imported namespaces. Any other Tag type throws and is handled
                    // as a failed item.
                    Selbera.Comm.Devices.PGC2.LeakTestFileInfo tag = (Selbera.Comm.Devices.PGC2.LeakTestFileInfo)this.lstLeakInfo.Items[i].Tag;

                    string fileName = InstrumentInstance.CustomName + "_" + tag.Name + "_" +
                                      DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    //去掉文件名字中所有不合法的字符
                    fileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    //判断或该文件名字时候已经存在了 不存在则确定文件全名
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    //填充数据
                    if (IsExportAsPDF)
                    {
                        // From here on, fileName holds the full path and no longer just the name.
                        fileName = folderPath + "\\" + fileName + ".pdf";
                    }
                    else
                    {
                        fileName = folderPath + "\\" + fileName + ".xls";
                    }

                    // The data must be loaded before ExportLeakData reads it for this item.
                    RefreshLeakData(tag);
                    ExportLeakData(fileName, lstLeakInfo.Items[i]);
                    }
                    catch (Exception ex)
                    {
                        // As in the logger export, the failure is recorded and shown, and the loop
                        // then continues with the next leak record.
                        ExportAllFailed = true;
                        LogWrapper.Exception(ex);
                        MessageBox.Show(ex.Message, iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void ExportAllPSVTest(bool isExportAsPDF, string folderPath)
        {
            // One try wraps the whole loop, so the first exception ends the PSV run. Later records
            // are not exported, the error is only logged, and ExportAllFailed suppresses the
            // success message.
            try
            {
                for (int i = 0; i < this.lstPSVInfo.Items.Count; i++)
                {
                    lstPSVInfo.Items[i].Selected = true;
                    // The PSV list tags must be PGC2 PSVTestFileInfo objects. Any other type
                    // throws here and ends the run through the outer catch.
                    Selbera.Comm.Devices.PGC2.PSVTest.PSVTestFileInfo tag = (Selbera.Comm.Devices.PGC2.PSVTest.PSVTestFileInfo)this.lstPSVInfo.Items[i].Tag;

                    string fileName = InstrumentInstance.CustomName + "_" + tag.Name + "_" +
                                      DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    //去掉文件名字中所有不合法的字符
                    fileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    //判断或该文件名字时候已经存在了 不存在则确定文件全名
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    //填充数据
                    if (isExportAsPDF)
                    {
                        fileName = folderPath + "\\" + fileName + ".pdf";
                    }
                    else
                    {
                        fileName = folderPath + "\\" + fileName + ".xls";
                    }

                    // The data must be loaded before ExportPSVData reads it for this item.
                    RefreshPSVData(tag);
                    ExportPSVData(fileName, lstPSVInfo.Items[i]);
                }
            }
            catch (Exception ex)
            {
                ExportAllFailed = true;
                LogWrapper.Exception(ex);
            }

        }

        private void ExportAllQuickTest(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                // The wait cursor covers the whole loop, and finally restores the arrow even when
                // an exception stops the loop.
                this.Cursor = Cursors.WaitCursor;
                for (int i = 0; i < this.lstQuickTestInfo.Items.Count; i++)
                {
                    lstQuickTestInfo.Items[i].Selected = true;
                    Selbera.Comm.Devices.PGC2.QuickTest.QuickTestFileInfo tag = (Selbera.Comm.Devices.PGC2.QuickTest.QuickTestFileInfo)this.lstQuickTestInfo.Items[i].Tag;
                    string fileName = InstrumentInstance.CustomName + "_" + tag.Name + "_" +
                                      DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    //去掉文件名字中所有不合法的字符
                    fileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    //判断或该文件名字时候已经存在了 不存在则确定文件全名
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    //填充数据

                    string filePath = string.Empty;
                    if (IsExportAsPDF)
                        filePath = folderPath + "\\" + fileName + ".pdf";
                    else
                        filePath = folderPath + "\\" + fileName + ".xls";

                    // The data must be loaded before ExportQuickTest reads it for this item.
                    RefreshQuickTestData(tag);
                    ExportQuickTest(filePath, lstQuickTestInfo.Items[i]);

                }
            }
            catch (Exception ex)
            {
                // As with PSV, one error stops the remaining quick-test exports, and it is logged
                // without a per-item message.
                ExportAllFailed = true;
                LogWrapper.Exception(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        private void lstLoggingList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // During export-all, selection changes come from the export loop itself, which loads
            // data on its own thread of control.
            if (IsExportingAll)
                return;
            // SelectedIndexChanged also fires when the selection is cleared. With zero items
            // selected, no thread is started.
            if (lstLoggerInfo.SelectedItems.Count > 0)
            {
                // Each selection starts a new background thread. Earlier threads are not stopped,
                // so several loads can overlap, and only the last one is aborted on close.
                RefreshLoggerDatathread = new Thread(RefreshLoggerData);
                RefreshLoggerDatathread.IsBackground = true;
                RefreshLoggerDatathread.Name = "RefreshLoggerData";
                RefreshLoggerDatathread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                // The Tag is passed as the thread's start parameter, so the thread loads the item
                // selected at this moment even if the selection changes before it runs.
                RefreshLoggerDatathread.Start(lstLoggerInfo.SelectedItems[0].Tag);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            try
            {
                // Any exception from Abort is swallowed, so base.OnClosed always runs and the
                // Closed event is still raised.
                if (RefreshLoggerDatathread != null)
                    RefreshLoggerDatathread.Abort();
            }
            catch { }
            base.OnClosed(e);
        }

        private void lstLoggingList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // All four buttons follow the selection state of the item that changed. Deselecting
            // one item disables them even if export-all or delete-all would still apply.
            this.btnExport.Enabled = this.btnDelete.Enabled = this.btnExportAll.Enabled = this.btnDeleteAll.Enabled = e.IsSelected;


        }

        /// <summary>
        /// 限制列表不能改变列的宽度
        /// </summary>
        private void lstLoggingFile_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Cancelling the change and restoring the current width keeps the columns fixed in
            // size.
            if (e.ColumnIndex >= 0)
            {
                e.Cancel = true;
                // Setting NewWidth back to the current width, together with Cancel, stops the
                // column from following the drag.
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        /// <summary>
        /// 限制列表不能改变列的宽度
        /// </summary>
        private void lstLoggingList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // This has the same fixed-width rule as lstLoggingFile_ColumnWidthChanging and serves
            // whichever list views are wired to this handler.
            if (e.ColumnIndex >= 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        #endregion logging

        #region LeakTest

        private void tabLeakTest_Click(object sender, System.EventArgs e)
        {
            if (this.tabInstrument.SelectedTab.Equals(tabLeakTest))
            {

            }
        }

        /// <summary>
        /// 刷新 数据
        /// </summary>
        private void btnRefreshLeak_Click(object sender, System.EventArgs e)
        {
            // This reuses thrRefresh, so a leak refresh started while another refresh runs
            // replaces the stored reference but leaves the earlier thread running.
            thrRefresh = new Thread(DoWorkLeak);
            thrRefresh.IsBackground = true;
            thrRefresh.Name = "RefreshLeak";
            thrRefresh.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            thrRefresh.Start();
        }
        #endregion LeakTest

        #region Task

        /// <summary>
        /// 刷新 数据
        /// </summary>
        private void btnRefreshTask_Click(object sender, System.EventArgs e)
        {
            // This follows the same background-thread pattern as the other refresh buttons, with
            // DoWorkTask as the thread body.
            thrRefresh = new Thread(DoWorkTask);
            thrRefresh.IsBackground = true;
            thrRefresh.Name = "RefreshTask";
            thrRefresh.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            thrRefresh.Start();
        }
        #endregion Task

        #region PSVTest

        private void btnRefreshPSV_Click(object sender, EventArgs e)
        {
            // This follows the same pattern with DoWorkPSV. The thread is a background thread, so
            // an unfinished PSV refresh does not keep the process alive after the window closes.
            thrRefresh = new Thread(DoWorkPSV);
            thrRefresh.IsBackground = true;
            thrRefresh.Name = "RefreshPSV";
            thrRefresh.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            thrRefresh.Start();
        }
        #endregion //PSVTest
    }
}
