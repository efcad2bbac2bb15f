/*
 * Builds calibration report workbooks for barometer tasks from a BPTask's recorded calibration
 * data and writes them through ADOExcelCreater. Both methods follow the same path. They read the
 * UI culture from the profile to pick a template, turn each AsFound and AsLeft cycle into a
 * DataTable of formatted strings while collecting numeric errors, and reduce those errors to
 * summary strings. They then build Reference, UUT and AsReport tables and write every table into
 * one workbook, which is passed into and returned from each DataTableToExcel call. Formulas are
 * then evaluated, the file is written and optionally opened. The digital method averages two-way
 * errors and derives a hysteresis figure, while the mercury method applies a temperature
 * coefficient and keeps the larger-magnitude stroke error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using torlaRia.Excel;
using torlaRia.Main;
using torlaRia.Main.Resource;
using torlaRia.Main.Resource.Languages;
using torlaRia.Main.UIEx;
using NPOI.SS.UserModel;
using Selbera.Comm.Common.Data;
using Selbera.Comm.Communication;
using Selbera.Comm.Communication.HardwareLib;
using Selbera.Comm.Data;
using Selbera.Comm.Data.APC;
using Selbera.Domain.Data;
using Selbera.HID;
using Selbera.Log;
using TestDataType = Selbera.Comm.Common.Data.DataEnumeration.TestDataType;

namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument : Form
    {

        #region Report

        /// <summary>
        /// Export Digital Barometer Report
        /// </summary>
        private void ExportDigitalBarometerReport(string fileName, BPTask t, bool isOpen)
        {
            // Template lookup, data indexing and file writing all run inside this try, so a
            // failure at any step ends the export with a message box rather than an exception
            // reaching the caller.
            try
            {
                // The culture string from the Langs/Culture profile entry is used as a folder
                // name, so each language has its own copy of the template.
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // Example: with culture "en-US" the path becomes
                // StartupPath\en-US\Templates\bpAPC\Digital.xls.
                string templateFile = string.Format("{0}\\{1}\\Templates\\{2}\\Digital.xls", Application.StartupPath, culture, "bpAPC");
                // Starts as null; the first DataTableToExcel call receives it together with the
                // template path, and every later call gets the workbook returned by the previous
                // one, so all sheets land in the same workbook.
                IWorkbook collection = null;

                // Two-way stroke (Double) means both ascending and descending values are used; in
                // one-way mode the descending columns print "-----" and only the ascending error
                // counts.
                bool asFoundMode = t.AsFoundProcessMode == TaskProcessMode.Double ? true : false;
                bool asLeftMode = t.AsLeftProcessMode == TaskProcessMode.Double ? true : false;

                #region MaxError
                //MaxAsFound
                string maxAsFound = "-----";
                //MaxAsLeft
                string maxAsLeft = "-----";
                // Number of decimals used for every Math.Round and for the F format of readings
                // and errors; standard values are printed with three decimals regardless.
                int resolution = t.ResolutionBit;
                // The hysteresis pass runs only for a two-way AsFound stroke whose data is part of
                // the task's status; otherwise maxAsFound stays "-----".
                if (asFoundMode && (t.Status == TestDataType.Both || t.Status == TestDataType.AsFormerOnly))
                {
                    // Holds one hysteresis value per point per cycle, pooled across all AsFound
                    // cycles.
                    var list = new List<double>();
                    for (int i = 0; i < t.AsFoundCycles; i++)
                    {
                        // Uses the same data getter as the table pass below, so hysteresis and
                        // error are computed from identical readings.
                        List<ProcessCalibrationData> vList = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            double stand = t.CalibrationPointValue[j];
                            double su = vList[j].StandardValueUp;
                            double sd = vList[j].StandardValueDown;
                            double ru = vList[j].ReadingValueUp;
                            double rd = vList[j].ReadingValueDown;
                            // Each term is rounded first; |rd + su − ru − sd| equals |(rd − sd) −
                            // (ru − su)|, the gap between descending and ascending errors. Example
                            // with resolution 2: ru 1013.27, su 1013.20, rd 1013.25, sd 1013.20
                            // gives 0.02.
                            list.Add(Math.Abs(Math.Round(rd, resolution) + Math.Round(su, resolution) - Math.Round(ru, resolution) - Math.Round(sd, resolution)));
                        }
                    }
                    //desc
                    list.Sort(new Comparison<double>((x, y) => -x.CompareTo(y)));
                    // After the descending sort the first element is the largest value. With zero
                    // cycles or zero points the list is empty, list[0] throws and the catch block
                    // reports it.
                    maxAsFound = list[0].ToString(string.Format("F{0}", resolution));
                }
                // Same hysteresis pass for AsLeft data, gated by a two-way AsLeft stroke and a
                // status that includes AsLeft.
                if (asLeftMode && (t.Status == TestDataType.Both || t.Status == TestDataType.AsLeftOnly))
                {
                    var list = new List<double>();
                    for (int i = 0; i < t.AsLeftCycles; i++)
                    {
                        List<ProcessCalibrationData> vList = t.GetAsLeftCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            double stand = t.CalibrationPointValue[j];
                            double su = vList[j].StandardValueUp;
                            double sd = vList[j].StandardValueDown;
                            double ru = vList[j].ReadingValueUp;
                            double rd = vList[j].ReadingValueDown;
                            list.Add(Math.Abs(Math.Round(rd, resolution) + Math.Round(su, resolution) - Math.Round(ru, resolution) - Math.Round(sd, resolution)));
                        }
                    }
                    //desc
                    list.Sort(new Comparison<double>((x, y) => -x.CompareTo(y)));
                    // Largest AsLeft hysteresis, formatted with the task resolution; an empty list
                    // throws here just as in the AsFound pass.
                    maxAsLeft = list[0].ToString(string.Format("F{0}", resolution));
                }
                #endregion

                //AsFound
                List<double> Max1 = new List<double>();
                // Max1s has two uses: inside the cycle loop it carries each row's error text, and
                // only after the averaging step does it hold the summary value placed on the
                // AsReport sheet.
                string Max1s = "-----";
                //AsLeft
                List<double> Max2 = new List<double>();
                // Same dual use as Max1s, for the AsLeft data.
                string Max2s = "-----";


                // Stays null when AsFound data is not part of the task, which is how the
                // sheet-writing step below knows to skip the AsFoundData sheets.
                DataTable[] AsFounds = null;
                //AsFound
                if (t.Status == TestDataType.Both || t.Status == TestDataType.AsFormerOnly)
                {
                    AsFounds = new DataTable[t.AsFoundCycles];
                    // Errors are appended cycle by cycle and point by point, so the error for
                    // cycle j and point i sits at index j * CalibrationPointNum + i.
                    List<double> DatasFound = new List<double>();
                    for (int i = 0; i < t.AsFoundCycles; i++)
                    {
                        AsFounds[i] = new DataTable();
                        AsFounds[i].Columns.AddRange(new DataColumn[]
                                                          {
                                                              new DataColumn("SetPoint", typeof (string)),
                                                              new DataColumn("Standard(Asc.)", typeof (string)),
                                                              new DataColumn("Standard(Des.)", typeof (string)),
                                                              new DataColumn("Indicator(Asc.)", typeof (string)),
                                                              new DataColumn("Indicator(Des.)", typeof (string)),
                                                              new DataColumn("Indicator Error", typeof (string))
                                                          });
                        // The list for cycle i is indexed by point number j, so it must hold at
                        // least CalibrationPointNum entries.
                        List<ProcessCalibrationData> vList = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            double Standard = t.CalibrationPointValue[j];
                            double StandardUp = vList[j].StandardValueUp;
                            double StandardDown = vList[j].StandardValueDown;
                            double ReadingUp = vList[j].ReadingValueUp;
                            double ReadingDown = vList[j].ReadingValueDown;
                            double error;

                            // The ascending error is rounded before it is combined, and the
                            // average is rounded again. Example with resolution 2: up reading
                            // 1013.27 on standard 1013.20 gives 0.07, down 1013.25 on 1013.20
                            // gives 0.05, so the point error is 0.06.
                            var err1 = Math.Round(ReadingUp - StandardUp, resolution);
                            if (asFoundMode)
                            {
                                var err2 = Math.Round(ReadingDown - StandardDown, resolution);
                                error = Math.Round((err1 + err2) / 2, resolution);
                            }
                            else
                            {
                                // In one-way mode the descending values are ignored and the
                                // ascending error is the point error.
                                error = err1;
                            }

                            // Formatted per row here; this text fills the Indicator Error column
                            // of the cycle table.
                            Max1s = error.ToString(string.Format("F{0}", resolution));
                            DatasFound.Add(error);

                            // Values follow the six columns above in order: set point, two
                            // standards, two indicator readings, then the error.
                            AsFounds[i].Rows.Add(new object[]{
                        		Standard.ToString(string.Format("F{0}",resolution)),
                        		StandardUp.ToString(string.Format("F{0}",3)),
                        		asFoundMode ? StandardDown.ToString(string.Format("F{0}",3)) : "-----",
                        		ReadingUp.ToString(string.Format("F{0}",resolution)),
                        		asFoundMode ? ReadingDown.ToString(string.Format("F{0}",resolution)) : "-----",
                        		Max1s});
                        }

                    }

                    // Averages each calibration point's error over all AsFound cycles. Example
                    // with 3 points and 2 cycles: point 1 adds DatasFound[1] and DatasFound[4],
                    // then divides by 2.
                    for (int i = 0; i < t.CalibrationPointNum; i++)
                    {
                        double value = 0;
                        for (int j = 0; j < t.AsFoundCycles; j++)
                        {
                            value += DatasFound[j * t.CalibrationPointNum + i];
                        }

                        // The per-point average is rounded to the resolution before it joins Max1.
                        value = Math.Round(value / t.AsFoundCycles, resolution);
                        Max1.Add(value);
                    }

                    // CompareTo is a comparer defined elsewhere in this class; the element it
                    // leaves last becomes the AsFound summary value.
                    Max1.Sort(new Comparison<double>(CompareTo));

                    // Replaces the per-row text left in Max1s. With zero calibration points Max1
                    // is empty and this index throws into the catch block.
                    Max1s = Max1[Max1.Count - 1].ToString(string.Format("F{0}", resolution));
                }

                //AsLeft
                DataTable[] AsLefts = null;
                // AsLeft tables repeat the AsFound construction, error formula and averaging,
                // driven by AsLeftCycles and the AsLeft stroke mode.
                if (t.Status == TestDataType.Both || t.Status == TestDataType.AsLeftOnly)
                {
                    AsLefts = new DataTable[t.AsLeftCycles];
                    List<double> DatasLeft = new List<double>();

                    for (int i = 0; i < t.AsLeftCycles; i++)
                    {
                        AsLefts[i] = new DataTable();
                        AsLefts[i].Columns.AddRange(new DataColumn[]
                                                         {
                                                             new DataColumn("SetPoint", typeof (string)),
                                                             new DataColumn("Standard(Asc.)", typeof (string)),
                                                             new DataColumn("Standard(Des.)", typeof (string)),
                                                             new DataColumn("Indicator(Asc.)", typeof (string)),
                                                             new DataColumn("Indicator(Des.)", typeof (string)),
                                                             new DataColumn("Indicator Error", typeof (string))
                                                         });
                        List<ProcessCalibrationData> vList = t.GetAsLeftCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            double Standard = t.CalibrationPointValue[j];
                            double StandardUp = vList[j].StandardValueUp;
                            double StandardDown = vList[j].StandardValueDown;
                            double ReadingUp = vList[j].ReadingValueUp;
                            double ReadingDown = vList[j].ReadingValueDown;
                            double error;

                            var err1 = Math.Round(ReadingUp - StandardUp, resolution);
                            if (asLeftMode)
                            {
                                var err2 = Math.Round(ReadingDown - StandardDown, resolution);
                                error = Math.Round((err1 + err2) / 2, resolution);
                            }
                            else
                            {
                                error = err1;
                            }

                            // As with Max1s, this per-row text is replaced by the summary after
                            // the averaging loop.
                            Max2s = error.ToString(string.Format("F{0}", resolution));
                            DatasLeft.Add(error);

                            AsLefts[i].Rows.Add(new object[]{
                        		Standard.ToString(string.Format("F{0}",resolution)),
                        		StandardUp.ToString(string.Format("F{0}",3)),
                        		asLeftMode ? StandardDown.ToString(string.Format("F{0}",3)) : "-----",
                        		ReadingUp.ToString(string.Format("F{0}",resolution)),
                        		asLeftMode ? ReadingDown.ToString(string.Format("F{0}",resolution)) : "-----",
                        		Max2s});
                        }
                    }

                    // Per-point average over AsLeft cycles, using the same cycle-major index
                    // layout in which DatasLeft was filled.
                    for (int i = 0; i < t.CalibrationPointNum; i++)
                    {
                        double value = 0;
                        for (int j = 0; j < t.AsLeftCycles; j++)
                        {
                            value += DatasLeft[j * t.CalibrationPointNum + i];
                        }

                        value = Math.Round(value / t.AsLeftCycles, resolution);
                        Max2.Add(value);
                    }

                    Max2.Sort(new Comparison<double>(CompareTo));

                    // The AsLeft summary replaces the last row's error text left in Max2s.
                    Max2s = Max2[Max2.Count - 1].ToString(string.Format("F{0}", resolution));
                }

                //Reference
                System.Data.DataTable reference = new System.Data.DataTable();
                // Name/Value pairs for the Reference sheet, taken from the instrument field rather
                // than from the task.
                reference.Columns.AddRange(new DataColumn[]
                                                 {
                                                     new DataColumn("Name", typeof (string)),
                                                     new DataColumn("Value", typeof (string))
                                                 });
                reference.Rows.Add(new object[] { "Model", instrument.Model });
                reference.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
                reference.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
                reference.Rows.Add(new object[] { "Firmware Version", instrument.Version });
                // Each DataTableToExcel call returns the workbook it wrote into, so the assignment
                // back to collection must be kept for the sheets to accumulate.
                collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, "Reference", reference);

                //UUT
                System.Data.DataTable uut = new System.Data.DataTable();
                uut.Columns.AddRange(new DataColumn[]
                                                 {
                                                     new DataColumn("Name", typeof (string)),
                                                     new DataColumn("Value", typeof (string))
                                                 });
                uut.Rows.Add(new object[] { "Task Name", t.TaskName });
                // The pressure type is a localized resource string, not a value read from the
                // task.
                uut.Rows.Add(new object[] { "Pressure Type", iResource.GetString("PressureForm_A") });
                uut.Rows.Add(new object[] { "Range", t.Range });
                // Only the first entry of RangeErrorValue is reported as the tolerance, both here
                // and on the AsReport sheet.
                uut.Rows.Add(new object[] { "Tolerance", t.RangeErrorValue[0].ToString() });
                uut.Rows.Add(new object[] { "Resolution", t.CheckedVeracityItem });
                // Dates use the current culture's short date pattern.
                uut.Rows.Add(new object[] { "Date AsFound", t.AsFoundTime.ToShortDateString() });
                uut.Rows.Add(new object[] { "Stroke Mode AsFound", asFoundMode ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway") });
                // Temperatures and humidities are printed with fixed ℃ and %RH suffixes.
                uut.Rows.Add(new object[] { "Temperature AsFound", string.Format("{0}℃", t.AsFoundTemperature.ToString()) });
                uut.Rows.Add(new object[] { "Humidity AsFound", string.Format("{0}%RH", t.AsFoundHumidity.ToString()) });
                uut.Rows.Add(new object[] { "Date AsLeft", t.AsLeftTime.ToShortDateString() });
                uut.Rows.Add(new object[] { "Stroke Mode AsLeft", asLeftMode ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway") });
                uut.Rows.Add(new object[] { "Temperature AsLeft", string.Format("{0}℃", t.AsLeftTemperature.ToString()) });
                uut.Rows.Add(new object[] { "Humidity AsLeft", string.Format("{0}%RH", t.AsLeftHumidity.ToString()) });
                collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, "UUT", uut);

                //AsReport
                System.Data.DataTable asreport = new System.Data.DataTable();
                asreport.Columns.AddRange(new DataColumn[]
                                                 {
                                                     new DataColumn("Title", typeof (string)),
                                                     new DataColumn("Tolerance", typeof (string)),
                                                     new DataColumn("MaxError", typeof (string)),
                                                     new DataColumn("MaxHysteresis", typeof (string))
                                                 });
                // First row holds the tolerance, then the cycle-averaged summary errors for
                // AsFound (Max1s) and AsLeft (Max2s); either stays "-----" when that section was
                // not measured.
                asreport.Rows.Add(new object[] { string.Format(iResource.GetString("Tolerance") + "({0})", t.OutputingUnit), t.RangeErrorValue[0].ToString(), Max1s, Max2s });
                // Second row carries the hysteresis values from the MaxError region, which stay
                // "-----" unless the matching stroke was two-way.
                asreport.Rows.Add(new object[] { string.Format(iResource.GetString("MaxError") + "({0})", t.OutputingUnit), t.RangeErrorValue[0].ToString(), maxAsFound, maxAsLeft });
                collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, "AsReport", asreport);

                // Per-cycle sheets are numbered from 1, so AsFounds[0] goes to AsFoundData1.
                if (AsFounds != null)
                {
                    for (int i = 0; i < AsFounds.Length; i++)
                        collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, string.Format("AsFoundData{0}", i + 1), AsFounds[i]);
                }


                // Skipped when AsLeft is not part of the task, because AsLefts is then still null.
                if (AsLefts != null)
                {
                    for (int i = 0; i < AsLefts.Length; i++)
                        collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, string.Format("AsLeftData{0}", i + 1), AsLefts[i]);
                }

                //calc format
                ADOExcelCreater.FormulaEvaluator(collection);

                // Formulas are evaluated just before this, so the saved workbook holds results
                // computed from the filled sheets.
                ADOExcelCreater.WriteToExcelOrPDF(collection, fileName);

                // The file is opened only after a successful write; any failure above skips this.
                if (isOpen) Process.Start(fileName);

            }
            catch (Exception ex)
            {
                // Only the exception message is shown, with an empty caption; the method then
                // returns normally, so the caller cannot tell that the export failed.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Export Mercury Barometer Report
        /// </summary>
        private void ExportMercuryBarometerReport(string fileName, BPTask t, bool isOpen)
        {
            // Same overall structure as the digital export, but each point's error includes a
            // temperature correction and the cycles are not averaged.
            try
            {
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // Uses the Mercury.xls template from the same culture-specific folder.
                string templateFile = string.Format("{0}\\{1}\\Templates\\{2}\\Mercury.xls", Application.StartupPath, culture, "bpAPC");
                IWorkbook collection = null;

                int resolution = t.ResolutionBit;
                bool asFoundMode = t.AsFoundProcessMode == TaskProcessMode.Double ? true : false;

                //AsFound
                List<double> DatasFound = new List<double>();
                // One DataTable per AsFound cycle, each with eight string columns including the
                // two Tem readings.
                DataTable[] AsFounds = new DataTable[t.AsFoundCycles];
                string maxAsFound = "-----";
                // Only when AsFound is part of the status are the tables filled and maxAsFound
                // computed; otherwise maxAsFound stays "-----".
                if (t.Status == TestDataType.Both || t.Status == TestDataType.AsFormerOnly)
                {
                    for (int i = 0; i < t.AsFoundCycles; i++)
                    {
                        AsFounds[i] = new DataTable();
                        AsFounds[i].Columns.AddRange(new DataColumn[]
                                                          {
                                                              new DataColumn("SetPoint", typeof (string)),
                                                              new DataColumn("Standard(Asc.)", typeof (string)),
                                                              new DataColumn("Standard(Des.)", typeof (string)),
                                                              new DataColumn("Indicator(Asc.)", typeof (string)),
                                                              new DataColumn("Indicator(Des.)", typeof (string)),
                                                              new DataColumn("Tem(Asc.)", typeof (string)),
                                                              new DataColumn("Tem(Des.)", typeof (string)),
                                                              new DataColumn("Indicator Error", typeof (string))
                                                          });

                        // The list for cycle i must hold an entry for every calibration point.
                        List<ProcessCalibrationData> vList = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            double Standard = t.CalibrationPointValue[j];
                            double StandardUp = vList[j].StandardValueUp;
                            double StandardDown = vList[j].StandardValueDown;
                            double ReadingUp = vList[j].ReadingValueUp;
                            double ReadingDown = vList[j].ReadingValueDown;
                            // The values from the ReadingValueNoTapped fields fill the Tem columns
                            // and drive the temperature term of the error.
                            double TemUp = vList[j].ReadingValueNoTappedUp;
                            double TemDown = vList[j].ReadingValueNoTappedDown;

                            // The error is −Tem × TempCoefficient minus (reading − standard),
                            // rounded to the resolution. Example with resolution 2: Tem 2,
                            // coefficient 0.01, reading 1013.30, standard 1013.25 gives −0.02 −
                            // 0.05 = −0.07.
                            var error_up = Math.Round(-TemUp * t.TempCoefficient - (ReadingUp - StandardUp), resolution);
                            double error_down;
                            double error;

                            if (asFoundMode)
                            {
                                error_down = Math.Round(-TemDown * t.TempCoefficient - (ReadingDown - StandardDown), resolution);
                                // Keeps whichever stroke error has the larger magnitude, sign
                                // included; on equal magnitudes the ascending one wins. Example:
                                // up −0.07 and down 0.05 give −0.07.
                                error = Math.Abs(error_up) >= Math.Abs(error_down) ? error_up : error_down;
                            }
                            else
                            {
                                // In one-way mode only the ascending error counts.
                                error = error_up;
                            }


                            //AsFound Data
                            DatasFound.Add(error);

                            // Eight values in column order; the descending fields show "-----" in
                            // one-way mode.
                            AsFounds[i].Rows.Add(new object[]{
                        		Standard.ToString(string.Format("F{0}",resolution)),
                        		StandardUp.ToString(string.Format("F{0}",3)),
                                asFoundMode ? StandardDown.ToString(string.Format("F{0}",3)) : "-----",
                        		ReadingUp.ToString(string.Format("F{0}", resolution)),
                                asFoundMode ? ReadingDown.ToString(string.Format("F{0}", resolution)) : "-----",
                        		TemUp.ToString(string.Format("F{0}", resolution)),
                                asFoundMode ? TemDown.ToString(string.Format("F{0}", resolution)) : "-----",
                        		error.ToString(string.Format("F{0}", resolution))});
                        }
                    }

                    // Errors from every cycle are sorted together with CompareTo, and the last
                    // element becomes maxAsFound; unlike the digital report, nothing is averaged
                    // per point.
                    DatasFound.Sort(new Comparison<double>(CompareTo));

                    // Zero cycles or zero points leave the list empty, so this index throws and
                    // the catch block reports it.
                    maxAsFound = DatasFound[DatasFound.Count - 1].ToString(string.Format("F{0}", resolution));
                }

                //AsLeft
                bool asLeftMode = t.AsLeftProcessMode == TaskProcessMode.Double ? true : false;
                // The AsLeft pass mirrors AsFound, using its own cycle count, stroke mode and data
                // getter.
                List<double> DatasLeft = new List<double>();
                DataTable[] AsLefts = new DataTable[t.AsLeftCycles];
                string maxAsLeft = "-----";

                if (t.Status == TestDataType.Both || t.Status == TestDataType.AsLeftOnly)
                {
                    for (int i = 0; i < t.AsLeftCycles; i++)
                    {
                        AsLefts[i] = new DataTable();
                        AsLefts[i].Columns.AddRange(new DataColumn[]
                                                         {
                                                             new DataColumn("SetPoint", typeof (string)),
                                                             new DataColumn("Standard(Asc.)", typeof (string)),
                                                             new DataColumn("Standard(Des.)", typeof (string)),
                                                             new DataColumn("Indicator(Asc.)", typeof (string)),
                                                             new DataColumn("Indicator(Des.)", typeof (string)),
                                                             new DataColumn("Tem(Asc.)", typeof (string)),
                                                             new DataColumn("Tem(Des.)", typeof (string)),
                                                             new DataColumn("Indicator Error", typeof (string))
                                                         });

                        List<ProcessCalibrationData> vList = t.GetAsLeftCalibrationData(t.CalibrationPointNum, i);
                        for (int j = 0; j < t.CalibrationPointNum; j++)
                        {
                            double Standard = t.CalibrationPointValue[j];
                            double StandardUp = vList[j].StandardValueUp;
                            double StandardDown = vList[j].StandardValueDown;
                            double ReadingUp = vList[j].ReadingValueUp;
                            double ReadingDown = vList[j].ReadingValueDown;
                            double TemUp = vList[j].ReadingValueNoTappedUp;
                            double TemDown = vList[j].ReadingValueNoTappedDown;

                            // Same temperature-corrected error formula as the AsFound pass.
                            var error_up = Math.Round(-TemUp * t.TempCoefficient - (ReadingUp - StandardUp), resolution);
                            double error_down;
                            double error;
                            if (asLeftMode)
                            {
                                error_down = Math.Round(-TemDown * t.TempCoefficient - (ReadingDown - StandardDown), resolution);
                                // Same larger-magnitude rule as AsFound, with ties going to the
                                // ascending error.
                                error = Math.Abs(error_up) >= Math.Abs(error_down) ? error_up : error_down;
                            }
                            else
                            {
                                error = error_up;
                            }

                            //AsLeft Data
                            DatasLeft.Add(error);

                            AsLefts[i].Rows.Add(new object[]{
                        		Standard.ToString(string.Format("F{0}",resolution)),
                        		StandardUp.ToString(string.Format("F{0}",3)),
                        		asLeftMode ? StandardDown.ToString(string.Format("F{0}",3)) : "-----",
                        		ReadingUp.ToString(string.Format("F{0}", resolution)),
                        		asLeftMode ? ReadingDown.ToString(string.Format("F{0}", resolution)) : "-----",
                        		TemUp.ToString(string.Format("F{0}", resolution)),
                        		asLeftMode ? TemDown.ToString(string.Format("F{0}", resolution)) : "-----",
                        		error.ToString(string.Format("F{0}", resolution))});
                        }
                    }

                    DatasLeft.Sort(new Comparison<double>(CompareTo));

                    // AsLeft summary from the pooled, sorted AsLeft errors; stays "-----" when
                    // AsLeft is not part of the status.
                    maxAsLeft = DatasLeft[DatasLeft.Count - 1].ToString(string.Format("F{0}", resolution));
                }


                //Reference
                System.Data.DataTable reference = new System.Data.DataTable();
                reference.Columns.AddRange(new DataColumn[]
                                                 {
                                                     new DataColumn("Name", typeof (string)),
                                                     new DataColumn("Value", typeof (string))
                                                 });
                // Instrument details come from the instrument field, exactly as in the digital
                // report.
                reference.Rows.Add(new object[] { "Model", instrument.Model });
                reference.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
                reference.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
                reference.Rows.Add(new object[] { "Firmware Version", instrument.Version });
                collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, "Reference", reference);

                //UUT
                System.Data.DataTable uut = new System.Data.DataTable();
                uut.Columns.AddRange(new DataColumn[]
                                                 {
                                                     new DataColumn("Name", typeof (string)),
                                                     new DataColumn("Value", typeof (string))
                                                 });
                uut.Rows.Add(new object[] { "Task Name", t.TaskName });
                uut.Rows.Add(new object[] { "Pressure Type", iResource.GetString("PressureForm_A") });
                uut.Rows.Add(new object[] { "Range", t.Range });
                uut.Rows.Add(new object[] { "Tolerance", t.RangeErrorValue[0].ToString() });
                uut.Rows.Add(new object[] { "Resolution", t.CheckedVeracityItem });
                uut.Rows.Add(new object[] { "Date AsFound", t.AsFoundTime.ToShortDateString() });
                uut.Rows.Add(new object[] { "Stroke Mode AsFound", asFoundMode ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway") });
                uut.Rows.Add(new object[] { "Temperature AsFound", string.Format("{0}℃", t.AsFoundTemperature.ToString()) });
                uut.Rows.Add(new object[] { "Humidity AsFound", string.Format("{0}%RH", t.AsFoundHumidity.ToString()) });
                // Extra UUT row, not present in the digital report: the coefficient followed by
                // InputingUnit/TempUnit.
                uut.Rows.Add(new object[] { "Temp. Coef.", string.Format("{0}{1}/{2}", t.TempCoefficient.ToString(), t.InputingUnit, t.TempUnit) });
                uut.Rows.Add(new object[] { "Date AsLeft", t.AsLeftTime.ToShortDateString() });
                uut.Rows.Add(new object[] { "Stroke Mode AsLeft", asLeftMode ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway") });
                uut.Rows.Add(new object[] { "Temperature AsLeft", string.Format("{0}℃", t.AsLeftTemperature.ToString()) });
                uut.Rows.Add(new object[] { "Humidity AsLeft", string.Format("{0}%RH", t.AsLeftHumidity.ToString()) });
                collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, "UUT", uut);

                //AsReport
                System.Data.DataTable asreport = new System.Data.DataTable();
                asreport.Columns.AddRange(new DataColumn[]
                                                 {
                                                     new DataColumn("Title", typeof (string)),
                                                     new DataColumn("Tolerance", typeof (string)),
                                                     new DataColumn("MaxError", typeof (string)),
                                                     new DataColumn("MaxHysteresis", typeof (string))
                                                 });
                // The first row carries the tolerance and both pooled summaries; the MaxError row
                // is written with empty cells because this report computes no hysteresis.
                asreport.Rows.Add(new object[] { string.Format(iResource.GetString("Tolerance") + "({0})", t.OutputingUnit), t.RangeErrorValue[0].ToString(), maxAsFound, maxAsLeft });
                asreport.Rows.Add(new object[] { string.Format(iResource.GetString("MaxError") + "({0})", t.OutputingUnit), string.Empty, string.Empty, string.Empty });
                collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, "AsReport", asreport);

                // The arrays are always allocated in this method, so the loop runs for the full
                // cycle count, writing AsFoundData1 onward.
                for (int i = 0; i < AsFounds.Length; i++)
                {
                    collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, string.Format("AsFoundData{0}", i + 1), AsFounds[i]);
                }

                // Likewise writes AsLeftData1 onward for each AsLeft cycle.
                for (int i = 0; i < AsLefts.Length; i++)
                {
                    collection = ADOExcelCreater.DataTableToExcel(collection, templateFile, string.Format("AsLeftData{0}", i + 1), AsLefts[i]);
                }

                //calc format
                ADOExcelCreater.FormulaEvaluator(collection);

                // Formulas are evaluated just before this, so the written file holds computed
                // results.
                ADOExcelCreater.WriteToExcelOrPDF(collection, fileName);

                // Opens the written file only when requested, and only after the write succeeded.
                if (isOpen) Process.Start(fileName);
            }
            catch (Exception ex)
            {
                // Same handling as the digital export: the message is shown and the exception is
                // not passed on.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
    }
}
