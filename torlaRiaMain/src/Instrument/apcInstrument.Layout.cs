/*
 * Builds the window's controls, docks them into the ribbon's pages, and hooks list, button and tab
 * events to handlers.
 */
namespace torlaRia.Main.Instrument
{
    // apcInstrument's layout (its fields stand in apcInstrument.cs): the ribbon of its sibling DPCInstrument,
    // a tasks page (task list, task details, as-found and as-left readings) and a snapshots page.
    partial class apcInstrument
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Layout stays suspended while every control is configured, then resumes once, so sizes
        /// and docking apply together.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstTask = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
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
            this.gBoxTaskData1 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsFound = new System.Windows.Forms.ListView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsLeft = new System.Windows.Forms.ListView();
            this.tabPanelTask = new RibbonStyle.TabPanel();
            this.btnTaskRefresh = new RibbonStyle.RibbonButton();
            this.btnTaskDelete = new RibbonStyle.RibbonButton();
            this.btnTaskDeleteALL = new RibbonStyle.RibbonButton();
            this.btnTaskExport = new RibbonStyle.RibbonButton();
            this.rbtnCustomName = new RibbonStyle.RibbonButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownBtnExportAll = new System.Windows.Forms.ToolStripDropDownButton();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label14 = new System.Windows.Forms.Label();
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
            this.btnSnapshotRefresh = new RibbonStyle.RibbonButton();
            this.btnSnapshotDelete = new RibbonStyle.RibbonButton();
            this.btnSnapshotDeleteALL = new RibbonStyle.RibbonButton();
            this.btnSnapshotExport = new RibbonStyle.RibbonButton();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtUpgradingLog = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblFirmwareFile = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblFirmwareCreateTime = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblFirmwareSize = new System.Windows.Forms.Label();
            this.lblVersion = new RibbonStyle.TabPanel();
            this.btnUpgradeGo = new RibbonStyle.RibbonButton();
            this.btnUpgradeStop = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabTask = new RibbonStyle.Tab();
            this.tabSnapshot = new RibbonStyle.Tab();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gBoxTaskData1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPanelTask.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPanelSnapshot.SuspendLayout();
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
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            this.tabPageSwitcher1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Controls.Add(this.groupBox4);
            this.tabStripPage1.Controls.Add(this.tabPanelTask);
            this.tabStripPage1.Name = "tabStripPage1";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Controls.Add(this.lstTask);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lstTask
            // 
            this.lstTask.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader6 });
            this.lstTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTask.FullRowSelect = true;
            this.lstTask.GridLines = true;
            this.lstTask.HideSelection = false;
            this.lstTask.MultiSelect = false;
            this.lstTask.Name = "lstTask";
            this.lstTask.View = System.Windows.Forms.View.Details;
            this.lstTask.Dock = System.Windows.Forms.DockStyle.Left;
            this.lstTask.Width = 320;
            this.lstTask.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTask_ColumnWidthChanging);
            this.lstTask.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstTask_ItemSelectionChanged);
            this.lstTask.SelectedIndexChanged += new System.EventHandler(this.lstTask_SelectedIndexChanged);
            this.columnHeader2.Text = "";
            this.columnHeader2.Width = 20;
            this.columnHeader3.Text = "No.";
            this.columnHeader3.Width = 40;
            this.columnHeader4.Text = "Task";
            this.columnHeader4.Width = 200;
            this.columnHeader6.Text = "Done";
            this.columnHeader6.Width = 50;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gBoxTaskData1);
            this.panel2.Controls.Add(this.groupBox6);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tableLayoutPanel1);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox6.Height = 180;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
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
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28F));
            this.lblName1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName1.Name = "lblName1";
            this.lblName1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData1.Name = "lblData1";
            this.lblData1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName2.Name = "lblName2";
            this.lblName2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData2.Name = "lblData2";
            this.lblData2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName3.Name = "lblName3";
            this.lblName3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData3.Name = "lblData3";
            this.lblData3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName4.Name = "lblName4";
            this.lblName4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData4.Name = "lblData4";
            this.lblData4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName5.Name = "lblName5";
            this.lblName5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData5.Name = "lblData5";
            this.lblData5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName6.Name = "lblName6";
            this.lblName6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData6.Name = "lblData6";
            this.lblData6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName7.Name = "lblName7";
            this.lblName7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData7.Name = "lblData7";
            this.lblData7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName8.Name = "lblName8";
            this.lblName8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData8.Name = "lblData8";
            this.lblData8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName9.Name = "lblName9";
            this.lblName9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData9.Name = "lblData9";
            this.lblData9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName10.Name = "lblName10";
            this.lblName10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData10.Name = "lblData10";
            this.lblData10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName11.Name = "lblName11";
            this.lblName11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData11.Name = "lblData11";
            this.lblData11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName12.Name = "lblName12";
            this.lblName12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData12.Name = "lblData12";
            this.lblData12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName13.Name = "lblName13";
            this.lblName13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData13.Name = "lblData13";
            this.lblData13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName14.Name = "lblName14";
            this.lblName14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblData14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblData14.Name = "lblData14";
            this.lblData14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gBoxTaskData1
            // 
            this.gBoxTaskData1.Controls.Add(this.tabControl1);
            this.gBoxTaskData1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gBoxTaskData1.Name = "gBoxTaskData1";
            this.gBoxTaskData1.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lstTaskDataAsFound);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "As Found";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsFound
            // 
            this.lstTaskDataAsFound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTaskDataAsFound.FullRowSelect = true;
            this.lstTaskDataAsFound.GridLines = true;
            this.lstTaskDataAsFound.HideSelection = false;
            this.lstTaskDataAsFound.MultiSelect = false;
            this.lstTaskDataAsFound.Name = "lstTaskDataAsFound";
            this.lstTaskDataAsFound.View = System.Windows.Forms.View.Details;
            this.lstTaskDataAsFound.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTaskData1_ColumnWidthChanging);
            this.lstTaskDataAsFound.Resize += new System.EventHandler(this.lstTaskData1_Resize);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lstTaskDataAsLeft);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "As Left";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsLeft
            // 
            this.lstTaskDataAsLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTaskDataAsLeft.FullRowSelect = true;
            this.lstTaskDataAsLeft.GridLines = true;
            this.lstTaskDataAsLeft.HideSelection = false;
            this.lstTaskDataAsLeft.MultiSelect = false;
            this.lstTaskDataAsLeft.Name = "lstTaskDataAsLeft";
            this.lstTaskDataAsLeft.View = System.Windows.Forms.View.Details;
            this.lstTaskDataAsLeft.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstTaskData1_ColumnWidthChanging);
            this.lstTaskDataAsLeft.Resize += new System.EventHandler(this.lstTaskData1_Resize);
            // 
            // tabPanelTask
            // 
            this.tabPanelTask.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelTask.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.Caption = "";
            this.tabPanelTask.Opacity = 255;
            this.tabPanelTask.Controls.Add(this.label14);
            this.tabPanelTask.Controls.Add(this.toolStripContainer1);
            this.tabPanelTask.Controls.Add(this.rbtnCustomName);
            this.tabPanelTask.Controls.Add(this.btnTaskExport);
            this.tabPanelTask.Controls.Add(this.btnTaskDeleteALL);
            this.tabPanelTask.Controls.Add(this.btnTaskDelete);
            this.tabPanelTask.Controls.Add(this.btnTaskRefresh);
            this.tabPanelTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanelTask.Height = 80;
            this.tabPanelTask.Name = "tabPanelTask";
            this.tabPanelTask.Speed = 1;
            // 
            // btnTaskRefresh
            // 
            this.btnTaskRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskRefresh.Image = global::torlaRia.Properties.Resources.Refresh;
            this.btnTaskRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskRefresh.Location = new System.Drawing.Point(3, 3);
            this.btnTaskRefresh.Name = "btnTaskRefresh";
            this.btnTaskRefresh.Size = new System.Drawing.Size(72, 72);
            this.btnTaskRefresh.Text = "Refresh";
            this.btnTaskRefresh.UseVisualStyleBackColor = true;
            this.btnTaskRefresh.Click += new System.EventHandler(this.btnTaskRefresh_Click);
            // 
            // btnTaskDelete
            // 
            this.btnTaskDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskDelete.Image = global::torlaRia.Properties.Resources.Remove;
            this.btnTaskDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDelete.Location = new System.Drawing.Point(78, 3);
            this.btnTaskDelete.Name = "btnTaskDelete";
            this.btnTaskDelete.Size = new System.Drawing.Size(72, 72);
            this.btnTaskDelete.Text = "Delete";
            this.btnTaskDelete.UseVisualStyleBackColor = true;
            this.btnTaskDelete.Click += new System.EventHandler(this.btnTaskDelete_Click);
            // 
            // btnTaskDeleteALL
            // 
            this.btnTaskDeleteALL.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskDeleteALL.Image = global::torlaRia.Properties.Resources.Remove;
            this.btnTaskDeleteALL.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDeleteALL.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDeleteALL.Location = new System.Drawing.Point(153, 3);
            this.btnTaskDeleteALL.Name = "btnTaskDeleteALL";
            this.btnTaskDeleteALL.Size = new System.Drawing.Size(72, 72);
            this.btnTaskDeleteALL.Text = "Delete All";
            this.btnTaskDeleteALL.UseVisualStyleBackColor = true;
            this.btnTaskDeleteALL.Click += new System.EventHandler(this.btnTaskDeleteALL_Click);
            // 
            // btnTaskExport
            // 
            this.btnTaskExport.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskExport.Image = global::torlaRia.Properties.Resources.save;
            this.btnTaskExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskExport.Location = new System.Drawing.Point(228, 3);
            this.btnTaskExport.Name = "btnTaskExport";
            this.btnTaskExport.Size = new System.Drawing.Size(72, 72);
            this.btnTaskExport.Text = "Export";
            this.btnTaskExport.UseVisualStyleBackColor = true;
            this.btnTaskExport.Click += new System.EventHandler(this.btnTaskExport_Click);
            // 
            // rbtnCustomName
            // 
            this.rbtnCustomName.BackColor = System.Drawing.Color.Transparent;
            this.rbtnCustomName.Image = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomName.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomName.Location = new System.Drawing.Point(303, 3);
            this.rbtnCustomName.Name = "rbtnCustomName";
            this.rbtnCustomName.Size = new System.Drawing.Size(72, 72);
            this.rbtnCustomName.Text = "Rename";
            this.rbtnCustomName.UseVisualStyleBackColor = true;
            this.rbtnCustomName.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(110, 0);
            this.toolStripContainer1.Location = new System.Drawing.Point(380, 10);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(110, 25);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripDropDownBtnExportAll });
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripDropDownBtnExportAll
            // 
            this.toolStripDropDownBtnExportAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.excelToolStripMenuItem, this.pDFToolStripMenuItem });
            this.toolStripDropDownBtnExportAll.Name = "toolStripDropDownBtnExportAll";
            this.toolStripDropDownBtnExportAll.Text = "Export All";
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Text = "Excel";
            this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Text = "PDF";
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(380, 45);
            this.label14.Name = "label14";
            this.label14.Text = "Export all tasks";
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Opacity = 255;
            this.tabStripPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabStripPage2.Controls.Add(this.groupBox1);
            this.tabStripPage2.Controls.Add(this.tabPanelSnapshot);
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Speed = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.lstSnapshot);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lstSnapshot
            // 
            this.lstSnapshot.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.colIndex, this.colSnapName, this.colDatetime, this.colLoopPower, this.colMeasurement, this.colMeasureValue, this.colSourcing, this.colSourceValue });
            this.lstSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSnapshot.FullRowSelect = true;
            this.lstSnapshot.GridLines = true;
            this.lstSnapshot.HideSelection = false;
            this.lstSnapshot.MultiSelect = false;
            this.lstSnapshot.Name = "lstSnapshot";
            this.lstSnapshot.View = System.Windows.Forms.View.Details;
            this.lstSnapshot.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstSnapshot_ColumnWidthChanging);
            this.lstSnapshot.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstSnapshot_ItemSelectionChanged);
            this.lstSnapshot.Resize += new System.EventHandler(this.lstSnapshot_Resize);
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 0;
            this.colIndex.Text = "No.";
            this.colIndex.Width = 40;
            this.colSnapName.Text = "Name";
            this.colSnapName.Width = 100;
            this.colDatetime.Text = "Time";
            this.colDatetime.Width = 140;
            this.colLoopPower.Text = "24V";
            this.colLoopPower.Width = 50;
            this.colMeasurement.Text = "Measure";
            this.colMeasurement.Width = 80;
            this.colMeasureValue.Text = "Value";
            this.colMeasureValue.Width = 100;
            this.colSourcing.Text = "Source";
            this.colSourcing.Width = 80;
            this.colSourceValue.Text = "Value";
            this.colSourceValue.Width = 100;
            // 
            // tabPanelSnapshot
            // 
            this.tabPanelSnapshot.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelSnapshot.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.Caption = "";
            this.tabPanelSnapshot.Opacity = 255;
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotExport);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDeleteALL);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDelete);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotRefresh);
            this.tabPanelSnapshot.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanelSnapshot.Height = 80;
            this.tabPanelSnapshot.Name = "tabPanelSnapshot";
            this.tabPanelSnapshot.Speed = 1;
            // 
            // btnSnapshotRefresh
            // 
            this.btnSnapshotRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnSnapshotRefresh.Image = global::torlaRia.Properties.Resources.Refresh;
            this.btnSnapshotRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotRefresh.Location = new System.Drawing.Point(3, 3);
            this.btnSnapshotRefresh.Name = "btnSnapshotRefresh";
            this.btnSnapshotRefresh.Size = new System.Drawing.Size(72, 72);
            this.btnSnapshotRefresh.Text = "Refresh";
            this.btnSnapshotRefresh.UseVisualStyleBackColor = true;
            this.btnSnapshotRefresh.Click += new System.EventHandler(this.btnSnapshotRefresh_Click);
            // 
            // btnSnapshotDelete
            // 
            this.btnSnapshotDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnSnapshotDelete.Image = global::torlaRia.Properties.Resources.Remove;
            this.btnSnapshotDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDelete.Location = new System.Drawing.Point(78, 3);
            this.btnSnapshotDelete.Name = "btnSnapshotDelete";
            this.btnSnapshotDelete.Size = new System.Drawing.Size(72, 72);
            this.btnSnapshotDelete.Text = "Delete";
            this.btnSnapshotDelete.UseVisualStyleBackColor = true;
            this.btnSnapshotDelete.Click += new System.EventHandler(this.btnSnapshotDelete_Click);
            // 
            // btnSnapshotDeleteALL
            // 
            this.btnSnapshotDeleteALL.BackColor = System.Drawing.Color.Transparent;
            this.btnSnapshotDeleteALL.Image = global::torlaRia.Properties.Resources.Remove;
            this.btnSnapshotDeleteALL.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDeleteALL.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDeleteALL.Location = new System.Drawing.Point(153, 3);
            this.btnSnapshotDeleteALL.Name = "btnSnapshotDeleteALL";
            this.btnSnapshotDeleteALL.Size = new System.Drawing.Size(72, 72);
            this.btnSnapshotDeleteALL.Text = "Delete All";
            this.btnSnapshotDeleteALL.UseVisualStyleBackColor = true;
            this.btnSnapshotDeleteALL.Click += new System.EventHandler(this.btnSnapshotDeleteALL_Click);
            // 
            // btnSnapshotExport
            // 
            this.btnSnapshotExport.BackColor = System.Drawing.Color.Transparent;
            this.btnSnapshotExport.Image = global::torlaRia.Properties.Resources.save;
            this.btnSnapshotExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotExport.Location = new System.Drawing.Point(228, 3);
            this.btnSnapshotExport.Name = "btnSnapshotExport";
            this.btnSnapshotExport.Size = new System.Drawing.Size(72, 72);
            this.btnSnapshotExport.Text = "Export";
            this.btnSnapshotExport.UseVisualStyleBackColor = true;
            this.btnSnapshotExport.Click += new System.EventHandler(this.btnSnapshotExport_Click);
            // 
            // tabStripPage3
            // 
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Opacity = 255;
            this.tabStripPage3.Controls.Add(this.groupBox3);
            this.tabStripPage3.Controls.Add(this.groupBox2);
            this.tabStripPage3.Controls.Add(this.lblVersion);
            this.tabStripPage3.Name = "tabStripPage3";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtUpgradingLog);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Log";
            // 
            // txtUpgradingLog
            // 
            this.txtUpgradingLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtUpgradingLog.Multiline = true;
            this.txtUpgradingLog.Name = "txtUpgradingLog";
            this.txtUpgradingLog.ReadOnly = true;
            this.txtUpgradingLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblFirmwareFile);
            this.groupBox2.Controls.Add(this.lblFirmwareSize);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.lblFirmwareCreateTime);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lblFirmwareVersion);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Height = 110;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Firmware";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 20);
            this.label6.Name = "label6";
            this.label6.Text = "File";
            // 
            // lblFirmwareFile
            // 
            this.lblFirmwareFile.AutoSize = true;
            this.lblFirmwareFile.Location = new System.Drawing.Point(100, 20);
            this.lblFirmwareFile.Name = "lblFirmwareFile";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 42);
            this.label5.Name = "label5";
            this.label5.Text = "Version";
            // 
            // lblFirmwareVersion
            // 
            this.lblFirmwareVersion.AutoSize = true;
            this.lblFirmwareVersion.Location = new System.Drawing.Point(100, 42);
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 64);
            this.label7.Name = "label7";
            this.label7.Text = "Created";
            // 
            // lblFirmwareCreateTime
            // 
            this.lblFirmwareCreateTime.AutoSize = true;
            this.lblFirmwareCreateTime.Location = new System.Drawing.Point(100, 64);
            this.lblFirmwareCreateTime.Name = "lblFirmwareCreateTime";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 86);
            this.label8.Name = "label8";
            this.label8.Text = "Size";
            // 
            // lblFirmwareSize
            // 
            this.lblFirmwareSize.AutoSize = true;
            this.lblFirmwareSize.Location = new System.Drawing.Point(100, 86);
            this.lblFirmwareSize.Name = "lblFirmwareSize";
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.Caption = "";
            this.lblVersion.Opacity = 255;
            this.lblVersion.Controls.Add(this.btnUpgradeStop);
            this.lblVersion.Controls.Add(this.btnUpgradeGo);
            this.lblVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblVersion.Height = 80;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Speed = 1;
            // 
            // btnUpgradeGo
            // 
            this.btnUpgradeGo.BackColor = System.Drawing.Color.Transparent;
            this.btnUpgradeGo.Image = global::torlaRia.Properties.Resources.Start;
            this.btnUpgradeGo.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnUpgradeGo.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnUpgradeGo.Location = new System.Drawing.Point(3, 3);
            this.btnUpgradeGo.Name = "btnUpgradeGo";
            this.btnUpgradeGo.Size = new System.Drawing.Size(72, 72);
            this.btnUpgradeGo.Text = "Upgrade";
            this.btnUpgradeGo.UseVisualStyleBackColor = true;
            // 
            // btnUpgradeStop
            // 
            this.btnUpgradeStop.BackColor = System.Drawing.Color.Transparent;
            this.btnUpgradeStop.Image = global::torlaRia.Properties.Resources.Stop;
            this.btnUpgradeStop.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnUpgradeStop.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnUpgradeStop.Location = new System.Drawing.Point(78, 3);
            this.btnUpgradeStop.Name = "btnUpgradeStop";
            this.btnUpgradeStop.Size = new System.Drawing.Size(72, 72);
            this.btnUpgradeStop.Text = "Stop";
            this.btnUpgradeStop.UseVisualStyleBackColor = true;
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            this.tabStripPage4.Name = "tabStripPage4";
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.Caption = "";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Width = 120;
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.Caption = "";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Width = 120;
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.Caption = "";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Width = 120;
            // 
            // tabInstrument
            // 
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tabTask, this.tabSnapshot });
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabTask
            // 
            this.tabTask.Checked = true;
            this.tabTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabTask.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabTask.Name = "tabTask";
            this.tabTask.TabStripPage = this.tabStripPage1;
            this.tabTask.Text = "Task";
            this.tabTask.Click += new System.EventHandler(this.tab1_Click);
            // 
            // tabSnapshot
            // 
            this.tabSnapshot.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabSnapshot.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabSnapshot.Name = "tabSnapshot";
            this.tabSnapshot.TabStripPage = this.tabStripPage2;
            this.tabSnapshot.Text = "Snapshot";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1 });
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Spring = true;
            // 
            // apcInstrument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.MinimizeBox = false;
            this.Name = "apcInstrument";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.apcInstrument_FormClosed);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gBoxTaskData1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPanelTask.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabStripPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPanelSnapshot.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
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
    }
}
