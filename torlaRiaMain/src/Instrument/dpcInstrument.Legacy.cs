/*
 * Shows one instrument's stored calibration tasks and snapshots in a ribbon-styled window, and
 * lets the user refresh, delete and export them. The refresh handlers read records one index at a
 * time through the instrument's iDPC interface into list views. Each task item carries its Task
 * object in Tag, and selecting it calls LoadTask, which fills the detail labels and the grouped
 * as-found/as-left list; selection events also enable or disable the delete and export buttons.
 * Deletes go to the device by list index and then mirror the change in the list, while exports
 * read back what is on screen into DataTables and pass them to NPOI-based helpers with a template
 * chosen by culture and instrument class. Apart from the controls, the handlers share the
 * instrument and the display name kept in GaugeConfig.ini, and SetStyle/SetBase recolour the
 * ribbon controls once InitializeComponent has built them.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Data;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using RibbonStyle;
#endregion

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Window for one instrument. Every device call below casts the instrument to iDPC, so the
    /// instrument given to the constructor is expected to implement that interface.
    /// </summary>
    public class dpcInstrument : Form
    {
        #region Fields

        private IContainer components = null;
        /// <summary>
        /// Display name in the title bar. It is the custom name stored in GaugeConfig.ini for this
        /// serial number, or the serial number itself when none is stored; rbtnCustomName_Click
        /// updates it and writes it back.
        /// </summary>
        private string gaugeName;
        /// <summary>
        /// Instrument this window talks to. It is set once in the constructor and read by every
        /// refresh, delete and export handler, which reach the device through its iDPC side.
        /// </summary>
        private iInstrument instrument = null;
        private TabPageSwitcher tabPageSwitcher1;
        private TabStripPage tabStripPage4;
        private TabStripPage tabStripPage3;
        private TabStripPage tabStripPage2;
        private TabStripPage tabStripPage1;
        private TabStrip tabInstrument;
        private Tab tabTask;
        private Tab tabSnapshot;
        private TabPanel tabPanelTask;
        private TabPanel tabPanel4;
        private TabPanel tabPanel1;
        private TabPanel tabPanel2;
        private TabPanel lblVersion;
        private TabPanel tabPanelSnapshot;
        private RibbonButton btnTaskRefresh;
        private RibbonButton btnTaskDelete;
        private RibbonButton btnTaskDeleteALL;
        private RibbonButton btnSnapshotRefresh;
        private RibbonButton btnUpgradeGo;
        private RibbonButton btnTaskExport;
        private StatusStrip statusStrip1;
        private ContextMenuStrip contextMenuStrip1;
        private GroupBox groupBox2;
        private Label label6;
        private GroupBox groupBox3;
        private LinkLabel lblFirmwareFile;
        private RibbonButton btnUpgradeStop;
        private TextBox txtUpgradingLog;
        private Label lblFirmwareVersion;
        private Label label5;
        private Label lblFirmwareCreateTime;
        private Label label7;
        private Label lblFirmwareSize;
        private Label label8;
        private RibbonButton btnSnapshotExport;
        private RibbonButton btnSnapshotDeleteALL;
        private RibbonButton btnSnapshotDelete;
        /// <summary>
        /// Snapshot list with nine columns. Column 0 is left blank in every row and is skipped by
        /// GetDataTable, and column 1 holds the 1-based row number, which is renumbered after
        /// deletions.
        /// </summary>
        private ListView lstSnapshot;
        private ColumnHeader columnHeader1;
        private ColumnHeader colIndex;
        private ColumnHeader colSnapName;
        private ColumnHeader colDatetime;
        private ColumnHeader colLoopPower;
        private ColumnHeader colMeasurement;
        private ColumnHeader colMeasureValue;
        private ColumnHeader colSourcing;
        private ColumnHeader colSourceValue;
        private GroupBox groupBox1;
        private GroupBox groupBox4;
        /// <summary>
        /// Task list. Each item's Tag holds the Task read from the device, which the selection
        /// handler and the export read back, and column 3 holds the update date in yyyy-MM-dd form.
        /// </summary>
        private ListView lstTask;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private Panel panel2;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label13;
        private Label label20;
        private Label lblTransferFunction;
        private Label label9;
        private Label lblTaskEnvironment;
        private Label lblTolerance;
        private Label label10;
        private Label lblTaskOutput;
        private Label lblTaskOperator;
        private Label label12;
        private Label lblTaskInput;
        private Label label16;
        private Label lblTaskCustomer;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label lblTaskName;
        private Label lblTaskIdentity;
        private Label lblAsFoundMaxErrorTitle;
        private Label lblAsFoundMaxHysteresisTitle;
        private Label lblAsFoundZeroErrorTitle;
        private Label lblAsFoundSpanErrorTitle;
        private GroupBox groupBox7;
        private Label lblAsFoundMaxError;
        private Label lblAsFoundMaxHysteresis;
        private Label lblAsFoundZeroError;
        private Label lblAsFoundSpanError;
        private Label label1;
        private Label lblTaskCategory;
        /// <summary>
        /// Detail grid for the selected task. LoadTask fills it with items in the AsFound and
        /// AsLeft groups and rewrites its column headers per category, and btnTaskExport_Click
        /// reads both groups back.
        /// </summary>
        private ListView lstTaskData;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private Label label2;
        private Label lblAsLeftMaxErrorTitle;
        private Label lblAsLeftMaxHysteresisTitle;
        private Label lblAsLeftMaxHysteresis;
        private Label lblAsLeftMaxError;
        private Label lblAsLeftZeroErrorTitle;
        private Label lblAsLeftSpanErrorTitle;
        private Label lblAsLeftSpanError;
        private Label lblAsLeftZeroError;
        private Label label24;
        private Label label11;
        private Panel panel1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private RibbonButton rbtnCustomName;

        #endregion Fields 

        #region Constructors (1) 
        public dpcInstrument(iInstrument inst)
        {
            // The controls must exist first, because SetStyle walks panel1's child controls and
            // the resize handler reads lstSnapshot's columns.
            InitializeComponent();

            SetStyle("Azure");
            // Calls the column-fitting handler directly, so the snapshot list's stretchable
            // columns are sized from its initial width.
            lstSnapshot_Resize(lstSnapshot, new EventArgs());

            instrument = inst;
            // Looks up a stored display name for this serial number under the Name entry of
            // GaugeConfig.ini in the startup folder.
            string name = iProfile.GetValue("Name", inst.SerialNumber, System.Windows.Forms.Application.StartupPath + "\\GaugeConfig.ini");
            // A null or empty lookup falls back to the serial number, so the title always has a
            // name. For example, serial A1 with no stored name gives the title '<model> (A1)'.
            gaugeName = (name == null || name.Length == 0) ? inst.SerialNumber : name;
            Text = string.Format("{0} ({1})", inst.Model, gaugeName);
        }
        #endregion Constructors 

        #region Methods

        // Protected Methods (1)

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container created in InitializeComponent, which owns the
            // context menu, before the base form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the control tree. panel1 holds the tab strip and a page switcher tied to it, with
        /// four pages: the task page (task list plus a details panel with a label table and the
        /// grouped data list), the snapshot page, a firmware page with an upgrade log, and a page
        /// of empty ribbon panels. The strip carries two tabs, bound to the task and snapshot
        /// pages, and the task page is selected first. Text, sizes and positions come from the
        /// form's resources through ApplyResources, and layout stays suspended until all controls
        /// are set. The list, button, tab and Load events handled below are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dpcInstrument));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstSnapshot = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colSnapName = new System.Windows.Forms.ColumnHeader();
            this.colDatetime = new System.Windows.Forms.ColumnHeader();
            this.colLoopPower = new System.Windows.Forms.ColumnHeader();
            this.colMeasurement = new System.Windows.Forms.ColumnHeader();
            this.colMeasureValue = new System.Windows.Forms.ColumnHeader();
            this.colSourcing = new System.Windows.Forms.ColumnHeader();
            this.colSourceValue = new System.Windows.Forms.ColumnHeader();
            this.tabPanelSnapshot = new RibbonStyle.TabPanel();
            this.btnSnapshotExport = new RibbonStyle.RibbonButton();
            this.btnSnapshotDeleteALL = new RibbonStyle.RibbonButton();
            this.btnSnapshotDelete = new RibbonStyle.RibbonButton();
            this.btnSnapshotRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstTask = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblAsLeftSpanError = new System.Windows.Forms.Label();
            this.lblAsFoundSpanError = new System.Windows.Forms.Label();
            this.lblAsLeftZeroError = new System.Windows.Forms.Label();
            this.lblAsFoundZeroError = new System.Windows.Forms.Label();
            this.lblAsFoundSpanErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundZeroErrorTitle = new System.Windows.Forms.Label();
            this.lblAsLeftSpanErrorTitle = new System.Windows.Forms.Label();
            this.lblAsLeftZeroErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxHysteresisTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxHysteresis = new System.Windows.Forms.Label();
            this.lblAsFoundMaxError = new System.Windows.Forms.Label();
            this.lblAsLeftMaxHysteresis = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblAsLeftMaxError = new System.Windows.Forms.Label();
            this.lblTransferFunction = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblTaskEnvironment = new System.Windows.Forms.Label();
            this.lblAsLeftMaxHysteresisTitle = new System.Windows.Forms.Label();
            this.lblAsLeftMaxErrorTitle = new System.Windows.Forms.Label();
            this.lblTolerance = new System.Windows.Forms.Label();
            this.lblTaskOutput = new System.Windows.Forms.Label();
            this.lblTaskInput = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.lblTaskIdentity = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.lblTaskOperator = new System.Windows.Forms.Label();
            this.lblTaskCustomer = new System.Windows.Forms.Label();
            this.lblTaskName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTaskCategory = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.lstTaskData = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.tabPanelTask = new RibbonStyle.TabPanel();
            this.btnTaskExport = new RibbonStyle.RibbonButton();
            this.btnTaskDeleteALL = new RibbonStyle.RibbonButton();
            this.btnTaskDelete = new RibbonStyle.RibbonButton();
            this.btnTaskRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtUpgradingLog = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblFirmwareFile = new System.Windows.Forms.LinkLabel();
            this.lblFirmwareSize = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblFirmwareCreateTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblVersion = new RibbonStyle.TabPanel();
            this.btnUpgradeStop = new RibbonStyle.RibbonButton();
            this.btnUpgradeGo = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabTask = new RibbonStyle.Tab();
            this.tabSnapshot = new RibbonStyle.Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.rbtnCustomName = new RibbonStyle.RibbonButton();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPanelSnapshot.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPanelTask.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.lblVersion.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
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
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.groupBox1);
            this.tabStripPage2.Controls.Add(this.tabPanelSnapshot);
            resources.ApplyResources(this.tabStripPage2, "tabStripPage2");
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = 255;
            this.tabStripPage2.Speed = 8;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.lstSnapshot);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lstSnapshot
            // 
            this.lstSnapshot.AutoArrange = false;
            this.lstSnapshot.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.colIndex,
            this.colSnapName,
            this.colDatetime,
            this.colLoopPower,
            this.colMeasurement,
            this.colMeasureValue,
            this.colSourcing,
            this.colSourceValue});
            resources.ApplyResources(this.lstSnapshot, "lstSnapshot");
            this.lstSnapshot.FullRowSelect = true;
            this.lstSnapshot.GridLines = true;
            this.lstSnapshot.HideSelection = false;
            this.lstSnapshot.MultiSelect = false;
            this.lstSnapshot.Name = "lstSnapshot";
            this.lstSnapshot.UseCompatibleStateImageBehavior = false;
            this.lstSnapshot.View = System.Windows.Forms.View.Details;
            this.lstSnapshot.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstSnapshot_ColumnWidthChanging);
            this.lstSnapshot.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstSnapshot_ItemSelectionChanged);
            this.lstSnapshot.Resize += new System.EventHandler(this.lstSnapshot_Resize);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // colIndex
            // 
            resources.ApplyResources(this.colIndex, "colIndex");
            // 
            // colSnapName
            // 
            resources.ApplyResources(this.colSnapName, "colSnapName");
            // 
            // colDatetime
            // 
            resources.ApplyResources(this.colDatetime, "colDatetime");
            // 
            // colLoopPower
            // 
            resources.ApplyResources(this.colLoopPower, "colLoopPower");
            // 
            // colMeasurement
            // 
            resources.ApplyResources(this.colMeasurement, "colMeasurement");
            // 
            // colMeasureValue
            // 
            resources.ApplyResources(this.colMeasureValue, "colMeasureValue");
            // 
            // colSourcing
            // 
            resources.ApplyResources(this.colSourcing, "colSourcing");
            // 
            // colSourceValue
            // 
            resources.ApplyResources(this.colSourceValue, "colSourceValue");
            // 
            // tabPanelSnapshot
            // 
            this.tabPanelSnapshot.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelSnapshot.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.Caption = "";
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotExport);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDeleteALL);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDelete);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotRefresh);
            resources.ApplyResources(this.tabPanelSnapshot, "tabPanelSnapshot");
            this.tabPanelSnapshot.Name = "tabPanelSnapshot";
            this.tabPanelSnapshot.Opacity = 255;
            this.tabPanelSnapshot.Speed = 1;
            // 
            // btnSnapshotExport
            // 
            this.btnSnapshotExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotExport, "btnSnapshotExport");
            this.btnSnapshotExport.filename = null;
            this.btnSnapshotExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.FlatAppearance.BorderSize = 0;
            this.btnSnapshotExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.folder = null;
            this.btnSnapshotExport.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotExport.img")));
            this.btnSnapshotExport.img_back = null;
            this.btnSnapshotExport.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotExport.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotExport.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotExport.InfoImage = "";
            this.btnSnapshotExport.InfoTitle = "Log Window";
            this.btnSnapshotExport.Name = "btnSnapshotExport";
            this.btnSnapshotExport.UseVisualStyleBackColor = true;
            this.btnSnapshotExport.Click += new System.EventHandler(this.btnSnapshotExport_Click);
            // 
            // btnSnapshotDeleteALL
            // 
            this.btnSnapshotDeleteALL.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotDeleteALL, "btnSnapshotDeleteALL");
            this.btnSnapshotDeleteALL.filename = null;
            this.btnSnapshotDeleteALL.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.FlatAppearance.BorderSize = 0;
            this.btnSnapshotDeleteALL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.folder = null;
            this.btnSnapshotDeleteALL.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotDeleteALL.img")));
            this.btnSnapshotDeleteALL.img_back = null;
            this.btnSnapshotDeleteALL.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDeleteALL.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDeleteALL.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotDeleteALL.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotDeleteALL.InfoImage = "";
            this.btnSnapshotDeleteALL.InfoTitle = "Log Window";
            this.btnSnapshotDeleteALL.Name = "btnSnapshotDeleteALL";
            this.btnSnapshotDeleteALL.Tag = "Load";
            this.btnSnapshotDeleteALL.UseVisualStyleBackColor = true;
            this.btnSnapshotDeleteALL.Click += new System.EventHandler(this.btnSnapshotDeleteALL_Click);
            // 
            // btnSnapshotDelete
            // 
            this.btnSnapshotDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotDelete, "btnSnapshotDelete");
            this.btnSnapshotDelete.filename = null;
            this.btnSnapshotDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.FlatAppearance.BorderSize = 0;
            this.btnSnapshotDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.folder = null;
            this.btnSnapshotDelete.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotDelete.img")));
            this.btnSnapshotDelete.img_back = null;
            this.btnSnapshotDelete.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDelete.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDelete.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotDelete.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotDelete.InfoImage = "";
            this.btnSnapshotDelete.InfoTitle = "Log Window";
            this.btnSnapshotDelete.Name = "btnSnapshotDelete";
            this.btnSnapshotDelete.UseVisualStyleBackColor = true;
            this.btnSnapshotDelete.Click += new System.EventHandler(this.btnSnapshotDelete_Click);
            // 
            // btnSnapshotRefresh
            // 
            this.btnSnapshotRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotRefresh, "btnSnapshotRefresh");
            this.btnSnapshotRefresh.filename = null;
            this.btnSnapshotRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.FlatAppearance.BorderSize = 0;
            this.btnSnapshotRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.folder = null;
            this.btnSnapshotRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotRefresh.img")));
            this.btnSnapshotRefresh.img_back = null;
            this.btnSnapshotRefresh.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotRefresh.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotRefresh.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotRefresh.InfoImage = "";
            this.btnSnapshotRefresh.InfoTitle = "Log Window";
            this.btnSnapshotRefresh.Name = "btnSnapshotRefresh";
            this.btnSnapshotRefresh.UseVisualStyleBackColor = true;
            this.btnSnapshotRefresh.Click += new System.EventHandler(this.btnSnapshotRefresh_Click);
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.groupBox4);
            this.tabStripPage1.Controls.Add(this.tabPanelTask);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.lstTask);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lstTask
            // 
            resources.ApplyResources(this.lstTask, "lstTask");
            this.lstTask.AutoArrange = false;
            this.lstTask.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lstTask.FullRowSelect = true;
            this.lstTask.GridLines = true;
            this.lstTask.HideSelection = false;
            this.lstTask.MultiSelect = false;
            this.lstTask.Name = "lstTask";
            this.lstTask.UseCompatibleStateImageBehavior = false;
            this.lstTask.View = System.Windows.Forms.View.Details;
            this.lstTask.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTask_ColumnWidthChanging);
            this.lstTask.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstTask_ItemSelectionChanged);
            this.lstTask.SelectedIndexChanged += new System.EventHandler(this.lstTask_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox6);
            this.panel2.Controls.Add(this.groupBox7);
            this.panel2.Name = "panel2";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.tableLayoutPanel1);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftSpanError, 3, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundSpanError, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftZeroError, 3, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundZeroError, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundSpanErrorTitle, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundZeroErrorTitle, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftSpanErrorTitle, 2, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftZeroErrorTitle, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxHysteresisTitle, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxErrorTitle, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxHysteresis, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxError, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxHysteresis, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.label20, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxError, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblTransferFunction, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskEnvironment, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxHysteresisTitle, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxErrorTitle, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblTolerance, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskOutput, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskInput, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label16, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label17, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label18, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label19, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskIdentity, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label24, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskOperator, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskCustomer, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskName, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskCategory, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblAsLeftSpanError
            // 
            resources.ApplyResources(this.lblAsLeftSpanError, "lblAsLeftSpanError");
            this.lblAsLeftSpanError.Name = "lblAsLeftSpanError";
            // 
            // lblAsFoundSpanError
            // 
            resources.ApplyResources(this.lblAsFoundSpanError, "lblAsFoundSpanError");
            this.lblAsFoundSpanError.Name = "lblAsFoundSpanError";
            // 
            // lblAsLeftZeroError
            // 
            resources.ApplyResources(this.lblAsLeftZeroError, "lblAsLeftZeroError");
            this.lblAsLeftZeroError.Name = "lblAsLeftZeroError";
            // 
            // lblAsFoundZeroError
            // 
            resources.ApplyResources(this.lblAsFoundZeroError, "lblAsFoundZeroError");
            this.lblAsFoundZeroError.Name = "lblAsFoundZeroError";
            // 
            // lblAsFoundSpanErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundSpanErrorTitle, "lblAsFoundSpanErrorTitle");
            this.lblAsFoundSpanErrorTitle.Name = "lblAsFoundSpanErrorTitle";
            // 
            // lblAsFoundZeroErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundZeroErrorTitle, "lblAsFoundZeroErrorTitle");
            this.lblAsFoundZeroErrorTitle.Name = "lblAsFoundZeroErrorTitle";
            // 
            // lblAsLeftSpanErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftSpanErrorTitle, "lblAsLeftSpanErrorTitle");
            this.lblAsLeftSpanErrorTitle.Name = "lblAsLeftSpanErrorTitle";
            // 
            // lblAsLeftZeroErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftZeroErrorTitle, "lblAsLeftZeroErrorTitle");
            this.lblAsLeftZeroErrorTitle.Name = "lblAsLeftZeroErrorTitle";
            // 
            // lblAsFoundMaxHysteresisTitle
            // 
            resources.ApplyResources(this.lblAsFoundMaxHysteresisTitle, "lblAsFoundMaxHysteresisTitle");
            this.lblAsFoundMaxHysteresisTitle.Name = "lblAsFoundMaxHysteresisTitle";
            // 
            // lblAsFoundMaxErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundMaxErrorTitle, "lblAsFoundMaxErrorTitle");
            this.lblAsFoundMaxErrorTitle.Name = "lblAsFoundMaxErrorTitle";
            // 
            // lblAsFoundMaxHysteresis
            // 
            resources.ApplyResources(this.lblAsFoundMaxHysteresis, "lblAsFoundMaxHysteresis");
            this.lblAsFoundMaxHysteresis.Name = "lblAsFoundMaxHysteresis";
            // 
            // lblAsFoundMaxError
            // 
            resources.ApplyResources(this.lblAsFoundMaxError, "lblAsFoundMaxError");
            this.lblAsFoundMaxError.Name = "lblAsFoundMaxError";
            // 
            // lblAsLeftMaxHysteresis
            // 
            resources.ApplyResources(this.lblAsLeftMaxHysteresis, "lblAsLeftMaxHysteresis");
            this.lblAsLeftMaxHysteresis.Name = "lblAsLeftMaxHysteresis";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // lblAsLeftMaxError
            // 
            resources.ApplyResources(this.lblAsLeftMaxError, "lblAsLeftMaxError");
            this.lblAsLeftMaxError.Name = "lblAsLeftMaxError";
            // 
            // lblTransferFunction
            // 
            resources.ApplyResources(this.lblTransferFunction, "lblTransferFunction");
            this.lblTransferFunction.Name = "lblTransferFunction";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // lblTaskEnvironment
            // 
            resources.ApplyResources(this.lblTaskEnvironment, "lblTaskEnvironment");
            this.lblTaskEnvironment.Name = "lblTaskEnvironment";
            // 
            // lblAsLeftMaxHysteresisTitle
            // 
            resources.ApplyResources(this.lblAsLeftMaxHysteresisTitle, "lblAsLeftMaxHysteresisTitle");
            this.lblAsLeftMaxHysteresisTitle.Name = "lblAsLeftMaxHysteresisTitle";
            // 
            // lblAsLeftMaxErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftMaxErrorTitle, "lblAsLeftMaxErrorTitle");
            this.lblAsLeftMaxErrorTitle.Name = "lblAsLeftMaxErrorTitle";
            // 
            // lblTolerance
            // 
            resources.ApplyResources(this.lblTolerance, "lblTolerance");
            this.lblTolerance.Name = "lblTolerance";
            // 
            // lblTaskOutput
            // 
            resources.ApplyResources(this.lblTaskOutput, "lblTaskOutput");
            this.lblTaskOutput.Name = "lblTaskOutput";
            // 
            // lblTaskInput
            // 
            resources.ApplyResources(this.lblTaskInput, "lblTaskInput");
            this.lblTaskInput.Name = "lblTaskInput";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label2, 4);
            this.label2.Name = "label2";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // lblTaskIdentity
            // 
            resources.ApplyResources(this.lblTaskIdentity, "lblTaskIdentity");
            this.lblTaskIdentity.Name = "lblTaskIdentity";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label24, 4);
            this.label24.Name = "label24";
            // 
            // lblTaskOperator
            // 
            resources.ApplyResources(this.lblTaskOperator, "lblTaskOperator");
            this.lblTaskOperator.Name = "lblTaskOperator";
            // 
            // lblTaskCustomer
            // 
            resources.ApplyResources(this.lblTaskCustomer, "lblTaskCustomer");
            this.lblTaskCustomer.Name = "lblTaskCustomer";
            // 
            // lblTaskName
            // 
            resources.ApplyResources(this.lblTaskName, "lblTaskName");
            this.lblTaskName.Name = "lblTaskName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblTaskCategory
            // 
            resources.ApplyResources(this.lblTaskCategory, "lblTaskCategory");
            this.lblTaskCategory.Name = "lblTaskCategory";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label11, 4);
            this.label11.Name = "label11";
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.lstTaskData);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // lstTaskData
            // 
            this.lstTaskData.AutoArrange = false;
            this.lstTaskData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader9,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
            resources.ApplyResources(this.lstTaskData, "lstTaskData");
            this.lstTaskData.GridLines = true;
            this.lstTaskData.MultiSelect = false;
            this.lstTaskData.Name = "lstTaskData";
            this.lstTaskData.UseCompatibleStateImageBehavior = false;
            this.lstTaskData.View = System.Windows.Forms.View.Details;
            this.lstTaskData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTask_ColumnWidthChanging);
            this.lstTaskData.Resize += new System.EventHandler(this.lstTaskAsFound_Resize);
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader9
            // 
            resources.ApplyResources(this.columnHeader9, "columnHeader9");
            // 
            // columnHeader14
            // 
            resources.ApplyResources(this.columnHeader14, "columnHeader14");
            // 
            // columnHeader15
            // 
            resources.ApplyResources(this.columnHeader15, "columnHeader15");
            // 
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // tabPanelTask
            // 
            this.tabPanelTask.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelTask.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.Caption = "";
            this.tabPanelTask.Controls.Add(this.rbtnCustomName);
            this.tabPanelTask.Controls.Add(this.btnTaskExport);
            this.tabPanelTask.Controls.Add(this.btnTaskDeleteALL);
            this.tabPanelTask.Controls.Add(this.btnTaskDelete);
            this.tabPanelTask.Controls.Add(this.btnTaskRefresh);
            resources.ApplyResources(this.tabPanelTask, "tabPanelTask");
            this.tabPanelTask.Name = "tabPanelTask";
            this.tabPanelTask.Opacity = 255;
            this.tabPanelTask.Speed = 1;
            // 
            // btnTaskExport
            // 
            this.btnTaskExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskExport, "btnTaskExport");
            this.btnTaskExport.filename = null;
            this.btnTaskExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.FlatAppearance.BorderSize = 0;
            this.btnTaskExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.folder = null;
            this.btnTaskExport.img = ((System.Drawing.Image)(resources.GetObject("btnTaskExport.img")));
            this.btnTaskExport.img_back = null;
            this.btnTaskExport.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskExport.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnTaskExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskExport.InfoComment = "Watch the last and critical error logs";
            this.btnTaskExport.InfoImage = "";
            this.btnTaskExport.InfoTitle = "Log Window";
            this.btnTaskExport.Name = "btnTaskExport";
            this.btnTaskExport.UseVisualStyleBackColor = true;
            this.btnTaskExport.Click += new System.EventHandler(this.btnTaskExport_Click);
            // 
            // btnTaskDeleteALL
            // 
            this.btnTaskDeleteALL.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskDeleteALL, "btnTaskDeleteALL");
            this.btnTaskDeleteALL.filename = null;
            this.btnTaskDeleteALL.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.FlatAppearance.BorderSize = 0;
            this.btnTaskDeleteALL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.folder = null;
            this.btnTaskDeleteALL.img = ((System.Drawing.Image)(resources.GetObject("btnTaskDeleteALL.img")));
            this.btnTaskDeleteALL.img_back = null;
            this.btnTaskDeleteALL.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskDeleteALL.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnTaskDeleteALL.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskDeleteALL.InfoComment = "Watch the last and critical error logs";
            this.btnTaskDeleteALL.InfoImage = "";
            this.btnTaskDeleteALL.InfoTitle = "Log Window";
            this.btnTaskDeleteALL.Name = "btnTaskDeleteALL";
            this.btnTaskDeleteALL.Tag = "Load";
            this.btnTaskDeleteALL.UseVisualStyleBackColor = true;
            this.btnTaskDeleteALL.Click += new System.EventHandler(this.btnTaskDeleteALL_Click);
            // 
            // btnTaskDelete
            // 
            this.btnTaskDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskDelete, "btnTaskDelete");
            this.btnTaskDelete.filename = null;
            this.btnTaskDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.FlatAppearance.BorderSize = 0;
            this.btnTaskDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.folder = null;
            this.btnTaskDelete.img = ((System.Drawing.Image)(resources.GetObject("btnTaskDelete.img")));
            this.btnTaskDelete.img_back = null;
            this.btnTaskDelete.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskDelete.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnTaskDelete.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskDelete.InfoComment = "Watch the last and critical error logs";
            this.btnTaskDelete.InfoImage = "";
            this.btnTaskDelete.InfoTitle = "Log Window";
            this.btnTaskDelete.Name = "btnTaskDelete";
            this.btnTaskDelete.UseVisualStyleBackColor = true;
            this.btnTaskDelete.Click += new System.EventHandler(this.btnTaskDelete_Click);
            // 
            // btnTaskRefresh
            // 
            this.btnTaskRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskRefresh, "btnTaskRefresh");
            this.btnTaskRefresh.filename = null;
            this.btnTaskRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.FlatAppearance.BorderSize = 0;
            this.btnTaskRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.folder = null;
            this.btnTaskRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnTaskRefresh.img")));
            this.btnTaskRefresh.img_back = null;
            this.btnTaskRefresh.img_click = torlaRia.Properties.Resources.B_click1;
            this.btnTaskRefresh.img_on = torlaRia.Properties.Resources.B_on1;
            this.btnTaskRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskRefresh.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnTaskRefresh.InfoImage = "diagram.png";
            this.btnTaskRefresh.InfoTitle = "Set the main parameters";
            this.btnTaskRefresh.Name = "btnTaskRefresh";
            this.btnTaskRefresh.UseVisualStyleBackColor = true;
            this.btnTaskRefresh.Click += new System.EventHandler(this.btnTaskRefresh_Click);
            // 
            // tabStripPage3
            // 
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Controls.Add(this.groupBox3);
            this.tabStripPage3.Controls.Add(this.groupBox2);
            this.tabStripPage3.Controls.Add(this.lblVersion);
            resources.ApplyResources(this.tabStripPage3, "tabStripPage3");
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = 255;
            this.tabStripPage3.Speed = 8;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.txtUpgradingLog);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // txtUpgradingLog
            // 
            this.txtUpgradingLog.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtUpgradingLog, "txtUpgradingLog");
            this.txtUpgradingLog.Name = "txtUpgradingLog";
            this.txtUpgradingLog.ReadOnly = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.lblFirmwareFile);
            this.groupBox2.Controls.Add(this.lblFirmwareSize);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.lblFirmwareCreateTime);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lblFirmwareVersion);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblFirmwareFile
            // 
            resources.ApplyResources(this.lblFirmwareFile, "lblFirmwareFile");
            this.lblFirmwareFile.Name = "lblFirmwareFile";
            // 
            // lblFirmwareSize
            // 
            resources.ApplyResources(this.lblFirmwareSize, "lblFirmwareSize");
            this.lblFirmwareSize.Name = "lblFirmwareSize";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // lblFirmwareCreateTime
            // 
            resources.ApplyResources(this.lblFirmwareCreateTime, "lblFirmwareCreateTime");
            this.lblFirmwareCreateTime.Name = "lblFirmwareCreateTime";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblFirmwareVersion
            // 
            resources.ApplyResources(this.lblFirmwareVersion, "lblFirmwareVersion");
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.Caption = "";
            this.lblVersion.Controls.Add(this.btnUpgradeStop);
            this.lblVersion.Controls.Add(this.btnUpgradeGo);
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Opacity = 255;
            this.lblVersion.Speed = 1;
            // 
            // btnUpgradeStop
            // 
            this.btnUpgradeStop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeStop, "btnUpgradeStop");
            this.btnUpgradeStop.filename = null;
            this.btnUpgradeStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.FlatAppearance.BorderSize = 0;
            this.btnUpgradeStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.folder = null;
            this.btnUpgradeStop.img = null;
            this.btnUpgradeStop.img_back = null;
            this.btnUpgradeStop.img_click = null;
            this.btnUpgradeStop.img_on = null;
            this.btnUpgradeStop.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnUpgradeStop.InfoComment = "";
            this.btnUpgradeStop.InfoImage = "";
            this.btnUpgradeStop.InfoTitle = "";
            this.btnUpgradeStop.Name = "btnUpgradeStop";
            this.btnUpgradeStop.UseVisualStyleBackColor = false;
            // 
            // btnUpgradeGo
            // 
            this.btnUpgradeGo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeGo, "btnUpgradeGo");
            this.btnUpgradeGo.filename = null;
            this.btnUpgradeGo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.FlatAppearance.BorderSize = 0;
            this.btnUpgradeGo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.folder = null;
            this.btnUpgradeGo.img = null;
            this.btnUpgradeGo.img_back = null;
            this.btnUpgradeGo.img_click = null;
            this.btnUpgradeGo.img_on = null;
            this.btnUpgradeGo.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnUpgradeGo.InfoComment = "";
            this.btnUpgradeGo.InfoImage = "";
            this.btnUpgradeGo.InfoTitle = "";
            this.btnUpgradeGo.Name = "btnUpgradeGo";
            this.btnUpgradeGo.UseVisualStyleBackColor = false;
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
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
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.Caption = "";
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.Caption = "";
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.Caption = "";
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabTask,
            this.tabSnapshot});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabTask
            // 
            resources.ApplyResources(this.tabTask, "tabTask");
            this.tabTask.Checked = true;
            this.tabTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabTask.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabTask.Name = "tabTask";
            this.tabTask.TabStripPage = this.tabStripPage1;
            this.tabTask.Click += new System.EventHandler(this.tab1_Click);
            // 
            // tabSnapshot
            // 
            resources.ApplyResources(this.tabSnapshot, "tabSnapshot");
            this.tabSnapshot.Checked = true;
            this.tabSnapshot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabSnapshot.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabSnapshot.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabSnapshot.Name = "tabSnapshot";
            this.tabSnapshot.TabStripPage = this.tabStripPage2;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // rbtnCustomName
            // 
            this.rbtnCustomName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rbtnCustomName, "rbtnCustomName");
            this.rbtnCustomName.filename = null;
            this.rbtnCustomName.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.FlatAppearance.BorderSize = 0;
            this.rbtnCustomName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.folder = null;
            this.rbtnCustomName.Image = torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img = torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img_back = null;
            this.rbtnCustomName.img_click = torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomName.img_on = torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomName.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.rbtnCustomName.InfoComment = "";
            this.rbtnCustomName.InfoImage = "";
            this.rbtnCustomName.InfoTitle = "";
            this.rbtnCustomName.Name = "rbtnCustomName";
            this.rbtnCustomName.UseVisualStyleBackColor = true;
            this.rbtnCustomName.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // dpcInstrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "dpcInstrument";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.IDPCInstrument_Load);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPanelSnapshot.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.tabPanelTask.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.lblVersion.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        // Private Methods

        private void btnSnapshotDelete_Click(object sender, EventArgs e)
        {
            // Deletes the selected snapshot (MultiSelect is off, so there is at most one) on the
            // device by its list index, which relies on the list keeping the order in which
            // btnSnapshotRefresh_Click read the snapshots. The row is removed only when the device
            // reports success; otherwise an error message is shown.
            if (lstSnapshot.SelectedItems.Count > 0)
            {
                iDPC dpc = this.instrument as iDPC;
                int idx = lstSnapshot.SelectedIndices[0];
                if (dpc.DeleteSnapshot(idx))
                {
                    lstSnapshot.Items.RemoveAt(idx);
                    // Renumbers column 1 so the shown numbers stay 1..Count after the gap; for
                    // example, deleting row 2 of 4 turns numbers 1,3,4 into 1,2,3.
                    for (int i = 0; i < lstSnapshot.Items.Count; i++)
                    {
                        lstSnapshot.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                    }

                    // Focuses the list and reselects a neighbour, so
                    // lstSnapshot_ItemSelectionChanged keeps the snapshot buttons enabled. It
                    // picks the item now at the same index or, when the last row was removed, the
                    // one before it; for example, deleting index 2 of 3 leaves two items and
                    // selects index 1.
                    lstSnapshot.Select();
                    if (lstSnapshot.Items.Count > 0)
                    {
                        if (idx < lstSnapshot.Items.Count)
                        {
                            lstSnapshot.Items[idx].Selected = true;
                        }
                        else if (idx - 1 < lstSnapshot.Items.Count)
                        {
                            lstSnapshot.Items[idx - 1].Selected = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGDeleteSnapshotFailed"),
                        string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes every snapshot on the device. The list is cleared
        /// and the snapshot buttons disabled only on success; otherwise an error message is shown.
        /// </summary>
        private void btnSnapshotDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGQueryDeleteAllSnapshots"),
                "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPC dpc = this.instrument as iDPC;
                if (dpc.DeleteAllSnapshots())
                {
                    lstSnapshot.Items.Clear();
                    // The three buttons are switched off directly, so none stays active with
                    // nothing left to act on.
                    btnSnapshotDelete.Enabled = btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = false;
                }
                else
                {
                    MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGDeleteAllSnapshotFailed"),
                        string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Exports every row of the snapshot list, as shown on screen, to an .xls file chosen by
        /// the user, filling a template picked by language and instrument type.
        /// </summary>
        private void btnSnapshotExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "*.xls|*.xls";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The culture value from the Profile file names the template folder, so the
                // template path is <startup>\<culture>\Templates\<instrument class
                // name>\Snapshot.xls.
                string language = iProfile.GetValue("Globalization", "Culture", System.Windows.Forms.Application.StartupPath + "\\Profile");
                string filename = string.Format("{0}\\{1}\\Templates\\{2}\\Snapshot.xls",
                    System.Windows.Forms.Application.StartupPath, language, this.instrument.GetType().Name);

                // book starts null. The workbook returned by DataTableToExcel is the one that is
                // then evaluated and written to the chosen path.
                IWorkbook book = null;

                // The sheet data comes from the list view, not the device, so it reflects the last
                // refresh or deletion.
                DataTable dt = GetDataTable(lstSnapshot);
                book = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(book, filename, "SnapshotData", dt);

                torlaRia.Excel.ADOExcelCreater.FormulaEvaluator(book);
                torlaRia.Excel.ADOExcelCreater.WriteToFile(book, dlg.FileName);
                try
                {
                    // Opens the saved file with its associated program. A failure to launch is
                    // swallowed, and the file stays written.
                    System.Diagnostics.Process.Start(dlg.FileName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies a list view into a string DataTable and drops column 0. Each remaining column
        /// becomes a DataColumn named from its header's Name, and each item becomes a row; for
        /// example, the nine snapshot columns give eight data columns, starting with colIndex.
        /// </summary>
        private DataTable GetDataTable(ListView list)
        {
            DataTable dt = new DataTable();
            for (int i = 1; i < list.Columns.Count; i++)
            {
                dt.Columns.Add(list.Columns[i].Name, typeof(string));
            }

            for (int i = 0; i < list.Items.Count; i++)
            {
                DataRow row = dt.NewRow();
                for (int j = 1; j < list.Columns.Count; j++)
                {
                    // Subitem j lands in data column j-1 because of the skipped first column. Each
                    // item needs one subitem per column, which the refresh handlers provide by
                    // building every row with one string per column.
                    row[j - 1] = list.Items[i].SubItems[j].Text;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Reloads all snapshots from the device. The snapshot ribbon panel and the Task tab stay
        /// disabled, with a wait cursor, until the end, so no other device action starts meanwhile.
        /// </summary>
        private void btnSnapshotRefresh_Click(object sender, EventArgs e)
        {
            TabPanel tablePanel = tabPanelSnapshot;
            tablePanel.Enabled = tabTask.Enabled = false;
            Cursor = Cursors.WaitCursor;

            // The list is cleared before the count is read, so a failed count leaves it empty.
            lstSnapshot.Items.Clear();
            iDPC dpc = this.instrument as iDPC;
            int count = 0;
            if (dpc.GetSnapshotCount(out count))
            {
                // Reads snapshots at indices 0..count-1 and stops at the first failed read,
                // keeping those already read. For example, a count of 5 with a failure at index 3
                // shows three rows.
                for (int i = 0; i < count; i++)
                {
                    Snapshot ss = new Snapshot();
                    if (dpc.GetSnapshot(i, out ss))
                    {
                        // Builds one string per column: blank column 0, the 1-based number, then
                        // the snapshot fields. A value equal to Snapshot.OVERFLOW is shown without
                        // its unit.
                        ListViewItem item = new ListViewItem(new string[]
                            {
                                string.Empty,
                                (i + 1).ToString(),
                                ss.Name,
                                ss.Time,
                                ss.dc24V,
                                ss.Measure,
                                string.Format("{0} {1}", ss.MeasureValue, ss.MeasureValue.Equals(Snapshot.OVERFLOW) ? string.Empty : ss.MeasureUnit),
                                ss.Source,
                                string.Format("{0} {1}", ss.SourceValue, ss.SourceValue.Equals(Snapshot.OVERFLOW) ? string.Empty : ss.SourceUnit)
                            });
                        // Stripes the rows by read index, with even rows white and odd rows light
                        // cyan.
                        item.BackColor = i % 2 == 0 ? Color.White : Color.LightCyan;
                        lstSnapshot.Items.Add(item);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // Selecting the first row raises ItemSelectionChanged, which enables the delete and
            // export buttons; with no rows, the buttons keep their previous state.
            lstSnapshot.Select();
            if (lstSnapshot.Items.Count > 0)
            {
                lstSnapshot.Items[0].Selected = true;
            }

            // Re-enables the panel and tab disabled on entry; the method has no early return, so
            // this always runs.
            tablePanel.Enabled = tabTask.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Deletes the selected task on the device by its list index, so the list must hold the
        /// device's tasks in the same order.
        /// </summary>
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                iDPC dpc = this.instrument as iDPC;
                int idx = lstTask.SelectedIndices[0];
                if (dpc.DeleteTask(idx))
                {
                    lstTask.Items.RemoveAt(idx);
                    // Lets the list process the pending messages from the removal before a new
                    // item is selected.
                    Application.DoEvents();

                    // Selects the previous task, or the new first task when the first one was
                    // removed, and the selection change runs LoadTask through
                    // lstTask_SelectedIndexChanged. For example, removing index 2 selects index 1,
                    // and removing index 0 selects the former index 1, now index 0.
                    if (lstTask.Items.Count > 0)
                    {
                        if (idx > 0)
                        {
                            lstTask.Items[idx - 1].Selected = true;
                        }
                        else
                        {
                            lstTask.Items[0].Selected = true;
                        }

                        // Renumbers column 1 to 1..Count after the gap.
                        for (int i = 0; i < lstTask.Items.Count; i++)
                        {
                            lstTask.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                        }
                    }
                    else
                    {
                        // With no tasks left, the detail area is reset to placeholders.
                        UnLoadTask();
                    }
                }
                else
                {
                    MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGTaskDeleteFailed"),
                        "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// After confirmation, deletes all tasks on the device. On success it clears the list,
        /// resets the details and disables the task buttons; a failed delete leaves everything as
        /// it was and shows no message.
        /// </summary>
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGQueryDeleteAllTask"),
                "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPC dpc = this.instrument as iDPC;
                if (dpc.DeleteAllTasks())
                {
                    lstTask.Items.Clear();
                    Application.DoEvents();
                    UnLoadTask();

                    btnTaskDelete.Enabled = btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Exports the selected task to an .xls file built from a Task.xls template in four sheets:
        /// UUT, AsFoundData, AsLeftData and AsReport. Every value is read from the labels and the
        /// detail list that LoadTask filled for the selected task.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "*.xls|*.xls";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    int idx = lstTask.SelectedIndices[0];
                    Task t = (Task)lstTask.SelectedItems[0].Tag;
                    string language = iProfile.GetValue("Globalization", "Culture", System.Windows.Forms.Application.StartupPath + "\\Profile");
                    string filename = string.Format("{0}\\{1}\\Templates\\{2}\\Task.xls",
                        System.Windows.Forms.Application.StartupPath, language, this.instrument.GetType().Name);

                    IWorkbook book = null;
                    DataTable dt = new DataTable();
                    // UUT sheet: two string columns with one name/value row per field in this
                    // fixed order. The calibration date comes from the task list's date column.
                    dt.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
                    dt.Rows.Add("Identify", lblTaskIdentity.Text);
                    dt.Rows.Add("Category", lblTaskCategory.Text);
                    dt.Rows.Add("Name", lblTaskName.Text);
                    dt.Rows.Add("Customer", lblTaskCustomer.Text);
                    dt.Rows.Add("Operator", lblTaskOperator.Text);
                    dt.Rows.Add("UUT Input", lblTaskInput.Text);
                    dt.Rows.Add("UUT Output", lblTaskOutput.Text);
                    dt.Rows.Add("Tolerance", lblTolerance.Text);
                    dt.Rows.Add("Transfer Function", lblTransferFunction.Text);
                    dt.Rows.Add("Environment", lblTaskEnvironment.Text);
                    dt.Rows.Add("Cal. Date", lstTask.SelectedItems[0].SubItems[3].Text);

                    // book starts null, and each DataTableToExcel call receives the workbook the
                    // previous call returned, so the four sheets build up in one workbook that is
                    // written once at the end.
                    book = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(book, filename, "UUT", dt);

                    // Insert AsFoundData and AsLeftData Table Data
                    DataTable dtAsFoundData = new DataTable();
                    // The data sheets use generic column names COL1..COL4. The visible headers go
                    // into their first row instead, because LoadTask changes them per category.
                    DataTable dtAsLeftData = new DataTable();

                    DataRow rAsFound = dtAsFoundData.NewRow();
                    DataRow rAsLeft = dtAsLeftData.NewRow();

                    for (int i = 1; i < lstTaskData.Columns.Count; i++)
                    {
                        dtAsFoundData.Columns.Add("COL" + i.ToString(), typeof(string));
                        dtAsLeftData.Columns.Add("COL" + i.ToString(), typeof(string));
                    }

                    // Column Text
                    for (int i = 1; i < lstTaskData.Columns.Count; i++)
                    {
                        // Header texts of lstTaskData columns 1..4 fill row 0 of both tables.
                        rAsFound[i - 1] = rAsLeft[i - 1] = lstTaskData.Columns[i].Text;
                    }
                    dtAsFoundData.Rows.Add(rAsFound);
                    dtAsLeftData.Rows.Add(rAsLeft);

                    // DataRows
                    for (int i = 0; i < lstTaskData.Groups["AsFound"].Items.Count; i++)
                    {
                        // Adds one row per item of each group, again skipping column 0. The
                        // AsFound and AsLeft groups exist because selecting the task ran LoadTask,
                        // which creates them.
                        rAsFound = dtAsFoundData.NewRow();
                        for (int j = 1; j < lstTaskData.Columns.Count; j++)
                        {
                            rAsFound[j - 1] = lstTaskData.Groups["AsFound"].Items[i].SubItems[j].Text;
                        }
                        dtAsFoundData.Rows.Add(rAsFound);
                    }

                    for (int i = 0; i < lstTaskData.Groups["AsLeft"].Items.Count; i++)
                    {
                        rAsLeft = dtAsLeftData.NewRow();
                        for (int j = 1; j < lstTaskData.Columns.Count; j++)
                        {
                            rAsLeft[j - 1] = lstTaskData.Groups["AsLeft"].Items[i].SubItems[j].Text;
                        }
                        dtAsLeftData.Rows.Add(rAsLeft);
                    }

                    book = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(book, filename, "AsFoundData", dtAsFoundData);
                    book = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(book, filename, "AsLeftData", dtAsLeftData);

                    // AsReport sheet: one row of the eight summary titles and one row of their
                    // values, so the sheet follows the relabelling LoadTask applies to switch and
                    // totalizer tasks.
                    DataTable dtAsReport = new DataTable();
                    dtAsReport.Columns.AddRange(new DataColumn[]
                        {
                            new DataColumn("AsFoundMaxError", typeof(string)), new DataColumn("AsFoundMaxHysteresis", typeof(string)),
                            new DataColumn("AsFoundZeroError", typeof(string)), new DataColumn("AsFoundSpanError", typeof(string)),
                            new DataColumn("AsLeftMaxError", typeof(string)), new DataColumn("AsLeftMaxHysteresis", typeof(string)),
                            new DataColumn("AsLeftZeroError", typeof(string)), new DataColumn("AsLeftSpanError", typeof(string))
                        });
                    dtAsReport.Rows.Add(lblAsFoundMaxErrorTitle.Text, lblAsFoundMaxHysteresisTitle.Text,
                                        lblAsFoundZeroErrorTitle.Text, lblAsFoundSpanErrorTitle.Text,
                                        lblAsLeftMaxErrorTitle.Text, lblAsLeftMaxHysteresisTitle.Text,
                                        lblAsLeftZeroErrorTitle.Text, lblAsLeftSpanErrorTitle.Text);
                    dtAsReport.Rows.Add(lblAsFoundMaxError.Text, lblAsFoundMaxHysteresis.Text,
                                        lblAsFoundZeroError.Text, lblAsFoundSpanError.Text,
                                        lblAsLeftMaxError.Text, lblAsLeftMaxHysteresis.Text,
                                        lblAsLeftZeroError.Text, lblAsLeftSpanError.Text);

                    book = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(book, filename, "AsReport", dtAsReport);

                    torlaRia.Excel.ADOExcelCreater.FormulaEvaluator(book);
                    torlaRia.Excel.ADOExcelCreater.WriteToFile(book, dlg.FileName);
                    try
                    {
                        // Opens the written file with its associated program; launch failures are
                        // ignored.
                        System.Diagnostics.Process.Start(dlg.FileName);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the task list from the device, reading each task in index order. The detail area
        /// is reset first, and the Snapshot tab and the task ribbon panel stay disabled, with a
        /// wait cursor, until the end.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            TabPanel tablePanel = tabPanelTask;
            tabSnapshot.Enabled = tablePanel.Enabled = false;
            Cursor = Cursors.WaitCursor;
            UnLoadTask();

            int count = 0;
            // itemId numbers only the tasks actually added, so a skipped task leaves no gap; for
            // example, tasks 0..2 with task 1 ignored are shown as 1 and 2.
            int itemId = 1;
            iDPC dpc = this.instrument as iDPC;
            if (dpc.GetTaskCount(out count))
            {
                // The old rows are cleared only after the count was read. If the count fails, the
                // old rows stay and an error message is shown.
                lstTask.Items.Clear();
                for (int i = 0; i < count; i++)
                {
                    Task task = new Task();
                    // Rereads the same index until the read succeeds or the user picks Abort or
                    // Ignore in the connection error prompt; Retry goes round again.
                    while (true)
                    {
                        if (dpc.GetTask(i, out task))
                        {
                            // The check-mark column marks tasks that have at least one of the
                            // as-found and as-left calibrations done.
                            bool validity = (task.AsFoundCalibrated || task.AsLeftCalibrated);
                            string[] anItem = new string[] { 
                                "", 
                                string.Format("{0}", itemId++), 
                                task.UUT_Identify,
                                task.UpdateDate.ToString("yyyy-MM-dd"), 
                                validity ? "√" : "" };
                            ListViewItem uIItem = new ListViewItem(anItem);
                            // The Task object travels in Tag, so selection and export read it
                            // without asking the device again.
                            uIItem.Tag = task;
                            lstTask.Items.Add(uIItem);
                            break;
                        }

                        DialogResult rs = MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGConnectionError"), "", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);

                        // Abort ends the refresh and keeps the rows already added. It restores the
                        // panel, tab and cursor as the normal exit does, but selects no row.
                        if (rs == DialogResult.Abort)
                        {
                            TabPanel aTablePanel = tabPanelTask;
                            aTablePanel.Enabled = tabSnapshot.Enabled = true;
                            Cursor = Cursors.Default;
                            return;
                        }

                        // Ignore skips this index and goes on with the next one.
                        if (rs == DialogResult.Ignore)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGObtainingTaskError"),
                    "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Selects the first row when nothing is selected, which fires
            // lstTask_SelectedIndexChanged and so runs LoadTask for it.
            if (lstTask.Items.Count > 0)
            {
                if (lstTask.SelectedItems.Count == 0)
                {
                    lstTask.Items[0].Selected = true;
                }
            }

            tablePanel.Enabled = tabSnapshot.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Locks the width of column 0 of the snapshot list by cancelling the drag and keeping the
        /// current width. The other snapshot columns can still be resized.
        /// </summary>
        private void lstSnapshot_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        private void IDPCInstrument_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reapplies the default palette: 'Azure' matches no case in SetStyle and falls to its
        /// default branch.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetStyle("Azure");
        }

        /// <summary>
        /// Enables the three snapshot buttons while an item is selected and disables them when it
        /// is deselected.
        /// </summary>
        private void lstSnapshot_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            btnSnapshotDelete.Enabled = btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = e.IsSelected;
        }

        /// <summary>
        /// Keeps the first five snapshot columns at their widths and splits the remaining width
        /// evenly over the others, less one pixel each. For example, a list width of 800 with the
        /// first five summing to 400 and four columns left gives each 400/4 - 1 = 99.
        /// </summary>
        private void lstSnapshot_Resize(object sender, EventArgs e)
        {
            ListView lstView = (ListView)sender;
            int fixedColumnCount = 5;
            int residualWidth = lstView.Width;

            for (int i = 0; i < fixedColumnCount; i++)
            {
                residualWidth -= lstView.Columns[i].Width;
            }

            int residualColWidth = residualWidth / (lstView.Columns.Count - fixedColumnCount);

            for (int i = 0; i < lstView.Columns.Count - fixedColumnCount; i++)
            {
                lstView.Columns[i + fixedColumnCount].Width = residualColWidth - 1;
            }
        }

        /// <summary>
        /// Cancels every width change, so all columns of the lists wired to this handler, lstTask
        /// and lstTaskData, keep their widths.
        /// </summary>
        private void lstTask_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex >= 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        /// <summary>
        /// Enables the task delete, delete-all and export buttons only while an item is selected.
        /// </summary>
        private void lstTask_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            btnTaskDelete.Enabled = btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = e.IsSelected;
        }

        /// <summary>
        /// Loads the details of the newly selected task from its Tag. When the selection is only
        /// cleared, nothing happens and the previous details stay.
        /// </summary>
        private void lstTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                Task t = (Task)lstTask.SelectedItems[0].Tag;
                LoadTask(t);
            }
        }

        /// <summary>
        /// Fills the detail labels and the grouped data list from a Task. Switch and totalizer
        /// tasks get three fixed rows per calibrated side, other tasks one row per calibration
        /// point, and the eight summary labels are retitled to match the category.
        /// </summary>
        private void LoadTask(Task t)
        {
            lblTaskIdentity.Text = t.UUT_Identify;
            // The category text comes from a two-dimensional table indexed by the main and sub
            // instrument types.
            lblTaskCategory.Text = AsCalCategoryText.Categories[(int)t.InstrumentMainType, (int)t.InstrumentSubType];
            lblTaskName.Text = t.UUT_Name;
            lblTaskCustomer.Text = t.UUT_Customer;
            // Creates the AsFound and AsLeft groups, which the rows below and the export look up
            // by key.
            lstTaskData.Groups.Add("AsFound", torlaRia.Main.Resource.iResource.GetString("AsFound"));
            lstTaskData.Groups.Add("AsLeft", torlaRia.Main.Resource.iResource.GetString("AsLeft"));

            // The input text depends on the instrument type. Vortex meters and loop signals show
            // only the input name, and totalizers add the pulse frequency in Hz. All other types
            // show the name with its range and unit; for example, name P, min 0, max 100, unit kPa
            // gives 'P, (0 to 100)kPa'.
            if (t.InstrumentType == InstrumentType.FlowVortexmeter)
            {
                lblTaskInput.Text = string.Format("{0}", t.UUT_InputName);
            }
            else if (t.InstrumentType == InstrumentType.FlowTotalizer)
            {
                lblTaskInput.Text = string.Format("{0}({1}Hz)", t.UUT_InputName, t.PulseFreq);
            }
            else if (t.InstrumentType == InstrumentType.LoopSignal)
            {
                lblTaskInput.Text = string.Format("{0}", t.UUT_InputName);
            }
            else
            {
                lblTaskInput.Text = string.Format("{0}, ({1} to {2}){3}",
                    t.UUT_InputName, t.UUT_InputMinText, t.UUT_InputMaxText, t.UUT_InputUnit);
            }

            // The output text depends on the output kind. Value outputs show the name for instant
            // flow, the K factor and total for totalizers (name Q, K 2, unit L, max 50 gives
            // 'Q(K=2L/P, Total=50L)'), and '-----' otherwise. PM and measured outputs show name
            // and range, except ST measurements, which show only the name.
            if (t.OutputAppType == AppType.Value)
            {
                if (t.Category == AsCalCategory.FLOWINSTANT)
                {
                    lblTaskOutput.Text = t.UUT_OutputName;
                }
                else if (t.Category == AsCalCategory.FLOWTOTALIZER)
                {
                    lblTaskOutput.Text = string.Format("{0}(K={1}{2}/P, Total={3}{4})",
                        t.UUT_OutputName, t.K, t.UUT_OutputUnit, t.UUT_OutputMax, t.UUT_OutputUnit);
                }
                else
                {
                    lblTaskOutput.Text = "-----";
                }
            }
            else if (t.OutputAppType == AppType.PM)
            {
                lblTaskOutput.Text = string.Format("{0}, ({1} to {2}){3}",
                    t.UUT_OutputName, t.UUT_OutputMinText, t.UUT_OutputMaxText, t.UUT_OutputUnit);
            }
            else
            {
                if (t.OutputAppNumber == AppMEANumber.ST)
                {
                    lblTaskOutput.Text = string.Format("{0}", t.UUT_OutputName);
                }
                else
                {
                    lblTaskOutput.Text = string.Format("{0}, ({1} to {2}){3}",
                        t.UUT_OutputName, t.UUT_OutputMinText, t.UUT_OutputMaxText, t.UUT_OutputUnit);
                }
            }

            lblTolerance.Text = t.ToleranceText;
            lblTransferFunction.Text = t.TransFunctionText;
            lblTaskOperator.Text = t.Operator;
            // The environment shows the temperature and humidity texts, separated by a comma.
            lblTaskEnvironment.Text = string.Format("{0}, {1}", t.TemperatureText, t.HumidityText);

            // Clears the previous task's rows before the new ones are added.
            lstTaskData.Items.Clear();

            // Switch tasks: the columns hold the closed value, the open value and the error, all
            // in the input unit.
            if (t.Category == AsCalCategory.SWITCH)
            {
                lstTaskData.Columns[1].Text = string.Format(torlaRia.Main.Resource.iResource.GetString("Index"));
                lstTaskData.Columns[2].Text = string.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("Closed"), t.UUT_InputUnit);
                lstTaskData.Columns[3].Text = string.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("Open"), t.UUT_InputUnit);
                lstTaskData.Columns[4].Text = string.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("Error"), t.UUT_InputUnit);

                // Both sides are added in the same loop, and the group argument sorts each row
                // into the AsFound or AsLeft section. A side that was not calibrated adds no rows.
                for (int i = 0; i < 3; i++)
                {
                    if (t.AsFoundCalibrated)
                    {
                        ListViewItem item = new ListViewItem(new string[]
                            {
                                string.Empty,
                                string.Format("{0}", i + 1),
                                t.AsFoundDataText[0, i],
                                t.AsFoundDataText[1, i],
                                t.AsFoundErrorsText[i]
                            }, lstTaskData.Groups["AsFound"]);
                        lstTaskData.Items.Add(item);
                    }
                    if (t.AsLeftCalibrated)
                    {
                        ListViewItem item = new ListViewItem(new string[]
                            {
                                string.Empty,
                                string.Format("{0}", i + 1),
                                t.AsLeftDataText[0, i],
                                t.AsLeftDataText[1, i],
                                t.AsLeftErrorsText[i]
                            }, lstTaskData.Groups["AsLeft"]);
                        lstTaskData.Items.Add(item);
                    }
                }

                // For switches, the summary slots are reused. The max-error slot shows the first
                // calibration point as the set point, the hysteresis slot the max error, and the
                // span and zero slots the max and min deadband.
                lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = torlaRia.Main.Resource.iResource.GetString("SetPoint");
                lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = torlaRia.Main.Resource.iResource.GetString("MaxError");
                lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = torlaRia.Main.Resource.iResource.GetString("MaxDeadband");
                lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = torlaRia.Main.Resource.iResource.GetString("MinDeadband");

                lblAsFoundMaxError.Text = string.Format("{0}{1}", t.CalPointList[0], t.UUT_InputUnit);
                lblAsFoundMaxHysteresis.Text = t.AsFoundMaxErrorText;
                lblAsFoundSpanError.Text = t.AsFoundMaxDeadbandText;
                lblAsFoundZeroError.Text = t.AsFoundMinDeadbandText;
                lblAsLeftMaxError.Text = string.Format("{0}{1}", t.CalPointList[0], t.UUT_InputUnit);
                lblAsLeftMaxHysteresis.Text = t.AsLeftMaxErrorText;
                lblAsLeftSpanError.Text = t.AsLeftMaxDeadbandText;
                lblAsLeftZeroError.Text = t.AsLeftMinDeadbandText;
            }
            else if (t.Category == AsCalCategory.FLOWTOTALIZER)
            {
                // Totalizer tasks: each row compares the configured total UUT_OutputMax with the
                // measured value and its error.
                lstTaskData.Columns[1].Text = string.Format(torlaRia.Main.Resource.iResource.GetString("Index"));
                lstTaskData.Columns[2].Text = string.Format("Q(si)", t.UUT_OutputUnit);
                lstTaskData.Columns[3].Text = string.Format("Q(i)", t.UUT_OutputUnit);
                lstTaskData.Columns[4].Text = string.Format("{0}(Q)", torlaRia.Main.Resource.iResource.GetString("Error"));

                for (int i = 0; i < 3; i++)
                {
                    if (t.AsFoundCalibrated)
                    {
                        ListViewItem item = new ListViewItem(new string[]
                            {
                                string.Empty,
                                string.Format("{0}", i + 1),
                                string.Format("{0}", t.UUT_OutputMax),
                                t.AsFoundDataText[0, i],
                                t.AsFoundErrorsText[i]
                            }, lstTaskData.Groups["AsFound"]);
                        lstTaskData.Items.Add(item);
                    }
                    if (t.AsLeftCalibrated)
                    {
                        ListViewItem item = new ListViewItem(new string[]
                            {
                                string.Empty,
                                string.Format("{0}", i + 1),
                                string.Format("{0}", t.UUT_OutputMax),
                                t.AsLeftDataText[0, i],
                                t.AsLeftErrorsText[i]
                            }, lstTaskData.Groups["AsLeft"]);
                        lstTaskData.Items.Add(item);
                    }
                }

                // Totalizers use only the max-error slot; the other three summary slots show
                // '-----' as both title and value.
                lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = torlaRia.Main.Resource.iResource.GetString("MaxError");
                lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = "-----";
                lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = "-----";
                lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = "-----";
                lblAsFoundMaxHysteresis.Text = lblAsLeftMaxHysteresis.Text = "-----";
                lblAsFoundSpanError.Text = lblAsLeftSpanError.Text = "-----";
                lblAsFoundZeroError.Text = lblAsLeftZeroError.Text = "-----";

                lblAsFoundMaxError.Text = t.AsFoundMaxErrorText;
                lblAsLeftMaxError.Text = t.AsLeftMaxErrorText;
            }
            else
            {
                // Other tasks: one row per calibration point, with the set point in the input
                // unit, the up and down readings in the output unit, and the error in percent.
                lstTaskData.Columns[1].Text = string.Format("{0} ({1})", torlaRia.Main.Resource.iResource.GetString("SetPoint"), t.UUT_InputUnit);
                lstTaskData.Columns[2].Text = string.Format("{0} ({1})", torlaRia.Main.Resource.iResource.GetString("Up"), t.UUT_OutputUnit);
                lstTaskData.Columns[3].Text = string.Format("{0} ({1})", torlaRia.Main.Resource.iResource.GetString("Down"), t.UUT_OutputUnit);
                lstTaskData.Columns[4].Text = string.Format("{0}(%)", torlaRia.Main.Resource.iResource.GetString("Error"));

                // CalPointCount sets the row count, so the point and data text arrays are read at
                // indices 0..CalPointCount-1.
                for (int i = 0; i < t.CalPointCount; i++)
                {
                    if (t.AsFoundCalibrated)
                    {
                        ListViewItem item = new ListViewItem(new string[]
                            {
                                string.Empty,
                                t.CalPointListText[i],
                                t.AsFoundDataText[0, i],
                                t.AsFoundDataText[1, i],
                                t.AsFoundErrorsText[i]
                            }, lstTaskData.Groups["AsFound"]);
                        lstTaskData.Items.Add(item);
                    }
                    if (t.AsLeftCalibrated)
                    {
                        ListViewItem item = new ListViewItem(new string[]
                            {
                                string.Empty,
                                t.CalPointListText[i],
                                t.AsLeftDataText[0, i],
                                t.AsLeftDataText[1, i],
                                t.AsLeftErrorsText[i]
                            }, lstTaskData.Groups["AsLeft"]);
                        lstTaskData.Items.Add(item);
                    }
                }

                lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = torlaRia.Main.Resource.iResource.GetString("MaxError");
                lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = torlaRia.Main.Resource.iResource.GetString("MaxHysteresis");
                lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = torlaRia.Main.Resource.iResource.GetString("SpanError");
                lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = torlaRia.Main.Resource.iResource.GetString("ZeroError");

                // A NaN value gets no percent sign, so a missing result shows only its text. A
                // numeric result whose text is '0.12' reads '0.12%'.
                lblAsFoundMaxError.Text = string.Format("{0}{1}", t.AsFoundMaxErrorText, double.IsNaN(t.AsFoundMaxError) ? "" : "%");
                lblAsFoundMaxHysteresis.Text = string.Format("{0}{1}", t.AsFoundMaxHysteresisText, double.IsNaN(t.AsFoundMaxHysteresis) ? "" : "%");
                lblAsFoundSpanError.Text = string.Format("{0}{1}", t.AsFoundSpanErrorText, double.IsNaN(t.AsFoundSpanError) ? "" : "%");
                lblAsFoundZeroError.Text = string.Format("{0}{1}", t.AsFoundZeroErrorText, double.IsNaN(t.AsFoundZeroError) ? "" : "%");
                lblAsLeftMaxError.Text = string.Format("{0}{1}", t.AsLeftMaxErrorText, double.IsNaN(t.AsLeftMaxError) ? "" : "%");
                lblAsLeftMaxHysteresis.Text = string.Format("{0}{1}", t.AsLeftMaxHysteresisText, double.IsNaN(t.AsLeftMaxHysteresis) ? "" : "%");
                lblAsLeftSpanError.Text = string.Format("{0}{1}", t.AsLeftSpanErrorText, double.IsNaN(t.AsLeftSpanError) ? "" : "%");
                lblAsLeftZeroError.Text = string.Format("{0}{1}", t.AsLeftZeroErrorText, double.IsNaN(t.AsLeftZeroError) ? "" : "%");
            }
        }

        /// <summary>
        /// Returns the detail area to its empty state. Each task label and summary value shows
        /// '-----', the data rows are cleared, headers 1 to 3 go back to set point, up and down,
        /// and the error, span and zero value labels go back to black text.
        /// </summary>
        private void UnLoadTask()
        {
            lblTaskIdentity.Text = "-----";
            lblTaskCategory.Text = "-----";
            lblTaskName.Text = "-----";
            lblTaskCustomer.Text = "-----";
            lblTaskInput.Text = "-----";
            lblTaskOutput.Text = "-----";
            lblTolerance.Text = "-----";
            lblTransferFunction.Text = "-----";
            lblTaskOperator.Text = "-----";
            lblTaskEnvironment.Text = "-----";

            lstTaskData.Items.Clear();
            lstTaskData.Columns[1].Text = torlaRia.Main.Resource.iResource.GetString("SetPoint");
            lstTaskData.Columns[2].Text = torlaRia.Main.Resource.iResource.GetString("Up");
            lstTaskData.Columns[3].Text = torlaRia.Main.Resource.iResource.GetString("Down");

            lblAsFoundMaxError.Text = "-----";
            lblAsFoundMaxError.ForeColor = Color.Black;
            lblAsFoundMaxHysteresis.Text = "-----";
            lblAsFoundSpanError.Text = "-----";
            lblAsFoundSpanError.ForeColor = Color.Black;
            lblAsFoundZeroError.Text = "-----";
            lblAsFoundZeroError.ForeColor = Color.Black;
            lblAsLeftMaxError.Text = "-----";
            lblAsLeftMaxError.ForeColor = Color.Black;
            lblAsLeftMaxHysteresis.Text = "-----";
            lblAsLeftSpanError.Text = "-----";
            lblAsLeftSpanError.ForeColor = Color.Black;
            lblAsLeftZeroError.Text = "-----";
            lblAsLeftZeroError.ForeColor = Color.Black;
        }

        /// <summary>
        /// Splits the detail list's width evenly over columns 1 to 4, one pixel less each, and
        /// leaves column 0 as it is; a width of 400 gives each column 99. The list is then
        /// repainted.
        /// </summary>
        private void lstTaskAsFound_Resize(object sender, EventArgs e)
        {
            ListView lstView = sender as ListView;
            for (int i = 0; i < 4; i++)
            {
                lstView.Columns[i + 1].Width = lstView.Width / 4 - 1;
            }
            lstView.Refresh();
        }

        /// <summary>
        /// Shows the rename dialog with the current name. On OK, the new name goes into the title
        /// and is saved in GaugeConfig.ini under this serial number, where the constructor finds it
        /// next time.
        /// </summary>
        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            Rename form = new Rename(gaugeName);
            if (form.ShowDialog() == DialogResult.OK)
            {
                gaugeName = form.name;
                Text = string.Format("{0} ({1})", instrument.Model, gaugeName);

                iProfile.SetValue("Name", instrument.SerialNumber, gaugeName, Application.StartupPath + "\\GaugeConfig.ini");
            }
        }

        /// <summary>
        /// Recolours the ribbon controls inside panel1 from one base colour. Only controls whose
        /// exact type is TabStrip, TabPageSwitcher, TabStripPage, TabPanel or RibbonButton are
        /// changed, because each check compares GetType with that type itself.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            this.SuspendLayout();
            foreach (Control control in panel1.Controls)
            {
                // The tab strip's renderer gets the halo colour and a slightly lighter base of
                // (R+4, G+3, B+3).
                if (typeof(TabStrip) == control.GetType())
                {
                    ((TabStripProfessionalRenderer)((TabStrip)control).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)control).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);

                    for (int n = 0; n < ((TabStrip)control).Items.Count; n++)
                    {
                        Tab tab = (Tab)((TabStrip)control).Items[n];
                        // Dark bases (HSL lightness below 0.5) get lighter text and light bases
                        // darker text. When an offset pushes a component outside 0..255,
                        // Color.FromArgb throws and the catch uses near-white or near-black. For
                        // example, the default base (215,227,242) has lightness (242+215)/2/255 ≈
                        // 0.90, which gives text (119,136,156).
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                tab.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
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
                    // The strip background is the base shifted to (R-24, G-8, B+12); for the
                    // default base this is (191,219,254).
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }

                if (typeof(TabPageSwitcher) == control.GetType())
                {
                    // The page switcher gets the same shifted background as the strip.
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);

                    foreach (Control control2 in control.Controls)
                    {
                        if (typeof(TabStripPage) == control2.GetType())
                        {
                            ((TabStripPage)control2).BaseColor = Color.FromArgb(R, G, B);
                            ((TabStripPage)control2).BaseColorOn = Color.FromArgb(R, G, B);
                            // Each ribbon panel on a page gets the same light/dark text rule, the
                            // base as its colour, and a lighter (R+16, G+11, B+6) as its 'on'
                            // colour.
                            foreach (Control control3 in control2.Controls)
                            {
                                if (typeof(TabPanel) == control3.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            control3.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            control3.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            control3.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            control3.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((TabPanel)control3).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)control3).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);

                                    // Ribbon buttons on the panel take the base as their info
                                    // colour and follow the same text rule.
                                    foreach (Control control4 in control3.Controls)
                                    {
                                        if (control4.GetType() == typeof(RibbonButton))
                                        {
                                            ((RibbonButton)control4).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton ribbonButton = (RibbonButton)control4;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    ribbonButton.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    ribbonButton.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    ribbonButton.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    ribbonButton.ForeColor = Color.FromArgb(10, 10, 10);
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
            // Layout was suspended at the start, so all the colour changes are applied before a
            // single layout pass.
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Maps a palette name to a form background and a SetBase call. Any name without a case,
        /// including the 'Azure' passed by the constructor, takes the default branch.
        /// </summary>
        public void SetStyle(string Name)
        {
            Color color = Color.White;
            switch (Name)
            {
                // Dark palette: base (87,61,53) has lightness (87+53)/2/255 ≈ 0.27, so SetBase
                // takes the lighter-text branch and the text becomes (163,132,119).
                case "Dark":
                    BackColor = Color.FromArgb(88, 77, 69);
                    color = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, color);
                    break;

                case "Nature":
                    BackColor = Color.FromArgb(78, 127, 52);
                    color = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, color);
                    break;

                case "Dawn":
                    BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;

                case "Corn":
                    BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;

                case "Chocolate":
                    BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;

                case "Navy":
                    BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;

                case "Ice":
                    BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;

                case "Vanilla":
                    BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;

                case "Canela":
                    BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;

                case "Cake":
                    BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;

                default:
                    BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        private void tab1_Click(object sender, EventArgs e)
        {
            if (tabInstrument.SelectedTab.Equals(tabTask))
            {
            }
        }

        #endregion Methods 
    }
}
