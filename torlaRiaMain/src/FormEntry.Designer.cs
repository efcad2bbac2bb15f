namespace torlaRia.Main {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    partial class FormEntry {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEntry));
            this.tabPanelEntry = new RibbonStyle.TabPanel();
            this.btnScan = new RibbonStyle.RibbonButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.instrumentBox = new torlaRia.Main.Instrument.iInstrumentBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuScan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSerialPort = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenRoot = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.aPC2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.breatherValveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.helpDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.tabPanelEntry.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPanelEntry
            // 
            this.tabPanelEntry.BackColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelEntry.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelEntry.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelEntry.Caption = "";
            this.tabPanelEntry.Controls.Add(this.btnScan);
            resources.ApplyResources(this.tabPanelEntry, "tabPanelEntry");
            this.tabPanelEntry.Name = "tabPanelEntry";
            this.tabPanelEntry.Opacity = 255;
            this.tabPanelEntry.Speed = 1;
            // 
            // btnScan
            // 
            this.btnScan.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnScan, "btnScan");
            this.btnScan.filename = null;
            this.btnScan.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnScan.FlatAppearance.BorderSize = 0;
            this.btnScan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnScan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnScan.folder = null;
            this.btnScan.img = ((System.Drawing.Image)(resources.GetObject("btnScan.img")));
            this.btnScan.img_back = null;
            this.btnScan.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnScan.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnScan.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnScan.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnScan.InfoImage = "diagram.png";
            this.btnScan.InfoTitle = "";
            this.btnScan.Name = "btnScan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.instrumentBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // instrumentBox
            // 
            resources.ApplyResources(this.instrumentBox, "instrumentBox");
            this.instrumentBox.BackColor = System.Drawing.Color.White;
            this.instrumentBox.BaudRate = 9600;
            this.instrumentBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.instrumentBox.EnumAvailableInstrumentOnly = true;
            this.instrumentBox.Name = "instrumentBox";
            this.instrumentBox.StopBit = System.IO.Ports.StopBits.Two;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuScan,
            this.toolStripSeparator1,
            this.menuExit});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuScan
            // 
            this.menuScan.Name = "menuScan";
            resources.ApplyResources(this.menuScan, "menuScan");
            this.menuScan.Click += new System.EventHandler(this.menuScan_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            resources.ApplyResources(this.menuExit, "menuExit");
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSerialPort,
            this.menuLanguage,
            this.menuCertificate});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // menuSerialPort
            // 
            this.menuSerialPort.Name = "menuSerialPort";
            resources.ApplyResources(this.menuSerialPort, "menuSerialPort");
            this.menuSerialPort.Click += new System.EventHandler(this.menuSerialPort_Click);
            // 
            // menuLanguage
            // 
            this.menuLanguage.Name = "menuLanguage";
            resources.ApplyResources(this.menuLanguage, "menuLanguage");
            this.menuLanguage.DropDownOpening += new System.EventHandler(this.menuLanguage_DropDownOpening);
            this.menuLanguage.Click += new System.EventHandler(this.menuLanguageSelected_Click);
            // 
            // menuCertificate
            // 
            this.menuCertificate.Name = "menuCertificate";
            resources.ApplyResources(this.menuCertificate, "menuCertificate");
            this.menuCertificate.Click += new System.EventHandler(this.menuCertificate_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpenRoot,
            this.toolStripMenuItem4,
            this.errorLogToolStripMenuItem,
            this.checkForUpdateToolStripMenuItem,
            this.menuAbout,
            this.helpDocumentToolStripMenuItem});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // menuOpenRoot
            // 
            this.menuOpenRoot.Name = "menuOpenRoot";
            resources.ApplyResources(this.menuOpenRoot, "menuOpenRoot");
            this.menuOpenRoot.Click += new System.EventHandler(this.menuOpenRoot_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aPC2ToolStripMenuItem});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // aPC2ToolStripMenuItem
            // 
            this.aPC2ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.breatherValveToolStripMenuItem});
            this.aPC2ToolStripMenuItem.Name = "aPC2ToolStripMenuItem";
            resources.ApplyResources(this.aPC2ToolStripMenuItem, "aPC2ToolStripMenuItem");
            // 
            // breatherValveToolStripMenuItem
            // 
            this.breatherValveToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.breatherValveToolStripMenuItem.Name = "breatherValveToolStripMenuItem";
            resources.ApplyResources(this.breatherValveToolStripMenuItem, "breatherValveToolStripMenuItem");
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            resources.ApplyResources(this.importToolStripMenuItem, "importToolStripMenuItem");
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // errorLogToolStripMenuItem
            // 
            resources.ApplyResources(this.errorLogToolStripMenuItem, "errorLogToolStripMenuItem");
            this.errorLogToolStripMenuItem.Name = "errorLogToolStripMenuItem";
            this.errorLogToolStripMenuItem.Click += new System.EventHandler(this.menuErrorlog_Click);
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            resources.ApplyResources(this.checkForUpdateToolStripMenuItem, "checkForUpdateToolStripMenuItem");
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.Name = "menuAbout";
            resources.ApplyResources(this.menuAbout, "menuAbout");
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // helpDocumentToolStripMenuItem
            // 
            this.helpDocumentToolStripMenuItem.Name = "helpDocumentToolStripMenuItem";
            resources.ApplyResources(this.helpDocumentToolStripMenuItem, "helpDocumentToolStripMenuItem");
            this.helpDocumentToolStripMenuItem.Click += new System.EventHandler(this.helpDocumentToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblVersion);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.ForeColor = System.Drawing.Color.Black;
            this.lblVersion.Name = "lblVersion";
            // 
            // FormEntry
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabPanelEntry);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormEntry";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEntry_FormClosing);
            this.tabPanelEntry.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RibbonStyle.TabPanel tabPanelEntry;
        private RibbonStyle.RibbonButton btnScan;
        private GroupBox groupBox1;
        private torlaRia.Main.Instrument.iInstrumentBox instrumentBox;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem menuScan;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuExit;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem menuAbout;
        private ToolStripMenuItem menuSerialPort;
        private ToolStripMenuItem menuLanguage;
        private ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private ToolStripMenuItem menuCertificate;
        private ToolStripMenuItem menuOpenRoot;
        private ToolStripMenuItem errorLogToolStripMenuItem;
        private ToolStripMenuItem helpDocumentToolStripMenuItem;
        private Panel panel1;
        private Label lblVersion;
        private Label label1;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem aPC2ToolStripMenuItem;
        private ToolStripMenuItem breatherValveToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
    }
}
