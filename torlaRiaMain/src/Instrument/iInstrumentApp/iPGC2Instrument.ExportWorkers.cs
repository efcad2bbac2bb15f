#region Using NameSpace
//语言
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;

using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.IO;
using System.Drawing;
using System.Windows.Interop;
using System.Media;
using System.Linq;

using torlaRia.Main.VirtualDevice.Common;
using torlaRia.Main.Resource;
using torlaRia.Main.Base;
using torlaRia.helper;

//使用框架
using Selbera.Log;
using Selbera.Drivers.DriverInstaller;
using System.Management;

using SystemEx.ICEZip;


//Serial
using Selbera.Comm.Common;

using Selbera.Domain.DataProcessing;
using Selbera.Domain;
using Selbera.Comm.Device;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices;
using Selbera.Comm.CmdHandler;

using torlaRia.Main.Instrument.iInstrumentSubject;
using torlaRia.Main.Instrument.iInstrumentApp;
using torlaRia.Main.Instrument.iInstruments.PGC2;

using RibbonStyle;

using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

#endregion

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    public partial class iPGC2Instrument : Form
    {
        #region Events
        /// <summary>
        /// 更新数据显示内容
        /// </summary>
        /// <param name="param"></param>      
        private void RefreshLoggerData(object param)
        {
            // The whole body runs inside try/finally so that the spinners, disabled tab and wait
            // cursor set below are always reset in the finally block, even when the read fails.
            // The method marshals every control change through Invoke, so it is meant to run off
            // the UI thread.
            try
            {

                // The UI is locked here, before the slow read, so the user cannot pick another
                // logger file or switch logging tabs while this one is loading.
                this.Invoke(new MethodInvoker(() =>
                {
                    lstLoggerInfo.Refresh();

                    this.Cursor = Cursors.WaitCursor;
                    this.tabLogging.Enabled = false;
                    this.lstLoggerInfo.Enabled = false;
                    this.lstLoggerData.Visible = false;

                    this.loadLoggerData.Visible = true;
                    this.loadLoggerData.Active = true;

                    this.loadLoggerPicture.Visible = true;
                    this.loadLoggerPicture.Active = true;

                    this.tspMsg.Visible = true;
                }));

                // The old chart and the image error label are cleared before reading, so a failed
                // read does not leave the previous file's picture on screen.
                this.Invoke(new MethodInvoker(() =>
                {
                    picBoxLogging.Image = null;
                    label_ImageError.Visible = false;
                }));
                // param must be a DataLoggerFileInfo; any other type throws here, the catch logs
                // it, and the finally block restores the UI.
                DataLoggerFileInfo loggerInfo = (DataLoggerFileInfo)param;
                // Only the first block is read, from offset 0 and DefaultReadSize long, so the
                // table shows at most what that single read returns.
                DataLoggerStruct loggerData = GetDataLoggerDatas(loggerInfo, 0, DefaultReadSize);
                loggerData.DataLoggerFileInfo = loggerInfo;

                // Rows are built inside one Invoke, so the ListView is filled on the UI thread in
                // one pass after the read has finished.
                this.Invoke(new MethodInvoker(() =>
                {
                    // Clear also removes the columns, which is why all six headers are added again
                    // below; their order must match the six strings put into each row.
                    lstLoggerData.Clear();
                    lstLoggerData.Refresh();

                    lstLoggerData.Columns.Add(iResource.GetString("No."), 50, HorizontalAlignment.Center);
                    lstLoggerData.Columns.Add(iResource.GetString("LogTime"), 300, HorizontalAlignment.Center);
                    lstLoggerData.Columns.Add(iResource.GetString("Pressure"), 200, HorizontalAlignment.Center);
                    lstLoggerData.Columns.Add(iResource.GetString("Temperature"), 200, HorizontalAlignment.Center);
                    lstLoggerData.Columns.Add(iResource.GetString("Electricity"), 200, HorizontalAlignment.Center);
                    lstLoggerData.Columns.Add(iResource.GetString("Atmosphere"), 200, HorizontalAlignment.Center);



                    // PressureValue sets the row count; TempratureValue and DataDate are indexed
                    // with the same i, so those lists are expected to be at least as long.
                    for (int i = 0; i < loggerData.DataLoggerData.PressureValue.Count; i++)
                    {
                        // The unit is the text after the first ')' in PressureRange; for example
                        // "(0~100)kPa" gives "kPa", so the cell reads "12.5 kPa".
                        string pressureValue = string.Format("{0} {1}", loggerData.DataLoggerData.PressureValue[i], loggerData.DataLoggerHeader.PressureRange.Split(')')[1]);
                        // "°C" is the fallback unit; it stays in place when neither branch below
                        // can work out a unit from the header.
                        string unit = "°C";

                        // A header with a space, such as "23.5 °C", takes the text after the first
                        // space as the unit.
                        if (loggerData.DataLoggerHeader.Temperature.Trim().Contains(' '))
                        {
                            unit = loggerData.DataLoggerHeader.Temperature.Split(' ')[1];
                        }
                        else
                        {
                            // Without a space, the unit is read from the tail of the string, and
                            // any exception from Remove leaves the "°C" fallback in place.
                            try
                            {
                                bool hasDegreeSign = loggerData.DataLoggerHeader.Temperature.Contains("°");
                                // This keeps the last two characters when a degree sign is present
                                // and the last one otherwise: "23.5°C" (length 6) becomes "°C",
                                // and "296K" becomes "K".
                                unit = loggerData.DataLoggerHeader.Temperature.Remove(0, loggerData.DataLoggerHeader.Temperature.Length - (hasDegreeSign ? 2 : 1));
                            }
                            catch
                            {

                            }
                        }

                        // The temperature cell pairs the raw value with the unit worked out above,
                        // such as "23.5 °C".
                        string temperature = string.Format("{0} {1}", loggerData.DataLoggerData.TempratureValue[i], unit);

                        string eValue = "------";
                        // The electrical column is filled only when the file has electrical
                        // samples and this sample is not NaN; otherwise it shows "------".
                        if (loggerData.DataLoggerData.ElectricValue.Count > 0 && !double.IsNaN(loggerData.DataLoggerData.ElectricValue[i]))
                        {
                            eValue = string.Format("{0} {1}", loggerData.DataLoggerData.ElectricValue[i], loggerData.DataLoggerHeader.ElectricRange.Split(')')[1]);
                        }

                        // The atmosphere value follows the same rule as the electrical one, but
                        // with no space before AtmosphereUnit.
                        string atmosValue = "------";
                        if (loggerData.DataLoggerData.Atmosphere.Count > 0 && !double.IsNaN(loggerData.DataLoggerData.Atmosphere[i]))
                        {
                            atmosValue = string.Format("{0}{1}", loggerData.DataLoggerData.Atmosphere[i], AtmosphereUnit);
                        }

                        // Column 0 holds a 1-based row number, so the first sample shows "1".
                        string[] item = { string.Format("{0}", i + 1), loggerData.DataLoggerData.DataDate[i], pressureValue, temperature, eValue, atmosValue };

                        ListViewItem listItem = new ListViewItem(item);
                        lstLoggerData.Items.Add(listItem);
                    }
                }));

                // When the file has no image, picBoxLogging stays null and label_ImageError is
                // shown instead.
                this.Invoke(new MethodInvoker(() =>
                {
                    if (loggerData.DataLoggerImage != null)
                    {
                        picBoxLogging.Image = loggerData.DataLoggerImage;
                    }
                    else
                    {
                        label_ImageError.Visible = true;
                    }
                    picBoxLogging.Refresh();

                    // The whole DataLoggerStruct is stored on lstLoggerData.Tag; ExportDataLogger
                    // later reads it back from there by casting.
                    lstLoggerData.Tag = loggerData;
                }));
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
            }
            finally
            {
                // The UI is restored only when the form still exists and has a handle, because
                // Invoke on a closed form would throw.
                if (!this.IsDisposed && this.IsHandleCreated)
                {
                    try
                    {
                        // Any exception from this final Invoke is swallowed, so a form closing
                        // during the load does not surface an error from the finally block.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            loadLoggerData.Visible = false;
                            loadLoggerData.Active = false;

                            loadLoggerPicture.Visible = false;
                            loadLoggerPicture.Active = false;

                            lstLoggerInfo.Visible = true;
                            lstLoggerInfo.Enabled = true;


                            lstLoggerData.Refresh();
                            lstLoggerData.Visible = true;
                            lstLoggerData.Enabled = true;

                            tabLogging.Enabled = true;
                            this.Cursor = Cursors.Arrow;
                            tspMsg.Visible = false;
                            tssLab.Text = iResource.GetString("Ready");
                        }));

                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Fills the DataLogging.xls template with the instrument details, the record details and
        /// the rows now in lstLoggerData, then writes it to fileName. It depends on
        /// RefreshLoggerData having run first, since it reads the table rows, lstLoggerData.Tag and
        /// the chart in picBoxLogging. Any failure is logged and rethrown to the caller.
        /// </summary>
        private void ExportDataLogger(string fileName, ListViewItem listViewItem)
        {
            try
            {
                // The culture from the profile picks the template folder, so each language can
                // have its own template.
                string lang = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);

                // The template path is built as StartupPath\<culture>\Templates\<instrument type
                // name>\DataLogging.xls.
                string filePath = System.Windows.Forms.Application.StartupPath + string.Format("\\{0}\\Templates\\{1}\\DataLogging.xls", lang, InstrumentInstance.GetType().Name);


                // The template is loaded once; every write below changes this in-memory workbook
                // until WriteToFile is called.
                iNPOIExcelApplication excel = new iNPOIExcelApplication(filePath);

                //Task state
                ListView.ListViewItemCollection records = this.lstLoggerData.Items;//记录内容
                // This cast fails if RefreshLoggerData has not yet stored a DataLoggerStruct on
                // the Tag.
                DataLoggerStruct datalogger = (DataLoggerStruct)this.lstLoggerData.Tag;    //仪器内容
                DataLoggerFileInfo fileInfo = (DataLoggerFileInfo)listViewItem.Tag; //记录信息


                // The BaseInfo layout is anchored at row 1, column 1: instrument fields go in
                // column 1 on rows 1 to 5, and record fields go two columns to the right on rows 1
                // to 14.
                int copyRowStart = 1;
                int copyColumnStart = 1;

                //仪表信息
                List<Selbera.NPOI.Excel.NPOIValue> values = new List<Selbera.NPOI.Excel.NPOIValue>();
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart, copyColumnStart, InstrumentInstance.Model));    //型号       
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 1, copyColumnStart, InstrumentInstance.SerialNumber)); //序列号
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 2, copyColumnStart, InstrumentInstance.PressureRange)); //量程
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 3, copyColumnStart, InstrumentInstance.Version.ToString()));  //软件版本
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 4, copyColumnStart, InstrumentInstance.CustomName));        //自定义名称

                //记录信息
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart, copyColumnStart + 2, fileInfo.Guid));    //GUID表示
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 1, copyColumnStart + 2, fileInfo.Name));    //自定义名称            
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 2, copyColumnStart + 2, fileInfo.Operator));    //操作者
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 3, copyColumnStart + 2, fileInfo.StartTime));    //开始时间
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 4, copyColumnStart + 2, fileInfo.TriggerMode));    //触发模式
                // IntervalMilliSeconds is a string converted to a double and divided by 1000, so
                // "5000" is written as 5 followed by the seconds suffix.
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 5, copyColumnStart + 2, string.Format("{0}{1}", DataConverter.ICStringToDouble(fileInfo.IntervalMilliSeconds) / 1000, DateTimeFormat.S)));    //定时间隔时间           
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 6, copyColumnStart + 2, string.Format("{0}{1}", fileInfo.TotalSeconds, DateTimeFormat.S)));    //总计时长
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 7, copyColumnStart + 2, fileInfo.Samples));    //计划间隔
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 8, copyColumnStart + 2, fileInfo.ActualCount)); //实际采集

                //仪表设置信息
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 9, copyColumnStart + 2, fileInfo.DecimalSymbolIndex));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 10, copyColumnStart + 2, fileInfo.EFuncType));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 11, copyColumnStart + 2, fileInfo.DateFormat));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 12, copyColumnStart + 2, fileInfo.TimeFormat));
                values.Add(new Selbera.NPOI.Excel.NPOIValue(copyRowStart + 13, copyColumnStart + 2, "/"));

                // All the BaseInfo values collected above are written in a single call.
                excel.SetDataByLocation(values, "BaseInfo");

                // This cast assumes the chart image is a Bitmap; when RefreshLoggerData found no
                // image it is null, and the else branch runs.
                Bitmap image = (Bitmap)this.picBoxLogging.Image;

                if (image != null)
                {
                    // The GDI bitmap is turned into a WPF BitmapSource, because that is the type
                    // ExportHelper.ExportImageToExcel takes.
                    BitmapSource s = Imaging.CreateBitmapSourceFromHBitmap(image.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    ExportHelper.Instance.ExportImageToExcel(fileName, "Certificate", s);
                    // The "PressureChart" key used by InsertCommentPicture below is also set as
                    // the image's Tag.
                    picBoxLogging.Image.Tag = "PressureChart";
                    // EvaluateAndOverwriteCells runs before the copies are made, so every
                    // CopySheet takes the Certificate sheet as it is after that call.
                    excel.EvaluateAndOverwriteCells("Certificate");
                    // The number of Certificate pages is the record count divided by SHEETNUMBER,
                    // rounded up; with 45 rows and a page size of 20 it is 3, so Certificate1 and
                    // Certificate2 are created. With zero rows no copies are made.
                    double ii = Math.Ceiling(records.Count * 1.0 / SHEETNUMBER);
                    for (int i = 1; i < ii; i++)
                    {
                        excel.CopySheet("Certificate", string.Format("Certificate{0}", i));
                        excel.InsertCommentPicture(string.Format("Certificate{0}", i), "PressureChart", picBoxLogging.Image);
                    }
                    excel.InsertCommentPicture("Certificate", "PressureChart", picBoxLogging.Image);
                }
                else
                {
                    excel.EvaluateAndOverwriteCells("Certificate");
                    double ii = Math.Ceiling(records.Count * 1.0 / SHEETNUMBER);
                    for (int i = 1; i < ii; i++)
                    {
                        excel.CopySheet("Certificate", string.Format("Certificate{0}", i));
                    }
                }

                //记录信息                
                List<List<string>> lists = new List<List<string>>();
                // The rows are read back as text from the ListView, so the export shows exactly
                // the six formatted columns that RefreshLoggerData built.
                for (int i = 0; i < records.Count; i++)
                {
                    List<string> list = new List<string>();
                    for (int j = 0; j < records[i].SubItems.Count; j++)
                    {
                        list.Add(records[i].SubItems[j].Text);
                    }
                    lists.Add(list);
                }

                //报表分割
                int total = SHEETNUMBER;
                List<List<List<string>>> sheetlists = new List<List<List<string>>>();
                // The rows are split into pages of SHEETNUMBER rows each, in the same number as
                // the Certificate sheets counted above.
                for (int i = 0; i < lists.Count; i += SHEETNUMBER)
                {
                    // Take(total).Skip(i) cuts out one page. With 45 rows and a page size of 20:
                    // the first pass takes rows 0–19, the second rows 20–39, and the third rows
                    // 40–44.
                    List<List<string>> sheetlist = lists.Take(total).Skip(i).ToList();
                    // total grows by one page and is capped at the row count; in the 45-row
                    // example it goes 20, then 40, then 45.
                    total = total + SHEETNUMBER < lists.Count ? total + SHEETNUMBER : lists.Count;
                    sheetlists.Add(sheetlist);
                }

                //计划内容
                int headerRowOffset = 31;//表头偏移

                //复制模块
                for (int i = 0; i < sheetlists.Count; i++)
                {
                    // Each page gets its own value list, so every sheet receives only its own
                    // rows.
                    List<Selbera.NPOI.Excel.NPOIValue> sValues = new List<Selbera.NPOI.Excel.NPOIValue>();

                    List<List<string>> srecordlist = sheetlists[i];//报表记录
                    for (int j = 0; j < srecordlist.Count; j++)
                    {
                        List<string> sitem = srecordlist[j];
                        for (int m = 0; m < sitem.Count; m++)
                        {
                            // Data rows begin just below headerRowOffset, at row 32 plus the row's
                            // position on the page, and column m matches the ListView column.
                            sValues.Add(new Selbera.NPOI.Excel.NPOIValue(0 + headerRowOffset + 1 + j, 0 + m, sitem[m]));
                        }
                    }

                    // Page 0 goes to the original Certificate sheet and page i goes to
                    // "Certificate{i}", which matches the names given by CopySheet above.
                    if (i == 0)
                        excel.SetDataByLocation(sValues, "Certificate");
                    else
                        excel.SetDataByLocation(sValues, string.Format("Certificate{0}", i));
                }


                //输出到文件
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // For a PDF target, the workbook is first written as an .xls with the same
                    // name and then converted. The extension check is exact, so only a lowercase
                    // ".pdf" takes this branch.
                    string fileNameo = Path.ChangeExtension(fileName, "xls");
                    excel.WriteToFile(fileNameo);
                    ExportHelper.XLSConvertToPDF(fileNameo, fileName);
                    // A short pause after the conversion comes before the temporary .xls is
                    // deleted.
                    Thread.Sleep(100);
                    File.Delete(fileNameo);
                }
                else
                {
                    excel.WriteToFile(fileName);
                }

            }
            catch (Exception e)
            {
                // The error is logged and then rethrown, so the caller still sees that the export
                // failed.
                LogWrapper.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Calls WorkLeakExport until it returns true, at most four times: the call runs before the
        /// counter check, so the counter stops the loop after the fourth false result.
        /// </summary>
        private void DoWorkLeak(object param)
        {
            int tryNumber = 0;
            while (WorkLeakExport() == false && tryNumber < 3) tryNumber++;
        }
        /// <summary>
        /// Reloads the leak test list from the instrument on a worker thread and returns false only
        /// when an exception reaches the catch. The finally block always closes the instrument and
        /// unlocks the tab.
        /// </summary>
        private bool WorkLeakExport()
        {
            bool boolState = true;
            try
            {
                // The tab is locked and the old lists and chart are cleared before the slow device
                // reads start.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.tabLeakTest.Enabled = false;
                    lstLeakInfo.Items.Clear();
                    lstLeakData.Items.Clear();
                    picBoxLeak.Image = null;
                    lstLeakInfo.Items.Clear();

                    lstLeakInfo.Visible = false;

                    loadLeakInfo.Visible = true;
                    loadLeakInfo.Active = true;
                }));


                List<ListViewItem> lstLeaks = new List<ListViewItem>();

                // DeviceInstance is closed before the file count is read.
                InstrumentInstance.DeviceInstance.Close();

                // A count of zero or less skips the read loop and leaves an empty list with the
                // delete and export buttons disabled.
                int count = InstrumentInstance.GetFileCount(DataManagerType.LEAK_TEST);

                if (count > 0)
                {
                    int tryNumber = 0;
                    // Each index gets up to four AddLeaksItem attempts; an index that still fails
                    // is dropped, so the No. column, which is index + 1, can have gaps.
                    for (int i = 0; i < count; i++)
                    {
                        tryNumber = 0;
                        while (AddLeaksItem(lstLeaks, i) == false && tryNumber < 3) tryNumber++;
                    }
                }

                // The columns are rebuilt on the UI thread; their order must match the 18 strings
                // that AddLeaksItem puts into each row.
                this.Invoke(new MethodInvoker(() =>
                {
                    lstLeakInfo.Clear();
                    lstLeakInfo.Columns.Add(iResource.GetString("No."), 50, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("WaitTimeSeconds"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("TestTimeSeconds"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("ActualCount"), 150, HorizontalAlignment.Center);

                    lstLeakInfo.Columns.Add(iResource.GetString("StartT"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("StartP"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("StartPTime"), 150, HorizontalAlignment.Center);

                    lstLeakInfo.Columns.Add(iResource.GetString("EndT"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("EndP"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("EndPTime"), 150, HorizontalAlignment.Center);

                    lstLeakInfo.Columns.Add(iResource.GetString("MinT"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("MinP"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("MinPTime"), 150, HorizontalAlignment.Center);

                    lstLeakInfo.Columns.Add(iResource.GetString("MaxT"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("MaxP"), 150, HorizontalAlignment.Center);
                    lstLeakInfo.Columns.Add(iResource.GetString("MaxPTime"), 150, HorizontalAlignment.Center);

                    foreach (ListViewItem item in lstLeaks)
                    {
                        lstLeakInfo.Items.Add(item);
                    }

                    // The delete and export buttons are enabled only when at least one leak record
                    // was loaded.
                    if (this.lstLeakInfo.Items.Count > 0)
                    {
                        this.btnDeleteLeak.Enabled = this.btnDeleteAllLeak.Enabled = this.btnExportLeak.Enabled = btnExportAllLeak.Enabled = true;
                    }
                    else
                    {
                        this.btnDeleteLeak.Enabled = this.btnDeleteAllLeak.Enabled = this.btnExportLeak.Enabled = btnExportAllLeak.Enabled = false;
                    }
                }));
            }
            catch (Exception e)
            {
                // A false result makes DoWorkLeak run the whole reload again.
                boolState = false;
                LogWrapper.Exception(e);
            }
            finally
            {
                // The instrument is closed on every path, including success, before control
                // returns to the retry loop.
                InstrumentInstance.Close();
                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    loadLeakInfo.Visible = false;
                    loadLeakInfo.Active = false;

                    this.tabLeakTest.Enabled = this.tabLeakTest.Enabled = true;
                    lstLeakInfo.Visible = true;
                    this.tabLeakTest.Enabled = true;
                    this.Cursor = Cursors.Arrow;
                }));
            }

            // true here means no exception reached the catch; records dropped inside AddLeaksItem
            // do not make the result false.
            return boolState;
        }
        /// <summary>
        /// Reads the leak record at index and adds one formatted row to lstLeaks. It returns false
        /// when the record is missing or a row cannot be built, so the caller can retry that index.
        /// </summary>
        private bool AddLeaksItem(List<ListViewItem> lstLeaks, int index)
        {
            // Exactly one record is requested starting at index; a null collection or an empty one
            // both give file == null.
            var file = InstrumentInstance.GetLeakTestInfos(index, 1)?.FirstOrDefault();
            if (file == null) return false;
            // UnitID sets the pressure unit and TUnitId sets the temperature unit; their symbols
            // are added after the formatted values below.
            Unit unit = Unit.Parse(DataConverter.ICStringToInt32(file.UnitID));
            Unit tunit = Unit.Parse(DataConverter.ICStringToInt32(file.TUnitId));
            ListViewItem leakItem = null;


            // "---" is shown when the product below cannot be computed.
            string netLeakAmount = "---";

            try
            {
                // The value is ActualCount times WaitTimeSeconds; for "10" and "3" it is "30", and
                // it is shown in the TestTimeSeconds column with " s". A parse failure keeps
                // "---".
                netLeakAmount = (double.Parse(file.ActualCount) * double.Parse(file.WaitTimeSeconds)).ToString();
            }
            catch
            {
            }

            try
            {
                // Temperatures are shown with 2 decimals and pressures with 4, each followed by
                // its unit symbol; in the timestamps the ISO "T" between date and time is replaced
                // by a space.
                leakItem = new ListViewItem(new string[] { (index+1).ToString(),file.Name, file.Operator, 
                    file.WaitTimeSeconds+" s",
                     netLeakAmount+" s",
                    file.ActualCount,
                    DataConverter.ICStringToDouble(file.StartT).ToString("F2") + tunit.Symbol,
                    DataConverter.ICStringToDouble(file.StartP).ToString("F4") + unit.Symbol,
                    file.StartPTime.Replace("T"," "),
                    DataConverter.ICStringToDouble(file.EndT).ToString("F2") + tunit.Symbol,
                    DataConverter.ICStringToDouble(file.EndP).ToString("F4") + unit.Symbol,
                    file.EndPTime.Replace("T"," "),
                    DataConverter.ICStringToDouble(file.MinT).ToString("F2") + tunit.Symbol,
                    DataConverter.ICStringToDouble(file.MinP).ToString("F4") + unit.Symbol,
                    file.MinPTime.Replace("T"," "),
                    DataConverter.ICStringToDouble(file.MaxT).ToString("F2") + tunit.Symbol,
                    DataConverter.ICStringToDouble(file.MaxP).ToString("F4") + unit.Symbol,
                    file.MaxPTime.Replace("T"," ")});
            }
            catch
            {
                // Any failure while building the row, such as a null timestamp string, returns
                // false without adding anything to the list.
                return false;
            }


            // The full record is kept on the row's Tag, so the item carries its source data along
            // with the display text.
            leakItem.Tag = file;
            lstLeaks.Add(leakItem);

            return true;
        }

        /// <summary>
        /// Calls DoworkTaskExport until it returns true, at most four times in all.
        /// </summary>
        private void DoWorkTask(object param)
        {
            int tryNumber = 0;
            while (DoworkTaskExport() == false && tryNumber < 3) tryNumber++;
        }
        /// <summary>
        /// Calls DoworkPSVExport until it returns true, with the same limit of four calls.
        /// </summary>
        private void DoWorkPSV(object obj)
        {
            int tryNumber = 0;
            while (DoworkPSVExport() == false && tryNumber < 3) tryNumber++;
        }
        /// <summary>
        /// Reloads the quick test list from the instrument, following the same lock, read, fill and
        /// restore steps as WorkLeakExport. It returns false when an exception reaches the catch.
        /// </summary>
        private bool DoworkTaskExport()
        {

            bool boolState = true;
            try
            {
                // The task tab is locked and the old lists are cleared before the device reads
                // start.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.tabTask.Enabled = false;
                    lstQuickTestInfo.Items.Clear();
                    lstQuickTestData.Items.Clear();


                    lstQuickTestInfo.Items.Clear();

                    lstQuickTestInfo.Visible = false;

                    loadQuickTeskInfo.Visible = true;
                    loadQuickTeskInfo.Active = true;
                }));


                List<ListViewItem> lstQuickTests = new List<ListViewItem>();



                // Each record below is read one at a time with its own call, in index order.
                int count = InstrumentInstance.GetFileCount(DataManagerType.QUICKTEST);

                if (count > 0)
                {
                    
                    for (int i = 0; i < count; i++)
                    {
                        // If the collection is empty, file is null and the Category access throws;
                        // the catch then returns false, and DoWorkTask reloads the whole list.
                        var qq =InstrumentInstance.GetQuickTestInfos(i, 1);
                        
                        var file = qq.FirstOrDefault();
                        // The category codes "2", "3" and "4" are replaced with localized names;
                        // any other value is shown as it is.
                        if (file.Category.Equals("2")) file.Category = iResource.GetString("PressureGauge");
                        if (file.Category.Equals("3")) file.Category = iResource.GetString("PressureTransmitters");
                        if (file.Category.Equals("4")) file.Category = iResource.GetString("PressureSwitches");

                        // The "T" separator in the execution timestamp is replaced with a space,
                        // so it reads like the leak test times.
                        file.ExecuteDateTime=file.ExecuteDateTime.Replace("T", " "); //将T替换为空格
                        // The six strings must stay in the order of the six columns added below,
                        // and the full record is kept on Tag.
                        ListViewItem item = new ListViewItem(new string[]{(i+1).ToString(),file.Category,file.Name,file.SN,
                            file.Operator,file.ExecuteDateTime});
                        item.Tag = file;
                        lstQuickTests.Add(item);
                    }
                }

                // The columns are rebuilt and the collected rows added on the UI thread in one
                // Invoke.
                this.Invoke(new MethodInvoker(() =>
                {
                    lstQuickTestInfo.Clear();
                    lstQuickTestInfo.Columns.Add(iResource.GetString("No."), 50, HorizontalAlignment.Center);
                    lstQuickTestInfo.Columns.Add(iResource.GetString("TaskCategory"), 150, HorizontalAlignment.Center);
                    lstQuickTestInfo.Columns.Add(iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstQuickTestInfo.Columns.Add(iResource.GetString("XLH"), 150, HorizontalAlignment.Center);
                    lstQuickTestInfo.Columns.Add(iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstQuickTestInfo.Columns.Add(iResource.GetString("CalData"), 150, HorizontalAlignment.Center);

                    foreach (ListViewItem item in lstQuickTests)
                    {
                        lstQuickTestInfo.Items.Add(item);
                    }

                    if (this.lstQuickTestInfo.Items.Count > 0)
                    {
                        this.btnDeleteLeak.Enabled = this.btnDeleteAllLeak.Enabled = this.btnExportLeak.Enabled = btnExportAllLeak.Enabled = true;
                    }
                    else
                    {
                        this.btnDeleteLeak.Enabled = this.btnDeleteAllLeak.Enabled = this.btnExportLeak.Enabled = btnExportAllLeak.Enabled = false;
                    }
                }));
            }
            catch (Exception e)
            {
                // A false result makes DoWorkTask run the whole reload again.
                boolState = false;
                LogWrapper.Exception(e);
            }
            finally
            {
                // The instrument is closed on every path, and InvokeIfOpen then restores the tab,
                // list and cursor.
                InstrumentInstance.Close();

                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    loadQuickTeskInfo.Visible = false;
                    loadQuickTeskInfo.Active = false;

                    this.tabTask.Enabled = this.tabTask.Enabled = true;
                    lstQuickTestInfo.Visible = true;
                    this.tabTask.Enabled = true;
                    this.Cursor = Cursors.Arrow;
                }));
            }

            // true means the whole reload ran without an exception.
            return boolState;
        }

        #endregion
    }
}
