/*
 * Lists the calibration tasks and snapshots stored on one connected instrument through its iDPC2
 * interface, shows a task's results, deletes records on the device and exports them to Excel
 * through NPOI workbook templates. Task rows are read by index and carry their TaskCPPI_DPC2 in
 * Tag and their device index in Name. Selecting a row runs LoadTask, which fills the detail labels
 * and the As Found and As Left lists. Export reads back those on-screen values, so a row must be
 * loaded before it is written. SetBase recolours the ribbon controls under panel1, and the window
 * title uses a display name kept per serial number in GaugeConfig.ini.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ConstKit.Windows.Drawing;
using torlaRia.Excel;
using torlaRia.Main.Model;
using torlaRia.Main.Resource;
using SystemEx.Protocols.Cppi;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Holds one iInstrument for the window's whole life and casts it to iDPC2 in every task and
    /// snapshot handler, so the constructor's argument must implement that interface or those
    /// handlers fail with a null reference. Long device reads disable the opposite ribbon tab and
    /// its own button panel and show a wait cursor, then restore both when the read ends or is
    /// aborted.
    /// </summary>
    public class dpcInstrument2 : Form
    {
        /// <summary>
        /// Name shown in the title bar. It is either the name saved for this serial number in
        /// GaugeConfig.ini or, when that is null or empty, the serial number itself;
        /// rbtnCustomName_Click replaces and saves it.
        /// </summary>
        string gaugeName;
        /// <summary>
        /// The device behind this window, set once in the constructor. Besides the iDPC2 casts, its
        /// Model and SerialNumber feed the title and the saved name, and its runtime type name
        /// picks the template folder used by both exports.
        /// </summary>
        iInstrument instrument = null;

        /// <summary>
        /// InitializeComponent must run first: SetStyle walks panel1's children and
        /// lstSnapshot_Resize reads lstSnapshot's columns, and neither exists before it. 'Azure'
        /// matches no case in SetStyle, so the default light-blue palette is applied.
        /// </summary>
        public dpcInstrument2(iInstrument inst)
        {
            InitializeComponent();
            this.SetStyle("Azure");
            // Lays out the snapshot columns once at construction instead of waiting for a later
            // Resize event.
            this.lstSnapshot_Resize(this.lstSnapshot, new EventArgs());

            instrument = inst;

            // Reads the saved display name with the 'Name' and serial-number arguments and the
            // GaugeConfig.ini path beside the executable; rbtnCustomName_Click writes to
            // iProfile.SetValue with the same arguments and file, so a rename shows up here next
            // time.
            gaugeName = iProfile.GetValue("Name", inst.SerialNumber, string.Format("{0}\\GaugeConfig.ini", System.Windows.Forms.Application.StartupPath));
            // Falls back to the serial number so the title shows something identifying when no
            // name is stored.
            gaugeName = string.IsNullOrEmpty(gaugeName) ? inst.SerialNumber : gaugeName;

            // Title format is 'Model (name)'; model M and serial S with no saved name give 'M
            // (S)'.
            this.Text = string.Format("{0} ({1})", inst.Model, gaugeName);
        }

        /// <summary>
        /// Ignores the chosen entry and reapplies the palette of SetStyle's default branch, since
        /// 'Azure' matches none of the names listed below.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Dark","Nature","Dawn","Corn","Chocolate","Navy","Ice","Vanilla","Canela","Cake"
            SetStyle("Azure");
        }

        #region SetColor

        /// <summary>
        /// Maps a palette name to a form background plus a base RGB and halo colour, then leaves
        /// all control recolouring to SetBase. Matching is exact and case-sensitive. Any unknown
        /// name, 'Azure' included, falls to the default branch, whose base (215, 227, 242) equals
        /// the BaseColor values the designer sets.
        /// </summary>
        public void SetStyle(string Name)
        {
            // Only the Dark and Nature branches pass c as the halo, and both assign it first; the
            // other branches build their halo inline.
            Color c = Color.White;
            switch (Name)
            {
                // Dark base (87, 61, 53) has brightness (87 + 53) / 510 ≈ 0.27, below 0.5, so
                // SetBase takes the light-text branch and gives text (163, 132, 119).
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    c = Color.FromArgb(200, 200, 200);
                    this.SetBase(87, 61, 53, c);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    c = Color.FromArgb(254, 209, 94);
                    this.SetBase(73, 118, 46, c);
                    break;
                case "Dawn":
                    this.BackColor = Color.FromArgb(177, 108, 45);
                    this.SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    this.BackColor = Color.FromArgb(230, 193, 106);
                    this.SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = Color.FromArgb(87, 54, 34);
                    this.SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    this.BackColor = Color.FromArgb(88, 121, 169);
                    this.SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    this.BackColor = Color.FromArgb(235, 243, 236);
                    this.SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    this.BackColor = Color.FromArgb(233, 243, 213);
                    this.SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    this.BackColor = Color.FromArgb(235, 226, 197);
                    this.SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = Color.FromArgb(235, 213, 197);
                    this.SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                // With this base SetBase sets the renderer base to (219, 230, 245) and the strip
                // and switcher back colour to (191, 219, 254). Because the brightness is (242 +
                // 215) / 510 ≈ 0.90, it picks dark text (119, 136, 156).
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    this.SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// Recolours the ribbon controls that are direct children of panel1 from one base RGB. The
        /// TabStrip gets its halo, renderer base and tab text. The TabPageSwitcher is walked three
        /// levels down (pages, panels, ribbon buttons) for base, BaseColorOn and text colours.
        /// Types are matched by exact GetType equality, so subclasses of these ribbon types are
        /// skipped. Layout is suspended for the whole walk.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            this.SuspendLayout();
            foreach (Control c in this.panel1.Controls)
            {
                // The strip's renderer is cast to TabStripProfessionalRenderer, so a TabStrip
                // drawn by any other renderer throws InvalidCastException here.
                if (typeof(RibbonStyle.TabStrip) == c.GetType())
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)c).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)c).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);

                    // Every item is cast to Tab, so the strip may contain only Tab items.
                    for (int i = 0; i < ((RibbonStyle.TabStrip)c).Items.Count; i++)
                    {
                        RibbonStyle.Tab t = (RibbonStyle.Tab)((RibbonStyle.TabStrip)c).Items[i];

                        // Contrast rule used at all three levels: a dark base (HSL brightness
                        // below 0.5) gets text raised by (+76, +71, +66), and a light base gets
                        // text lowered by (−96, −91, −86). If a shifted channel leaves 0..255,
                        // Color.FromArgb throws ArgumentException and the catch substitutes
                        // near-white (250, 250, 250) or near-black (10, 10, 10).
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try { t.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                            catch { t.ForeColor = Color.FromArgb(250, 250, 250); }
                        }
                        else
                        {
                            try { t.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                            catch { t.ForeColor = Color.FromArgb(10, 10, 10); }
                        }
                    }
                    // This shift of (−24, −8, +12) runs outside any try, so a palette must keep R
                    // ≥ 24, G ≥ 8 and B ≤ 243 or Color.FromArgb throws. Every palette in SetStyle
                    // stays inside these limits; the default (215, 227, 242) gives (191, 219,
                    // 254).
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(RibbonStyle.TabPageSwitcher) == c.GetType())
                {
                    c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control c1 in c.Controls)
                    {
                        // Pages get the plain base for both BaseColor and BaseColorOn. Only the
                        // panels below them get a distinct, brighter BaseColorOn.
                        if (typeof(RibbonStyle.TabStripPage) == c1.GetType())
                        {
                            ((RibbonStyle.TabStripPage)c1).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)c1).BaseColorOn = Color.FromArgb(R, G, B);

                            foreach (Control c2 in c1.Controls)
                            {
                                // Panels take the same contrast-rule text and a BaseColorOn of
                                // (+16, +11, +6), which also runs outside any try and must stay
                                // within 255; the default base gives (231, 238, 248).
                                if (typeof(RibbonStyle.TabPanel) == c2.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try { c2.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                                        catch { c2.ForeColor = Color.FromArgb(250, 250, 250); }
                                    }
                                    else
                                    {
                                        try { c2.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                                        catch { c2.ForeColor = Color.FromArgb(10, 10, 10); }
                                    }

                                    ((RibbonStyle.TabPanel)c2).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)c2).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);

                                    foreach (Control c3 in c2.Controls)
                                    {
                                        // Only ribbon buttons whose parent is a TabPanel on a page
                                        // are reached, such as the buttons of tabPanelTask and
                                        // tabPanelSnapshot. They take the plain base as InfoColor
                                        // and the contrast-rule text colour.
                                        if (typeof(RibbonStyle.RibbonButton) == c3.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)c3).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton rb = (RibbonStyle.RibbonButton)c3;

                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try { rb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); }
                                                catch { rb.ForeColor = Color.FromArgb(250, 250, 250); }
                                            }
                                            else
                                            {
                                                try { rb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); }
                                                catch { rb.ForeColor = Color.FromArgb(10, 10, 10); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Resumes without forcing an immediate layout pass; only colours were changed during
            // the walk.
            this.ResumeLayout(false);
        }

        #endregion SetColor

        private void tab1_Click(object sender, EventArgs e)
        {
            if (tabInstrument.SelectedTab.Equals(this.tabTask))
            {
            }
        }

        #region Task

        #region Task Events

        /// <summary>
        /// Rebuilds the task list from the device. It clears the detail view, asks for the task
        /// count, then reads each task by index into a row. The snapshot tab and task panel are
        /// disabled during the read so no other device command can be started from them, and they
        /// are re-enabled both on normal completion and on Abort.
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            this.tabSnapshot.Enabled = this.tabPanelTask.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            // Blanks the labels and both data lists first, so they do not keep showing the
            // previously selected task while rows are reloaded.
            UnLoadTask();

            int iTaskCount;
            bool ret;
            iDPC2 face = instrument as iDPC2;
            ret = face.GetTaskCount(out iTaskCount);

            if (ret)
            {
                // Old rows are cleared only after the count has been read. If GetTaskCount fails,
                // the previous rows stay listed while the detail view is already blank.
                lstTask.Items.Clear();

                // iIndex numbers the displayed rows consecutively and advances only on success,
                // while i stays the device index. If device tasks 0 and 1 are both ignored, device
                // task 2 is shown as number 1 with Name '2'.
                int iIndex = 1;
                for (int i = 0; i < iTaskCount; i++)
                {
                    TaskCPPI_DPC2 tsk = new TaskCPPI_DPC2();
                    // Retries the same index until the read succeeds or the user picks Abort or
                    // Ignore. Abort leaves the method and keeps the rows read so far; Ignore skips
                    // this index and moves to the next.
                    while (true)
                    {
                        ret = face.GetTask(i, out tsk);
                        if (ret)
                        {
                            // The check-mark column shows '√' when either the As Found or the As
                            // Left pass was done. The row texts are blank, display number, UUT ID,
                            // update date as yyyy-MM-dd, and the mark.
                            bool isCalibrated = tsk.TaskCalInfo.IsCalibratedAsFound || tsk.TaskCalInfo.IsCalibratedAsLeft;
                            ListViewItem item = new ListViewItem(new string[] { "", string.Format("{0}", iIndex++), tsk.TaskCalInfo.UUTID, tsk.TaskCalInfo.UpdateDateTime.ToString("yyyy-MM-dd"), isCalibrated ? "√" : "" });
                            // Tag carries the whole task, so LoadTask and the exports need no
                            // second device read. Name holds i, the device index that
                            // btnTaskDelete sends to DeleteTask.
                            item.Tag = tsk;
                            item.Name = i.ToString();

                            lstTask.Items.Add(item);
                            // DoEvents lets each row paint as it arrives. It also processes user
                            // input, so a row already listed can be selected and loaded before the
                            // loop ends.
                            Application.DoEvents();

                            break;
                        }
                        else
                        {
                            DialogResult result = MessageBox.Show(iResource.GetString("MSGConnectionError"), "", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                            if (result == DialogResult.Abort)
                            {
                                this.tabSnapshot.Enabled = this.tabPanelTask.Enabled = true;
                                this.Cursor = Cursors.Default;

                                return;
                            }
                            else if (result == DialogResult.Ignore)
                                break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(iResource.GetString("MSGObtainingTaskError"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Selecting the first row fires SelectedIndexChanged, which loads that task into the
            // detail view. This is skipped if the user already selected a row while loading.
            if (lstTask.Items.Count > 0 && lstTask.SelectedItems.Count == 0)
            {
                lstTask.Items[0].Selected = true;
            }

            this.tabSnapshot.Enabled = this.tabPanelTask.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Deletes the selected task on the device, then mirrors the delete in the list: it removes
        /// the row, shifts the stored indices, selects a neighbour and renumbers the display
        /// column. When DeleteTask returns false, nothing on screen changes and a warning is shown.
        /// </summary>
        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                iDPC2 face = instrument as iDPC2;
                int index = lstTask.SelectedIndices[0];
                // Each row keeps its device task index in Name, because an Ignore on refresh can
                // leave the list shorter than the device. Later rows move down by one after a delete.
                int deviceIndex = int.Parse(lstTask.Items[index].Name);
                if (face.DeleteTask(deviceIndex))
                {
                    lstTask.Items.RemoveAt(index);
                    // With rows named 0, 1 and 3 (device task 2 ignored at refresh), deleting Name
                    // 1 leaves rows named 0 and 2.
                    foreach (ListViewItem it in lstTask.Items)
                        if (int.Parse(it.Name) > deviceIndex)
                            it.Name = (int.Parse(it.Name) - 1).ToString();
                    Application.DoEvents();

                    if (lstTask.Items.Count > 0)
                    {
                        // Selects the row just above the deleted one, or the new first row when
                        // the first row was deleted; that selection triggers LoadTask.
                        if (index > 0)
                            lstTask.Items[index - 1].Selected = true;
                        else
                            lstTask.Items[0].Selected = true;

                        // Column 1 is renumbered 1..n so the visible numbers stay consecutive,
                        // while Name keeps the device index.
                        for (int i = 0; i < lstTask.Items.Count; i++)
                            lstTask.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                    }
                    else
                    {
                        // With no rows left, no selection event will load or clear the details,
                        // because lstTask_SelectedIndexChanged acts only when a row is selected;
                        // so they are cleared here.
                        UnLoadTask();
                    }
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGTaskDeleteFailed"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// After the user confirms, asks the device to delete every task. On success it empties the
        /// list and the details and disables the delete and single-export buttons. A false return
        /// leaves the list and buttons unchanged, with no message. btnTaskExportAll stays enabled;
        /// with the list empty its loop writes no files.
        /// </summary>
        private void btnTaskDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllTask"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPC2 face = instrument as iDPC2;
                if (face.DeleteAllTasks())
                {
                    lstTask.Items.Clear();
                    Application.DoEvents();

                    UnLoadTask();

                    btnTaskDelete.Enabled = btnTaskDeleteALL.Enabled = btnTaskExport.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Exports the selected task to one .xls file chosen by the user, suggesting the UUT ID as
        /// file name. Export reads the labels and lists, so it relies on the selection event having
        /// loaded this row through LoadTask.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                TaskCPPI_DPC2 t = (TaskCPPI_DPC2)lstTask.SelectedItems[0].Tag;

                SaveFileDialog saveFileDlg = new SaveFileDialog();
                saveFileDlg.Filter = "*.xls|*.xls";
                saveFileDlg.FileName = t.TaskCalInfo.UUTID;
                if (saveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    string fileSaveName = saveFileDlg.FileName;
                    Export(fileSaveName);
                    try
                    {
                        // Opens the saved file with its associated program. Any failure, such as
                        // no program registered for .xls, is ignored and the exported file stays
                        // in place.
                        System.Diagnostics.Process.Start(saveFileDlg.FileName);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Fills the Task.xls template for the instrument type and culture with four sheets (UUT,
        /// AsFoundData, AsLeftData, AsReport), evaluates formulas and writes the workbook to
        /// fileSaveName. Almost every value is taken from the labels and list views that LoadTask
        /// filled, so the file matches what the window shows. Only the PSwitch extras and the Tag
        /// cast read the selected task object directly.
        /// </summary>
        private void Export(string fileSaveName)
        {
            int iSelectedTaskIndex = lstTask.SelectedIndices[0];
            //模板
            string culture = iProfile.GetValue("Globalization", "Culture", string.Format("{0}\\Profile", System.Windows.Forms.Application.StartupPath));
            // Template path is <startup>\<culture>\Templates\<instrument class name>\Task.xls. The
            // culture comes from the Globalization/Culture entry of the Profile file beside the
            // executable, so each culture and instrument type needs its own template folder.
            string Templatefile = string.Format("{0}\\{1}\\Templates\\{2}\\Task.xls", Application.StartupPath, culture, instrument.GetType().Name);

            // Starts as null. The workbook returned by each DataTableToExcel call is passed into
            // the next call, then to FormulaEvaluator and WriteToFile.
            NPOI.SS.UserModel.IWorkbook workbook = null;
            DataTable dtUUT = new DataTable();
            DataColumnCollection dtUUTColumns = dtUUT.Columns;
            // The UUT sheet is a two-column Name/Value table in a fixed row order: ten rows from
            // the detail labels, then the calibration date from column 3 of the selected task row,
            // then seven more rows for PSwitch tasks.
            dtUUTColumns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(System.String)), new DataColumn("Value", typeof(System.String)) });
            DataRowCollection dtUUTRows = dtUUT.Rows;
            dtUUTRows.Add(new object[] { "Identify", lblTaskIdentity.Text });
            dtUUTRows.Add(new object[] { "Category", lblTaskCategory.Text });
            dtUUTRows.Add(new object[] { "Name", lblTaskName.Text });
            dtUUTRows.Add(new object[] { "Customer", lblTaskCustomer.Text });
            dtUUTRows.Add(new object[] { "Operator", lblTaskOperator.Text });
            dtUUTRows.Add(new object[] { "UUT Input", lblTaskInput.Text });
            dtUUTRows.Add(new object[] { "UUT Output", lblTaskOutput.Text });
            dtUUTRows.Add(new object[] { "Tolerance", lblTolerance.Text });
            dtUUTRows.Add(new object[] { "Transfer Function", lblTransferFunction.Text });
            dtUUTRows.Add(new object[] { "Environment", lblTaskEnvironment.Text });
            dtUUTRows.Add(new object[] { "Cal. Date", lstTask.SelectedItems[0].SubItems[3].Text });

            TaskCPPI_DPC2 t = (TaskCPPI_DPC2)lstTask.SelectedItems[0].Tag;
            // SetPoint is the first entry of the calibration point list, so a PSwitch task must
            // have at least one point.
            if (t.TaskCalInfo.UUTType == InstrumentType.PSwitch)
            {
                dtUUTRows.Add(new object[] { "RangeLow", t.TaskCalInfo.UUTInputMin });
                dtUUTRows.Add(new object[] { "RangeHigh", t.TaskCalInfo.UUTInputMax });
                dtUUTRows.Add(new object[] { "Unit", t.TaskCalInfo.UUTInputUnit });
                dtUUTRows.Add(new object[] { "SetPoint", t.TaskCalInfo.TaskCalPointList[0] });
                // Accuracy is the full-scale error as a percent of the input span. FSError 0.5
                // over a 0..100 range gives 0.5 / 100 × 100 = '0.50%'. A zero span gives an
                // infinite or NaN float rather than an exception.
                float accuracy = t.TaskCalInfo.UUTFSError / (t.TaskCalInfo.UUTInputMax - t.TaskCalInfo.UUTInputMin) * 100f;
                dtUUTRows.Add(new object[] { "Accuracy", string.Format("{0}%", accuracy.ToString("F2")) });
                // A set state of Open is written as 'Normal Close' and any other state as 'Normal
                // Open'. Trip type INC maps to 'INC(High)' and anything else to 'DEC(Low)'.
                dtUUTRows.Add(new object[] { "ResetState", t.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchSetState == SwitchState.Open ? "Normal Close" : "Normal Open" });
                dtUUTRows.Add(new object[] { "TripType", t.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchTripType == SwitchTripType.INC ? "INC(High)" : "DEC(Low)" });
            }
            workbook = ADOExcelCreater.DataTableToExcel(workbook, Templatefile, "UUT", dtUUT);

            //AsFoundData和AsLeftData
            DataTable dtAsFoundData = new DataTable();
            DataTable dtAsLeftData = new DataTable();
            DataRow dtAsFoundDataNewRow0 = dtAsFoundData.NewRow();
            DataRow dtAsLeftDataDataNewRow0 = dtAsLeftData.NewRow();
            // Columns COL1..COL(n−1) skip list column 0, the blank leading column; with five list
            // columns that gives COL1..COL4. Both tables use the As Found column count, which fits
            // because both lists are built with five columns.
            for (int i = 1; i < lstTaskDataAsFound.Columns.Count; i++)
            {
                dtAsFoundData.Columns.Add(string.Format("COL{0}", i), typeof(System.String));
                dtAsLeftData.Columns.Add(string.Format("COL{0}", i), typeof(System.String));
            }
            // Row 0 of each table holds the header texts. LoadTask rewrites these per category,
            // for example Set and Reset for switches, so the sheet carries matching headings.
            for (int i = 1; i < lstTaskDataAsFound.Columns.Count; i++)
            {
                dtAsFoundDataNewRow0[i - 1] = lstTaskDataAsFound.Columns[i].Text;
                dtAsLeftDataDataNewRow0[i - 1] = lstTaskDataAsLeft.Columns[i].Text;
            }
            dtAsFoundData.Rows.Add(dtAsFoundDataNewRow0);
            dtAsLeftData.Rows.Add(dtAsLeftDataDataNewRow0);
            // One data row follows per list item, copying sub-items 1 onward. A pass that was not
            // calibrated yields a table with only the header row.
            for (int i = 0; i < lstTaskDataAsFound.Items.Count; i++)
            {
                DataRow dtAsFoundDataNewRow = dtAsFoundData.NewRow();
                for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                {
                    dtAsFoundDataNewRow[j - 1] = lstTaskDataAsFound.Items[i].SubItems[j].Text;
                }
                dtAsFoundData.Rows.Add(dtAsFoundDataNewRow);
            }
            for (int i = 0; i < lstTaskDataAsLeft.Items.Count; i++)
            {
                DataRow dtAsLeftDataNewRow = dtAsLeftData.NewRow();
                for (int j = 1; j < lstTaskDataAsLeft.Columns.Count; j++)
                {
                    dtAsLeftDataNewRow[j - 1] = lstTaskDataAsLeft.Items[i].SubItems[j].Text;
                }
                dtAsLeftData.Rows.Add(dtAsLeftDataNewRow);
            }
            workbook = ADOExcelCreater.DataTableToExcel(workbook, Templatefile, "AsFoundData", dtAsFoundData);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, Templatefile, "AsLeftData", dtAsLeftData);

            //AsReport
            DataTable dtAsReport = new DataTable();
            DataColumnCollection dtAsReportColumns = dtAsReport.Columns;
            // The AsReport sheet is two rows by eight columns. The first row holds the title
            // labels, whose text depends on category (for switches the max-error slot is titled
            // 'SetPoint'); the second row holds the value labels.
            dtAsReportColumns.AddRange(new DataColumn[] {  new DataColumn("AsFoundMaxError", typeof(System.String)), 
                                                         new DataColumn("AsFoundMaxHysteresis", typeof(System.String)), 
                                                         new DataColumn("AsFoundZeroError", typeof(System.String)), 
                                                         new DataColumn("AsFoundSpanError", typeof(System.String)),
                                                         new DataColumn("AsLeftMaxError", typeof(System.String)), 
                                                         new DataColumn("AsLeftMaxHysteresis", typeof(System.String)), 
                                                         new DataColumn("AsLeftZeroError", typeof(System.String)), 
                                                         new DataColumn("AsLeftSpanError", typeof(System.String))
                                                        });
            DataRowCollection dtAsReportRows = dtAsReport.Rows;
            dtAsReportRows.Add(new object[] { this.lblAsFoundMaxErrorTitle.Text, this.lblAsFoundMaxHysteresisTitle.Text, this.lblAsFoundZeroErrorTitle.Text, this.lblAsFoundSpanErrorTitle.Text, this.lblAsLeftMaxErrorTitle.Text, this.lblAsLeftMaxHysteresisTitle.Text, this.lblAsLeftZeroErrorTitle.Text, this.lblAsLeftSpanErrorTitle.Text });
            dtAsReportRows.Add(new object[] { this.lblAsFoundMaxError.Text, this.lblAsFoundMaxHysteresis.Text, this.lblAsFoundZeroError.Text, this.lblAsFoundSpanError.Text, this.lblAsLeftMaxError.Text, this.lblAsLeftMaxHysteresis.Text, this.lblAsLeftZeroError.Text, this.lblAsLeftSpanError.Text });
            workbook = ADOExcelCreater.DataTableToExcel(workbook, Templatefile, "AsReport", dtAsReport);
            // Runs after all four sheets are filled, so it sees every value written above.
            ADOExcelCreater.FormulaEvaluator(workbook);

            ADOExcelCreater.WriteToFile(workbook, fileSaveName);
        }

        /// <summary>
        /// Exports every task row to its own .xls file in a chosen folder. Each row is selected in
        /// turn before Export runs, because Export reads the detail view rather than the task
        /// object.
        /// </summary>
        private void btnTaskExportAll_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderChoose = new FolderBrowserDialog();
            if (folderChoose.ShowDialog() == DialogResult.OK)
            {
                this.toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");
                string folderPath = folderChoose.SelectedPath;
                for (int i = 0; i < lstTask.Items.Count; i++)
                {
                    this.Cursor = Cursors.WaitCursor;
                    lstTask.Items[i].Selected = true;
                    // DoEvents lets the selection notification run LoadTask before Export reads
                    // the labels and lists for this row.
                    Application.DoEvents();

                    TaskCPPI_DPC2 t = (TaskCPPI_DPC2)lstTask.SelectedItems[0].Tag;
                    string allName = string.Format("{0}", t.TaskCalInfo.UUTID);
                    // File names come from the UUT ID with each character invalid in a file name
                    // or path replaced by '_', then made unique in the folder. On Windows 'A/B'
                    // becomes 'A_B', and if A_B.xls already exists, 'A_B (1)'.
                    string allValidName = ReplaceInvalidFileChars(allName, "_");
                    allValidName = ChangeConflictFileName(allValidName, folderPath);
                    string fileSaveName = string.Format("{0}\\{1}.xls", folderPath, allValidName);
                    Export(fileSaveName);
                }
                // Shown after the loop whatever the row count, including when the list is empty.
                MessageBox.Show(iResource.GetString("ExportAll_Successfully"), iResource.GetString("ExportAll_Information"), MessageBoxButtons.OK);
                this.toolStripStatusLabel1.Text = iResource.GetString("ExportAll_End");
                this.Cursor = Cursors.Default;

                // Opens Explorer on the folder, using the explorer.exe one directory above the
                // system directory, and only if that file exists.
                if (System.IO.File.Exists(Environment.SystemDirectory + ".\\..\\explorer.exe"))
                {
                    System.Diagnostics.Process.Start(Environment.SystemDirectory + ".\\..\\explorer.exe", folderPath);
                }
            }
        }

        /// <summary>
        /// Returns a base name without extension for which path\name.xls does not yet exist,
        /// recursing until one is found. If the name has an integer between its first '(' and the
        /// first ')', that integer is incremented; otherwise ' (1)' is appended. Taken 'P1' gives
        /// 'P1 (1)', then 'P1 (2)'; a taken 'X(5)' gives 'X(6)', not 'X(5) (1)'. Only the .xls
        /// extension is checked, matching what btnTaskExportAll appends.
        /// </summary>
        private static string ChangeConflictFileName(string newFileName, string path)
        {
            string result = string.Empty;

            string full = string.Format("{0}\\{1}.xls", path, newFileName);
            FileInfo f = new FileInfo(full);
            if (f.Exists)
            {
                int i = newFileName.IndexOf("(");
                int j = newFileName.IndexOf(")");
                int temp = -1;
                // Requires the ')' to come after the '('; TryParse also rejects an empty pair such
                // as '()'.
                if (i != -1 && j != -1 && j > i && int.TryParse(newFileName.Substring(i + 1, j - i - 1), out temp))
                {
                    // Rebuilds the name from the prefix up to and including '(', then temp + 1,
                    // then the rest from ')'; 'Run(9) x' becomes 'Run(10) x'.
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, i + 1), temp + 1, newFileName.Substring(j));
                    result = ChangeConflictFileName(newFileName, path);
                }
                else
                {
                    result = string.Format("{0} (1)", newFileName);
                    result = ChangeConflictFileName(result, path);
                }
            }
            else
            {
                result = newFileName;
            }

            return result;
        }

        /// <summary>
        /// Replaces every character the platform forbids in file names or paths with replaceChar,
        /// so a UUT ID can be used as a file name.
        /// </summary>
        public static string ReplaceInvalidFileChars(string filename, string replaceChar)
        {
            string pattern = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(System.IO.Path.GetInvalidPathChars());
            // Both invalid-character sets go into one escaped regex character class, so each
            // forbidden character is replaced on its own; on Windows 'a:b*c' with '_' gives
            // 'a_b_c'.
            var r = new Regex(String.Format("[{0}]", Regex.Escape(pattern)));
            return r.Replace(filename, replaceChar);
        }

        #endregion Task Events

        #endregion Task

        #region Snapshot

        #region Snapshot Events

        /// <summary>
        /// Rebuilds the snapshot list from the device, one row per index. It stops silently at the
        /// first GetSnapshot failure, so the rows match device indices 0..n−1 with no gaps;
        /// btnSnapshotDelete relies on that to delete by list position. If GetSnapshotCount fails,
        /// the list stays empty and no message is shown.
        /// </summary>
        private void btnSnapshotRefresh_Click(object sender, EventArgs e)
        {
            this.tabTask.Enabled = this.tabPanelSnapshot.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            lstSnapshot.Items.Clear();

            iDPC2 face = instrument as iDPC2;
            int cnt;
            if (face.GetSnapshotCount(out cnt))
            {
                for (int i = 0; i < cnt; i++)
                {
                    Snapshot snapshot = new Snapshot();
                    if (face.GetSnapshot(i, out snapshot))
                    {
                        // Row layout: blank, number from 1, name, time, dc24V, measure function,
                        // measured value with unit, source function, source value with unit. The
                        // unit is left out when the value equals Snapshot.OVERFLOW.
                        ListViewItem item = new ListViewItem(new string[] 
                        { 
                            string.Empty, 
                            (i + 1).ToString(),
                            snapshot.Name,
                            snapshot.Time,
                            snapshot.dc24V,
                            snapshot.Measure, 
                            string.Format("{0} {1}", snapshot.MeasureValue, snapshot.MeasureValue.Equals(Snapshot.OVERFLOW) ? string.Empty  : snapshot.MeasureUnit), 
                            snapshot.Source, 
                            string.Format("{0} {1}", snapshot.SourceValue, snapshot.SourceValue.Equals(Snapshot.OVERFLOW) ? string.Empty  : snapshot.SourceUnit) 
                        });

                        // Rows alternate between white and light cyan by device index. Later
                        // deletions do not recolour them.
                        item.BackColor = i % 2 == 0 ? Color.White : Color.LightCyan;
                        lstSnapshot.Items.Add(item);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Gives the list focus; selecting the first row then raises ItemSelectionChanged,
            // which enables the snapshot buttons.
            lstSnapshot.Select();
            if (lstSnapshot.Items.Count > 0)
                lstSnapshot.Items[0].Selected = true;

            this.tabTask.Enabled = this.tabPanelSnapshot.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Deletes the selected snapshot on the device by its list position, which is its device
        /// index because refresh never skips an index. On success the row is removed, the display
        /// column is renumbered 1..n and focus returns to the list; on failure an error is shown
        /// and the list is unchanged.
        /// </summary>
        private void btnSnapshotDelete_Click(object sender, EventArgs e)
        {
            if (lstSnapshot.SelectedItems.Count > 0)
            {
                iDPC2 face = instrument as iDPC2;
                int index = lstSnapshot.SelectedIndices[0];

                if (face.DeleteSnapshot(index))
                {
                    lstSnapshot.Items.RemoveAt(index);
                    for (int i = 0; i < lstSnapshot.Items.Count; i++)
                        lstSnapshot.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);

                    lstSnapshot.Select();
                    if (lstSnapshot.Items.Count > 0)
                    {
                        // Keeps the selection at the same position, which now holds the row that
                        // followed the deleted one. If the last row was deleted, the new last row
                        // is selected. With 3 rows, deleting index 2 leaves 2 rows; 2 is not less
                        // than 2, so row 1 is selected.
                        if (index < lstSnapshot.Items.Count)
                        {
                            lstSnapshot.Items[index].Selected = true;
                        }
                        else if (index - 1 < lstSnapshot.Items.Count)
                        {
                            lstSnapshot.Items[index - 1].Selected = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGDeleteSnapshotFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// After the user confirms, deletes every snapshot on the device. On success it empties the
        /// list and disables the delete, delete-all and export buttons. Unlike the task version, a
        /// failure is reported, and the list is kept.
        /// </summary>
        private void btnSnapshotDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllSnapshots"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                iDPC2 face = instrument as iDPC2;
                if (face.DeleteAllSnapshots())
                {
                    lstSnapshot.Items.Clear();

                    btnSnapshotDelete.Enabled = btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = false;
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGDeleteAllSnapshotFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Writes every snapshot row, not just the selected one, into the SnapshotData sheet of
        /// Snapshot.xls for the current culture and instrument type, then opens the file. No
        /// default file name is suggested.
        /// </summary>
        private void btnSnapshotExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "*.xls|*.xls";
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                string culture = iProfile.GetValue("Globalization", "Culture", string.Format("{0}\\Profile", Application.StartupPath));
                string templatefile = string.Format("{0}\\{1}\\Templates\\{2}\\Snapshot.xls", Application.StartupPath, culture, instrument.GetType().Name);
                NPOI.SS.UserModel.IWorkbook workbook = null;

                // The blank first column is dropped, and the columns are named after the ListView
                // column Name values.
                DataTable dt = GetDataTable(lstSnapshot);
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatefile, "SnapshotData", dt);
                ADOExcelCreater.FormulaEvaluator(workbook);

                ADOExcelCreater.WriteToFile(workbook, saveFileDlg.FileName);
                try
                {
                    System.Diagnostics.Process.Start(saveFileDlg.FileName);
                }
                catch { }
            }
        }

        /// <summary>
        /// Copies a details-view ListView into a DataTable of strings, dropping column 0: list
        /// column i ≥ 1 becomes DataTable column i−1, named after its ColumnHeader.Name. Each item
        /// must have a sub-item for every column, or the SubItems indexer throws; snapshot rows
        /// carry nine texts for the nine columns.
        /// </summary>
        private DataTable GetDataTable(ListView list)
        {
            DataTable result = new DataTable();
            for (int i = 1; i < list.Columns.Count; i++)
            {
                result.Columns.Add(list.Columns[i].Name, typeof(System.String));
            }

            for (int i = 0; i < list.Items.Count; i++)
            {
                DataRow rowTemp = result.NewRow();
                for (int j = 1; j < list.Columns.Count; j++)
                {
                    rowTemp[j - 1] = list.Items[i].SubItems[j].Text;
                }
                result.Rows.Add(rowTemp);
            }

            return result;
        }

        /// <summary>
        /// Keeps the first five snapshot columns at their set widths and splits the remaining width
        /// evenly among the rest, which is four with the designer's nine columns. The list must
        /// have more than five columns, or the division by (count − 5) is by zero.
        /// </summary>
        private void lstSnapshot_Resize(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;

            int colSpeical = 5;
            int lvWidth = lv.Width;
            for (int i = 0; i < colSpeical; i++)
            {
                lvWidth -= lv.Columns[i].Width;
            }
            // Integer division drops the remainder, and each column is then set one pixel
            // narrower. A width of 900 with 500 used by the first five gives 400 / 4 = 100, so
            // each column becomes 99.
            int colWidth = lvWidth / (lv.Columns.Count - colSpeical);

            for (int i = 0; i < (lv.Columns.Count - colSpeical); i++)
            {
                lv.Columns[i + colSpeical].Width = colWidth - 1;
            }
        }

        #endregion Snapshot Events

        #endregion Snapshot

        #region Common

        #region Common Events

        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared. The count check skips
        /// that case, so the detail view is left as it was.
        /// </summary>
        private void lstTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                TaskCPPI_DPC2 t = (TaskCPPI_DPC2)lstTask.SelectedItems[0].Tag;
                LoadTask(t);
            }
        }

        /// <summary>
        /// Fills the detail labels, both data lists and their headers from one task, choosing one
        /// of three layouts by calibration category: SWITCH, FLOWTOTALIZER or the general
        /// percent-of-span layout. A pass is shown only if the task marks it calibrated; otherwise
        /// its list stays empty and its result labels keep the dashes set by UnLoadTask. Export
        /// reads back exactly what this method writes.
        /// </summary>
        private void LoadTask(TaskCPPI_DPC2 t)
        {
            UnLoadTask();

            lblTaskIdentity.Text = t.TaskCalInfo.UUTID;
            // Category text comes from a two-dimensional table indexed by main and sub instrument
            // type, so both enum values must fall within its bounds.
            lblTaskCategory.Text = AsCalCategoryText.Categories[(int)t.TaskCalInfo.InstrumentMainType, (int)t.TaskCalInfo.InstrumentSubType];
            lblTaskName.Text = t.TaskCalInfo.UUTName;
            lblTaskCustomer.Text = t.TaskCalInfo.UUTCustomer;
            // Input text depends on the UUT type. Vortex meters show the range with the custom
            // flow unit, totalizers show the pulse frequency in Hz, and loop signals show dashes.
            // Everything else shows '(min ~ max)unit', e.g. '(0 ~ 100)kPa'.
            if (t.TaskCalInfo.UUTType == InstrumentType.FlowVortexmeter)
                lblTaskInput.Text = string.Format("({0}~{1}){2}", t.TaskCalInfo.UUTInputMin, t.TaskCalInfo.UUTInputMax, t.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowCustomUnit);
            else if (t.TaskCalInfo.UUTType == InstrumentType.FlowTotalizer)
                lblTaskInput.Text = string.Format("{0}({1}Hz)", iResource.GetString("Pulse"), t.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowPulse);
            else if (t.TaskCalInfo.UUTType == InstrumentType.LoopSignal)
                lblTaskInput.Text = "-----";
            else lblTaskInput.Text = string.Format("({0} ~ {1}){2}", t.TaskCalInfo.UUTInputMin, t.TaskCalInfo.UUTInputMax, t.TaskCalInfo.UUTInputUnit);

            // Output text depends on the output app type. For Value, only the instantaneous-flow
            // and totalizer categories show data, the totalizer as a K factor per pulse plus the
            // total. For PM it shows the output range with unit. Otherwise it shows that range
            // unless the app number is ST.
            if (t.TaskCalInfo.OutputAppType == AppType.Value)
            {
                if (t.TaskCalInfo.UUTAsCalCategory == AsCalCategory.FLOWINSTANT)
                    lblTaskOutput.Text = string.Format("({0}~{1}){2}", t.TaskCalInfo.UUTOutputMin, t.TaskCalInfo.UUTOutputMax, t.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowCustomUnit);
                else if (t.TaskCalInfo.UUTAsCalCategory == AsCalCategory.FLOWTOTALIZER)
                    lblTaskOutput.Text = string.Format("(K={0}{1}/P, Total={2}{1})", t.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowK, t.TaskCalInfo.TaskSpecialParameter.Special_FlowParam.FlowCustomUnit, t.TaskCalInfo.UUTOutputMax);
                else lblTaskOutput.Text = "-----";
            }
            else if (t.TaskCalInfo.OutputAppType == AppType.PM)
            {
                lblTaskOutput.Text = string.Format("({0}~{1}){2}", t.TaskCalInfo.UUTOutputMin, t.TaskCalInfo.UUTOutputMax, t.TaskCalInfo.UUTOutputUnit);
            }
            else
            {
                if (t.TaskCalInfo.UUTOutputAppNumber == AppMEANumber.ST)
                {
                    lblTaskOutput.Text = "-----";
                }
                else
                {
                    lblTaskOutput.Text = string.Format("({0}~{1}){2}", t.TaskCalInfo.UUTOutputMin, t.TaskCalInfo.UUTOutputMax, t.TaskCalInfo.UUTOutputUnit);
                }
            }

            // Format strings come from the task's decimal counts: fieldFormatty for errors,
            // fieldFormatz for input values and fieldFormati for output values. UUTErrorDecimals 3
            // gives 'F3', so 0.25 shows as '0.250'.
            string fieldFormatty = string.Format("F{0}", t.TaskCalInfo.UUTErrorDecimals);
            string fieldFormatz = string.Format("F{0}", t.TaskCalInfo.UUTInputDecimals);
            string fieldFormati = string.Format("F{0}", t.TaskCalInfo.UUTOutputDecimals);
            // Tolerance is shown as a percent here; the switch branch later overwrites it with a
            // value in the input unit.
            lblTolerance.Text = string.Format("{0}%", t.TaskCalInfo.UUTFSError.ToString(fieldFormatty));

            if (t.TaskCalInfo.UUTAsCalCategory == AsCalCategory.TRANSMITTER)
                lblTransferFunction.Text = string.Format("{0}", t.TaskCalInfo.UUTTransferFunc);
            else lblTransferFunction.Text = "-----";

            lblTaskOperator.Text = t.TaskCalInfo.TaskOperator;
            lblTaskEnvironment.Text = string.Format("{0}℃, {1}%RH", t.TaskCalInfo.TaskTemperature, t.TaskCalInfo.TaskHumidity);

            this.lstTaskDataAsFound.Items.Clear();
            lstTaskDataAsLeft.Items.Clear();

            // Switch layout: exactly three rows per pass. Each row shows the Up and Down process
            // output values under the Set and Reset headings, plus the error from the list built
            // against the set point. Each pass's two point lists and its error list must hold at
            // least three values.
            if (t.TaskCalInfo.UUTAsCalCategory == AsCalCategory.SWITCH)
            {
                lstTaskDataAsFound.Columns[1].Text = lstTaskDataAsLeft.Columns[1].Text = string.Format(iResource.GetString("Index"));
                lstTaskDataAsFound.Columns[2].Text = lstTaskDataAsLeft.Columns[2].Text = string.Format("{0}({1})", iResource.GetString("Set"), t.TaskCalInfo.UUTInputUnit);
                lstTaskDataAsFound.Columns[3].Text = lstTaskDataAsLeft.Columns[3].Text = string.Format("{0}({1})", iResource.GetString("Reset"), t.TaskCalInfo.UUTInputUnit);
                lstTaskDataAsFound.Columns[4].Text = lstTaskDataAsLeft.Columns[4].Text = string.Format("{0}({1})", iResource.GetString("Error"), t.TaskCalInfo.UUTInputUnit);

                lblTolerance.Text = string.Format("{0}{1}", t.TaskCalInfo.UUTFSError.ToString(fieldFormatty), t.TaskCalInfo.UUTInputUnit);

                // For switches the four result slots are reused under other titles: max error
                // shows the set point, hysteresis the max error, span the deadband and zero the
                // deadband error. The AsReport export carries these titles too.
                lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = iResource.GetString("SetPoint");
                lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = iResource.GetString("MaxError");
                lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = iResource.GetString("Deadband");
                lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = iResource.GetString("DeadbandError");

                // The set point is the first calibration point. It is the reference for both
                // passes' error lists and is shown in the max-error slot.
                float setPoint = t.TaskCalInfo.TaskCalPointList[0];
                if (t.TaskCalInfo.IsCalibratedAsFound)
                {
                    List<float> list = t.TaskCalData.CalDataAsFound.UpIndicatorErrorList(setPoint);
                    for (int i = 0; i < 3; i++)
                    {
                        string[] ss = new string[5];
                        ss[0] = string.Empty;
                        ss[1] = string.Format("{0}", i + 1);
                        ss[2] = t.TaskCalData.CalDataAsFound.UpProcessOutputPointList[i].ToString(fieldFormatz);
                        ss[3] = t.TaskCalData.CalDataAsFound.DownProcessOutputPointList[i].ToString(fieldFormatz);
                        ss[4] = list[i].ToString(fieldFormatz);
                        ListViewItem item = new ListViewItem(ss);
                        lstTaskDataAsFound.Items.Add(item);
                    }
                    lblAsFoundMaxError.Text = string.Format("{0}{1}", setPoint.ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                    lblAsFoundMaxHysteresis.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsFound.MaxIndicatorError(list).ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                    lblAsFoundSpanError.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsFound.Deadband(t.TaskCalInfo.TaskCalPoints).ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                    float deadbandError = t.TaskCalData.CalDataAsFound.DeadbandError(t.TaskCalInfo.TaskCalPoints,
                        t.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMin, t.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMax);
                    lblAsFoundZeroError.Text = string.Format("{0}{1}", deadbandError.ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                }

                if (t.TaskCalInfo.IsCalibratedAsLeft)
                {
                    List<float> list = t.TaskCalData.CalDataAsLeft.UpIndicatorErrorList(setPoint);
                    for (int i = 0; i < 3; i++)
                    {
                        string[] ss = new string[5];
                        ss[0] = string.Empty;
                        ss[1] = string.Format("{0}", i + 1);
                        ss[2] = t.TaskCalData.CalDataAsLeft.UpProcessOutputPointList[i].ToString(fieldFormatz);
                        ss[3] = t.TaskCalData.CalDataAsLeft.DownProcessOutputPointList[i].ToString(fieldFormatz);
                        ss[4] = list[i].ToString(fieldFormatz);
                        ListViewItem item = new ListViewItem(ss);
                        lstTaskDataAsLeft.Items.Add(item);
                    }
                    lblAsLeftMaxError.Text = string.Format("{0}{1}", setPoint.ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                    lblAsLeftMaxHysteresis.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsLeft.MaxIndicatorError(list).ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                    lblAsLeftSpanError.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsLeft.Deadband(t.TaskCalInfo.TaskCalPoints).ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                    float deadbandError = t.TaskCalData.CalDataAsLeft.DeadbandError(t.TaskCalInfo.TaskCalPoints,
                        t.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMin, t.TaskCalInfo.TaskSpecialOption.Special_SwitchOpt.SwitchDeadbandMax);
                    lblAsLeftZeroError.Text = string.Format("{0}{1}", deadbandError.ToString(fieldFormatz), t.TaskCalInfo.UUTInputUnit);
                }
            }
            else if (t.TaskCalInfo.UUTAsCalCategory == AsCalCategory.FLOWTOTALIZER)
            {
                lstTaskDataAsFound.Columns[1].Text = lstTaskDataAsLeft.Columns[1].Text = string.Format(iResource.GetString("Index"));
                lstTaskDataAsFound.Columns[2].Text = lstTaskDataAsLeft.Columns[2].Text = "Q(si)";
                lstTaskDataAsFound.Columns[3].Text = lstTaskDataAsLeft.Columns[3].Text = "Q(i)";
                lstTaskDataAsFound.Columns[4].Text = lstTaskDataAsLeft.Columns[4].Text = string.Format("{0}(Q)", iResource.GetString("Error"));

                lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = iResource.GetString("MaxError");
                lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = "-----";
                lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = "-----";
                lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = "-----";
                lblAsFoundMaxHysteresis.Text = lblAsLeftMaxHysteresis.Text = "-----";
                lblAsFoundSpanError.Text = lblAsLeftSpanError.Text = "-----";
                lblAsFoundZeroError.Text = lblAsLeftZeroError.Text = "-----";

                if (t.TaskCalInfo.IsCalibratedAsFound)
                {
                    // Errors are taken against UUTOutputMax, the expected total shown in every
                    // row's Q(si) column.
                    List<float> list = t.TaskCalData.CalDataAsFound.UpIndicatorErrorList(t.TaskCalInfo.UUTOutputMax);
                    for (int i = 0; i < 3; i++)
                    {
                        string[] ss = new string[5];
                        ss[0] = string.Empty;
                        ss[1] = string.Format("{0}", i + 1);
                        ss[2] = string.Format("{0}", t.TaskCalInfo.UUTOutputMax);
                        ss[3] = t.TaskCalData.CalDataAsFound.UpProcessOutputPointList[i].ToString(fieldFormati);
                        ss[4] = list[i].ToString(fieldFormati);
                        ListViewItem item = new ListViewItem(ss);
                        lstTaskDataAsFound.Items.Add(item);
                    }
                    lblAsFoundMaxError.Text = t.TaskCalData.CalDataAsFound.MaxIndicatorError(list).ToString(fieldFormati);
                }

                if (t.TaskCalInfo.IsCalibratedAsLeft)
                {
                    List<float> list = t.TaskCalData.CalDataAsLeft.UpIndicatorErrorList(t.TaskCalInfo.UUTOutputMax);
                    for (int i = 0; i < 3; i++)
                    {
                        string[] ss = new string[5];
                        ss[0] = string.Empty;
                        ss[1] = string.Format("{0}", i + 1);
                        ss[2] = string.Format("{0}", t.TaskCalInfo.UUTOutputMax);
                        ss[3] = t.TaskCalData.CalDataAsLeft.UpProcessOutputPointList[i].ToString(fieldFormati);
                        ss[4] = list[i].ToString(fieldFormati);
                        ListViewItem item = new ListViewItem(ss);
                        lstTaskDataAsLeft.Items.Add(item);
                    }
                    lblAsLeftMaxError.Text = t.TaskCalData.CalDataAsLeft.MaxIndicatorError(list).ToString(fieldFormati);
                }
            }
            else
            {
                lstTaskDataAsFound.Columns[1].Text = lstTaskDataAsLeft.Columns[1].Text = string.Format(iResource.GetString("Index"));
                lstTaskDataAsFound.Columns[2].Text = lstTaskDataAsLeft.Columns[2].Text = string.Format("{0} ({1})", iResource.GetString("TaskHeader_Standard"), t.TaskCalInfo.UUTInputUnit);
                lstTaskDataAsFound.Columns[3].Text = lstTaskDataAsLeft.Columns[3].Text = string.Format("{0} ({1})", iResource.GetString("TaskHeader_Indicator"), t.TaskCalInfo.UUTOutputUnit);
                lstTaskDataAsFound.Columns[4].Text = lstTaskDataAsLeft.Columns[4].Text = string.Format("{0}(%)", iResource.GetString("Error"));

                lblAsFoundMaxErrorTitle.Text = lblAsLeftMaxErrorTitle.Text = iResource.GetString("MaxError");
                lblAsFoundMaxHysteresisTitle.Text = lblAsLeftMaxHysteresisTitle.Text = iResource.GetString("MaxHysteresis");
                lblAsFoundSpanErrorTitle.Text = lblAsLeftSpanErrorTitle.Text = iResource.GetString("SpanError");
                lblAsFoundZeroErrorTitle.Text = lblAsLeftZeroErrorTitle.Text = iResource.GetString("ZeroError");

                // upPoints is the up-stroke point count: Dissymmetric mode rounds half the total
                // up, and any other mode rounds it down. 11 points in Dissymmetric mode give 6; 10
                // points in another mode give 5.
                int upPoints = t.TaskCalInfo.TaskPointMode == TaskCalPointMode.Dissymmetric ? (t.TaskCalInfo.TaskCalPoints + 1) / 2 : t.TaskCalInfo.TaskCalPoints / 2;
                float inputSpan = t.TaskCalInfo.UUTInputMax - t.TaskCalInfo.UUTInputMin;
                float outputSpan = t.TaskCalInfo.UUTOutputMax - t.TaskCalInfo.UUTOutputMin;
                // Span error needs the up stroke to start exactly at the input minimum and end
                // exactly at the input maximum, by exact float equality. Points 0, 25, 50, 75, 100
                // on a 0..100 range with upPoints 5 qualify. upPoints must be at least 1 for this
                // index to be valid.
                bool fullRange = t.TaskCalInfo.TaskCalPointList[upPoints - 1] == t.TaskCalInfo.UUTInputMax && t.TaskCalInfo.TaskCalPointList[0] == t.TaskCalInfo.UUTInputMin;

                if (t.TaskCalInfo.IsCalibratedAsFound)
                {
                    // One percent-of-span error per point, computed from the expected outputs and
                    // the input and output spans. Row i shows the standard, the indicator reading
                    // and list[i], so the list must hold TaskCalPoints entries.
                    List<float> list = t.TaskCalData.CalDataAsFound.IndicatorErrorPercentList(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints,
                        t.TaskCalInfo.TaskCalPointList, t.TaskCalInfo.TaskCalPointExpectList, inputSpan, outputSpan);
                    for (int i = 0; i < t.TaskCalInfo.TaskCalPoints; i++)
                    {
                        string[] ss = new string[5];
                        ss[0] = string.Empty;
                        ss[1] = string.Format("{0}", i + 1);
                        ss[2] = t.TaskCalData.CalDataAsFound.StandardList(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints)[i].ToString(fieldFormatz);
                        ss[3] = t.TaskCalData.CalDataAsFound.IndicatorList(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints)[i].ToString(fieldFormati);
                        ss[4] = list[i].ToString(fieldFormatty);
                        ListViewItem item = new ListViewItem(ss);
                        lstTaskDataAsFound.Items.Add(item);
                    }
                    lblAsFoundMaxError.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsFound.MaxIndicatorErrorPercent(list).ToString(fieldFormatty), "%");
                    lblAsFoundMaxHysteresis.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsFound.MaxHysteresisErrorPercent(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints, list).ToString(fieldFormatty), "%");

                    // NaN marks 'not applicable' and is shown as dashes on the next line. Span
                    // error is computed only for full-range up strokes.
                    float spanError = fullRange ? t.TaskCalData.CalDataAsFound.MaxSpanError(t.TaskCalInfo.UUTOutputMin, t.TaskCalInfo.UUTOutputMax, upPoints) : float.NaN;
                    lblAsFoundSpanError.Text = float.IsNaN(spanError) ? "-----" : string.Format("{0}{1}", spanError.ToString(fieldFormatty), "%");

                    // Zero error is the first point's percent error. It is shown only when the
                    // first calibration point equals the input minimum and the list is not empty.
                    float zeroError = t.TaskCalInfo.TaskCalPointList[0] == t.TaskCalInfo.UUTInputMin ? (list.Count > 0 ? list[0] : float.NaN) : float.NaN;
                    lblAsFoundZeroError.Text = float.IsNaN(zeroError) ? "-----" : string.Format("{0}{1}", zeroError.ToString(fieldFormatty), "%");
                }

                if (t.TaskCalInfo.IsCalibratedAsLeft)
                {
                    List<float> list = t.TaskCalData.CalDataAsLeft.IndicatorErrorPercentList(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints,
                        t.TaskCalInfo.TaskCalPointList, t.TaskCalInfo.TaskCalPointExpectList, inputSpan, outputSpan);
                    for (int i = 0; i < t.TaskCalInfo.TaskCalPoints; i++)
                    {
                        string[] ss = new string[5];
                        ss[0] = string.Empty;
                        ss[1] = string.Format("{0}", i + 1);
                        ss[2] = t.TaskCalData.CalDataAsLeft.StandardList(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints)[i].ToString(fieldFormatz);
                        ss[3] = t.TaskCalData.CalDataAsLeft.IndicatorList(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints)[i].ToString(fieldFormati);
                        ss[4] = list[i].ToString(fieldFormatty);
                        ListViewItem item = new ListViewItem(ss);
                        lstTaskDataAsLeft.Items.Add(item);
                    }
                    lblAsLeftMaxError.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsLeft.MaxIndicatorErrorPercent(list).ToString(fieldFormatty), "%");
                    lblAsLeftMaxHysteresis.Text = string.Format("{0}{1}", t.TaskCalData.CalDataAsLeft.MaxHysteresisErrorPercent(t.TaskCalInfo.TaskPointMode, t.TaskCalInfo.TaskCalPoints, list).ToString(fieldFormatty), "%");

                    float spanError = fullRange ? t.TaskCalData.CalDataAsLeft.MaxSpanError(t.TaskCalInfo.UUTOutputMin, t.TaskCalInfo.UUTOutputMax, upPoints) : float.NaN;
                    lblAsLeftSpanError.Text = float.IsNaN(spanError) ? "-----" : string.Format("{0}{1}", spanError.ToString(fieldFormatty), "%");

                    float zeroError = t.TaskCalInfo.TaskCalPointList[0] == t.TaskCalInfo.UUTInputMin ? (list.Count > 0 ? list[0] : float.NaN) : float.NaN;
                    lblAsLeftZeroError.Text = float.IsNaN(zeroError) ? "-----" : string.Format("{0}{1}", zeroError.ToString(fieldFormatty), "%");
                }
            }
        }

        /// <summary>
        /// Returns the detail view to its empty state: every task and result label shows dashes and
        /// both data lists are emptied. LoadTask calls this first, so any field it does not set for
        /// a category keeps these defaults.
        /// </summary>
        private void UnLoadTask()
        {
            this.lblTaskIdentity.Text =
            this.lblTaskCategory.Text =
            this.lblTaskName.Text =
            this.lblTaskCustomer.Text =
            this.lblTaskInput.Text =
            this.lblTaskOutput.Text =
            this.lblTaskOperator.Text =
            this.lblTaskEnvironment.Text = "-----";
            this.lblTolerance.Text = "-----";
            this.lblTransferFunction.Text = "-----";

            lstTaskDataAsFound.Items.Clear();
            lstTaskDataAsLeft.Items.Clear();

            // Only the headers of columns 1 to 3 are reset here; column 4 keeps the heading
            // LoadTask last wrote.
            lstTaskDataAsFound.Columns[1].Text = lstTaskDataAsLeft.Columns[1].Text = iResource.GetString("TaskHeader_Standard");
            lstTaskDataAsFound.Columns[2].Text = lstTaskDataAsLeft.Columns[2].Text = iResource.GetString("TaskHeader_Indicator");
            lstTaskDataAsFound.Columns[3].Text = lstTaskDataAsLeft.Columns[3].Text = iResource.GetString("TaskHeader_Error");

            lblAsFoundMaxError.Text =
            lblAsFoundMaxHysteresis.Text =
            lblAsFoundSpanError.Text =
            lblAsFoundZeroError.Text =
            lblAsLeftMaxError.Text =
            lblAsLeftMaxHysteresis.Text =
            lblAsLeftSpanError.Text =
            lblAsLeftZeroError.Text = "-----";
            // Colour is reset on the max-error, span and zero labels of both passes; the
            // hysteresis labels are not included.
            lblAsFoundMaxError.ForeColor =
            lblAsFoundSpanError.ForeColor =
            lblAsFoundZeroError.ForeColor =
            lblAsLeftMaxError.ForeColor =
            lblAsLeftSpanError.ForeColor =
            lblAsLeftZeroError.ForeColor = Color.Black;
        }

        #region snapshot list-view header
        /// <summary>
        /// Locks column 0 of the snapshot list: the drag is cancelled and the width is held, so the
        /// user can resize only the other columns.
        /// </summary>
        private void lstSnapshot_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }
        #endregion

        /// <summary>
        /// The three snapshot buttons follow the IsSelected flag of each event, so they end
        /// disabled, Delete All included, when the selection is cleared.
        /// </summary>
        private void lstSnapshot_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this.btnSnapshotDelete.Enabled =
            this.btnSnapshotDeleteALL.Enabled =
            this.btnSnapshotExport.Enabled = e.IsSelected;
        }

        /// <summary>
        /// The same rule for the task buttons, with Export All included, so all four follow whether
        /// a task row is selected.
        /// </summary>
        private void lstTask_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this.btnTaskDelete.Enabled =
            this.btnTaskDeleteALL.Enabled =
            btnTaskExport.Enabled =
            btnTaskExportAll.Enabled = e.IsSelected;
        }

        #region Rename
        /// <summary>
        /// Shows the Rename dialog with the current name. On OK it updates the field and the title
        /// and saves the name with the same arguments the constructor reads, so later windows for
        /// this serial number show it.
        /// </summary>
        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            Rename rename = new Rename(gaugeName);
            if (rename.ShowDialog() == DialogResult.OK)
            {
                gaugeName = rename.name;
                this.Text = string.Format("{0} ({1})", this.instrument.Model, gaugeName);
                iProfile.SetValue("Name", this.instrument.SerialNumber, gaugeName, string.Format("{0}\\GaugeConfig.ini", System.Windows.Forms.Application.StartupPath));
            }
        }
        #endregion Rename

        #endregion

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for non-control components such as contextMenuStrip1; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container is disposed only on explicit disposal; base.Dispose then
        /// handles the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree that SetBase walks. panel1 holds the tabInstrument strip and
        /// tabPageSwitcher1 with four pages, and tabTask and tabSnapshot are linked to pages 1 and
        /// 2. Page 1 holds the task list, the detail table and the As Found and As Left lists
        /// beside tabPanelTask's buttons; page 2 holds the snapshot list and tabPanelSnapshot.
        /// Sizes, positions and texts come from the form's resources through ApplyResources, and
        /// the click, selection and resize handlers above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dpcInstrument2));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstTask = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblAsLeftSpanError = new System.Windows.Forms.Label();
            this.lblAsFoundSpanError = new System.Windows.Forms.Label();
            this.lblAsLeftZeroError = new System.Windows.Forms.Label();
            this.lblAsFoundZeroError = new System.Windows.Forms.Label();
            this.lblAsFoundSpanErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundZeroErrorTitle = new System.Windows.Forms.Label();
            this.lblAsLeftSpanErrorTitle = new System.Windows.Forms.Label();
            this.lblAsLeftZeroErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxHysteresisTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxErrorTitle = new System.Windows.Forms.Label();
            this.lblAsFoundMaxHysteresis = new System.Windows.Forms.Label();
            this.lblAsFoundMaxError = new System.Windows.Forms.Label();
            this.lblAsLeftMaxHysteresis = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblAsLeftMaxError = new System.Windows.Forms.Label();
            this.lblTransferFunction = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblTaskEnvironment = new System.Windows.Forms.Label();
            this.lblAsLeftMaxHysteresisTitle = new System.Windows.Forms.Label();
            this.lblAsLeftMaxErrorTitle = new System.Windows.Forms.Label();
            this.lblTolerance = new System.Windows.Forms.Label();
            this.lblTaskOutput = new System.Windows.Forms.Label();
            this.lblTaskInput = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.lblTaskIdentity = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.lblTaskOperator = new System.Windows.Forms.Label();
            this.lblTaskCustomer = new System.Windows.Forms.Label();
            this.lblTaskName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTaskCategory = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tbcAsLeft = new System.Windows.Forms.TabControl();
            this.tpAsLeft = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsLeft = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftNO = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftStandard = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftIndicator = new System.Windows.Forms.ColumnHeader();
            this.colAsLeftError = new System.Windows.Forms.ColumnHeader();
            this.tbcAsFound = new System.Windows.Forms.TabControl();
            this.tpAsFound = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsFound = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundNo = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundStandard = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundIndicator = new System.Windows.Forms.ColumnHeader();
            this.colAsFoundError = new System.Windows.Forms.ColumnHeader();
            this.tabPanelTask = new RibbonStyle.TabPanel();
            this.btnTaskExportAll = new RibbonStyle.RibbonButton();
            this.btnTaskExport = new RibbonStyle.RibbonButton();
            this.btnTaskDeleteALL = new RibbonStyle.RibbonButton();
            this.btnTaskDelete = new RibbonStyle.RibbonButton();
            this.btnTaskRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstSnapshot = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colSnapName = new System.Windows.Forms.ColumnHeader();
            this.colDatetime = new System.Windows.Forms.ColumnHeader();
            this.colLoopPower = new System.Windows.Forms.ColumnHeader();
            this.colMeasurement = new System.Windows.Forms.ColumnHeader();
            this.colMeasureValue = new System.Windows.Forms.ColumnHeader();
            this.colSourcing = new System.Windows.Forms.ColumnHeader();
            this.colSourceValue = new System.Windows.Forms.ColumnHeader();
            this.tabPanelSnapshot = new RibbonStyle.TabPanel();
            this.btnSnapshotExport = new RibbonStyle.RibbonButton();
            this.btnSnapshotDeleteALL = new RibbonStyle.RibbonButton();
            this.btnSnapshotDelete = new RibbonStyle.RibbonButton();
            this.btnSnapshotRefresh = new RibbonStyle.RibbonButton();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtUpgradingLog = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblFirmwareFile = new System.Windows.Forms.LinkLabel();
            this.lblFirmwareSize = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblFirmwareCreateTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblVersion = new RibbonStyle.TabPanel();
            this.btnUpgradeStop = new RibbonStyle.RibbonButton();
            this.btnUpgradeGo = new RibbonStyle.RibbonButton();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabTask = new RibbonStyle.Tab();
            this.tabSnapshot = new RibbonStyle.Tab();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.rbtnCustomName = new RibbonStyle.RibbonButton();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tbcAsLeft.SuspendLayout();
            this.tpAsLeft.SuspendLayout();
            this.tbcAsFound.SuspendLayout();
            this.tpAsFound.SuspendLayout();
            this.tabPanelTask.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPanelSnapshot.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.lblVersion.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabInstrument);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage1;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.groupBox4);
            this.tabStripPage1.Controls.Add(this.tabPanelTask);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.lstTask);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lstTask
            // 
            resources.ApplyResources(this.lstTask, "lstTask");
            this.lstTask.AutoArrange = false;
            this.lstTask.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lstTask.FullRowSelect = true;
            this.lstTask.GridLines = true;
            this.lstTask.HideSelection = false;
            this.lstTask.MultiSelect = false;
            this.lstTask.Name = "lstTask";
            this.lstTask.UseCompatibleStateImageBehavior = false;
            this.lstTask.View = System.Windows.Forms.View.Details;
            this.lstTask.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstTask_ItemSelectionChanged);
            this.lstTask.SelectedIndexChanged += new System.EventHandler(this.lstTask_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox6);
            this.panel2.Controls.Add(this.groupBox7);
            this.panel2.Name = "panel2";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.tableLayoutPanel1);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftSpanError, 3, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundSpanError, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftZeroError, 3, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundZeroError, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundSpanErrorTitle, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundZeroErrorTitle, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftSpanErrorTitle, 2, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftZeroErrorTitle, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxHysteresisTitle, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxErrorTitle, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxHysteresis, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblAsFoundMaxError, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxHysteresis, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.label20, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxError, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblTransferFunction, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskEnvironment, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxHysteresisTitle, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.lblAsLeftMaxErrorTitle, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblTolerance, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskOutput, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskInput, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label16, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label17, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label18, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label19, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskIdentity, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label24, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskOperator, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskCustomer, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskName, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskCategory, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblAsLeftSpanError
            // 
            resources.ApplyResources(this.lblAsLeftSpanError, "lblAsLeftSpanError");
            this.lblAsLeftSpanError.Name = "lblAsLeftSpanError";
            // 
            // lblAsFoundSpanError
            // 
            resources.ApplyResources(this.lblAsFoundSpanError, "lblAsFoundSpanError");
            this.lblAsFoundSpanError.Name = "lblAsFoundSpanError";
            // 
            // lblAsLeftZeroError
            // 
            resources.ApplyResources(this.lblAsLeftZeroError, "lblAsLeftZeroError");
            this.lblAsLeftZeroError.Name = "lblAsLeftZeroError";
            // 
            // lblAsFoundZeroError
            // 
            resources.ApplyResources(this.lblAsFoundZeroError, "lblAsFoundZeroError");
            this.lblAsFoundZeroError.Name = "lblAsFoundZeroError";
            // 
            // lblAsFoundSpanErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundSpanErrorTitle, "lblAsFoundSpanErrorTitle");
            this.lblAsFoundSpanErrorTitle.Name = "lblAsFoundSpanErrorTitle";
            // 
            // lblAsFoundZeroErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundZeroErrorTitle, "lblAsFoundZeroErrorTitle");
            this.lblAsFoundZeroErrorTitle.Name = "lblAsFoundZeroErrorTitle";
            // 
            // lblAsLeftSpanErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftSpanErrorTitle, "lblAsLeftSpanErrorTitle");
            this.lblAsLeftSpanErrorTitle.Name = "lblAsLeftSpanErrorTitle";
            // 
            // lblAsLeftZeroErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftZeroErrorTitle, "lblAsLeftZeroErrorTitle");
            this.lblAsLeftZeroErrorTitle.Name = "lblAsLeftZeroErrorTitle";
            // 
            // lblAsFoundMaxHysteresisTitle
            // 
            resources.ApplyResources(this.lblAsFoundMaxHysteresisTitle, "lblAsFoundMaxHysteresisTitle");
            this.lblAsFoundMaxHysteresisTitle.Name = "lblAsFoundMaxHysteresisTitle";
            // 
            // lblAsFoundMaxErrorTitle
            // 
            resources.ApplyResources(this.lblAsFoundMaxErrorTitle, "lblAsFoundMaxErrorTitle");
            this.lblAsFoundMaxErrorTitle.Name = "lblAsFoundMaxErrorTitle";
            // 
            // lblAsFoundMaxHysteresis
            // 
            resources.ApplyResources(this.lblAsFoundMaxHysteresis, "lblAsFoundMaxHysteresis");
            this.lblAsFoundMaxHysteresis.Name = "lblAsFoundMaxHysteresis";
            // 
            // lblAsFoundMaxError
            // 
            resources.ApplyResources(this.lblAsFoundMaxError, "lblAsFoundMaxError");
            this.lblAsFoundMaxError.Name = "lblAsFoundMaxError";
            // 
            // lblAsLeftMaxHysteresis
            // 
            resources.ApplyResources(this.lblAsLeftMaxHysteresis, "lblAsLeftMaxHysteresis");
            this.lblAsLeftMaxHysteresis.Name = "lblAsLeftMaxHysteresis";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // lblAsLeftMaxError
            // 
            resources.ApplyResources(this.lblAsLeftMaxError, "lblAsLeftMaxError");
            this.lblAsLeftMaxError.Name = "lblAsLeftMaxError";
            // 
            // lblTransferFunction
            // 
            resources.ApplyResources(this.lblTransferFunction, "lblTransferFunction");
            this.lblTransferFunction.Name = "lblTransferFunction";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // lblTaskEnvironment
            // 
            resources.ApplyResources(this.lblTaskEnvironment, "lblTaskEnvironment");
            this.lblTaskEnvironment.Name = "lblTaskEnvironment";
            // 
            // lblAsLeftMaxHysteresisTitle
            // 
            resources.ApplyResources(this.lblAsLeftMaxHysteresisTitle, "lblAsLeftMaxHysteresisTitle");
            this.lblAsLeftMaxHysteresisTitle.Name = "lblAsLeftMaxHysteresisTitle";
            // 
            // lblAsLeftMaxErrorTitle
            // 
            resources.ApplyResources(this.lblAsLeftMaxErrorTitle, "lblAsLeftMaxErrorTitle");
            this.lblAsLeftMaxErrorTitle.Name = "lblAsLeftMaxErrorTitle";
            // 
            // lblTolerance
            // 
            resources.ApplyResources(this.lblTolerance, "lblTolerance");
            this.lblTolerance.Name = "lblTolerance";
            // 
            // lblTaskOutput
            // 
            resources.ApplyResources(this.lblTaskOutput, "lblTaskOutput");
            this.lblTaskOutput.Name = "lblTaskOutput";
            // 
            // lblTaskInput
            // 
            resources.ApplyResources(this.lblTaskInput, "lblTaskInput");
            this.lblTaskInput.Name = "lblTaskInput";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label2, 4);
            this.label2.Name = "label2";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // lblTaskIdentity
            // 
            resources.ApplyResources(this.lblTaskIdentity, "lblTaskIdentity");
            this.lblTaskIdentity.Name = "lblTaskIdentity";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label24, 4);
            this.label24.Name = "label24";
            // 
            // lblTaskOperator
            // 
            resources.ApplyResources(this.lblTaskOperator, "lblTaskOperator");
            this.lblTaskOperator.Name = "lblTaskOperator";
            // 
            // lblTaskCustomer
            // 
            resources.ApplyResources(this.lblTaskCustomer, "lblTaskCustomer");
            this.lblTaskCustomer.Name = "lblTaskCustomer";
            // 
            // lblTaskName
            // 
            resources.ApplyResources(this.lblTaskName, "lblTaskName");
            this.lblTaskName.Name = "lblTaskName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblTaskCategory
            // 
            resources.ApplyResources(this.lblTaskCategory, "lblTaskCategory");
            this.lblTaskCategory.Name = "lblTaskCategory";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.SetColumnSpan(this.label11, 4);
            this.label11.Name = "label11";
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.tbcAsLeft);
            this.groupBox7.Controls.Add(this.tbcAsFound);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // tbcAsLeft
            // 
            this.tbcAsLeft.Controls.Add(this.tpAsLeft);
            resources.ApplyResources(this.tbcAsLeft, "tbcAsLeft");
            this.tbcAsLeft.Name = "tbcAsLeft";
            this.tbcAsLeft.SelectedIndex = 0;
            // 
            // tpAsLeft
            // 
            this.tpAsLeft.Controls.Add(this.lstTaskDataAsLeft);
            resources.ApplyResources(this.tpAsLeft, "tpAsLeft");
            this.tpAsLeft.Name = "tpAsLeft";
            this.tpAsLeft.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsLeft
            // 
            this.lstTaskDataAsLeft.AutoArrange = false;
            this.lstTaskDataAsLeft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.colAsLeftNO,
            this.colAsLeftStandard,
            this.colAsLeftIndicator,
            this.colAsLeftError});
            resources.ApplyResources(this.lstTaskDataAsLeft, "lstTaskDataAsLeft");
            this.lstTaskDataAsLeft.GridLines = true;
            this.lstTaskDataAsLeft.MultiSelect = false;
            this.lstTaskDataAsLeft.Name = "lstTaskDataAsLeft";
            this.lstTaskDataAsLeft.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataAsLeft.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader8
            // 
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            // 
            // colAsLeftNO
            // 
            resources.ApplyResources(this.colAsLeftNO, "colAsLeftNO");
            // 
            // colAsLeftStandard
            // 
            resources.ApplyResources(this.colAsLeftStandard, "colAsLeftStandard");
            // 
            // colAsLeftIndicator
            // 
            resources.ApplyResources(this.colAsLeftIndicator, "colAsLeftIndicator");
            // 
            // colAsLeftError
            // 
            resources.ApplyResources(this.colAsLeftError, "colAsLeftError");
            // 
            // tbcAsFound
            // 
            this.tbcAsFound.Controls.Add(this.tpAsFound);
            resources.ApplyResources(this.tbcAsFound, "tbcAsFound");
            this.tbcAsFound.Name = "tbcAsFound";
            this.tbcAsFound.SelectedIndex = 0;
            // 
            // tpAsFound
            // 
            this.tpAsFound.Controls.Add(this.lstTaskDataAsFound);
            resources.ApplyResources(this.tpAsFound, "tpAsFound");
            this.tpAsFound.Name = "tpAsFound";
            this.tpAsFound.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsFound
            // 
            this.lstTaskDataAsFound.AutoArrange = false;
            this.lstTaskDataAsFound.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.colAsFoundNo,
            this.colAsFoundStandard,
            this.colAsFoundIndicator,
            this.colAsFoundError});
            resources.ApplyResources(this.lstTaskDataAsFound, "lstTaskDataAsFound");
            this.lstTaskDataAsFound.GridLines = true;
            this.lstTaskDataAsFound.MultiSelect = false;
            this.lstTaskDataAsFound.Name = "lstTaskDataAsFound";
            this.lstTaskDataAsFound.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataAsFound.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // colAsFoundNo
            // 
            resources.ApplyResources(this.colAsFoundNo, "colAsFoundNo");
            // 
            // colAsFoundStandard
            // 
            resources.ApplyResources(this.colAsFoundStandard, "colAsFoundStandard");
            // 
            // colAsFoundIndicator
            // 
            resources.ApplyResources(this.colAsFoundIndicator, "colAsFoundIndicator");
            // 
            // colAsFoundError
            // 
            resources.ApplyResources(this.colAsFoundError, "colAsFoundError");
            // 
            // tabPanelTask
            // 
            this.tabPanelTask.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelTask.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelTask.Caption = "";
            this.tabPanelTask.Controls.Add(this.rbtnCustomName);
            this.tabPanelTask.Controls.Add(this.btnTaskExportAll);
            this.tabPanelTask.Controls.Add(this.btnTaskExport);
            this.tabPanelTask.Controls.Add(this.btnTaskDeleteALL);
            this.tabPanelTask.Controls.Add(this.btnTaskDelete);
            this.tabPanelTask.Controls.Add(this.btnTaskRefresh);
            resources.ApplyResources(this.tabPanelTask, "tabPanelTask");
            this.tabPanelTask.Name = "tabPanelTask";
            this.tabPanelTask.Opacity = 255;
            this.tabPanelTask.Speed = 1;
            // 
            // btnTaskExportAll
            // 
            this.btnTaskExportAll.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskExportAll, "btnTaskExportAll");
            this.btnTaskExportAll.filename = null;
            this.btnTaskExportAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExportAll.FlatAppearance.BorderSize = 0;
            this.btnTaskExportAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExportAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExportAll.folder = null;
            this.btnTaskExportAll.img = ((System.Drawing.Image)(resources.GetObject("btnTaskExportAll.img")));
            this.btnTaskExportAll.img_back = null;
            this.btnTaskExportAll.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskExportAll.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskExportAll.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskExportAll.InfoComment = "Watch the last and critical error logs";
            this.btnTaskExportAll.InfoImage = "";
            this.btnTaskExportAll.InfoTitle = "Log Window";
            this.btnTaskExportAll.Name = "btnTaskExportAll";
            this.btnTaskExportAll.UseVisualStyleBackColor = true;
            this.btnTaskExportAll.Click += new System.EventHandler(this.btnTaskExportAll_Click);
            // 
            // btnTaskExport
            // 
            this.btnTaskExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskExport, "btnTaskExport");
            this.btnTaskExport.filename = null;
            this.btnTaskExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.FlatAppearance.BorderSize = 0;
            this.btnTaskExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskExport.folder = null;
            this.btnTaskExport.img = ((System.Drawing.Image)(resources.GetObject("btnTaskExport.img")));
            this.btnTaskExport.img_back = null;
            this.btnTaskExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskExport.InfoComment = "Watch the last and critical error logs";
            this.btnTaskExport.InfoImage = "";
            this.btnTaskExport.InfoTitle = "Log Window";
            this.btnTaskExport.Name = "btnTaskExport";
            this.btnTaskExport.UseVisualStyleBackColor = true;
            this.btnTaskExport.Click += new System.EventHandler(this.btnTaskExport_Click);
            // 
            // btnTaskDeleteALL
            // 
            this.btnTaskDeleteALL.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskDeleteALL, "btnTaskDeleteALL");
            this.btnTaskDeleteALL.filename = null;
            this.btnTaskDeleteALL.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.FlatAppearance.BorderSize = 0;
            this.btnTaskDeleteALL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDeleteALL.folder = null;
            this.btnTaskDeleteALL.img = ((System.Drawing.Image)(resources.GetObject("btnTaskDeleteALL.img")));
            this.btnTaskDeleteALL.img_back = null;
            this.btnTaskDeleteALL.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDeleteALL.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDeleteALL.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskDeleteALL.InfoComment = "Watch the last and critical error logs";
            this.btnTaskDeleteALL.InfoImage = "";
            this.btnTaskDeleteALL.InfoTitle = "Log Window";
            this.btnTaskDeleteALL.Name = "btnTaskDeleteALL";
            this.btnTaskDeleteALL.Tag = "Load";
            this.btnTaskDeleteALL.UseVisualStyleBackColor = true;
            this.btnTaskDeleteALL.Click += new System.EventHandler(this.btnTaskDeleteALL_Click);
            // 
            // btnTaskDelete
            // 
            this.btnTaskDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskDelete, "btnTaskDelete");
            this.btnTaskDelete.filename = null;
            this.btnTaskDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.FlatAppearance.BorderSize = 0;
            this.btnTaskDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskDelete.folder = null;
            this.btnTaskDelete.img = ((System.Drawing.Image)(resources.GetObject("btnTaskDelete.img")));
            this.btnTaskDelete.img_back = null;
            this.btnTaskDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskDelete.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskDelete.InfoComment = "Watch the last and critical error logs";
            this.btnTaskDelete.InfoImage = "";
            this.btnTaskDelete.InfoTitle = "Log Window";
            this.btnTaskDelete.Name = "btnTaskDelete";
            this.btnTaskDelete.UseVisualStyleBackColor = true;
            this.btnTaskDelete.Click += new System.EventHandler(this.btnTaskDelete_Click);
            // 
            // btnTaskRefresh
            // 
            this.btnTaskRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTaskRefresh, "btnTaskRefresh");
            this.btnTaskRefresh.filename = null;
            this.btnTaskRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.FlatAppearance.BorderSize = 0;
            this.btnTaskRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnTaskRefresh.folder = null;
            this.btnTaskRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnTaskRefresh.img")));
            this.btnTaskRefresh.img_back = null;
            this.btnTaskRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnTaskRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnTaskRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnTaskRefresh.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnTaskRefresh.InfoImage = "diagram.png";
            this.btnTaskRefresh.InfoTitle = "Set the main parameters";
            this.btnTaskRefresh.Name = "btnTaskRefresh";
            this.btnTaskRefresh.UseVisualStyleBackColor = true;
            this.btnTaskRefresh.Click += new System.EventHandler(this.btnTaskRefresh_Click);
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.groupBox1);
            this.tabStripPage2.Controls.Add(this.tabPanelSnapshot);
            resources.ApplyResources(this.tabStripPage2, "tabStripPage2");
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = 255;
            this.tabStripPage2.Speed = 8;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.lstSnapshot);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lstSnapshot
            // 
            this.lstSnapshot.AutoArrange = false;
            this.lstSnapshot.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.colIndex,
            this.colSnapName,
            this.colDatetime,
            this.colLoopPower,
            this.colMeasurement,
            this.colMeasureValue,
            this.colSourcing,
            this.colSourceValue});
            resources.ApplyResources(this.lstSnapshot, "lstSnapshot");
            this.lstSnapshot.FullRowSelect = true;
            this.lstSnapshot.GridLines = true;
            this.lstSnapshot.HideSelection = false;
            this.lstSnapshot.MultiSelect = false;
            this.lstSnapshot.Name = "lstSnapshot";
            this.lstSnapshot.UseCompatibleStateImageBehavior = false;
            this.lstSnapshot.View = System.Windows.Forms.View.Details;
            this.lstSnapshot.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstSnapshot_ColumnWidthChanging);
            this.lstSnapshot.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstSnapshot_ItemSelectionChanged);
            this.lstSnapshot.Resize += new System.EventHandler(this.lstSnapshot_Resize);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // colIndex
            // 
            resources.ApplyResources(this.colIndex, "colIndex");
            // 
            // colSnapName
            // 
            resources.ApplyResources(this.colSnapName, "colSnapName");
            // 
            // colDatetime
            // 
            resources.ApplyResources(this.colDatetime, "colDatetime");
            // 
            // colLoopPower
            // 
            resources.ApplyResources(this.colLoopPower, "colLoopPower");
            // 
            // colMeasurement
            // 
            resources.ApplyResources(this.colMeasurement, "colMeasurement");
            // 
            // colMeasureValue
            // 
            resources.ApplyResources(this.colMeasureValue, "colMeasureValue");
            // 
            // colSourcing
            // 
            resources.ApplyResources(this.colSourcing, "colSourcing");
            // 
            // colSourceValue
            // 
            resources.ApplyResources(this.colSourceValue, "colSourceValue");
            // 
            // tabPanelSnapshot
            // 
            this.tabPanelSnapshot.BackColor = System.Drawing.Color.Transparent;
            this.tabPanelSnapshot.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelSnapshot.Caption = "";
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotExport);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDeleteALL);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotDelete);
            this.tabPanelSnapshot.Controls.Add(this.btnSnapshotRefresh);
            resources.ApplyResources(this.tabPanelSnapshot, "tabPanelSnapshot");
            this.tabPanelSnapshot.Name = "tabPanelSnapshot";
            this.tabPanelSnapshot.Opacity = 255;
            this.tabPanelSnapshot.Speed = 1;
            // 
            // btnSnapshotExport
            // 
            this.btnSnapshotExport.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotExport, "btnSnapshotExport");
            this.btnSnapshotExport.filename = null;
            this.btnSnapshotExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.FlatAppearance.BorderSize = 0;
            this.btnSnapshotExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotExport.folder = null;
            this.btnSnapshotExport.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotExport.img")));
            this.btnSnapshotExport.img_back = null;
            this.btnSnapshotExport.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotExport.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotExport.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotExport.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotExport.InfoImage = "";
            this.btnSnapshotExport.InfoTitle = "Log Window";
            this.btnSnapshotExport.Name = "btnSnapshotExport";
            this.btnSnapshotExport.UseVisualStyleBackColor = true;
            this.btnSnapshotExport.Click += new System.EventHandler(this.btnSnapshotExport_Click);
            // 
            // btnSnapshotDeleteALL
            // 
            this.btnSnapshotDeleteALL.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotDeleteALL, "btnSnapshotDeleteALL");
            this.btnSnapshotDeleteALL.filename = null;
            this.btnSnapshotDeleteALL.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.FlatAppearance.BorderSize = 0;
            this.btnSnapshotDeleteALL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDeleteALL.folder = null;
            this.btnSnapshotDeleteALL.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotDeleteALL.img")));
            this.btnSnapshotDeleteALL.img_back = null;
            this.btnSnapshotDeleteALL.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDeleteALL.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDeleteALL.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotDeleteALL.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotDeleteALL.InfoImage = "";
            this.btnSnapshotDeleteALL.InfoTitle = "Log Window";
            this.btnSnapshotDeleteALL.Name = "btnSnapshotDeleteALL";
            this.btnSnapshotDeleteALL.Tag = "Load";
            this.btnSnapshotDeleteALL.UseVisualStyleBackColor = true;
            this.btnSnapshotDeleteALL.Click += new System.EventHandler(this.btnSnapshotDeleteALL_Click);
            // 
            // btnSnapshotDelete
            // 
            this.btnSnapshotDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotDelete, "btnSnapshotDelete");
            this.btnSnapshotDelete.filename = null;
            this.btnSnapshotDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.FlatAppearance.BorderSize = 0;
            this.btnSnapshotDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotDelete.folder = null;
            this.btnSnapshotDelete.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotDelete.img")));
            this.btnSnapshotDelete.img_back = null;
            this.btnSnapshotDelete.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotDelete.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotDelete.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotDelete.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotDelete.InfoImage = "";
            this.btnSnapshotDelete.InfoTitle = "Log Window";
            this.btnSnapshotDelete.Name = "btnSnapshotDelete";
            this.btnSnapshotDelete.UseVisualStyleBackColor = true;
            this.btnSnapshotDelete.Click += new System.EventHandler(this.btnSnapshotDelete_Click);
            // 
            // btnSnapshotRefresh
            // 
            this.btnSnapshotRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSnapshotRefresh, "btnSnapshotRefresh");
            this.btnSnapshotRefresh.filename = null;
            this.btnSnapshotRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.FlatAppearance.BorderSize = 0;
            this.btnSnapshotRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnSnapshotRefresh.folder = null;
            this.btnSnapshotRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnSnapshotRefresh.img")));
            this.btnSnapshotRefresh.img_back = null;
            this.btnSnapshotRefresh.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.btnSnapshotRefresh.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.btnSnapshotRefresh.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnSnapshotRefresh.InfoComment = "Watch the last and critical error logs";
            this.btnSnapshotRefresh.InfoImage = "";
            this.btnSnapshotRefresh.InfoTitle = "Log Window";
            this.btnSnapshotRefresh.Name = "btnSnapshotRefresh";
            this.btnSnapshotRefresh.UseVisualStyleBackColor = true;
            this.btnSnapshotRefresh.Click += new System.EventHandler(this.btnSnapshotRefresh_Click);
            // 
            // tabStripPage3
            // 
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Controls.Add(this.groupBox3);
            this.tabStripPage3.Controls.Add(this.groupBox2);
            this.tabStripPage3.Controls.Add(this.lblVersion);
            resources.ApplyResources(this.tabStripPage3, "tabStripPage3");
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = 255;
            this.tabStripPage3.Speed = 8;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.txtUpgradingLog);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // txtUpgradingLog
            // 
            this.txtUpgradingLog.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtUpgradingLog, "txtUpgradingLog");
            this.txtUpgradingLog.Name = "txtUpgradingLog";
            this.txtUpgradingLog.ReadOnly = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.lblFirmwareFile);
            this.groupBox2.Controls.Add(this.lblFirmwareSize);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.lblFirmwareCreateTime);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lblFirmwareVersion);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblFirmwareFile
            // 
            resources.ApplyResources(this.lblFirmwareFile, "lblFirmwareFile");
            this.lblFirmwareFile.Name = "lblFirmwareFile";
            // 
            // lblFirmwareSize
            // 
            resources.ApplyResources(this.lblFirmwareSize, "lblFirmwareSize");
            this.lblFirmwareSize.Name = "lblFirmwareSize";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // lblFirmwareCreateTime
            // 
            resources.ApplyResources(this.lblFirmwareCreateTime, "lblFirmwareCreateTime");
            this.lblFirmwareCreateTime.Name = "lblFirmwareCreateTime";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblFirmwareVersion
            // 
            resources.ApplyResources(this.lblFirmwareVersion, "lblFirmwareVersion");
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.Caption = "";
            this.lblVersion.Controls.Add(this.btnUpgradeStop);
            this.lblVersion.Controls.Add(this.btnUpgradeGo);
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Opacity = 255;
            this.lblVersion.Speed = 1;
            // 
            // btnUpgradeStop
            // 
            this.btnUpgradeStop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeStop, "btnUpgradeStop");
            this.btnUpgradeStop.filename = null;
            this.btnUpgradeStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.FlatAppearance.BorderSize = 0;
            this.btnUpgradeStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeStop.folder = null;
            this.btnUpgradeStop.img = null;
            this.btnUpgradeStop.img_back = null;
            this.btnUpgradeStop.img_click = null;
            this.btnUpgradeStop.img_on = null;
            this.btnUpgradeStop.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnUpgradeStop.InfoComment = "";
            this.btnUpgradeStop.InfoImage = "";
            this.btnUpgradeStop.InfoTitle = "";
            this.btnUpgradeStop.Name = "btnUpgradeStop";
            this.btnUpgradeStop.UseVisualStyleBackColor = false;
            // 
            // btnUpgradeGo
            // 
            this.btnUpgradeGo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeGo, "btnUpgradeGo");
            this.btnUpgradeGo.filename = null;
            this.btnUpgradeGo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.FlatAppearance.BorderSize = 0;
            this.btnUpgradeGo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeGo.folder = null;
            this.btnUpgradeGo.img = null;
            this.btnUpgradeGo.img_back = null;
            this.btnUpgradeGo.img_click = null;
            this.btnUpgradeGo.img_on = null;
            this.btnUpgradeGo.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnUpgradeGo.InfoComment = "";
            this.btnUpgradeGo.InfoImage = "";
            this.btnUpgradeGo.InfoTitle = "";
            this.btnUpgradeGo.Name = "btnUpgradeGo";
            this.btnUpgradeGo.UseVisualStyleBackColor = false;
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Speed = 8;
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.Caption = "";
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.Caption = "";
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.Caption = "";
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabTask,
            this.tabSnapshot});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabTask
            // 
            resources.ApplyResources(this.tabTask, "tabTask");
            this.tabTask.Checked = true;
            this.tabTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabTask.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabTask.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabTask.Name = "tabTask";
            this.tabTask.TabStripPage = this.tabStripPage1;
            this.tabTask.Click += new System.EventHandler(this.tab1_Click);
            // 
            // tabSnapshot
            // 
            resources.ApplyResources(this.tabSnapshot, "tabSnapshot");
            this.tabSnapshot.Checked = true;
            this.tabSnapshot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabSnapshot.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabSnapshot.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabSnapshot.Name = "tabSnapshot";
            this.tabSnapshot.TabStripPage = this.tabStripPage2;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // rbtnCustomName
            // 
            this.rbtnCustomName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rbtnCustomName, "rbtnCustomName");
            this.rbtnCustomName.filename = null;
            this.rbtnCustomName.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.FlatAppearance.BorderSize = 0;
            this.rbtnCustomName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.rbtnCustomName.folder = null;
            this.rbtnCustomName.Image = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img = global::torlaRia.Properties.Resources.Rename;
            this.rbtnCustomName.img_back = null;
            this.rbtnCustomName.img_click = global::torlaRia.Properties.Resources.B_click1;
            this.rbtnCustomName.img_on = global::torlaRia.Properties.Resources.B_on1;
            this.rbtnCustomName.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.rbtnCustomName.InfoComment = "";
            this.rbtnCustomName.InfoImage = "";
            this.rbtnCustomName.InfoTitle = "";
            this.rbtnCustomName.Name = "rbtnCustomName";
            this.rbtnCustomName.UseVisualStyleBackColor = true;
            this.rbtnCustomName.Click += new System.EventHandler(this.rbtnCustomName_Click);
            // 
            // dpcInstrument2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "dpcInstrument2";
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.tbcAsLeft.ResumeLayout(false);
            this.tpAsLeft.ResumeLayout(false);
            this.tbcAsFound.ResumeLayout(false);
            this.tpAsFound.ResumeLayout(false);
            this.tabPanelTask.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPanelSnapshot.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.lblVersion.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Parent of the two ribbon controls that SetBase recolours; SetBase looks only at its
        /// direct children.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Switches pages with the selected tab of tabInstrument; SetBase walks its pages, panels
        /// and ribbon buttons.
        /// </summary>
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage3;
        private RibbonStyle.TabStripPage tabStripPage2;
        private RibbonStyle.TabStripPage tabStripPage1;
        /// <summary>
        /// Ribbon tab strip holding the Task and Snapshot tabs; tab1_Click compares its SelectedTab
        /// with tabTask.
        /// </summary>
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabTask;
        /// <summary>
        /// Disabled during a task refresh so the snapshot page cannot be opened mid-read.
        /// </summary>
        private RibbonStyle.Tab tabSnapshot;
        /// <summary>
        /// Holds the task buttons and rbtnCustomName; disabled during a task refresh.
        /// </summary>
        private RibbonStyle.TabPanel tabPanelTask;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        /// <summary>
        /// TabPanel on page 3 holding btnUpgradeStop and btnUpgradeGo.
        /// </summary>
        private RibbonStyle.TabPanel lblVersion;
        /// <summary>
        /// Holds the snapshot buttons; disabled during a snapshot refresh.
        /// </summary>
        private RibbonStyle.TabPanel tabPanelSnapshot;
        private RibbonStyle.RibbonButton btnTaskRefresh;
        private RibbonStyle.RibbonButton btnTaskDelete;
        private RibbonStyle.RibbonButton btnTaskDeleteALL;
        private RibbonStyle.RibbonButton btnSnapshotRefresh;
        private RibbonStyle.RibbonButton btnUpgradeGo;
        private RibbonStyle.RibbonButton btnTaskExport;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Status text set at the start and end of Export All.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel lblFirmwareFile;
        private RibbonStyle.RibbonButton btnUpgradeStop;
        private System.Windows.Forms.TextBox txtUpgradingLog;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblFirmwareCreateTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblFirmwareSize;
        private System.Windows.Forms.Label label8;
        private RibbonStyle.RibbonButton btnSnapshotExport;
        private RibbonStyle.RibbonButton btnSnapshotDeleteALL;
        private RibbonStyle.RibbonButton btnSnapshotDelete;
        /// <summary>
        /// Snapshot rows, one per device snapshot in index order, across nine columns; the first is
        /// locked in width and left out of exports.
        /// </summary>
        private System.Windows.Forms.ListView lstSnapshot;
        /// <summary>
        /// Blank leading snapshot column, held at a fixed width by lstSnapshot_ColumnWidthChanging.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader colIndex;
        private System.Windows.Forms.ColumnHeader colSnapName;
        private System.Windows.Forms.ColumnHeader colDatetime;
        private System.Windows.Forms.ColumnHeader colLoopPower;
        private System.Windows.Forms.ColumnHeader colMeasurement;
        private System.Windows.Forms.ColumnHeader colMeasureValue;
        private System.Windows.Forms.ColumnHeader colSourcing;
        private System.Windows.Forms.ColumnHeader colSourceValue;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Task rows. Tag holds the TaskCPPI_DPC2 read at refresh and Name the device index; column
        /// 1 is the display number, and column 3 is the date Export writes as 'Cal. Date'.
        /// </summary>
        private System.Windows.Forms.ListView lstTask;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// Shows the transfer function only for transmitter tasks and dashes otherwise.
        /// </summary>
        private System.Windows.Forms.Label lblTransferFunction;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Shows temperature and humidity in the form 'T℃, H%RH'.
        /// </summary>
        private System.Windows.Forms.Label lblTaskEnvironment;
        /// <summary>
        /// Tolerance as a percent, or in the input unit for switch tasks.
        /// </summary>
        private System.Windows.Forms.Label lblTolerance;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblTaskOutput;
        private System.Windows.Forms.Label lblTaskOperator;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblTaskInput;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lblTaskCustomer;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lblTaskName;
        private System.Windows.Forms.Label lblTaskIdentity;
        /// <summary>
        /// Title label whose text LoadTask changes per category; exported in the first AsReport
        /// row.
        /// </summary>
        private System.Windows.Forms.Label lblAsFoundMaxErrorTitle;
        private System.Windows.Forms.Label lblAsFoundMaxHysteresisTitle;
        private System.Windows.Forms.Label lblAsFoundZeroErrorTitle;
        private System.Windows.Forms.Label lblAsFoundSpanErrorTitle;
        private System.Windows.Forms.GroupBox groupBox7;
        /// <summary>
        /// Value label written per category by LoadTask; exported in the second AsReport row.
        /// </summary>
        private System.Windows.Forms.Label lblAsFoundMaxError;
        private System.Windows.Forms.Label lblAsFoundMaxHysteresis;
        private System.Windows.Forms.Label lblAsFoundZeroError;
        private System.Windows.Forms.Label lblAsFoundSpanError;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblTaskCategory;
        /// <summary>
        /// As Found readings. LoadTask sets its headers and rows, and Export copies them from
        /// column 1 onward.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskDataAsFound;
        private System.Windows.Forms.ColumnHeader colAsFoundNo;
        private System.Windows.Forms.ColumnHeader colAsFoundStandard;
        private System.Windows.Forms.ColumnHeader colAsFoundIndicator;
        private System.Windows.Forms.ColumnHeader colAsFoundError;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblAsLeftMaxErrorTitle;
        private System.Windows.Forms.Label lblAsLeftMaxHysteresisTitle;
        private System.Windows.Forms.Label lblAsLeftMaxHysteresis;
        private System.Windows.Forms.Label lblAsLeftMaxError;
        private System.Windows.Forms.Label lblAsLeftZeroErrorTitle;
        private System.Windows.Forms.Label lblAsLeftSpanErrorTitle;
        private System.Windows.Forms.Label lblAsLeftSpanError;
        private System.Windows.Forms.Label lblAsLeftZeroError;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabControl tbcAsFound;
        private System.Windows.Forms.TabPage tpAsFound;
        private System.Windows.Forms.TabControl tbcAsLeft;
        private System.Windows.Forms.TabPage tpAsLeft;
        /// <summary>
        /// As Left readings, built and exported the same way as lstTaskDataAsFound.
        /// </summary>
        private System.Windows.Forms.ListView lstTaskDataAsLeft;
        private System.Windows.Forms.ColumnHeader colAsLeftNO;
        private System.Windows.Forms.ColumnHeader colAsLeftStandard;
        private System.Windows.Forms.ColumnHeader colAsLeftIndicator;
        private System.Windows.Forms.ColumnHeader colAsLeftError;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        /// <summary>
        /// Enabled and disabled with the other task buttons by row selection; Delete All does not
        /// disable it.
        /// </summary>
        private RibbonStyle.RibbonButton btnTaskExportAll;
        /// <summary>
        /// Opens the Rename dialog that changes and saves the display name.
        /// </summary>
        private RibbonStyle.RibbonButton rbtnCustomName;
    }
}
