/*
 * Fills the result list view with tapping readings, computes switch-test statistics from contact
 * points, maps device enums to localized labels, and writes task results to Excel, PDF or CSV.
 * Each export path resets the header, loads the chosen result into the form, then builds a
 * workbook with ExportByInstrument, evaluates its formulas and writes the file. Multi-result
 * export writes as-found and as-left results to two temporary workbooks and merges them into one
 * file with two sheets. Folder export walks the task tree, makes a subfolder for each non-task
 * node, and writes one file per result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Extension;
using Selbera.Comm.Devices.APC2.Task;
using Selbera.Comm.Devices.APC2.Configuration;

using System.IO;


using torlaRia.Excel;
using torlaRia.Main.Instrument.iInstrumentApp._811A;
using torlaRia.Main.Instrument.iInstrumentApp._811A.Calculation;

using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using svc = SystemEx.Collections.Generic;

using ResultInfo = torlaRia.Main.Instrument.iInstrumentApp._811A.ResultInfo;
using TSKResultType = Selbera.Comm.Devices.APC2.Task.Types.ResultType;
using Aspose.Cells;
using torlaRia.Main.Base;
using torlaRia.Main.Resource;
namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class apcaInstrument : Form
    {

        #region  Export Tolerance Report

        /// <summary>
        /// Fill the tapping data of a result into the result list
        /// </summary>
        /// <param name="taskInfoHeader"></param>
        /// <param name="ResultInfo"></param> 
        private string[] GetTappingDataInfo(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            // The returned array stays empty; the rows this method builds go straight into
            // lstTaskDataResult.
            string[] result = new string[] { };

            DITResultProcessPointList pointList = ResultInfo.Result.ResultData.ProcessPointList;

            // The output unit is read here, but every column title below uses the input unit,
            // except the error column.
            string OUTPUTUnit = taskInfoHeader.Instrument.OutputRange.Unit.Name;
            string INPUTUnit = taskInfoHeader.Instrument.InputRange.Unit.Name;

            ushort Cycle = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            // A single-stroke process gives one column per test point; any other mode doubles the
            // count, one per direction.
            bool pSetpoint = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Single ? true : false;

            int columnCount = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!pSetpoint)
            {
                columnCount = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count * 2;
            }
            string strValue1 = string.Format("{0}({1})", iResource.GetString("SetPoint"), INPUTUnit);
            string strValue2 = string.Format("{0}({1})", iResource.GetString("Input"), INPUTUnit);
            string strValue3 = string.Format("{0}({1})", iResource.GetString("NotTappedValue"), INPUTUnit);
            string strValue4 = string.Format("{0}({1})", iResource.GetString("TappedValue"), INPUTUnit);
            string strValue5 = string.Format("{0}({1})", iResource.GetString("TappedChanges"), INPUTUnit);
            // The error column takes its unit from the first tolerance entry, so Errors must hold
            // at least one element.
            string strValue6 = string.Format("{0}({1})", iResource.GetString("Error"),
                taskInfoHeader.Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name);
            string[] columnItems = new string[] { "", strValue1, strValue2, strValue3, strValue4, strValue5, strValue6 };
            // The group key is "Cycle" plus the repeat count, e.g. 3 repeats gives "Cycle3"; every
            // row below is looked up by that same key.
            lstTaskDataResult.Groups.Add(string.Format("Cycle{0}", Cycle), string.Format("{0}", iResource.GetString("TaskCategory")));

            // A title row with the column names leads the group, with an empty first cell to match
            // the data rows.
            ListViewItem itemz = new ListViewItem(columnItems, lstTaskDataResult.Groups[string.Format("Cycle{0}", Cycle)]);
            lstTaskDataResult.Items.Add(itemz);

            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultProcessPoint point in pointList.ResultPoints)
                {
                    // Both the tapped displacement and the error are computed for every point,
                    // whichever row layout is chosen below.
                    TValue tappedChanges = TErrorCalculation.GetTappedDisplacement(point);
                    ErrorResult errorResult = TErrorCalculation.GetErrorResult(point, taskInfoHeader.Instrument, true);
                    // Points with more than one reading and both process arrays present are shown
                    // as a first row plus continuation rows; otherwise one row is built from the
                    // single stored values.
                    if (point.ReadingCount > 1 && point.InputProcessValue != null && point.OutputProcessValue != null)
                    {
                        // The first row uses reading index 0 of each array and carries the set
                        // value, tapped change and error, which the continuation rows leave blank.
                        string[] items = new string[] { 
                            "",
                            point.SetValue.ToString(), 
                            point.InputProcessValue[0].ToString(), 
                            point.OutputProcessValue[0].ToString(), 
                            point.OutputSecondProcessValue[0].ToString(), 
                            tappedChanges.ToString(), 
                        errorResult.RealErrorTextWithoutUnit};
                        ListViewItem item = new ListViewItem(items, lstTaskDataResult.Groups[string.Format("Cycle{0}", Cycle)]);
                        lstTaskDataResult.Items.Add(item);

                        string[] items2 = null;
                        ListViewItem item2 = null;
                        // One continuation row is added for each later reading (index 1 to
                        // ReadingCount - 1). Each column is bounds-checked against its own array,
                        // so a shorter array leaves that cell empty.
                        for (int i = 1; i < point.ReadingCount; i++)
                        {
                            items2 = new string[] { 
                                "",
                                string.Empty, 
                                i < point.InputProcessValue.Count() ? point.InputProcessValue[i].ToString() : string.Empty, 
                                i < point.OutputProcessValue.Count() ? point.OutputProcessValue[i].ToString() : string.Empty, 
                                i < point.OutputSecondProcessValue.Count() ? point.OutputSecondProcessValue[i].ToString() : string.Empty, 
                                string.Empty, 
                            string.Empty};
                            item2 = new ListViewItem(items2, lstTaskDataResult.Groups[string.Format("Cycle{0}", Cycle)]);
                            lstTaskDataResult.Items.Add(item2);
                        }
                    }
                    else
                    {
                        string[] items = new string[] { 
                            "",
                            point.SetValue.ToString(), 
                            point.InputValue.ToString(), 
                            point.OutputValue.ToString(), 
                            point.OutputSecondValue.ToString(), 
                            tappedChanges.ToString(), 
                            errorResult.RealErrorTextWithoutUnit
                        };
                        ListViewItem item = new ListViewItem(items, lstTaskDataResult.Groups[string.Format("Cycle{0}", Cycle)]);
                        lstTaskDataResult.Items.Add(item);
                    }
                }


            }
            return result;

        }
        #endregion

        #region  Switch Test Calculation

        public TValue GetSwitchingValueAvg(DITResultContactPointList pointList, DISwitchStatus status, out double maxDiff)
        {
            // maxDiff is set to 0 first so it has a value even when null is returned.
            maxDiff = 0;
            if (pointList != null && pointList.ResultPoints != null)
            {
                double sumValue = 0;
                int count = 0;
                int decimals = 0;

                double max = 0;
                double min = 0;

                // Only points whose switch status equals status count; e.g. ON action values 1.2,
                // 1.5 and 1.3 give an average of 1.3333 and a maxDiff of 0.3.
                foreach (DITResultContactPoint point in pointList.ResultPoints)
                {
                    if (point.SwStatus == status)
                    {
                        // The first matching point starts both max and min, so negative action
                        // values are tracked correctly rather than compared with the initial 0.
                        if (count == 0)
                            max = min = point.ActionValue;
                        else
                        {
                            if (max < point.ActionValue)
                                max = point.ActionValue;
                            if (min > point.ActionValue)
                                min = point.ActionValue;
                        }
                        sumValue = sumValue + point.ActionValue;
                        count++;
                        // The decimals of the last matching point set the precision of the
                        // returned average.
                        decimals = point.ActionValueDecimal;
                    }
                }
                // With no matching point, null is returned and maxDiff stays 0.
                if (count > 0)
                {
                    maxDiff = Math.Abs(max - min);
                    return new TValue(sumValue / count, decimals);
                }
            }

            return null;

        }

        public TValue GetSetpointValue(DITResultContactPointList pointList)
        {
            if (pointList != null && pointList.ResultPoints != null)
            {
                // Returns the set value of the first non-null point; all points of one contact
                // list are read as sharing the set point.
                foreach (DITResultContactPoint point in pointList.ResultPoints)
                {
                    if (point != null)
                    {
                        return point.SetValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the signed deviation with the largest absolute size among points of the given
        /// status, rounded to the set value's decimals; null if no point matches.
        /// </summary>
        public TValue GetMaxSetPointDiviation(DITResultContactPointList pointList, TValue setPoint, DISwitchStatus status)
        {
            TValue ret = null;
            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultContactPoint point in pointList.ResultPoints)
                {
                    if (point.SwStatus == status)
                    {
                        // Example: set point 10 with action values 10.2 and 9.6 gives deviations
                        // 0.2 and -0.4, so -0.4 is returned with its sign kept.
                        TValue value = new TValue(point.ActionValue - setPoint, point.SetValueDecimals);
                        if (ret == null)
                            ret = value;
                        // The strict less-than keeps the earlier value on a tie in absolute size.
                        if (Math.Abs((float)ret) < Math.Abs((float)value))
                            ret = value;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns, over all repeats, the ON-minus-OFF action value difference with the largest
        /// absolute size, keeping its sign; null if no repeat has both points.
        /// </summary>
        public TValue GetMaxDifferentialGap(DITResultContactPointList pointList)
        {
            TValue ret = null;
            // Each repeat is taken to contribute one ON and one OFF point, so 6 points give
            // repeats 0 to 2; an odd count drops the remainder, e.g. 7 gives 3.
            int repeats = pointList.ResultPoints.Count / 2;
            for (int i = 0; i < repeats; i++)
            {
                DITResultContactPoint pon = pointList.ResultPoints.Where(t => t.RepeatIndex == i && t.SwStatus == DISwitchStatus.ON).FirstOrDefault();
                DITResultContactPoint poff = pointList.ResultPoints.Where(t => t.RepeatIndex == i && t.SwStatus == DISwitchStatus.OFF).FirstOrDefault();
                // A repeat lacking either an ON or an OFF point is skipped rather than counted as
                // zero.
                if (pon != null && poff != null)
                {
                    // Example: ON at 5.4 and OFF at 5.1 gives a gap of 0.3, with the ON point's
                    // decimals.
                    TValue value = new TValue(pon.ActionValue - poff.ActionValue, pon.ActionValueDecimal);
                    if (ret == null)
                        ret = value;
                    if (Math.Abs((float)ret) < Math.Abs((float)value))
                        ret = value;
                }

            }

            return ret;
        }

        #endregion

        #region Summary

        private string GetPTypeByPressureRange(DIPressureType pressureType)
        {
            string result = string.Empty;

            // A pressure type without a case here yields an empty string.
            switch (pressureType)
            {
                case DIPressureType.Gauge:
                    result = iResource.GetString("PressureForm_G");
                    break;

                case DIPressureType.Absolute:
                    result = iResource.GetString("PressureForm_A");
                    break;

                case DIPressureType.Differential:
                    result = iResource.GetString("PressureForm_D");
                    break;

                case DIPressureType.Sealed:
                    result = iResource.GetString("PressureForm_S");
                    break;
            }
            return result;

        }

        private string ConvetFunType(XferFunType funType)
        {
            string text = string.Empty;
            // A transfer function type without a case here yields an empty label.
            switch (funType)
            {
                case XferFunType.Linear:
                    text = iResource.GetString("TransferFunction_Linear");
                    break;
                case XferFunType.SquareRoot:
                    text = iResource.GetString("TransferFunction_SqRoot");
                    break;
                case XferFunType.Square:
                    text = iResource.GetString("TransferFunction_Square");
                    break;
                case XferFunType.Pow3SquareRoot:
                    text = iResource.GetString("TransferFunction_Pow3SquareRoot");
                    break;
                case XferFunType.Pow5SquareRoot:
                    text = iResource.GetString("TransferFunction_Pow5SquareRoot");
                    break;
                case XferFunType.Switch:
                    text = iResource.GetString("TransferFunction_Switch");
                    break;
                case XferFunType.Formula:
                    text = iResource.GetString("TransferFunction_Formula");
                    break;
            }
            return text;
        }

        private string GetSwitchType(SwitchCategory switchCategory)
        {
            string result = string.Empty;
            // A category other than Normal, NPN or PNP yields an empty string.
            switch (switchCategory)
            {
                case SwitchCategory.Normal:
                    result = iResource.GetString("Switch_Normal");
                    break;

                case SwitchCategory.NPN:
                    result = iResource.GetString("Switch_NPN");
                    break;

                case SwitchCategory.PNP:
                    result = iResource.GetString("Switch_PNP");
                    break;
            }
            return result;

        }

        private string GetSetActionType(SwitchSetActionType setActionType)
        {
            string result = string.Empty;
            // Any other action type yields an empty string.
            switch (setActionType)
            {
                case SwitchSetActionType.Disconnect:
                    result = iResource.GetString("Disconnect");
                    break;

                case SwitchSetActionType.Close:
                    result = iResource.GetString("Close");
                    break;
                case SwitchSetActionType.Unknown:
                    result = iResource.GetString("Unknown");
                    break;
            }
            return result;

        }
        #endregion
        #region  Export

        /// <summary>
        /// 导出选择的测试报告
        /// </summary>
        private void ExportDataBySelectResult(TaskInfoHeader taskInfoHeader)
        {
            // Each checked result is exported on its own, so the user sees one save dialog per
            // checked result.
            foreach (var item in clbTaskResults.CheckedItems)
            {
                ResultInfo resultInfo = item as ResultInfo;
                // The header is reset and the result loaded into the form before each export,
                // since the workbook is built from the form's current state.
                InitializeHeader();
                LoadTaskResultBySelectedItem(resultInfo);
                ExportDataByResult(taskInfoHeader, resultInfo);
            }


        }

        /// <summary>
        /// 导出选择的多个测试报告
        /// </summary>

        private void ExportDataExportDataBySelectResult(TaskInfoHeader taskInfoHeader)
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            // The last used export folder, kept in the profile, opens the dialog when it still
            // exists.
            string defaultPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (System.IO.Directory.Exists(defaultPath))
            {
                dialog.InitialDirectory = defaultPath;
            }
            dialog.Filter = "*.xlsx|*.xlsx";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = dialog.FileName;
                string saveDir = Path.GetDirectoryName(path);
                string saveName = Path.GetFileName(path);
                // Characters not allowed in file names are replaced with "□", and a name already
                // used in the folder is changed so no file is overwritten.
                saveName = ExportDataHelper.ReplaceInvalidFileChars(saveName, "□");
                saveName = ExportDataHelper.ChangeConflictFileName(saveName, saveDir);
                path = System.IO.Path.GetDirectoryName(path) + "\\" + saveName;
                // The chosen folder is saved to the profile as the next default before the export
                // runs.
                iProfile.SetValue("Globalization", "DefaultDirectory", saveDir, GlobalParameters.ProfileFilePath);
                try
                {
                    if (!System.IO.Directory.Exists(GlobalParameters.ExportTempFolderDir)) System.IO.Directory.CreateDirectory(GlobalParameters.ExportTempFolderDir); ;
                    // Two temporary workbooks collect the results: the as-found one goes to one
                    // file, the as-left one to the other (btnTaskExport_Click comes here with one
                    // checked result of each type).
                    string tempfoundpath = System.IO.Path.Combine(GlobalParameters.ExportTempFolderDir, Guid.NewGuid().ToString() + ".xls");
                    string templeftpath = System.IO.Path.Combine(GlobalParameters.ExportTempFolderDir, Guid.NewGuid().ToString() + ".xls");
                    foreach (var item in clbTaskResults.CheckedItems)
                    {
                        string filePath = "";
                        ResultInfo resultInfo = item as ResultInfo;
                        // Any result that is not as-found goes to the as-left file.
                        if (resultInfo.Result.ResultType == TSKResultType.AsFound)
                        {
                            filePath = tempfoundpath;
                        }
                        else
                        {
                            filePath = templeftpath;
                        }
                        InitializeHeader();
                        LoadTaskResultBySelectedItem(resultInfo);
                        ExportDatas(taskInfoHeader, resultInfo, filePath);
                    }

                    // Both temporary files exist here: one result of each type was exported above.
                    ConsolidatedReport(path, tempfoundpath, templeftpath);
                    // The merged file is opened only when isOpen is set and no exception came
                    // before it.
                    if(isOpen)
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not shown or rethrown, so the dialog simply ends.
                    LogWrapper.Exception(ex);
                }
            }
        }

        private string ExportDatas(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, string pathFullName)
        {
            // ExportByInstrument creates the workbook from null and returns it.
            IWorkbook workbook = null;
            workbook = ExportByInstrument(taskInfoHeader, ResultInfo, workbook);
            // Formulas are evaluated before writing so the saved file holds computed values that
            // later readers can use.
            ADOExcelCreater.FormulaEvaluator(workbook);
            ADOExcelCreater.WriteToExcelOrPDF(workbook, pathFullName);
            return pathFullName;
        }

        private void ConsolidatedReport(string fileName, string asFound, string asLeft)
        {
            // The as-found temporary workbook becomes the output: both new sheets are added to it
            // and its source sheet is removed at the end.
            AsposeHelper foundHelper = new AsposeHelper(asFound);
            Aspose.Cells.Worksheet foundSheet = foundHelper._workbook.Worksheets.Add("AsFound");
            Aspose.Cells.Worksheet sourceSheet = foundHelper._workbook.Worksheets["AsResultReport"];
            // The last used cell of the source sheet sets the end of the copied range, so the
            // whole used area from A1 is covered.
            Aspose.Cells.Cell endCell = sourceSheet.Cells.LastCell;
            // The full sheet copy brings layout and formatting; the paste below then writes values
            // and number formats over the same range, so the cells hold plain values.
            foundSheet.Copy(sourceSheet);
            Aspose.Cells.Range targetRangeFound = sourceSheet.Cells.CreateRange("A1", endCell.Name);
            PasteOptions op = new PasteOptions();
            op.PasteType = PasteType.ValuesAndNumberFormats;
            op.OnlyVisibleCells = false;
            op.SkipBlanks = false;
            Aspose.Cells.Range foundRange = foundSheet.Cells.CreateRange("A1", endCell.Name);
            foundRange.Copy(targetRangeFound, op);

            AsposeHelper leftHelper = new AsposeHelper(asLeft);
            // The as-left sheet is added to the as-found workbook too, so both results end up in
            // one file.
            Aspose.Cells.Worksheet leftSheet = foundHelper._workbook.Worksheets.Add("AsLeft");            
            Aspose.Cells.Worksheet sourceLeftSheet = leftHelper._workbook.Worksheets["AsResultReport"];
            Aspose.Cells.Cell endCellLeft = sourceLeftSheet.Cells.LastCell;
            leftSheet.Copy(sourceLeftSheet);
            Aspose.Cells.Range sourceRange = sourceLeftSheet.Cells.CreateRange("A1", endCellLeft.Name);
            Aspose.Cells.Range leftRange = leftSheet.Cells.CreateRange("A1", endCellLeft.Name);
            leftRange.Copy(sourceRange, op);

            // The source sheet is removed only after both copies, leaving AsFound and AsLeft, with
            // the first sheet active.
            foundHelper._workbook.Worksheets.RemoveAt("AsResultReport");
            foundHelper._workbook.Worksheets.ActiveSheetIndex = 0;

            foundHelper.WriteToFile(fileName);
        }

        /// <summary>
        /// 递归到文件夹导出
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="selectedPath"></param>
        private void RecursiveExportByTreeNode(TreeNode treeNode, string selectedPath)
        {
            // A task node exports all its results straight into selectedPath, with no subfolder.
            if (treeNode.Tag is TaskInfoHeader)
            {
                TaskInfoHeader thder = (treeNode.Tag as TaskInfoHeader);
                foreach (var resultInfo in thder.ResultInfos)
                {
                    InitializeHeader();
                    // The form's taskInfoHeader field is set to this task so it matches the result
                    // being loaded and exported.
                    taskInfoHeader = thder;
                    LoadTaskResultBySelectedItem(resultInfo);
                    ExportDataToFolderByResult(thder, resultInfo, selectedPath);

                }
            }
            else
            {
                // Any other node gets a subfolder named after the node, created when missing, and
                // its children are exported inside it.
                selectedPath = string.Format("{0}\\{1}", selectedPath, treeNode.Name);
                if (!Directory.Exists(selectedPath))
                {
                    Directory.CreateDirectory(selectedPath);
                }
                foreach (TreeNode node in treeNode.Nodes)
                {
                    if (node.Tag is TaskInfoHeader)
                    {
                        TaskInfoHeader thder = (node.Tag as TaskInfoHeader);
                        foreach (var resultInfo in thder.ResultInfos)
                        {
                            InitializeHeader();
                            taskInfoHeader = thder;
                            LoadTaskResultBySelectedItem(resultInfo);
                            ExportDataToFolderByResult(thder, resultInfo, selectedPath);
                        }
                    }
                    // A task child's results were exported above; only the other children are walked.
                    else
                    {
                        RecursiveExportByTreeNode(node, selectedPath);
                    }
                }
            }
        }

        /// <summary>
        /// 以文件夹的方式导出，每条数据生成一个Excel文件
        /// </summary>
        /// <param name="tskInfoHeader"></param>
        /// <param name="resultInfo"></param>
        /// <param name="selectedPath"></param>
        private void ExportDataToFolderByResult(TaskInfoHeader tskInfoHeader, ResultInfo ResultInfo, string selectedPath)
        {
            // The name is instrument name, result type and execution time as 14 digits
            // (yyyyMMddHHmmss), followed by suffixName, which also picks the output format.
            string _fileName = string.Format("{0}_{1}_{2}{3}", tskInfoHeader.Instrument.Name, ResultInfo.ResutlType, ResultInfo.ExecuteDateTime.ToString("yyyyMMddHHmmss"), suffixName);
            _fileName = ExportDataHelper.ReplaceInvalidFileChars(_fileName, "□");
            _fileName = ExportDataHelper.ChangeConflictFileName(_fileName, selectedPath);
            string fullpath = string.Format("{0}\\{1}", selectedPath, _fileName);

            // The target folder is stored as the default export directory for each exported file.
            iProfile.SetValue("Globalization", "DefaultDirectory", selectedPath, GlobalParameters.ProfileFilePath);
            try
            {
                // PDF output needs Office components; when the check fails, the result is skipped
                // without an error.
                if (Path.GetExtension(fullpath).ToLower().Equals(".pdf"))
                {
                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                    {
                        return;
                    }
                }

                IWorkbook workbook = null;
                workbook = ExportByInstrument(taskInfoHeader, ResultInfo, workbook);
                ADOExcelCreater.FormulaEvaluator(workbook);
                ADOExcelCreater.WriteToExcelOrPDF(workbook, fullpath);

            }
            catch (Exception ex)
            {
                // Export all stops here and reports the failure.
                LogWrapper.Exception(ex);
                throw;
            }
        }

        private void ExportDataByResult(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            string defaultPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (System.IO.Directory.Exists(defaultPath))
            {
                dialog.InitialDirectory = defaultPath;
            }

            // The chosen extension decides the format: .pdf goes through the Office check below,
            // any other name is written as a workbook.
            dialog.Filter = @"*.xls|*.xls|*.pdf|*.pdf";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = dialog.FileName;
                string saveDir = Path.GetDirectoryName(path);
                string saveName = Path.GetFileName(path);
                saveName = ExportDataHelper.ReplaceInvalidFileChars(saveName, "□");
                saveName = ExportDataHelper.ChangeConflictFileName(saveName, saveDir);
                path = System.IO.Path.GetDirectoryName(path) + "\\" + saveName;
                iProfile.SetValue("Globalization", "DefaultDirectory", saveDir, GlobalParameters.ProfileFilePath);
                try
                {
                    if (Path.GetExtension(path).ToLower().Equals(".pdf"))
                    {
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                        {
                            return;
                        }
                    }


                    IWorkbook workbook = null;
                    workbook = ExportByInstrument(taskInfoHeader, ResultInfo, workbook);
                    ADOExcelCreater.FormulaEvaluator(workbook);
                    ADOExcelCreater.WriteToExcelOrPDF(workbook, path);

                    if (isOpen)
                    {
                        System.Diagnostics.Process.Start(path);
                    }

                }
                catch (Exception ex)
                {
                    // Errors are logged and dropped, so a failed export leaves the dialog without
                    // a message.
                    LogWrapper.Exception(ex);

                }
            }
        }

        /// <summary>
        /// 以文件夹的形式导出csv格式
        /// </summary>
        /// <param name="taskInfoHeader"></param>
        private void ExportDataToCsvByFolder(TaskInfoHeader taskInfoHeader)
        {
            // A result is exported when it is either checked or selected in the list.
            List<int> selectIndex = new List<int>();
            for (int i = 0; i < clbTaskResults.Items.Count; i++)
            {
                if (clbTaskResults.GetItemChecked(i) || clbTaskResults.GetSelected(i))
                {
                    selectIndex.Add(i);
                }
            }

            // With nothing chosen, no folder dialog is shown.
            if (selectIndex.Count == 0)
            {
                return;
            }

            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (int i in selectIndex)
                {
                    // The list index is used to read taskInfoHeader.ResultInfos, so the list items
                    // must follow the same order as ResultInfos.
                    string fileName = string.Format("{0}_{1}_{2}", taskInfoHeader.Instrument.Name, taskInfoHeader.ResultInfos[i].ResutlType, taskInfoHeader.ResultInfos[i].ExecuteDateTime.ToString("yyyyMMddHHmmss"));
                    fileName = ExportDataHelper.ReplaceInvalidFileChars(fileName, "□");
                    // The CSV name has no conflict handling, so an existing file of that name in
                    // the folder is overwritten.
                    string savePath = dialog.SelectedPath + string.Format("\\{0}.csv", fileName);
                    // A CSV already in the cache folder is copied over the target; otherwise the
                    // file is written from the result.
                    string cachePath = CACHE_FILE_PATH + string.Format("\\{0}.csv", fileName);
                    iProfile.SetValue("Globalization", "DefaultDirectory", dialog.SelectedPath, GlobalParameters.ProfileFilePath);
                    try
                    {
                        if (System.IO.File.Exists(cachePath))
                        {
                            System.IO.File.Copy(cachePath, savePath, true);
                        }
                        else
                        {
                            iAPCA apca = instrument as iAPCA;
                            // Without a cached file, the CSV is written from the instrument and
                            // the stored result.
                            ResultInfoForm form = new ResultInfoForm(taskInfoHeader.Instrument, taskInfoHeader.ResultInfos[i].Result);
                            form.WriteToCSV(savePath);
                        }


                    }
                    catch (Exception ex) { LogWrapper.Exception(ex); }



                    // The target folder is opened after each file, so it opens once per exported
                    // result.
                    System.Diagnostics.Process.Start(dialog.SelectedPath);
                }
            }
        }

        #endregion
    }

}
