using System;
using System.Collections.Generic;
using torlaRia.Main.Resource;
using torlaRia.Main.MyUserControl;
using torlaRia.Main.MyButtonFrm;

namespace torlaRia.Main.Instrument
{
	public partial class dpgInstrumentConsole
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dpgInstrumentConsole));
			this.panel1 = new System.Windows.Forms.Panel();
			this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
			this.tabStripPage1 = new RibbonStyle.TabStripPage();
			this.pnlInfo = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.gbFanShapeGraph = new System.Windows.Forms.GroupBox();
			this.cboMimicPanelMode = new System.Windows.Forms.ComboBox();
			this.gbBackLight = new System.Windows.Forms.GroupBox();
			this.cboBackLightDuration = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.gbUserSpan = new System.Windows.Forms.GroupBox();
			this.btnUserSpanReset = new System.Windows.Forms.Button();
			this.nudUserspanFactor = new System.Windows.Forms.NumericUpDown();
			this.label16 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.lblUserspanOffset = new System.Windows.Forms.Label();
			this.gbTare = new System.Windows.Forms.GroupBox();
			this.nudTARE = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.gbAlarm = new System.Windows.Forms.GroupBox();
			this.nudAlarmUpper = new System.Windows.Forms.NumericUpDown();
			this.nudAlarmLower = new System.Windows.Forms.NumericUpDown();
			this.cboAlarmUnit = new System.Windows.Forms.ComboBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.gbKeyboardLock = new System.Windows.Forms.GroupBox();
			this.rbtnKeyboardUnLock = new System.Windows.Forms.RadioButton();
			this.rbtnKeyboardLock = new System.Windows.Forms.RadioButton();
			this.gbDataBits = new System.Windows.Forms.GroupBox();
			this.rbtnDigit5 = new System.Windows.Forms.RadioButton();
			this.rbtnDigit4 = new System.Windows.Forms.RadioButton();
			this.gbRefreshRate = new System.Windows.Forms.GroupBox();
			this.cboRefreshRates = new System.Windows.Forms.ComboBox();
			this.gbDateTime = new System.Windows.Forms.GroupBox();
			this.chkSyncSystemTime = new System.Windows.Forms.CheckBox();
			this.dtDateTime = new System.Windows.Forms.DateTimePicker();
			this.gbUnits = new System.Windows.Forms.GroupBox();
			this.cboUnits = new System.Windows.Forms.ComboBox();
			this.gbCustomUnit = new System.Windows.Forms.GroupBox();
			this.nudCustomUnit = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.gbStatus = new System.Windows.Forms.GroupBox();
			this.lblUpperPeak = new System.Windows.Forms.Label();
			this.lblPressure = new System.Windows.Forms.Label();
			this.lblBattery = new System.Windows.Forms.Label();
			this.lblLowerPeak = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblTemperature = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.gbInformation = new System.Windows.Forms.GroupBox();
			this.lblDataLogging = new System.Windows.Forms.Label();
			this.lblMfrDate = new System.Windows.Forms.Label();
			this.lblSN = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblRange = new System.Windows.Forms.Label();
			this.lblModel = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabLogging = new RibbonStyle.TabPanel();
			this.btnBackLightON = new RibbonStyle.RibbonButton();
			this.btnDataLogging = new RibbonStyle.RibbonButton();
			this.btnSetting = new RibbonStyle.RibbonButton();
			this.btnClearPeak = new RibbonStyle.RibbonButton();
			this.rbtCancelZero = new RibbonStyle.RibbonButton();
			this.rbtnCustomName = new RibbonStyle.RibbonButton();
			this.rbtCalibration = new RibbonStyle.RibbonButton();
			this.btnZero = new RibbonStyle.RibbonButton();
			this.btnRefreshAll = new RibbonStyle.RibbonButton();
			this.tabStripPage4 = new RibbonStyle.TabStripPage();
			this.tabPanel4 = new RibbonStyle.TabPanel();
			this.tabPanel1 = new RibbonStyle.TabPanel();
			this.tabPanel2 = new RibbonStyle.TabPanel();
			this.tabInstrument = new RibbonStyle.TabStrip();
			this.tab1 = new RibbonStyle.Tab();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuLoad = new System.Windows.Forms.ToolStripMenuItem();
			this.menuVerify = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tsslPrompt = new System.Windows.Forms.ToolStripStatusLabel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.tabPageSwitcher1.SuspendLayout();
			this.tabStripPage1.SuspendLayout();
			this.pnlInfo.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.gbFanShapeGraph.SuspendLayout();
			this.gbBackLight.SuspendLayout();
			this.gbUserSpan.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudUserspanFactor)).BeginInit();
			this.gbTare.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTARE)).BeginInit();
			this.gbAlarm.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudAlarmUpper)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAlarmLower)).BeginInit();
			this.gbKeyboardLock.SuspendLayout();
			this.gbDataBits.SuspendLayout();
			this.gbRefreshRate.SuspendLayout();
			this.gbDateTime.SuspendLayout();
			this.gbUnits.SuspendLayout();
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
			this.groupBox3.Controls.Add(this.gbFanShapeGraph);
			this.groupBox3.Controls.Add(this.gbBackLight);
			this.groupBox3.Controls.Add(this.gbUserSpan);
			this.groupBox3.Controls.Add(this.gbTare);
			this.groupBox3.Controls.Add(this.gbAlarm);
			this.groupBox3.Controls.Add(this.gbKeyboardLock);
			this.groupBox3.Controls.Add(this.gbDataBits);
			this.groupBox3.Controls.Add(this.gbRefreshRate);
			this.groupBox3.Controls.Add(this.gbDateTime);
			this.groupBox3.Controls.Add(this.gbUnits);
			this.groupBox3.Controls.Add(this.gbCustomUnit);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// gbFanShapeGraph
			// 
			this.gbFanShapeGraph.Controls.Add(this.cboMimicPanelMode);
			resources.ApplyResources(this.gbFanShapeGraph, "gbFanShapeGraph");
			this.gbFanShapeGraph.Name = "gbFanShapeGraph";
			this.gbFanShapeGraph.TabStop = false;
			// 
			// cboMimicPanelMode
			// 
			this.cboMimicPanelMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMimicPanelMode.FormattingEnabled = true;
			resources.ApplyResources(this.cboMimicPanelMode, "cboMimicPanelMode");
			this.cboMimicPanelMode.Name = "cboMimicPanelMode";
			// 
			// gbBackLight
			// 
			this.gbBackLight.Controls.Add(this.cboBackLightDuration);
			this.gbBackLight.Controls.Add(this.label23);
			this.gbBackLight.Controls.Add(this.label14);
			resources.ApplyResources(this.gbBackLight, "gbBackLight");
			this.gbBackLight.Name = "gbBackLight";
			this.gbBackLight.TabStop = false;
			// 
			// cboBackLightDuration
			// 
			this.cboBackLightDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBackLightDuration.FormattingEnabled = true;
			this.cboBackLightDuration.Items.AddRange(new object[] {
            resources.GetString("cboBackLightDuration.Items"),
            resources.GetString("cboBackLightDuration.Items1"),
            resources.GetString("cboBackLightDuration.Items2")});
			resources.ApplyResources(this.cboBackLightDuration, "cboBackLightDuration");
			this.cboBackLightDuration.Name = "cboBackLightDuration";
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
			// gbUserSpan
			// 
			this.gbUserSpan.Controls.Add(this.btnUserSpanReset);
			this.gbUserSpan.Controls.Add(this.nudUserspanFactor);
			this.gbUserSpan.Controls.Add(this.label16);
			this.gbUserSpan.Controls.Add(this.label12);
			this.gbUserSpan.Controls.Add(this.label21);
			this.gbUserSpan.Controls.Add(this.lblUserspanOffset);
			resources.ApplyResources(this.gbUserSpan, "gbUserSpan");
			this.gbUserSpan.Name = "gbUserSpan";
			this.gbUserSpan.TabStop = false;
			// 
			// btnUserSpanReset
			// 
			resources.ApplyResources(this.btnUserSpanReset, "btnUserSpanReset");
			this.btnUserSpanReset.Name = "btnUserSpanReset";
			this.btnUserSpanReset.UseVisualStyleBackColor = true;
			this.btnUserSpanReset.Click += new System.EventHandler(this.btnUserSpanReset_Click);
			// 
			// nudUserspanFactor
			// 
			this.nudUserspanFactor.DecimalPlaces = 6;
			resources.ApplyResources(this.nudUserspanFactor, "nudUserspanFactor");
			this.nudUserspanFactor.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudUserspanFactor.Name = "nudUserspanFactor";
			this.nudUserspanFactor.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			// 
			// lblUserspanOffset
			// 
			resources.ApplyResources(this.lblUserspanOffset, "lblUserspanOffset");
			this.lblUserspanOffset.Name = "lblUserspanOffset";
			// 
			// gbTare
			// 
			this.gbTare.Controls.Add(this.nudTARE);
			this.gbTare.Controls.Add(this.label15);
			resources.ApplyResources(this.gbTare, "gbTare");
			this.gbTare.Name = "gbTare";
			this.gbTare.TabStop = false;
			// 
			// nudTARE
			// 
			this.nudTARE.DecimalPlaces = 6;
			resources.ApplyResources(this.nudTARE, "nudTARE");
			this.nudTARE.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudTARE.Name = "nudTARE";
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// gbAlarm
			// 
			this.gbAlarm.Controls.Add(this.nudAlarmUpper);
			this.gbAlarm.Controls.Add(this.nudAlarmLower);
			this.gbAlarm.Controls.Add(this.cboAlarmUnit);
			this.gbAlarm.Controls.Add(this.label18);
			this.gbAlarm.Controls.Add(this.label19);
			this.gbAlarm.Controls.Add(this.label20);
			resources.ApplyResources(this.gbAlarm, "gbAlarm");
			this.gbAlarm.Name = "gbAlarm";
			this.gbAlarm.TabStop = false;
			// 
			// nudAlarmUpper
			// 
			this.nudAlarmUpper.DecimalPlaces = 4;
			resources.ApplyResources(this.nudAlarmUpper, "nudAlarmUpper");
			this.nudAlarmUpper.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
			this.nudAlarmUpper.Minimum = new decimal(new int[] {
            9999999,
            0,
            0,
            -2147483648});
			this.nudAlarmUpper.Name = "nudAlarmUpper";
			// 
			// nudAlarmLower
			// 
			this.nudAlarmLower.DecimalPlaces = 4;
			resources.ApplyResources(this.nudAlarmLower, "nudAlarmLower");
			this.nudAlarmLower.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
			this.nudAlarmLower.Minimum = new decimal(new int[] {
            9999999,
            0,
            0,
            -2147483648});
			this.nudAlarmLower.Name = "nudAlarmLower";
			// 
			// cboAlarmUnit
			// 
			this.cboAlarmUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAlarmUnit.FormattingEnabled = true;
			resources.ApplyResources(this.cboAlarmUnit, "cboAlarmUnit");
			this.cboAlarmUnit.Name = "cboAlarmUnit";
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
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			// 
			// gbKeyboardLock
			// 
			this.gbKeyboardLock.Controls.Add(this.rbtnKeyboardUnLock);
			this.gbKeyboardLock.Controls.Add(this.rbtnKeyboardLock);
			resources.ApplyResources(this.gbKeyboardLock, "gbKeyboardLock");
			this.gbKeyboardLock.Name = "gbKeyboardLock";
			this.gbKeyboardLock.TabStop = false;
			// 
			// rbtnKeyboardUnLock
			// 
			resources.ApplyResources(this.rbtnKeyboardUnLock, "rbtnKeyboardUnLock");
			this.rbtnKeyboardUnLock.Name = "rbtnKeyboardUnLock";
			this.rbtnKeyboardUnLock.UseVisualStyleBackColor = true;
			// 
			// rbtnKeyboardLock
			// 
			resources.ApplyResources(this.rbtnKeyboardLock, "rbtnKeyboardLock");
			this.rbtnKeyboardLock.Name = "rbtnKeyboardLock";
			this.rbtnKeyboardLock.UseVisualStyleBackColor = true;
			// 
			// gbDataBits
			// 
			this.gbDataBits.Controls.Add(this.rbtnDigit5);
			this.gbDataBits.Controls.Add(this.rbtnDigit4);
			resources.ApplyResources(this.gbDataBits, "gbDataBits");
			this.gbDataBits.Name = "gbDataBits";
			this.gbDataBits.TabStop = false;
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
			// gbRefreshRate
			// 
			this.gbRefreshRate.Controls.Add(this.cboRefreshRates);
			resources.ApplyResources(this.gbRefreshRate, "gbRefreshRate");
			this.gbRefreshRate.Name = "gbRefreshRate";
			this.gbRefreshRate.TabStop = false;
			// 
			// cboRefreshRates
			// 
			this.cboRefreshRates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRefreshRates.FormattingEnabled = true;
			resources.ApplyResources(this.cboRefreshRates, "cboRefreshRates");
			this.cboRefreshRates.Name = "cboRefreshRates";
			// 
			// gbDateTime
			// 
			this.gbDateTime.Controls.Add(this.chkSyncSystemTime);
			this.gbDateTime.Controls.Add(this.dtDateTime);
			resources.ApplyResources(this.gbDateTime, "gbDateTime");
			this.gbDateTime.Name = "gbDateTime";
			this.gbDateTime.TabStop = false;
			// 
			// chkSyncSystemTime
			// 
			resources.ApplyResources(this.chkSyncSystemTime, "chkSyncSystemTime");
			this.chkSyncSystemTime.Name = "chkSyncSystemTime";
			this.chkSyncSystemTime.UseVisualStyleBackColor = true;
			// 
			// dtDateTime
			// 
			resources.ApplyResources(this.dtDateTime, "dtDateTime");
			this.dtDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtDateTime.Name = "dtDateTime";
			// 
			// gbUnits
			// 
			this.gbUnits.Controls.Add(this.cboUnits);
			resources.ApplyResources(this.gbUnits, "gbUnits");
			this.gbUnits.Name = "gbUnits";
			this.gbUnits.TabStop = false;
			// 
			// cboUnits
			// 
			this.cboUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUnits.FormattingEnabled = true;
			resources.ApplyResources(this.cboUnits, "cboUnits");
			this.cboUnits.Name = "cboUnits";
			// 
			// gbCustomUnit
			// 
			this.gbCustomUnit.Controls.Add(this.nudCustomUnit);
			this.gbCustomUnit.Controls.Add(this.label13);
			this.gbCustomUnit.Controls.Add(this.label9);
			resources.ApplyResources(this.gbCustomUnit, "gbCustomUnit");
			this.gbCustomUnit.Name = "gbCustomUnit";
			this.gbCustomUnit.TabStop = false;
			// 
			// nudCustomUnit
			// 
			this.nudCustomUnit.DecimalPlaces = 4;
			resources.ApplyResources(this.nudCustomUnit, "nudCustomUnit");
			this.nudCustomUnit.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.nudCustomUnit.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
			this.nudCustomUnit.Name = "nudCustomUnit";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// gbStatus
			// 
			this.gbStatus.Controls.Add(this.lblUpperPeak);
			this.gbStatus.Controls.Add(this.lblPressure);
			this.gbStatus.Controls.Add(this.lblBattery);
			this.gbStatus.Controls.Add(this.lblLowerPeak);
			this.gbStatus.Controls.Add(this.label17);
			this.gbStatus.Controls.Add(this.label51);
			this.gbStatus.Controls.Add(this.label10);
			this.gbStatus.Controls.Add(this.lblTemperature);
			this.gbStatus.Controls.Add(this.label8);
			this.gbStatus.Controls.Add(this.label7);
			resources.ApplyResources(this.gbStatus, "gbStatus");
			this.gbStatus.Name = "gbStatus";
			this.gbStatus.TabStop = false;
			// 
			// lblUpperPeak
			// 
			resources.ApplyResources(this.lblUpperPeak, "lblUpperPeak");
			this.lblUpperPeak.Name = "lblUpperPeak";
			// 
			// lblPressure
			// 
			resources.ApplyResources(this.lblPressure, "lblPressure");
			this.lblPressure.Name = "lblPressure";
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
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// label51
			// 
			resources.ApplyResources(this.label51, "label51");
			this.label51.Name = "label51";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// lblTemperature
			// 
			resources.ApplyResources(this.lblTemperature, "lblTemperature");
			this.lblTemperature.Name = "lblTemperature";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// gbInformation
			// 
			this.gbInformation.Controls.Add(this.lblDataLogging);
			this.gbInformation.Controls.Add(this.lblMfrDate);
			this.gbInformation.Controls.Add(this.lblSN);
			this.gbInformation.Controls.Add(this.lblVersion);
			this.gbInformation.Controls.Add(this.lblRange);
			this.gbInformation.Controls.Add(this.lblModel);
			this.gbInformation.Controls.Add(this.label6);
			this.gbInformation.Controls.Add(this.label5);
			this.gbInformation.Controls.Add(this.label4);
			this.gbInformation.Controls.Add(this.label3);
			this.gbInformation.Controls.Add(this.label2);
			this.gbInformation.Controls.Add(this.label1);
			resources.ApplyResources(this.gbInformation, "gbInformation");
			this.gbInformation.Name = "gbInformation";
			this.gbInformation.TabStop = false;
			// 
			// lblDataLogging
			// 
			resources.ApplyResources(this.lblDataLogging, "lblDataLogging");
			this.lblDataLogging.Name = "lblDataLogging";
			// 
			// lblMfrDate
			// 
			resources.ApplyResources(this.lblMfrDate, "lblMfrDate");
			this.lblMfrDate.Name = "lblMfrDate";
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
			// lblRange
			// 
			resources.ApplyResources(this.lblRange, "lblRange");
			this.lblRange.Name = "lblRange";
			// 
			// lblModel
			// 
			resources.ApplyResources(this.lblModel, "lblModel");
			this.lblModel.Name = "lblModel";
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
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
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
			this.tabLogging.BackColor = System.Drawing.Color.Transparent;
			this.tabLogging.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
			this.tabLogging.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
			this.tabLogging.Caption = "";
			this.tabLogging.Controls.Add(this.btnBackLightON);
			this.tabLogging.Controls.Add(this.btnDataLogging);
			this.tabLogging.Controls.Add(this.btnSetting);
			this.tabLogging.Controls.Add(this.btnClearPeak);
			this.tabLogging.Controls.Add(this.rbtCancelZero);
			this.tabLogging.Controls.Add(this.rbtnCustomName);
			this.tabLogging.Controls.Add(this.rbtCalibration);
			this.tabLogging.Controls.Add(this.btnZero);
			this.tabLogging.Controls.Add(this.btnRefreshAll);
			resources.ApplyResources(this.tabLogging, "tabLogging");
			this.tabLogging.Name = "tabLogging";
			this.tabLogging.Opacity = 255;
			this.tabLogging.Speed = 1;
			// 
			// btnBackLightON
			// 
			this.btnBackLightON.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnBackLightON, "btnBackLightON");
			this.btnBackLightON.filename = null;
			this.btnBackLightON.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnBackLightON.FlatAppearance.BorderSize = 0;
			this.btnBackLightON.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnBackLightON.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnBackLightON.folder = null;
			this.btnBackLightON.Image = global::torlaRia.Properties.Resources.LampOFF;
			this.btnBackLightON.img = global::torlaRia.Properties.Resources.LampOFF;
			this.btnBackLightON.img_back = null;
			this.btnBackLightON.img_click = global::torlaRia.Properties.Resources.B_click1;
			this.btnBackLightON.img_on = global::torlaRia.Properties.Resources.B_on1;
			this.btnBackLightON.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.btnBackLightON.InfoComment = "Watch the last and critical error logs";
			this.btnBackLightON.InfoImage = "";
			this.btnBackLightON.InfoTitle = "Log Window";
			this.btnBackLightON.Name = "btnBackLightON";
			this.btnBackLightON.UseVisualStyleBackColor = true;
			this.btnBackLightON.Click += new System.EventHandler(this.btnBackLightON_Click);
			// 
			// btnDataLogging
			// 
			this.btnDataLogging.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnDataLogging, "btnDataLogging");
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
			// btnClearPeak
			// 
			this.btnClearPeak.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnClearPeak, "btnClearPeak");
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
			// rbtCalibration
			// 
			this.rbtCalibration.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.rbtCalibration, "rbtCalibration");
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
			// tabInstrument
			// 
			resources.ApplyResources(this.tabInstrument, "tabInstrument");
			this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tab1});
			this.tabInstrument.Name = "tabInstrument";
			this.tabInstrument.SelectedTab = null;
			this.tabInstrument.ShowItemToolTips = false;
			this.tabInstrument.TabOverlap = 0;
			// 
			// tab1
			// 
			resources.ApplyResources(this.tab1, "tab1");
			this.tab1.Checked = true;
			this.tab1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tab1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
			this.tab1.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
			this.tab1.Name = "tab1";
			this.tab1.TabStripPage = this.tabStripPage1;
			this.tab1.Click += new System.EventHandler(this.tab1_Click);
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
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// dpgInstrumentConsole
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.panel1);
			this.MinimizeBox = false;
			this.Name = "dpgInstrumentConsole";
			this.ShowInTaskbar = false;
			this.Activated += new System.EventHandler(this.dpgInstrumentConsole_Activated);
			this.Deactivate += new System.EventHandler(this.dpgInstrumentConsole_Deactivate);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dpgInstrumentConsole_FormClosing);
			this.Load += new System.EventHandler(this.dpgConsole_Load);
			this.Shown += new System.EventHandler(this.dpgInstrumentConsole_Shown);
			this.panel1.ResumeLayout(false);
			this.tabPageSwitcher1.ResumeLayout(false);
			this.tabStripPage1.ResumeLayout(false);
			this.pnlInfo.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.gbFanShapeGraph.ResumeLayout(false);
			this.gbBackLight.ResumeLayout(false);
			this.gbBackLight.PerformLayout();
			this.gbUserSpan.ResumeLayout(false);
			this.gbUserSpan.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudUserspanFactor)).EndInit();
			this.gbTare.ResumeLayout(false);
			this.gbTare.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTARE)).EndInit();
			this.gbAlarm.ResumeLayout(false);
			this.gbAlarm.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudAlarmUpper)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAlarmLower)).EndInit();
			this.gbKeyboardLock.ResumeLayout(false);
			this.gbKeyboardLock.PerformLayout();
			this.gbDataBits.ResumeLayout(false);
			this.gbDataBits.PerformLayout();
			this.gbRefreshRate.ResumeLayout(false);
			this.gbDateTime.ResumeLayout(false);
			this.gbDateTime.PerformLayout();
			this.gbUnits.ResumeLayout(false);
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
		private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
		private RibbonStyle.TabStripPage tabStripPage4;
		private RibbonStyle.TabStripPage tabStripPage1;
		private RibbonStyle.TabStrip tabInstrument;
		private RibbonStyle.Tab tab1;
		private RibbonStyle.TabPanel tabLogging;
		private RibbonStyle.TabPanel tabPanel4;
		private RibbonStyle.TabPanel tabPanel1;
		private RibbonStyle.TabPanel tabPanel2;
		private RibbonStyle.RibbonButton btnRefreshAll;
		private RibbonStyle.RibbonButton btnZero;
		private RibbonStyle.RibbonButton btnClearPeak;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel tsslPrompt;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuRemove;
        private System.Windows.Forms.ToolStripMenuItem menuLoad;
        private System.Windows.Forms.ToolStripMenuItem menuVerify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.Panel pnlInfo;
		private RibbonStyle.RibbonButton btnSetting;
		private RibbonStyle.RibbonButton btnDataLogging;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox gbBackLight;
		private System.Windows.Forms.ComboBox cboBackLightDuration;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox gbTare;
		private System.Windows.Forms.NumericUpDown nudTARE;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.GroupBox gbAlarm;
		private System.Windows.Forms.NumericUpDown nudAlarmUpper;
		private System.Windows.Forms.NumericUpDown nudAlarmLower;
		private System.Windows.Forms.ComboBox cboAlarmUnit;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.GroupBox gbKeyboardLock;
		private System.Windows.Forms.RadioButton rbtnKeyboardUnLock;
		private System.Windows.Forms.RadioButton rbtnKeyboardLock;
		private System.Windows.Forms.GroupBox gbDataBits;
		private System.Windows.Forms.RadioButton rbtnDigit5;
		private System.Windows.Forms.RadioButton rbtnDigit4;
		private System.Windows.Forms.GroupBox gbRefreshRate;
		private System.Windows.Forms.GroupBox gbDateTime;
		private System.Windows.Forms.CheckBox chkSyncSystemTime;
		private System.Windows.Forms.DateTimePicker dtDateTime;
		private System.Windows.Forms.GroupBox gbUnits;
		private System.Windows.Forms.ComboBox cboUnits;
		private System.Windows.Forms.GroupBox gbCustomUnit;
		private System.Windows.Forms.NumericUpDown nudCustomUnit;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox gbStatus;
		private System.Windows.Forms.Label lblUpperPeak;
		private System.Windows.Forms.Label lblPressure;
		private System.Windows.Forms.Label lblBattery;
		private System.Windows.Forms.Label lblLowerPeak;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblTemperature;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox gbInformation;
		private System.Windows.Forms.Label lblDataLogging;
		private System.Windows.Forms.Label lblMfrDate;
        private System.Windows.Forms.Label lblSN;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblRange;
		private System.Windows.Forms.Label lblModel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private RibbonStyle.RibbonButton rbtCancelZero;
		private RibbonStyle.RibbonButton btnBackLightON;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ComboBox cboRefreshRates;
		private System.Windows.Forms.GroupBox gbFanShapeGraph;
		private System.Windows.Forms.ComboBox cboMimicPanelMode;
		private System.Windows.Forms.Label label23;
		private RibbonStyle.RibbonButton rbtCalibration;
		private System.Windows.Forms.GroupBox gbUserSpan;
		private System.Windows.Forms.NumericUpDown nudUserspanFactor;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label lblUserspanOffset;
		private RibbonStyle.RibbonButton rbtnCustomName;
		private System.Windows.Forms.Button btnUserSpanReset;
	}
}
