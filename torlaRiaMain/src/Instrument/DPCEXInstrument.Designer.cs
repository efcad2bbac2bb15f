// The layout of DPCEXInstrument: the controls its code declares (DPCEXInstrument.cs), laid out plainly in the style
// of DPC2Instrument.Designer.cs: a ribbon tab a job (data logger, leak test, task, snapshot, PSV, quick and ATT
// tests), each with its buttons and its list beside its data.
namespace torlaRia.Main.Instrument
{
    public partial class DPCEXInstrument
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPageSnapShot = new RibbonStyle.TabStripPage();
            this.tabStripPageDataLogger = new RibbonStyle.TabStripPage();
            this.tabStripPageLeakTest = new RibbonStyle.TabStripPage();
            this.tabStripPageTask = new RibbonStyle.TabStripPage();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabPSVTest = new RibbonStyle.Tab();
            this.tabLeakTest = new RibbonStyle.Tab();
            this.tabSnapShot = new RibbonStyle.Tab();
            this.tabTask = new RibbonStyle.Tab();
            this.tabLogging = new RibbonStyle.TabPanel();
            this.tabPanel3 = new RibbonStyle.TabPanel();
            this.btnRefresh = new RibbonStyle.RibbonButton();
            this.btnDelete = new RibbonStyle.RibbonButton();
            this.btnDeleteAll = new RibbonStyle.RibbonButton();
            this.btnExport = new RibbonStyle.RibbonButton();
            this.btnRefreshLeak = new RibbonStyle.RibbonButton();
            this.btnExportLeak = new RibbonStyle.RibbonButton();
            this.btnDeleteLeak = new RibbonStyle.RibbonButton();
            this.btnDeleteAllLeak = new RibbonStyle.RibbonButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstLoggingList = new System.Windows.Forms.ListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtnCustomNameD = new RibbonStyle.RibbonButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.lstLeakData = new System.Windows.Forms.ListView();
            this.loadLoggerInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lstLeakList = new System.Windows.Forms.ListView();
            this.loadLeakInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.loadLeakData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstLoggingData = new System.Windows.Forms.ListView();
            this.loadLoggerData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lstTaskList = new System.Windows.Forms.ListView();
            this.loadTaskInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstTaskFoundData = new System.Windows.Forms.ListView();
            this.loadTaskFoundData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabPanel5 = new RibbonStyle.TabPanel();
            this.btnRefreshTask = new RibbonStyle.RibbonButton();
            this.btnExportTask = new RibbonStyle.RibbonButton();
            this.btnDeleteTask = new RibbonStyle.RibbonButton();
            this.btnDeleteAllTask = new RibbonStyle.RibbonButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabAsFound = new System.Windows.Forms.TabPage();
            this.tabAsLeft = new System.Windows.Forms.TabPage();
            this.lstTaskLeftData = new System.Windows.Forms.ListView();
            this.loadTaskLeftData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.btnTaskExportAll = new RibbonStyle.RibbonButton();
            this.btnLoggerExportAll = new RibbonStyle.RibbonButton();
            this.btnLeakExportAll = new RibbonStyle.RibbonButton();
            this.tabLeakData = new System.Windows.Forms.TabControl();
            this.tpLeakData = new System.Windows.Forms.TabPage();
            this.tpLeakImage = new System.Windows.Forms.TabPage();
            this.picLeakImage = new System.Windows.Forms.PictureBox();
            this.tabLoggerData = new System.Windows.Forms.TabControl();
            this.tpLoggerData = new System.Windows.Forms.TabPage();
            this.tpLoggerImage = new System.Windows.Forms.TabPage();
            this.picLoggerImage = new System.Windows.Forms.PictureBox();
            this.rbtnCustomNameT = new RibbonStyle.RibbonButton();
            this.rbtnCustomNameL = new RibbonStyle.RibbonButton();
            this.tabPanel6 = new RibbonStyle.TabPanel();
            this.ribbonButton1 = new RibbonStyle.RibbonButton();
            this.btnExportAllSnap = new RibbonStyle.RibbonButton();
            this.btnRefreshSnap = new RibbonStyle.RibbonButton();
            this.btnExportSnap = new RibbonStyle.RibbonButton();
            this.btnDeleteSnap = new RibbonStyle.RibbonButton();
            this.btnDeleteAllSnap = new RibbonStyle.RibbonButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.lstSnapList = new System.Windows.Forms.ListView();
            this.loadSnapInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.tabControl4 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.picBoxSnap = new System.Windows.Forms.PictureBox();
            this.loadSnapImage = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabDataLogger = new RibbonStyle.Tab();
            this.tabStripPagePSVTest = new RibbonStyle.TabStripPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.groupBoxPSVTest = new System.Windows.Forms.GroupBox();
            this.lstPSVList = new System.Windows.Forms.ListView();
            this.loadingCirclelstPSVList = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupPSVData = new System.Windows.Forms.GroupBox();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.btnPSVTestExportAll = new RibbonStyle.RibbonButton();
            this.rbtnCustomNameP = new RibbonStyle.RibbonButton();
            this.btnPSVTestExport = new RibbonStyle.RibbonButton();
            this.btnDeleteAllPSVTest = new RibbonStyle.RibbonButton();
            this.btnDeletePSVTest = new RibbonStyle.RibbonButton();
            this.btnRefreshPSVTest = new RibbonStyle.RibbonButton();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPagePSVTestData = new System.Windows.Forms.TabPage();
            this.loadingCircleDataPSV = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabStripPageQuick = new RibbonStyle.TabStripPage();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.btnExportAllQTTest = new RibbonStyle.RibbonButton();
            this.rbtnCustomNameQ = new RibbonStyle.RibbonButton();
            this.btnExportQTTest = new RibbonStyle.RibbonButton();
            this.btnDeleteAllQTTest = new RibbonStyle.RibbonButton();
            this.btnDeleteQTTest = new RibbonStyle.RibbonButton();
            this.btnRefreshQTTest = new RibbonStyle.RibbonButton();
            this.panel6 = new System.Windows.Forms.Panel();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.groupBoxQTTest = new System.Windows.Forms.GroupBox();
            this.lstQTTestList = new System.Windows.Forms.ListView();
            this.loadingCircleQuickTestList = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupQTTestData = new System.Windows.Forms.GroupBox();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPageQTTestData = new System.Windows.Forms.TabPage();
            this.lstQTTestDataList = new System.Windows.Forms.ListView();
            this.loadingCircleQuickTestData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabAirTightness = new RibbonStyle.Tab();
            this.tabQuick = new RibbonStyle.Tab();
            this.tabStripPageAirTightness = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.btnExportAllATTTest = new RibbonStyle.RibbonButton();
            this.rbtnCustomNameA = new RibbonStyle.RibbonButton();
            this.btnExportATTTest = new RibbonStyle.RibbonButton();
            this.btnDeleteAllATTTest = new RibbonStyle.RibbonButton();
            this.btnDeleteATTTest = new RibbonStyle.RibbonButton();
            this.btnRefreshATTTest = new RibbonStyle.RibbonButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.groupATTTestList = new System.Windows.Forms.GroupBox();
            this.lstATTList = new System.Windows.Forms.ListView();
            this.loadingCirclelstATTList = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupATTTestDataList = new System.Windows.Forms.GroupBox();
            this.tabControl5 = new System.Windows.Forms.TabControl();
            this.lstPSVData = new System.Windows.Forms.ListView();
            this.tabATTTestData = new System.Windows.Forms.TabPage();
            this.lstATTData = new System.Windows.Forms.ListView();
            this.loadingCircleDataATT = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.pagerControl1 = new PagerControl();
            this.tspMsg = new System.Windows.Forms.ToolStripProgressBar();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.tabStripPageDataLogger.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.panel2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabLoggerData.SuspendLayout();
            this.tpLoggerData.SuspendLayout();
            this.tpLoggerImage.SuspendLayout();
            this.tabStripPageLeakTest.SuspendLayout();
            this.tabPanel3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabLeakData.SuspendLayout();
            this.tpLeakData.SuspendLayout();
            this.tpLeakImage.SuspendLayout();
            this.tabStripPageTask.SuspendLayout();
            this.tabPanel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabAsFound.SuspendLayout();
            this.tabAsLeft.SuspendLayout();
            this.tabStripPageSnapShot.SuspendLayout();
            this.tabPanel6.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabControl4.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabStripPagePSVTest.SuspendLayout();
            this.tabPanel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.groupBoxPSVTest.SuspendLayout();
            this.groupPSVData.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPagePSVTestData.SuspendLayout();
            this.tabStripPageQuick.SuspendLayout();
            this.tabPanel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.groupBoxQTTest.SuspendLayout();
            this.groupQTTestData.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPageQTTestData.SuspendLayout();
            this.tabStripPageAirTightness.SuspendLayout();
            this.tabPanel4.SuspendLayout();
            this.panel7.SuspendLayout();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.groupATTTestList.SuspendLayout();
            this.groupATTTestDataList.SuspendLayout();
            this.tabControl5.SuspendLayout();
            this.tabATTTestData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDataLogger
            // 
            this.tabDataLogger.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabDataLogger.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabDataLogger.Name = "tabDataLogger";
            this.tabDataLogger.TabStripPage = this.tabStripPageDataLogger;
            this.tabDataLogger.Text = "Data Logger";
            this.tabDataLogger.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabStripPageDataLogger
            // 
            this.tabStripPageDataLogger.Controls.Add(this.panel2);
            this.tabStripPageDataLogger.Controls.Add(this.tabLogging);
            this.tabStripPageDataLogger.Name = "tabStripPageDataLogger";
            // 
            // tabLogging
            // 
            this.tabLogging.Controls.Add(this.btnRefresh);
            this.tabLogging.Controls.Add(this.btnExport);
            this.tabLogging.Controls.Add(this.btnDelete);
            this.tabLogging.Controls.Add(this.btnDeleteAll);
            this.tabLogging.Controls.Add(this.btnLoggerExportAll);
            this.tabLogging.Controls.Add(this.rbtnCustomNameD);
            this.tabLogging.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.Caption = "Data Logger";
            this.tabLogging.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Size = new System.Drawing.Size(1200, 96);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Location = new System.Drawing.Point(6, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(74, 72);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            this.btnExport.Location = new System.Drawing.Point(84, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(74, 72);
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.Location = new System.Drawing.Point(162, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(74, 72);
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAll.Location = new System.Drawing.Point(240, 4);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteAll.Text = "Delete All";
            this.btnDeleteAll.UseVisualStyleBackColor = false;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteALL_Click);
            // 
            // btnLoggerExportAll
            // 
            this.btnLoggerExportAll.BackColor = System.Drawing.Color.Transparent;
            this.btnLoggerExportAll.Location = new System.Drawing.Point(318, 4);
            this.btnLoggerExportAll.Name = "btnLoggerExportAll";
            this.btnLoggerExportAll.Size = new System.Drawing.Size(74, 72);
            this.btnLoggerExportAll.Text = "Export All";
            this.btnLoggerExportAll.UseVisualStyleBackColor = false;
            this.btnLoggerExportAll.Click += new System.EventHandler(this.btnLoggerExportAll_Click);
            // 
            // rbtnCustomNameD
            // 
            this.rbtnCustomNameD.BackColor = System.Drawing.Color.Transparent;
            this.rbtnCustomNameD.Location = new System.Drawing.Point(396, 4);
            this.rbtnCustomNameD.Name = "rbtnCustomNameD";
            this.rbtnCustomNameD.Size = new System.Drawing.Size(74, 72);
            this.rbtnCustomNameD.Text = "Rename";
            this.rbtnCustomNameD.UseVisualStyleBackColor = false;
            this.rbtnCustomNameD.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(1200, 560);
            this.splitContainer1.SplitterDistance = 480;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.loadLoggerInfo);
            this.groupBox1.Controls.Add(this.lstLoggingList);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "Data logger files";
            // 
            // lstLoggingList
            // 
            this.lstLoggingList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLoggingList.FullRowSelect = true;
            this.lstLoggingList.GridLines = true;
            this.lstLoggingList.HideSelection = false;
            this.lstLoggingList.MultiSelect = false;
            this.lstLoggingList.UseCompatibleStateImageBehavior = false;
            this.lstLoggingList.View = System.Windows.Forms.View.Details;
            this.lstLoggingList.Name = "lstLoggingList";
            this.lstLoggingList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstLoggingList.SelectedIndexChanged += new System.EventHandler(this.lstLoggingList_SelectedIndexChanged);
            // 
            // loadLoggerInfo
            // 
            this.loadLoggerInfo.Active = false;
            this.loadLoggerInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadLoggerInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadLoggerInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadLoggerInfo.InnerCircleRadius = 20;
            this.loadLoggerInfo.Location = new System.Drawing.Point(150, 150);
            this.loadLoggerInfo.Name = "loadLoggerInfo";
            this.loadLoggerInfo.NumberSpoke = 10;
            this.loadLoggerInfo.OuterCircleRadius = 30;
            this.loadLoggerInfo.RotationSpeed = 150;
            this.loadLoggerInfo.Size = new System.Drawing.Size(80, 80);
            this.loadLoggerInfo.SpokeThickness = 4;
            this.loadLoggerInfo.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tabLoggerData);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "Data";
            // 
            // tabLoggerData
            // 
            this.tabLoggerData.Controls.Add(this.tpLoggerData);
            this.tabLoggerData.Controls.Add(this.tpLoggerImage);
            this.tabLoggerData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLoggerData.Name = "tabLoggerData";
            this.tabLoggerData.SelectedIndex = 0;
            // 
            // tpLoggerData
            // 
            this.tpLoggerData.Controls.Add(this.loadLoggerData);
            this.tpLoggerData.Controls.Add(this.lstLoggingData);
            this.tpLoggerData.Controls.Add(this.pagerControl1);
            this.tpLoggerData.Name = "tpLoggerData";
            this.tpLoggerData.Text = "Data";
            this.tpLoggerData.UseVisualStyleBackColor = true;
            // 
            // lstLoggingData
            // 
            this.lstLoggingData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLoggingData.FullRowSelect = true;
            this.lstLoggingData.GridLines = true;
            this.lstLoggingData.HideSelection = false;
            this.lstLoggingData.MultiSelect = false;
            this.lstLoggingData.UseCompatibleStateImageBehavior = false;
            this.lstLoggingData.View = System.Windows.Forms.View.Details;
            this.lstLoggingData.Name = "lstLoggingData";
            this.lstLoggingData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstLoggingData.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.LstLoggingData_RetrieveVirtualItem);
            // 
            // loadLoggerData
            // 
            this.loadLoggerData.Active = false;
            this.loadLoggerData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadLoggerData.BackColor = System.Drawing.SystemColors.Window;
            this.loadLoggerData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadLoggerData.InnerCircleRadius = 20;
            this.loadLoggerData.Location = new System.Drawing.Point(150, 150);
            this.loadLoggerData.Name = "loadLoggerData";
            this.loadLoggerData.NumberSpoke = 10;
            this.loadLoggerData.OuterCircleRadius = 30;
            this.loadLoggerData.RotationSpeed = 150;
            this.loadLoggerData.Size = new System.Drawing.Size(80, 80);
            this.loadLoggerData.SpokeThickness = 4;
            this.loadLoggerData.Visible = false;
            // 
            // pagerControl1
            // 
            this.pagerControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagerControl1.Name = "pagerControl1";
            this.pagerControl1.Visible = false;
            // 
            // tpLoggerImage
            // 
            this.tpLoggerImage.Controls.Add(this.picLoggerImage);
            this.tpLoggerImage.Name = "tpLoggerImage";
            this.tpLoggerImage.Text = "Chart";
            this.tpLoggerImage.UseVisualStyleBackColor = true;
            // 
            // picLoggerImage
            // 
            this.picLoggerImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLoggerImage.Name = "picLoggerImage";
            this.picLoggerImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLoggerImage.TabStop = false;
            // 
            // tabLeakTest
            // 
            this.tabLeakTest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabLeakTest.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabLeakTest.Name = "tabLeakTest";
            this.tabLeakTest.TabStripPage = this.tabStripPageLeakTest;
            this.tabLeakTest.Text = "Leak Test";
            this.tabLeakTest.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabStripPageLeakTest
            // 
            this.tabStripPageLeakTest.Controls.Add(this.panel3);
            this.tabStripPageLeakTest.Controls.Add(this.tabPanel3);
            this.tabStripPageLeakTest.Name = "tabStripPageLeakTest";
            // 
            // tabPanel3
            // 
            this.tabPanel3.Controls.Add(this.btnRefreshLeak);
            this.tabPanel3.Controls.Add(this.btnExportLeak);
            this.tabPanel3.Controls.Add(this.btnDeleteLeak);
            this.tabPanel3.Controls.Add(this.btnDeleteAllLeak);
            this.tabPanel3.Controls.Add(this.btnLeakExportAll);
            this.tabPanel3.Controls.Add(this.rbtnCustomNameL);
            this.tabPanel3.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel3.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel3.Caption = "Leak Test";
            this.tabPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel3.Name = "tabPanel3";
            this.tabPanel3.Size = new System.Drawing.Size(1200, 96);
            // 
            // btnRefreshLeak
            // 
            this.btnRefreshLeak.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshLeak.Location = new System.Drawing.Point(6, 4);
            this.btnRefreshLeak.Name = "btnRefreshLeak";
            this.btnRefreshLeak.Size = new System.Drawing.Size(74, 72);
            this.btnRefreshLeak.Text = "Refresh";
            this.btnRefreshLeak.UseVisualStyleBackColor = false;
            this.btnRefreshLeak.Click += new System.EventHandler(this.btnRefreshLeak_Click);
            // 
            // btnExportLeak
            // 
            this.btnExportLeak.BackColor = System.Drawing.Color.Transparent;
            this.btnExportLeak.Location = new System.Drawing.Point(84, 4);
            this.btnExportLeak.Name = "btnExportLeak";
            this.btnExportLeak.Size = new System.Drawing.Size(74, 72);
            this.btnExportLeak.Text = "Export";
            this.btnExportLeak.UseVisualStyleBackColor = false;
            this.btnExportLeak.Click += new System.EventHandler(this.btnExportLeak_Click);
            // 
            // btnDeleteLeak
            // 
            this.btnDeleteLeak.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteLeak.Location = new System.Drawing.Point(162, 4);
            this.btnDeleteLeak.Name = "btnDeleteLeak";
            this.btnDeleteLeak.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteLeak.Text = "Delete";
            this.btnDeleteLeak.UseVisualStyleBackColor = false;
            this.btnDeleteLeak.Click += new System.EventHandler(this.btnDeleteLeak_Click);
            // 
            // btnDeleteAllLeak
            // 
            this.btnDeleteAllLeak.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAllLeak.Location = new System.Drawing.Point(240, 4);
            this.btnDeleteAllLeak.Name = "btnDeleteAllLeak";
            this.btnDeleteAllLeak.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteAllLeak.Text = "Delete All";
            this.btnDeleteAllLeak.UseVisualStyleBackColor = false;
            this.btnDeleteAllLeak.Click += new System.EventHandler(this.btnDeleteAllLeak_Click);
            // 
            // btnLeakExportAll
            // 
            this.btnLeakExportAll.BackColor = System.Drawing.Color.Transparent;
            this.btnLeakExportAll.Location = new System.Drawing.Point(318, 4);
            this.btnLeakExportAll.Name = "btnLeakExportAll";
            this.btnLeakExportAll.Size = new System.Drawing.Size(74, 72);
            this.btnLeakExportAll.Text = "Export All";
            this.btnLeakExportAll.UseVisualStyleBackColor = false;
            this.btnLeakExportAll.Click += new System.EventHandler(this.btnLeakExportAll_Click);
            // 
            // rbtnCustomNameL
            // 
            this.rbtnCustomNameL.BackColor = System.Drawing.Color.Transparent;
            this.rbtnCustomNameL.Location = new System.Drawing.Point(396, 4);
            this.rbtnCustomNameL.Name = "rbtnCustomNameL";
            this.rbtnCustomNameL.Size = new System.Drawing.Size(74, 72);
            this.rbtnCustomNameL.Text = "Rename";
            this.rbtnCustomNameL.UseVisualStyleBackColor = false;
            this.rbtnCustomNameL.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitContainer2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Name = "panel3";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.groupBox7);
            this.splitContainer2.Panel2.Controls.Add(this.groupBox8);
            this.splitContainer2.Size = new System.Drawing.Size(1200, 560);
            this.splitContainer2.SplitterDistance = 480;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.loadLeakInfo);
            this.groupBox7.Controls.Add(this.lstLeakList);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Text = "Leak tests";
            // 
            // lstLeakList
            // 
            this.lstLeakList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLeakList.FullRowSelect = true;
            this.lstLeakList.GridLines = true;
            this.lstLeakList.HideSelection = false;
            this.lstLeakList.MultiSelect = false;
            this.lstLeakList.UseCompatibleStateImageBehavior = false;
            this.lstLeakList.View = System.Windows.Forms.View.Details;
            this.lstLeakList.Name = "lstLeakList";
            this.lstLeakList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstLeakList.SelectedIndexChanged += new System.EventHandler(this.lstLeakList_SelectedIndexChanged);
            // 
            // loadLeakInfo
            // 
            this.loadLeakInfo.Active = false;
            this.loadLeakInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadLeakInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadLeakInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadLeakInfo.InnerCircleRadius = 20;
            this.loadLeakInfo.Location = new System.Drawing.Point(150, 150);
            this.loadLeakInfo.Name = "loadLeakInfo";
            this.loadLeakInfo.NumberSpoke = 10;
            this.loadLeakInfo.OuterCircleRadius = 30;
            this.loadLeakInfo.RotationSpeed = 150;
            this.loadLeakInfo.Size = new System.Drawing.Size(80, 80);
            this.loadLeakInfo.SpokeThickness = 4;
            this.loadLeakInfo.Visible = false;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tabLeakData);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Text = "Data";
            // 
            // tabLeakData
            // 
            this.tabLeakData.Controls.Add(this.tpLeakData);
            this.tabLeakData.Controls.Add(this.tpLeakImage);
            this.tabLeakData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLeakData.Name = "tabLeakData";
            this.tabLeakData.SelectedIndex = 0;
            // 
            // tpLeakData
            // 
            this.tpLeakData.Controls.Add(this.loadLeakData);
            this.tpLeakData.Controls.Add(this.lstLeakData);
            this.tpLeakData.Name = "tpLeakData";
            this.tpLeakData.Text = "Data";
            this.tpLeakData.UseVisualStyleBackColor = true;
            // 
            // lstLeakData
            // 
            this.lstLeakData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLeakData.FullRowSelect = true;
            this.lstLeakData.GridLines = true;
            this.lstLeakData.HideSelection = false;
            this.lstLeakData.MultiSelect = false;
            this.lstLeakData.UseCompatibleStateImageBehavior = false;
            this.lstLeakData.View = System.Windows.Forms.View.Details;
            this.lstLeakData.Name = "lstLeakData";
            this.lstLeakData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadLeakData
            // 
            this.loadLeakData.Active = false;
            this.loadLeakData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadLeakData.BackColor = System.Drawing.SystemColors.Window;
            this.loadLeakData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadLeakData.InnerCircleRadius = 20;
            this.loadLeakData.Location = new System.Drawing.Point(150, 150);
            this.loadLeakData.Name = "loadLeakData";
            this.loadLeakData.NumberSpoke = 10;
            this.loadLeakData.OuterCircleRadius = 30;
            this.loadLeakData.RotationSpeed = 150;
            this.loadLeakData.Size = new System.Drawing.Size(80, 80);
            this.loadLeakData.SpokeThickness = 4;
            this.loadLeakData.Visible = false;
            // 
            // tpLeakImage
            // 
            this.tpLeakImage.Controls.Add(this.picLeakImage);
            this.tpLeakImage.Name = "tpLeakImage";
            this.tpLeakImage.Text = "Chart";
            this.tpLeakImage.UseVisualStyleBackColor = true;
            // 
            // picLeakImage
            // 
            this.picLeakImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLeakImage.Name = "picLeakImage";
            this.picLeakImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLeakImage.TabStop = false;
            // 
            // tabTask
            // 
            this.tabTask.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabTask.Name = "tabTask";
            this.tabTask.TabStripPage = this.tabStripPageTask;
            this.tabTask.Text = "Task";
            this.tabTask.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabStripPageTask
            // 
            this.tabStripPageTask.Controls.Add(this.panel4);
            this.tabStripPageTask.Controls.Add(this.tabPanel5);
            this.tabStripPageTask.Name = "tabStripPageTask";
            // 
            // tabPanel5
            // 
            this.tabPanel5.Controls.Add(this.btnRefreshTask);
            this.tabPanel5.Controls.Add(this.btnExportTask);
            this.tabPanel5.Controls.Add(this.btnDeleteTask);
            this.tabPanel5.Controls.Add(this.btnDeleteAllTask);
            this.tabPanel5.Controls.Add(this.btnTaskExportAll);
            this.tabPanel5.Controls.Add(this.rbtnCustomNameT);
            this.tabPanel5.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel5.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel5.Caption = "Task";
            this.tabPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel5.Name = "tabPanel5";
            this.tabPanel5.Size = new System.Drawing.Size(1200, 96);
            // 
            // btnRefreshTask
            // 
            this.btnRefreshTask.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshTask.Location = new System.Drawing.Point(6, 4);
            this.btnRefreshTask.Name = "btnRefreshTask";
            this.btnRefreshTask.Size = new System.Drawing.Size(74, 72);
            this.btnRefreshTask.Text = "Refresh";
            this.btnRefreshTask.UseVisualStyleBackColor = false;
            this.btnRefreshTask.Click += new System.EventHandler(this.btnRefreshTask_Click);
            // 
            // btnExportTask
            // 
            this.btnExportTask.BackColor = System.Drawing.Color.Transparent;
            this.btnExportTask.Location = new System.Drawing.Point(84, 4);
            this.btnExportTask.Name = "btnExportTask";
            this.btnExportTask.Size = new System.Drawing.Size(74, 72);
            this.btnExportTask.Text = "Export";
            this.btnExportTask.UseVisualStyleBackColor = false;
            this.btnExportTask.Click += new System.EventHandler(this.btnExportTask_Click);
            // 
            // btnDeleteTask
            // 
            this.btnDeleteTask.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteTask.Location = new System.Drawing.Point(162, 4);
            this.btnDeleteTask.Name = "btnDeleteTask";
            this.btnDeleteTask.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteTask.Text = "Delete";
            this.btnDeleteTask.UseVisualStyleBackColor = false;
            this.btnDeleteTask.Click += new System.EventHandler(this.btnDeleteTask_Click);
            // 
            // btnDeleteAllTask
            // 
            this.btnDeleteAllTask.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAllTask.Location = new System.Drawing.Point(240, 4);
            this.btnDeleteAllTask.Name = "btnDeleteAllTask";
            this.btnDeleteAllTask.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteAllTask.Text = "Delete All";
            this.btnDeleteAllTask.UseVisualStyleBackColor = false;
            this.btnDeleteAllTask.Click += new System.EventHandler(this.btnDeleteAllTask_Click);
            // 
            // btnTaskExportAll
            // 
            this.btnTaskExportAll.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskExportAll.Location = new System.Drawing.Point(318, 4);
            this.btnTaskExportAll.Name = "btnTaskExportAll";
            this.btnTaskExportAll.Size = new System.Drawing.Size(74, 72);
            this.btnTaskExportAll.Text = "Export All";
            this.btnTaskExportAll.UseVisualStyleBackColor = false;
            this.btnTaskExportAll.Click += new System.EventHandler(this.btnTaskExportAll_Click);
            // 
            // rbtnCustomNameT
            // 
            this.rbtnCustomNameT.BackColor = System.Drawing.Color.Transparent;
            this.rbtnCustomNameT.Location = new System.Drawing.Point(396, 4);
            this.rbtnCustomNameT.Name = "rbtnCustomNameT";
            this.rbtnCustomNameT.Size = new System.Drawing.Size(74, 72);
            this.rbtnCustomNameT.Text = "Rename";
            this.rbtnCustomNameT.UseVisualStyleBackColor = false;
            this.rbtnCustomNameT.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Name = "panel4";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer3.Panel2.Controls.Add(this.groupBox4);
            this.splitContainer3.Size = new System.Drawing.Size(1200, 560);
            this.splitContainer3.SplitterDistance = 480;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.loadTaskInfo);
            this.groupBox3.Controls.Add(this.lstTaskList);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "Tasks";
            // 
            // lstTaskList
            // 
            this.lstTaskList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTaskList.FullRowSelect = true;
            this.lstTaskList.GridLines = true;
            this.lstTaskList.HideSelection = false;
            this.lstTaskList.MultiSelect = false;
            this.lstTaskList.UseCompatibleStateImageBehavior = false;
            this.lstTaskList.View = System.Windows.Forms.View.Details;
            this.lstTaskList.Name = "lstTaskList";
            this.lstTaskList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstTaskList.SelectedIndexChanged += new System.EventHandler(this.lstTaskList_SelectedIndexChanged);
            this.lstTaskList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstTaskList_ItemSelectionChanged);
            // 
            // loadTaskInfo
            // 
            this.loadTaskInfo.Active = false;
            this.loadTaskInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadTaskInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadTaskInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadTaskInfo.InnerCircleRadius = 20;
            this.loadTaskInfo.Location = new System.Drawing.Point(150, 150);
            this.loadTaskInfo.Name = "loadTaskInfo";
            this.loadTaskInfo.NumberSpoke = 10;
            this.loadTaskInfo.OuterCircleRadius = 30;
            this.loadTaskInfo.RotationSpeed = 150;
            this.loadTaskInfo.Size = new System.Drawing.Size(80, 80);
            this.loadTaskInfo.SpokeThickness = 4;
            this.loadTaskInfo.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tabControl1);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "Results";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabAsFound);
            this.tabControl1.Controls.Add(this.tabAsLeft);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabAsFound
            // 
            this.tabAsFound.Controls.Add(this.loadTaskFoundData);
            this.tabAsFound.Controls.Add(this.lstTaskFoundData);
            this.tabAsFound.Name = "tabAsFound";
            this.tabAsFound.Text = "As found";
            this.tabAsFound.UseVisualStyleBackColor = true;
            // 
            // lstTaskFoundData
            // 
            this.lstTaskFoundData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTaskFoundData.FullRowSelect = true;
            this.lstTaskFoundData.GridLines = true;
            this.lstTaskFoundData.HideSelection = false;
            this.lstTaskFoundData.MultiSelect = false;
            this.lstTaskFoundData.UseCompatibleStateImageBehavior = false;
            this.lstTaskFoundData.View = System.Windows.Forms.View.Details;
            this.lstTaskFoundData.Name = "lstTaskFoundData";
            this.lstTaskFoundData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadTaskFoundData
            // 
            this.loadTaskFoundData.Active = false;
            this.loadTaskFoundData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadTaskFoundData.BackColor = System.Drawing.SystemColors.Window;
            this.loadTaskFoundData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadTaskFoundData.InnerCircleRadius = 20;
            this.loadTaskFoundData.Location = new System.Drawing.Point(150, 150);
            this.loadTaskFoundData.Name = "loadTaskFoundData";
            this.loadTaskFoundData.NumberSpoke = 10;
            this.loadTaskFoundData.OuterCircleRadius = 30;
            this.loadTaskFoundData.RotationSpeed = 150;
            this.loadTaskFoundData.Size = new System.Drawing.Size(80, 80);
            this.loadTaskFoundData.SpokeThickness = 4;
            this.loadTaskFoundData.Visible = false;
            // 
            // tabAsLeft
            // 
            this.tabAsLeft.Controls.Add(this.loadTaskLeftData);
            this.tabAsLeft.Controls.Add(this.lstTaskLeftData);
            this.tabAsLeft.Name = "tabAsLeft";
            this.tabAsLeft.Text = "As left";
            this.tabAsLeft.UseVisualStyleBackColor = true;
            // 
            // lstTaskLeftData
            // 
            this.lstTaskLeftData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTaskLeftData.FullRowSelect = true;
            this.lstTaskLeftData.GridLines = true;
            this.lstTaskLeftData.HideSelection = false;
            this.lstTaskLeftData.MultiSelect = false;
            this.lstTaskLeftData.UseCompatibleStateImageBehavior = false;
            this.lstTaskLeftData.View = System.Windows.Forms.View.Details;
            this.lstTaskLeftData.Name = "lstTaskLeftData";
            this.lstTaskLeftData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadTaskLeftData
            // 
            this.loadTaskLeftData.Active = false;
            this.loadTaskLeftData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadTaskLeftData.BackColor = System.Drawing.SystemColors.Window;
            this.loadTaskLeftData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadTaskLeftData.InnerCircleRadius = 20;
            this.loadTaskLeftData.Location = new System.Drawing.Point(150, 150);
            this.loadTaskLeftData.Name = "loadTaskLeftData";
            this.loadTaskLeftData.NumberSpoke = 10;
            this.loadTaskLeftData.OuterCircleRadius = 30;
            this.loadTaskLeftData.RotationSpeed = 150;
            this.loadTaskLeftData.Size = new System.Drawing.Size(80, 80);
            this.loadTaskLeftData.SpokeThickness = 4;
            this.loadTaskLeftData.Visible = false;
            // 
            // tabSnapShot
            // 
            this.tabSnapShot.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabSnapShot.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabSnapShot.Name = "tabSnapShot";
            this.tabSnapShot.TabStripPage = this.tabStripPageSnapShot;
            this.tabSnapShot.Text = "Snapshot";
            this.tabSnapShot.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabStripPageSnapShot
            // 
            this.tabStripPageSnapShot.Controls.Add(this.groupBox11);
            this.tabStripPageSnapShot.Controls.Add(this.groupBox10);
            this.tabStripPageSnapShot.Controls.Add(this.tabPanel6);
            this.tabStripPageSnapShot.Name = "tabStripPageSnapShot";
            // 
            // tabPanel6
            // 
            this.tabPanel6.Controls.Add(this.btnRefreshSnap);
            this.tabPanel6.Controls.Add(this.btnExportSnap);
            this.tabPanel6.Controls.Add(this.btnDeleteSnap);
            this.tabPanel6.Controls.Add(this.btnDeleteAllSnap);
            this.tabPanel6.Controls.Add(this.btnExportAllSnap);
            this.tabPanel6.Controls.Add(this.ribbonButton1);
            this.tabPanel6.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel6.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel6.Caption = "Snapshot";
            this.tabPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel6.Name = "tabPanel6";
            this.tabPanel6.Size = new System.Drawing.Size(1200, 96);
            // 
            // btnRefreshSnap
            // 
            this.btnRefreshSnap.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshSnap.Location = new System.Drawing.Point(6, 4);
            this.btnRefreshSnap.Name = "btnRefreshSnap";
            this.btnRefreshSnap.Size = new System.Drawing.Size(74, 72);
            this.btnRefreshSnap.Text = "Refresh";
            this.btnRefreshSnap.UseVisualStyleBackColor = false;
            this.btnRefreshSnap.Click += new System.EventHandler(this.btnRefreshSnap_Click);
            // 
            // btnExportSnap
            // 
            this.btnExportSnap.BackColor = System.Drawing.Color.Transparent;
            this.btnExportSnap.Location = new System.Drawing.Point(84, 4);
            this.btnExportSnap.Name = "btnExportSnap";
            this.btnExportSnap.Size = new System.Drawing.Size(74, 72);
            this.btnExportSnap.Text = "Export";
            this.btnExportSnap.UseVisualStyleBackColor = false;
            this.btnExportSnap.Click += new System.EventHandler(this.btnExportSnap_Click);
            // 
            // btnDeleteSnap
            // 
            this.btnDeleteSnap.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSnap.Location = new System.Drawing.Point(162, 4);
            this.btnDeleteSnap.Name = "btnDeleteSnap";
            this.btnDeleteSnap.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteSnap.Text = "Delete";
            this.btnDeleteSnap.UseVisualStyleBackColor = false;
            this.btnDeleteSnap.Click += new System.EventHandler(this.btnDeleteSnap_Click);
            // 
            // btnDeleteAllSnap
            // 
            this.btnDeleteAllSnap.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAllSnap.Location = new System.Drawing.Point(240, 4);
            this.btnDeleteAllSnap.Name = "btnDeleteAllSnap";
            this.btnDeleteAllSnap.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteAllSnap.Text = "Delete All";
            this.btnDeleteAllSnap.UseVisualStyleBackColor = false;
            this.btnDeleteAllSnap.Click += new System.EventHandler(this.btnDeleteAllSnap_Click);
            // 
            // btnExportAllSnap
            // 
            this.btnExportAllSnap.BackColor = System.Drawing.Color.Transparent;
            this.btnExportAllSnap.Location = new System.Drawing.Point(318, 4);
            this.btnExportAllSnap.Name = "btnExportAllSnap";
            this.btnExportAllSnap.Size = new System.Drawing.Size(74, 72);
            this.btnExportAllSnap.Text = "Export All";
            this.btnExportAllSnap.UseVisualStyleBackColor = false;
            this.btnExportAllSnap.Click += new System.EventHandler(this.btnExportAllSnap_Click);
            // 
            // ribbonButton1
            // 
            this.ribbonButton1.BackColor = System.Drawing.Color.Transparent;
            this.ribbonButton1.Location = new System.Drawing.Point(396, 4);
            this.ribbonButton1.Name = "ribbonButton1";
            this.ribbonButton1.Size = new System.Drawing.Size(74, 72);
            this.ribbonButton1.Text = "Rename";
            this.ribbonButton1.UseVisualStyleBackColor = false;
            this.ribbonButton1.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.loadSnapInfo);
            this.groupBox10.Controls.Add(this.lstSnapList);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Text = "Snapshots";
            this.groupBox10.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox10.Width = 480;
            // 
            // lstSnapList
            // 
            this.lstSnapList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSnapList.FullRowSelect = true;
            this.lstSnapList.GridLines = true;
            this.lstSnapList.HideSelection = false;
            this.lstSnapList.MultiSelect = false;
            this.lstSnapList.UseCompatibleStateImageBehavior = false;
            this.lstSnapList.View = System.Windows.Forms.View.Details;
            this.lstSnapList.Name = "lstSnapList";
            this.lstSnapList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstSnapList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.LstSnapList_ItemSelectionChanged);
            // 
            // loadSnapInfo
            // 
            this.loadSnapInfo.Active = false;
            this.loadSnapInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadSnapInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadSnapInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadSnapInfo.InnerCircleRadius = 20;
            this.loadSnapInfo.Location = new System.Drawing.Point(150, 150);
            this.loadSnapInfo.Name = "loadSnapInfo";
            this.loadSnapInfo.NumberSpoke = 10;
            this.loadSnapInfo.OuterCircleRadius = 30;
            this.loadSnapInfo.RotationSpeed = 150;
            this.loadSnapInfo.Size = new System.Drawing.Size(80, 80);
            this.loadSnapInfo.SpokeThickness = 4;
            this.loadSnapInfo.Visible = false;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.tabControl4);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Text = "Picture";
            // 
            // tabControl4
            // 
            this.tabControl4.Controls.Add(this.tabPage2);
            this.tabControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl4.Name = "tabControl4";
            this.tabControl4.SelectedIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.loadSnapImage);
            this.tabPage2.Controls.Add(this.picBoxSnap);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Picture";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // picBoxSnap
            // 
            this.picBoxSnap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxSnap.Name = "picBoxSnap";
            this.picBoxSnap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxSnap.TabStop = false;
            // 
            // loadSnapImage
            // 
            this.loadSnapImage.Active = false;
            this.loadSnapImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadSnapImage.BackColor = System.Drawing.SystemColors.Window;
            this.loadSnapImage.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadSnapImage.InnerCircleRadius = 20;
            this.loadSnapImage.Location = new System.Drawing.Point(150, 150);
            this.loadSnapImage.Name = "loadSnapImage";
            this.loadSnapImage.NumberSpoke = 10;
            this.loadSnapImage.OuterCircleRadius = 30;
            this.loadSnapImage.RotationSpeed = 150;
            this.loadSnapImage.Size = new System.Drawing.Size(80, 80);
            this.loadSnapImage.SpokeThickness = 4;
            this.loadSnapImage.Visible = false;
            // 
            // tabPSVTest
            // 
            this.tabPSVTest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabPSVTest.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabPSVTest.Name = "tabPSVTest";
            this.tabPSVTest.TabStripPage = this.tabStripPagePSVTest;
            this.tabPSVTest.Text = "PSV Test";
            this.tabPSVTest.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabStripPagePSVTest
            // 
            this.tabStripPagePSVTest.Controls.Add(this.panel5);
            this.tabStripPagePSVTest.Controls.Add(this.tabPanel1);
            this.tabStripPagePSVTest.Name = "tabStripPagePSVTest";
            // 
            // tabPanel1
            // 
            this.tabPanel1.Controls.Add(this.btnRefreshPSVTest);
            this.tabPanel1.Controls.Add(this.btnPSVTestExport);
            this.tabPanel1.Controls.Add(this.btnDeletePSVTest);
            this.tabPanel1.Controls.Add(this.btnDeleteAllPSVTest);
            this.tabPanel1.Controls.Add(this.btnPSVTestExportAll);
            this.tabPanel1.Controls.Add(this.rbtnCustomNameP);
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.Caption = "PSV Test";
            this.tabPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Size = new System.Drawing.Size(1200, 96);
            // 
            // btnRefreshPSVTest
            // 
            this.btnRefreshPSVTest.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshPSVTest.Location = new System.Drawing.Point(6, 4);
            this.btnRefreshPSVTest.Name = "btnRefreshPSVTest";
            this.btnRefreshPSVTest.Size = new System.Drawing.Size(74, 72);
            this.btnRefreshPSVTest.Text = "Refresh";
            this.btnRefreshPSVTest.UseVisualStyleBackColor = false;
            this.btnRefreshPSVTest.Click += new System.EventHandler(this.ribbonPSVRefresh_Click);
            // 
            // btnPSVTestExport
            // 
            this.btnPSVTestExport.BackColor = System.Drawing.Color.Transparent;
            this.btnPSVTestExport.Location = new System.Drawing.Point(84, 4);
            this.btnPSVTestExport.Name = "btnPSVTestExport";
            this.btnPSVTestExport.Size = new System.Drawing.Size(74, 72);
            this.btnPSVTestExport.Text = "Export";
            this.btnPSVTestExport.UseVisualStyleBackColor = false;
            this.btnPSVTestExport.Click += new System.EventHandler(this.btnPSVTestExport_Click);
            // 
            // btnDeletePSVTest
            // 
            this.btnDeletePSVTest.BackColor = System.Drawing.Color.Transparent;
            this.btnDeletePSVTest.Location = new System.Drawing.Point(162, 4);
            this.btnDeletePSVTest.Name = "btnDeletePSVTest";
            this.btnDeletePSVTest.Size = new System.Drawing.Size(74, 72);
            this.btnDeletePSVTest.Text = "Delete";
            this.btnDeletePSVTest.UseVisualStyleBackColor = false;
            this.btnDeletePSVTest.Click += new System.EventHandler(this.btnDeletePSVTest_Click);
            // 
            // btnDeleteAllPSVTest
            // 
            this.btnDeleteAllPSVTest.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAllPSVTest.Location = new System.Drawing.Point(240, 4);
            this.btnDeleteAllPSVTest.Name = "btnDeleteAllPSVTest";
            this.btnDeleteAllPSVTest.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteAllPSVTest.Text = "Delete All";
            this.btnDeleteAllPSVTest.UseVisualStyleBackColor = false;
            this.btnDeleteAllPSVTest.Click += new System.EventHandler(this.btnDeleteAllPSVTest_Click);
            // 
            // btnPSVTestExportAll
            // 
            this.btnPSVTestExportAll.BackColor = System.Drawing.Color.Transparent;
            this.btnPSVTestExportAll.Location = new System.Drawing.Point(318, 4);
            this.btnPSVTestExportAll.Name = "btnPSVTestExportAll";
            this.btnPSVTestExportAll.Size = new System.Drawing.Size(74, 72);
            this.btnPSVTestExportAll.Text = "Export All";
            this.btnPSVTestExportAll.UseVisualStyleBackColor = false;
            this.btnPSVTestExportAll.Click += new System.EventHandler(this.btnPSVTestExportAll_Click);
            // 
            // rbtnCustomNameP
            // 
            this.rbtnCustomNameP.BackColor = System.Drawing.Color.Transparent;
            this.rbtnCustomNameP.Location = new System.Drawing.Point(396, 4);
            this.rbtnCustomNameP.Name = "rbtnCustomNameP";
            this.rbtnCustomNameP.Size = new System.Drawing.Size(74, 72);
            this.rbtnCustomNameP.Text = "Rename";
            this.rbtnCustomNameP.UseVisualStyleBackColor = false;
            this.rbtnCustomNameP.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.splitContainer4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Name = "panel5";
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Panel1.Controls.Add(this.groupBoxPSVTest);
            this.splitContainer4.Panel2.Controls.Add(this.groupPSVData);
            this.splitContainer4.Size = new System.Drawing.Size(1200, 560);
            this.splitContainer4.SplitterDistance = 480;
            // 
            // groupBoxPSVTest
            // 
            this.groupBoxPSVTest.Controls.Add(this.loadingCirclelstPSVList);
            this.groupBoxPSVTest.Controls.Add(this.lstPSVList);
            this.groupBoxPSVTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPSVTest.Name = "groupBoxPSVTest";
            this.groupBoxPSVTest.Text = "PSV tests";
            // 
            // lstPSVList
            // 
            this.lstPSVList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstPSVList.FullRowSelect = true;
            this.lstPSVList.GridLines = true;
            this.lstPSVList.HideSelection = false;
            this.lstPSVList.MultiSelect = false;
            this.lstPSVList.UseCompatibleStateImageBehavior = false;
            this.lstPSVList.View = System.Windows.Forms.View.Details;
            this.lstPSVList.Name = "lstPSVList";
            this.lstPSVList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstPSVList.SelectedIndexChanged += new System.EventHandler(this.lstPSVList_SelectedIndexChanged);
            // 
            // loadingCirclelstPSVList
            // 
            this.loadingCirclelstPSVList.Active = false;
            this.loadingCirclelstPSVList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingCirclelstPSVList.BackColor = System.Drawing.SystemColors.Window;
            this.loadingCirclelstPSVList.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadingCirclelstPSVList.InnerCircleRadius = 20;
            this.loadingCirclelstPSVList.Location = new System.Drawing.Point(150, 150);
            this.loadingCirclelstPSVList.Name = "loadingCirclelstPSVList";
            this.loadingCirclelstPSVList.NumberSpoke = 10;
            this.loadingCirclelstPSVList.OuterCircleRadius = 30;
            this.loadingCirclelstPSVList.RotationSpeed = 150;
            this.loadingCirclelstPSVList.Size = new System.Drawing.Size(80, 80);
            this.loadingCirclelstPSVList.SpokeThickness = 4;
            this.loadingCirclelstPSVList.Visible = false;
            // 
            // groupPSVData
            // 
            this.groupPSVData.Controls.Add(this.tabControl2);
            this.groupPSVData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPSVData.Name = "groupPSVData";
            this.groupPSVData.Text = "Data";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPagePSVTestData);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            // 
            // tabPagePSVTestData
            // 
            this.tabPagePSVTestData.Controls.Add(this.loadingCircleDataPSV);
            this.tabPagePSVTestData.Controls.Add(this.lstPSVData);
            this.tabPagePSVTestData.Name = "tabPagePSVTestData";
            this.tabPagePSVTestData.Text = "Data";
            this.tabPagePSVTestData.UseVisualStyleBackColor = true;
            // 
            // lstPSVData
            // 
            this.lstPSVData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstPSVData.FullRowSelect = true;
            this.lstPSVData.GridLines = true;
            this.lstPSVData.HideSelection = false;
            this.lstPSVData.MultiSelect = false;
            this.lstPSVData.UseCompatibleStateImageBehavior = false;
            this.lstPSVData.View = System.Windows.Forms.View.Details;
            this.lstPSVData.Name = "lstPSVData";
            this.lstPSVData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadingCircleDataPSV
            // 
            this.loadingCircleDataPSV.Active = false;
            this.loadingCircleDataPSV.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingCircleDataPSV.BackColor = System.Drawing.SystemColors.Window;
            this.loadingCircleDataPSV.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadingCircleDataPSV.InnerCircleRadius = 20;
            this.loadingCircleDataPSV.Location = new System.Drawing.Point(150, 150);
            this.loadingCircleDataPSV.Name = "loadingCircleDataPSV";
            this.loadingCircleDataPSV.NumberSpoke = 10;
            this.loadingCircleDataPSV.OuterCircleRadius = 30;
            this.loadingCircleDataPSV.RotationSpeed = 150;
            this.loadingCircleDataPSV.Size = new System.Drawing.Size(80, 80);
            this.loadingCircleDataPSV.SpokeThickness = 4;
            this.loadingCircleDataPSV.Visible = false;
            // 
            // tabQuick
            // 
            this.tabQuick.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabQuick.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabQuick.Name = "tabQuick";
            this.tabQuick.TabStripPage = this.tabStripPageQuick;
            this.tabQuick.Text = "Quick Test";
            this.tabQuick.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabStripPageQuick
            // 
            this.tabStripPageQuick.Controls.Add(this.panel6);
            this.tabStripPageQuick.Controls.Add(this.tabPanel2);
            this.tabStripPageQuick.Name = "tabStripPageQuick";
            // 
            // tabPanel2
            // 
            this.tabPanel2.Controls.Add(this.btnRefreshQTTest);
            this.tabPanel2.Controls.Add(this.btnExportQTTest);
            this.tabPanel2.Controls.Add(this.btnDeleteQTTest);
            this.tabPanel2.Controls.Add(this.btnDeleteAllQTTest);
            this.tabPanel2.Controls.Add(this.btnExportAllQTTest);
            this.tabPanel2.Controls.Add(this.rbtnCustomNameQ);
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.Caption = "Quick Test";
            this.tabPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Size = new System.Drawing.Size(1200, 96);
            // 
            // btnRefreshQTTest
            // 
            this.btnRefreshQTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshQTTest.Location = new System.Drawing.Point(6, 4);
            this.btnRefreshQTTest.Name = "btnRefreshQTTest";
            this.btnRefreshQTTest.Size = new System.Drawing.Size(74, 72);
            this.btnRefreshQTTest.Text = "Refresh";
            this.btnRefreshQTTest.UseVisualStyleBackColor = false;
            this.btnRefreshQTTest.Click += new System.EventHandler(this.btnRefreshQTText_Click);
            // 
            // btnExportQTTest
            // 
            this.btnExportQTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnExportQTTest.Location = new System.Drawing.Point(84, 4);
            this.btnExportQTTest.Name = "btnExportQTTest";
            this.btnExportQTTest.Size = new System.Drawing.Size(74, 72);
            this.btnExportQTTest.Text = "Export";
            this.btnExportQTTest.UseVisualStyleBackColor = false;
            this.btnExportQTTest.Click += new System.EventHandler(this.btnExportQTTest_Click);
            // 
            // btnDeleteQTTest
            // 
            this.btnDeleteQTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteQTTest.Location = new System.Drawing.Point(162, 4);
            this.btnDeleteQTTest.Name = "btnDeleteQTTest";
            this.btnDeleteQTTest.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteQTTest.Text = "Delete";
            this.btnDeleteQTTest.UseVisualStyleBackColor = false;
            this.btnDeleteQTTest.Click += new System.EventHandler(this.btnDeleteQTTest_Click);
            // 
            // btnDeleteAllQTTest
            // 
            this.btnDeleteAllQTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAllQTTest.Location = new System.Drawing.Point(240, 4);
            this.btnDeleteAllQTTest.Name = "btnDeleteAllQTTest";
            this.btnDeleteAllQTTest.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteAllQTTest.Text = "Delete All";
            this.btnDeleteAllQTTest.UseVisualStyleBackColor = false;
            this.btnDeleteAllQTTest.Click += new System.EventHandler(this.btnDeleteAllQTTest_Click);
            // 
            // btnExportAllQTTest
            // 
            this.btnExportAllQTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnExportAllQTTest.Location = new System.Drawing.Point(318, 4);
            this.btnExportAllQTTest.Name = "btnExportAllQTTest";
            this.btnExportAllQTTest.Size = new System.Drawing.Size(74, 72);
            this.btnExportAllQTTest.Text = "Export All";
            this.btnExportAllQTTest.UseVisualStyleBackColor = false;
            this.btnExportAllQTTest.Click += new System.EventHandler(this.btnExportAllQTTest_Click);
            // 
            // rbtnCustomNameQ
            // 
            this.rbtnCustomNameQ.BackColor = System.Drawing.Color.Transparent;
            this.rbtnCustomNameQ.Location = new System.Drawing.Point(396, 4);
            this.rbtnCustomNameQ.Name = "rbtnCustomNameQ";
            this.rbtnCustomNameQ.Size = new System.Drawing.Size(74, 72);
            this.rbtnCustomNameQ.Text = "Rename";
            this.rbtnCustomNameQ.UseVisualStyleBackColor = false;
            this.rbtnCustomNameQ.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.splitContainer5);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Name = "panel6";
            // 
            // splitContainer5
            // 
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Panel1.Controls.Add(this.groupBoxQTTest);
            this.splitContainer5.Panel2.Controls.Add(this.groupQTTestData);
            this.splitContainer5.Size = new System.Drawing.Size(1200, 560);
            this.splitContainer5.SplitterDistance = 480;
            // 
            // groupBoxQTTest
            // 
            this.groupBoxQTTest.Controls.Add(this.loadingCircleQuickTestList);
            this.groupBoxQTTest.Controls.Add(this.lstQTTestList);
            this.groupBoxQTTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxQTTest.Name = "groupBoxQTTest";
            this.groupBoxQTTest.Text = "Quick tests";
            // 
            // lstQTTestList
            // 
            this.lstQTTestList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstQTTestList.FullRowSelect = true;
            this.lstQTTestList.GridLines = true;
            this.lstQTTestList.HideSelection = false;
            this.lstQTTestList.MultiSelect = false;
            this.lstQTTestList.UseCompatibleStateImageBehavior = false;
            this.lstQTTestList.View = System.Windows.Forms.View.Details;
            this.lstQTTestList.Name = "lstQTTestList";
            this.lstQTTestList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstQTTestList.SelectedIndexChanged += new System.EventHandler(this.lstQTTestList_SelectedIndexChanged);
            // 
            // loadingCircleQuickTestList
            // 
            this.loadingCircleQuickTestList.Active = false;
            this.loadingCircleQuickTestList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingCircleQuickTestList.BackColor = System.Drawing.SystemColors.Window;
            this.loadingCircleQuickTestList.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadingCircleQuickTestList.InnerCircleRadius = 20;
            this.loadingCircleQuickTestList.Location = new System.Drawing.Point(150, 150);
            this.loadingCircleQuickTestList.Name = "loadingCircleQuickTestList";
            this.loadingCircleQuickTestList.NumberSpoke = 10;
            this.loadingCircleQuickTestList.OuterCircleRadius = 30;
            this.loadingCircleQuickTestList.RotationSpeed = 150;
            this.loadingCircleQuickTestList.Size = new System.Drawing.Size(80, 80);
            this.loadingCircleQuickTestList.SpokeThickness = 4;
            this.loadingCircleQuickTestList.Visible = false;
            // 
            // groupQTTestData
            // 
            this.groupQTTestData.Controls.Add(this.tabControl3);
            this.groupQTTestData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupQTTestData.Name = "groupQTTestData";
            this.groupQTTestData.Text = "Data";
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPageQTTestData);
            this.tabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            // 
            // tabPageQTTestData
            // 
            this.tabPageQTTestData.Controls.Add(this.loadingCircleQuickTestData);
            this.tabPageQTTestData.Controls.Add(this.lstQTTestDataList);
            this.tabPageQTTestData.Name = "tabPageQTTestData";
            this.tabPageQTTestData.Text = "Data";
            this.tabPageQTTestData.UseVisualStyleBackColor = true;
            // 
            // lstQTTestDataList
            // 
            this.lstQTTestDataList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstQTTestDataList.FullRowSelect = true;
            this.lstQTTestDataList.GridLines = true;
            this.lstQTTestDataList.HideSelection = false;
            this.lstQTTestDataList.MultiSelect = false;
            this.lstQTTestDataList.UseCompatibleStateImageBehavior = false;
            this.lstQTTestDataList.View = System.Windows.Forms.View.Details;
            this.lstQTTestDataList.Name = "lstQTTestDataList";
            this.lstQTTestDataList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadingCircleQuickTestData
            // 
            this.loadingCircleQuickTestData.Active = false;
            this.loadingCircleQuickTestData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingCircleQuickTestData.BackColor = System.Drawing.SystemColors.Window;
            this.loadingCircleQuickTestData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadingCircleQuickTestData.InnerCircleRadius = 20;
            this.loadingCircleQuickTestData.Location = new System.Drawing.Point(150, 150);
            this.loadingCircleQuickTestData.Name = "loadingCircleQuickTestData";
            this.loadingCircleQuickTestData.NumberSpoke = 10;
            this.loadingCircleQuickTestData.OuterCircleRadius = 30;
            this.loadingCircleQuickTestData.RotationSpeed = 150;
            this.loadingCircleQuickTestData.Size = new System.Drawing.Size(80, 80);
            this.loadingCircleQuickTestData.SpokeThickness = 4;
            this.loadingCircleQuickTestData.Visible = false;
            // 
            // tabAirTightness
            // 
            this.tabAirTightness.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabAirTightness.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabAirTightness.Name = "tabAirTightness";
            this.tabAirTightness.TabStripPage = this.tabStripPageAirTightness;
            this.tabAirTightness.Text = "ATT Test";
            this.tabAirTightness.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabStripPageAirTightness
            // 
            this.tabStripPageAirTightness.Controls.Add(this.panel7);
            this.tabStripPageAirTightness.Controls.Add(this.tabPanel4);
            this.tabStripPageAirTightness.Name = "tabStripPageAirTightness";
            // 
            // tabPanel4
            // 
            this.tabPanel4.Controls.Add(this.btnRefreshATTTest);
            this.tabPanel4.Controls.Add(this.btnExportATTTest);
            this.tabPanel4.Controls.Add(this.btnDeleteATTTest);
            this.tabPanel4.Controls.Add(this.btnDeleteAllATTTest);
            this.tabPanel4.Controls.Add(this.btnExportAllATTTest);
            this.tabPanel4.Controls.Add(this.rbtnCustomNameA);
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.Caption = "ATT Test";
            this.tabPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Size = new System.Drawing.Size(1200, 96);
            // 
            // btnRefreshATTTest
            // 
            this.btnRefreshATTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshATTTest.Location = new System.Drawing.Point(6, 4);
            this.btnRefreshATTTest.Name = "btnRefreshATTTest";
            this.btnRefreshATTTest.Size = new System.Drawing.Size(74, 72);
            this.btnRefreshATTTest.Text = "Refresh";
            this.btnRefreshATTTest.UseVisualStyleBackColor = false;
            this.btnRefreshATTTest.Click += new System.EventHandler(this.btnRefreshATTTest_Click);
            // 
            // btnExportATTTest
            // 
            this.btnExportATTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnExportATTTest.Location = new System.Drawing.Point(84, 4);
            this.btnExportATTTest.Name = "btnExportATTTest";
            this.btnExportATTTest.Size = new System.Drawing.Size(74, 72);
            this.btnExportATTTest.Text = "Export";
            this.btnExportATTTest.UseVisualStyleBackColor = false;
            this.btnExportATTTest.Click += new System.EventHandler(this.btnExportATTTest_Click);
            // 
            // btnDeleteATTTest
            // 
            this.btnDeleteATTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteATTTest.Location = new System.Drawing.Point(162, 4);
            this.btnDeleteATTTest.Name = "btnDeleteATTTest";
            this.btnDeleteATTTest.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteATTTest.Text = "Delete";
            this.btnDeleteATTTest.UseVisualStyleBackColor = false;
            this.btnDeleteATTTest.Click += new System.EventHandler(this.btnDeleteATTTest_Click);
            // 
            // btnDeleteAllATTTest
            // 
            this.btnDeleteAllATTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAllATTTest.Location = new System.Drawing.Point(240, 4);
            this.btnDeleteAllATTTest.Name = "btnDeleteAllATTTest";
            this.btnDeleteAllATTTest.Size = new System.Drawing.Size(74, 72);
            this.btnDeleteAllATTTest.Text = "Delete All";
            this.btnDeleteAllATTTest.UseVisualStyleBackColor = false;
            this.btnDeleteAllATTTest.Click += new System.EventHandler(this.btnDeleteAllATTTest_Click);
            // 
            // btnExportAllATTTest
            // 
            this.btnExportAllATTTest.BackColor = System.Drawing.Color.Transparent;
            this.btnExportAllATTTest.Location = new System.Drawing.Point(318, 4);
            this.btnExportAllATTTest.Name = "btnExportAllATTTest";
            this.btnExportAllATTTest.Size = new System.Drawing.Size(74, 72);
            this.btnExportAllATTTest.Text = "Export All";
            this.btnExportAllATTTest.UseVisualStyleBackColor = false;
            this.btnExportAllATTTest.Click += new System.EventHandler(this.btnExportAllATTTest_Click);
            // 
            // rbtnCustomNameA
            // 
            this.rbtnCustomNameA.BackColor = System.Drawing.Color.Transparent;
            this.rbtnCustomNameA.Location = new System.Drawing.Point(396, 4);
            this.rbtnCustomNameA.Name = "rbtnCustomNameA";
            this.rbtnCustomNameA.Size = new System.Drawing.Size(74, 72);
            this.rbtnCustomNameA.Text = "Rename";
            this.rbtnCustomNameA.UseVisualStyleBackColor = false;
            this.rbtnCustomNameA.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.splitContainer6);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Name = "panel7";
            // 
            // splitContainer6
            // 
            this.splitContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer6.Name = "splitContainer6";
            this.splitContainer6.Panel1.Controls.Add(this.groupATTTestList);
            this.splitContainer6.Panel2.Controls.Add(this.groupATTTestDataList);
            this.splitContainer6.Size = new System.Drawing.Size(1200, 560);
            this.splitContainer6.SplitterDistance = 480;
            // 
            // groupATTTestList
            // 
            this.groupATTTestList.Controls.Add(this.loadingCirclelstATTList);
            this.groupATTTestList.Controls.Add(this.lstATTList);
            this.groupATTTestList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupATTTestList.Name = "groupATTTestList";
            this.groupATTTestList.Text = "ATT tests";
            // 
            // lstATTList
            // 
            this.lstATTList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstATTList.FullRowSelect = true;
            this.lstATTList.GridLines = true;
            this.lstATTList.HideSelection = false;
            this.lstATTList.MultiSelect = false;
            this.lstATTList.UseCompatibleStateImageBehavior = false;
            this.lstATTList.View = System.Windows.Forms.View.Details;
            this.lstATTList.Name = "lstATTList";
            this.lstATTList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstATTList.SelectedIndexChanged += new System.EventHandler(this.lstATTList_SelectedIndexChanged);
            // 
            // loadingCirclelstATTList
            // 
            this.loadingCirclelstATTList.Active = false;
            this.loadingCirclelstATTList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingCirclelstATTList.BackColor = System.Drawing.SystemColors.Window;
            this.loadingCirclelstATTList.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadingCirclelstATTList.InnerCircleRadius = 20;
            this.loadingCirclelstATTList.Location = new System.Drawing.Point(150, 150);
            this.loadingCirclelstATTList.Name = "loadingCirclelstATTList";
            this.loadingCirclelstATTList.NumberSpoke = 10;
            this.loadingCirclelstATTList.OuterCircleRadius = 30;
            this.loadingCirclelstATTList.RotationSpeed = 150;
            this.loadingCirclelstATTList.Size = new System.Drawing.Size(80, 80);
            this.loadingCirclelstATTList.SpokeThickness = 4;
            this.loadingCirclelstATTList.Visible = false;
            // 
            // groupATTTestDataList
            // 
            this.groupATTTestDataList.Controls.Add(this.tabControl5);
            this.groupATTTestDataList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupATTTestDataList.Name = "groupATTTestDataList";
            this.groupATTTestDataList.Text = "Data";
            // 
            // tabControl5
            // 
            this.tabControl5.Controls.Add(this.tabATTTestData);
            this.tabControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl5.Name = "tabControl5";
            this.tabControl5.SelectedIndex = 0;
            // 
            // tabATTTestData
            // 
            this.tabATTTestData.Controls.Add(this.loadingCircleDataATT);
            this.tabATTTestData.Controls.Add(this.lstATTData);
            this.tabATTTestData.Name = "tabATTTestData";
            this.tabATTTestData.Text = "Data";
            this.tabATTTestData.UseVisualStyleBackColor = true;
            // 
            // lstATTData
            // 
            this.lstATTData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstATTData.FullRowSelect = true;
            this.lstATTData.GridLines = true;
            this.lstATTData.HideSelection = false;
            this.lstATTData.MultiSelect = false;
            this.lstATTData.UseCompatibleStateImageBehavior = false;
            this.lstATTData.View = System.Windows.Forms.View.Details;
            this.lstATTData.Name = "lstATTData";
            this.lstATTData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadingCircleDataATT
            // 
            this.loadingCircleDataATT.Active = false;
            this.loadingCircleDataATT.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingCircleDataATT.BackColor = System.Drawing.SystemColors.Window;
            this.loadingCircleDataATT.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            this.loadingCircleDataATT.InnerCircleRadius = 20;
            this.loadingCircleDataATT.Location = new System.Drawing.Point(150, 150);
            this.loadingCircleDataATT.Name = "loadingCircleDataATT";
            this.loadingCircleDataATT.NumberSpoke = 10;
            this.loadingCircleDataATT.OuterCircleRadius = 30;
            this.loadingCircleDataATT.RotationSpeed = 150;
            this.loadingCircleDataATT.Size = new System.Drawing.Size(80, 80);
            this.loadingCircleDataATT.SpokeThickness = 4;
            this.loadingCircleDataATT.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabInstrument);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.Controls.Add(this.tabStripPageDataLogger);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPageLeakTest);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPageTask);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPageSnapShot);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPagePSVTest);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPageQuick);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPageAirTightness);
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPageDataLogger;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabInstrument
            // 
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabDataLogger,
            this.tabLeakTest,
            this.tabTask,
            this.tabSnapShot,
            this.tabPSVTest,
            this.tabQuick,
            this.tabAirTightness});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabDataLogger
            // 
            this.tabDataLogger.Checked = true;
            this.tabDataLogger.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssLab,
            this.tspMsg});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tssLab
            // 
            this.tssLab.Name = "tssLab";
            this.tssLab.Text = "Ready";
            // 
            // tspMsg
            // 
            this.tspMsg.Name = "tspMsg";
            this.tspMsg.Size = new System.Drawing.Size(200, 16);
            this.tspMsg.Visible = false;
            // 
            // DPCEXInstrument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 760);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "DPCEXInstrument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DPCEX";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DPCEXInstrument_FormClosed);
            this.Shown += new System.EventHandler(this.DPCEXInstrument_Shown);
            this.tabATTTestData.ResumeLayout(false);
            this.tabControl5.ResumeLayout(false);
            this.groupATTTestDataList.ResumeLayout(false);
            this.groupATTTestList.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel2.ResumeLayout(false);
            this.splitContainer6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.tabPanel4.ResumeLayout(false);
            this.tabStripPageAirTightness.ResumeLayout(false);
            this.tabPageQTTestData.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.groupQTTestData.ResumeLayout(false);
            this.groupBoxQTTest.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            this.splitContainer5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.tabPanel2.ResumeLayout(false);
            this.tabStripPageQuick.ResumeLayout(false);
            this.tabPagePSVTestData.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.groupPSVData.ResumeLayout(false);
            this.groupBoxPSVTest.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tabPanel1.ResumeLayout(false);
            this.tabStripPagePSVTest.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl4.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.tabPanel6.ResumeLayout(false);
            this.tabStripPageSnapShot.ResumeLayout(false);
            this.tabAsLeft.ResumeLayout(false);
            this.tabAsFound.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tabPanel5.ResumeLayout(false);
            this.tabStripPageTask.ResumeLayout(false);
            this.tpLeakImage.ResumeLayout(false);
            this.tpLeakData.ResumeLayout(false);
            this.tabLeakData.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabPanel3.ResumeLayout(false);
            this.tabStripPageLeakTest.ResumeLayout(false);
            this.tpLoggerImage.ResumeLayout(false);
            this.tpLoggerData.ResumeLayout(false);
            this.tabLoggerData.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabLogging.ResumeLayout(false);
            this.tabStripPageDataLogger.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
