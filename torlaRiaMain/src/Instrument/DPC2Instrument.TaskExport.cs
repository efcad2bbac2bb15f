/*
 * Builds calibration certificates from stored task results for the DPC2Instrument form. One
 * template workbook is opened per export and reused for every selected result. Each pass writes
 * device, task and run details plus summary statistics into the BaseInfo sheet, blanks and refills
 * the CalData sheet with a header row and per-point readings, then evaluates the Certificate sheet
 * numbered after that result. The instrument kind picks how readings and statistics are laid out:
 * tapped pressure gauges, pressure and temperature switches, limit switches, flow integrators, or
 * a general process layout. After the loop the workbook is saved once, going through a temporary
 * .xls when a PDF is wanted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Selbera.Comm.Core;
using Selbera.Comm.Common.HelperProvider;
using Selbera.HID;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using Selbera.Report;
using Selbera.Comm.Device;
using Selbera.Comm.Devices.ATCU;
using Selbera.Config;
using torlaRia.Main.Resource;
using TabStripControlLibrary;
using Selbera.Drivers.DriverInstaller;
using Selbera.Log;
using Selbera.Comm.Common;
using Selbera.Comm.Device.Driver;
using Selbera.Comm.Device.MultiData;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using InstrumentCategory = Selbera.Comm.Devices.DPC2.DPC2InstrumentCategory;
using Selbera.Comm.Devices.DPSEX;
using Selbera.Comm.Devices.DT4100;
using Selbera.Comm.Devices.DT4300;
using Selbera.Comm.Devices.DT6;
using Selbera.Comm.Devices.DT7;
using Selbera.Comm.Devices.LANTAFEN;
using Selbera.Domain;
using Selbera.NPOI.Extend;
using System.Threading.Tasks;
using torlaRia.helper;
using NPOI.OpenXmlFormats.Dml.Chart;
using Selbera.Cache;
using System.Windows.Shapes;
using NPOI.OpenXmlFormats.Dml;
using Menu = System.Windows.Forms.Menu;
using WAbsolutePanel = System.Windows.Controls.Panel;
using Selbera.NPOI.Excel;
using Selbera.Comm.Conversion.ConversionToKOHLER;

namespace torlaRia.Main.Instrument
{
    public partial class DPC2Instrument : Form
    {
       /// <summary>
       /// Fills one certificate per selected result from a single template workbook, then writes it
       /// once as .xls or, when fileName ends in ".pdf", converts a temporary .xls to PDF. Any
       /// exception is logged and thrown on, so the caller does not report the export as done.
       /// </summary>
       private void ExportTaskData(string fileName, DITTaskHeader taskHeader, List<DITRsultInfoHeader> selectResults)
       {
            try
            {
                // The culture name picks the template folder, so each language needs its own
                // Templates tree under the startup path; a missing template fails here.
                string cultureName = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The folder below Templates is the runtime type name of InstrumentInstance, not a
                // fixed name, so each concrete instrument class needs its own Task.xls there.
                string templatePath = System.Windows.Forms.Application.StartupPath + "\\" + cultureName + "\\Templates\\" + InstrumentInstance.GetType().Name + "\\Task.xls";
                // One workbook object serves every selected result, so the BaseInfo and CalData
                // sheets are overwritten on each pass and only the numbered Certificate sheets
                // keep one result each.
                torlaRia.helper.iNPOIExcelApplication excelApp = new torlaRia.helper.iNPOIExcelApplication(templatePath);
                // startRow is fixed at 1, so the second NPOIValue argument below takes only the
                // values 1, 3, 4 and 5 (startRow, +2, +3, +4) for BaseInfo entries.
                int startRow = 1;
                for (int i = 0; i < selectResults.Count; i++)
                {
                    // The result and its instrument are fetched one at a time by ID string, so a
                    // missing ID surfaces in the code that follows and the catch ends the whole
                    // export.
                    DITResultInfo RestultInfo = InstrumentInstance.GetTaskResult(selectResults[i].ID.ToString());
                    DIInstrument Instrument = InstrumentInstance.GetTaskInstrument(selectResults[i].InstrumentID.ToString());
                    List<NPOIValue> tValues = new List<NPOIValue>();
                    // The CalData entries further down step the first NPOIValue argument once per
                    // point, so it is the row and the second is the column. Here 0 * 2 + 1 + k is
                    // just k + 1: + 5 lands on row 6 of column 1.
                    tValues.Add(new NPOIValue(0 * 2 + 1, startRow, InstrumentInstance.Model));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 1, startRow, InstrumentInstance.SerialNumber));
                    // A literal "/" marks a field that does not apply, so the certificate shows a
                    // slash instead of an empty cell.
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 2, startRow, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 3, startRow, InstrumentInstance.Version.ToString()));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 4, startRow, InstrumentInstance.CustomName));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 5, startRow, iResource.GetString(selectResults[i].ResultType.ToString())));
                    // Task header fields go into column startRow + 2 (3), on rows 1 to 8, next to
                    // the device fields in column 1.
                    tValues.Add(new NPOIValue(0 * 2 + 1, startRow + 2, taskHeader.Name));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 1, startRow + 2, taskHeader.SN));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 2, startRow + 2, taskHeader.Model));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 3, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 4, startRow + 2, taskHeader.Owner));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 5, startRow + 2, taskHeader.Location));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 2, taskHeader.Note));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 2, "/"));
                    string strInput = "/";
                    // Process calibrators and instruments with no input range both get "/".
                    // Otherwise LRV 0, URV 100 and a unit named kPa give "(0 ~ 100) kPa".
                    if (Instrument.InputRange != null && Instrument.Category != InstrumentCategory.ProcessCalibrator)
                    {
                        strInput = string.Format("({0} ~ {1}) {2}", Instrument.InputRange.LRV, Instrument.InputRange.URV, Instrument.InputRange.Unit.Name);
                    }
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 2, strInput));
                    string strOutput = "/";
                    // The output range follows the same rule as the input range: a null range or a
                    // process calibrator yields "/".
                    if (Instrument.OutputRange != null && Instrument.Category != InstrumentCategory.ProcessCalibrator)
                    {
                        strOutput = string.Format("({0} ~ {1}) {2}", Instrument.OutputRange.LRV, Instrument.OutputRange.URV, Instrument.OutputRange.Unit.Name);
                    }

                    tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 2, strOutput));
                    // Offsets 10, 15, 19 and 26 (rows 11, 16, 20 and 27) get no value in this
                    // block, so whatever the template holds in those cells is kept.
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 11, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 12, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 13, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 14, startRow + 2, "/"));

                    tValues.Add(new NPOIValue(0 * 2 + 1 + 16, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 17, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 18, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 20, startRow + 2, "/"));

                    // Only temperature instruments have wire count and cold-junction data. Every
                    // other kind gets "/" in the same three rows, so those cells never keep values
                    // from an earlier result.
                    if (Instrument is DITemperatureInstrument)
                    {
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 21, startRow + 2, (Instrument as DITemperatureInstrument).Wire));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 22, startRow + 2, (Instrument as DITemperatureInstrument).CJCType));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 23, startRow + 2, (Instrument as DITemperatureInstrument).CjcFixedValue));
                    }
                    else
                    {
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 21, startRow + 2, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 22, startRow + 2, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 23, startRow + 2, "/"));
                    }
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 24, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 25, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 27, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 28, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 29, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 30, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 31, startRow + 2, "/"));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 32, startRow + 2, "/"));
                    // Run details go into column startRow + 4 (5): operator on row 1, execution
                    // time on row 2, and ambient conditions on row 3.
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 0, startRow + 4, selectResults[i].Operator));
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 1, startRow + 4, selectResults[i].ExecuteDateTime.ToString()));
                    // Temperature and humidity are joined into one cell, each followed by its unit
                    // symbol. The temperature unit comes from the stored result.
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 2, startRow + 4, string.Format("{0}{1} {2}{3}", RestultInfo.Temperature, Unit.Parse(RestultInfo.TempUnitID).Symbol, RestultInfo.Humidity, Unit.Parse(1375).Symbol)));
                    // Only the first tolerance entry is shown. An empty Errors list makes
                    // FirstOrDefault return null, the member access throws, and the catch logs it
                    // and ends the export.
                    tValues.Add(new NPOIValue(0 * 2 + 1 + 5, startRow + 4, string.Format("{0}{1}", Instrument.TError.Errors.FirstOrDefault().Tolerace.GetTolerange().Value, Instrument.TError.Errors.FirstOrDefault().Tolerace.ToleranceUnit.Name)));

                    // This first write puts the common fields in place. The branches below append
                    // the statistic labels and values to the same tValues list, and the full list
                    // is written again after them.
                    excelApp.SetDataByLocation(tValues, "BaseInfo");

                    #region 根据设备类型为数据赋值

                    // Row 0 of CalData holds the column headers. Reading rows start at
                    // dataStartRow + 1.
                    int dataStartRow = 0;
                    List<NPOIValue> dValues = new List<NPOIValue>();
                    // The header texts depend on the instrument and result and fill row 0 from
                    // column 0 across.
                    List<string> generalHeaders = this.GetTypicalGeneralHeader(Instrument, RestultInfo);
                    for (int j = 0; j < generalHeaders.Count; j++)
                    {
                        dValues.Add(new NPOIValue(dataStartRow, j, generalHeaders[j]));
                    }

                    //将数据值表清空

                    int usedRow = excelApp.GetSheetLastRowNumber("CalData");
                    if (usedRow > 1)
                    {
                        // Rows from 1 down to the last used row are blanked so a shorter result
                        // does not leave readings from the previous pass. Row 0 is skipped because
                        // the headers above overwrite it.
                        ISheet tSheet = excelApp.GetSheets(new List<string>() { "CalData" }).FirstOrDefault();
                        // The column limit is taken from the last used row only, so cells lying
                        // further right in earlier rows are not blanked.
                        short lastcol = tSheet.GetRow(usedRow).LastCellNum;
                        for (int r = 1; r <= usedRow; r++)
                        {
                            for (int c = 0; c <= lastcol; c++)
                            {
                                // Sparse rows can be null in NPOI, and so can cells past a row's
                                // end. Both checks skip them instead of creating them.
                                if (tSheet.GetRow(r) != null)
                                {
                                    ICell tCell = tSheet.GetRow(r).GetCell(c);
                                    if (tCell != null)
                                    {
                                        // Cells are set to an empty string rather than removed, so
                                        // their formatting from the template stays.
                                        tCell.SetCellValue(string.Empty);
                                    }
                                }
                            }
                        }
                    }

                    //压力传感器的PT作业方式

                    if (Instrument.Category == InstrumentCategory.Pressure && RestultInfo.TestInfo.ProcessSetting is DITDialGaugeProcessTestSettings
                        && (RestultInfo.TestInfo.ProcessSetting as DITDialGaugeProcessTestSettings).TapEnable)
                    {
                        // This branch is taken only for pressure instruments whose process
                        // settings are dial-gauge settings with TapEnable on. Any other instrument
                        // falls through to the type checks below.
                        TaskCalculate calculateResult = InstrumentInstance.GetTapTaskCalculate(Instrument, RestultInfo.ResultData.ProcessPointList);

                        #region 首行数据

                        // Each statistic uses the same row index for its localized label (column
                        // startRow + 3) and its value (column startRow + 4). Row 7 therefore holds
                        // "MaxError" and the maximum error.
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 3, iResource.GetString("MaxError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 3, iResource.GetString("MaxHysteresis")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 3, iResource.GetString("ZeroError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 3, iResource.GetString("SpanError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 10, startRow + 3, iResource.GetString("TappingTolerance")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 11, startRow + 3, iResource.GetString("TappedChanges")));

                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 4, calculateResult.MaxError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 4, calculateResult.MaxHysteresis.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 4, calculateResult.ZeroError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 4, calculateResult.FullError.ToString("F4") + " %"));
                        // Unlike the range text above, this reads InputRange with no null check. A
                        // tapped gauge without an input range throws here, which fails the export.
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 10, startRow + 4, calculateResult.TappingTolerance.ToString("F4") + Instrument.InputRange.Unit.Name));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 11, startRow + 4, calculateResult.MaxTappingShift.ToString("F4") + Instrument.InputRange.Unit.Name));
                        #endregion

                        #region 每一次重复的数据
                        ushort repeats = RestultInfo.TestInfo.ProcessSetting.Repeats;
                        DITResultProcessPointList processResult = RestultInfo.ResultData.ProcessPointList;
                        // In a mode other than INCREASE each test point is measured on the way up
                        // and on the way down, so one repeat spans twice as many result points.
                        // Five test points give pointCount 10.
                        bool isOnlyIncr = (RestultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.INCREASE);
                        int pointCount = RestultInfo.TestInfo.ProcessSetting.TestPointList.Count;

                        if (!isOnlyIncr)
                        {
                            pointCount = pointCount * 2;
                        }

                        // The loop runs repeats + 1 times. realCount is pointCount while at least
                        // one full block of points remains from offset r * pointCount, otherwise
                        // the points left; a repeat with none is skipped.
                        for (int r = 0; r <= repeats; r++)
                        {
                            // With pointCount 10 and 25 result points: r = 0 and r = 1 give 10
                            // points each, and r = 2 gives 25 - 20 = 5. With 20 points, r = 2
                            // gives 0 and is skipped. An empty TestPointList makes pointCount 0
                            // and this division throws.
                            int realCount = (processResult.ResultPoints.Count - r * pointCount) / pointCount > 0 ? pointCount : (processResult.ResultPoints.Count - r * pointCount) % pointCount;
                            if (realCount < 1 || realCount > pointCount)
                            {
                                continue;
                            }

                            // i1 counts the points written within the current repeat and j1 is
                            // their index in the flat ResultPoints list. i1 is incremented in the
                            // body, so both advance together.
                            for (int i1 = 0, j1 = r * pointCount; j1 < r * pointCount + realCount; j1++)
                            {
                                DITResultProcessPoint point = processResult.ResultPoints[j1];
                                TValue inputValue = new TValue(point.InputProcessValue[0], point.InputValueDecimals);
                                TValue outputValue = new TValue(point.OutputProcessValue[0], point.OutputValueDecimals);
                                ErrorResult errorResult = InstrumentInstance.CalculateError(Instrument, inputValue, outputValue);
                                TValue temp = InstrumentInstance.GetTappedDisplacement(point);

                                // Each repeat owns a 40-row block: r = 1 and i1 = 3 give row 0 + 1
                                // + 40 + 3 = 44. A format such as "F2" rounds 12.3456 to "12.35".
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 0, point.SetValue.ToString(string.Format("F{0}", point.SetValueDecimals))));
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 1, point.InputProcessValue[0].ToString(string.Format("F{0}", point.InputValueDecimals))));
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 2, point.OutputProcessValue[0].ToString(string.Format("F{0}", point.OutputValueDecimals))));
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 3, point.OutputSecondProcessValue[0].ToString(string.Format("F{0}", point.OutputValueDecimals))));
                                // Only this layout has the second output and the tapped
                                // displacement columns, so its readings span columns 0 to 5 rather
                                // than 0 to 3.
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 4, temp.Value.ToString("F4")));
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 5, errorResult.RealErrorTextWithoutUnit));
                                i1++;
                            }
                            #endregion
                        }
                    }
                    //压力开关和温度开关/温度开关（带温度传感器）
                    else if (Instrument is DIPressureSwitch || Instrument is DITemperatureSwitch || Instrument is DITemperatureSwitchWithSensor)
                    {
                        #region 数据头
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 3, iResource.GetString("SetPointError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 3, iResource.GetString("Deadband")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 3, iResource.GetString("Repeatability")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 3, iResource.GetString("DeadbandError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 10, startRow + 3, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 11, startRow + 3, "/"));

                        // The nested conditionals read the set point from whichever of the three
                        // switch types matched. The last cast is reached only when the first two
                        // type tests fail, which in this branch means the sensor-equipped
                        // temperature switch.
                        double setPointValue = Instrument is DIPressureSwitch ? (Instrument as DIPressureSwitch).SetPoint : (Instrument is DITemperatureSwitch ? (Instrument as DITemperatureSwitch).SetPoint : (Instrument as DITemperatureSwitchWithSensor).SetPoint);
                        SwitchSetActionType setActionType = Instrument is DIPressureSwitch ? (Instrument as DIPressureSwitch).SetActionType : (Instrument is DITemperatureSwitch ? (Instrument as DITemperatureSwitch).SetActionType : (Instrument as DITemperatureSwitchWithSensor).SetActionType);
                        TaskCalculate calculateResult = InstrumentInstance.GetTaskCalculate(
                            Instrument, setPointValue, setActionType, RestultInfo.ResultData.ContactPointLists.FirstOrDefault());

                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 4, calculateResult.SetpointError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 4, calculateResult.Deadband.ToString("F4") ?? ""));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 4, calculateResult.RepeatError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 4, calculateResult.DeadbandError.ToString("F4") ?? ""));
                        #endregion

                        #region 具体数据

                        DITResultContactPointList[] pointList = RestultInfo.ResultData.ContactPointLists;
                        ushort repeats = RestultInfo.TestInfo.ProcessSetting.Repeats;

                        // Points are split by switch state and ordered by RepeatIndex, so
                        // trigger[r] and reset[r] belong to the same repeat. By default OFF
                        // readings count as trigger points and ON readings as reset points.
                        List<DITResultContactPoint> trigger = pointList[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.OFF).OrderBy(x => x.RepeatIndex).ToList();
                        List<DITResultContactPoint> reset = pointList[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.ON).OrderBy(x => x.RepeatIndex).ToList();

                        SwitchSetActionType actionType = SwitchSetActionType.STATE;

                        if (Instrument is DIPressureSwitch)
                        {
                            actionType = (Instrument as DIPressureSwitch).SetActionType;
                        }
                        if (Instrument is DITemperatureSwitch)
                        {
                            actionType = (Instrument as DITemperatureSwitch).SetActionType;
                        }
                        if (Instrument is DITemperatureSwitchWithSensor)
                        {
                            actionType = (Instrument as DITemperatureSwitchWithSensor).SetActionType;
                        }
                        // With this action type the roles are swapped: ON readings become trigger
                        // points and OFF readings reset points.
                        if (actionType == SwitchSetActionType.OFF_RESET__SEPARATE_TRIGGER_RESET)
                        {
                            trigger = pointList[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.ON).OrderBy(x => x.RepeatIndex).ToList();
                            reset = pointList[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.OFF).OrderBy(x => x.RepeatIndex).ToList();

                        }

                        // Switch layouts write one row per repeat and run exactly repeats times,
                        // unlike the process layouts. trigger and reset each need at least repeats
                        // entries, otherwise indexing throws.
                        for (int r = 0; r < repeats; r++)
                        {
                            TValue input = new TValue(pointList[0].ResultPoints[r * 2].ActionValue, pointList[0].ResultPoints[r * 2].ActionValueDecimal);
                            TValue output = new TValue(pointList[0].ResultPoints[r * 2 + 1].ActionValue, pointList[0].ResultPoints[r * 2 + 1].ActionValueDecimal);

                            // Column 0 gets the fixed text "01" on every repeat row. The set value
                            // comes from the first point of each pair, at index r * 2.
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 0, string.Format("{0:00}", 1)));
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 1, pointList[0].ResultPoints[r * 2].SetValue.ToString("F4")));
                            // Trigger and reset values are each formatted with their own stored
                            // number of decimals.
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 2, trigger[r].ActionValue.ToString(string.Format("F{0}", trigger[r].ActionValueDecimal))));
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 3, reset[r].ActionValue.ToString(string.Format("F{0}", reset[r].ActionValueDecimal))));

                        }
                        #endregion
                    }
                    //限位开关
                    else if (Instrument is DILimitSwitch)
                    {
                        #region 首行
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 3, iResource.GetString("SetPointError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 3, iResource.GetString("Deadband")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 3, iResource.GetString("Repeatability")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 3, iResource.GetString("DeadbandError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 10, startRow + 3, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 11, startRow + 3, "/"));

                        // Limit switches use the same statistics call as the other switches,
                        // passing their own set point and action type with the first contact point
                        // list.
                        TaskCalculate calculateResult = InstrumentInstance.GetTaskCalculate(
                            Instrument, (Instrument as DILimitSwitch).SetPoint, (Instrument as DILimitSwitch).SetActionType, RestultInfo.ResultData.ContactPointLists.FirstOrDefault());

                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 4, calculateResult.SetpointError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 4, calculateResult.Deadband.ToString("F4")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 4, calculateResult.RepeatError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 4, calculateResult.DeadbandError.ToString("F4") + " %"));
                        #endregion

                        #region  数据

                        DITResultContactPointList[] pointList = RestultInfo.ResultData.ContactPointLists;
                        ushort repeats = RestultInfo.TestInfo.ProcessSetting.Repeats;
                        // Readings are taken in pairs, r * 2 and r * 2 + 1, so ResultPoints
                        // needs at least repeats * 2 entries.
                        for (int r = 0; r < repeats; r++)
                        {
                            TValue input = new TValue(pointList[0].ResultPoints[r * 2].ActionValue, pointList[0].ResultPoints[r * 2].ActionValueDecimal);
                            TValue output = new TValue(pointList[0].ResultPoints[r * 2 + 1].ActionValue, pointList[0].ResultPoints[r * 2 + 1].ActionValueDecimal);

                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 0, string.Format("{0:00}", 1)));
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 1, pointList[0].ResultPoints[r * 2].SetValue.ToString("F4")));
                            // Column 2 is the first reading of the pair and column 3 the second,
                            // taken in stored order without splitting by switch state.
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 2, pointList[0].ResultPoints[r * 2].ActionValue.ToString(string.Format("F{0}", pointList[0].ResultPoints[r * 2].ActionValueDecimal))));
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 3, pointList[0].ResultPoints[r * 2 + 1].ActionValue.ToString(string.Format("F{0}", pointList[0].ResultPoints[r * 2 + 1].ActionValueDecimal))));

                        }
                        #endregion
                    }
                    //累积型流量仪表
                    else if (Instrument is DIFlowIntegrator)
                    {
                        #region 首行
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 3, iResource.GetString("MaxError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 3, iResource.GetString("MaxHysteresis")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 3, iResource.GetString("ZeroError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 3, iResource.GetString("SpanError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 10, startRow + 3, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 11, startRow + 3, "/"));

                        // The totalizer summary comes from the instrument's KParam and TotalFlow.
                        // Only SetpointError is shown, in the row labelled MaxError, and the other
                        // three statistics are "/".
                        TaskCalculate calculateResult = InstrumentInstance.CalculateMaxError_VolumeTotalizers((Instrument as DIFlowIntegrator).KParam, (Instrument as DIFlowIntegrator).TotalFlow, RestultInfo.ResultData.ProcessPointList);

                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 4, calculateResult.SetpointError.ToString("F4") ?? ""));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 4, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 4, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 4, "/"));
                        #endregion

                        #region 数据


                        DITResultProcessPointList processResult = RestultInfo.ResultData.ProcessPointList;
                        ushort repeats = RestultInfo.TestInfo.ProcessSetting.Repeats;

                        // A flow integrator stores one result point per repeat, so ResultPoints[r]
                        // is read directly and needs at least repeats entries.
                        for (int r = 0; r < repeats; r++)
                        {
                            // The per-repeat error is computed from that point's raw input and
                            // output and goes into column 3.
                            TaskCalculate temp = InstrumentInstance.CalculateError_VolumeTotalizers((Instrument as DIFlowIntegrator).KParam, (Instrument as DIFlowIntegrator).TotalFlow, RestultInfo.ResultData.ProcessPointList.ResultPoints[r].InputValue, RestultInfo.ResultData.ProcessPointList.ResultPoints[r].OutputValue);
                            TValue outputValue = new TValue(processResult.ResultPoints[r].OutputValue, processResult.ResultPoints[r].OutputValueDecimals);
                            // The input is shown with SetValueDecimals, not InputValueDecimals as
                            // in the process layouts.
                            TValue inputValue = new TValue(processResult.ResultPoints[r].InputValue, processResult.ResultPoints[r].SetValueDecimals);

                            // Repeats are numbered from one with two digits, so r = 0 becomes
                            // "01".
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 0, string.Format("{0:00}", r + 1)));
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 1, inputValue.Value.ToString(string.Format("F{0}", processResult.ResultPoints[r].SetValueDecimals))));
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 2, outputValue.Value.ToString(string.Format("F{0}", processResult.ResultPoints[r].OutputValueDecimals))));
                            dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40, 3, temp.SetpointError.ToString("F4")));
                        }

                        #endregion
                    }
                    //其他类型
                    else
                    {
                        // Any instrument not matched above is treated as a general process
                        // instrument. It gets the four summary statistics and per-point error text
                        // without the tapping columns.
                        TaskCalculate calculateResult = InstrumentInstance.GetTaskCalculate(Instrument, RestultInfo.ResultData.ProcessPointList);

                        #region 首行数据

                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 3, iResource.GetString("MaxError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 3, iResource.GetString("MaxHysteresis")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 3, iResource.GetString("ZeroError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 3, iResource.GetString("SpanError")));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 10, startRow + 3, "/"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 11, startRow + 3, "/"));

                        tValues.Add(new NPOIValue(0 * 2 + 1 + 6, startRow + 4, calculateResult.MaxError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 7, startRow + 4, calculateResult.MaxHysteresis.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 8, startRow + 4, calculateResult.ZeroError.ToString("F4") + " %"));
                        tValues.Add(new NPOIValue(0 * 2 + 1 + 9, startRow + 4, calculateResult.FullError.ToString("F4") + " %"));
                        #endregion

                        #region 每一次重复的数据
                        ushort repeats = RestultInfo.TestInfo.ProcessSetting.Repeats;
                        DITResultProcessPointList processResult = RestultInfo.ResultData.ProcessPointList;
                        bool isOnlyIncr = (RestultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.INCREASE);
                        int pointCount = RestultInfo.TestInfo.ProcessSetting.TestPointList.Count;

                        if (!isOnlyIncr)
                        {
                            pointCount = pointCount * 2;
                        }

                        // The repeat handling matches the tapped layout: repeats + 1 passes, a
                        // full block of pointCount points while one remains, then the remainder.
                        // For example, 12 points with pointCount 4 and repeats 2 give three blocks
                        // of 4.
                        for (int r = 0; r <= repeats; r++)
                        {
                            int realCount = (processResult.ResultPoints.Count - r * pointCount) / pointCount > 0 ? pointCount : (processResult.ResultPoints.Count - r * pointCount) % pointCount;
                            if (realCount < 1 || realCount > pointCount)
                            {
                                continue;
                            }

                            for (int i1 = 0, j1 = r * pointCount; j1 < r * pointCount + realCount; j1++)
                            {
                                DITResultProcessPoint point = processResult.ResultPoints[j1];
                                TValue inputValue = new TValue(point.InputProcessValue[0], point.InputValueDecimals);
                                TValue outputValue = new TValue(point.OutputProcessValue[0], point.OutputValueDecimals);
                                ErrorResult errorResult = InstrumentInstance.CalculateError(Instrument, inputValue, outputValue);

                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 0, point.SetValue.ToString(string.Format("F{0}", point.SetValueDecimals))));
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 1, point.InputProcessValue[0].ToString(string.Format("F{0}", point.InputValueDecimals))));
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 2, point.OutputProcessValue[0].ToString(string.Format("F{0}", point.OutputValueDecimals))));
                                // RealErrorTextWithoutUnit is used because the unit is not
                                // repeated in each reading row.
                                dValues.Add(new NPOIValue(dataStartRow + 1 + r * 40 + i1, 3, errorResult.RealErrorTextWithoutUnit));
                                i1++;
                            }
                        }
                        #endregion
                    }
                    // Writing tValues again adds the statistic labels and values that the branch
                    // appended. The common fields written earlier get the same values once more.
                    excelApp.SetDataByLocation(tValues, "BaseInfo");
                    // CalData is filled only now, after the old rows were blanked, so the sheet
                    // holds this result's readings alone.
                    excelApp.SetDataByLocation(dValues, "CalData");
                    // The certificate sheet is named after the result's position: the first
                    // selected result goes to Certificate1. Its evaluation happens after both data
                    // sheets are filled and before the next pass overwrites them.
                    excelApp.EvaluateAndOverwriteCells(string.Format("Certificate{0}", i + 1));
                    // The visibility call takes only the current certificate's name on each pass.
                    excelApp.SetSheetsVisible(new List<string>() { string.Format("Certificate{0}", i + 1) });
                    #endregion
                }

                // string.Equals is ordinal and case-sensitive here, so only a lowercase ".pdf"
                // takes the conversion path. Any other extension, ".PDF" included, is written
                // directly as a workbook.
                if (System.IO.Path.GetExtension(fileName).Equals(".pdf"))
                {
                    // The temporary workbook sits beside the target with the same base name:
                    // "report.pdf" becomes "report.xls".
                    string filePath = System.IO.Path.ChangeExtension(fileName, "xls");
                    // The print area is adjusted only on the PDF path, before the workbook is
                    // saved and converted.
                    excelApp.AdjustPrintArea();
                    excelApp.WriteToFile(filePath);

                    // The converter reads the .xls just saved and writes the PDF under the
                    // requested name.
                    torlaRia.Main.Base.ExportHelper.XLSConvertToPDF(filePath, fileName);
                    // The short pause gives the converter time to let go of the .xls before it is
                    // deleted; if the file is still locked, File.Delete throws and the export is
                    // taken as failed even though the PDF was written.
                    Thread.Sleep(100);
                    // The temporary .xls is deleted only after the conversion call returns.
                    File.Delete(filePath);
                }
                else
                {
                    // Without conversion the workbook goes straight to the chosen file name.
                    excelApp.WriteToFile(fileName);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged here, and throw; rethrows it with its original stack
                // trace for the caller.
                LogWrapper.Exception(ex);
                throw;
            }
       }
    }
}
