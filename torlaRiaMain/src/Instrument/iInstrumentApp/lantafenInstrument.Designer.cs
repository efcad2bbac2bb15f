namespace torlaRia.Main.Instrument.iInstrumentApp
{
    partial class lantafenInstrument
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
            this.tabRecords = new RibbonStyle.Tab();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.tabPanelRecords = new RibbonStyle.TabPanel();
            this.btnRefresh = new RibbonStyle.RibbonButton();
            this.btnSave = new RibbonStyle.RibbonButton();
            this.btnDelete = new RibbonStyle.RibbonButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstDAQ = new System.Windows.Forms.ListView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstResults = new System.Windows.Forms.ListView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabInstrument.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.tabPanelRecords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabInstrument
            // 
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabRecords});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = this.tabRecords;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabRecords
            // 
            this.tabRecords.Checked = true;
            this.tabRecords.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabRecords.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabRecords.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabRecords.Name = "tabRecords";
            this.tabRecords.TabStripPage = this.tabStripPage1;
            this.tabRecords.Text = "Records";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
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
            this.tabStripPage1.Controls.Add(this.tabPanelRecords);
            this.tabStripPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = ((byte)(255));
            this.tabStripPage1.Speed = ((byte)(8));
            // 
            // tabPanelRecords
            // 
            this.tabPanelRecords.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelRecords.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelRecords.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelRecords.Caption = "Records";
            this.tabPanelRecords.Controls.Add(this.btnDelete);
            this.tabPanelRecords.Controls.Add(this.btnSave);
            this.tabPanelRecords.Controls.Add(this.btnRefresh);
            this.tabPanelRecords.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabPanelRecords.Name = "tabPanelRecords";
            this.tabPanelRecords.Opacity = ((byte)(255));
            this.tabPanelRecords.Size = new System.Drawing.Size(900, 85);
            this.tabPanelRecords.Speed = ((byte)(1));
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.img = global::torlaRia.Properties.Resources.Refresh;
            this.btnRefresh.img_back = null;
            this.btnRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnRefresh.Location = new System.Drawing.Point(6, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(72, 62);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.img = global::torlaRia.Properties.Resources.save;
            this.btnSave.img_back = null;
            this.btnSave.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSave.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSave.Location = new System.Drawing.Point(84, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 62);
            this.btnSave.Text = "Save";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.img = global::torlaRia.Properties.Resources.Remove;
            this.btnDelete.img_back = null;
            this.btnDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnDelete.Location = new System.Drawing.Point(162, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(72, 62);
            this.btnDelete.Text = "Delete";
            this.btnDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(900, 500);
            this.splitContainer1.SplitterDistance = 280;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstDAQ);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "DAQ";
            // 
            // lstDAQ
            // 
            this.lstDAQ.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "Name", Width = 220 },
            new System.Windows.Forms.ColumnHeader() { Text = "Operator", Width = 100 },
            new System.Windows.Forms.ColumnHeader() { Text = "Length (bytes)", Width = 100 },
            new System.Windows.Forms.ColumnHeader() { Text = "Update time", Width = 140 }});
            this.lstDAQ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstDAQ.FullRowSelect = true;
            this.lstDAQ.GridLines = true;
            this.lstDAQ.HideSelection = false;
            this.lstDAQ.MultiSelect = true;
            this.lstDAQ.Name = "lstDAQ";
            this.lstDAQ.UseCompatibleStateImageBehavior = false;
            this.lstDAQ.View = System.Windows.Forms.View.Details;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lstResults);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "Field test results";
            // 
            // lstResults
            // 
            this.lstResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "Name", Width = 220 },
            new System.Windows.Forms.ColumnHeader() { Text = "Operator", Width = 100 },
            new System.Windows.Forms.ColumnHeader() { Text = "Update time", Width = 140 }});
            this.lstResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstResults.FullRowSelect = true;
            this.lstResults.GridLines = true;
            this.lstResults.HideSelection = false;
            this.lstResults.MultiSelect = false;
            this.lstResults.Name = "lstResults";
            this.lstResults.UseCompatibleStateImageBehavior = false;
            this.lstResults.View = System.Windows.Forms.View.Details;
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
            // lantafenInstrument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.tabPageSwitcher1);
            this.Controls.Add(this.tabInstrument);
            this.Controls.Add(this.statusStrip1);
            this.Name = "lantafenInstrument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "lantafenInstrument";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.lantafenInstrument_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabPanelRecords.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabRecords;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabPanel tabPanelRecords;
        private RibbonStyle.RibbonButton btnRefresh;
        private RibbonStyle.RibbonButton btnSave;
        private RibbonStyle.RibbonButton btnDelete;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView lstDAQ;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView lstResults;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
