/*
 * Exports test task results to an Excel template, saved as .xls or .pdf, either for the task now
 * shown or for every leaf task in the tree. RefreshTaskData fetches a task's result from the
 * device into the caption/value labels and the lstTaskData list view. ExportInfoWorkbook copies
 * label pairs onto the info sheet, and ExportDataWorkbook groups the list view rows by their own
 * Tag or their group's Tag and writes each group as a block on the process or contact sheet. The
 * workbook is passed through every DataTableToExcel call and reassigned from its return value; the
 * first call receives null together with the template path. Data must be loaded into the controls
 * before exporting, and the info sheet must be written before the data sheets, because
 * ExportDataWorkbook finishes by choosing the visible sheet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ATC.Documenting.Serialization.DIResults;
using torlaRia.Main.Base;
using torlaRia.Excel;
using torlaRia.Instrument.Forms;
using torlaRia.Instrument.Properties;
using torlaRia.Main.Instrument;
using torlaRia.Main.Instrument.InstrumentHelper;
using torlaRia.Main.Instrument.Refresh;
using torlaRia.Main.Language;
using torlaRia.Main.Resource;
using torlaRia.Monica.Device;
using Selbera.Comm.Devices;
using Selbera.Log;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class atcInstrument : Form
    {
        /// <summary>
        /// 刷新数据
        /// </summary>
        public ATCTaskRefreshConfig refresh { get; set; }

        /// <summary>
        /// 最近一次加载任务数据是否出错
        /// </summary>
        private bool taskLoadFailed;

        //任务导出
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            // The task tree and task panel stay disabled while the dialog is open and the export
            // runs. This keeps lstTaskData and the labels, which the export reads, from being
            // reloaded partway through. Both are re-enabled at the end of the method on every
            // path, including the catch path.
            tvTasks.Enabled = false;
            tabPanelTask.Enabled = false;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The last used folder is read from the profile (section Globalization, key
            // DefaultDirectory). It is used as the initial folder only if it still exists on disk.
            string fileName = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(fileName))
            {
                saveFileDialog.InitialDirectory = fileName;
            }
            // The two description/pattern pairs let the user choose the format. The extension of
            // the chosen file then decides between Office-based PDF output and plain .xls output.
            saveFileDialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                // The chosen folder is saved before the export runs, so the next dialog starts
                // there even if this export fails.
                iProfile.SetValue("Globalization", "DefaultDirectory", Path.GetDirectoryName(saveFileDialog.FileName), GlobalParameters.ProfileFilePath);
                try
                {
                    // PDF output needs the Office components. The check runs before any work, and
                    // returning here skips the catch block, so the tree and task panel are
                    // re-enabled before returning.
                    if (Path.GetExtension(path).Equals(".pdf"))
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            tvTasks.Enabled = true;
                            tabPanelTask.Enabled = true;
                            return;
                        }
                    }

                    string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    // The template path is built from the startup folder, the profile culture and
                    // the instrument's runtime type name. For example, culture zh-CN and a type
                    // named iATC give <startup>\zh-CN\Templates\iATC\Common.xls.
                    string tempFileName = string.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", Application.StartupPath, culture, instrument.GetType().Name);
                    NPOI.SS.UserModel.IWorkbook workbook = null;
                    // The info sheet is filled first and the data sheets second.
                    // ExportDataWorkbook ends by hiding all sheets and showing one, so it must be
                    // the last writer.
                    workbook = ExportInfoWorkbook(tempFileName, workbook, lstTaskData);
                    workbook = ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    // This runs only after both writers, so it works on the fully filled workbook
                    // before it is saved.
                    ADOExcelCreater.FormulaEvaluator(workbook);
                    ADOExcelCreater.WriteToExcelOrPDF(workbook, path);
                    // Opens the saved file with the application the shell associates with its
                    // extension.
                    Process.Start(path);
                }
                catch (Exception ex)
                {
                    // Any exception is logged and the user sees only the localized ExportFailed
                    // message. This covers loading the template, writing the file or launching it.
                    LogWrapper.Exception(ex);
                    MessageBox.Show(iResource.GetString("ExportFailed"), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            tvTasks.Enabled = true;
            tabPanelTask.Enabled = true;
        }

        #region 导出Excel

        /// <summary>
        /// 写入一般或者温控检测测量数据
        /// </summary>
        /// <param name="tempFileName"></param>
        /// <param name="workbook"></param>
        /// <param name="lstTaskData"></param>
        /// <returns></returns>
        public NPOI.SS.UserModel.IWorkbook ExportDataWorkbook(string tempFileName, NPOI.SS.UserModel.IWorkbook workbook, System.Windows.Forms.ListView lstTaskData)
        {
            // These two flags record which kinds of result blocks were written. At the end they
            // decide which summary sheet is left visible.
            bool ProcessResultExist = false;
            bool ContactResultExist = false;
            // The ListView items are copied into a List so FindAll and GroupBy can be used on
            // them.
            List<ListViewItem> lstViews = new List<ListViewItem>();
            foreach (ListViewItem item in lstTaskData.Items)
            {
                lstViews.Add(item);
            }
            //温控检测数据筛选
            List<ListViewItem> listItem = lstViews.FindAll(a => a.Group != null).ToList();
            // Only rows that belong to a group whose Tag is set are kept; the filter above removes
            // rows without a group first, so Group.Tag never dereferences null. The rows are
            // grouped by that group tag, for example ProcessCycle2, ProcessDTCycle2, ProcessTotal,
            // Contact or ContactTotal.
            List<ListViewItem> listViewItems = listItem.FindAll(a => a.Group.Tag != null);
            var listsCycle = listViewItems.GroupBy(t => t.Group.Tag);
            //一般&多段检测数据筛选
            List<ListViewItem> listItems = lstViews.FindAll(t => t.Tag != null);
            // Header rows are recognised by their own item Tag and grouped by it. A row that has
            // both an item Tag and a tagged group appears in both groupings. Each loop picks out
            // only the keys and tags it handles.
            var lists = listItems.GroupBy(t => t.Tag);
            //遍历
            foreach (var tem in lists)
            {
                //一般检测Header
                if (tem.Key.ToString().Contains("ProcessHeader0"))
                {
                    // Each list row becomes one table row made of only its non-empty subitem
                    // texts, so blanks move later values left. For example, subitems "A", "", "C"
                    // give a row with A and C in the first two columns. DataRowCollection.Add
                    // throws if the array is longer than ProcessResultDataColCount.
                    ProcessResultExist = true;
                    DataTable tables = new DataTable();
                    for (int j = 0; j < ATCExcelPara.ProcessResultDataColCount; j++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in tem)
                    {
                        List<string> Items = new List<string>();
                        for (int k = 0; k < temItem.SubItems.Count; k++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[k].Text))
                            {
                                Items.Add(temItem.SubItems[k].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    // The header block for ordinary detection goes one row above the cycle data
                    // row (ProcessResultSheetCyRowIndex - 1), starting at the column mapped to
                    // cycle "1".
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, tables, ATCExcelPara.ProcessResultSheetCyRowIndex - 1, ATCExcelPara.dicCycleInt["1"]);
                }
                //多段检测header
                if (tem.Key.ToString().Contains("ProcessHeader1"))
                {
                    ProcessResultExist = true;
                    DataTable tables = new DataTable();
                    for (int j = 0; j < ATCExcelPara.ProcessResultDataColCount; j++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in tem)
                    {
                        List<string> Items = new List<string>();
                        for (int k = 0; k < temItem.SubItems.Count; k++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[k].Text))
                            {
                                Items.Add(temItem.SubItems[k].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    // The multi-segment header uses the same row as the ordinary header but is
                    // shifted 5 columns to the right of cycle 1's column. The dehumidify cycle
                    // blocks use the same +5 offset.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, tables, ATCExcelPara.ProcessResultSheetCyRowIndex - 1, ATCExcelPara.dicCycleInt["1"] + 5);
                }
                //接触检测header
                if (tem.Key.ToString().Contains("ContactHeader"))
                {
                    ContactResultExist = true;
                    DataTable tables = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in tem)
                    {
                        List<string> Items = new List<string>();
                        for (int j = 0; j < temItem.SubItems.Count; j++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[j].Text))
                            {
                                Items.Add(temItem.SubItems[j].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    // The contact header goes one row above the row where the contact data blocks
                    // are written.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, tables, ATCExcelPara.ContactTotalResultSheetCyRowIndex - 1, ATCExcelPara.ContactResultDataColIndex);
                }
            }
            // The key checks use Contains and are not exclusive. A ContactTotal group matches both
            // the Contact branch and the ContactTotal branch, and each branch then keeps only rows
            // whose item Tag contains its own data marker.
            foreach (var temp in listsCycle)
            {
                //多段检测
                if (temp.Key.ToString().Contains("ProcessCycle"))
                {
                    ProcessResultExist = true;
                    // The cycle number is the key with its prefix removed, and it selects the
                    // start column. For example, ProcessCycle3 gives "3", so the block starts at
                    // dicCycleInt["3"].
                    string cy = temp.Key.ToString().Replace("ProcessCycle", "");
                    DataTable tables = new DataTable();
                    for (int j = 0; j < ATCExcelPara.ProcessResultDataColCount; j++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in temp)
                    {
                        List<string> Items = new List<string>();
                        for (int k = 0; k < temItem.SubItems.Count; k++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[k].Text))
                            {
                                Items.Add(temItem.SubItems[k].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    // Cycle data goes on ProcessResultSheetCyRowIndex, the row just below the
                    // header row written one index earlier.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, tables, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.dicCycleInt[cy]);
                }
                //多段检测除湿
                if (temp.Key.ToString().Contains("ProcessDTCycle"))
                {
                    ProcessResultExist = true;
                    // Dehumidify keys are stripped the same way. For example, ProcessDTCycle2
                    // gives "2", and the block is written 5 columns right of cycle 2's column.
                    string cy = temp.Key.ToString().Replace("ProcessDTCycle", "");
                    DataTable tables = new DataTable();
                    for (int j = 0; j < ATCExcelPara.ProcessResultDataColCount; j++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in temp)
                    {
                        List<string> Items = new List<string>();
                        for (int k = 0; k < temItem.SubItems.Count; k++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[k].Text))
                            {
                                Items.Add(temItem.SubItems[k].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, tables, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.dicCycleInt[cy] + 5);
                }
                //一般检测
                if (temp.Key.ToString().Contains("ProcessTotal"))
                {
                    DataTable tables = new DataTable();
                    for (int j = 0; j < ATCExcelPara.ProcessResultDataColCount; j++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in temp)
                    {
                        // Only rows tagged as total data are written. Any other row in this group,
                        // such as a row without an item Tag, is skipped.
                        if (temItem.Tag == null || !temItem.Tag.ToString().Contains("ProcessTotalData"))
                        {
                            continue;
                        }
                        List<string> Items = new List<string>();
                        for (int k = 0; k < temItem.SubItems.Count; k++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[k].Text))
                            {
                                Items.Add(temItem.SubItems[k].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    // Totals use their own fixed start column on the process sheet rather than a
                    // per-cycle column.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, tables, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.ProcessResultTotalDataColIndex);
                }
                //接触检测
                if (temp.Key.ToString().Contains("Contact"))
                {
                    ContactResultExist = true;
                    DataTable tables = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in temp)
                    {
                        // Rows whose Tag lacks ContactData are skipped. A ContactTotalData tag
                        // does not contain that substring, so total rows never end up in this
                        // block.
                        if (temItem.Tag == null || !temItem.Tag.ToString().Contains("ContactData"))
                        {
                            continue;
                        }
                        List<string> Items = new List<string>();
                        for (int j = 0; j < temItem.SubItems.Count; j++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[j].Text))
                            {
                                Items.Add(temItem.SubItems[j].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, tables, ATCExcelPara.ContactTotalResultSheetCyRowIndex, ATCExcelPara.ContactResultDataColIndex);
                }
                if (temp.Key.ToString().Contains("ContactTotal"))
                {
                    DataTable tables = new DataTable();
                    // The totals table has its own column count, separate from the per-point
                    // contact table.
                    for (int i = 0; i < ATCExcelPara.ContactResultTotalDataColCount; i++)
                    {
                        tables.Columns.Add(new DataColumn());
                    }
                    foreach (var temItem in temp)
                    {
                        if (temItem.Tag == null || !temItem.Tag.ToString().Contains("ContactTotalData"))
                        {
                            continue;
                        }
                        List<string> Items = new List<string>();
                        for (int j = 0; j < temItem.SubItems.Count; j++)
                        {
                            if (!string.IsNullOrEmpty(temItem.SubItems[j].Text))
                            {
                                Items.Add(temItem.SubItems[j].Text);
                            }
                        }
                        tables.Rows.Add(Items.ToArray());
                    }
                    // Contact totals are written on ContactResultSheetCyRowIndex at their own
                    // column, while point data above uses ContactTotalResultSheetCyRowIndex.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, tables, ATCExcelPara.ContactResultSheetCyRowIndex, ATCExcelPara.ContactTotalResultDataColIndex);
                }
            }
            // Every sheet is hidden first, and then at most one sheet is made visible and active
            // below.
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                workbook.SetSheetHidden(i, NPOI.SS.UserModel.SheetState.Hidden);
            }
            // If neither flag is set, the Info sheet is shown.
            if (ProcessResultExist && ContactResultExist)
            {
                // GetSheetIndex returns -1 when the template has no sheet with this name. In that
                // case nothing is unhidden and the workbook keeps every sheet hidden.
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeBoth);
                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, NPOI.SS.UserModel.SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            else if (!ProcessResultExist && ContactResultExist)
            {
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyContactResult);

                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, NPOI.SS.UserModel.SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            else if (ProcessResultExist && !ContactResultExist)
            {
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyProcessResult);

                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, NPOI.SS.UserModel.SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            else
            {
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNameInfo);

                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, NPOI.SS.UserModel.SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            return workbook;
        }

        /// <summary>
        /// 温控检测信息页
        /// </summary>
        /// <param name="tempFileName"></param>
        /// <param name="workbook"></param>
        /// <param name="lstTaskData"></param>
        /// <returns></returns>
        public NPOI.SS.UserModel.IWorkbook ExportInfoWorkbook(string tempFileName, NPOI.SS.UserModel.IWorkbook workbook, System.Windows.Forms.ListView lstTaskData)
        {
            // Three blocks are written, and each row pairs a caption label with its value label
            // (the R-suffixed one). Each block lands at a fixed start row and column on the info
            // sheet. Each block is a fresh DataTable, so the column counts are independent.
            DataTable tables = null;

            //设备信息
            tables = new DataTable();
            // Each row supplies two values. A column count below 2 makes Rows.Add throw, and any
            // extra columns stay empty.
            for (int i = 0; i < ATCExcelPara.DeviceInfoColCount; i++)
            {
                tables.Columns.Add(new DataColumn());
            }
            // The row order here is the row order on the sheet: 14 device rows, including the
            // eight Temp label pairs.
            tables.Rows.Add(lblDeviceType.Text, lblDeviceTypeR.Text);
            tables.Rows.Add(lblDeviceName.Text, lblDeviceNameR.Text);
            tables.Rows.Add(lblDeviceSN.Text, lblDeviceSNR.Text);
            tables.Rows.Add(lblWeizhi.Text, lblWeizhiR.Text);
            tables.Rows.Add(lblNote.Text, lblNoteR.Text);
            tables.Rows.Add(lblCompany.Text, lblCompanyR.Text);
            tables.Rows.Add(lblTemp1.Text, lblTemp1R.Text);
            tables.Rows.Add(lblTemp2.Text, lblTemp2R.Text);
            tables.Rows.Add(lblTemp3.Text, lblTemp3R.Text);
            tables.Rows.Add(lblTemp4.Text, lblTemp4R.Text);
            tables.Rows.Add(lblTemp5.Text, lblTemp5R.Text);
            tables.Rows.Add(lblTemp6.Text, lblTemp6R.Text);
            tables.Rows.Add(lblTemp7.Text, lblTemp7R.Text);
            tables.Rows.Add(lblTemp8.Text, lblTemp8R.Text);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, tables, ATCExcelPara.DeviceInfoStartRowIndex, ATCExcelPara.DeviceInfoStartColIndex);

            //基准表信息
            tables = new DataTable();
            for (int i = 0; i < ATCExcelPara.ReferenceInfoColCount; i++)
            {
                tables.Columns.Add(new DataColumn());
            }
            // Six reference-meter rows, written at the reference block's start cell.
            tables.Rows.Add(lblReferName.Text, lblReferNameR.Text);
            tables.Rows.Add(lblReferRange.Text, lblReferRangeR.Text);
            tables.Rows.Add(lblReferSN.Text, lblReferSNR.Text);
            tables.Rows.Add(lblReferTemp1.Text, lblReferTemp1R.Text);
            tables.Rows.Add(lblReferTemp2.Text, lblReferTemp2R.Text);
            tables.Rows.Add(lblReferTemp3.Text, lblReferTemp3R.Text);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, tables, ATCExcelPara.ReferenceInfoStartRowIndex, ATCExcelPara.ReferenceInfoStartColIndex);

            //测试环境信息
            tables = new DataTable();
            for (int i = 0; i < ATCExcelPara.EnvironmentInfoColCount; i++)
            {
                tables.Columns.Add(new DataColumn());
            }
            // Four environment rows: temperature, humidity, operator and execution date.
            tables.Rows.Add(lblTempterature.Text, lblTempteratureR.Text);
            tables.Rows.Add(lblhumididy.Text, lblhumididyR.Text);
            tables.Rows.Add(lblOperator.Text, lblOperatorR.Text);
            tables.Rows.Add(lblExcuteDate.Text, lblExcuteDateR.Text);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, tables, ATCExcelPara.EnvironmentInfoStartRowIndex, ATCExcelPara.EnvironmentInfoStartColIndex);
            return workbook;
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        private void ExportAllTask(bool IsExportAsPDF)
        {
            // The finally block restores the cursor, panels and status text on every exit. This
            // includes a cancelled dialog, the early return after a failed Office check, and
            // exceptions, which are not caught here and reach the caller.
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                string fileName = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(fileName))
                {
                    folderBrowserDialog.SelectedPath = fileName;
                }
                // Controls are disabled only after a folder is chosen, so cancelling leaves the UI
                // unchanged apart from the finally block's reset.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    tabPanelTask.Enabled = false;
                    tvTasks.Enabled = false;
                    tabPanelTask.Enabled = false;
                    toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");
                    string path = folderBrowserDialog.SelectedPath;
                    ThreadTransferType type = new ThreadTransferType();
                    type.DescribtionPath = path;
                    type.IsPDF = IsExportAsPDF;

                    // The Office check runs after the folder is chosen and before any file is
                    // written. Returning here goes through the finally block.
                    if (IsExportAsPDF)
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true)) return;
                    }

                    // Walks the whole tree and writes one file per leaf task into the chosen
                    // folder, then opens that folder in the shell.
                    TraverseTreeViewNodes(tvTasks.Nodes, path, IsExportAsPDF);
                    Process.Start(path);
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
        /// 递归
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="path"></param>
        private void TraverseTreeViewNodes(TreeNodeCollection nodes, string path, bool isExportAsPDF)
        {
            // Depth-first walk: nodes with children are only descended into, and only leaf nodes
            // are exported.
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    TraverseTreeViewNodes(node.Nodes, path, isExportAsPDF);
                }
                else
                {
                    // Each leaf is loaded into the form's labels and list view, because both
                    // writers read from those controls rather than from the result object. After
                    // the walk, the controls show the last leaf that was loaded.
                    InitializeHeader();
                    RefreshTaskData(node);
                    // A leaf whose load threw is skipped without a file. A leaf that is not at
                    // level 1 is not reloaded by RefreshTaskData and does not set the flag, so its
                    // file is written from whatever the controls already hold.
                    if (taskLoadFailed)
                    {
                        continue;
                    }
                    string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    string tempFileName = string.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", Application.StartupPath, culture, instrument.GetType().Name);
                    NPOI.SS.UserModel.IWorkbook workbook = null;
                    workbook = ExportInfoWorkbook(tempFileName, workbook, lstTaskData);
                    workbook = ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    ADOExcelCreater.FormulaEvaluator(workbook);
                    // The file name is the serial-number label text followed by the time as
                    // HHmmssfff. For example, A123 exported at 14:05:09.123 gives
                    // A123140509123.xls, or .pdf when exporting to PDF.
                    ADOExcelCreater.WriteToExcelOrPDF(workbook, path + "\\" + lblDeviceSNR.Text + DateTime.Now.ToString("HHmmssfff") + (isExportAsPDF ? ".pdf" : ".xls"));
                }
            }
        }

        /// <summary>
        /// excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportAllTask(false);
        }

        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Office components are checked before the folder dialog opens, so a missing component
            // stops the export before any prompt. ExportAllTask checks again after the folder is
            // chosen.
            if (!OfficeHelper.CheckOfficeComponents(true, true)) return;
            ExportAllTask(true);
        }

        /// <summary>
        /// 处理文件名重复问题
        /// </summary>
        /// <param name="path"></param>
        /// <param name="newFileName"></param>
        /// <returns></returns>
        private static string ChangeConflictFileName(string newFileName, string path)
        {
            // Finds a free name by checking <path>\<name>.xls and recursing until no such file
            // exists. For example, if Report exists, Report (1) is tried; if that also exists, the
            // 1 is parsed and Report (2) is tried. Only the first "(" and the first ")" in the
            // name are considered.
            string resutltStr = string.Empty;
            string filePath = string.Format("{0}\\{1}.xls", path, newFileName);
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                int start = newFileName.IndexOf("(");
                int end = newFileName.IndexOf(")");
                int number = -1;

                // If the parentheses do not hold a number, " (1)" is appended instead. For
                // example, A(b) becomes A(b) (1); if that exists too, the first pair is still (b),
                // so it becomes A(b) (1) (1).
                if (start != -1 && end != -1 && end > start
                    && int.TryParse(newFileName.Substring(start + 1, end - start - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, start + 1), number + 1, newFileName.Substring(end));
                    resutltStr = ChangeConflictFileName(newFileName, path);
                }
                else
                {
                    resutltStr = string.Format("{0} (1)", newFileName);
                    resutltStr = ChangeConflictFileName(resutltStr, path);
                }
            }
            else
            {
                resutltStr = newFileName;
            }
            return resutltStr;
        }

        #endregion

        /// <summary>
        /// 处理带有非法字符的文件名路径
        /// </summary>
        /// <param name="fileName">文件路径名</param>
        /// <param name="replaceChar">替换字符</param>
        /// <returns>返回的合法路径名</returns>
        public static string ReplaceInvalidFileChars(string fileName, string replaceChar)
        {
            // The characters that are invalid in file names and in paths are combined, escaped and
            // placed in a single character class. Each match is replaced by replaceChar; on
            // Windows, a/b:c with "_" gives a_b_c.
            string invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            Regex r = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
            return r.Replace(fileName, replaceChar);
        }


        /// <summary>
        /// 卸下任务
        /// </summary>
        private void UnLoadTask()
        {
            // Value labels are reset to the placeholder "-----". For Temp5 to Temp8 the caption
            // labels are reset too. Only the list rows are cleared, and the list's columns are
            // kept.
            lblDeviceTypeR.Text = lblDeviceSNR.Text = lblNoteR.Text = lblTemp1R.Text = lblTemp3R.Text = "-----";
            lblTemp5R.Text = lblTemp5.Text = lblTemp6R.Text = lblTemp6.Text = lblTemp7R.Text = lblTemp7.Text = lblTemp8R.Text = lblTemp8.Text = "-----";
            lstTaskData.Items.Clear();
        }

        /// <summary>
        /// 任务节点切换时，刷新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvTasks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Export and delete are enabled for any selected node before loading starts. They stay
            // enabled if the node is not a task or if loading fails.
            InitializeHeader();
            btnTaskExport.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            btnTaskDelete.Enabled = true;
            btnTaskExport.Enabled = true;
            // The task panel is disabled only while RefreshTaskData runs. Loading catches its own
            // exceptions, so the panel and cursor are restored afterwards.
            tabPanelTask.Enabled = false;
            RefreshTaskData(e.Node);
            tabPanelTask.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 任务节点切换时，当第二层节点时刷新数据
        /// </summary>
        /// <param name="node"></param>
        private void RefreshTaskData(TreeNode node)
        {
            // Results are loaded only when refresh is set and the node is at level 1 with a Tag,
            // which is used as the key for GetResult. If instrument is not an iATC, deviceInst is
            // null and the call throws inside the try, so it is logged and counted as a failure.
            var deviceInst = instrument as iATC;
            // The flag is reset on every call, so a failure from a previous node does not cause
            // later batch exports to be skipped.
            taskLoadFailed = false;
            if (refresh != null)
            {
                if (node.Level == 1)
                {
                    if (node.Tag != null)
                    {
                        try
                        {
                            DIResult result = null;
                            var response = deviceInst.DeviceInstance.GetResult(node.Tag.ToString());
                            // A response that is not correct, a null result or a missing
                            // DUTInstrument leaves the labels and list view as this method found
                            // them. None of these cases is counted as a failure.
                            if (response.IsCorrect)
                            {
                                result = response.Result;
                            }
                            if (result != null && result.DUTInstrument != null)
                            {
                                // The header labels are filled and the list view is cleared before
                                // any rows are added.
                                GiveFixedValueHeader1(result);
                                ClearResultData(lstTaskData);
                                if ((result.ResultData.ContactResultPointLists != null && result.ResultData.ContactResultPointLists.Count > 0)
                                    || (result.ResultData.ProcessResultPointLists != null && result.ResultData.ProcessResultPointLists.Count > 0))
                                {
                                    // Six centered, unnamed 120-pixel columns are added only when
                                    // there is contact or process point data to show.
                                    lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                    lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                    lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                    lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                    lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                    lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                }
                                if (result.ResultData.ContactResultPointLists != null && result.ResultData.ContactResultPointLists.Count > 0)
                                {
                                    // Contact rows are filled before process rows, so they come
                                    // first in the list and are grouped first by the export.
                                    FilledContactResultData(lstTaskData, result);
                                }
                                if (result.ResultData.ProcessResultPointLists != null && result.ResultData.ProcessResultPointLists.Count > 0)
                                {
                                    FilledProcessResultData(lstTaskData, result);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only exceptions set the flag. Batch export reads it to skip the
                            // task; the single-task export does not check it.
                            taskLoadFailed = true;
                            LogWrapper.Exception(ex);
                        }
                    }
                }
            }
        }
    }
}
