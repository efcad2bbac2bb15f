/*
 * Runs the data-logging tab of the instrument form: listing the records logged on the device,
 * loading one record's data and image, exporting it to a workbook or PDF, and deleting records.
 * Refresh fills lstDataLoggerHeader with one row per record. Each row keeps the record object in
 * its Tag and the record's Guid in column 7, and selection, export and delete read them back from
 * there. Selecting a row starts a worker thread that downloads the record's CSV and PNG into a
 * per-record folder, or reuses files already there, and then fills lstDataLoggerResult and
 * pictureBox1 on the UI thread through GiveValue. Export writes out whatever GiveValue last put on
 * screen.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.PCB.Task.Types;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Resource;
using torlaRia.Main.Base;
using torlaRia.Excel;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using NPOI.SS.Util;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class rtcInstrument : Form
    {
        #region ?
        /// <summary>
        /// Maps a switch category to its localized display text. The plain Switch value uses the
        /// Switch_Dry key, and Switch_V and any unlisted value both use the Switch_Wet key.
        /// </summary>
        private string GetSwitchCatgoryStr(SwitchCategory switchCategory)
        {
            switch (switchCategory)
            {
                case SwitchCategory.Switch_NPN: return iResource.GetString("Switch_NPN");
                case SwitchCategory.Switch_PNP: return iResource.GetString("Switch_PNP");
                case SwitchCategory.Switch: return iResource.GetString("Switch_Dry"); ;
                case SwitchCategory.Switch_V: return iResource.GetString("Switch_Wet");
                default: return iResource.GetString("Switch_Wet");
            }
        }
        #endregion
        private void tab1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The instrument connection is closed first, then the refresh thread is stopped, then the
        /// form is disposed. Exceptions from stopping the thread or disposing are swallowed so that
        /// closing carries on.
        /// </summary>
        private void atcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            var rInstrument = instrument as iRTC;
            rInstrument.Close();
            #region 當標籤頁關閉，先結束該 Thread 之動作再結束視窗
            try
            {
                if (thdRefresh != null)
                {
                    thdRefresh.Abort();
                    System.Threading.Thread.Sleep(500);//延遲釋放速度過快，導至無法釋放。
                    thdRefresh = null;
                }
            }
            catch
            { }

            #endregion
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
        /// Rebuilds the record list from the device each time it is clicked, so both lists are
        /// cleared first. The displayed number is the 1-based position, while the group key uses
        /// the 0-based counter, so the first row asks for group "#0". Column order matters
        /// elsewhere: delete reads the number from column 0 and the Guid from column 7.
        /// </summary>
        private void btnDataLoggerRefresh_Click(object sender, EventArgs e)
        {

            this.Cursor = Cursors.WaitCursor;
            lstDataLoggerHeader.Items.Clear();
            lstDataLoggerResult.Items.Clear();
            iRTC xRTC = instrument as iRTC;
            bool readOk = true;
            // A false readOk reports a read failure. The returned list is still checked separately,
            // because it may be null or empty either way.
            List<TemControlDataLoggingInfo> logInfos = T01DataLoggingCore.GetItemInfoList(xRTC.DeviceInstance, out readOk);
            if (!readOk)
            {//避免讀取失敗卻不告訴使用者
                MessageBox.Show(iResource.GetString("MSGRefreshLoggerError"), string.Empty, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
            }
            if (logInfos != null && logInfos.Count > 0)
            {
                int No = 0;
                foreach (TemControlDataLoggingInfo item in logInfos)
                {
                    var listItem = new ListViewItem(new string[]{
                        (No+1).ToString(),
                        item.Name,
                        item.StartTime.ToString(),
                        item.Operator,
                        item.Note,
                        item.DataFilePath,
                        item.DataImagePath,
                        item.Guid
                    },
                        lstDataLoggerHeader.Groups[string.Format("#{0}", No)]);
                    listItem.Tag = item;
                    lstDataLoggerHeader.Items.Add(listItem);
                    No++;
                }
                // The Delete All button is only switched on here once at least one row exists, and
                // it is not switched off when the list comes back empty.
                if (lstDataLoggerHeader.Items.Count > 0)
                {
                    this.btnDataLoggerDeleteALL.Enabled = true;
                }
            }
            // The device connection is closed after the read, as in the other handlers that talk
            // to the device.
            xRTC.Close();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The list, the tab panel and the action buttons are disabled and the spinners shown
        /// before the thread starts, so no second load or delete can begin while one is running.
        /// DataloggerLoading re-enables the panel and list when it finishes.
        /// </summary>
        private void lstDataLoggerHeader_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (lstDataLoggerHeader.SelectedIndices.Count > 0)
            {
                //改成Thread丟出去，讓Refresh 跟使用者之間具被動性
                this.toolStripStatusLabel1.Text = iResource.GetString("MSGLoggerReading");
                this.Cursor = Cursors.WaitCursor;
                this.loadingCircle2.Visible = true;
                this.loadingCircle2.Active = true;
                this.loadingCircle3.Visible = true;
                this.loadingCircle3.Active = true;
                this.btnDataLoggerDelete.Enabled = false;
                this.btnDataLoggerExport.Enabled = false;
                this.tabPanelDataLogger.Enabled = false;
                this.lstDataLoggerHeader.Enabled = false;
                lstDataLoggerResult.Items.Clear();
                thdSelected = new Thread(new ParameterizedThreadStart(DataloggerLoading));
                // The worker gets the form's UI culture so it runs with the same culture as the
                // form.
                thdSelected.CurrentUICulture = CultureInfo.CurrentUICulture;
                thdSelected.Name = "DLSelected";
                thdSelected.Start(this);
            }

        }
        /// <summary>
        /// Runs on the worker thread started by the selection handler, so every control access goes
        /// through InvokeIfOpen. The selected record is read inside the first delegate and carried
        /// back to the thread through ti. Delete and Export are enabled up front and disabled again
        /// only if the download fails.
        /// </summary>
        private void DataloggerLoading(Object sender)
        {
            iRTC xRTC = instrument as iRTC;
            TemControlDataLoggingInfo ti = null;
            this.InvokeIfOpen((MethodInvoker)delegate
            {
                this.btnDataLoggerDelete.Enabled = true;
                this.btnDataLoggerExport.Enabled = true;
                ti = lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo;
                lblreName.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Name;
                lblreStartTime.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).StartTime.ToString();
                lblreOperator.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Operator;
                lblreNotes.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Note;
            });
            if (ti == null)
                return;
            // The record's folder name keeps only ASCII letters and digits of the Guid, so "ab-12"
            // becomes "ab12". When both files already exist they are taken as already downloaded,
            // and are read without asking the device.
            string SaveFilePath = string.Format("{0}\\{1}", T01DataLoggingCore.TemporaryDir, GetNumberAlpha(ti.Guid));

            // Both file names are built from the record name and its start time down to
            // ten-thousandths of a second, in the form Name_yyyyMMddHHmmssffff, with .csv for the
            // data and .png for the image.
            string DataFilePath = SaveFilePath + "\\" + ti.Name + "_" + ti.StartTime.ToString("yyyyMMddHHmmssffff") + ".csv";
            string ImageFilePath = SaveFilePath + "\\" + ti.Name + "_" + ti.StartTime.ToString("yyyyMMddHHmmssffff") + ".png"; 
            if (File.Exists(DataFilePath) && File.Exists(ImageFilePath))
            {
                this.InvokeIfOpen((MethodInvoker)delegate { GiveValue(DataFilePath, ImageFilePath); });
            }
            else
            {
                if (!Directory.Exists(SaveFilePath))
                    Directory.CreateDirectory(SaveFilePath);
                // The image is fetched before the data. Because && short-circuits, the data is not
                // fetched when the image fetch fails. The folder created above stays in place
                // either way; the next selection takes the cached branch only when both files exist.
                if (T01DataLoggingCore.FindAndSaveImage(xRTC.DeviceInstance, ti, ImageFilePath) && T01DataLoggingCore.FindAndSaveData(xRTC.DeviceInstance, ti, DataFilePath))
                {
                    this.InvokeIfOpen((MethodInvoker)delegate { GiveValue(DataFilePath, ImageFilePath); });
                }
                else
                {
                    this.InvokeIfOpen((MethodInvoker)delegate
                    {
                        this.btnDataLoggerDelete.Enabled = false;
                        this.btnDataLoggerExport.Enabled = false;
                    });

                }
            }
            // This UI restore runs whether the files were cached, downloaded or failed, so the
            // spinners always stop and the list becomes usable again.
            this.InvokeIfOpen((MethodInvoker)delegate
            {
                loadingCircle2.Active = false;
                loadingCircle2.Visible = false;
                loadingCircle3.Active = false;
                loadingCircle3.Visible = false;
                this.Cursor = Cursors.Default;
                this.tabPanelDataLogger.Enabled = true;
                this.lstDataLoggerHeader.Enabled = true;
                this.toolStripStatusLabel1.Text = iResource.GetString("Ready");//重製狀態
            });
            xRTC.Close();
        }


        private void atcInstrument_FormClosed(object sender, FormClosedEventArgs e)
        {

        }


        private void atcInstrument_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The task tree and task panel stay disabled while exporting. They are re-enabled on every
        /// way out: the early return when Office is missing for PDF, a cancelled dialog, success,
        /// and a caught exception.
        /// </summary>
        private void btnDataLoggerExport_Click(object sender, EventArgs e)
        {
            tvTasks.Enabled = false;
            tabPanelTask.Enabled = false;
            SaveFileDialog SaveFile = new SaveFileDialog();
            string defultDir = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(defultDir)) SaveFile.InitialDirectory = defultDir;
            // The chosen file's extension decides the output format: .pdf takes the Office check,
            // and any other extension goes straight to workbook export.
            SaveFile.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            if (SaveFile.ShowDialog() == DialogResult.OK)
            {
                string filePath = SaveFile.FileName;
                // The chosen folder is stored as the next default before the export is tried, so
                // it is kept even if the export then fails.
                iProfile.SetValue("Globalization", "DefaultDirectory", System.IO.Path.GetDirectoryName(SaveFile.FileName), GlobalParameters.ProfileFilePath);

                //判斷轉移檔型態若為PDF格式，則使用OfficeHelper.cs中之Checkoffice，若有安裝Office軟體才會允許轉換。
                try
                {
                    if (System.IO.Path.GetExtension(filePath).Equals(".pdf"))
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            tvTasks.Enabled = true;
                            tabPanelTask.Enabled = true;
                            return;
                        }
                    }

                    string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    // The template is looked up under the startup folder, then the culture stored
                    // in the profile, then the instrument's type name.
                    string tempFile = string.Format("{0}\\{1}\\Templates\\{2}\\DataLogger.xls", Application.StartupPath, culture, instrument.GetType().Name);
                    NPOI.SS.UserModel.IWorkbook currentWorkbook = null;
                    TemControlDataLoggingInfo ti = lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo;
                    // The detail row starts with a "--" placeholder, followed by the record's
                    // name, start time, operator and note from the selected row's Tag.
                    List<string> _sourceData = new List<string> { "--", ti.Name, ti.StartTime.ToString(), ti.Operator, ti.Note };
                    DataTable firstDataTable = new DataTable();

                    for (int iLloop = 0; iLloop < _sourceData.Count; iLloop++)
                    {
                        firstDataTable.Columns.Add(new DataColumn());
                    }
                    firstDataTable.Rows.Add(_sourceData.ToArray());
                    currentWorkbook = ADOExcelCreater.DataTableToExcel(currentWorkbook, tempFile, "Detail", firstDataTable, 2, 0);

                    // Conversion starts at column 0, so the NO. column added by ReadCSVToListView
                    // goes into the sheet too. The header texts are taken from the list columns
                    // and passed separately.
                    DataTable secondDataTable = ListViewToDatatable(lstDataLoggerResult, 0);
                    List<string> _sourceHeaderData = new List<string>();
                    for (int i = 0; i < lstDataLoggerResult.Columns.Count; i++)
                    {
                        _sourceHeaderData.Add(lstDataLoggerResult.Columns[i].Text);
                    }
                    currentWorkbook = ADOExcelCreater.DataTableToExcelWithColumnHeaderList(currentWorkbook, tempFile, "Detail", secondDataTable, 3, 0, _sourceHeaderData);
                    // The picture written is the bitmap GiveValue placed in pictureBox1.
                    ADOExcelCreater.InsertPicture(currentWorkbook, "DataImage", 0, 0, 0, 0, 0, 0, 7, 18, pictureBox1.Image);

                    ADOExcelCreater.FormulaEvaluator(currentWorkbook);
                    ADOExcelCreater.WriteToExcelOrPDF(currentWorkbook, filePath);
                    // The written file is opened with the shell's default program for its
                    // extension.
                    System.Diagnostics.Process.Start(filePath);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    MessageBox.Show(iResource.GetString("ExportFailed"), string.Empty, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            tvTasks.Enabled = true;
            tabPanelTask.Enabled = true;
        }

        /// <summary>
        /// The selected row's displayed number is used as its position, and its column 7 as the
        /// Guid to delete on the device.
        /// </summary>
        private void btnDataLoggerDelete_Click(object sender, EventArgs e)
        {
            iRTC xRTC = instrument as iRTC;
            int loop = Convert.ToInt32(lstDataLoggerHeader.SelectedItems[0].Text);
            //防呢原null
            if (loop > 0)
            {
                if (MessageBox.Show(iResource.GetString("MSGDeleteLogger"), string.Empty, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    //遇見MessageBox會厚卡死在GetString    //message box前面加強制cursor亦為default
                    this.Cursor = Cursors.WaitCursor;
                    if (xRTC.DeleteDataLogging(lstDataLoggerHeader.SelectedItems[0].SubItems[7].Text))
                    {
                        // The number is 1-based, so row "2" is at index 1.
                        lstDataLoggerHeader.Items[loop - 1].Remove();
                        btnDataLoggerDelete.Enabled = false;
                        if (lstDataLoggerHeader.Items.Count > 0)
                        {
                            // Renumbering keeps each displayed number equal to its position, which
                            // this handler relies on for the next delete. For example, after
                            // deleting row 2 of 3, the row shown as 3 becomes 2.
                            for (int i = 0; i < lstDataLoggerHeader.Items.Count; i++)
                            {
                                lstDataLoggerHeader.Items[i].SubItems[0].Text = (i + 1).ToString();
                            }
                        }
                        else
                        {
                            lstDataLoggerHeader.Items.Clear();
                            this.btnDataLoggerExport.Enabled = false;
                            this.btnDataLoggerDeleteALL.Enabled = false;
                        }
                    }
                    // The result list is cleared once the user confirms, whether or not the device
                    // delete succeeded.
                    lstDataLoggerResult.Items.Clear();
                    this.Cursor = Cursors.Default;
                }
            }
            xRTC.Close();
        }

        private void btnDataLoggerDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), string.Empty, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                iRTC xRTC = instrument as iRTC;
                this.Cursor = Cursors.WaitCursor;
                // When any delete fails, the list is reloaded from the device instead, so it shows
                // the records that remain.
                if (deleteAll())
                {
                    lstDataLoggerHeader.Items.Clear();
                    this.btnDataLoggerExport.Enabled = false;
                    this.btnDataLoggerDeleteALL.Enabled = false;
                }
                else
                {
                    // Both arguments are null because the refresh handler does not use them.
                    btnDataLoggerRefresh_Click(null, null);//因可能重複刪除情形
                }
                lstDataLoggerResult.Items.Clear();
                this.Cursor = Cursors.Default;
            }
        }
       
        /// <summary>
        /// 讀取CSV USING LISTVIEW
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="Spliter"></param>
        /// <param name="lv"></param>
        /// <param name="UnloadRowIndexList">讀取CSV中不須匯入的Row Index</param>
        /// <param name="StartSequenseIndex">讀取CSV匯入的起始NO</param>
        public static void ReadCSVToListView(String filePath, char Spliter, ListView lv, List<int> UnloadRowIndexList, int StartSequenseIndex)
        {
            // Each line whose 0-based index is not in UnloadRowIndexList is split on Spliter and
            // gets a number column put in front. An exception is logged and ends the read, and the
            // rows added before it stay in the list.
            try
            {
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader stream = new StreamReader(fs, Encoding.UTF8);
                string currentLine = "";
                int RowIndex = 0;
                {
                    while ((currentLine = stream.ReadLine()) != null)
                    {
                        if (!UnloadRowIndexList.Contains(RowIndex))
                        {
                            List<string> subLines = currentLine.Split(Spliter).ToList();//add data 
                            // The number is RowIndex + 1 - StartSequenseIndex, with "--" when that
                            // is below 1. With GiveValue's start of 2, row 1 gives 0 and shows
                            // "--", row 2 shows "1", and row 3 shows "2".
                            string No = ((RowIndex + 1 - StartSequenseIndex) >= 1) ? (RowIndex + 1 - StartSequenseIndex).ToString() : "--";
                            subLines.Insert(0, No);// instert NO.before data items;
                            ListViewItem item = new ListViewItem(subLines.ToArray());
                            lv.Items.Add(item);
                        }
                        RowIndex++;
                    }
                }
                stream.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// 讀取CSVColumns
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="Spliter"></param>
        /// <returns></returns>
        public static List<string> ReadCSVColumnNames(String filePath, char Spliter)
        {
            // If reading fails before the split, for example on an empty file where ReadLine
            // returns null, the caught exception leaves this list empty and it is returned as is.
            List<string> Tittle = new List<string>();

            try
            {
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader stream = new StreamReader(fs, Encoding.UTF8);
                string currentLine = "";
                int RowIndex = 0;

                currentLine = stream.ReadLine();
                Tittle = currentLine.Split(Spliter).ToList();
                // "NO." is put in front so the header count matches the rows from
                // ReadCSVToListView, which also add a leading number column.
                Tittle.Insert(0, "NO.");

                ListViewItem item = new ListViewItem(Tittle.ToArray());
                RowIndex++;
                stream.Close();
                fs.Close();
                return Tittle;

            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return Tittle;
            }
        }
        /// <summary>
        /// 給listView值
        /// </summary>
        /// <param name="dataFilePath">*.csv檔名</param>
        /// <param name="imageFilePath">*.png檔名</param>
        private void GiveValue(string dataFilePath, string imageFilePath)
        {
            // Row 0 is the CSV's header line, which already became the column headers, so it is
            // skipped as a data row.
            List<int> UnloadRowIndexList = new List<int>() { 0 };//it have include column header, so skip title row index=0
            int startSequenceIndex = 2;   //two columns column 2, so start sequence=2  
            // Widths are matched to columns by position: 35 for NO., 200 for the first CSV column
            // and 100 for the next eight, ten entries in all.
            List<int> StandardColumnWidth = new List<int>() {35,200,100,100,100,100,100,100,100,100};
            // Columns are cleared and rebuilt from the file's header line on every load, because
            // different records can have different columns.
            lstDataLoggerResult.Columns.Clear();
            List<string> HeaderColums = ReadCSVColumnNames(dataFilePath, '\t');
            for (int i = 0; i < HeaderColums.Count; i++)
            {
                lstDataLoggerResult.Columns.Add(HeaderColums[i], StandardColumnWidth[i], HorizontalAlignment.Left);
            }
            ReadCSVToListView(dataFilePath, '\t', lstDataLoggerResult, UnloadRowIndexList, startSequenceIndex);

            // The PNG is copied into a new Bitmap and the loaded image is disposed. Image.FromFile
            // keeps its file locked until disposed, so the copy leaves the cached file free.
            Image imgSource = Image.FromFile(imageFilePath);
            Bitmap bit = new Bitmap(imgSource);
            imgSource.Dispose();
            pictureBox1.Image = bit;
        }

        /// <summary>
        /// Joins every single-character match of an ASCII letter or digit and drops everything
        /// else. For example, "{1A-b}" gives "1Ab", and an empty source gives an empty string.
        /// </summary>
        public static string GetNumberAlpha(string source)
        {
            string patternStr = "[A-Za-z0-9]";
            string joinStr = "";
            MatchCollection matchCollection = Regex.Matches(source, patternStr);
            foreach (var item in matchCollection)
            {
                joinStr += item.ToString();
            }
            return joinStr;
        }

        /// <summary>
        /// ListView value tranfer
        /// </summary>  
        /// <param name="lv"></param>
        /// <param name="columnIndex">開始擷取的Column Index From 0（ListView items[x].subItem.Text&columns index）</param>
        /// <returns></returns>
        private DataTable ListViewToDatatable(ListView lv, int columnIndex)
        {
            // The table's column count comes from the first item's subitem count, and every row is
            // read up to that count.
            int maxColumnIndex = lv.Items[0].SubItems.Count;
            DataTable dt = new DataTable();
            for (int iLloop = 0; iLloop < maxColumnIndex; iLloop++)
            {
                dt.Columns.Add(new DataColumn());
            }
            foreach (ListViewItem item in lv.Items)
            {
                List<string> _sourceData = new List<string>();
                // An empty cell text is added as an empty string, so later values keep their
                // columns.
                for (int _columnIndex = columnIndex; _columnIndex < maxColumnIndex; _columnIndex++)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(item.SubItems[_columnIndex].Text) == false)
                        {
                            _sourceData.Add(item.SubItems[_columnIndex].Text);
                        }
                        else
                        {
                            _sourceData.Add("");
                        }
                    }
                    catch (Exception ej)
                    {
                        // A row with fewer subitems throws on the missing index. The exception is
                        // logged and an empty value is added in its place, so the row still gets
                        // one value per column.
                        LogWrapper.Exception(ej);
                        _sourceData.Add("");
                    }
                }
                dt.Rows.Add(_sourceData.ToArray());
            }
            return dt;
        }
        /// <summary>
        /// Tries to delete every listed record by the Guid in column 7, carrying on past failures
        /// and counting them. It returns true only when none failed, which includes an empty list.
        /// </summary>
        private bool deleteAll()
        {
            var x = instrument as iRTC;
            int failures = 0;
            for (int loop = 0; loop < lstDataLoggerHeader.Items.Count; loop++)
            {
                if (!x.DeleteDataLogging(lstDataLoggerHeader.Items[loop].SubItems[7].Text))
                {
                    failures++;
                }
            }
            if (failures > 0) return false;//fail

            return true;//success
        }

        /// <summary>
        /// When called with disposing true, the designer's components container is disposed before
        /// the base Form disposes itself.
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
