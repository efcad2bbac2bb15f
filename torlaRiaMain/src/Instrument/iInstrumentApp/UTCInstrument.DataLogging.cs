/*
 * Runs the data-logger tab of the instrument form. The refresh button reads the logging records
 * from the device into a header list. Picking a record starts a worker thread that downloads the
 * record's CSV and PNG into a per-record temp folder, or reuses them if they are already there.
 * GiveValue then shows them, and the export button writes them through a template to xls or pdf.
 * Each header item keeps its TemControlDataLoggingInfo in Tag and its guid in subitem 7, which the
 * delete handlers use. Each handler casts instrument to iUTC and closes it when done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Aspose = Aspose.Cells;
using System.Globalization;


using Selbera.Comm.Common;
using Selbera.Comm.Devices.Common;
using Selbera.HID;
using Selbera.Comm.Devices.ATC;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Devices.ATCU.Task;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.ATCU.Task.FuncParams;
using Selbera.Comm.Devices.ATCU.Data;

using torlaRia.Main.Instrument.iUSBDevice;

using torlaRia.Excel;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class UTCInstrument : Form
    {
        /// <summary>
        /// Maps a switch category to its localized label. Any value other than NPN, PNP or the
        /// plain dry switch falls through to the wet label.
        /// </summary>
        private string GetSwitchCatgoryStr(SwitchCategory switchCategory)
        {
            
            switch (switchCategory)
            {
                case SwitchCategory.Switch_NPN:
                    return GetLangResourcesShowStr("Switch_NPN");
                case SwitchCategory.Switch_PNP:
                    return GetLangResourcesShowStr("Switch_PNP");
                case SwitchCategory.Switch:
                    return GetLangResourcesShowStr("Switch_Dry");
                default:
                    //Wet method
                    return GetLangResourcesShowStr("Switch_Wet");
            }
        }

        private void tab1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Closes the device, aborts the refresh thread and waits 500 ms for it to wind down, then
        /// disposes the form. Exceptions from the abort and the dispose are swallowed so that
        /// closing goes on.
        /// </summary>
        private void atcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            iUTC dev=this.instrument as iUTC;

            dev.Close();
            try
            {
                if (thdRefresh != null)
                {
                    thdRefresh.Abort();

                    System.Threading.Thread.Sleep(500);
                    thdRefresh = null;
                }
            }
            catch
            {

            }
            try
            {
                this.Dispose();
            }
            catch
            {

            }
        }
        
        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDataLoggerRefresh_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.lstDataLoggerHeader.Items.Clear();
            this.lstDataLoggerResult.Items.Clear();

            iUTC dev=this.instrument as iUTC;
            bool bLoadingOver=true;
            // A false bLoadingOver only adds the message below. Whatever list came back is still
            // shown.
            List<TemControlDataLoggingInfo> logginginfoList= T01DataLoggingCore.GetItemInfoList((Selbera.Comm.Devices.ATCUBase)dev.DeviceInstance,out bLoadingOver);
            if (!bLoadingOver)
            {
                MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGRefreshLoggerError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (logginginfoList != null && logginginfoList.Count > 0)
            {
                 

                int i = 0;
                foreach (TemControlDataLoggingInfo logginginfo in logginginfoList)
                {
                    // Subitem order is 1-based sequence, name, start time, operator, note, data
                    // path, image path and guid. The delete handlers read the guid at index 7 and
                    // turn the sequence text at index 0 back into a list index, so both positions
                    // must stay as they are.
                    ListViewItem li = new ListViewItem(new string[] { (i + 1).ToString(), logginginfo.Name, logginginfo.StartTime.ToString(), logginginfo.Operator, logginginfo.Note, logginginfo.DataFilePath, logginginfo.DataImagePath, logginginfo.Guid }, lstDataLoggerHeader.Groups[string.Format("#{0}", i)]);
                    li.Tag = logginginfo;
                    this.lstDataLoggerHeader.Items.Add(li);
                    i++;
                }
                // Delete-all is enabled only once at least one record is listed.
                if (this.lstDataLoggerHeader.Items.Count > 0)
                {
                    this.btnDataLoggerDeleteALL.Enabled = true;
                }
            }
            dev.Close();
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Only runs when something is selected, since clearing the selection also raises this
        /// event. It locks the list, buttons and tab, shows the spinners and loads the record on a
        /// thread. The thread gets the current UI culture so that resource strings fetched on it
        /// match the form's language.
        /// </summary>
        private void lstDataLoggerHeader_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstDataLoggerHeader.SelectedIndices.Count > 0)
            {
                toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("MSGLoggerReading");
                this.Cursor = Cursors.WaitCursor;
                this.loadingCircle2.Visible = true;
                this.loadingCircle2.Active = true;
                this.loadingCircle3.Visible = true;
                this.loadingCircle3.Active = true;
                btnDataLoggerDelete.Enabled = false;
                btnDataLoggerExport.Enabled = false;
                this.tabPanelDataLogger.Enabled = false;
                lstDataLoggerHeader.Enabled = false;
                lstDataLoggerResult.Items.Clear();
                thdSelected = new Thread(new ParameterizedThreadStart(DataloggerLoading));
                thdSelected.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                thdSelected.Name = "DLSelected";
                thdSelected.Start(this);

            }
        }
        /// <summary>
        /// Runs on the DLSelected worker thread. Every read or write of a control goes through
        /// InvokeIfOpen, and the record and temp folder are handed back through the captured
        /// locals.
        /// </summary>
        private void DataloggerLoading(object sender)
        {
            iUTC dev = this.instrument as iUTC;
            TemControlDataLoggingInfo logginginfo = null;
            string strTempDir = null;
            this.InvokeIfOpen((MethodInvoker)delegate
            {
                btnDataLoggerDelete.Enabled = true;
                btnDataLoggerExport.Enabled = true;
                logginginfo = this.lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo;
                lblreName.Text = (this.lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Name;
                lblreStartTime.Text = (this.lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).StartTime.ToString();
                lblreOperator.Text = (this.lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Operator;
                lblreNotes.Text = (this.lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Note;

                // Each record gets its own folder under TemporaryDir, named from its guid with
                // every character that is not an ASCII letter or digit removed. For example, a
                // guid of "ab-12_C" gives the folder "ab12C".
                strTempDir = T01DataLoggingCore.TemporaryDir + "\\" + GetNumberAlpha((this.lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Guid);
            });
            if (logginginfo == null)
                return;
            // Both file names are the record name plus the start time as 18 digits: a four-digit
            // year followed by two digits each for month, day, hour, minute and second, then four
            // fractional-second digits. The CSV and the PNG differ only in extension, which is how
            // the cache check below pairs them.
            string strcsvFilePath = strTempDir + "\\" + logginginfo.Name + "_" + logginginfo.StartTime.ToString("yyyyMMddHHmmssffff") + ".csv";
            string strImageFilePath = strTempDir + "\\" + logginginfo.Name + "_" + logginginfo.StartTime.ToString("yyyyMMddHHmmssffff") + ".png";
            // An existing directory holding both files is taken as a download that already
            // happened, and the cached CSV and PNG are shown without asking the device again.
            if (System.IO.Directory.Exists(strTempDir) && System.IO.File.Exists(strcsvFilePath) && System.IO.File.Exists(strImageFilePath))
            {
                this.InvokeIfOpen((MethodInvoker)delegate { GiveValue(strcsvFilePath, strImageFilePath); });
            }
            else
            {
                //下载文件
                if (!System.IO.Directory.Exists(strTempDir))
                {
                    //创建临时目录
                    System.IO.Directory.CreateDirectory(strTempDir);
                }
                // The image is fetched first. Because of &&, the data is only requested if the
                // image was saved. If either step fails, the delete and export buttons enabled at
                // the start are turned off again.
                if (T01DataLoggingCore.FindAndSaveImage((Selbera.Comm.Devices.ATCUBase)dev.DeviceInstance,logginginfo, strImageFilePath) && T01DataLoggingCore.FindAndSaveData((Selbera.Comm.Devices.ATCUBase)dev.DeviceInstance,logginginfo, strcsvFilePath))
                {
                    this.InvokeIfOpen((MethodInvoker)delegate { GiveValue(strcsvFilePath, strImageFilePath); });
                }
                else
                {
                    this.InvokeIfOpen((MethodInvoker)delegate
                    {
                        btnDataLoggerDelete.Enabled = false;
                        btnDataLoggerExport.Enabled = false;
                    });
                }
            }
            
            // Unlocks the UI and stops the spinners on both the cached and the download paths.
            this.InvokeIfOpen((MethodInvoker)delegate
            {
                loadingCircle2.Active = false;
                loadingCircle2.Visible = false;
                loadingCircle3.Active = false;
                loadingCircle3.Visible = false;
                this.Cursor = Cursors.Default;
                this.tabPanelDataLogger.Enabled = true;
                lstDataLoggerHeader.Enabled = true;
                toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
            });
            dev.Close();
        }

        /// <summary>
        /// Rebuilds the result list from a tab-separated file. It sets up the columns from the
        /// header row, loads the rows and shows the image.
        /// </summary>
        private void GiveValue(string dataFilePath, string imageFilePath)
        {
            
            // Fixed widths by column position: 35 for the inserted "NO." column, 200 for the next
            // one and 100 for the rest.
            List<int> LvListWidth = new List<int>() { 35, 200, 100, 100, 100, 100, 100, 100, 100, 100 };

            this.lstDataLoggerResult.Columns.Clear();
            List<string> keyList = ReadCSVColumnNames(dataFilePath, '\t');
            for (int i = 0; i < keyList.Count; i++)
            {
                this.lstDataLoggerResult.Columns.Add(keyList[i], LvListWidth[i], HorizontalAlignment.Left);
            }
            // Row 0 is the header and is skipped. With a start index of 2, file row 1 is numbered
            // 1+1-2=0, below 1, so it shows "--". File row 2 becomes 1, row 3 becomes 2, and so
            // on.
            ReadCSVToListView(dataFilePath, '\t', this.lstDataLoggerResult, new List<int>() { 0 }, 2);
            // The image is copied into a new Bitmap and the loaded one disposed, because
            // Image.FromFile keeps the file locked while that image is alive. The temp PNG can
            // then be opened or replaced again later.
            Image imgSource = Image.FromFile(imageFilePath);
            Image img = new Bitmap(imgSource);
            imgSource.Dispose();
            pictureBox1.Image = img;
        }
        /// <summary>
        /// 内容读入ListView
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="Spliter">分隔符</param>
        /// <param name="lv">ListView对象</param>
        /// <param name="UnloadRowIndexList">不加载的List</param>
        public static void ReadCSVToListView(string filePath, char Spliter, ListView lv, List<int> UnloadRowIndexList, int StartSequenseIndex)
        {
            try
            {
                FileStream aFile = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(aFile, Encoding.UTF8);
                string strLine = "";
                int rowindex = 0;
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (!UnloadRowIndexList.Contains(rowindex))
                    {
                        List<string> strList = strLine.Split(Spliter).ToList();

                        string Sequense = (rowindex + 1 - StartSequenseIndex) >= 1 ? (rowindex + 1 - StartSequenseIndex).ToString() : "--";
                        strList.Insert(0, Sequense);
                        ListViewItem liYear = new ListViewItem(strList.ToArray());
                        lv.Items.Add(liYear);
                    }

                    rowindex++;
                }
                sr.Close();
                aFile.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

        }
        /// <summary>
        /// 读取CSV文件头
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="Spliter"></param>
        /// <returns></returns>
        public static List<string> ReadCSVColumnNames(string filePath, char Spliter)
        {
            List<string> keyList = new List<string>();
            try
            {
                FileStream aFile = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(aFile, Encoding.UTF8);
                string strLine = "";
                int rowindex = 0;
                strLine = sr.ReadLine();
                keyList = strLine.Split(Spliter).ToList();
                keyList.Insert(0, "NO.");
                ListViewItem liYear = new ListViewItem(keyList.ToArray());
                rowindex++;
                sr.Close();
                aFile.Close();
                return keyList;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return keyList;
            }

        }
        /// <summary>
        /// 获取字母数字
        /// </summary>
        /// <param name="source">源字符串</param>
        /// <returns>字母数字</returns>
        public static string GetNumberAlpha(string source)
        {
            string RegularStr = "[A-Za-z0-9]";
            string StrResult = "";
            MatchCollection mc = Regex.Matches(source, RegularStr);
            foreach (var v in mc)
            {
                StrResult += v.ToString();
            }
            return StrResult;
        }
        private void atcInstrument_FormClosed(object sender, FormClosedEventArgs e)
        {

        }
        private void atcInstrument_Load(object sender, EventArgs e)
        {

        }
        //导出
        private void btnDataLoggerExport_Click(object sender, EventArgs e)
        {
            this.tvTasks.Enabled = false;
            this.tabPanelTask.Enabled = false;

            SaveFileDialog aDlg = new SaveFileDialog();
            // The folder of the last export is read from and saved back to the profile, so the
            // dialog opens there next time.
            string drictory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);//最后一次选择的路径
            if (System.IO.Directory.Exists(drictory))
            {
                aDlg.InitialDirectory = drictory;
            }
            aDlg.Filter = "*.xls|*.xls|*.pdf|*.pdf";

            if (aDlg.ShowDialog() == DialogResult.OK)
            {
                var oppath = aDlg.FileName;
                iProfile.SetValue("Globalization", "DefaultDirectory", Path.GetDirectoryName(aDlg.FileName), GlobalParameters.ProfileFilePath);
                try
                {
                    if (Path.GetExtension(oppath).Equals(".pdf"))
                    {
                        // tvTasks and tabPanelTask are re-enabled before returning here.
                        if (!torlaRia.Main.Base.OfficeHelper.CheckOfficeComponents(true, true)) { this.tvTasks.Enabled = true; this.tabPanelTask.Enabled = true; return; }
                    }

                    string lang = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    // The template is looked up by UI language and by the instrument's runtime
                    // type name under the startup folder.
                    string sourtemplateFile = string.Format("{0}\\{1}\\Templates\\{2}\\DataLogger.xls", Application.StartupPath, lang, instrument.GetType().Name);
                    NPOI.SS.UserModel.IWorkbook wb = null;
                    // If no header item is selected, this throws, and the catch below logs it and
                    // shows the export-failed message.
                    TemControlDataLoggingInfo logginginfo = this.lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo;

                    // The record's header fields are written to the Detail sheet first, with "--"
                    // in front, which lines them up under the sequence column. The result rows,
                    // with the list view's column texts as headers, follow in the next call.
                    List<string> FirstRow = new List<string>() { "--", logginginfo.Name, logginginfo.StartTime.ToString(), logginginfo.Operator, logginginfo.Note };
                    DataTable dt = new DataTable();
                    for (int i = 0; i < FirstRow.Count; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    dt.Rows.Add(FirstRow.ToArray());
                    wb = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(wb, sourtemplateFile, "Detail", dt, 2, 0);

                    // Starts from column 0, so the sequence column is exported as well.
                    DataTable dtList = ListViewToDatatable(this.lstDataLoggerResult, 0);

                    List<string> ColumnHeaderTextList = new List<string>();
                    for (int i = 0; i < this.lstDataLoggerResult.Columns.Count; i++)
                    {
                        ColumnHeaderTextList.Add(this.lstDataLoggerResult.Columns[i].Text);
                    }
                    //填充数据
                    wb = torlaRia.Excel.ADOExcelCreater.DataTableToExcelWithColumnHeaderList(wb, sourtemplateFile, "Detail", dtList, 3, 0, ColumnHeaderTextList);
                    //插入图片
                    torlaRia.Excel.ADOExcelCreater.InsertPicture(wb, "DataImage", 0, 0, 0, 0, 0, 0, 7, 18, this.pictureBox1.Image);

                    //公式计算
                    torlaRia.Excel.ADOExcelCreater.FormulaEvaluator(wb);
                    torlaRia.Excel.ADOExcelCreater.WriteToExcelOrPDF(wb, oppath);

                    // Opens the written file with whatever application the system has for its
                    // extension.
                    System.Diagnostics.Process.Start(oppath);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    switch (MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("ExportFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning))
                    {
                        case DialogResult.OK:
                            break;

                    }
                }
            }
            // Reached when the dialog is cancelled, after a successful export and after a failure.
            this.tvTasks.Enabled = true;
            this.tabPanelTask.Enabled = true;
        }
        /// <summary>
        /// Copies every list view item into a DataTable with string cells. The column count comes
        /// from the first item's subitems. With an empty list view, Items[0] throws to the caller.
        /// </summary>
        private DataTable ListViewToDatatable(ListView lv, int columnIndex)
        {
            int lvColumnLength = lv.Items[0].SubItems.Count;
            DataTable dt = new DataTable();
            for (int i = 0; i < lvColumnLength; i++)
            {
                dt.Columns.Add(new DataColumn());
            }
            foreach (ListViewItem lvi in lv.Items)
            {
                List<string> s = new List<string>();

                // The loop covers each column. A missing subitem throws, and the catch adds an
                // empty string for it.
                for (int i = columnIndex; i < lvColumnLength; i++)
                {
                    try
                    {
                        // Empty cells are added as blanks, so the later values keep their
                        // columns within the row.
                        if (!string.IsNullOrEmpty(lvi.SubItems[i].Text))
                        {
                            s.Add(lvi.SubItems[i].Text);
                        }
                        else
                        {
                            s.Add("");
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Exception(ex);
                        s.Add("");
                    }

                }
                dt.Rows.Add(s.ToArray());
            }
            return dt;
        }
        //删除单个记录
        private void btnDataLoggerDelete_Click(object sender, EventArgs e)
        {
            iUTC dev = this.instrument as iUTC;

            int ns = Convert.ToInt32(lstDataLoggerHeader.SelectedItems[0].Text);
            // Only a positive sequence number is acted on. The device is still closed afterwards
            // either way.
            if (ns > 0)
            {
                if (MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGDeleteLogger"), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    if (dev.DeleteDataLogging(lstDataLoggerHeader.SelectedItems[0].SubItems[7].Text))
                    {
                        lstDataLoggerHeader.Items[ns - 1].Remove();
                        btnDataLoggerDelete.Enabled = false;

                        // Renumbers the remaining items from 1, so that the sequence-to-index
                        // mapping above still holds on the next delete.
                        if (this.lstDataLoggerHeader.Items.Count > 0)
                        {
                            for (int i = 0; i < this.lstDataLoggerHeader.Items.Count; i++)
                            {
                                this.lstDataLoggerHeader.Items[i].SubItems[0].Text = (i + 1).ToString();
                            }
                        }
                        else
                        {
                            lstDataLoggerHeader.Items.Clear();
                            btnDataLoggerExport.Enabled = false;
                            btnDataLoggerDeleteALL.Enabled = false;
                        }
                    }
                    // The result list is cleared whether or not the device delete succeeded.
                    this.lstDataLoggerResult.Items.Clear();
                    this.Cursor = Cursors.Default;
                }
            }

            dev.Close();
        }
        //全部删除
        private void btnDataLoggerDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGDeleteLoggerAll"), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                iUTC dev = this.instrument as iUTC;
                this.Cursor = Cursors.WaitCursor;
                if (deleteAll())
                {
                    lstDataLoggerHeader.Items.Clear();
                    btnDataLoggerExport.Enabled = false;
                    btnDataLoggerDeleteALL.Enabled = false;
                }
                else
                {
                    this.btnDataLoggerRefresh_Click(null, null);
                }
                this.lstDataLoggerResult.Items.Clear();
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Asks the device to delete each listed record by its guid and keeps going after a
        /// failure. It returns false if any delete failed, and true when every delete succeeded or
        /// the list is empty.
        /// </summary>
        private bool deleteAll()
        {
            iUTC dev = this.instrument as iUTC;
            int result = 0;
            for (int ItemIndex = 0; ItemIndex < lstDataLoggerHeader.Items.Count; ItemIndex++)
            {
                if (!dev.DeleteDataLogging(lstDataLoggerHeader.Items[ItemIndex].SubItems[7].Text))
                {
                    result += 1;
                }
            }
            if (result > 0)
            { return false; }
            else return true;
        }
        /// <summary>
        /// Disposes the designer component container only on an explicit dispose, then lets the
        /// base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
