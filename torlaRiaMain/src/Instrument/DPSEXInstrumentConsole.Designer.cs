namespace torlaRia.Main.Instrument {
    partial class DPSEXInstrumentConsole {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPSEXInstrumentConsole));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.gbDataBits = new System.Windows.Forms.GroupBox();
            this.rbtnDigit7 = new System.Windows.Forms.RadioButton();
            this.rbtnDigit6 = new System.Windows.Forms.RadioButton();
            this.rbtnDigit5 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxTemperatureUnit = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxPressureUnit = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.lblTemperatureUnit = new System.Windows.Forms.Label();
            this.lblPressureUnit = new System.Windows.Forms.Label();
            this.lblPressure = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labTemperature = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.gbInformation = new System.Windows.Forms.GroupBox();
            this.lblSN = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblModel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRangeList = new System.Windows.Forms.ComboBox();
            this.lblRange = new System.Windows.Forms.Label();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabSetting = new RibbonStyle.Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslPrompt = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabLogging = new RibbonStyle.TabPanel();
            this.rbtHiddenTemp = new RibbonStyle.RibbonButton();
            this.rbtDisplayTemp = new RibbonStyle.RibbonButton();
            this.btnSetting = new RibbonStyle.RibbonButton();
            this.rbtCancelZero = new RibbonStyle.RibbonButton();
            this.rbtnCustomName = new RibbonStyle.RibbonButton();
            this.btnZero = new RibbonStyle.RibbonButton();
            this.btnRefreshAll = new RibbonStyle.RibbonButton();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbDataBits.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbStatus.SuspendLayout();
            this.gbInformation.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabLogging.SuspendLayout();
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
            this.tabStripPage1.Controls.Add(this.pnlInfo);
            this.tabStripPage1.Controls.Add(this.tabLogging);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            // 
            // pnlInfo
            // 
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            this.pnlInfo.BackColor = System.Drawing.Color.White;
            this.pnlInfo.Controls.Add(this.groupBox3);
            this.pnlInfo.Controls.Add(this.gbStatus);
            this.pnlInfo.Controls.Add(this.gbInformation);
            this.pnlInfo.Name = "pnlInfo";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.gbDataBits);
            this.groupBox3.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // gbDataBits
            // 
            this.gbDataBits.Controls.Add(this.rbtnDigit7);
            this.gbDataBits.Controls.Add(this.rbtnDigit6);
            this.gbDataBits.Controls.Add(this.rbtnDigit5);
            resources.ApplyResources(this.gbDataBits, "gbDataBits");
            this.gbDataBits.Name = "gbDataBits";
            this.gbDataBits.TabStop = false;
            // 
            // rbtnDigit7
            // 
            resources.ApplyResources(this.rbtnDigit7, "rbtnDigit7");
            this.rbtnDigit7.Checked = true;
            this.rbtnDigit7.Name = "rbtnDigit7";
            this.rbtnDigit7.TabStop = true;
            this.rbtnDigit7.UseVisualStyleBackColor = true;
            // 
            // rbtnDigit6
            // 
            resources.ApplyResources(this.rbtnDigit6, "rbtnDigit6");
            this.rbtnDigit6.Name = "rbtnDigit6";
            this.rbtnDigit6.UseVisualStyleBackColor = true;
            // 
            // rbtnDigit5
            // 
            resources.ApplyResources(this.rbtnDigit5, "rbtnDigit5");
            this.rbtnDigit5.Name = "rbtnDigit5";
            this.rbtnDigit5.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxTemperatureUnit);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cbxPressureUnit);
            this.groupBox1.Controls.Add(this.label22);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbxTemperatureUnit
            // 
            this.cbxTemperatureUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTemperatureUnit.FormattingEnabled = true;
            this.cbxTemperatureUnit.Items.AddRange(new object[] {
            resources.GetString("cbxTemperatureUnit.Items"),
            resources.GetString("cbxTemperatureUnit.Items1"),
            resources.GetString("cbxTemperatureUnit.Items2")});
            resources.ApplyResources(this.cbxTemperatureUnit, "cbxTemperatureUnit");
            this.cbxTemperatureUnit.Name = "cbxTemperatureUnit";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbxPressureUnit
            // 
            this.cbxPressureUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPressureUnit.FormattingEnabled = true;
            resources.ApplyResources(this.cbxPressureUnit, "cbxPressureUnit");
            this.cbxPressureUnit.Name = "cbxPressureUnit";
            this.cbxPressureUnit.SelectedIndexChanged += new System.EventHandler(this.cbxPressureUnit_SelectedIndexChanged);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.lblTemperatureUnit);
            this.gbStatus.Controls.Add(this.lblPressureUnit);
            this.gbStatus.Controls.Add(this.lblPressure);
            this.gbStatus.Controls.Add(this.label7);
            this.gbStatus.Controls.Add(this.labTemperature);
            this.gbStatus.Controls.Add(this.lblTemperature);
            resources.ApplyResources(this.gbStatus, "gbStatus");
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.TabStop = false;
            // 
            // lblTemperatureUnit
            // 
            resources.ApplyResources(this.lblTemperatureUnit, "lblTemperatureUnit");
            this.lblTemperatureUnit.Name = "lblTemperatureUnit";
            // 
            // lblPressureUnit
            // 
            resources.ApplyResources(this.lblPressureUnit, "lblPressureUnit");
            this.lblPressureUnit.Name = "lblPressureUnit";
            // 
            // lblPressure
            // 
            resources.ApplyResources(this.lblPressure, "lblPressure");
            this.lblPressure.Name = "lblPressure";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // labTemperature
            // 
            this.labTemperature.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labTemperature, "labTemperature");
            this.labTemperature.Name = "labTemperature";
            // 
            // lblTemperature
            // 
            resources.ApplyResources(this.lblTemperature, "lblTemperature");
            this.lblTemperature.Name = "lblTemperature";
            // 
            // gbInformation
            // 
            this.gbInformation.Controls.Add(this.lblSN);
            this.gbInformation.Controls.Add(this.lblVersion);
            this.gbInformation.Controls.Add(this.lblModel);
            this.gbInformation.Controls.Add(this.label5);
            this.gbInformation.Controls.Add(this.label3);
            this.gbInformation.Controls.Add(this.label2);
            this.gbInformation.Controls.Add(this.label1);
            this.gbInformation.Controls.Add(this.cbRangeList);
            this.gbInformation.Controls.Add(this.lblRange);
            resources.ApplyResources(this.gbInformation, "gbInformation");
            this.gbInformation.Name = "gbInformation";
            this.gbInformation.TabStop = false;
            // 
            // lblSN
            // 
            resources.ApplyResources(this.lblSN, "lblSN");
            this.lblSN.Name = "lblSN";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblModel
            // 
            resources.ApplyResources(this.lblModel, "lblModel");
            this.lblModel.Name = "lblModel";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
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
            // cbRangeList
            // 
            this.cbRangeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRangeList.FormattingEnabled = true;
            resources.ApplyResources(this.cbRangeList, "cbRangeList");
            this.cbRangeList.Name = "cbRangeList";
            this.cbRangeList.SelectedIndexChanged += new System.EventHandler(this.cbRangeList_SelectedIndexChanged);
            // 
            // lblRange
            // 
            resources.ApplyResources(this.lblRange, "lblRange");
            this.lblRange.Name = "lblRange";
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
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabSetting});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabSetting
            // 
            resources.ApplyResources(this.tabSetting, "tabSetting");
            this.tabSetting.Checked = true;
            this.tabSetting.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabSetting.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabSetting.Name = "tabSetting";
            this.tabSetting.TabStripPage = this.tabStripPage1;
            this.tabSetting.Click += new System.EventHandler(this.tab1_Click);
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
            this.tsslPrompt});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsslPrompt
            // 
            this.tsslPrompt.Name = "tsslPrompt";
            resources.ApplyResources(this.tsslPrompt, "tsslPrompt");
            this.tsslPrompt.Spring = true;
            // 
            // tabLogging
            // 
            this.tabLogging.BackColor = System.Drawing.Color.Transparent;
            this.tabLogging.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.Caption = "";
            this.tabLogging.Controls.Add(this.rbtHiddenTemp);
            this.tabLogging.Controls.Add(this.rbtDisplayTemp);
            this.tabLogging.Controls.Add(this.btnSetting);
            this.tabLogging.Controls.Add(this.rbtCancelZero);
            this.tabLogging.Controls.Add(this.rbtnCustomName);
            this.tabLogging.Controls.Add(this.btnZero);
            this.tabLogging.Controls.Add(this.btnRefreshAll);
            resources.ApplyResources(this.tabLogging, "tabLogging");
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Opacity = 255;
            this.tabLogging.Speed = 1;
            // 
            // rbtHiddenTemp
            // 
            this.rbtHiddenTemp.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rbtHiddenTemp, "rbtHiddenTemp");
            this.rbtHiddenTemp.filename = null;
            this.rbtHiddenTemp.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtHiddenTemp.FlatAppearance.BorderSize = 0;
            this.rbtHiddenTemp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtHiddenTemp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtHiddenTemp.folder = null;
            this.rbtHiddenTemp.Image = global::torlaRia.Properties.Resources.Remove;
            this.rbtHiddenTemp.img = global::torlaRia.Properties.Resources.Remove;
            this.rbtHiddenTemp.img_back = null;
            this.rbtHiddenTemp.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtHiddenTemp.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtHiddenTemp.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtHiddenTemp.InfoComment = "Watch the last and critical error logs";
            this.rbtHiddenTemp.InfoImage = "";
            this.rbtHiddenTemp.InfoTitle = "Log Window";
            this.rbtHiddenTemp.Name = "rbtHiddenTemp";
            this.rbtHiddenTemp.UseVisualStyleBackColor = true;
            this.rbtHiddenTemp.Click += new System.EventHandler(this.rbtHiddenTemp_Click);
            // 
            // rbtDisplayTemp
            // 
            this.rbtDisplayTemp.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rbtDisplayTemp, "rbtDisplayTemp");
            this.rbtDisplayTemp.filename = null;
            this.rbtDisplayTemp.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtDisplayTemp.FlatAppearance.BorderSize = 0;
            this.rbtDisplayTemp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtDisplayTemp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtDisplayTemp.folder = null;
            this.rbtDisplayTemp.Image = global::torlaRia.Properties.Resources.Add;
            this.rbtDisplayTemp.img = global::torlaRia.Properties.Resources.Add;
            this.rbtDisplayTemp.img_back = null;
            this.rbtDisplayTemp.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtDisplayTemp.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtDisplayTemp.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtDisplayTemp.InfoComment = "Watch the last and critical error logs";
            this.rbtDisplayTemp.InfoImage = "";
            this.rbtDisplayTemp.InfoTitle = "Log Window";
            this.rbtDisplayTemp.Name = "rbtDisplayTemp";
            this.rbtDisplayTemp.UseVisualStyleBackColor = true;
            this.rbtDisplayTemp.Click += new System.EventHandler(this.rbtDisplayTemp_Click);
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
            this.btnSetting.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // rbtCancelZero
            // 
            this.rbtCancelZero.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rbtCancelZero, "rbtCancelZero");
            this.rbtCancelZero.filename = null;
            this.rbtCancelZero.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtCancelZero.FlatAppearance.BorderSize = 0;
            this.rbtCancelZero.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtCancelZero.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtCancelZero.folder = null;
            this.rbtCancelZero.Image = global::torlaRia.Properties.Resources.CancelZero;
            this.rbtCancelZero.img = global::torlaRia.Properties.Resources.CancelZero;
            this.rbtCancelZero.img_back = null;
            this.rbtCancelZero.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtCancelZero.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtCancelZero.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtCancelZero.InfoComment = "Watch the last and critical error logs";
            this.rbtCancelZero.InfoImage = "";
            this.rbtCancelZero.InfoTitle = "Log Window";
            this.rbtCancelZero.Name = "rbtCancelZero";
            this.rbtCancelZero.UseVisualStyleBackColor = true;
            this.rbtCancelZero.Click += new System.EventHandler(this.btnCancelZero_Click);
            // 
            // rbtnCustomName
            // 
            this.rbtnCustomName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rbtnCustomName, "rbtnCustomName");
            this.rbtnCustomName.filename = null;
            this.rbtnCustomName.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtnCustomName.FlatAppearance.BorderSize = 0;
            this.rbtnCustomName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtnCustomName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtnCustomName.folder = null;
            this.rbtnCustomName.Image = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img_back = null;
            this.rbtnCustomName.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomName.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomName.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtnCustomName.InfoComment = "";
            this.rbtnCustomName.InfoImage = "";
            this.rbtnCustomName.InfoTitle = "";
            this.rbtnCustomName.Name = "rbtnCustomName";
            this.rbtnCustomName.UseVisualStyleBackColor = true;
            this.rbtnCustomName.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // btnZero
            // 
            this.btnZero.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnZero, "btnZero");
            this.btnZero.filename = null;
            this.btnZero.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnZero.FlatAppearance.BorderSize = 0;
            this.btnZero.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnZero.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnZero.folder = null;
            this.btnZero.Image = global::torlaRia.Properties.Resources.zero;
            this.btnZero.img = global::torlaRia.Properties.Resources.zero;
            this.btnZero.img_back = null;
            this.btnZero.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnZero.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnZero.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnZero.InfoComment = "Watch the last and critical error logs";
            this.btnZero.InfoImage = "";
            this.btnZero.InfoTitle = "Log Window";
            this.btnZero.Name = "btnZero";
            this.btnZero.UseVisualStyleBackColor = true;
            this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
            // 
            // btnRefreshAll
            // 
            this.btnRefreshAll.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnRefreshAll, "btnRefreshAll");
            this.btnRefreshAll.filename = null;
            this.btnRefreshAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefreshAll.FlatAppearance.BorderSize = 0;
            this.btnRefreshAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefreshAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefreshAll.folder = null;
            this.btnRefreshAll.Image = global::torlaRia.Properties.Resources.iDPGRefresh;
            this.btnRefreshAll.img = global::torlaRia.Properties.Resources.iDPGRefresh;
            this.btnRefreshAll.img_back = null;
            this.btnRefreshAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRefreshAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRefreshAll.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefreshAll.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnRefreshAll.InfoImage = "diagram.png";
            this.btnRefreshAll.InfoTitle = "Set the main parameters";
            this.btnRefreshAll.Name = "btnRefreshAll";
            this.btnRefreshAll.UseVisualStyleBackColor = true;
            this.btnRefreshAll.Click += new System.EventHandler(this.btnRefreshAll_Click);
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
            // DPSEXInstrumentConsole
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DPSEXInstrumentConsole";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dpgInstrumentConsole_FormClosing);
            this.Load += new System.EventHandler(this.dpgConsole_Load);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.gbDataBits.ResumeLayout(false);
            this.gbDataBits.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.gbStatus.ResumeLayout(false);
            this.gbInformation.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabLogging.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabSetting;
        private RibbonStyle.TabPanel tabLogging;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.RibbonButton btnRefreshAll;
        private RibbonStyle.RibbonButton btnZero;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslPrompt;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuRemove;
        private System.Windows.Forms.ToolStripMenuItem menuLoad;
        private System.Windows.Forms.ToolStripMenuItem menuVerify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel pnlInfo;
        private RibbonStyle.RibbonButton btnSetting;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox gbStatus;
        private System.Windows.Forms.Label lblPressure;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.Label labTemperature;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox gbInformation;
        private System.Windows.Forms.Label lblSN;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private RibbonStyle.RibbonButton rbtCancelZero;
        private RibbonStyle.RibbonButton rbtnCustomName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbxPressureUnit;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox gbDataBits;
        private System.Windows.Forms.RadioButton rbtnDigit7;
        private System.Windows.Forms.RadioButton rbtnDigit6;
        private System.Windows.Forms.RadioButton rbtnDigit5;
        private System.Windows.Forms.Label lblTemperatureUnit;
        private System.Windows.Forms.Label lblPressureUnit;
        private System.Windows.Forms.ComboBox cbxTemperatureUnit;
        private System.Windows.Forms.Label label4;
        private RibbonStyle.RibbonButton rbtDisplayTemp;
        private RibbonStyle.RibbonButton rbtHiddenTemp;
        private System.Windows.Forms.ComboBox cbRangeList;
    }
}
