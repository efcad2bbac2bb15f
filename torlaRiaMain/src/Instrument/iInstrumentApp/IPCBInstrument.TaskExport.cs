/*
 * Exports the selected task's results, or every task in the tree, to an Excel or PDF file built
 * from a template chosen by culture and instrument type. RefreshTaskData loads a task's results
 * into the shared lstTaskData list view and sets taskLoadFailed, which the batch export checks to
 * skip that task. ExportInfoWorkbook copies the device, reference and environment labels onto the
 * info sheet. ExportDataWorkbook then turns the list view rows, grouped by their own Tag or their
 * group's Tag, into DataTables written at configured positions, and chooses which sheet stays
 * visible. The workbook is passed through those two calls in that order, its formulas are
 * evaluated and it is written to disk.
 */
using NLog;
using NPOI.SS.UserModel;
using RibbonStyle;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PCB.Task.Serialization.DeviceExecuters;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using torlaRia.Excel;
using System.Windows.Forms;
using System.IO;
using torlaRia.Main.Common;
using torlaRia.Main.Resource;
using torlaRia.Main.Base;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
  public partial class IPCBInstrument : Form
    {
        #region Declare
        /// <summary>
        /// 最近一次加载任务数据是否出错
        /// </summary>
        private bool taskLoadFailed;

        /// <summary>
        /// Exports the task currently loaded in lstTaskData to one user-chosen .xls or .pdf file,
        /// then opens that file.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            // The tree and task panel stay disabled for the whole export. They are re-enabled on
            // the early return after a failed PDF check, and at the end for every other path,
            // including a cancelled dialog and a caught exception.
            tvTasks.Enabled = false;
            tabPanelTask.Enabled = false;
            SaveFileDialog sfdExcel = new SaveFileDialog();
            // The last folder used is read from the profile and offered only if it still exists on
            // disk.
            string dic = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(dic))
            {
                sfdExcel.InitialDirectory = dic;
            }
            sfdExcel.Filter = "*.xls|*.xls|*.pdf|*.pdf";

            // The base name is the gauge name stored in the profile under this serial number,
            // falling back to the serial number itself when none is stored.
            string fileName = iProfile.GetValue("GaugeName", instrument.SerialNumber, GlobalParameters.ProfileFilePath);
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = instrument.SerialNumber;
            }
            // For serial "SN01" with no stored gauge name, the suggestion is "SN01_" followed by
            // the timestamp in the format shown.
            sfdExcel.FileName = string.Format("{0}_{1}", fileName, DateTime.Now.ToString("yyyyMMddhhmmss"));
            if (sfdExcel.ShowDialog() == DialogResult.OK)
            {
                string notetxt = sfdExcel.FileName;
                // The folder is stored before the export runs, so it is remembered even when the
                // export then fails.
                iProfile.SetValue("Globalization", "DefaultDirectory", Path.GetDirectoryName(sfdExcel.FileName), GlobalParameters.ProfileFilePath);
                try
                {
                    // Only a name ending exactly in ".pdf" triggers the Office component check;
                    // any other extension is written through the same call as Excel output.
                    if (Path.GetExtension(notetxt).Equals(".pdf"))
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            tvTasks.Enabled = true;
                            tabPanelTask.Enabled = true;
                            return;
                        }
                    } 
                    string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    // With culture "en", the path is StartupPath\en\Templates\<instrument type
                    // name>\Common.xls. The same path is built again for each task in the batch
                    // export.
                    string tempFileName = string.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", Application.StartupPath, culture, instrument.GetType().Name); ;
                    IWorkbook workbook = null;
                    // The info sheet must be filled first, because ExportDataWorkbook ends by
                    // hiding every sheet and showing only the one that matches the data. Filling
                    // the info sheet afterwards would not change which sheet is visible.
                    workbook = ExportInfoWorkbook(tempFileName, workbook, lstTaskData);
                    workbook = ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    ADOExcelCreater.FormulaEvaluator(workbook);
                    ADOExcelCreater.WriteToExcelOrPDF(workbook, notetxt);
                    // A failure to open the written file lands in the same catch below and is
                    // shown as an export failure, even though the file was already written.
                    System.Diagnostics.Process.Start(notetxt);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    MessageBox.Show(iResource.GetString("ExportFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            tvTasks.Enabled = true;
            tabPanelTask.Enabled = true;
        }

        /// <summary>
        /// Rebuilds DataTables from the list view rows and writes each one into the template,
        /// choosing sheet, row and column by a substring of the row's Tag or of its group's Tag.
        /// Along the way it records whether process data, contact data or both were found, and it
        /// uses those flags to choose the visible sheet.
        /// </summary>
        public IWorkbook ExportDataWorkbook(string tempFileName, IWorkbook workbook, ListView lstTaskData)
        {
            bool IsProcessData = false;
            bool IsContactData = false;
            List<ListViewItem> listview1 = new List<ListViewItem>();
            foreach (ListViewItem tt in lstTaskData.Items)
            {
                listview1.Add(tt);
            }
            // Items whose group has a non-null Tag are grouped by that group Tag. Separately,
            // every item with a non-null Tag of its own is grouped by that Tag, so a single item
            // can appear in both loops.
            var allGrouplistview = listview1.FindAll(lvi => lvi.Group != null).ToList();
            var allGrouplistview2 = allGrouplistview.FindAll(lvi => lvi.Group.Tag != null);
            var groups = allGrouplistview2.GroupBy(t => t.Group.Tag);
            var allTaglistview = listview1.FindAll(t => t.Tag != null);
            var tags = allTaglistview.GroupBy(t => t.Tag);

            // Keys in this loop are matched with Contains, so one key can fire more than one
            // branch. A header block is written one row above the cycle data rows.
            foreach (var item in tags)
            {
                // The header for cycle "1" goes in the column that dicCycleInt assigns to "1".
                if (item.Key.ToString().Contains("ProcessHeader0"))
                {
                    IsProcessData = true;
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        List<string> collection = new List<string>();
                        // Empty sub-items are dropped rather than kept as blank cells, so later
                        // values shift left. A row with more non-empty values than the table has
                        // columns makes Rows.Add throw, and the single export reports that as an
                        // export failure.
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                           ATCExcelPara.sheetNameProcessResult, dt,
                          ATCExcelPara.ProcessResultSheetCyRowIndex - 1,
                          ATCExcelPara.dicCycleInt["1"]
                          );
                }
                // This header is written on the same row as the ProcessHeader0 header, five
                // columns to its right.
                if (item.Key.ToString().Contains("ProcessHeader1"))
                {
                    IsProcessData = true;
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        List<string> collection = new List<string>();
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                             ATCExcelPara.sheetNameProcessResult, dt,
                            ATCExcelPara.ProcessResultSheetCyRowIndex - 1,
                            ATCExcelPara.dicCycleInt["1"] + 5
                            );
                }
                // The contact header goes one row above the row where the grouped "Contact" data
                // is written, at the contact data column.
                if (item.Key.ToString().Contains("ContactHeader"))
                {
                    IsContactData = true;
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        List<string> collection = new List<string>();
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                        ATCExcelPara.sheetNameContactResult, dt,
                       ATCExcelPara.ContactTotalResultSheetCyRowIndex - 1,
                       ATCExcelPara.ContactResultDataColIndex
                       );
                }
            }
            // Group keys carry a cycle suffix or a total or contact marker. As in the tag loop,
            // several branches may fire for the same key.
            foreach (var item in groups)
            {
                if (item.Key.ToString().Contains("ProcessCycle"))
                {
                    IsProcessData = true;
                    // For key "ProcessCycle3", cy is "3" and the column is dicCycleInt["3"]. A
                    // suffix missing from dicCycleInt throws KeyNotFoundException.
                    string cy = item.Key.ToString().Replace("ProcessCycle", "");
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        List<string> collection = new List<string>();
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                          ATCExcelPara.sheetNameProcessResult, dt, 
                          ATCExcelPara.ProcessResultSheetCyRowIndex, 
                          ATCExcelPara.dicCycleInt[cy]
                          );
                }
                // "ProcessDTCycle" does not contain "ProcessCycle", so these groups reach only
                // this branch. Their data lands five columns right of the same cycle's
                // ProcessCycle block.
                if (item.Key.ToString().Contains("ProcessDTCycle"))
                {
                    IsProcessData = true;
                    string cy = item.Key.ToString().Replace("ProcessDTCycle", "");
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        List<string> collection = new List<string>();
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                            ATCExcelPara.sheetNameProcessResult, dt,
                            ATCExcelPara.ProcessResultSheetCyRowIndex, 
                            ATCExcelPara.dicCycleInt[cy] + 5
                            );
                }
                // Totals do not set IsProcessData, so a workbook holding only totals still falls
                // through to the info sheet. Only rows whose own Tag contains "ProcessTotalData"
                // are copied.
                if (item.Key.ToString().Contains("ProcessTotal"))
                {
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        if (t.Tag == null || !t.Tag.ToString().Contains("ProcessTotalData"))
                            continue;
                        List<string> collection = new List<string>();
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                        ATCExcelPara.sheetNameProcessResult, dt,
                        ATCExcelPara.ProcessResultSheetCyRowIndex, 
                         ATCExcelPara.ProcessResultTotalDataColIndex);
                }
                // A "ContactTotal" key also contains "Contact", so it enters this branch as well
                // and sets IsContactData. Here only rows whose Tag contains "ContactData" are
                // kept, and "ContactTotalData" does not match, so such a group can yield an empty
                // table.
                if (item.Key.ToString().Contains("Contact"))
                {
                    IsContactData = true;
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        if (t.Tag == null || !t.Tag.ToString().Contains("ContactData"))
                            continue;
                        List<string> collection = new List<string>();
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                           ATCExcelPara.sheetNameContactResult, dt,
                            ATCExcelPara.ContactTotalResultSheetCyRowIndex, 
                            ATCExcelPara.ContactResultDataColIndex
                            );
                }
                // Totals use their own column count and column index, and are written at
                // ContactResultSheetCyRowIndex rather than at the row used for the contact data.
                if (item.Key.ToString().Contains("ContactTotal"))
                {
                    DataTable dt = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultTotalDataColCount; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    foreach (var t in item)
                    {
                        if (t.Tag == null || !t.Tag.ToString().Contains("ContactTotalData"))
                            continue;
                        List<string> collection = new List<string>();
                        for (int i = 0; i < t.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(t.SubItems[i].Text))
                            {
                                collection.Add(t.SubItems[i].Text);
                            }
                        }
                        dt.Rows.Add(collection.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, 
                            ATCExcelPara.sheetNameContactResult, dt,
                            ATCExcelPara.ContactResultSheetCyRowIndex, 
                            ATCExcelPara.ContactTotalResultDataColIndex
                            );
                }
            }
            // Every sheet is hidden first, and then the one matching the data found is shown and
            // made active. When neither process nor contact data was found, the info sheet is
            // shown.
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                workbook.SetSheetHidden(i, SheetState.Hidden);
            }
            if (IsProcessData && IsContactData)
            {
                // GetSheetIndex returns -1 when no sheet has that name. The same holds in each
                // branch below, so a template lacking the wanted sheet leaves every sheet hidden.
                int indexSheetBoth = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeBoth);
                if (indexSheetBoth >= 0)
                {
                    workbook.SetSheetHidden(indexSheetBoth, SheetState.Visible);
                    workbook.SetActiveSheet(indexSheetBoth);
                }
            }
            else if (!IsProcessData && IsContactData)
            {
                int indexOnlyContactResult = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyContactResult);
                if (indexOnlyContactResult >= 0)
                {
                    workbook.SetSheetHidden(indexOnlyContactResult, SheetState.Visible);
                    workbook.SetActiveSheet(indexOnlyContactResult);
                }
            }
            else if (IsProcessData && !IsContactData)
            {
                int indexOnlyProcessResult = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyProcessResult);
                if (indexOnlyProcessResult >= 0)
                {
                    workbook.SetSheetHidden(indexOnlyProcessResult, SheetState.Visible);
                    workbook.SetActiveSheet(indexOnlyProcessResult);
                }
            }
            else
            {
                int indexInfo = workbook.GetSheetIndex(ATCExcelPara.SheetNameInfo);
                if (indexInfo >= 0)
                {
                    workbook.SetSheetHidden(indexInfo, SheetState.Visible);
                    workbook.SetActiveSheet(indexInfo);
                }
            }
            return workbook;
        }

        /// <summary>
        /// Fills the info sheet with three label blocks: device, reference and environment. Each
        /// row pairs a caption label's text with its value label, named with an R suffix. Each call
        /// returns the workbook passed to the next, so all blocks land in one workbook; both
        /// callers pass null first.
        /// </summary>
        public IWorkbook ExportInfoWorkbook(string tempFileName, IWorkbook workbook, ListView lstTaskData)
        {
            #region 获取设备信息数据
            // Rows hold two strings each, so DeviceInfoColCount must be at least 2 or Rows.Add
            // throws.
            DataTable dtInfo = new DataTable();
            for (int i = 0; i < ATCExcelPara.DeviceInfoColCount; i++)
            {
                dtInfo.Columns.Add(new DataColumn());
            }
            dtInfo.Rows.Add(new string[] { lblDeviceType.Text, lblDeviceTypeR.Text });
            dtInfo.Rows.Add(new string[] { lblDeviceName.Text, lblDeviceNameR.Text });
            dtInfo.Rows.Add(new string[] { lblDeviceSN.Text, lblDeviceSNR.Text });
            dtInfo.Rows.Add(new string[] { lblWeizhi.Text, lblWeizhiR.Text });
            dtInfo.Rows.Add(new string[] { lblNote.Text, lblNoteR.Text });
            dtInfo.Rows.Add(new string[] { lblCompany.Text, lblCompanyR.Text });
            dtInfo.Rows.Add(new string[] { lblTemp1.Text, lblTemp1R.Text });
            dtInfo.Rows.Add(new string[] { lblTemp2.Text, lblTemp2R.Text });
            dtInfo.Rows.Add(new string[] { lblTemp3.Text, lblTemp3R.Text });
            dtInfo.Rows.Add(new string[] { lblTemp4.Text, lblTemp4R.Text });
            dtInfo.Rows.Add(new string[] { lblTemp5.Text, lblTemp5R.Text });
            dtInfo.Rows.Add(new string[] { lblTemp6.Text, lblTemp6R.Text });
            dtInfo.Rows.Add(new string[] { lblTemp7.Text, lblTemp7R.Text });
            dtInfo.Rows.Add(new string[] { lblTemp8.Text, lblTemp8R.Text });
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, dtInfo, ATCExcelPara.DeviceInfoStartRowIndex, ATCExcelPara.DeviceInfoStartColIndex);
            #endregion

            #region 获取基准面信息数据
            // Six reference rows are built the same way as the device rows.
            DataTable dtReferenceInfo = new DataTable();
            for (int i = 0; i < ATCExcelPara.ReferenceInfoColCount; i++)
            {
                dtReferenceInfo.Columns.Add(new DataColumn());
            }
            dtReferenceInfo.Rows.Add(new string[] { lblReferName.Text, lblReferNameR.Text });
            dtReferenceInfo.Rows.Add(new string[] { lblReferRange.Text, lblReferRangeR.Text });
            dtReferenceInfo.Rows.Add(new string[] { lblReferSN.Text, lblReferSNR.Text });
            dtReferenceInfo.Rows.Add(new string[] { lblReferTemp1.Text, lblReferTemp1R.Text });
            dtReferenceInfo.Rows.Add(new string[] { lblReferTemp2.Text, lblReferTemp2R.Text });
            dtReferenceInfo.Rows.Add(new string[] { lblReferTemp3.Text, lblReferTemp3R.Text });

            // Reference info fills ReferenceInfoColCount columns starting at the configured row and
            // column.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, dtReferenceInfo, ATCExcelPara.ReferenceInfoStartRowIndex, ATCExcelPara.ReferenceInfoStartColIndex);
            #endregion

            #region 获取环境信息数据
            // Four environment rows, ending with the execution date label, go to their own start
            // position on the same info sheet.
            DataTable dtEnvironmentInfo = new DataTable();
            for (int i = 0; i < ATCExcelPara.EnvironmentInfoColCount; i++)
            {
                dtEnvironmentInfo.Columns.Add(new DataColumn());
            }
            dtEnvironmentInfo.Rows.Add(new string[] { lblTempterature.Text, lblTempteratureR.Text });
            dtEnvironmentInfo.Rows.Add(new string[] { lblhumididy.Text, lblhumididyR.Text });
            dtEnvironmentInfo.Rows.Add(new string[] { lblOperator.Text, lblOperatorR.Text });
            dtEnvironmentInfo.Rows.Add(new string[] { lblExcuteDate.Text, lblExcuteDateR.Text });
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, dtEnvironmentInfo, ATCExcelPara.EnvironmentInfoStartRowIndex, ATCExcelPara.EnvironmentInfoStartColIndex);
            #endregion
            return workbook;
        }
     
        /// <summary>
        /// Exports every leaf task of the tree to a folder the user picks, as .xls files or, when
        /// IsExportAsPDF is set, as .pdf files, then opens that folder.
        /// </summary>
        private void ExportAllTask(bool IsExportAsPDF)
        {
            try
            {
                // The saved folder is only read here, never written back, so this dialog does not
                // change the folder the single export later suggests.
                FolderBrowserDialog fbdExcel = new FolderBrowserDialog();
                string dic = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(dic))
                {
                    fbdExcel.SelectedPath = dic;
                }
                if (fbdExcel.ShowDialog() == DialogResult.OK)
                {
                    // The wait cursor, disabled panels and status text are undone in the finally
                    // block. That runs on a cancelled dialog, on the early return after a failed
                    // PDF check and when an exception escapes.
                    Cursor = Cursors.WaitCursor;
                    tabPanelTask.Enabled = false;
                    tvTasks.Enabled = false;
                    tabPanelTask.Enabled = false;
                    toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");

                    string path = fbdExcel.SelectedPath;


                    ThreadTransferType transferType = new ThreadTransferType();
                    transferType.DescribtionPath = path;
                    transferType.IsPDF = IsExportAsPDF;


                    // This check runs after the folder is chosen, and its return still passes
                    // through the finally block.
                    if (IsExportAsPDF)
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                            return;
                    }
                    // Nothing here catches exceptions. A failure while writing one task ends the
                    // whole batch after the UI is restored, while load failures are absorbed by
                    // RefreshTaskData and only skip that task.
                    TraverseTreeViewNodes(tvTasks.Nodes, path, IsExportAsPDF);
                    System.Diagnostics.Process.Start(path);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                tabPanelTask.Enabled = true;
                tvTasks.Enabled = true;
                tabPanelTask.Enabled = true;
                toolStripStatusLabel1.Text = iResource.GetString("Ready");
            }
        }

        /// <summary>
        /// Walks the tree depth first: nodes with children are only descended into, and each leaf
        /// is loaded and written as its own file.
        /// </summary>
        private void TraverseTreeViewNodes(TreeNodeCollection nodes, string path, bool isExportAsPDF)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.Nodes.Count > 0)
                {
                    TraverseTreeViewNodes(tn.Nodes, path, isExportAsPDF);
                }
                else
                {
                    // The leaf's results are loaded into the shared lstTaskData and labels, which
                    // the two workbook builders then read. RefreshTaskData only loads level-1
                    // nodes with a Tag, so any other leaf leaves the flag false and is exported
                    // with the list as it stands.
                    InitializeHeader();
                    RefreshTaskData(tn);
                    if (taskLoadFailed)
                    {
                        continue;
                    }
                    string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    string tempFileName = string.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", Application.StartupPath, culture, instrument.GetType().Name); ;
                    IWorkbook workbook = null;
                    workbook = ExportInfoWorkbook(tempFileName, workbook, lstTaskData);
                    workbook = ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    ADOExcelCreater.FormulaEvaluator(workbook);
                    // The name is the serial label text plus hours, minutes, seconds and
                    // milliseconds. For serial "SN01" at 14:05:09.123 the file is
                    // "SN01140509123.xls" in the chosen folder.
                    ADOExcelCreater.WriteToExcelOrPDF(workbook, path + "\\" + lblDeviceSNR.Text + DateTime.Now.ToString("HHmmssfff") + (isExportAsPDF ? ".pdf" : ".xls"));
                }
            }
        }

        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportAllTask(false);
        }

        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Checking before ExportAllTask keeps the folder dialog from opening when Office
            // components are unavailable; ExportAllTask checks again after the folder is chosen.
            if (!OfficeHelper.CheckOfficeComponents(true, true))
                return;
            ExportAllTask(true);
        }

        /// <summary>
        /// Returns a name, without extension, for which no .xls file exists yet in path. When a
        /// file does exist, it bumps the first parenthesised number or appends " (1)", then
        /// recurses until the name is free.
        /// </summary>
        private static string ChangeConflictFileName(string newFileName, string path)
        {
            string result = string.Empty;
            // Only the .xls extension is tested, so a .pdf file with the same name is not seen as
            // a conflict.
            string sourceFileName = string.Format("{0}\\{1}.xls", path, newFileName);
            FileInfo sfi = new FileInfo(sourceFileName);
            if (sfi.Exists)
            {
                ///文件名冲突,检查文件名的名称中是否含有类似“名称(i)”
                int sindex = newFileName.IndexOf("(");
                int eindex = newFileName.IndexOf(")");
                int n = -1;
                // Only the first "(" and the first ")" are inspected. The text between them must
                // parse as an integer, and NumberStyles.Any also accepts signs, spaces and
                // currency symbols.
                if (sindex != -1 && eindex != -1 && eindex > sindex &&
                    int.TryParse(newFileName.Substring(sindex + 1, eindex - sindex - 1), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out n))
                {
                    // "Report (1)" becomes "Report (2)", and the recursion keeps going until
                    // "Report (n).xls" does not exist.
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, sindex + 1), (n + 1), newFileName.Substring(eindex));
                    result = ChangeConflictFileName(newFileName, path); //重命名错误，再次递归调用改名方法  
                }
                else
                {
                    // When there are no parentheses, or their text does not parse, " (1)" is
                    // appended. For "A(x)" this gives "A(x) (1)", whose first parentheses still
                    // fail to parse, so a further conflict gives "A(x) (1) (1)".
                    result = string.Format("{0} (1)", newFileName);
                    result = ChangeConflictFileName(result, path); ; //重命名错误，再次递归调用改名方法  
                }
            }
            else
            {
                result = newFileName;
            }
            return result;

        }

        /// <summary>
        /// 文件名中非法字符替换
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="replaceChar">替换字符</param>
        /// <returns>new file name</returns>
        public static string ReplaceInvalidFileChars(string fileName, string replaceChar)
        {
            // Merges the characters invalid in file names with those invalid in paths; duplicates
            // in the set do no harm.
            string illegal = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            // Escaping makes each character match literally inside the character class, so one
            // regex replaces every illegal character. With "_" as replaceChar, "a:b?c" becomes
            // "a_b_c".
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(illegal)));
            return r.Replace(fileName, replaceChar);
        }
        #endregion

        #region Method
        /// <summary>
        /// Resets the displayed task to an empty state. Value labels get the "-----" placeholder,
        /// and for the fifth to eighth extra fields the caption labels get it too.
        /// </summary>
        private void UnLoadTask()
        {
            lblDeviceTypeR.Text = lblDeviceSNR.Text = lblNoteR.Text = lblTemp1R.Text = lblTemp3R.Text = "-----";
            lblTemp5R.Text = lblTemp5.Text = lblTemp6R.Text = lblTemp6.Text = lblTemp7R.Text = lblTemp7.Text = lblTemp8R.Text = lblTemp8.Text = "-----";
            // Only the rows are removed; columns added by RefreshTaskData stay in place.
            lstTaskData.Items.Clear();
        }

        /// <summary>
        /// Loads the task for the newly selected node and enables the delete and export buttons.
        /// The export button is disabled and then enabled again within this handler, so it ends up
        /// enabled.
        /// </summary>
        private void tvTasks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            InitializeHeader();
            btnTaskExport.Enabled = false;
            Cursor = Cursors.WaitCursor;
            btnTaskDelete.Enabled = true;
            btnTaskExport.Enabled = true;
            // The task panel is disabled only while RefreshTaskData runs. RefreshTaskData catches
            // its own exceptions, so the panel and cursor are restored after a failed load too.
            tabPanelTask.Enabled = false;
            RefreshTaskData(e.Node);
            tabPanelTask.Enabled = true;
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Fetches the device result for a task node, keyed by the node's Tag string, and fills the
        /// header labels and lstTaskData from it. taskLoadFailed is true afterwards only when an
        /// exception was caught during the load.
        /// </summary>
        private void RefreshTaskData(TreeNode node)
        {
            iPCB gauge = instrument as iPCB;
            // The flag is cleared on every call, so it always describes the most recent call,
            // including calls that load nothing.
            taskLoadFailed = false;
            // Nothing is loaded unless the refresh field is set, the node is at level 1 and it has
            // a Tag. In that case the list and labels keep their previous contents.
            if (refresh != null && node.Level == 1 && node.Tag != null)
            {

                try
                {
                    DIResult res = null;
                    // If instrument is not an iPCB, or its device instance is not a PCBBase, this
                    // throws inside the try and the load is marked failed.
                    iResponse<DIResult> response = ((PCBBase)gauge.DeviceInstance).GetResult(node.Tag.ToString());
                    // When the response is not correct, res stays null, nothing is changed and the
                    // flag stays false.
                    if (response.IsCorrect)
                    {
                        res = response.Result;
                    }
                    if (res != null)
                    {
                        if (res.DUTInstrument != null)
                        {
                            GiveFixedValueHeader1(res);
                            // The previous results are cleared before any columns are added, so
                            // the columns below are only added to an emptied list.
                            ClearResultData(lstTaskData);
                            if ((res.ResultData.ContactResultPointLists != null && res.ResultData.ContactResultPointLists.Count > 0) ||
                                (res.ResultData.ProcessResultPointLists != null && res.ResultData.ProcessResultPointLists.Count > 0)
                                )
                            {
                                // Six blank-header, 120-pixel, centred columns are added whenever
                                // either result list has entries. They give the fill methods cells
                                // to write into.
                                lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                            }
                            // Contact rows are added before process rows. A null ResultData throws
                            // here and is caught as a failed load.
                            if (res.ResultData.ContactResultPointLists != null && res.ResultData.ContactResultPointLists.Count > 0)
                            {
                                FilledContactResultData(lstTaskData, res);
                            }
                            if (res.ResultData.ProcessResultPointLists != null && res.ResultData.ProcessResultPointLists.Count > 0)
                            {
                                FilledProcessResultData(lstTaskData, res);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during fetch or fill is logged and recorded in the flag, which
                    // makes the batch export skip this node; the single export ignores the flag.
                    taskLoadFailed = true;
                    LogWrapper.Exception(ex);
                }
            }
        }
        #endregion
    }
}
