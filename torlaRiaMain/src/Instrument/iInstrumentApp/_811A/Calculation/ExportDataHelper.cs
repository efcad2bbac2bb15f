/*
 * Writes the results of one calibration run into an NPOI workbook, one worksheet per section. Each
 * Save method fills a DataTable, either Name/Value pairs or rows copied from a results ListView.
 * It hands that table to ADOExcelCreater.DataTableToExcel with a fixed sheet name (UUT, Reference,
 * AsReport, DataTitle, AsResultData1..N or ElectricContact) and returns the workbook that call
 * gives back, so the methods can be chained. All report values are read from the DataInfoHelper
 * field, so the sheets show whatever that instance holds when each method runs. The static helpers
 * clean a file name and find an .xls name that is not yet taken.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using NPOI.SS.UserModel;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Types;
using NPOI.HSSF.UserModel;
using System.Windows.Forms;
using torlaRia.Main.Resource;
using torlaRia.Excel;


namespace torlaRia.Main.Instrument.iInstrumentApp._811A.Calculation
{
    public class ExportDataHelper
    {
        /// <summary>
        /// This field has the same name as its type, so every DataInfoHelper.X below reads this
        /// instance's members. Each ExportDataHelper creates its own instance, and the Save methods
        /// only read from it.
        /// </summary>
        DataInfoHelper DataInfoHelper = new DataInfoHelper();

        public ExportDataHelper()
        {

        }

        public ExportDataHelper(DataInfoHelper resultInfoGet)
        {

        }

        #region UUTDataInfo

        /// <summary>
        /// Builds the UUT sheet as a two-column Name/Value table of 15 rows. The Name cells are
        /// fixed English labels, and the Value cells take DataInfoHelper members in the order
        /// shown, which is their order in the sheet.
        /// </summary>
        public IWorkbook SaveUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
        {
            DataTable uutdt = new DataTable();
            string strMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ?
                              iResource.GetString("GIStrokeMode_Oneway") : iResource.GetString("GIStrokeMode_Twoway");
            uutdt.Columns.AddRange(new DataColumn[] {  
                new DataColumn("Name", typeof(string)), 
                new DataColumn("Value", typeof(string))});

            uutdt.Rows.Add("Task Name", DataInfoHelper.TaskName);
            uutdt.Rows.Add("Pressure Form", DataInfoHelper.PType);
            uutdt.Rows.Add("Pressure Range", DataInfoHelper.InputRange);
            uutdt.Rows.Add("Accuracy", DataInfoHelper.InputModuleAccuracy);
            uutdt.Rows.Add("Resolution", DataInfoHelper.Resolution);
            uutdt.Rows.Add("TheTransitionFunction", DataInfoHelper.TheTransitionFunction);
            uutdt.Rows.Add("AsResult Calibration Date", DataInfoHelper.ExecuteTime);
            uutdt.Rows.Add("AsResult Stroke Mode", DataInfoHelper.strStrokeMode);
            uutdt.Rows.Add("AsResult Temperature", DataInfoHelper.AmbientTemperature);
            uutdt.Rows.Add("AsResult Humidity", DataInfoHelper.Humidity);
            uutdt.Rows.Add("Calibrator", DataInfoHelper.CalibratorModel);
            uutdt.Rows.Add("Serial Number", DataInfoHelper.CalibratorSN);
            uutdt.Rows.Add("Pressure Range Lower", DataInfoHelper.InputingLow);
            uutdt.Rows.Add("Pressure Range Upper", DataInfoHelper.InputingHigh);
            uutdt.Rows.Add("Pressure Range Unit", DataInfoHelper.InputUnitText);

            //UUT
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", uutdt);
            return workbook;
        }

        //Digital
        public IWorkbook SaveDigitalUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
        {
            // Builds the same UUT sheet as SaveUUTDataInfo but without the Resolution and
            // TheTransitionFunction rows, so it has 13 rows instead of 15.
            DataTable uutdt = new DataTable();
            string strMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ?
                      iResource.GetString("GIStrokeMode_Oneway") : iResource.GetString("GIStrokeMode_Twoway");
            uutdt.Columns.AddRange(new DataColumn[] {  
                new DataColumn("Name", typeof(string)), 
                new DataColumn("Value", typeof(string))});

            uutdt.Rows.Add("Task Name", DataInfoHelper.TaskName);
            uutdt.Rows.Add("Pressure Form", DataInfoHelper.PType);
            uutdt.Rows.Add("Pressure Range", DataInfoHelper.InputRange);
            uutdt.Rows.Add("Accuracy", DataInfoHelper.InputModuleAccuracy);
            uutdt.Rows.Add("AsResult Calibration Date", DataInfoHelper.ExecuteTime);
            uutdt.Rows.Add("AsResult Stroke Mode", DataInfoHelper.strStrokeMode);
            uutdt.Rows.Add("AsResult Temperature", DataInfoHelper.AmbientTemperature);
            uutdt.Rows.Add("AsResult Humidity", DataInfoHelper.Humidity);
            uutdt.Rows.Add("Calibrator", DataInfoHelper.CalibratorModel);
            uutdt.Rows.Add("Serial Number", DataInfoHelper.CalibratorSN);
            uutdt.Rows.Add("Pressure Range Lower", DataInfoHelper.InputingLow);
            uutdt.Rows.Add("Pressure Range Upper", DataInfoHelper.InputingHigh);
            uutdt.Rows.Add("Pressure Range Unit", DataInfoHelper.InputUnitText);
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", uutdt);
            return workbook;
        }

        //Switch
        public IWorkbook SaveSwitchUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
        {
            // Builds the UUT sheet for switch tasks. It adds SetPoint, ActionType, SwitchType and
            // Deadband after Accuracy and drops Resolution and TheTransitionFunction, giving 17
            // rows in all.
            DataTable uutdt = new DataTable();
            string strMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ?
               iResource.GetString("GIStrokeMode_Oneway") : iResource.GetString("GIStrokeMode_Twoway");
            uutdt.Columns.AddRange(new DataColumn[] {  
                new DataColumn("Name", typeof(string)), 
                new DataColumn("Value", typeof(string))});

            uutdt.Rows.Add("Task Name", DataInfoHelper.TaskName);
            uutdt.Rows.Add("Pressure Form", DataInfoHelper.PType);
            uutdt.Rows.Add("Pressure Range", DataInfoHelper.InputRange);
            uutdt.Rows.Add("Accuracy", DataInfoHelper.InputModuleAccuracy);
            uutdt.Rows.Add("SetPoint", DataInfoHelper.SetPoint);
            uutdt.Rows.Add("ActionType", DataInfoHelper.strSetActionType);
            uutdt.Rows.Add("SwitchType", DataInfoHelper.strSwitchType);
            uutdt.Rows.Add("Deadband", DataInfoHelper.Deadband);
            uutdt.Rows.Add("AsResult Calibration Date", DataInfoHelper.ExecuteTime);
            uutdt.Rows.Add("AsResult Stroke Mode", DataInfoHelper.strStrokeMode);
            uutdt.Rows.Add("AsResult Temperature", DataInfoHelper.AmbientTemperature);
            uutdt.Rows.Add("AsResult Humidity", DataInfoHelper.Humidity);
            uutdt.Rows.Add("Calibrator", DataInfoHelper.CalibratorModel);
            uutdt.Rows.Add("Serial Number", DataInfoHelper.CalibratorSN);
            uutdt.Rows.Add("Pressure Range Lower", DataInfoHelper.InputingLow);
            uutdt.Rows.Add("Pressure Range Upper", DataInfoHelper.InputingHigh);
            uutdt.Rows.Add("Pressure Range Unit", DataInfoHelper.InputUnitText);

            //UUT
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", uutdt);
            return workbook;
        }

        //Tap UUT
        public IWorkbook SaveTapUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
        {
            // Builds the UUT sheet for tap tasks: the SaveUUTDataInfo layout with a Tapping row in
            // place of TheTransitionFunction, still 15 rows.
            DataTable uutdt = new DataTable();
            string strMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ?
                             iResource.GetString("GIStrokeMode_Oneway") : iResource.GetString("GIStrokeMode_Twoway");
            uutdt.Columns.AddRange(new DataColumn[] {  
                new DataColumn("Name", typeof(string)), 
                new DataColumn("Value", typeof(string))});

            uutdt.Rows.Add("Task Name", DataInfoHelper.TaskName);
            uutdt.Rows.Add("Pressure Form", DataInfoHelper.PType);
            uutdt.Rows.Add("Pressure Range", DataInfoHelper.InputRange);
            uutdt.Rows.Add("Accuracy", DataInfoHelper.InputModuleAccuracy);
            uutdt.Rows.Add("Resolution", DataInfoHelper.Resolution);
            uutdt.Rows.Add("Tapping", DataInfoHelper.strTapping);
            uutdt.Rows.Add("AsResult Calibration Date", DataInfoHelper.ExecuteTime);
            uutdt.Rows.Add("AsResult Stroke Mode", DataInfoHelper.strStrokeMode);
            uutdt.Rows.Add("AsResult Temperature", DataInfoHelper.AmbientTemperature);
            uutdt.Rows.Add("AsResult Humidity", DataInfoHelper.Humidity);
            uutdt.Rows.Add("Calibrator", DataInfoHelper.CalibratorModel);
            uutdt.Rows.Add("Serial Number", DataInfoHelper.CalibratorSN);
            uutdt.Rows.Add("Pressure Range Lower", DataInfoHelper.InputingLow);
            uutdt.Rows.Add("Pressure Range Upper", DataInfoHelper.InputingHigh);
            uutdt.Rows.Add("Pressure Range Unit", DataInfoHelper.InputUnitText);

            //UUT
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", uutdt);
            return workbook;
        }

        #endregion

        #region Reference

        /// <summary>
        /// Writes a four-row Reference sheet about the calibrator: model, serial number, custom
        /// name and firmware version.
        /// </summary>
        public IWorkbook SaveReferenceInfo(IWorkbook workbook, string tempFileName)
        {
            DataTable refertdt = new DataTable();
            refertdt.Columns.AddRange(new DataColumn[] {  
                new DataColumn("Name", typeof(string)), 
                new DataColumn("Value", typeof(string))});

            refertdt.Rows.Add("Model", DataInfoHelper.CalibratorModel);
            refertdt.Rows.Add("Serial Number", DataInfoHelper.CalibratorSN);
            refertdt.Rows.Add("Reference CustomName", DataInfoHelper.CustomName);
            refertdt.Rows.Add("Firmware Version", DataInfoHelper.CalibratorVersion);

            //Reference
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "Reference", refertdt);
            return workbook;
        }
        #endregion

        #region asReport
        /// <summary>
        /// Builds the AsReport sheet with three rows. Each Title cell joins a localized resource
        /// label with the input unit in parentheses; e.g. a unit text of "bar" gives "&lt;label&gt;
        /// (bar)". The Tolerance and AsResultMax columns take the values listed after each title.
        /// </summary>
        public IWorkbook SaveAsReportInfo(IWorkbook workbook, string tempFileName)
        {
            DataTable asReporttdt = new DataTable();
            asReporttdt.Columns.AddRange(new DataColumn[] {
                new DataColumn("Title", typeof(string)), 
                new DataColumn("Tolerance", typeof(string)), 
                new DataColumn("AsResultMax", typeof(string))});

            asReporttdt.Rows.Add(string.Format("{0} ({1})", iResource.GetString("Tolerance"), DataInfoHelper.InputUnitText), DataInfoHelper.Tolerance, DataInfoHelper.MaxError);
            asReporttdt.Rows.Add(string.Format("{0} ({1})", iResource.GetString("Max"), DataInfoHelper.InputUnitText), DataInfoHelper.Tolerance, DataInfoHelper.MaxError);
            // In the hysteresis row the same MaxHysteresis value fills both the Tolerance and the
            // AsResultMax column.
            asReporttdt.Rows.Add(string.Format("{0} ({1})", iResource.GetString("Hysteresis"), DataInfoHelper.InputUnitText), DataInfoHelper.MaxHysteresis, DataInfoHelper.MaxHysteresis);
            //AsReport
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "AsReport", asReporttdt);
            return workbook;
        }

        /// <summary>
        /// Builds the tap version of the AsReport sheet. It keeps the tolerance and hysteresis
        /// rows, has no Max row, and adds a TappedChanges row that, like hysteresis, puts one value
        /// in both data columns.
        /// </summary>
        public IWorkbook SaveTapAsReportInfo(IWorkbook workbook, string tempFileName)
        {
            DataTable asReporttdt = new DataTable();
            asReporttdt.Columns.AddRange(new DataColumn[] {                
                new DataColumn("Title", typeof(string)), 
                new DataColumn("Tolerance", typeof(string)), 
                new DataColumn("AsResultMax", typeof(string))});

            asReporttdt.Rows.Add(string.Format("{0} ({1})", iResource.GetString("Tolerance"), DataInfoHelper.InputUnitText), DataInfoHelper.Tolerance, DataInfoHelper.MaxError);
            asReporttdt.Rows.Add(string.Format("{0} ({1})", iResource.GetString("Hysteresis"), DataInfoHelper.InputUnitText), DataInfoHelper.MaxHysteresis, DataInfoHelper.MaxHysteresis);
            asReporttdt.Rows.Add(string.Format("{0} ({1})", iResource.GetString("TappedChanges"), DataInfoHelper.InputUnitText), DataInfoHelper.TappedChanges, DataInfoHelper.TappedChanges);
            //AsReport
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "AsReport", asReporttdt);
            return workbook;
        }

        #endregion

        #region DataTitle

        /// <summary>
        /// Copies the results ListView's column headers into a one-row table for the DataTitle
        /// sheet and leaves out the first ListView column. A view with 6 columns gives COL1..COL5
        /// holding the texts of columns 1..5. A ListView with no columns makes the array size −1,
        /// and the method throws.
        /// </summary>
        public IWorkbook SaveDataTitleInfo(IWorkbook workbook, string tempFileName, System.Windows.Forms.ListView lstTaskDataResult)
        {
            DataTable dataTitletdt = new DataTable();
            for (int i = 0; i < lstTaskDataResult.Columns.Count - 1; i++)
            {
                dataTitletdt.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
            }

            object[] strTitle = new object[lstTaskDataResult.Columns.Count - 1];
            for (int i = 0; i < lstTaskDataResult.Columns.Count - 1; i++)
            {
                // The offset by one makes table column i take ListView column i+1. This matches
                // the COL numbering that SaveCalibrationDataInfo uses for the data rows.
                strTitle[i] = lstTaskDataResult.Columns[i + 1].Text;
            }
            dataTitletdt.Rows.Add(strTitle);
            //DataTitle
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "DataTitle", dataTitletdt);
            return workbook;
        }
        #endregion

        #region AsResultDataInfo

        /// <summary>
        /// Writes one AsResultData sheet per repeat, each holding that cycle's rows from the
        /// results ListView. Rows are read from the ListView groups keyed "Cycle1", "Cycle2" and so
        /// on, and the first ListView column is left out, as in the DataTitle sheet. Of the methods
        /// here, only this one creates the workbook when it is passed null, as an .xls (HSSF)
        /// workbook.
        /// </summary>
        public IWorkbook SaveCalibrationDataInfo(IWorkbook workbook,
            string tempFileName, ResultInfo ResultInfo, System.Windows.Forms.ListView lstTaskDataResult)
        {
            ushort Repeats = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool isOneWay = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay;
            // Sets the number of rows read per cycle: the test point count, doubled when the mode
            // is not one-way. For example, 5 points in two-way mode give 10 rows per sheet.
            int TestPointList = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!isOneWay)
                TestPointList = TestPointList * 2;

            // Creates one table per repeat. With Repeats 0 the array is empty and no AsResultData
            // sheet is written.
            DataTable[] asResultDataInfotdt = new DataTable[Repeats];
            for (int i = 0; i < asResultDataInfotdt.Length; i++)
            {
                asResultDataInfotdt[i] = new DataTable();
            }

            for (int i = 1; i < lstTaskDataResult.Columns.Count; i++)
            {
                for (int j = 0; j < asResultDataInfotdt.Length; j++)
                {
                    asResultDataInfotdt[j].Columns.Add(string.Format("COL{0}", i), typeof(string));
                }
            }

            for (int i = 0; i < asResultDataInfotdt.Length; i++)
            {
                for (int k = 0; k < TestPointList; k++)
                {
                    DataRow drValue = asResultDataInfotdt[i].NewRow();
                    for (int j = 1; j < lstTaskDataResult.Columns.Count; j++)
                    {
                        // An item with fewer sub-items than the table has columns leaves the
                        // remaining cells as DBNull instead of throwing. Each Cycle group must
                        // exist and hold at least TestPointList items, or the lookup fails.
                        if (lstTaskDataResult.Groups[string.Format("Cycle{0}", i + 1)].Items[k].SubItems.Count > j)
                        {
                            // ListView sub-item j goes into table column j−1, which is named COLj.
                            drValue[j - 1] = lstTaskDataResult.Groups[string.Format("Cycle{0}", i + 1)].Items[k].SubItems[j].Text;
                        }
                    }
                    asResultDataInfotdt[i].Rows.Add(drValue);
                }
            }

            if (workbook == null)
                workbook = new HSSFWorkbook();
            // Sheets are named AsResultData1 to AsResultDataN in cycle order; e.g. Repeats 3 gives
            // AsResultData1..3.
            for (int i = 0; i < asResultDataInfotdt.Length; i++)
            {
                //AsResultData
                workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, string.Format("AsResultData{0}", i + 1), asResultDataInfotdt[i]);
            }
            return workbook;
        }
        #endregion

        #region ElectricContact

        /// <summary>
        /// Builds the ElectricContact sheet: a title row, one row per cycle, a set point deviation
        /// row and, when both maximum set point deviations are set, a differential gap row. So
        /// Repeats 3 gives 5 or 6 rows. Cells 0 to 4 are written, so the contact ListView needs at
        /// least six columns to give the table five.
        /// </summary>
        public IWorkbook SaveContactDataInfo(IWorkbook workbook,
            string tempFileName, ResultInfo ResultInfo, System.Windows.Forms.ListView lstTaskDataContact)
        {
            DataTable electricContacttdt = new DataTable();
            ushort Repeats = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool isOneWay = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay;
            int TestPointList = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!isOneWay)
                TestPointList = TestPointList * 2;

            // The table's columns follow the contact ListView minus its first column and are named
            // COL1..COL(n−1).
            for (int i = 1; i < lstTaskDataContact.Columns.Count; i++)
            {
                electricContacttdt.Columns.Add(string.Format("COL{0}", i), typeof(string));
            }

            // The title row is written as ordinary data: the cycle label, then a closed/opened
            // label pair with the unit, twice. The two pairs cover the [i,0] and [i,1] entries of
            // the result arrays.
            DataRow drValueElecTitle = electricContacttdt.NewRow();
            drValueElecTitle[0] = string.Format("{0}", iResource.GetString("GICycle"));
            drValueElecTitle[1] = string.Format("{0}({1})", iResource.GetString("ClosedValue"), DataInfoHelper.InputUnitText);
            drValueElecTitle[2] = string.Format("{0}({1})", iResource.GetString("OpenedValue"), DataInfoHelper.InputUnitText);
            drValueElecTitle[3] = string.Format("{0}({1})", iResource.GetString("ClosedValue"), DataInfoHelper.InputUnitText);
            drValueElecTitle[4] = string.Format("{0}({1})", iResource.GetString("OpenedValue"), DataInfoHelper.InputUnitText);
            electricContacttdt.Rows.Add(drValueElecTitle);
            // Each cycle row is labelled #1, #2 and so on. The closed and open result arrays must
            // hold at least Repeats rows and two columns.
            for (int i = 0; i < Repeats; i++)
            {
                DataRow drValue = electricContacttdt.NewRow();
                drValue[0] = string.Format("#{0}", i + 1);
                drValue[1] = DataInfoHelper.arrClosedResultPoint[i, 0];
                drValue[2] = DataInfoHelper.arrOpenResultPoint[i, 0];
                drValue[3] = DataInfoHelper.arrClosedResultPoint[i, 1];
                drValue[4] = DataInfoHelper.arrOpenResultPoint[i, 1];
                electricContacttdt.Rows.Add(drValue);
            }
            // The deviation row takes index 0 and 1 of the close and open error arrays, in the
            // same column order as the cycle rows.
            DataRow drValueElecStandardError = electricContacttdt.NewRow();
            drValueElecStandardError[0] = string.Format("{0}({1})", iResource.GetString("SetPointDeviation"), DataInfoHelper.InputUnitText);
            drValueElecStandardError[1] = DataInfoHelper.arrCloseError[0];
            drValueElecStandardError[2] = DataInfoHelper.arrOpenError[0];
            drValueElecStandardError[3] = DataInfoHelper.arrCloseError[1];
            drValueElecStandardError[4] = DataInfoHelper.arrOpenError[1];
            electricContacttdt.Rows.Add(drValueElecStandardError);

            // The differential gap row is added only when both maximum set point deviations differ
            // from a TValue built from a null string. The same absolute error fills the closed and
            // the opened cell of each pair.
            if (DataInfoHelper.maxOpenSetPointDiviation != (TValue)(string)null && DataInfoHelper.maxCloseSetPointDiviation != (TValue)(string)null)
            {
                DataRow drValueElecAbsoluteDifference = electricContacttdt.NewRow();
                drValueElecAbsoluteDifference[0] = string.Format("{0}({1})", iResource.GetString("DifferentialGap"), DataInfoHelper.InputUnitText);
                drValueElecAbsoluteDifference[1] = DataInfoHelper.arrAbsoluteError[0];
                drValueElecAbsoluteDifference[2] = DataInfoHelper.arrAbsoluteError[0];
                drValueElecAbsoluteDifference[3] = DataInfoHelper.arrAbsoluteError[1];
                drValueElecAbsoluteDifference[4] = DataInfoHelper.arrAbsoluteError[1];
                electricContacttdt.Rows.Add(drValueElecAbsoluteDifference);
            }

            //ElectricContact
            workbook = ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "ElectricContact", electricContacttdt);
            return workbook;
        }

        #endregion
        #region static

        /// <summary>
        /// Replaces every character that is invalid in a file name or a path with replaceChar. It
        /// escapes all such characters into one regex character class; e.g. "a:b?c" with "_" gives
        /// "a_b_c".
        /// </summary>
        public static string ReplaceInvalidFileChars(string filename, string replaceChar)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(invalidChars)));
            return rgx.Replace(filename, replaceChar);
        }

        /// <summary>
        /// Returns a name, without folder or extension, for which path\name.xls does not yet exist.
        /// On a clash it increments a number found between the first '(' and the first ')', or else
        /// appends " (1)", then checks again recursively. For example, if Report.xls and Report
        /// (1).xls exist, "Report" becomes "Report (1)" and then "Report (2)".
        /// </summary>
        public static string ChangeConflictFileName(string newFileName, string path)
        {
            string _newFileName = string.Empty;
            // The folder is joined with a backslash, and the .xls extension is fixed, which
            // matches the HSSF workbook this class creates.
            string fileName = string.Format(@"{0}\{1}.xls", path, newFileName);
            FileInfo fi = new FileInfo(fileName);
            if (fi.Exists)
            {
                int folder1 = newFileName.IndexOf("(");
                int folder2 = newFileName.IndexOf(")");
                int result = -1;
                // The text between the parentheses must parse as an int; text such as "(a)" goes
                // to the branch that appends " (1)".
                if (folder1 != -1 && folder2 != -1 && folder2 > folder1 && int.TryParse(newFileName.Substring(folder1 + 1, folder2 - folder1 - 1), out result))
                {
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, folder1 + 1), result + 1, newFileName.Substring(folder2));
                    _newFileName = ChangeConflictFileName(newFileName, path);
                }
                else
                {
                    _newFileName = string.Format("{0} (1)", newFileName);
                    _newFileName = ChangeConflictFileName(_newFileName, path);
                }
            }
            else
            {
                _newFileName = newFileName;
            }

            return _newFileName;
        }
        #endregion
    }
}
