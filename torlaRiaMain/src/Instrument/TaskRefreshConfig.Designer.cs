namespace torlaRia.Main.Instrument
{
    partial class TaskRefreshConfig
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。

        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRefreshConfig));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.nudLastest = new System.Windows.Forms.NumericUpDown();
            this.cbUpdateTime = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbLatest = new System.Windows.Forms.CheckBox();
            this.dtpEndUp = new System.Windows.Forms.DateTimePicker();
            this.cbCreateTime = new System.Windows.Forms.CheckBox();
            this.dtpStartUp = new System.Windows.Forms.DateTimePicker();
            this.dtpStartCr = new System.Windows.Forms.DateTimePicker();
            this.dtpEndCr = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbInvert = new System.Windows.Forms.CheckBox();
            this.cbCheckAll = new System.Windows.Forms.CheckBox();
            this.cklbxType = new System.Windows.Forms.CheckedListBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.tabInstrument = new RibbonStyle.Tab();
            this.tabRefreshAs = new RibbonStyle.TabStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLastest)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.tabRefreshAs.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.splitContainer1.Name = "splitContainer1";
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.btnReset);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.btnOK);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.groupBox3);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.nudLastest);
            this.panel3.Controls.Add(this.cbUpdateTime);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.cbLatest);
            this.panel3.Controls.Add(this.dtpEndUp);
            this.panel3.Controls.Add(this.cbCreateTime);
            this.panel3.Controls.Add(this.dtpStartUp);
            this.panel3.Controls.Add(this.dtpStartCr);
            this.panel3.Controls.Add(this.dtpEndCr);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Name = "panel3";
            // 
            // nudLastest
            // 
            resources.ApplyResources(this.nudLastest, "nudLastest");
            this.nudLastest.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudLastest.Name = "nudLastest";
            // 
            // cbUpdateTime
            // 
            resources.ApplyResources(this.cbUpdateTime, "cbUpdateTime");
            this.cbUpdateTime.Name = "cbUpdateTime";
            this.cbUpdateTime.UseVisualStyleBackColor = true;
            this.cbUpdateTime.CheckedChanged += new System.EventHandler(this.cbUpdateTime_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbLatest
            // 
            resources.ApplyResources(this.cbLatest, "cbLatest");
            this.cbLatest.Name = "cbLatest";
            this.cbLatest.UseVisualStyleBackColor = true;
            this.cbLatest.CheckedChanged += new System.EventHandler(this.cbLatest_CheckedChanged);
            // 
            // dtpEndUp
            // 
            resources.ApplyResources(this.dtpEndUp, "dtpEndUp");
            this.dtpEndUp.Name = "dtpEndUp";
            this.dtpEndUp.ValueChanged += new System.EventHandler(this.dtpEndUp_ValueChanged);
            // 
            // cbCreateTime
            // 
            resources.ApplyResources(this.cbCreateTime, "cbCreateTime");
            this.cbCreateTime.Name = "cbCreateTime";
            this.cbCreateTime.UseVisualStyleBackColor = true;
            this.cbCreateTime.CheckedChanged += new System.EventHandler(this.cbCustom_CheckedChanged);
            // 
            // dtpStartUp
            // 
            resources.ApplyResources(this.dtpStartUp, "dtpStartUp");
            this.dtpStartUp.Name = "dtpStartUp";
            this.dtpStartUp.ValueChanged += new System.EventHandler(this.dtpStartUp_ValueChanged);
            // 
            // dtpStartCr
            // 
            resources.ApplyResources(this.dtpStartCr, "dtpStartCr");
            this.dtpStartCr.Name = "dtpStartCr";
            this.dtpStartCr.ValueChanged += new System.EventHandler(this.dtpStartCr_ValueChanged);
            // 
            // dtpEndCr
            // 
            resources.ApplyResources(this.dtpEndCr, "dtpEndCr");
            this.dtpEndCr.Name = "dtpEndCr";
            this.dtpEndCr.ValueChanged += new System.EventHandler(this.dtpEndCr_ValueChanged);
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
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.cbInvert);
            this.groupBox3.Controls.Add(this.cbCheckAll);
            this.groupBox3.Controls.Add(this.cklbxType);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cbInvert
            // 
            resources.ApplyResources(this.cbInvert, "cbInvert");
            this.cbInvert.Name = "cbInvert";
            this.cbInvert.UseVisualStyleBackColor = true;
            this.cbInvert.CheckedChanged += new System.EventHandler(this.cbInvert_CheckedChanged);
            // 
            // cbCheckAll
            // 
            resources.ApplyResources(this.cbCheckAll, "cbCheckAll");
            this.cbCheckAll.Name = "cbCheckAll";
            this.cbCheckAll.UseVisualStyleBackColor = true;
            this.cbCheckAll.CheckedChanged += new System.EventHandler(this.cbCheckAll_CheckedChanged);
            // 
            // cklbxType
            // 
            resources.ApplyResources(this.cklbxType, "cklbxType");
            this.cklbxType.CheckOnClick = true;
            this.cklbxType.FormattingEnabled = true;
            this.cklbxType.Name = "cklbxType";
            this.cklbxType.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cklbxType_ItemCheck_1);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.BackColor = System.Drawing.SystemColors.Control;
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tabStripPage1
            // 
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.splitContainer1);
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.Checked = true;
            this.tabInstrument.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabInstrument.ForeColor = System.Drawing.Color.White;
            this.tabInstrument.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.TabStripPage = this.tabStripPage1;
            // 
            // tabRefreshAs
            // 
            resources.ApplyResources(this.tabRefreshAs, "tabRefreshAs");
            this.tabRefreshAs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabRefreshAs.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabRefreshAs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabInstrument});
            this.tabRefreshAs.Name = "tabRefreshAs";
            this.tabRefreshAs.SelectedTab = null;
            this.tabRefreshAs.ShowItemToolTips = false;
            this.tabRefreshAs.TabOverlap = 0;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabRefreshAs);
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabRefreshAs;
            //
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // TaskRefreshConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "TaskRefreshConfig";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskRefreshConfig_FormClosing);
            this.Load += new System.EventHandler(this.TaskRefreshConfig_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLastest)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabStripPage1.ResumeLayout(false);
            this.tabRefreshAs.ResumeLayout(false);
            this.tabRefreshAs.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private RibbonStyle.TabStripPage tabStripPage1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.CheckedListBox cklbxType;
        private RibbonStyle.Tab tabInstrument;
        private RibbonStyle.TabStrip tabRefreshAs;
        private System.Windows.Forms.Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        #endregion
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.CheckBox cbCreateTime;
        private System.Windows.Forms.CheckBox cbLatest;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpEndCr;
        private System.Windows.Forms.DateTimePicker dtpStartCr;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpEndUp;
        private System.Windows.Forms.DateTimePicker dtpStartUp;
        private System.Windows.Forms.CheckBox cbUpdateTime;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.NumericUpDown nudLastest;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbCheckAll;
        private System.Windows.Forms.CheckBox cbInvert;
    }
}
