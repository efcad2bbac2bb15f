/*
 * Builds calibration report workbooks for five kinds of device under test, using the form's
 * current state. Each export method fills a series of DataTables and passes them one at a time to
 * ADOExcelCreater.DataTableToExcel, each with a sheet name. The tables hold the reference
 * instrument details, the device details from the form's labels and the task object, a result
 * summary, column titles, and measured rows read from the lstTaskDataAsFound list view. Every call
 * takes the workbook returned by the previous one, so the calls run in a fixed order.
 * FormulaEvaluator then runs, the workbook is written to fileName, and it is optionally opened.
 * Dispose releases the form's components.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;


using torlaRia.Core;
using System.Collections.Generic;
using torlaRia.Excel;


using torlaRia.Main.Instrument.Tasking;

using System.Data;
using Selbera.NPOI;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

using torlaRia.Main.Instrument.Tasking.iAPC;



namespace torlaRia.Main.Instrument
{
	public partial class apcInstrument : Form
	{

        #region ExportReport

        /// <summary>
        /// Writes a gauge report to fileName from t and the values on screen, and opens it when
        /// isOpen is true. The list view must already hold one group per cycle, named "#1", "#2"
        /// and so on, and each group must have at least t.CalPoints items.
        /// </summary>
        private void ExportGaugesTappingReport(string fileName, TGauge t,bool isOpen)
        {

            // The culture string comes from the "Culture" key of the "Langs" section of the
            // profile file and selects the language folder of the template.
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The path is StartupPath\<culture>\Templates\<type name>\Gauges-Tappping.xls.
            // GetType().Name gives the runtime class of the instrument without its namespace, so
            // each instrument class has its own template folder and the file name must match the
            // file on disk exactly.
            string filePath = String.Format("{0}\\{1}\\Templates\\{2}\\Gauges-Tappping.xls", System.Windows.Forms.Application.StartupPath,
                language, this.instrument.GetType().Name);

            // Starts as null. Each DataTableToExcel call receives the current workbook and returns
            // the one to use next, so xls must be reassigned from every call.
            IWorkbook xls = null;


            #region Instrument
            // A two-column name/value table holding the reference instrument block.
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Model", this.instrument.Model });
            dt.Rows.Add(new object[] { "Serial Number", this.instrument.SerialNumber });
            dt.Rows.Add(new object[] { "Reference CustomName", this.instrument.CustomName });
            dt.Rows.Add(new object[] { "Firmware Version", this.instrument.Version });
            // If this call throws, the assignment never happens, xls keeps its previous value, and
            // the export carries on with the UUT sheet.
            try
            {
                xls = ADOExcelCreater.DataTableToExcel(xls, fileName, "Reference", dt);
            }
            catch { }
            #endregion

            #region UUT
            // A new table for the device block. The label values are copied as their Text, so the
            // report shows exactly what the form currently displays.
            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Task Name", t.Name });
            dt.Rows.Add(new object[] { "Pressure Form", lblData1.Text });
            dt.Rows.Add(new object[] { "Pressure Range", lblData3.Text });
            dt.Rows.Add(new object[] { "Accuracy", lblData2.Text });
            dt.Rows.Add(new object[] { "Resolution", lblData4.Text });
            dt.Rows.Add(new object[] { "Environment", lblData6.Text });
            // The fixed pattern gives a four-digit year and a two-digit month and day, whatever
            // the regional short-date setting is.
            dt.Rows.Add(new object[] { "Cal. Date", t.CalDate.ToString("yyyy-MM-dd") });
            dt.Rows.Add(new object[] { "Pressure Range Lower", t.LRV });
            dt.Rows.Add(new object[] { "Pressure Range Upper", t.URV });
            dt.Rows.Add(new object[] { "Pressure Range Unit", t.PressureUnit });
            // Adds a last row of two empty strings. The digital gauge report builds the same block
            // without this row.
            dt.Rows.Add(new object[] { "", "" });


            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "UUT", dt);

            // The summary table has a single row: MaxError from lblData9 and MaxHysteresis from
            // lblData10.
            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("MaxError",typeof(String)), 
                                        new  DataColumn("MaxHysteresis",typeof(String)) });

            dt.Rows.Add(new object[] { lblData9.Text, lblData10.Text });

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "AsReport", dt);

            #endregion

            #region data 1 of UUT

            // This builds the column titles. List view column 0 is skipped, so a view with 5
            // columns gives one row in COL0..COL3 holding the headers of columns 1 to 4.
            dt = new DataTable();
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                dt.Columns.Add(String.Format("COL{0}", i), typeof(String));
            }

            object[] objs = new object[lstTaskDataAsFound.Columns.Count - 1];
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                objs[i] = lstTaskDataAsFound.Columns[i + 1].Text;

            }
            dt.Rows.Add(objs);

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "DataTitle", dt);

            // One table per cycle. When t.Cycles is zero, no DataN sheet is written, but the title
            // and summary sheets still are.
            DataTable[] tbs = new DataTable[t.Cycles];
            for (int i = 0; i < tbs.Length; i++)
            {
                tbs[i] = new DataTable();

            }

            // These column names start at COL1, unlike the title table's COL0. Rows are filled by
            // position (j - 1), so only the count and order of the columns matter.
            for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
            {
                for (int i = 0; i < tbs.Length; i++)
                {
                    tbs[i].Columns.Add(String.Format("COL{0}", j), typeof(String));
                }
            }

            // Cycle k reads group "#k+1". A missing group, or one with fewer than t.CalPoints
            // items, throws here uncaught, and the export stops before WriteToExcelOrPDF. Example:
            // with Cycles 2 and CalPoints 5, items 0 to 4 of "#1" go to Data1 and those of "#2" go
            // to Data2.
            for (int k = 0; k < tbs.Length; k++)
            {
                for (int i = 0; i < t.CalPoints; i++)
                {
                    DataRow dr = tbs[k].NewRow();

                    for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                    {
                        // Every item needs a subitem for each list view column. An item with fewer
                        // subitems than columns makes SubItems[j] throw.
                        dr[j - 1] = lstTaskDataAsFound.Groups[string.Format("#{0}", k + 1)].Items[i].SubItems[j].Text;

                    }
                    tbs[k].Rows.Add(dr);
                }
            }

            for (int i = 0; i < tbs.Length; i++)
            {
                // Sheets are named Data1, Data2 and so on, numbered from one so they match the
                // "#n" group names.
                xls = ADOExcelCreater.DataTableToExcel(xls, filePath, String.Format("Data{0}", i + 1), tbs[i]);
            }

            // Called once, after every sheet has been filled, so it works on the finished
            // workbook.
            ADOExcelCreater.FormulaEvaluator(xls);

            #endregion




            // This call has no guard: if writing to fileName fails, the exception reaches the
            // caller and the file is never opened.
            ADOExcelCreater.WriteToExcelOrPDF(xls, fileName);
            try
            {
                // Process.Start passes the path to the shell, which opens it with the program
                // registered for its extension. Failures here are swallowed, because the report
                // has already been written.
                if (isOpen)
                    System.Diagnostics.Process.Start(fileName);
            }
            catch { }

        }

        /// <summary>
        /// Follows the same steps as the gauge report, but uses the DigitalGauges.xls template and
        /// a TDigitalGauge. Its UUT block has no trailing empty row. The same preconditions on list
        /// view groups, item counts and subitems apply.
        /// </summary>
        private void ExportDigitalGaugesReport(string fileName, TDigitalGauge t, bool isOpen)
        {

            // The culture from the profile selects the language folder, as in the other exports.
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            string filePath = String.Format("{0}\\{1}\\Templates\\{2}\\DigitalGauges.xls", System.Windows.Forms.Application.StartupPath,
                language, this.instrument.GetType().Name);

            // Threaded through each DataTableToExcel call and reassigned from every return value.
            IWorkbook xls = null;


            #region Instrument
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Model", this.instrument.Model });
            dt.Rows.Add(new object[] { "Serial Number", this.instrument.SerialNumber });
            dt.Rows.Add(new object[] { "Reference CustomName", this.instrument.CustomName });
            dt.Rows.Add(new object[] { "Firmware Version", this.instrument.Version });
            try
            {
                // If this call throws, xls keeps its previous value and the export continues.
                xls = ADOExcelCreater.DataTableToExcel(xls, fileName, "Reference", dt);
            }
            catch { }
            #endregion

            #region UUT
            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Task Name", t.Name });
            dt.Rows.Add(new object[] { "Pressure Form", lblData1.Text });
            dt.Rows.Add(new object[] { "Pressure Range", lblData3.Text });
            dt.Rows.Add(new object[] { "Accuracy", lblData2.Text });
            dt.Rows.Add(new object[] { "Resolution", lblData4.Text });
            dt.Rows.Add(new object[] { "Environment", lblData6.Text });
            dt.Rows.Add(new object[] { "Cal. Date", t.CalDate.ToString("yyyy-MM-dd") });
            dt.Rows.Add(new object[] { "Pressure Range Lower", t.LRV });
            dt.Rows.Add(new object[] { "Pressure Range Upper", t.URV });
            dt.Rows.Add(new object[] { "Pressure Range Unit", t.PressureUnit });


            // The device block ends with the pressure unit row. Resolution comes from lblData4, as
            // in the gauge report.
            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "UUT", dt);

            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("MaxError",typeof(String)), 
                                        new  DataColumn("MaxHysteresis",typeof(String)) });

            dt.Rows.Add(new object[] { lblData9.Text, lblData10.Text });

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "AsReport", dt);
            #endregion


            #region data 1 of UUT

            dt = new DataTable();
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                dt.Columns.Add(String.Format("COL{0}", i), typeof(String));
            }

            object[] objs = new object[lstTaskDataAsFound.Columns.Count - 1];
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                objs[i] = lstTaskDataAsFound.Columns[i + 1].Text;

            }
            dt.Rows.Add(objs);

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "DataTitle", dt);

            // One table per cycle, each filled from the list view group with the matching number.
            DataTable[] tbs = new DataTable[t.Cycles];
            for (int i = 0; i < tbs.Length; i++)
            {
                tbs[i] = new DataTable();

            }

            for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
            {
                for (int i = 0; i < tbs.Length; i++)
                {
                    tbs[i].Columns.Add(String.Format("COL{0}", j), typeof(String));
                }
            }

            for (int k = 0; k < tbs.Length; k++)
            {
                for (int i = 0; i < t.CalPoints; i++)
                {
                    DataRow dr = tbs[k].NewRow();

                    for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                    {
                        // Group "#k+1" must exist and hold at least t.CalPoints items, each with a
                        // subitem for every column; otherwise an exception stops the export.
                        dr[j - 1] = lstTaskDataAsFound.Groups[string.Format("#{0}", k + 1)].Items[i].SubItems[j].Text;

                    }
                    tbs[k].Rows.Add(dr);
                }
            }

            for (int i = 0; i < tbs.Length; i++)
            {
                xls = ADOExcelCreater.DataTableToExcel(xls, filePath, String.Format("Data{0}", i + 1), tbs[i]);
            }

            // Runs after all DataN sheets are written.
            ADOExcelCreater.FormulaEvaluator(xls);

            #endregion

            // Write failures propagate to the caller.
            ADOExcelCreater.WriteToExcelOrPDF(xls, fileName);
            try
            {
                // Opening is best effort; an error from the shell is ignored.
                if (isOpen)
                    System.Diagnostics.Process.Start(fileName);
            }
            catch { }

        }

        /// <summary>
        /// Writes a transmitter report with the Transmitter.xls template. In the device block,
        /// Output and Transfer Function from lblData5 and lblData7 take the place of Resolution.
        /// The data sheets are built per cycle from the list view groups, as in the gauge report.
        /// </summary>
        private void ExportTransmitterReport(string fileName, TTransmitter t, bool isOpen)
        {
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The path is built from the same parts as in the other exports: startup folder,
            // culture, instrument runtime type name, and template file.
            string filePath = String.Format("{0}\\{1}\\Templates\\{2}\\Transmitter.xls", System.Windows.Forms.Application.StartupPath, language,
                                            this.instrument.GetType().Name);


            IWorkbook xls = null;

            #region Instrument

            DataTable dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Model", instrument.Model });
            dt.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            dt.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            dt.Rows.Add(new object[] { "Firmware Version", instrument.Version });
            // An exception leaves xls unchanged and does not stop the export.
            try
            {
                xls = ADOExcelCreater.DataTableToExcel(xls, fileName, "Reference", dt);
            }
            catch { }
            #endregion

            #region UUT
            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Task Name", t.Name });
            dt.Rows.Add(new object[] { "Pressure Form", lblData1.Text });
            dt.Rows.Add(new object[] { "Pressure Range", lblData3.Text });
            // Output and Transfer Function come right after the pressure range, and Accuracy comes
            // after them, so this row order differs from the gauge reports.
            dt.Rows.Add(new object[] { "Output", lblData5.Text });
            dt.Rows.Add(new object[] { "Transfer Function", lblData7.Text });
            dt.Rows.Add(new object[] { "Accuracy", lblData2.Text });
            dt.Rows.Add(new object[] { "Environment", lblData6.Text });
            dt.Rows.Add(new object[] { "Cal. Date", t.CalDate.ToString("yyyy-MM-dd") });
            dt.Rows.Add(new object[] { "Pressure Range Lower", t.LRV });
            dt.Rows.Add(new object[] { "Pressure Range Upper", t.URV });
            dt.Rows.Add(new object[] { "Pressure Range Unit", t.PressureUnit });


            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "UUT", dt);

            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("MaxError",typeof(String)), 
                                        new  DataColumn("MaxHysteresis",typeof(String)) });

            dt.Rows.Add(new object[] { lblData9.Text, lblData10.Text });

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "AsReport", dt);
            #endregion


            #region data 1 of UUT

            dt = new DataTable();
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                dt.Columns.Add(String.Format("COL{0}", i), typeof(String));
            }

            object[] objs = new object[lstTaskDataAsFound.Columns.Count - 1];
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                objs[i] = lstTaskDataAsFound.Columns[i + 1].Text;

            }
            dt.Rows.Add(objs);

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "DataTitle", dt);

            // With Cycles n, this produces sheets Data1 to Datan. Each sheet has t.CalPoints rows
            // and one column for every list view column after the first.
            DataTable[] tbs = new DataTable[t.Cycles];
            for (int i = 0; i < tbs.Length; i++)
            {
                tbs[i] = new DataTable();

            }

            for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
            {
                for (int i = 0; i < tbs.Length; i++)
                {
                    tbs[i].Columns.Add(String.Format("COL{0}", j), typeof(String));
                }
            }

            for (int k = 0; k < tbs.Length; k++)
            {
                for (int i = 0; i < t.CalPoints; i++)
                {
                    DataRow dr = tbs[k].NewRow();

                    for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                    {
                        // An exception is raised here if group "#k+1" is missing or too short.
                        dr[j - 1] = lstTaskDataAsFound.Groups[string.Format("#{0}", k + 1)].Items[i].SubItems[j].Text;

                    }
                    tbs[k].Rows.Add(dr);
                }
            }

            for (int i = 0; i < tbs.Length; i++)
            {
                xls = ADOExcelCreater.DataTableToExcel(xls, filePath, String.Format("Data{0}", i + 1), tbs[i]);
            }

            ADOExcelCreater.FormulaEvaluator(xls);

            #endregion




            // Nothing is written if any earlier unguarded step has thrown.
            ADOExcelCreater.WriteToExcelOrPDF(xls, fileName);
            try
            {
                if (isOpen)
                    System.Diagnostics.Process.Start(fileName);
            }
            catch { }
        }

        /// <summary>
        /// Writes a switch report with the Switch.xls template. Unlike the other exports, it puts
        /// the measured rows on a single "Data" sheet and does not use cycles or calibration point
        /// counts.
        /// </summary>
        private void ExportSwitchReport(string fileName, TSwitch t, bool isOpen)
        {
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            string filePath = String.Format("{0}\\{1}\\Templates\\{2}\\Switch.xls", System.Windows.Forms.Application.StartupPath, language, 
                                            this.instrument.GetType().Name);

            IWorkbook xls = null;
            #region Instrument

            DataTable dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Model", instrument.Model });
            dt.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            dt.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            dt.Rows.Add(new object[] { "Firmware Version", instrument.Version });
            // If this call throws, xls keeps its previous value and the remaining sheets are still
            // added.
            try
            {
                xls = ADOExcelCreater.DataTableToExcel(xls, fileName, "Reference", dt);
            }
            catch { }
            #endregion

            #region UUT
            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Task Name", t.Name });
            dt.Rows.Add(new object[] { "Pressure Form", lblData1.Text });
            dt.Rows.Add(new object[] { "Pressure Range", lblData3.Text });
            dt.Rows.Add(new object[] { "Accuracy", lblData2.Text });
            dt.Rows.Add(new object[] { "Environment", lblData6.Text });
            dt.Rows.Add(new object[] { "Cal. Date", t.CalDate.ToString("yyyy-MM-dd") });
            dt.Rows.Add(new object[] { "Pressure Range Lower", t.LRV });
            dt.Rows.Add(new object[] { "Pressure Range Upper", t.URV });
            dt.Rows.Add(new object[] { "Pressure Range Unit", t.PressureUnit });
            // The OutPut row from lblData5 is placed last in this block, after the pressure unit.
            dt.Rows.Add(new object[] { "OutPut", lblData5.Text });

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "UUT", dt);

            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("MaxError",typeof(String)), 
                                        new  DataColumn("MaxHysteresis",typeof(String)) });

            dt.Rows.Add(new object[] { lblData9.Text, lblData10.Text });

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "AsReport", dt);
            #endregion


            #region data 1 of UUT

            dt = new DataTable();
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                dt.Columns.Add(String.Format("COL{0}", i), typeof(String));
            }

            object[] objs = new object[lstTaskDataAsFound.Columns.Count - 1];
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                objs[i] = lstTaskDataAsFound.Columns[i + 1].Text;

            }
            dt.Rows.Add(objs);

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "DataTitle", dt);



            // A single table for every measured row, with one column per list view column after
            // the first.
            dt = new DataTable();

            for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
            {
                dt.Columns.Add(String.Format("COL{0}", j), typeof(String));
            }



            // Walks the Items collection in its own order, whatever the grouping, so the item
            // count sets the row count. Example: three groups of 4 items give 12 rows.
            for (int i = 0; i < lstTaskDataAsFound.Items.Count; i++)
            {
                DataRow dr = dt.NewRow();

                for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                {
                    // Each item needs a subitem for every column; a short item makes SubItems[j]
                    // throw.
                    dr[j - 1] = lstTaskDataAsFound.Items[i].SubItems[j].Text;

                }
                dt.Rows.Add(dr);
            }

            // Everything goes on the sheet named "Data", not on numbered sheets.
            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "Data", dt);

            // Runs once, after the Data sheet is written.
            ADOExcelCreater.FormulaEvaluator(xls);

            #endregion




            // Write errors reach the caller, and the file is then not opened.
            ADOExcelCreater.WriteToExcelOrPDF(xls, fileName);
            try
            {
                if (isOpen)
                    System.Diagnostics.Process.Start(fileName);
            }
            catch { }
        }

        /// <summary>
        /// Writes an I/P converter report with the IPConverter.xls template. The device block lists
        /// Input instead of Pressure Range and has no lower, upper or unit rows. The data sheets
        /// are built per cycle, as in the gauge report.
        /// </summary>
        private void ExportIPConverterReport(string fileName, TIPConverter t, bool isOpen)
        {
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            string filePath = String.Format("{0}\\{1}\\Templates\\{2}\\IPConverter.xls", System.Windows.Forms.Application.StartupPath, language,
                                             this.instrument.GetType().Name);

            IWorkbook xls = null;

            #region Instrument
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Model", instrument.Model });
            dt.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            dt.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            dt.Rows.Add(new object[] { "Firmware Version", instrument.Version });
            // A failure here leaves xls unchanged and the export continues.
            try
            {
                xls = ADOExcelCreater.DataTableToExcel(xls, fileName, "Reference", dt);
            }
            catch { }
            #endregion

            #region UUT
            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("Name",typeof(String)), 
                                        new  DataColumn("Value",typeof(String)) });

            dt.Rows.Add(new object[] { "Task Name", t.Name });
            dt.Rows.Add(new object[] { "Pressure Form", lblData1.Text });
            // The Input value reads lblData3, the same label the other reports show as Pressure
            // Range.
            dt.Rows.Add(new object[] { "Input", lblData3.Text });
            dt.Rows.Add(new object[] { "Output", lblData5.Text });
            dt.Rows.Add(new object[] { "Transfer Function", lblData7.Text });
            dt.Rows.Add(new object[] { "Accuracy", lblData2.Text });
            dt.Rows.Add(new object[] { "Environment", lblData6.Text });
            dt.Rows.Add(new object[] { "Cal. Date", t.CalDate.ToString("yyyy-MM-dd") });
            // lblData5 and lblData7 each appear twice in this table, once under "Output"/"Transfer
            // Function" and once under "OutPut"/"TransferFunction".
            dt.Rows.Add(new object[] { "OutPut", lblData5.Text });
            dt.Rows.Add(new object[] { "TransferFunction", lblData7.Text });

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "UUT", dt);

            dt = new DataTable();
            dt.Columns.AddRange(new[] { new  DataColumn("MaxError",typeof(String)), 
                                        new  DataColumn("MaxHysteresis",typeof(String)) });

            dt.Rows.Add(new object[] { lblData9.Text, lblData10.Text });

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "AsReport", dt);
            #endregion


            #region data 1 of UUT

            dt = new DataTable();
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                dt.Columns.Add(String.Format("COL{0}", i), typeof(String));
            }

            object[] objs = new object[lstTaskDataAsFound.Columns.Count - 1];
            for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
            {
                objs[i] = lstTaskDataAsFound.Columns[i + 1].Text;

            }
            dt.Rows.Add(objs);

            xls = ADOExcelCreater.DataTableToExcel(xls, filePath, "DataTitle", dt);

            // With t.Cycles zero, only the title and summary sheets receive data.
            DataTable[] tbs = new DataTable[t.Cycles];
            for (int i = 0; i < tbs.Length; i++)
            {
                tbs[i] = new DataTable();

            }

            for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
            {
                for (int i = 0; i < tbs.Length; i++)
                {
                    tbs[i].Columns.Add(String.Format("COL{0}", j), typeof(String));
                }
            }

            for (int k = 0; k < tbs.Length; k++)
            {
                for (int i = 0; i < t.CalPoints; i++)
                {
                    DataRow dr = tbs[k].NewRow();

                    for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                    {
                        // Needs group "#k+1" with at least t.CalPoints items, each having a
                        // subitem for every column.
                        dr[j - 1] = lstTaskDataAsFound.Groups[string.Format("#{0}", k + 1)].Items[i].SubItems[j].Text;

                    }
                    tbs[k].Rows.Add(dr);
                }
            }

            for (int i = 0; i < tbs.Length; i++)
            {
                xls = ADOExcelCreater.DataTableToExcel(xls, filePath, String.Format("Data{0}", i + 1), tbs[i]);
            }

            ADOExcelCreater.FormulaEvaluator(xls);

            #endregion

            // The file is written before the optional opening step; failures here are not caught.
            ADOExcelCreater.WriteToExcelOrPDF(xls, fileName);
            try
            {
                if (isOpen)
                    System.Diagnostics.Process.Start(fileName);
            }
            catch { }
        }
        #endregion
        #region
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, that is, on an explicit
			// Dispose and not from a finalizer.
			if( disposing )
			{
				// components can be null, so it is checked before Dispose is called.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Form cleanup runs in every case, after the form's own components have been
			// released.
			base.Dispose( disposing );
		}
        #endregion
    }
}
