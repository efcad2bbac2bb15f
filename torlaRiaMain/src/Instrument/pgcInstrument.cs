/*
 * Shows an instrument's logging file slots, the records of the selected file, and lets the user
 * delete one file, delete all, or export to CSV. Load runs the refresh handler, which fills the
 * file list and stores each file object in its row's Tag. Selecting a row fills the record list
 * from that Tag. Export writes the record list's rows, so it saves exactly what is displayed for
 * the selected file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Instrument.iPGCLogging;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// PGC 控制台: the logging files of a CONST273 (read, view, delete, delete all, export).
    /// </summary>
    public partial class pgcInstrument : Form
    {
        private readonly iPGC instrument;

        public pgcInstrument(iInstrument inst)
        {
            InitializeComponent();
            // The form relies on inst implementing iPGC, because the `as` cast yields null
            // otherwise.
            instrument = inst as iPGC;
            // The custom name is looked up in the profile by serial number. With no name, a model
            // "M" and serial "123" give the title "M (123)".
            string name = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            Text = string.Format("{0} ({1})", inst.Model, string.IsNullOrEmpty(name) ? inst.SerialNumber : name);
        }

        private void pgcInstrument_Load(object sender, EventArgs e)
        {
            // Reusing the refresh handler fills both lists when the form opens.
            btnRefresh_Click(sender, e);
        }

        /// <summary>
        /// Reads every file slot; empty slots are not listed.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            tsslPrompt.Text = iResource.GetString("Refreshing");
            // Both lists are cleared first so records of a previously selected file never remain
            // beside a new file list.
            lstFiles.Items.Clear();
            lstData.Items.Clear();
            try
            {
                for (int i = 0; i < instrument.GetLoggingFileCount(); i++)
                {
                    iPGCFile file = instrument.GetLoggingFile(i);
                    // A slot is skipped only when it has no records and no name, so a named empty
                    // file is still listed.
                    if (file.Count == 0 && string.IsNullOrEmpty(file.Name))
                        continue;
                    // The first column is the 1-based slot number, not the row position. With
                    // slots 0 and 2 in use the rows read "1" and "3", and delete depends on this.
                    ListViewItem item = new ListViewItem(new string[] { (i + 1).ToString(), file.Name, file.Scale, file.Count.ToString() });
                    // Keeping the file object here lets SelectedFile and the record list use it
                    // without reading the instrument again.
                    item.Tag = file;
                    // Stripes follow the row count rather than the slot index, so they keep
                    // alternating across skipped slots.
                    item.BackColor = (lstFiles.Items.Count % 2) == 0 ? Color.White : Color.LightCyan;
                    lstFiles.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // A read failure stops the loop and is only logged, so the rows already added stay
                // listed.
                LogWrapper.Exception(ex);
            }
            if (lstFiles.Items.Count > 0)
                lstFiles.Items[0].Selected = true;
            tsslPrompt.Text = iResource.GetString("Ready");
            Cursor = Cursors.Default;
        }

        private iPGCFile SelectedFile
        {
            // Returns null when nothing is selected or the Tag is not an iPGCFile.
            get { return lstFiles.SelectedItems.Count > 0 ? lstFiles.SelectedItems[0].Tag as iPGCFile : null; }
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstData.Items.Clear();
            iPGCFile file = SelectedFile;
            if (file == null)
                return;
            foreach (iPGCData data in file.Items)
            {
                // The PV unit name comes from PRESUnit.Items at the record's index, while the SV
                // unit is printed as stored.
                lstData.Items.Add(new ListViewItem(new string[] {
                    (lstData.Items.Count + 1).ToString(),
                    data.DataTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    string.Format("{0} {1}", data.PV, PRESUnit.Items[data.PRESUnitIndex].Name),
                    data.SVType.ToString(),
                    string.Format("{0} {1}", data.SV, data.SVUnit) }));
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstFiles.SelectedItems.Count == 0)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToDelete"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show(iResource.GetString("MSGDeleteLogger"), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            ListViewItem item = lstFiles.SelectedItems[0];
            // The first column holds the 1-based slot number.
            if (instrument.DeleteLoggingFile(int.Parse(item.Text) - 1))
            {
                // Only on success is the row removed; the other rows keep their slot numbers and
                // colours.
                lstFiles.Items.Remove(item);
                lstData.Items.Clear();
                MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), iResource.GetString("Message_Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // One format call clears every slot on the instrument, so no per-slot delete is done.
            if (instrument.FormatLoggingFile())
            {
                lstFiles.Items.Clear();
                lstData.Items.Clear();
                MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Writes the selected file's records as comma-separated text.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            iPGCFile file = SelectedFile;
            if (file == null)
            {
                MessageBox.Show(iResource.GetString("PleaseSelectTheDataToExport"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "CSV (*.csv)|*.csv";
            // The suggested name joins serial and file name, e.g. "123_A".
            dialog.FileName = string.Format("{0}_{1}", instrument.SerialNumber, file.Name);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                StringBuilder text = new StringBuilder();
                // The first line holds model, serial, file name and scale, followed by one line
                // per displayed record.
                text.AppendLine(string.Join(",", instrument.Model, instrument.SerialNumber, file.Name, file.Scale));
                foreach (ListViewItem row in lstData.Items)
                {
                    string[] cells = new string[row.SubItems.Count];
                    for (int i = 0; i < cells.Length; i++)
                        cells[i] = row.SubItems[i].Text;
                    text.AppendLine(string.Join(",", cells));
                }
                // Encoding.UTF8 makes WriteAllText put a byte order mark at the start of the file.
                File.WriteAllText(dialog.FileName, text.ToString(), Encoding.UTF8);
                MessageBox.Show(iResource.GetString("ExportAll_Successfully"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // Any failure while building or writing the file is logged, and the user only sees
                // a warning.
                MessageBox.Show(iResource.GetString("ExportFailed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
