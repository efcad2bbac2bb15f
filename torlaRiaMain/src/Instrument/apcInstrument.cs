/*
 * Shows an APC device's tasks in a Windows Forms window and recolours the ribbon-style controls.
 * The constructor builds a serial device object from the given instrument's port settings, closes
 * that instrument, and titles the window with its model and a gauge name read from the profile
 * file. SetStyle picks a base colour and text colour by palette name. SetBase then walks the tab
 * strip, pages, panels and ribbon buttons under panel1 to apply them. LoadTaskData fills a grouped
 * list with each task type's tasks and keeps the device's task object in each row's Tag. The
 * delete and export handlers read that Tag back to address the device or choose a report writer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Devices;
using System.IO;
using Selbera.Comm.Data.APC;

namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument : Form
    {
        /// <summary>
        /// Device connection created in the constructor; task counting, reading and deleting in
        /// this file all go through it.
        /// </summary>
        Selbera.Comm.Devices.APC _apc;
        /// <summary>
        /// Holds the instrument passed to the constructor, stored after Close has been called on
        /// it.
        /// </summary>
        iInstrument instrument = null;
        private IContainer components = null;
        /// <summary>
        /// Name shown in the title bar: the profile's GaugeName entry for the serial number, or the
        /// serial number itself when that entry is null or empty.
        /// </summary>
        string gaugeName;

        private Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage3;
        private RibbonStyle.TabStripPage tabStripPage2;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        private RibbonStyle.Tab tabSnapshot;
        private RibbonStyle.TabPanel tabPanelTask;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.TabPanel lblVersion;
        private RibbonStyle.TabPanel tabPanelSnapshot;
        private RibbonStyle.RibbonButton btnTaskRefresh;
        private RibbonStyle.RibbonButton btnTaskDelete;
        private RibbonStyle.RibbonButton btnTaskDeleteALL;
        private RibbonStyle.RibbonButton btnSnapshotRefresh;
        private RibbonStyle.RibbonButton btnUpgradeGo;
        private RibbonStyle.RibbonButton btnTaskExport;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ContextMenuStrip contextMenuStrip1;
        private GroupBox groupBox2;
        private Label label6;
        private GroupBox groupBox3;
        private LinkLabel lblFirmwareFile;
        private RibbonStyle.RibbonButton btnUpgradeStop;
        private TextBox txtUpgradingLog;
        private Label lblFirmwareVersion;
        private Label label5;
        private Label lblFirmwareCreateTime;
        private Label label7;
        private Label lblFirmwareSize;
        private Label label8;
        private RibbonStyle.RibbonButton btnSnapshotExport;
        private RibbonStyle.RibbonButton btnSnapshotDeleteALL;
        private RibbonStyle.RibbonButton btnSnapshotDelete;
        private ListView lstSnapshot;
        private ColumnHeader columnHeader1;
        private ColumnHeader colIndex;
        private ColumnHeader colSnapName;
        private ColumnHeader colDatetime;
        private ColumnHeader colLoopPower;
        private ColumnHeader colMeasurement;
        private ColumnHeader colMeasureValue;
        private ColumnHeader colSourcing;
        private ColumnHeader colSourceValue;
        private GroupBox groupBox1;
        private GroupBox groupBox4;
        private ListView lstTask;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader6;
        private Panel panel2;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblData7;
        private Label lblName1;
        private Label lblName2;
        private Label lblName4;
        private Label lblData4;
        private Label lblName7;
        private Label lblData2;
        private Label lblData1;
        private Label lblName3;
        private Label lblData3;
        private Label lblName5;
        private Label lblData5;
        private GroupBox gBoxTaskData1;
        private ListView lstTaskDataAsFound;
        private Label lblName6;
        private Label lblData6;
        private Label lblName8;
        private Label lblData8;
        private Label lblName9;
        private Label lblName10;
        private Label lblData9;
        private Label lblData10;
        private RibbonStyle.RibbonButton rbtnCustomName;
        private ToolStripContainer toolStripContainer1;
        private Label label14;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownBtnExportAll;
        private ToolStripMenuItem excelToolStripMenuItem;
        private ToolStripMenuItem pDFToolStripMenuItem;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ListView lstTaskDataAsLeft;
        private Label lblData14;
        private Label lblName14;
        private Label lblData13;
        private Label lblName13;
        private Label lblData12;
        private Label lblName12;
        private Label lblData11;
        private Label lblName11;

        /// <summary>
        /// InitializeComponent must run first, because SetStyle and the resize handler both touch
        /// designer-created controls. The resize handler is called once directly, with empty event
        /// args, before any real resize event arrives.
        /// </summary>
        public apcInstrument(iInstrument inst)
        {
            InitializeComponent();
            this.SetStyle("Azure");
            lstSnapshot_Resize(lstSnapshot, new EventArgs());

            // The port settings are copied from inst before inst.Close() runs, and all later
            // device traffic here uses _apc.
            _apc = new Selbera.Comm.Devices.APC(inst.PortName, inst.BaudRate, inst.DataBits, inst.StopBits, inst.Parity);
            inst.Close();
            instrument = inst;

            // Lookup uses section GaugeName with the serial number as key; with no entry, a model
            // M and serial S give the title "M (S)".
            string _gaugeName = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            this.gaugeName = string.IsNullOrEmpty(_gaugeName) ? inst.SerialNumber : _gaugeName;
            this.Text = string.Format("{0} ({1})", inst.Model, this.gaugeName);
        }


        /// <summary>
        /// The selection is ignored; every change reapplies the Azure palette.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetStyle("Azure");
        }
        #region set style

        /// <summary>
        /// Azure has no case of its own, so the constructor's call falls to default: back colour
        /// (191,219,255), base (215,227,242) and halo (254,209,94). Only Dark and Nature set
        /// fontColor before passing it; the other cases pass a literal halo colour.
        /// </summary>
        public void SetStyle(String Name)
        {
            Color fontColor = Color.White;
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    fontColor = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, fontColor);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    fontColor = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, fontColor);
                    break;
                case "Dawn":
                    this.BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    this.BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    this.BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    this.BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    this.BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    this.BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;

            }
        }
        /// <summary>
        /// Only direct children of panel1 are examined, and they are matched by exact runtime type,
        /// so subclasses of these ribbon types are skipped. SuspendLayout and ResumeLayout bracket
        /// the changes so the recolouring happens as one batch.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            this.SuspendLayout();
            foreach (Control c in this.panel1.Controls)
            {
                // The renderer is cast to TabStripProfessionalRenderer; its base colour is the
                // base plus (4,3,3), so the default base (215,227,242) becomes (219,230,245).
                if (typeof(RibbonStyle.TabStrip) == c.GetType())
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)c).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)c).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    // Every item is cast to Tab, so an item of any other type throws
                    // InvalidCastException out of SetBase.
                    for (int index = 0; index < ((RibbonStyle.TabStrip)c).Items.Count; index++)
                    {
                        RibbonStyle.Tab t = (RibbonStyle.Tab)((RibbonStyle.TabStrip)c).Items[index];

                        // GetBrightness is the HSL lightness, (max+min)/2 over 255. Dark
                        // (87,61,53) gives about 0.27 and takes this branch. Its text becomes base
                        // plus (76,71,66) = (163,132,119). If a channel passes 255, Color.FromArgb
                        // throws ArgumentException and the catch uses near-white instead.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                t.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                t.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            // Light bases get darker text, base minus (96,91,86). The default
                            // (215,227,242), with lightness about 0.90, gives (119,136,156). A
                            // channel below 0 throws and the catch falls back to (10,10,10).
                            try
                            {
                                t.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                t.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // The strip background is the base shifted by (-24,-8,+12), giving
                    // (191,219,254) for the default. Unlike the text colour this has no catch, so
                    // every palette here keeps R at least 24, G at least 8 and B at most 243.
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // The page switcher gets the same background as the tab strip, so the two read as
                // one band.
                if (typeof(RibbonStyle.TabPageSwitcher) == c.GetType())
                {
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control c1 in c.Controls)
                    {
                        // Each page is treated as a RibbonPanel, and both its normal and "on" base
                        // colours are set to the plain base.
                        if (typeof(RibbonStyle.TabStripPage) == c1.GetType())
                        {
                                ((RibbonStyle.RibbonPanel)((RibbonStyle.TabStripPage)c1)).BaseColor = Color.FromArgb(R, G, B);
                                ((RibbonStyle.RibbonPanel)((RibbonStyle.TabStripPage)c1)).BaseColorOn = Color.FromArgb(R, G, B);


                            foreach (Control c2 in c1.Controls)
                            {
                                // Tab panels use the same light/dark text rule as tabs. Their "on"
                                // colour is brighter by (16,11,6), so the default gives
                                // (231,238,248).
                                if (typeof(RibbonStyle.TabPanel) == c2.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            c2.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            c2.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            c2.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            c2.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }

                                    ((RibbonStyle.TabPanel)c2).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)c2).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    foreach (Control cs in c2.Controls)
                                    {
                                        // Ribbon buttons inside each tab panel get the base as
                                        // InfoColor and text coloured by the same rule. Other
                                        // control types inside the panel are left untouched.
                                        if (typeof(RibbonStyle.RibbonButton) == cs.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)cs).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton dd = (RibbonStyle.RibbonButton)cs;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    dd.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    dd.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    dd.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    dd.ForeColor = Color.FromArgb(10, 10, 10);
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Passing false resumes layout without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }

        private void tab1_Click(object sender, EventArgs e)
        {
            if (this.tabInstrument.SelectedTab.Equals(this.tabTask))
            {
            }
        }
        #endregion
       

        #region task
        /// <summary>
        /// Any exception from the device queries is logged rather than shown. LoadTaskData's
        /// finally block has already re-enabled the controls by the time the exception reaches this
        /// handler.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LoadTaskData();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// The task tab's controls are disabled for the whole load and restored in finally, whether
        /// the load completes, returns early or throws.
        /// </summary>
        private void LoadTaskData()
        {
            // The snapshot tab and task panel stay unusable while the device is being queried row
            // by row.
            this.tabSnapshot.Enabled = this.tabPanelTask.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            try
            {

            UnLoadTask();

            lstTask.Items.Clear();
            // The overall count (BPTaskType.All) gates the per-type loop. With a result of zero or
            // less, the list is left empty.
            var _taskCount = _apc.GetBPTaskCount(BPTaskType.All);
            if (_taskCount.Result > 0)
            {
                // Each integer 1 to 6 is cast to two enums. BPTType supplies the group key and
                // resource name, while BPTaskType addresses the device, so the two enums must
                // share these values.
                for (int i = 1; i <= 6; i++)
                {
                    Main.Instrument.Tasking.iAPC.BPTType intType = (Main.Instrument.Tasking.iAPC.BPTType)i;
                    _taskCount = _apc.GetBPTaskCount((BPTaskType)i);
                    if (_taskCount.Result > 0)
                    {
                        // The group key is the enum name, and its header is the resource string
                        // under that same name. Rows below find their group by this key.
                        lstTask.Groups.Add(intType.ToString(), 
                            Main.Resource.iResource.GetString(intType.ToString()));

                        lstTask.Refresh();

                        // Device task indices are 1-based, so j runs from 1 up to and including
                        // the count for this type.
                        for (int j = 1; j <= _taskCount.Result; j++)
                        {
                            var _bpTask = _apc.GetBPTask((BPTaskType)i, j);
                            // An empty task name counts as a read failure. The user is told, and
                            // the load stops, leaving the rows already added in place. The finally
                            // block also runs on this return.
                            if (!string.IsNullOrEmpty(_bpTask.Result.TaskName))
                            {

                                // Columns: a blank first cell, the 1-based index within its type,
                                // the task name, and a check mark when the task has been
                                // performed.
                                ListViewItem var = new ListViewItem(new string[] { string.Empty,
                                string.Format ("{0}",j), _bpTask.Result.TaskName, _bpTask.Result.IsPerformed?"√":""
                                }, lstTask.Groups[intType.ToString()]);

                                // The BPTask object travels with the row; the delete and export
                                // handlers cast Tag back to BPTask.
                                var.Tag = _bpTask.Result;
                                lstTask.Items.Add(var);
                                lstTask.Refresh();
                            }
                            else
                            {
                                MessageBox.Show(Main.Resource.iResource.GetString("MSGObtainingTaskError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                this.tabSnapshot.Enabled = this.tabPanelTask.Enabled = true;
                                this.Cursor = Cursors.Default;
                                return;
                            }
                        }
                    }
                }
            }

            // After a load the first row is selected when nothing else is, so the task buttons
            // have a target.
            if (lstTask.Items.Count > 0 && lstTask.SelectedItems.Count == 0)
            {
                lstTask.Items[0].Selected = true;
            }

            }
            finally
            {
            this.tabSnapshot.Enabled = this.tabPanelTask.Enabled = true;
            this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The device deletes by type and 1-based position within that type, not by the row's
        /// position in the whole list. The row's index within its group plus one gives that
        /// position. For example, the second row of the Altimeter group gives taskIndex 2. This
        /// holds only while group order still matches the order the device reported.
        /// </summary>
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                int index = lstTask.SelectedIndices[0];
                BPTask _task = (BPTask)lstTask.SelectedItems[0].Tag;

                

                int taskIndex= lstTask.Groups[
                    ((Main.Instrument.Tasking.iAPC.BPTType)_task.BPTaskingType).ToString()].
                    Items.IndexOf(lstTask.SelectedItems[0]) + 1;

                // Choosing No aborts before any device command is sent.
                if (MessageBox.Show(Main.Resource.iResource.GetString("MSGDeleteTasks"),
                    string.Empty,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // On success the row is removed and selection moves to the row that slid into the
                // same slot. If the last row was removed, the previous row is selected instead.
                // Example: three rows, delete index 2, leaving count 2; 2 is not less than 2, so
                // row 1 is selected.
                if (_apc.DeleteBPTask(_task.BPTaskingType, taskIndex).IsCorrect)
                {
                        lstTask.Items.RemoveAt(index);
                        this.lstTask.Select();
                        if (lstTask.Items.Count > 0)
                        {
                            if (index < lstTask.Items.Count)
                            {
                                lstTask.Items[index].Selected = true;
                            }
                            else if (index - 1 < lstTask.Items.Count)
                            {
                                lstTask.Items[index - 1].Selected = true;
                            }
                        }
                        else
                        {
                            // Once the list is empty, UnLoadTask runs instead of making a
                            // selection.
                            UnLoadTask();
                        }
                   
                }
                else
                {
                    MessageBox.Show(Main.Resource.iResource.GetString("MSGTaskDeleteFailed"), 
                        string.Empty, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// On OK and a successful device call, the list is cleared and the three task buttons are
        /// disabled. This handler does not re-enable them; on failure the list is left as it was.
        /// </summary>
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Main.Resource.iResource.GetString("MSGQueryDeleteAllTask"),
                string.Empty,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question) == DialogResult.OK)
            {
                if (_apc.DeleteAllTasks().IsCorrect)
                {
                    lstTask.Items.Clear();
                    UnLoadTask();
                    btnTaskDelete.Enabled = btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = false;
                }
                else
                {
                    MessageBox.Show(Main.Resource.iResource.GetString("MSGTaskDeleteFailed"),
                        string.Empty,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Export needs a selected row. The save dialog starts in the profile's DefaultDirectory
        /// only when that folder exists.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                SaveFileDialog sFile = new SaveFileDialog();
                string defaultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(defaultDirectory))
                {
                    sFile.InitialDirectory = defaultDirectory;

                }
                // The filter has two entries, .xls and .pdf, each shown with its pattern as its
                // label.
                sFile.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                if (sFile.ShowDialog() == DialogResult.OK)
                {
                    // String.Equals here is ordinal and case-sensitive, so only a lower-case .pdf
                    // extension triggers the Office component check. A false result from that
                    // check ends the export before any file is written.
                    if (System.IO.Path.GetExtension(sFile.FileName).Equals(".pdf"))
                    {
                        if (!Main.Base.OfficeHelper.CheckOfficeComponents(true, true))
                            return;
                    }

                    string fileFullPath = sFile.FileName;
                    int index = lstTask.SelectedIndices[0];
                    BPTask _task = (BPTask)lstTask.SelectedItems[0].Tag;
                    // The report writer is chosen by the stored task's type, and each is passed
                    // the chosen path, the task and true. A type with no case here produces no
                    // export and no message.
                    switch (_task.BPTaskingType)
                    {
                        case BPTaskType.DigitalBarograph:
                            ExportDigitalBarometerReport(fileFullPath, _task, true);
                            break;
                        case BPTaskType.MercuryBarometer:
                            ExportMercuryBarometerReport(fileFullPath, _task, true);
                            break;
                        case BPTaskType.AneroidBarometer:
                            ExportAneroidBarometerReport(fileFullPath, _task, true);
                            break;
                        case BPTaskType.Altimeter:
                            ExportAltimeterReport(fileFullPath, _task, true);
                            break;
                        case BPTaskType.Transmitters:
                            ExportTransmittersReport(fileFullPath, _task, true);
                            break;
                        case BPTaskType.Switches:
                            ExportSwitchesReport(fileFullPath, _task, true);
                            break;
                    }
                }
            }
        }
        #endregion

    }
}
