namespace torlaRia.Main.Instrument
{
    partial class APCATaskRefreshConfig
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
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cklbxType = new System.Windows.Forms.CheckedListBox();
            this.cbUpdateTime = new System.Windows.Forms.CheckBox();
            this.dtpStartUp = new System.Windows.Forms.DateTimePicker();
            this.dtpEndUp = new System.Windows.Forms.DateTimePicker();
            this.cbLatest = new System.Windows.Forms.CheckBox();
            this.nudLastest = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLastest)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cklbxType);
            this.groupBox3.Location = new System.Drawing.Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(260, 190);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Instrument type";
            // 
            // cklbxType
            // 
            this.cklbxType.CheckOnClick = true;
            this.cklbxType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cklbxType.Name = "cklbxType";
            this.cklbxType.TabIndex = 0;
            // 
            // cbUpdateTime
            // 
            this.cbUpdateTime.AutoSize = true;
            this.cbUpdateTime.Location = new System.Drawing.Point(12, 214);
            this.cbUpdateTime.Name = "cbUpdateTime";
            this.cbUpdateTime.TabIndex = 1;
            this.cbUpdateTime.Text = "Execute time";
            this.cbUpdateTime.CheckedChanged += new System.EventHandler(this.cbUpdateTime_CheckedChanged);
            // 
            // dtpStartUp
            // 
            this.dtpStartUp.Enabled = false;
            this.dtpStartUp.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartUp.Location = new System.Drawing.Point(12, 238);
            this.dtpStartUp.Name = "dtpStartUp";
            this.dtpStartUp.Size = new System.Drawing.Size(125, 21);
            this.dtpStartUp.TabIndex = 2;
            // 
            // dtpEndUp
            // 
            this.dtpEndUp.Enabled = false;
            this.dtpEndUp.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEndUp.Location = new System.Drawing.Point(147, 238);
            this.dtpEndUp.Name = "dtpEndUp";
            this.dtpEndUp.Size = new System.Drawing.Size(125, 21);
            this.dtpEndUp.TabIndex = 3;
            // 
            // cbLatest
            // 
            this.cbLatest.AutoSize = true;
            this.cbLatest.Location = new System.Drawing.Point(12, 272);
            this.cbLatest.Name = "cbLatest";
            this.cbLatest.TabIndex = 4;
            this.cbLatest.Text = "Latest";
            this.cbLatest.CheckedChanged += new System.EventHandler(this.cbLatest_CheckedChanged);
            // 
            // nudLastest
            // 
            this.nudLastest.Enabled = false;
            this.nudLastest.Location = new System.Drawing.Point(147, 270);
            this.nudLastest.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudLastest.Name = "nudLastest";
            this.nudLastest.Size = new System.Drawing.Size(125, 21);
            this.nudLastest.TabIndex = 5;
            this.nudLastest.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(116, 306);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(197, 306);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // APCATaskRefreshConfig
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 341);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.cbUpdateTime);
            this.Controls.Add(this.dtpStartUp);
            this.Controls.Add(this.dtpEndUp);
            this.Controls.Add(this.cbLatest);
            this.Controls.Add(this.nudLastest);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "APCATaskRefreshConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Refresh";
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudLastest)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckedListBox cklbxType;
        private System.Windows.Forms.CheckBox cbUpdateTime;
        private System.Windows.Forms.DateTimePicker dtpStartUp;
        private System.Windows.Forms.DateTimePicker dtpEndUp;
        private System.Windows.Forms.CheckBox cbLatest;
        private System.Windows.Forms.NumericUpDown nudLastest;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
