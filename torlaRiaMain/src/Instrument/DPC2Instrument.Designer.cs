using System.Drawing;

namespace torlaRia.Main.Instrument
{
    public partial class DPC2Instrument : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(torlaRia.Main.Instrument.DPC2Instrument));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstLoggingList = new System.Windows.Forms.ListView();
            this.loadLoggerInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.LoggerData = new System.Windows.Forms.TabPage();
            this.pagerControl1 = new PagerControl();
            this.lstLoggingData = new System.Windows.Forms.ListView();
            this.loadLoggerData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.LoggerImage = new System.Windows.Forms.TabPage();
            this.picBoxLogger = new System.Windows.Forms.PictureBox();
            this.loadLoggerPicture = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.lstLeakList = new System.Windows.Forms.ListView();
            this.loadLeakInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.LeakData = new System.Windows.Forms.TabPage();
            this.lstLeakData = new System.Windows.Forms.ListView();
            this.loadLeakData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.LeakImage = new System.Windows.Forms.TabPage();
            this.picBoxLeak = new System.Windows.Forms.PictureBox();
            this.loadLeakPicture = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.loadingCircleTaskFolder = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tvTaskFolders = new System.Windows.Forms.TreeView();
            this.treeviewImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lstTaskList = new System.Windows.Forms.ListView();
            this.loadTaskInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lstTaskResultHeader = new System.Windows.Forms.ListView();
            this.loadTaskResultHeader = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cbUnSelectAll = new System.Windows.Forms.CheckBox();
            this.cbSelectAll = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstTaskDataResult = new System.Windows.Forms.ListView();
            this.loadTaskData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabLogging = new RibbonStyle.TabPanel();
            this.btnDataloggerExportAll = new RibbonStyle.RibbonButton();
            this.rbtnCustomNameD = new RibbonStyle.RibbonButton();
            this.btnExport = new RibbonStyle.RibbonButton();
            this.btnDeleteAll = new RibbonStyle.RibbonButton();
            this.btnDelete = new RibbonStyle.RibbonButton();
            this.btnRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.panel8 = new System.Windows.Forms.Panel();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.gbPSVTestList = new System.Windows.Forms.GroupBox();
            this.lstPSVTestList = new System.Windows.Forms.ListView();
            this.loadPSVTestInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.gbPSVTestData = new System.Windows.Forms.GroupBox();
            this.tabPSVTest1 = new System.Windows.Forms.TabControl();
            this.tabPagePSVTestData = new System.Windows.Forms.TabPage();
            this.lstPSVTestData = new System.Windows.Forms.ListView();
            this.loadPSVTestData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.btnRenamePSVTest = new RibbonStyle.RibbonButton();
            this.btnExportAllPSVTest = new RibbonStyle.RibbonButton();
            this.btnRefreshPSVTest = new RibbonStyle.RibbonButton();
            this.btnExportPSVTest = new RibbonStyle.RibbonButton();
            this.btnDelPSVTest = new RibbonStyle.RibbonButton();
            this.btnDelAllPSVTest = new RibbonStyle.RibbonButton();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabPanel3 = new RibbonStyle.TabPanel();
            this.rbtnCustomNameL = new RibbonStyle.RibbonButton();
            this.btnLeaktestExportAll = new RibbonStyle.RibbonButton();
            this.btnRefreshLeak = new RibbonStyle.RibbonButton();
            this.btnExportLeak = new RibbonStyle.RibbonButton();
            this.btnDeleteLeak = new RibbonStyle.RibbonButton();
            this.btnDeleteAllLeak = new RibbonStyle.RibbonButton();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabPanel5 = new RibbonStyle.TabPanel();
            this.rbtnCustomNameT = new RibbonStyle.RibbonButton();
            this.btnTaskExportAll = new RibbonStyle.RibbonButton();
            this.btnRefreshTask = new RibbonStyle.RibbonButton();
            this.btnExportTask = new RibbonStyle.RibbonButton();
            this.btnDeleteTask = new RibbonStyle.RibbonButton();
            this.btnDeleteAllTask = new RibbonStyle.RibbonButton();
            this.tabStripPage5 = new RibbonStyle.TabStripPage();
            this.panel7 = new System.Windows.Forms.Panel();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.picBoxSnap = new System.Windows.Forms.PictureBox();
            this.loadSnapImage = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.lstSnapList = new System.Windows.Forms.ListView();
            this.loadSnapInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabPanel6 = new RibbonStyle.TabPanel();
            this.ribbonButton1 = new RibbonStyle.RibbonButton();
            this.btnExportAllSnap = new RibbonStyle.RibbonButton();
            this.btnRefreshSnap = new RibbonStyle.RibbonButton();
            this.btnExportSnap = new RibbonStyle.RibbonButton();
            this.btnDeleteSnap = new RibbonStyle.RibbonButton();
            this.btnDeleteAllSnap = new RibbonStyle.RibbonButton();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabTask = new RibbonStyle.Tab();
            this.tabDataLogger = new RibbonStyle.Tab();
            this.tabLeakTest = new RibbonStyle.Tab();
            this.tabPSVTest = new RibbonStyle.Tab();
            this.tabSnapShot = new RibbonStyle.Tab();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tspMsg = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.LoggerData.SuspendLayout();
            this.LoggerImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.LeakData.SuspendLayout();
            this.LeakImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLeak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.gbPSVTestList.SuspendLayout();
            this.gbPSVTestData.SuspendLayout();
            this.tabPSVTest1.SuspendLayout();
            this.tabPagePSVTestData.SuspendLayout();
            this.tabPanel1.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPanel3.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabPanel5.SuspendLayout();
            this.tabStripPage5.SuspendLayout();
            this.panel7.SuspendLayout();
            this.groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSnap)).BeginInit();
            this.groupBox10.SuspendLayout();
            this.tabPanel6.SuspendLayout();
            this.tabInstrument.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstLoggingList);
            this.groupBox1.Controls.Add(this.loadLoggerInfo);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lstLoggingList
            // 
            this.lstLoggingList.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstLoggingList, "lstLoggingList");
            this.lstLoggingList.FullRowSelect = true;
            this.lstLoggingList.GridLines = true;
            this.lstLoggingList.HideSelection = false;
            this.lstLoggingList.Name = "lstLoggingList";
            this.lstLoggingList.UseCompatibleStateImageBehavior = false;
            this.lstLoggingList.View = System.Windows.Forms.View.Details;
            this.lstLoggingList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstLoggingList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstLoggingList_ItemSelectionChanged);
            this.lstLoggingList.SelectedIndexChanged += new System.EventHandler(this.lstLoggingList_SelectedIndexChanged);
            // 
            // loadLoggerInfo
            // 
            this.loadLoggerInfo.Active = false;
            this.loadLoggerInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadLoggerInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadLoggerInfo, "loadLoggerInfo");
            this.loadLoggerInfo.InnerCircleRadius = 59;
            this.loadLoggerInfo.Name = "loadLoggerInfo";
            this.loadLoggerInfo.NumberSpoke = 10;
            this.loadLoggerInfo.OuterCircleRadius = 60;
            this.loadLoggerInfo.RotationSpeed = 150;
            this.loadLoggerInfo.SpokeThickness = 10;
            this.loadLoggerInfo.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tabControl2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.LoggerData);
            this.tabControl2.Controls.Add(this.LoggerImage);
            resources.ApplyResources(this.tabControl2, "tabControl2");
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            // 
            // LoggerData
            // 
            this.LoggerData.Controls.Add(this.pagerControl1);
            this.LoggerData.Controls.Add(this.lstLoggingData);
            this.LoggerData.Controls.Add(this.loadLoggerData);
            resources.ApplyResources(this.LoggerData, "LoggerData");
            this.LoggerData.Name = "LoggerData";
            this.LoggerData.UseVisualStyleBackColor = true;
            // 
            // pagerControl1
            // 
            resources.ApplyResources(this.pagerControl1, "pagerControl1");
            this.pagerControl1.Name = "pagerControl1";
            this.pagerControl1.Page = 0;
            this.pagerControl1.Rows = 0;
            this.pagerControl1.TotalRows = 0;
            // 
            // lstLoggingData
            // 
            this.lstLoggingData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstLoggingData, "lstLoggingData");
            this.lstLoggingData.GridLines = true;
            this.lstLoggingData.HideSelection = false;
            this.lstLoggingData.Name = "lstLoggingData";
            this.lstLoggingData.UseCompatibleStateImageBehavior = false;
            this.lstLoggingData.View = System.Windows.Forms.View.Details;
            this.lstLoggingData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstLoggingData.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.LstLoggingData_RetrieveVirtualItem);
            // 
            // loadLoggerData
            // 
            this.loadLoggerData.Active = false;
            this.loadLoggerData.BackColor = System.Drawing.SystemColors.Window;
            this.loadLoggerData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadLoggerData, "loadLoggerData");
            this.loadLoggerData.InnerCircleRadius = 59;
            this.loadLoggerData.Name = "loadLoggerData";
            this.loadLoggerData.NumberSpoke = 10;
            this.loadLoggerData.OuterCircleRadius = 60;
            this.loadLoggerData.RotationSpeed = 150;
            this.loadLoggerData.SpokeThickness = 10;
            this.loadLoggerData.TabStop = false;
            // 
            // LoggerImage
            // 
            this.LoggerImage.Controls.Add(this.picBoxLogger);
            this.LoggerImage.Controls.Add(this.loadLoggerPicture);
            resources.ApplyResources(this.LoggerImage, "LoggerImage");
            this.LoggerImage.Name = "LoggerImage";
            this.LoggerImage.UseVisualStyleBackColor = true;
            // 
            // picBoxLogger
            // 
            this.picBoxLogger.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.picBoxLogger, "picBoxLogger");
            this.picBoxLogger.Name = "picBoxLogger";
            this.picBoxLogger.TabStop = false;
            // 
            // loadLoggerPicture
            // 
            this.loadLoggerPicture.Active = false;
            this.loadLoggerPicture.BackColor = System.Drawing.SystemColors.Window;
            this.loadLoggerPicture.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadLoggerPicture, "loadLoggerPicture");
            this.loadLoggerPicture.InnerCircleRadius = 59;
            this.loadLoggerPicture.Name = "loadLoggerPicture";
            this.loadLoggerPicture.NumberSpoke = 10;
            this.loadLoggerPicture.OuterCircleRadius = 60;
            this.loadLoggerPicture.RotationSpeed = 150;
            this.loadLoggerPicture.SpokeThickness = 10;
            this.loadLoggerPicture.TabStop = false;
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox7);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.groupBox8);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.lstLeakList);
            this.groupBox7.Controls.Add(this.loadLeakInfo);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // lstLeakList
            // 
            this.lstLeakList.AutoArrange = false;
            this.lstLeakList.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstLeakList, "lstLeakList");
            this.lstLeakList.FullRowSelect = true;
            this.lstLeakList.GridLines = true;
            this.lstLeakList.HideSelection = false;
            this.lstLeakList.MultiSelect = false;
            this.lstLeakList.Name = "lstLeakList";
            this.lstLeakList.UseCompatibleStateImageBehavior = false;
            this.lstLeakList.View = System.Windows.Forms.View.Details;
            this.lstLeakList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstLeakList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstLeakList_ItemSelectionChanged);
            this.lstLeakList.SelectedIndexChanged += new System.EventHandler(this.lstLeakList_SelectedIndexChanged);
            // 
            // loadLeakInfo
            // 
            this.loadLeakInfo.Active = false;
            this.loadLeakInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadLeakInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadLeakInfo, "loadLeakInfo");
            this.loadLeakInfo.InnerCircleRadius = 59;
            this.loadLeakInfo.Name = "loadLeakInfo";
            this.loadLeakInfo.NumberSpoke = 10;
            this.loadLeakInfo.OuterCircleRadius = 60;
            this.loadLeakInfo.RotationSpeed = 150;
            this.loadLeakInfo.SpokeThickness = 10;
            this.loadLeakInfo.TabStop = false;
            // 
            // groupBox8
            // 
            this.groupBox8.BackColor = System.Drawing.Color.Transparent;
            this.groupBox8.Controls.Add(this.tabControl3);
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.LeakData);
            this.tabControl3.Controls.Add(this.LeakImage);
            resources.ApplyResources(this.tabControl3, "tabControl3");
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            // 
            // LeakData
            // 
            this.LeakData.Controls.Add(this.lstLeakData);
            this.LeakData.Controls.Add(this.loadLeakData);
            resources.ApplyResources(this.LeakData, "LeakData");
            this.LeakData.Name = "LeakData";
            this.LeakData.UseVisualStyleBackColor = true;
            // 
            // lstLeakData
            // 
            this.lstLeakData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstLeakData, "lstLeakData");
            this.lstLeakData.GridLines = true;
            this.lstLeakData.HideSelection = false;
            this.lstLeakData.MultiSelect = false;
            this.lstLeakData.Name = "lstLeakData";
            this.lstLeakData.UseCompatibleStateImageBehavior = false;
            this.lstLeakData.View = System.Windows.Forms.View.Details;
            this.lstLeakData.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadLeakData
            // 
            this.loadLeakData.Active = false;
            this.loadLeakData.BackColor = System.Drawing.SystemColors.Window;
            this.loadLeakData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadLeakData, "loadLeakData");
            this.loadLeakData.InnerCircleRadius = 59;
            this.loadLeakData.Name = "loadLeakData";
            this.loadLeakData.NumberSpoke = 10;
            this.loadLeakData.OuterCircleRadius = 60;
            this.loadLeakData.RotationSpeed = 150;
            this.loadLeakData.SpokeThickness = 10;
            this.loadLeakData.TabStop = false;
            // 
            // LeakImage
            // 
            this.LeakImage.Controls.Add(this.picBoxLeak);
            this.LeakImage.Controls.Add(this.loadLeakPicture);
            resources.ApplyResources(this.LeakImage, "LeakImage");
            this.LeakImage.Name = "LeakImage";
            this.LeakImage.UseVisualStyleBackColor = true;
            // 
            // picBoxLeak
            // 
            this.picBoxLeak.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.picBoxLeak, "picBoxLeak");
            this.picBoxLeak.Name = "picBoxLeak";
            this.picBoxLeak.TabStop = false;
            // 
            // loadLeakPicture
            // 
            this.loadLeakPicture.Active = false;
            this.loadLeakPicture.BackColor = System.Drawing.SystemColors.Window;
            this.loadLeakPicture.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadLeakPicture, "loadLeakPicture");
            this.loadLeakPicture.InnerCircleRadius = 59;
            this.loadLeakPicture.Name = "loadLeakPicture";
            this.loadLeakPicture.NumberSpoke = 10;
            this.loadLeakPicture.OuterCircleRadius = 60;
            this.loadLeakPicture.RotationSpeed = 150;
            this.loadLeakPicture.SpokeThickness = 10;
            this.loadLeakPicture.TabStop = false;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.groupBox6);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.loadingCircleTaskFolder);
            this.groupBox6.Controls.Add(this.tvTaskFolders);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // loadingCircleTaskFolder
            // 
            this.loadingCircleTaskFolder.Active = false;
            this.loadingCircleTaskFolder.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadingCircleTaskFolder, "loadingCircleTaskFolder");
            this.loadingCircleTaskFolder.ForeColor = Color.Transparent;
            this.loadingCircleTaskFolder.InnerCircleRadius = 59;
            this.loadingCircleTaskFolder.Name = "loadingCircleTaskFolder";
            this.loadingCircleTaskFolder.NumberSpoke = 10;
            this.loadingCircleTaskFolder.OuterCircleRadius = 60;
            this.loadingCircleTaskFolder.RotationSpeed = 150;
            this.loadingCircleTaskFolder.SpokeThickness = 10;
            // 
            // tvTaskFolders
            // 
            resources.ApplyResources(this.tvTaskFolders, "tvTaskFolders");
            this.tvTaskFolders.ImageList = this.treeviewImageList;
            this.tvTaskFolders.Name = "tvTaskFolders";
            this.tvTaskFolders.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvTaskFolders.Nodes")))});
            this.tvTaskFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTaskFolders_AfterSelect);
            // 
            // treeviewImageList
            // 
            this.treeviewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeviewImageList.ImageStream")));
            this.treeviewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeviewImageList.Images.SetKeyName(0, "folder.png");
            this.treeviewImageList.Images.SetKeyName(1, "PressureDialGauge");
            this.treeviewImageList.Images.SetKeyName(2, "PressureDigitalGauge");
            this.treeviewImageList.Images.SetKeyName(3, "PressureTransmitter");
            this.treeviewImageList.Images.SetKeyName(4, "PressureSwitch");
            this.treeviewImageList.Images.SetKeyName(5, "IPConverter");
            this.treeviewImageList.Images.SetKeyName(6, "PressureTransducer");
            this.treeviewImageList.Images.SetKeyName(7, "220000.png");
            this.treeviewImageList.Images.SetKeyName(8, "220010.png");
            this.treeviewImageList.Images.SetKeyName(9, "220020.png");
            this.treeviewImageList.Images.SetKeyName(10, "400010.png");
            this.treeviewImageList.Images.SetKeyName(11, "400020.png");
            this.treeviewImageList.Images.SetKeyName(12, "400030.png");
            this.treeviewImageList.Images.SetKeyName(13, "320010.png");
            this.treeviewImageList.Images.SetKeyName(14, "320020.png");
            this.treeviewImageList.Images.SetKeyName(15, "320030.png");
            this.treeviewImageList.Images.SetKeyName(16, "320040.png");
            this.treeviewImageList.Images.SetKeyName(17, "330010.png");
            this.treeviewImageList.Images.SetKeyName(18, "330020.png");
            this.treeviewImageList.Images.SetKeyName(19, "330030.png");
            this.treeviewImageList.Images.SetKeyName(20, "330040.png");
            // 
            // splitContainer4
            // 
            resources.ApplyResources(this.splitContainer4, "splitContainer4");
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.groupBox5);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.splitContainer5);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lstTaskList);
            this.groupBox5.Controls.Add(this.loadTaskInfo);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // lstTaskList
            // 
            this.lstTaskList.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstTaskList, "lstTaskList");
            this.lstTaskList.FullRowSelect = true;
            this.lstTaskList.GridLines = true;
            this.lstTaskList.HideSelection = false;
            this.lstTaskList.MultiSelect = false;
            this.lstTaskList.Name = "lstTaskList";
            this.lstTaskList.UseCompatibleStateImageBehavior = false;
            this.lstTaskList.View = System.Windows.Forms.View.Details;
            this.lstTaskList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstTaskList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstTaskList_ItemSelectionChanged);
            this.lstTaskList.SelectedIndexChanged += new System.EventHandler(this.lstTaskList_SelectedIndexChanged);
            // 
            // loadTaskInfo
            // 
            this.loadTaskInfo.Active = false;
            this.loadTaskInfo.BackColor = System.Drawing.Color.White;
            this.loadTaskInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadTaskInfo, "loadTaskInfo");
            this.loadTaskInfo.InnerCircleRadius = 59;
            this.loadTaskInfo.Name = "loadTaskInfo";
            this.loadTaskInfo.NumberSpoke = 10;
            this.loadTaskInfo.OuterCircleRadius = 60;
            this.loadTaskInfo.RotationSpeed = 150;
            this.loadTaskInfo.SpokeThickness = 10;
            this.loadTaskInfo.TabStop = false;
            // 
            // splitContainer5
            // 
            resources.ApplyResources(this.splitContainer5, "splitContainer5");
            this.splitContainer5.Name = "splitContainer5";
            // 
            // splitContainer5.Panel1
            // 
            this.splitContainer5.Panel1.Controls.Add(this.groupBox9);
            // 
            // splitContainer5.Panel2
            // 
            this.splitContainer5.Panel2.Controls.Add(this.groupBox4);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.panel6);
            this.groupBox9.Controls.Add(this.panel5);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.lstTaskResultHeader);
            this.panel6.Controls.Add(this.loadTaskResultHeader);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // lstTaskResultHeader
            // 
            this.lstTaskResultHeader.BackColor = System.Drawing.Color.White;
            this.lstTaskResultHeader.CheckBoxes = true;
            resources.ApplyResources(this.lstTaskResultHeader, "lstTaskResultHeader");
            this.lstTaskResultHeader.FullRowSelect = true;
            this.lstTaskResultHeader.GridLines = true;
            this.lstTaskResultHeader.HideSelection = false;
            this.lstTaskResultHeader.Name = "lstTaskResultHeader";
            this.lstTaskResultHeader.UseCompatibleStateImageBehavior = false;
            this.lstTaskResultHeader.View = System.Windows.Forms.View.Details;
            this.lstTaskResultHeader.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            this.lstTaskResultHeader.SelectedIndexChanged += new System.EventHandler(this.lstTaskResultHeader_SelectedIndexChanged);
            // 
            // loadTaskResultHeader
            // 
            this.loadTaskResultHeader.Active = false;
            this.loadTaskResultHeader.BackColor = System.Drawing.Color.White;
            this.loadTaskResultHeader.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadTaskResultHeader, "loadTaskResultHeader");
            this.loadTaskResultHeader.InnerCircleRadius = 59;
            this.loadTaskResultHeader.Name = "loadTaskResultHeader";
            this.loadTaskResultHeader.NumberSpoke = 10;
            this.loadTaskResultHeader.OuterCircleRadius = 60;
            this.loadTaskResultHeader.RotationSpeed = 150;
            this.loadTaskResultHeader.SpokeThickness = 10;
            this.loadTaskResultHeader.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cbUnSelectAll);
            this.panel5.Controls.Add(this.cbSelectAll);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // cbUnSelectAll
            // 
            resources.ApplyResources(this.cbUnSelectAll, "cbUnSelectAll");
            this.cbUnSelectAll.Name = "cbUnSelectAll";
            this.cbUnSelectAll.UseVisualStyleBackColor = true;
            this.cbUnSelectAll.CheckedChanged += new System.EventHandler(this.cbUnSelectAll_CheckedChanged);
            // 
            // cbSelectAll
            // 
            resources.ApplyResources(this.cbSelectAll, "cbSelectAll");
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.UseVisualStyleBackColor = true;
            this.cbSelectAll.CheckedChanged += new System.EventHandler(this.cbSelectAll_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lstTaskDataResult);
            this.groupBox4.Controls.Add(this.loadTaskData);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lstTaskDataResult
            // 
            this.lstTaskDataResult.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstTaskDataResult, "lstTaskDataResult");
            this.lstTaskDataResult.GridLines = true;
            this.lstTaskDataResult.HideSelection = false;
            this.lstTaskDataResult.MultiSelect = false;
            this.lstTaskDataResult.Name = "lstTaskDataResult";
            this.lstTaskDataResult.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataResult.View = System.Windows.Forms.View.Details;
            this.lstTaskDataResult.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstList_ColumnWidthChanging);
            // 
            // loadTaskData
            // 
            this.loadTaskData.Active = false;
            this.loadTaskData.BackColor = System.Drawing.Color.White;
            this.loadTaskData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadTaskData, "loadTaskData");
            this.loadTaskData.InnerCircleRadius = 59;
            this.loadTaskData.Name = "loadTaskData";
            this.loadTaskData.NumberSpoke = 10;
            this.loadTaskData.OuterCircleRadius = 60;
            this.loadTaskData.RotationSpeed = 150;
            this.loadTaskData.SpokeThickness = 10;
            this.loadTaskData.TabStop = false;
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
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage5);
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
            this.tabStripPage1.Controls.Add(this.panel2);
            this.tabStripPage1.Controls.Add(this.tabLogging);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = ((byte)(255));
            this.tabStripPage1.Speed = ((byte)(8));
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tabLogging
            // 
            this.tabLogging.BackColor = System.Drawing.Color.Transparent;
            this.tabLogging.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.Caption = "";
            this.tabLogging.Controls.Add(this.btnDataloggerExportAll);
            this.tabLogging.Controls.Add(this.rbtnCustomNameD);
            this.tabLogging.Controls.Add(this.btnExport);
            this.tabLogging.Controls.Add(this.btnDeleteAll);
            this.tabLogging.Controls.Add(this.btnDelete);
            this.tabLogging.Controls.Add(this.btnRefresh);
            resources.ApplyResources(this.tabLogging, "tabLogging");
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Opacity = ((byte)(255));
            this.tabLogging.Speed = ((byte)(1));
            // 
            // btnDataloggerExportAll
            // 
            this.btnDataloggerExportAll.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDataloggerExportAll, "btnDataloggerExportAll");
            this.btnDataloggerExportAll.filename = null;
            this.btnDataloggerExportAll.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDataloggerExportAll.FlatAppearance.BorderSize = 0;
            this.btnDataloggerExportAll.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDataloggerExportAll.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDataloggerExportAll.folder = null;
            this.btnDataloggerExportAll.img = ((System.Drawing.Image)(resources.GetObject("btnDataloggerExportAll.img")));
            this.btnDataloggerExportAll.img_back = null;
            this.btnDataloggerExportAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDataloggerExportAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDataloggerExportAll.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDataloggerExportAll.InfoComment = "Watch the last and critical error logs";
            this.btnDataloggerExportAll.InfoImage = "";
            this.btnDataloggerExportAll.InfoTitle = "Log Window";
            this.btnDataloggerExportAll.Name = "btnDataloggerExportAll";
            this.btnDataloggerExportAll.UseVisualStyleBackColor = true;
            this.btnDataloggerExportAll.Click += new System.EventHandler(this.btnDataloggerExportAll_Click);
            // 
            // rbtnCustomNameD
            // 
            resources.ApplyResources(this.rbtnCustomNameD, "rbtnCustomNameD");
            this.rbtnCustomNameD.BackColor = Color.Transparent;
            this.rbtnCustomNameD.filename = null;
            this.rbtnCustomNameD.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameD.FlatAppearance.BorderSize = 0;
            this.rbtnCustomNameD.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameD.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameD.folder = null;
            this.rbtnCustomNameD.Image = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomNameD.img = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomNameD.img_back = null;
            this.rbtnCustomNameD.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomNameD.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomNameD.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtnCustomNameD.InfoComment = "";
            this.rbtnCustomNameD.InfoImage = "";
            this.rbtnCustomNameD.InfoTitle = "";
            this.rbtnCustomNameD.Name = "rbtnCustomNameD";
            this.rbtnCustomNameD.UseVisualStyleBackColor = true;
            this.rbtnCustomNameD.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.filename = null;
            this.btnExport.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExport.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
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
            // btnDeleteAll
            // 
            this.btnDeleteAll.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDeleteAll, "btnDeleteAll");
            this.btnDeleteAll.filename = null;
            this.btnDeleteAll.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAll.FlatAppearance.BorderSize = 0;
            this.btnDeleteAll.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAll.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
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
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteALL_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.filename = null;
            this.btnDelete.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelete.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelete.folder = null;
            this.btnDelete.img = ((System.Drawing.Image)(resources.GetObject("btnDelete.img")));
            this.btnDelete.img_back = null;
            this.btnDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDelete.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDelete.InfoComment = "Watch the last and critical error logs";
            this.btnDelete.InfoImage = "";
            this.btnDelete.InfoTitle = "Log Window";
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.filename = null;
            this.btnRefresh.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefresh.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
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
            this.tabStripPage4.Controls.Add(this.panel8);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = ((byte)(255));
            this.tabStripPage4.Speed = ((byte)(8));
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.White;
            this.panel8.Controls.Add(this.splitContainer6);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // splitContainer6
            // 
            resources.ApplyResources(this.splitContainer6, "splitContainer6");
            this.splitContainer6.Name = "splitContainer6";
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.Controls.Add(this.gbPSVTestList);
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.Controls.Add(this.gbPSVTestData);
            // 
            // gbPSVTestList
            // 
            this.gbPSVTestList.Controls.Add(this.lstPSVTestList);
            this.gbPSVTestList.Controls.Add(this.loadPSVTestInfo);
            resources.ApplyResources(this.gbPSVTestList, "gbPSVTestList");
            this.gbPSVTestList.Name = "gbPSVTestList";
            this.gbPSVTestList.TabStop = false;
            // 
            // lstPSVTestList
            // 
            this.lstPSVTestList.AutoArrange = false;
            this.lstPSVTestList.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstPSVTestList, "lstPSVTestList");
            this.lstPSVTestList.FullRowSelect = true;
            this.lstPSVTestList.GridLines = true;
            this.lstPSVTestList.HideSelection = false;
            this.lstPSVTestList.MultiSelect = false;
            this.lstPSVTestList.Name = "lstPSVTestList";
            this.lstPSVTestList.UseCompatibleStateImageBehavior = false;
            this.lstPSVTestList.View = System.Windows.Forms.View.Details;
            this.lstPSVTestList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstPSVTestList_ItemSelectionChanged);
            this.lstPSVTestList.SelectedIndexChanged += new System.EventHandler(this.lstPSVTestList_SelectedIndexChanged);
            // 
            // loadPSVTestInfo
            // 
            this.loadPSVTestInfo.Active = false;
            this.loadPSVTestInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadPSVTestInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadPSVTestInfo, "loadPSVTestInfo");
            this.loadPSVTestInfo.InnerCircleRadius = 59;
            this.loadPSVTestInfo.Name = "loadPSVTestInfo";
            this.loadPSVTestInfo.NumberSpoke = 10;
            this.loadPSVTestInfo.OuterCircleRadius = 60;
            this.loadPSVTestInfo.RotationSpeed = 150;
            this.loadPSVTestInfo.SpokeThickness = 10;
            this.loadPSVTestInfo.TabStop = false;
            // 
            // gbPSVTestData
            // 
            this.gbPSVTestData.BackColor = System.Drawing.Color.Transparent;
            this.gbPSVTestData.Controls.Add(this.tabPSVTest1);
            resources.ApplyResources(this.gbPSVTestData, "gbPSVTestData");
            this.gbPSVTestData.Name = "gbPSVTestData";
            this.gbPSVTestData.TabStop = false;
            // 
            // tabPSVTest1
            // 
            this.tabPSVTest1.Controls.Add(this.tabPagePSVTestData);
            resources.ApplyResources(this.tabPSVTest1, "tabPSVTest1");
            this.tabPSVTest1.Name = "tabPSVTest1";
            this.tabPSVTest1.SelectedIndex = 0;
            // 
            // tabPagePSVTestData
            // 
            this.tabPagePSVTestData.Controls.Add(this.lstPSVTestData);
            this.tabPagePSVTestData.Controls.Add(this.loadPSVTestData);
            resources.ApplyResources(this.tabPagePSVTestData, "tabPagePSVTestData");
            this.tabPagePSVTestData.Name = "tabPagePSVTestData";
            this.tabPagePSVTestData.UseVisualStyleBackColor = true;
            // 
            // lstPSVTestData
            // 
            this.lstPSVTestData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstPSVTestData, "lstPSVTestData");
            this.lstPSVTestData.GridLines = true;
            this.lstPSVTestData.HideSelection = false;
            this.lstPSVTestData.MultiSelect = false;
            this.lstPSVTestData.Name = "lstPSVTestData";
            this.lstPSVTestData.UseCompatibleStateImageBehavior = false;
            this.lstPSVTestData.View = System.Windows.Forms.View.Details;
            // 
            // loadPSVTestData
            // 
            this.loadPSVTestData.Active = false;
            this.loadPSVTestData.BackColor = System.Drawing.SystemColors.Window;
            this.loadPSVTestData.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadPSVTestData, "loadPSVTestData");
            this.loadPSVTestData.InnerCircleRadius = 59;
            this.loadPSVTestData.Name = "loadPSVTestData";
            this.loadPSVTestData.NumberSpoke = 10;
            this.loadPSVTestData.OuterCircleRadius = 60;
            this.loadPSVTestData.RotationSpeed = 150;
            this.loadPSVTestData.SpokeThickness = 10;
            this.loadPSVTestData.TabStop = false;
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.Caption = "";
            this.tabPanel1.Controls.Add(this.btnRenamePSVTest);
            this.tabPanel1.Controls.Add(this.btnExportAllPSVTest);
            this.tabPanel1.Controls.Add(this.btnRefreshPSVTest);
            this.tabPanel1.Controls.Add(this.btnExportPSVTest);
            this.tabPanel1.Controls.Add(this.btnDelPSVTest);
            this.tabPanel1.Controls.Add(this.btnDelAllPSVTest);
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = ((byte)(255));
            this.tabPanel1.Speed = ((byte)(1));
            // 
            // btnRenamePSVTest
            // 
            resources.ApplyResources(this.btnRenamePSVTest, "btnRenamePSVTest");
            this.btnRenamePSVTest.BackColor = Color.Transparent;
            this.btnRenamePSVTest.filename = null;
            this.btnRenamePSVTest.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRenamePSVTest.FlatAppearance.BorderSize = 0;
            this.btnRenamePSVTest.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRenamePSVTest.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRenamePSVTest.folder = null;
            this.btnRenamePSVTest.Image = global::torlaRia.Properties.Resources.Rename;
            this.btnRenamePSVTest.img = global::torlaRia.Properties.Resources.Rename;
            this.btnRenamePSVTest.img_back = null;
            this.btnRenamePSVTest.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRenamePSVTest.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRenamePSVTest.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRenamePSVTest.InfoComment = "";
            this.btnRenamePSVTest.InfoImage = "";
            this.btnRenamePSVTest.InfoTitle = "";
            this.btnRenamePSVTest.Name = "btnRenamePSVTest";
            this.btnRenamePSVTest.UseVisualStyleBackColor = true;
            this.btnRenamePSVTest.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // btnExportAllPSVTest
            // 
            this.btnExportAllPSVTest.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnExportAllPSVTest, "btnExportAllPSVTest");
            this.btnExportAllPSVTest.filename = null;
            this.btnExportAllPSVTest.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportAllPSVTest.FlatAppearance.BorderSize = 0;
            this.btnExportAllPSVTest.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportAllPSVTest.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportAllPSVTest.folder = null;
            this.btnExportAllPSVTest.img = ((System.Drawing.Image)(resources.GetObject("btnExportAllPSVTest.img")));
            this.btnExportAllPSVTest.img_back = null;
            this.btnExportAllPSVTest.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnExportAllPSVTest.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnExportAllPSVTest.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnExportAllPSVTest.InfoComment = "Watch the last and critical error logs";
            this.btnExportAllPSVTest.InfoImage = "";
            this.btnExportAllPSVTest.InfoTitle = "Log Window";
            this.btnExportAllPSVTest.Name = "btnExportAllPSVTest";
            this.btnExportAllPSVTest.UseVisualStyleBackColor = true;
            this.btnExportAllPSVTest.Click += new System.EventHandler(this.btnExportAllPSVTest_Click);
            // 
            // btnRefreshPSVTest
            // 
            this.btnRefreshPSVTest.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnRefreshPSVTest, "btnRefreshPSVTest");
            this.btnRefreshPSVTest.filename = null;
            this.btnRefreshPSVTest.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshPSVTest.FlatAppearance.BorderSize = 0;
            this.btnRefreshPSVTest.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshPSVTest.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshPSVTest.folder = null;
            this.btnRefreshPSVTest.img = ((System.Drawing.Image)(resources.GetObject("btnRefreshPSVTest.img")));
            this.btnRefreshPSVTest.img_back = null;
            this.btnRefreshPSVTest.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRefreshPSVTest.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRefreshPSVTest.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefreshPSVTest.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnRefreshPSVTest.InfoImage = "diagram.png";
            this.btnRefreshPSVTest.InfoTitle = "Set the main parameters";
            this.btnRefreshPSVTest.Name = "btnRefreshPSVTest";
            this.btnRefreshPSVTest.Tag = "";
            this.btnRefreshPSVTest.UseVisualStyleBackColor = true;
            this.btnRefreshPSVTest.Click += new System.EventHandler(this.btnRefreshPSVTest_Click);
            // 
            // btnExportPSVTest
            // 
            this.btnExportPSVTest.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnExportPSVTest, "btnExportPSVTest");
            this.btnExportPSVTest.filename = null;
            this.btnExportPSVTest.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportPSVTest.FlatAppearance.BorderSize = 0;
            this.btnExportPSVTest.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportPSVTest.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportPSVTest.folder = null;
            this.btnExportPSVTest.img = ((System.Drawing.Image)(resources.GetObject("btnExportPSVTest.img")));
            this.btnExportPSVTest.img_back = null;
            this.btnExportPSVTest.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnExportPSVTest.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnExportPSVTest.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnExportPSVTest.InfoComment = "Watch the last and critical error logs";
            this.btnExportPSVTest.InfoImage = "";
            this.btnExportPSVTest.InfoTitle = "Log Window";
            this.btnExportPSVTest.Name = "btnExportPSVTest";
            this.btnExportPSVTest.UseVisualStyleBackColor = true;
            this.btnExportPSVTest.Click += new System.EventHandler(this.btnExportPSVTest_Click);
            // 
            // btnDelPSVTest
            // 
            this.btnDelPSVTest.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDelPSVTest, "btnDelPSVTest");
            this.btnDelPSVTest.filename = null;
            this.btnDelPSVTest.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelPSVTest.FlatAppearance.BorderSize = 0;
            this.btnDelPSVTest.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelPSVTest.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelPSVTest.folder = null;
            this.btnDelPSVTest.img = ((System.Drawing.Image)(resources.GetObject("btnDelPSVTest.img")));
            this.btnDelPSVTest.img_back = null;
            this.btnDelPSVTest.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDelPSVTest.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDelPSVTest.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDelPSVTest.InfoComment = "Watch the last and critical error logs";
            this.btnDelPSVTest.InfoImage = "";
            this.btnDelPSVTest.InfoTitle = "Log Window";
            this.btnDelPSVTest.Name = "btnDelPSVTest";
            this.btnDelPSVTest.UseVisualStyleBackColor = true;
            this.btnDelPSVTest.Click += new System.EventHandler(this.btnDelPSVTest_Click);
            // 
            // btnDelAllPSVTest
            // 
            this.btnDelAllPSVTest.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDelAllPSVTest, "btnDelAllPSVTest");
            this.btnDelAllPSVTest.filename = null;
            this.btnDelAllPSVTest.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelAllPSVTest.FlatAppearance.BorderSize = 0;
            this.btnDelAllPSVTest.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelAllPSVTest.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDelAllPSVTest.folder = null;
            this.btnDelAllPSVTest.img = ((System.Drawing.Image)(resources.GetObject("btnDelAllPSVTest.img")));
            this.btnDelAllPSVTest.img_back = null;
            this.btnDelAllPSVTest.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDelAllPSVTest.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDelAllPSVTest.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDelAllPSVTest.InfoComment = "Watch the last and critical error logs";
            this.btnDelAllPSVTest.InfoImage = "";
            this.btnDelAllPSVTest.InfoTitle = "Log Window";
            this.btnDelAllPSVTest.Name = "btnDelAllPSVTest";
            this.btnDelAllPSVTest.Tag = "";
            this.btnDelAllPSVTest.UseVisualStyleBackColor = true;
            this.btnDelAllPSVTest.Click += new System.EventHandler(this.btnDelAllPSVTest_Click);
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.panel3);
            this.tabStripPage2.Controls.Add(this.tabPanel3);
            resources.ApplyResources(this.tabStripPage2, "tabStripPage2");
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = ((byte)(255));
            this.tabStripPage2.Speed = ((byte)(8));
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tabPanel3
            // 
            this.tabPanel3.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel3.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel3.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel3.Caption = "";
            this.tabPanel3.Controls.Add(this.rbtnCustomNameL);
            this.tabPanel3.Controls.Add(this.btnLeaktestExportAll);
            this.tabPanel3.Controls.Add(this.btnRefreshLeak);
            this.tabPanel3.Controls.Add(this.btnExportLeak);
            this.tabPanel3.Controls.Add(this.btnDeleteLeak);
            this.tabPanel3.Controls.Add(this.btnDeleteAllLeak);
            resources.ApplyResources(this.tabPanel3, "tabPanel3");
            this.tabPanel3.Name = "tabPanel3";
            this.tabPanel3.Opacity = ((byte)(255));
            this.tabPanel3.Speed = ((byte)(1));
            // 
            // rbtnCustomNameL
            // 
            resources.ApplyResources(this.rbtnCustomNameL, "rbtnCustomNameL");
            this.rbtnCustomNameL.BackColor = Color.Transparent;
            this.rbtnCustomNameL.filename = null;
            this.rbtnCustomNameL.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameL.FlatAppearance.BorderSize = 0;
            this.rbtnCustomNameL.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameL.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameL.folder = null;
            this.rbtnCustomNameL.Image = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomNameL.img = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomNameL.img_back = null;
            this.rbtnCustomNameL.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomNameL.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomNameL.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtnCustomNameL.InfoComment = "";
            this.rbtnCustomNameL.InfoImage = "";
            this.rbtnCustomNameL.InfoTitle = "";
            this.rbtnCustomNameL.Name = "rbtnCustomNameL";
            this.rbtnCustomNameL.UseVisualStyleBackColor = true;
            this.rbtnCustomNameL.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // btnLeaktestExportAll
            // 
            this.btnLeaktestExportAll.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnLeaktestExportAll, "btnLeaktestExportAll");
            this.btnLeaktestExportAll.filename = null;
            this.btnLeaktestExportAll.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnLeaktestExportAll.FlatAppearance.BorderSize = 0;
            this.btnLeaktestExportAll.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnLeaktestExportAll.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnLeaktestExportAll.folder = null;
            this.btnLeaktestExportAll.img = ((System.Drawing.Image)(resources.GetObject("btnLeaktestExportAll.img")));
            this.btnLeaktestExportAll.img_back = null;
            this.btnLeaktestExportAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnLeaktestExportAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnLeaktestExportAll.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnLeaktestExportAll.InfoComment = "Watch the last and critical error logs";
            this.btnLeaktestExportAll.InfoImage = "";
            this.btnLeaktestExportAll.InfoTitle = "Log Window";
            this.btnLeaktestExportAll.Name = "btnLeaktestExportAll";
            this.btnLeaktestExportAll.UseVisualStyleBackColor = true;
            this.btnLeaktestExportAll.Click += new System.EventHandler(this.btnLeaktestExportAll_Click);
            // 
            // btnRefreshLeak
            // 
            this.btnRefreshLeak.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnRefreshLeak, "btnRefreshLeak");
            this.btnRefreshLeak.filename = null;
            this.btnRefreshLeak.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshLeak.FlatAppearance.BorderSize = 0;
            this.btnRefreshLeak.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshLeak.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshLeak.folder = null;
            this.btnRefreshLeak.img = ((System.Drawing.Image)(resources.GetObject("btnRefreshLeak.img")));
            this.btnRefreshLeak.img_back = null;
            this.btnRefreshLeak.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRefreshLeak.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRefreshLeak.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefreshLeak.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnRefreshLeak.InfoImage = "diagram.png";
            this.btnRefreshLeak.InfoTitle = "Set the main parameters";
            this.btnRefreshLeak.Name = "btnRefreshLeak";
            this.btnRefreshLeak.Tag = "";
            this.btnRefreshLeak.UseVisualStyleBackColor = true;
            this.btnRefreshLeak.Click += new System.EventHandler(this.btnRefreshLeak_Click);
            // 
            // btnExportLeak
            // 
            this.btnExportLeak.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnExportLeak, "btnExportLeak");
            this.btnExportLeak.filename = null;
            this.btnExportLeak.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportLeak.FlatAppearance.BorderSize = 0;
            this.btnExportLeak.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportLeak.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportLeak.folder = null;
            this.btnExportLeak.img = ((System.Drawing.Image)(resources.GetObject("btnExportLeak.img")));
            this.btnExportLeak.img_back = null;
            this.btnExportLeak.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnExportLeak.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnExportLeak.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnExportLeak.InfoComment = "Watch the last and critical error logs";
            this.btnExportLeak.InfoImage = "";
            this.btnExportLeak.InfoTitle = "Log Window";
            this.btnExportLeak.Name = "btnExportLeak";
            this.btnExportLeak.UseVisualStyleBackColor = true;
            this.btnExportLeak.Click += new System.EventHandler(this.btnExportLeak_Click);
            // 
            // btnDeleteLeak
            // 
            this.btnDeleteLeak.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDeleteLeak, "btnDeleteLeak");
            this.btnDeleteLeak.filename = null;
            this.btnDeleteLeak.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteLeak.FlatAppearance.BorderSize = 0;
            this.btnDeleteLeak.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteLeak.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteLeak.folder = null;
            this.btnDeleteLeak.img = ((System.Drawing.Image)(resources.GetObject("btnDeleteLeak.img")));
            this.btnDeleteLeak.img_back = null;
            this.btnDeleteLeak.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDeleteLeak.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDeleteLeak.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDeleteLeak.InfoComment = "Watch the last and critical error logs";
            this.btnDeleteLeak.InfoImage = "";
            this.btnDeleteLeak.InfoTitle = "Log Window";
            this.btnDeleteLeak.Name = "btnDeleteLeak";
            this.btnDeleteLeak.UseVisualStyleBackColor = true;
            this.btnDeleteLeak.Click += new System.EventHandler(this.btnDeleteLeak_Click);
            // 
            // btnDeleteAllLeak
            // 
            this.btnDeleteAllLeak.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDeleteAllLeak, "btnDeleteAllLeak");
            this.btnDeleteAllLeak.filename = null;
            this.btnDeleteAllLeak.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllLeak.FlatAppearance.BorderSize = 0;
            this.btnDeleteAllLeak.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllLeak.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllLeak.folder = null;
            this.btnDeleteAllLeak.img = ((System.Drawing.Image)(resources.GetObject("btnDeleteAllLeak.img")));
            this.btnDeleteAllLeak.img_back = null;
            this.btnDeleteAllLeak.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDeleteAllLeak.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDeleteAllLeak.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDeleteAllLeak.InfoComment = "Watch the last and critical error logs";
            this.btnDeleteAllLeak.InfoImage = "";
            this.btnDeleteAllLeak.InfoTitle = "Log Window";
            this.btnDeleteAllLeak.Name = "btnDeleteAllLeak";
            this.btnDeleteAllLeak.Tag = "";
            this.btnDeleteAllLeak.UseVisualStyleBackColor = true;
            this.btnDeleteAllLeak.Click += new System.EventHandler(this.btnDeleteAllLeak_Click);
            // 
            // tabStripPage3
            // 
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Controls.Add(this.panel4);
            this.tabStripPage3.Controls.Add(this.tabPanel5);
            resources.ApplyResources(this.tabStripPage3, "tabStripPage3");
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = ((byte)(255));
            this.tabStripPage3.Speed = ((byte)(8));
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // tabPanel5
            // 
            this.tabPanel5.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel5.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel5.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel5.Caption = "";
            this.tabPanel5.Controls.Add(this.rbtnCustomNameT);
            this.tabPanel5.Controls.Add(this.btnTaskExportAll);
            this.tabPanel5.Controls.Add(this.btnRefreshTask);
            this.tabPanel5.Controls.Add(this.btnExportTask);
            this.tabPanel5.Controls.Add(this.btnDeleteTask);
            this.tabPanel5.Controls.Add(this.btnDeleteAllTask);
            resources.ApplyResources(this.tabPanel5, "tabPanel5");
            this.tabPanel5.Name = "tabPanel5";
            this.tabPanel5.Opacity = ((byte)(255));
            this.tabPanel5.Speed = ((byte)(1));
            // 
            // rbtnCustomNameT
            // 
            resources.ApplyResources(this.rbtnCustomNameT, "rbtnCustomNameT");
            this.rbtnCustomNameT.BackColor = Color.Transparent;
            this.rbtnCustomNameT.filename = null;
            this.rbtnCustomNameT.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameT.FlatAppearance.BorderSize = 0;
            this.rbtnCustomNameT.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameT.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomNameT.folder = null;
            this.rbtnCustomNameT.Image = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomNameT.img = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomNameT.img_back = null;
            this.rbtnCustomNameT.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomNameT.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomNameT.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtnCustomNameT.InfoComment = "";
            this.rbtnCustomNameT.InfoImage = "";
            this.rbtnCustomNameT.InfoTitle = "";
            this.rbtnCustomNameT.Name = "rbtnCustomNameT";
            this.rbtnCustomNameT.UseVisualStyleBackColor = true;
            this.rbtnCustomNameT.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // btnTaskExportAll
            // 
            this.btnTaskExportAll.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnTaskExportAll, "btnTaskExportAll");
            this.btnTaskExportAll.filename = null;
            this.btnTaskExportAll.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExportAll.FlatAppearance.BorderSize = 0;
            this.btnTaskExportAll.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExportAll.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExportAll.folder = null;
            this.btnTaskExportAll.img = ((System.Drawing.Image)(resources.GetObject("btnTaskExportAll.img")));
            this.btnTaskExportAll.img_back = null;
            this.btnTaskExportAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskExportAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskExportAll.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnTaskExportAll.InfoComment = "Watch the last and critical error logs";
            this.btnTaskExportAll.InfoImage = "";
            this.btnTaskExportAll.InfoTitle = "Log Window";
            this.btnTaskExportAll.Name = "btnTaskExportAll";
            this.btnTaskExportAll.UseVisualStyleBackColor = true;
            this.btnTaskExportAll.Click += new System.EventHandler(this.btnTaskExportAll_Click);
            // 
            // btnRefreshTask
            // 
            this.btnRefreshTask.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnRefreshTask, "btnRefreshTask");
            this.btnRefreshTask.filename = null;
            this.btnRefreshTask.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshTask.FlatAppearance.BorderSize = 0;
            this.btnRefreshTask.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshTask.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshTask.folder = null;
            this.btnRefreshTask.img = ((System.Drawing.Image)(resources.GetObject("btnRefreshTask.img")));
            this.btnRefreshTask.img_back = null;
            this.btnRefreshTask.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRefreshTask.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRefreshTask.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefreshTask.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnRefreshTask.InfoImage = "diagram.png";
            this.btnRefreshTask.InfoTitle = "Set the main parameters";
            this.btnRefreshTask.Name = "btnRefreshTask";
            this.btnRefreshTask.Tag = "";
            this.btnRefreshTask.UseVisualStyleBackColor = true;
            this.btnRefreshTask.Click += new System.EventHandler(this.btnRefreshTask_Click);
            // 
            // btnExportTask
            // 
            this.btnExportTask.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnExportTask, "btnExportTask");
            this.btnExportTask.filename = null;
            this.btnExportTask.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportTask.FlatAppearance.BorderSize = 0;
            this.btnExportTask.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportTask.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportTask.folder = null;
            this.btnExportTask.img = ((System.Drawing.Image)(resources.GetObject("btnExportTask.img")));
            this.btnExportTask.img_back = null;
            this.btnExportTask.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnExportTask.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnExportTask.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnExportTask.InfoComment = "Watch the last and critical error logs";
            this.btnExportTask.InfoImage = "";
            this.btnExportTask.InfoTitle = "Log Window";
            this.btnExportTask.Name = "btnExportTask";
            this.btnExportTask.UseVisualStyleBackColor = true;
            this.btnExportTask.Click += new System.EventHandler(this.btnExportTask_Click);
            // 
            // btnDeleteTask
            // 
            this.btnDeleteTask.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDeleteTask, "btnDeleteTask");
            this.btnDeleteTask.filename = null;
            this.btnDeleteTask.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteTask.FlatAppearance.BorderSize = 0;
            this.btnDeleteTask.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteTask.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteTask.folder = null;
            this.btnDeleteTask.img = ((System.Drawing.Image)(resources.GetObject("btnDeleteTask.img")));
            this.btnDeleteTask.img_back = null;
            this.btnDeleteTask.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDeleteTask.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDeleteTask.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDeleteTask.InfoComment = "Watch the last and critical error logs";
            this.btnDeleteTask.InfoImage = "";
            this.btnDeleteTask.InfoTitle = "Log Window";
            this.btnDeleteTask.Name = "btnDeleteTask";
            this.btnDeleteTask.UseVisualStyleBackColor = true;
            this.btnDeleteTask.Click += new System.EventHandler(this.btnDeleteTask_Click);
            // 
            // btnDeleteAllTask
            // 
            this.btnDeleteAllTask.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDeleteAllTask, "btnDeleteAllTask");
            this.btnDeleteAllTask.filename = null;
            this.btnDeleteAllTask.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllTask.FlatAppearance.BorderSize = 0;
            this.btnDeleteAllTask.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllTask.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllTask.folder = null;
            this.btnDeleteAllTask.img = ((System.Drawing.Image)(resources.GetObject("btnDeleteAllTask.img")));
            this.btnDeleteAllTask.img_back = null;
            this.btnDeleteAllTask.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDeleteAllTask.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDeleteAllTask.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDeleteAllTask.InfoComment = "Watch the last and critical error logs";
            this.btnDeleteAllTask.InfoImage = "";
            this.btnDeleteAllTask.InfoTitle = "Log Window";
            this.btnDeleteAllTask.Name = "btnDeleteAllTask";
            this.btnDeleteAllTask.Tag = "";
            this.btnDeleteAllTask.UseVisualStyleBackColor = true;
            this.btnDeleteAllTask.Click += new System.EventHandler(this.btnDeleteAllTask_Click);
            // 
            // tabStripPage5
            // 
            this.tabStripPage5.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage5.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage5.Caption = "";
            this.tabStripPage5.Controls.Add(this.panel7);
            this.tabStripPage5.Controls.Add(this.tabPanel6);
            resources.ApplyResources(this.tabStripPage5, "tabStripPage5");
            this.tabStripPage5.Name = "tabStripPage5";
            this.tabStripPage5.Opacity = ((byte)(255));
            this.tabStripPage5.Speed = ((byte)(8));
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.groupBox11);
            this.panel7.Controls.Add(this.groupBox10);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // groupBox11
            // 
            this.groupBox11.BackColor = System.Drawing.Color.Transparent;
            this.groupBox11.Controls.Add(this.picBoxSnap);
            this.groupBox11.Controls.Add(this.loadSnapImage);
            resources.ApplyResources(this.groupBox11, "groupBox11");
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.TabStop = false;
            // 
            // picBoxSnap
            // 
            this.picBoxSnap.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.picBoxSnap, "picBoxSnap");
            this.picBoxSnap.Name = "picBoxSnap";
            this.picBoxSnap.TabStop = false;
            // 
            // loadSnapImage
            // 
            this.loadSnapImage.Active = false;
            this.loadSnapImage.BackColor = System.Drawing.SystemColors.Window;
            this.loadSnapImage.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadSnapImage, "loadSnapImage");
            this.loadSnapImage.InnerCircleRadius = 59;
            this.loadSnapImage.Name = "loadSnapImage";
            this.loadSnapImage.NumberSpoke = 10;
            this.loadSnapImage.OuterCircleRadius = 60;
            this.loadSnapImage.RotationSpeed = 150;
            this.loadSnapImage.SpokeThickness = 10;
            this.loadSnapImage.TabStop = false;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.lstSnapList);
            this.groupBox10.Controls.Add(this.loadSnapInfo);
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // lstSnapList
            // 
            this.lstSnapList.AutoArrange = false;
            this.lstSnapList.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lstSnapList, "lstSnapList");
            this.lstSnapList.FullRowSelect = true;
            this.lstSnapList.GridLines = true;
            this.lstSnapList.HideSelection = false;
            this.lstSnapList.MultiSelect = false;
            this.lstSnapList.Name = "lstSnapList";
            this.lstSnapList.UseCompatibleStateImageBehavior = false;
            this.lstSnapList.View = System.Windows.Forms.View.Details;
            this.lstSnapList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstSnapList_ItemSelectionChanged);
            this.lstSnapList.SelectedIndexChanged += new System.EventHandler(this.lstSnapList_SelectedIndexChanged);
            // 
            // loadSnapInfo
            // 
            this.loadSnapInfo.Active = false;
            this.loadSnapInfo.BackColor = System.Drawing.SystemColors.Window;
            this.loadSnapInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(39)))), ((int)(((byte)(175)))));
            resources.ApplyResources(this.loadSnapInfo, "loadSnapInfo");
            this.loadSnapInfo.InnerCircleRadius = 59;
            this.loadSnapInfo.Name = "loadSnapInfo";
            this.loadSnapInfo.NumberSpoke = 10;
            this.loadSnapInfo.OuterCircleRadius = 60;
            this.loadSnapInfo.RotationSpeed = 150;
            this.loadSnapInfo.SpokeThickness = 10;
            this.loadSnapInfo.TabStop = false;
            // 
            // tabPanel6
            // 
            this.tabPanel6.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel6.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel6.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel6.Caption = "";
            this.tabPanel6.Controls.Add(this.ribbonButton1);
            this.tabPanel6.Controls.Add(this.btnExportAllSnap);
            this.tabPanel6.Controls.Add(this.btnRefreshSnap);
            this.tabPanel6.Controls.Add(this.btnExportSnap);
            this.tabPanel6.Controls.Add(this.btnDeleteSnap);
            this.tabPanel6.Controls.Add(this.btnDeleteAllSnap);
            resources.ApplyResources(this.tabPanel6, "tabPanel6");
            this.tabPanel6.Name = "tabPanel6";
            this.tabPanel6.Opacity = ((byte)(255));
            this.tabPanel6.Speed = ((byte)(1));
            // 
            // ribbonButton1
            // 
            resources.ApplyResources(this.ribbonButton1, "ribbonButton1");
            this.ribbonButton1.BackColor = Color.Transparent;
            this.ribbonButton1.filename = null;
            this.ribbonButton1.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.ribbonButton1.FlatAppearance.BorderSize = 0;
            this.ribbonButton1.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.ribbonButton1.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.ribbonButton1.folder = null;
            this.ribbonButton1.Image = global::torlaRia.Properties.Resources.Rename;
            this.ribbonButton1.img = global::torlaRia.Properties.Resources.Rename;
            this.ribbonButton1.img_back = null;
            this.ribbonButton1.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.ribbonButton1.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.ribbonButton1.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.ribbonButton1.InfoComment = "";
            this.ribbonButton1.InfoImage = "";
            this.ribbonButton1.InfoTitle = "";
            this.ribbonButton1.Name = "ribbonButton1";
            this.ribbonButton1.UseVisualStyleBackColor = true;
            this.ribbonButton1.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // btnExportAllSnap
            // 
            this.btnExportAllSnap.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnExportAllSnap, "btnExportAllSnap");
            this.btnExportAllSnap.filename = null;
            this.btnExportAllSnap.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportAllSnap.FlatAppearance.BorderSize = 0;
            this.btnExportAllSnap.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportAllSnap.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportAllSnap.folder = null;
            this.btnExportAllSnap.img = ((System.Drawing.Image)(resources.GetObject("btnExportAllSnap.img")));
            this.btnExportAllSnap.img_back = null;
            this.btnExportAllSnap.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnExportAllSnap.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnExportAllSnap.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnExportAllSnap.InfoComment = "Watch the last and critical error logs";
            this.btnExportAllSnap.InfoImage = "";
            this.btnExportAllSnap.InfoTitle = "Log Window";
            this.btnExportAllSnap.Name = "btnExportAllSnap";
            this.btnExportAllSnap.UseVisualStyleBackColor = true;
            this.btnExportAllSnap.Click += new System.EventHandler(this.btnExportAllSnap_Click);
            // 
            // btnRefreshSnap
            // 
            this.btnRefreshSnap.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnRefreshSnap, "btnRefreshSnap");
            this.btnRefreshSnap.filename = null;
            this.btnRefreshSnap.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshSnap.FlatAppearance.BorderSize = 0;
            this.btnRefreshSnap.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshSnap.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnRefreshSnap.folder = null;
            this.btnRefreshSnap.img = ((System.Drawing.Image)(resources.GetObject("btnRefreshSnap.img")));
            this.btnRefreshSnap.img_back = null;
            this.btnRefreshSnap.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRefreshSnap.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRefreshSnap.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefreshSnap.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnRefreshSnap.InfoImage = "diagram.png";
            this.btnRefreshSnap.InfoTitle = "Set the main parameters";
            this.btnRefreshSnap.Name = "btnRefreshSnap";
            this.btnRefreshSnap.Tag = "";
            this.btnRefreshSnap.UseVisualStyleBackColor = true;
            this.btnRefreshSnap.Click += new System.EventHandler(this.btnRefreshSnap_Click);
            // 
            // btnExportSnap
            // 
            this.btnExportSnap.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnExportSnap, "btnExportSnap");
            this.btnExportSnap.filename = null;
            this.btnExportSnap.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportSnap.FlatAppearance.BorderSize = 0;
            this.btnExportSnap.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportSnap.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnExportSnap.folder = null;
            this.btnExportSnap.img = ((System.Drawing.Image)(resources.GetObject("btnExportSnap.img")));
            this.btnExportSnap.img_back = null;
            this.btnExportSnap.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnExportSnap.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnExportSnap.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnExportSnap.InfoComment = "Watch the last and critical error logs";
            this.btnExportSnap.InfoImage = "";
            this.btnExportSnap.InfoTitle = "Log Window";
            this.btnExportSnap.Name = "btnExportSnap";
            this.btnExportSnap.UseVisualStyleBackColor = true;
            this.btnExportSnap.Click += new System.EventHandler(this.btnExportSnap_Click);
            // 
            // btnDeleteSnap
            // 
            this.btnDeleteSnap.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDeleteSnap, "btnDeleteSnap");
            this.btnDeleteSnap.filename = null;
            this.btnDeleteSnap.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteSnap.FlatAppearance.BorderSize = 0;
            this.btnDeleteSnap.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteSnap.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteSnap.folder = null;
            this.btnDeleteSnap.img = ((System.Drawing.Image)(resources.GetObject("btnDeleteSnap.img")));
            this.btnDeleteSnap.img_back = null;
            this.btnDeleteSnap.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDeleteSnap.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDeleteSnap.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDeleteSnap.InfoComment = "Watch the last and critical error logs";
            this.btnDeleteSnap.InfoImage = "";
            this.btnDeleteSnap.InfoTitle = "Log Window";
            this.btnDeleteSnap.Name = "btnDeleteSnap";
            this.btnDeleteSnap.UseVisualStyleBackColor = true;
            this.btnDeleteSnap.Click += new System.EventHandler(this.btnDeleteSnap_Click);
            // 
            // btnDeleteAllSnap
            // 
            this.btnDeleteAllSnap.BackColor = Color.Transparent;
            resources.ApplyResources(this.btnDeleteAllSnap, "btnDeleteAllSnap");
            this.btnDeleteAllSnap.filename = null;
            this.btnDeleteAllSnap.FlatAppearance.BorderColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllSnap.FlatAppearance.BorderSize = 0;
            this.btnDeleteAllSnap.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllSnap.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 255, 255, 255);
            this.btnDeleteAllSnap.folder = null;
            this.btnDeleteAllSnap.img = ((System.Drawing.Image)(resources.GetObject("btnDeleteAllSnap.img")));
            this.btnDeleteAllSnap.img_back = null;
            this.btnDeleteAllSnap.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDeleteAllSnap.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDeleteAllSnap.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDeleteAllSnap.InfoComment = "Watch the last and critical error logs";
            this.btnDeleteAllSnap.InfoImage = "";
            this.btnDeleteAllSnap.InfoTitle = "Log Window";
            this.btnDeleteAllSnap.Name = "btnDeleteAllSnap";
            this.btnDeleteAllSnap.Tag = "";
            this.btnDeleteAllSnap.UseVisualStyleBackColor = true;
            this.btnDeleteAllSnap.Click += new System.EventHandler(this.btnDeleteAllSnap_Click);
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabTask,
            this.tabDataLogger,
            this.tabLeakTest,
            this.tabPSVTest,
            this.tabSnapShot});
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
            this.tabTask.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabTask.Name = "tabTask";
            this.tabTask.TabStripPage = this.tabStripPage3;
            this.tabTask.CheckedChanged += new System.EventHandler(this.TabChange);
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
            this.tabDataLogger.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabLeakTest
            // 
            resources.ApplyResources(this.tabLeakTest, "tabLeakTest");
            this.tabLeakTest.Checked = true;
            this.tabLeakTest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabLeakTest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabLeakTest.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabLeakTest.Name = "tabLeakTest";
            this.tabLeakTest.TabStripPage = this.tabStripPage2;
            this.tabLeakTest.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabPSVTest
            // 
            resources.ApplyResources(this.tabPSVTest, "tabPSVTest");
            this.tabPSVTest.Checked = true;
            this.tabPSVTest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabPSVTest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabPSVTest.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabPSVTest.Name = "tabPSVTest";
            this.tabPSVTest.TabStripPage = this.tabStripPage4;
            this.tabPSVTest.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // tabSnapShot
            // 
            resources.ApplyResources(this.tabSnapShot, "tabSnapShot");
            this.tabSnapShot.Checked = true;
            this.tabSnapShot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabSnapShot.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabSnapShot.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabSnapShot.Name = "tabSnapShot";
            this.tabSnapShot.TabStripPage = this.tabStripPage5;
            this.tabSnapShot.CheckedChanged += new System.EventHandler(this.TabChange);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspMsg,
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tspMsg
            // 
            this.tspMsg.Name = "tspMsg";
            resources.ApplyResources(this.tspMsg, "tspMsg");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // DPC2Instrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DPC2Instrument";
            this.ShowInTaskbar = false;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.LoggerData.ResumeLayout(false);
            this.LoggerImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogger)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.LeakData.ResumeLayout(false);
            this.LeakImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLeak)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
            this.splitContainer5.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabLogging.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
            this.splitContainer6.ResumeLayout(false);
            this.gbPSVTestList.ResumeLayout(false);
            this.gbPSVTestData.ResumeLayout(false);
            this.tabPSVTest1.ResumeLayout(false);
            this.tabPagePSVTestData.ResumeLayout(false);
            this.tabPanel1.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabPanel3.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tabPanel5.ResumeLayout(false);
            this.tabStripPage5.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSnap)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.tabPanel6.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView lstLoggingList;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.ListView lstLoggingData;
        private System.Windows.Forms.ListView lstSnapList;
        private System.Windows.Forms.ListView lstLeakList;
        private System.Windows.Forms.ListView lstLeakData;
        private System.Windows.Forms.ListView lstTaskList;
        private System.Windows.Forms.ListView lstTaskDataResult;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ListView lstTaskResultHeader;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.CheckBox cbUnSelectAll;
        private System.Windows.Forms.CheckBox cbSelectAll;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage LoggerData;
        private System.Windows.Forms.TabPage LoggerImage;
        private System.Windows.Forms.PictureBox picBoxLogger;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage LeakData;
        private System.Windows.Forms.TabPage LeakImage;
        private System.Windows.Forms.PictureBox picBoxLeak;
        private System.Windows.Forms.ImageList treeviewImageList;
        private System.Windows.Forms.TreeView tvTaskFolders;
        private iUSBDevice.LoadingCircle loadLoggerInfo;
        private iUSBDevice.LoadingCircle loadLeakInfo;
        private iUSBDevice.LoadingCircle loadTaskInfo;
        private iUSBDevice.LoadingCircle loadTaskData;
        private iUSBDevice.LoadingCircle loadingCircleTaskFolder;
        private iUSBDevice.LoadingCircle loadTaskResultHeader;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.PictureBox picBoxSnap;
        private iUSBDevice.LoadingCircle loadSnapImage;
        private iUSBDevice.LoadingCircle loadSnapInfo;
        private iUSBDevice.LoadingCircle loadLoggerPicture;
        private iUSBDevice.LoadingCircle loadLeakData;
        private iUSBDevice.LoadingCircle loadLeakPicture;
        private iUSBDevice.LoadingCircle loadLoggerData;
        private iUSBDevice.LoadingCircle loadSnapList;
        private iUSBDevice.LoadingCircle loadingCircleLeakImage;
        private iUSBDevice.LoadingCircle loadingCircleLogImage;
        private RibbonStyle.TabPanel tabPanel3;
        private RibbonStyle.TabPanel tabPanel5;
        private RibbonStyle.TabPanel tabPanel6;
        private RibbonStyle.RibbonButton btnDataloggerExportAll;
        private PagerControl pagerControl1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabPanel tabLogging;
        private RibbonStyle.RibbonButton btnExport;
        private RibbonStyle.RibbonButton btnDeleteAll;
        private RibbonStyle.RibbonButton btnDelete;
        private RibbonStyle.RibbonButton btnRefresh;
        private RibbonStyle.RibbonButton btnLeaktestExportAll;
        private RibbonStyle.RibbonButton btnRefreshLeak;
        private RibbonStyle.RibbonButton btnExportLeak;
        private RibbonStyle.RibbonButton btnDeleteLeak;
        private RibbonStyle.RibbonButton btnDeleteAllLeak;
        private RibbonStyle.RibbonButton btnTaskExportAll;
        private RibbonStyle.RibbonButton btnRefreshTask;
        private RibbonStyle.RibbonButton btnExportTask;
        private RibbonStyle.RibbonButton btnDeleteTask;
        private RibbonStyle.RibbonButton btnDeleteAllTask;
        private RibbonStyle.RibbonButton ribbonButton1;
        private RibbonStyle.RibbonButton btnExportAllSnap;
        private RibbonStyle.RibbonButton btnRefreshSnap;
        private RibbonStyle.RibbonButton btnExportSnap;
        private RibbonStyle.RibbonButton btnDeleteSnap;
        private RibbonStyle.RibbonButton btnDeleteAllSnap;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabStripPage tabStripPage2;
        private RibbonStyle.TabStripPage tabStripPage3;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage5;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        private RibbonStyle.Tab tabDataLogger;
        private RibbonStyle.Tab tabLeakTest;
        private RibbonStyle.Tab tabPSVTest;
        private RibbonStyle.Tab tabSnapShot;
        private System.Windows.Forms.GroupBox gbPSVTestList;
        private System.Windows.Forms.ListView lstPSVTestList;
        private iUSBDevice.LoadingCircle loadPSVTestInfo;
        private System.Windows.Forms.GroupBox gbPSVTestData;
        private System.Windows.Forms.TabControl tabPSVTest1;
        private System.Windows.Forms.TabPage tabPagePSVTestData;
        private System.Windows.Forms.ListView lstPSVTestData;
        private iUSBDevice.LoadingCircle loadPSVTestData;
        private RibbonStyle.RibbonButton btnRenamePSVTest;
        private RibbonStyle.RibbonButton btnExportAllPSVTest;
        private RibbonStyle.RibbonButton btnRefreshPSVTest;
        private RibbonStyle.RibbonButton btnExportPSVTest;
        private RibbonStyle.RibbonButton btnDelPSVTest;
        private RibbonStyle.RibbonButton btnDelAllPSVTest;
        private RibbonStyle.RibbonButton rbtnCustomNameD;
        private RibbonStyle.RibbonButton rbtnCustomNameL;
        private RibbonStyle.RibbonButton rbtnCustomNameT;
        private System.Windows.Forms.ToolStripProgressBar tspMsg;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.SplitContainer splitContainer6;
        private RibbonStyle.TabPanel tabPanel1;
    }
}
