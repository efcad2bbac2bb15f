/*
 * Lists the DAQ records and space temperature field test results stored on the instrument through
 * iLANTAFEN, saves one DAQ record to a CSV file, and deletes selected DAQ records. Refresh fills
 * both lists inside a single try block, logs any exception, and closes the device in finally. Save
 * and delete call the device directly, report the boolean outcome in a message box, and then close
 * the device or refresh. Closing the form also closes the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Data.LANTAFEN;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// LANTAFEN (ConST685 / ADT286) 控制台：设备上的DAQ记录（保存到文件、删除）和空间温场测试结果，经 iLANTAFEN 读取。
    /// </summary>
    public partial class lantafenInstrument : Form
    {
        /// <summary>
        /// Null when the instrument passed in does not implement iLANTAFEN, because the constructor
        /// uses an `as` cast.
        /// </summary>
        iLANTAFEN lantafen = null;

        public lantafenInstrument(iInstrument inst)
        {
            InitializeComponent();
            lantafen = inst as iLANTAFEN;
            String sideFix = iProfile.GetValue("GaugeName", inst.SerialNumber, GlobalParameters.ProfileFilePath);
            this.Text = String.Format("{0} ({1})", inst.Model, String.IsNullOrEmpty(sideFix) ? inst.SerialNumber : sideFix);
        }

        private void lantafenInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            lantafen.Close();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            lstDAQ.Items.Clear();
            lstResults.Items.Clear();
            this.Cursor = Cursors.WaitCursor;
            toolStripStatusLabel1.Text = iResource.GetString("Refreshing");
            try
            {
                // Both lists share one try block, so a failure while listing DAQ items also skips
                // the field test results.
                foreach (FileResultItem item in lantafen.GetAllDAQItems())
                {
                    // The FileResultItem is kept in Tag, and save and delete read it from there.
                    lstDAQ.Items.Add(new ListViewItem(new string[] { item.Name, item.Operator, item.Length.ToString(), item.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss") }) { Tag = item });
                }
                foreach (FileResultItem item in lantafen.GetFileResultItems(ApplicationTypes.SpaceTemperatureFieldTest))
                {
                    lstResults.Items.Add(new ListViewItem(new string[] { item.Name, item.Operator, item.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss") }) { Tag = item });
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Runs after success or failure, so the device is closed and the status and cursor
                // are restored either way.
                lantafen.Close();
                toolStripStatusLabel1.Text = iResource.GetString("Ready");
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 选中的DAQ记录保存为文件（文件已存在时先删除，因为记录按块追加写入）
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only the first selected DAQ record is saved, even though the list allows multiple
            // selection.
            if (lstDAQ.SelectedItems.Count == 0)
                return;
            FileResultItem item = (FileResultItem)lstDAQ.SelectedItems[0].Tag;
            // The suggested file name is the record name plus ".csv".
            SaveFileDialog dialog = new SaveFileDialog() { FileName = item.Name + ".csv", Filter = "CSV (*.csv)|*.csv" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                if (System.IO.File.Exists(dialog.FileName))
                    System.IO.File.Delete(dialog.FileName);
                // The boolean result picks the success or failure message shown below, and the
                // device is closed before that message appears.
                bool saved = lantafen.SaveDAQFile(item, dialog.FileName);
                lantafen.Close();
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(iResource.GetString(saved ? "ExportAll_Successfully" : "ExportAll_Failed"), iResource.GetString("Message_Info"));
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Gathers the FileFullName of every selected record, since lstDAQ allows multiple
            // selection.
            List<string> files = lstDAQ.SelectedItems.Cast<ListViewItem>().Select(item => ((FileResultItem)item.Tag).FileFullName).ToList();
            if (files.Count > 0 && MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool deleted = lantafen.DeleteDQARecord(files);
                MessageBox.Show(iResource.GetString(deleted ? "LogData_Delete_Succeed" : "LogData_Delete_Failed"), iResource.GetString("Message_Info"));
                // Reloads both lists, whether the delete succeeded or not.
                btnRefresh_Click(sender, e);
            }
        }
    }
}
