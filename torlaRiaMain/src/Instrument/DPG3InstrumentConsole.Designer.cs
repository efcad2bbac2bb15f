namespace torlaRia.Main.Instrument
{
    partial class DPG3InstrumentConsole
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPG3InstrumentConsole));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cbxContents = new System.Windows.Forms.ComboBox();
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.cbxFilterType = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.rdbFilterOff = new System.Windows.Forms.RadioButton();
            this.rdbFilterOn = new System.Windows.Forms.RadioButton();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.label26 = new System.Windows.Forms.Label();
            this.gbAutoPowerOff = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbxAutoPowerOffTime = new System.Windows.Forms.ComboBox();
            this.rdbAutoPowerOffOff = new System.Windows.Forms.RadioButton();
            this.rdbAutoPowerOffON = new System.Windows.Forms.RadioButton();
            this.gbDataBits = new System.Windows.Forms.GroupBox();
            this.rbtnDigit6 = new System.Windows.Forms.RadioButton();
            this.rbtnDigit5 = new System.Windows.Forms.RadioButton();
            this.rbtnDigit4 = new System.Windows.Forms.RadioButton();
            this.gbTare = new System.Windows.Forms.GroupBox();
            this.labTareUnit = new System.Windows.Forms.Label();
            this.rdbTareOFF = new System.Windows.Forms.RadioButton();
            this.rdbTareON = new System.Windows.Forms.RadioButton();
            this.label21 = new System.Windows.Forms.Label();
            this.nudTARE = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxPressureType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxPressureUnit = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.gbBackLight = new System.Windows.Forms.GroupBox();
            this.nudBackPercent = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.nudBackTime = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.rdbBackOFF = new System.Windows.Forms.RadioButton();
            this.rdbBackOn = new System.Windows.Forms.RadioButton();
            this.gbAlarm = new System.Windows.Forms.GroupBox();
            this.labAlarmUpperUnit = new System.Windows.Forms.Label();
            this.rdbAlarmOFF = new System.Windows.Forms.RadioButton();
            this.rdbAlarmOn = new System.Windows.Forms.RadioButton();
            this.nudAlarmUpper = new System.Windows.Forms.NumericUpDown();
            this.nudAlarmLower = new System.Windows.Forms.NumericUpDown();
            this.labAlarmLowerUnit = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.gbDateTime = new System.Windows.Forms.GroupBox();
            this.chkSyncSystemTime = new System.Windows.Forms.CheckBox();
            this.dtDateTime = new System.Windows.Forms.DateTimePicker();
            this.gbRefreshRate = new System.Windows.Forms.GroupBox();
            this.rdbRateL = new System.Windows.Forms.RadioButton();
            this.rdbRateN = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.nudRateCounts = new System.Windows.Forms.NumericUpDown();
            this.nudRateTime = new System.Windows.Forms.NumericUpDown();
            this.gbCustomUnit = new System.Windows.Forms.GroupBox();
            this.nudCustomUnit = new System.Windows.Forms.NumericUpDown();
            this.labCunsomeUnit = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.lblPressure = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.labTemperature = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.gbInformation = new System.Windows.Forms.GroupBox();
            this.lblUpperPeak = new System.Windows.Forms.Label();
            this.lblDataLogging = new System.Windows.Forms.Label();
            this.lblSN = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblBattery = new System.Windows.Forms.Label();
            this.lblLowerPeak = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.lblModel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabLogging = new RibbonStyle.TabPanel();
            this.rdbUnLock = new RibbonStyle.RibbonButton();
            this.rdbLock = new RibbonStyle.RibbonButton();
            this.rdbUnBackLight = new RibbonStyle.RibbonButton();
            this.rdbBackLight = new RibbonStyle.RibbonButton();
            this.btnDataLogging = new RibbonStyle.RibbonButton();
            this.btnSetting = new RibbonStyle.RibbonButton();
            this.btnClearPeak = new RibbonStyle.RibbonButton();
            this.rbtnCustomName = new RibbonStyle.RibbonButton();
            this.rbtCalibration = new RibbonStyle.RibbonButton();
            this.btnZero = new RibbonStyle.RibbonButton();
            this.btnRefreshAll = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabSetting = new RibbonStyle.Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslPrompt = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            this.gbAutoPowerOff.SuspendLayout();
            this.gbDataBits.SuspendLayout();
            this.gbTare.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTARE)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.gbBackLight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBackPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBackTime)).BeginInit();
            this.gbAlarm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlarmUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlarmLower)).BeginInit();
            this.gbDateTime.SuspendLayout();
            this.gbRefreshRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRateCounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRateTime)).BeginInit();
            this.gbCustomUnit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomUnit)).BeginInit();
            this.gbStatus.SuspendLayout();
            this.gbInformation.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabInstrument);
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage1
            // 
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.pnlInfo);
            this.tabStripPage1.Controls.Add(this.tabLogging);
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
            this.pnlInfo.AutoScroll = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.gbFilter);
            this.groupBox3.Controls.Add(this.gbAutoPowerOff);
            this.groupBox3.Controls.Add(this.gbDataBits);
            this.groupBox3.Controls.Add(this.gbTare);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Controls.Add(this.gbBackLight);
            this.groupBox3.Controls.Add(this.gbAlarm);
            this.groupBox3.Controls.Add(this.gbDateTime);
            this.groupBox3.Controls.Add(this.gbRefreshRate);
            this.groupBox3.Controls.Add(this.gbCustomUnit);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.cbxContents);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // cbxContents
            // 
            resources.ApplyResources(this.cbxContents, "cbxContents");
            this.cbxContents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxContents.FormattingEnabled = true;
            this.cbxContents.Name = "cbxContents";
            // 
            // gbFilter
            // 
            resources.ApplyResources(this.gbFilter, "gbFilter");
            this.gbFilter.Controls.Add(this.numericUpDown1);
            this.gbFilter.Controls.Add(this.numericUpDown2);
            this.gbFilter.Controls.Add(this.label24);
            this.gbFilter.Controls.Add(this.label25);
            this.gbFilter.Controls.Add(this.cbxFilterType);
            this.gbFilter.Controls.Add(this.label18);
            this.gbFilter.Controls.Add(this.rdbFilterOff);
            this.gbFilter.Controls.Add(this.rdbFilterOn);
            this.gbFilter.Controls.Add(this.numericUpDown3);
            this.gbFilter.Controls.Add(this.label26);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.TabStop = false;
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            // 
            // numericUpDown2
            // 
            resources.ApplyResources(this.numericUpDown2, "numericUpDown2");
            this.numericUpDown2.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // cbxFilterType
            // 
            resources.ApplyResources(this.cbxFilterType, "cbxFilterType");
            this.cbxFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFilterType.FormattingEnabled = true;
            this.cbxFilterType.Name = "cbxFilterType";
            this.cbxFilterType.SelectedIndexChanged += new System.EventHandler(this.cbxFilterType_SelectedIndexChanged);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // rdbFilterOff
            // 
            resources.ApplyResources(this.rdbFilterOff, "rdbFilterOff");
            this.rdbFilterOff.Name = "rdbFilterOff";
            this.rdbFilterOff.UseVisualStyleBackColor = true;
            this.rdbFilterOff.CheckedChanged += new System.EventHandler(this.rdbFilterOff_CheckedChanged);
            // 
            // rdbFilterOn
            // 
            resources.ApplyResources(this.rdbFilterOn, "rdbFilterOn");
            this.rdbFilterOn.Checked = true;
            this.rdbFilterOn.Name = "rdbFilterOn";
            this.rdbFilterOn.TabStop = true;
            this.rdbFilterOn.UseVisualStyleBackColor = true;
            // 
            // numericUpDown3
            // 
            resources.ApplyResources(this.numericUpDown3, "numericUpDown3");
            this.numericUpDown3.DecimalPlaces = 2;
            this.numericUpDown3.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown3.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // gbAutoPowerOff
            // 
            resources.ApplyResources(this.gbAutoPowerOff, "gbAutoPowerOff");
            this.gbAutoPowerOff.Controls.Add(this.label16);
            this.gbAutoPowerOff.Controls.Add(this.cbxAutoPowerOffTime);
            this.gbAutoPowerOff.Controls.Add(this.rdbAutoPowerOffOff);
            this.gbAutoPowerOff.Controls.Add(this.rdbAutoPowerOffON);
            this.gbAutoPowerOff.Name = "gbAutoPowerOff";
            this.gbAutoPowerOff.TabStop = false;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // cbxAutoPowerOffTime
            // 
            resources.ApplyResources(this.cbxAutoPowerOffTime, "cbxAutoPowerOffTime");
            this.cbxAutoPowerOffTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAutoPowerOffTime.FormattingEnabled = true;
            this.cbxAutoPowerOffTime.Items.AddRange(new object[] {
            resources.GetString("cbxAutoPowerOffTime.Items"),
            resources.GetString("cbxAutoPowerOffTime.Items1"),
            resources.GetString("cbxAutoPowerOffTime.Items2"),
            resources.GetString("cbxAutoPowerOffTime.Items3"),
            resources.GetString("cbxAutoPowerOffTime.Items4"),
            resources.GetString("cbxAutoPowerOffTime.Items5")});
            this.cbxAutoPowerOffTime.Name = "cbxAutoPowerOffTime";
            // 
            // rdbAutoPowerOffOff
            // 
            resources.ApplyResources(this.rdbAutoPowerOffOff, "rdbAutoPowerOffOff");
            this.rdbAutoPowerOffOff.Checked = true;
            this.rdbAutoPowerOffOff.Name = "rdbAutoPowerOffOff";
            this.rdbAutoPowerOffOff.TabStop = true;
            this.rdbAutoPowerOffOff.UseVisualStyleBackColor = true;
            // 
            // rdbAutoPowerOffON
            // 
            resources.ApplyResources(this.rdbAutoPowerOffON, "rdbAutoPowerOffON");
            this.rdbAutoPowerOffON.Name = "rdbAutoPowerOffON";
            this.rdbAutoPowerOffON.UseVisualStyleBackColor = true;
            this.rdbAutoPowerOffON.CheckedChanged += new System.EventHandler(this.rdbAutoPowerOffON_CheckedChanged);
            // 
            // gbDataBits
            // 
            resources.ApplyResources(this.gbDataBits, "gbDataBits");
            this.gbDataBits.Controls.Add(this.rbtnDigit6);
            this.gbDataBits.Controls.Add(this.rbtnDigit5);
            this.gbDataBits.Controls.Add(this.rbtnDigit4);
            this.gbDataBits.Name = "gbDataBits";
            this.gbDataBits.TabStop = false;
            // 
            // rbtnDigit6
            // 
            resources.ApplyResources(this.rbtnDigit6, "rbtnDigit6");
            this.rbtnDigit6.Checked = true;
            this.rbtnDigit6.Name = "rbtnDigit6";
            this.rbtnDigit6.TabStop = true;
            this.rbtnDigit6.UseVisualStyleBackColor = true;
            // 
            // rbtnDigit5
            // 
            resources.ApplyResources(this.rbtnDigit5, "rbtnDigit5");
            this.rbtnDigit5.Name = "rbtnDigit5";
            this.rbtnDigit5.UseVisualStyleBackColor = true;
            // 
            // rbtnDigit4
            // 
            resources.ApplyResources(this.rbtnDigit4, "rbtnDigit4");
            this.rbtnDigit4.Name = "rbtnDigit4";
            this.rbtnDigit4.UseVisualStyleBackColor = true;
            // 
            // gbTare
            // 
            resources.ApplyResources(this.gbTare, "gbTare");
            this.gbTare.Controls.Add(this.labTareUnit);
            this.gbTare.Controls.Add(this.rdbTareOFF);
            this.gbTare.Controls.Add(this.rdbTareON);
            this.gbTare.Controls.Add(this.label21);
            this.gbTare.Controls.Add(this.nudTARE);
            this.gbTare.Name = "gbTare";
            this.gbTare.TabStop = false;
            // 
            // labTareUnit
            // 
            resources.ApplyResources(this.labTareUnit, "labTareUnit");
            this.labTareUnit.Name = "labTareUnit";
            // 
            // rdbTareOFF
            // 
            resources.ApplyResources(this.rdbTareOFF, "rdbTareOFF");
            this.rdbTareOFF.Checked = true;
            this.rdbTareOFF.Name = "rdbTareOFF";
            this.rdbTareOFF.TabStop = true;
            this.rdbTareOFF.UseVisualStyleBackColor = true;
            // 
            // rdbTareON
            // 
            resources.ApplyResources(this.rdbTareON, "rdbTareON");
            this.rdbTareON.Name = "rdbTareON";
            this.rdbTareON.UseVisualStyleBackColor = true;
            this.rdbTareON.CheckedChanged += new System.EventHandler(this.rdbTareON_CheckedChanged);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // nudTARE
            // 
            resources.ApplyResources(this.nudTARE, "nudTARE");
            this.nudTARE.DecimalPlaces = 4;
            this.nudTARE.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudTARE.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147483648});
            this.nudTARE.Name = "nudTARE";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbxPressureType);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cbxPressureUnit);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbxPressureType
            // 
            resources.ApplyResources(this.cbxPressureType, "cbxPressureType");
            this.cbxPressureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPressureType.FormattingEnabled = true;
            this.cbxPressureType.Name = "cbxPressureType";
            this.cbxPressureType.SelectedIndexChanged += new System.EventHandler(this.cbxPressureType_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbxPressureUnit
            // 
            resources.ApplyResources(this.cbxPressureUnit, "cbxPressureUnit");
            this.cbxPressureUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPressureUnit.FormattingEnabled = true;
            this.cbxPressureUnit.Name = "cbxPressureUnit";
            this.cbxPressureUnit.SelectedIndexChanged += new System.EventHandler(this.cbxPressureUnit_SelectedIndexChanged);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // gbBackLight
            // 
            resources.ApplyResources(this.gbBackLight, "gbBackLight");
            this.gbBackLight.Controls.Add(this.nudBackPercent);
            this.gbBackLight.Controls.Add(this.label8);
            this.gbBackLight.Controls.Add(this.label13);
            this.gbBackLight.Controls.Add(this.nudBackTime);
            this.gbBackLight.Controls.Add(this.label23);
            this.gbBackLight.Controls.Add(this.label14);
            this.gbBackLight.Controls.Add(this.rdbBackOFF);
            this.gbBackLight.Controls.Add(this.rdbBackOn);
            this.gbBackLight.Name = "gbBackLight";
            this.gbBackLight.TabStop = false;
            // 
            // nudBackPercent
            // 
            resources.ApplyResources(this.nudBackPercent, "nudBackPercent");
            this.nudBackPercent.Name = "nudBackPercent";
            this.nudBackPercent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // nudBackTime
            // 
            resources.ApplyResources(this.nudBackTime, "nudBackTime");
            this.nudBackTime.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.nudBackTime.Name = "nudBackTime";
            this.nudBackTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // rdbBackOFF
            // 
            resources.ApplyResources(this.rdbBackOFF, "rdbBackOFF");
            this.rdbBackOFF.Checked = true;
            this.rdbBackOFF.Name = "rdbBackOFF";
            this.rdbBackOFF.TabStop = true;
            this.rdbBackOFF.UseVisualStyleBackColor = true;
            // 
            // rdbBackOn
            // 
            resources.ApplyResources(this.rdbBackOn, "rdbBackOn");
            this.rdbBackOn.Name = "rdbBackOn";
            this.rdbBackOn.UseVisualStyleBackColor = true;
            // 
            // gbAlarm
            // 
            resources.ApplyResources(this.gbAlarm, "gbAlarm");
            this.gbAlarm.Controls.Add(this.labAlarmUpperUnit);
            this.gbAlarm.Controls.Add(this.rdbAlarmOFF);
            this.gbAlarm.Controls.Add(this.rdbAlarmOn);
            this.gbAlarm.Controls.Add(this.nudAlarmUpper);
            this.gbAlarm.Controls.Add(this.nudAlarmLower);
            this.gbAlarm.Controls.Add(this.labAlarmLowerUnit);
            this.gbAlarm.Controls.Add(this.label19);
            this.gbAlarm.Controls.Add(this.label20);
            this.gbAlarm.Name = "gbAlarm";
            this.gbAlarm.TabStop = false;
            // 
            // labAlarmUpperUnit
            // 
            resources.ApplyResources(this.labAlarmUpperUnit, "labAlarmUpperUnit");
            this.labAlarmUpperUnit.Name = "labAlarmUpperUnit";
            // 
            // rdbAlarmOFF
            // 
            resources.ApplyResources(this.rdbAlarmOFF, "rdbAlarmOFF");
            this.rdbAlarmOFF.Checked = true;
            this.rdbAlarmOFF.Name = "rdbAlarmOFF";
            this.rdbAlarmOFF.TabStop = true;
            this.rdbAlarmOFF.UseVisualStyleBackColor = true;
            // 
            // rdbAlarmOn
            // 
            resources.ApplyResources(this.rdbAlarmOn, "rdbAlarmOn");
            this.rdbAlarmOn.Name = "rdbAlarmOn";
            this.rdbAlarmOn.UseVisualStyleBackColor = true;
            this.rdbAlarmOn.CheckedChanged += new System.EventHandler(this.rdbAlarmOn_CheckedChanged);
            // 
            // nudAlarmUpper
            // 
            resources.ApplyResources(this.nudAlarmUpper, "nudAlarmUpper");
            this.nudAlarmUpper.DecimalPlaces = 4;
            this.nudAlarmUpper.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudAlarmUpper.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147483648});
            this.nudAlarmUpper.Name = "nudAlarmUpper";
            // 
            // nudAlarmLower
            // 
            resources.ApplyResources(this.nudAlarmLower, "nudAlarmLower");
            this.nudAlarmLower.DecimalPlaces = 4;
            this.nudAlarmLower.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudAlarmLower.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147483648});
            this.nudAlarmLower.Name = "nudAlarmLower";
            // 
            // labAlarmLowerUnit
            // 
            resources.ApplyResources(this.labAlarmLowerUnit, "labAlarmLowerUnit");
            this.labAlarmLowerUnit.Name = "labAlarmLowerUnit";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // gbDateTime
            // 
            resources.ApplyResources(this.gbDateTime, "gbDateTime");
            this.gbDateTime.Controls.Add(this.chkSyncSystemTime);
            this.gbDateTime.Controls.Add(this.dtDateTime);
            this.gbDateTime.Name = "gbDateTime";
            this.gbDateTime.TabStop = false;
            // 
            // chkSyncSystemTime
            // 
            resources.ApplyResources(this.chkSyncSystemTime, "chkSyncSystemTime");
            this.chkSyncSystemTime.Checked = true;
            this.chkSyncSystemTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSyncSystemTime.Name = "chkSyncSystemTime";
            this.chkSyncSystemTime.UseVisualStyleBackColor = true;
            this.chkSyncSystemTime.CheckedChanged += new System.EventHandler(this.chkSyncSystemTime_CheckedChanged);
            // 
            // dtDateTime
            // 
            resources.ApplyResources(this.dtDateTime, "dtDateTime");
            this.dtDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDateTime.Name = "dtDateTime";
            // 
            // gbRefreshRate
            // 
            resources.ApplyResources(this.gbRefreshRate, "gbRefreshRate");
            this.gbRefreshRate.Controls.Add(this.rdbRateL);
            this.gbRefreshRate.Controls.Add(this.rdbRateN);
            this.gbRefreshRate.Controls.Add(this.label15);
            this.gbRefreshRate.Controls.Add(this.label12);
            this.gbRefreshRate.Controls.Add(this.label11);
            this.gbRefreshRate.Controls.Add(this.nudRateCounts);
            this.gbRefreshRate.Controls.Add(this.nudRateTime);
            this.gbRefreshRate.Name = "gbRefreshRate";
            this.gbRefreshRate.TabStop = false;
            // 
            // rdbRateL
            // 
            resources.ApplyResources(this.rdbRateL, "rdbRateL");
            this.rdbRateL.Name = "rdbRateL";
            this.rdbRateL.UseVisualStyleBackColor = true;
            // 
            // rdbRateN
            // 
            resources.ApplyResources(this.rdbRateN, "rdbRateN");
            this.rdbRateN.Checked = true;
            this.rdbRateN.Name = "rdbRateN";
            this.rdbRateN.TabStop = true;
            this.rdbRateN.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // nudRateCounts
            // 
            resources.ApplyResources(this.nudRateCounts, "nudRateCounts");
            this.nudRateCounts.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudRateCounts.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRateCounts.Name = "nudRateCounts";
            this.nudRateCounts.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudRateTime
            // 
            resources.ApplyResources(this.nudRateTime, "nudRateTime");
            this.nudRateTime.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudRateTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRateTime.Name = "nudRateTime";
            this.nudRateTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // gbCustomUnit
            // 
            resources.ApplyResources(this.gbCustomUnit, "gbCustomUnit");
            this.gbCustomUnit.Controls.Add(this.nudCustomUnit);
            this.gbCustomUnit.Controls.Add(this.labCunsomeUnit);
            this.gbCustomUnit.Controls.Add(this.label9);
            this.gbCustomUnit.Name = "gbCustomUnit";
            this.gbCustomUnit.TabStop = false;
            // 
            // nudCustomUnit
            // 
            resources.ApplyResources(this.nudCustomUnit, "nudCustomUnit");
            this.nudCustomUnit.DecimalPlaces = 4;
            this.nudCustomUnit.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudCustomUnit.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.nudCustomUnit.Name = "nudCustomUnit";
            // 
            // labCunsomeUnit
            // 
            resources.ApplyResources(this.labCunsomeUnit, "labCunsomeUnit");
            this.labCunsomeUnit.Name = "labCunsomeUnit";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // gbStatus
            // 
            resources.ApplyResources(this.gbStatus, "gbStatus");
            this.gbStatus.Controls.Add(this.lblPressure);
            this.gbStatus.Controls.Add(this.lblTemperature);
            this.gbStatus.Controls.Add(this.labTemperature);
            this.gbStatus.Controls.Add(this.label7);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.TabStop = false;
            // 
            // lblPressure
            // 
            resources.ApplyResources(this.lblPressure, "lblPressure");
            this.lblPressure.Name = "lblPressure";
            // 
            // lblTemperature
            // 
            resources.ApplyResources(this.lblTemperature, "lblTemperature");
            this.lblTemperature.Name = "lblTemperature";
            // 
            // labTemperature
            // 
            resources.ApplyResources(this.labTemperature, "labTemperature");
            this.labTemperature.BackColor = System.Drawing.Color.White;
            this.labTemperature.Name = "labTemperature";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // gbInformation
            // 
            resources.ApplyResources(this.gbInformation, "gbInformation");
            this.gbInformation.Controls.Add(this.lblUpperPeak);
            this.gbInformation.Controls.Add(this.lblDataLogging);
            this.gbInformation.Controls.Add(this.lblSN);
            this.gbInformation.Controls.Add(this.lblVersion);
            this.gbInformation.Controls.Add(this.lblBattery);
            this.gbInformation.Controls.Add(this.lblLowerPeak);
            this.gbInformation.Controls.Add(this.lblRange);
            this.gbInformation.Controls.Add(this.label51);
            this.gbInformation.Controls.Add(this.lblModel);
            this.gbInformation.Controls.Add(this.label10);
            this.gbInformation.Controls.Add(this.label6);
            this.gbInformation.Controls.Add(this.label5);
            this.gbInformation.Controls.Add(this.label17);
            this.gbInformation.Controls.Add(this.label3);
            this.gbInformation.Controls.Add(this.label2);
            this.gbInformation.Controls.Add(this.label1);
            this.gbInformation.Name = "gbInformation";
            this.gbInformation.TabStop = false;
            // 
            // lblUpperPeak
            // 
            resources.ApplyResources(this.lblUpperPeak, "lblUpperPeak");
            this.lblUpperPeak.Name = "lblUpperPeak";
            // 
            // lblDataLogging
            // 
            resources.ApplyResources(this.lblDataLogging, "lblDataLogging");
            this.lblDataLogging.Name = "lblDataLogging";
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
            // lblBattery
            // 
            resources.ApplyResources(this.lblBattery, "lblBattery");
            this.lblBattery.Name = "lblBattery";
            // 
            // lblLowerPeak
            // 
            resources.ApplyResources(this.lblLowerPeak, "lblLowerPeak");
            this.lblLowerPeak.Name = "lblLowerPeak";
            // 
            // lblRange
            // 
            resources.ApplyResources(this.lblRange, "lblRange");
            this.lblRange.Name = "lblRange";
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // 
            // lblModel
            // 
            resources.ApplyResources(this.lblModel, "lblModel");
            this.lblModel.Name = "lblModel";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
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
            // tabLogging
            // 
            resources.ApplyResources(this.tabLogging, "tabLogging");
            this.tabLogging.BackColor = System.Drawing.Color.Transparent;
            this.tabLogging.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabLogging.Caption = "";
            this.tabLogging.Controls.Add(this.rdbUnLock);
            this.tabLogging.Controls.Add(this.rdbLock);
            this.tabLogging.Controls.Add(this.rdbUnBackLight);
            this.tabLogging.Controls.Add(this.rdbBackLight);
            this.tabLogging.Controls.Add(this.btnDataLogging);
            this.tabLogging.Controls.Add(this.btnSetting);
            this.tabLogging.Controls.Add(this.btnClearPeak);
            this.tabLogging.Controls.Add(this.rbtnCustomName);
            this.tabLogging.Controls.Add(this.rbtCalibration);
            this.tabLogging.Controls.Add(this.btnZero);
            this.tabLogging.Controls.Add(this.btnRefreshAll);
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Opacity = 255;
            this.tabLogging.Speed = 1;
            // 
            // rdbUnLock
            // 
            resources.ApplyResources(this.rdbUnLock, "rdbUnLock");
            this.rdbUnLock.BackColor = System.Drawing.Color.Transparent;
            this.rdbUnLock.filename = null;
            this.rdbUnLock.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbUnLock.FlatAppearance.BorderSize = 0;
            this.rdbUnLock.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbUnLock.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbUnLock.folder = null;
            this.rdbUnLock.Image = global::torlaRia.Properties.Resources.LockOFF;
            this.rdbUnLock.img = global::torlaRia.Properties.Resources.LockOFF;
            this.rdbUnLock.img_back = null;
            this.rdbUnLock.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rdbUnLock.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rdbUnLock.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rdbUnLock.InfoComment = "Watch the last and critical error logs";
            this.rdbUnLock.InfoImage = "";
            this.rdbUnLock.InfoTitle = "Log Window";
            this.rdbUnLock.Name = "rdbUnLock";
            this.rdbUnLock.UseVisualStyleBackColor = true;
            this.rdbUnLock.Click += new System.EventHandler(this.rdbUnLock_Click);
            // 
            // rdbLock
            // 
            resources.ApplyResources(this.rdbLock, "rdbLock");
            this.rdbLock.BackColor = System.Drawing.Color.Transparent;
            this.rdbLock.filename = null;
            this.rdbLock.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbLock.FlatAppearance.BorderSize = 0;
            this.rdbLock.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbLock.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbLock.folder = null;
            this.rdbLock.Image = global::torlaRia.Properties.Resources.LockON;
            this.rdbLock.img = global::torlaRia.Properties.Resources.LockON;
            this.rdbLock.img_back = null;
            this.rdbLock.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rdbLock.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rdbLock.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rdbLock.InfoComment = "Watch the last and critical error logs";
            this.rdbLock.InfoImage = "";
            this.rdbLock.InfoTitle = "Log Window";
            this.rdbLock.Name = "rdbLock";
            this.rdbLock.UseVisualStyleBackColor = true;
            this.rdbLock.Click += new System.EventHandler(this.rdbLock_Click);
            // 
            // rdbUnBackLight
            // 
            resources.ApplyResources(this.rdbUnBackLight, "rdbUnBackLight");
            this.rdbUnBackLight.BackColor = System.Drawing.Color.Transparent;
            this.rdbUnBackLight.filename = null;
            this.rdbUnBackLight.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbUnBackLight.FlatAppearance.BorderSize = 0;
            this.rdbUnBackLight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbUnBackLight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbUnBackLight.folder = null;
            this.rdbUnBackLight.Image = global::torlaRia.Properties.Resources.LampOFF;
            this.rdbUnBackLight.img = global::torlaRia.Properties.Resources.LampOFF;
            this.rdbUnBackLight.img_back = null;
            this.rdbUnBackLight.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rdbUnBackLight.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rdbUnBackLight.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rdbUnBackLight.InfoComment = "Watch the last and critical error logs";
            this.rdbUnBackLight.InfoImage = "";
            this.rdbUnBackLight.InfoTitle = "Log Window";
            this.rdbUnBackLight.Name = "rdbUnBackLight";
            this.rdbUnBackLight.UseVisualStyleBackColor = true;
            this.rdbUnBackLight.Click += new System.EventHandler(this.rdbUnBackLight_Click);
            // 
            // rdbBackLight
            // 
            resources.ApplyResources(this.rdbBackLight, "rdbBackLight");
            this.rdbBackLight.BackColor = System.Drawing.Color.Transparent;
            this.rdbBackLight.filename = null;
            this.rdbBackLight.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbBackLight.FlatAppearance.BorderSize = 0;
            this.rdbBackLight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbBackLight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbBackLight.folder = null;
            this.rdbBackLight.Image = global::torlaRia.Properties.Resources.LampON;
            this.rdbBackLight.img = global::torlaRia.Properties.Resources.LampON;
            this.rdbBackLight.img_back = null;
            this.rdbBackLight.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rdbBackLight.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rdbBackLight.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rdbBackLight.InfoComment = "Watch the last and critical error logs";
            this.rdbBackLight.InfoImage = "";
            this.rdbBackLight.InfoTitle = "Log Window";
            this.rdbBackLight.Name = "rdbBackLight";
            this.rdbBackLight.UseVisualStyleBackColor = true;
            this.rdbBackLight.Click += new System.EventHandler(this.rdbBackLight_Click);
            // 
            // btnDataLogging
            // 
            resources.ApplyResources(this.btnDataLogging, "btnDataLogging");
            this.btnDataLogging.BackColor = System.Drawing.Color.Transparent;
            this.btnDataLogging.filename = null;
            this.btnDataLogging.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDataLogging.FlatAppearance.BorderSize = 0;
            this.btnDataLogging.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDataLogging.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDataLogging.folder = null;
            this.btnDataLogging.Image = global::torlaRia.Properties.Resources.DataLogging;
            this.btnDataLogging.img = global::torlaRia.Properties.Resources.DataLogging;
            this.btnDataLogging.img_back = null;
            this.btnDataLogging.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDataLogging.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDataLogging.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnDataLogging.InfoComment = "Watch the last and critical error logs";
            this.btnDataLogging.InfoImage = "";
            this.btnDataLogging.InfoTitle = "Log Window";
            this.btnDataLogging.Name = "btnDataLogging";
            this.btnDataLogging.UseVisualStyleBackColor = true;
            this.btnDataLogging.Click += new System.EventHandler(this.btnDataLogging_Click);
            // 
            // btnSetting
            // 
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.BackColor = System.Drawing.Color.Transparent;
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
            // btnClearPeak
            // 
            resources.ApplyResources(this.btnClearPeak, "btnClearPeak");
            this.btnClearPeak.BackColor = System.Drawing.Color.Transparent;
            this.btnClearPeak.filename = null;
            this.btnClearPeak.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClearPeak.FlatAppearance.BorderSize = 0;
            this.btnClearPeak.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClearPeak.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClearPeak.folder = null;
            this.btnClearPeak.Image = global::torlaRia.Properties.Resources.ClearPeak;
            this.btnClearPeak.img = global::torlaRia.Properties.Resources.ClearPeak;
            this.btnClearPeak.img_back = null;
            this.btnClearPeak.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnClearPeak.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnClearPeak.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnClearPeak.InfoComment = "Watch the last and critical error logs";
            this.btnClearPeak.InfoImage = "";
            this.btnClearPeak.InfoTitle = "Log Window";
            this.btnClearPeak.Name = "btnClearPeak";
            this.btnClearPeak.UseVisualStyleBackColor = true;
            this.btnClearPeak.Click += new System.EventHandler(this.btnClearPeak_Click);
            // 
            // rbtnCustomName
            // 
            resources.ApplyResources(this.rbtnCustomName, "rbtnCustomName");
            this.rbtnCustomName.BackColor = System.Drawing.Color.Transparent;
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
            // rbtCalibration
            // 
            resources.ApplyResources(this.rbtCalibration, "rbtCalibration");
            this.rbtCalibration.BackColor = System.Drawing.Color.Transparent;
            this.rbtCalibration.filename = null;
            this.rbtCalibration.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtCalibration.FlatAppearance.BorderSize = 0;
            this.rbtCalibration.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtCalibration.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rbtCalibration.folder = null;
            this.rbtCalibration.Image = global::torlaRia.Properties.Resources.Verify;
            this.rbtCalibration.img = global::torlaRia.Properties.Resources.Verify;
            this.rbtCalibration.img_back = null;
            this.rbtCalibration.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtCalibration.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtCalibration.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.rbtCalibration.InfoComment = "Watch the last and critical error logs";
            this.rbtCalibration.InfoImage = "";
            this.rbtCalibration.InfoTitle = "Log Window";
            this.rbtCalibration.Name = "rbtCalibration";
            this.rbtCalibration.UseVisualStyleBackColor = true;
            this.rbtCalibration.Click += new System.EventHandler(this.rbtCalibration_Click);
            // 
            // btnZero
            // 
            resources.ApplyResources(this.btnZero, "btnZero");
            this.btnZero.BackColor = System.Drawing.Color.Transparent;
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
            resources.ApplyResources(this.btnRefreshAll, "btnRefreshAll");
            this.btnRefreshAll.BackColor = System.Drawing.Color.Transparent;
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
            // tabStripPage4
            // 
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Speed = 8;
            // 
            // tabPanel4
            // 
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.Caption = "";
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.Caption = "";
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.Caption = "";
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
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
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRemove,
            this.toolStripSeparator1,
            this.menuLoad,
            this.menuVerify});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // menuRemove
            // 
            resources.ApplyResources(this.menuRemove, "menuRemove");
            this.menuRemove.Name = "menuRemove";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // menuLoad
            // 
            resources.ApplyResources(this.menuLoad, "menuLoad");
            this.menuLoad.Name = "menuLoad";
            // 
            // menuVerify
            // 
            resources.ApplyResources(this.menuVerify, "menuVerify");
            this.menuVerify.Name = "menuVerify";
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslPrompt});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsslPrompt
            // 
            resources.ApplyResources(this.tsslPrompt, "tsslPrompt");
            this.tsslPrompt.Name = "tsslPrompt";
            this.tsslPrompt.Spring = true;
            // 
            // DPG3InstrumentConsole
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DPG3InstrumentConsole";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dpgInstrumentConsole_FormClosing);
            this.Load += new System.EventHandler(this.dpgConsole_Load);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            this.gbAutoPowerOff.ResumeLayout(false);
            this.gbAutoPowerOff.PerformLayout();
            this.gbDataBits.ResumeLayout(false);
            this.gbDataBits.PerformLayout();
            this.gbTare.ResumeLayout(false);
            this.gbTare.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTARE)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbBackLight.ResumeLayout(false);
            this.gbBackLight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBackPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBackTime)).EndInit();
            this.gbAlarm.ResumeLayout(false);
            this.gbAlarm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlarmUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlarmLower)).EndInit();
            this.gbDateTime.ResumeLayout(false);
            this.gbDateTime.PerformLayout();
            this.gbRefreshRate.ResumeLayout(false);
            this.gbRefreshRate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRateCounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRateTime)).EndInit();
            this.gbCustomUnit.ResumeLayout(false);
            this.gbCustomUnit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomUnit)).EndInit();
            this.gbStatus.ResumeLayout(false);
            this.gbStatus.PerformLayout();
            this.gbInformation.ResumeLayout(false);
            this.gbInformation.PerformLayout();
            this.tabLogging.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox gbInformation;
        private System.Windows.Forms.GroupBox gbStatus;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox gbDateTime;
        private System.Windows.Forms.GroupBox gbBackLight;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabSetting;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label labAlarmUpperUnit;
        private System.Windows.Forms.Label labTemperature;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblSN;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label labAlarmLowerUnit;
        private System.Windows.Forms.Label labTareUnit;
        private System.Windows.Forms.RadioButton rdbBackOn;
        private System.Windows.Forms.RadioButton rdbBackOFF;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown nudBackTime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nudRateCounts;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nudRateTime;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox gbCustomUnit;
        private System.Windows.Forms.Label labCunsomeUnit;
        private System.Windows.Forms.GroupBox gbRefreshRate;
        private System.Windows.Forms.CheckBox chkSyncSystemTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbTare;
        private System.Windows.Forms.NumericUpDown nudTARE;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox gbAlarm;
        private System.Windows.Forms.NumericUpDown nudAlarmUpper;
        private System.Windows.Forms.NumericUpDown nudAlarmLower;
        private System.Windows.Forms.RadioButton rdbTareON;
        private System.Windows.Forms.RadioButton rdbRateL;
        private System.Windows.Forms.RadioButton rdbRateN;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DateTimePicker dtDateTime;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton rdbAlarmOn;
        private System.Windows.Forms.NumericUpDown nudCustomUnit;
        private System.Windows.Forms.ComboBox cbxPressureUnit;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RadioButton rdbFilterOff;
        private System.Windows.Forms.RadioButton rdbFilterOn;
        private System.Windows.Forms.RadioButton rdbTareOFF;
        private System.Windows.Forms.RadioButton rdbAlarmOFF;
        private System.Windows.Forms.Label lblPressure;
        private System.Windows.Forms.Label lblLowerPeak;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.Label lblUpperPeak;
        private System.Windows.Forms.GroupBox gbAutoPowerOff;
        private System.Windows.Forms.RadioButton rdbAutoPowerOffON;
        private System.Windows.Forms.RadioButton rdbAutoPowerOffOff;
        private System.Windows.Forms.ComboBox cbxAutoPowerOffTime;
        private System.Windows.Forms.Label lblDataLogging;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.NumericUpDown nudBackPercent;
        private System.Windows.Forms.GroupBox gbDataBits;
        private System.Windows.Forms.RadioButton rbtnDigit5;
        private System.Windows.Forms.RadioButton rbtnDigit4;
        private System.Windows.Forms.RadioButton rbtnDigit6;
        private System.Windows.Forms.ComboBox cbxFilterType;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbxPressureType;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label lblBattery;
        private System.Windows.Forms.GroupBox gbFilter;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cbxContents;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslPrompt;
        private RibbonStyle.TabPanel tabLogging;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.RibbonButton btnRefreshAll;
        private RibbonStyle.RibbonButton rdbUnBackLight;
        private RibbonStyle.RibbonButton rdbBackLight;
        private RibbonStyle.RibbonButton rdbUnLock;
        private RibbonStyle.RibbonButton rdbLock;
        private RibbonStyle.RibbonButton btnZero;
        private RibbonStyle.RibbonButton rbtCalibration;
        private RibbonStyle.RibbonButton btnClearPeak;
        private RibbonStyle.RibbonButton rbtnCustomName;
        private RibbonStyle.RibbonButton btnSetting;
        private RibbonStyle.RibbonButton btnDataLogging;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuLoad;
        private System.Windows.Forms.ToolStripMenuItem menuVerify;
    }
}
