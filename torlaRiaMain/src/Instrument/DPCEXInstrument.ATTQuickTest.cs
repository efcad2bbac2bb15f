/*
 * Loads, shows, deletes and exports records read from the connected instrument on this form: auto
 * leak-test (ATT) records and quick-test records. Slow instrument reads run on worker threads.
 * Every ListView change is marshalled back through Invoke, and loading spinners are swapped with
 * the lists while data is pending. A record's file info rides on its ListViewItem.Tag, which later
 * selection, delete and export handlers read back. Exports fill an .xls template's "BaseInfo" and
 * "Certificate" sheets; for a .pdf target they write a temporary .xls beside it, convert it and
 * delete it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using torlaRia.Main.Resource;
using torlaRia.Main.Instrument.iUSBDevice;

namespace torlaRia.Main.Instrument
{
    public partial class DPCEXInstrument : Form
    {
        #region 自动检漏
        /// <summary>
        /// Rebuilds the ATT data grid from one ATTTestFileInfo passed as an object so the method
        /// can also serve as a thread start. Clearing, filling and re-enabling all happen inside a
        /// single Invoke, so they run on the UI thread whichever thread calls this.
        /// </summary>
        private void RefreshATTData(object param)
        {
            try
            {
                // The cast throws InvalidCastException for any other type, and the catch below
                // only logs it, leaving the grid untouched.
                ATTTestFileInfo fileInfo = (ATTTestFileInfo)param;
                this.Invoke(new MethodInvoker(() =>
                {
                    #region 清空
                    //清空列表
                    lstATTData.Items.Clear();
                    // Columns are cleared and re-added on every call, so repeated refreshes never
                    // stack duplicate headers.
                    lstATTData.Columns.Clear();
                    lstATTData.Refresh();
                    #endregion
                    #region 顺序
                    List<ListViewItem> itemList = new List<ListViewItem>();
                    // Builds one row per node in stored order, with a 1-based index in the first
                    // cell, so the third node gets index "3".
                    for (int i = 0; i < fileInfo.NodeData.Count; i++)//获取检漏数据
                    {
                        // Cell order must match the column order added below. ExportATTData reads
                        // cells by position and treats positions above 1 as measured values.
                        string[] tempValues = new string[] {
                                (i + 1).ToString(),
                                fileInfo.NodeData[i].Hours.ToString(),
                                fileInfo.NodeData[i].Pressure.ToString("F3"),
                                fileInfo.NodeData[i].Atm.ToString("F3"),
                                fileInfo.NodeData[i].Temp.ToString("F2"),
                                fileInfo.NodeData[i].Leakage.HasValue?fileInfo.NodeData[i].Leakage.Value.ToString("F3"):"0.000"
                            };
                        // Rows are collected first and added in one AddRange call rather than item
                        // by item.
                        ListViewItem lt = new ListViewItem(tempValues);
                        itemList.Add(lt);
                    }
                    #endregion
                    #region 展示
                    //设置列
                    lstATTData.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    // Only the header text comes from resources; the unit suffixes are fixed, so a
                    // translation changes the label but not the unit.
                    lstATTData.Columns.Add(iResource.GetString("Time") + "(h)", 200, HorizontalAlignment.Center);
                    lstATTData.Columns.Add(iResource.GetString("Pressure") + "(MPa)", 200, HorizontalAlignment.Center);
                    lstATTData.Columns.Add(iResource.GetString("Atmosphere") + "(MPa)", 200, HorizontalAlignment.Center);
                    lstATTData.Columns.Add(iResource.GetString("AmbientTemperature") + "(℃)", 200, HorizontalAlignment.Center);
                    lstATTData.Columns.Add(iResource.GetString("LeakAge") + "(m3/24h)", 200, HorizontalAlignment.Center);

                    // Any node whose Leakage has no value was already written as "0.000". A
                    // Pressure of 0.12345 shows as "0.123" and a Temp of 21.456 as "21.46".
                    lstATTData.Items.AddRange(itemList.ToArray());

                    // Enables the ATT actions only after the rows are in place, so an export
                    // started from them reads a filled grid.
                    SetControlState(torlaRia.Main.Base.LandDataType.ATTTest, true);
                    //显示
                    lstATTData.Visible = true;
                    // The spinner is hidden only on success; if the delegate throws, the catch
                    // logs and the spinner stays visible.
                    loadingCircleDataATT.Visible = false;
                    loadingCircleDataATT.Active = false;
                    #endregion
                }));
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so callers such as ExportAllATTData go on to
                // export whatever the grid holds.
                LogWrapper.Exception(e);
            }
        }
        /// <summary>
        /// Writes one ATT record to an .xls or .pdf. The header comes from the instrument and
        /// fileInfo, but the data table is copied from the lstATTData grid, not from
        /// fileInfo.NodeData. RefreshATTData must therefore have filled the grid for this same
        /// record first.
        /// </summary>
        void ExportATTData(string fileName, ATTTestFileInfo fileInfo)
        {
            try
            {
                // The culture read from the profile picks the template folder, for example
                // StartupPath\<culture>\Templates\<instrument class name>\ATTData.xls; a missing
                // template surfaces as an exception from the helper.
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                /* Xls文件路径 */
                string xlsPath = Application.StartupPath + "\\" + culture + "\\Templates\\" + InstrumentInstance.GetType().Name + "\\" + "ATTData.xls";
                /* 头部数据开始行号 */
                int rowIndex = 1;
                /* 头部数据开始列号 */
                int columnsIndex = 1;

                // The helper is opened on the template path; the template itself is not
                // overwritten, because output goes to the path passed to WriteToFile.
                torlaRia.helper.iNPOIExcelApplication excelApp = new torlaRia.helper.iNPOIExcelApplication(xlsPath);

                //头部数据
                List<Selbera.NPOI.Excel.NPOIValue> vlist = new List<Selbera.NPOI.Excel.NPOIValue>();
                // Instrument identity fills rows 1 to 5 of column 1. Row 3 always gets "/".
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex, columnsIndex, InstrumentInstance.Model));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 1, columnsIndex, InstrumentInstance.SerialNumber));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 2, columnsIndex, "/"));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 3, columnsIndex, InstrumentInstance.Version.ToString()));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 4, columnsIndex, InstrumentInstance.CustomName));
                //变化数据
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex, columnsIndex + 2, fileInfo.RecordFileName));
                // Record details fill rows 1 to 7 of column 3, two columns to the right of the
                // instrument block.
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 1, columnsIndex + 2, fileInfo.OperatorName));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 2, columnsIndex + 2, fileInfo.Date + " " + fileInfo.Time));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 3, columnsIndex + 2, fileInfo.Remarks));
                // Volume and ExpTime are written with fixed unit text, so a Volume of 2.5 becomes
                // "2.5 m3" and an ExpTime of 24 becomes "24 h".
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 4, columnsIndex + 2, string.Format("{0} m3", fileInfo.Volume)));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 5, columnsIndex + 2, string.Format("{0} h", fileInfo.ExpTime)));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 6, columnsIndex + 2, fileInfo.ModuleSN));
                excelApp.SetDataByLocation(vlist, "BaseInfo");

                // On the Certificate sheet, grid headers go on row 9 and grid row i goes on row 10
                // + i.
                int certRowIndex = 9;
                List<Selbera.NPOI.Excel.NPOIValue> attdataList = new List<Selbera.NPOI.Excel.NPOIValue>();
                List<List<string>> values = new List<List<string>>();

                // Start time for the hour column passed to AddATTPicture. It stays at DateTime's
                // default value when Date or Time is empty or fails to parse.
                DateTime t = new DateTime();
                // Each sample is taken as one hour after the previous one, so row i is stamped t +
                // i hours.
                int interval = 1;

                try
                {
                    // Both parts must be present before parsing. A parse failure is logged here
                    // and does not abort the export.
                    if (!String.IsNullOrEmpty(fileInfo.Time) && !String.IsNullOrEmpty(fileInfo.Date))
                    {
                        t = DateTime.Parse(fileInfo.Date + " " + fileInfo.Time);
                    }
                }
                catch (Exception e)
                {
                    LogWrapper.Exception(e);
                }

                //列标题数据
                var items = lstATTData.Items;
                // Copies the on-screen header text, including unit suffixes, into columns 0 onward
                // on the header row.
                for (int j = 0; j < lstATTData.Columns.Count; j++)
                {
                    attdataList.Add(new Selbera.NPOI.Excel.NPOIValue(certRowIndex, j, lstATTData.Columns[j].Text));
                }
                //内容数据
                for (int i = 0; i < lstATTData.Items.Count; i++)
                {
                    // Each ds list holds the row number (0-based), the computed timestamp, then
                    // the cells from position 2 on (pressure, atmosphere, temperature, leakage).
                    // It is handed to AddATTPicture.
                    List<string> ds = new List<string>();
                    ds.Add(i.ToString());
                    // Example: with i = 3 and interval 1, the stamp is the parsed start time plus
                    // three hours.
                    ds.Add(t.AddHours(i * interval).ToString());
                    for (int j = 0; j < lstATTData.Columns.Count; j++)
                    {
                        // Positions 0 and 1 are left out of ds because ds already holds its own
                        // index and timestamp. Every cell, including positions 0 and 1, still goes
                        // to the sheet below.
                        if (j > 1)
                            ds.Add(items[i].SubItems[j].Text);
                        // Sheet row for grid row i is certRowIndex + i + 1, so grid row 0 lands on
                        // sheet row 10.
                        attdataList.Add(new Selbera.NPOI.Excel.NPOIValue(certRowIndex + i + 1, j, items[i].SubItems[j].Text));
                    }
                    values.Add(ds);
                }
                //写入证书内容
                excelApp.SetDataByLocation(attdataList, "Certificate");

                // Only an exact lower-case ".pdf" extension takes this branch; any other extension
                // is written as .xls under the given name.
                if (System.IO.Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // The temporary workbook shares the target's name and folder with an .xls
                    // extension, so an existing .xls of that name is overwritten and then deleted.
                    string tempName = System.IO.Path.ChangeExtension(fileName, "xls");
                    excelApp.WriteToFile(tempName);
                    // A picture is added only with at least two rows, since a single point gives
                    // nothing to plot between.
                    if (lstATTData.Items.Count > 1)
                        AddATTPicture(culture, values, tempName);
                    Base.ExportHelper.XLSConvertToPDF(tempName, fileName);

                    // Short pause after conversion before the temporary workbook is deleted.
                    System.Threading.Thread.Sleep(100);
                    System.IO.File.Delete(tempName);
                }
                else
                {
                    // In the .xls branch the written file is the final output, and any picture is
                    // added to it in place.
                    excelApp.WriteToFile(fileName);
                    if (lstATTData.Items.Count > 1)
                        AddATTPicture(culture, values, fileName);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown so the caller can report a failed export.
                LogWrapper.Exception(e);
                throw;
            }
        }
        /// <summary>
        /// Exports every record in lstATTList into folderPath, one file per record, by loading each
        /// into the grid and then exporting the grid.
        /// </summary>
        void ExportAllATTData(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                // Items are handled in list order. The first exception stops the loop, so later
                // records are not exported.
                for (int i = 0; i < lstATTList.Items.Count; i++)
                {
                    // Marks the item selected so the list shows which record is being exported;
                    // earlier items are not deselected.
                    lstATTList.Items[i].Selected = true;
                    // The Tag must hold an ATTTestFileInfo, as set when the list was filled.
                    ATTTestFileInfo fileInfo = (ATTTestFileInfo)lstATTList.Items[i].Tag;

                    // Example: CustomName "A" and RecordFileName "R1" give "A_R1_" followed by a
                    // yyyyMMddHHmmss timestamp, before the extension is added.
                    string fileName = InstrumentInstance.CustomName + "_" + fileInfo.RecordFileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Characters not allowed in file names are replaced with "_"; the name is then
                    // adjusted against files already in folderPath.
                    string safeFileName = Helper.UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    safeFileName = Helper.UtilitiesHelper.ChangeConflictFileName(safeFileName, folderPath);
                    if (IsExportAsPDF)
                    {
                        fileName = folderPath + "\\" + safeFileName + ".pdf";
                    }
                    else
                    {
                        fileName = folderPath + "\\" + safeFileName + ".xls";
                    }
                    // Fills the grid synchronously before the export reads it. Invoke runs the
                    // delegate immediately when called on the UI thread and otherwise waits for it
                    // to finish.
                    RefreshATTData(fileInfo);
                    ExportATTData(fileName, fileInfo);
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                throw;
            }
        }
        #endregion

        #region 快校验
        /// <summary>
        /// Button handler that reloads the quick-test record list from the instrument.
        /// </summary>
        private void btnRefreshQTText_Click(object sender, EventArgs e)
        {
            RefreshQuickTestInfo();
        }
        /// <summary>
        /// Resets both quick-test lists, shows the spinner, disables the quick-test actions and
        /// starts DoWorkQuickTest on a new thread, so the caller returns before the list is filled.
        /// </summary>
        public void RefreshQuickTestInfo()
        {
            try
            {
                lstQTTestList.Items.Clear();
                lstQTTestDataList.Items.Clear();
                lstQTTestList.Visible = false;
                loadingCircleQuickTestList.Visible = true;
                loadingCircleQuickTestList.Active = true;

                // The data grid's columns are dropped too; they come back when a record is
                // selected and RefreshQuickTestData runs.
                lstQTTestDataList.Columns.Clear();
                SetControlState(Base.LandDataType.QuickTest, false);
                // A new thread is created on every call, so rapid clicks can run several loads at
                // once against the same lists.
                System.Threading.Thread work = new Thread(() =>
                {
                    DoWorkQuickTest();
                });
                work.Start();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// Runs on the worker thread started by RefreshQuickTestInfo. Only the file count is read
        /// here; the rest of the work is done inside the Invoke on the UI thread.
        /// </summary>
        private void DoWorkQuickTest()
        {
            try
            {
                List<ListViewItem> lstQTTests = new List<ListViewItem>();

                // Asks the instrument how many quick-test records it stores; this blocking call is
                // why the method runs off the UI thread.
                int qtTestFileCount = InstrumentInstance.GetFileCount(DataManagerType.QuickTestRecord);
                this.Invoke(new MethodInvoker(() =>
                {
                    // With no records, the UI is restored and the list is left empty. It keeps
                    // whatever columns it had before.
                    if (qtTestFileCount < 1)//没有检测到更多的数据
                    {
                        loadingCircleQuickTestList.Visible = false;
                        loadingCircleQuickTestList.Active = false;
                        lstQTTestList.Visible = true;
                        lstQTTestList.Enabled = true;
                        SetControlState(Base.LandDataType.QuickTest, false);
                        return;
                    }

                    // Reads all record infos from index 0 up to the count. This call runs inside
                    // the Invoke delegate, so it blocks the UI thread while it lasts.
                    List<QuickTestFileInfo> fileInfos = InstrumentInstance.GetQuickTestFileInfos(0, qtTestFileCount);
                    if (fileInfos != null)
                    {
                        // The 1-based display index follows the order the instrument returned, so
                        // the first info is shown as "1".
                        int index = 0;
                        foreach (QuickTestFileInfo lt in fileInfos)
                        {
                            ListViewItem lv = new ListViewItem(new string[]{string.Format("{0}", index + 1),
                                                lt.Name,
                                                lt.CreateDate,
                                                lt.UpdateDate});
                            // The QuickTestFileInfo on the Tag is what selection and delete read
                            // back later.
                            lv.Tag = lt;
                            lstQTTests.Add(lv);
                            index++;
                        }
                    }

                    // ListView.Clear removes both items and columns, so the four columns below are
                    // not duplicated on reload.
                    lstQTTestList.Clear();
                    #region 页面设置
                    lstQTTestList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstQTTestList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstQTTestList.Columns.Add(iResource.GetString("CreateDate"), 150, HorizontalAlignment.Center);
                    lstQTTestList.Columns.Add(iResource.GetString("UpdateDate"), 150, HorizontalAlignment.Center);
                    #endregion

                    foreach (ListViewItem item in lstQTTests)
                    {
                        lstQTTestList.Items.Add(item);
                    }

                    loadingCircleQuickTestList.Visible = false;
                    loadingCircleQuickTestList.Active = false;
                    lstQTTestList.Visible = true;
                    lstQTTestList.Enabled = true;
                    // Actions stay disabled after the list loads; they are enabled only once a
                    // record is selected and its data requested.
                    SetControlState(Base.LandDataType.QuickTest, false);
                }));
            }
            catch (Exception ex)
            {
                // Only the count read and the Invoke body can throw here. The warning is shown on
                // the UI thread and the spinner is left as it was.
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"),
                        string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));

                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// Deletes the first selected quick-test record on the instrument after a Yes/No prompt,
        /// then reloads the list.
        /// </summary>
        private void btnDeleteQTTest_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The prompt is shown even with nothing selected; answering Yes then does nothing.
            if ((result == DialogResult.Yes) && (lstQTTestList.SelectedIndices.Count > 0))
            {
                try
                {
                    lstQTTestList.Enabled = false;
                    SetControlState(Base.LandDataType.QuickTest, false);
                    // Get FileName
                    QuickTestFileInfo tempFileInfo = (QuickTestFileInfo)lstQTTestList.SelectedItems[0].Tag;
                    // Delete file 
                    bool resu = InstrumentInstance.DeleteFileByName(DataManagerType.QuickTestRecord, tempFileInfo.ID);
                    // The instrument's result only changes the message shown; the list is reloaded
                    // either way.
                    if (resu)
                    {
                        MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("LogData_Delete_Succeed"),
                            torlaRia.Main.Resource.iResource.GetString("Message_Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("LogData_Delete_Failed"),
                            torlaRia.Main.Resource.iResource.GetString("Message_Warning"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Reloading rebuilds the list and disables the actions until a new selection
                    // is made.
                    RefreshQuickTestInfo();
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
            return;
        }
        /// <summary>
        /// Removes every quick-test record from the instrument after confirmation, reports the
        /// outcome and reloads the list.
        /// </summary>
        private void btnDeleteAllQTTest_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    lstLeakList.Enabled = false;
                    SetControlState(Base.LandDataType.QuickTest, false);
                    // Delete file 
                    bool resu = InstrumentInstance.DeleteAllFiles(DataManagerType.QuickTestRecord);
                    if (resu)
                    {
                        MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("LogData_Delete_Succeed"),
                            torlaRia.Main.Resource.iResource.GetString("Message_Info"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("LogData_Delete_Failed"),
                            torlaRia.Main.Resource.iResource.GetString("Message_Warning"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshQuickTestInfo();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// Exports the first selected quick-test record while the quick-test tab and list are
        /// disabled.
        /// </summary>
        private void btnExportQTTest_Click(object sender, EventArgs e)
        {
            try
            {
                tabQuick.Enabled = false;
                lstQTTestList.Enabled = false;
                // With no selection, SelectedItems[0] throws; the catch only logs it and the
                // finally re-enables the controls.
                ExportCommon(DataManagerType.QuickTestRecord, lstQTTestList.SelectedItems[0], false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                // Re-enabling sits in finally so the controls come back after both success and
                // failure.
                tabQuick.Enabled = true;
                lstQTTestList.Enabled = true;
            }
        }
        private void btnExportAllQTTest_Click(object sender, EventArgs e)
        {
            try
            {
                tabQuick.Enabled = false;
                lstQTTestList.Enabled = false;
                // Exports all quick-test records; the tab stays disabled for the whole run because
                // the call is synchronous.
                ExportAllCommon(DataManagerType.QuickTestRecord, false);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabQuick.Enabled = true;
                lstQTTestList.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the data grid on every selection change, then loads the newly selected record on
        /// a worker thread. A deselection leaves the grid empty.
        /// </summary>
        private void lstQTTestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetControlState(Base.LandDataType.QuickTest, false);
                lstQTTestDataList.Columns.Clear();
                lstQTTestDataList.Items.Clear();

                if (lstQTTestList.SelectedIndices.Count > 0)
                {
                    lstQTTestDataList.Visible = false;
                    loadingCircleQuickTestData.Visible = true;
                    loadingCircleQuickTestData.Active = true;

                    // RefreshQuickTestData takes the record as its object parameter, so it can be
                    // started as a parameterized thread.
                    Thread worker = new Thread(RefreshQuickTestData);
                    // The worker uses the form thread's UI culture, so culture-dependent lookups
                    // made on it match the interface language.
                    worker.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    worker.Name = "RefreshQuickTestData";
                    // The selected item's Tag, a QuickTestFileInfo, is passed as the thread
                    // argument.
                    worker.Start(lstQTTestList.SelectedItems[0].Tag);

                    // Actions are enabled right away, before the data arrives;
                    // RefreshQuickTestData enables them again once the grid is filled.
                    SetControlState(Base.LandDataType.QuickTest, true);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// Reads one quick-test record's data on the worker thread, then fills the data grid and
        /// stores the data on the grid's Tag inside an Invoke.
        /// </summary>
        private void RefreshQuickTestData(object param)
        {
            try
            {
                QuickTestFileInfo tempFileInfo = (QuickTestFileInfo)param;
                // Blocking instrument read; only this call and the cast above run off the UI
                // thread.
                QuickTestData fileDatas = InstrumentInstance.GetQuickTestData(tempFileInfo);

                // An exception thrown inside this delegate comes back through Invoke to this
                // thread and is handled by the catch below.
                this.Invoke(new MethodInvoker(() =>
                {

                    lstQTTestDataList.Items.Clear();
                    lstQTTestDataList.Columns.Clear();

                    List<ListViewItem> itemList = new List<ListViewItem>();
                    #region 顺序
                    {
                        // With no data rows, only the headers are shown and the grid stays empty.
                        if (fileDatas.DataLists != null)
                        {
                            List<string[]> records = GetQuickTestDatas(fileDatas);
                            for (int i = 0; i < records.Count; i++)
                            {
                                ListViewItem lt = new ListViewItem(records[i]);
                                itemList.Add(lt);
                            }
                        }
                    }
                    #endregion

                    // Headers come from the same helper used by ExportQuickTestData, so the screen
                    // and the exported certificate share column titles.
                    string[] header = GetQuickTestDataTitle(fileDatas);
                    for (int i = 0; i < header.Length; i++)
                    {
                        // The first column, the index, is 50 wide and every other column 200.
                        int intWidth = (i == 0 ? 50 : 200);
                        lstQTTestDataList.Columns.Add(header[i], intWidth, HorizontalAlignment.Center);
                    }
                    SetControlState(Base.LandDataType.QuickTest, true);
                    lstQTTestDataList.Items.AddRange(itemList.ToArray());
                    // The loaded QuickTestData is kept on the grid's Tag, so the record can be
                    // reused later without reading the instrument again.
                    lstQTTestDataList.Tag = fileDatas;

                    lstQTTestDataList.Visible = true;
                    loadingCircleQuickTestData.Visible = false;
                    loadingCircleQuickTestData.Active = false;
                }));
            }
            catch (Exception ex)
            {
                // InvokeIfOpen is used here so the failure path still runs if the form is closing.
                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    // Nothing was loaded, so there is nothing to export; delete stays available.
                    btnExportQTTest.Enabled = false;
                    lstQTTestDataList.Visible = true;
                    loadingCircleQuickTestData.Visible = false;
                    loadingCircleQuickTestData.Active = false;
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"),
                        string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Writes one quick-test record to an .xls or .pdf from the QuickTest.xls template for this
        /// instrument class and culture. A null quickTestData writes nothing and returns quietly.
        /// </summary>
        void ExportQuickTestData(string fileName, QuickTestFileInfo fileInfo, QuickTestData quickTestData)
        {
            try
            {
                if (quickTestData == null)
                    return;
                // The culture from the profile picks the template folder, as in ExportATTData.
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                /* Xls文件路径 */
                string xlsPath = Application.StartupPath + "\\" + culture + "\\Templates\\" + InstrumentInstance.GetType().Name + "\\" + "QuickTest.xls";
                /* 头部数据开始行号 */
                int rowIndex = 1;
                /* 头部数据开始列号 */
                int columnsIndex = 1;

                torlaRia.helper.iNPOIExcelApplication excelApp = new torlaRia.helper.iNPOIExcelApplication(xlsPath);

                //头部数据
                List<Selbera.NPOI.Excel.NPOIValue> vlist = new List<Selbera.NPOI.Excel.NPOIValue>();
                // Instrument identity fills rows 1 to 5 of column 1. Row 3 always gets "/".
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex, columnsIndex, InstrumentInstance.Model));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 1, columnsIndex, InstrumentInstance.SerialNumber));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 2, columnsIndex, "/"));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 3, columnsIndex, InstrumentInstance.Version.ToString()));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 4, columnsIndex, InstrumentInstance.CustomName));
                //变化数据
                string date = DateTime.Parse(quickTestData.SaveInfo.Date + " " + quickTestData.SaveInfo.Time).ToString("yyyy/MM/dd HH:mm:ss");
                // The setpoint takes its unit from the input range's unit text and is printed only
                // for pressure switches.
                Selbera.Domain.Mechanics.Pressure setpoint = new Pressure(quickTestData.Setting.SetPoint, Unit.Parse(quickTestData.Setting.InputRange.Unit));
                // Every enum-to-text mapping below starts at "/", so an unlisted value is exported
                // as "/".
                string funcType = "/";
                switch (quickTestData.Setting.TransformMethod)
                {
                    case QuickTestTransformMethod.Linear:
                        funcType = iResource.GetString("TransferFunction_Linear");
                        break;
                    case QuickTestTransformMethod.SqRoot:
                        funcType = iResource.GetString("TransferFunction_SqRoot");
                        break;
                }
                string gaugeType = "/";
                switch (quickTestData.Setting.PressType)
                {
                    case 0://表压
                        gaugeType = iResource.GetString("PressureForm_G");
                        break;
                    case 1://绝压
                        gaugeType = iResource.GetString("PressureForm_A");
                        break;
                    case 2://差压
                        gaugeType = iResource.GetString("PressureForm_D");
                        break;
                }
                string testType = "/";
                switch (quickTestData.Setting.OutputType)
                {
                    case TestOutputType.PressureGuage:
                        testType = iResource.GetString("QuickTestType_PressureGuage");
                        break;
                    case TestOutputType.PressureTransmitterV:
                        testType = iResource.GetString("QuickTestType_PressureTransmitterV");
                        break;
                    case TestOutputType.PressureTransmittermA:
                        testType = iResource.GetString("QuickTestType_PressureTransmittermA");
                        break;
                    case TestOutputType.PressureTransmitterHART:
                        testType = iResource.GetString("QuickTestType_PressureTransmitterHART");
                        break;
                    case TestOutputType.PressureSwitch:
                        testType = iResource.GetString("QuickTestType_PressureSwitch");
                        break;
                }
                string actionType = "/";
                if (quickTestData.Setting.OutputType == TestOutputType.PressureSwitch)
                {
                    // Switch action is "ON" text when ActionType is true and "OFF" text otherwise;
                    // non-switch tests keep "/".
                    actionType = quickTestData.Setting.ActionType ? iResource.GetString("LogState_ON") : iResource.GetString("LogState_OFF");
                }

                // Record fields fill column 3 from row 1 down to row 14 in a fixed order that must
                // match the template's labels.
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex, columnsIndex + 2, quickTestData.SaveInfo.Name));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 1, columnsIndex + 2, quickTestData.SaveInfo.Operator));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 2, columnsIndex + 2, date));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 3, columnsIndex + 2, quickTestData.SaveInfo.Note));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 4, columnsIndex + 2, quickTestData.Setting.TestType));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 5, columnsIndex + 2, testType));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 6, columnsIndex + 2, quickTestData.Setting.InputModuleSN));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 7, columnsIndex + 2, TRangeToString(quickTestData.Setting.InputRange)));
                // Gauges and switches get "/" for output range and transfer function. Transmitter
                // types get the output range on row 9 and the transfer function on row 10.
                if (quickTestData.Setting.OutputType == TestOutputType.PressureGuage || quickTestData.Setting.OutputType == TestOutputType.PressureSwitch)
                {
                    vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 9, columnsIndex + 2, "/"));
                    vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 8, columnsIndex + 2, "/"));
                }
                else
                {
                    vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 9, columnsIndex + 2, funcType));
                    vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 8, columnsIndex + 2, TRangeToString(quickTestData.Setting.OutputRange)));
                }
                // Accuracy is rounded to seven decimals before the percent sign, so 0.0500000001
                // becomes "0.05 %".
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 10, columnsIndex + 2, string.Format("{0} %", Math.Round(quickTestData.Setting.Accuracy, 7))));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 11, columnsIndex + 2, actionType));
                // Only switches show a setpoint, and an empty one still shows "/".
                if (quickTestData.Setting.OutputType == TestOutputType.PressureSwitch)
                    vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 12, columnsIndex + 2, setpoint.IsEmpty() ? "/" : setpoint.ToString()));
                else
                    vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 12, columnsIndex + 2, "/"));
                vlist.Add(new Selbera.NPOI.Excel.NPOIValue(rowIndex + 13, columnsIndex + 2, gaugeType));
                excelApp.SetDataByLocation(vlist, "BaseInfo");

                // On the Certificate sheet, data titles go on row 16 and record i on row 17 + i.
                // The error summary goes on rows 14 and 15.
                int certRowIndex = 16;
                List<Selbera.NPOI.Excel.NPOIValue> certList = new List<Selbera.NPOI.Excel.NPOIValue>();
                string[] qtDt = GetQuickTestDataTitle(quickTestData);
                for (int j = 0; j < qtDt.Length; j++)
                {
                    certList.Add(new Selbera.NPOI.Excel.NPOIValue(certRowIndex, j, qtDt[j]));
                }
                // Without data lists the certificate keeps only its title row, and the error block
                // below is skipped.
                List<string[]> record = quickTestData.DataLists != null ? GetQuickTestDatas(quickTestData) : new List<string[]>();
                for (int i = 0; i < record.Count; i++)
                {
                    for (int j = 0; j < record[i].Length; j++)
                    {
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(certRowIndex + i + 1, j, record[i][j]));
                    }
                }
                //错误值
                List<double> xs = quickTestData.DataLists != null ? quickTestData.DataLists.Select(s => s.Input).ToList() : new List<double>();
                List<double> ys = quickTestData.DataLists != null ? quickTestData.DataLists.Select(s => s.Output).ToList() : new List<double>();

                int resultRowIndex = 14;
                // Switches get repeatability, setpoint error and deadband. Every other type gets a
                // single display error, with "/" in the three remaining cells.
                if (quickTestData.DataLists != null && quickTestData.Setting.OutputType == TestOutputType.PressureSwitch)
                {
                    SwtichErrorResult result = InstrumentInstance.CalculateQuickTestSwitchError(xs, ys, quickTestData.Setting);
                    // When the calculation returns null, the four result cells are left as the
                    // template has them.
                    if (result != null)
                    {
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex, 1, "/"));
                        // Error percentages are written to three decimals, so 0.1234 becomes
                        // "0.123 %". Deadband is written without a unit.
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex, 3, result.RepeatErrorOfSpan.ToString("f3") + " %"));
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex + 1, 1, result.SetpointErrorOfSpan.ToString("f3") + " %"));
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex + 1, 3, result.Deadband.ToString("f3")));
                    }
                }
                else if (quickTestData.DataLists != null)
                {
                    ErrorResult result = InstrumentInstance.CalculateQuickTestMaxError(xs, ys, quickTestData.Setting);
                    if (result != null)
                    {
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex, 1, result.DisplayError.ToString("f3")));
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex, 3, "/"));
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex + 1, 1, "/"));
                        certList.Add(new Selbera.NPOI.Excel.NPOIValue(resultRowIndex + 1, 3, "/"));
                    }
                }

                //写入证书内容
                excelApp.SetDataByLocation(certList, "Certificate");

                // As in ExportATTData, only an exact ".pdf" extension is converted, through a
                // temporary .xls that is then deleted; no picture is added for quick tests.
                if (System.IO.Path.GetExtension(fileName).Equals(".pdf"))
                {
                    string tempName = System.IO.Path.ChangeExtension(fileName, "xls");
                    excelApp.WriteToFile(tempName);
                    Base.ExportHelper.XLSConvertToPDF(tempName, fileName);

                    // Short pause after conversion before the temporary workbook is deleted.
                    System.Threading.Thread.Sleep(100);
                    System.IO.File.Delete(tempName);
                }
                else
                {
                    excelApp.WriteToFile(fileName);
                }
            }
            catch (Exception e)
            {
                // Logged and rethrown, so the caller decides how to report a failed export.
                LogWrapper.Exception(e);
                throw;
            }
        }
        #endregion
    }
}
