/*
 * Loads instrument records into the form's list views and writes one leak record out as a
 * spreadsheet or PDF. Each loader follows the same shape. An Invoke puts the view into a busy
 * state, and the device is read on the calling thread. Rows are built there and passed to the
 * window one Invoke at a time, and a closing Invoke or a catch/finally restores the controls.
 * RefreshLeakData and RefreshPSVData also pull a pressure image from the device in chunks and
 * report read progress in the status strip. RefreshLeakData leaves the loaded record in
 * lstLeakData.Tag and the image in picBoxLeak, and ExportLeakData reads both back, so a leak
 * record must be loaded before it is exported.
 */
using Microsoft.Win32;
using MeterERP;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Panel = System.Windows.Forms.Panel;
using System;
using System.IO;
using System.Linq;
using System.Timers;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using TabStripControlLibrary;
using Selbera.Comm.Devices;
using System.Management;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.PGC2.QuickTest;
using torlaRia.Main.Resource;
using torlaRia.Main.Base;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.NPOI.Excel;
using torlaRia.helper;
using Selbera.Comm.Common;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    using DataConverter = Selbera.Domain.DataProcessing.DataConverter;

    public partial class iPGC2Instrument : Form
    {
        /// <summary>
        /// Collects every PSV record from the instrument into lstPSVInfo, newest first, and returns
        /// false if any step threw. Control.Invoke runs each UI block synchronously on the window's
        /// thread and blocks the caller until it finishes. Because of that, the device reads
        /// between the blocks can run on another thread while the controls are only touched from
        /// the window's thread.
        /// </summary>
        private bool DoworkPSVExport()
        {
            var result = true;
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Cursor = Cursors.WaitCursor;
                    tabPSV.Enabled = false;
                    lstPSVInfo.Items.Clear();
                    lstPSVData.Items.Clear();
                    lstPSVInfo.Items.Clear();
                    lstPSVInfo.Visible = false;
                    loadPSVInfo.Visible = true;
                    loadPSVInfo.Active = true;
                }));
                
                // Rows are built here, outside the window, and added in a single Invoke below;
                // each row's Tag keeps its PSVTestFileInfo.
                List<ListViewItem> lstPSVTests = new List<ListViewItem>();
                // With a file count of zero or less, the loop is skipped and the list ends up with
                // headers but no rows, which turns the four PSV action buttons off.
                var fileCount = InstrumentInstance.GetFileCount(DataManagerType.PSVTest);
                if (fileCount > 0)
                {
                    List<Selbera.Comm.Devices.PGC2.PSVTest.PSVTestFileInfo> tests = new List<Selbera.Comm.Devices.PGC2.PSVTest.PSVTestFileInfo>();
                    // Each file index is queried on its own with GetPSVInfos(i, 1), and all
                    // results are merged before sorting, so the order shown does not follow file
                    // order.
                    for (int i = 0; i < fileCount; i++)
                    {
                        tests.AddRange(InstrumentInstance.GetPSVInfos(i, 1));
                    }

                    // Rows are numbered after the sort by StartPTime descending, so No. 1 is the
                    // entry with the highest StartPTime.
                    var orderTests = tests.OrderByDescending(t => t.StartPTime).ToList();
                    for (int i = 0; i < orderTests.Count; i++)
                    {
                        // The five values must stay in the same order as the five columns added
                        // below: number, name, operator, start time and actual count.
                        ListViewItem item = new ListViewItem(new string[] { (i + 1).ToString(), orderTests[i].Name, orderTests[i].Operator, orderTests[i].StartPTime.ToString(), orderTests[i].ActualCount.ToString() });
                        item.Tag = orderTests[i];

                        lstPSVTests.Add(item);
                    }
                }

                this.Invoke(new MethodInvoker(() =>
                {
                    // ListView.Clear removes the columns as well as the items, so the headers are
                    // added again each time and repeated calls do not stack extra columns.
                    lstPSVInfo.Clear();

                    lstPSVInfo.Columns.Add(torlaRia.Main.Resource.iResource.GetString("No."), 50, HorizontalAlignment.Center);
                    lstPSVInfo.Columns.Add(torlaRia.Main.Resource.iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstPSVInfo.Columns.Add(torlaRia.Main.Resource.iResource.GetString("Operator"), 150, HorizontalAlignment.Center);                    
                    lstPSVInfo.Columns.Add(torlaRia.Main.Resource.iResource.GetString("CreateDate"), 150, HorizontalAlignment.Center);
                    lstPSVInfo.Columns.Add(torlaRia.Main.Resource.iResource.GetString("Samples"), 150, HorizontalAlignment.Center);

                    foreach (ListViewItem item in lstPSVTests)
                    {
                        lstPSVInfo.Items.Add(item);
                    }

                    // The button state follows the row count: the buttons are enabled only when at
                    // least one record was listed.
                    if (lstPSVInfo.Items.Count > 0)
                    {
                        btnDeletePSV.Enabled = btnDeleteAllPSV.Enabled = btnExportPSV.Enabled = btnExportAllPSV.Enabled = true;
                    }
                    else
                    {
                        btnDeletePSV.Enabled = btnDeleteAllPSV.Enabled = btnExportPSV.Enabled = btnExportAllPSV.Enabled = false;
                    }
                }));
            }
            catch (Exception ex)
            {
                // A failure while listing is logged and reported through the return value, not
                // thrown.
                result = false;
                LogWrapper.Exception(ex);
            }
            finally
            {
                // InstrumentInstance.Close runs on every path, after a failure too, before the
                // busy view is undone.
                InstrumentInstance.Close();
                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    loadPSVInfo.Visible = false;
                    loadPSVInfo.Active = false;

                    tabPSV.Enabled = true;
                    lstPSVInfo.Visible = true;
                    this.Cursor = Cursors.Arrow;
                }));
            }

            return result;
        }

        /// <summary>
        /// Reads one leak test, with its pressure image, and fills lstLeakData and picBoxLeak.
        /// param must be a LeakTestFileInfo; any other type fails the cast, and the outer catch
        /// logs it and restores the view.
        /// </summary>
        private void RefreshLeakData(object param)
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    lstLeakInfo.Refresh();
                    this.Cursor = Cursors.WaitCursor;
                    lstLeakInfo.Enabled = false;
                    lstLeakData.Items.Clear();
                    lstLeakData.Refresh();
                    lstLeakData.Visible = false;
                    picBoxLeak.Image = null;
                    loadLeakData.Visible = true;
                    loadLeakData.Active = true;
                    loadLeakPicture.Visible = true;
                    loadLeakPicture.Active = true;
                    btnRefreshLeak.Enabled = false;
                    btnDeleteLeak.Enabled = false;
                    btnDeleteAllLeak.Enabled = false;
                    btnExportLeak.Enabled = false;
                    btnExportAllLeak.Enabled = false;
                    tssLab.Text = torlaRia.Main.Resource.iResource.GetString("MSGLoggerReading");
                }));

                LeakTestFileInfo leakTestFileInfo = (LeakTestFileInfo)param;
                
                LeakTestStruct leakTestStruct = InstrumentInstance.GetLeakTestStruct(leakTestFileInfo);
                
                #region 读取图片
                // The image has its own try, so a failed or partial image read only loses the
                // image, and the data rows below are still loaded.
                try
                {
                    List<byte> recordImage = new List<byte>();

                    int index = 0;
                    // size starts at DefaultReadSize and is only ever shrunk, for the final chunk.
                    int size = DefaultReadSize;
                    // Counts empty replies over the whole download; a good read does not reset it.
                    int imageTryCount = 0;

                    // imageLength is the total byte count the device reports for this record's
                    // BMP, and the loop runs until index reaches it.
                    int imageLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.LeakTest, FileType.PressureImageBMP, leakTestFileInfo.Guid).Result;
                    do
                    {
                        // This clamps the last request to the bytes that are left. If
                        // DefaultReadSize were 4096 and imageLength 10000, the third pass has
                        // index 8192. Since 8192 + 4096 > 10000, size becomes 1808.
                        size = index + size > imageLength ? imageLength - index : size;
                        byte[] buffer = InstrumentInstance.DeviceInstance.GetDataManagerImageBuffers(DataManagerType.LeakTest, leakTestFileInfo.Guid, index, size);
                        // An empty or null buffer does not advance the index, so the same offset
                        // is requested again; the fourth such reply ends the loop, and the
                        // incomplete image is then handled by the image catch below.
                        if (buffer != null && buffer.Length > 0)
                        {
                            // index moves by what the device actually returned, which can be less
                            // than size, so a short reply is followed by a request from the new
                            // offset.
                            recordImage.AddRange(buffer);
                            index += buffer.Length;
                        }
                        else if (++imageTryCount > 3)
                        {
                            break;
                        }

                        // Progress is reported after every request, empty ones included. With 5000
                        // of 20000 bytes read, the label shows 25% and the bar shows 25. Round45
                        // keeps two decimals for the label, while Convert.ToInt32 gives the bar a
                        // whole number. With an imageLength of 0 the ratio is NaN, so
                        // Convert.ToInt32 throws inside this update and the image catch logs it.
                        this.Invoke(new MethodInvoker(()=> 
                        {
                            tssLab.Text = string.Format(torlaRia.Main.Resource.iResource.GetString("ConpletedDataExportPictures"), DataConverter.Round45(((double)recordImage.Count / imageLength) * 100, 2) + "%");
                            tssLab.Owner.Refresh();
                            // The progress bar is shown only while the form itself is visible.
                            tspMsg.Visible = this.Visible;
                            tspMsg.Value = Convert.ToInt32(((double)recordImage.Count / imageLength) * 100);
                        }));
                    } while (index < imageLength);


                    // The stream is not disposed, because GDI+ needs the source stream to stay
                    // open for the lifetime of an Image made by Image.FromStream. Bytes that are
                    // incomplete or not a valid image make FromStream throw, and the catch below
                    // logs it.
                    var memoryStream = new MemoryStream(recordImage.ToArray(), 0, recordImage.ToArray().Length);

                    leakTestStruct.LeakTestImage = System.Drawing.Image.FromStream(memoryStream);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                #endregion //读取图片

                // The file info travels with the struct, which ends up in lstLeakData.Tag.
                leakTestStruct.LeakTestFileInfo = leakTestFileInfo;
                // This adds one row per pressure sample. DataDate and TemperatureValue are read
                // with the same i, so they need at least as many entries as PressureValue, or the
                // outer catch ends the load.
                for (int i = 0; i < leakTestStruct.LeakTestData.PressureValue.Count; i++)
                {
                    // The unit is the text after the first ')' in PressureRange. If there is no
                    // ')', the index throws, and the outer catch logs it and restores the view.
                    string pressure = string.Format("{0} {1}", new object[] { leakTestStruct.LeakTestData.PressureValue[i], leakTestStruct.LeakTestHeader.PressureRange.Split(')')[1] });
                    // The temperature unit is the second space-separated token of Temperature, so
                    // "25.0 C" gives "C". A Temperature with no space throws and ends the load.
                    string temperature = string.Format("{0} {1}", new object[] { leakTestStruct.LeakTestData.TemperatureValue[i], leakTestStruct.LeakTestHeader.Temperature.Split(' ')[1] });
                    ListViewItem item = new ListViewItem(new string[] { string.Format("{0}", (i + 1)), leakTestStruct.LeakTestData.DataDate[i], pressure, temperature });

                    // Rows are added one Invoke at a time, and each call blocks this thread until
                    // the window has added its row.
                    this.Invoke(new MethodInvoker(()=>
                    {
                        lstLeakData.Items.Add(item);                        
                    }));
                }

                this.Invoke(new MethodInvoker(()=>
                {
                    // If the image read failed, the picture box gets whatever image
                    // GetLeakTestStruct left in the struct.
                    picBoxLeak.Image = leakTestStruct.LeakTestImage;

                    // ExportLeakData reads the record back from this Tag, which is set only after
                    // every row has been added.
                    lstLeakData.Tag = leakTestStruct;

                    btnRefreshLeak.Enabled = true;
                    btnDeleteLeak.Enabled = true;
                    btnDeleteAllLeak.Enabled = true;
                    btnExportLeak.Enabled = true;
                    btnExportAllLeak.Enabled = true;

                    lstLeakInfo.Enabled = true;
                    lstLeakData.Refresh();
                    lstLeakData.Visible = true;
                    lstLeakData.Enabled = true;
                    loadLeakData.Visible = false;
                    loadLeakData.Active = false;
                    loadLeakPicture.Visible = false;
                    loadLeakPicture.Active = false;
                    this.Cursor = Cursors.Arrow;
                    tssLab.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
                    tspMsg.Visible = false;
                }));

            }
            catch (Exception ex)
            {
                // This is reached on a bad param, a failed GetLeakTestStruct or a row that cannot
                // be formatted; image errors are caught earlier and never get here.
                LogWrapper.Exception(ex);
                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    // Export stays off: the data list still holds the previous test.
                    btnRefreshLeak.Enabled = true;
                    btnDeleteLeak.Enabled = true;
                    btnDeleteAllLeak.Enabled = true;
                    btnExportAllLeak.Enabled = true;
                    lstLeakInfo.Enabled = true;
                    lstLeakData.Visible = true;
                    lstLeakData.Enabled = true;
                    loadLeakData.Visible = false;
                    loadLeakData.Active = false;
                    loadLeakPicture.Visible = false;
                    loadLeakPicture.Active = false;
                    this.Cursor = Cursors.Arrow;
                    tssLab.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
                    tspMsg.Visible = false;
                }));
            }
        }

        /// <summary>
        /// Reads one quick test and lays it out in lstQuickTestData as a small table whose labels
        /// are rows, not column headers. param must be a QuickTestFileInfo. Unlike the leak and PSV
        /// loaders, there is no image and no progress bar.
        /// </summary>
        private void RefreshQuickTestData(object param)
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    lstQuickTestInfo.Refresh();
                    this.Cursor = Cursors.WaitCursor;
                    lstQuickTestInfo.Enabled = false;
                    lstQuickTestData.Items.Clear();
                    lstQuickTestData.Refresh();
                    lstQuickTestData.Visible = false;
                    loadQuickTeskData.Visible = true;
                    loadQuickTeskData.Active = true;
                    btnRefreshTask.Enabled = false;
                    btnDeleteTask.Enabled = false;
                    btnDeleteAllTask.Enabled = false;
                    btnExportTask.Enabled = false;
                    btnExportAllTask.Enabled = false;
                    tssLab.Text = torlaRia.Main.Resource.iResource.GetString("MSGLoggerReading");
                }));

                QuickTestFileInfo quickTestFileInfo = (QuickTestFileInfo)param;
                QuickTestStruct quickTestStruct = InstrumentInstance.GetQuickTestStruct(quickTestFileInfo);
                
                // The list is rebuilt on the window's thread, as the rows below are.
                this.Invoke(new MethodInvoker(() =>
                {
                // Clear drops the previous test's columns. The new headers are the task header
                // labels, taken from the record itself, not from resources.
                lstQuickTestData.Clear();
                // A zero-width first column hides the blank leading cell that every row starts
                // with.
                lstQuickTestData.Columns.Add("", 0, HorizontalAlignment.Center);
                lstQuickTestData.Columns.Add(quickTestStruct.QuickTestTaskInfo.QuickTestTaskHeader.Name, 150, HorizontalAlignment.Center);
                lstQuickTestData.Columns.Add(quickTestStruct.QuickTestTaskInfo.QuickTestTaskHeader.SN, 150, HorizontalAlignment.Center);
                lstQuickTestData.Columns.Add(quickTestStruct.QuickTestTaskInfo.QuickTestTaskHeader.Operator, 150, HorizontalAlignment.Center);
                lstQuickTestData.Columns.Add(quickTestStruct.QuickTestTaskInfo.QuickTestTaskHeader.ExecuteDateTime, 150, HorizontalAlignment.Center);
                lstQuickTestData.Columns.Add(quickTestStruct.QuickTestTaskInfo.QuickTestTaskHeader.Temperature, 150, HorizontalAlignment.Center);
                lstQuickTestData.Columns.Add(quickTestStruct.QuickTestTaskInfo.QuickTestTaskHeader.Humidity, 150, HorizontalAlignment.Center);

                // The first row holds the task values under the task labels.
                lstQuickTestData.Items.Add(new ListViewItem(new string[] { "", quickTestStruct.QuickTestTaskInfo.QuickTestTaskData.Name, quickTestStruct.QuickTestTaskInfo.QuickTestTaskData.SN, quickTestStruct.QuickTestTaskInfo.QuickTestTaskData.Operator, quickTestStruct.QuickTestTaskInfo.QuickTestTaskData.ExecuteDateTime, quickTestStruct.QuickTestTaskInfo.QuickTestTaskData.Temperature, quickTestStruct.QuickTestTaskInfo.QuickTestTaskData.Humidity }));
                // Ratio DUTs get a label row and a value row for tolerance, setpoint deviation and
                // repeatability deviation. Every other category gets tolerance and max error
                // instead.
                if (quickTestStruct.QuickTestDUTInfo.QuickTestDUTHeader.Category == QuickTestDUTType.Ratio)
                {
                    lstQuickTestData.Items.Add(new ListViewItem(new string[] { "", quickTestStruct.QuickTestDUTInfo.QuickTestDUTHeader.Tolerance, quickTestStruct.QuickTestDUTInfo.QuickTestDUTHeader.SetpointDeviation, quickTestStruct.QuickTestDUTInfo.QuickTestDUTHeader.RepeatabilityDeviation }));
                    lstQuickTestData.Items.Add(new ListViewItem(new string[] { "", quickTestStruct.QuickTestDUTInfo.QuickTestDUTData.Tolerance, quickTestStruct.QuickTestDUTInfo.QuickTestDUTData.SetpointDeviation, quickTestStruct.QuickTestDUTInfo.QuickTestDUTData.RepeatabilityDeviation }));
                }
                else
                {
                    lstQuickTestData.Items.Add(new ListViewItem(new string[] { "", quickTestStruct.QuickTestDUTInfo.QuickTestDUTHeader.Tolerance, quickTestStruct.QuickTestDUTInfo.QuickTestDUTHeader.MaxError }));
                    lstQuickTestData.Items.Add(new ListViewItem(new string[] { "", quickTestStruct.QuickTestDUTInfo.QuickTestDUTData.Tolerance, quickTestStruct.QuickTestDUTInfo.QuickTestDUTData.MaxError }));
                }

                // This row labels the sample table below: Input, Output and Error sit under the
                // second to fourth columns, as the samples do.
                lstQuickTestData.Items.Add(new ListViewItem(new string[] { "", quickTestStruct.QuickTestHeader.Input, quickTestStruct.QuickTestHeader.Output, quickTestStruct.QuickTestHeader.Error }));
                }));
                // Output and Error are read by the Input count, so a shorter Output or Error list
                // throws and the catch below restores the view.
                for (int i = 0; i < quickTestStruct.QuickTestData.Input.Count; i++)
                {
                    var item = new ListViewItem(new string[] { "", quickTestStruct.QuickTestData.Input[i].ToString(), quickTestStruct.QuickTestData.Output[i].ToString(), quickTestStruct.QuickTestData.Error[i].ToString() });
                    // Each sample row goes to the window in its own blocking Invoke.
                    this.Invoke(new MethodInvoker(() =>
                        {
                            lstQuickTestData.Items.Add(item);
                        }));
                }

                this.Invoke(new MethodInvoker(() =>
                {
                // The whole struct is kept in the Tag only once the table is complete.
                lstQuickTestData.Tag = quickTestStruct;

                btnRefreshTask.Enabled = true;
                btnDeleteTask.Enabled = true;
                btnDeleteAllTask.Enabled = true;
                btnExportTask.Enabled = true;
                btnExportAllTask.Enabled = true;

                lstQuickTestInfo.Enabled = true;
                lstQuickTestData.Refresh();
                lstQuickTestData.Visible = true;
                lstQuickTestData.Enabled = true;
                loadQuickTeskData.Visible = false;
                loadQuickTeskData.Active = false;
                this.Cursor = Cursors.Arrow;
                tssLab.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
                }));
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    // Export stays off: the data list still holds the previous test.
                    btnRefreshTask.Enabled = true;
                    btnDeleteTask.Enabled = true;
                    btnDeleteAllTask.Enabled = true;
                    btnExportAllTask.Enabled = true;
                    lstQuickTestInfo.Enabled = true;
                    lstQuickTestData.Visible = true;
                    lstQuickTestData.Enabled = true;
                    loadQuickTeskData.Visible = false;
                    loadQuickTeskData.Active = false;
                    this.Cursor = Cursors.Arrow;
                    tssLab.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
                }));
            }
        }

        /// <summary>
        /// Reads one PSV test and its pressure image into lstPSVData and picBoxPSV; param must be a
        /// PSVTestFileInfo. Every failure is logged by the inner catch and not rethrown, and the
        /// finally restores the view after either outcome.
        /// </summary>
        private void RefreshPSVData(object param)
        {
            try
            {
                // The inner try catches and logs, and the outer try exists only for its finally,
                // so the restore runs after the catch has logged.
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        lstPSVInfo.Refresh();
                        this.Cursor = Cursors.WaitCursor;
                        lstPSVInfo.Enabled = false;
                        lstPSVData.Items.Clear();
                        lstPSVData.Refresh();
                        lstPSVData.Visible = false;
                        picBoxPSV.Image = null;
                        loadPSVData.Visible = true;
                        loadPSVData.Active = true;
                        loadPSVPicture.Visible = true;
                        loadPSVPicture.Active = true;
                        btnRefreshPSV.Enabled = false;
                        btnDeletePSV.Enabled = false;
                        btnDeleteAllPSV.Enabled = false;
                        btnExportPSV.Enabled = false;
                        btnExportAllPSV.Enabled = false;
                        tssLab.Text = torlaRia.Main.Resource.iResource.GetString("MSGLoggerReading");
                    }));
                    Selbera.Comm.Devices.PGC2.PSVTest.PSVTestFileInfo fileInfo = (Selbera.Comm.Devices.PGC2.PSVTest.PSVTestFileInfo)param;
                    Selbera.Comm.Devices.PGC2.PSVTest.PSVTestStruct psvTestStruct = this.InstrumentInstance.GetPSVTestStruct(fileInfo);
                    // This uses the same chunked read as the leak image. It clamps the last
                    // request, advances by the bytes returned, stops after more than three empty
                    // replies in total and reports progress after each request.
                    try
                    {
                        List<byte> recordImage = new List<byte>();
                        int index = 0;
                        int size = DefaultReadSize;
                        int imageTryCount = 0;
                        int imageLength = InstrumentInstance.DeviceInstance.GetFileDataLength(DataManagerType.PSVTest, FileType.PressureImageBMP, fileInfo.Guid).Result;
                        do
                        {
                            size = index + size > imageLength ? imageLength - index : size;

                            byte[] buffer = InstrumentInstance.DeviceInstance.GetDataManagerImageBuffers(DataManagerType.PSVTest, fileInfo.Guid, index, size);
                            if (buffer != null && buffer.Length > 0)
                            {
                                recordImage.AddRange(buffer);
                                index += buffer.Length;
                            }
                            else if (++imageTryCount > 3)
                            {
                                break;
                            }

                            this.Invoke(new MethodInvoker(() =>
                            {
                                tssLab.Text = string.Format(torlaRia.Main.Resource.iResource.GetString("ConpletedDataExportPictures"), DataConverter.Round45(((double)recordImage.Count / imageLength) * 100, 2) + "%");
                                tssLab.Owner.Refresh();
                                tspMsg.Visible = this.Visible;
                                tspMsg.Value = Convert.ToInt32(((double)recordImage.Count / imageLength) * 100);
                            }));
                        } while (index < imageLength);

                        // The stream is left open for the Image's lifetime, as GDI+ requires. A
                        // bad or partial byte set throws here, and only the image is lost.
                        var memoryStream = new MemoryStream(recordImage.ToArray(), 0, recordImage.ToArray().Length);
                        psvTestStruct.PSVTestImage = System.Drawing.Image.FromStream(memoryStream);
                    }
                    catch (Exception exception)
                    {
                        LogWrapper.Exception(exception);
                    }
                    psvTestStruct.PSVTestFileInfo = fileInfo;
                    for (int i = 0; i < psvTestStruct.PSVTestData.PressureValue.Count; i++)
                    {
                        // The unit is the text after the first ')' in PressureRange. A range
                        // without ')' throws, and the inner catch ends the load.
                        string pressure = string.Format("{0} {1}", psvTestStruct.PSVTestData.PressureValue[i],
                            psvTestStruct.PSVTestHeader.PressureRange.Split(')')[1]);
                        // PSV rows have three columns, number, timestamp and pressure, with no
                        // temperature.
                        ListViewItem item = new ListViewItem(new string[]
                        { string.Format("{0}", (i + 1)), 
                            psvTestStruct.PSVTestData.DataDate[i], pressure
                        });

                        this.Invoke(new MethodInvoker(() =>
                        {
                            lstPSVData.Items.Add(item);
                        }));
                    }
                    // The image and the struct reach the window together, and only when every row
                    // was built; after a failure, lstPSVData.Tag keeps its earlier value.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        picBoxPSV.Image = psvTestStruct.PSVTestImage;
                        lstPSVData.Tag = psvTestStruct;
                    }));
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
            finally
            {
                // Unlike the leak and quick-test handlers, this restore enables the export buttons
                // after a failure as well as after success.
                this.InvokeIfOpen(new MethodInvoker(() =>
                {
                    btnRefreshPSV.Enabled = true;
                    btnDeletePSV.Enabled = true;
                    btnDeleteAllPSV.Enabled = true;
                    btnExportPSV.Enabled = true;
                    btnExportAllPSV.Enabled = true;
                    lstPSVInfo.Enabled = true;
                    lstPSVData.Refresh();
                    lstPSVData.Visible = true;
                    lstPSVData.Enabled = true;
                    loadPSVData.Visible = false;
                    loadPSVData.Active = false;
                    loadPSVPicture.Visible = false;
                    loadPSVPicture.Active = false;
                    this.Cursor = Cursors.Arrow;
                    tssLab.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
                    tspMsg.Visible = false;
                }));
            }

        }

        /// <summary>
        /// Writes the loaded leak record to fileName by filling the LeakDataLogger.xls template.
        /// Record fields go on the BaseInfo sheet, and the pressure image and sample rows go on
        /// Certificate and its copies. The result is saved as .xls, or converted through a
        /// temporary .xls when fileName ends in ".pdf". listViewItem.Tag must be a
        /// LeakTestFileInfo, and lstLeakData.Tag must hold the struct set by RefreshLeakData.
        /// </summary>
        private void ExportLeakData(string fileName, ListViewItem listViewItem)
        {
            try
            {
                string langs = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // With a Culture setting of "en", the template path is <startup
                // folder>\en\Templates\iPGC2\LeakDataLogger.xls, so each culture needs its own
                // copy of the template.
                string processPath = string.Format(@"{0}\{1}\Templates\{2}\LeakDataLogger.xls", Application.StartupPath, langs, "iPGC2");

                // If no record has been loaded, the Tag is null, and this cast or the header read
                // below throws into the catch.
                LeakTestStruct leakTestStruct = (LeakTestStruct)lstLeakData.Tag;
                LeakTestFileInfo info = (LeakTestFileInfo)listViewItem.Tag;

                iNPOIExcelApplication excel = new iNPOIExcelApplication(processPath);

                int rowIndex = 1;
                int columnIndex = 1;

                // Instrument fields go down column columnIndex from rowIndex. Record fields go
                // down column columnIndex + 2 at row offsets 0 to 25.
                List<NPOIValue> baseInfoValues = new List<NPOIValue>();
                baseInfoValues.Add(new NPOIValue(rowIndex, columnIndex, InstrumentInstance.Model));
                baseInfoValues.Add(new NPOIValue(rowIndex + 1, columnIndex, InstrumentInstance.SerialNumber));
                baseInfoValues.Add(new NPOIValue(rowIndex + 2, columnIndex, leakTestStruct.LeakTestHeader.PressureRange));
                baseInfoValues.Add(new NPOIValue(rowIndex + 3, columnIndex, InstrumentInstance.Version.ToString()));
                baseInfoValues.Add(new NPOIValue(rowIndex + 4, columnIndex, InstrumentInstance.CustomName));

                // UnitID and TUnitId are held as strings. They are converted to ints and parsed to
                // units whose symbols are appended to the pressure and temperature readings below.
                Selbera.Domain.Unit pressureUnit = Selbera.Domain.Unit.Parse(DataConverter.ICStringToInt32(info.UnitID));
                Selbera.Domain.Unit temperatureUnit = Selbera.Domain.Unit.Parse(DataConverter.ICStringToInt32(info.TUnitId));

                baseInfoValues.Add(new NPOIValue(rowIndex, columnIndex + 2, info.Guid));
                baseInfoValues.Add(new NPOIValue(rowIndex + 1, columnIndex + 2, info.Name));
                baseInfoValues.Add(new NPOIValue(rowIndex + 2, columnIndex + 2, info.Operator));
                baseInfoValues.Add(new NPOIValue(rowIndex + 3, columnIndex + 2, string.Format("{0}{1}", info.WaitTimeSeconds, DateTimeFormat.S)));
                baseInfoValues.Add(new NPOIValue(rowIndex + 4, columnIndex + 2, string.Format("{0}{1}", info.TestTimeSeconds, DateTimeFormat.S)));
                baseInfoValues.Add(new NPOIValue(rowIndex + 5, columnIndex + 2, info.UnitID));
                baseInfoValues.Add(new NPOIValue(rowIndex + 6, columnIndex + 2, info.PType));
                baseInfoValues.Add(new NPOIValue(rowIndex + 7, columnIndex + 2, info.Decimals));
                baseInfoValues.Add(new NPOIValue(rowIndex + 8, columnIndex + 2, info.TUnitId));
                baseInfoValues.Add(new NPOIValue(rowIndex + 9, columnIndex + 2, info.TDecimals));
                baseInfoValues.Add(new NPOIValue(rowIndex + 10, columnIndex + 2, info.ActualCount));
                baseInfoValues.Add(new NPOIValue(rowIndex + 11, columnIndex + 2, info.DecimalSymbolIndex));
                // Pressures are written with four decimals and temperatures with two, each
                // followed by its unit symbol. A StartP that converts to 1.5 gives "1.5000" plus
                // the symbol, in the current culture's number format.
                baseInfoValues.Add(new NPOIValue(rowIndex + 12, columnIndex + 2, DataConverter.ICStringToDouble(info.StartP).ToString("F4") + pressureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 13, columnIndex + 2, DataConverter.ICStringToDouble(info.StartT).ToString("F2") + temperatureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 14, columnIndex + 2, info.StartPTime));
                baseInfoValues.Add(new NPOIValue(rowIndex + 15, columnIndex + 2, DataConverter.ICStringToDouble(info.EndP).ToString("F4") + pressureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 16, columnIndex + 2, DataConverter.ICStringToDouble(info.EndT).ToString("F2") + temperatureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 17, columnIndex + 2, info.EndPTime));
                baseInfoValues.Add(new NPOIValue(rowIndex + 18, columnIndex + 2, DataConverter.ICStringToDouble(info.MinP).ToString("F4") + pressureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 19, columnIndex + 2, DataConverter.ICStringToDouble(info.MinT).ToString("F2") + temperatureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 20, columnIndex + 2, info.MinPTime));
                baseInfoValues.Add(new NPOIValue(rowIndex + 21, columnIndex + 2, DataConverter.ICStringToDouble(info.MaxP).ToString("F4") + pressureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 22, columnIndex + 2, DataConverter.ICStringToDouble(info.MaxT).ToString("F2") + temperatureUnit.Symbol));
                baseInfoValues.Add(new NPOIValue(rowIndex + 23, columnIndex + 2, info.MaxPTime));
                baseInfoValues.Add(new NPOIValue(rowIndex + 24, columnIndex + 2, info.DateFormat));
                baseInfoValues.Add(new NPOIValue(rowIndex + 25, columnIndex + 2, info.TimeFormat));

                excel.SetDataByLocation(baseInfoValues, "BaseInfo");

                // The chart is inserted only when the picture box holds an image, keyed by
                // "PressureChart" on the Certificate sheet.
                Bitmap bmp = (Bitmap)picBoxLeak.Image;
                if (bmp != null)
                {
                    // 将PressureChart关键字设置到Certificate实际的Cell里
                    picBoxLeak.Image.Tag = "PressureChart";
                    excel.InsertCommentPicture("Certificate", "PressureChart", picBoxLeak.Image);
                }

                #region 修改MyRegion
                // Sample rows are written from row beginRow + 1 onward on every Certificate sheet,
                // with the k-th list column in column k.
                int beginRow = 31;//记录从第Row行开始
                List<NPOIValue> value = new List<NPOIValue>();

                ListView.ListViewItemCollection rows = this.lstLeakData.Items;
                ListView.ColumnHeaderCollection headers = this.lstLeakData.Columns;

                // Certificate is copied once per extra page, before any rows are written to it.
                // With 250 rows and a SHEETNUMBER of 100, sheetCount is 3, and the copies are
                // Certificate1 and Certificate2. With no rows, nothing is copied or written.
                var sheetCount = Math.Ceiling((double)rows.Count / SHEETNUMBER);
                for (int i = 1; i < sheetCount; i++)
                {
                    excel.CopySheet("Certificate", string.Format("Certificate{0}", i));
                }

                var itemstrs = new List<List<string>>();
                // Each row is turned into one string per list column, read from the sub-items by
                // column position.
                for (int i = 0; i < rows.Count; i++)
                {
                    List<string> list = new List<string>();
                    for (int j = 0; j < headers.Count; j++)
                    {
                        list.Add(rows[i].SubItems[j].Text);
                    }
                    itemstrs.Add(list);
                }

                // Chunks of SHEETNUMBER rows are cut with Take(take).Skip(i), where take is the
                // end of the chunk. For 250 rows at 100 per sheet, Take(100).Skip(0) gives rows
                // 0-99 and Take(200).Skip(100) gives rows 100-199. take is then capped at 250, so
                // Take(250).Skip(200) gives rows 200-249.
                var take = SHEETNUMBER;
                var splits = new List<List<List<string>>>();
                for (int i = 0; i < itemstrs.Count; i += SHEETNUMBER)
                {
                    var items = itemstrs.Take(take).Skip(i).ToList();
                    take = take + SHEETNUMBER < itemstrs.Count ? take + SHEETNUMBER : itemstrs.Count;
                    splits.Add(items);
                }

                for (int j = 0; j < splits.Count; j++)
                {
                    List<NPOIValue> value2 = new List<NPOIValue>();
                    var items = splits[j];
                    for (int i = 0; i < items.Count; i++)
                    {
                        List<string> list = items[i];
                        for (int k = 0; k < list.Count; k++)
                        {
                            // Each chunk starts again at row beginRow + 1 on its own sheet, so the
                            // first sample of every page lands on row 32.
                            value2.Add(new NPOIValue(beginRow + 1 + i, k, list[k]));
                        }
                    }
                    // Chunk j goes to the sheet named by the copy loop above: chunk 0 to
                    // Certificate and chunk j to Certificate{j}. Both loops divide by SHEETNUMBER,
                    // which keeps the number of chunks and copies equal.
                    if (j == 0)
                    {
                        excel.SetDataByLocation(value2, "Certificate");
                    }
                    else
                    {
                        excel.SetDataByLocation(value2, string.Format("Certificate{0}", j));
                    }
                }

                #endregion MyRegion

                // The extension test is case-sensitive. Only a name ending in exactly ".pdf" is
                // converted, and any other name, ".PDF" included, is written as a workbook under
                // that name.
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // The PDF is made from a workbook written beside it under the same name with
                    // an .xls extension, which is deleted after a 100 ms pause. If the conversion
                    // throws, the delete is skipped and the .xls stays.
                    string saveXLSPath = Path.ChangeExtension(fileName, "xls");
                    excel.WriteToFile(saveXLSPath);
                    ExportHelper.XLSConvertToPDF(saveXLSPath, fileName);
                    Thread.Sleep(100);
                    File.Delete(saveXLSPath);
                }
                else
                {
                    excel.WriteToFile(fileName);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and thrown on, so the caller is told that the export failed.
                LogWrapper.Exception(ex);
                throw;
            }
        }
    }
}
