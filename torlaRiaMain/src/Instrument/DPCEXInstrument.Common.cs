/*
 * Exports the instrument's recorded data sets one at a time or in bulk, filters task headers by
 * query conditions, prepares tabs, buttons and the paged logger view at start-up, and applies
 * theme colours to the ribbon controls. A single export goes through ExportCommon: it takes the
 * record from a list item's Tag, asks for a target file and hands off to a type-specific export
 * method. A bulk export goes through ExportAllCommon: it asks for a folder and dispatches to a
 * per-type ExportAll method, while IsExportingAll is set. The logger data list is a virtual
 * ListView whose rows RetrieveVirtualItem builds from FileData.DataLoggerFileData at the page held
 * by pagerControl1; a page change refreshes the list. SetStyle turns a theme name into colours and
 * passes a base RGB to SetBase, which recolours the ribbon controls inside panel1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Forms;
using torlaRia.Main.Helper;
using torlaRia.Main.Resource;
using torlaRia.Main.Base;
using iProfiles;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPCEX;

namespace torlaRia.Main.Instrument
{
    public partial class DPCEXInstrument : Form
    {
        /// <summary>
        /// 导出所有
        /// </summary>
        /// <param name="IsExportAsPDF"></param>
        /// <param name="folderPath"></param>
        private void ExportAllTask(bool IsExportAsPDF, String folderPath)
        {
            // One try covers the whole loop, so a failure on any task stops the remaining tasks;
            // it is logged and thrown on, so no success is reported.
            try
            {
                // Writes one file per entry in lstTaskList, in list order, into folderPath.
                for (int i = 0; i < lstTaskList.Items.Count; i++)
                {
                    // Each list item's Tag must hold a TTask, or the cast throws and the remaining
                    // tasks are not exported.
                    TTask ttask = (TTask)lstTaskList.Items[i].Tag;
                    // A name becomes CustomName_TaskName_yyyyMMddHHmmss, so two tasks exported in
                    // the same second differ only by task name.
                    string fileName = string.Format("{0}_{1}_{2}", InstrumentInstance.CustomName, ttask.Name, DateTime.Now.ToString("yyyyMMddHHmmss"));
                    fileName =UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_"); //清除特殊字符        
                    // Characters not allowed in file names become "_" before the conflict check,
                    // so the check runs against the name that will really be written.
                    fileName = UtilitiesHelper.ChangeConflictFileName(fileName, folderPath);
                    // 设置文件路径
                    string path = string.Empty;
                    // The path is joined with a backslash, and the extension is chosen by the
                    // flag: .pdf when IsExportAsPDF is true, otherwise .xls.
                    if (IsExportAsPDF)
                        path = string.Format("{0}\\{1}.pdf", folderPath, fileName);
                    else
                        path = string.Format("{0}\\{1}.xls", folderPath, fileName);
                    // The task header from the list is turned into the full task data through the
                    // instrument before ExportTaskData writes it to path.
                    TaskInstrument taskExport =InstrumentInstance.GetTaskInstrumentAll(ttask);
                    // 数据导出
                    ExportTaskData(path, taskExport);
                }
            }
            catch (Exception Ex)
            {
                LogWrapper.Exception(Ex);
                throw;
            }
        }

        /// <summary>
        /// Narrows the task headers by the conditions in TaskQueryCommon.ConditionList and returns
        /// the result. Key 1 is a create-time range, key 2 an update-time range, key 0 a list of
        /// categories and key 3 a record limit. Each key counts only when it is present and its
        /// value is not empty. Any parse error is caught and logged, and the method then returns an
        /// empty list, not the unfiltered input.
        /// </summary>
        private List<TTask> GetQueryTaskHeader(List<TTask> taskHeaders)
        {
            try
            {
                // An empty input list yields a new empty list, not the same instance.
                if (taskHeaders.Count <= 0)
                    return new List<TTask>();
                // With no query object set, the headers are returned unfiltered.
                if (TaskQueryCommon != null)
                {
                    // The value is "start,end". Both bounds are inclusive, and a value with fewer
                    // than two parts throws on createTime[1], which gives the empty result from
                    // the catch.
                    if (TaskQueryCommon.ConditionList.ContainsKey(1) &&!string.IsNullOrEmpty(TaskQueryCommon.ConditionList[1]))  //创建时间
                    {
                        List<string> createTime = TaskQueryCommon.ConditionList[1].Split(',').ToList();
                        // t.createDate is parsed again for each comparison; a header whose date
                        // text does not parse makes the whole query return empty.
                        taskHeaders = taskHeaders.FindAll(t => (DateTime.Parse(t.createDate).CompareTo(Convert.ToDateTime(createTime[0])) >= 0 && DateTime.Parse(t.createDate).CompareTo(Convert.ToDateTime(createTime[1])) <= 0));
                    }
                    if (TaskQueryCommon.ConditionList.ContainsKey(2) &&!string.IsNullOrEmpty(TaskQueryCommon.ConditionList[2]))  //更新时间
                    {
                        List<string> updateTime = TaskQueryCommon.ConditionList[2].Split(',').ToList();
                        // Same inclusive range rule as for the create time, applied to updateDate,
                        // and to the list that is left after the create-time filter.
                        taskHeaders = taskHeaders.FindAll(t => (DateTime.Parse(t.updateDate).CompareTo(Convert.ToDateTime(updateTime[0])) >= 0 && DateTime.Parse(t.updateDate).CompareTo(Convert.ToDateTime(updateTime[1])) <= 0));
                    }
                    if (TaskQueryCommon.ConditionList.ContainsKey(0) && !string.IsNullOrEmpty(TaskQueryCommon.ConditionList[0]))  //类型
                    {
                        // A value such as "1,3" becomes the integers 1 and 3, and only headers
                        // whose Category casts to one of them are kept; a part that is not an
                        // integer gives the empty result.
                        List<int> list = (TaskQueryCommon.ConditionList[0].Split(',').ToList().Select(t => Convert.ToInt32(t))).ToList();
                        taskHeaders = taskHeaders.FindAll(t => list.Contains((int)t.Category));
                    }
                    if (TaskQueryCommon.ConditionList.ContainsKey(3) && !string.IsNullOrEmpty(TaskQueryCommon.ConditionList[3]))  //记录数
                    {
                        string recordCount = TaskQueryCommon.ConditionList[3];
                        // The limit is applied last, after the other filters. The headers are
                        // sorted by the createDate text in descending order and the first N are
                        // kept; with "5" and eight headers left, five remain. Take returns fewer
                        // when fewer are left.
                        taskHeaders = taskHeaders.OrderByDescending(t => t.createDate).Take(Convert.ToInt32(recordCount)).ToList();
                    }
                }
                return taskHeaders;
            }
            catch (Exception Ex)
            {
                // Errors are logged, and an empty list is returned in place of a partial result.
                LogWrapper.Exception(Ex);
                return new List<TTask>();
            }
        }

        /// <summary>
        /// Sets up the form for the connected instrument. Per-item buttons start disabled, tabs the
        /// device category does not use are removed, a BLE link changes PackageCount, and the
        /// logger pager is reset. The PageChanged handler is added here, so each call adds another
        /// handler.
        /// </summary>
        private void Initialize()
        {
            // state false disables the delete and export buttons for a single selected item. The
            // "all" buttons still follow whether each list already has items.
            SetControlState(LandDataType.Task, false);
            SetControlState(LandDataType.DataLogger, false);
            SetControlState(LandDataType.LeakTest, false);
            SetControlState(LandDataType.Snapshot, false);
            CategoryEnum category = InstrumentInstance.GetCategory();
            // Only these three categories remove tabs; any other category keeps every tab.
            if (category == CategoryEnum.Standard)
            {
                tabInstrument.Items.Remove(tabTask);
                tabInstrument.Items.Remove(tabDataLogger);
                tabInstrument.Items.Remove(tabAirTightness);
            }
            else if (category == CategoryEnum.Stability)
            {
                tabInstrument.Items.Remove(tabTask);
                tabInstrument.Items.Remove(tabQuick);
            }
            else if (category == CategoryEnum.High)
            {
                tabInstrument.Items.Remove(tabDataLogger);
                tabInstrument.Items.Remove(tabQuick);
            }

            // This cast chain expects DeviceInstance to be a BaseDevice whose CommInstance is an
            // IClient; any other type throws an InvalidCastException here.
            if (((IClient)((BaseDevice)InstrumentInstance.DeviceInstance).CommInstance).Settings is BLECommSettings)
            {
                // Only a BLE connection changes PackageCount here; other connections keep the
                // value it already has.
                PackageCount = 1024;
            }

            // The image pages are taken out of their tab controls, so only the data pages stay
            // visible.
            tabLoggerData.Controls.Remove(tpLoggerImage);
            tabLeakData.Controls.Remove(tpLeakImage);
            // The pager starts at page 1 with a row count of 100000; RetrieveVirtualItem uses
            // pagerControl1.Page to pick the data offset.
            pagerControl1.Rows = 100000;
            pagerControl1.Page = 1;
            pagerControl1.Visible = true;
            pagerControl1.PageChanged += new PageChangedHandler(PagerControl1_PageChanged);
        }

        /// <summary>
        /// Refreshing the virtual list makes it ask again for its visible rows through
        /// LstLoggingData_RetrieveVirtualItem, which reads the new page number.
        /// </summary>
        private void PagerControl1_PageChanged()
        {
            lstLoggingData.Refresh();
        }

        /// <summary>
        /// Sets the enabled state of the buttons for one data type. The single-item delete and
        /// export buttons take the given state. The export-all and delete-all buttons are enabled
        /// exactly when that type's list has at least one item, whatever the state argument is. A
        /// type with no case here changes nothing.
        /// </summary>
        private void SetControlState(LandDataType dataType, bool state)
        {
            switch (dataType)
            {
                case LandDataType.DataLogger:
                    btnDelete.Enabled = btnExport.Enabled = state;
                    // The bulk buttons depend on the list contents, so calling this after the list
                    // is filled or cleared keeps them correct.
                    if (lstLoggingList.Items.Count > 0)
                    {
                        btnLoggerExportAll.Enabled = btnDeleteAll.Enabled = true;
                    }
                    else
                    {
                        btnLoggerExportAll.Enabled = btnDeleteAll.Enabled = false;
                    }
                    break;
                case LandDataType.LeakTest:
                    btnDeleteLeak.Enabled = btnExportLeak.Enabled = state;
                    if (lstLeakList.Items.Count > 0)
                    {
                        btnLeakExportAll.Enabled = btnDeleteAllLeak.Enabled = true;
                    }
                    else
                    {
                        btnLeakExportAll.Enabled = btnDeleteAllLeak.Enabled = false;
                    }
                    break;
                case LandDataType.Snapshot:
                    btnDeleteSnap.Enabled = btnExportSnap.Enabled = state;
                    if (lstSnapList.Items.Count > 0)
                    {
                        btnExportAllSnap.Enabled = btnDeleteAllSnap.Enabled = true;
                    }
                    else
                    {
                        btnExportAllSnap.Enabled = btnDeleteAllSnap.Enabled = false;
                    }
                    break;
                case LandDataType.Task:
                    btnDeleteTask.Enabled = btnExportTask.Enabled = state;
                    if (lstTaskList.Items.Count > 0)
                    {
                        btnTaskExportAll.Enabled = btnDeleteAllTask.Enabled = true;
                    }
                    else
                    {
                        btnTaskExportAll.Enabled = btnDeleteAllTask.Enabled = false;
                    }
                    break;
                case LandDataType.PSVTest:
                    btnDeletePSVTest.Enabled = btnPSVTestExport.Enabled = state;
                    if (lstPSVList.Items.Count > 0)
                    {
                        btnPSVTestExportAll.Enabled = btnDeleteAllPSVTest.Enabled = true;
                    }
                    else
                    {
                        btnPSVTestExportAll.Enabled = btnDeleteAllPSVTest.Enabled = false;
                    }
                    break;
                case LandDataType.ATTTest:
                    btnDeleteATTTest.Enabled = btnExportATTTest.Enabled = state;
                    if (lstATTList.Items.Count > 0)
                    {
                        btnExportAllATTTest.Enabled = btnDeleteAllATTTest.Enabled = true;
                    }
                    else
                    {
                        btnExportAllATTTest.Enabled = btnDeleteAllATTTest.Enabled = false;
                    }
                    break;
                case LandDataType.QuickTest:
                    btnDeleteQTTest.Enabled = btnExportQTTest.Enabled = state;
                    if (lstQTTestList.Items.Count > 0)
                    {
                        btnExportAllQTTest.Enabled = btnDeleteAllQTTest.Enabled = true;
                    }
                    else
                    {
                        btnExportAllQTTest.Enabled = btnDeleteAllQTTest.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Supplies a row of the virtual logger list on demand. ItemIndex is shifted by a page
        /// offset of (Page - 1) * SHEETNUMBER / 10 in integer arithmetic; for example, page 3 with
        /// a SHEETNUMBER of 500 gives 2 * 500 / 10 = 100, so ItemIndex 0 shows record 100, labelled
        /// 101.
        /// </summary>
        private void LstLoggingData_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The multiplication happens before the division, so the offset is rounded down only
            // once, at the end.
            if (e.ItemIndex + (pagerControl1.Page - 1) * SHEETNUMBER / 10 < FileData.DataLoggerFileData.Count)
            {
                var _Index = e.ItemIndex + (pagerControl1.Page - 1) * SHEETNUMBER / 10; //设置索引=页索引+数据索引
                // Columns are the 1-based row number, the channel time, then one column per
                // channel value, formatted with three decimals ("F3").
                var item = new ListViewItem(new[] { string.Format("{0}", _Index + 1), FileData.DataLoggerFileData[_Index].ChannelTime, });
                item.SubItems.AddRange(FileData.DataLoggerFileData[_Index].ChnnelDatas.ConvertAll(t => t.ToString("F3")).ToArray());
                e.Item = item;
            }
            else
            {
                // Past the end of the data a blank item is returned, because a ListView in virtual
                // mode needs e.Item to be set for every index it asks for.
                var item = new ListViewItem();
                int i = 2;
                while (i-- > 0) { item.SubItems.Add(new ListViewItem.ListViewSubItem()); }
                // The number of blank channel cells is taken from the last record, so this branch
                // needs DataLoggerFileData to hold at least one record.
                foreach (var chanel in FileData.DataLoggerFileData.LastOrDefault().ChnnelDatas) { item.SubItems.Add(new ListViewItem.ListViewSubItem()); }
                e.Item = item;
            }

            // The pager is shown again on each row request.
            pagerControl1.Visible = true;
        }

        /// <summary>
        /// Exports the record stored in listViewItem.Tag to a file the user picks. The Tag type
        /// must match dataType, or the cast throws and is only logged. Any failure, including one
        /// inside the export methods, is logged and not thrown on, and no success message appears.
        /// </summary>
        private void ExportCommon(DataManagerType dataType, ListViewItem listViewItem, bool isxlsx = false)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // The default directory from the profile is used only when it exists on disk;
                // otherwise the dialog opens at its own default location.
                String strFolder = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(strFolder))
                {
                    saveFileDialog.InitialDirectory = strFolder;
                }
                // isxlsx limits the dialog to .xlsx; otherwise .xls and .pdf are offered. The PSV
                // and ATT cases set the .xls/.pdf filter again, so isxlsx does not apply to them.
                saveFileDialog.Filter = isxlsx ? "*.xlsx|*.xlsx" : "*.xls|*.xls|*.pdf|*.pdf";
                // A custom gauge name stored under the serial number in the GaugeName section
                // takes the place of the serial number in the suggested file name; when there is
                // none, the serial number is used.
                String strSerNum = iProfile.GetValue("GaugeName", InstrumentInstance.SerialNumber, GlobalParameters.ProfileFilePath);
                if (string.IsNullOrEmpty(strSerNum))
                {
                    strSerNum = InstrumentInstance.SerialNumber;
                }
                // Each case follows the same steps: cast the Tag, suggest
                // name_item_yyyyMMddHHmmss, show the dialog, check Office for PDF, export, then
                // offer to open the file.
                switch ((DataManagerType)dataType)
                {
                    case DataManagerType.Leak:
                        // 检测数据
                        LeakTestFileInfo leakTestFileInfo = (LeakTestFileInfo)listViewItem.Tag;

                        saveFileDialog.FileName = strSerNum + "_" + leakTestFileInfo.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The comparison is case-sensitive, so only a lowercase ".pdf"
                            // extension leads to the Office check.
                            if (Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                            {
                                // When the Office check fails, the method returns before exporting
                                // and without a message of its own.
                                if (!OfficeHelper.CheckOfficeComponents())
                                {
                                    return;
                                }
                            }
                            ExportLeakData(saveFileDialog.FileName, leakTestFileInfo);

                            // Asked only after the export method returned without an exception; OK
                            // opens the new file with the program Windows associates with its
                            // extension.
                            if (MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                        }
                        break;
                    case DataManagerType.PSV:
                        PSVTestFileInfo psvDataFileInfo = (PSVTestFileInfo)listViewItem.Tag;
                        saveFileDialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                        // PSV files are named after the operator, not after a record name.
                        saveFileDialog.FileName = strSerNum + "_" + psvDataFileInfo.OperatorName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                            {
                                if (!OfficeHelper.CheckOfficeComponents())
                                {
                                    return;
                                }
                            }
                            ExportPSVData(saveFileDialog.FileName, psvDataFileInfo);

                            if (MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                        }
                        break;
                    case DataManagerType.Snap:
                        SnapShotFileInfo snapShotFileInfo = (SnapShotFileInfo)listViewItem.Tag;
                        saveFileDialog.FileName = strSerNum + "_" + snapShotFileInfo.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                            {
                                if (!OfficeHelper.CheckOfficeComponents())
                                {
                                    return;
                                }
                            }
                            ExportSnapData(saveFileDialog.FileName, snapShotFileInfo);

                            if (MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                        }
                        break;
                    case DataManagerType.Logger:
                        DataLoggerFileInfo dataLoggerFileInfo = (DataLoggerFileInfo)listViewItem.Tag;
                        // Logger files take their name from RecordFileName in the record's user
                        // configuration.
                        saveFileDialog.FileName = strSerNum + "_" + dataLoggerFileInfo.UserConfig.RecordFileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                            {
                                if (!OfficeHelper.CheckOfficeComponents())
                                {
                                    return;
                                }
                            }
                            ExportDataLogger(saveFileDialog.FileName, dataLoggerFileInfo);

                            if (MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                        }
                        break;
                    case DataManagerType.ATT:
                        ATTTestFileInfo attDataFileInfo = (ATTTestFileInfo)listViewItem.Tag;
                        saveFileDialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
                        saveFileDialog.FileName = strSerNum + "_" + attDataFileInfo.OperatorName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                            {
                                if (!OfficeHelper.CheckOfficeComponents())
                                {
                                    return;
                                }
                            }
                            ExportATTData(saveFileDialog.FileName, attDataFileInfo);

                            if (MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                        }
                        break;
                    case DataManagerType.QuickTest:
                        QuickTestFileInfo quickTestFileInfo = (QuickTestFileInfo)listViewItem.Tag;
                        saveFileDialog.FileName = strSerNum + "_" + quickTestFileInfo.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (Path.GetExtension(saveFileDialog.FileName).Equals(".pdf"))
                            {
                                if (!OfficeHelper.CheckOfficeComponents())
                                {
                                    return;
                                }
                            }
                            // The quick-test data comes from lstQTTestDataList.Tag; the "as" cast
                            // passes null when that Tag is not a QuickTestData.
                            ExportQuickTestData(saveFileDialog.FileName, quickTestFileInfo, lstQTTestDataList.Tag as QuickTestData);

                            if (MessageBox.Show(iResource.GetString("Export_AskCheck"), iResource.GetString("ExportData"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is logged only, and the user sees no message from here.
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Exports every record of one data type into a folder the user picks. It dispatches to the
        /// per-type ExportAll method with the PDF flag, then reports success and opens the folder.
        /// Exceptions are not caught here: they pass to the caller after the finally block clears
        /// IsExportingAll.
        /// </summary>
        private void ExportAllCommon(DataManagerType dataType, bool IsExportAsPDF)
        {
            // Marks a bulk export in progress for the duration of the selected export. It is
            // cleared at the end, also when the dialog was cancelled or an export failed.
            IsExportingAll = true;
            try
            {
                // ShowNewFolderButton lets the user create the target folder from inside the
                // dialog.
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.ShowNewFolderButton = true;
                String strFolder = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(strFolder))
                {
                    fbd.SelectedPath = strFolder;
                }
                // On cancel nothing is exported and nothing is reported; only the finally block
                // runs.
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // The status text is set before the export starts and set again when it ends,
                    // so it shows the start message for as long as the export runs.
                    tssLab.Text = iResource.GetString("ExportAll_Start");
                    switch ((DataManagerType)dataType)
                    {
                        case DataManagerType.Leak:
                            ExportAllLeak(IsExportAsPDF, fbd.SelectedPath);
                            break;
                        case DataManagerType.PSV:
                            ExportAllPSVData(IsExportAsPDF, fbd.SelectedPath);
                            break;
                        case DataManagerType.Snap:
                            ExportAllSnap(IsExportAsPDF, fbd.SelectedPath);
                            break;
                        case DataManagerType.Logger:
                            ExportAllLogger(IsExportAsPDF, fbd.SelectedPath);
                            break;
                        case DataManagerType.ATT:
                            ExportAllATTData(IsExportAsPDF, fbd.SelectedPath);
                            break;
                        case DataManagerType.QuickTest:
                            ExportAllQuickTest(IsExportAsPDF, fbd.SelectedPath);
                            break;
                    }

                    // Shown when the folder dialog was confirmed and the per-type export returned; a
                    // failed one throws past it.
                    MessageBox.Show(iResource.GetString("ExportAll_Successfully"), iResource.GetString("ExportAll_Information"), MessageBoxButtons.OK);
                    tssLab.Text = iResource.GetString("ExportAll_End");
                    // The path points one level above the system directory. Explorer is started
                    // only if the file exists there, and it gets the chosen folder as its argument
                    // so the folder opens; if the file is not found, the folder is not opened.
                    if (File.Exists(System.Environment.SystemDirectory + @".\..\explorer.exe"))
                    {
                        System.Diagnostics.Process.Start(System.Environment.SystemDirectory + @".\..\explorer.exe", fbd.SelectedPath);
                    }
                }
            }
            finally
            {
                IsExportingAll = false;
            }
        }

        /// <summary>
        /// Applies a named theme: sets the form's BackColor and passes a base RGB and a halo colour
        /// to SetBase. The names are matched exactly and with case, and any other name, including
        /// null, uses the default case.
        /// </summary>
        public void SetStyle(string Name)
        {
            Color color = Color.White;
            // Only the "Dark" and "Nature" cases put their halo colour in the color variable; the
            // others pass it straight to SetBase.
            switch (Name)
            {
                case "Dark":
                    BackColor = Color.FromArgb(88, 77, 69);
                    color = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, color);
                    break;
                case "Nature":
                    BackColor = Color.FromArgb(78, 127, 52);
                    color = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, color);
                    break;
                case "Dawn":
                    BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    // The default base is (215, 227, 242). SetBase derives a tab strip background
                    // of (191, 219, 254) and a BaseColor of (219, 230, 245) from it.
                    BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// Recolours the ribbon controls that are direct children of panel1, based on R, G and B.
        /// Foreground colours are lighter offsets of the base when it is dark, and darker offsets
        /// when it is light. The other colours are fixed offsets of the base. It is public, so
        /// callers may pass any RGB, not only the SetStyle values.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Layout is held back while the colours change. ResumeLayout(false) at the end lets it
            // resume without an immediate layout pass.
            this.SuspendLayout();
            foreach (Control control in this.panel1.Controls)
            {
                // The types are compared exactly, so subclasses of these ribbon types are not
                // recoloured.
                if (typeof(RibbonStyle.TabStrip) == control.GetType())
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)control).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)control).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);

                    for (int i = 0; i < ((RibbonStyle.TabStrip)control).Items.Count; i++)
                    {
                        RibbonStyle.Tab tab = (RibbonStyle.Tab)((RibbonStyle.TabStrip)control).Items[i];
                        // GetBrightness is the HSL lightness, (max + min) / 2 scaled to 0..1. For
                        // Dark's base (87, 61, 53) it is (87 + 53) / 510 ≈ 0.27, so the lighter
                        // offset applies. For Ice's (228, 234, 230) it is ≈ 0.91, so the darker
                        // one does.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                // Dark gives (87 + 76, 61 + 71, 53 + 66) = (163, 132, 119).
                                // Color.FromArgb throws ArgumentException when a part leaves
                                // 0..255, and the catch then uses near-white.
                                tab.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Ice gives (132, 143, 144). A base with a part below the
                                // subtracted offset would throw, and the catch then uses
                                // near-black.
                                tab.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }

                    // The strip background shifts red down by 24, green down by 8 and blue up by
                    // 12.
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // The page switcher gets the same background as the tab strip, then its pages,
                // their panels and the buttons inside them are coloured one level at a time.
                if (typeof(RibbonStyle.TabPageSwitcher) == control.GetType())
                {
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control page in control.Controls)
                    {
                        // Inactive and active page colours are both the plain base, so pages look
                        // the same in both states.
                        if (typeof(RibbonStyle.TabStripPage) == page.GetType())
                        {
                            ((RibbonStyle.TabStripPage)page).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)page).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control panel in page.Controls)
                            {
                                if (typeof(RibbonStyle.TabPanel) == panel.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            panel.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            panel.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            panel.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            panel.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((RibbonStyle.TabPanel)panel).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)panel).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Inside each panel, only RibbonButton controls are
                                    // recoloured. Each gets the base as InfoColor and a foreground
                                    // chosen by the same brightness rule and fallbacks as the
                                    // tabs.
                                    foreach (Control item in panel.Controls)
                                    {
                                        if (typeof(RibbonStyle.RibbonButton) == item.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)item).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton btn = (RibbonStyle.RibbonButton)item;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    btn.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    btn.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    btn.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    btn.ForeColor = Color.FromArgb(10, 10, 10);
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // Layout was held back since the start of the method; false means the layout change is
            // not applied at once.
            this.ResumeLayout(false);
        }
    }
}
