/*
 * Turns the task results shown on this form into an Excel or PDF report, either for the selected
 * task or for every task in the task tree. Loading a task fills the header labels and lstTaskData.
 * The export methods then read those same controls back, so the form's controls are the only
 * channel between loading and exporting. Each export starts from the culture- and
 * instrument-specific Common.xls template. The info sheet is written first and the result sheets
 * second, each call returning the workbook for the next. Formulas are then evaluated and the
 * workbook is written to disk. The taskLoadFailed flag lets bulk export skip tasks whose loading
 * threw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Base;
using torlaRia.Main.Resource;
using System.IO;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using System.Data;
using Aspose.Cells.Rendering;
using torlaRia.Excel;
using Selbera.Log;
using System.Management;
using System.Diagnostics;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class rtcInstrument : Form
    {
        /// <summary>
        /// 最近一次加载任务数据是否出错
        /// </summary>
        private bool taskLoadFailed;

        /// <summary>
        /// Exports the task currently loaded into the form to one file chosen by the user. The task
        /// tree and panel stay disabled for the whole export, so the shown data cannot be swapped
        /// for another task partway through.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            tvTasks.Enabled = false;
            tabPanelTask.Enabled = false;

            SaveFileDialog sfd = new SaveFileDialog();

            // The last folder used for an export is stored in the profile. It is applied only if
            // it still exists, so a removed folder falls back to the dialog's own default.
            string defultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(defultDirectory))
            {
                sfd.InitialDirectory = defultDirectory;
            }
            // The extension picked here later decides the output format: ".pdf" produces a PDF,
            // and anything else is passed through to the writer unchanged.
            sfd.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            // The instrument serial number is the profile key for a user-chosen gauge name. When
            // no name is stored, the serial itself is used as the file name prefix.
            string gaugeName = iProfile.GetValue("GaugeName", instrument.SerialNumber, GlobalParameters.ProfileFilePath);
            if (string.IsNullOrEmpty(gaugeName))
            {
                gaugeName = instrument.SerialNumber;
            }
            // The suggested name is the prefix, an underscore and a timestamp in yyyyMMddhhmmss
            // form. The user may still edit it in the dialog.
            sfd.FileName = string.Format("{0}_{1}", gaugeName, DateTime.Now.ToString("yyyyMMddhhmmss"));
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string filePath = sfd.FileName;
                // The chosen folder is saved before the export runs, so it is remembered even if
                // the export then fails.
                iProfile.SetValue("Globalization", "DefaultDirectory", Path.GetDirectoryName(sfd.FileName), GlobalParameters.ProfileFilePath);
                try
                {
                    // PDF output needs Office components that are checked here. Excel output skips
                    // the check.
                    if (Path.GetExtension(filePath).Equals(".pdf"))
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            // This early return bypasses the re-enabling at the end of the method,
                            // so the controls are re-enabled here as well.
                            tvTasks.Enabled = true;
                            tabPanelTask.Enabled = true;
                            return;
                        }
                    }
                    
                    string cultureCode = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    // The path has the form StartupPath\culture\Templates\instrument type
                    // name\Common.xls. A missing culture setting or a missing template for that
                    // instrument type makes the export fail into the catch below.
                    string tempFileName = String.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", Application.StartupPath, cultureCode, instrument.GetType().Name);

                    // The workbook starts out null. Each helper returns the workbook it wrote
                    // into, and that workbook must be passed to the next call, so the info sheet
                    // and the data sheets end up in one file.
                    IWorkbook workbook = null;
                    workbook = ExportInfoWorkbook(tempFileName, workbook, lstTaskData);
                    workbook = ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    // Formulas in the template are evaluated only after all cell values are in
                    // place, so computed cells reflect the exported data.
                    ADOExcelCreater.FormulaEvaluator(workbook);

                    ADOExcelCreater.WriteToExcelOrPDF(workbook, filePath);

                    // Opens the written file with whatever program the system associates with its
                    // extension.
                    System.Diagnostics.Process.Start(filePath);
                }
                catch (Exception ex)
                {
                    // Any failure while building, writing or opening the file is logged, and the
                    // user sees a generic warning. The controls are then re-enabled below.
                    LogWrapper.Exception(ex);
                    MessageBox.Show(iResource.GetString("ExportFailed"), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            tvTasks.Enabled = true;
            tabPanelTask.Enabled = true;
        }

        /// <summary>
        /// Copies the rows of lstTaskData into the process-result and contact-result sheets, then
        /// leaves only one summary sheet visible. Two groupings drive the placement. Rows grouped
        /// by their ListViewGroup tag carry cycle and total data. Rows grouped by their own Tag
        /// carry the section headers. The key text of each group chooses the sheet, the start row
        /// and the start column.
        /// </summary>
        public IWorkbook ExportDataWorkbook(string tempFileName, IWorkbook workbook, ListView lstTaskData)
        {
            bool processHasData = false;
            bool contactHasData = false;
            // The items are copied into a List so that FindAll and GroupBy can be used.
            List<ListViewItem> groupItems = new List<ListViewItem>();
            foreach (ListViewItem item in lstTaskData.Items)
            {
                groupItems.Add(item);
            }
            // Grouped rows whose group has no tag are dropped here and never exported.
            List<ListViewItem> tempList = groupItems.FindAll(a => a.Group != null).ToList();
            List<ListViewItem> tempList2 = tempList.FindAll(a => a.Group.Tag != null);//处理分组出来的数据
            var itemsgroup = tempList2.GroupBy(t => t.Group.Tag);
            // A row can appear in both groupings if it has an item tag and sits in a tagged group.
            // In that case it is considered once in each loop below.
            List<ListViewItem> tempList3 = groupItems.FindAll(t => t.Tag != null);//其他数据
            var itemslist = tempList3.GroupBy(t => t.Tag);

            // First pass: header rows keyed by item tag. They are written one row above the first
            // data row, so headers sit directly over their cycle data.
            foreach (var item3 in itemslist)
            {
                // ProcessHeader0 and ProcessHeader1 share the same row. Header 1 is placed five
                // columns to the right of header 0, matching the +5 offset used for ProcessDTCycle
                // data below.
                if (item3.Key.ToString().Contains("ProcessHeader0"))
                {
                    processHasData = true;             

                    DataTable processFixedHeader = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        processFixedHeader.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in item3)
                    {
                        List<string> temp = new List<string>();
                        // Empty subitem texts are dropped rather than kept as blank cells, so the
                        // later values move left. For example, "A", "" and "B" become a two-cell
                        // row "A", "B". More non-empty texts than the table has columns makes
                        // Rows.Add throw, which aborts the export.
                        for (int i = 0; i < item.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                            {
                                temp.Add(item.SubItems[i].Text);
                            }
                        }
                        processFixedHeader.Rows.Add(temp.ToArray());
                    }
                    // The column is looked up under key "1" in dicCycleInt, so the header lines up
                    // with the first cycle's column block.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, processFixedHeader, ATCExcelPara.ProcessResultSheetCyRowIndex - 1, ATCExcelPara.dicCycleInt["1"]);

                }
                if (item3.Key.ToString().Contains("ProcessHeader1"))
                {
                    processHasData = true;
                    DataTable processFixedHeader = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        processFixedHeader.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in item3)
                    {
                        List<string> temp = new List<string>();
                        for (int i = 0; i < item.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                            {
                                temp.Add(item.SubItems[i].Text);
                            }
                        }
                        processFixedHeader.Rows.Add(temp.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, processFixedHeader, ATCExcelPara.ProcessResultSheetCyRowIndex - 1, ATCExcelPara.dicCycleInt["1"]+5);

                }
                // Contact headers go one row above the contact data start row. They use the same
                // column as the contact data written in the second loop.
                if (item3.Key.ToString().Contains("ContactHeader"))
                {
                    contactHasData = true;
                    DataTable processFixedHeader = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        processFixedHeader.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in item3)
                    {
                        List<string> temp = new List<string>();
                        for (int i = 0; i < item.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                            {
                                temp.Add(item.SubItems[i].Text);
                            }
                        }
                        processFixedHeader.Rows.Add(temp.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, processFixedHeader, ATCExcelPara.ContactTotalResultSheetCyRowIndex - 1, ATCExcelPara.ContactResultDataColIndex);

                }
            }

            // Second pass: data rows keyed by group tag. The text after the "ProcessCycle" or
            // "ProcessDTCycle" prefix is the cycle key in dicCycleInt. For example,
            // "ProcessCycle3" yields key "3", and "ProcessDTCycle3" yields the same key plus five
            // columns. A cycle key missing from dicCycleInt stops the export with an exception.
            foreach (var group in itemsgroup)
            {
                if (group.Key.ToString().Contains("ProcessCycle"))
                {
                    processHasData = true;
                    string cyNumber = group.Key.ToString().Replace("ProcessCycle", "");
                    DataTable ProcessPointTable = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        ProcessPointTable.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in group)
                    {
                        List<string> temp = new List<string>();
                        for (int i = 0; i < item.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                            {
                                temp.Add(item.SubItems[i].Text);
                            }
                        }
                        ProcessPointTable.Rows.Add(temp.ToArray());
                    }
                    // Cycle data starts at the data start row itself, one row below the headers
                    // written above.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, ProcessPointTable, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.dicCycleInt[cyNumber]);
                }

                if (group.Key.ToString().Contains("ProcessDTCycle"))
                {
                    processHasData = true;
                    string cyNumber = group.Key.ToString().Replace("ProcessDTCycle", "");
                    DataTable ProcessPointTable = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        ProcessPointTable.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in group)
                    {
                        List<string> temp = new List<string>();
                        for (int i = 0; i < item.SubItems.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                            {
                                temp.Add(item.SubItems[i].Text);
                            }
                        }
                        ProcessPointTable.Rows.Add(temp.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, ProcessPointTable, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.dicCycleInt[cyNumber]+5);
                }

                // Only rows whose own tag contains "ProcessTotalData" are kept, so other rows of
                // the same group are skipped. Totals do not set processHasData, so totals alone do
                // not count as process data when the visible sheet is chosen.
                if (group.Key.ToString().Contains("ProcessTotal"))
                {
                    DataTable processTotalTable = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        processTotalTable.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in group)
                    {
                        if (item.Tag == null || !item.Tag.ToString().Contains("ProcessTotalData"))
                        {
                            
                        }
                        else
                        {
                            List<string> temp = new List<string>();
                            for (int i = 0; i < item.SubItems.Count; i++)
                            {
                                if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                                {
                                    temp.Add(item.SubItems[i].Text);
                                }
                            }
                            processTotalTable.Rows.Add(temp.ToArray());
                        }
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, processTotalTable, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.ProcessResultTotalDataColIndex);
                }

                // "Contact" also matches keys containing "ContactTotal", so such a group passes
                // through this block and the next one. In this block it sets contactHasData and
                // keeps only rows tagged "ContactData".
                if (group.Key.ToString().Contains("Contact"))
                {
                    contactHasData = true;
                    DataTable contactPointTable = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        contactPointTable.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in group)
                    {
                        if (item.Tag == null || !item.Tag.ToString().Contains("ContactData"))
                        {

                        }
                        else
                        {
                            List<string> temp = new List<string>();
                            for (int i = 0; i < item.SubItems.Count; i++)
                            {
                                if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                                {
                                    temp.Add(item.SubItems[i].Text);
                                }
                            }
                            contactPointTable.Rows.Add(temp.ToArray());
                        }
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, contactPointTable, ATCExcelPara.ContactTotalResultSheetCyRowIndex, ATCExcelPara.ContactResultDataColIndex);
                }

                // Contact totals are written at ContactResultSheetCyRowIndex and
                // ContactTotalResultDataColIndex, and only rows tagged "ContactTotalData" are
                // kept.
                if (group.Key.ToString().Contains("ContactTotal"))
                {
                    DataTable contactTotalTable = new DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultTotalDataColCount; i++)
                    {
                        contactTotalTable.Columns.Add(new DataColumn());
                    }
                    foreach (ListViewItem item in group)
                    {
                        if (item.Tag == null || !item.Tag.ToString().Contains("ContactTotalData"))
                        {

                        }
                        else
                        {
                            List<string> temp = new List<string>();
                            for (int i = 0; i < item.SubItems.Count; i++)
                            {
                                if (!string.IsNullOrEmpty(item.SubItems[i].Text))
                                {
                                    temp.Add(item.SubItems[i].Text);
                                }
                            }
                            contactTotalTable.Rows.Add(temp.ToArray());
                        }
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, contactTotalTable, ATCExcelPara.ContactResultSheetCyRowIndex, ATCExcelPara.ContactTotalResultDataColIndex);
                }
            }
            // Every template sheet is hidden first. Exactly one sheet is then made visible and
            // active according to which kinds of data were found.
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                workbook.SetSheetHidden(i, SheetState.Hidden);
            }
            // If neither kind of data exists, the info sheet is shown.
            if (processHasData & contactHasData)
            {
                // If the chosen sheet name is not in the template, GetSheetIndex gives a negative
                // index. No sheet is then unhidden.
                int sheetIndex = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeBoth);
                if (sheetIndex>=0)
                {
                    workbook.SetSheetHidden(sheetIndex, SheetState.Visible);
                    workbook.SetActiveSheet(sheetIndex);
                }
            }
            else if (!processHasData & contactHasData)
            {
                int sheetIndex = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyContactResult);
                if (sheetIndex>=0)
                {
                    workbook.SetSheetHidden(sheetIndex, SheetState.Visible);
                    workbook.SetActiveSheet(sheetIndex);
                }
            }
            else if (processHasData && !contactHasData)
            {
                int sheetIndex = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyProcessResult);
                if (sheetIndex>=0)
                {
                    workbook.SetSheetHidden(sheetIndex, SheetState.Visible);
                    workbook.SetActiveSheet(sheetIndex);
                }
            }
            else
            {
                int sheetIndex = workbook.GetSheetIndex(ATCExcelPara.SheetNameInfo);
                if (sheetIndex>=0)
                {
                    workbook.SetSheetHidden(sheetIndex, SheetState.Visible);
                    workbook.SetActiveSheet(sheetIndex);
                }
            }
            return workbook;
        }

        /// <summary>
        /// Fills the info sheet with three label/value blocks taken from the form's labels: device,
        /// reference and environment. Each block is a two-value-per-row table placed at its own
        /// configured start cell. The values are whatever the labels show at call time, so the task
        /// must already be loaded into them.
        /// </summary>
        public IWorkbook ExportInfoWorkbook(string tempFileName, IWorkbook workbook, ListView lstTaskData)
        {
            DataTable deviceDataTable = new DataTable();
            for (int i = 0; i < ATCExcelPara.DeviceInfoColCount; i++)
            {
                deviceDataTable.Columns.Add(new DataColumn());
            }
            // Each row holds a caption label and its value label, the R-suffixed one. The
            // configured column count must be at least two, or Rows.Add throws.
            deviceDataTable.Rows.Add(lblDeviceType.Text, lblDeviceTypeR.Text);
            deviceDataTable.Rows.Add(lblDeviceName.Text, lblDeviceNameR.Text);
            deviceDataTable.Rows.Add(lblDeviceSN.Text, lblDeviceSNR.Text);
            deviceDataTable.Rows.Add(lblWeizhi.Text, lblWeizhiR.Text);
            deviceDataTable.Rows.Add(lblNote.Text, lblNoteR.Text);
            deviceDataTable.Rows.Add(lblCompany.Text, lblCompanyR.Text);
            deviceDataTable.Rows.Add(lblTemp1.Text, lblTemp1R.Text);
            deviceDataTable.Rows.Add(lblTemp2.Text, lblTemp2R.Text);
            deviceDataTable.Rows.Add(lblTemp3.Text, lblTemp3R.Text);
            deviceDataTable.Rows.Add(lblTemp4.Text, lblTemp4R.Text);
            deviceDataTable.Rows.Add(lblTemp5.Text, lblTemp5R.Text);
            deviceDataTable.Rows.Add(lblTemp6.Text, lblTemp6R.Text);
            deviceDataTable.Rows.Add(lblTemp7.Text, lblTemp7R.Text);
            deviceDataTable.Rows.Add(lblTemp8.Text, lblTemp8R.Text);
            // Passing in the workbook from the previous call, which is null on the first call,
            // keeps all blocks in one workbook.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, deviceDataTable, ATCExcelPara.DeviceInfoStartRowIndex, ATCExcelPara.DeviceInfoStartColIndex);

            DataTable referDataTable = new DataTable();
            for (int i = 0; i < ATCExcelPara.ReferenceInfoColCount; i++)
            {
                referDataTable.Columns.Add(new DataColumn());
            }
            referDataTable.Rows.Add(lblReferName.Text, lblReferNameR.Text);
            referDataTable.Rows.Add(lblReferRange.Text, lblReferRangeR.Text);
            referDataTable.Rows.Add(lblReferSN.Text, lblReferSNR.Text);
            referDataTable.Rows.Add(lblReferTemp1.Text, lblReferTemp1R.Text);
            referDataTable.Rows.Add(lblReferTemp2.Text, lblReferTemp2R.Text);
            referDataTable.Rows.Add(lblReferTemp3.Text, lblReferTemp3R.Text);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, referDataTable, ATCExcelPara.ReferenceInfoStartRowIndex, ATCExcelPara.ReferenceInfoStartColIndex);

            DataTable environmentDataTable = new DataTable();
            for (int i = 0; i < ATCExcelPara.EnvironmentInfoColCount; i++)
            {
                environmentDataTable.Columns.Add(new DataColumn());
            }
            environmentDataTable.Rows.Add(lblTempterature.Text, lblTempteratureR.Text);
            environmentDataTable.Rows.Add(lblhumididy.Text, lblhumididyR.Text);
            environmentDataTable.Rows.Add(lblOperator.Text, lblOperatorR.Text);
            environmentDataTable.Rows.Add(lblExcuteDate.Text, lblExcuteDateR.Text);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, environmentDataTable, ATCExcelPara.EnvironmentInfoStartRowIndex, ATCExcelPara.EnvironmentInfoStartColIndex);
            return workbook;
        }

        /// <summary>
        /// Exports every leaf task in the tree into a folder chosen by the user, one file per task,
        /// as PDF or Excel according to the flag. There is no catch here. An exception propagates
        /// to the caller, after the finally block has restored the cursor, controls and status
        /// text.
        /// </summary>
        private void ExportAllTask(bool IsExportAsPDF)
        {
            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();

                string defultDirectory = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(defultDirectory))
                {
                    fbd.SelectedPath = defultDirectory;
                }
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // The UI is locked only after the folder is chosen, so cancelling the dialog
                    // changes nothing visible.
                    Cursor = Cursors.WaitCursor;
                    tabPanelTask.Enabled = false;
                    tvTasks.Enabled = false;
                    tabPanelTask.Enabled = false;
                    toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");
                    string path = fbd.SelectedPath;
                    ThreadTransferType transferType = new ThreadTransferType();
                    transferType.DescribtionPath = path;
                    transferType.IsPDF = IsExportAsPDF;
                    // Returning here still runs the finally block, so the controls are re-enabled.
                    if (IsExportAsPDF)
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                            return;
                    }
                    // The export runs synchronously on the UI thread. The wait cursor and the
                    // disabled controls are the only feedback until it finishes.
                    TraverseTreeViewNodes(tvTasks.Nodes, path, IsExportAsPDF);


                    // Opens the target folder once all tasks are written.
                    Process.Start(path);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
                tabPanelTask.Enabled = true;
                tvTasks.Enabled = true;
                tabPanelTask.Enabled = true;
                toolStripStatusLabel1.Text = iResource.GetString("Ready");
            }
        }

        /// <summary>
        /// Depth-first walk of the tree that exports each leaf node. Every leaf is first loaded
        /// into the form through RefreshTaskData, then exported from the form's controls. The
        /// loading must stay before the export, because the export reads only what is currently
        /// displayed.
        /// </summary>
        private void TraverseTreeViewNodes(TreeNodeCollection nodes, string path, bool isExportAsPDF)
        {
            foreach (TreeNode subNode in nodes)
            {
                // Only leaves are exported. A node with children is never loaded itself.
                if (subNode.Nodes.Count > 0)
                {
                    TraverseTreeViewNodes(subNode.Nodes, path, isExportAsPDF);
                }
                else
                {
                    // Resets the header display before each task, so values from the previous task
                    // do not carry into this one.
                    InitializeHeader();
                    RefreshTaskData(subNode);
                    // Only a thrown exception sets this flag. A leaf that is not a level-1 task
                    // node with a tag, or whose result request is not correct, leaves the flag
                    // false. That leaf is still exported with whatever the form holds at that
                    // point.
                    if (taskLoadFailed)
                    {
                        continue;
                    }
                    string cultureCode = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    string tempFileName = String.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", Application.StartupPath, cultureCode, instrument.GetType().Name);

                    IWorkbook workbook = null;
                    workbook = ExportInfoWorkbook(tempFileName, workbook, lstTaskData);
                    workbook = ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    ADOExcelCreater.FormulaEvaluator(workbook);

                    // The file name is the serial-number label plus the time of day to the
                    // millisecond, with no separator. For example, serial "A1" at 14:03:07.250
                    // gives "A1140307250.xls". Tasks are told apart only by that time.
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
            // Office components are checked before the folder dialog opens. ExportAllTask checks
            // them again after a folder is picked.
            if (!OfficeHelper.CheckOfficeComponents(true, true))
                return;
            ExportAllTask(true);

        }

        /// <summary>
        /// Returns a name, without extension, for which no .xls file exists in path. It tries again
        /// recursively until a free name is found. A taken name with a numeric "(n)" gets n+1, for
        /// example "Report (1)" becomes "Report (2)". A name without one gets " (1)" appended.
        /// </summary>
        private static string ChangeConflictFileName(string newFileName, string path)
        {
            string changedName = string.Empty;
            string filePath = string.Format("{0}\\{1}.xls", path, newFileName);
            System.IO.FileInfo finfo = new System.IO.FileInfo(filePath);
            if (finfo.Exists)
            {
                // Only the first "(" and the first ")" are used. For "Report (abc)", the text
                // between them is not a number, so " (1)" is appended instead of incremented.
                int start = newFileName.IndexOf("(");
                int end = newFileName.IndexOf(")");
                int number = -1;
                // NumberStyles.Any also accepts signs, spaces, separators and the like inside the
                // parentheses. Parsing uses the invariant culture.
                if (start != -1 &&
                    end != -1 &&
                    end > start &&
                    Int32.TryParse(newFileName.Substring(start+1, end - start-1), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    // Rebuilds the name as the text up to and including "(", the next number, and
                    // the text from ")" on.
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, start + 1), number + 1, newFileName.Substring(end));
                    changedName = ChangeConflictFileName(newFileName, path);
                }
                else
                {
                    changedName = string.Format("{0} (1)", newFileName);
                    changedName = ChangeConflictFileName(changedName, path);
                }
            }
            else
            {
                changedName = newFileName;
            }
            return changedName;
        }

        /// <summary>
        /// Replaces every character that is invalid in Windows file names or paths with
        /// replaceChar. For example, "a:b?c" with "_" becomes "a_b_c".
        /// </summary>
        public static string ReplaceInvalidFileChars(String fileName, string replaceChar)
        {
            // Both character sets are joined. Duplicates are harmless inside a regex character
            // class.
            string invalidChars = new String(Path.GetInvalidFileNameChars()) + new String(Path.GetInvalidPathChars());
            // Escaping keeps characters such as "\" and "|" literal inside the brackets.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(invalidChars)));
            return regex.Replace(fileName, replaceChar);
        }

        /// <summary>
        /// Blanks part of the task display. Some value labels are set to "-----", and the captions
        /// and values of temp labels 5 to 8 as well. The list rows are removed, while its columns
        /// stay as they are.
        /// </summary>
        private void UnLoadTask()
        {
            lblDeviceTypeR.Text = lblDeviceSNR.Text = lblNoteR.Text = lblTemp1R.Text = lblTemp3R.Text = "-----";
            lblTemp5R.Text = lblTemp5.Text = lblTemp6R.Text = lblTemp6.Text = lblTemp7R.Text = lblTemp7.Text = lblTemp8R.Text = lblTemp8.Text = "-----";
            lstTaskData.Items.Clear();
        }

        /// <summary>
        /// Loads the task of the newly selected tree node into the form, so the export button then
        /// works on that task. Export and delete are enabled whether or not the node holds a
        /// loadable task.
        /// </summary>
        private void tvTasks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            InitializeHeader();
            btnTaskExport.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            btnTaskDelete.Enabled = true;
            btnTaskExport.Enabled = true;
            tabPanelTask.Enabled = false;
            // Loading runs synchronously, and the task panel stays disabled meanwhile. Any load
            // exception is caught inside RefreshTaskData, so the panel and cursor are always
            // restored.
            RefreshTaskData(e.Node);
            tabPanelTask.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fetches the stored result of a task from the device and shows it in the form. Only
        /// level-1 nodes with a non-null tag are loaded, and the tag text is the id passed to
        /// GetResult. For other nodes, or when refresh is null, the form is left as it was.
        /// </summary>
        private void RefreshTaskData(TreeNode node)
        {
            iRTC dr = instrument as iRTC;
            // The flag is cleared on every call, so it reflects only this load. Bulk export checks
            // it right after calling this method.
            taskLoadFailed = false;
            if (refresh != null)
            {
                if (node.Level == 1 && node.Tag != null)
                {
                    try
                    {
                        DIResult result = null;
                        // If instrument is not an iRTC, or its device is not an ATCUBase, this
                        // throws inside the try. The load then counts as failed.
                        iResponse<DIResult> response = ((ATCUBase)dr.DeviceInstance).GetResult(node.Tag.ToString());
                        // A response that is not correct leaves result null. Nothing is displayed,
                        // and the load does not count as failed.
                        if (response.IsCorrect)
                        {
                            result = response.Result;
                        }
                        if (result != null && result.DUTInstrument != null)
                        {
                            // Header labels are set and the list cleared before ResultData is
                            // touched. If ResultData is null, the exception that follows leaves
                            // those changes in place.
                            GiveFixedValueHeader1(result);
                            ClearResultData(lstTaskData);
                            // Six centred 120-pixel columns are added only when at least one point
                            // list has entries. A result without points shows no data columns.
                            if ((result.ResultData.ContactResultPointLists != null &&
                                 result.ResultData.ContactResultPointLists.Count > 0) ||
                                (result.ResultData.ProcessResultPointLists != null &&
                                 result.ResultData.ProcessResultPointLists.Count > 0))
                            {
                                lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                                lstTaskData.Columns.Add("", 120, HorizontalAlignment.Center);
                            }

                            // Contact rows are filled before process rows, which sets their order
                            // in the list. The export places rows by their tags and groups, not by
                            // this order.
                            if (result.ResultData.ContactResultPointLists != null &&
                                result.ResultData.ContactResultPointLists.Count > 0)
                            {
                                FilledContactResultData(lstTaskData, result);
                            }
                            if (result.ResultData.ProcessResultPointLists != null &&
                                result.ResultData.ProcessResultPointLists.Count > 0)
                            {
                                FilledProcessResultData(lstTaskData, result);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Marks the load as failed so bulk export skips this task. The exception
                        // is only logged, and no message is shown.
                        taskLoadFailed = true;
                        LogWrapper.Exception(ex);
                    }
                }
            }

        }
    }
}
