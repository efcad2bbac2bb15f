namespace torlaRia.Main.Instrument.iInstrumentApp
{
    partial class hpcInstrument
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabTask = new RibbonStyle.Tab();
            this.tabDataLogger = new RibbonStyle.Tab();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.tabPanelTask = new RibbonStyle.TabPanel();
            this.btnTaskRefresh = new RibbonStyle.RibbonButton();
            this.btnTaskDelete = new RibbonStyle.RibbonButton();
            this.btnTaskDeleteAll = new RibbonStyle.RibbonButton();
            this.btnResultDelete = new RibbonStyle.RibbonButton();
            this.btnResultDeleteAll = new RibbonStyle.RibbonButton();
            this.btnTaskExport = new RibbonStyle.RibbonButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstTasks = new System.Windows.Forms.ListView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstResults = new System.Windows.Forms.ListView();
            this.lblTaskInfo = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageData = new System.Windows.Forms.TabPage();
            this.lstResultData = new System.Windows.Forms.ListView();
            this.tabPageType = new System.Windows.Forms.TabPage();
            this.pnlTypeControl = new System.Windows.Forms.Panel();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.tabPanelLogger = new RibbonStyle.TabPanel();
            this.btnLoggerRefresh = new RibbonStyle.RibbonButton();
            this.btnLoggerDelete = new RibbonStyle.RibbonButton();
            this.btnLoggerDeleteAll = new RibbonStyle.RibbonButton();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lstLoggers = new System.Windows.Forms.ListView();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstLoggerData = new System.Windows.Forms.ListView();
            this.lblLoggerInfo = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabInstrument.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.tabPanelTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageData.SuspendLayout();
            this.tabPageType.SuspendLayout();
            this.pnlTypeControl.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.tabPanelLogger.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabInstrument
            // 
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabTask,
            this.tabDataLogger});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = this.tabTask;
            this.tabInstrument.ShowItemToolTips = false;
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
            // tabDataLogger
            // 
            this.tabDataLogger.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabDataLogger.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabDataLogger.Name = "tabDataLogger";
            this.tabDataLogger.TabStripPage = this.tabStripPage2;
            this.tabDataLogger.Text = "Data logger";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Dock = System.Windows.Forms.DockStyle.Fill;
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
            this.tabPanelTask.Controls.Add(this.btnTaskExport);
            this.tabPanelTask.Controls.Add(this.btnResultDeleteAll);
            this.tabPanelTask.Controls.Add(this.btnResultDelete);
            this.tabPanelTask.Controls.Add(this.btnTaskDeleteAll);
            this.tabPanelTask.Controls.Add(this.btnTaskDelete);
            this.tabPanelTask.Controls.Add(this.btnTaskRefresh);
            this.tabPanelTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanelTask.Name = "tabPanelTask";
            this.tabPanelTask.Opacity = ((byte)(255));
            this.tabPanelTask.Size = new System.Drawing.Size(900, 85);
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
            // btnResultDelete
            // 
            this.btnResultDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnResultDelete.FlatAppearance.BorderSize = 0;
            this.btnResultDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResultDelete.img = global::torlaRia.Properties.Resources.Remove;
            this.btnResultDelete.img_back = null;
            this.btnResultDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnResultDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnResultDelete.Location = new System.Drawing.Point(240, 4);
            this.btnResultDelete.Name = "btnResultDelete";
            this.btnResultDelete.Size = new System.Drawing.Size(72, 62);
            this.btnResultDelete.Text = "Delete result";
            this.btnResultDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnResultDelete.UseVisualStyleBackColor = true;
            this.btnResultDelete.Click += new System.EventHandler(this.btnResultDelete_Click);
            // 
            // btnResultDeleteAll
            // 
            this.btnResultDeleteAll.BackColor = System.Drawing.Color.Transparent;
            this.btnResultDeleteAll.FlatAppearance.BorderSize = 0;
            this.btnResultDeleteAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResultDeleteAll.img = global::torlaRia.Properties.Resources.Remove;
            this.btnResultDeleteAll.img_back = null;
            this.btnResultDeleteAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnResultDeleteAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnResultDeleteAll.Location = new System.Drawing.Point(318, 4);
            this.btnResultDeleteAll.Name = "btnResultDeleteAll";
            this.btnResultDeleteAll.Size = new System.Drawing.Size(72, 62);
            this.btnResultDeleteAll.Text = "Delete all results";
            this.btnResultDeleteAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnResultDeleteAll.UseVisualStyleBackColor = true;
            this.btnResultDeleteAll.Click += new System.EventHandler(this.btnResultDeleteAll_Click);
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
            this.btnTaskExport.Location = new System.Drawing.Point(396, 4);
            this.btnTaskExport.Name = "btnTaskExport";
            this.btnTaskExport.Size = new System.Drawing.Size(72, 62);
            this.btnTaskExport.Text = "Export";
            this.btnTaskExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTaskExport.UseVisualStyleBackColor = true;
            this.btnTaskExport.Click += new System.EventHandler(this.btnTaskExport_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(900, 500);
            this.splitContainer1.SplitterDistance = 280;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstTasks);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "Tasks";
            // 
            // lstTasks
            // 
            this.lstTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "Name", Width = 150 },
            new System.Windows.Forms.ColumnHeader() { Text = "Category", Width = 110 }});
            this.lstTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTasks.FullRowSelect = true;
            this.lstTasks.GridLines = true;
            this.lstTasks.HideSelection = false;
            this.lstTasks.MultiSelect = true;
            this.lstTasks.Name = "lstTasks";
            this.lstTasks.UseCompatibleStateImageBehavior = false;
            this.lstTasks.View = System.Windows.Forms.View.Details;
            this.lstTasks.SelectedIndexChanged += new System.EventHandler(this.lstTasks_SelectedIndexChanged);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer2.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer2.Size = new System.Drawing.Size(900, 500);
            this.splitContainer2.SplitterDistance = 200;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lstResults);
            this.groupBox2.Controls.Add(this.lblTaskInfo);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "Results";
            // 
            // lblTaskInfo
            // 
            this.lblTaskInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTaskInfo.Name = "lblTaskInfo";
            this.lblTaskInfo.Size = new System.Drawing.Size(600, 40);
            this.lblTaskInfo.Text = "";
            // 
            // lstResults
            // 
            this.lstResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "Type", Width = 80 },
            new System.Windows.Forms.ColumnHeader() { Text = "Operator", Width = 100 },
            new System.Windows.Forms.ColumnHeader() { Text = "Execute time", Width = 140 },
            new System.Windows.Forms.ColumnHeader() { Text = "Passed", Width = 60 }});
            this.lstResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstResults.FullRowSelect = true;
            this.lstResults.GridLines = true;
            this.lstResults.HideSelection = false;
            this.lstResults.MultiSelect = true;
            this.lstResults.Name = "lstResults";
            this.lstResults.UseCompatibleStateImageBehavior = false;
            this.lstResults.View = System.Windows.Forms.View.Details;
            this.lstResults.SelectedIndexChanged += new System.EventHandler(this.lstResults_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageData);
            this.tabControl1.Controls.Add(this.tabPageType);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageData
            // 
            this.tabPageData.Controls.Add(this.lstResultData);
            this.tabPageData.Name = "tabPageData";
            this.tabPageData.Text = "Data";
            this.tabPageData.UseVisualStyleBackColor = true;
            // 
            // tabPageType
            // 
            this.tabPageType.Controls.Add(this.pnlTypeControl);
            this.tabPageType.Name = "tabPageType";
            this.tabPageType.Text = "Task type";
            this.tabPageType.UseVisualStyleBackColor = true;
            // 
            // lstResultData
            // 
            this.lstResultData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "Cycle", Width = 60 },
            new System.Windows.Forms.ColumnHeader() { Text = "Input up", Width = 90 },
            new System.Windows.Forms.ColumnHeader() { Text = "Output up", Width = 90 },
            new System.Windows.Forms.ColumnHeader() { Text = "Input down", Width = 90 },
            new System.Windows.Forms.ColumnHeader() { Text = "Output down", Width = 90 }});
            this.lstResultData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstResultData.FullRowSelect = true;
            this.lstResultData.GridLines = true;
            this.lstResultData.HideSelection = false;
            this.lstResultData.MultiSelect = false;
            this.lstResultData.Name = "lstResultData";
            this.lstResultData.UseCompatibleStateImageBehavior = false;
            this.lstResultData.View = System.Windows.Forms.View.Details;
            // 
            // pnlTypeControl
            // 
            this.pnlTypeControl.AutoScroll = true;
            this.pnlTypeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTypeControl.Name = "pnlTypeControl";
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.splitContainer3);
            this.tabStripPage2.Controls.Add(this.tabPanelLogger);
            this.tabStripPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = ((byte)(255));
            this.tabStripPage2.Speed = ((byte)(8));
            // 
            // tabPanelLogger
            // 
            this.tabPanelLogger.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelLogger.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelLogger.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelLogger.Caption = "Data logger";
            this.tabPanelLogger.Controls.Add(this.btnLoggerDeleteAll);
            this.tabPanelLogger.Controls.Add(this.btnLoggerDelete);
            this.tabPanelLogger.Controls.Add(this.btnLoggerRefresh);
            this.tabPanelLogger.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanelLogger.Name = "tabPanelLogger";
            this.tabPanelLogger.Opacity = ((byte)(255));
            this.tabPanelLogger.Size = new System.Drawing.Size(900, 85);
            this.tabPanelLogger.Speed = ((byte)(1));
            // 
            // btnLoggerRefresh
            // 
            this.btnLoggerRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnLoggerRefresh.FlatAppearance.BorderSize = 0;
            this.btnLoggerRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoggerRefresh.img = global::torlaRia.Properties.Resources.Refresh;
            this.btnLoggerRefresh.img_back = null;
            this.btnLoggerRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnLoggerRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnLoggerRefresh.Location = new System.Drawing.Point(6, 4);
            this.btnLoggerRefresh.Name = "btnLoggerRefresh";
            this.btnLoggerRefresh.Size = new System.Drawing.Size(72, 62);
            this.btnLoggerRefresh.Text = "Refresh";
            this.btnLoggerRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLoggerRefresh.UseVisualStyleBackColor = true;
            this.btnLoggerRefresh.Click += new System.EventHandler(this.btnLoggerRefresh_Click);
            // 
            // btnLoggerDelete
            // 
            this.btnLoggerDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnLoggerDelete.FlatAppearance.BorderSize = 0;
            this.btnLoggerDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoggerDelete.img = global::torlaRia.Properties.Resources.Remove;
            this.btnLoggerDelete.img_back = null;
            this.btnLoggerDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnLoggerDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnLoggerDelete.Location = new System.Drawing.Point(84, 4);
            this.btnLoggerDelete.Name = "btnLoggerDelete";
            this.btnLoggerDelete.Size = new System.Drawing.Size(72, 62);
            this.btnLoggerDelete.Text = "Delete";
            this.btnLoggerDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLoggerDelete.UseVisualStyleBackColor = true;
            this.btnLoggerDelete.Click += new System.EventHandler(this.btnLoggerDelete_Click);
            // 
            // btnLoggerDeleteAll
            // 
            this.btnLoggerDeleteAll.BackColor = System.Drawing.Color.Transparent;
            this.btnLoggerDeleteAll.FlatAppearance.BorderSize = 0;
            this.btnLoggerDeleteAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoggerDeleteAll.img = global::torlaRia.Properties.Resources.Remove;
            this.btnLoggerDeleteAll.img_back = null;
            this.btnLoggerDeleteAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnLoggerDeleteAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnLoggerDeleteAll.Location = new System.Drawing.Point(162, 4);
            this.btnLoggerDeleteAll.Name = "btnLoggerDeleteAll";
            this.btnLoggerDeleteAll.Size = new System.Drawing.Size(72, 62);
            this.btnLoggerDeleteAll.Text = "Delete all";
            this.btnLoggerDeleteAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLoggerDeleteAll.UseVisualStyleBackColor = true;
            this.btnLoggerDeleteAll.Click += new System.EventHandler(this.btnLoggerDeleteAll_Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer3.Panel2.Controls.Add(this.groupBox4);
            this.splitContainer3.Size = new System.Drawing.Size(900, 500);
            this.splitContainer3.SplitterDistance = 420;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lstLoggers);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "Records";
            // 
            // lstLoggers
            // 
            this.lstLoggers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "Name", Width = 120 },
            new System.Windows.Forms.ColumnHeader() { Text = "Operator", Width = 80 },
            new System.Windows.Forms.ColumnHeader() { Text = "Start", Width = 130 },
            new System.Windows.Forms.ColumnHeader() { Text = "End", Width = 130 }});
            this.lstLoggers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLoggers.FullRowSelect = true;
            this.lstLoggers.GridLines = true;
            this.lstLoggers.HideSelection = false;
            this.lstLoggers.MultiSelect = false;
            this.lstLoggers.Name = "lstLoggers";
            this.lstLoggers.UseCompatibleStateImageBehavior = false;
            this.lstLoggers.View = System.Windows.Forms.View.Details;
            this.lstLoggers.SelectedIndexChanged += new System.EventHandler(this.lstLoggers_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lstLoggerData);
            this.groupBox4.Controls.Add(this.lblLoggerInfo);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "Data";
            // 
            // lblLoggerInfo
            // 
            this.lblLoggerInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLoggerInfo.Name = "lblLoggerInfo";
            this.lblLoggerInfo.Size = new System.Drawing.Size(600, 54);
            this.lblLoggerInfo.Text = "";
            // 
            // lstLoggerData
            // 
            this.lstLoggerData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "No.", Width = 60 },
            new System.Windows.Forms.ColumnHeader() { Text = "Time (s)", Width = 80 },
            new System.Windows.Forms.ColumnHeader() { Text = "Value", Width = 100 }});
            this.lstLoggerData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLoggerData.FullRowSelect = true;
            this.lstLoggerData.GridLines = true;
            this.lstLoggerData.HideSelection = false;
            this.lstLoggerData.MultiSelect = false;
            this.lstLoggerData.Name = "lstLoggerData";
            this.lstLoggerData.UseCompatibleStateImageBehavior = false;
            this.lstLoggerData.View = System.Windows.Forms.View.Details;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // hpcInstrument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.tabPageSwitcher1);
            this.Controls.Add(this.tabInstrument);
            this.Controls.Add(this.statusStrip1);
            this.Name = "hpcInstrument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "hpcInstrument";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.hpcInstrument_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.tabPanelLogger.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.pnlTypeControl.ResumeLayout(false);
            this.tabPageType.ResumeLayout(false);
            this.tabPageData.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabPanelTask.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        private RibbonStyle.Tab tabDataLogger;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabPanel tabPanelTask;
        private RibbonStyle.RibbonButton btnTaskRefresh;
        private RibbonStyle.RibbonButton btnTaskDelete;
        private RibbonStyle.RibbonButton btnTaskDeleteAll;
        private RibbonStyle.RibbonButton btnResultDelete;
        private RibbonStyle.RibbonButton btnResultDeleteAll;
        private RibbonStyle.RibbonButton btnTaskExport;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView lstTasks;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView lstResults;
        private System.Windows.Forms.Label lblTaskInfo;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageData;
        private System.Windows.Forms.ListView lstResultData;
        private System.Windows.Forms.TabPage tabPageType;
        private System.Windows.Forms.Panel pnlTypeControl;
        private RibbonStyle.TabStripPage tabStripPage2;
        private RibbonStyle.TabPanel tabPanelLogger;
        private RibbonStyle.RibbonButton btnLoggerRefresh;
        private RibbonStyle.RibbonButton btnLoggerDelete;
        private RibbonStyle.RibbonButton btnLoggerDeleteAll;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListView lstLoggers;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListView lstLoggerData;
        private System.Windows.Forms.Label lblLoggerInfo;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
