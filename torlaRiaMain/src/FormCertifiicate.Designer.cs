namespace torlaRia.Main
{
    partial class FormCertifiicate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCertifiicate));
            this.gbDefaultDir = new System.Windows.Forms.GroupBox();
            this.btnResetDir = new System.Windows.Forms.Button();
            this.btnClearDir = new System.Windows.Forms.Button();
            this.btnManageDir = new System.Windows.Forms.Button();
            this.btnModifyDir = new System.Windows.Forms.Button();
            this.txtDefaultDir = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.gbExcelSet = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cbDisplayPassword = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbpassword = new System.Windows.Forms.TextBox();
            this.cbLock = new System.Windows.Forms.CheckBox();
            this.gbDefaultDir.SuspendLayout();
            this.gbExcelSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDefaultDir
            // 
            this.gbDefaultDir.Controls.Add(this.btnResetDir);
            this.gbDefaultDir.Controls.Add(this.btnClearDir);
            this.gbDefaultDir.Controls.Add(this.btnManageDir);
            this.gbDefaultDir.Controls.Add(this.btnModifyDir);
            this.gbDefaultDir.Controls.Add(this.txtDefaultDir);
            resources.ApplyResources(this.gbDefaultDir, "gbDefaultDir");
            this.gbDefaultDir.Name = "gbDefaultDir";
            this.gbDefaultDir.TabStop = false;
            // 
            // btnResetDir
            // 
            resources.ApplyResources(this.btnResetDir, "btnResetDir");
            this.btnResetDir.Name = "btnResetDir";
            this.btnResetDir.UseVisualStyleBackColor = true;
            this.btnResetDir.Click += new System.EventHandler(this.btnResetDir_Click);
            // 
            // btnClearDir
            // 
            resources.ApplyResources(this.btnClearDir, "btnClearDir");
            this.btnClearDir.Name = "btnClearDir";
            this.btnClearDir.UseVisualStyleBackColor = true;
            this.btnClearDir.Click += new System.EventHandler(this.btnClearDir_Click);
            // 
            // btnManageDir
            // 
            resources.ApplyResources(this.btnManageDir, "btnManageDir");
            this.btnManageDir.Name = "btnManageDir";
            this.btnManageDir.UseVisualStyleBackColor = true;
            this.btnManageDir.Click += new System.EventHandler(this.btnManageDir_Click);
            // 
            // btnModifyDir
            // 
            resources.ApplyResources(this.btnModifyDir, "btnModifyDir");
            this.btnModifyDir.Name = "btnModifyDir";
            this.btnModifyDir.UseVisualStyleBackColor = true;
            this.btnModifyDir.Click += new System.EventHandler(this.btnModifyDir_Click);
            // 
            // txtDefaultDir
            // 
            resources.ApplyResources(this.txtDefaultDir, "txtDefaultDir");
            this.txtDefaultDir.Name = "txtDefaultDir";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // gbExcelSet
            // 
            this.gbExcelSet.Controls.Add(this.radioButton2);
            this.gbExcelSet.Controls.Add(this.radioButton1);
            this.gbExcelSet.Controls.Add(this.label2);
            this.gbExcelSet.Controls.Add(this.cbDisplayPassword);
            this.gbExcelSet.Controls.Add(this.label1);
            this.gbExcelSet.Controls.Add(this.tbpassword);
            this.gbExcelSet.Controls.Add(this.cbLock);
            resources.ApplyResources(this.gbExcelSet, "gbExcelSet");
            this.gbExcelSet.Name = "gbExcelSet";
            this.gbExcelSet.TabStop = false;
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbDisplayPassword
            // 
            resources.ApplyResources(this.cbDisplayPassword, "cbDisplayPassword");
            this.cbDisplayPassword.Name = "cbDisplayPassword";
            this.cbDisplayPassword.UseVisualStyleBackColor = true;
            this.cbDisplayPassword.CheckedChanged += new System.EventHandler(this.cbDisplayPassword_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbpassword
            // 
            resources.ApplyResources(this.tbpassword, "tbpassword");
            this.tbpassword.Name = "tbpassword";
            // 
            // cbLock
            // 
            resources.ApplyResources(this.cbLock, "cbLock");
            this.cbLock.Name = "cbLock";
            this.cbLock.UseVisualStyleBackColor = true;
            this.cbLock.CheckedChanged += new System.EventHandler(this.cbLock_CheckedChanged);
            // 
            // FormCertifiicate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbExcelSet);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbDefaultDir);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCertifiicate";
            this.gbDefaultDir.ResumeLayout(false);
            this.gbDefaultDir.PerformLayout();
            this.gbExcelSet.ResumeLayout(false);
            this.gbExcelSet.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbDefaultDir;
        private System.Windows.Forms.Button btnClearDir;
        private System.Windows.Forms.Button btnManageDir;
        private System.Windows.Forms.Button btnModifyDir;
        private System.Windows.Forms.TextBox txtDefaultDir;
        private System.Windows.Forms.Button btnResetDir;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.GroupBox gbExcelSet;
        private System.Windows.Forms.CheckBox cbLock;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbpassword;
        private System.Windows.Forms.CheckBox cbDisplayPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
    }
}
