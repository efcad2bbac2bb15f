/*
 * Exports calibration results from this form into NPOI workbooks, loads the device's folders and
 * stored results into the task tree, and converts pressure and altitude values. Every export
 * method takes a workbook, adds one or more sheets through ADOExcelCreater.DataTableToExcel and
 * returns the workbook, so callers must chain the returned value into the next call.
 * SaveCalibrationDataInfo copies the per-cycle groups of the lstTaskDataResult ListView.
 * SaveContactDataInfo builds its rows from the contact result and error arrays held on the form.
 * ExportInfoWorkbook and ExportDataWorkbook read the form's taskInfoHeader and instrument fields.
 * SetTaskInfoTree queries the device in pages and groups results by instrument before adding tree
 * nodes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using torlaRia.Main.Instrument.iInstrumentApp._811A;
using System.Drawing.Printing;
using torlaRia.Report;
using System.Text.RegularExpressions;
using System.Data;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using torlaRia.Main.Data;
using torlaRia.Domain;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2CTRL.TypeDefine;
using Selbera.Comm.Devices.APC2.Time;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;

using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using torlaRia.Main.Instrument.iInstrumentApp._811A.Report;
using System.Security.Cryptography;
using torlaRia.Excel;
using torlaRia.Utility;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base.CalibrationResult;
using LanguageSelect;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class apcaInstrument : Form
    {
        /// <summary>
        /// 保存校准点信息
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        public IWorkbook SaveCalibrationDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
        {
            //定义ExcelSheet SheetName
            UInt16 Repeats = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            // Only Uni_Directional keeps one row per test point; any other mode is treated as two
            // passes, so CyclePoint doubles, e.g. 5 test points in a two-way process give 10 rows
            // per cycle.
            bool UniDirectional = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Uni_Directional ? true : false;
            int CyclePoint = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!UniDirectional)
            {
                CyclePoint = CyclePoint * 2;
            }

            // One DataTable per repeat becomes one sheet; with Repeats of 0 the array is empty, no
            // sheet is added, and a null workbook still comes back as a new HSSFWorkbook.
            System.Data.DataTable[] tables = new System.Data.DataTable[Repeats];
            for (int j = 0; j < tables.Length; j++)
            {
                tables[j] = new System.Data.DataTable();
            }
            //遍历ExcelTable列头 0->1 数据列
            for (int i = 1; i < lstTaskDataResult.Columns.Count; i++)
            {
                // Column 0 of the ListView is skipped, so each table gets Columns.Count - 1 string
                // columns named COL1, COL2 and so on, and ListView column k lands in table column
                // k - 1.
                for (int m = 0; m < tables.Length; m++)
                {
                    tables[m].Columns.Add(String.Format("COL{0}", i), typeof(String));
                }
            }
            //数据填充
            for (int i = 0; i < tables.Length; i++)
            {
                // Rows for repeat i come from the ListView group keyed "Cycle{i+1}", so that group
                // must exist and hold at least CyclePoint items, otherwise the lookup fails.
                for (int j = 0; j < CyclePoint; j++)
                {
                    DataRow newRow = tables[i].NewRow();
                    for (int k = 1; k < lstTaskDataResult.Columns.Count; k++)
                    {
                        // A row with fewer subitems than the column index leaves that cell empty
                        // instead of failing, so short rows export with blank trailing cells.
                        if (lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)].Items[j].SubItems.Count > k)
                        {
                            newRow[k - 1] = lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)].Items[j].SubItems[k].Text;
                        }
                    }

                    tables[i].Rows.Add(newRow);
                }
            }

            //保存Excel文件
            if (workbook == null)
                workbook = new HSSFWorkbook();
            // Sheets are named AsResultData1 to AsResultDataN in repeat order, all added to the
            // same workbook that is reassigned on each call.
            for (int j = 0; j < tables.Length; j++)
            {
                workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, String.Format("AsResultData{0}", j + 1), tables[j]);
            }
            return workbook;
        }

        /// <summary>
        /// 保存触点信息
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        public IWorkbook SaveContactDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
        {
            DataTable ContactTable = new System.Data.DataTable();
            //定义ExcelSheet SheetName
            UInt16 Repeats = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool UniDirectional = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Uni_Directional ? true : false;
            int CyclePoint = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!UniDirectional)
            {
                CyclePoint = CyclePoint * 2;
            }

            // The table has one column per ListView column after the first, and the rows below
            // write indexes 0 to 4, so lstTaskDataContact needs at least six columns.
            for (int i = 1; i < lstTaskDataContact.Columns.Count; i++)
            {
                ContactTable.Columns.Add(String.Format("COL{0}", i), typeof(String));
            }
            //数据标题
            DataRow newRow0 = ContactTable.NewRow();
            // Header row: a cycle label, then a closed and opened pair for each of the two points,
            // each with InputingUnit in brackets.
            newRow0[0] = String.Format("{0}", torlaRia.Main.Resource.iResource.GetString("GICycle"));
            newRow0[1] = String.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("ClosedValue"), this.InputingUnit);
            newRow0[2] = String.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("OpenedValue"), this.InputingUnit);
            newRow0[3] = String.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("ClosedValue"), this.InputingUnit);
            newRow0[4] = String.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("OpenedValue"), this.InputingUnit);

            ContactTable.Rows.Add(newRow0);
            //点数据
            for (int i = 0; i < Repeats; i++)
            {
                // One row per repeat labelled #1, #2 and so on, reading the closed and opened
                // values of point 0 and then point 1, so both arrays need at least Repeats rows
                // and two columns.
                DataRow newRow = ContactTable.NewRow();
                newRow[0] = String.Format("#{0}", i + 1);
                newRow[1] = this.arrClosedResultPoint[i, 0];
                newRow[2] = this.arrOpenResultPoint[i, 0];
                newRow[3] = this.arrClosedResultPoint[i, 1];
                newRow[4] = this.arrOpenResultPoint[i, 1];

                ContactTable.Rows.Add(newRow);
            }
            //误差数据
            DataRow newRow1 = ContactTable.NewRow();
            // Deviation row takes index 0 and 1 of the close and open error arrays in the same
            // closed and opened order as the header.
            newRow1[0] = String.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("SetPointDeviation"), this.InputingUnit);
            newRow1[1] = arrCloseError[0];
            newRow1[2] = arrOpenError[0];
            newRow1[3] = arrCloseError[1]; newRow1[4] = arrOpenError[1];

            ContactTable.Rows.Add(newRow1);
            // The differential gap row is added only when both maximum deviations are non-null;
            // each point's absolute error fills both its closed and opened cells.
            if (this.maxOpenSetPointDiviation != null && this.maxCloseSetPointDiviation != null)
            {
                DataRow newRow2 = ContactTable.NewRow();
                newRow2[0] = String.Format("{0}({1})", torlaRia.Main.Resource.iResource.GetString("DifferentialGap"), this.InputingUnit);
                newRow2[1] = arrAbsoluteError[0];
                newRow2[2] = arrAbsoluteError[0]; newRow2[3] = arrAbsoluteError[1]; newRow2[4] = arrAbsoluteError[1];

                ContactTable.Rows.Add(newRow2);
            }
            // All contact data goes to one sheet named ElectricContact; the workbook is passed on
            // as received, with no null check here.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "ElectricContact", ContactTable);
            return workbook;
        }

        /// <summary>
        /// 过滤文件名中的非法字符
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="replaceChar"></param>
        /// <returns></returns>
        public static string ReplaceInvalidFileChars(string filename, string replaceChar)
        {
            // Invalid file-name and path characters are joined into one set; a character in both
            // lists is only repeated inside the character class.
            string invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

            // Escaping keeps regex metacharacters among the invalid characters from changing the
            // pattern, so each invalid character is replaced on its own, e.g. "a:b?c" with "_"
            // gives "a_b_c" on Windows.
            Regex regex = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));

            return regex.Replace(filename, replaceChar);
        }

        /// <summary>
        /// 改变冲突的文件名
        /// </summary>
        /// <param name="newFileName"></param>
        /// <returns></returns>
        public static string ChangeConflictFileName(string newFileName, string path)
        {
            string retFileName = string.Empty;

            // The candidate is always checked as path\newFileName.xls, but the name returned has
            // no directory or extension.
            string fullFileName =string.Format("{0}\\{1}.xls", path, newFileName);
            FileInfo file = new FileInfo(fullFileName);
            if (file.Exists)
            {
                int indexLeft = newFileName.IndexOf("(");
                int indexRight = newFileName.IndexOf(")");
                int aimNumber = -1;

                // When the name has a number between its first "(" and first ")", that number is
                // raised by one and the new name is checked again, e.g. "Report (1)" becomes
                // "Report (2)".
                if (indexLeft != -1 && indexRight != -1 && indexRight > indexLeft && Int32.TryParse(newFileName.Substring(indexLeft + 1, indexRight - indexLeft - 1), out  aimNumber))
                {
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, indexLeft + 1), aimNumber + 1, newFileName.Substring(indexRight));
                    retFileName = ChangeConflictFileName(newFileName, path);
                }
                else
                {
                    // With no parsable number, " (1)" is appended, so an existing "Report" becomes
                    // "Report (1)", and recursion continues until no file of that name exists.
                    retFileName = string.Format("{0} (1)", newFileName);
                    retFileName = ChangeConflictFileName(retFileName, path);
                }
            }
            else
            {
                retFileName = newFileName;
            }
            return retFileName;
        }

        #region 显示任务结果树
        /// <summary>
        /// Builds "Name_Type_yyyy-MM-dd HH:mm:ss" from the first result only, so the task must hold
        /// at least one ResultInfo.
        /// </summary>
        private string GetFileDataShowName(TaskInfoHeader result)
        {
            return string.Format("{0}_{1}_{2}", result.Instrument.Name, result.ResultInfos[0].ResutlType, result.ResultInfos[0].ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// The object parameter is cast to APCATaskRefreshConfig into the refresh field; any other
        /// type leaves refresh null without an error.
        /// </summary>
        private void SetTaskInfoTree(object param)
        {
            try
            {
                InitializeForm();//初始化基本Form
                tabPanelTask.Enabled = false;//禁用校准按钮

                this.Cursor = Cursors.WaitCursor;

                refresh = param as APCATaskRefreshConfig;

                // FolderCount is updated only when the device answers correctly; otherwise the
                // field keeps its earlier value.
                iResponse<int> result = apc.DeviceInstance.GetFoldersCount();
                if (result.IsCorrect)
                {
                    FolderCount = result.Result;
                }
                // The loop runs exactly once, for a single entry with an empty ID, and asks for up
                // to FolderCount folders starting at index 0 for that ID.
                List<DITGroup> lstFirstFolder = new List<DITGroup>() { new DITGroup() { ID = Guid.Empty } };
                foreach (DITGroup firstFolder in lstFirstFolder)
                {
                    if (FolderCount > 0)
                    {
                        iResponse<List<DITGroup>> folderResult = apc.DeviceInstance.GetFolderList(0, FolderCount, firstFolder.ID.ToString("N"));
                        if (folderResult.IsCorrect)
                        {
                            List<DITGroup> lstTotalFolder = folderResult.Result;
                            if (lstTotalFolder.Count > 0)
                            {
                                foreach (DITGroup instrumentFolder in lstTotalFolder)
                                {
                                    TreeNode groupNode = new TreeNode(instrumentFolder.Name)
                                    {
                                        Name = instrumentFolder.Name,
                                        Tag = instrumentFolder.ID.ToString("N"),
                                        StateImageIndex = (int)NodeIcons.Folder,
                                    };
                                    // One folder node per returned folder, with the name as key
                                    // and the folder ID in "N" format as Tag.
                                    AddNodeIfNotExistName_DUT(tvTasks.Nodes, groupNode);
                                }
                            }
                        }
                    }
                }

                List<TaskInfoHeader> lstTask = new List<TaskInfoHeader>();
                List<DITRsultInfoHeader> lstResultHeader = new List<DITRsultInfoHeader>();
                iResponse<int> resultHeaderCountResult = apc.DeviceInstance.GetAllTaskResultCount();
                if (resultHeaderCountResult.IsCorrect && resultHeaderCountResult.Result > 0)
                {
                    int resultCount = resultHeaderCountResult.Result;
                    // The same column dictionary is passed unchanged to every page query below.
                    Dictionary<int, string> lstColumn = new Dictionary<int, string>()
                    {
                        {4, resultCount.ToString()}
                    };
                    // Result headers are fetched ten at a time: offset i * 10, page size 10 for
                    // full pages and the remainder for the last, e.g. 23 results give pages of 10,
                    // 10 and 3; with 20 results the third pass gets 0 and is skipped by the range
                    // check.
                    for (int i = 0; i < resultCount / 10 + 1; i++)
                    {
                        int aimCount = (resultCount - i * 10) / 10 > 0 ? 10 : (resultCount - i * 10) % 10;
                        if (aimCount >= 1 && aimCount <= 10)
                        {
                            iResponse<List<DITRsultInfoHeader>> resultHeaderListResult = apc.DeviceInstance.GetQueryResultHeader(lstColumn, i * 10, aimCount);
                            if (resultHeaderListResult.IsCorrect && resultHeaderListResult.Result != null && resultHeaderListResult.Result.Count > 0)
                            {
                                foreach (DITRsultInfoHeader resultHeader in resultHeaderListResult.Result)
                                {
                                    lstResultHeader.Add(resultHeader);
                                }
                            }
                        }
                    }
                }
                // Each header needs both its instrument and its result to load; if either fails
                // the header is dropped without logging.
                foreach (DITRsultInfoHeader resultHeader in lstResultHeader)
                {
                    iResponse<DIInstrument> resultDIIResposne = apc.DeviceInstance.GetTaskInstrument(resultHeader.InstrumentID.ToString());
                    iResponse<DITResultInfo> resultDITRIresponse = apc.DeviceInstance.GetTaskResult(resultHeader.ID.ToString());

                    if (resultDIIResposne.IsCorrect && resultDITRIresponse.IsCorrect)
                    {
                        DIInstrument instrument = resultDIIResposne.Result;
                        // Results are grouped by instrument ID: the first result of an instrument
                        // creates a TaskInfoHeader and a tree node, and later ones are only
                        // appended to its ResultInfos.
                        TaskInfoHeader findTask = lstTask.Where(t => t.Instrument.ID == instrument.ID).FirstOrDefault();
                        if (findTask != null)
                        {
                            findTask.ResultInfos.Add(new ResultInfo()
                            {
                                Result = resultDITRIresponse.Result,
                                ResutlType = resultHeader.ResultType.ToString(),
                                ExecuteDateTime = resultHeader.ExecuteDateTime
                            });
                        }
                        else
                        {
                            lstTask.Add(new TaskInfoHeader()
                            {
                                Instrument = instrument,
                                ResultInfos = new List<ResultInfo>() {
                                        new ResultInfo()
                                        {
                                            Result = resultDITRIresponse.Result,
                                            ResutlType = resultHeader.ResultType.ToString(),
                                            ExecuteDateTime = resultHeader.ExecuteDateTime
                                        }
                                    }
                            });
                            // The node key is the instrument category, and its Tag is the
                            // TaskInfoHeader just added, which later code can read back from the
                            // node.
                            TreeNode taskNode = new TreeNode(instrument.Name)
                            {
                                Name = instrument.Category.ToString(),
                                Tag = lstTask.Last()
                            };
                            taskNode.StateImageKey = GetImageKey(instrument.Category);
                            // The task node is added through Invoke, so this step runs on the
                            // form's UI thread.
                            this.Invoke(new MethodInvoker(delegate
                            {
                                if (tvTasks.Nodes != null) tvTasks.Nodes.Add(taskNode);
                            }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, leaving the tree partly filled; this
                // method restores neither tabPanelTask nor the cursor on either path.
                LogWrapper.Exception(ex);
            }
        }
        #endregion

        /// <summary>
        /// Compares magnitudes only, so CompareTo(-3, 2) is positive because 3 is greater than 2,
        /// and CompareTo(-2, 2) is 0.
        /// </summary>
        private int CompareTo(double x, double y)
        {
            return System.Math.Abs(x).CompareTo(System.Math.Abs(y));
        }

        /// <summary>
        /// Blanks all fourteen name and data labels and clears lstTaskDataResult; ListView.Clear
        /// removes columns as well as items, so the ListView is empty until columns are added
        /// again.
        /// </summary>
        private void ClearGaugeInfo()
        {
            string strValue = "";

            lblName1.Text = lblName2.Text = lblName3.Text = lblName4.Text = lblName5.Text = strValue;
            lblName6.Text = lblName7.Text = lblName8.Text = lblName9.Text = lblName10.Text = strValue;
            lblName11.Text = lblName12.Text = lblName13.Text = lblName14.Text = strValue;

            lblData1.Text = lblData2.Text = lblData3.Text = lblData4.Text = lblData5.Text = strValue;
            lblData6.Text = lblData7.Text = lblData8.Text = lblData9.Text = lblData10.Text = strValue;
            lblData11.Text = lblData12.Text = lblData13.Text = lblData14.Text = strValue;

            lstTaskDataResult.Clear();
            lstTaskDataResult.Refresh();
        }

        /// <summary>
        /// 数据分析模式下高程数据值
        /// </summary>
        private Double GetHightDataValue(string unit, double pressure)
        {
            // Matching ignores case, but a null unit throws here; METERS applies To / L *
            // ((pressure / Po)^(1 / N) - 1), FEET scales that by MToF, and any other unit returns
            // the pressure unchanged.
            unit = unit.ToUpper();
            switch (unit)
            {
                case "METERS":
                    return To / L * (System.Math.Pow((pressure / Po), (1 / N)) - 1);
                case "FEET":
                    return To / L * (System.Math.Pow((pressure / Po), (1 / N)) - 1) * MToF;
                default:
                    return pressure;
            }
        }

        private double PressureUnitConversionToHpa(string unit, double pressure)
        {
            try
            {
                // Whitespace is removed and the text upper-cased so spellings such as "in Hg 0℃"
                // match the case labels; e.g. "kPa" becomes KPA and 101.325 gives 1013.25 hPa.
                unit = Regex.Replace(unit.ToUpper(), "\\s", "");
                switch (unit)
                {
                    case "PA": return 0.01 * pressure;
                    case "KPA": return 10 * pressure;
                    case "HPA": return 1 * pressure;
                    case "MPA": return 10000 * pressure;
                    case "PSI": return 68.94759086 * pressure;
                    case "BAR": return 1000 * pressure;
                    case "MBAR": return 1 * pressure;
                    case "INHG0℃": return 33.86386725 * pressure;
                    case "MMHG0℃": return 1.33322312 * pressure;
                    case "INH2O4℃": return 2.490889571 * pressure;
                    case "MMH2O4℃": return 0.098063751 * pressure;
                    case "KGF/CM²": return 980.6805923 * pressure;
                    case "MH2O4℃": return 98.06375085 * pressure;
                    case "ATM": return 1013.253353 * pressure;
                    case "METERS": return 1013.129874 * pressure;
                    case "FEET": return 1013.213384 * pressure;
                    // An unknown unit returns the pressure unchanged, as the catch below does when
                    // unit handling throws, for example when unit is null.
                    default: return pressure;
                }
            }
            catch (Exception)
            { return pressure; }
        }
        /// <summary>
        /// Builds the UUT sheet from taskInfoHeader and its first result; reading PType below needs
        /// the instrument to be a DIPressureSwitch.
        /// </summary>
        private IWorkbook ExportInfoWorkbook(string tempFileName, IWorkbook workbook, ListView lstTaskDataResult)
        {
            DIPressureSwitch taskInstrument = taskInfoHeader.Instrument as DIPressureSwitch;

            string inpuingUnit = taskInfoHeader.Instrument.OutputRange.Name;
            DITResultInfo taskResultInfo = taskInfoHeader.ResultInfos.FirstOrDefault().Result;
            DITResultProcessPointList taskProcessPointList = taskResultInfo.ResultData.ProcessPointList;
            ErrorResult maxAbsError = TErrorCalculation.CalculateMaxError(taskInstrument, taskProcessPointList);
            ErrorResult maxHystersis = TErrorCalculation.CalcMaxHysteresis(taskInstrument, taskProcessPointList);
            ErrorResult[] spanErrorResult = TErrorCalculation.CalcZeroSpanError(taskInstrument, taskProcessPointList);

            string pressureForm = string.Empty;
            // Pressure types without a case leave pressureForm as an empty string in the sheet.
            switch (taskInstrument.PType)
            {
                case DIPressureType.Gauge: pressureForm = torlaRia.Main.Resource.iResource.GetString("PressureForm_G"); break;
                case DIPressureType.Absolute: pressureForm = torlaRia.Main.Resource.iResource.GetString("PressureForm_A"); break;
                case DIPressureType.Differential: pressureForm = torlaRia.Main.Resource.iResource.GetString("PressureForm_D"); break;
                case DIPressureType.Sealed: pressureForm = torlaRia.Main.Resource.iResource.GetString("PressureForm_S"); break;
                default: break;
            }
            // Deadband text is "(min~max)unit", e.g. DeadbandMin 1, DeadbandMax 2 and unit "bar"
            // give "(1~2)bar".
            string deadBand = string.Format("({0}~{1}){2}", taskInstrument.DeadbandMin.ToString(), taskInstrument.DeadbandMax.ToString(), inpuingUnit);
            // ToleranceText must parse as a number or Convert throws; a value of "-0.25" sets
            // toleranceIndicator to -0.25, toleranceRepeat to 0.25, and the Tolerance row to
            // "-0.25" plus the unit, rounded to five decimals.
            toleranceIndicator = Convert.ToDouble(maxAbsError.ToleranceText);
            toleranceRepeat = Math.Abs(toleranceIndicator);

            string tolerance = string.Format("{0}{1}", Math.Round(toleranceIndicator, 5), inpuingUnit);
            string tripPoint = string.Format("{0}{1}", taskInstrument.SetPoint.ToString(), inpuingUnit);
            string tripType = taskInstrument.SetActionType == SwitchSetActionType.Low ?
                torlaRia.Main.Resource.iResource.GetString("Switch_Low") : torlaRia.Main.Resource.iResource.GetString("Switch_High");

            DataTable UUTTable = new DataTable();
            UUTTable.Columns.AddRange(new DataColumn[] {
                                new DataColumn("Name", typeof (string)),
                                new DataColumn("Value", typeof (string))
                            });
            UUTTable.Rows.Add(new object[] { "Task Name", taskInfoHeader.Instrument.Name});
            UUTTable.Rows.Add(new object[] { "Pressure Form", pressureForm });
            UUTTable.Rows.Add(new object[] { "Deadband", deadBand});
            UUTTable.Rows.Add(new object[] { "Tolerance", tolerance});
            UUTTable.Rows.Add(new object[] { "TripPoint", tripPoint});
            UUTTable.Rows.Add(new object[] { "TripType", tripType });
            // Both the AsFound and AsLeft dates show the same ExecuteTime value.
            UUTTable.Rows.Add(new object[] { "AsFound Calibration Date", ExecuteTime });
            UUTTable.Rows.Add(new object[] { "AsLeft Calibration Date", ExecuteTime });
            // Calibrator and serial number rows come from the form's instrument field, not from
            // the task's instrument.
            UUTTable.Rows.Add(new object[] { "Calibrator", instrument.Model });
            UUTTable.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });

            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", UUTTable);
            return workbook;
        }

        /// <summary>
        /// Adds three sheets in order: Reference with the instrument's identity, AsReport with its
        /// four column headers and no rows, and DataTitle.
        /// </summary>
        private IWorkbook ExportDataWorkbook(string tempFileName, IWorkbook workbook, ListView lstTaskDataResult)
        {
            string unit = taskInfoHeader.Instrument.OutputRange.Name;
            string standardPressure = string.Empty;

            DataTable referenceTable = new DataTable();
            referenceTable.Columns.AddRange(new DataColumn[] {
                                new DataColumn("Name", typeof (string)),
                                new DataColumn("Value", typeof (string))
                            });
            referenceTable.Rows.Add(new object[] { "Model", instrument.Model });
            referenceTable.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            referenceTable.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            referenceTable.Rows.Add(new object[] { "Firmware Version", instrument.Version });
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "Reference", referenceTable);

            DataTable ASResultVerifyTable = new DataTable();
            ASResultVerifyTable.Columns.AddRange(new DataColumn[] {
                                new DataColumn("Title", typeof (string)),
                                new DataColumn("Tolerance", typeof (string)),
                                new DataColumn("AsFoundMax", typeof (string)),
                                new DataColumn("AsLeftMax", typeof (string))
                            });
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "AsReport", ASResultVerifyTable);

            DataTable DataTitleTable = new DataTable();
            // DataTitle gets one column and one row of header text for every ListView column after
            // the first; a ListView with no columns gives a negative array size and throws.
            for (int i = 0; i < this.lstTaskDataResult.Columns.Count - 1; i++)
            {
                DataTitleTable.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
            }
            object[] titles = new object[this.lstTaskDataResult.Columns.Count - 1];
            for (int j = 0; j < this.lstTaskDataResult.Columns.Count - 1; j++)
            {
                titles[j] = this.lstTaskDataResult.Columns[j + 1].Text;
            }
            DataTitleTable.Rows.Add(titles);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "DataTitle", DataTitleTable);

            return workbook;
        }

        #region

        /// <summary>
        /// Keeps at most one checked result per ResultType: checking an item unchecks every other
        /// item of the same type with a different ID, and items of other types stay as they are.
        /// </summary>
        private void clbTaskResults_Click(object sender, EventArgs e)
        {
            ResultInfo result = clbTaskResults.SelectedItem as ResultInfo;
            int index = clbTaskResults.Items.IndexOf(clbTaskResults.SelectedItem);
            // Needs a selected item; with none, IndexOf returns -1 and the checked-state lookup
            // fails.
            if (clbTaskResults.GetItemChecked(index))
            {
                for (int i = 0; i < clbTaskResults.Items.Count; i++)
                {
                    ResultInfo other = clbTaskResults.Items[i] as ResultInfo;
                    if (other.Result.ResultType == result.Result.ResultType && result.Result.ID != other.Result.ID)
                    {
                        clbTaskResults.SetItemChecked(i, false);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit dispose, then always hands off
            // to the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
