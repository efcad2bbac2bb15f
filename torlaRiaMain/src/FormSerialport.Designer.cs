namespace torlaRia.Main
{
    partial class FormSerialport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSerialPort = new System.Windows.Forms.TabPage();
            this.dgvPortBlacklist = new System.Windows.Forms.DataGridView();
            this.label3 = new System.Windows.Forms.Label();
            this.chkEnabledSerialport = new System.Windows.Forms.CheckBox();
            this.cbStopBits = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbBaudrate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabNetwork = new System.Windows.Forms.TabPage();
            this.dgvNetwork = new System.Windows.Forms.DataGridView();
            this.tabBluetooth = new System.Windows.Forms.TabPage();
            this.dgvBluetooth = new System.Windows.Forms.DataGridView();
            this.chkUseBLED = new System.Windows.Forms.CheckBox();
            this.chkScanSwitch = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabSerialPort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPortBlacklist)).BeginInit();
            this.tabNetwork.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNetwork)).BeginInit();
            this.tabBluetooth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBluetooth)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabSerialPort);
            this.tabControl1.Controls.Add(this.tabNetwork);
            this.tabControl1.Controls.Add(this.tabBluetooth);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(460, 300);
            this.tabControl1.TabIndex = 0;
            // 
            // tabSerialPort
            // 
            this.tabSerialPort.Controls.Add(this.dgvPortBlacklist);
            this.tabSerialPort.Controls.Add(this.label3);
            this.tabSerialPort.Controls.Add(this.chkEnabledSerialport);
            this.tabSerialPort.Controls.Add(this.cbStopBits);
            this.tabSerialPort.Controls.Add(this.label2);
            this.tabSerialPort.Controls.Add(this.cbBaudrate);
            this.tabSerialPort.Controls.Add(this.label1);
            this.tabSerialPort.Location = new System.Drawing.Point(4, 22);
            this.tabSerialPort.Name = "tabSerialPort";
            this.tabSerialPort.Padding = new System.Windows.Forms.Padding(3);
            this.tabSerialPort.Size = new System.Drawing.Size(452, 274);
            this.tabSerialPort.TabIndex = 0;
            this.tabSerialPort.Text = "Serial port";
            this.tabSerialPort.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 12);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Baudrate";
            // 
            // cbBaudrate
            // 
            this.cbBaudrate.FormattingEnabled = true;
            this.cbBaudrate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cbBaudrate.Location = new System.Drawing.Point(90, 9);
            this.cbBaudrate.Name = "cbBaudrate";
            this.cbBaudrate.Size = new System.Drawing.Size(121, 20);
            this.cbBaudrate.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 40);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Stop bits";
            // 
            // cbStopBits
            // 
            this.cbStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStopBits.FormattingEnabled = true;
            this.cbStopBits.Items.AddRange(new object[] {
            "One",
            "Two"});
            this.cbStopBits.Location = new System.Drawing.Point(90, 37);
            this.cbStopBits.Name = "cbStopBits";
            this.cbStopBits.Size = new System.Drawing.Size(121, 20);
            this.cbStopBits.TabIndex = 3;
            // 
            // chkEnabledSerialport
            // 
            this.chkEnabledSerialport.AutoSize = true;
            this.chkEnabledSerialport.Location = new System.Drawing.Point(230, 11);
            this.chkEnabledSerialport.Name = "chkEnabledSerialport";
            this.chkEnabledSerialport.TabIndex = 4;
            this.chkEnabledSerialport.Text = "Enabled serial port";
            this.chkEnabledSerialport.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 68);
            this.label3.Name = "label3";
            this.label3.TabIndex = 5;
            this.label3.Text = "Port blacklist";
            // 
            // dgvPortBlacklist
            // 
            this.dgvPortBlacklist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPortBlacklist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPortBlacklist.Location = new System.Drawing.Point(6, 86);
            this.dgvPortBlacklist.Name = "dgvPortBlacklist";
            this.dgvPortBlacklist.RowTemplate.Height = 23;
            this.dgvPortBlacklist.Size = new System.Drawing.Size(440, 182);
            this.dgvPortBlacklist.TabIndex = 6;
            // 
            // tabNetwork
            // 
            this.tabNetwork.Controls.Add(this.dgvNetwork);
            this.tabNetwork.Location = new System.Drawing.Point(4, 22);
            this.tabNetwork.Name = "tabNetwork";
            this.tabNetwork.Padding = new System.Windows.Forms.Padding(3);
            this.tabNetwork.Size = new System.Drawing.Size(452, 274);
            this.tabNetwork.TabIndex = 1;
            this.tabNetwork.Text = "Network";
            this.tabNetwork.UseVisualStyleBackColor = true;
            // 
            // dgvNetwork
            // 
            this.dgvNetwork.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNetwork.Location = new System.Drawing.Point(3, 3);
            this.dgvNetwork.Name = "dgvNetwork";
            this.dgvNetwork.RowTemplate.Height = 23;
            this.dgvNetwork.Size = new System.Drawing.Size(446, 268);
            this.dgvNetwork.TabIndex = 0;
            // 
            // tabBluetooth
            // 
            this.tabBluetooth.Controls.Add(this.dgvBluetooth);
            this.tabBluetooth.Controls.Add(this.chkUseBLED);
            this.tabBluetooth.Controls.Add(this.chkScanSwitch);
            this.tabBluetooth.Location = new System.Drawing.Point(4, 22);
            this.tabBluetooth.Name = "tabBluetooth";
            this.tabBluetooth.Padding = new System.Windows.Forms.Padding(3);
            this.tabBluetooth.Size = new System.Drawing.Size(452, 274);
            this.tabBluetooth.TabIndex = 2;
            this.tabBluetooth.Text = "Bluetooth";
            this.tabBluetooth.UseVisualStyleBackColor = true;
            // 
            // chkScanSwitch
            // 
            this.chkScanSwitch.AutoSize = true;
            this.chkScanSwitch.Location = new System.Drawing.Point(6, 10);
            this.chkScanSwitch.Name = "chkScanSwitch";
            this.chkScanSwitch.TabIndex = 0;
            this.chkScanSwitch.UseVisualStyleBackColor = true;
            // 
            // chkUseBLED
            // 
            this.chkUseBLED.AutoSize = true;
            this.chkUseBLED.Location = new System.Drawing.Point(230, 10);
            this.chkUseBLED.Name = "chkUseBLED";
            this.chkUseBLED.TabIndex = 1;
            this.chkUseBLED.Text = "Use BLED";
            this.chkUseBLED.UseVisualStyleBackColor = true;
            // 
            // dgvBluetooth
            // 
            this.dgvBluetooth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBluetooth.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBluetooth.Location = new System.Drawing.Point(6, 36);
            this.dgvBluetooth.Name = "dgvBluetooth";
            this.dgvBluetooth.RowTemplate.Height = 23;
            this.dgvBluetooth.Size = new System.Drawing.Size(440, 232);
            this.dgvBluetooth.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(316, 326);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 326);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormSerialport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSerialport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Communication settings";
            this.tabControl1.ResumeLayout(false);
            this.tabSerialPort.ResumeLayout(false);
            this.tabSerialPort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPortBlacklist)).EndInit();
            this.tabNetwork.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNetwork)).EndInit();
            this.tabBluetooth.ResumeLayout(false);
            this.tabBluetooth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBluetooth)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabSerialPort;
        private System.Windows.Forms.TabPage tabNetwork;
        private System.Windows.Forms.TabPage tabBluetooth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbBaudrate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbStopBits;
        private System.Windows.Forms.CheckBox chkEnabledSerialport;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView dgvPortBlacklist;
        private System.Windows.Forms.DataGridView dgvNetwork;
        private System.Windows.Forms.DataGridView dgvBluetooth;
        private System.Windows.Forms.CheckBox chkScanSwitch;
        private System.Windows.Forms.CheckBox chkUseBLED;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
