/*
 * Drives the data-logger tab of the PCB instrument form. It lists the logging records stored on
 * the device, shows the table and image of a selected record, exports that record to an Excel or
 * PDF report, and deletes one or all records. Selecting a record starts a worker thread that
 * fetches the record's CSV and PNG into a temporary folder for that record, then hands the paths
 * back to the UI thread, which fills the result list and picture box. Export reads back what that
 * display holds, so a record must be loaded first. Each header row keeps its record object in Tag
 * and the record's Guid in sub-item 7, which both deletes use.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using NPOI.SS.Util;

using torlaRia.Main.Base;
using torlaRia.Main.DAL;

using torlaRia.Main.Resource;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Instrument.iUI;

using Selbera.Log;
using Selbera.Domain;
using NPOI.XSSF.UserModel;
using torlaRia.Excel;
using System.Diagnostics;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.ATC.Command;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class IPCBInstrument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Get SwitchCatgoryStr Name
        /// </summary>
        /// <param name="switchCategory"></param>
        /// <returns></returns>
        private string GetSwitchCatgoryStr(Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory switchCategory)
        {
            // Switch_V and any value not listed fall through to the wet-switch string, so an
            // unknown category still yields a label rather than an exception.
            switch (switchCategory)
            {
                case Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory.Switch_NPN:
                    return iResource.GetString("Switch_NPN");
                case Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory.Switch_PNP:
                    return iResource.GetString("Switch_PNP");
                case Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory.Switch:
                    return iResource.GetString("Switch_Dry");
                case Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory.Switch_V:
                default:
                    return iResource.GetString("Switch_Wet");
            }
        }

        private void tab1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        private void atcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            iPCB atc = instrument as iPCB;
            atc.Close();
            try
            {
                if (thdRefresh != null)
                {
                    // Aborting the refresh thread and then sleeping 500 ms gives it time to unwind
                    // before the reference is cleared; any exception here is swallowed so closing
                    // continues.
                    thdRefresh.Abort();
                    Thread.Sleep(500);                    
                    thdRefresh = null;
                }
                
            }
            catch { }
            try
            {
                // Exceptions from disposing are swallowed as well, so they cannot interrupt the
                // form close.
                this.Dispose();
            }

            catch { }

        }
        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// 刷新dataloggerList
        /// </summary>
        private void btnDataLoggerRefresh_Click(object sender, EventArgs e)
        {
            // Both lists are emptied first, so a failed or empty read leaves the header list blank
            // rather than stale.
            this.Cursor = Cursors.WaitCursor;
            lstDataLoggerHeader.Items.Clear();
            lstDataLoggerResult.Items.Clear(); 

            iPCB atc = instrument as iPCB;
            bool success = true;
            // success reports whether the device read worked; the error box is shown on failure,
            // but any records returned are still listed below.
            List<TemControlDataLoggingInfo> itemInfoList = T01DataLoggingCore.GetItemInfoList(atc.DeviceInstance, out success);
            if (!success)
            {
                MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGRefreshLoggerError"), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            if (itemInfoList != null && itemInfoList.Count > 0)
            {
                
                int i = 0;
                foreach (TemControlDataLoggingInfo itemInfo in itemInfoList)
                {
                    // Sub-items are, by position: sequence number from 1, name, start time,
                    // operator, note, data path, image path and Guid. The delete handlers read the
                    // sequence number at position 0 and the Guid at position 7, so this order must
                    // be kept. Each item goes into the group keyed "#i".
                    ListViewItem item = new ListViewItem
                       (new string[]{
                                        (i+1).ToString(),
                                        itemInfo.Name,
                                        itemInfo.StartTime.ToString(),
                                        itemInfo.Operator,
                                        itemInfo.Note,
                                        itemInfo.DataFilePath,
                                        itemInfo.DataImagePath,
                                        itemInfo.Guid
                                    }
                                   , lstDataLoggerHeader.Groups[string.Format("#{0}", i)]
                                   );
                  // Tag carries the full record, which the loading thread and the export read
                  // back.
                  item.Tag = itemInfo;
                     lstDataLoggerHeader.Items.Add(item);
                     i++;
                }  
                if (lstDataLoggerHeader.Items.Count > 0)
                {
                    btnDataLoggerDeleteALL.Enabled = true;                   
                }

            }
            atc.Close();
            this.Cursor = Cursors.Default;                   
        }

        /// <summary>
        /// 选择item时加载信息
        /// </summary>
        private void lstDataLoggerHeader_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection also raises this event, and then nothing happens.
            if (lstDataLoggerHeader.SelectedIndices.Count > 0)
            {
                toolStripStatusLabel1.Text = iResource.GetString("MSGLoggerReading");
                this.Cursor = Cursors.WaitCursor;
                loadingCircle2.Visible = true;
                loadingCircle2.Active = true;
                loadingCircle3.Visible = true;
                loadingCircle3.Active = true;
                // These controls stay disabled until the worker re-enables them at the end of
                // DataloggerLoading, so a second selection cannot start another load meanwhile.
                btnDataLoggerDelete.Enabled = false;
                btnDataLoggerExport.Enabled = false;
                tabPanelDataLogger.Enabled = false;
                lstDataLoggerHeader.Enabled = false;
                lstDataLoggerResult.Items.Clear();
                          
                thdSelected = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(DataloggerLoading));
                // The worker copies the UI culture so the iResource strings it requests match the
                // form's language.
                thdSelected.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                thdSelected.Name = "DLSelected";
                thdSelected.Start(this);
                

            }
            
        }

        /// <summary>
        /// 加载datalogger数据
        /// </summary>
        /// <param name="sender"></param>
        private void DataloggerLoading(object sender)
        {               
            iPCB atc = instrument as iPCB;
            TemControlDataLoggingInfo theInfo = null;
            // Runs on a worker thread, so every control access goes through InvokeIfOpen. theInfo
            // stays null if this delegate does not run, and the method then returns.
            this.InvokeIfOpen((MethodInvoker)delegate
            {
                // Delete and export are enabled up front and disabled again below only if fetching
                // fails.
                btnDataLoggerDelete.Enabled = true;
                btnDataLoggerExport.Enabled = true;
                theInfo = lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo; //根据选择的项拿TAG中的信息
                lblreName.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Name;
                lblreStartTime.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).StartTime.ToString();
                lblreOperator.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Operator;
                lblreNotes.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Note;
            });
            if (theInfo == null)
                return;

            // The folder name keeps only the Guid's letters and digits. Both file names are the
            // record name, an underscore and the start time formatted to ten-thousandths of a
            // second, with .csv or .png.
            string tempfolder = T01DataLoggingCore.TemporaryDir + "\\" + GetNumberAlpha(theInfo.Guid);//以guid为目录名
            string tempfilepath = tempfolder + "\\" + theInfo.Name + "_" + theInfo.StartTime.ToString("yyyyMMddHHmmssffff") + ".csv";
            string tempimagepath = tempfolder + "\\" + theInfo.Name + "_" + theInfo.StartTime.ToString("yyyyMMddHHmmssffff") + ".png";
            // An existing folder counts as a cache hit, and its files are read without asking the
            // device again. A folder whose files are missing is fetched again.
            if (Directory.Exists(tempfolder) && File.Exists(tempfilepath) && File.Exists(tempimagepath))//文件已经从数据库读出就直接拿来用
            {
               
                this.InvokeIfOpen((MethodInvoker)delegate { GiveValue(tempfilepath, tempimagepath); });
            }
            else
            {
                if (!Directory.Exists(tempfolder))
                {
                    Directory.CreateDirectory(tempfolder);                  
                }
                
                // The image is fetched first; because && short-circuits, the data file is not
                // requested when the image fetch fails. Both must succeed before the result is
                // shown.
                if (T01DataLoggingCore.FindAndSaveImage(atc.DeviceInstance,theInfo,tempimagepath) && T01DataLoggingCore.FindAndSaveData(atc.DeviceInstance,theInfo, tempfilepath))
                {
                    this.InvokeIfOpen((MethodInvoker)delegate { GiveValue(tempfilepath, tempimagepath); });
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

            // Runs on both branches and undoes the disabling done in
            // lstDataLoggerHeader_SelectedIndexChanged.
            this.InvokeIfOpen((MethodInvoker)delegate
            {
                loadingCircle2.Active = false;
                loadingCircle2.Visible = false;
                loadingCircle3.Active = false;
                loadingCircle3.Visible = false;
                this.Cursor = Cursors.Default;
                tabPanelDataLogger.Enabled = true;
                lstDataLoggerHeader.Enabled = true;
                toolStripStatusLabel1.Text = iResource.GetString("Ready");
            });
            atc.Close();
        }


        private void atcInstrument_FormClosed(object sender, FormClosedEventArgs e)
        {

        }
        private void atcInstrument_Load(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 输出Datalogger报表
        /// </summary>
        private void btnDataLoggerExport_Click(object sender, EventArgs e)
        {
            // The task tree and task tab stay disabled while the dialog and export run and are
            // re-enabled at the end of the method.
            tvTasks.Enabled = false;
            tabPanelTask.Enabled = false;
            System.Windows.Forms.SaveFileDialog sfdlog = new System.Windows.Forms.SaveFileDialog();
            // The last used folder from the profile is offered only if it still exists.
            string dd = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (System.IO.Directory.Exists(dd))
            {
                sfdlog.InitialDirectory = dd;
            }

            sfdlog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            if (sfdlog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = sfdlog.FileName;
                // The chosen folder is saved back before the export runs, so it is remembered even
                // if the export fails.
                iProfile.SetValue("Globalization", "DefaultDirectory", Path.GetDirectoryName(sfdlog.FileName), GlobalParameters.ProfileFilePath);
                try
                {
                    if (Path.GetExtension(path).Equals(".pdf"))
                    {
                        // This early return restores the task controls itself, because it skips
                        // the re-enabling at the end of the method.
                        if (!OfficeHelper.CheckOfficeComponents(true, true)) { tvTasks.Enabled = true; tabPanelTask.Enabled = true; return; }
                    }
                    string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);

                    // The template is chosen per language and per instrument class, so each
                    // culture folder needs its own DataLogger.xls for this instrument type.
                    string templatePath = string.Format("{0}\\{1}\\Templates\\{2}\\DataLogger.xls", System.Windows.Forms.Application.StartupPath, culture, instrument.GetType().Name);
                    IWorkbook workBook = null;
                    #region Detail
                    //按照sheet分步填充
                    TemControlDataLoggingInfo theInfo = lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo;
                    // The first cell is the placeholder "--", followed by the four header fields.
                    // The DataTable below gets one untyped column per value, so the row maps one
                    // to one. With nothing selected, SelectedItems[0] throws and the catch reports
                    // a failed export.
                    List<string> s = new List<string>
                         {
                             "--",
                             theInfo.Name,
                             theInfo.StartTime.ToString(),
                             theInfo.Operator,
                             theInfo.Note
                         };
                    DataTable dtDetail = new DataTable();
                    for (int i = 0; i < s.Count; i++)
                    {
                        dtDetail.Columns.Add(new DataColumn());
                    }

                    dtDetail.Rows.Add(s.ToArray());





                    // The workbook returned by each call is passed into the next, so the header
                    // row, result table and image all go into one workbook.
                    workBook = Excel.ADOExcelCreater.DataTableToExcel(workBook, templatePath, "Detail", dtDetail, 2, 0);
                    // The result table is rebuilt from what lstDataLoggerResult currently shows.
                    // With an empty list, ListViewToDatatable throws and the catch reports a
                    // failed export.
                    DataTable dtResult = ListViewToDatatable(lstDataLoggerResult, 0);
                    // The headers include the "NO." column that ReadCSVColumnNames adds.
                    List<string> ColumnHeaderList = new List<string>();
                    for (int j = 0; j < lstDataLoggerResult.Columns.Count; j++)
                    {
                        ColumnHeaderList.Add(lstDataLoggerResult.Columns[j].Text);
                    }
                    workBook = Excel.ADOExcelCreater.DataTableToExcelWithColumnHeaderList(workBook, templatePath, "Detail", dtResult, 3, 0, ColumnHeaderList);
                    // The picture is the image GiveValue put into pictureBox1, placed on the
                    // DataImage sheet.
                    ADOExcelCreater.InsertPicture(workBook, "DataImage", 0, 0, 0, 0, 0, 0, 7 , 18, pictureBox1.Image);




                    #endregion

                    // Formulas are evaluated before writing; the saved file is then opened with
                    // the program associated with its extension.
                    Excel.ADOExcelCreater.FormulaEvaluator(workBook);
                    Excel.ADOExcelCreater.WriteToExcelOrPDF(workBook, path);

                    Process.Start(path);
                }
                catch (Exception ex)
                {
                    // Any failure from loading the template to opening the file is logged and
                    // reported with one warning.
                    LogWrapper.Exception(ex);
                    System.Windows.Forms.MessageBox.Show(iResource.GetString("ExportFailed"), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }


            tvTasks.Enabled = true;
            tabPanelTask.Enabled = true;
        }

        /// <summary>
        /// 将选中数据删除
        /// </summary>
        private void btnDataLoggerDelete_Click(object sender, EventArgs e)
        {
            iPCB atc = instrument as iPCB;
            // Column 0 holds the 1-based sequence number. After the renumbering below it equals
            // the item's position plus one, so it also locates the item to remove.
            int currindex = Convert.ToInt32(lstDataLoggerHeader.SelectedItems[0].Text);
            if (currindex > 0)
            {
                if (MessageBox.Show(iResource.GetString("MSGDeleteLogger"), String.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The record is addressed on the device by the Guid in sub-item 7, and the
                    // list changes only if the device reports success.
                    if (atc.DeleteDataLogging(lstDataLoggerHeader.SelectedItems[0].SubItems[7].Text))
                    {
                        lstDataLoggerHeader.Items[currindex - 1].Remove();
                        btnDataLoggerDelete.Enabled = false;
                        if (lstDataLoggerHeader.Items.Count > 0)
                        {
                            // Renumbering keeps column 0 equal to position plus one, which this
                            // handler relies on the next time it runs.
                            for (int i = 0; i < lstDataLoggerHeader.Items.Count; i++)
                            {
                                lstDataLoggerHeader.Items[i].SubItems[0].Text = (i + 1).ToString();
                            }
                        }
                        else
                        {
                            lstDataLoggerHeader.Items.Clear();
                            btnDataLoggerExport.Enabled = false;
                            btnDataLoggerDeleteALL.Enabled = false;
                        }
                    }
                    // The result list is cleared after any confirmed delete, whether it worked or
                    // not.
                    lstDataLoggerResult.Items.Clear();
                    this.Cursor = Cursors.Default;
                }

            }
            // The device is closed even when the user declines.
            atc.Close();

        }

        /// <summary>
        /// 删除所有
        /// </summary>
        private void btnDataLoggerDeleteALL_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), String.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                iPCB atc = instrument as iPCB;
                this.Cursor = Cursors.WaitCursor;
                // deleteAll does not change the list itself. On full success the list is cleared
                // here; on partial failure it is reloaded from the device, so only the remaining
                // records show.
                if (deleteAll())
                {
                    lstDataLoggerHeader.Items.Clear();
                    btnDataLoggerExport.Enabled = false;
                    btnDataLoggerDeleteALL.Enabled = false;
                }
                else
                {
                    btnDataLoggerRefresh_Click(null, null);//没有删除完全就刷新
                }
                lstDataLoggerResult.Items.Clear();
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// 从csv中将数据读到listview中
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="Spliter"></param>
        /// <param name="lv"></param>
        public static void ReadCSVToListView(string filePath, char Spliter, ListView lv, List<int> UnloadRowIndexList, int StartSequenseIndex)
        {
            try
            {

                // The file is read as UTF-8 line by line; i is the zero-based line number.
                System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader sr = new System.IO.StreamReader(fs, Encoding.UTF8);

                string strLine = "";
                int i = 0;
                while ((strLine = sr.ReadLine()) != null)
                {
                    // Lines whose number is in UnloadRowIndexList are skipped but still counted,
                    // so numbering stays tied to line positions.
                    if (!UnloadRowIndexList.Contains(i))
                    {
                        List<string> rowstrlist = strLine.Split(Spliter).ToList();

                        string seqid = i + 1 - StartSequenseIndex >= 1 ? (i + 1 - StartSequenseIndex).ToString() : "--";
                        rowstrlist.Insert(0, seqid);
                        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(rowstrlist.ToArray());
                        lv.Items.Add(item);
                    }
                    i++;
                }

                sr.Close();
                fs.Close();
            }
            catch (Exception ex)
            {

                // Errors are only logged; rows added before the error stay in the list.
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// 从csv中读取列名
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="Spliter"></param>
        public static List<string> ReadCSVColumnNames(string filePath, char Spliter)
        {
            List<string> listColumnHeaders = new List<string>();
            try
            {

                System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader sr = new System.IO.StreamReader(fs, Encoding.UTF8);

                string strLine = "";
                // Only the first line is read. On an empty file it is null, so Split throws and
                // the catch returns the empty list.
                strLine = sr.ReadLine();
                    listColumnHeaders = strLine.Split(Spliter).ToList();


                    // "NO." is inserted to match the sequence column that ReadCSVToListView
                    // inserts at position 0 of every row.
                    listColumnHeaders.Insert(0, "NO.");
                

                sr.Close();
                fs.Close();
                return listColumnHeaders;
            }
            catch (Exception ex)
            {

                LogWrapper.Exception(ex);
                return listColumnHeaders;
            }
        }

        /// <summary>
        /// 给label和图片附值
        /// </summary>
        /// <param name="dataFilePath"></param>
        /// <param name="imageFilePath"></param>
        private void GiveValue(string dataFilePath, string imageFilePath)
        {

               // Widths are looked up by column index, so the header count, meaning CSV columns
               // plus "NO.", must not exceed the ten widths listed.
               List<int> columnWidth = new List<int>{35,200,100,100,100,100,100,100,100,100};
                // Columns are cleared first, so loading another record does not append to the
                // previous record's columns.
                lstDataLoggerResult.Columns.Clear();
               List<string> colHeaderlist= ReadCSVColumnNames(dataFilePath,'\t');

               for (int i = 0; i < colHeaderlist.Count; i++)
               {
                   lstDataLoggerResult.Columns.Add(colHeaderlist[i], columnWidth[i],  HorizontalAlignment.Left);
               }
                
                ReadCSVToListView(dataFilePath, '\t', lstDataLoggerResult,new List<int>{0} ,2);

            Image imgInput = System.Drawing.Image.FromFile(imageFilePath);

            // Image.FromFile keeps the file open until the image is disposed. Copying into a new
            // Bitmap and disposing the original releases the cached PNG while the copy stays
            // displayed.
            Image newImage = new Bitmap(imgInput);

            imgInput.Dispose();

            pictureBox1.Image = newImage;
        }
        /// <summary>
        /// 从字符串中提取纯字母或数字
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string GetNumberAlpha(string source)
        {
            // Only ASCII letters and digits match, and matches are appended in order; for example
            // "1a2B-3c" gives "1a2B3c".
            string pattern = "[A-Za-z0-9]";//字母和数字
            string destStr = "";
            MatchCollection mc = Regex.Matches(source, @pattern);
            foreach (var i in mc)
            {
                destStr += i.ToString();
            }
            return destStr;
        }
        /// <summary>
        /// 根据listview创建datatable(包含表头)
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        private DataTable ListViewToDatatable(ListView lv, int columnIndex)
        {
            // The column count comes from the first item, so an empty list throws here, and later
            // rows are read only up to that count.
            int colCount = lv.Items[0].SubItems.Count;
            DataTable dt = new DataTable();
            for (int i = 0; i < colCount; i++)
            {
                dt.Columns.Add(new DataColumn());
            }
            foreach (ListViewItem item in lv.Items)
            {
                List<string> s = new List<string>();
                // The loop runs up to the first row's sub-item count. An out-of-range read is caught
                // and adds an empty cell. Empty texts are added as empty cells, so later values in
                // that row keep their columns.
                for (int i = columnIndex; i < colCount; i++)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                        {
                            s.Add(item.SubItems[i].Text);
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
        /// <summary>
        /// 删除所有数据
        /// </summary>
        /// <returns></returns>
        private bool deleteAll()
        {
            iPCB atc = instrument as iPCB;
            int counterror = 0;
            // Every record is attempted even after a failure; the result is true only if no
            // deletion failed.
            for (int i = 0; i < lstDataLoggerHeader.Items.Count; i++)
            {
                if (!atc.DeleteDataLogging(lstDataLoggerHeader.Items[i].SubItems[7].Text))
                {
                    counterror++;
                }
            }
            if (counterror > 0)
            { return false; }
            else return true;
        }
        #region WindowsCodes

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true; base.Dispose runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
