namespace torlaRia.Main.Instrument
{
    partial class PCBTaskRefreshConfig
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
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cklbxType = new System.Windows.Forms.CheckedListBox();
            this.cbCheckAll = new System.Windows.Forms.CheckBox();
            this.cbInvert = new System.Windows.Forms.CheckBox();
            this.cbLatest = new System.Windows.Forms.CheckBox();
            this.nudLastest = new System.Windows.Forms.NumericUpDown();
            this.cbExecuteTime = new System.Windows.Forms.CheckBox();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLastest)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cklbxType);
            this.groupBox3.Controls.Add(this.cbCheckAll);
            this.groupBox3.Controls.Add(this.cbInvert);
            this.groupBox3.Location = new System.Drawing.Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(300, 290);
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Instrument";
            // 
            // cklbxType
            // 
            this.cklbxType.CheckOnClick = true;
            this.cklbxType.FormattingEnabled = true;
            this.cklbxType.Location = new System.Drawing.Point(10, 22);
            this.cklbxType.Name = "cklbxType";
            this.cklbxType.Size = new System.Drawing.Size(280, 229);
            this.cklbxType.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cklbxType_ItemCheck);
            // 
            // cbCheckAll
            // 
            this.cbCheckAll.Location = new System.Drawing.Point(10, 260);
            this.cbCheckAll.Name = "cbCheckAll";
            this.cbCheckAll.Size = new System.Drawing.Size(120, 22);
            this.cbCheckAll.Text = "Check all";
            this.cbCheckAll.CheckedChanged += new System.EventHandler(this.cbCheckAll_CheckedChanged);
            // 
            // cbInvert
            // 
            this.cbInvert.Location = new System.Drawing.Point(150, 260);
            this.cbInvert.Name = "cbInvert";
            this.cbInvert.Size = new System.Drawing.Size(120, 22);
            this.cbInvert.Text = "Invert";
            this.cbInvert.CheckedChanged += new System.EventHandler(this.cbInvert_CheckedChanged);
            // 
            // cbLatest
            // 
            this.cbLatest.Location = new System.Drawing.Point(330, 20);
            this.cbLatest.Name = "cbLatest";
            this.cbLatest.Size = new System.Drawing.Size(120, 22);
            this.cbLatest.Text = "Latest";
            this.cbLatest.CheckedChanged += new System.EventHandler(this.cbLatest_CheckedChanged);
            // 
            // nudLastest
            // 
            this.nudLastest.Enabled = false;
            this.nudLastest.Location = new System.Drawing.Point(460, 20);
            this.nudLastest.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudLastest.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudLastest.Name = "nudLastest";
            this.nudLastest.Size = new System.Drawing.Size(80, 22);
            this.nudLastest.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // cbExecuteTime
            // 
            this.cbExecuteTime.Location = new System.Drawing.Point(330, 60);
            this.cbExecuteTime.Name = "cbExecuteTime";
            this.cbExecuteTime.Size = new System.Drawing.Size(210, 22);
            this.cbExecuteTime.Text = "Execute time";
            this.cbExecuteTime.CheckedChanged += new System.EventHandler(this.cbExecuteTime_CheckedChanged);
            // 
            // dtpStart
            // 
            this.dtpStart.Enabled = false;
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(330, 90);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(100, 22);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(432, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 18);
            this.label1.Text = "~";
            // 
            // dtpEnd
            // 
            this.dtpEnd.Enabled = false;
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(448, 90);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(100, 22);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(330, 270);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(70, 28);
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(405, 270);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 28);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(480, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PCBTaskRefreshConfig
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(564, 314);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.cbLatest);
            this.Controls.Add(this.nudLastest);
            this.Controls.Add(this.cbExecuteTime);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PCBTaskRefreshConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Refresh";
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudLastest)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckedListBox cklbxType;
        private System.Windows.Forms.CheckBox cbCheckAll;
        private System.Windows.Forms.CheckBox cbInvert;
        private System.Windows.Forms.CheckBox cbLatest;
        private System.Windows.Forms.NumericUpDown nudLastest;
        private System.Windows.Forms.CheckBox cbExecuteTime;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
