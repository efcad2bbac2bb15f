namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class iPGC2Instrument
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(iPGC2Instrument));
            splitContainer3 = new System.Windows.Forms.SplitContainer();
            groupBox3 = new System.Windows.Forms.GroupBox();
            lstQuickTestInfo = new System.Windows.Forms.ListView();
            loadQuickTeskInfo = new iUSBDevice.LoadingCircle();
            groupBox4 = new System.Windows.Forms.GroupBox();
            tabControl3 = new System.Windows.Forms.TabControl();
            tabPage5 = new System.Windows.Forms.TabPage();
            lstQuickTestData = new System.Windows.Forms.ListView();
            loadQuickTeskData = new iUSBDevice.LoadingCircle();
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            groupBox7 = new System.Windows.Forms.GroupBox();
            lstLeakInfo = new System.Windows.Forms.ListView();
            loadLeakInfo = new iUSBDevice.LoadingCircle();
            groupBox8 = new System.Windows.Forms.GroupBox();
            tabControl2 = new System.Windows.Forms.TabControl();
            tabPage3 = new System.Windows.Forms.TabPage();
            lstLeakData = new System.Windows.Forms.ListView();
            colNo = new System.Windows.Forms.ColumnHeader();
            colDate = new System.Windows.Forms.ColumnHeader();
            colPressure = new System.Windows.Forms.ColumnHeader();
            colTemperature = new System.Windows.Forms.ColumnHeader();
            loadLeakData = new iUSBDevice.LoadingCircle();
            tabPage4 = new System.Windows.Forms.TabPage();
            picBoxLeak = new System.Windows.Forms.PictureBox();
            loadLeakPicture = new iUSBDevice.LoadingCircle();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            groupBox1 = new System.Windows.Forms.GroupBox();
            lstLoggerInfo = new System.Windows.Forms.ListView();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            refreshSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            loadLoggerInfo = new iUSBDevice.LoadingCircle();
            groupBox2 = new System.Windows.Forms.GroupBox();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            lstLoggerData = new System.Windows.Forms.ListView();
            loadLoggerData = new iUSBDevice.LoadingCircle();
            tabPage2 = new System.Windows.Forms.TabPage();
            label_ImageError = new System.Windows.Forms.Label();
            picBoxLogging = new System.Windows.Forms.PictureBox();
            loadLoggerPicture = new iUSBDevice.LoadingCircle();
            splitContainer4 = new System.Windows.Forms.SplitContainer();
            groupBox5 = new System.Windows.Forms.GroupBox();
            lstPSVInfo = new System.Windows.Forms.ListView();
            loadPSVInfo = new iUSBDevice.LoadingCircle();
            groupBox6 = new System.Windows.Forms.GroupBox();
            tabControl4 = new System.Windows.Forms.TabControl();
            tabPage6 = new System.Windows.Forms.TabPage();
            lstPSVData = new System.Windows.Forms.ListView();
            ColPSVNo = new System.Windows.Forms.ColumnHeader();
            ColPSVDateTime = new System.Windows.Forms.ColumnHeader();
            ColPSVPressure = new System.Windows.Forms.ColumnHeader();
            loadPSVData = new iUSBDevice.LoadingCircle();
            tabPage7 = new System.Windows.Forms.TabPage();
            picBoxPSV = new System.Windows.Forms.PictureBox();
            loadPSVPicture = new iUSBDevice.LoadingCircle();
            panel1 = new System.Windows.Forms.Panel();
            tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            tabStripPage5 = new RibbonStyle.TabStripPage();
            panel5 = new System.Windows.Forms.Panel();
            tabPanel6 = new RibbonStyle.TabPanel();
            btnExportAllPSV = new RibbonStyle.RibbonButton();
            btnRefreshPSV = new RibbonStyle.RibbonButton();
            btnExportPSV = new RibbonStyle.RibbonButton();
            btnDeletePSV = new RibbonStyle.RibbonButton();
            btnDeleteAllPSV = new RibbonStyle.RibbonButton();
            tabStripPage3 = new RibbonStyle.TabStripPage();
            panel4 = new System.Windows.Forms.Panel();
            tabPanel5 = new RibbonStyle.TabPanel();
            btnExportAllTask = new RibbonStyle.RibbonButton();
            btnRefreshTask = new RibbonStyle.RibbonButton();
            btnExportTask = new RibbonStyle.RibbonButton();
            btnDeleteTask = new RibbonStyle.RibbonButton();
            btnDeleteAllTask = new RibbonStyle.RibbonButton();
            tabStripPage2 = new RibbonStyle.TabStripPage();
            panel3 = new System.Windows.Forms.Panel();
            tabPanel3 = new RibbonStyle.TabPanel();
            btnExportAllLeak = new RibbonStyle.RibbonButton();
            btnRefreshLeak = new RibbonStyle.RibbonButton();
            btnExportLeak = new RibbonStyle.RibbonButton();
            btnDeleteLeak = new RibbonStyle.RibbonButton();
            btnDeleteAllLeak = new RibbonStyle.RibbonButton();
            tabStripPage1 = new RibbonStyle.TabStripPage();
            panel2 = new System.Windows.Forms.Panel();
            tabLogging = new RibbonStyle.TabPanel();
            btnExportAll = new RibbonStyle.RibbonButton();
            rbtnCustomName = new RibbonStyle.RibbonButton();
            btnExport = new RibbonStyle.RibbonButton();
            btnDeleteAll = new RibbonStyle.RibbonButton();
            btnDelete = new RibbonStyle.RibbonButton();
            btnRefresh = new RibbonStyle.RibbonButton();
            tabStripPage4 = new RibbonStyle.TabStripPage();
            tabPanel4 = new RibbonStyle.TabPanel();
            tabPanel1 = new RibbonStyle.TabPanel();
            tabPanel2 = new RibbonStyle.TabPanel();
            tabInstrument = new RibbonStyle.TabStrip();
            tabDataLogger = new RibbonStyle.Tab();
            tabLeakTest = new RibbonStyle.Tab();
            tabTask = new RibbonStyle.Tab();
            tabPSV = new RibbonStyle.Tab();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            tspMsg = new System.Windows.Forms.ToolStripProgressBar();
            tssLab = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(splitContainer3)).BeginInit();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            tabControl3.SuspendLayout();
            tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer2)).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox8.SuspendLayout();
            tabControl2.SuspendLayout();
            tabPage3.SuspendLayout();
            tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picBoxLeak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            groupBox1.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            groupBox2.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picBoxLogging)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainer4)).BeginInit();
            splitContainer4.Panel1.SuspendLayout();
            splitContainer4.Panel2.SuspendLayout();
            splitContainer4.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox6.SuspendLayout();
            tabControl4.SuspendLayout();
            tabPage6.SuspendLayout();
            tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picBoxPSV)).BeginInit();
            panel1.SuspendLayout();
            tabPageSwitcher1.SuspendLayout();
            tabStripPage5.SuspendLayout();
            panel5.SuspendLayout();
            tabPanel6.SuspendLayout();
            tabStripPage3.SuspendLayout();
            panel4.SuspendLayout();
            tabPanel5.SuspendLayout();
            tabStripPage2.SuspendLayout();
            panel3.SuspendLayout();
            tabPanel3.SuspendLayout();
            tabStripPage1.SuspendLayout();
            panel2.SuspendLayout();
            tabLogging.SuspendLayout();
            tabStripPage4.SuspendLayout();
            tabInstrument.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer3
            // 
            resources.ApplyResources(splitContainer3, "splitContainer3");
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Panel1.Controls.Add(groupBox3);
            splitContainer3.Panel2.Controls.Add(groupBox4);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(lstQuickTestInfo);
            groupBox3.Controls.Add(loadQuickTeskInfo);
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            // 
            // lstQuickTestInfo
            // 
            lstQuickTestInfo.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(lstQuickTestInfo, "lstQuickTestInfo");
            lstQuickTestInfo.FullRowSelect = true;
            lstQuickTestInfo.GridLines = true;
            lstQuickTestInfo.HideSelection = false;
            lstQuickTestInfo.MultiSelect = false;
            lstQuickTestInfo.Name = "lstQuickTestInfo";
            lstQuickTestInfo.UseCompatibleStateImageBehavior = false;
            lstQuickTestInfo.View = System.Windows.Forms.View.Details;
            lstQuickTestInfo.SelectedIndexChanged += lstQuickTestList_SelectedIndexChanged;
            // 
            // loadQuickTeskInfo
            // 
            loadQuickTeskInfo.Active = false;
            loadQuickTeskInfo.BackColor = System.Drawing.SystemColors.Window;
            loadQuickTeskInfo.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadQuickTeskInfo, "loadQuickTeskInfo");
            loadQuickTeskInfo.InnerCircleRadius = 59;
            loadQuickTeskInfo.Name = "loadQuickTeskInfo";
            loadQuickTeskInfo.NumberSpoke = 10;
            loadQuickTeskInfo.OuterCircleRadius = 60;
            loadQuickTeskInfo.RotationSpeed = 150;
            loadQuickTeskInfo.SpokeThickness = 10;
            loadQuickTeskInfo.TabStop = false;
            // 
            // groupBox4
            // 
            groupBox4.BackColor = System.Drawing.Color.Transparent;
            groupBox4.Controls.Add(tabControl3);
            resources.ApplyResources(groupBox4, "groupBox4");
            groupBox4.Name = "groupBox4";
            groupBox4.TabStop = false;
            // 
            // tabControl3
            // 
            tabControl3.Controls.Add(tabPage5);
            resources.ApplyResources(tabControl3, "tabControl3");
            tabControl3.Name = "tabControl3";
            tabControl3.SelectedIndex = 0;
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(lstQuickTestData);
            tabPage5.Controls.Add(loadQuickTeskData);
            resources.ApplyResources(tabPage5, "tabPage5");
            tabPage5.Name = "tabPage5";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // lstQuickTestData
            // 
            lstQuickTestData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(lstQuickTestData, "lstQuickTestData");
            lstQuickTestData.GridLines = true;
            lstQuickTestData.HideSelection = false;
            lstQuickTestData.MultiSelect = false;
            lstQuickTestData.Name = "lstQuickTestData";
            lstQuickTestData.UseCompatibleStateImageBehavior = false;
            lstQuickTestData.View = System.Windows.Forms.View.Details;
            // 
            // loadQuickTeskData
            // 
            loadQuickTeskData.Active = false;
            loadQuickTeskData.BackColor = System.Drawing.SystemColors.Window;
            loadQuickTeskData.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadQuickTeskData, "loadQuickTeskData");
            loadQuickTeskData.InnerCircleRadius = 59;
            loadQuickTeskData.Name = "loadQuickTeskData";
            loadQuickTeskData.NumberSpoke = 10;
            loadQuickTeskData.OuterCircleRadius = 60;
            loadQuickTeskData.RotationSpeed = 150;
            loadQuickTeskData.SpokeThickness = 10;
            loadQuickTeskData.TabStop = false;
            // 
            // splitContainer2
            // 
            resources.ApplyResources(splitContainer2, "splitContainer2");
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add(groupBox7);
            splitContainer2.Panel2.Controls.Add(groupBox8);
            // 
            // groupBox7
            // 
            groupBox7.Controls.Add(lstLeakInfo);
            groupBox7.Controls.Add(loadLeakInfo);
            resources.ApplyResources(groupBox7, "groupBox7");
            groupBox7.Name = "groupBox7";
            groupBox7.TabStop = false;
            // 
            // lstLeakInfo
            // 
            lstLeakInfo.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(lstLeakInfo, "lstLeakInfo");
            lstLeakInfo.FullRowSelect = true;
            lstLeakInfo.GridLines = true;
            lstLeakInfo.HideSelection = false;
            lstLeakInfo.MultiSelect = false;
            lstLeakInfo.Name = "lstLeakInfo";
            lstLeakInfo.UseCompatibleStateImageBehavior = false;
            lstLeakInfo.View = System.Windows.Forms.View.Details;
            lstLeakInfo.ColumnWidthChanging += lstLeakList_ColumnWidthChanging;
            lstLeakInfo.ItemSelectionChanged += lstLeakList_ItemSelectionChanged;
            lstLeakInfo.SelectedIndexChanged += lstLeakList_SelectedIndexChanged;
            // 
            // loadLeakInfo
            // 
            loadLeakInfo.Active = false;
            loadLeakInfo.BackColor = System.Drawing.SystemColors.Window;
            loadLeakInfo.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadLeakInfo, "loadLeakInfo");
            loadLeakInfo.InnerCircleRadius = 59;
            loadLeakInfo.Name = "loadLeakInfo";
            loadLeakInfo.NumberSpoke = 10;
            loadLeakInfo.OuterCircleRadius = 60;
            loadLeakInfo.RotationSpeed = 150;
            loadLeakInfo.SpokeThickness = 10;
            loadLeakInfo.TabStop = false;
            // 
            // groupBox8
            // 
            groupBox8.BackColor = System.Drawing.Color.Transparent;
            groupBox8.Controls.Add(tabControl2);
            resources.ApplyResources(groupBox8, "groupBox8");
            groupBox8.Name = "groupBox8";
            groupBox8.TabStop = false;
            // 
            // tabControl2
            // 
            tabControl2.Controls.Add(tabPage3);
            tabControl2.Controls.Add(tabPage4);
            resources.ApplyResources(tabControl2, "tabControl2");
            tabControl2.Name = "tabControl2";
            tabControl2.SelectedIndex = 0;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(lstLeakData);
            tabPage3.Controls.Add(loadLeakData);
            resources.ApplyResources(tabPage3, "tabPage3");
            tabPage3.Name = "tabPage3";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // lstLeakData
            // 
            lstLeakData.BackColor = System.Drawing.Color.White;
            lstLeakData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { colNo, colDate, colPressure, colTemperature });
            resources.ApplyResources(lstLeakData, "lstLeakData");
            lstLeakData.GridLines = true;
            lstLeakData.HideSelection = false;
            lstLeakData.MultiSelect = false;
            lstLeakData.Name = "lstLeakData";
            lstLeakData.UseCompatibleStateImageBehavior = false;
            lstLeakData.View = System.Windows.Forms.View.Details;
            // 
            // colNo
            // 
            resources.ApplyResources(colNo, "colNo");
            // 
            // colDate
            // 
            resources.ApplyResources(colDate, "colDate");
            // 
            // colPressure
            // 
            resources.ApplyResources(colPressure, "colPressure");
            // 
            // colTemperature
            // 
            resources.ApplyResources(colTemperature, "colTemperature");
            // 
            // loadLeakData
            // 
            loadLeakData.Active = false;
            loadLeakData.BackColor = System.Drawing.SystemColors.Window;
            loadLeakData.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadLeakData, "loadLeakData");
            loadLeakData.InnerCircleRadius = 59;
            loadLeakData.Name = "loadLeakData";
            loadLeakData.NumberSpoke = 10;
            loadLeakData.OuterCircleRadius = 60;
            loadLeakData.RotationSpeed = 150;
            loadLeakData.SpokeThickness = 10;
            loadLeakData.TabStop = false;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(picBoxLeak);
            tabPage4.Controls.Add(loadLeakPicture);
            resources.ApplyResources(tabPage4, "tabPage4");
            tabPage4.Name = "tabPage4";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // picBoxLeak
            // 
            picBoxLeak.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(picBoxLeak, "picBoxLeak");
            picBoxLeak.Name = "picBoxLeak";
            picBoxLeak.TabStop = false;
            // 
            // loadLeakPicture
            // 
            loadLeakPicture.Active = false;
            loadLeakPicture.BackColor = System.Drawing.SystemColors.Window;
            loadLeakPicture.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadLeakPicture, "loadLeakPicture");
            loadLeakPicture.InnerCircleRadius = 59;
            loadLeakPicture.Name = "loadLeakPicture";
            loadLeakPicture.NumberSpoke = 10;
            loadLeakPicture.OuterCircleRadius = 60;
            loadLeakPicture.RotationSpeed = 150;
            loadLeakPicture.SpokeThickness = 10;
            loadLeakPicture.TabStop = false;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(groupBox1);
            splitContainer1.Panel2.Controls.Add(groupBox2);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(lstLoggerInfo);
            groupBox1.Controls.Add(loadLoggerInfo);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // lstLoggerInfo
            // 
            lstLoggerInfo.BackColor = System.Drawing.Color.White;
            lstLoggerInfo.ContextMenuStrip = contextMenuStrip1;
            resources.ApplyResources(lstLoggerInfo, "lstLoggerInfo");
            lstLoggerInfo.FullRowSelect = true;
            lstLoggerInfo.GridLines = true;
            lstLoggerInfo.HideSelection = false;
            lstLoggerInfo.Name = "lstLoggerInfo";
            lstLoggerInfo.UseCompatibleStateImageBehavior = false;
            lstLoggerInfo.View = System.Windows.Forms.View.Details;
            lstLoggerInfo.ColumnWidthChanging += lstLoggingList_ColumnWidthChanging;
            lstLoggerInfo.ItemSelectionChanged += lstLoggingList_ItemSelectionChanged;
            lstLoggerInfo.SelectedIndexChanged += lstLoggingList_SelectedIndexChanged;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { refreshSelectToolStripMenuItem, toolStripSeparator1 });
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            // 
            // refreshSelectToolStripMenuItem
            // 
            refreshSelectToolStripMenuItem.Name = "refreshSelectToolStripMenuItem";
            resources.ApplyResources(refreshSelectToolStripMenuItem, "refreshSelectToolStripMenuItem");
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // loadLoggerInfo
            // 
            loadLoggerInfo.Active = false;
            loadLoggerInfo.BackColor = System.Drawing.SystemColors.Window;
            loadLoggerInfo.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadLoggerInfo, "loadLoggerInfo");
            loadLoggerInfo.InnerCircleRadius = 59;
            loadLoggerInfo.Name = "loadLoggerInfo";
            loadLoggerInfo.NumberSpoke = 10;
            loadLoggerInfo.OuterCircleRadius = 60;
            loadLoggerInfo.RotationSpeed = 150;
            loadLoggerInfo.SpokeThickness = 10;
            loadLoggerInfo.TabStop = false;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(tabControl1);
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(lstLoggerData);
            tabPage1.Controls.Add(loadLoggerData);
            resources.ApplyResources(tabPage1, "tabPage1");
            tabPage1.Name = "tabPage1";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // lstLoggerData
            // 
            lstLoggerData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(lstLoggerData, "lstLoggerData");
            lstLoggerData.GridLines = true;
            lstLoggerData.HideSelection = false;
            lstLoggerData.Name = "lstLoggerData";
            lstLoggerData.UseCompatibleStateImageBehavior = false;
            lstLoggerData.View = System.Windows.Forms.View.Details;
            lstLoggerData.ColumnWidthChanging += lstLoggingFile_ColumnWidthChanging;
            // 
            // loadLoggerData
            // 
            loadLoggerData.Active = false;
            loadLoggerData.BackColor = System.Drawing.SystemColors.Window;
            loadLoggerData.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadLoggerData, "loadLoggerData");
            loadLoggerData.InnerCircleRadius = 59;
            loadLoggerData.Name = "loadLoggerData";
            loadLoggerData.NumberSpoke = 10;
            loadLoggerData.OuterCircleRadius = 60;
            loadLoggerData.RotationSpeed = 150;
            loadLoggerData.SpokeThickness = 10;
            loadLoggerData.TabStop = false;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(label_ImageError);
            tabPage2.Controls.Add(picBoxLogging);
            tabPage2.Controls.Add(loadLoggerPicture);
            resources.ApplyResources(tabPage2, "tabPage2");
            tabPage2.Name = "tabPage2";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // label_ImageError
            // 
            resources.ApplyResources(label_ImageError, "label_ImageError");
            label_ImageError.ForeColor = System.Drawing.SystemColors.ControlDark;
            label_ImageError.Name = "label_ImageError";
            // 
            // picBoxLogging
            // 
            picBoxLogging.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            picBoxLogging.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(picBoxLogging, "picBoxLogging");
            picBoxLogging.Name = "picBoxLogging";
            picBoxLogging.TabStop = false;
            // 
            // loadLoggerPicture
            // 
            loadLoggerPicture.Active = false;
            loadLoggerPicture.BackColor = System.Drawing.SystemColors.Window;
            loadLoggerPicture.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadLoggerPicture, "loadLoggerPicture");
            loadLoggerPicture.InnerCircleRadius = 59;
            loadLoggerPicture.Name = "loadLoggerPicture";
            loadLoggerPicture.NumberSpoke = 10;
            loadLoggerPicture.OuterCircleRadius = 60;
            loadLoggerPicture.RotationSpeed = 150;
            loadLoggerPicture.SpokeThickness = 10;
            loadLoggerPicture.TabStop = false;
            // 
            // splitContainer4
            // 
            resources.ApplyResources(splitContainer4, "splitContainer4");
            splitContainer4.Name = "splitContainer4";
            splitContainer4.Panel1.Controls.Add(groupBox5);
            splitContainer4.Panel2.Controls.Add(groupBox6);
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(lstPSVInfo);
            groupBox5.Controls.Add(loadPSVInfo);
            resources.ApplyResources(groupBox5, "groupBox5");
            groupBox5.Name = "groupBox5";
            groupBox5.TabStop = false;
            // 
            // lstPSVInfo
            // 
            lstPSVInfo.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(lstPSVInfo, "lstPSVInfo");
            lstPSVInfo.FullRowSelect = true;
            lstPSVInfo.GridLines = true;
            lstPSVInfo.HideSelection = false;
            lstPSVInfo.MultiSelect = false;
            lstPSVInfo.Name = "lstPSVInfo";
            lstPSVInfo.UseCompatibleStateImageBehavior = false;
            lstPSVInfo.View = System.Windows.Forms.View.Details;
            lstPSVInfo.SelectedIndexChanged += lstPSVInfo_SelectedIndexChanged;
            // 
            // loadPSVInfo
            // 
            loadPSVInfo.Active = false;
            loadPSVInfo.BackColor = System.Drawing.SystemColors.Window;
            loadPSVInfo.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadPSVInfo, "loadPSVInfo");
            loadPSVInfo.InnerCircleRadius = 59;
            loadPSVInfo.Name = "loadPSVInfo";
            loadPSVInfo.NumberSpoke = 10;
            loadPSVInfo.OuterCircleRadius = 60;
            loadPSVInfo.RotationSpeed = 150;
            loadPSVInfo.SpokeThickness = 10;
            loadPSVInfo.TabStop = false;
            // 
            // groupBox6
            // 
            groupBox6.BackColor = System.Drawing.Color.Transparent;
            groupBox6.Controls.Add(tabControl4);
            resources.ApplyResources(groupBox6, "groupBox6");
            groupBox6.Name = "groupBox6";
            groupBox6.TabStop = false;
            // 
            // tabControl4
            // 
            tabControl4.Controls.Add(tabPage6);
            tabControl4.Controls.Add(tabPage7);
            resources.ApplyResources(tabControl4, "tabControl4");
            tabControl4.Name = "tabControl4";
            tabControl4.SelectedIndex = 0;
            // 
            // tabPage6
            // 
            tabPage6.Controls.Add(lstPSVData);
            tabPage6.Controls.Add(loadPSVData);
            resources.ApplyResources(tabPage6, "tabPage6");
            tabPage6.Name = "tabPage6";
            tabPage6.UseVisualStyleBackColor = true;
            // 
            // lstPSVData
            // 
            lstPSVData.BackColor = System.Drawing.Color.White;
            lstPSVData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { ColPSVNo, ColPSVDateTime, ColPSVPressure });
            resources.ApplyResources(lstPSVData, "lstPSVData");
            lstPSVData.GridLines = true;
            lstPSVData.HideSelection = false;
            lstPSVData.MultiSelect = false;
            lstPSVData.Name = "lstPSVData";
            lstPSVData.UseCompatibleStateImageBehavior = false;
            lstPSVData.View = System.Windows.Forms.View.Details;
            // 
            // ColPSVNo
            // 
            resources.ApplyResources(ColPSVNo, "ColPSVNo");
            // 
            // ColPSVDateTime
            // 
            resources.ApplyResources(ColPSVDateTime, "ColPSVDateTime");
            // 
            // ColPSVPressure
            // 
            resources.ApplyResources(ColPSVPressure, "ColPSVPressure");
            // 
            // loadPSVData
            // 
            loadPSVData.Active = false;
            loadPSVData.BackColor = System.Drawing.SystemColors.Window;
            loadPSVData.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadPSVData, "loadPSVData");
            loadPSVData.InnerCircleRadius = 59;
            loadPSVData.Name = "loadPSVData";
            loadPSVData.NumberSpoke = 10;
            loadPSVData.OuterCircleRadius = 60;
            loadPSVData.RotationSpeed = 150;
            loadPSVData.SpokeThickness = 10;
            loadPSVData.TabStop = false;
            // 
            // tabPage7
            // 
            tabPage7.Controls.Add(picBoxPSV);
            tabPage7.Controls.Add(loadPSVPicture);
            resources.ApplyResources(tabPage7, "tabPage7");
            tabPage7.Name = "tabPage7";
            tabPage7.UseVisualStyleBackColor = true;
            // 
            // picBoxPSV
            // 
            picBoxPSV.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(picBoxPSV, "picBoxPSV");
            picBoxPSV.Name = "picBoxPSV";
            picBoxPSV.TabStop = false;
            // 
            // loadPSVPicture
            // 
            loadPSVPicture.Active = false;
            loadPSVPicture.BackColor = System.Drawing.SystemColors.Window;
            loadPSVPicture.Color = System.Drawing.Color.FromArgb(5, 39, 175);
            resources.ApplyResources(loadPSVPicture, "loadPSVPicture");
            loadPSVPicture.InnerCircleRadius = 59;
            loadPSVPicture.Name = "loadPSVPicture";
            loadPSVPicture.NumberSpoke = 10;
            loadPSVPicture.OuterCircleRadius = 60;
            loadPSVPicture.RotationSpeed = 150;
            loadPSVPicture.SpokeThickness = 10;
            loadPSVPicture.TabStop = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(tabPageSwitcher1);
            panel1.Controls.Add(tabInstrument);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            tabPageSwitcher1.Controls.Add(tabStripPage5);
            tabPageSwitcher1.Controls.Add(tabStripPage3);
            tabPageSwitcher1.Controls.Add(tabStripPage2);
            tabPageSwitcher1.Controls.Add(tabStripPage1);
            tabPageSwitcher1.Controls.Add(tabStripPage4);
            resources.ApplyResources(tabPageSwitcher1, "tabPageSwitcher1");
            tabPageSwitcher1.Name = "tabPageSwitcher1";
            tabPageSwitcher1.SelectedTabStripPage = tabStripPage5;
            tabPageSwitcher1.TabStrip = tabInstrument;
            // 
            // tabStripPage5
            // 
            tabStripPage5.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage5.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage5.Caption = "";
            tabStripPage5.Controls.Add(panel5);
            tabStripPage5.Controls.Add(tabPanel6);
            resources.ApplyResources(tabStripPage5, "tabStripPage5");
            tabStripPage5.Name = "tabStripPage5";
            tabStripPage5.Opacity = 255;
            tabStripPage5.Speed = 8;
            // 
            // panel5
            // 
            resources.ApplyResources(panel5, "panel5");
            panel5.BackColor = System.Drawing.Color.White;
            panel5.Controls.Add(splitContainer4);
            panel5.Name = "panel5";
            // 
            // tabPanel6
            // 
            tabPanel6.BackColor = System.Drawing.Color.Transparent;
            tabPanel6.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel6.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel6.Caption = "";
            tabPanel6.Controls.Add(btnExportAllPSV);
            tabPanel6.Controls.Add(btnRefreshPSV);
            tabPanel6.Controls.Add(btnExportPSV);
            tabPanel6.Controls.Add(btnDeletePSV);
            tabPanel6.Controls.Add(btnDeleteAllPSV);
            resources.ApplyResources(tabPanel6, "tabPanel6");
            tabPanel6.Name = "tabPanel6";
            tabPanel6.Opacity = 255;
            tabPanel6.Speed = 1;
            // 
            // btnExportAllPSV
            // 
            btnExportAllPSV.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExportAllPSV, "btnExportAllPSV");
            btnExportAllPSV.filename = null;
            btnExportAllPSV.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllPSV.FlatAppearance.BorderSize = 0;
            btnExportAllPSV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllPSV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllPSV.folder = null;
            btnExportAllPSV.img = (System.Drawing.Image)resources.GetObject("btnExportAllPSV.img");
            btnExportAllPSV.img_back = null;
            btnExportAllPSV.img_click = Properties.Resources.B_click1;
            btnExportAllPSV.img_on = Properties.Resources.B_on1;
            btnExportAllPSV.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExportAllPSV.InfoComment = "Watch the last and critical error logs";
            btnExportAllPSV.InfoImage = "";
            btnExportAllPSV.InfoTitle = "Log Window";
            btnExportAllPSV.Name = "btnExportAllPSV";
            btnExportAllPSV.UseVisualStyleBackColor = true;
            btnExportAllPSV.Click += btnExportAllPSV_Click;
            // 
            // btnRefreshPSV
            // 
            btnRefreshPSV.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnRefreshPSV, "btnRefreshPSV");
            btnRefreshPSV.filename = null;
            btnRefreshPSV.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshPSV.FlatAppearance.BorderSize = 0;
            btnRefreshPSV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshPSV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshPSV.folder = null;
            btnRefreshPSV.img = (System.Drawing.Image)resources.GetObject("btnRefreshPSV.img");
            btnRefreshPSV.img_back = null;
            btnRefreshPSV.img_click = Properties.Resources.B_click1;
            btnRefreshPSV.img_on = Properties.Resources.B_on1;
            btnRefreshPSV.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnRefreshPSV.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            btnRefreshPSV.InfoImage = "diagram.png";
            btnRefreshPSV.InfoTitle = "Set the main parameters";
            btnRefreshPSV.Name = "btnRefreshPSV";
            btnRefreshPSV.Tag = "";
            btnRefreshPSV.UseVisualStyleBackColor = true;
            btnRefreshPSV.Click += btnRefreshPSV_Click;
            // 
            // btnExportPSV
            // 
            btnExportPSV.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExportPSV, "btnExportPSV");
            btnExportPSV.filename = null;
            btnExportPSV.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportPSV.FlatAppearance.BorderSize = 0;
            btnExportPSV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportPSV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportPSV.folder = null;
            btnExportPSV.img = (System.Drawing.Image)resources.GetObject("btnExportPSV.img");
            btnExportPSV.img_back = null;
            btnExportPSV.img_click = Properties.Resources.B_click1;
            btnExportPSV.img_on = Properties.Resources.B_on1;
            btnExportPSV.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExportPSV.InfoComment = "Watch the last and critical error logs";
            btnExportPSV.InfoImage = "";
            btnExportPSV.InfoTitle = "Log Window";
            btnExportPSV.Name = "btnExportPSV";
            btnExportPSV.UseVisualStyleBackColor = true;
            btnExportPSV.Click += btnExportPSV_Click;
            // 
            // btnDeletePSV
            // 
            btnDeletePSV.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDeletePSV, "btnDeletePSV");
            btnDeletePSV.filename = null;
            btnDeletePSV.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeletePSV.FlatAppearance.BorderSize = 0;
            btnDeletePSV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeletePSV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeletePSV.folder = null;
            btnDeletePSV.img = (System.Drawing.Image)resources.GetObject("btnDeletePSV.img");
            btnDeletePSV.img_back = null;
            btnDeletePSV.img_click = Properties.Resources.B_click1;
            btnDeletePSV.img_on = Properties.Resources.B_on1;
            btnDeletePSV.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDeletePSV.InfoComment = "Watch the last and critical error logs";
            btnDeletePSV.InfoImage = "";
            btnDeletePSV.InfoTitle = "Log Window";
            btnDeletePSV.Name = "btnDeletePSV";
            btnDeletePSV.UseVisualStyleBackColor = true;
            btnDeletePSV.Click += btnDeletePSV_Click;
            // 
            // btnDeleteAllPSV
            // 
            btnDeleteAllPSV.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDeleteAllPSV, "btnDeleteAllPSV");
            btnDeleteAllPSV.filename = null;
            btnDeleteAllPSV.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllPSV.FlatAppearance.BorderSize = 0;
            btnDeleteAllPSV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllPSV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllPSV.folder = null;
            btnDeleteAllPSV.img = (System.Drawing.Image)resources.GetObject("btnDeleteAllPSV.img");
            btnDeleteAllPSV.img_back = null;
            btnDeleteAllPSV.img_click = Properties.Resources.B_click1;
            btnDeleteAllPSV.img_on = Properties.Resources.B_on1;
            btnDeleteAllPSV.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDeleteAllPSV.InfoComment = "Watch the last and critical error logs";
            btnDeleteAllPSV.InfoImage = "";
            btnDeleteAllPSV.InfoTitle = "Log Window";
            btnDeleteAllPSV.Name = "btnDeleteAllPSV";
            btnDeleteAllPSV.Tag = "";
            btnDeleteAllPSV.UseVisualStyleBackColor = true;
            btnDeleteAllPSV.Click += btnDeleteAllPSV_Click;
            // 
            // tabStripPage3
            // 
            tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage3.Caption = "";
            tabStripPage3.Controls.Add(panel4);
            tabStripPage3.Controls.Add(tabPanel5);
            resources.ApplyResources(tabStripPage3, "tabStripPage3");
            tabStripPage3.Name = "tabStripPage3";
            tabStripPage3.Opacity = 255;
            tabStripPage3.Speed = 8;
            // 
            // panel4
            // 
            resources.ApplyResources(panel4, "panel4");
            panel4.BackColor = System.Drawing.Color.White;
            panel4.Controls.Add(splitContainer3);
            panel4.Name = "panel4";
            // 
            // tabPanel5
            // 
            tabPanel5.BackColor = System.Drawing.Color.Transparent;
            tabPanel5.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel5.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel5.Caption = "";
            tabPanel5.Controls.Add(btnExportAllTask);
            tabPanel5.Controls.Add(btnRefreshTask);
            tabPanel5.Controls.Add(btnExportTask);
            tabPanel5.Controls.Add(btnDeleteTask);
            tabPanel5.Controls.Add(btnDeleteAllTask);
            resources.ApplyResources(tabPanel5, "tabPanel5");
            tabPanel5.Name = "tabPanel5";
            tabPanel5.Opacity = 255;
            tabPanel5.Speed = 1;
            // 
            // btnExportAllTask
            // 
            btnExportAllTask.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExportAllTask, "btnExportAllTask");
            btnExportAllTask.filename = null;
            btnExportAllTask.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllTask.FlatAppearance.BorderSize = 0;
            btnExportAllTask.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllTask.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllTask.folder = null;
            btnExportAllTask.img = (System.Drawing.Image)resources.GetObject("btnExportAllTask.img");
            btnExportAllTask.img_back = null;
            btnExportAllTask.img_click = Properties.Resources.B_click1;
            btnExportAllTask.img_on = Properties.Resources.B_on1;
            btnExportAllTask.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExportAllTask.InfoComment = "Watch the last and critical error logs";
            btnExportAllTask.InfoImage = "";
            btnExportAllTask.InfoTitle = "Log Window";
            btnExportAllTask.Name = "btnExportAllTask";
            btnExportAllTask.UseVisualStyleBackColor = true;
            btnExportAllTask.Click += btnExportAllTask_Click;
            // 
            // btnRefreshTask
            // 
            btnRefreshTask.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnRefreshTask, "btnRefreshTask");
            btnRefreshTask.filename = null;
            btnRefreshTask.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshTask.FlatAppearance.BorderSize = 0;
            btnRefreshTask.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshTask.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshTask.folder = null;
            btnRefreshTask.img = (System.Drawing.Image)resources.GetObject("btnRefreshTask.img");
            btnRefreshTask.img_back = null;
            btnRefreshTask.img_click = Properties.Resources.B_click1;
            btnRefreshTask.img_on = Properties.Resources.B_on1;
            btnRefreshTask.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnRefreshTask.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            btnRefreshTask.InfoImage = "diagram.png";
            btnRefreshTask.InfoTitle = "Set the main parameters";
            btnRefreshTask.Name = "btnRefreshTask";
            btnRefreshTask.Tag = "";
            btnRefreshTask.UseVisualStyleBackColor = true;
            btnRefreshTask.Click += btnRefreshTask_Click;
            // 
            // btnExportTask
            // 
            btnExportTask.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExportTask, "btnExportTask");
            btnExportTask.filename = null;
            btnExportTask.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportTask.FlatAppearance.BorderSize = 0;
            btnExportTask.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportTask.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportTask.folder = null;
            btnExportTask.img = (System.Drawing.Image)resources.GetObject("btnExportTask.img");
            btnExportTask.img_back = null;
            btnExportTask.img_click = Properties.Resources.B_click1;
            btnExportTask.img_on = Properties.Resources.B_on1;
            btnExportTask.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExportTask.InfoComment = "Watch the last and critical error logs";
            btnExportTask.InfoImage = "";
            btnExportTask.InfoTitle = "Log Window";
            btnExportTask.Name = "btnExportTask";
            btnExportTask.UseVisualStyleBackColor = true;
            btnExportTask.Click += btnExportTask_Click;
            // 
            // btnDeleteTask
            // 
            btnDeleteTask.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDeleteTask, "btnDeleteTask");
            btnDeleteTask.filename = null;
            btnDeleteTask.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteTask.FlatAppearance.BorderSize = 0;
            btnDeleteTask.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteTask.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteTask.folder = null;
            btnDeleteTask.img = (System.Drawing.Image)resources.GetObject("btnDeleteTask.img");
            btnDeleteTask.img_back = null;
            btnDeleteTask.img_click = Properties.Resources.B_click1;
            btnDeleteTask.img_on = Properties.Resources.B_on1;
            btnDeleteTask.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDeleteTask.InfoComment = "Watch the last and critical error logs";
            btnDeleteTask.InfoImage = "";
            btnDeleteTask.InfoTitle = "Log Window";
            btnDeleteTask.Name = "btnDeleteTask";
            btnDeleteTask.UseVisualStyleBackColor = true;
            btnDeleteTask.Click += btnDeleteTask_Click;
            // 
            // btnDeleteAllTask
            // 
            btnDeleteAllTask.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDeleteAllTask, "btnDeleteAllTask");
            btnDeleteAllTask.filename = null;
            btnDeleteAllTask.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllTask.FlatAppearance.BorderSize = 0;
            btnDeleteAllTask.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllTask.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllTask.folder = null;
            btnDeleteAllTask.img = (System.Drawing.Image)resources.GetObject("btnDeleteAllTask.img");
            btnDeleteAllTask.img_back = null;
            btnDeleteAllTask.img_click = Properties.Resources.B_click1;
            btnDeleteAllTask.img_on = Properties.Resources.B_on1;
            btnDeleteAllTask.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDeleteAllTask.InfoComment = "Watch the last and critical error logs";
            btnDeleteAllTask.InfoImage = "";
            btnDeleteAllTask.InfoTitle = "Log Window";
            btnDeleteAllTask.Name = "btnDeleteAllTask";
            btnDeleteAllTask.Tag = "";
            btnDeleteAllTask.UseVisualStyleBackColor = true;
            btnDeleteAllTask.Click += btnDeleteAllTask_Click;
            // 
            // tabStripPage2
            // 
            tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage2.Caption = "";
            tabStripPage2.Controls.Add(panel3);
            tabStripPage2.Controls.Add(tabPanel3);
            resources.ApplyResources(tabStripPage2, "tabStripPage2");
            tabStripPage2.Name = "tabStripPage2";
            tabStripPage2.Opacity = 255;
            tabStripPage2.Speed = 8;
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.BackColor = System.Drawing.Color.White;
            panel3.Controls.Add(splitContainer2);
            panel3.Name = "panel3";
            // 
            // tabPanel3
            // 
            tabPanel3.BackColor = System.Drawing.Color.Transparent;
            tabPanel3.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel3.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel3.Caption = "";
            tabPanel3.Controls.Add(btnExportAllLeak);
            tabPanel3.Controls.Add(btnRefreshLeak);
            tabPanel3.Controls.Add(btnExportLeak);
            tabPanel3.Controls.Add(btnDeleteLeak);
            tabPanel3.Controls.Add(btnDeleteAllLeak);
            resources.ApplyResources(tabPanel3, "tabPanel3");
            tabPanel3.Name = "tabPanel3";
            tabPanel3.Opacity = 255;
            tabPanel3.Speed = 1;
            // 
            // btnExportAllLeak
            // 
            btnExportAllLeak.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExportAllLeak, "btnExportAllLeak");
            btnExportAllLeak.filename = null;
            btnExportAllLeak.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllLeak.FlatAppearance.BorderSize = 0;
            btnExportAllLeak.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllLeak.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAllLeak.folder = null;
            btnExportAllLeak.img = (System.Drawing.Image)resources.GetObject("btnExportAllLeak.img");
            btnExportAllLeak.img_back = null;
            btnExportAllLeak.img_click = Properties.Resources.B_click1;
            btnExportAllLeak.img_on = Properties.Resources.B_on1;
            btnExportAllLeak.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExportAllLeak.InfoComment = "Watch the last and critical error logs";
            btnExportAllLeak.InfoImage = "";
            btnExportAllLeak.InfoTitle = "Log Window";
            btnExportAllLeak.Name = "btnExportAllLeak";
            btnExportAllLeak.UseVisualStyleBackColor = true;
            btnExportAllLeak.Click += btnExporAlltLeak_Click;
            // 
            // btnRefreshLeak
            // 
            btnRefreshLeak.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnRefreshLeak, "btnRefreshLeak");
            btnRefreshLeak.filename = null;
            btnRefreshLeak.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshLeak.FlatAppearance.BorderSize = 0;
            btnRefreshLeak.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshLeak.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefreshLeak.folder = null;
            btnRefreshLeak.img = (System.Drawing.Image)resources.GetObject("btnRefreshLeak.img");
            btnRefreshLeak.img_back = null;
            btnRefreshLeak.img_click = Properties.Resources.B_click1;
            btnRefreshLeak.img_on = Properties.Resources.B_on1;
            btnRefreshLeak.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnRefreshLeak.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            btnRefreshLeak.InfoImage = "diagram.png";
            btnRefreshLeak.InfoTitle = "Set the main parameters";
            btnRefreshLeak.Name = "btnRefreshLeak";
            btnRefreshLeak.Tag = "";
            btnRefreshLeak.UseVisualStyleBackColor = true;
            btnRefreshLeak.Click += btnRefreshLeak_Click;
            // 
            // btnExportLeak
            // 
            btnExportLeak.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExportLeak, "btnExportLeak");
            btnExportLeak.filename = null;
            btnExportLeak.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportLeak.FlatAppearance.BorderSize = 0;
            btnExportLeak.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportLeak.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportLeak.folder = null;
            btnExportLeak.img = (System.Drawing.Image)resources.GetObject("btnExportLeak.img");
            btnExportLeak.img_back = null;
            btnExportLeak.img_click = Properties.Resources.B_click1;
            btnExportLeak.img_on = Properties.Resources.B_on1;
            btnExportLeak.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExportLeak.InfoComment = "Watch the last and critical error logs";
            btnExportLeak.InfoImage = "";
            btnExportLeak.InfoTitle = "Log Window";
            btnExportLeak.Name = "btnExportLeak";
            btnExportLeak.UseVisualStyleBackColor = true;
            btnExportLeak.Click += btnExportLeak_Click;
            // 
            // btnDeleteLeak
            // 
            btnDeleteLeak.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDeleteLeak, "btnDeleteLeak");
            btnDeleteLeak.filename = null;
            btnDeleteLeak.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteLeak.FlatAppearance.BorderSize = 0;
            btnDeleteLeak.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteLeak.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteLeak.folder = null;
            btnDeleteLeak.img = (System.Drawing.Image)resources.GetObject("btnDeleteLeak.img");
            btnDeleteLeak.img_back = null;
            btnDeleteLeak.img_click = Properties.Resources.B_click1;
            btnDeleteLeak.img_on = Properties.Resources.B_on1;
            btnDeleteLeak.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDeleteLeak.InfoComment = "Watch the last and critical error logs";
            btnDeleteLeak.InfoImage = "";
            btnDeleteLeak.InfoTitle = "Log Window";
            btnDeleteLeak.Name = "btnDeleteLeak";
            btnDeleteLeak.UseVisualStyleBackColor = true;
            btnDeleteLeak.Click += btnDeleteLeak_Click;
            // 
            // btnDeleteAllLeak
            // 
            btnDeleteAllLeak.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDeleteAllLeak, "btnDeleteAllLeak");
            btnDeleteAllLeak.filename = null;
            btnDeleteAllLeak.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllLeak.FlatAppearance.BorderSize = 0;
            btnDeleteAllLeak.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllLeak.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAllLeak.folder = null;
            btnDeleteAllLeak.img = (System.Drawing.Image)resources.GetObject("btnDeleteAllLeak.img");
            btnDeleteAllLeak.img_back = null;
            btnDeleteAllLeak.img_click = Properties.Resources.B_click1;
            btnDeleteAllLeak.img_on = Properties.Resources.B_on1;
            btnDeleteAllLeak.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDeleteAllLeak.InfoComment = "Watch the last and critical error logs";
            btnDeleteAllLeak.InfoImage = "";
            btnDeleteAllLeak.InfoTitle = "Log Window";
            btnDeleteAllLeak.Name = "btnDeleteAllLeak";
            btnDeleteAllLeak.Tag = "";
            btnDeleteAllLeak.UseVisualStyleBackColor = true;
            btnDeleteAllLeak.Click += btnDeleteAllLeak_Click;
            // 
            // tabStripPage1
            // 
            tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage1.Caption = "";
            tabStripPage1.Controls.Add(panel2);
            tabStripPage1.Controls.Add(tabLogging);
            resources.ApplyResources(tabStripPage1, "tabStripPage1");
            tabStripPage1.Name = "tabStripPage1";
            tabStripPage1.Opacity = 255;
            tabStripPage1.Speed = 8;
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.BackColor = System.Drawing.Color.White;
            panel2.Controls.Add(splitContainer1);
            panel2.Name = "panel2";
            // 
            // tabLogging
            // 
            tabLogging.BackColor = System.Drawing.Color.Transparent;
            tabLogging.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabLogging.Caption = "";
            tabLogging.Controls.Add(btnExportAll);
            tabLogging.Controls.Add(rbtnCustomName);
            tabLogging.Controls.Add(btnExport);
            tabLogging.Controls.Add(btnDeleteAll);
            tabLogging.Controls.Add(btnDelete);
            tabLogging.Controls.Add(btnRefresh);
            resources.ApplyResources(tabLogging, "tabLogging");
            tabLogging.Name = "tabLogging";
            tabLogging.Opacity = 255;
            tabLogging.Speed = 1;
            // 
            // btnExportAll
            // 
            btnExportAll.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExportAll, "btnExportAll");
            btnExportAll.filename = null;
            btnExportAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAll.FlatAppearance.BorderSize = 0;
            btnExportAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExportAll.folder = null;
            btnExportAll.img = (System.Drawing.Image)resources.GetObject("btnExportAll.img");
            btnExportAll.img_back = null;
            btnExportAll.img_click = Properties.Resources.B_click1;
            btnExportAll.img_on = Properties.Resources.B_on1;
            btnExportAll.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExportAll.InfoComment = "Watch the last and critical error logs";
            btnExportAll.InfoImage = "";
            btnExportAll.InfoTitle = "Log Window";
            btnExportAll.Name = "btnExportAll";
            btnExportAll.UseVisualStyleBackColor = true;
            btnExportAll.Click += btnExportAll_Click;
            // 
            // rbtnCustomName
            // 
            rbtnCustomName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(rbtnCustomName, "rbtnCustomName");
            rbtnCustomName.filename = null;
            rbtnCustomName.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            rbtnCustomName.FlatAppearance.BorderSize = 0;
            rbtnCustomName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            rbtnCustomName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            rbtnCustomName.folder = null;
            rbtnCustomName.Image = Properties.Resources.Rename;
            rbtnCustomName.img = Properties.Resources.Rename;
            rbtnCustomName.img_back = null;
            rbtnCustomName.img_click = Properties.Resources.B_click1;
            rbtnCustomName.img_on = Properties.Resources.B_on1;
            rbtnCustomName.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            rbtnCustomName.InfoComment = "";
            rbtnCustomName.InfoImage = "";
            rbtnCustomName.InfoTitle = "";
            rbtnCustomName.Name = "rbtnCustomName";
            rbtnCustomName.UseVisualStyleBackColor = true;
            rbtnCustomName.Click += rbtnCustomName_Click;
            // 
            // btnExport
            // 
            btnExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnExport, "btnExport");
            btnExport.filename = null;
            btnExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExport.FlatAppearance.BorderSize = 0;
            btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnExport.folder = null;
            btnExport.img = (System.Drawing.Image)resources.GetObject("btnExport.img");
            btnExport.img_back = null;
            btnExport.img_click = Properties.Resources.B_click1;
            btnExport.img_on = Properties.Resources.B_on1;
            btnExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnExport.InfoComment = "Watch the last and critical error logs";
            btnExport.InfoImage = "";
            btnExport.InfoTitle = "Log Window";
            btnExport.Name = "btnExport";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;
            // 
            // btnDeleteAll
            // 
            btnDeleteAll.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDeleteAll, "btnDeleteAll");
            btnDeleteAll.filename = null;
            btnDeleteAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAll.FlatAppearance.BorderSize = 0;
            btnDeleteAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDeleteAll.folder = null;
            btnDeleteAll.img = (System.Drawing.Image)resources.GetObject("btnDeleteAll.img");
            btnDeleteAll.img_back = null;
            btnDeleteAll.img_click = Properties.Resources.B_click1;
            btnDeleteAll.img_on = Properties.Resources.B_on1;
            btnDeleteAll.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDeleteAll.InfoComment = "Watch the last and critical error logs";
            btnDeleteAll.InfoImage = "";
            btnDeleteAll.InfoTitle = "Log Window";
            btnDeleteAll.Name = "btnDeleteAll";
            btnDeleteAll.Tag = "";
            btnDeleteAll.UseVisualStyleBackColor = true;
            btnDeleteAll.Click += btnDeleteALL_Click;
            // 
            // btnDelete
            // 
            btnDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.filename = null;
            btnDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnDelete.folder = null;
            btnDelete.img = (System.Drawing.Image)resources.GetObject("btnDelete.img");
            btnDelete.img_back = null;
            btnDelete.img_click = Properties.Resources.B_click1;
            btnDelete.img_on = Properties.Resources.B_on1;
            btnDelete.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnDelete.InfoComment = "Watch the last and critical error logs";
            btnDelete.InfoImage = "";
            btnDelete.InfoTitle = "Log Window";
            btnDelete.Name = "btnDelete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += btnDelete_Click;
            // 
            // btnRefresh
            // 
            btnRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(btnRefresh, "btnRefresh");
            btnRefresh.filename = null;
            btnRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefresh.FlatAppearance.BorderSize = 0;
            btnRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            btnRefresh.folder = null;
            btnRefresh.img = (System.Drawing.Image)resources.GetObject("btnRefresh.img");
            btnRefresh.img_back = null;
            btnRefresh.img_click = Properties.Resources.B_click1;
            btnRefresh.img_on = Properties.Resources.B_on1;
            btnRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            btnRefresh.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            btnRefresh.InfoImage = "diagram.png";
            btnRefresh.InfoTitle = "Set the main parameters";
            btnRefresh.Name = "btnRefresh";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += btnRefresh_Click;
            // 
            // tabStripPage4
            // 
            tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabStripPage4.Caption = "";
            tabStripPage4.Controls.Add(tabPanel4);
            tabStripPage4.Controls.Add(tabPanel1);
            tabStripPage4.Controls.Add(tabPanel2);
            resources.ApplyResources(tabStripPage4, "tabStripPage4");
            tabStripPage4.Name = "tabStripPage4";
            tabStripPage4.Opacity = 255;
            tabStripPage4.Speed = 8;
            // 
            // tabPanel4
            // 
            tabPanel4.BackColor = System.Drawing.Color.Transparent;
            tabPanel4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel4.Caption = "";
            resources.ApplyResources(tabPanel4, "tabPanel4");
            tabPanel4.Name = "tabPanel4";
            tabPanel4.Opacity = 255;
            tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            tabPanel1.BackColor = System.Drawing.Color.Transparent;
            tabPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel1.Caption = "";
            resources.ApplyResources(tabPanel1, "tabPanel1");
            tabPanel1.Name = "tabPanel1";
            tabPanel1.Opacity = 255;
            tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            tabPanel2.BackColor = System.Drawing.Color.Transparent;
            tabPanel2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            tabPanel2.Caption = "";
            resources.ApplyResources(tabPanel2, "tabPanel2");
            tabPanel2.Name = "tabPanel2";
            tabPanel2.Opacity = 255;
            tabPanel2.Speed = 1;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(tabInstrument, "tabInstrument");
            tabInstrument.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tabDataLogger, tabLeakTest, tabTask, tabPSV });
            tabInstrument.Name = "tabInstrument";
            tabInstrument.SelectedTab = tabTask;
            tabInstrument.ShowItemToolTips = false;
            tabInstrument.TabOverlap = 0;
            // 
            // tabDataLogger
            // 
            resources.ApplyResources(tabDataLogger, "tabDataLogger");
            tabDataLogger.Checked = true;
            tabDataLogger.CheckState = System.Windows.Forms.CheckState.Checked;
            tabDataLogger.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            tabDataLogger.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            tabDataLogger.Name = "tabDataLogger";
            tabDataLogger.TabStripPage = tabStripPage1;
            tabDataLogger.Click += tabDataLogger_Click;
            // 
            // tabLeakTest
            // 
            resources.ApplyResources(tabLeakTest, "tabLeakTest");
            tabLeakTest.Checked = true;
            tabLeakTest.CheckState = System.Windows.Forms.CheckState.Checked;
            tabLeakTest.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            tabLeakTest.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            tabLeakTest.Name = "tabLeakTest";
            tabLeakTest.TabStripPage = tabStripPage2;
            tabLeakTest.Click += tabLeakTest_Click;
            // 
            // tabTask
            // 
            resources.ApplyResources(tabTask, "tabTask");
            tabTask.Checked = true;
            tabTask.CheckState = System.Windows.Forms.CheckState.Checked;
            tabTask.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            tabTask.Name = "tabTask";
            tabTask.TabStripPage = tabStripPage3;
            // 
            // tabPSV
            // 
            resources.ApplyResources(tabPSV, "tabPSV");
            tabPSV.Checked = true;
            tabPSV.CheckState = System.Windows.Forms.CheckState.Checked;
            tabPSV.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            tabPSV.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            tabPSV.Name = "tabPSV";
            tabPSV.TabStripPage = tabStripPage5;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tspMsg, tssLab });
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.Name = "statusStrip1";
            // 
            // tspMsg
            // 
            tspMsg.Name = "tspMsg";
            resources.ApplyResources(tspMsg, "tspMsg");
            // 
            // tssLab
            // 
            tssLab.Name = "tssLab";
            resources.ApplyResources(tssLab, "tssLab");
            tssLab.Spring = true;
            // 
            // iPGC2Instrument
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(statusStrip1);
            Controls.Add(panel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "iPGC2Instrument";
            ShowInTaskbar = false;
            FormClosing += Instrument_FormClosing;
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer3)).EndInit();
            splitContainer3.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox4.ResumeLayout(false);
            tabControl3.ResumeLayout(false);
            tabPage5.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer2)).EndInit();
            splitContainer2.ResumeLayout(false);
            groupBox7.ResumeLayout(false);
            groupBox8.ResumeLayout(false);
            tabControl2.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(picBoxLeak)).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            contextMenuStrip1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(picBoxLogging)).EndInit();
            splitContainer4.Panel1.ResumeLayout(false);
            splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer4)).EndInit();
            splitContainer4.ResumeLayout(false);
            groupBox5.ResumeLayout(false);
            groupBox6.ResumeLayout(false);
            tabControl4.ResumeLayout(false);
            tabPage6.ResumeLayout(false);
            tabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(picBoxPSV)).EndInit();
            panel1.ResumeLayout(false);
            tabPageSwitcher1.ResumeLayout(false);
            tabStripPage5.ResumeLayout(false);
            panel5.ResumeLayout(false);
            tabPanel6.ResumeLayout(false);
            tabStripPage3.ResumeLayout(false);
            panel4.ResumeLayout(false);
            tabPanel5.ResumeLayout(false);
            tabStripPage2.ResumeLayout(false);
            panel3.ResumeLayout(false);
            tabPanel3.ResumeLayout(false);
            tabStripPage1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            tabLogging.ResumeLayout(false);
            tabStripPage4.ResumeLayout(false);
            tabInstrument.ResumeLayout(false);
            tabInstrument.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
