/*
 * Builds calibration reports for pressure transmitter and pressure switch tasks by filling Excel
 * templates, and exports every task in the task list in one pass. Each export method derives
 * per-point or per-cycle figures from a BPTask and places them in DataTables. It then hands each
 * table to ADOExcelCreater under a sheet name, passing one workbook through every call before
 * formulas are evaluated and the file is written. ExportAllTask asks for a folder, builds a file
 * name per task that clashes with no existing file, and dispatches on the task type. The snapshot
 * handlers read and delete snapshots held by the connected instrument through its iAPC interface
 * and keep the list view numbering in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm;
using torlaRia.Main.DataRecord.DB;
using torlaRia.Excel;
using System.Diagnostics;
using NPOI.SS.UserModel;
using Selbera.Comm.Common.Data;
using RS232Driver;
using TestDataType = Selbera.Comm.Common.Data.DataEnumeration.TestDataType;
namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// APC仪表界面
    /// </summary>
    public partial class apcInstrument : Form
    {
        /// <summary>
        /// 导出变送器报表
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="t"></param>
        /// <param name="isOpen"></param>
        private void ExportTransmittersReport(string fileName, BPTask t, bool isOpen)
        {
            // Any exception raised while reading task data or writing the workbook is caught below
            // and shown in a message box, so a failed export returns normally; ExportAllTask
            // therefore goes on to the next task.
            try
            {
                // The culture setting from the profile picks the language folder of the template,
                // giving StartupPath\<culture>\Templates\bpAPC\Transmitters.xls.
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                string templatesPath = string.Format("{0}\\{1}\\Templates\\{2}\\Transmitters.xls", System.Windows.Forms.Application.StartupPath, culture, "bpAPC");//模板路径
                // Starts null; the first DataTableToExcel call receives it together with the
                // template path, and every later call gets the workbook returned by the call
                // before it.
                IWorkbook workbook = null;//创建NPOI作用的workbook
                // Set points, readings and errors are written with four decimals; standard values
                // are written with three.
                int sigDigits = 4;
                // As-found and as-left can use different stroke modes, so each section keeps its
                // own flag; it decides whether descending values, the descending error and the
                // maximum hysteresis appear.
                bool isBidirectional = t.AsFoundProcessMode == TaskProcessMode.Bidirectional;
                List<double> AsFoundErrorsList = new List<double>();
                List<double> AsFoundHystsList = new List<double>();
                // One table per as-found cycle; the array length alone decides how many
                // AsFoundData sheets are written further down.
                DataTable[] AsFoundDataTables = new DataTable[t.AsFoundCycles];//AsFound数据
                // Dashes are shown when a section is not measured or, for hysteresis, when the
                // stroke mode is one-way.
                string AsFoundMaxE = "-----";
                string AsFoundMaxH = "-----";

                // Found or Both enables the as-found pass; with Left alone these tables are not
                // filled and both maxima keep their dashes.
                if (t.Status == TestDataType.Found || t.Status == TestDataType.Both)
                {
                    for (int cycle = 0; cycle < t.AsFoundCycles; cycle++)
                    {
                        AsFoundDataTables[cycle] = new DataTable();
                        // Six text columns; in one-way mode the Standard(Des.) and Indicator(Des.)
                        // cells receive dashes instead of numbers.
                        AsFoundDataTables[cycle].Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint",typeof(string)),
                        new DataColumn("Standard(Asc.)",typeof(string)),new DataColumn("Standard(Des.)",typeof(string)),new DataColumn("Indicator(Asc.)",typeof(string)),
                        new DataColumn("Indicator(Des.)",typeof(string)),new DataColumn("Indicator Error",typeof(string))});

                        // Gives the entries for this cycle, read by the same index i as
                        // t.CalibrationPointValue.
                        List<ProcessCalibrationData> AsFoundCalData = t.GetAsFoundCalibrationData(t.CalibrationPointNum, cycle);
                        for (int i = 0; i < t.CalibrationPointNum; i++)
                        {
                            // The set point is on the Outputing scale; the code below maps it onto
                            // the Inputing scale to get the value a reading should show.
                            double setPoint = t.CalibrationPointValue[i];
                            double stdValue = AsFoundCalData[i].StandardValueUp;
                            double stdValueDown = AsFoundCalData[i].StandardValueDown;//标准表值
                            double readingValue = AsFoundCalData[i].ReadingValueUp;
                            double readingValueDown = AsFoundCalData[i].ReadingValueDown;//表头读数
                            double inputFloor = t.InputingLow;
                            double inputTop = t.InputingHigh;
                            double outputFloor = t.OutputingLow;
                            double outputTop = t.OutputingHigh;

                            //计算转化值和误差
                            double a = 1;//传感器系数
                            double setPointConvered = 1;//转化测点值
                            if (t.XmittransferFuncion.Equals("线性"))
                            {
                                // Slope from the output span to the input span. Example: output 4
                                // to 20 and input 0 to 100 give a = 100 / 16 = 6.25.
                                a = (inputTop - inputFloor) / (outputTop - outputFloor);
                                // The reading is corrected by how far the standard missed the set
                                // point, scaled by a and rounded. Example: set point 12, standard
                                // 12.016 and a = 6.25 give a correction of -0.1, so a reading of
                                // 50.2 becomes 50.1.
                                readingValue += Math.Round((setPoint - stdValue) * a, sigDigits);
                                readingValueDown += Math.Round((setPoint - stdValueDown) * a, sigDigits);
                                // With the same ranges, set point 12 maps to 6.25 * (12 - 4) + 0 =
                                // 50, the expected reading.
                                setPointConvered = a * (setPoint - outputFloor) + inputFloor;
                            }
                            else
                            {
                                // Square-root transfer: the input span is scaled by the square
                                // root of the fraction of the output span, keeping the sign of
                                // setPoint - outputFloor. Example: output 4 to 20, input 0 to 100
                                // and set point 8 give sqrt(4 / 16) = 0.5, so 50.
                                setPointConvered = (setPoint - outputFloor >= 0 ? 1 : -1) * Math.Sqrt(Math.Abs(setPoint - outputFloor) / (outputTop - outputFloor)) * (inputTop - inputFloor) + inputFloor;

                                // The standard value goes through the same square-root curve. Its
                                // distance from the converted set point, signed by whether the
                                // standard lies above or below the set point, is taken off the
                                // ascending reading. Example: a standard of 8.08 maps to 100 *
                                // sqrt(4.08 / 16) ≈ 50.498, so about 0.498 is subtracted.
                                double standardP = (stdValue - setPoint >= 0 ? 1 : -1) * Math.Abs(Math.Sqrt(Math.Abs(stdValue - outputFloor) / (outputTop - outputFloor)) * (inputTop - inputFloor) + inputFloor - setPointConvered);
                                readingValue -= standardP;

                                // The same correction is applied to the descending reading, using
                                // the descending standard value.
                                double standardN = (stdValueDown - setPoint >= 0 ? 1 : -1) * Math.Abs(Math.Sqrt(Math.Abs(stdValueDown - outputFloor) / (outputTop - outputFloor)) * (inputTop - inputFloor) + inputFloor - setPointConvered);
                                readingValueDown -= standardN;
                            }
                            // Hysteresis is the absolute gap between the corrected descending and
                            // ascending readings, each rounded to sigDigits. It is collected in
                            // one-way mode too, but only reported in two-way mode.
                            double indicatorError = Math.Abs(Math.Round(readingValueDown, sigDigits) - Math.Round(readingValue, sigDigits));
                            // Error is the corrected ascending reading minus the rounded expected
                            // value. Example: corrected 50.1 against expected 50 gives 0.1.
                            double error = readingValue - Math.Round(setPointConvered, sigDigits);
                            double errorOut = error;
                            if (isBidirectional)
                            {
                                double errorDown = readingValueDown - Math.Round(setPointConvered, sigDigits);
                                // In two-way mode the error with the larger magnitude is kept, and
                                // the ascending one wins a tie. Example: up 0.1 and down -0.15
                                // give -0.15.
                                errorOut = Math.Abs(error) >= Math.Abs(errorDown) ? error : errorDown;
                            }
                            // Both lists gather values from every point of every cycle, so the
                            // maxima below cover the whole as-found run.
                            AsFoundHystsList.Add(indicatorError);
                            AsFoundErrorsList.Add(errorOut);

                            // The row shows the raw readings from AsFoundCalData, not the
                            // corrected ones, next to the error computed from the corrected
                            // values.
                            AsFoundDataTables[cycle].Rows.Add(new object[]{setPoint.ToString(string.Format("F{0}", sigDigits)),stdValue.ToString(string.Format("F{0}", 3)),
                            isBidirectional?stdValueDown.ToString(string.Format("F{0}", 3)):"-----",AsFoundCalData[i].ReadingValueUp.ToString(string.Format("F{0}", sigDigits)),
                            isBidirectional?AsFoundCalData[i].ReadingValueDown.ToString(string.Format("F{0}", sigDigits)):"-----",errorOut.ToString(string.Format("F{0}", sigDigits))});
                        }
                    }
                    // After ordering with CompareTo, the last element is the one reported as the
                    // maximum hysteresis; with no calibration points the index throws, and the
                    // catch turns that into a message box.
                    AsFoundHystsList.Sort(new Comparison<double>(CompareTo));
                    AsFoundMaxH = isBidirectional ? AsFoundHystsList[AsFoundHystsList.Count - 1].ToString(string.Format("F{0}", sigDigits)) : "-----";
                    AsFoundErrorsList.Sort(new Comparison<double>(CompareTo));
                    // The maximum error is likewise the last element of the signed errors as
                    // ordered by CompareTo.
                    AsFoundMaxE = AsFoundErrorsList[AsFoundErrorsList.Count - 1].ToString(string.Format("F{0}", sigDigits));
                }

                // The as-left pass repeats the as-found calculation with the as-left stroke mode,
                // cycle count and data.
                bool isBidirectionalAsLeft = t.AsLeftProcessMode == TaskProcessMode.Bidirectional;
                List<double> AsLeftErrorsList = new List<double>();
                List<double> AsLeftHystsList = new List<double>();
                DataTable[] AsLeftDataTables = new DataTable[t.AsLeftCycles];//AsLeft数据
                string AsLeftMaxE = "-----";
                string AsLeftMaxH = "-----";


                if (t.Status == TestDataType.Left || t.Status == TestDataType.Both)
                {
                    for (int cycle = 0; cycle < t.AsLeftCycles; cycle++)
                    {
                        AsLeftDataTables[cycle] = new DataTable();
                        AsLeftDataTables[cycle].Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint",typeof(string)),
                        new DataColumn("Standard(Asc.)",typeof(string)),new DataColumn("Standard(Des.)",typeof(string)),new DataColumn("Indicator(Asc.)",typeof(string)),
                        new DataColumn("Indicator(Des.)",typeof(string)),new DataColumn("Indicator Error",typeof(string))});

                        // Gives the as-left entries for this cycle, in calibration point order.
                        List<ProcessCalibrationData> AsLeftCalData = t.GetAsLeftCalibrationData(t.CalibrationPointNum, cycle);
                        for (int i = 0; i < t.CalibrationPointNum; i++)
                        {
                            double setPoint = t.CalibrationPointValue[i];
                            // Unlike the as-found pass, the standard values are rounded to three
                            // decimals before they enter the correction, so the corrections use
                            // the same figures the table prints.
                            double stdValue = Math.Round((double)AsLeftCalData[i].StandardValueUp, 3);
                            double stdValueDown = Math.Round((double)AsLeftCalData[i].StandardValueDown, 3);//标准表值
                            double readingValue = AsLeftCalData[i].ReadingValueUp;
                            double readingValueDown = AsLeftCalData[i].ReadingValueDown;//表头读数
                            double inputFloor = t.InputingLow;
                            double inputTop = t.InputingHigh;
                            double outputFloor = t.OutputingLow;
                            double outputTop = t.OutputingHigh;

                            //计算转化值和误差
                            double a = 1;//传感器系数
                            double setPointConvered = 1;//转化测点值
                            if (t.XmittransferFuncion.Equals("线性"))
                            {
                                // Same slope and correction as the as-found linear branch, applied
                                // to the rounded standards.
                                a = (inputTop - inputFloor) / (outputTop - outputFloor);
                                readingValue += Math.Round((setPoint - stdValue) * a, sigDigits);
                                readingValueDown += Math.Round((setPoint - stdValueDown) * a, sigDigits);
                                setPointConvered = a * (setPoint - outputFloor) + inputFloor;
                            }
                            else
                            {
                                // Same square-root mapping as the as-found branch; the sign of
                                // setPoint - outputFloor is kept before scaling.
                                setPointConvered = (setPoint - outputFloor >= 0 ? 1 : -1) * Math.Sqrt(Math.Abs(setPoint - outputFloor) / (outputTop - outputFloor)) * (inputTop - inputFloor) + inputFloor;

                                double standardP = (stdValue - setPoint >= 0 ? 1 : -1) * Math.Abs(Math.Sqrt(Math.Abs(stdValue - outputFloor) / (outputTop - outputFloor)) * (inputTop - inputFloor) + inputFloor - setPointConvered);
                                readingValue -= standardP;

                                double standardN = (stdValueDown - setPoint >= 0 ? 1 : -1) * Math.Abs(Math.Sqrt(Math.Abs(stdValueDown - outputFloor) / (outputTop - outputFloor)) * (inputTop - inputFloor) + inputFloor - setPointConvered);
                                readingValueDown -= standardN;
                            }
                            // Rounded difference of the corrected readings, reported only when
                            // isBidirectionalAsLeft is set.
                            double indicatorError = Math.Abs(Math.Round(readingValueDown, sigDigits) - Math.Round(readingValue, sigDigits));
                            double error = readingValue - Math.Round(setPointConvered, sigDigits);
                            double errorOut = error;
                            if (isBidirectionalAsLeft)
                            {
                                double errorDown = readingValueDown - Math.Round(setPointConvered, sigDigits);
                                // Larger-magnitude error wins, and the ascending one on a tie, as
                                // in the as-found pass.
                                errorOut = Math.Abs(error) >= Math.Abs(errorDown) ? error : errorDown;
                            }
                            AsLeftHystsList.Add(indicatorError);
                            AsLeftErrorsList.Add(errorOut);

                            AsLeftDataTables[cycle].Rows.Add(new object[]{setPoint.ToString(string.Format("F{0}", sigDigits)),stdValue.ToString(string.Format("F{0}", 3)),
                            isBidirectionalAsLeft?stdValueDown.ToString(string.Format("F{0}", 3)):"-----",AsLeftCalData[i].ReadingValueUp.ToString(string.Format("F{0}", sigDigits)),
                            isBidirectionalAsLeft?AsLeftCalData[i].ReadingValueDown.ToString(string.Format("F{0}", sigDigits)):"-----",errorOut.ToString(string.Format("F{0}", sigDigits))});
                        }
                    }
                    // Ordered with CompareTo; the last element gives the as-left maxima for
                    // hysteresis and error.
                    AsLeftHystsList.Sort(new Comparison<double>(CompareTo));
                    AsLeftMaxH = isBidirectionalAsLeft ? AsLeftHystsList[AsLeftHystsList.Count - 1].ToString(string.Format("F{0}", sigDigits)) : "-----";
                    AsLeftErrorsList.Sort(new Comparison<double>(CompareTo));
                    AsLeftMaxE = AsLeftErrorsList[AsLeftErrorsList.Count - 1].ToString(string.Format("F{0}", sigDigits));
                }


                // The Reference sheet describes the connected instrument and is filled from
                // this.instrument, not from the task.
                DataTable dataTableRef = new DataTable();
                dataTableRef.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
                dataTableRef.Rows.Add(new object[] { "Model", this.instrument.Model });
                dataTableRef.Rows.Add(new object[] { "Serial Number", this.instrument.SerialNumber });
                dataTableRef.Rows.Add(new object[] { "Reference CustomName", this.instrument.CustomName });
                dataTableRef.Rows.Add(new object[] { "Firmware Version", this.instrument.Version });
                // The sheet name tells ADOExcelCreater which template sheet receives the table.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "Reference", dataTableRef);

                DataTable dataTableUUT = new DataTable();
                dataTableUUT.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
                dataTableUUT.Rows.Add(new object[] { "Task Name", t.TaskName });
                dataTableUUT.Rows.Add(new object[] { "Pressure Type", torlaRia.Main.Resource.iResource.GetString("PressureForm_A") });
                dataTableUUT.Rows.Add(new object[] { "Range", t.Range });
                // Tolerance is the input span times CheckedVeracityValue, rounded to four
                // decimals, with the unit in brackets. Example: span 100 and 0.0025 give ±0.25
                // followed by the unit.
                dataTableUUT.Rows.Add(new object[] { "Tolerance", string.Format("±"+(Math.Round((t.InputingHigh - t.InputingLow) * t.CheckedVeracityValue,4).ToString()+ "({0})"), t.InputingUnit) });
                dataTableUUT.Rows.Add(new object[] { "Accuracy", t.CheckedVeracityItem });
                dataTableUUT.Rows.Add(new object[] { "Measure", t.Signal });
                // Any transfer function text other than the linear one is labelled square root, as
                // in the else branch of the calculation.
                dataTableUUT.Rows.Add(new object[] { "TransferFcn", t.XmittransferFuncion.Equals("线性") ? torlaRia.Main.Resource.iResource.GetString("TransferFunction_Linear") : torlaRia.Main.Resource.iResource.GetString("TransferFunction_SqRoot") });
                dataTableUUT.Rows.Add(new object[] { "Date AsFound", t.AsFoundTime.ToShortDateString() });
                dataTableUUT.Rows.Add(new object[] { "Stroke Mode AsFound", isBidirectional ? torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Twoway") : torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Oneway") });
                dataTableUUT.Rows.Add(new object[] { "Temperature AsFound", string.Format("{0}℃",t.AsFoundTemperature.ToString()) });
                dataTableUUT.Rows.Add(new object[] { "Humidity AsFound", string.Format("{0}%RH", t.AsFoundHumidity.ToString()) });
                dataTableUUT.Rows.Add(new object[] { "Date AsLeft", t.AsLeftTime.ToShortDateString() });
                dataTableUUT.Rows.Add(new object[] { "Stroke Mode AsLeft", isBidirectionalAsLeft ? torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Twoway") : torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Oneway") });
                dataTableUUT.Rows.Add(new object[] { "Temperature AsLeft", string.Format("{0}℃", t.AsLeftTemperature.ToString()) });
                dataTableUUT.Rows.Add(new object[] { "Humidity AsLeft", string.Format("{0}%RH", t.AsLeftHumidity.ToString()) });
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "UUT", dataTableUUT);

                // Summary sheet: row one pairs the signed tolerance with the as-found and as-left
                // maximum errors, row two pairs the unsigned tolerance with the maximum hysteresis
                // values.
                DataTable dataTableAsReport = new DataTable();
                dataTableAsReport.Columns.AddRange(new DataColumn[] { new DataColumn("Title", typeof(string)), new DataColumn("Tolerance", typeof(string)), new DataColumn("MaxError", typeof(string)), new DataColumn("MaxHysteresis", typeof(string)) });
                dataTableAsReport.Rows.Add(new object[] { string.Format(torlaRia.Main.Resource.iResource.GetString("Tolerance")+"({0})",t.InputingUnit),string.Format("±" + Math.Round((t.InputingHigh - t.InputingLow) * t.CheckedVeracityValue, 4).ToString()+"({0})", t.InputingUnit),AsFoundMaxE,AsLeftMaxE});
                dataTableAsReport.Rows.Add(new object[] { string.Format(torlaRia.Main.Resource.iResource.GetString("MaxError")+"({0})", t.InputingUnit), string.Format(Math.Round((t.InputingHigh - t.InputingLow) * t.CheckedVeracityValue, 4).ToString()+"({0})", t.InputingUnit), AsFoundMaxH, AsLeftMaxH });
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "AsReport", dataTableAsReport);                

                // Sheet names are numbered from 1, so cycle 0 goes to AsFoundData1, cycle 1 to
                // AsFoundData2, and so on.
                for (int i = 0; i < AsFoundDataTables.Length; i++)
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, string.Format("AsFoundData{0}"
                        , i + 1), AsFoundDataTables[i]);
                }

                for (int i = 0; i < AsLeftDataTables.Length; i++)
                {
                    workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, string.Format("AsLeftData{0}"
                        , i + 1), AsLeftDataTables[i]);
                }

                // Formulas are evaluated after every sheet is filled, so template formulas see the
                // written values; the workbook is then written to fileName, whose extension the
                // caller chooses.
                ADOExcelCreater.FormulaEvaluator(workbook);
                ADOExcelCreater.WriteToExcelOrPDF(workbook, fileName);//提炼一个方法作写入excel文件之用,两处用到
                // isOpen opens the finished file with its associated program; ExportAllTask always
                // passes false.
                if (isOpen) System.Diagnostics.Process.Start(fileName);
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// 导出开关报表
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="t"></param>
        /// <param name="isOpen"></param>
        private void ExportSwitchesReport(string fileName, BPTask t, bool isOpen)
        {
            // As in the transmitter export, any failure ends in a message box rather than an
            // exception to the caller.
            try
            {
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                string templatesPath = String.Format("{0}\\{1}\\Templates\\{2}\\Switch.xls", System.Windows.Forms.Application.StartupPath, culture, "bpAPC");//模板路径
                IWorkbook workbook = null;//创建NPOI作用的workbook
                // Switch values and the derived figures are rounded and written with two decimals.
                int sigDigits = 2;
                bool isBidirectional = t.AsFoundProcessMode == TaskProcessMode.Bidirectional;
                // Holds the running sum of trip values inside the loop and becomes the mean error
                // after it.
                double MaxEA = 0;//MaxError

                // Collects the trip value of each cycle; the spread of this list is reported as
                // hysteresis.
                List<double> ValueListA = new List<double>();
                double MaxHyA = 0;//MaxHystersis
                double SetPointMeanDivergenccA = 0;
                // Sums the per-cycle difference between the two switch values and is then averaged
                // to give the mean deadband.
                double BandEDA = 0;

                DataTable dataTableAsFound = new DataTable();
                if (t.Status == TestDataType.Found || t.Status == TestDataType.Both)
                {
                    // One entry per cycle, read by the cycle index.
                    List<PressureSwitchCalibrationData> AsFounds = t.AsFoundPressureSwitchCalData;

                    // The third column has no type given, so DataColumn uses string by default.
                    dataTableAsFound.Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint",typeof(string)),
                new DataColumn("Standard(Asc.)",typeof(string)),new DataColumn("Standard(Des.)")});
                    for (int i = 0; i < t.AsFoundCycles; i++)
                    {
                        double tripPoint = t.STSetpoint;
                        double stdValueI = AsFounds[i].SwitchValueI;
                        // The trip type picks the value compared with the set point: SwitchValueI
                        // for a high-pressure trip, SwitchValueII otherwise.
                        double stdValueII = AsFounds[i].SwitchValueII;
                        //计算最大误差
                        if (t.TripType == PressureSwitchTripType.HighPressureTrip)
                            MaxEA += stdValueI;
                        else
                            MaxEA += stdValueII;

                        if (t.TripType == PressureSwitchTripType.HighPressureTrip)
                            ValueListA.Add(stdValueI);
                        else
                            ValueListA.Add(stdValueII);

                        // Example: switch values 10.1 and 9.6 add 0.5 to the deadband sum.
                        BandEDA += stdValueI - stdValueII;

                        dataTableAsFound.Rows.Add(new object[] { tripPoint.ToString(string.Format("F{0}", sigDigits)), stdValueI.ToString(string.Format("F{0}", sigDigits)),stdValueII.ToString(string.Format("F{0}", sigDigits)) });

                    }
                    // This is the mean trip value over t.AsFoundCycles minus the set point. Readings
                    // of 10.1, 10.2 and 10.0 with a set point of 10 give a mean of 10.1 and an
                    // error of 0.10.
                    MaxEA = Math.Round(MaxEA / t.AsFoundCycles - t.STSetpoint, sigDigits);
                    // After ordering with CompareTo, the last element minus the first is reported;
                    // with readings 10.0, 10.1 and 10.2 in that order it is 0.20.
                    ValueListA.Sort(new Comparison<double>(CompareTo));
                    MaxHyA = Math.Round(ValueListA[ValueListA.Count - 1] - ValueListA[0], sigDigits);
                    // Mean deadband over the cycles. Example: differences 0.5, 0.4 and 0.6 average
                    // to 0.50.
                    BandEDA /= t.AsFoundCycles;
                    BandEDA = Math.Round(BandEDA, sigDigits);
                    // The mean deadband is checked against the Inputing limits. Inside the open
                    // range gives 0, above gives the excess over InputingHigh, below gives the
                    // negative shortfall from InputingLow. Example: limits 0.3 to 0.8 and a
                    // deadband of 0.9 give 0.10. A value exactly on a limit matches no branch and
                    // leaves the initial 0.
                    if (BandEDA > t.InputingLow && BandEDA < t.InputingHigh)
                    {
                        SetPointMeanDivergenccA = 0;
                    }
                    else if (BandEDA > t.InputingHigh)
                    {
                        SetPointMeanDivergenccA = BandEDA - t.InputingHigh;
                    }
                    else if (BandEDA < t.InputingLow)
                    {
                        SetPointMeanDivergenccA = BandEDA - t.InputingLow;
                    }
                    SetPointMeanDivergenccA = Math.Round(SetPointMeanDivergenccA, sigDigits);
                }

                bool isBidirectionalAsLeft = t.AsLeftProcessMode == TaskProcessMode.Bidirectional;

                // The as-left figures mirror the as-found ones and use t.AsLeftCycles and the
                // as-left switch data.
                double MaxELeft = 0;//MaxError
                List<double> ValueList = new List<double>();
                double MaxHyLeft = 0;//MaxHystersis
                double BandED = 0;
                double SetPointMeanDivergencc = 0;


                DataTable dataTableAsLeft = new DataTable();
                if (t.Status == TestDataType.Left || t.Status == TestDataType.Both)
                {
                    // One as-left entry per cycle, read by the cycle index.
                    List<PressureSwitchCalibrationData> AsLefts = t.AsLeftPressureSwitchCalData;
                    dataTableAsLeft.Columns.AddRange(new DataColumn[]{new DataColumn("SetPoint",typeof(string)),
                new DataColumn("Standard(Asc.)",typeof(string)),new DataColumn("Standard(Des.)")});

                    for (int i = 0; i < t.AsLeftCycles; i++)
                    {
                        double tripPoint = t.STSetpoint;
                        double stdValueI = AsLefts[i].SwitchValueI;
                        double stdValueII = AsLefts[i].SwitchValueII;

                        //计算最大误差
                        if (t.TripType == PressureSwitchTripType.HighPressureTrip)
                            MaxELeft += stdValueI;
                        else
                            MaxELeft += stdValueII;

                        // The same trip-type choice as in the as-found pass decides which value
                        // enters the spread.
                        if (t.TripType == PressureSwitchTripType.HighPressureTrip)
                            ValueList.Add(stdValueI);
                        else
                            ValueList.Add(stdValueII);

                        BandED += stdValueI - stdValueII;

                        dataTableAsLeft.Rows.Add(new object[] { tripPoint.ToString(string.Format("F{0}", sigDigits)), stdValueI.ToString(string.Format("F{0}", sigDigits)),stdValueII.ToString(string.Format("F{0}", sigDigits)) });
                    }
                    // The as-left error is computed like the as-found one, divided by
                    // t.AsLeftCycles.
                    MaxELeft = Math.Round(MaxELeft / t.AsLeftCycles - t.STSetpoint, sigDigits);
                    // Spread of as-left trip values, taken as the last minus the first after
                    // ordering with CompareTo.
                    ValueList.Sort(new Comparison<double>(CompareTo));
                    MaxHyLeft = Math.Round(ValueList[ValueList.Count - 1] - ValueList[0], sigDigits);
                    BandED /= t.AsLeftCycles;
                    BandED = Math.Round(BandED, sigDigits);

                    // Same limit check as the as-found deadband, including the 0 left for a value
                    // exactly on a limit.
                    if (BandED > t.InputingLow && BandED < t.InputingHigh)
                    {
                        SetPointMeanDivergencc = 0;
                    }
                    else if (BandED > t.InputingHigh)
                    {
                        SetPointMeanDivergencc = BandED - t.InputingHigh;
                    }
                    else if (BandED < t.InputingLow)
                    {
                        SetPointMeanDivergencc = BandED - t.InputingLow;
                    }
                    SetPointMeanDivergencc = Math.Round(SetPointMeanDivergencc, sigDigits);
                }

                // The same Reference sheet as in the transmitter report, describing the connected
                // instrument.
                DataTable dataTableRef = new DataTable();
                dataTableRef.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
                dataTableRef.Rows.Add(new object[] { "Model", this.instrument.Model });
                dataTableRef.Rows.Add(new object[] { "Serial Number", this.instrument.SerialNumber });
                dataTableRef.Rows.Add(new object[] { "Reference CustomName", this.instrument.CustomName });
                dataTableRef.Rows.Add(new object[] { "Firmware Version", this.instrument.Version });
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "Reference", dataTableRef);

                DataTable dataTableUUT = new DataTable();
                dataTableUUT.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
                dataTableUUT.Rows.Add(new object[] { "Task Name", t.TaskName });
                dataTableUUT.Rows.Add(new object[] { "Pressure Type", torlaRia.Main.Resource.iResource.GetString("PressureForm_A") });
                dataTableUUT.Rows.Add(new object[] { "Range", t.Range });
                dataTableUUT.Rows.Add(new object[] { "Deadband", t.SwitchRange });
                // The UUT tolerance comes from the first element of RangeErrorValue with the
                // output unit, not from the Inputing span as in the transmitter report.
                dataTableUUT.Rows.Add(new object[] { "Tolerance", string.Format("±" + t.RangeErrorValue[0].ToString() + "({0})", t.OutputingUnit) });
                dataTableUUT.Rows.Add(new object[] { "TripPoint", t.STSetpoint.ToString(string.Format("F{0}",sigDigits)) });
                dataTableUUT.Rows.Add(new object[] { "Trip Type", t.TripType == PressureSwitchTripType.HighPressureTrip ? torlaRia.Main.Resource.iResource.GetString("Switch_High") : torlaRia.Main.Resource.iResource.GetString("Switch_Low") });
                dataTableUUT.Rows.Add(new object[] { "Date AsFound", t.AsFoundTime.ToShortDateString() });
                dataTableUUT.Rows.Add(new object[] { "Temperature AsFound", string.Format("{0}℃", t.AsFoundTemperature.ToString()) });
                dataTableUUT.Rows.Add(new object[] { "Humidity AsFound", string.Format("{0}%RH", t.AsFoundHumidity.ToString()) });
                dataTableUUT.Rows.Add(new object[] { "Date AsLeft", t.AsLeftTime.ToShortDateString() });
                dataTableUUT.Rows.Add(new object[] { "Temperature AsLeft", string.Format("{0}℃", t.AsLeftTemperature.ToString()) });
                dataTableUUT.Rows.Add(new object[] { "Humidity AsLeft", string.Format("{0}%RH", t.AsLeftHumidity.ToString()) });
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "UUT", dataTableUUT);

                DataTable dataTableAsReport = new DataTable();
                dataTableAsReport.Columns.AddRange(new DataColumn[] { new DataColumn("Title", typeof(string)), new DataColumn("Tolerance", typeof(string)), new DataColumn("AsFoundMax", typeof(string)), new DataColumn("AsLeftMax", typeof(string)) });
                // The four summary rows carry the mean set point error, the spread of trip values,
                // the mean deadband next to the configured SwitchRange, and the deadband deviation
                // from the Inputing limits, each for as-found and as-left. The numbers are added
                // as doubles, not as formatted strings.
                dataTableAsReport.Rows.Add(new object[] { string.Format(torlaRia.Main.Resource.iResource.GetString("SetPoint Error")+"({0})", t.OutputingUnit), string.Format("±" + t.STSetpoint.ToString(string.Format("F{0}",sigDigits))), MaxEA, MaxELeft });
                dataTableAsReport.Rows.Add(new object[] { string.Format(torlaRia.Main.Resource.iResource.GetString("MaxError")+"({0})",t.OutputingUnit), string.Format(t.STSetpoint.ToString(string.Format("F{0}", sigDigits))), MaxHyA, MaxHyLeft });
                dataTableAsReport.Rows.Add(new object[] { "", string.Format("{0}", t.SwitchRange), BandEDA, BandED});
                dataTableAsReport.Rows.Add(new object[] { "", "--------", SetPointMeanDivergenccA, SetPointMeanDivergencc});

                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "AsReport", dataTableAsReport);
                
                // Each section has a single data sheet; a section that was not measured passes a
                // table with no columns.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "AsFoundData", dataTableAsFound);

                workbook = ADOExcelCreater.DataTableToExcel(workbook, templatesPath, "AsLeftData", dataTableAsLeft);

                // Evaluation and writing happen once, after all five tables are placed.
                ADOExcelCreater.FormulaEvaluator(workbook);
                ADOExcelCreater.WriteToExcelOrPDF(workbook, fileName);//提炼一个方法作写入excel文件之用,两处用到
                if (isOpen) System.Diagnostics.Process.Start(fileName);
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// 导出XLS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void excelToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // false keeps the .xls extension for every exported file.
            ExportAllTask(false);
        }

        /// <summary>
        /// 导出PDF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pDFToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // PDF output first checks the Office components through OfficeHelper; if the check
            // fails, nothing is exported.
            if (!Base.OfficeHelper.CheckOfficeComponents(true, true))
                return;
            ExportAllTask(true);
        }

        private void ExportAllTask(bool IsExportAsPDF)
        {
            // The folder dialog starts in the profile's default directory when that directory
            // exists.
            System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
            string fbDialog = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
            if (Directory.Exists(fbDialog))
            {
                fb.SelectedPath = fbDialog; //BROWSING DIRECTORY
            }
            if (fb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("ExportAll_Start");//初始化状态条标签
                string path = fb.SelectedPath;
                // Each task is selected in turn so that SelectedItems[0] yields it; DoEvents lets
                // the list repaint between tasks.
                for (int i = 0; i < this.lstTask.Items.Count; i++)
                {

                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor; //鼠标正在运行
                    this.lstTask.Items[i].Selected = true;
                    System.Windows.Forms.Application.DoEvents(); //让ListView及时显示
                    BPTask t = (BPTask)this.lstTask.SelectedItems[0].Tag;
                    // The type by its first name in BPTaskType (ToString may give one of the aliases the consoles use).
                    string file = string.Format("{0}_{1}", typeof(BPTaskType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)[(int)t.BPTaskingType].Name, t.TaskName);

                    // Characters not allowed in file or path names are replaced with "□" before
                    // the clash check.
                    string newFileName = ReplaceInvalidFileChars(file, "□");
                    // The name gets a bracketed counter when a .xls or .pdf of that name is
                    // already in the folder.
                    newFileName = ChangeConflictFileName(newFileName, path);
                    string fileName = String.Format("{0}\\{1}.xls", path, newFileName);
                    // Only the extension changes for PDF, so the clash check above, which covers
                    // both extensions, still holds.
                    if (IsExportAsPDF)
                    {
                        fileName = string.Format("{0}\\{1}.pdf", path, newFileName);
                    }
                    // Only the listed task types produce a file; each exporter catches its own
                    // errors, so the loop always reaches the end and the success message.
                    switch (t.BPTaskingType)
                    {
                        case BPTaskType.DigitalBarometer:
                            //导出一个数字气压表任务
                            this.ExportDigitalBarometerReport(fileName, t, false);
                            break;
                        case BPTaskType.MerBarometer:
                            this.ExportMercuryBarometerReport(fileName, t, false);
                            break;
                        case BPTaskType.AneBarometer:
                            this.ExportAneroidBarometerReport(fileName, t, false);
                            break;
                        case BPTaskType.Altimeter:
                            this.ExportAltimeterReport(fileName, t, false);
                            break;
                        case BPTaskType.PressureTransmitter:
                            this.ExportTransmittersReport(fileName, t, false);
                            break;
                        case BPTaskType.PressureSwitch:
                            this.ExportSwitchesReport(fileName, t, false);
                            break;
                    }
                }
                System.Windows.Forms.MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("ExportAll_Successfully"), torlaRia.Main.Resource.iResource.GetString("ExportAll_Information"), System.Windows.Forms.MessageBoxButtons.OK);
                this.toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("ExportAll_End"); //修改状态条标签
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // If explorer.exe is found in the parent of the system directory, the chosen
                // folder is opened in it.
                if (System.IO.File.Exists(System.Environment.SystemDirectory + ".\\..\\explorer.exe"))
                {
                    System.Diagnostics.Process.Start(System.Environment.SystemDirectory + ".\\..\\explorer.exe", path);
                }
            }
        }
        /// <summary>
        /// 修改重名文件的文件名
        /// </summary>
        /// <param name="newFileName">文件名</param>
        /// <returns>新的文件名</returns>
        private static string ChangeConflictFileName(string newFileName, string path)
        {
            // If either extension clashes, a counter in brackets is added or increased and the
            // check runs again recursively until the name is free. Example: "A" becomes "A (1)",
            // then "A (2)" if that clashes too.
            string newName = string.Empty;
            // Both the .xls and the .pdf names are checked for a clash.
            string fileName = string.Format("{0}\\{1}.xls", path, newFileName);
            FileInfo fileInfo = new FileInfo(fileName);
            if (fileInfo.Exists || File.Exists(string.Format("{0}\\{1}.pdf", path, newFileName)))
            {
                // The first "(" and first ")" are used, so a task name such as "Test(3)" that
                // already holds a bracketed number has it raised to "Test(4)" rather than getting
                // a new counter.
                int startIndex = newFileName.IndexOf("(");//是否重复命名
                int endIndex = newFileName.IndexOf(")");
                int frequency = -1;
                if (startIndex != -1 && endIndex != -1 && endIndex > startIndex &&
                    int.TryParse(newFileName.Substring(startIndex + 1, endIndex - startIndex - 1), out frequency))
                {
                    // Keeps everything up to and including "(", the increased number, and
                    // everything from ")" onward.
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, startIndex + 1), frequency + 1, newFileName.Substring(endIndex));
                    newName = ChangeConflictFileName(newFileName, path);//递归
                }
                else
                {
                    // A name with no bracketed number gets " (1)" appended and is checked again.
                    newName = string.Format("{0} (1)", newFileName);
                    newName = ChangeConflictFileName(newName, path);
                }
            }
            else
            {
                newName = newFileName;
            }
            return newName;
        }

        public static string ReplaceInvalidFileChars(string filename, string replaceChar)
        {
            // Both sets of invalid characters form one regex character class, and Regex.Escape
            // keeps characters such as backslash literal. Example: "A/B:C" with "□" becomes
            // "A□B□C".
            string regexSearch = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(regexSearch)));
            return r.Replace(filename, replaceChar);
        }

        private void btnSnapshotRefresh_Click(object sender, EventArgs e)
        {
            // The panels are disabled and a wait cursor is shown while the instrument is read;
            // both are restored at the end.
            this.tabPanelSnapshot.Enabled = this.tabTask.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            this.lstSnapshot.Items.Clear();
            iAPC port = this.instrument as iAPC;
            int count = 0;
            // The count is read first; if that call fails, the list stays empty.
            if (port.GetSnapshotCount(out count))
            {
                for (int i = 0; i < count; i++)
                {
                    Snapshot snapshot = new Snapshot();
                    // Reading stops at the first snapshot that cannot be read, so the list holds
                    // those read before it.
                    if (port.GetSnapshot(i, out snapshot))
                    {
                        // The first cell is left empty and the second holds the 1-based number;
                        // the unit is left out when a value equals Snapshot.OVERFLOW.
                        ListViewItem lvi = new ListViewItem(new string[] {string.Empty,(i + 1).ToString(), snapshot.Name, snapshot.Time, snapshot.dc24V, 
                            snapshot.Measure,string.Format("{0} {1}",snapshot.MeasureValue, snapshot.MeasureValue.Equals(Snapshot.OVERFLOW)?string.Empty:snapshot.MeasureUnit),
                            snapshot.Source, string.Format("{0} {1}", snapshot.SourceValue, snapshot.SourceValue.Equals(Snapshot.OVERFLOW)?string.Empty:snapshot.SourceUnit)});                 
                        // Rows alternate white and light cyan by index.
                        lvi.BackColor = i % 2 == 0 ? Color.White : Color.LightCyan;
                        this.lstSnapshot.Items.Add(lvi);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // The list gets focus and its first row is selected when there is one.
            this.lstSnapshot.Select();
            if (this.lstSnapshot.Items.Count > 0)
            {
                this.lstSnapshot.Items[0].Selected = true;
            }
            this.tabPanelSnapshot.Enabled = this.tabTask.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private void btnSnapshotDelete_Click(object sender, EventArgs e)
        {
            if (this.lstSnapshot.SelectedItems.Count > 0)
            {
                iAPC port = this.instrument as iAPC;
                // The list position is passed as the instrument's snapshot index, which matches
                // the order in which the refresh added the rows.
                int index = this.lstSnapshot.SelectedIndices[0];
                if (port.DeleteSnapshot(index))
                {
                    this.lstSnapshot.Items.RemoveAt(index);
                    // After the removal, the number column is rewritten as 1 to n so it matches
                    // the instrument's new indices.
                    for (int i = 0; i < this.lstSnapshot.Items.Count; i++)
                    {
                        this.lstSnapshot.Items[i].SubItems[1].Text = string.Format("{0}", i + 1);
                    }
                    this.lstSnapshot.Select();
                    if (this.lstSnapshot.Items.Count > 0)
                    {
                        // The selection moves to the row now at the deleted position, or to the
                        // one before it when the last row was removed.
                        if (index < this.lstSnapshot.Items.Count)
                        {
                            this.lstSnapshot.Items[index].Selected = true;
                        }
                        else if (index - 1 < this.lstSnapshot.Items.Count)
                        {
                            this.lstSnapshot.Items[index - 1].Selected = true;
                        }
                    }
                }
                else
                {
                    // If the instrument refuses the deletion, the list is left as it was and an
                    // error message is shown.
                    System.Windows.Forms.MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGDeleteSnapshotFailed"), string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

    }
}
