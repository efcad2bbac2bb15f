/*
 * Exports the test results shown on this form's task tab to an .xls or .pdf file built from a
 * template chosen by culture and instrument type, either for the selected task or for every leaf
 * of the task tree. Selecting a task runs InitializeHeader and RefreshTaskData, which fetch the
 * result from the device and fill the header labels and the lstTaskData list. The exporters then
 * read those same controls, not the result object, so a task must be loaded into the form before
 * it can be written. ExportInfoWorkbook writes label pairs to the Info sheet, ExportDataWorkbook
 * places list rows on the result sheets according to their tag strings and picks the one visible
 * sheet, and ADOExcelCreater evaluates formulas and writes the file. Export all repeats
 * load-then-export for each leaf and skips a leaf when its load set taskLoadFailed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using ATCU.Documenting.Serialization.PDL;
using torlaRia.Domain.Instrument;
using torlaRia.Excel;
using torlaRia.Excel.SpecialPacker.UTCE;
using torlaRia.Main.Base;
using torlaRia.Main.Instrument;
using torlaRia.Main.InstrumentValidation.ProcessValidation;
using torlaRia.Main.Login;
using torlaRia.Main.Resource;
using torlaRia.Main.Utility;
using NPOI.SS.UserModel;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Devices.ATCU.ATCUEvents;
using Selbera.Comm.Devices.ATCU.Task;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class UTCInstrument : Form
    {
        /// <summary>
        /// 最近一次加载任务数据是否出错
        /// </summary>
        private bool taskLoadFailed;

        /// <summary>
        /// Exports the task now loaded in the form to one file the user picks. The tree and the
        /// task panel are disabled so the selection, and with it lstTaskData, cannot change
        /// mid-export; both are re-enabled on every path: the early PDF return, success, cancel and
        /// a caught error.
        /// </summary>
        private void btnTaskExport_Click(object sender, EventArgs e)
        {
            tvTasks.Enabled = false;
            tabPanelTask.Enabled = false;
            SaveFileDialog dialog = new SaveFileDialog();
            // The saved default directory is used as the dialog's start folder only if it still
            // exists on disk.
            string directory = iProfile.GetValue("Globalization", "DefaultDirectory",
                GlobalParameters.ProfileFilePath);
            if (System.IO.Directory.Exists(directory))
            {
                dialog.InitialDirectory = directory;
            }
            // The filter has two entries, .xls and .pdf, and the chosen extension decides the
            // output format further down.
            dialog.Filter = "*.xls|*.xls|*.pdf|*.pdf";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The folder of the chosen file is saved back as the default directory before the
                // export is tried, so it is kept even if the export fails.
                string fileName = dialog.FileName;
                //更改默认导出目录
                iProfile.SetValue("Globalization", "DefaultDirectory", System.IO.Path.GetDirectoryName(dialog.FileName),
                    GlobalParameters.ProfileFilePath);
                try
                {
                    #region 导出结果

                    if (System.IO.Path.GetExtension(fileName).Equals(".pdf"))
                    {
                        // PDF output needs the Office components; if the check fails, the controls
                        // are re-enabled and nothing is written.
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            tvTasks.Enabled = true;
                            tabPanelTask.Enabled = true;
                            return;
                        }
                    }
                    string currCult = iProfile.GetValue("Langs",
                                             "Culture", GlobalParameters.ProfileFilePath);
                    // The template path is built from the startup folder, the culture from the
                    // profile and the runtime type name of the instrument, for example
                    // <StartupPath>\en-US\Templates\<TypeName>\Common.xls.
                    string tempFileName = string.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", System.Windows.Forms.Application.StartupPath, currCult, instrument.GetType().Name);
                    // The workbook starts null and is threaded through every helper; each helper
                    // returns the workbook, which replaces the local.
                    IWorkbook workbook = null;
                    //验证任务中输出信息
                    workbook = this.ExportInfoWorkbook(tempFileName, workbook, lstTaskData);

                    #region 加工工序

                    // The data pass runs second because its last step hides every sheet, including
                    // the Info sheet filled just before, and then shows exactly one.
                    workbook = this.ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    // Formulas are evaluated after both passes have written their cells and before
                    // the file is saved.
                    ADOExcelCreater.FormulaEvaluator(workbook);
                    ADOExcelCreater.WriteToExcelOrPDF(workbook, fileName);

                    #endregion

                    #endregion
                    // Opens the written file with its associated application; this is reached only
                    // if nothing above threw.
                    Process.Start(fileName);
                }
                catch (Exception ex)
                {
                    // Any failure while building or writing the workbook ends here: it is logged
                    // and a generic export-failed message is shown, with no partial-file handling.
                    LogWrapper.Exception(ex);
                    MessageBox.Show(iResource.GetString("ExportFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            tvTasks.Enabled = true;
            tabPanelTask.Enabled = true;

        }
        /// <summary>
        /// 导出数据工作簿
        /// </summary>
        /// <param name="tempFileName"></param>
        /// <param name="workbook"></param>
        /// <param name="lstTaskData"></param>
        public IWorkbook ExportDataWorkbook(string tempFileName, IWorkbook workbook, System.Windows.Forms.ListView lstTaskData)
        {
            #region 为判断显示哪个sheet的标记

            // These two flags, set as rows are written, choose at the end which template sheet
            // stays visible.
            bool processHasData = false;//加工有数据
            bool contactHasData = false;//接触有数据
            #endregion
            // The ListView items are copied into a List so that FindAll and LINQ grouping can be
            // used.
            List<System.Windows.Forms.ListViewItem> destItems = new List<System.Windows.Forms.ListViewItem>();
            foreach (System.Windows.Forms.ListViewItem item in lstTaskData.Items)
            {
                destItems.Add(item);
            }
            // Items with no ListViewGroup, or whose group has no Tag, are left out of the body
            // pass below; they can still be exported in the header pass through their own Tag.
            List<System.Windows.Forms.ListViewItem> destResults = destItems.FindAll(
                new Predicate<System.Windows.Forms.ListViewItem>(a => a.Group != null));
            List<System.Windows.Forms.ListViewItem> destResults1 = destResults.FindAll(
                new Predicate<System.Windows.Forms.ListViewItem>(a => a.Group.Tag != null));
            // Body rows are grouped by their ListViewGroup's Tag, for example every item in a
            // group tagged "ProcessCycle3" forms one block.
            var query = destResults1.GroupBy(t => t.Group.Tag);  //对list进行分组
            #region 加工头工序
            //查找所有Tag不为空的项
            var thickQuery = destItems.FindAll(t => t.Tag != null).GroupBy(t => t.Tag);
            // Header pass: items are grouped by their own Tag. Each key is tested with Contains
            // against every branch, so one key may feed more than one branch.
            foreach (var group in thickQuery)
            {
                // ProcessHeader0 rows go one row above the cycle data
                // (ProcessResultSheetCyRowIndex - 1), at the column mapped to cycle "1".
                if (group.Key.ToString().Contains("ProcessHeader0"))
                {
                    processHasData = true;
                    // Each block gets a fresh untyped table whose width is the template's process
                    // column count.
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        List<string> listRow = new List<string>();
                        // Empty subitem texts are skipped, so later values shift left: subitems
                        // "A", "", "C" become the row ["A", "C"]. Rows.Add throws if more
                        // non-empty values remain than the table has columns.
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, dtSingal, ATCExcelPara.ProcessResultSheetCyRowIndex - 1, ATCExcelPara.dicCycleInt["1"]);
                }
                // ProcessHeader1 uses the same header row as ProcessHeader0 but starts five
                // columns further right, which lines it up with the ProcessDTCycle blocks below.
                if (group.Key.ToString().Contains("ProcessHeader1"))
                {
                    processHasData = true;
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        List<string> listRow = new List<string>();
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, dtSingal, ATCExcelPara.ProcessResultSheetCyRowIndex - 1, ATCExcelPara.dicCycleInt["1"] + 5);
                }

                // Contact header rows go to the contact sheet, one row above
                // ContactTotalResultSheetCyRowIndex, at ContactResultDataColIndex.
                if (group.Key.ToString().Contains("ContactHeader"))
                {
                    contactHasData = true;
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        List<string> listRow = new List<string>();
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, dtSingal, ATCExcelPara.ContactTotalResultSheetCyRowIndex - 1, ATCExcelPara.ContactResultDataColIndex);
                }
            }
            #endregion

            #region 加工工序主体与接触工序

            // Body pass: each ListViewGroup tag selects the sheet and column where that block of
            // rows is written.
            foreach (IGrouping<object, System.Windows.Forms.ListViewItem> group in query)
            {
                if (group.Key.ToString().Contains("ProcessCycle"))
                {
                    processHasData = true;
                    // The cycle number is the key with its prefix removed; "ProcessCycle3" gives
                    // "3", which dicCycleInt maps to the block's start column.
                    string curvalue = group.Key.ToString().Replace("ProcessCycle", "");
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        List<string> listRow = new List<string>();
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    // Body rows start at ProcessResultSheetCyRowIndex itself, directly under the
                    // header row written above.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, dtSingal, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.dicCycleInt[curvalue]);
                }
                if (group.Key.ToString().Contains("ProcessDTCycle"))
                {
                    processHasData = true;
                    // "ProcessDTCycle" does not contain "ProcessCycle", so DT groups reach only
                    // this branch. Their column is the cycle's column plus five: if
                    // dicCycleInt["2"] were 12, ProcessCycle2 would start at column 12 and
                    // ProcessDTCycle2 at column 17.
                    string curvalue = group.Key.ToString().Replace("ProcessDTCycle", "");
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        List<string> listRow = new List<string>();
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, dtSingal, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.dicCycleInt[curvalue] + 5);
                }
                // This branch does not set the process flag, so a task that has only totals ends
                // with only the Info sheet shown.
                if (group.Key.ToString().Contains("ProcessTotal"))
                {
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ProcessResultDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        // Within a total group, only items whose own Tag contains
                        // "ProcessTotalData" become rows; other items in that group, and items
                        // with no Tag, are skipped.
                        if (item.Tag == null)
                            continue;
                        if (!item.Tag.ToString().Contains("ProcessTotalData"))
                            continue;
                        List<string> listRow = new List<string>();
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    // Totals go to one fixed column, ProcessResultTotalDataColIndex, on the cycle
                    // data row.
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameProcessResult, dtSingal, ATCExcelPara.ProcessResultSheetCyRowIndex, ATCExcelPara.ProcessResultTotalDataColIndex);
                }
                // Contains("Contact") also matches keys such as "ContactTotal", so those groups
                // pass through here and set contactHasData as well. Rows are filtered by the
                // "ContactData" tag, and "ContactTotalData" does not contain that text, so total
                // rows are not written by this branch.
                if (group.Key.ToString().Contains("Contact"))
                {
                    contactHasData = true;
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        if (item.Tag == null)
                            continue;
                        if (!item.Tag.ToString().Contains("ContactData"))
                            continue;
                        List<string> listRow = new List<string>();
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, dtSingal, ATCExcelPara.ContactTotalResultSheetCyRowIndex, ATCExcelPara.ContactResultDataColIndex);
                }
                // Contact totals use their own column count and are written at
                // ContactResultSheetCyRowIndex / ContactTotalResultDataColIndex, apart from the
                // contact data block.
                if (group.Key.ToString().Contains("ContactTotal"))
                {
                    System.Data.DataTable dtSingal = new System.Data.DataTable();
                    for (int i = 0; i < ATCExcelPara.ContactResultTotalDataColCount; i++)
                    {
                        dtSingal.Columns.Add(new System.Data.DataColumn());
                    }
                    foreach (System.Windows.Forms.ListViewItem item in group)
                    {
                        if (item.Tag == null)
                            continue;
                        if (!item.Tag.ToString().Contains("ContactTotalData"))
                            continue;
                        List<string> listRow = new List<string>();
                        for (int t = 0; t < item.SubItems.Count; t++)
                        {
                            if (!string.IsNullOrEmpty(item.SubItems[t].Text))
                            {
                                listRow.Add(item.SubItems[t].Text);
                            }
                        }
                        dtSingal.Rows.Add(listRow.ToArray());
                    }
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.sheetNameContactResult, dtSingal, ATCExcelPara.ContactResultSheetCyRowIndex, ATCExcelPara.ContactTotalResultDataColIndex);
                }
            }
            #endregion

            #region 根据测试结果的不同隐藏不同的Sheet
            // Every sheet is hidden first and then one is shown. If neither flag is set, the
            // Info sheet is shown.
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                // Every sheet of the template is hidden before exactly one is chosen below.
                workbook.SetSheetHidden(i, SheetState.Hidden);
            }

            // Both flags set selects the combined sheet, contact only selects the contact sheet,
            // process only selects the process sheet, and neither selects Info.
            if (processHasData & contactHasData)
            {
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeBoth);
                // GetSheetIndex returns -1 when the template has no sheet of that name; in that
                // case no sheet is made visible or active.
                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            else if (!processHasData & contactHasData)
            {
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyContactResult);
                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            else if (processHasData && !contactHasData)
            {
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNmaeOnlyProcessResult);
                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            else
            {
                int index = workbook.GetSheetIndex(ATCExcelPara.SheetNameInfo);
                if (index >= 0)
                {
                    workbook.SetSheetHidden(index, SheetState.Visible);
                    workbook.SetActiveSheet(index);
                }
            }
            #endregion
            return workbook;
        }

        /// <summary>
        /// Fills the Info sheet with three blocks of caption/value pairs read from the form's
        /// header labels. Each pair is one row of two cells: the caption label and its matching "R"
        /// value label.
        /// </summary>
        public IWorkbook ExportInfoWorkbook(string tempFileName, IWorkbook workbook, System.Windows.Forms.ListView lstTaskData)
        {
            #region 设备基础信息
            // The table width comes from DeviceInfoColCount, and every row below supplies two
            // values.
            System.Data.DataTable dtDeviceInfo = new System.Data.DataTable();
            for (int i = 0; i < ATCExcelPara.DeviceInfoColCount; i++)
            {
                dtDeviceInfo.Columns.Add(new System.Data.DataColumn());
            }
            // The row order is fixed and is written top-down from DeviceInfoStartRowIndex, so it
            // must match the template's layout.
            dtDeviceInfo.Rows.Add(new string[] { lblDeviceType.Text, lblDeviceTypeR.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblDeviceName.Text, lblDeviceNameR.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblDeviceSN.Text, lblDeviceSNR.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblWeizhi.Text, lblWeizhiR.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblNote.Text, lblNoteR.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblCompany.Text, lblCompanyR.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp1.Text, lblTemp1R.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp2.Text, lblTemp2R.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp3.Text, lblTemp3R.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp4.Text, lblTemp4R.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp5.Text, lblTemp5R.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp6.Text, lblTemp6R.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp7.Text, lblTemp7R.Text });
            dtDeviceInfo.Rows.Add(new string[] { lblTemp8.Text, lblTemp8R.Text });

            // Each block goes to the same Info sheet at its own start row and column, so the three
            // blocks must not overlap in the template.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, dtDeviceInfo, ATCExcelPara.DeviceInfoStartRowIndex, ATCExcelPara.DeviceInfoStartColIndex);
            //导出参考物信息
            System.Data.DataTable bRefer = new System.Data.DataTable();
            for (int i = 0; i < ATCExcelPara.ReferenceInfoColCount; i++)
            {
                bRefer.Columns.Add(new System.Data.DataColumn());
            }
            // The reference-object block has six rows, written at ReferenceInfoStartRowIndex /
            // ReferenceInfoStartColIndex.
            bRefer.Rows.Add(new string[] { lblReferName.Text, lblReferNameR.Text });
            bRefer.Rows.Add(new string[] { lblReferRange.Text, lblReferRangeR.Text });
            bRefer.Rows.Add(new string[] { lblReferSN.Text, lblReferSNR.Text });
            bRefer.Rows.Add(new string[] { lblReferTemp1.Text, lblReferTemp1R.Text });
            bRefer.Rows.Add(new string[] { lblReferTemp2.Text, lblReferTemp2R.Text });
            bRefer.Rows.Add(new string[] { lblReferTemp3.Text, lblReferTemp3R.Text });

            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, bRefer, ATCExcelPara.ReferenceInfoStartRowIndex, ATCExcelPara.ReferenceInfoStartColIndex);
            //导出环境信息
            System.Data.DataTable dtEnvInfo = new System.Data.DataTable();
            for (int i = 0; i < ATCExcelPara.EnvironmentInfoColCount; i++)
            {
                dtEnvInfo.Columns.Add(new System.Data.DataColumn());
            }
            // The environment block has four rows: temperature, humidity, operator and execution
            // date.
            dtEnvInfo.Rows.Add(new string[] { lblTempterature.Text, lblTempteratureR.Text });
            dtEnvInfo.Rows.Add(new string[] { lblhumididy.Text, lblhumididyR.Text });
            dtEnvInfo.Rows.Add(new string[] { lblOperator.Text, lblOperatorR.Text });
            dtEnvInfo.Rows.Add(new string[] { lblExcuteDate.Text, lblExcuteDateR.Text });

            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, ATCExcelPara.SheetNameInfo, dtEnvInfo, ATCExcelPara.EnvironmentInfoStartRowIndex, ATCExcelPara.EnvironmentInfoStartColIndex);

            #endregion
            return workbook;
        }
        /// <summary>
        /// 导出任务到一个文件夹中去
        /// </summary>
        /// <param name="IsExportAsPDF"></param>
        private void ExportAllTask(bool IsExportAsPDF)
        {
            // try/finally restores the cursor, both controls and the status text on every exit,
            // including the early PDF return. Exceptions are not caught here, so a failing leaf
            // stops the whole run and the exception propagates to the menu handler.
            try
            {
                FolderBrowserDialog exportPathdialog = new FolderBrowserDialog();
                // The saved default directory is only read here; unlike the single export, the
                // chosen folder is not written back to the profile.
                string directory = iProfile.GetValue("Globalization", "DefaultDirectory",
                    GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(directory))
                {
                    exportPathdialog.SelectedPath = directory;
                }
                if (exportPathdialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;

                    tabPanelTask.Enabled = false;
                    tvTasks.Enabled = false;
                    tabPanelTask.Enabled = false;
                    // The status text shows a start message while the run lasts; the finally block
                    // sets it back to "Ready".
                    toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");
                    string currPath = exportPathdialog.SelectedPath;
                    ThreadTransferType desPaht = new ThreadTransferType();
                    desPaht.DescribtionPath = currPath;
                    desPaht.IsPDF = IsExportAsPDF;
                    if (IsExportAsPDF)
                    {
                        // The Office check comes after the folder choice; if it fails, the method
                        // returns through the finally block and nothing is exported.
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            return;
                        }
                    }
                    TraverseTreeViewNodes(tvTasks.Nodes, currPath
                        , IsExportAsPDF);
                    // Opens the target folder in the shell once every leaf has been processed.
                    Process.Start(currPath);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
                tabPanelTask.Enabled = true;
                tvTasks.Enabled = true;
                tabPanelTask.Enabled = true;
                this.toolStripStatusLabel1.Text = iResource.GetString("Ready");
            }
        }
        /// <summary>
        /// 遍历树导出所有结果
        /// </summary>
        /// <param name="nodes"></param>
        private void TraverseTreeViewNodes(TreeNodeCollection nodes, string path, bool isExportAsPDF)
        {
            // Walks the tree depth first, in node order.
            foreach (TreeNode node in nodes)
            {

                // A node with children is only descended into; only leaf nodes are exported.
                if (node.Nodes.Count > 0)
                {
                    TraverseTreeViewNodes(node.Nodes, path, isExportAsPDF);
                }
                else
                {
                    // Each leaf is loaded into the form's labels and lstTaskData, which the
                    // exporters then read, so this load must come before the export calls.
                    InitializeHeader();
                    RefreshTaskData(node);
                    // taskLoadFailed is reset and set by the RefreshTaskData call just above, so
                    // it reflects only this leaf.
                    if (taskLoadFailed)
                    {
                        continue;
                    }
                    string currCult = iProfile.GetValue("Langs",
                                             "Culture", GlobalParameters.ProfileFilePath);
                    // The template path is rebuilt for each leaf exactly as in the single export,
                    // so a culture change in the profile mid-run would take effect.
                    string tempFileName = string.Format("{0}\\{1}\\Templates\\{2}\\Common.xls", Application.StartupPath, currCult, instrument.GetType().Name);
                    IWorkbook workbook = null;
                    //验证任务中输出信息
                    workbook = this.ExportInfoWorkbook(tempFileName, workbook, lstTaskData);
                    workbook = this.ExportDataWorkbook(tempFileName, workbook, lstTaskData);
                    ADOExcelCreater.FormulaEvaluator(workbook);
                    // The file name is the device SN label text plus the current time as
                    // HHmmssfff, for example SN "A12" at 14:03:05.123 gives A12140305123.xls or
                    // .pdf, in the chosen folder.
                    ADOExcelCreater.WriteToExcelOrPDF(workbook, path + "\\" + lblDeviceSNR.Text + DateTime.Now.ToString("HHmmssfff") + ((isExportAsPDF) ? ".pdf" : ".xls"));
                }

            }
        }

        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Excel export needs no Office check, so it goes straight to the folder dialog.
            ExportAllTask(false);
        }

        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // PDF export checks the Office components before showing the folder dialog, and
            // ExportAllTask checks them again after a folder is chosen.
            if (!OfficeHelper.CheckOfficeComponents(true, true))
            {
                return;
            }
            ExportAllTask(true);
        }

        /// <summary>
        /// 文件已存在时生成不冲突的文件名,如"report"变为"report (1)"
        /// </summary>
        private static string ChangeConflictFileName(string newFileName, string path)
        {
            // Returns a name, without extension, for which no .xls file exists in path, recursing
            // until one is free. Only the .xls extension is checked.
            string result = string.Empty;
            string newFile = string.Format(@"{0}\{1}.xls", path, newFileName);
            FileInfo info = new FileInfo(newFile);
            if (info.Exists)
            {
                //如果文件已存在, 那么就改文件名
                int start = newFileName.IndexOf("(");
                int end = newFileName.IndexOf(")");
                int intTmp = -1;
                // The number is read between the first "(" and the first ")". "report (1)" gives
                // start 7 and end 9, parses "1", and becomes "report (2)", which is then checked
                // again.
                if (start != -1 && end != -1
                    && end > start
                    && int.TryParse(newFileName.Substring(start + 1, end - start - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out intTmp))
                {
                    newFileName = string.Format("{0}{1}{2}",
                        newFileName.Substring(0, start + 1),
                        (intTmp + 1),
                        newFileName.Substring(end));
                    result = ChangeConflictFileName(newFileName, path);
                }
                else
                {
                    // A name with no parsable number in its first parentheses gets " (1)" appended
                    // and is checked again.
                    result = string.Format(@"{0} (1)", newFileName);
                    result = ChangeConflictFileName(result, path);
                }
            }
            else
            {
                // The base case: the name is returned without the path or the .xls extension.
                result = newFileName;
            }
            return result;
        }
        public static string ReplaceInvalidFileChars(string fileName, string replaceChar)
        {
            // Both invalid-character sets are joined; a character that appears in both sets does
            // no harm inside a regex character class.
            string invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            // The characters are regex-escaped and wrapped in one character class, so each invalid
            // character is replaced separately: "a:b?.xls" with "_" gives "a_b_.xls".
            Regex re = new Regex(string.Format("[{0}]", Regex.Escape(invalid)));
            return re.Replace(fileName, replaceChar);
        }
        private void UnLoadTask()
        {
            // Resets only the listed value labels to the "-----" placeholder; for Temp5 to Temp8
            // the caption labels are overwritten as well.
            lblDeviceTypeR.Text = lblDeviceSNR.Text = lblNoteR.Text = lblTemp1R.Text = lblTemp3R.Text = "-----";
            lblTemp5R.Text = lblTemp5.Text = lblTemp6R.Text = lblTemp6.Text = lblTemp7R.Text = lblTemp7.Text = lblTemp8R.Text = lblTemp8.Text = "-----";
            lstTaskData.Items.Clear();
        }
        private void tvTasks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The header is reset before the load so labels from the previously selected task do
            // not remain.
            this.InitializeHeader();
            btnTaskExport.Enabled = false;
            Cursor = Cursors.WaitCursor;
            btnTaskDelete.Enabled = true;
            btnTaskExport.Enabled = true;
            // The task panel is disabled and the wait cursor shown while the device result is
            // fetched and the list is rebuilt.
            tabPanelTask.Enabled = false;
            this.RefreshTaskData(e.Node);
            tabPanelTask.Enabled = true;
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// 刷新任务树上的数据,节点就是任务名
        /// 加载的时候动作, 加载测试任务数据.
        /// </summary>
        /// <param name="node"></param>
        private void RefreshTaskData(TreeNode node)
        {
            // RefreshTaskData needs the instrument as iUTC to reach DeviceInstance.GetResult.
            iUTC lantafen = this.instrument as iUTC;
            // The flag is cleared at the start of every call, so after the call it describes only
            // this node's load.
            taskLoadFailed = false;
            // Only nodes at level 1 with a Tag are loaded, and only when refresh is set; the Tag
            // string is the result key passed to the device.
            if (this.refresh != null && node.Level == 1 && node.Tag != null)
            {
                try
                {
                    DIResult dir = null;
                    iResponse<DIResult> response =
                        lantafen.DeviceInstance.GetResult(node.Tag.ToString());
                    // A response with IsCorrect false leaves dir null, so the block below is
                    // skipped and the flag stays false.
                    if (response.IsCorrect)
                    {
                        dir = response.Result;
                    }
                    // The header is filled and the list cleared only when the result also has a
                    // DUTInstrument.
                    if (dir != null && dir.DUTInstrument != null)
                    {
                        this.GiveFixedValueHeader1(dir);
                        this.ClearResultData(lstTaskData);
                        // Six untitled 120-pixel centred columns are added when either point list
                        // has entries, giving the list its columns before any rows are added.
                        if (dir.ResultData.ContactResultPointLists != null && dir.ResultData.ContactResultPointLists.Count > 0
                            || dir.ResultData.ProcessResultPointLists != null && dir.ResultData.ProcessResultPointLists.Count > 0)
                        {
                            this.lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                            this.lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                            this.lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                            this.lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                            this.lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                            this.lstTaskData.Columns.Add("", 120, System.Windows.Forms.HorizontalAlignment.Center);
                        }
                        // Contact rows are filled before process rows, so they come first in
                        // lstTaskData and therefore in the export's item order.
                        if (dir.ResultData.ContactResultPointLists != null && dir.ResultData.ContactResultPointLists.Count > 0)
                        {
                            FilledContactResultData(lstTaskData, dir);
                        }
                        if (dir.ResultData.ProcessResultPointLists != null && dir.ResultData.ProcessResultPointLists.Count > 0)
                        {
                            FilledProcessResultData(lstTaskData, dir);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Load errors are only logged, so a failed task leaves whatever
                    // ClearResultData and the header left in the list; Export all skips it.
                    taskLoadFailed = true;
                    // The exception is logged with no message box, so the single-task view gives
                    // no visible sign of the failure.
                    LogWrapper.Exception(ex);
                }
            }
        }
    }
}
