namespace SystemEx.Protocols.Cppi
{
    partial class apcInstrument2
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
            this.tabTask = new System.Windows.Forms.TabPage();
            this.tabSnapshot = new System.Windows.Forms.TabPage();
            this.toolTask = new System.Windows.Forms.ToolStrip();
            this.toolSnapshot = new System.Windows.Forms.ToolStrip();
            this.splitTask = new System.Windows.Forms.SplitContainer();
            this.lstTask = new System.Windows.Forms.ListView();
            this.pnlTask = new System.Windows.Forms.Panel();
            this.lstSnapshot = new System.Windows.Forms.ListView();
            this.btnTaskRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnTaskDelete = new System.Windows.Forms.ToolStripButton();
            this.btnTaskDeleteAll = new System.Windows.Forms.ToolStripButton();
            this.btnTaskExport = new System.Windows.Forms.ToolStripButton();
            this.btnSnapshotRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnSnapshotDelete = new System.Windows.Forms.ToolStripButton();
            this.btnSnapshotDeleteAll = new System.Windows.Forms.ToolStripButton();
            this.btnSnapshotExport = new System.Windows.Forms.ToolStripButton();
            this.colTaskNo = new System.Windows.Forms.ColumnHeader();
            this.colTaskName = new System.Windows.Forms.ColumnHeader();
            this.colTaskStatus = new System.Windows.Forms.ColumnHeader();
            this.colSnapNo = new System.Windows.Forms.ColumnHeader();
            this.colSnapName = new System.Windows.Forms.ColumnHeader();
            this.colSnapTime = new System.Windows.Forms.ColumnHeader();
            this.colMeasure = new System.Windows.Forms.ColumnHeader();
            this.colMeasureValue = new System.Windows.Forms.ColumnHeader();
            this.colSource = new System.Windows.Forms.ColumnHeader();
            this.colSourceValue = new System.Windows.Forms.ColumnHeader();
            this.tabControl1.SuspendLayout();
            this.tabTask.SuspendLayout();
            this.tabSnapshot.SuspendLayout();
            this.splitTask.Panel1.SuspendLayout();
            this.splitTask.Panel2.SuspendLayout();
            this.splitTask.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabTask);
            this.tabControl1.Controls.Add(this.tabSnapshot);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            // 
            // tabTask
            // 
            this.tabTask.Controls.Add(this.splitTask);
            this.tabTask.Controls.Add(this.toolTask);
            this.tabTask.Name = "tabTask";
            this.tabTask.Text = "Task";
            // 
            // tabSnapshot
            // 
            this.tabSnapshot.Controls.Add(this.lstSnapshot);
            this.tabSnapshot.Controls.Add(this.toolSnapshot);
            this.tabSnapshot.Name = "tabSnapshot";
            this.tabSnapshot.Text = "Snapshot";
            // 
            // toolTask
            // 
            this.toolTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnTaskRefresh, this.btnTaskDelete, this.btnTaskDeleteAll, this.btnTaskExport });
            this.toolTask.Name = "toolTask";
            // 
            // toolSnapshot
            // 
            this.toolSnapshot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnSnapshotRefresh, this.btnSnapshotDelete, this.btnSnapshotDeleteAll, this.btnSnapshotExport });
            this.toolSnapshot.Name = "toolSnapshot";
            // 
            // btnTaskRefresh
            // 
            this.btnTaskRefresh.Name = "btnTaskRefresh";
            this.btnTaskRefresh.Text = "Refresh";
            this.btnTaskRefresh.Click += new System.EventHandler(this.btnTaskRefresh_Click);
            // 
            // btnTaskDelete
            // 
            this.btnTaskDelete.Name = "btnTaskDelete";
            this.btnTaskDelete.Text = "Delete";
            this.btnTaskDelete.Click += new System.EventHandler(this.btnTaskDelete_Click);
            // 
            // btnTaskDeleteAll
            // 
            this.btnTaskDeleteAll.Name = "btnTaskDeleteAll";
            this.btnTaskDeleteAll.Text = "Delete All";
            this.btnTaskDeleteAll.Click += new System.EventHandler(this.btnTaskDeleteAll_Click);
            // 
            // btnTaskExport
            // 
            this.btnTaskExport.Name = "btnTaskExport";
            this.btnTaskExport.Text = "Export";
            this.btnTaskExport.Click += new System.EventHandler(this.btnTaskExport_Click);
            // 
            // btnSnapshotRefresh
            // 
            this.btnSnapshotRefresh.Name = "btnSnapshotRefresh";
            this.btnSnapshotRefresh.Text = "Refresh";
            this.btnSnapshotRefresh.Click += new System.EventHandler(this.btnSnapshotRefresh_Click);
            // 
            // btnSnapshotDelete
            // 
            this.btnSnapshotDelete.Name = "btnSnapshotDelete";
            this.btnSnapshotDelete.Text = "Delete";
            this.btnSnapshotDelete.Click += new System.EventHandler(this.btnSnapshotDelete_Click);
            // 
            // btnSnapshotDeleteAll
            // 
            this.btnSnapshotDeleteAll.Name = "btnSnapshotDeleteAll";
            this.btnSnapshotDeleteAll.Text = "Delete All";
            this.btnSnapshotDeleteAll.Click += new System.EventHandler(this.btnSnapshotDeleteAll_Click);
            // 
            // btnSnapshotExport
            // 
            this.btnSnapshotExport.Name = "btnSnapshotExport";
            this.btnSnapshotExport.Text = "Export";
            this.btnSnapshotExport.Click += new System.EventHandler(this.btnSnapshotExport_Click);
            // 
            // splitTask
            // 
            this.splitTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitTask.Name = "splitTask";
            this.splitTask.Panel1.Controls.Add(this.lstTask);
            this.splitTask.Panel2.Controls.Add(this.pnlTask);
            this.splitTask.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitTask.Size = new System.Drawing.Size(992, 580);
            this.splitTask.SplitterDistance = 280;
            // 
            // lstTask
            // 
            this.lstTask.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colTaskNo, this.colTaskName, this.colTaskStatus });
            this.lstTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTask.FullRowSelect = true;
            this.lstTask.GridLines = true;
            this.lstTask.HideSelection = false;
            this.lstTask.MultiSelect = false;
            this.lstTask.Name = "lstTask";
            this.lstTask.View = System.Windows.Forms.View.Details;
            this.lstTask.SelectedIndexChanged += new System.EventHandler(this.lstTask_SelectedIndexChanged);
            // 
            // pnlTask
            // 
            this.pnlTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTask.Name = "pnlTask";
            // 
            // lstSnapshot
            // 
            this.lstSnapshot.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colSnapNo, this.colSnapName, this.colSnapTime, this.colMeasure, this.colMeasureValue, this.colSource, this.colSourceValue });
            this.lstSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSnapshot.FullRowSelect = true;
            this.lstSnapshot.GridLines = true;
            this.lstSnapshot.HideSelection = false;
            this.lstSnapshot.MultiSelect = false;
            this.lstSnapshot.Name = "lstSnapshot";
            this.lstSnapshot.View = System.Windows.Forms.View.Details;
            this.colTaskNo.Text = "No.";
            this.colTaskNo.Width = 40;
            this.colTaskName.Text = "Task";
            this.colTaskName.Width = 120;
            this.colTaskStatus.Text = "Status";
            this.colTaskStatus.Width = 90;
            this.colSnapNo.Text = "No.";
            this.colSnapNo.Width = 40;
            this.colSnapName.Text = "Name";
            this.colSnapName.Width = 90;
            this.colSnapTime.Text = "Time";
            this.colSnapTime.Width = 140;
            this.colMeasure.Text = "Measure";
            this.colMeasure.Width = 70;
            this.colMeasureValue.Text = "Value";
            this.colMeasureValue.Width = 100;
            this.colSource.Text = "Source";
            this.colSource.Width = 70;
            this.colSourceValue.Text = "Value";
            this.colSourceValue.Width = 100;
            // 
            // apcInstrument2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.Controls.Add(this.tabControl1);
            this.Name = "apcInstrument2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.apcInstrument2_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabTask.ResumeLayout(false);
            this.tabTask.PerformLayout();
            this.tabSnapshot.ResumeLayout(false);
            this.tabSnapshot.PerformLayout();
            this.splitTask.Panel1.ResumeLayout(false);
            this.splitTask.Panel2.ResumeLayout(false);
            this.splitTask.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabTask;
        private System.Windows.Forms.TabPage tabSnapshot;
        private System.Windows.Forms.ToolStrip toolTask;
        private System.Windows.Forms.ToolStrip toolSnapshot;
        private System.Windows.Forms.SplitContainer splitTask;
        private System.Windows.Forms.ListView lstTask;
        private System.Windows.Forms.Panel pnlTask;
        private System.Windows.Forms.ListView lstSnapshot;
        private System.Windows.Forms.ToolStripButton btnTaskRefresh;
        private System.Windows.Forms.ToolStripButton btnTaskDelete;
        private System.Windows.Forms.ToolStripButton btnTaskDeleteAll;
        private System.Windows.Forms.ToolStripButton btnTaskExport;
        private System.Windows.Forms.ToolStripButton btnSnapshotRefresh;
        private System.Windows.Forms.ToolStripButton btnSnapshotDelete;
        private System.Windows.Forms.ToolStripButton btnSnapshotDeleteAll;
        private System.Windows.Forms.ToolStripButton btnSnapshotExport;
        private System.Windows.Forms.ColumnHeader colTaskNo;
        private System.Windows.Forms.ColumnHeader colTaskName;
        private System.Windows.Forms.ColumnHeader colTaskStatus;
        private System.Windows.Forms.ColumnHeader colSnapNo;
        private System.Windows.Forms.ColumnHeader colSnapName;
        private System.Windows.Forms.ColumnHeader colSnapTime;
        private System.Windows.Forms.ColumnHeader colMeasure;
        private System.Windows.Forms.ColumnHeader colMeasureValue;
        private System.Windows.Forms.ColumnHeader colSource;
        private System.Windows.Forms.ColumnHeader colSourceValue;
    }
}
