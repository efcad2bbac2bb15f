namespace torlaRia.Main.Instrument.iInstrumentApp
{
    partial class apcaInstrument
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeviewImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tvTasks = new System.Windows.Forms.TreeView();
            this.loadingCircle1 = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblName1 = new System.Windows.Forms.Label();
            this.lblData1 = new System.Windows.Forms.Label();
            this.lblName2 = new System.Windows.Forms.Label();
            this.lblData2 = new System.Windows.Forms.Label();
            this.lblName3 = new System.Windows.Forms.Label();
            this.lblData3 = new System.Windows.Forms.Label();
            this.lblName4 = new System.Windows.Forms.Label();
            this.lblData4 = new System.Windows.Forms.Label();
            this.lblName5 = new System.Windows.Forms.Label();
            this.lblData5 = new System.Windows.Forms.Label();
            this.lblName6 = new System.Windows.Forms.Label();
            this.lblData6 = new System.Windows.Forms.Label();
            this.lblName7 = new System.Windows.Forms.Label();
            this.lblData7 = new System.Windows.Forms.Label();
            this.lblName8 = new System.Windows.Forms.Label();
            this.lblData8 = new System.Windows.Forms.Label();
            this.lblName9 = new System.Windows.Forms.Label();
            this.lblData9 = new System.Windows.Forms.Label();
            this.lblName10 = new System.Windows.Forms.Label();
            this.lblData10 = new System.Windows.Forms.Label();
            this.lblName11 = new System.Windows.Forms.Label();
            this.lblData11 = new System.Windows.Forms.Label();
            this.lblName12 = new System.Windows.Forms.Label();
            this.lblData12 = new System.Windows.Forms.Label();
            this.lblName13 = new System.Windows.Forms.Label();
            this.lblData13 = new System.Windows.Forms.Label();
            this.lblName14 = new System.Windows.Forms.Label();
            this.lblData14 = new System.Windows.Forms.Label();
            this.lblName15 = new System.Windows.Forms.Label();
            this.lblData15 = new System.Windows.Forms.Label();
            this.lblName16 = new System.Windows.Forms.Label();
            this.lblData16 = new System.Windows.Forms.Label();
            this.lblName17 = new System.Windows.Forms.Label();
            this.lblData17 = new System.Windows.Forms.Label();
            this.lblName18 = new System.Windows.Forms.Label();
            this.lblData18 = new System.Windows.Forms.Label();
            this.lblName19 = new System.Windows.Forms.Label();
            this.lblData19 = new System.Windows.Forms.Label();
            this.lblName20 = new System.Windows.Forms.Label();
            this.lblData20 = new System.Windows.Forms.Label();
            this.lblName21 = new System.Windows.Forms.Label();
            this.lblData21 = new System.Windows.Forms.Label();
            this.lblName22 = new System.Windows.Forms.Label();
            this.lblData22 = new System.Windows.Forms.Label();
            this.lblName23 = new System.Windows.Forms.Label();
            this.lblData23 = new System.Windows.Forms.Label();
            this.lblName24 = new System.Windows.Forms.Label();
            this.lblData24 = new System.Windows.Forms.Label();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.clbTaskResults = new System.Windows.Forms.CheckedListBox();
            this.gBoxTaskData1 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageResult = new System.Windows.Forms.TabPage();
            this.lstTaskDataResult = new System.Windows.Forms.ListView();
            this.tabPageContact = new System.Windows.Forms.TabPage();
            this.lstTaskDataContact = new System.Windows.Forms.ListView();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabTask = new RibbonStyle.Tab();
            this.tabBreatherValve = new RibbonStyle.Tab();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.tabPanelTask = new RibbonStyle.TabPanel();
            this.btnTaskRefresh = new RibbonStyle.RibbonButton();
            this.btnTaskDelete = new RibbonStyle.RibbonButton();
            this.btnTaskDeleteAll = new RibbonStyle.RibbonButton();
            this.btnTaskExport = new RibbonStyle.RibbonButton();
            this.btnTaskExportAll = new RibbonStyle.RibbonButton();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.tabPanel3 = new RibbonStyle.TabPanel();
            this.btnBreatherRefresh = new RibbonStyle.RibbonButton();
            this.btnBreatherDelete = new RibbonStyle.RibbonButton();
            this.btnBreatherDeleteAll = new RibbonStyle.RibbonButton();
            this.btnBreatherExport = new RibbonStyle.RibbonButton();
            this.btnBreatherExportAll = new RibbonStyle.RibbonButton();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lstBreatherValveInfo = new System.Windows.Forms.ListView();
            this.loadBreatherValveInfo = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.lstBreatherValveData = new System.Windows.Forms.ListView();
            this.loadBreatherValveData = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.picBoxBreatherValve = new System.Windows.Forms.PictureBox();
            this.loadBreatherValveCharts = new torlaRia.Main.Instrument.iUSBDevice.LoadingCircle();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gBoxTaskData1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageResult.SuspendLayout();
            this.tabPageContact.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.tabPanelTask.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.tabPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.tabPanel1.SuspendLayout();
            this.tabPanel2.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabPanel4.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBreatherValve)).BeginInit();
            this.SuspendLayout();
            // 
            // treeviewImageList
            // 
            this.treeviewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.treeviewImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.treeviewImageList.Images.Add("Folder", global::torlaRia.Properties.Resources.Folder_add);
            this.treeviewImageList.Images.Add("PressureDialGauge", global::torlaRia.Properties.Resources.iPGauge);
            this.treeviewImageList.Images.Add("PressureDigitalGauge", global::torlaRia.Properties.Resources.iPGauge);
            this.treeviewImageList.Images.Add("PressureTransmitter", global::torlaRia.Properties.Resources.iPGauge);
            this.treeviewImageList.Images.Add("PressureSwitch", global::torlaRia.Properties.Resources.iPGauge);
            this.treeviewImageList.Images.Add("IPConverter", global::torlaRia.Properties.Resources.iPGauge);
            this.treeviewImageList.Images.Add("ElectricContactPressureGauge", global::torlaRia.Properties.Resources.iPGauge);
            this.treeviewImageList.Images.Add("PressureTransducer", global::torlaRia.Properties.Resources.iPGauge);
            // 
            // tabInstrument
            // 
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabTask,
            this.tabBreatherValve});
            this.tabInstrument.Location = new System.Drawing.Point(0, 0);
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = this.tabTask;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.Size = new System.Drawing.Size(1000, 25);
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabTask
            // 
            this.tabTask.Checked = true;
            this.tabTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabTask.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabTask.Name = "tabTask";
            this.tabTask.TabStripPage = this.tabStripPage1;
            this.tabTask.Text = "Task";
            // 
            // tabBreatherValve
            // 
            this.tabBreatherValve.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabBreatherValve.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabBreatherValve.Name = "tabBreatherValve";
            this.tabBreatherValve.TabStripPage = this.tabStripPage2;
            this.tabBreatherValve.Text = "Breather valve";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            this.tabPageSwitcher1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSwitcher1.Location = new System.Drawing.Point(0, 25);
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.Size = new System.Drawing.Size(1000, 653);
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.splitContainer1);
            this.tabStripPage1.Controls.Add(this.tabPanelTask);
            this.tabStripPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = ((byte)(255));
            this.tabStripPage1.Speed = ((byte)(8));
            // 
            // tabPanelTask
            // 
            this.tabPanelTask.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelTask.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelTask.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelTask.Caption = "Task";
            this.tabPanelTask.Controls.Add(this.btnTaskExportAll);
            this.tabPanelTask.Controls.Add(this.btnTaskExport);
            this.tabPanelTask.Controls.Add(this.btnTaskDeleteAll);
            this.tabPanelTask.Controls.Add(this.btnTaskDelete);
            this.tabPanelTask.Controls.Add(this.btnTaskRefresh);
            this.tabPanelTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanelTask.Name = "tabPanelTask";
            this.tabPanelTask.Opacity = ((byte)(255));
            this.tabPanelTask.Size = new System.Drawing.Size(1000, 85);
            this.tabPanelTask.Speed = ((byte)(1));
            // 
            // btnTaskRefresh
            // 
            this.btnTaskRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskRefresh.FlatAppearance.BorderSize = 0;
            this.btnTaskRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTaskRefresh.img = global::torlaRia.Properties.Resources.Refresh;
            this.btnTaskRefresh.img_back = null;
            this.btnTaskRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskRefresh.Location = new System.Drawing.Point(6, 4);
            this.btnTaskRefresh.Name = "btnTaskRefresh";
            this.btnTaskRefresh.Size = new System.Drawing.Size(72, 62);
            this.btnTaskRefresh.Text = "Refresh";
            this.btnTaskRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTaskRefresh.UseVisualStyleBackColor = true;
            this.btnTaskRefresh.Click += new System.EventHandler(this.btnTaskRefresh_Click);
            // 
            // btnTaskDelete
            // 
            this.btnTaskDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskDelete.FlatAppearance.BorderSize = 0;
            this.btnTaskDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTaskDelete.img = global::torlaRia.Properties.Resources.Remove;
            this.btnTaskDelete.img_back = null;
            this.btnTaskDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDelete.Location = new System.Drawing.Point(84, 4);
            this.btnTaskDelete.Name = "btnTaskDelete";
            this.btnTaskDelete.Size = new System.Drawing.Size(72, 62);
            this.btnTaskDelete.Text = "Delete";
            this.btnTaskDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTaskDelete.UseVisualStyleBackColor = true;
            this.btnTaskDelete.Click += new System.EventHandler(this.btnTaskDelete_Click);
            // 
            // btnTaskDeleteAll
            // 
            this.btnTaskDeleteAll.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskDeleteAll.FlatAppearance.BorderSize = 0;
            this.btnTaskDeleteAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTaskDeleteAll.img = global::torlaRia.Properties.Resources.Remove;
            this.btnTaskDeleteAll.img_back = null;
            this.btnTaskDeleteAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDeleteAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDeleteAll.Location = new System.Drawing.Point(162, 4);
            this.btnTaskDeleteAll.Name = "btnTaskDeleteAll";
            this.btnTaskDeleteAll.Size = new System.Drawing.Size(72, 62);
            this.btnTaskDeleteAll.Text = "Delete all";
            this.btnTaskDeleteAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTaskDeleteAll.UseVisualStyleBackColor = true;
            this.btnTaskDeleteAll.Click += new System.EventHandler(this.btnTaskDeleteAll_Click);
            // 
            // btnTaskExport
            // 
            this.btnTaskExport.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskExport.FlatAppearance.BorderSize = 0;
            this.btnTaskExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTaskExport.img = global::torlaRia.Properties.Resources.save;
            this.btnTaskExport.img_back = null;
            this.btnTaskExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskExport.Location = new System.Drawing.Point(240, 4);
            this.btnTaskExport.Name = "btnTaskExport";
            this.btnTaskExport.Size = new System.Drawing.Size(72, 62);
            this.btnTaskExport.Text = "Export";
            this.btnTaskExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTaskExport.UseVisualStyleBackColor = true;
            this.btnTaskExport.Click += new System.EventHandler(this.btnTaskExport_Click);
            // 
            // btnTaskExportAll
            // 
            this.btnTaskExportAll.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskExportAll.FlatAppearance.BorderSize = 0;
            this.btnTaskExportAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTaskExportAll.img = global::torlaRia.Properties.Resources.save;
            this.btnTaskExportAll.img_back = null;
            this.btnTaskExportAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskExportAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskExportAll.Location = new System.Drawing.Point(318, 4);
            this.btnTaskExportAll.Name = "btnTaskExportAll";
            this.btnTaskExportAll.Size = new System.Drawing.Size(72, 62);
            this.btnTaskExportAll.Text = "Export all";
            this.btnTaskExportAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTaskExportAll.UseVisualStyleBackColor = true;
            this.btnTaskExportAll.Click += new System.EventHandler(this.btnTaskExportAll_Click);
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.splitContainer4);
            this.tabStripPage2.Controls.Add(this.tabPanel3);
            this.tabStripPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = ((byte)(255));
            this.tabStripPage2.Speed = ((byte)(8));
            // 
            // tabPanel3
            // 
            this.tabPanel3.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel3.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel3.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel3.Caption = "Breather valve";
            this.tabPanel3.Controls.Add(this.btnBreatherExportAll);
            this.tabPanel3.Controls.Add(this.btnBreatherExport);
            this.tabPanel3.Controls.Add(this.btnBreatherDeleteAll);
            this.tabPanel3.Controls.Add(this.btnBreatherDelete);
            this.tabPanel3.Controls.Add(this.btnBreatherRefresh);
            this.tabPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel3.Name = "tabPanel3";
            this.tabPanel3.Opacity = ((byte)(255));
            this.tabPanel3.Size = new System.Drawing.Size(1000, 85);
            this.tabPanel3.Speed = ((byte)(1));
            // 
            // btnBreatherRefresh
            // 
            this.btnBreatherRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnBreatherRefresh.FlatAppearance.BorderSize = 0;
            this.btnBreatherRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBreatherRefresh.img = global::torlaRia.Properties.Resources.Refresh;
            this.btnBreatherRefresh.img_back = null;
            this.btnBreatherRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnBreatherRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnBreatherRefresh.Location = new System.Drawing.Point(6, 4);
            this.btnBreatherRefresh.Name = "btnBreatherRefresh";
            this.btnBreatherRefresh.Size = new System.Drawing.Size(72, 62);
            this.btnBreatherRefresh.Text = "Refresh";
            this.btnBreatherRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnBreatherRefresh.UseVisualStyleBackColor = true;
            this.btnBreatherRefresh.Click += new System.EventHandler(this.btnBreatherRefresh_Click);
            // 
            // btnBreatherDelete
            // 
            this.btnBreatherDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnBreatherDelete.FlatAppearance.BorderSize = 0;
            this.btnBreatherDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBreatherDelete.img = global::torlaRia.Properties.Resources.Remove;
            this.btnBreatherDelete.img_back = null;
            this.btnBreatherDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnBreatherDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnBreatherDelete.Location = new System.Drawing.Point(84, 4);
            this.btnBreatherDelete.Name = "btnBreatherDelete";
            this.btnBreatherDelete.Size = new System.Drawing.Size(72, 62);
            this.btnBreatherDelete.Text = "Delete";
            this.btnBreatherDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnBreatherDelete.UseVisualStyleBackColor = true;
            this.btnBreatherDelete.Click += new System.EventHandler(this.btnBreatherDelete_Click);
            // 
            // btnBreatherDeleteAll
            // 
            this.btnBreatherDeleteAll.BackColor = System.Drawing.Color.Transparent;
            this.btnBreatherDeleteAll.FlatAppearance.BorderSize = 0;
            this.btnBreatherDeleteAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBreatherDeleteAll.img = global::torlaRia.Properties.Resources.Remove;
            this.btnBreatherDeleteAll.img_back = null;
            this.btnBreatherDeleteAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnBreatherDeleteAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnBreatherDeleteAll.Location = new System.Drawing.Point(162, 4);
            this.btnBreatherDeleteAll.Name = "btnBreatherDeleteAll";
            this.btnBreatherDeleteAll.Size = new System.Drawing.Size(72, 62);
            this.btnBreatherDeleteAll.Text = "Delete all";
            this.btnBreatherDeleteAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnBreatherDeleteAll.UseVisualStyleBackColor = true;
            this.btnBreatherDeleteAll.Click += new System.EventHandler(this.btnBreatherDeleteAll_Click);
            // 
            // btnBreatherExport
            // 
            this.btnBreatherExport.BackColor = System.Drawing.Color.Transparent;
            this.btnBreatherExport.FlatAppearance.BorderSize = 0;
            this.btnBreatherExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBreatherExport.img = global::torlaRia.Properties.Resources.save;
            this.btnBreatherExport.img_back = null;
            this.btnBreatherExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnBreatherExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnBreatherExport.Location = new System.Drawing.Point(240, 4);
            this.btnBreatherExport.Name = "btnBreatherExport";
            this.btnBreatherExport.Size = new System.Drawing.Size(72, 62);
            this.btnBreatherExport.Text = "Export";
            this.btnBreatherExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnBreatherExport.UseVisualStyleBackColor = true;
            this.btnBreatherExport.Click += new System.EventHandler(this.btnBreatherExport_Click);
            // 
            // btnBreatherExportAll
            // 
            this.btnBreatherExportAll.BackColor = System.Drawing.Color.Transparent;
            this.btnBreatherExportAll.FlatAppearance.BorderSize = 0;
            this.btnBreatherExportAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBreatherExportAll.img = global::torlaRia.Properties.Resources.save;
            this.btnBreatherExportAll.img_back = null;
            this.btnBreatherExportAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnBreatherExportAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnBreatherExportAll.Location = new System.Drawing.Point(318, 4);
            this.btnBreatherExportAll.Name = "btnBreatherExportAll";
            this.btnBreatherExportAll.Size = new System.Drawing.Size(72, 62);
            this.btnBreatherExportAll.Text = "Export all";
            this.btnBreatherExportAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnBreatherExportAll.UseVisualStyleBackColor = true;
            this.btnBreatherExportAll.Click += new System.EventHandler(this.btnBreatherExportAll_Click);
            // 
            // tabStripPage3
            // 
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Controls.Add(this.tabPanel2);
            this.tabStripPage3.Controls.Add(this.tabPanel1);
            this.tabStripPage3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = ((byte)(255));
            this.tabStripPage3.Speed = ((byte)(8));
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.Caption = "";
            this.tabPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = ((byte)(255));
            this.tabPanel1.Size = new System.Drawing.Size(1000, 85);
            this.tabPanel1.Speed = ((byte)(1));
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.Caption = "";
            this.tabPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = ((byte)(255));
            this.tabPanel2.Size = new System.Drawing.Size(1000, 85);
            this.tabPanel2.Speed = ((byte)(1));
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = ((byte)(255));
            this.tabStripPage4.Speed = ((byte)(8));
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.Caption = "";
            this.tabPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = ((byte)(255));
            this.tabPanel4.Size = new System.Drawing.Size(1000, 85);
            this.tabPanel4.Speed = ((byte)(1));
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 560);
            this.splitContainer1.SplitterDistance = 260;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.loadingCircle1);
            this.groupBox1.Controls.Add(this.tvTasks);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "Tasks";
            // 
            // tvTasks
            // 
            this.tvTasks.ContextMenuStrip = this.contextMenuStrip1;
            this.tvTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTasks.HideSelection = false;
            this.tvTasks.Name = "tvTasks";
            this.tvTasks.StateImageList = this.treeviewImageList;
            this.tvTasks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTasks_AfterSelect);
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingCircle1.Location = new System.Drawing.Point(120, 120);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.Size = new System.Drawing.Size(60, 60);
            this.loadingCircle1.Visible = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(1000, 560);
            this.splitContainer2.SplitterDistance = 250;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox6);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tableLayoutPanel1);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Text = "Information";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.lblName1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblData1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblName2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblData2, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblName3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblData3, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblName4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblData4, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblName5, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblData5, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblName6, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblData6, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblName7, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblData7, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblName8, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblData8, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblName9, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblData9, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblName10, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblData10, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblName11, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblData11, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblName12, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblData12, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblName13, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblData13, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblName14, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblData14, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblName15, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblData15, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblName16, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblData16, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblName17, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblData17, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblName18, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblData18, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblName19, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblData19, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblName20, 2, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblData20, 3, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblName21, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblData21, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblName22, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblData22, 3, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblName23, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblData23, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblName24, 2, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblData24, 3, 11);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            // 
            // lblName1
            // 
            this.lblName1.AutoSize = true;
            this.lblName1.Name = "lblName1";
            this.lblName1.Text = "-----";
            // 
            // lblData1
            // 
            this.lblData1.AutoSize = true;
            this.lblData1.Name = "lblData1";
            this.lblData1.Text = "-----";
            // 
            // lblName2
            // 
            this.lblName2.AutoSize = true;
            this.lblName2.Name = "lblName2";
            this.lblName2.Text = "-----";
            // 
            // lblData2
            // 
            this.lblData2.AutoSize = true;
            this.lblData2.Name = "lblData2";
            this.lblData2.Text = "-----";
            // 
            // lblName3
            // 
            this.lblName3.AutoSize = true;
            this.lblName3.Name = "lblName3";
            this.lblName3.Text = "-----";
            // 
            // lblData3
            // 
            this.lblData3.AutoSize = true;
            this.lblData3.Name = "lblData3";
            this.lblData3.Text = "-----";
            // 
            // lblName4
            // 
            this.lblName4.AutoSize = true;
            this.lblName4.Name = "lblName4";
            this.lblName4.Text = "-----";
            // 
            // lblData4
            // 
            this.lblData4.AutoSize = true;
            this.lblData4.Name = "lblData4";
            this.lblData4.Text = "-----";
            // 
            // lblName5
            // 
            this.lblName5.AutoSize = true;
            this.lblName5.Name = "lblName5";
            this.lblName5.Text = "-----";
            // 
            // lblData5
            // 
            this.lblData5.AutoSize = true;
            this.lblData5.Name = "lblData5";
            this.lblData5.Text = "-----";
            // 
            // lblName6
            // 
            this.lblName6.AutoSize = true;
            this.lblName6.Name = "lblName6";
            this.lblName6.Text = "-----";
            // 
            // lblData6
            // 
            this.lblData6.AutoSize = true;
            this.lblData6.Name = "lblData6";
            this.lblData6.Text = "-----";
            // 
            // lblName7
            // 
            this.lblName7.AutoSize = true;
            this.lblName7.Name = "lblName7";
            this.lblName7.Text = "-----";
            // 
            // lblData7
            // 
            this.lblData7.AutoSize = true;
            this.lblData7.Name = "lblData7";
            this.lblData7.Text = "-----";
            // 
            // lblName8
            // 
            this.lblName8.AutoSize = true;
            this.lblName8.Name = "lblName8";
            this.lblName8.Text = "-----";
            // 
            // lblData8
            // 
            this.lblData8.AutoSize = true;
            this.lblData8.Name = "lblData8";
            this.lblData8.Text = "-----";
            // 
            // lblName9
            // 
            this.lblName9.AutoSize = true;
            this.lblName9.Name = "lblName9";
            this.lblName9.Text = "-----";
            // 
            // lblData9
            // 
            this.lblData9.AutoSize = true;
            this.lblData9.Name = "lblData9";
            this.lblData9.Text = "-----";
            // 
            // lblName10
            // 
            this.lblName10.AutoSize = true;
            this.lblName10.Name = "lblName10";
            this.lblName10.Text = "-----";
            // 
            // lblData10
            // 
            this.lblData10.AutoSize = true;
            this.lblData10.Name = "lblData10";
            this.lblData10.Text = "-----";
            // 
            // lblName11
            // 
            this.lblName11.AutoSize = true;
            this.lblName11.Name = "lblName11";
            this.lblName11.Text = "-----";
            // 
            // lblData11
            // 
            this.lblData11.AutoSize = true;
            this.lblData11.Name = "lblData11";
            this.lblData11.Text = "-----";
            // 
            // lblName12
            // 
            this.lblName12.AutoSize = true;
            this.lblName12.Name = "lblName12";
            this.lblName12.Text = "-----";
            // 
            // lblData12
            // 
            this.lblData12.AutoSize = true;
            this.lblData12.Name = "lblData12";
            this.lblData12.Text = "-----";
            // 
            // lblName13
            // 
            this.lblName13.AutoSize = true;
            this.lblName13.Name = "lblName13";
            this.lblName13.Text = "-----";
            // 
            // lblData13
            // 
            this.lblData13.AutoSize = true;
            this.lblData13.Name = "lblData13";
            this.lblData13.Text = "-----";
            // 
            // lblName14
            // 
            this.lblName14.AutoSize = true;
            this.lblName14.Name = "lblName14";
            this.lblName14.Text = "-----";
            // 
            // lblData14
            // 
            this.lblData14.AutoSize = true;
            this.lblData14.Name = "lblData14";
            this.lblData14.Text = "-----";
            // 
            // lblName15
            // 
            this.lblName15.AutoSize = true;
            this.lblName15.Name = "lblName15";
            this.lblName15.Text = "-----";
            // 
            // lblData15
            // 
            this.lblData15.AutoSize = true;
            this.lblData15.Name = "lblData15";
            this.lblData15.Text = "-----";
            // 
            // lblName16
            // 
            this.lblName16.AutoSize = true;
            this.lblName16.Name = "lblName16";
            this.lblName16.Text = "-----";
            // 
            // lblData16
            // 
            this.lblData16.AutoSize = true;
            this.lblData16.Name = "lblData16";
            this.lblData16.Text = "-----";
            // 
            // lblName17
            // 
            this.lblName17.AutoSize = true;
            this.lblName17.Name = "lblName17";
            this.lblName17.Text = "-----";
            // 
            // lblData17
            // 
            this.lblData17.AutoSize = true;
            this.lblData17.Name = "lblData17";
            this.lblData17.Text = "-----";
            // 
            // lblName18
            // 
            this.lblName18.AutoSize = true;
            this.lblName18.Name = "lblName18";
            this.lblName18.Text = "-----";
            // 
            // lblData18
            // 
            this.lblData18.AutoSize = true;
            this.lblData18.Name = "lblData18";
            this.lblData18.Text = "-----";
            // 
            // lblName19
            // 
            this.lblName19.AutoSize = true;
            this.lblName19.Name = "lblName19";
            this.lblName19.Text = "-----";
            // 
            // lblData19
            // 
            this.lblData19.AutoSize = true;
            this.lblData19.Name = "lblData19";
            this.lblData19.Text = "-----";
            // 
            // lblName20
            // 
            this.lblName20.AutoSize = true;
            this.lblName20.Name = "lblName20";
            this.lblName20.Text = "-----";
            // 
            // lblData20
            // 
            this.lblData20.AutoSize = true;
            this.lblData20.Name = "lblData20";
            this.lblData20.Text = "-----";
            // 
            // lblName21
            // 
            this.lblName21.AutoSize = true;
            this.lblName21.Name = "lblName21";
            this.lblName21.Text = "-----";
            // 
            // lblData21
            // 
            this.lblData21.AutoSize = true;
            this.lblData21.Name = "lblData21";
            this.lblData21.Text = "-----";
            // 
            // lblName22
            // 
            this.lblName22.AutoSize = true;
            this.lblName22.Name = "lblName22";
            this.lblName22.Text = "-----";
            // 
            // lblData22
            // 
            this.lblData22.AutoSize = true;
            this.lblData22.Name = "lblData22";
            this.lblData22.Text = "-----";
            // 
            // lblName23
            // 
            this.lblName23.AutoSize = true;
            this.lblName23.Name = "lblName23";
            this.lblName23.Text = "-----";
            // 
            // lblData23
            // 
            this.lblData23.AutoSize = true;
            this.lblData23.Name = "lblData23";
            this.lblData23.Text = "-----";
            // 
            // lblName24
            // 
            this.lblName24.AutoSize = true;
            this.lblName24.Name = "lblName24";
            this.lblName24.Text = "-----";
            // 
            // lblData24
            // 
            this.lblData24.AutoSize = true;
            this.lblData24.Name = "lblData24";
            this.lblData24.Text = "-----";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer3.Panel2.Controls.Add(this.gBoxTaskData1);
            this.splitContainer3.Size = new System.Drawing.Size(1000, 560);
            this.splitContainer3.SplitterDistance = 220;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.clbTaskResults);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "Results";
            // 
            // clbTaskResults
            // 
            this.clbTaskResults.CheckOnClick = true;
            this.clbTaskResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTaskResults.Name = "clbTaskResults";
            this.clbTaskResults.Click += new System.EventHandler(this.clbTaskResults_Click);
            this.clbTaskResults.SelectedIndexChanged += new System.EventHandler(this.clbTaskResults_SelectedIndexChanged);
            // 
            // gBoxTaskData1
            // 
            this.gBoxTaskData1.Controls.Add(this.tabControl1);
            this.gBoxTaskData1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gBoxTaskData1.Name = "gBoxTaskData1";
            this.gBoxTaskData1.Text = "Data";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageResult);
            this.tabControl1.Controls.Add(this.tabPageContact);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageResult
            // 
            this.tabPageResult.Controls.Add(this.lstTaskDataResult);
            this.tabPageResult.Name = "tabPageResult";
            this.tabPageResult.Text = "Result";
            this.tabPageResult.UseVisualStyleBackColor = true;
            // 
            // tabPageContact
            // 
            this.tabPageContact.Controls.Add(this.lstTaskDataContact);
            this.tabPageContact.Name = "tabPageContact";
            this.tabPageContact.Text = "Contact";
            this.tabPageContact.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataResult
            // 
            this.lstTaskDataResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTaskDataResult.FullRowSelect = true;
            this.lstTaskDataResult.GridLines = true;
            this.lstTaskDataResult.HideSelection = false;
            this.lstTaskDataResult.MultiSelect = false;
            this.lstTaskDataResult.Name = "lstTaskDataResult";
            this.lstTaskDataResult.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataResult.View = System.Windows.Forms.View.Details;
            this.lstTaskDataResult.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTaskDataResult_ColumnWidthChanging);
            this.lstTaskDataResult.Resize += new System.EventHandler(this.lstTaskDataResult_Resize);
            // 
            // lstTaskDataContact
            // 
            this.lstTaskDataContact.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTaskDataContact.FullRowSelect = true;
            this.lstTaskDataContact.GridLines = true;
            this.lstTaskDataContact.HideSelection = false;
            this.lstTaskDataContact.MultiSelect = false;
            this.lstTaskDataContact.Name = "lstTaskDataContact";
            this.lstTaskDataContact.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataContact.View = System.Windows.Forms.View.Details;
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer4.Panel2.Controls.Add(this.groupBox4);
            this.splitContainer4.Size = new System.Drawing.Size(1000, 560);
            this.splitContainer4.SplitterDistance = 220;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.loadBreatherValveInfo);
            this.groupBox3.Controls.Add(this.lstBreatherValveInfo);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "Records";
            // 
            // lstBreatherValveInfo
            // 
            this.lstBreatherValveInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBreatherValveInfo.FullRowSelect = true;
            this.lstBreatherValveInfo.GridLines = true;
            this.lstBreatherValveInfo.HideSelection = false;
            this.lstBreatherValveInfo.MultiSelect = false;
            this.lstBreatherValveInfo.Name = "lstBreatherValveInfo";
            this.lstBreatherValveInfo.UseCompatibleStateImageBehavior = false;
            this.lstBreatherValveInfo.View = System.Windows.Forms.View.Details;
            this.lstBreatherValveInfo.SelectedIndexChanged += new System.EventHandler(this.lstBreatherValveInfo_SelectedIndexChanged);
            // 
            // loadBreatherValveInfo
            // 
            this.loadBreatherValveInfo.Active = false;
            this.loadBreatherValveInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadBreatherValveInfo.Location = new System.Drawing.Point(120, 120);
            this.loadBreatherValveInfo.Name = "loadBreatherValveInfo";
            this.loadBreatherValveInfo.Size = new System.Drawing.Size(60, 60);
            this.loadBreatherValveInfo.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tabControl3);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "Data";
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage5);
            this.tabControl3.Controls.Add(this.tabPage1);
            this.tabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.loadBreatherValveData);
            this.tabPage5.Controls.Add(this.lstBreatherValveData);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Data";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // lstBreatherValveData
            // 
            this.lstBreatherValveData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBreatherValveData.FullRowSelect = true;
            this.lstBreatherValveData.GridLines = true;
            this.lstBreatherValveData.HideSelection = false;
            this.lstBreatherValveData.MultiSelect = false;
            this.lstBreatherValveData.Name = "lstBreatherValveData";
            this.lstBreatherValveData.UseCompatibleStateImageBehavior = false;
            this.lstBreatherValveData.View = System.Windows.Forms.View.Details;
            // 
            // loadBreatherValveData
            // 
            this.loadBreatherValveData.Active = false;
            this.loadBreatherValveData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadBreatherValveData.Location = new System.Drawing.Point(120, 120);
            this.loadBreatherValveData.Name = "loadBreatherValveData";
            this.loadBreatherValveData.Size = new System.Drawing.Size(60, 60);
            this.loadBreatherValveData.Visible = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.loadBreatherValveCharts);
            this.tabPage1.Controls.Add(this.picBoxBreatherValve);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Chart";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // picBoxBreatherValve
            // 
            this.picBoxBreatherValve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxBreatherValve.Name = "picBoxBreatherValve";
            this.picBoxBreatherValve.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxBreatherValve.TabStop = false;
            // 
            // loadBreatherValveCharts
            // 
            this.loadBreatherValveCharts.Active = false;
            this.loadBreatherValveCharts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadBreatherValveCharts.Location = new System.Drawing.Point(120, 120);
            this.loadBreatherValveCharts.Name = "loadBreatherValveCharts";
            this.loadBreatherValveCharts.Size = new System.Drawing.Size(60, 60);
            this.loadBreatherValveCharts.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // apcaInstrument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.tabPageSwitcher1);
            this.Controls.Add(this.tabInstrument);
            this.Controls.Add(this.statusStrip1);
            this.Name = "apcaInstrument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "apcaInstrument";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.apcaInstrument_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBreatherValve)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabPanel4.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabPanel2.ResumeLayout(false);
            this.tabPanel1.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.tabPanel3.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.tabPanelTask.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPageContact.ResumeLayout(false);
            this.tabPageResult.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.gBoxTaskData1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
