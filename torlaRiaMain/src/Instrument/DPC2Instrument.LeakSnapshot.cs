/*
 * Loads leak-test and snapshot records from the connected instrument, shows them in list views and
 * exports them as XLS or PDF workbooks built from NPOI templates. Device reads run on worker
 * threads, and every control change goes through Invoke on the UI thread. The record info objects
 * stored in each list item's Tag link the summary list to the detail fetch and to the export
 * methods. SetControlState turns the export controls for a data type off while a fetch runs and
 * back on when it ends. Snapshot export takes its picture from picBoxSnap, so it depends on what
 * the snapshot view shows at that moment.
 */
using torlaRia.helper;
using torlaRia.Main.Base;
using torlaRia.Main.Base.JSON;
using torlaRia.Main.Driver;
using torlaRia.Main.Helper;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Resource;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RibbonStyle;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPC2;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.NPOI.Excel;

namespace torlaRia.Main.Instrument
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    public partial class DPC2Instrument : Form
    {
        /// <summary>
        /// Reads the number of stored leak-test records and rebuilds lstLeakList, one row per
        /// record. Any exception ends up in the catch, which restores the controls, warns the user
        /// and logs the error. The record fetch at GetLeakTestInfos runs inside the Invoke
        /// delegate, so that device read happens on the UI thread.
        /// </summary>
        private void DoWorkLeak()
        {
            try
            {
                // Rows are collected here first and added only after the columns have been rebuilt
                // below.
                List<ListViewItem> lstLeaks = new List<ListViewItem>();
                int leakCount = this.InstrumentInstance.GetFileCount(DataManagerType.LeakTradeFile);
                // With no records the method returns early after clearing the list and disabling
                // the export controls on the UI thread.
                if (leakCount < 1)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.lstLeakList.Items.Clear();
                        this.SetControlState(LandDataType.LeakTest, false);
                        this.loadLeakInfo.Visible = false;
                        this.loadLeakInfo.Active = false;
                        this.lstLeakList.Enabled = true;
                        this.lstLeakList.Visible = true;

                        this.tabLeakTest.Visible = true;
                        this.tabLeakTest.Enabled = true;
                    }));
                    
                    return;
                }

                this.Invoke(new MethodInvoker(() =>
                {
                    // Asks for every record from index 0. For example, a count of 5 passes (0, 5).
                    List<LeakTestFileInfo> fileInfos = this.InstrumentInstance.GetLeakTestInfos(0, leakCount);

                    int index = 0;
                    foreach (LeakTestFileInfo fileInfo in fileInfos)
                    {
                        // The pressure and temperature units are parsed from the record's numeric
                        // unit id strings. The pressure symbol is appended to every pressure value
                        // and to LeakAge, and the temperature symbol to every temperature value.
                        // For example, StartP "1.5" with F4 becomes "1.5000" followed by the
                        // symbol.
                        Selbera.Domain.Unit startPUnit = Selbera.Domain.Unit.Parse(DataConverter.ICStringToInt32(fileInfo.UnitID));
                        Selbera.Domain.Unit startTUnit = Selbera.Domain.Unit.Parse(DataConverter.ICStringToInt32(fileInfo.TUnitId));
                        // The 23 cells here must stay in the same order as the 23 columns added
                        // below. Temperatures use two decimals and pressures four, each followed
                        // by its unit symbol. LeakRate carries its own unit string after a space.
                        ListViewItem lst = new ListViewItem(new string[] {
                            string.Format("{0}", index + 1),
                            fileInfo.Name,
                            fileInfo.Sn,
                            fileInfo.Operator,
                            fileInfo.Model,
                            fileInfo.WaitTimeSeconds + "s",
                            fileInfo.TestTimeSeconds + "s",
                            fileInfo.ActualCount,

                            DataConverter.ICStringToDouble(fileInfo.StartT).ToString("F2") + startTUnit.Symbol,
                            DataConverter.ICStringToDouble(fileInfo.StartP).ToString("F4") + startPUnit.Symbol,
                            this.ReplaceTimeT(fileInfo.StartPTime),

                            DataConverter.ICStringToDouble(fileInfo.EndT).ToString("F2") + startTUnit.Symbol,
                            DataConverter.ICStringToDouble(fileInfo.EndP).ToString("F4") + startPUnit.Symbol,
                            this.ReplaceTimeT(fileInfo.EndPTime),

                            DataConverter.ICStringToDouble(fileInfo.MinT).ToString("F2") + startTUnit.Symbol,
                            DataConverter.ICStringToDouble(fileInfo.MinP).ToString("F4") + startPUnit.Symbol,
                            this.ReplaceTimeT(fileInfo.MinPTime),
                            DataConverter.ICStringToDouble(fileInfo.MaxT).ToString("F2") + startTUnit.Symbol,
                            DataConverter.ICStringToDouble(fileInfo.MaxP).ToString("F4") + startPUnit.Symbol,
                            this.ReplaceTimeT(fileInfo.MaxPTime),

                            DataConverter.ICStringToDouble(fileInfo.LeakAge).ToString("F4") + startPUnit.Symbol,
                            DataConverter.ICStringToDouble(fileInfo.LeakRate).ToString("F4") + " " + fileInfo.LeakRateUnit,
                            fileInfo.TestNotes
                        });
                        // The record itself is kept on the row, and RefreshLeakData and
                        // ExportAllLeak read it back from there.
                        lst.Tag = fileInfo;
                        lstLeaks.Add(lst);

                        index++;
                    }

                    // Clear removes both items and columns, so every load starts with an empty
                    // header.
                    this.lstLeakList.Clear();
                    this.lstLeakList.Columns.Clear();

                    // Header texts come from resource lookups on each load. The index column is 50
                    // wide and all the others are 150.
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("Model"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("WaitTimeSeconds"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("TestTimeSeconds"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("ActualCount"), 150, HorizontalAlignment.Center);

                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("StartT"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("StartP"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("StartPTime"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("EndT"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("EndP"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("EndPTime"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("MinT"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("MinP"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("MinPTime"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("MaxT"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("MaxP"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("MaxPTime"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("LeakAge"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("LeakRate"), 150, HorizontalAlignment.Center);
                    this.lstLeakList.Columns.Add(Resource.iResource.GetString("Note"), 150, HorizontalAlignment.Center);

                    foreach (ListViewItem lst in lstLeaks)
                    {
                        this.lstLeakList.Items.Add(lst);
                    }

                    // Export controls are enabled only when rows were actually added. If the info
                    // fetch returns no records even though the count was positive, they stay
                    // disabled.
                    if (this.lstLeakList.Items.Count > 0)
                        this.SetControlState(LandDataType.LeakTest, true);
                    else
                        this.SetControlState(LandDataType.LeakTest, false);

                    // Hides the loading indicator and shows the list, the same end state as the
                    // early return and the catch path.
                    this.loadLeakInfo.Visible = false;
                    this.loadLeakInfo.Active = false;
                    this.lstLeakList.Enabled = true;
                    this.lstLeakList.Visible = true;

                    this.tabLeakTest.Visible = true;
                    this.tabLeakTest.Enabled = true;
                }));
            }
            catch (Exception ex)
            {
                // Invoke is needed because the controls are reset and the message box is shown
                // from the worker thread.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.loadLeakInfo.Visible = false;
                    this.loadLeakInfo.Active = false;
                    this.lstLeakList.Enabled = true;
                    this.lstLeakList.Visible = true;
                    this.tabLeakTest.Visible = true;
                    this.tabLeakTest.Enabled = true;
                    // Invoke waits for the delegate to finish and the message box is modal, so the
                    // log entry below is written only after the user closes the warning.
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// On each selection change with at least one item selected, this clears the detail view
        /// and starts a background fetch for the first selected record. With nothing selected, only
        /// the detail rows are cleared.
        /// </summary>
        private void lstLeakList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstLeakList.SelectedIndices.Count > 0)
                {
                    lstLeakData.Refresh();
                    // Removes the previous record's chart so it is not shown while the new record
                    // loads.
                    picBoxLeak.Image = null;

                    lstLeakData.Visible = false;
                    loadLeakData.Visible = true;
                    loadLeakData.Active = true;
                    // Controls stay disabled while the fetch runs. They are re-enabled in
                    // RefreshLeakData when the fetch ends, whether it succeeds or fails.
                    SetControlState(LandDataType.LeakTest, false);

                    // Clear drops the old columns as well as the rows, so nothing from the
                    // previous record stays visible during the fetch.
                    lstLeakData.Clear();
                    lstLeakData.Items.Clear();

                    // The new thread copies the UI culture, so any culture-dependent work done on
                    // it matches the form's language.
                    Thread thread = new Thread(RefreshLeakData);
                    thread.CurrentUICulture = CultureInfo.CurrentUICulture;
                    thread.Name = "RefreshLeakData";
                    // The Tag is the LeakTestFileInfo that DoWorkLeak stored on the row.
                    // RefreshLeakData compares this same reference later.
                    thread.Start(lstLeakList.SelectedItems[0].Tag);
                }
                else
                    lstLeakData.Items.Clear();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by the selection handler. It fetches the full record
        /// through DivideObtainData with PackageCount and 0, then fills lstLeakData and picBoxLeak
        /// on the UI thread. The result is kept in fileData as the form's current record.
        /// </summary>
        private void RefreshLeakData(object param)
        {
            try
            {
                LeakTestFileInfo fileInfo = (LeakTestFileInfo)param;
                LeakTestStruct data = DivideObtainData<LeakTestStruct>(fileInfo, PackageCount,0);
                this.Invoke(new MethodInvoker(() =>
                {
                    // Drops a stale result. If the user picked another record while this fetch was
                    // running, the selected Tag is no longer the same reference as param, so the
                    // result is discarded and the newer fetch fills the view instead. When nothing
                    // is selected, the result is still shown.
                    if (lstLeakList.SelectedItems.Count > 0 && lstLeakList.SelectedItems[0].Tag != param)
                        return;
                    this.fileData = data;
                    // The list is cleared first, so this fetch replaces any columns and rows
                    // left by an earlier one.
                    lstLeakData.Clear();
                    lstLeakData.Columns.Add(Resource.iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    // Adds one 200-wide column per channel header, and a null header becomes an
                    // empty title. There is one column more than there are headers, because of the
                    // index column.
                    foreach (string channel in fileData.LeakTestHeader.LeakHeaders)
                    {
                        lstLeakData.Columns.Add(channel ?? "", 200, HorizontalAlignment.Center);
                    }
                    for (int i = 0; i < fileData.LeakTestDatas.Count; i++)
                    {
                        // Each row holds the 1-based index, the channel time and then each channel
                        // value turned to text. For example, the first sample with time "10:00"
                        // and values 1.2 and 3.4 gives "1", "10:00", "1.2", "3.4". Cells line up
                        // with the columns only when LeakHeaders has exactly one entry more than
                        // there are values.
                        ListViewItem item = new ListViewItem(new string[] { string.Format("{0}", i + 1), fileData.LeakTestDatas[i].ChannelTime });
                        item.SubItems.AddRange(fileData.LeakTestDatas[i].ChnnelDatas.ConvertAll<string>(s => s.ToString()).ToArray());
                        lstLeakData.Items.Add(item);
                    }

                    // The chart image and the record go onto the controls, and the controls are
                    // re-enabled only after the data is in place.
                    picBoxLeak.Image = fileData.LeakTestImage;
                    lstLeakData.Tag = fileData;
                    lstLeakData.Visible = true;
                    loadLeakData.Visible = false;
                    loadLeakData.Active = false;
                    SetControlState(LandDataType.LeakTest, true);
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // The form may be closed by now, so a failed Invoke is ignored.
                try
                {
                    // The failure path hides the loading indicator and re-enables the controls
                    // without changing any data.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        lstLeakData.Visible = true;
                        loadLeakData.Visible = false;
                        loadLeakData.Active = false;
                        SetControlState(LandDataType.LeakTest, true);
                    }));
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the LeakDataLogger template for one record and saves it. Instrument details and
        /// record details go to the BaseInfo sheet. Channel samples go to the Certificate sheet,
        /// with at most SHEETNUMBER rows per sheet, and copies of that sheet hold the rest.
        /// </summary>
        private void ExportLeakData(string fileName, LeakTestFileInfo fileInfo, LeakTestStruct fileData)
        {
            string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The template path is built from the profile's culture and the instrument's runtime
            // type name, giving <StartupPath>\<culture>\Templates\<TypeName>\LeakDataLogger.xls.
            string templatePath = Application.StartupPath + @"\" + culture + @"\Templates\" + this.InstrumentInstance.GetType().Name + @"\LeakDataLogger.xls";
            // Every BaseInfo cell is placed at an offset from these two bases. The second
            // NPOIValue argument is receiveRow plus 0 for the instrument line or plus 2 for the
            // record line. The first argument steps through consecutive offsets.
            int receiveRow = 1;
            int receiveCol = 1;

            iNPOIExcelApplication npoiExcel = new iNPOIExcelApplication(templatePath);

            List<NPOIValue> dataList = new List<NPOIValue>();
            dataList.Add(new NPOIValue(receiveCol + 0, receiveRow + 0, this.InstrumentInstance.Model));
            dataList.Add(new NPOIValue(receiveCol + 1, receiveRow + 0, this.InstrumentInstance.SerialNumber));
            dataList.Add(new NPOIValue(receiveCol + 2, receiveRow + 0, "/"));
            dataList.Add(new NPOIValue(receiveCol + 3, receiveRow + 0, this.InstrumentInstance.Version.ToString()));
            dataList.Add(new NPOIValue(receiveCol + 4, receiveRow + 0, this.InstrumentInstance.CustomName));

            // Here the raw UnitID and TUnitId strings are also written as they are, at offsets 5
            // and 8, while the formatted values below get the parsed unit symbols.
            Selbera.Domain.Unit StartPUnit = Selbera.Domain.Unit.Parse(DataConverter.ICStringToInt32(fileInfo.UnitID));
            Selbera.Domain.Unit StartTUnit = Selbera.Domain.Unit.Parse(DataConverter.ICStringToInt32(fileInfo.TUnitId));
            dataList.Add(new NPOIValue(receiveCol + 0, receiveRow + 2, fileInfo.Guid));
            dataList.Add(new NPOIValue(receiveCol + 1, receiveRow + 2, fileInfo.Name));
            dataList.Add(new NPOIValue(receiveCol + 2, receiveRow + 2, fileInfo.Operator));
            // The wait and test times are written with the DateTimeFormat.S suffix rather than the
            // "s" used in the list view.
            dataList.Add(new NPOIValue(receiveCol + 3, receiveRow + 2, string.Format("{0}{1}",fileInfo.WaitTimeSeconds,DateTimeFormat.S)));
            dataList.Add(new NPOIValue(receiveCol + 4, receiveRow + 2, string.Format("{0}{1}", fileInfo.TestTimeSeconds, DateTimeFormat.S)));
            dataList.Add(new NPOIValue(receiveCol + 5, receiveRow + 2, fileInfo.UnitID));
            dataList.Add(new NPOIValue(receiveCol + 6, receiveRow + 2, fileInfo.PType));
            dataList.Add(new NPOIValue(receiveCol + 7, receiveRow + 2, fileInfo.Decimals));
            dataList.Add(new NPOIValue(receiveCol + 8, receiveRow + 2, fileInfo.TUnitId));
            dataList.Add(new NPOIValue(receiveCol + 9, receiveRow + 2, fileInfo.TDecimals));
            dataList.Add(new NPOIValue(receiveCol + 10, receiveRow + 2, fileInfo.ActualCount));
            dataList.Add(new NPOIValue(receiveCol + 11, receiveRow + 2, fileInfo.DecimalSymbolIndex));
            // Each pressure goes before its temperature here, which is the reverse of the list
            // view's order. The precision is the same: F4 for pressures and F2 for temperatures.
            dataList.Add(new NPOIValue(receiveCol + 12, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.StartP).ToString("F4") + StartPUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 13, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.StartT).ToString("F2") + StartTUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 14, receiveRow + 2, this.ReplaceTimeT(fileInfo.StartPTime)));

            dataList.Add(new NPOIValue(receiveCol + 15, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.EndP).ToString("F4") + StartPUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 16, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.EndT).ToString("F2") + StartTUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 17, receiveRow + 2, this.ReplaceTimeT(fileInfo.EndPTime)));

            dataList.Add(new NPOIValue(receiveCol + 18, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.MinP).ToString("F4") + StartPUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 19, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.MinT).ToString("F2") + StartTUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 20, receiveRow + 2, this.ReplaceTimeT(fileInfo.MinPTime)));

            dataList.Add(new NPOIValue(receiveCol + 21, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.MaxP).ToString("F4") + StartPUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 22, receiveRow + 2, DataConverter.ICStringToDouble(fileInfo.MaxT).ToString("F2") + StartTUnit.Symbol));
            dataList.Add(new NPOIValue(receiveCol + 23, receiveRow + 2, this.ReplaceTimeT(fileInfo.MaxPTime)));

            dataList.Add(new NPOIValue(receiveCol + 24, receiveRow + 2, fileInfo.DateFormat));
            dataList.Add(new NPOIValue(receiveCol + 25, receiveRow + 2, fileInfo.TimeFormat));

            // Writes all the collected BaseInfo cells at once, to the sheet with that name.
            npoiExcel.SetDataByLocation(dataList, "BaseInfo");

            // The header row goes at position 13 of the Certificate sheet, and data rows start at
            // 14 on every page sheet.
            int certificateReceiveRow = 13;
            List<NPOIValue> firstDataList = new List<NPOIValue>();
            List<string> headers = new List<string>();
            List<ListViewItem> leakData = new List<ListViewItem>();
            // The columns are built here from the exported record's channel headers in the same
            // order RefreshLeakData uses. The header row and the per-row cell count below both
            // depend on this column count.
            if (headers == null || headers.Count == 0)
            {
                headers.Add(Resource.iResource.GetString("Index"));
                foreach (string channel in fileData.LeakTestHeader.LeakHeaders)
                {
                    headers.Add(channel ?? "");
                }
            }
            // Builds the rows exactly as RefreshLeakData does, from the fileData argument and not
            // from the fileData field.
            for (int i = 0; i < fileData.LeakTestDatas.Count; i++)
            {
                ListViewItem item = new ListViewItem(new string[] { string.Format("{0}", i + 1), fileData.LeakTestDatas[i].ChannelTime });
                item.SubItems.AddRange(fileData.LeakTestDatas[i].ChnnelDatas.ConvertAll<string>(s => s.ToString()).ToArray());
                leakData.Add(item);
            }


            // Writes each header at position 13 with its column index i, starting from 0.
            for (int i = 0; i < headers.Count; i++)
            {
                firstDataList.Add(new NPOIValue(certificateReceiveRow, i, headers[i]));
            }
            npoiExcel.SetDataByLocation(firstDataList, "Certificate");

            // Number of page sheets. For example, 250 rows with SHEETNUMBER 100 gives ceil(2.5) =
            // 3, so Certificate1 and Certificate2 are copied. Because the copies are made after
            // the header is written, they should carry the header as well. With no rows, nothing
            // is copied.
            int sheetCount = (int)Math.Ceiling(leakData.Count * 1.0 / SHEETNUMBER);
            for (int i = 1; i < sheetCount; i++)
            {
                npoiExcel.CopySheet("Certificate", string.Format("Certificate{0}", i));
            }

            List<List<string>> dataLists = new List<List<string>>();
            // Keeps only the first headers.Count cells of each row. If a row has fewer cells than
            // that, the SubItems indexer throws ArgumentOutOfRangeException and the export stops.
            for (int i = 0; i < leakData.Count; i++)
            {
                List<string> temp = new List<string>();
                for (int j = 0; j < headers.Count; j++)
                {
                    temp.Add(leakData[i].SubItems[j].Text);
                }
                dataLists.Add(temp);
            }

            #region 向表格写数据
            // skipCount is the end of the current page. Take(skipCount).Skip(i) gives rows i up to
            // skipCount. For 250 rows with SHEETNUMBER 100, this yields 0 to 99, then 100 to 199,
            // then 200 to 249, because skipCount is capped at 250.
            int skipCount = SHEETNUMBER;
            List<List<List<string>>> sheetDataLists = new List<List<List<string>>>();
            for (int i = 0; i < dataLists.Count; i += SHEETNUMBER)
            {

                List<List<string>> sheetDataList = dataLists.Take(skipCount).Skip(i).ToList();
                skipCount = skipCount + SHEETNUMBER < dataLists.Count ? skipCount + SHEETNUMBER : dataLists.Count;
                sheetDataLists.Add(sheetDataList);
            }

            // Page 0 goes to Certificate and page j goes to Certificate{j}, matching the names
            // given by CopySheet. Row positions start again at 14 on each sheet.
            for (int j = 0; j < sheetDataLists.Count; j++)
            {
                List<NPOIValue> secondDataList = new List<NPOIValue>();

                List<List<string>> sheetData = sheetDataLists[j];
                for (int i = 0; i < sheetData.Count; i++)
                {
                    List<string> dataList1 = sheetData[i];
                    for (int k = 0; k < dataList1.Count; k++)
                    {
                        secondDataList.Add(new NPOIValue(certificateReceiveRow + 1 + i, k, dataList1[k]));
                    }
                }

                if (j == 0)
                    npoiExcel.SetDataByLocation(secondDataList, "Certificate");
                else
                    npoiExcel.SetDataByLocation(secondDataList, string.Format("Certificate{0}", j));
            }

            #endregion

            // For PDF, the workbook is first written as an .xls with the same name, converted,
            // paused 100 ms and then deleted. The comparison is case-sensitive, so only a
            // lowercase .pdf extension takes this branch.
            if (Path.GetExtension(fileName).Equals(".pdf"))
            {
                string newFileName = Path.ChangeExtension(fileName, "xls");
                npoiExcel.AdjustPrintArea();
                npoiExcel.WriteToFile(newFileName);
                ExportHelper.XLSConvertToPDF(newFileName, fileName);
                Thread.Sleep(100);
                File.Delete(newFileName);
            }
            else
                npoiExcel.WriteToFile(fileName);
        }

        /// <summary>
        /// Exports every row of lstLeakList to its own file in folderPath. Each record is read
        /// again from the instrument with GetLeakTestStruct, so the export does not depend on the
        /// record currently shown.
        /// </summary>
        private void ExportAllLeak(bool IsExportAsPDF,string folderPath)
        {
            // A failure on any record ends the whole loop. Records after it are not exported, and
            // the error is logged and thrown on, so no success is reported.
            try
            {
                for (int index = 0; index < lstLeakList.Items.Count; index++)
                {
                    LeakTestFileInfo fileInfo = (LeakTestFileInfo)lstLeakList.Items[index].Tag;
                    LeakTestStruct fileData = this.InstrumentInstance.GetLeakTestStruct(fileInfo);
                    // The name joins the custom instrument name, the record name and DateTime.Now
                    // in its default string form. It is then passed through the helpers for
                    // invalid characters and for name conflicts in folderPath before the extension
                    // is added.
                    string fileName = string.Format("{0}_{1}_{2}", this.InstrumentInstance.CustomName, fileInfo.Name, DateTime.Now);
                    string newFileName = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
                    newFileName = UtilitiesHelper.ChangeConflictFileName(newFileName,folderPath);

                    if (IsExportAsPDF)
                        fileName = folderPath + @"\" + newFileName + ".pdf";
                    else
                        fileName = folderPath + @"\" + newFileName + ".xls";

                    this.ExportLeakData(fileName, fileInfo, fileData);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Reloads the snapshot list when the refresh button is pressed.
        /// </summary>
        private void btnRefreshSnap_Click(object sender, EventArgs e)
        {
            RefreshSnapshot();
        }

        /// <summary>
        /// Resets the snapshot tab on the UI thread, disabling the tab and showing the loader, then
        /// runs DoWorkSnap on a new thread. The try covers only starting the thread. Errors inside
        /// DoWorkSnap are handled there.
        /// </summary>
        private void RefreshSnapshot()
        {
            this.tabSnapShot.Enabled = false;
            this.lstSnapList.Items.Clear();
            this.lstSnapList.Items.Clear();
            this.lstSnapList.Visible = false;
            this.loadSnapInfo.Visible = true;
            this.loadSnapInfo.Active = true;
            this.picBoxSnap.Image = null;
            this.lstSnapList.Columns.Clear();
            try
            {
                Thread threadFileInfo = new Thread(() => 
                {
                    this.DoWorkSnap();
                });
                threadFileInfo.Start();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Reads the snapshot record count and infos on the worker thread and then fills
        /// lstSnapList through Invoke. Unlike DoWorkLeak, the info fetch itself runs off the UI
        /// thread.
        /// </summary>
        private void DoWorkSnap()
        {

            try
            {
                // These controls are reset on the UI thread through Invoke.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.lstSnapList.Items.Clear();
                    this.picBoxSnap.Image = null;
                    this.picBoxSnap.Tag = null;
                }));
                List<ListViewItem> lstSnaps = new List<ListViewItem>();
                int count = this.InstrumentInstance.GetFileCount(DataManagerType.SnapShotFile);
                List<SnapShotFileInfo> fileInfos = new List<SnapShotFileInfo>();
                // With a count of 0, no infos are fetched and the list stays empty, with the
                // columns already cleared by RefreshSnapshot.
                if (count != 0)
                {
                    fileInfos = this.InstrumentInstance.GetSnapShotInfos(0, count);
                }
                this.Invoke(new MethodInvoker(() =>
                {
                    if (count != 0)
                    {
                        // This check is reached only with a nonzero count, so only a negative
                        // count takes this early return.
                        if (count < 1)
                        {
                            this.loadSnapInfo.Visible = false;
                            this.loadSnapInfo.Active = false;
                            this.lstSnapList.Enabled = true;
                            this.lstSnapList.Visible = true;
                            this.tabSnapShot.Visible = true;
                            this.tabSnapShot.Enabled = true;
                            return;
                        }

                        for (int index = 0; index < fileInfos.Count; index++)
                        {
                            // Each row holds the 1-based index, the name and the time with its "T"
                            // separator replaced by a space.
                            ListViewItem lst = new ListViewItem(new string[] { string.Format("{0}", index + 1), fileInfos[index].Name, fileInfos[index].Time.Replace("T", " ") });
                            lst.Tag = fileInfos[index];
                            lstSnaps.Add(lst);
                        }

                        this.lstSnapList.Clear();

                        this.lstSnapList.Columns.Add(Resource.iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                        this.lstSnapList.Columns.Add(Resource.iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                        this.lstSnapList.Columns.Add(Resource.iResource.GetString("ExecuteTime"), 150, HorizontalAlignment.Center);

                        foreach (ListViewItem lst in lstSnaps)
                        {
                            this.lstSnapList.Items.Add(lst);
                        }

                        if (this.lstSnapList.Items.Count > 0)
                        {
                            // The first snapshot is selected automatically, and export controls
                            // are enabled only when rows exist.
                            this.lstSnapList.Items[0].Selected = true;
                            this.SetControlState(LandDataType.Snapshot, true);
                        }
                        else
                            this.SetControlState(LandDataType.Snapshot, false);
                    }

                    this.loadSnapInfo.Visible = false;
                    this.loadSnapInfo.Active = false;
                    this.lstSnapList.Visible = true;

                    this.tabSnapShot.Visible = true;
                    this.tabSnapShot.Enabled = true;
                }));
            }
            catch (Exception ex)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.loadSnapInfo.Visible = false;
                    this.loadSnapInfo.Active = false;
                    this.lstSnapList.Enabled = true;
                    this.lstSnapList.Visible = true;
                    this.tabSnapShot.Visible = true;
                    this.tabSnapShot.Enabled = true;
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Fetches one snapshot record through DivideObtainData and shows its image in picBoxSnap.
        /// A failure, including one raised inside the Invoke delegate, is logged by the inner catch
        /// and leaves the previous picture state unchanged. The finally always re-enables the
        /// snapshot controls and the list and hides the image loader, whether the fetch succeeded
        /// or not. Its Invoke failure is ignored.
        /// </summary>
        private void RefreshSnapData(object param)
        {
            try
            {
                try
                {
                    SnapShotFileInfo fileInfo = (SnapShotFileInfo)param;
                    SnapShotStruct fileData = this.DivideObtainData<SnapShotStruct>(fileInfo, this.PackageCount, 0);
                    this.Invoke(new MethodInvoker(() =>
                    {
                        picBoxSnap.Image = fileData.SnapShotImage;
                        // The record name goes on the image itself, and the full record goes on
                        // the picture box.
                        picBoxSnap.Image.Tag = fileData.SnapShotFileInfo.Name;
                        picBoxSnap.Tag = fileData;
                        loadSnapImage.Visible = false;
                        loadSnapImage.Active = false;
                        picBoxSnap.Visible = true;
                    }));
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
            finally
            {
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.SetControlState(LandDataType.Snapshot, true);
                        this.loadSnapImage.Visible = false;
                        this.loadSnapImage.Active = false;
                        this.lstSnapList.Enabled = true;
                    }));
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the Snapshot template with instrument details and the record's id, name and time,
        /// then inserts the picture as Chart1 on the Certificate sheet. The picture comes from
        /// picBoxSnap.Image and not from fileInfo, so the picture box must be showing this record
        /// when the method is called.
        /// </summary>
        private void ExportSnapData(string fileName, SnapShotFileInfo fileInfo)
        {
            string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            string templatePath = Application.StartupPath + @"\" + culture + @"\Templates\" + this.InstrumentInstance.GetType().Name + @"\Snapshot.xls";
            int receiveRow = 1;
            int receiveCol = 1;

            iNPOIExcelApplication npoiExcel = new iNPOIExcelApplication(templatePath);

            List<NPOIValue> dataList = new List<NPOIValue>();
            dataList.Add(new NPOIValue(receiveCol + 0, receiveRow + 0, this.InstrumentInstance.Model));
            dataList.Add(new NPOIValue(receiveCol + 1, receiveRow + 0, this.InstrumentInstance.SerialNumber));
            dataList.Add(new NPOIValue(receiveCol + 2, receiveRow + 0, "---"));
            dataList.Add(new NPOIValue(receiveCol + 3, receiveRow + 0, this.InstrumentInstance.Version.ToString()));
            dataList.Add(new NPOIValue(receiveCol + 4, receiveRow + 0, this.InstrumentInstance.CustomName));

            dataList.Add(new NPOIValue(receiveCol + 0, receiveRow + 2, fileInfo.Guid));
            dataList.Add(new NPOIValue(receiveCol + 1, receiveRow + 2, fileInfo.Name));
            // The record line uses offsets 0, 1 and 3, so offset 2 is left as the template has it.
            dataList.Add(new NPOIValue(receiveCol + 3, receiveRow + 2, this.ReplaceTimeT(fileInfo.Time)));

            npoiExcel.SetDataByLocation(dataList, "BaseInfo");
            npoiExcel.InsertCommentPicture("Certificate", "Chart1", this.picBoxSnap.Image);

            // Saves the same way as ExportLeakData: a lowercase .pdf goes through a temporary .xls
            // that is deleted after conversion.
            if (Path.GetExtension(fileName).Equals(".pdf"))
            {
                string newFileName = Path.ChangeExtension(fileName, "xls");
                npoiExcel.AdjustPrintArea();
                npoiExcel.WriteToFile(newFileName);
                ExportHelper.XLSConvertToPDF(newFileName, fileName);
                Thread.Sleep(100);
                File.Delete(newFileName);
            }
            else
                npoiExcel.WriteToFile(fileName);
        }
    }
}
