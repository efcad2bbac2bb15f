/*
 * Lists the leak-test records stored on the instrument and shows the pressure samples of a chosen
 * record. It exports one or all records to the LeakDataLogger.xls template, or to PDF, with a
 * pressure chart. It also handles the snapshot tab: refreshing, deleting, exporting and selecting
 * snapshots. The export reads the samples back from lstLeakData, so RefreshLeakData must fill that
 * list for a record before ExportLeakData is called for it, which ExportAllLeak does in that
 * order. Slow work starts on worker threads, and control changes are marshalled back with Invoke.
 */
using Aspose.Cells;
using torlaRia.Main.Base;
using torlaRia.Main.Helper;
using torlaRia.Main.Instrument.iUSBDevice;
using torlaRia.Main.Resource;
using torlaRia.Main.UserControls;
using torlaRia.Main.View;
using torlaRia.helper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Selbera.Comm.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.ATC;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Log;
using Selbera.NPOI.Excel;
using System.Management;
using System.Text;
using System.Linq;
using torlaRia.Main.Forms.SysSetting;
using System.Reflection;
using Selbera.Drivers.DriverInstaller;

namespace torlaRia.Main.Instrument
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    public partial class DPCEXInstrument : Form
    {

        #region 泄漏数据
        /// <summary>
        /// Builds the leak record list. It reads the record count, then fetches and formats every
        /// record inside one Invoke, so the fetch itself runs on the UI thread. On success and on
        /// failure it always ends by hiding the loader and showing and enabling the list.
        /// </summary>
        private void DoWorkLeak()
        {
            try
            {
                List<ListViewItem> lstLeaks = new List<ListViewItem>();
                int leakCount = InstrumentInstance.GetFileCount(DataManagerType.LeakLog);
                // With no records the loader is hidden and the list re-enabled on the UI thread.
                if (leakCount < 1)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        loadLeakInfo.Visible = false;
                        loadLeakInfo.Active = false;
                        lstLeakList.Visible = true;
                        lstLeakList.Enabled = true;
                    }));
                    return;
                }
                this.Invoke(new MethodInvoker(() =>
                {
                    // Requests all leakCount records starting at index 0 in one call.
                    List<LeakTestFileInfo> lstFileInfos = InstrumentInstance.GetLeakTestFileInfos(leakCount, 0);
                    int ndex = 0;
                    foreach (var item in lstFileInfos)
                    {
                        // UnitID and TUnitId hold numeric codes as strings. They become the
                        // pressure unit and the temperature unit, and only their symbols are used
                        // below.
                        var unit = Unit.Parse(DataConverter.ICStringToInt32(item.UnitID));
                        var tUnitId = Unit.Parse(DataConverter.ICStringToInt32(item.TUnitId));

                        // Empty formats fall back to year/month/day and 24-hour time. For example,
                        // a stamp parsed as 2:05:09 PM on the 3rd of March shows as "yyyy/MM/dd
                        // HH:mm:ss", that is with a 14 hour and zero-padded fields.
                        string dateFormat = string.IsNullOrEmpty(item.DateFormat) ? "yyyy/MM/dd" : item.DateFormat;
                        string timeFormat = string.IsNullOrEmpty(item.TimeFormat) ? "HH:mm:ss" : item.TimeFormat;
                        var mergeFormat = dateFormat + " " + timeFormat;

                        // An empty stamp stays empty. A non-empty stamp that DateTime.Parse cannot
                        // read throws and lands in the catch below.
                        string sTime = string.IsNullOrEmpty(item.StartPTime) ? "" : DateTime.Parse(item.StartPTime).ToString(mergeFormat);
                        string eTime = string.IsNullOrEmpty(item.EndPTime) ? "" : DateTime.Parse(item.EndPTime).ToString(mergeFormat);
                        string minTime = string.IsNullOrEmpty(item.MinPTime) ? "" : DateTime.Parse(item.MinPTime).ToString(mergeFormat);
                        string maxTime = string.IsNullOrEmpty(item.MaxPTime) ? "" : DateTime.Parse(item.MaxPTime).ToString(mergeFormat);

                        // The subitem order must match the 22 columns added below. Temperatures
                        // get two decimals and the temperature symbol, and pressures three
                        // decimals and the pressure symbol; for example a StartP of 1.23456 shows
                        // as "1.235" followed by the pressure symbol. The leak rate carries its
                        // own unit text after a space.
                        ListViewItem dLeak = new ListViewItem(new string[]
                            {
                                string.Format("{0}",ndex+1),
                                item.Name,
                                item.Sn,
                                item.Operator,
                                string.Format("{0}{1}",item.WaitTimeSeconds,DateTimeFormat.S),
                                string.Format("{0}{1}",item.TestTimeSeconds,DateTimeFormat.S),
                                item.ActualCount,
                                DataConverter.ICStringToDouble(item.StartT).ToString("F2")+tUnitId.Symbol,
                                DataConverter.ICStringToDouble(item.StartP).ToString("F3")+unit.Symbol,
                                sTime,
                                DataConverter.ICStringToDouble(item.EndT).ToString("F2")+tUnitId.Symbol,
                                DataConverter.ICStringToDouble(item.EndP).ToString("F3")+unit.Symbol,
                                eTime,
                                DataConverter.ICStringToDouble(item.MinT).ToString("F2")+tUnitId.Symbol,
                                DataConverter.ICStringToDouble(item.MinP).ToString("F3")+unit.Symbol,
                                minTime,
                                DataConverter.ICStringToDouble(item.MaxT).ToString("F2")+tUnitId.Symbol,
                                DataConverter.ICStringToDouble(item.MaxP).ToString("F3")+unit.Symbol,
                                maxTime,
                                DataConverter.ICStringToDouble(item.LeakAge).ToString("F3")+unit.Symbol,
                                DataConverter.ICStringToDouble(item.LeakRate).ToString("F3")+" "+item.LeakRateUnit,
                                item.Remarks
                            }
                        );
                        // The record itself is kept in Tag so that loading samples and exporting
                        // can later read it back from the row.
                        dLeak.Tag = item;
                        lstLeaks.Add(dLeak);
                        ndex++;
                    }
                    // ListView.Clear drops columns as well as items, so the headers are rebuilt on
                    // every load. They are added in the same order as the subitems above.
                    lstLeakList.Clear();
                    lstLeakList.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("WaitTimeSeconds"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("TestTimeSeconds"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("ActualCount"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("StartT"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("StartP"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("StartPTime"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("EndT"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("EndP"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("EndPTime"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("MinT"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("MinP"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("MinPTime"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("MaxT"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("MaxP"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("MaxPTime"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("LeakAge"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("LeakRate"), 150, HorizontalAlignment.Center);
                    lstLeakList.Columns.Add(iResource.GetString("Note"), 150, HorizontalAlignment.Center);
                    foreach (ListViewItem item in lstLeaks)
                    {
                        lstLeakList.Items.Add(item);
                    }
                    // Selecting the first row enables the leak-test controls. If the list is
                    // empty, they stay disabled.
                    if (lstLeakList.Items.Count > 0)
                    {
                        lstLeakList.Items[0].Selected = true;
                        SetControlState(LandDataType.LeakTest, true);
                    }
                    else
                    {
                        SetControlState(LandDataType.LeakTest, false);
                    }

                    loadLeakInfo.Visible = false;
                    loadLeakInfo.Active = false;
                    lstLeakList.Visible = true;
                    lstLeakList.Enabled = true;
                }));
            }
            catch (Exception ex)
            {
                // Any failure, including a bad timestamp in one record, ends the whole load with a
                // warning, and the loading state is undone.
                this.Invoke(new MethodInvoker(() =>
                {
                    loadLeakInfo.Visible = false;
                    loadLeakInfo.Active = false;
                    lstLeakList.Visible = true;
                    lstLeakList.Enabled = true;
                    MessageBox.Show(iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Loads the pressure samples of one record into lstLeakData. It takes a LeakTestFileInfo
        /// passed as object, so it can also start a thread. Only the list building runs inside
        /// Invoke.
        /// </summary>
        private void RefreshLeakData(object param)
        {
            try
            {
                LeakTestFileInfo fileInfo = (LeakTestFileInfo)param;
                // The data is fetched before the Invoke, in PackageCount-sized pieces starting at
                // 0, so only the list update holds the UI thread.
                LeakTestStruct fileDatas = DivideObtainData<LeakTestStruct>(fileInfo, this.PackageCount, 0);
                this.Invoke(new MethodInvoker(() =>
                {
                    List<ListViewItem> lstLeakData = new List<ListViewItem>();
                    for (int i = 0; i < fileDatas.LeakTestDatas.Count; i++)
                    {
                        // Each row shows a 1-based index and the sample's channel-0 value to three
                        // decimals; no other channel is shown.
                        ListViewItem dLeakData = new ListViewItem(new string[]
                        {
                            (i+1).ToString(),
                            fileDatas.LeakTestDatas[i].ChnnelDatas[0].ToString("F3")
                        });
                        lstLeakData.Add(dLeakData);
                    }
                    this.lstLeakData.Items.Clear();
                    // Columns are cleared as well as items, because the pressure header carries
                    // the unit of this record and changes between records.
                    this.lstLeakData.Columns.Clear();
                    this.lstLeakData.Refresh();
                    this.lstLeakData.Columns.Add(iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    this.lstLeakData.Columns.Add(string.Format("{0}({1})",iResource.GetString("Pressure"), Unit.Parse(DataConverter.ICStringToInt32(fileInfo.UnitID))), 200, HorizontalAlignment.Center);
                    this.lstLeakData.Items.AddRange(lstLeakData.ToArray());
                    SetControlState(LandDataType.LeakTest, true);

                    this.lstLeakData.Visible = true;
                    this.loadLeakData.Visible = false;
                    this.loadLeakData.Active = false;
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // On failure the sample list is left empty, but visible, and the loader is
                // stopped.
                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    this.lstLeakData.Items.Clear();
                    this.lstLeakData.Visible = true;
                    this.loadLeakData.Visible = false;
                    this.loadLeakData.Active = false;
                }));
            }
        }

        /// <summary>
        /// Writes one record to the template. Instrument and record fields go to the "BaseInfo"
        /// sheet and the sample table to "Certificate". The samples are read from lstLeakData as it
        /// currently stands, not from fileInfo. A .pdf target is produced by way of a temporary
        /// .xls.
        /// </summary>
        private void ExportLeakData(string fileName, LeakTestFileInfo fileInfo)
        {
            // The language culture chosen in the profile selects the template folder. The template
            // path is <startup>\<culture>\Templates\<instrument type name>\LeakDataLogger.xls.
            string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            string strPath = Application.StartupPath + "\\" + culture + "\\Templates\\" + this.InstrumentInstance.GetType().Name + "\\LeakDataLogger.xls";
            int r = 1; int c = 1;
            iNPOIExcelApplication xls = new iNPOIExcelApplication(strPath);
            List<NPOIValue> datas = new List<NPOIValue>();
            //基本信息
            datas.Add(new NPOIValue(r, c, this.InstrumentInstance.Model));
            // Column 1, rows 1 to 5, holds instrument data: model, serial number, a literal "/",
            // version and custom name.
            datas.Add(new NPOIValue(r + 1, c, this.InstrumentInstance.SerialNumber));
            datas.Add(new NPOIValue(r + 2, c, "/"));
            datas.Add(new NPOIValue(r + 3, c, this.InstrumentInstance.Version.ToString()));
            datas.Add(new NPOIValue(r + 4, c, this.InstrumentInstance.CustomName));
            // The units and date handling repeat DoWorkLeak, so the report and the list show the
            // same formatted values.
            var unit = Unit.Parse(DataConverter.ICStringToInt32(fileInfo.UnitID));
            var tUnitId = Unit.Parse(DataConverter.ICStringToInt32(fileInfo.TUnitId));

            string dateFormat = string.IsNullOrEmpty(fileInfo.DateFormat) ? "yyyy/MM/dd" : fileInfo.DateFormat;
            string timeFormat = string.IsNullOrEmpty(fileInfo.TimeFormat) ? "HH:mm:ss" : fileInfo.TimeFormat;
            var mergeFormat = dateFormat + " " + timeFormat;

            string sTime = string.IsNullOrEmpty(fileInfo.StartPTime) ? "" : DateTime.Parse(fileInfo.StartPTime).ToString(mergeFormat);
            string eTime = string.IsNullOrEmpty(fileInfo.EndPTime) ? "" : DateTime.Parse(fileInfo.EndPTime).ToString(mergeFormat);
            string minTime = string.IsNullOrEmpty(fileInfo.MinPTime) ? "" : DateTime.Parse(fileInfo.MinPTime).ToString(mergeFormat);
            string maxTime = string.IsNullOrEmpty(fileInfo.MaxPTime) ? "" : DateTime.Parse(fileInfo.MaxPTime).ToString(mergeFormat);

            // Column 3, rows 1 to 26, holds the record fields in a fixed order that the template
            // layout depends on. Some of them are raw codes: UnitID, TUnitId, PType and
            // DecimalSymbolIndex are written unconverted.
            datas.Add(new NPOIValue(r, c + 2, fileInfo.Guid));
            datas.Add(new NPOIValue(r + 1, c + 2, fileInfo.Name));
            datas.Add(new NPOIValue(r + 2, c + 2, fileInfo.Operator));
            datas.Add(new NPOIValue(r + 3, c + 2, string.Format("{0}{1}", fileInfo.WaitTimeSeconds, DateTimeFormat.S)));
            datas.Add(new NPOIValue(r + 4, c + 2, string.Format("{0}{1}", fileInfo.TestTimeSeconds, DateTimeFormat.S)));
            datas.Add(new NPOIValue(r + 5, c + 2, fileInfo.UnitID));
            datas.Add(new NPOIValue(r + 6, c + 2, fileInfo.PType));
            datas.Add(new NPOIValue(r + 7, c + 2, fileInfo.Decimals));
            datas.Add(new NPOIValue(r + 8, c + 2, fileInfo.TUnitId));
            datas.Add(new NPOIValue(r + 9, c + 2, fileInfo.TDecimals));
            datas.Add(new NPOIValue(r + 10, c + 2, fileInfo.ActualCount));
            datas.Add(new NPOIValue(r + 11, c + 2, fileInfo.DecimalSymbolIndex));
            datas.Add(new NPOIValue(r + 12, c + 2, DataConverter.ICStringToDouble(fileInfo.StartP).ToString("F3") + unit.Symbol));
            datas.Add(new NPOIValue(r + 13, c + 2, DataConverter.ICStringToDouble(fileInfo.StartT).ToString("F2") + tUnitId.Symbol));
            datas.Add(new NPOIValue(r + 14, c + 2, sTime));
            datas.Add(new NPOIValue(r + 15, c + 2, DataConverter.ICStringToDouble(fileInfo.EndP).ToString("F3") + unit.Symbol));
            datas.Add(new NPOIValue(r + 16, c + 2, DataConverter.ICStringToDouble(fileInfo.EndT).ToString("F2") + tUnitId.Symbol));
            datas.Add(new NPOIValue(r + 17, c + 2, eTime));
            datas.Add(new NPOIValue(r + 18, c + 2, DataConverter.ICStringToDouble(fileInfo.MinP).ToString("F3") + unit.Symbol));
            datas.Add(new NPOIValue(r + 19, c + 2, DataConverter.ICStringToDouble(fileInfo.MinT).ToString("F2") + tUnitId.Symbol));
            datas.Add(new NPOIValue(r + 20, c + 2, minTime));
            datas.Add(new NPOIValue(r + 21, c + 2, DataConverter.ICStringToDouble(fileInfo.MaxP).ToString("F3") + unit.Symbol));
            datas.Add(new NPOIValue(r + 22, c + 2, DataConverter.ICStringToDouble(fileInfo.MaxT).ToString("F2") + tUnitId.Symbol));
            datas.Add(new NPOIValue(r + 23, c + 2, maxTime));
            datas.Add(new NPOIValue(r + 24, c + 2, fileInfo.DateFormat));
            datas.Add(new NPOIValue(r + 25, c + 2, fileInfo.TimeFormat));
            xls.SetDataByLocation(datas, "BaseInfo");
            //数据信息
            int rt = 13;
            // Cells for the Certificate sheet. The header goes on row 13 (rt), and the sample rows
            // follow from row 14.
            var rTable = new List<NPOIValue>();
            List<List<string>> listParents = new List<List<string>>();
            // Sample times are spread evenly from the start of the wait period. If either stamp is
            // missing, bTime keeps DateTime's default and tspace stays 0, so every sample gets the
            // same time.
            DateTime bTime = new DateTime();
            int tspace = 0;
            try
            {
                if (!string.IsNullOrEmpty(sTime)
                    && !string.IsNullOrEmpty(eTime))
                {
                    // The wait time is subtracted from the start stamp. For example, StartPTime
                    // 10:00:00 with WaitTimeSeconds 60 gives a bTime of 09:59:00.
                    bTime = DateTime.Parse(fileInfo.StartPTime).AddMilliseconds(0 - (int.Parse(fileInfo.WaitTimeSeconds) * 1000));
                    // The span plus the wait is divided over the gaps between samples. For
                    // example, 10:00:00 to 10:05:00 with a 60 s wait and 7 samples gives (300000 +
                    // 60000) / 6 = 60000 ms, so sample 6 falls on 10:05:00. Parse errors here are
                    // only logged.
                    tspace = (int)(((DateTime.Parse(fileInfo.EndPTime) - DateTime.Parse(fileInfo.StartPTime)).TotalMilliseconds + (int.Parse(fileInfo.WaitTimeSeconds) * 1000)) / (lstLeakData.Items.Count - 1));
                }
            }
            catch (Exception ex) { Selbera.Log.LogWrapper.Exception(ex); }
            var items = lstLeakData.Items;
            // The header cells copy the current column captions, including the unit of the
            // pressure column.
            for (int i = 0; i < lstLeakData.Columns.Count; i++)
            {
                rTable.Add(new NPOIValue(rt, i, lstLeakData.Columns[i].Text));
            }
            for (int i = 0; i < lstLeakData.Items.Count; i++)
            {
                List<string> lstParent = new List<string>();
                // A chart row is a 0-based index, a computed timestamp, then the displayed values.
                // The chart therefore receives the pressure text, not the raw double.
                lstParent.Add(i.ToString());
                lstParent.Add(bTime.AddMilliseconds(i * tspace).ToString());
                for (int j = 0; j < lstLeakData.Columns.Count; j++)
                {
                    // Column 0 of the list, its 1-based index, goes to the sheet but is skipped in
                    // the chart row, which already has its own index.
                    if (j > 0) lstParent.Add(items[i].SubItems[j].Text);
                    rTable.Add(new NPOIValue(rt + i + 1, j, items[i].SubItems[j].Text));
                }
                listParents.Add(lstParent);
            }
            xls.SetDataByLocation(rTable, "Certificate");
            // A PDF is made by writing the workbook next to the target with an .xls extension,
            // adding the chart, converting it, waiting 100 ms and deleting the intermediate file.
            // The extension check is case-sensitive, so ".PDF" takes the .xls branch.
            if (Path.GetExtension(fileName).Equals(".pdf"))
            {
                var changfileName = Path.ChangeExtension(fileName, "xls");
                xls.WriteToFile(changfileName);
                int parseRes;
                // A chart is added only when UnitID is an integer code and there are at least two
                // samples to plot.
                if (int.TryParse(fileInfo.UnitID, out parseRes)
                        && lstLeakData.Items.Count > 1) this.AddPicture(culture, listParents, changfileName, parseRes);
                ExportHelper.XLSConvertToPDF(changfileName, fileName);
                Thread.Sleep(100);
                File.Delete(changfileName);
            }
            else
            {
                // The .xls path writes the workbook first and then reopens the same file to insert
                // the chart.
                xls.WriteToFile(fileName);
                int parseRes;
                if (int.TryParse(fileInfo.UnitID, out parseRes)
                    && lstLeakData.Items.Count > 1) this.AddPicture(culture, listParents, fileName, parseRes);
            }
        }

        /// <summary>
        /// Adds a pressure chart to an existing workbook and saves it. The unit may be passed as an
        /// int code or a string; any other type leaves the unit-title list empty. Failures are
        /// logged and swallowed, so the file stays as written without a chart.
        /// </summary>
        private void AddPicture(string culture, List<List<string>> listParents, string changfileName, object unit)
        {
            List<string> lstTitleNames;
            int parseRes = default(int);

            try
            {
                lstTitleNames = new List<string>();
                if (unit is int)
                {
                    parseRes = ((int)unit);
                    lstTitleNames.Add(Unit.Parse(parseRes).ToString());

                }
                else if (unit is string)
                {
                    lstTitleNames.Add(Unit.Parse((string)unit).ToString());
                }
                // The series label is localised with the export culture, not the UI culture.
                CultureInfo ci = new CultureInfo(culture);
                AsposeHelper xls = new AsposeHelper(changfileName);
                // The charts are built from the rows prepared in ExportLeakData and placed where
                // the workbook's comments mark them.
                xls.SetPicturesByComment(xls.ExportCharts(listParents, this, new List<string>() { iResource.GetString("Pressure", ci) }, lstTitleNames));
                xls.WriteToFile(changfileName);
            }
            catch (Exception ex) { LogWrapper.Exception(ex); }
        }

        /// <summary>
        /// Same charting as AddPicture, but with four series and fixed unit captions paired by
        /// position: pressure and atmosphere in MPa, ambient temperature in ℃, and leak age in
        /// m3/24h.
        /// </summary>
        private void AddATTPicture(string culture, List<List<string>> listParents, string changfileName)
        {
            try
            {
                CultureInfo ci = new CultureInfo(culture);
                AsposeHelper xlsatt = new AsposeHelper(changfileName);
                xlsatt.SetPicturesByComment(xlsatt.ExportCharts(listParents, this, 
                    new List<string>() {iResource.GetString("Pressure", ci), iResource.GetString("Atmosphere", ci), iResource.GetString("AmbientTemperature", ci), iResource.GetString("LeakAge", ci) }
                    , new List<string> { "MPa", "MPa", "℃", "m3/24h"}
                    ));
                xlsatt.WriteToFile(changfileName);
            }
            catch (Exception ex) { LogWrapper.Exception(ex); }
        }

        /// <summary>
        /// Exports every row of the leak list into folderPath, one file per record. Any exception
        /// is logged and rethrown to the caller, so the first failure stops the remaining exports.
        /// </summary>
        private void ExportAllLeak(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                for (int i = 0; i < lstLeakList.Items.Count; i++)
                {
                    // Each row is selected in turn, so the list shows the record being exported.
                    lstLeakList.Items[i].Selected = true;
                    LeakTestFileInfo fileInfo = (LeakTestFileInfo)lstLeakList.Items[i].Tag;
                    // The name is the custom name, the record name and the current time to the
                    // second. Characters that are not allowed in file names become "_", and the
                    // name is then adjusted against files already in the folder.
                    string name = InstrumentInstance.CustomName + "_" + fileInfo.Name + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                    string filename = UtilitiesHelper.ReplaceInvalidFileChars(name, "_");
                    filename = UtilitiesHelper.ChangeConflictFileName(filename, folderPath);

                    if (IsExportAsPDF)
                    {
                        name = folderPath + "\\" + filename + ".pdf";
                    }
                    else
                    {
                        name = folderPath + "\\" + filename + ".xls";
                    }
                    // This must come first: ExportLeakData reads the samples from lstLeakData,
                    // which this call fills for this record.
                    RefreshLeakData(fileInfo);
                    ExportLeakData(name, fileInfo);
                }
            }
            catch (Exception ex) { LogWrapper.Exception(ex); throw; }
        }

        #endregion

        #region 快照函数
        private void btnRefreshSnap_Click(object sender, EventArgs e)
        {
            RefreshWorkSnap();
        }

        /// <summary>
        /// Resets the snapshot tab to its loading state, then runs DoWorkSnap on a new thread. Only
        /// the setup is in the try, so errors thrown by DoWorkSnap are not caught here.
        /// </summary>
        private void RefreshWorkSnap()
        {
            try
            {
                // The tab, the list columns and the preview image are all cleared before loading,
                // so no old snapshot stays visible during the load.
                this.tabSnapShot.Enabled = false;
                this.lstSnapList.Items.Clear();
                this.lstSnapList.Items.Clear();
                this.lstSnapList.Visible = false;
                this.loadSnapInfo.Visible = true;
                this.loadSnapInfo.Active = true;
                this.picBoxSnap.Image = null;
                lstSnapList.Columns.Clear();
                new Thread(() =>
                {
                    DoWorkSnap();
                }).Start();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        private void btnDeleteSnap_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(iResource.GetString("MSGDeleteLogger"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The confirmation is asked first. Nothing happens if it is declined, or if no
            // snapshot is selected.
            if (dr == DialogResult.Yes && lstSnapList.SelectedIndices.Count > 0)
            {
                try
                {
                    lstSnapList.Enabled = false;
                    SetControlState(LandDataType.Snapshot, false);
                    // Only the first selected snapshot is deleted, by the name stored in its Tag.
                    SnapShotFileInfo fileinfo = (SnapShotFileInfo)lstSnapList.SelectedItems[0].Tag;
                    bool phRes = InstrumentInstance.DeleteFileByName(DataManagerType.Snapshot, fileinfo.Name);
                    if (phRes)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The list is reloaded whether or not the delete succeeded; here DoWorkSnap
                    // runs on the calling thread, not on a new one.
                    DoWorkSnap();
                }
                catch (Exception ex) { LogWrapper.Exception(ex); }
            }
        }

        private void btnDeleteAllSnap_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show(iResource.GetString("MSGDeleteLoggerAll"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    lstSnapList.Enabled = false;
                    SetControlState(LandDataType.Snapshot, false);
                    // One call removes every snapshot on the instrument. The list is then reloaded
                    // as in the single delete.
                    bool phRes = InstrumentInstance.DeleteAllFiles(DataManagerType.Snapshot);
                    if (phRes)
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Succeed"), iResource.GetString("Message_Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(iResource.GetString("LogData_Delete_Failed"), iResource.GetString("Message_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    DoWorkSnap();
                }
            }
            catch (Exception ex) { LogWrapper.Exception(ex); }
        }

        private void btnExportSnap_Click(object sender, EventArgs e)
        {
            try
            {
                this.tabSnapShot.Enabled = false;
                this.lstSnapList.Enabled = false;
                // Exports the first selected snapshot. With no selection the indexer throws; the
                // exception is logged, and finally re-enables the tab and list.
                ExportCommon(DataManagerType.Snapshot, lstSnapList.SelectedItems[0], false);
            }
            catch (Exception ex) { LogWrapper.Exception(ex); }
            finally
            {
                this.tabSnapShot.Enabled = true;
                this.lstSnapList.Enabled = true;
            }
        }

        private void btnExportAllSnap_Click(object sender, EventArgs e)
        {
            try
            {
                this.tabSnapShot.Enabled = false;
                lstSnapList.Enabled = false;
                // The finally block restores the tab and list even when the export throws.
                ExportAllCommon(DataManagerType.Snapshot, false);
            }
            catch (Exception ex) { LogWrapper.Exception(ex); }
            finally
            {
                this.tabSnapShot.Enabled = true;
                lstSnapList.Enabled = true;
            }
        }

        private void LstSnapList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Selection changes are ignored while an export-all is running.
            if (this.IsExportingAll) return;
            try
            {
                // Deselect events are ignored too, so changing the selection loads the preview
                // only once, for the newly selected row.
                if (!e.IsSelected)
                {
                    return;
                }
                this.lstSnapList.Enabled = false;
                this.picBoxSnap.Image = null;
                this.loadSnapImage.Active = true;
                this.loadSnapImage.Visible = true;
                this.picBoxSnap.Visible = false;
                SetControlState(LandDataType.Snapshot, false);
                // The selected item's tag is taken on the UI thread at the moment of the click.
                object snapTag = e.Item.Tag;
                // The image is loaded on a worker thread. The list and the snapshot controls stay
                // disabled until RefreshSnapData sets them again.
                new Thread(() =>
                {
                    RefreshSnapData(snapTag);
                }).Start();
            }
            catch (Exception ex)
            {
                lstSnapList.Enabled = true;
                LogWrapper.Exception(ex);
            }
        }
        #endregion
    }
}
