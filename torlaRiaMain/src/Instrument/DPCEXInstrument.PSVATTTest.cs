/*
 * Drives the PSV and ATT test-record tabs of the instrument form: it lists stored test files,
 * shows one record's samples, deletes records and exports them to an Excel template or PDF. Each
 * refresh clears the list and shows a loading circle on the UI thread, then starts a worker thread
 * that reads from InstrumentInstance. The worker hands results back through Invoke, which rebuilds
 * the list, hides the circle and sets control state. Choosing a list row loads that record's data
 * into a second list view in the same way. The PSV export reads that list view, so a record's data
 * must be loaded before it is exported.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Instrument;
using torlaRia.Main.Localization;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Domain;
using torlaRia.Main.Base;
using Selbera.NPOI.Excel;
using torlaRia.helper;
using Selbera.Domain.DataProcessing;
using torlaRia.Main.Instrument.iUSBDevice;
using System.IO;
using torlaRia.Main.Forms.Dialogs;
using torlaRia.Main.Print;
using torlaRia.Main.Helper;
#endregion
namespace torlaRia.Main.Instrument
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    public partial class DPCEXInstrument : Form
    {
        /// <summary>
        /// Flips the visibility of the snapshot tab on each call and does nothing when the tab
        /// field is null.
        /// </summary>
        public void HideOrDisplay()
        {
            if (tabSnapShot != null)
                tabSnapShot.Visible = !tabSnapShot.Visible;
        }

        /// <summary>
        /// Builds a text of the form "(lower~upper)unit", turning the range's unit id into an
        /// integer and then into a Unit. For example Lrv 0 and Urv 100 give "(0~100)" followed by
        /// that unit's text. If the conversion or parse throws, the error is logged and the fixed
        /// text "(---)---" is returned, so callers always get a string.
        /// </summary>
        public string ConvertRangeToStr(Range range)
        {
            try
            {
                return string.Format("({0}~{1}){2}", range.Lrv, range.Urv, Unit.Parse(DataConverter.ICStringToInt32(range.UnitId)));
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
                return "(---)---";
            }
        }

        private void ribbonPSVRefresh_Click(object sender, EventArgs e)
        {
            RefreshPSVInfo();
        }
        /// <summary>
        /// Loads the selected PSV record's samples on a worker thread. While IsExportingAll is set
        /// it returns at once, so an export loop can change the selection without starting
        /// background loads.
        /// </summary>
        private void lstPSVList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsExportingAll)
                return;
            try
            {
                // The data view is emptied before the load starts, so that if nothing is selected
                // it stays empty and the PSV controls stay disabled.
                SetControlState(LandDataType.PSVTest, false);
                lstPSVData.Columns.Clear();
                lstPSVData.Items.Clear();
                lstPSVData.Refresh();
                if (lstPSVList.SelectedIndices.Count > 0)
                {
                    lstPSVData.Visible = false;
                    loadingCircleDataPSV.Visible = true;
                    loadingCircleDataPSV.Active = true;

                    // RefreshPSVData fills the data view and hides the loading circle later
                    // through Invoke. This handler returns without waiting for it.
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(RefreshPSVData));
                    // Gives the worker the form's UI culture, so any culture-dependent work done
                    // on it matches the form.
                    thread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    thread.Name = "RefreshLeakData";
                    // The row's Tag holds the PSVTestFileInfo that DoWorkPSV attached, and it
                    // reaches RefreshPSVData as the thread parameter.
                    thread.Start(lstPSVList.SelectedItems[0].Tag);
                    // Controls are enabled here before the worker finishes, and RefreshPSVData
                    // enables them again when its data is shown.
                    SetControlState(LandDataType.PSVTest, true);
                }
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
        }
        /// <summary>
        /// Asks for confirmation, deletes every stored PSV test file on the instrument, reports the
        /// outcome and reloads the list. Any exception, including one from the delete call, is
        /// caught and logged.
        /// </summary>
        private void btnDeleteAllPSVTest_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult r = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.Yes)
                {

                    lstLeakList.Enabled = false;
                    SetControlState(LandDataType.PSVTest, false);
                    if (InstrumentInstance.DeleteAllFiles(DataManagerType.PSVTestFile))
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Runs after both success and failure, so the list always reflects what is
                    // still on the instrument.
                    RefreshPSVInfo();
                }
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
        }
        /// <summary>
        /// Deletes the selected PSV record by its file name after confirmation. If the user agrees
        /// but no row is selected, nothing happens.
        /// </summary>
        private void btnDeletePSVTest_Click(object sender, EventArgs e)
        {
            DialogResult r = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r == DialogResult.Yes)
            {

                if (lstPSVList.SelectedIndices.Count > 0)
                {
                    try
                    {
                        lstPSVList.Enabled = false;
                        SetControlState(LandDataType.PSVTest, false);
                        // The file is identified by the RecordFileName of the PSVTestFileInfo
                        // stored in the row's Tag.
                        PSVTestFileInfo file = lstPSVList.SelectedItems[0].Tag as PSVTestFileInfo;
                        if (InstrumentInstance.DeleteFileByName(DataManagerType.PSVTestFile, file.RecordFileName))
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // RefreshPSVInfo rebuilds the list, and DoWorkPSV re-enables it, so the
                        // Enabled = false above does not last.
                        RefreshPSVInfo();
                    }
                    catch (Exception exc)
                    {
                        LogWrapper.Exception(exc);
                    }
                }
            }
        }
        /// <summary>
        /// Disables the logging tab while the shared export routine runs for every PSV file. The
        /// finally block enables it again even when the export throws.
        /// </summary>
        private void btnPSVTestExportAll_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstLeakList.Enabled = false;
                ExportAllCommon(DataManagerType.PSVTestFile, false);
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstLeakList.Enabled = true;
            }
        }
        /// <summary>
        /// Exports only the selected PSV record through the shared export routine. With no
        /// selection, SelectedItems[0] throws ArgumentOutOfRangeException, which the catch logs
        /// before the finally block enables the controls again.
        /// </summary>
        private void btnPSVTestExport_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstLeakList.Enabled = false;
                ExportCommon(DataManagerType.PSVTestFile, lstPSVList.SelectedItems[0], false);
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstLeakList.Enabled = true;
            }
        }
        /// <summary>
        /// Starts a reload of the PSV record list. The UI thread clears both views and shows the
        /// loading circle, and DoWorkPSV on a new thread does the device read.
        /// </summary>
        public void RefreshPSVInfo()
        {
            try
            {
                lstPSVList.Items.Clear();
                lstPSVData.Items.Clear();

                lstPSVList.Visible = false;
                loadingCirclelstPSVList.Visible = true;
                loadingCirclelstPSVList.Active = true;

                // Clearing the data columns now means a record shown before the reload does not
                // stay visible under the new list.
                lstPSVData.Columns.Clear();
                SetControlState(LandDataType.PSVTest, false);
                new System.Threading.Thread(() =>
                {
                    DoWorkPSV();
                }).Start();
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
        }

        /// <summary>
        /// Runs on a worker thread. It reads the PSV file count from the instrument, then uses
        /// Invoke to fetch the file infos and rebuild the list on the UI thread.
        /// </summary>
        private void DoWorkPSV()
        {
            try
            {
                List<ListViewItem> lstPSVs = new List<ListViewItem>();
                // This count is the only device call made on the worker itself.
                // GetPSVTestFileInfos below runs inside the Invoke delegate on the UI thread.
                int leakCount = InstrumentInstance.GetFileCount(DataManagerType.PSVTestFile);
                // Control.Invoke blocks until the delegate finishes, and any exception the
                // delegate throws is raised again on this thread, where the outer catch handles
                // it.
                this.Invoke(new MethodInvoker(() =>
                {
                    // With zero or fewer files the list keeps the empty state RefreshPSVInfo left,
                    // with no columns. The circle is hidden and the PSV controls stay disabled.
                    if (leakCount < 1)
                    {
                        loadingCirclelstPSVList.Visible = false;
                        loadingCirclelstPSVList.Active = false;
                        lstPSVList.Visible = true;
                        lstPSVList.Enabled = true;
                        SetControlState(LandDataType.PSVTest, false);
                        return;
                    }

                    // The file count and 0 are passed to ask for the records that were counted
                    // above.
                    List<PSVTestFileInfo> leakInfos = InstrumentInstance.GetPSVTestFileInfos(leakCount, 0);

                    // Gives the 1-based number in the first column, so the third record shows "3".
                    int nCount = 0;
                    foreach (PSVTestFileInfo tmpLeak in leakInfos)
                    {
                        // The order of these texts must match the order of the columns added
                        // below, because a ListViewItem maps its texts to columns by position.
                        ListViewItem item = new ListViewItem(new string[] { 
                                string.Format("{0}", nCount + 1),
                                tmpLeak.RecordFileName,
                                tmpLeak.ModuleSN,
                                tmpLeak.OperatorName,
                                string.Format("{0}{1}",tmpLeak.testTimeSeconds,DateTimeFormat.S),
                                tmpLeak.maxPressureValue+" "+tmpLeak.pressureUnit,
                                tmpLeak.Date+" "+tmpLeak.Time,
                                tmpLeak.Remarks
                            });
                        // The Tag carries the full info object, which the selection, delete and
                        // export handlers read back.
                        item.Tag = tmpLeak;
                        lstPSVs.Add(item);

                        nCount++;
                    }

                    // Clear removes both items and columns, so the columns added next do not pile
                    // up when the list is reloaded.
                    lstPSVList.Clear();
                    lstPSVList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstPSVList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstPSVList.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                    lstPSVList.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstPSVList.Columns.Add(iResource.GetString("TestTimeSeconds"), 150, HorizontalAlignment.Center);
                    lstPSVList.Columns.Add(iResource.GetString("MaxP"), 150, HorizontalAlignment.Center);
                    lstPSVList.Columns.Add(iResource.GetString("CreateDate"), 150, HorizontalAlignment.Center);
                    lstPSVList.Columns.Add(iResource.GetString("Note"), 150, HorizontalAlignment.Center);

                    foreach (ListViewItem item in lstPSVs)
                    {
                        lstPSVList.Items.Add(item);
                    }
                    loadingCirclelstPSVList.Visible = false;
                    loadingCirclelstPSVList.Active = false;
                    lstPSVList.Visible = true;
                    lstPSVList.Enabled = true;
                    // Controls stay disabled after a list load because no record is selected yet.
                    // They are enabled once the selected record's data is loaded.
                    SetControlState(LandDataType.PSVTest, false);
                }));

            }
            catch (Exception ex)
            {
                // Invoke is needed because the message box has to be owned by the UI thread; if
                // the form is already closed, the Invoke failure is logged and the thread ends.
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }));
                }
                catch (Exception invokeExc)
                {
                    LogWrapper.Exception(invokeExc);
                }
                LogWrapper.Exception(ex);
            }
        }
        /// <summary>
        /// Worker-thread entry that reads all samples of one PSV record and then shows them in the
        /// data view through Invoke. ExportAllPSVData also calls it directly on the UI thread, and
        /// there Invoke runs the delegate at once, so the view is filled before the export reads
        /// it.
        /// </summary>
        private void RefreshPSVData(object param)
        {
            try
            {
                PSVTestFileInfo fileInfo = (PSVTestFileInfo)param;
                // The read is done through DivideObtainData with this form's PackageCount, and it
                // runs before Invoke so that the UI thread is not blocked while data arrives.
                PSVTestStruct fileDatas = DivideObtainData<PSVTestStruct>(fileInfo, this.PackageCount, 0);
                this.Invoke(new MethodInvoker(() =>
                {
                    lstPSVData.Items.Clear();
                    lstPSVData.Columns.Clear();
                    lstPSVData.Refresh();
                    List<ListViewItem> items = new List<ListViewItem>();
                    // When Datas is null only the two column headers are added, which leaves an
                    // empty table with its headings.
                    if (fileDatas.LeakTestDatas.Datas != null)
                    {
                        for (int nIndex = 0; nIndex < fileDatas.LeakTestDatas.Datas.Count; nIndex++)
                        {
                            // Each sample becomes a 1-based index and the value formatted with
                            // three decimals, so 1.5 is shown as "1.500".
                            ListViewItem item = new ListViewItem(new string[]{
                                   (nIndex + 1).ToString(),
                                 fileDatas.LeakTestDatas.Datas[nIndex].ToString("F3")
                               });
                            items.Add(item);
                        }

                    }
                    lstPSVData.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    // The record's own pressure unit goes into the header, for example
                    // "Pressure(kPa)" when the unit text is kPa.
                    lstPSVData.Columns.Add(iResource.GetString("Pressure") + "(" + fileInfo.pressureUnit + ")", 200, HorizontalAlignment.Center);
                    lstPSVData.Items.AddRange(items.ToArray());

                    SetControlState(LandDataType.PSVTest, true);

                    lstPSVData.Visible = true;
                    loadingCircleDataPSV.Visible = false;
                    loadingCircleDataPSV.Active = false;
                }));
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
        }
        /// <summary>
        /// Fills an Excel template with the instrument's and the record's base info and the rows
        /// currently in lstPSVData, then writes an .xls file or converts it to PDF. Errors are
        /// logged and rethrown so the caller sees the failure.
        /// </summary>
        private void ExportPSVData(string fileName, PSVTestFileInfo fileInfo)
        {
            try
            {
                string culture = iProfile.GetValue("Langs", "Culture",
                        GlobalParameters.ProfileFilePath);
                // The template path is built from the startup folder, the culture saved in the
                // profile, and the runtime type name of the instrument, so each language and
                // instrument type uses its own PSVData.xls.
                string tempateFile = Application.StartupPath + "\\" + culture + "\\Templates\\" + InstrumentInstance.GetType().Name + "\\PSVData.xls";
                int baseInfoOffsetRow = 1;
                int baseInfoOffsetCol = 1;
                iNPOIExcelApplication excel = new iNPOIExcelApplication(tempateFile);
                List<NPOIValue> npoivalues = new List<NPOIValue>();
                // Column 1, rows 1 to 5 hold the instrument fields: model, serial number, a "/" in
                // row 3, version and custom name.
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow, baseInfoOffsetCol, InstrumentInstance.Model));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 1, baseInfoOffsetCol, InstrumentInstance.SerialNumber));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 2, baseInfoOffsetCol, "/"));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 3, baseInfoOffsetCol, InstrumentInstance.Version.ToString()));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 4, baseInfoOffsetCol, InstrumentInstance.CustomName));

                Unit unit = Unit.Parse(fileInfo.pressureUnit);

                // Column 3, rows 1 to 7 hold the record fields: file name, operator, date and
                // time, remarks, maximum pressure with unit, module serial number and test time.
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 0, baseInfoOffsetCol + 2, fileInfo.RecordFileName));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 1, baseInfoOffsetCol + 2, fileInfo.OperatorName));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 2, baseInfoOffsetCol + 2, fileInfo.Date + " " + fileInfo.Time));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 3, baseInfoOffsetCol + 2, fileInfo.Remarks));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 4, baseInfoOffsetCol + 2, fileInfo.maxPressureValue + " " + unit.ToString()));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 5, baseInfoOffsetCol + 2, fileInfo.ModuleSN));
                npoivalues.Add(new NPOIValue(baseInfoOffsetRow + 6, baseInfoOffsetCol + 2, string.Format("{0}{1}", fileInfo.testTimeSeconds, DateTimeFormat.S)));

                // The base info goes to the sheet named "BaseInfo", and the sample table goes to
                // "Certificate".
                excel.SetDataByLocation(npoivalues, "BaseInfo");

                // The sample table starts at row 11, with the column headers there and one row per
                // sample below it.
                int nOffsetRow = 11;

                List<NPOIValue> npoivaluesTable = new List<NPOIValue>();
                List<List<string>> dataValues = new List<List<string>>();

                // If the date or time is empty, or parsing throws, tTime keeps the default
                // DateTime. In that case intervalSeconds is still 0 when the time parse comes
                // first, so every row gets the same timestamp.
                DateTime tTime = new DateTime();
                int intervalSeconds = 0;
                try
                {
                    if (!string.IsNullOrEmpty(fileInfo.Time) && !string.IsNullOrEmpty(fileInfo.Date))
                    {
                        tTime = DateTime.Parse(fileInfo.Date + " " + fileInfo.Time);
                        // The step is in milliseconds, because it is used with AddMilliseconds
                        // below. For example, a test of "10" seconds with 11 rows gives 10 * 1000
                        // / 10 = 1000 ms between samples, and the last row lands at the end of the
                        // test.
                        intervalSeconds = (int.Parse(fileInfo.testTimeSeconds) * 1000) / (this.lstPSVData.Items.Count - 1);
                    }
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
                ListView.ListViewItemCollection items = this.lstPSVData.Items;
                // The headers are copied from the data view, so the sheet takes the unit-bearing
                // pressure header that RefreshPSVData built.
                for (int nColIndex = 0; nColIndex < this.lstPSVData.Columns.Count; nColIndex++)
                {
                    npoivaluesTable.Add(new NPOIValue(nOffsetRow, nColIndex, this.lstPSVData.Columns[nColIndex].Text));
                }
                for (int nItemIndex = 0; nItemIndex < this.lstPSVData.Items.Count; nItemIndex++)
                {

                    // Each dataValues row is a 0-based index, a computed timestamp and the
                    // displayed sample texts. These rows are passed to AddPicture.
                    List<string> values = new List<string>();
                    values.Add(nItemIndex.ToString());
                    values.Add(tTime.AddMilliseconds(nItemIndex * intervalSeconds).ToString());
                    for (int nSubItemIndex = 0; nSubItemIndex < this.lstPSVData.Columns.Count; nSubItemIndex++)
                    {
                        // Sub-item 0 is the 1-based display index, so it is left out of values,
                        // which already starts with its own index. It is still written to the
                        // sheet.
                        if (nSubItemIndex > 0)
                            values.Add(items[nItemIndex].SubItems[nSubItemIndex].Text);
                        npoivaluesTable.Add(new NPOIValue(nOffsetRow + nItemIndex + 1, nSubItemIndex, items[nItemIndex].SubItems[nSubItemIndex].Text));
                    }
                    dataValues.Add(values);
                }
                excel.SetDataByLocation(npoivaluesTable, "Certificate");


                // The comparison is exact and case-sensitive, so only a ".pdf" ending takes the
                // PDF path. Any other ending, including ".PDF", is written as an Excel file.
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // An intermediate .xls file with the same name is written beside the target.
                    // The picture is added to it, then it is converted and deleted after a 100 ms
                    // pause.
                    string filePath = Path.ChangeExtension(fileName, "xls");
                    excel.WriteToFile(filePath);
                    // A picture is added only when there are at least two rows.
                    if (this.lstPSVData.Items.Count > 1)
                        AddPicture(culture, dataValues, filePath, fileInfo.pressureUnit);
                    ExportHelper.XLSConvertToPDF(filePath, fileName);
                    System.Threading.Thread.Sleep(100);
                    File.Delete(filePath);
                }
                else
                {
                    excel.WriteToFile(fileName);
                    if (this.lstPSVData.Items.Count > 1)
                        AddPicture(culture, dataValues, fileName, fileInfo.pressureUnit);
                }
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
                throw;
            }
        }
        /// <summary>
        /// Exports every PSV record in the list, one file per record, into folderPath. The first
        /// failure is logged and rethrown, which stops the loop.
        /// </summary>
        private void ExportAllPSVData(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                for (int i = 0; i < lstPSVList.Items.Count; i++)
                {
                    // Setting Selected raises lstPSVList_SelectedIndexChanged, which returns early
                    // while IsExportingAll is true.
                    lstPSVList.Items[i].Selected = true;

                    PSVTestFileInfo fileInfo = lstPSVList.Items[i].Tag as PSVTestFileInfo;
                    // The base name is CustomName_RecordFileName_<current time as yyyyMMddHHmmss>.
                    // Invalid file-name characters are replaced by "_", and the name is checked
                    // against existing files in the folder before the extension is added.
                    string FileName = this.InstrumentInstance.CustomName + "_" + fileInfo.RecordFileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    string fileName = FileName;
                    fileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    if (IsExportAsPDF)
                    {
                        FileName = folderPath + "\\" + fileName + ".pdf";
                    }
                    else
                    {
                        FileName = folderPath + "\\" + fileName + ".xls";
                    }
                    // This call loads the record into lstPSVData synchronously, because
                    // ExportPSVData reads its rows and headers from that view.
                    RefreshPSVData(fileInfo);
                    ExportPSVData(FileName, fileInfo);
                }
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
                throw;
            }
        }

        /// <summary>
        /// Reloads the ATT record list through RefreshATTInfo.
        /// </summary>
        private void btnRefreshATTTest_Click(object sender, EventArgs e)
        {
            RefreshATTInfo();
        }
        /// <summary>
        /// Deletes the selected ATT record by its file name after confirmation, reports the result
        /// and reloads the list. Nothing happens if no row is selected.
        /// </summary>
        private void btnDeleteATTTest_Click(object sender, EventArgs e)
        {
            DialogResult r = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r == DialogResult.Yes)
            {
                if (lstATTList.SelectedIndices.Count > 0)
                {
                    try
                    {
                        lstATTList.Enabled = false;
                        SetControlState(LandDataType.ATTTest, false);
                        ATTTestFileInfo file = lstATTList.SelectedItems[0].Tag as ATTTestFileInfo;
                        if (InstrumentInstance.DeleteFileByName(DataManagerType.ATTTestFile, file.RecordFileName))
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        RefreshATTInfo();
                    }
                    catch (Exception exc)
                    {
                        LogWrapper.Exception(exc);
                    }
                }
            }
        }
        /// <summary>
        /// Asks for confirmation, deletes every ATT test file on the instrument, reports the
        /// outcome and reloads the ATT list whether or not the delete succeeded.
        /// </summary>
        private void btnDeleteAllATTTest_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult r = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.Yes)
                {

                    lstLeakList.Enabled = false;
                    SetControlState(LandDataType.ATTTest, false);
                    if (InstrumentInstance.DeleteAllFiles(DataManagerType.ATTTestFile))
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshATTInfo();
                }
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
        }
        /// <summary>
        /// Exports the selected ATT record through the shared routine. With no selection the index
        /// throws, the catch logs it and the finally block enables the controls again.
        /// </summary>
        private void btnExportATTTest_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstATTList.Enabled = false;
                ExportCommon(DataManagerType.ATTTestFile, lstATTList.SelectedItems[0], false);
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstATTList.Enabled = true;
            }
        }
        /// <summary>
        /// Exports all ATT records through the shared routine, with the logging tab and ATT list
        /// disabled until it returns or throws.
        /// </summary>
        private void btnExportAllATTTest_Click(object sender, EventArgs e)
        {
            try
            {
                tabLogging.Enabled = false;
                lstATTList.Enabled = false;
                ExportAllCommon(DataManagerType.ATTTestFile, false);
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstATTList.Enabled = true;
            }
        }

        /// <summary>
        /// Hides the pager each time the form is first shown.
        /// </summary>
        private void DPCEXInstrument_Shown(object sender, EventArgs e)
        {
            pagerControl1.Visible = false;
        }

        /// <summary>
        /// This is the ATT version of lstPSVList_SelectedIndexChanged. It clears the data view,
        /// shows the loading circle and passes the selected row's ATTTestFileInfo Tag to
        /// RefreshATTData on a named worker thread with the UI culture.
        /// </summary>
        private void lstATTList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsExportingAll)
                return;
            try
            {
                SetControlState(LandDataType.ATTTest,false);
                lstATTData.Columns.Clear();
                lstATTData.Items.Clear();
                lstATTData.Refresh();
                if (lstATTList.SelectedIndices.Count > 0)
                {
                    lstATTData.Visible = false;
                    loadingCircleDataATT.Visible = true;
                    loadingCircleDataATT.Active = true;

                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(RefreshATTData));
                    thread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    thread.Name = "RefreshATTData";
                    thread.Start(lstATTList.SelectedItems[0].Tag);
                    SetControlState(LandDataType.ATTTest, true);                    
                }
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
        }

        /// <summary>
        /// Starts a reload of the ATT list. The views are cleared and the loading circle is shown
        /// on the UI thread, then DoWorkATT runs on a new thread.
        /// </summary>
        public void RefreshATTInfo()
        {
            try
            {
                lstATTList.Items.Clear();
                lstATTData.Items.Clear();

                lstATTList.Visible = false;
                loadingCirclelstATTList.Visible = true;
                loadingCirclelstATTList.Active = true;

                lstATTData.Columns.Clear();
                SetControlState(LandDataType.ATTTest, false);
                new System.Threading.Thread(() =>
                {
                    DoWorkATT();
                }).Start();
            }
            catch (Exception exc)
            {
                LogWrapper.Exception(exc);
            }
        }

        /// <summary>
        /// Worker-thread body for the ATT list. The file count is read here, and the infos are
        /// fetched and the list is rebuilt inside Invoke on the UI thread.
        /// </summary>
        private void DoWorkATT()
        {
            try
            {
                List<ListViewItem> lstATTs = new List<ListViewItem>();
                int ATTFileCount = InstrumentInstance.GetFileCount(DataManagerType.ATTTestFile);
                this.Invoke(new MethodInvoker(() =>
                {
                    // With no files the list is left empty and without columns, and the ATT
                    // controls stay disabled.
                    if (ATTFileCount < 1)
                    {
                        loadingCirclelstATTList.Visible = false;
                        loadingCirclelstATTList.Active = false;
                        lstATTList.Visible = true;
                        lstATTList.Enabled = true;
                        SetControlState(LandDataType.ATTTest, false);
                        return;
                    }
                    // Here 0 and the count are passed, in that order, to request the infos.
                    List<ATTTestFileInfo> Infos = InstrumentInstance.GetATTTestFileInfos(0, ATTFileCount);
                    // A null result still leads to the column headers being rebuilt below, giving
                    // an empty list with its headings.
                    if (Infos != null)
                    {
                        int nCount = 0;
                        foreach (ATTTestFileInfo tmpATT in Infos)
                        {
                            // The texts follow the column order below: index, name, serial number,
                            // volume, expiry time, operator, date and time, and remarks.
                            ListViewItem item = new ListViewItem(new string[] {                            
                                            string.Format("{0}",nCount+1),
                                            tmpATT.RecordFileName,
                                            tmpATT.ModuleSN,
                                            tmpATT.Volume.ToString(),
                                            tmpATT.ExpTime.ToString(),
                                            tmpATT.OperatorName,
                                            tmpATT.Date+" "+tmpATT.Time,
                                            tmpATT.Remarks});
                            item.Tag = tmpATT;
                            lstATTs.Add(item);
                            nCount++;
                        }
                    }
                    // Clear drops the old columns as well as the items, so a reload does not
                    // duplicate headers.
                    lstATTList.Clear();
                    lstATTList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstATTList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstATTList.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                    lstATTList.Columns.Add(iResource.GetString("Volume") + "(m3)", 150, HorizontalAlignment.Center);
                    lstATTList.Columns.Add(iResource.GetString("ExpTime") + "(h)", 150, HorizontalAlignment.Center);
                    lstATTList.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstATTList.Columns.Add(iResource.GetString("CreateDate"), 150, HorizontalAlignment.Center);
                    lstATTList.Columns.Add(iResource.GetString("Note"), 150, HorizontalAlignment.Center);
                    foreach (ListViewItem item in lstATTs)
                    {
                        lstATTList.Items.Add(item);
                    }
                    loadingCirclelstATTList.Visible = false;
                    loadingCirclelstATTList.Active = false;
                    lstATTList.Visible = true;
                    lstATTList.Enabled = true;
                    // Controls stay disabled until a row is selected and its data is loaded.
                    SetControlState(LandDataType.ATTTest, false);
                }));
            }
            catch (Exception ex)
            {
                // Same handling as in DoWorkPSV: the warning is shown through Invoke, and both the
                // Invoke failure, if any, and the original exception are logged.
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }));
                }
                catch (Exception invokeExc)
                {
                    LogWrapper.Exception(invokeExc);
                }
                LogWrapper.Exception(ex);
            }
        }
    }
}
