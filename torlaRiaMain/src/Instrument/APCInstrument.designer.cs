using torlaRia.Main.Resource;
using System;
using System.IO;
using System.Windows.Forms;

namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument : Form
    {
        private void btnSnapshotDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGQueryDeleteAllSnapshots"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
            {
                iAPC apc = instrument as iAPC;
                if (apc.DeleteAllSnapshots())
                {
                    lstSnapshot.Items.Clear();
                    btnSnapshotDelete.Enabled = btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = false;
                }
                else
                {
                    MessageBox.Show(iResource.GetString("MSGDeleteSnapshotFailed"),
                        string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnSnapshotExport_Click(object sender, EventArgs e)
        {
            var save = new SaveFileDialog();
            string dir = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(dir))
            {
                save.InitialDirectory = dir;
            }
            save.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            if (save.ShowDialog() == DialogResult.OK)
            {
                if (Path.GetExtension(save.FileName).Equals(".pdf"))
                {
                    if (!torlaRia.Main.Base.OfficeHelper.CheckOfficeComponents(true, true))
                        return;
                }
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                string path = string.Format(@"{0}\{1}\Templates\{2}\Snapshot.xls", Application.StartupPath, culture, instrument.GetType().Name);
                NPOI.SS.UserModel.IWorkbook wb = null;
                System.Data.DataTable table = GetDataTable(lstSnapshot);
                wb = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(wb, path, "SnapshotData", table);
                torlaRia.Excel.ADOExcelCreater.FormulaEvaluator(wb);
                torlaRia.Excel.ADOExcelCreater.WriteToExcelOrPDF(wb, save.FileName);
                try
                {
                    System.Diagnostics.Process.Start(save.FileName);
                }
                catch
                { }
            }
        }

        private System.Data.DataTable GetDataTable(ListView list)
        {
            var table = new System.Data.DataTable();
            for (int i = 1; i < list.Columns.Count; i++)
            {
                table.Columns.Add(list.Columns[i].Name, typeof(string));
            }
            for (int i = 0; i < list.Items.Count; i++)
            {
                var row = table.NewRow();
                for (int j = 1; j < list.Columns.Count; j++)
                {
                    row[j - 1] = list.Items[i].SubItems[j].Text;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private void lstSnapshot_Resize(object sender, EventArgs e)
        {
            var listview = (ListView)sender;
            int fixedcount = 5;
            int width = listview.Width;
            for (int i = 0; i < fixedcount; i++)
            {
                width -= listview.Columns[i].Width;
            }
            int column8width = width / (listview.Columns.Count - fixedcount);
            for (int i = 0; i < (listview.Columns.Count - fixedcount); i++)
            {
                listview.Columns[i + fixedcount].Width = column8width - 1;
            }
        }

        private void lstTask_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex >= 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }

        private void lstTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                int index = tabControl1.SelectedIndex;
                if (index != 0)
                {
                    tabControl1.SelectedIndex = 0;
                }
                else
                {
                    Selbera.Comm.Data.APC.BPTask task = (Selbera.Comm.Data.APC.BPTask)lstTask.SelectedItems[0].Tag;
                    try
                    {
                        LoadTaskAsFound(task);
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Exception(ex);
                    }
                }
                tabControl1.Refresh();
            }
        }
    }
}
