/*
 * Builds a calibration report for a BPTask by filling a template workbook sheet by sheet, then
 * saves it and can open it. The first method adds a temperature correction using TempCoefficient
 * and shows temperature columns. The second passes set points and standard values through
 * PressureUnitConversionToHpa and GetHightDataValue before comparing them with the readings. Both
 * compute an error for each cycle and calibration point, build one DataTable per cycle plus
 * reference, task and summary tables, and then send them in a fixed order through ADOExcelCreater.
 * They rely on the form's iProfile, instrument and iResource members, and they report any failure
 * only in a warning message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Selbera.Comm.Data.APC;
using torlaRia.Excel;
using torlaRia.Main.Resource;
using torlaRia.Main.TaskManager;
using System.Diagnostics;
using NPOI.SS.UserModel;
using Aspose.Cells;

namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument : Form
    {
        /// <summary>
        /// 仪仪表报表
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="t"></param>
        /// <param name="isOpen"></param>
        private void ExportAneroidBarometerReport(string fileName, BPTask t, bool isOpen)
        {
            // Everything below runs inside this try: template lookup, data access, table building
            // and file writing. Any exception ends the export early and is reported only by the
            // warning box in the catch. Nothing is rethrown to the caller.
            try
            {
                string ci = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The template path combines the startup folder, the culture read from the
                // profile's "Langs"/"Culture" entry and the fixed "bpAPC" folder. For example, a
                // culture value of "en" gives StartupPath\en\Templates\bpAPC\Aneroid.xls.
                string modelPath = string.Format(@"{0}\{1}\Templates\{2}\Aneroid.xls", Application.StartupPath, ci, "bpAPC");
                // Starts null and is passed through every DataTableToExcel call below, each call
                // receiving the workbook returned by the previous one together with the template
                // path.
                IWorkbook workbook = null;

                // ResolutionBit sets both the rounding of every error and the decimal count of
                // most cells. With a value of 2, errors are rounded to two places and the format
                // "F2" turns 101.3 into "101.30".
                int digital = t.ResolutionBit;

                // Inner process mode means two-way stroke, where descending values are also
                // compared. Any other mode reports only the ascending stroke and fills the
                // descending cells with "-----".
                bool isSuBiao = t.AsFoundProcessMode == Selbera.Comm.Data.APC.TaskProcessMode.Inner;

                List<double> errList = new List<double>();
                // Holds one table per as-found cycle. Entries are created only inside the status
                // check below; when that block is skipped, every entry stays null and is still
                // handed to DataTableToExcel at the end.
                DataTable[] dtAsFound = new DataTable[t.AsFoundCycles];
                // Stays "-----" when the status check skips the as-found pass.
                string maxAsFondError = "-----";
                // The as-found pass runs only for OutTolerance or Normal status. The as-left pass
                // further down runs for OutTolerance or Abnormal, so OutTolerance is the only
                // status that fills both sections.
                if (t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.OutTolerance ||
                    t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.Normal)
                {
                    for (int i = 0; i < t.AsFoundCycles; i++)
                    {
                        dtAsFound[i] = new DataTable();
                        dtAsFound[i].Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint", typeof(string)),
                                                                new DataColumn("Standard(Asc.)", typeof(string)),
                                                                new DataColumn("Standard(Des.)", typeof(string)),
                                                                new DataColumn("Indicator(Asc.)", typeof(string)),
                                                                new DataColumn("Indicator(Des.)", typeof(string)),
                                                                new DataColumn("Tem(Asc.)", typeof(string)),
                                                                new DataColumn("Tem(Des.)", typeof(string)),
                                                                new DataColumn("Indicator Error", typeof(string))});
                        // The returned list is indexed by point j in the loop below, so it needs
                        // at least CalibrationPointNum items for cycle i.
                        List<ProcessCalibrationData> sub = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            // The set point only fills the first column. The error itself comes
                            // from the measured standard, reading and temperature values.
                            double cpv = t.CalibrationPointValue[j];
                            double up = sub[j].StandardValueUp;
                            double down = sub[j].StandardValueDown;
                            double readUp = sub[j].ReadingValueUp;
                            double readDown = sub[j].ReadingValueDown;
                            // The ReadingValueNoTapped fields both fill the temperature columns
                            // and feed the temperature correction below.
                            double tempUp = sub[j].ReadingValueNoTappedUp;
                            double tempDown = sub[j].ReadingValueNoTappedDown;
                            // The error is computed as -(temperature × TempCoefficient) − (reading
                            // − standard) and rounded to digital places. For example, tempUp 2,
                            // coefficient 0.5, readUp 101.3, up 101.0 and digital 2 give -1.0 −
                            // 0.3 = -1.30.
                            double errUp = Math.Round(-tempUp * t.TempCoefficient - (readUp - up), digital);
                            double errDown, ei;
                            if (isSuBiao)
                            {
                                // The descending error uses tempDown for the temperature
                                // correction, so each stroke is corrected with its own
                                // temperature reading.
                                errDown = Math.Round(-tempDown * t.TempCoefficient - (readDown - down), digital);
                                // Keeps whichever stroke error has the larger magnitude, with its
                                // sign, and a tie keeps the ascending value. With errUp -1.30 and
                                // errDown 0.80, the cell shows -1.30.
                                ei = Math.Abs(errUp) >= Math.Abs(errDown) ? errUp : errDown;
                            }
                            else ei = errUp;
                            // Collects one entry per point for every cycle, so the summary figure
                            // below covers the whole as-found run rather than a single cycle.
                            errList.Add(ei);
                            // Cell order matches the eight columns above. Standard values always
                            // use three decimals, while set point, readings, temperatures and
                            // error use digital decimals.
                            dtAsFound[i].Rows.Add(new object[]{cpv.ToString(string.Format("F{0}",digital)),
                                                         up.ToString(string.Format("F{0}",3)),
                                                         isSuBiao?down.ToString(string.Format("F{0}",3)):"-----",
                                                         readUp.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao?readDown.ToString(string.Format("F{0}",digital)):"-----",
                                                         tempUp.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao?tempDown.ToString(string.Format("F{0}",digital)):"-----",
                                                         ei.ToString(string.Format("F{0}",digital))});
                        }
                    }
                    // If AsFoundCycles or CalibrationPointNum is zero, the list is empty and
                    // indexing Count - 1 throws. The catch turns that into the warning box, and no
                    // report is written.
                    errList.Sort(CompareTo);
                    // After ordering with the form's CompareTo, the last element becomes the
                    // as-found summary figure placed on the AsReport sheet.
                    maxAsFondError = errList[errList.Count - 1].ToString(string.Format("F{0}", digital));
                }

                // The as-left stroke mode is taken from its own process mode, so the as-found and
                // as-left sections can differ in stroke mode and in which columns hold "-----".
                bool isSuBiao2 = t.AsLeftProcessMode == Selbera.Comm.Data.APC.TaskProcessMode.Inner;
                List<double> errList2 = new List<double>();
                // As with dtAsFound, entries remain null when the as-left block is skipped, and
                // the array length still drives the AsLeftData sheet loop.
                DataTable[] dtAsLeft = new DataTable[t.AsLeftCycles];
                string maxAsLeftError = "-----";
                if (t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.OutTolerance ||
                    t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.Abnormal)
                {
                    for (int i = 0; i < t.AsLeftCycles; i++)
                    {
                        dtAsLeft[i] = new DataTable();
                        dtAsLeft[i].Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint", typeof(string)),
                                                                new DataColumn("Standard(Asc.)", typeof(string)),
                                                                new DataColumn("Standard(Des.)", typeof(string)),
                                                                new DataColumn("Indicator(Asc.)", typeof(string)),
                                                                new DataColumn("Indicator(Des.)", typeof(string)),
                                                                new DataColumn("Tem(Asc.)", typeof(string)),
                                                                new DataColumn("Tem(Des.)", typeof(string)),
                                                                new DataColumn("Indicator Error", typeof(string))});
                        // Uses the same indexing rule as the as-found pass: cycle i's list must
                        // hold CalibrationPointNum items.
                        List<ProcessCalibrationData> sub = t.GetAsLeftCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            double cpv = t.CalibrationPointValue[j];
                            double up = sub[j].StandardValueUp;
                            double down = sub[j].StandardValueDown;
                            double readUp = sub[j].ReadingValueUp;
                            double readDown = sub[j].ReadingValueDown;
                            double tempUp = sub[j].ReadingValueNoTappedUp;
                            double tempDown = sub[j].ReadingValueNoTappedDown;
                            // Applies the same temperature-corrected formula as the as-found pass,
                            // here to the as-left measurements.
                            double errUp = Math.Round(-tempUp * t.TempCoefficient - (readUp - up), digital);
                            double errDown, ei;
                            if (isSuBiao2)
                            {
                                // As in the as-found pass, the descending correction uses tempDown,
                                // so each stroke is corrected with its own temperature.
                                errDown = Math.Round(-tempDown * t.TempCoefficient - (readDown - down), digital);
                                // Uses the same larger-magnitude choice as before, with ties going
                                // to the ascending error.
                                ei = Math.Abs(errUp) >= Math.Abs(errDown) ? errUp : errDown;
                            }
                            else ei = errUp;
                            // Gathers every as-left cycle and point into one list for the as-left
                            // summary figure.
                            errList2.Add(ei);
                            dtAsLeft[i].Rows.Add(new object[]{cpv.ToString(string.Format("F{0}",digital)),
                                                         up.ToString(string.Format("F{0}",3)),
                                                         isSuBiao2?down.ToString(string.Format("F{0}",3)):"-----",
                                                         readUp.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao2?readDown.ToString(string.Format("F{0}",digital)):"-----",
                                                         tempUp.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao2?tempDown.ToString(string.Format("F{0}",digital)):"-----",
                                                         ei.ToString(string.Format("F{0}",digital))});
                        }
                    }
                    // Orders the list the same way as the as-found one. An empty list throws here
                    // too and ends the export through the catch.
                    errList2.Sort(CompareTo);
                    maxAsLeftError = errList2[errList2.Count - 1].ToString(string.Format("F{0}", digital));
                }

                DataTable dtReference = new DataTable();
                dtReference.Columns.AddRange(new DataColumn[]{new DataColumn("Name", typeof(string)),
                                                              new DataColumn("Value", typeof(string))});
                // The reference rows come from the form's instrument field, not from the task, so
                // they describe the connected instrument at export time.
                dtReference.Rows.Add("Model", instrument.Model);
                dtReference.Rows.Add("Serial Number", instrument.SerialNumber);
                dtReference.Rows.Add("Reference CustomName", instrument.CustomName);
                dtReference.Rows.Add("Firmware Version", instrument.Version);
                // The sheets are filled in a fixed order: Reference, UUT, AsReport, and then the
                // numbered cycle sheets.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, "Reference", dtReference);

                DataTable dtTask = new DataTable();
                dtTask.Columns.AddRange(new DataColumn[]{new DataColumn("Name", typeof(string)),
                                                         new DataColumn("Value", typeof(string))});
                dtTask.Rows.Add("Task Name",t.TaskName);
                // Pressure type is always the localized PressureForm_A string, whatever the task
                // holds.
                dtTask.Rows.Add("Pressure Type",iResource.GetString("PressureForm_A"));
                dtTask.Rows.Add("Range",t.Range);
                // Only the first RangeErrorValue entry is reported, here and in the summary row.
                // An empty array throws and ends the export in the catch.
                dtTask.Rows.Add("Tolerance",t.RangeErrorValue[0].ToString());
                dtTask.Rows.Add("Resolution",t.CheckedVeracityItem);
                dtTask.Rows.Add("Date AsFound", t.AsFoundTime.ToShortDateString());
                // The stroke-mode labels use the same flags that decided whether the descending
                // columns were filled.
                dtTask.Rows.Add("Stroke Mode AsFound", isSuBiao?iResource.GetString("GIStrokeMode_Twoway"):iResource.GetString("GIStrokeMode_Oneway"));
                dtTask.Rows.Add("Temperature AsFound", string.Format("{0}℃", t.AsFoundTemperature.ToString()));
                dtTask.Rows.Add("Humidity AsFound", string.Format("{0}%RH", t.AsFoundHumidity.ToString()));
                // Written as the coefficient followed directly by the input unit, a slash and the
                // temperature unit.
                dtTask.Rows.Add("Temp. Coef.",string.Format("{0}{1}/{2}",t.TempCoefficient.ToString(),t.InputingUnit,t.TempUnit));
                dtTask.Rows.Add("Date AsLeft", t.AsLeftTime.ToShortDateString());
                dtTask.Rows.Add("Stroke Mode AsLeft", isSuBiao2?iResource.GetString("GIStrokeMode_Twoway"):iResource.GetString("GIStrokeMode_Oneway"));
                dtTask.Rows.Add("Temperature AsLeft", string.Format("{0}℃", t.AsLeftTemperature.ToString()));
                dtTask.Rows.Add("Humidity AsLeft", string.Format("{0}%RH", t.AsLeftHumidity.ToString()));
                // Fills the UUT sheet, which shows task settings and the as-found and as-left
                // conditions side by side.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, "UUT", dtTask);

                DataTable dtReport = new DataTable();
                dtReport.Columns.AddRange(new DataColumn[]{new DataColumn("Title", typeof(string)),
                                                           new DataColumn("Tolerance", typeof(string)),
                                                           new DataColumn("MaxError", typeof(string)),
                                                           new DataColumn("MaxHysteresis", typeof(string))});
                // The first summary row holds the localized Tolerance title with OutputingUnit in
                // parentheses and the tolerance value. The as-found figure goes in the column
                // named MaxError and the as-left figure in the column named MaxHysteresis.
                dtReport.Rows.Add(string.Format("{0}({1})", iResource.GetString("Tolerance"), t.OutputingUnit), t.RangeErrorValue[0].ToString(), maxAsFondError, maxAsLeftError);
                // The second row carries only the localized MaxError title; its three value cells
                // are empty strings.
                dtReport.Rows.Add(string.Format("{0}({1})", iResource.GetString("MaxError"), t.OutputingUnit), string.Empty, string.Empty, string.Empty);
                workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, "AsReport", dtReport);
                // Sheet names are numbered from 1, so cycle index 0 fills "AsFoundData1".
                for (int i = 0; i < dtAsFound.Length; i++)
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, string.Format("AsFoundData{0}", i + 1), dtAsFound[i]);
                }
                for (int i = 0; i < dtAsLeft.Length; i++)
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, string.Format("AsLeftData{0}", i + 1), dtAsLeft[i]);
                }


                // Called once, after every sheet has been filled and before the workbook is
                // written.
                ADOExcelCreater.FormulaEvaluator(workbook);

                // Writes the finished workbook to fileName. Whether the output is Excel or PDF is
                // decided inside WriteToExcelOrPDF.
                ADOExcelCreater.WriteToExcelOrPDF(workbook, fileName);

                // Process.Start on a file path hands the saved file to the shell, which opens it
                // in the program associated with its type.
                if (isOpen)
                    Process.Start(fileName);
            }
            catch (Exception ex)
            {
                // Shows only the exception message, with an empty caption. The caller gets no
                // return value or exception to tell that the export failed.
                System.Windows.Forms.MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 仪高表报表
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="t"></param>
        /// <param name="isOpen"></param>
        private void ExportAltimeterReport(string fileName, BPTask t, bool isOpen)
        {
            // Uses the same try/catch structure as the aneroid export: any failure stops the
            // export and is reported only by the message box at the end.
            try
            {
                string ci = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // Follows the same path pattern as the aneroid template, but points to
                // Altimeter.xls.
                string modelPath = string.Format(@"{0}\{1}\Templates\{2}\Altimeter.xls", Application.StartupPath, ci, "bpAPC");
                IWorkbook workbook = null;

                int digital = t.ResolutionBit;

                // As in the aneroid export, Inner mode gives a two-way stroke, and other modes
                // show "-----" in the descending cells.
                bool isSuBiao = t.AsFoundProcessMode == Selbera.Comm.Data.APC.TaskProcessMode.Inner;

                List<double> errList = new List<double>();
                DataTable[] dtAsFound = new DataTable[t.AsFoundCycles];
                string maxAsFondError = "-----";
                // Uses the same status rule as the aneroid export: as-found data is built only for
                // OutTolerance or Normal.
                if (t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.OutTolerance ||
                    t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.Normal)
                {
                    for (int i = 0; i < t.AsFoundCycles; i++)
                    {
                        dtAsFound[i] = new DataTable();
                        // Has six columns: this table has no temperature columns because no
                        // temperature correction is applied.
                        dtAsFound[i].Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint", typeof(string)),
                                                                new DataColumn("Standard(Asc.)", typeof(string)),
                                                                new DataColumn("Standard(Des.)", typeof(string)),
                                                                new DataColumn("Indicator(Asc.)", typeof(string)),
                                                                new DataColumn("Indicator(Des.)", typeof(string)),
                                                                new DataColumn("Indicator Error", typeof(string))});
                        List<ProcessCalibrationData> sub = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            // The kPa set point is passed first through
                            // PressureUnitConversionToHpa with "kPa" and then through
                            // GetHightDataValue with OutputingUnit, so it appears in the same
                            // terms as the converted standard values.
                            double cpv = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", t.CalibrationPointValue[j]));
                            double up = sub[j].StandardValueUp;
                            double down = sub[j].StandardValueDown;
                            double readUp = sub[j].ReadingValueUp;
                            double readDown = sub[j].ReadingValueDown;
                            // Standard values get the same two-step conversion, but the indicator
                            // readings are used as they are. The error below therefore compares
                            // converted standard values with unconverted readings.
                            up = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", up));
                            down = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", down));

                            // The error is standard minus reading, with no temperature term. For
                            // example, up 120.5, readUp 120.0 and digital 1 give 0.5.
                            double errUp = Math.Round(up - readUp, digital);
                            double errDown, ei;
                            if (isSuBiao)
                            {
                                errDown = Math.Round(down - readDown, digital);
                                // Keeps the stroke error with the larger magnitude, and a tie goes
                                // to the ascending value.
                                ei = Math.Abs(errUp) >= Math.Abs(errDown) ? errUp : errDown;
                            }
                            else ei = errUp;
                            errList.Add(ei);
                            // Unlike the aneroid table, standard values here use digital decimals
                            // rather than a fixed three.
                            dtAsFound[i].Rows.Add(new object[]{cpv.ToString(string.Format("F{0}",digital)),
                                                         up.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao?down.ToString(string.Format("F{0}",digital)):"-----",
                                                         readUp.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao?readDown.ToString(string.Format("F{0}",digital)):"-----",
                                                         ei.ToString(string.Format("F{0}",digital))});
                        }
                    }
                    // As in the aneroid export, an empty list throws at the Count - 1 index, and
                    // the catch reports it.
                    errList.Sort(CompareTo);
                    maxAsFondError = errList[errList.Count - 1].ToString(string.Format("F{0}", digital));
                }

                // The as-left stroke mode is decided separately from the as-found mode.
                bool isSuBiao2 = t.AsLeftProcessMode == Selbera.Comm.Data.APC.TaskProcessMode.Inner;
                List<double> errList2 = new List<double>();
                DataTable[] dtAsLeft = new DataTable[t.AsLeftCycles];
                string maxAsLeftError = "-----";
                // As-left data is built only for OutTolerance or Abnormal status.
                if (t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.OutTolerance ||
                    t.Status == Selbera.Comm.Common.Data.DataEnumeration.TestDataType.Abnormal)
                {
                    for (int i = 0; i < t.AsLeftCycles; i++)
                    {
                        dtAsLeft[i] = new DataTable();
                        dtAsLeft[i].Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint", typeof(string)),
                                                                new DataColumn("Standard(Asc.)", typeof(string)),
                                                                new DataColumn("Standard(Des.)", typeof(string)),
                                                                new DataColumn("Indicator(Asc.)", typeof(string)),
                                                                new DataColumn("Indicator(Des.)", typeof(string)),
                                                                new DataColumn("Indicator Error", typeof(string))});
                        List<ProcessCalibrationData> sub = t.GetAsLeftCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            // The as-left set point is converted in the same two steps as the
                            // as-found one.
                            double cpv = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", t.CalibrationPointValue[j]));
                            double up = sub[j].StandardValueUp;
                            double down = sub[j].StandardValueDown;
                            double readUp = sub[j].ReadingValueUp;
                            double readDown = sub[j].ReadingValueDown;
                            // As before, only the standard values are converted; the as-left
                            // readings stay as read.
                            up = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", up));
                            down = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", down));

                            // Uses the same standard-minus-reading error with no temperature term.
                            double errUp = Math.Round(up - readUp, digital);
                            double errDown, ei;
                            if (isSuBiao2)
                            {
                                errDown = Math.Round(down - readDown, digital);
                                ei = Math.Abs(errUp) >= Math.Abs(errDown) ? errUp : errDown;
                            }
                            else ei = errUp;
                            // Collects every as-left cycle and point for the summary figure.
                            errList2.Add(ei);
                            dtAsLeft[i].Rows.Add(new object[]{cpv.ToString(string.Format("F{0}",digital)),
                                                         up.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao2?down.ToString(string.Format("F{0}",digital)):"-----",
                                                         readUp.ToString(string.Format("F{0}",digital)),
                                                         isSuBiao2?readDown.ToString(string.Format("F{0}",digital)):"-----",
                                                         ei.ToString(string.Format("F{0}",digital))});
                        }
                    }
                    errList2.Sort(CompareTo);
                    // The last element after ordering with CompareTo becomes the as-left summary
                    // figure.
                    maxAsLeftError = errList2[errList2.Count - 1].ToString(string.Format("F{0}", digital));
                }

                DataTable dtReference = new DataTable();
                dtReference.Columns.AddRange(new DataColumn[]{new DataColumn("Name", typeof(string)),
                                                              new DataColumn("Value", typeof(string))});
                // The reference rows match the aneroid export and also come from the form's
                // instrument field.
                dtReference.Rows.Add("Model", instrument.Model);
                dtReference.Rows.Add("Serial Number", instrument.SerialNumber);
                dtReference.Rows.Add("Reference CustomName", instrument.CustomName);
                dtReference.Rows.Add("Firmware Version", instrument.Version);
                workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, "Reference", dtReference);

                DataTable dtTask = new DataTable();
                dtTask.Columns.AddRange(new DataColumn[]{new DataColumn("Name", typeof(string)),
                                                         new DataColumn("Value", typeof(string))});
                dtTask.Rows.Add("Task Name", t.TaskName);
                // Pressure type is again the fixed localized PressureForm_A string.
                dtTask.Rows.Add("Pressure Type", iResource.GetString("PressureForm_A"));
                dtTask.Rows.Add("Range", t.Range);
                // Only RangeErrorValue[0] is shown as the tolerance.
                dtTask.Rows.Add("Tolerance", t.RangeErrorValue[0].ToString());
                dtTask.Rows.Add("Resolution", t.CheckedVeracityItem);

                // This UUT table has no Temp. Coef. row, because the altimeter errors use no
                // temperature coefficient.
                dtTask.Rows.Add("Date AsFound", t.AsFoundTime.ToShortDateString());
                dtTask.Rows.Add("Stroke Mode AsFound", isSuBiao ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway"));
                dtTask.Rows.Add("Temperature AsFound", string.Format("{0}℃", t.AsFoundTemperature.ToString()));
                dtTask.Rows.Add("Humidity AsFound", string.Format("{0}%RH", t.AsFoundHumidity.ToString()));

                dtTask.Rows.Add("Date AsLeft", t.AsLeftTime.ToShortDateString());
                dtTask.Rows.Add("Stroke Mode AsLeft", isSuBiao2 ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway"));
                dtTask.Rows.Add("Temperature AsLeft", string.Format("{0}℃", t.AsLeftTemperature.ToString()));
                dtTask.Rows.Add("Humidity AsLeft", string.Format("{0}%RH", t.AsLeftHumidity.ToString()));
                // Fills the UUT sheet in this template in the same order as the aneroid report.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, "UUT", dtTask);

                DataTable dtReport = new DataTable();
                dtReport.Columns.AddRange(new DataColumn[]{new DataColumn("Title", typeof(string)),
                                                           new DataColumn("Tolerance", typeof(string)),
                                                           new DataColumn("MaxError", typeof(string)),
                                                           new DataColumn("MaxHysteresis", typeof(string))});
                // Uses the same summary layout as the aneroid report: the as-found figure sits
                // under MaxError and the as-left figure under MaxHysteresis.
                dtReport.Rows.Add(string.Format("{0}({1})", iResource.GetString("Tolerance"), t.OutputingUnit), t.RangeErrorValue[0].ToString(), maxAsFondError, maxAsLeftError);
                dtReport.Rows.Add(string.Format("{0}({1})", iResource.GetString("MaxError"), t.OutputingUnit), string.Empty, string.Empty, string.Empty);
                workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, "AsReport", dtReport);
                // Cycle tables go to "AsFoundData1" onward, including null entries when the
                // as-found pass was skipped.
                for (int i = 0; i < dtAsFound.Length; i++)
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, string.Format("AsFoundData{0}", i + 1), dtAsFound[i]);
                }
                // As-left tables go to "AsLeftData1" onward in the same way.
                for (int i = 0; i < dtAsLeft.Length; i++)
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, modelPath, string.Format("AsLeftData{0}", i + 1), dtAsLeft[i]);
                }

                // Runs once after all sheets are filled and before saving.
                ADOExcelCreater.FormulaEvaluator(workbook);

                // Saves to fileName through the same writer as the aneroid report.
                ADOExcelCreater.WriteToExcelOrPDF(workbook, fileName);

                // Opens the saved file only when the caller asked for it, and only if every
                // earlier step succeeded.
                if (isOpen)
                    Process.Start(fileName);
            }
            catch (Exception ex)
            {
                // Shows only the exception message in a warning box with an empty caption, and
                // nothing is returned to signal the failure.
                System.Windows.Forms.MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
