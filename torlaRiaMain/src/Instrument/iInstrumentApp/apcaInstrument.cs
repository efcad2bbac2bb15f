/*
 * Shows records stored on an APC2-type device reached through an iInstrument: a task tree with
 * checkable results, and a list of breather-valve tests, each with a per-cycle table and a
 * thumbnail chart. Button and selection handlers start threads whose UI changes go through Invoke.
 * Refresh fills the record list through BreatherValveMethod and tags each row with its
 * BREAtherValveStruct. Selecting a row runs RefreshBreatherValveData, which builds the table from
 * that struct and downloads the thumbnail in chunks. Deletes go to the device by the record's Guid
 * and then reload the list; closing the form removes the cache folder, closes the device and
 * aborts the tracked thread.
 */
#pragma warning disable 0168
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Instrument.iInstrumentApp._811A;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices;
using TValue = Selbera.Comm.Devices.APC2.Data.ApplicationData.TValue;
using System.Threading;
using System.Globalization;
using System.Linq;
using Selbera.Comm.Devices.APC2.Data;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// APCa阀门数据查看窗体
    /// </summary>
    public partial class apcaInstrument : Form
    {
        const string DEFAULT_STRING = "-----";

        public string DataUnit { get; set; }
        /// <summary>
        /// 自动刷新参数
        /// </summary>
        public APCATaskRefreshConfig refresh { get; set; }

        /// <summary>
        /// Holds the most recently started refresh thread. The task refresh and the breather
        /// refresh both store their thread here, so starting one replaces the reference to the
        /// other, and FormClosing aborts only the thread held at that moment.
        /// </summary>
        Thread thdRefresh;

        /// <summary>
        /// Set once in the constructor: the "GaugeName" profile value stored under the instrument's
        /// serial number, or the serial number itself when that value is null or empty.
        /// </summary>
        public string GaugeName { get; private set; }

        /// <summary>
        /// The instrument as iAPCA, or null when the instrument does not implement it. Every device
        /// call below casts apc.DeviceInstance to APC2Base.
        /// </summary>
        iAPCA apc = null;
        iInstrument instrument = null;
        ToolTip toolTip1 = new ToolTip();
        

        //==========TaskInfo=======================
        string SetPointDeviation;	//设定点偏差
        string Repeatability;//重复率
        string DifferentialGap;//差动缺口
        string DifferentialGapError;//差动缺口误差 
        string Deadband;//死区
        string DeadZone;//死区[pt]
        string SetPoint;//设定点
        string strSetActionType;
        String strSwitchType;
        string CalibratorModel, CalibratorSN, CalibratorVersion;
        double toleranceIndicator = (double)0;
        double toleranceRepeat = (double)0;
        string TaskName = string.Empty;
        string TaskCategory = string.Empty;
        string Operator = string.Empty;
        string ExecuteTime = string.Empty;
        string AmbientTemperature = string.Empty;
        string Humidity = string.Empty;
        String ModuleModel = string.Empty;
        String Resolution = string.Empty;
        String Decimals = string.Empty;
        String strTapping = string.Empty;
        string InputingLow = string.Empty; 
        string InputingHigh = string.Empty; 
        string InputingUnit = string.Empty; 
        string OutputingUnit = string.Empty;
        string ToleranceUnit = string.Empty;
        string CustomName = string.Empty;
        string OwnerName = string.Empty;
        string LocationName = string.Empty;
        String NoteName = string.Empty;
        String SerialNumber = string.Empty;
        String PType = string.Empty;
        String ResolutionBit = string.Empty;
        String Tolerance = string.Empty;
        String MaxError = string.Empty;
        String MaxHysteresis = string.Empty;
        String TappedChanges = string.Empty;
        String ZeroError = string.Empty;
        String SpanError = string.Empty;
        String TappingTolerance = string.Empty;
        String InputRange = string.Empty;
        String TheTransitionFunction = string.Empty;
        String InputModuleModel = string.Empty;
        String InputModuleSN = string.Empty;
        String InputModuleVersion = string.Empty;
        String InputModuleAccuracy = string.Empty;
        String OutputRange = string.Empty;
        String OutModuleModel = string.Empty;
        String OutModuleSN = string.Empty;
        String OutModuleVersion = string.Empty;
        String OutModuleAccuracy = string.Empty;

        /// <summary>
        /// Both maxima start as the TValue produced by TValue's explicit conversion from a null
        /// string.
        /// </summary>
        TValue maxOpenSetPointDiviation = (TValue)(string)null;
        TValue maxCloseSetPointDiviation = (TValue)(string)null;

        String[,] arrClosedResultPoint = null;
        String[,] arrOpenResultPoint = null;
        String[] arrCloseError = null;
        String[] arrOpenError = null;
        String[] arrAbsoluteError = null;
        int FolderCount = 0;
        /// <summary>
        /// Set to true by btnTaskExport_Click just before it picks one of the two export paths.
        /// </summary>
        bool isOpen = false;
        bool isTapEnable = false;
        bool isContactEnable = false;
        String suffixName = ".xls";
        TaskInfoHeader taskInfoHeader;

        #region 控件
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private ImageList treeviewImageList;
        private SplitContainer splitContainer2;
        private Panel panel2;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblData14;
        private Label lblName14;
        private Label lblData13;
        private Label lblName13;
        private Label lblData12;
        private Label lblName12;
        private Label lblData11;
        private Label lblName1;
        private Label lblData1;
        private Label lblName3;
        private Label lblData3;
        private Label lblName4;
        private Label lblData4;
        private Label lblName2;
        private Label lblData2;
        private Label lblName5;
        private Label lblData5;
        private Label lblName6;
        private Label lblData6;
        private Label lblName7;
        private Label lblData7;
        private Label lblName8;
        private Label lblData8;
        private Label lblName9;
        private Label lblData9;
        private Label lblName10;
        private Label lblData10;
        private Label lblName11;
        private GroupBox gBoxTaskData1;
        private ToolStrip miniToolStrip;
        private Label lblName17;
        private Label lblName18;
        private Label lblData17;
        private Label lblData18;
        private Label lblData15;
        private Label lblName15;
        private Label lblData16;
        private Label lblName16;
        private SplitContainer splitContainer3;
        private TreeView tvTasks;
        private TabControl tabControl1;
        private GroupBox groupBox2;
        private CheckedListBox clbTaskResults;
        private TabPage tabPageResult;
        private ListView lstTaskDataResult;
        private Label lblData20;
        private Label lblName20;
        private Label lblName19;
        private Label lblData19;
        private Label lblName21;
        private Label lblData21;
        private Label lblName22;
        private Label lblData22;
        private Label lblName23;
        private Label lblData24;
        private Label lblName24;
        private Label lblData23;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private iUSBDevice.LoadingCircle loadingCircle1;
        private TabPage tabPageContact;
        private ListView lstTaskDataContact;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage3;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabStripPage tabStripPage2;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        private RibbonStyle.Tab tabBreatherValve;
        private RibbonStyle.TabPanel tabPanelTask;
        private RibbonStyle.RibbonButton btnTaskExportAll;
        private RibbonStyle.RibbonButton btnTaskExport;
        private RibbonStyle.RibbonButton btnTaskDeleteAll;
        private RibbonStyle.RibbonButton btnTaskDelete;
        private RibbonStyle.RibbonButton btnTaskRefresh;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private RibbonStyle.TabPanel tabPanel3;
        private RibbonStyle.RibbonButton btnBreatherExportAll;
        private RibbonStyle.RibbonButton btnBreatherExport;
        private RibbonStyle.RibbonButton btnBreatherDeleteAll;
        private RibbonStyle.RibbonButton btnBreatherDelete;
        private RibbonStyle.RibbonButton btnBreatherRefresh;
        private SplitContainer splitContainer4;
        private GroupBox groupBox3;
        private ListView lstBreatherValveInfo;
        private iUSBDevice.LoadingCircle loadBreatherValveInfo;
        private GroupBox groupBox4;
        private TabControl tabControl3;
        private TabPage tabPage5;
        private ListView lstBreatherValveData;
        private iUSBDevice.LoadingCircle loadBreatherValveData;
        private TabPage tabPage1;
        private PictureBox picBoxBreatherValve;
        private iUSBDevice.LoadingCircle loadBreatherValveCharts;
        #endregion

        /// <summary>
        /// Only builds the controls. It leaves instrument and apc null, so the device handlers
        /// below need the other constructor.
        /// </summary>
        public apcaInstrument()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the form for one connected instrument. It sets the window title to the model and
        /// gauge name, then runs InitializeForm and SetStyle in that order.
        /// </summary>
        public apcaInstrument(iInstrument inst)
        {
            InitializeComponent();
            instrument = inst;
            apc = instrument as iAPCA;

            // Marks the thread that constructs the form as a background thread.
            System.Threading.Thread.CurrentThread.IsBackground = true;

            // Reads the profile entry keyed by the instrument's serial number from the global
            // profile file.
            String sideFix = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            // Example: with no profile entry and serial "A1", GaugeName and the title suffix
            // become "A1".
            GaugeName = String.IsNullOrEmpty(sideFix) ? inst.SerialNumber : sideFix;

            this.Text = String.Format("{0} ({1})", inst.Model, GaugeName);

            // The contact page stays in its field but is not shown at start.
            this.tabControl1.TabPages.Remove(this.tabPageContact);
            InitializeForm();
            SetStyle("Azure");
        }

        /// <summary>
        /// 断开设备连接
        /// </summary>
        private void apcaInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every exception in this handler is swallowed. A failure in one step skips the steps
            // after it, so if the cache delete throws, the device is not closed and the thread is
            // not aborted.
            try
            {
                // Deletes the cache folder and all its contents (recursive delete), and only when
                // the folder exists.
                if(Directory.Exists(CACHE_FILE_PATH))
                {
                    Directory.Delete(CACHE_FILE_PATH, true);
                }

                // If the cast yields null, Close throws, and the catch below ends the handler
                // before the abort step.
                iAPCA deviceInstance = instrument as iAPCA;
                deviceInstance.Close();
                if (thdRefresh != null)
                {
                    // Abort raises ThreadAbortException in the refresh thread. The half-second
                    // sleep gives that thread time to unwind before the reference is cleared.
                    thdRefresh.Abort();
                    Thread.Sleep(500);
                    thdRefresh = null;
                }
                base.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            // A new config dialog is made on each click. Once confirmed, it is both stored in
            // refresh and passed to the thread as its argument.
            refresh = new APCATaskRefreshConfig();
            if (refresh.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Detaches tree selection handling so that clearing and refilling the tree
                    // does not run tvTasks_AfterSelect. It stays detached until something adds the
                    // handler back.
                    tvTasks.AfterSelect -= new TreeViewEventHandler(tvTasks_AfterSelect);
                    toolStripStatusLabel1.Text = iResource.GetString("Refreshing");
                    tabPanelTask.Enabled = false;
                    btnTaskDelete.Enabled = false;
                    btnTaskDeleteAll.Enabled = false;
                    btnTaskExport.Enabled = false;
                    btnTaskExportAll.Enabled = false;
                    this.Cursor = Cursors.WaitCursor;
                    tvTasks.Visible = false;
                    this.loadingCircle1.Visible = true;
                    this.loadingCircle1.Active = true;
                    // The tree is emptied before the thread starts, so the thread begins from an
                    // empty tree.
                    tvTasks.Nodes.Clear();

                    thdRefresh = new Thread(new ParameterizedThreadStart(RefreshMethod));
                    // Copies the UI culture so resource lookups on the new thread follow the same
                    // language as the UI thread.
                    thdRefresh.CurrentUICulture = CultureInfo.CurrentUICulture;
                    thdRefresh.Name = "Refresh";
                    thdRefresh.Start(refresh);
                }
                catch (Exception ex)
                {
                    // Only errors raised while setting up and starting the thread land here. The
                    // controls disabled above stay disabled in that case.
                    LogWrapper.Exception(ex);
                }
            }
        }

        private void btnBreatherRefresh_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.lstBreatherValveInfo.Items.Clear();
            this.lstBreatherValveData.Items.Clear();
            this.lstBreatherValveInfo.Items.Clear();
            // Hides the list behind the loading circle. The finally block of BreatherValveMethod
            // reverses this.
            this.lstBreatherValveInfo.Visible = false;
            this.loadBreatherValveInfo.Visible = true;
            this.loadBreatherValveInfo.Active = true;

            thdRefresh = new Thread(new ParameterizedThreadStart(BreatherValveMethod));
            thdRefresh.CurrentUICulture = CultureInfo.CurrentUICulture;
            thdRefresh.Name = "Refresh";
            // Started without an argument, so BreatherValveMethod receives null, the same value
            // the delete handlers pass.
            thdRefresh.Start();
        }

        /// <summary>
        /// Reloads the breather-valve record list from the device. It runs on the refresh thread
        /// and is also called directly from the delete handlers on the UI thread.
        /// </summary>
        void BreatherValveMethod(object obj)
        {
            try
            {
                // The whole read, device calls included, runs inside this Invoke, so it executes
                // on the UI thread while the calling thread waits.
                Invoke(new MethodInvoker(() =>
                {
                    btnBreatherDelete.Enabled = false;
                    btnBreatherDeleteAll.Enabled = false;
                    btnBreatherExport.Enabled = false;
                    btnBreatherExportAll.Enabled = false;
                    List<ListViewItem> lstBreatherValves = new List<ListViewItem>();
                    // ListView.Clear removes the columns as well as the rows, so the headers are
                    // added again further down.
                    this.lstBreatherValveInfo.Clear();
                    this.lstBreatherValveData.Clear();
                    picBoxBreatherValve.Image = null;

                    //  获取呼吸阀数据的条目数量
                    int iCount = ((APC2Base)this.apc.DeviceInstance).GetDataCount(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData).Result;

                    if (iCount > 0)
                    {
                        // Walks device indexes downward while numbering rows upward. With iCount
                        // 3, indexes 2, 1, 0 get the labels 1, 2, 3.
                        for (int i = 1, index = iCount - 1; index >= 0; index--)
                        {
                            // Reads the record at this index. Each record costs one device call,
                            // made while the UI thread is held.
                            Selbera.Comm.Devices.APC2.BREAther.BREAtherValveStruct dataInfo = ((APC2Base)this.apc.DeviceInstance).GetDataInfo<Selbera.Comm.Devices.APC2.BREAther.BREAtherValveStruct>(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData, index, 1).Result;

                            // The seven cells follow the order of the seven headers added below:
                            // number, model, name, serial, operator, notes, start time.
                            var item = new ListViewItem(new string[] {
                                (i++).ToString(),
                                dataInfo.Model,
                                dataInfo.Name,
                                dataInfo.Sn,
                                dataInfo.Ope,
                                dataInfo.TestNotes,
                                dataInfo.StartTime
                            });
                            // The struct is kept on the row. The detail loader and both delete
                            // handlers read it back, including its Guid.
                            item.Tag = dataInfo;
                            lstBreatherValves.Add(item);
                        }

                        // This is already on the UI thread, so this inner Invoke runs its delegate
                        // at once, before the lines after it.
                        Invoke(new MethodInvoker(() =>
                        {
                            this.lstBreatherValveInfo.Columns.Add(iResource.GetString("No."), 50, HorizontalAlignment.Center);
                            this.lstBreatherValveInfo.Columns.Add(iResource.GetString("Model"), 150, HorizontalAlignment.Center);
                            this.lstBreatherValveInfo.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                            this.lstBreatherValveInfo.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                            this.lstBreatherValveInfo.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                            this.lstBreatherValveInfo.Columns.Add(iResource.GetString("Note"), 150, HorizontalAlignment.Center);
                            this.lstBreatherValveInfo.Columns.Add(iResource.GetString("CalData"), 150, HorizontalAlignment.Center);
                            foreach (var item in lstBreatherValves)
                            {
                                this.lstBreatherValveInfo.Items.Add(item);
                            }
                            // Selecting row 0 raises SelectedIndexChanged on the list, so the
                            // first record's details begin loading right away.
                            if (this.lstBreatherValveInfo.Items.Count > 0)
                            {
                                this.lstBreatherValveInfo.Items[0].Selected = true;
                                this.btnBreatherDelete.Enabled = btnBreatherDeleteAll.Enabled = btnBreatherExport.Enabled = btnBreatherExportAll.Enabled = true;
                            }
                            else
                            {
                                this.btnBreatherDelete.Enabled = btnBreatherDeleteAll.Enabled = btnBreatherExport.Enabled = btnBreatherExportAll.Enabled = false;
                            }
                        }));
                        // Reached only when iCount is above zero. It repeats the enable done
                        // inside the inner delegate.
                        this.btnBreatherDelete.Enabled = true;
                        this.btnBreatherDeleteAll.Enabled = true;
                        this.btnBreatherExport.Enabled = true;
                        this.btnBreatherExportAll.Enabled = true;
                    }
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // The finally block updates the controls on the UI thread. It hides the loading
                // indicator even when the read threw.
                Invoke(new MethodInvoker(() =>
                {
                    this.loadBreatherValveInfo.Visible = false;
                    this.loadBreatherValveInfo.Active = false;
                    ((ToolStripItem)this.tabBreatherValve).Enabled = true;
                    this.lstBreatherValveInfo.Visible = true;
                    this.Cursor = Cursors.Arrow;
                }));
            }
        }

        /// <summary>
        /// Starts a new detail thread for the first selected row and passes it that row's tagged
        /// struct. The cursor goes back to Arrow right away, because starting the thread does not
        /// wait for it.
        /// </summary>
        private void lstBreatherValveInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // SelectedIndexChanged also fires when a row is deselected. With nothing selected, no
            // thread is started and the detail table is left as it is.
            if (this.lstBreatherValveInfo.SelectedIndices.Count > 0)
            {
                this.lstBreatherValveData.Items.Clear();
                Thread thdRefreshData = new Thread(new ParameterizedThreadStart(RefreshBreatherValveData));
                thdRefreshData.CurrentUICulture = CultureInfo.CurrentUICulture;
                thdRefreshData.Name = "RefreshBreatherValveData";
                thdRefreshData.Start(this.lstBreatherValveInfo.SelectedItems[0].Tag);
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 呼吸阀数据详情
        /// </summary>
        /// <param name="param"></param>
        private void RefreshBreatherValveData(object param)
        {
            // The first UI step locks the record list and all breather buttons and shows both
            // loading circles. The final Invoke below undoes all of it.
            this.Invoke(new MethodInvoker(() =>
            {
                this.Cursor = Cursors.Arrow;
                this.lstBreatherValveInfo.Enabled = false;
                this.lstBreatherValveData.Items.Clear();
                this.lstBreatherValveData.Refresh();
                this.lstBreatherValveData.Visible = false;
                this.picBoxBreatherValve.Visible = false;
                this.loadBreatherValveData.Visible = true;
                this.loadBreatherValveData.Active = true;
                this.loadBreatherValveCharts.Visible = true;
                this.loadBreatherValveCharts.Active = true;

                this.btnBreatherRefresh.Enabled = false;
                this.btnBreatherDelete.Enabled = false;
                this.btnBreatherDeleteAll.Enabled = false;
                this.btnBreatherExport.Enabled = false;
                this.btnBreatherExportAll.Enabled = false;
                ((Control)tabPageSwitcher1).Text = iResource.GetString("MSGLoggerReading");
            }));
            // Unboxes the tag, so the thread works on its own copy of the record.
            var data = (Selbera.Comm.Devices.APC2.BREAther.BREAtherValveStruct)param;
            // ValveType picks the columns: 0 shows only expiratory, 1 shows only inspiratory, and
            // 2 or any other value shows both.
            bool showExpiratory = data.ValveType != 1;
            bool showInspiratory = data.ValveType != 0;
            // The columns are rebuilt on every selection because the set of columns depends on the
            // ValveType of the chosen record. The table is built on the UI thread, which owns the
            // list's header and rows (Mono's X11 driver paints controls on their own thread only).
            this.Invoke(new MethodInvoker(() =>
            {
            this.lstBreatherValveData?.Clear();
            // A zero-width first column takes the item text, which is always "" here. The visible
            // data starts in the second column, where centered alignment applies, because the
            // first ListView column is always left-aligned.
            this.lstBreatherValveData.Columns.Add("", 0, HorizontalAlignment.Center);
            this.lstBreatherValveData.Columns.Add(iResource.GetString("GICycle"), 150, HorizontalAlignment.Center);
            if (showExpiratory)
                this.lstBreatherValveData.Columns.Add(iResource.GetString("ExpiratoryPoint") + data.UnitName, 150, HorizontalAlignment.Center);
            if (showInspiratory)
                this.lstBreatherValveData.Columns.Add(iResource.GetString("InspiratoryPoint") + data.UnitName, 150, HorizontalAlignment.Center);
            // The number of cycle rows comes from the arrays the valve type uses. Any ValveType
            // other than 0, 1 or 2 leaves count at 0, so only the four summary rows appear.
            int count = 0;
            switch (data.ValveType)
            {
                case 0:
                    count = data.OutPointArray.values.Count();
                    break;
                case 1:
                    count = data.InPointArray.values.Count();
                    break;
                case 2:
                    // Both arrays are indexed in the loop, so the shorter one sets the limit. With
                    // 5 inspiratory and 4 expiratory values, 4 rows are built.
                    count = Math.Min(data.InPointArray.values.Count(), data.OutPointArray.values.Count());
                    break;
            }
            // Rows are labelled from 1. The expiratory value comes before the inspiratory one,
            // matching the header order.
            for (int i = 0; i < count; i++)
            {
                List<string> items = new List<string>
                {
                    "",
                    (i+1).ToString()
                };
                if (showExpiratory)
                    items.Add(data.OutPointArray.values[i].ToString());
                if (showInspiratory)
                    items.Add(data.InPointArray.values[i].ToString());
                this.lstBreatherValveData.Items.Add(new ListViewItem(items.ToArray()));
            }

            // Summary rows follow the cycle rows, with the same column choice. Only the tolerance
            // row gets the "±" prefix.
            AddResult(iResource.GetString("AveValue"), data.AverageIn.ToString(), data.AverageOut.ToString(), showInspiratory, showExpiratory);
            AddResult(iResource.GetString("SetPoint"), data.TargetIn.ToString(), data.TargetOut.ToString(), showInspiratory, showExpiratory);
            AddResult(iResource.GetString("Error"), data.ErrorIn.ToString(), data.ErrorOut.ToString(), showInspiratory, showExpiratory);
            AddResult(iResource.GetString("Tolerance"), data.ToleranceIn.ToString(), data.ToleranceOut.ToString(), showInspiratory, showExpiratory, "±");
            }));

            try
            {
                // Downloads the thumbnail in pieces and collects the decoded bytes in res until
                // their total reaches the length the device reports.
                List<byte> res = new List<byte>();
                int beginPos = 0;
                // Maximum request size is 10240 bytes per call.
                int len = 1024 * 10;
                int allLength = ((APC2Base)this.apc.DeviceInstance).GetDataLenth(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData, Selbera.Comm.Devices.APC2.Data.DataContentType.Thumbnail, data.Guid).Result;
                do
                {
                    // Shrinks the last request to what remains. With allLength 25000, the requests
                    // are 0/10240, 10240/10240 and 20480/4520.
                    len = beginPos + len > allLength ? allLength - beginPos : len;
                    Selbera.Comm.Devices.iResponse<string> res2 = ((APC2Base)this.apc.DeviceInstance).GetData(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData, Selbera.Comm.Devices.APC2.Data.DataContentType.Thumbnail, data.Guid, beginPos, len);
                    // The reply is comma-separated, and only the first field is used, as Base64
                    // text.
                    string[] values = res2.Result.Split(',');
                    // Malformed Base64 throws FormatException. The catch below logs it, and the
                    // picture stays empty.
                    byte[] buf = Convert.FromBase64String(values[0]);
                    // The offset grows by the bytes actually decoded, not by the requested length.
                    if (buf != null && buf.Length > 0)
                    {
                        res.AddRange(buf);
                        beginPos += buf.Length;
                    }
                } while (beginPos < allLength);
                // Image.FromStream needs its stream to stay open for the image's lifetime, so ms
                // is left undisposed while the picture box shows it.
                System.IO.MemoryStream ms = new System.IO.MemoryStream(res.ToArray(), 0, res.ToArray().Length);
                Invoke(new MethodInvoker(() =>
                {
                    picBoxBreatherValve.Image = Image.FromStream(ms);
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            // Runs whether or not the thumbnail step failed, because the catch above does not
            // rethrow. The buttons, list and cursor are always restored.
            this.Invoke(new MethodInvoker(() =>
            {
                // Keeps the record whose details are shown with the detail table.
                this.lstBreatherValveData.Tag = param;
                this.btnBreatherRefresh.Enabled = true;
                this.btnBreatherDelete.Enabled = true;
                this.btnBreatherDeleteAll.Enabled = true;
                this.btnBreatherExport.Enabled = true;
                this.btnBreatherExportAll.Enabled = true;
                this.lstBreatherValveInfo.Enabled = true;
                this.lstBreatherValveData.Refresh();
                this.lstBreatherValveData.Visible = true;
                this.lstBreatherValveData.Enabled = true;
                this.picBoxBreatherValve.Visible = true;
                this.picBoxBreatherValve.Enabled = true;
                this.loadBreatherValveData.Visible = false;
                this.loadBreatherValveData.Active = false;
                this.loadBreatherValveCharts.Visible = false;
                this.loadBreatherValveCharts.Active = false;
                this.Cursor = Cursors.Arrow;
                toolStripStatusLabel1.Text = iResource.GetString("Ready");
            }));
        }
        /// <summary>
        /// 添加呼吸阀测试结果
        /// </summary>
        void AddResult(string name, string inValue, string OutValue, bool isShowIn, bool isShowOut, string prefix = "")
        {
            List<string> value = new List<string> { "", name};
            if (isShowOut)
                value.Add(prefix + OutValue);
            if (isShowIn)
                value.Add(prefix + inValue);
            this.lstBreatherValveData.Items.Add(new ListViewItem(value.ToArray()));
        }

        /// <summary>
        /// 删除当前呼吸阀数据
        /// </summary>
        private void btnBreatherDelete_Click(object sender, EventArgs e)
        {
            // Without a selected row, only a message is shown and nothing is sent to the device.
            if (this.lstBreatherValveInfo.SelectedItems.Count == 0)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToDelete"), iResource.GetString("Message_Info"), MessageBoxButtons.OK);
            }
            else
            {
                DialogResult choice = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // The selection is checked again after the dialog before the tag is read.
                if (choice == DialogResult.Yes && this.lstBreatherValveInfo.SelectedIndices.Count > 0)
                {
                    try
                    {

                        this.Cursor = Cursors.WaitCursor;
                        Selbera.Comm.Devices.APC2.BREAther.BREAtherValveStruct item = (Selbera.Comm.Devices.APC2.BREAther.BREAtherValveStruct)this.lstBreatherValveInfo.SelectedItems[0].Tag;

                        // Deletes the selected record on the device by its Guid. IsCorrect alone
                        // decides which message is shown.
                        Selbera.Comm.Devices.iResponse result = ((APC2Base)this.apc.DeviceInstance).DelData(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData, item.Guid);
                        if (result.IsCorrect)
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        this.Cursor = Cursors.Arrow;
                        // Reloads the list on the UI thread. The Invoke calls inside
                        // BreatherValveMethod then run immediately.
                        this.BreatherValveMethod(null);
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Exception(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 删除呼吸阀数据
        /// </summary>
        private void btnBreatherDeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult choice = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    bool IsSucceed = true;
                    // Walks the rows currently in the list, so only records loaded by the last
                    // refresh are deleted.
                    foreach (ListViewItem model in this.lstBreatherValveInfo.Items)
                    {
                        Selbera.Comm.Devices.APC2.BREAther.BREAtherValveStruct item = (Selbera.Comm.Devices.APC2.BREAther.BREAtherValveStruct)model.Tag;

                        // Bool &= evaluates its right side every time, so every record is still
                        // tried after a failure. One false makes the overall result false: true,
                        // false, true gives false.
                        IsSucceed &= ((APC2Base)this.apc.DeviceInstance).DelData(Selbera.Comm.Devices.APC2.Data.DataType.BreatherValveData, item.Guid).IsCorrect;
                    }

                    if (IsSucceed)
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
                // Runs even when the user answered No, so the list is always reloaded from the
                // device.
                this.Cursor = Cursors.Arrow;
                this.BreatherValveMethod(null);
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            Delete(false);
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void btnTaskDeleteAll_Click(object sender, EventArgs e)
        {
            Delete(true);
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            if (this.tvTasks.SelectedNode != null)
            {
                this.tvTasks.Enabled = false;
                this.tabPanelTask.Enabled = false;
                // The as-cast yields null when the selected node's tag is not a TaskInfoHeader.
                // The export methods receive that value unchanged.
                TaskInfoHeader hedaer = (tvTasks.SelectedNode.Tag as TaskInfoHeader);
                isOpen = true;
                // Two checked results of the two result types (as found, as left) go into one
                // report; otherwise each checked result is saved on its own.
                if (clbTaskResults.CheckedItems.Count == 2 && (clbTaskResults.CheckedItems[0] as ResultInfo).Result.ResultType != (clbTaskResults.CheckedItems[1] as ResultInfo).Result.ResultType)
                {
                    // Called only for exactly two checked results whose ResultType values differ.
                    ExportDataExportDataBySelectResult(hedaer);
                }
                else
                {
                    // Taken for any other number of checked results, or for two of the same
                    // ResultType.
                    ExportDataBySelectResult(hedaer);
                }
                // The export runs synchronously on the UI thread. The tree and panel come back
                // only after it returns, and they stay disabled if it throws.
                this.tvTasks.Enabled = true;
                this.tabPanelTask.Enabled = true;
            }
        }
    }
}
