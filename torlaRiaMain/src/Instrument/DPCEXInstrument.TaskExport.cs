/*
 * Exports one calibration task to a spreadsheet or PDF built from a per-culture template, and
 * supplies the column titles and per-point rows that both the export and the on-screen As-Found
 * and As-Left lists use. ExportTaskData fills the BaseInfo sheet with calibrator, instrument and
 * task fields. Then, for each of the As-Found and As-Left results that holds data, it adds summary
 * figures, a title row from GetTableTitle and point rows from GetTestData into CalData1 or
 * CalData2. The task's Category number decides which fields, captions and error calculations apply
 * throughout. PressureSwitch, LoopTest, 13 and 14 share an action-point and reset-point layout.
 * The two row helpers log errors and return null or an empty list, while export errors are logged
 * and rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Devices.DPCEX;
using DPCEX = Selbera.Comm.Devices.DPCEX;
using Selbera.Domain.Repository;
using System.Threading;
using System.Text;
using System.IO;
using torlaRia.helper;
using Selbera.Log;
using System.Threading.Tasks;
using Selbera.Domain;
using torlaRia.Main.Base;
using torlaRia.Main.Instrument;
using torlaRia.Main.Resource;
using Selbera.NPOI.Excel;


namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// DPCEX
    /// </summary>
    public partial class DPCEXInstrument : Form
    {
        #region 导出
        /// <summary>
        /// 导出任务数据
        /// </summary>
        /// <param name="fileName"></param>
        private void ExportTaskData(String fileName, TaskInstrument taskInstrument)
        {
            try
            {
                // The culture read from the profile selects the template folder, so the template
                // is looked up under the startup folder, then the culture, then Templates and the
                // type name of InstrumentInstance.
                String culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                string path = Application.StartupPath + "\\" + culture + @"\Templates\" + InstrumentInstance.GetType().Name + @"\Task.xls";

                // Every cell below is set on this helper; the workbook only reaches disk through
                // WriteToFile at the end.
                iNPOIExcelApplication npoiHelper = new iNPOIExcelApplication(path);
                // row and col are fixed base offsets. Every BaseInfo cell is placed relative to
                // them: the calibrator line at the base, the task line two steps on, captions at
                // three and result figures at four.
                int row = 1;
                int col = 1;
                // ins is the instrument under test taken from the task, unlike InstrumentInstance,
                // which supplies the first line of values.
                Selbera.Comm.Devices.DPCEX.Instrument ins = taskInstrument.Instrument;
                List<NPOIValue> values = new List<NPOIValue>();
                // First line holds InstrumentInstance's model, serial number, version and custom
                // name, with "/" filling the third slot.
                values.Add(new NPOIValue(col, row, InstrumentInstance.Model));
                values.Add(new NPOIValue(col + 1, row, InstrumentInstance.SerialNumber));
                values.Add(new NPOIValue(col + 2, row, "/"));
                values.Add(new NPOIValue(col + 3, row, InstrumentInstance.Version.ToString()));
                values.Add(new NPOIValue(col + 4, row, InstrumentInstance.CustomName));

                // Task line: task name and serial, then the tested instrument's model,
                // manufacturer, owner, position and memo.
                values.Add(new NPOIValue(col, row + 2, taskInstrument.TTask.Name));
                values.Add(new NPOIValue(col + 1, row + 2, taskInstrument.TTask.Sn));
                values.Add(new NPOIValue(col + 2, row + 2, ins.Model));
                values.Add(new NPOIValue(col + 3, row + 2, ins.Manufacturer));
                values.Add(new NPOIValue(col + 4, row + 2, ins.Owner));
                values.Add(new NPOIValue(col + 5, row + 2, ins.Position));
                values.Add(new NPOIValue(col + 6, row + 2, ins.Memo));
                // Tolerance value and its decimals come only from the first entry of Errors; an
                // empty Errors list throws here, and the export ends in the catch below.
                values.Add(new NPOIValue(col + 11, row + 2, taskInstrument.Instrument.Error.Errors[0].Tolerance.Value));
                values.Add(new NPOIValue(col + 12, row + 2, taskInstrument.Instrument.Error.Errors[0].Tolerance.Decimals));
                values.Add(new NPOIValue(col + 14, row + 2, taskInstrument.Instrument.Transformation));
                // The category bounds are tested in rising order, so each else-if takes the
                // numbers above the previous bound: up to 6, then 7 to 10, 11 to 14 and 15 to 18.
                // Higher categories add none of these fields.
                if (taskInstrument.TTask.Category <= 6)//压力
                {
                    // pressureType 0 and 1 each get their own label; any other value falls to the
                    // third label.
                    if (taskInstrument.PressureInstrument.pressureType == 0)
                        values.Add(new NPOIValue(col + 7, row + 2, iResource.GetString("PressureForm_G")));
                    else if (taskInstrument.PressureInstrument.pressureType == 1)
                        values.Add(new NPOIValue(col + 7, row + 2, iResource.GetString("PressureForm_A")));
                    else
                        values.Add(new NPOIValue(col + 7, row + 2, iResource.GetString("PressureForm_D")));

                    // Resolution is written for every category up to 6, whereas set point, action
                    // type and dead band are written only for PressureSwitch.
                    values.Add(new NPOIValue(col + 13, row + 2, taskInstrument.PressureInstrument.Resolution.ToString()));
                    if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.PressureSwitch)
                    {
                        values.Add(new NPOIValue(col + 16, row + 2, taskInstrument.PressureInstrument.setPoint.ToString()));
                        values.Add(new NPOIValue(col + 17, row + 2, taskInstrument.PressureInstrument.actionType));

                        // Dead band text example: lRV 1.5, uRV 2 and a unit whose symbol is bar
                        // give "(1.5 ~ 2) bar".
                        String deadBand = String.Format("({0} ~ {1}) {2}", taskInstrument.PressureInstrument.deadZone.lRV, taskInstrument.PressureInstrument.deadZone.uRV, Unit.Parse(taskInstrument.PressureInstrument.deadZone.Unit).Symbol);
                        values.Add(new NPOIValue(col + 18, row + 2, deadBand));
                    }
                }
                else if (taskInstrument.TTask.Category <= 10)//回路电流
                {
                    // In this range only LoopTest adds the switch fields, taken from
                    // LoopInstrument instead of PressureInstrument.
                    if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.LoopTest)
                    {
                        values.Add(new NPOIValue(col + 16, row + 2, taskInstrument.LoopInstrument.setPoint.ToString()));
                        values.Add(new NPOIValue(col + 17, row + 2, taskInstrument.LoopInstrument.actionType));
                        String deadBand = String.Format("({0} ~ {1}) {2}", taskInstrument.LoopInstrument.deadZone.lRV, taskInstrument.LoopInstrument.deadZone.uRV, Unit.Parse(taskInstrument.LoopInstrument.deadZone.Unit).Symbol);
                        values.Add(new NPOIValue(col + 18, row + 2, deadBand));
                    }
                }
                else if (taskInstrument.TTask.Category <= 14)//热电偶/热电阻
                {
                    // Categories 13 and 14 add the switch fields from TempInstrument; every
                    // category in this range then adds sensor, wires and cold compensation type
                    // and value.
                    if (taskInstrument.TTask.Category == 13 || taskInstrument.TTask.Category == 14)
                    {
                        values.Add(new NPOIValue(col + 16, row + 2, taskInstrument.TempInstrument.setPoint.ToString()));
                        values.Add(new NPOIValue(col + 17, row + 2, taskInstrument.TempInstrument.actionType));
                        String deadBand = String.Format("({0} ~ {1}) {2}", taskInstrument.TempInstrument.deadZone.lRV, taskInstrument.TempInstrument.deadZone.uRV, Unit.Parse(taskInstrument.TempInstrument.deadZone.Unit).Symbol);
                        values.Add(new NPOIValue(col + 18, row + 2, deadBand));
                    }
                    values.Add(new NPOIValue(col + 20, row + 2, taskInstrument.TempInstrument.Sensor));
                    values.Add(new NPOIValue(col + 21, row + 2, taskInstrument.TempInstrument.Wires));
                    values.Add(new NPOIValue(col + 22, row + 2, taskInstrument.TempInstrument.coldCompensateType));
                    values.Add(new NPOIValue(col + 23, row + 2, taskInstrument.TempInstrument.coldCompensateVal.ToString()));
                    values.Add(new NPOIValue(col + 24, row + 2, Unit.Parse(1001)));
                }
                else if (taskInstrument.TTask.Category <= 18)//流量
                {
                    // Only category 17 writes the totalizer fields: unit name, total flow, K
                    // parameter, edge, amplitude and frequency.
                    if (taskInstrument.TTask.Category == 17)
                    {
                        values.Add(new NPOIValue(col + 27, row + 2, taskInstrument.FlowInstrument.totalFlowUnitName));
                        values.Add(new NPOIValue(col + 28, row + 2, taskInstrument.FlowInstrument.totalFlow.ToString()));
                        values.Add(new NPOIValue(col + 29, row + 2, taskInstrument.FlowInstrument.kParameter.ToString()));
                        values.Add(new NPOIValue(col + 30, row + 2, taskInstrument.FlowInstrument.Edge));
                        values.Add(new NPOIValue(col + 31, row + 2, taskInstrument.FlowInstrument.Amplitude.ToString()));
                        values.Add(new NPOIValue(col + 32, row + 2, taskInstrument.FlowInstrument.Frequency.ToString()));
                    }
                }

                // Range text stays "/" when the range is null or the category is 17; otherwise it
                // reads like "(0 ~ 100) bar".
                String inputUnitName = "/";
                if (ins.inputRange != null && taskInstrument.TTask.Category != 17)
                {
                    inputUnitName = String.Format("({0} ~ {1}) {2}", ins.inputRange.lRV, ins.inputRange.uRV, Unit.Parse(ins.inputRange.Unit).Symbol);
                }
                values.Add(new NPOIValue(col + 8, row + 2, inputUnitName));
                String outputUnitName = "/";
                if (ins.outputRange != null && taskInstrument.TTask.Category != 17)
                {
                    outputUnitName = String.Format("({0} ~ {1}) {2}", ins.outputRange.lRV, ins.outputRange.uRV, Unit.Parse(ins.outputRange.Unit).Symbol);
                }
                values.Add(new NPOIValue(col + 9, row + 2, outputUnitName));
                // Caption row depends on the category. The switch-like categories get set point
                // error, dead band, repeatability and dead band error captions. All other
                // categories get max error, hysteresis, zero and span captions.
                if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.PressureSwitch || taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.LoopTest || taskInstrument.TTask.Category == 13 || taskInstrument.TTask.Category == 14)
                {
                    values.Add(new NPOIValue(col + 6, row + 3, iResource.GetString("SetPointError")));
                    values.Add(new NPOIValue(col + 7, row + 3, iResource.GetString("Deadband")));
                    values.Add(new NPOIValue(col + 8, row + 3, iResource.GetString("Repeatability")));
                    values.Add(new NPOIValue(col + 9, row + 3, iResource.GetString("DeadbandError")));
                }
                else
                {
                    values.Add(new NPOIValue(col + 6, row + 3, iResource.GetString("MaxError")));
                    values.Add(new NPOIValue(col + 7, row + 3, iResource.GetString("MaxHysteresis")));
                    values.Add(new NPOIValue(col + 8, row + 3, iResource.GetString("ZeroError")));
                    values.Add(new NPOIValue(col + 9, row + 3, iResource.GetString("SpanError")));
                }
                values.Add(new NPOIValue(col + 10, row + 3, " "));
                values.Add(new NPOIValue(col + 11, row + 3, " "));
                // BaseInfo is written here with the header data. The same values list keeps
                // growing and is written again after each result's summary is added.
                npoiHelper.SetDataByLocation(values, "BaseInfo");
                // pageRow is the title row of the data sheets; cycle rows start one below it.
                int pageRow = 0;
                // A result is exported only when it exists and holds at least one cycle; otherwise
                // the AsFound sheet is hidden.
                if (taskInstrument.AsFoudResult != null && taskInstrument.AsFoudResult.Datas.Count > 0)
                {
                    // Summary line: operator name, date and time, temperature and humidity with
                    // their unit symbols, and the tolerance as %FS to three decimals.
                    UserMsg userMsg = taskInstrument.AsFoudResult.userMsg;
                    values.Add(new NPOIValue(col, row + 4, userMsg.Name));
                    values.Add(new NPOIValue(col + 1, row + 4, userMsg.Date + " " + userMsg.Time));
                    values.Add(new NPOIValue(col + 2, row + 4, string.Format("{0}{1} {2}{3}", userMsg.Temperature, Unit.Parse(1001).Symbol, userMsg.Humidity, Unit.Parse(1375).Symbol)));
                    values.Add(new NPOIValue(col + 5, row + 4, taskInstrument.Instrument.Error.Errors.FirstOrDefault().Tolerance.Value.ToString("F3") + " %FS"));
                    // Summary figures come from a calculation picked by category: the totalizer
                    // error for 17, the switch calculation for PressureSwitch, LoopTest, 13 and
                    // 14, and the general task calculation for the rest.
                    if (taskInstrument.TTask.Category == 17)
                    {
                        var maxError = this.InstrumentInstance.CalculateMaxError_VolumeTotalizers(taskInstrument.FlowInstrument.kParameter, taskInstrument.FlowInstrument.totalFlow, taskInstrument.AsFoudResult);
                        values.Add(new NPOIValue(col + 6, row + 4, maxError.DisplayError.ToString("F3") + " %FS"));
                        values.Add(new NPOIValue(col + 7, row + 4, "/"));
                        values.Add(new NPOIValue(col + 8, row + 4, "/"));
                        values.Add(new NPOIValue(col + 9, row + 4, "/"));
                    }
                    else if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.PressureSwitch || taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.LoopTest || taskInstrument.TTask.Category == 13 || taskInstrument.TTask.Category == 14)
                    {
                        var switchTaskCalculate = this.InstrumentInstance.GetSwitchTaskCalculate(taskInstrument, taskInstrument.AsFoudResult);
                        // Set point error and dead band error carry the input range's unit symbol,
                        // so these categories need a non-null inputRange here.
                        values.Add(new NPOIValue(col + 6, row + 4, switchTaskCalculate.SetpointError.ToString("F3") + " " + Unit.Parse(ins.inputRange.Unit).Symbol));
                        values.Add(new NPOIValue(col + 7, row + 4, switchTaskCalculate.Deadband.ToString("F3") ?? ""));
                        values.Add(new NPOIValue(col + 8, row + 4, switchTaskCalculate.RepeatError.ToString("F3") + " %"));
                        values.Add(new NPOIValue(col + 9, row + 4, switchTaskCalculate.DeadbandError.ToString("F3") + " " + Unit.Parse(ins.inputRange.Unit).Symbol));
                    }
                    else
                    {
                        var taskCalculate = this.InstrumentInstance.GetTaskCalculate(ins, taskInstrument.AsFoudResult);
                        values.Add(new NPOIValue(col + 6, row + 4, taskCalculate.MaxError.ToString("F3") + " %"));
                        // With a single loop, the hysteresis, zero and span cells show "------"
                        // instead of calculated values; with two or more loops all three are
                        // filled.
                        if (taskInstrument.AsFoudResult.runInfo.loopNum == 1)
                            values.Add(new NPOIValue(col + 7, row + 4, "------"));
                        else
                            values.Add(new NPOIValue(col + 7, row + 4, taskCalculate.MaxHysteresis.ToString("F3") + " %"));

                        if (taskInstrument.AsFoudResult.runInfo.loopNum == 1)
                        {
                            values.Add(new NPOIValue(col + 8, row + 4, "------"));
                            values.Add(new NPOIValue(col + 9, row + 4, "------"));
                        }
                        else
                        {
                            values.Add(new NPOIValue(col + 8, row + 4, taskCalculate.ZeroError.ToString("F3") + " %"));
                            values.Add(new NPOIValue(col + 9, row + 4, taskCalculate.FullError.ToString("F3") + " %"));
                        }
                    }

                    npoiHelper.SetDataByLocation(values, "BaseInfo");
                    // Data for this result's sheet goes into its own list, so none of the BaseInfo
                    // cells are repeated on CalData1.
                    List<NPOIValue> values1 = new List<NPOIValue>();
                    // Same titles as the on-screen lists; if GetTableTitle returned null, the data
                    // rows are still written with no title row.
                    string[] title = GetTableTitle(taskInstrument);
                    if (title != null)
                    {
                        for (int j = 0; j < title.Length; j++)
                        {
                            values1.Add(new NPOIValue(pageRow, j, title[j]));
                        }
                    }
                    // Each cycle gets a block of 40 rows below the title. Point n of cycle i lands
                    // at pageRow + i*40 + n + 1, so cycle 0 starts at 1 and cycle 1 at 41. A cycle
                    // with more than 40 rows reaches into the next block.
                    for (int i = 0; i < taskInstrument.AsFoudResult.runInfo.loopNum; i++)
                    {
                        // A cycle that fails inside GetTestData comes back empty and simply adds
                        // no rows.
                        List<string[]> data_1 = GetTestData(taskInstrument, taskInstrument.AsFoudResult, i);
                        for (int n = 0; n < data_1.Count; n++)
                        {
                            for (int m = 0; m < data_1[n].Length; m++)
                            {
                                values1.Add(new NPOIValue(pageRow + i * 40 + n + 1, m, data_1[n][m]));
                            }
                        }
                    }
                    npoiHelper.SetDataByLocation(values1, "CalData1");
                    // Runs after CalData1 is filled, so the AsFound sheet is evaluated against the
                    // rows just written.
                    npoiHelper.EvaluateAndOverwriteCells("AsFound");
                }
                else
                {
                    // No As-Found data: the AsFound sheet is hidden and no As-Found rows or
                    // summary are written.
                    npoiHelper.SetSheetsHidden(new List<string>() { "AsFound" });
                }

                // As-Left follows the same steps, but with CalData2 and the AsLeft sheet. Its
                // summary goes into the same values list at the same positions as the As-Found
                // summary, and that list is written to BaseInfo again.
                if (taskInstrument.AsLeftResult != null && taskInstrument.AsLeftResult.Datas.Count > 0)
                {
                    UserMsg userMsg = taskInstrument.AsLeftResult.userMsg;
                    values.Add(new NPOIValue(col, row + 4, userMsg.Name));
                    values.Add(new NPOIValue(col + 1, row + 4, userMsg.Date + " " + userMsg.Time));
                    values.Add(new NPOIValue(col + 2, row + 4, string.Format("{0}{1} {2}{3}", userMsg.Temperature, Unit.Parse(1001).Symbol, userMsg.Humidity, Unit.Parse(1375).Symbol)));
                    values.Add(new NPOIValue(col + 5, row + 4, taskInstrument.Instrument.Error.Errors.FirstOrDefault().Tolerance.Value.ToString("F3") + " %FS"));
                    if (taskInstrument.TTask.Category == 17)
                    {
                        var maxError = this.InstrumentInstance.CalculateMaxError_VolumeTotalizers(taskInstrument.FlowInstrument.kParameter, taskInstrument.FlowInstrument.totalFlow, taskInstrument.AsLeftResult);
                        values.Add(new NPOIValue(col + 6, row + 4, maxError.DisplayError.ToString("F3") + " %FS"));
                        values.Add(new NPOIValue(col + 7, row + 4, "/"));
                        values.Add(new NPOIValue(col + 8, row + 4, "/"));
                        values.Add(new NPOIValue(col + 9, row + 4, "/"));
                    }
                    else if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.PressureSwitch || taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.LoopTest || taskInstrument.TTask.Category == 13 || taskInstrument.TTask.Category == 14)
                    {
                        var switchTaskCalculate = this.InstrumentInstance.GetSwitchTaskCalculate(taskInstrument, taskInstrument.AsLeftResult);
                        values.Add(new NPOIValue(col + 6, row + 4, switchTaskCalculate.SetpointError.ToString("F3") + " " + Unit.Parse(ins.inputRange.Unit).Symbol));
                        values.Add(new NPOIValue(col + 7, row + 4, switchTaskCalculate.Deadband.ToString("F3") ?? ""));
                        values.Add(new NPOIValue(col + 8, row + 4, switchTaskCalculate.RepeatError.ToString("F3") + " %"));
                        values.Add(new NPOIValue(col + 9, row + 4, switchTaskCalculate.DeadbandError.ToString("F3") + " " + Unit.Parse(ins.inputRange.Unit).Symbol));
                    }
                    else
                    {

                        var taskCalculate = this.InstrumentInstance.GetTaskCalculate(ins, taskInstrument.AsLeftResult);
                        values.Add(new NPOIValue(col + 6, row + 4, taskCalculate.MaxError.ToString("F3") + " %"));
                        if (taskInstrument.AsLeftResult.runInfo.loopNum == 1)
                            values.Add(new NPOIValue(col + 7, row + 4, "------"));
                        else
                            values.Add(new NPOIValue(col + 7, row + 4, taskCalculate.MaxHysteresis.ToString("F3") + " %"));

                        if (taskInstrument.AsLeftResult.runInfo.loopNum == 1)
                        {
                            values.Add(new NPOIValue(col + 8, row + 4, "------"));
                            values.Add(new NPOIValue(col + 9, row + 4, "------"));
                        }
                        else
                        {
                            values.Add(new NPOIValue(col + 8, row + 4, taskCalculate.ZeroError.ToString("F3") + " %"));
                            values.Add(new NPOIValue(col + 9, row + 4, taskCalculate.FullError.ToString("F3") + " %"));
                        }
                    }
                    npoiHelper.SetDataByLocation(values, "BaseInfo");
                    List<NPOIValue> values2 = new List<NPOIValue>();
                    string[] title = GetTableTitle(taskInstrument);
                    if (title != null)
                    {
                        for (int j = 0; j < title.Length; j++)
                        {
                            values2.Add(new NPOIValue(pageRow, j, title[j]));
                        }
                    }
                    for (int i = 0; i < taskInstrument.AsLeftResult.runInfo.loopNum; i++)
                    {
                        List<string[]> data_2 = GetTestData(taskInstrument, taskInstrument.AsLeftResult, i);
                        for (int n = 0; n < data_2.Count; n++)
                        {
                            for (int m = 0; m < data_2[n].Length; m++)
                            {
                                values2.Add(new NPOIValue(pageRow + i * 40 + n + 1, m, data_2[n][m]));
                            }
                        }
                    }
                    npoiHelper.SetDataByLocation(values2, "CalData2");
                    // AsLeft is made visible only when it has data. It also becomes the active
                    // sheet when there is no As-Found data, so the file opens on a filled sheet.
                    npoiHelper.SetSheetsVisible(new List<string>() { "AsLeft" });
                    npoiHelper.EvaluateAndOverwriteCells("AsLeft");
                    if ((taskInstrument.AsFoudResult == null) || (taskInstrument.AsFoudResult.Datas.Count == 0))
                    {
                        npoiHelper.SetActiveSheet("AsLeft");
                    }
                }

                // A target ending in ".pdf" is produced through an intermediate workbook. The
                // other extensions are written straight to the target path.
                if (Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // Example: report.pdf in a folder gives report.xls in the same folder; that
                    // file is converted into the PDF, then deleted after a 100 ms pause.
                    String excelFileName = Path.ChangeExtension(fileName, "xls");
                    npoiHelper.WriteToFile(excelFileName);
                    ExportHelper.XLSConvertToPDF(excelFileName, fileName);
                    Thread.Sleep(100);
                    File.Delete(excelFileName);
                }
                else
                {
                    // Any target whose extension is not ".pdf" receives the workbook as it stands,
                    // whatever its extension.
                    npoiHelper.WriteToFile(fileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and thrown on, so the caller does not report the export
                // as done.
                LogWrapper.Exception(ex);
                throw;
            }
        }
        #endregion

        #region hightly
        /// <summary>
        /// SetHeaderInfo
        /// </summary>
        /// <param name="taskData"></param>
        private void SetHeaderInfo(TaskInstrument taskData)
        {
            // Both list views are cleared, columns included, before new columns are added. When
            // GetTableTitle gives no titles, both lists are left with no columns.
            this.lstTaskFoundData.Clear();
            this.lstTaskFoundData.Refresh();

            this.lstTaskLeftData.Clear();
            this.lstTaskLeftData.Refresh();
            // The length check guards the four fixed indexes below; a non-null result from
            // GetTableTitle always has four entries.
            string[] title = GetTableTitle(taskData);
            if (title != null && title.Length == 4)
            {
                // The index column is 50 wide and the three value columns are 100 each, in the
                // same order in both lists.
                this.lstTaskFoundData.Columns.Add(title[0], 50, HorizontalAlignment.Center);
                this.lstTaskLeftData.Columns.Add(title[0], 50, HorizontalAlignment.Center);

                this.lstTaskFoundData.Columns.Add(title[1], 100, HorizontalAlignment.Center);
                this.lstTaskLeftData.Columns.Add(title[1], 100, HorizontalAlignment.Center);

                this.lstTaskFoundData.Columns.Add(title[2], 100, HorizontalAlignment.Center);
                this.lstTaskLeftData.Columns.Add(title[2], 100, HorizontalAlignment.Center);

                this.lstTaskFoundData.Columns.Add(title[3], 100, HorizontalAlignment.Center);
                this.lstTaskLeftData.Columns.Add(title[3], 100, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// GetTableTitle
        /// </summary>
        /// <param name="taskData"></param>
        /// <returns></returns>
        private string[] GetTableTitle(TaskInstrument taskData)
        {
            // Default captions. Switch-like categories replace the input and output captions, and
            // the error caption always gets " (%FS)" appended.
            string inputTitle = iResource.GetString("Input");
            string outputTitle = iResource.GetString("Output");
            string errorTitle = iResource.GetString("Error");

            string inputUnitName = string.Empty, outputUnitName = string.Empty;
            // Any failure while reading ranges or units, such as a null inputRange or outputRange,
            // is logged and yields null. Both callers treat null as having no title row.
            try
            {
                inputUnitName = Unit.Parse(taskData.Instrument.inputRange.Unit).Symbol;
                outputUnitName = Unit.Parse(taskData.Instrument.outputRange.Unit).Symbol;

                // Category 17 overrides both unit texts: input becomes "Pulse" and output becomes
                // the totalizer's unit name.
                if (taskData.TTask.Category == 17)
                {
                    inputUnitName = "Pulse";
                    outputUnitName = taskData.FlowInstrument.totalFlowUnitName;
                }
                // An unknown unit on one side borrows the other side's unit, compared
                // case-insensitively. Output is checked first, so if both are unknown, both stay
                // unknown.
                if (outputUnitName.ToUpper().Equals("UNKNOWN"))
                {
                    outputUnitName = inputUnitName; //不明显示,使用量程输入单位
                }
                if (inputUnitName.ToUpper().Equals("UNKNOWN"))
                {
                    inputUnitName = outputUnitName;  //不明显示,使用量程输出单位
                }

                // PressureSwitch, LoopTest, 13 and 14 label the two value columns as action point
                // and reset point instead of input and output.
                if (taskData.TTask.Category == (uint)DPCEX.InstrumentCategory.PressureSwitch || taskData.TTask.Category == (uint)DPCEX.InstrumentCategory.LoopTest || taskData.TTask.Category == 13 || taskData.TTask.Category == 14)
                {
                    inputTitle = iResource.GetString("ActionPoint");
                    outputTitle = iResource.GetString("ResetPoint");
                }
                errorTitle = errorTitle + " (%FS)";

                // Example result with the captions in English: "Index", "Input (bar)", "Output
                // (mA)", "Error (%FS)".
                return new string[] { iResource.GetString("Index"), inputTitle + " (" + inputUnitName + ")", outputTitle + " (" + outputUnitName + ")", errorTitle };
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// GetTestData
        /// </summary>
        /// <param name="taskInstrument"></param>
        /// <param name="taskData"></param>
        /// <param name="cycle"></param>
        /// <returns></returns>
        private List<string[]> GetTestData(TaskInstrument taskInstrument, Result taskData, int cycle)
        {
            // Each row is an index, an input value, an output or reset value and an error. Input
            // and output are formatted with the result's decimal counts: inputDecimals 2 gives
            // "F2", so 1.5 prints as "1.50". The error is always shown to three decimals.
            try
            {
                List<string[]> list = new List<string[]>();
                // Switch-like categories produce a single row. The first up point's input is the
                // action point and the first down point's input the reset point. The error is
                // computed against the set point of the matching instrument part.
                if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.PressureSwitch)
                {
                    var error = this.InstrumentInstance.CalculateSwitchSinglePointError(taskInstrument.Instrument, taskInstrument.PressureInstrument.setPoint, taskData.Datas[cycle].Ups[0].Input, taskData.Datas[cycle].Downs[0].Input);
                    string[] temp = new string[]{ "1", taskData.Datas[cycle].Ups[0].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    taskData.Datas[cycle].Downs[0].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    error.SetpointErrorOfSpan.ToString("F3")};
                    list.Add(temp);
                }
                else if (taskInstrument.TTask.Category == (uint)DPCEX.InstrumentCategory.LoopTest)
                {
                    var error = this.InstrumentInstance.CalculateSwitchSinglePointError(taskInstrument.Instrument, taskInstrument.LoopInstrument.setPoint, taskData.Datas[cycle].Ups[0].Input, taskData.Datas[cycle].Downs[0].Input);
                    string[] temp = new string[]{"1", taskData.Datas[cycle].Ups[0].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                     taskData.Datas[cycle].Downs[0].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    error.SetpointErrorOfSpan.ToString("F3") };
                    list.Add(temp);
                }
                else if (taskInstrument.TTask.Category == 13 || taskInstrument.TTask.Category == 14)
                {
                    var error = this.InstrumentInstance.CalculateSwitchSinglePointError(taskInstrument.Instrument, taskInstrument.TempInstrument.setPoint, taskData.Datas[cycle].Ups[0].Input, taskData.Datas[cycle].Downs[0].Input);
                    string[] temp = new string[]{ "1", taskData.Datas[cycle].Ups[0].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    taskData.Datas[cycle].Downs[0].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    error.SetpointErrorOfSpan.ToString("F3") };
                    list.Add(temp);
                }
                else if (taskInstrument.TTask.Category == 17)
                {
                    // Category 17 also yields one row, built from the first up point's input and
                    // output only.
                    var error = this.InstrumentInstance.CalculateError_VolumeTotalizers(taskInstrument.FlowInstrument.kParameter, taskInstrument.FlowInstrument.totalFlow, taskData.Datas[cycle].Ups[0].Input, taskData.Datas[cycle].Ups[0].Output);
                    string[] temp = new string[]{ "1", taskData.Datas[cycle].Ups[0].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    taskData.Datas[cycle].Ups[0].Output.ToString(string.Format("F{0}", taskData.outputDecimals)),
                                    error.DisplayError.ToString("F3") };
                    list.Add(temp);
                }
                else
                {
                    // All other categories give one row per up point, numbered 1 to n, followed by
                    // one row per down point.
                    TProcessPoints test = taskData.Datas[cycle];
                    for (int i = 0; i < test.Ups.Count; i++)
                    {
                        var error = this.InstrumentInstance.CalculateError(taskInstrument.Instrument, test.Ups[i].Input, test.Ups[i].Output);
                        string[] temp = new string[]{ (i+1).ToString(), test.Ups[i].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    test.Ups[i].Output.ToString(string.Format("F{0}", taskData.outputDecimals)),
                                    error.DisplayError.ToString("F3") };
                        list.Add(temp);
                    }
                    // Down rows count back from the number of down points: with 5 downs the
                    // indexes run 5, 4, 3, 2, 1.
                    int downStart = test.Downs.Count;
                    for (int i = 0; i < test.Downs.Count; i++)
                    {
                        var error = this.InstrumentInstance.CalculateError(taskInstrument.Instrument, test.Downs[i].Input, test.Downs[i].Output);
                        string[] temp = new string[]{ (downStart - i).ToString(), test.Downs[i].Input.ToString(string.Format("F{0}", taskData.inputDecimals)),
                                    test.Downs[i].Output.ToString(string.Format("F{0}", taskData.outputDecimals)),
                                    error.DisplayError.ToString("F3") };
                        list.Add(temp);
                    }
                }
                // The list holds one row per reported point of this cycle, in up-then-down order
                // where both exist.
                return list;
            }
            catch (Exception ex)
            {
                // Any failure, such as a cycle index with no data or empty Ups or Downs, is logged
                // and gives an empty list, so that cycle shows no rows.
                LogWrapper.Exception(ex);
                return new List<string[]>();
            }
        }
        #endregion
    }
}
