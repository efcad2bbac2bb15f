/*
 * Drives the DPC2 form's task export, data logger and leak test panes: button and list handlers
 * start device reads, then show the results in list views or write them to spreadsheet or PDF
 * files. In the logger code, device reads run on worker threads and control access goes back
 * through Invoke. A loading control stays visible and the tab stays disabled until the worker
 * finishes or fails. Refreshing the logger fills lstLoggingList with one row per stored file, each
 * tagged with its file info. Selecting a row loads that file into the LoggerDatafileData field and
 * the data list. Exports read file info from those tags and fill an instrument-specific template
 * through AsposeHelper, one Certificate sheet per block of SHEETNUMBERX rows.
 */
using torlaRia.Main.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Domain.Electricity;
using Selbera.Domain.Measure;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// DPC2 速度/内存等优化
    /// </summary>
    public partial class DPC2Instrument : Form
    {
        /// <summary>
        /// 任务导出按钮一键触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportTask_Click(object sender, EventArgs e)
        {
            try
            {
                // With no task selected, SelectedItems[0] throws and the catch below only logs it,
                // so the click does nothing visible.
                DITTaskHeader CurrentDITTaskHeader = lstTaskList.SelectedItems[0].Tag as DITTaskHeader;
                SaveFileDialog dialog = new SaveFileDialog();
                // A default folder is read from the profile and applied only if it still exists;
                // otherwise the dialog opens at its own default location.
                string DefaultDerectoryPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(DefaultDerectoryPath))
                {
                    dialog.InitialDirectory = DefaultDerectoryPath;
                }
                // Only .xls and .pdf are offered. The chosen extension later decides whether the
                // Office check runs, and ExportTaskData receives the full chosen name.
                dialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                // The profile maps the serial number to a gauge name, and the serial number itself
                // is used when no entry exists. The suggested name is gauge, task name and a
                // yyyyMMddHHmmss timestamp joined by underscores, so names sort by export time.
                string GaugeName = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
                if (string.IsNullOrEmpty(GaugeName))
                {
                    GaugeName = InstrumentInstance.SerialNumber;
                }
                dialog.FileName = GaugeName + "_" + CurrentDITTaskHeader.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

                // Only result headers whose check boxes are ticked are exported, not the
                // highlighted item; each ticked item's Tag must be a DITRsultInfoHeader or the
                // cast throws.
                List<DITRsultInfoHeader> SelectedTaskResultLsit = new List<DITRsultInfoHeader>();

                for (int i = 0; i < lstTaskResultHeader.Items.Count; i++)
                {
                    if (lstTaskResultHeader.Items[i].Checked)
                    {
                        DITRsultInfoHeader SelectedTaskResult = (DITRsultInfoHeader)lstTaskResultHeader.Items[i].Tag;
                        SelectedTaskResultLsit.Add(SelectedTaskResult);
                    }
                }
                // This check runs before the save dialog, so the user is not asked for a file name
                // when nothing is ticked.
                if (SelectedTaskResultLsit.Count < 1)
                {
                    MessageBox.Show(Resource.iResource.GetString("TaskContainsLeastOneRecord"), Resource.iResource.GetString("ExportData"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Equals is case-sensitive, so only a lower-case .pdf name triggers the Office
                    // check. If the check fails, the export is abandoned before anything is
                    // written.
                    if (Path.GetExtension(dialog.FileName).Equals(".pdf"))
                    {
                        if (!torlaRia.Main.Base.OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            return;
                        }
                    }
                    ExportTaskData(dialog.FileName, CurrentDITTaskHeader, SelectedTaskResultLsit);
                    // Process.Start with a document path opens it with the program the shell
                    // associates with its extension.
                    if (System.Windows.Forms.MessageBox.Show(Resource.iResource.GetString("Export_AskCheck"), Resource.iResource.GetString("ExportData"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question)
                        == System.Windows.Forms.DialogResult.OK)
                    {
                        System.Diagnostics.Process.Start(dialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// 任务导出全部按钮一键触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTaskExportAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Both controls stay disabled during the synchronous export and are re-enabled in
                // the finally, including when the user cancels or the export throws.
                tabLogging.Enabled = false;
                lstTaskList.Enabled = false;
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                string DefaultDerectoryPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(DefaultDerectoryPath))
                {
                    dialog.SelectedPath = DefaultDerectoryPath;
                }
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("ExportAll_Start");
                    // ExportAllTask runs here on the UI thread and blocks the form until it
                    // returns; the success message and end status follow only if it does not
                    // throw.
                    ExportAllTask(false, dialog.SelectedPath);
                    System.Windows.Forms.MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("ExportAll_Successfully"), torlaRia.Main.Resource.iResource.GetString("ExportAll_Information"), System.Windows.Forms.MessageBoxButtons.OK);
                    toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("ExportAll_End");
                    // explorer.exe is looked for one level above the system directory, and the
                    // chosen folder is opened with it only when that file exists.
                    if (System.IO.File.Exists(System.Environment.SystemDirectory + ".\\..\\explorer.exe"))
                    {
                        System.Diagnostics.Process.Start(System.Environment.SystemDirectory + ".\\..\\explorer.exe", dialog.SelectedPath);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                tabLogging.Enabled = true;
                lstTaskList.Enabled = true;
            }
        }


        /// <summary>
        /// 当任务集合项被选中时，回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstTaskList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The event fires on both selection and deselection, so passing e.IsSelected lets
            // SetControlState switch the task controls either way.
            SetControlState(Main.Base.LandDataType.Task, e.IsSelected);
        }


        /// <summary>
        /// 任务头项选择改变,刷新子项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstTaskResultHeader_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing the selection does nothing here; only a new selection starts a reload.
                if (lstTaskResultHeader.SelectedItems.Count > 0)
                {
                    // The loading control is shown and the result list hidden and emptied before
                    // the reload thread starts, so stale rows are not visible while it runs.
                    loadTaskData.Visible = true;
                    loadTaskData.Active = true;
                    lstTaskDataResult.Visible = false;
                    lstTaskDataResult.Enabled = false;
                    // ListView.Clear removes columns as well as items, so the result view is
                    // rebuilt from nothing by the reload.
                    lstTaskDataResult.Clear();
                    lstTaskDataResult.Items.Clear();
                    // SelectedItems[0] is read here on the UI thread, where the count check above makes it safe.
                    object selectedResultTag = lstTaskResultHeader.SelectedItems[0].Tag;
                    // The thread is created with default settings, so it is a foreground thread,
                    // unlike the background thread used for logger data.
                    new System.Threading.Thread(new System.Threading.ThreadStart(delegate()
                    {
                        RefreshTaskResultData(selectedResultTag);
                    })).Start();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// 任务经过选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // The two boxes drive each other, because setting one's CheckState raises the other's
            // CheckedChanged. Checking this box clears the other one and ticks every result
            // header.
            if (cbSelectAll.Checked)
            {
                cbUnSelectAll.CheckState = CheckState.Unchecked;
                for (int count = lstTaskResultHeader.Items.Count, i = 0; i < count; i++)
                {
                    lstTaskResultHeader.Items[i].Checked = true;
                }
            }
            else
            {
                // Unchecking this box checks cbUnSelectAll, whose handler then inverts every tick;
                // right after a select-all, this leaves all headers unticked.
                cbUnSelectAll.CheckState = CheckState.Checked;
            }
        }
        /// <summary>
        /// 任务过滤选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbUnSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (cbUnSelectAll.Checked)
            {
                // The other box is cleared first. If it was checked, its handler re-checks this
                // box, which is already checked, so no further event follows.
                cbSelectAll.CheckState = CheckState.Unchecked;
                for (int count = lstTaskResultHeader.Items.Count, i = 0; i < count; i++)
                {
                    // Items are inverted, not cleared: headers that were ticked, unticked, ticked
                    // become unticked, ticked, unticked.
                    lstTaskResultHeader.Items[i].Checked = !lstTaskResultHeader.Items[i].Checked;
                }
            }
            else
            { cbSelectAll.CheckState = CheckState.Checked; }
        }

        /// <summary>
        /// Logger按钮被点击重新读数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshLogger();
        }

        /// <summary>
        /// Logger刷新
        /// </summary>
        public void RefreshLogger()
        {
            try
            {
                // The tab stays disabled until DoWorkLogger re-enables it inside its Invoke,
                // whether the logger is empty, filled or the read fails.
                tabLogging.Enabled = false;
                // Both lists are emptied and the data columns dropped, so nothing from the
                // previous read survives; when files exist, DoWorkLogger rebuilds the list's own
                // columns.
                lstLoggingList.Items.Clear();
                lstLoggingData.Items.Clear();
                lstLoggingData.Columns.Clear();
                lstLoggingList.Visible = false;
                loadLoggerInfo.Visible = true;
                loadLoggerInfo.Active = true;
                // The device read moves off the UI thread, and DoWorkLogger returns to it through
                // Invoke for every control it touches.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate()
                {
                    DoWorkLogger();
                })).Start();

            }
            catch (Exception exception)
            {
                LogWrapper.Exception(exception);
            }
        }

        /// <summary>
        /// 刷新Logger
        /// </summary>
        private void DoWorkLogger()
        {
            try
            {
                // Only the file count is read on the worker thread; everything after it, including
                // the paged header reads in ListDataLogerFileInfo, runs inside Invoke on the UI
                // thread.
                int fileCounts = this.InstrumentInstance.GetFileCount(DataManagerType.DataLogger);
                this.Invoke(new MethodInvoker(() =>
                {
                    // With no files the loading state is undone and the list is shown empty,
                    // keeping whatever columns it already had.
                    if (fileCounts < 1)
                    {
                        tabLogging.Enabled = true;
                        loadLoggerInfo.Visible = false;
                        loadLoggerInfo.Active = false;
                        lstLoggingList.Visible = true;
                        lstLoggingList.Enabled = true;
                        return;
                    }
                    // The returned list can hold fewer entries than fileCounts if a read fails or
                    // comes back empty; rows are numbered by what actually arrived.
                    List<DataLoggerFileInfo> fileInfos = ListDataLogerFileInfo(fileCounts);
                    List<ListViewItem> items = new List<ListViewItem>();
                    int copyindex = 0;
                    foreach (var fileInfo in fileInfos)
                    {
                        string testTimeSeconds = "---";
                        try
                        {
                            // TotalSeconds is a string from the device. If it does not parse,
                            // "---" is kept.
                            testTimeSeconds = SecondToHMS(double.Parse(fileInfo.JsonLoggerInfo.TotalSeconds));
                        }
                        catch
                        { }
                        // Columns in order: 1-based index, name, operator, start time, interval,
                        // test time, samples and actual count. The interval string is converted to
                        // integer milliseconds and divided by 1000, so 1500 shows as 1.5s.
                        ListViewItem item = new ListViewItem(new string[] { string.Format("{0}", (copyindex + 1)), fileInfo.JsonLoggerInfo.Name, fileInfo.JsonLoggerInfo.Operator, ReplaceTimeT(fileInfo.JsonLoggerInfo.StartTime), string.Format("{0}s", Selbera.Domain.DataProcessing.DataConverter.ICStringToInt32(fileInfo.JsonLoggerInfo.IntervalMilliSeconds) * 1.0 / 1000), testTimeSeconds ?? "", fileInfo.JsonLoggerInfo.Samples, fileInfo.JsonLoggerInfo.ActualCount });
                        // The tag carries the file info that row selection and ExportAllLogger
                        // read back later.
                        item.Tag = fileInfo;
                        items.Add(item);
                        copyindex++;
                    }
                    // Clear drops the old columns too, so repeated refreshes do not append a
                    // second set of the eight headers added below.
                    this.lstLoggingList.Clear();

                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Name"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Operator"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("StartTime"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Interval"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("TestTimeSeconds"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("Samples"), 150, HorizontalAlignment.Center);
                    lstLoggingList.Columns.Add(Resource.iResource.GetString("ActualCount"), 150, HorizontalAlignment.Center);
                    foreach (var item in items)
                    {
                        lstLoggingList.Items.Add(item);
                    }
                    // Only the empty case acts: the logger controls get the inactive state when no
                    // row was built.
                    if (lstLoggingList.Items.Count > 0)
                    {
                    }
                    else
                    {
                        SetControlState(Main.Base.LandDataType.DataLogger, false);
                    }
                    loadLoggerInfo.Visible = false;
                    loadLoggerInfo.Active = false;
                    tabLogging.Enabled = true;
                    lstLoggingList.Visible = true;
                    lstLoggingList.Enabled = true;
                }));
            }
            catch (Exception exception)
            {
                // When reading fails the loading state is undone and the user sees a warning.
                this.Invoke(new MethodInvoker(() =>
               {
                   tabLogging.Enabled = true;
                   loadLoggerInfo.Visible = false;
                   loadLoggerInfo.Active = false;
                   lstLoggingList.Visible = true;
                   lstLoggingList.Enabled = true;
                   MessageBox.Show(Resource.iResource.GetString("MSGObtaingCalibratorFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }));
                LogWrapper.Exception(exception);
            }
        }

        /// <summary>
        /// 获取Logger信息
        /// </summary>
        /// <param name="fileCounts"></param>
        /// <returns></returns>
        private List<DataLoggerFileInfo> ListDataLogerFileInfo(int fileCounts)
        {
            // Headers are fetched in batches of at most ten, at an offset equal to the number
            // already held. For fileCounts 23 the requests are (0,10), (10,10) and (20,3), after
            // which the remainder is zero and the loop stops.
            List<DataLoggerFileInfo> list = new List<DataLoggerFileInfo>();
            try
            {
                while (true)
                {
                    int rowForCommand = fileCounts - list.Count > 10 ? 10 : fileCounts - list.Count;
                    if (rowForCommand == 0)
                    {
                        break;
                    }
                    var fileInfos = this.InstrumentInstance.GetDataLoggerInfos(list.Count, rowForCommand);
                    // If a batch comes back empty, the same offset is asked again for a single
                    // entry. If that also returns nothing, the loop ends with the headers read so far.
                    if (fileInfos.Count == 0)
                    {
                        rowForCommand = 1;
                        fileInfos = this.InstrumentInstance.GetDataLoggerInfos(list.Count, rowForCommand);
                        if (fileInfos.Count == 0)
                        {
                            break;
                        }
                    }
                    list.AddRange(fileInfos);
                    // Each batch is followed by a 100 ms pause on the calling thread, which here
                    // is the UI thread.
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception exception)
            {

                // Any exception ends paging. The entries gathered so far are still returned, so
                // the list shows a partial set with no message.
                LogWrapper.Exception(exception);
            }
            return list;
        }

        /// <summary>
        /// Logger头项选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstLoggingList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The pager is hidden on every selection change and shown again only for a file
                // above the virtual-mode limit.
                pagerControl1.Visible = false;
                if (lstLoggingList.SelectedItems.Count > 0)
                {
                    // The tab and list are disabled so another selection cannot start a second
                    // load while this one runs; RefreshLoggerData re-enables them on every path.
                    tabLogging.Enabled = false;
                    lstLoggingList.Enabled = false;
                    lstLoggingData.Visible = false;
                    loadLoggerData.Visible = true;
                    loadLoggerData.Active = true;
                    // Clear removes all columns; Index is added back first so RefreshLoggerData
                    // can append one column per logger header after it.
                    lstLoggingData.Clear();

                    lstLoggingData.Columns.Add(Resource.iResource.GetString("Index"), 50, HorizontalAlignment.Center);
                    // As a background thread it does not keep the process alive after the form
                    // closes, and copying CurrentUICulture makes resource lookups on it use the UI
                    // language.
                    var thread = new System.Threading.Thread(RefreshLoggerData)
                    {
                        IsBackground = true,
                        Name = "RefreshLoggerData",
                        CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture
                    };
                    // The selected row's tag is read here on the UI thread and handed to the
                    // thread as its start argument.
                    thread.Start(lstLoggingList.SelectedItems[0].Tag);

                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }


        /// <summary>
        /// 刷新选中记录的数值
        /// </summary>
        private void RefreshLoggerData(object param)
        {
            try
            {
                // The cast throws if the tag holds another type, and the catch below then restores
                // the controls.
                DataLoggerFileInfo fileInfo = (DataLoggerFileInfo)param;
                // The whole file is read on this worker thread, with PackageCount passed along,
                // and kept in the shared field that ExportDataLogger compares against by
                // reference.
                this.LoggerDatafileData = this.DivideObtainData<DataLoggerStruct>(fileInfo, this.PackageCount);
                Invoke(new MethodInvoker(() =>
                {
                    // If either the headers or the rows are missing, no columns or rows are added
                    // and only the loading state is undone.
                    if (this.LoggerDatafileData.DataLoggerHeader != null && this.LoggerDatafileData.DataLoggerFileData != null)
                    {
                        foreach (var item in this.LoggerDatafileData.DataLoggerHeader)
                        {
                            string unit = item.HeaderUnit;
                            // A header with no unit of its own gets one from its name's suffix,
                            // which is matched after upper-casing, so the case of the name does
                            // not matter.
                            if (string.IsNullOrEmpty(unit))
                            {
                                try
                                {
                                    string name = item.HeaderText.ToUpper();
                                    // For example, CH1_CJC looks up the last header whose
                                    // upper-cased text is CH1 and borrows its unit. If no such
                                    // header exists, Last throws and the catch leaves the unit as
                                    // it was.
                                    if (name.EndsWith("_OHM")) unit = "(" + ResistanceUnit.Ohm.Symbol + ")";
                                    else if (name.EndsWith("_MV")) unit = "(" + VoltageUnit.mV.Symbol + ")";
                                    else if (name.EndsWith("_CJC")) unit = "(" + LoggerDatafileData.DataLoggerHeader.Last(t => t.HeaderText.ToUpper() == name.Replace("_CJC", "")).HeaderUnit + ")";
                                    else unit = string.Empty;
                                }
                                catch
                                {
                                }
                            }
                            // The column text joins header text, range and unit with no separator;
                            // the unit has parentheses only when it was derived above.
                            lstLoggingData.Columns.Add(item.HeaderText + item.HeaderRange + unit, 200, HorizontalAlignment.Center);
                        }
                        // ActualCount from the file info sets the row count, not the length of the
                        // data read. Convert.ToInt32 throws on a non-numeric string, which ends in
                        // the catch below.
                        int count = Convert.ToInt32(fileInfo.JsonLoggerInfo.ActualCount);
                        // Virtual mode is switched off first because an earlier file may have
                        // switched it on, and ListView does not accept Items.Add while in virtual
                        // mode.
                        lstLoggingData.VirtualMode = false;
                        // Above 100000 samples no rows are added here. The list is sized to 100000
                        // virtual rows and the pager gets the full count, starting at page 1, so
                        // 250000 samples give TotalRows 250000.
                        if (count > 100000)
                        {
                            lstLoggingData.VirtualMode = true;
                            lstLoggingData.VirtualListSize = 100000;
                            pagerControl1.TotalRows = count;
                            pagerControl1.Page = 1;
                            pagerControl1.Visible = true;
                            pagerControl1.Refresh();
                        }
                        else
                        {
                            // DataLoggerFileData must hold at least ActualCount entries, or
                            // indexing by i throws. The catch below then ends the loading state
                            // with the rows added so far.
                            for (int i = 0; i < count; i++)
                            {
                                // Each row is the 1-based index, the sample's time text, then one
                                // cell per channel value.
                                ListViewItem item = new ListViewItem(new string[] { string.Format("{0}", (i + 1)), this.LoggerDatafileData.DataLoggerFileData[i].ChannelTime });
                                // Values use double.ToString, so the decimal separator follows the
                                // culture of the UI thread that runs this delegate.
                                item.SubItems.AddRange(this.LoggerDatafileData.DataLoggerFileData[i].ChnnelDatas.ConvertAll<string>(delegate(double s) { return s.ToString(); }).ToArray());
                                this.lstLoggingData.Items.Add(item);
                            }
                            pagerControl1.Visible = false;
                        }
                    }
                    // These lines run whether or not data was shown, so a successful read always
                    // leaves the loading state.
                    loadLoggerData.Visible = false;
                    loadLoggerData.Active = false;
                    lstLoggingData.Visible = true;
                    tabLogging.Enabled = true;
                    lstLoggingList.Enabled = true;
                }));
            }
            catch (Exception exception)
            {
                LogWrapper.Exception(exception);
                // The form may be closed by now, so a failed Invoke is ignored.
                try
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        loadLoggerData.Visible = false;
                        loadLoggerData.Active = false;
                        lstLoggingData.Visible = true;
                        tabLogging.Enabled = true;
                        lstLoggingList.Enabled = true;
                    }));
                }
                catch { }
            }
        }

        /// <summary>
        /// 导出Logger数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileInfo"></param>
        /// <param name="LoggerDatafileData"></param>
        private void ExportDataLogger(string fileName, DataLoggerFileInfo fileInfo, DataLoggerStruct LoggerDatafileData)
        {
            try
            {
                // The template path comes from the profile's culture and the instrument's runtime
                // type name: for culture en it is the startup folder, then en\Templates\, the type
                // name and DataLogging.xlsx.
                string Culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                string filepath = System.Windows.Forms.Application.StartupPath + @"\" + Culture + @"\Templates\" + this.InstrumentInstance.GetType().Name + @"\DataLogging.xlsx";
                // The data list's column texts are the headers only while it shows the exported
                // data (the Export of the shown file). Otherwise, as in Export all, they are built
                // from the exported file's own headers, and the list is left as it is.
                List<string> headers = LoggerDatafileData == this.LoggerDatafileData ? this.lstLoggingData.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToList() : new List<string>();
                // Both ways, the list starts with the Index text and then has one entry per logger
                // header.
                if (headers.Count == 0)
                {
                    headers.Add(Resource.iResource.GetString("Index"));
                    foreach (var header in LoggerDatafileData.DataLoggerHeader)
                    {
                        headers.Add(header.HeaderText + header.HeaderRange + header.HeaderUnit);
                    }
                }
                // ActualCount sets how many rows are taken from DataLoggerFileData, and the sheet
                // count is derived from it.
                int count = Convert.ToInt32(fileInfo.JsonLoggerInfo.ActualCount);
                AsposeHelper helper = new AsposeHelper(filepath);
                int startrow = 1;//数据起始行
                int colindex = 1;//数据起始列
                // excelValues describes the BaseInfo sheet: instrument details in column 1, rows 1
                // to 5, and logger details in column 3, rows 1 to 14.
                List<CellValue> excelValues = new List<CellValue>();
                //基本信息表
                string testTimeSeconds = "---";
                try
                {
                    testTimeSeconds = SecondToHMS(double.Parse(fileInfo.JsonLoggerInfo.TotalSeconds));
                }
                catch
                {
                }
                excelValues.Add(new CellValue(startrow, colindex, this.InstrumentInstance.Model));
                excelValues.Add(new CellValue(startrow + 1, colindex, this.InstrumentInstance.SerialNumber));
                excelValues.Add(new CellValue(startrow + 2, colindex, "/"));
                excelValues.Add(new CellValue(startrow + 3, colindex, this.InstrumentInstance.Version.ToString()));
                excelValues.Add(new CellValue(startrow + 4, colindex, this.InstrumentInstance.CustomName));

                excelValues.Add(new CellValue(startrow, colindex + 2, fileInfo.JsonLoggerInfo.Guid));
                excelValues.Add(new CellValue(startrow + 1, colindex + 2, fileInfo.JsonLoggerInfo.Name));
                excelValues.Add(new CellValue(startrow + 2, colindex + 2, fileInfo.JsonLoggerInfo.Operator));
                excelValues.Add(new CellValue(startrow + 3, colindex + 2, ReplaceTimeT(fileInfo.JsonLoggerInfo.StartTime)));
                excelValues.Add(new CellValue(startrow + 4, colindex + 2, fileInfo.JsonLoggerInfo.TriggerMode));
                // The interval string is converted to double milliseconds and divided by 1000
                // before the seconds text, so 250 gives 0.25.
                excelValues.Add(new CellValue(startrow + 5, colindex + 2, (Selbera.Domain.DataProcessing.DataConverter.ICStringToDouble(fileInfo.JsonLoggerInfo.IntervalMilliSeconds) / 1000) + DateTimeFormat.S.ToString()));
                excelValues.Add(new CellValue(startrow + 6, colindex + 2, testTimeSeconds ?? ""));
                excelValues.Add(new CellValue(startrow + 7, colindex + 2, fileInfo.JsonLoggerInfo.Samples));
                excelValues.Add(new CellValue(startrow + 8, colindex + 2, fileInfo.JsonLoggerInfo.ActualCount));
                excelValues.Add(new CellValue(startrow + 9, colindex + 2, fileInfo.JsonLoggerInfo.DecimalSymbolIndex));
                excelValues.Add(new CellValue(startrow + 10, colindex + 2, fileInfo.JsonLoggerInfo.EFuncType));

                excelValues.Add(new CellValue(startrow + 11, colindex + 2, fileInfo.JsonLoggerInfo.DateFormat));
                excelValues.Add(new CellValue(startrow + 12, colindex + 2, fileInfo.JsonLoggerInfo.TimeFormat));

                excelValues.Add(new CellValue(startrow + 13, colindex + 2, "/"));
                // All BaseInfo cells are written in one call once the list is complete.
                helper.SetDataByLocation(excelValues, "BaseInfo");

                //第一张数据表
                int startRowSheet1 = 11;
                List<CellValue> excelValuesSheet1 = new List<CellValue>();
                int channelCount = fileInfo.Channels.Count();
                // Header row 11 of Certificate gets one text per channel in columns 2 to
                // channelCount + 1, each taken from headers at the same index as its column.
                for (int i = 2; i < channelCount + 2; i++)
                {
                    excelValuesSheet1.Add(new CellValue(startRowSheet1, i, headers[i]));
                }
                helper.SetDataByLocation(excelValuesSheet1, "Certificate");

                // One sheet is needed per started block of SHEETNUMBERX rows. With N as
                // SHEETNUMBERX, 2N + 1 rows give three sheets and zero rows give none.
                double totalSheets = Math.Ceiling(count * 1.0 / SHEETNUMBERX);//计算总表格数

                // Copies are made after Certificate's header row is written, so Certificate1
                // onward carry the same headers, and Certificate itself is the first sheet.
                for (int i = 1; i < totalSheets; i++)
                {
                    helper.CopySheet("Certificate", string.Format("Certificate{0}", i));
                }

                // Every row is index, time, then channelCount values. A row with fewer channel
                // values than channelCount throws, and the exception is logged and rethrown.
                List<List<string>> allData = new List<List<string>>();
                for (int i = 0; i < count; i++)
                {
                    List<string> sData = new List<string>();
                    sData.Add((i + 1).ToString());
                    sData.Add(LoggerDatafileData.DataLoggerFileData[i].ChannelTime);
                    for (int j = 0; j < channelCount; j++)
                    {
                        sData.Add(LoggerDatafileData.DataLoggerFileData[i].ChnnelDatas[j].ToString());
                    }
                    allData.Add(sData);
                }

                //指派数据每张表SHEETNUMBERX行
                int taking = SHEETNUMBERX;
                List<List<List<string>>> taskDivideDatas = new List<List<List<string>>>();
                // taking marks the end of the current block. For N rows per sheet and 2N + 5 rows,
                // with N above 5, the blocks are Take(N).Skip(0), Take(2N).Skip(N) and Take(2N +
                // 5).Skip(2N), which is N, N and 5 rows.
                for (int index = 0; index < allData.Count; index += SHEETNUMBERX)
                {
                    List<List<string>> divide = allData.Take(taking).Skip(index).ToList();
                    taking = (taking + SHEETNUMBERX) < allData.Count ? taking + SHEETNUMBERX : allData.Count;
                    taskDivideDatas.Add(divide);
                }

                for (int i = 0; i < taskDivideDatas.Count; i++)
                {
                    List<CellValue> excelValuesRealData = new List<CellValue>();
                    var oneSheetData = taskDivideDatas[i];
                    for (int j = 0; j < oneSheetData.Count; j++)
                    {
                        List<string> sData = oneSheetData[j];
                        for (int k = 0; k < sData.Count; k++)
                        {
                            // Every block starts on row startRowSheet1 + 1, just below the header
                            // row of its own sheet, with cells placed from column 0 in row order.
                            excelValuesRealData.Add(new CellValue(startRowSheet1 + 1 + j, k, sData[k]));
                        }
                    }
                    // Block 0 fills Certificate and block i fills Certificate{i}, matching the
                    // names given to the copies above; the true flag is passed for every data
                    // write.
                    if (i == 0)
                    {
                        helper.SetDataByLocation(excelValuesRealData, "Certificate", true);
                    }
                    else
                    {
                        helper.SetDataByLocation(excelValuesRealData, string.Format("Certificate{0}", i), true);
                    }
                }
                // Formulas in the template are recalculated once all data is in place, before the
                // print area is adjusted and the file is written.
                helper._workbook.CalculateFormula();
                helper.AdjustPrintArea();
                // This case-sensitive check decides the output format; any other extension,
                // including the .xls names built in ExportAllLogger, is written directly.
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // For PDF the workbook is first saved as an .xlsx with the same name beside
                    // the target, then converted, and that intermediate file is deleted after a
                    // 100 ms pause.
                    string tempFileName = Path.ChangeExtension(fileName, "xlsx");
                    helper.WriteToFile(tempFileName);
                    torlaRia.Main.Base.ExportHelper.XLSConvertToPDF(tempFileName, fileName);
                    System.Threading.Thread.Sleep(100);
                    File.Delete(tempFileName);
                }
                else
                {
                    helper.WriteToFile(fileName);
                }
            }
            catch (Exception exception)
            {

                LogWrapper.Exception(exception);
                // Rethrowing after logging hands the failure to the caller; in ExportAllLogger it
                // ends the loop.
                throw;
            }
        }

        /// <summary>
        /// 一键导出全部Logger数据
        /// </summary>
        /// <param name="IsExportAsPDF"></param>
        /// <param name="folderPath"></param>
        private void ExportAllLogger(bool IsExportAsPDF, string folderPath)
        {
            try
            {
                // Files are exported in the order of the rows now in lstLoggingList, using each
                // row's tag.
                for (int i = 0; i < lstLoggingList.Items.Count; i++)
                {
                    DataLoggerFileInfo fileInfo = (DataLoggerFileInfo)lstLoggingList.Items[i].Tag;
                    // Each file's data is fetched again through the instrument, so this struct is
                    // never the shown one and ExportDataLogger builds headers from the file's own
                    // header list.
                    var datafileData = this.InstrumentInstance.GetDataLoggerStruct(fileInfo);
                    // DateTime.Now in its default format can contain characters such as ':' that
                    // file names cannot hold, so the name goes through ReplaceInvalidFileChars and
                    // then ChangeConflictFileName against the target folder.
                    string filepath = string.Format("{0}_{1}_{2}", this.InstrumentInstance.CustomName, fileInfo.JsonLoggerInfo.Name, DateTime.Now);
                    string fileName = torlaRia.Main.Helper.UtilitiesHelper.ReplaceInvalidFileChars(filepath, "_");
                    fileName = torlaRia.Main.Helper.UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    string fullName = string.Empty;
                    // The extension chooses the path in ExportDataLogger: .pdf goes through the
                    // conversion and .xls is written directly.
                    if (IsExportAsPDF)
                        fullName = folderPath + @"\" + fileName + ".pdf";
                    else
                        fullName = folderPath + @"\" + fileName + ".xls";
                    ExportDataLogger(fullName, fileInfo, datafileData);
                }
            }
            catch (Exception exception)
            {

                LogWrapper.Exception(exception);
                // A failure on one file is logged and rethrown, so the files after it are skipped.
                throw;
            }
        }

        /// <summary>
        /// 泄漏刷新按键被一键触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefreshLeak_Click(object sender, EventArgs e)
        {
            try
            {
                RefreshWorkLeak();
            }
            catch (Exception exception)
            {

                LogWrapper.Exception(exception);
            }
        }

        /// <summary>
        /// 泄漏刷新功能
        /// </summary>
        public void RefreshWorkLeak()
        {
            try
            {
                // The leak tab is disabled, the lists emptied, the image cleared and the loading
                // control shown before DoWorkLeak starts.
                this.tabLeakTest.Enabled = false;
                lstLeakList.Items.Clear();
                lstLeakData.Items.Clear();
                this.lstLeakList.Items.Clear();
                this.lstLeakList.Visible = false;
                this.loadLeakInfo.Visible = true;
                this.loadLeakInfo.Active = true;
                this.picBoxLeak.Image = null;

                // DoWorkLeak runs on a default foreground thread, just as the task result reload
                // does.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate()
                {
                    DoWorkLeak();
                })).Start();
            }
            catch (Exception exception)
            {

                LogWrapper.Exception(exception);
            }
        }
    }
}
