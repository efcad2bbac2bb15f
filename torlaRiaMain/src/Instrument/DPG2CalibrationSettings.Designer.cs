namespace torlaRia.Main.Instrument
{
    partial class DPG2CalibrationSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPG2CalibrationSettings));
            this.btnStart = new System.Windows.Forms.Button();
            this.gbCalibratioin = new System.Windows.Forms.GroupBox();
            this.txtMeasureF = new System.Windows.Forms.TextBox();
            this.txtMeasureM = new System.Windows.Forms.TextBox();
            this.txtStandardF = new System.Windows.Forms.TextBox();
            this.txtStandardM = new System.Windows.Forms.TextBox();
            this.btnRecordF = new System.Windows.Forms.Button();
            this.txtMeasureZ = new System.Windows.Forms.TextBox();
            this.btnRecordM = new System.Windows.Forms.Button();
            this.txtStandardZ = new System.Windows.Forms.TextBox();
            this.btnRecordZ = new System.Windows.Forms.Button();
            this.btnCancelCalibration = new System.Windows.Forms.Button();
            this.btnSaveCalibration = new System.Windows.Forms.Button();
            this.txtMeasure = new System.Windows.Forms.TextBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnResetCalibration = new System.Windows.Forms.Button();
            this.lblCurrentMeasure = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
            this.txtRange = new System.Windows.Forms.TextBox();
            this.gbState = new System.Windows.Forms.GroupBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.gbCalibratioin.SuspendLayout();
            this.gbState.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // gbCalibratioin
            // 
            resources.ApplyResources(this.gbCalibratioin, "gbCalibratioin");
            this.gbCalibratioin.Controls.Add(this.txtMeasureF);
            this.gbCalibratioin.Controls.Add(this.txtMeasureM);
            this.gbCalibratioin.Controls.Add(this.txtStandardF);
            this.gbCalibratioin.Controls.Add(this.txtStandardM);
            this.gbCalibratioin.Controls.Add(this.btnRecordF);
            this.gbCalibratioin.Controls.Add(this.txtMeasureZ);
            this.gbCalibratioin.Controls.Add(this.btnRecordM);
            this.gbCalibratioin.Controls.Add(this.txtStandardZ);
            this.gbCalibratioin.Controls.Add(this.btnRecordZ);
            this.gbCalibratioin.Controls.Add(this.btnCancelCalibration);
            this.gbCalibratioin.Controls.Add(this.btnSaveCalibration);
            this.gbCalibratioin.Name = "gbCalibratioin";
            this.gbCalibratioin.TabStop = false;
            // 
            // txtMeasureF
            // 
            resources.ApplyResources(this.txtMeasureF, "txtMeasureF");
            this.txtMeasureF.Name = "txtMeasureF";
            this.txtMeasureF.ReadOnly = true;
            // 
            // txtMeasureM
            // 
            resources.ApplyResources(this.txtMeasureM, "txtMeasureM");
            this.txtMeasureM.Name = "txtMeasureM";
            this.txtMeasureM.ReadOnly = true;
            // 
            // txtStandardF
            // 
            resources.ApplyResources(this.txtStandardF, "txtStandardF");
            this.txtStandardF.Name = "txtStandardF";
            this.txtStandardF.ReadOnly = true;
            // 
            // txtStandardM
            // 
            resources.ApplyResources(this.txtStandardM, "txtStandardM");
            this.txtStandardM.Name = "txtStandardM";
            this.txtStandardM.ReadOnly = true;
            // 
            // btnRecordF
            // 
            resources.ApplyResources(this.btnRecordF, "btnRecordF");
            this.btnRecordF.Name = "btnRecordF";
            this.btnRecordF.UseVisualStyleBackColor = true;
            this.btnRecordF.Click += new System.EventHandler(this.btnRecordF_Click);
            // 
            // txtMeasureZ
            // 
            resources.ApplyResources(this.txtMeasureZ, "txtMeasureZ");
            this.txtMeasureZ.Name = "txtMeasureZ";
            this.txtMeasureZ.ReadOnly = true;
            // 
            // btnRecordM
            // 
            resources.ApplyResources(this.btnRecordM, "btnRecordM");
            this.btnRecordM.Name = "btnRecordM";
            this.btnRecordM.UseVisualStyleBackColor = true;
            this.btnRecordM.Click += new System.EventHandler(this.btnRecordM_Click);
            // 
            // txtStandardZ
            // 
            resources.ApplyResources(this.txtStandardZ, "txtStandardZ");
            this.txtStandardZ.Name = "txtStandardZ";
            this.txtStandardZ.ReadOnly = true;
            // 
            // btnRecordZ
            // 
            resources.ApplyResources(this.btnRecordZ, "btnRecordZ");
            this.btnRecordZ.Name = "btnRecordZ";
            this.btnRecordZ.UseVisualStyleBackColor = true;
            this.btnRecordZ.Click += new System.EventHandler(this.btnRecordZ_Click);
            // 
            // btnCancelCalibration
            // 
            resources.ApplyResources(this.btnCancelCalibration, "btnCancelCalibration");
            this.btnCancelCalibration.Name = "btnCancelCalibration";
            this.btnCancelCalibration.UseVisualStyleBackColor = true;
            this.btnCancelCalibration.Click += new System.EventHandler(this.btnCancelCalibration_Click);
            // 
            // btnSaveCalibration
            // 
            resources.ApplyResources(this.btnSaveCalibration, "btnSaveCalibration");
            this.btnSaveCalibration.Name = "btnSaveCalibration";
            this.btnSaveCalibration.UseVisualStyleBackColor = true;
            this.btnSaveCalibration.Click += new System.EventHandler(this.btnSaveCalibration_Click);
            // 
            // txtMeasure
            // 
            resources.ApplyResources(this.txtMeasure, "txtMeasure");
            this.txtMeasure.Name = "txtMeasure";
            this.txtMeasure.ReadOnly = true;
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnResetCalibration
            // 
            resources.ApplyResources(this.btnResetCalibration, "btnResetCalibration");
            this.btnResetCalibration.Name = "btnResetCalibration";
            this.btnResetCalibration.UseVisualStyleBackColor = true;
            this.btnResetCalibration.Click += new System.EventHandler(this.btnResetCalibration_Click);
            // 
            // lblCurrentMeasure
            // 
            resources.ApplyResources(this.lblCurrentMeasure, "lblCurrentMeasure");
            this.lblCurrentMeasure.Name = "lblCurrentMeasure";
            // 
            // lblRange
            // 
            resources.ApplyResources(this.lblRange, "lblRange");
            this.lblRange.Name = "lblRange";
            // 
            // txtRange
            // 
            resources.ApplyResources(this.txtRange, "txtRange");
            this.txtRange.Name = "txtRange";
            this.txtRange.ReadOnly = true;
            // 
            // gbState
            // 
            resources.ApplyResources(this.gbState, "gbState");
            this.gbState.Controls.Add(this.lblUnit);
            this.gbState.Controls.Add(this.lblRange);
            this.gbState.Controls.Add(this.txtMeasure);
            this.gbState.Controls.Add(this.lblCurrentMeasure);
            this.gbState.Controls.Add(this.txtRange);
            this.gbState.Name = "gbState";
            this.gbState.TabStop = false;
            // 
            // lblUnit
            // 
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 1000;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // DPG2CalibrationSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbState);
            this.Controls.Add(this.btnResetCalibration);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.gbCalibratioin);
            this.Controls.Add(this.btnStart);
            this.Name = "DPG2CalibrationSettings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalibrationSettings_FormClosing);
            this.gbCalibratioin.ResumeLayout(false);
            this.gbCalibratioin.PerformLayout();
            this.gbState.ResumeLayout(false);
            this.gbState.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.GroupBox gbCalibratioin;
        private System.Windows.Forms.TextBox txtStandardF;
        private System.Windows.Forms.TextBox txtMeasure;
        private System.Windows.Forms.TextBox txtStandardM;
        private System.Windows.Forms.Button btnRecordF;
        private System.Windows.Forms.Button btnRecordM;
        private System.Windows.Forms.TextBox txtStandardZ;
        private System.Windows.Forms.Button btnRecordZ;
        private System.Windows.Forms.Button btnCancelCalibration;
        private System.Windows.Forms.Button btnSaveCalibration;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnResetCalibration;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Label lblCurrentMeasure;
        private System.Windows.Forms.TextBox txtRange;
        private System.Windows.Forms.GroupBox gbState;
        private System.Windows.Forms.TextBox txtMeasureF;
        private System.Windows.Forms.TextBox txtMeasureM;
        private System.Windows.Forms.TextBox txtMeasureZ;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Timer timerRefresh;
    }
}
