/*
 * Shows one APC2 instrument's stored tasks and snapshots, loads a chosen task into the control for
 * its type, and deletes or exports either kind. The constructor builds one control per task type,
 * docked and hidden in the task panel. ShowUnit makes at most one of them visible and unloads the
 * rest, and ShownUnit finds the visible one, so the Visible flag is the only record of which task
 * is on screen. Each task row's tag holds (type index, task index); GetTaskCount and GetTaskHeader
 * take that type index as is, while GetTask and DeleteTask get it plus one. Load fills both lists.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main;
using torlaRia.Main.Instrument;
using torlaRia.Main.Instrument.ApcInstrumentation;
using torlaRia.Main.Resource;

namespace SystemEx.Protocols.Cppi
{
    /// <summary>
    /// APC2 (serial) 控制台: the tasks of iAPC2 shown by their task control (ucGuage, ucIndicator,
    /// ucTransmitter, ucSwitch, ucIPConverter) with delete, delete all and export, and the snapshots with
    /// delete, delete all and export.
    /// </summary>
    public partial class apcInstrument2 : Form
    {
        /// <summary>
        /// Task types in the device's order (type index 0-4), each with its control.
        /// </summary>
        private static readonly string[] TaskTypes = { "Gauges", "DigitalGauges", "Transmitters", "Switches", "IPConverters" };

        private readonly iAPC2 instrument;
        /// <summary>
        /// Indexed like TaskTypes, so units[type] is the control for a task of that type.
        /// </summary>
        private readonly ICalibratedUnit[] units;

        public apcInstrument2(iInstrument inst)
        {
            InitializeComponent();
            instrument = inst as iAPC2;
            // The order must match TaskTypes (Gauges to ucGuage, DigitalGauges to ucIndicator,
            // Transmitters, Switches, IPConverters); otherwise a task would load into another
            // type's control.
            units = new ICalibratedUnit[] { new ucGuage(), new ucIndicator(), new ucTransmitter(), new ucSwitch(), new ucIPConverter() };
            foreach (ICalibratedUnit unit in units)
            {
                // Each unit must also be a Control, or this cast throws.
                Control control = (Control)unit;
                control.Dock = DockStyle.Fill;
                // Starting hidden keeps ShownUnit null until a task is picked.
                control.Visible = false;
                pnlTask.Controls.Add(control);
            }
            // A profile name stored for this serial number under GaugeName titles the window; if
            // it is null or empty, the serial number is used instead.
            string name = torlaRia.Main.Instrument.iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            Text = string.Format("{0} ({1})", inst.Model, string.IsNullOrEmpty(name) ? inst.SerialNumber : name);
        }

        private void apcInstrument2_Load(object sender, EventArgs e)
        {
            btnTaskRefresh_Click(sender, e);
            btnSnapshotRefresh_Click(sender, e);
        }

        #region Task
        /// <summary>
        /// Lists the task headers of every type; the tag keeps (type index, task index).
        /// </summary>
        private void btnTaskRefresh_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            lstTask.Items.Clear();
            lstTask.Groups.Clear();
            // Hides and unloads every task control, since the rows they came from are about to be
            // replaced.
            ShowUnit(null, null);
            for (int type = 0; type < TaskTypes.Length; type++)
            {
                // The group key is the type name; its heading is the resource text, or the name
                // itself when the resource returns null.
                ListViewGroup group = lstTask.Groups.Add(TaskTypes[type], iResource.GetString(TaskTypes[type]) ?? TaskTypes[type]);
                int count = instrument.GetTaskCount(type);
                for (int i = 0; i < count; i++)
                {
                    TaskHeader header;
                    // A failed header read ends this type at the rows read so far; the loop then
                    // goes on to the next type.
                    if (!instrument.GetTaskHeader(type, i, out header))
                        break;
                    // Columns: 1-based position, task name, status.
                    ListViewItem item = new ListViewItem(new string[] { (i + 1).ToString(), header.TaskName, header.Status.ToString() }, group);
                    item.Tag = new int[] { type, i };
                    lstTask.Items.Add(item);
                }
            }
            Cursor = Cursors.Default;
        }

        private ICalibratedUnit ShownUnit
        {
            get
            {
                // Returns the first visible control; ShowUnit leaves at most one visible.
                foreach (ICalibratedUnit unit in units)
                    if (((Control)unit).Visible)
                        return unit;
                return null;
            }
        }

        private void ShowUnit(ICalibratedUnit shown, Task2 task)
        {
            foreach (ICalibratedUnit unit in units)
            {
                ((Control)unit).Visible = unit == shown;
                if (unit != shown)
                    unit.UnLoadTask();
            }
            // Passing null leaves all controls hidden and empty.
            if (shown != null)
                shown.LoadTask(task);
        }

        /// <summary>
        /// Reads the selected task in full (the task command takes the type 1-based) and shows it.
        /// </summary>
        private void lstTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared; returning here leaves the
            // current control as it is.
            if (lstTask.SelectedItems.Count == 0)
                return;
            int[] at = (int[])lstTask.SelectedItems[0].Tag;
            Task2 task;
            Cursor = Cursors.WaitCursor;
            // Example: a Switches row has tag {3, 0}, so GetTask gets type 4 and task 0, and
            // units[3], the ucSwitch, shows it. If the read fails, every control is hidden.
            if (instrument.GetTask(at[0] + 1, at[1], out task))
                ShowUnit(units[at[0]], task);
            else
                ShowUnit(null, null);
            Cursor = Cursors.Default;
        }

        private void btnTaskDelete_Click(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count == 0)
                return;
            if (MessageBox.Show(iResource.GetString("MSGDeleteLogger"), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            int[] at = (int[])lstTask.SelectedItems[0].Tag;
            // Uses the same plus-one type as GetTask. On success, the refresh rebuilds the list
            // and also hides the shown control.
            if (instrument.DeleteTask(at[0] + 1, at[1]))
                btnTaskRefresh_Click(sender, e);
            else
                MessageBox.Show(iResource.GetString("MSGTaskDeleteFailed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnTaskDeleteAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllTask"), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // After success, a full refresh rebuilds the now-emptied list.
            if (instrument.DeleteAllTasks())
                btnTaskRefresh_Click(sender, e);
            else
                MessageBox.Show(iResource.GetString("MSGTaskDeleteFailed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The shown task control exports the task into its template.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            ICalibratedUnit unit = ShownUnit;
            if (unit == null)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToExport"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel (*.xls)|*.xls";
            // The default name is the serial number, an underscore, and the task name from the
            // selected row's second column.
            dialog.FileName = string.Format("{0}_{1}", instrument.SerialNumber, lstTask.SelectedItems[0].SubItems[1].Text);
            if (dialog.ShowDialog(this) == DialogResult.OK)
                unit.Export(instrument, dialog.FileName, false);
        }
        #endregion

        #region Snapshot
        private void btnSnapshotRefresh_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            lstSnapshot.Items.Clear();
            int count;
            // If the count cannot be read, the list stays empty.
            if (instrument.GetSnapshotCount(out count))
            {
                for (int i = 0; i < count; i++)
                {
                    Snapshot2 snap;
                    // Stops at the first snapshot that fails to read; only earlier rows stay
                    // listed.
                    if (!instrument.GetSnapshot(i, out snap))
                        break;
                    // Columns: 1-based position, name, time in a fixed year-to-second format,
                    // measured quantity, its value and unit, source, and its value and unit.
                    ListViewItem item = new ListViewItem(new string[] { (i + 1).ToString(), snap.Name, snap.Time.ToString("yyyy-MM-dd HH:mm:ss"),
                        snap.Measure, string.Format("{0} {1}", snap.MeasureValue, snap.MeasureUnit),
                        snap.Source, string.Format("{0} {1}", snap.SourceValue, snap.SourceUnit) });
                    // Rows alternate colours, with even positions white.
                    item.BackColor = (i % 2) == 0 ? Color.White : Color.LightCyan;
                    lstSnapshot.Items.Add(item);
                }
            }
            Cursor = Cursors.Default;
        }

        private void btnSnapshotDelete_Click(object sender, EventArgs e)
        {
            if (lstSnapshot.SelectedItems.Count == 0)
                return;
            // The row position doubles as the device's snapshot index. This holds because the
            // refresh lists snapshots from index 0 in device order and stops at the first gap.
            // Unlike delete all, this asks for no confirmation.
            if (instrument.DeleteSnapshot(lstSnapshot.SelectedIndices[0]))
                btnSnapshotRefresh_Click(sender, e);
            else
                MessageBox.Show(iResource.GetString("MSGDeleteSnapshotFailed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnSnapshotDeleteAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllSnapshots"), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // On success the list is cleared directly, without reading the device again.
            if (instrument.DeleteAllSnapshots())
                lstSnapshot.Items.Clear();
            else
                MessageBox.Show(iResource.GetString("MSGDeleteAllSnapshotFailed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Writes the listed snapshots as comma-separated text.
        /// </summary>
        private void btnSnapshotExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "CSV (*.csv)|*.csv";
            dialog.FileName = string.Format("{0}_Snapshot", instrument.SerialNumber);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            // Writes the rows as listed, one line each, with no header row. Cells are joined with
            // plain commas and no quoting.
            StringBuilder text = new StringBuilder();
            foreach (ListViewItem row in lstSnapshot.Items)
            {
                string[] cells = new string[row.SubItems.Count];
                for (int i = 0; i < cells.Length; i++)
                    cells[i] = row.SubItems[i].Text;
                text.AppendLine(string.Join(",", cells));
            }
            try
            {
                // Encoding.UTF8 makes File.WriteAllText begin the file with a byte-order mark.
                File.WriteAllText(dialog.FileName, text.ToString(), Encoding.UTF8);
            }
            catch (Exception ex)
            {
                // The failure is logged and reported to the user, not rethrown.
                LogWrapper.Exception(ex);
                MessageBox.Show(iResource.GetString("ExportFailed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
