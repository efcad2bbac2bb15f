/*
 * Fills a set of display properties and WinForms ListView tables from a finished calibration task:
 * calibrator details, device header data, and result rows for dial gauges, transmitters, switches
 * and contact gauges. The calibrator constructor feeds GetBaseInfo. The instrument-plus-result
 * constructor feeds the rest. GetPressureDialGaugeInfo must run before the header methods, because
 * it sets InputUnitText and IsTapEnable, which they read. Each Get...Data method fills a ListView
 * whose columns were laid out by the matching Get...Header method. GetContactData also adds its
 * rows to the group that GetContactHeader creates. The methods return null, and their results are
 * left in the properties and in the ListView passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Domain;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument.iInstrumentApp._811A.Calculation
{
    /// <summary>
    /// Not thread-bound in itself, but every table method writes to a ListView, so calls belong on
    /// the UI thread that owns that control.
    /// </summary>
    public class DataInfoHelper
    {
        /// <summary>
        /// Source for GetBaseInfo only; set by the single-argument constructor and null otherwise.
        /// </summary>
        public iInstrument iInstrument { set; get; }
        /// <summary>
        /// The device under test; cast to DIPressureDialGauge or DIPressureSwitch by the methods
        /// that need those types, and type-tested by GetTypicalGeneralHeader to choose columns.
        /// </summary>
        public DIInstrument TaskInstrument { set; get; }
        /// <summary>
        /// Recorded results and the test settings (repeats, stroke mode, test points) that drive
        /// the row layout of every data method.
        /// </summary>
        public DITResultInfo ResultInfo { set; get; }
        #region Contact TypicalResult
        /// <summary>
        /// Indexed [repeat, contact list]; filled by GetContactData with the action value of the
        /// first closed or opened point for that repeat, or an empty string when none was recorded.
        /// </summary>
        public string[,] arrClosedResultPoint { set; get; }
        public string[,] arrOpenResultPoint { set; get; }
        /// <summary>
        /// One entry per contact list, filled by GetContactData: set-point deviation errors for
        /// closing and opening, and the differential-gap error, which stays null unless both
        /// deviations exist.
        /// </summary>
        public string[] arrCloseError { set; get; }
        public string[] arrOpenError { set; get; }
        public string[] arrAbsoluteError { set; get; }
        /// <summary>
        /// Overwritten for each contact list in GetContactData, so after that call these hold the
        /// signed largest deviations of the last list.
        /// </summary>
        public TValue maxOpenSetPointDiviation { set; get; }
        public TValue maxCloseSetPointDiviation { set; get; }
        #endregion
        /// <summary>
        /// Filled from iInstrument by GetBaseInfo.
        /// </summary>
        public string CalibratorModel { get; set; }
        public string CalibratorSN { get; set; }
        public string CustomName { get; set; }
        public string CalibratorVersion { get; set; }

        /// <summary>
        /// The private setters below are assigned only by GetPressureDialGaugeInfo in this class.
        /// </summary>
        public string TaskName { private set; get; }
        public string SerialNumber { set; get; }
        public string ModuleModel { set; get; }
        public string PType { private set; get; }
        public string ExecuteTime { set; get; }
        public string AmbientTemperature { set; get; }
        public string Humidity { set; get; }
        /// <summary>
        /// Unit name of the input range; used as the unit suffix in almost every column header, so
        /// it must be set before any header method runs.
        /// </summary>
        public string InputUnitText { private set; get; }
        public string InputRange { set; get; }
        public string OutputRange { set; get; }
        public string OutputUnitText { set; get; }
        public string Tolerance { set; get; }
        public string Resolution { set; get; }
        public string ToleranceUnit { private set; get; }
        /// <summary>
        /// Read by GetTypicalGeneralHeader to decide whether the three tapping columns are added.
        /// </summary>
        public bool IsTapEnable { private set; get; }
        public string MaxTolerance { private set; get; }
        public string MaxError { private set; get; }
        public string MaxHysteresis { private set; get; }
        public string ZeroError { private set; get; }
        public string SpanError { private set; get; }
        /// <summary>
        /// When false, MaxHysteresis is left unassigned by GetPressureDialGaugeInfo.
        /// </summary>
        public bool IsStrokeMode { private set; get; }
        public string TappingTolerance { private set; get; }
        public string TappedChanges { private set; get; }
        /// <summary>
        /// Used both as the placeholder for a missing switch action value and as the key and header
        /// of the single ListView group used by the contact tables.
        /// </summary>
        private readonly string DEFAULT_STRING = "------";

        #region GenerateReportPanel

        /// <summary>
        /// These report-panel strings have internal setters, so only code in the same assembly can
        /// assign them.
        /// </summary>
        public string InputModuleAccuracy { get; internal set; }
        public string TheTransitionFunction { get; internal set; }
        public string strStrokeMode { get; internal set; }
        public string InputingLow { get; internal set; }
        public string InputingHigh { get; internal set; }

        public string SetPoint { get; internal set; }
        public string strSetActionType { get; internal set; }
        public string strSwitchType { get; internal set; }
        public string Deadband { get; internal set; }
        public string strTapping { get; internal set; }


        #endregion

        /// <summary>
        /// Leaves all three sources null, so the properties must be assigned before any Get method
        /// is called.
        /// </summary>
        public DataInfoHelper()
        {

        }

        /// <summary>
        /// Use this form before GetBaseInfo, which dereferences iInstrument.
        /// </summary>
        public DataInfoHelper(iInstrument iInstrument)
        {
            this.iInstrument = iInstrument;
        }
        /// <summary>
        /// Use this form for every method that reads TaskInstrument or ResultInfo.
        /// </summary>
        public DataInfoHelper(DIInstrument Instrument, DITResultInfo ResultInfo)
        {
            TaskInstrument = Instrument;
            this.ResultInfo = ResultInfo;
        }

        /// <summary>
        /// 获取基本信息
        /// </summary>
        /// <returns></returns>
        public TValue GetBaseInfo()
        {
            // Copies the calibrator's identity into the display properties; Version is read
            // through its Text member.
            CalibratorModel = iInstrument.Model;
            CalibratorSN = iInstrument.SerialNumber;
            CustomName = iInstrument.CustomName;
            CalibratorVersion = iInstrument.Version.Text;
            // The result is delivered through the four calibrator properties, not the return
            // value.
            return null;
        }
        /// <summary>
        /// 获取指针式压力表头部信息
        /// </summary>
        /// <returns></returns>
        public TValue GetPressureDialGaugeInfo()
        {
            // The as-cast gives null for any other instrument type, and the member reads below
            // then throw, so call this only for dial gauges.
            DIPressureDialGauge Instrument = TaskInstrument as DIPressureDialGauge;
            TaskName = Instrument.Name;
            SerialNumber = Instrument.SN;
            ModuleModel = Instrument.Model;
            // Turns the pressure type enum into its localized label; see GetPTypeByPressureRange.
            PType = GetPTypeByPressureRange(Instrument.PType).ToString();
            // Date only, in year-month-day order with fixed separators, e.g. 2-digit month and
            // day.
            ExecuteTime = ResultInfo.ExecuteDateTime.ToString("yyyy-MM-dd");
            // Temperature is followed directly by the unit parsed from the stored unit id, with no
            // space between them.
            AmbientTemperature = string.Format("{0}{1}", ResultInfo.Temperature, Unit.Parse(ResultInfo.TempUnitID));
            Humidity = string.Format("{0}%RH", ResultInfo.Humidity);
            InputUnitText = Instrument.InputRange.Unit.Name;
            // Shows the range as "(LRV~URV)unit", e.g. 0 and 1.6 with unit MPa give "(0~1.6)MPa".
            InputRange = string.Format("({0}~{1}){2}", Instrument.InputRange.LRV, Instrument.InputRange.URV, InputUnitText);
            Resolution = string.Format("{0}{1}", Instrument.ScaleDivision.ToString(), Instrument.InputRange.Unit.Name);
            // Only the first entry of the error list supplies the tolerance unit and value, so a
            // gauge needs at least one error entry.
            ToleranceUnit = Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name;
            Tolerance = string.Format("{0}{1}", Instrument.TError.Errors[0].Tolerace.GetTolerange().Value, ToleranceUnit);
            #region Task ResultData

            // The summary values below are all computed from the same process point list by the
            // shared TErrorCalculation helpers.
            DITResultProcessPointList resultPointList = ResultInfo.ResultData.ProcessPointList;
            ErrorResult errorResult = TErrorCalculation.CalculateMaxTappedError(Instrument, resultPointList);
            ErrorResult hysteresisError = TErrorCalculation.CalcMaxTappedHysteresis(Instrument, resultPointList);
            // Element 0 is read as the zero error and element 1 as the span error; a null element
            // gives an empty string.
            ErrorResult[] frontZeroSpanError = TErrorCalculation.CalcTappedZeroSpanError(Instrument, resultPointList);//前零点 -满量程误差 失真度误差
            TValue tappingTolerance = TErrorCalculation.GetTappingDisplacementTolerance(Instrument);
            TValue tappedChanges = TErrorCalculation.GetMaxTappingDisplacement(Instrument, resultPointList);


            MaxTolerance = errorResult.ToleranceText;
            MaxError = errorResult.RealErrorText;
            // The array must have at least two elements even when they are null.
            ZeroError = frontZeroSpanError[0] == null ? string.Empty : frontZeroSpanError[0].RealErrorText;
            SpanError = frontZeroSpanError[1] == null ? string.Empty : frontZeroSpanError[1].RealErrorText;
            // Stroke mode comes from the result's test settings, while tapping below comes from
            // the instrument's own settings.
            IsStrokeMode = (ResultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Enable) ? true : false;
            if (IsStrokeMode)
            {
                // Outside stroke mode MaxHysteresis keeps whatever value it had before this call.
                MaxHysteresis = hysteresisError == null ? string.Empty : hysteresisError.RealErrorText;
            }
            // The process settings must be DITDialGaugeProcessTestSettings; any other settings
            // type makes the as-cast null and the property read throws.
            IsTapEnable = (Instrument.TestInfo.ProcessSetting as DITDialGaugeProcessTestSettings).TapEnable;
            if (IsTapEnable)
            {
                // Illegal values show as empty strings; valid ones carry the output range unit.
                // Both strings keep their earlier values when tapping is disabled.
                TappingTolerance = tappingTolerance.IsIllegalValue ? "" : string.Format("{0}{1}", tappingTolerance.ToString(), Instrument.OutputRange.Unit.Name);
                TappedChanges = tappedChanges.IsIllegalValue ? "" : string.Format("{0}{1}", tappedChanges.ToString(), Instrument.OutputRange.Unit.Name);
            }
            #endregion
            return null;
        }
        /// <summary>
        /// 获取典型结果页 - 横型表头
        /// </summary>
        /// <param name="lstTaskDataResult"></param>
        /// <returns></returns>
        public TValue GetTypicalGeneralHeader(System.Windows.Forms.ListView lstTaskDataResult)
        {
            // Clear removes columns, items and groups, so the header must be built before the
            // matching data method adds rows.
            lstTaskDataResult.Clear();
            //add column
            lstTaskDataResult.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), InputUnitText), 100, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Input"), InputUnitText), 150, HorizontalAlignment.Center);
            // The column layout chosen here must match the row width of the data method: tapped
            // gauges get seven columns for GetTappingData, transmitters six for
            // GetPressureTransmitterData, and everything else five for GetTypicalGeneralData.
            if ((TaskInstrument is DIPressureDialGauge || TaskInstrument is DIPressureContactGauge) && IsTapEnable)
            {
                lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("NotTappedValue"), InputUnitText), 150, HorizontalAlignment.Center);
                lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("TappedValue"), InputUnitText), 150, HorizontalAlignment.Center);
                lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("TappedChanges"), InputUnitText), 150, HorizontalAlignment.Center);

            }
            else if (TaskInstrument is DIPressureTransmitter)
            {
                // Transmitters get an extra absolute-error column, which lines up with the
                // AbsoluteErrorTextWithoutUnit cell written by GetPressureTransmitterData.
                lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Output"), OutputUnitText), 150, HorizontalAlignment.Center);
                lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("AbsoluteError"), InputUnitText), 150, HorizontalAlignment.Center);

            }
            else
            {
                // Output uses OutputUnitText, which this class never assigns, so it must be set by
                // the caller or the unit is shown empty.
                lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Output"), OutputUnitText), 150, HorizontalAlignment.Center);
            }

            // Every layout ends with the relative error column in percent.
            lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Error"), "%"), 150, HorizontalAlignment.Center);

            return null;
        }
        /// <summary>
        /// 获取典型结果 - 压力开关 - 数据
        /// </summary>
        /// <param name="lstTaskDataResult"></param>
        /// <returns></returns>
        public TValue GetPressureSwitchHeader(System.Windows.Forms.ListView lstTaskDataResult)
        {
            // Five columns that match the five cells written per cycle by GetPressureSwitchData.
            lstTaskDataResult.Clear();
            //add column
            lstTaskDataResult.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            // These headers use OutputUnitText rather than InputUnitText for the pressure values.
            lstTaskDataResult.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), OutputUnitText), 100, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(string.Format("{0}", iResource.GetString("GICycle")), 150, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(string.Format("{0}({1})", iResource.GetString("ActionPoint"), OutputUnitText), 150, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(string.Format("{0}({1})", iResource.GetString("ResetPoint"), OutputUnitText), 150, HorizontalAlignment.Center);
            return null;
        }
        /// <summary>
        /// 获取工频/直流 - 表头
        /// </summary>
        /// <param name="lstTaskDataContact"></param>
        /// <returns></returns>
        public TValue GetContactHeader(System.Windows.Forms.ListView lstTaskDataContact)
        {

            // The number of contact lists decides the layout: one list gives three columns,
            // otherwise each of two set points gets a closed and an opened column.
            List<DITResultContactPointList> ContactPointList = ResultInfo.ResultData.ContactPointLists.ToList();
            int resultCount = ContactPointList.Count;
            string action1 = string.Empty;
            string action2 = string.Empty;
            // Each set-point header text is the SetValue of the first result point in that list,
            // so a list with no points throws here.
            if (resultCount >= 1)
                action1 = ContactPointList[0].ResultPoints[0].SetValue.ToString();
            if (resultCount >= 2)
                action2 = ContactPointList[1].ResultPoints[0].SetValue.ToString();
            // With zero lists the else branch runs and both set-point headers are just the unit
            // text.
            if (resultCount == 1)
            {
                lstTaskDataContact.Clear();
                //add column
                lstTaskDataContact.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);//序列
                lstTaskDataContact.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), InputUnitText), 120, HorizontalAlignment.Center);
                // The header row holds one column per set point; the first data row added below
                // labels the sub-columns.
                lstTaskDataContact.Columns.Add(string.Format("{0}{1}", action1, InputUnitText), 100, HorizontalAlignment.Center);

                // Creates the group that GetContactData later looks up by the same key.
                lstTaskDataContact.Groups.Add(DEFAULT_STRING, DEFAULT_STRING);
                string[] item = new string[]
                {
                    string.Empty,
                    iResource.GetString("GICycle"), 
                    string.Format("{0}({1})", iResource.GetString("ClosedValue"),InputUnitText ), 
                    string.Format("{0}({1})",iResource.GetString("OpenedValue"),InputUnitText )
                };
                ListViewItem lvi = new ListViewItem(item, lstTaskDataContact.Groups[DEFAULT_STRING]);
                lstTaskDataContact.Items.Add(lvi);
            }
            else
            {
                // The six-column layout pairs each set-point header with its closed and opened
                // sub-columns.
                lstTaskDataContact.Clear();
                //add column
                lstTaskDataContact.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);//序列
                lstTaskDataContact.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), InputUnitText), 120, HorizontalAlignment.Center);
                lstTaskDataContact.Columns.Add(string.Format("{0}{1}", action1, InputUnitText), 100, HorizontalAlignment.Center);
                lstTaskDataContact.Columns.Add(string.Format("{0}{1}", action1, InputUnitText), 100, HorizontalAlignment.Center);
                lstTaskDataContact.Columns.Add(string.Format("{0}{1}", action2, InputUnitText), 100, HorizontalAlignment.Center);
                lstTaskDataContact.Columns.Add(string.Format("{0}{1}", action2, InputUnitText), 100, HorizontalAlignment.Center);
                // This label row doubles the closed and opened captions so each set point has
                // both.
                string[] item = new string[]
                {
                    string.Empty,
                    iResource.GetString("GICycle"), 
                    string.Format("{0}({1})", iResource.GetString("ClosedValue"),InputUnitText ), 
                    string.Format("{0}({1})",iResource.GetString("OpenedValue"),InputUnitText ), 
                    string.Format("{0}({1})", iResource.GetString("ClosedValue"),InputUnitText ), 
                    string.Format("{0}({1})",iResource.GetString("OpenedValue"),InputUnitText )
                };
                // The group lookup here uses a key that this branch does not add, so it resolves
                // only if the group exists.
                ListViewItem lvi = new ListViewItem(item, lstTaskDataContact.Groups[DEFAULT_STRING]);
                lstTaskDataContact.Items.Add(lvi);
            }

            return null;
        }
        /// <summary>
        /// 获取典型结果 - 数据
        /// </summary>
        /// <param name="lstTaskDataResult"></param>
        /// <returns></returns>
        public TValue GetTypicalGeneralData(System.Windows.Forms.ListView lstTaskDataResult)
        {
            DITResultProcessPointList resultPointList = ResultInfo.ResultData.ProcessPointList;
            // Repeats is the number of cycles, and each cycle becomes one ListView group named
            // "Cycle1", "Cycle2" and so on.
            ushort repeats = ResultInfo.TestInfo.ProcessSetting.Repeats;
            bool IsStroke = (ResultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Enable) ? true : false;
            // Result points are stored cycle after cycle, and this count is the stride between
            // cycles.
            int taskPointCount = ResultInfo.TestInfo.ProcessSetting.TestPointList.Count;
            if (IsStroke == false)
            {
                // Outside stroke mode the stride is twice the number of test points, e.g. 5 test
                // points give 10 result points per cycle.
                taskPointCount *= 2;
            }
            //添加数据
            for (int repeatIndex = 0; repeatIndex <= repeats; repeatIndex++)
            {
                // Rows for this cycle: the full stride if at least one full stride remains, else
                // the remainder. With stride 4 and 10 points, cycle 2 gets 10-8=2; cycle 3 gives
                // (10-12)%4 = -2 because C# remainders keep the sign, which the check below skips.
                int resultPointCount = (resultPointList.ResultPoints.Count - (repeatIndex) * (taskPointCount)) / (taskPointCount) > 0 ? taskPointCount : (resultPointList.ResultPoints.Count - (repeatIndex) * (taskPointCount)) % (taskPointCount);
                lstTaskDataResult.Groups.Add(string.Format("Cycle{0}", repeatIndex + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), repeatIndex + 1));
                // Skips cycles with no points left, still keeping their empty group, so the
                // ListView shows every cycle header.
                if (resultPointCount < 1 || resultPointCount > taskPointCount)
                {
                    continue;
                }
                string[] item = null;
                int pointCount = 0;
                // The upper bound is the end of this cycle's rows, so each cycle reads only its
                // own points. With 4 points per cycle and 10 points, cycle 0 reads indexes 0 to 3,
                // cycle 1 reads 4 to 7 and cycle 2 reads 8 and 9.
                for (int pointIndex = repeatIndex * taskPointCount; pointIndex < repeatIndex * taskPointCount + resultPointCount; pointIndex++)
                {
                    DITResultProcessPoint point = resultPointList.ResultPoints[pointIndex];
                    ErrorResult error = TErrorCalculation.GetErrorResult(point, TaskInstrument);
                    // A point with several readings gets one summary row plus a detail row for
                    // each extra reading; a single-reading point gets one numbered row.
                    if (point.ReadingCount > 1 && point.InputProcessValue != null && point.OutputProcessValue != null)
                    {
                        // The summary row shows the point's InputValue and OutputValue and an
                        // empty index cell, since only single-reading rows are numbered.
                        item = new string[] {
                           string.Empty,
                           point.SetValue.ToString(),
                           point.InputValue.ToString(),
                           point.OutputValue.ToString(),
                           error.RealErrorTextWithoutUnit
                     };
                        // Readings start at index 1 here, so the first reading is represented only
                        // by the summary row; the index checks leave a cell empty when a list is
                        // shorter than ReadingCount.
                        for (int ii = 1; ii < point.ReadingCount; ii++)
                        {
                            string inputProcessValue = (ii < point.InputProcessValue.Count()) ? point.InputProcessValue[ii].ToString() : string.Empty;
                            string outputProcessValue = (ii < point.OutputProcessValue.Count()) ? point.OutputProcessValue[ii].ToString() : string.Empty;
                            string[] p_item = new string[]
                            {
                                string.Empty,
                                string.Empty,
                                inputProcessValue,
                                outputProcessValue,
                                string.Empty
                            };
                            ListViewItem p_lvi = new ListViewItem(p_item, lstTaskDataResult.Groups[string.Format("Cycle{0}", repeatIndex + 1)]);
                            lstTaskDataResult.Items.Add(p_lvi);
                        }
                        // The summary row is added after its detail rows, so in each group it
                        // appears below them.
                        ListViewItem lvi = new ListViewItem(item, lstTaskDataResult.Groups[string.Format("Cycle{0}", repeatIndex + 1)]);
                        lstTaskDataResult.Items.Add(lvi);//添加新增连续测量
                        pointCount++;
                    }
                    else
                    {
                        // Single-reading rows take the first stored process values and a two-digit
                        // index, e.g. the third point shows "03"; pointCount also advances for
                        // summary rows, so numbering counts every point.
                        item = new string[] {
                           string.Format("{0:00}", pointCount + 1),
                           point.SetValue.ToString(),
                           point.InputProcessValue[0].ToString(),
                           point.OutputProcessValue[0].ToString(),
                           error.RealErrorTextWithoutUnit
                     };
                        ListViewItem lvi = new ListViewItem(item, lstTaskDataResult.Groups[string.Format("Cycle{0}", repeatIndex + 1)]);
                        lstTaskDataResult.Items.Add(lvi);//添加新增连续测量
                        pointCount++;
                    }
                }

            }
            return null;
        }
        /// <summary>
        /// 获取典型结果 - 消震  - 数据
        /// </summary>
        /// <param name="lstTaskDataResult"></param>
        /// <returns></returns>
        public TValue GetTappingData(System.Windows.Forms.ListView lstTaskDataResult)
        {
            DITResultProcessPointList resultPointList = ResultInfo.ResultData.ProcessPointList;
            ushort repeats = ResultInfo.TestInfo.ProcessSetting.Repeats;
            bool IsStroke = (ResultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Enable) ? true : false;
            // Uses the same cycle stride and per-cycle row count as GetTypicalGeneralData, but
            // iterates exactly repeats cycles.
            int taskPointCount = ResultInfo.TestInfo.ProcessSetting.TestPointList.Count;
            if (IsStroke == false)
            {
                taskPointCount *= 2;
            }
            //添加数据
            for (int layerIndex = 0; layerIndex < repeats; layerIndex++)
            {
                // Same per-cycle row count as GetTypicalGeneralData: the full stride, the
                // remainder, or a non-positive value that the next check skips.
                int resultPointCount = (resultPointList.ResultPoints.Count - (layerIndex) * (taskPointCount)) / (taskPointCount) > 0 ? taskPointCount : (resultPointList.ResultPoints.Count - (layerIndex) * (taskPointCount)) % (taskPointCount);
                lstTaskDataResult.Groups.Add(string.Format("Cycle{0}", layerIndex + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), layerIndex + 1));
                if (resultPointCount < 1 || resultPointCount > taskPointCount)
                {
                    continue;
                }
                string[] item = null;
                int pointCount = 0;
                for (int pointIndex = layerIndex * taskPointCount; pointIndex < layerIndex * taskPointCount + resultPointCount; pointIndex++)
                {
                    DITResultProcessPoint point = resultPointList.ResultPoints[pointIndex];
                    ErrorResult error = TErrorCalculation.GetErrorResult(point, TaskInstrument);
                    // Each row adds the second output reading and the tapped displacement computed
                    // from the point, matching the seven tapping columns.
                    TValue tappedDisplacement = TErrorCalculation.GetTappedDisplacement(point);
                    if (point.ReadingCount > 1 && point.InputProcessValue != null && point.OutputProcessValue != null)
                    {
                        // Unlike the other tables, the multi-reading summary row here is numbered
                        // and uses the first stored process values.
                        item = new string[] {
                              string.Format("{0:00}", pointCount+1),
                              point.SetValue.ToString(),
                              point.InputProcessValue[0].ToString(),
                              point.OutputProcessValue[0].ToString(),
                              point.OutputSecondProcessValue[0].ToString(),
                              tappedDisplacement.ToString(),
                              error.RealErrorTextWithoutUnit
                     };

                        // Detail rows here start at reading 0, so every reading, including the
                        // first, gets its own row above the summary row.
                        for (int ii = 0; ii < point.ReadingCount; ii++)
                        {
                            string[] p_item = new string[] {
                              string.Empty,
                              string.Empty,
                              ii < point.InputProcessValue.Count() ? point.InputProcessValue[ii].ToString() : string.Empty,
                              ii < point.OutputProcessValue.Count() ? point.OutputProcessValue[ii].ToString() : string.Empty,
                              ii < point.OutputSecondProcessValue.Count() ? point.OutputSecondProcessValue[ii].ToString() : string.Empty,
                              string.Empty,string.Empty
                        };
                            ListViewItem p_lvi = new ListViewItem(p_item, lstTaskDataResult.Groups[string.Format("Cycle{0}", layerIndex + 1)]);
                            lstTaskDataResult.Items.Add(p_lvi);
                        }
                        ListViewItem lvi = new ListViewItem(item, lstTaskDataResult.Groups[string.Format("Cycle{0}", layerIndex + 1)]);
                        lstTaskDataResult.Items.Add(lvi);
                        pointCount++;
                    }
                    else
                    {
                        // A single-reading point shows the point-level values rather than the
                        // process value lists.
                        item = new string[] {
                              string.Format("{0:00}", pointCount+1),
                              point.SetValue.ToString(),
                              point.InputValue.ToString(),
                              point.OutputValue.ToString(),
                              point.OutputSecondValue.ToString(),
                              tappedDisplacement.ToString(),
                              error.RealErrorTextWithoutUnit
                     };
                        ListViewItem lvi = new ListViewItem(item, lstTaskDataResult.Groups[string.Format("Cycle{0}", layerIndex + 1)]);
                        lstTaskDataResult.Items.Add(lvi);
                        pointCount++;
                    }
                }

            }
            return null;
        }
        /// <summary>
        /// 获取工频/直流 - 数据
        /// </summary>
        /// <param name="lstTaskDataContact"></param>
        /// <returns></returns>
        public TValue GetContactData(System.Windows.Forms.ListView lstTaskDataContact)
        {
            // Fills the six-column contact table built by GetContactHeader and stores per-contact
            // results in the arr... properties.
            List<DITResultContactPointList> ContactPointList = ResultInfo.ResultData.ContactPointLists.ToList();
            ushort repeats = ResultInfo.TestInfo.ProcessSetting.Repeats;
            bool IsStroke = (ResultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Enable) ? true : false;
            int taskPointCount = ResultInfo.TestInfo.ProcessSetting.TestPointList.Count;
            if (IsStroke == false)
            {
                taskPointCount *= 2;
            }
            ErrorResult closeError = null;
            ErrorResult openError = null;
            // Rows are repeats and columns are contact lists, so one list gives one column and two
            // lists give two.
            arrClosedResultPoint = new string[repeats, ContactPointList.Count];
            arrOpenResultPoint = new string[repeats, ContactPointList.Count];
            arrCloseError = new string[ContactPointList.Count];
            arrOpenError = new string[ContactPointList.Count];
            arrAbsoluteError = new string[ContactPointList.Count];
            string[] item = null;
            string[] p_item = null;
            for (int contactIndex = 0; contactIndex < ContactPointList.Count; contactIndex++)
            {
                //Point
                for (int index = 0; index < repeats; index++)
                {
                    // For each repeat the first closed (OnState) and first opened (OffState) point
                    // with that RepeatIndex are taken; later duplicates are ignored.
                    DITResultContactPoint closePoint = (from p in ContactPointList[contactIndex].ResultPoints
                                                        where p.RepeatIndex == index && p.SwStatus == DISwitchStatus.OnState
                                                        select p).FirstOrDefault();
                    DITResultContactPoint openPoint = (from p in ContactPointList[contactIndex].ResultPoints
                                                       where p.RepeatIndex == index && p.SwStatus == DISwitchStatus.OffState
                                                       select p).FirstOrDefault();
                    arrClosedResultPoint[index, contactIndex] = (closePoint != null) ? closePoint.ActionValue.ToString() : string.Empty;
                    arrOpenResultPoint[index, contactIndex] = (openPoint != null) ? openPoint.ActionValue.ToString() : string.Empty;
                }
                //Error
                TValue setPoint = GetSetpointValue(ContactPointList[contactIndex]);
                // The set point used for every deviation of this list is the SetValue of its first
                // non-null point.
                maxOpenSetPointDiviation = GetMaxSetPointDiviation(ContactPointList[contactIndex], setPoint, DISwitchStatus.OffState);
                maxCloseSetPointDiviation = GetMaxSetPointDiviation(ContactPointList[contactIndex], setPoint, DISwitchStatus.OnState);
                // closeError and openError are declared outside the contact loop and are reset for
                // each contact list, so a null deviation gives an empty error for this one.
                closeError = null;
                openError = null;
                if (maxCloseSetPointDiviation != null)
                {
                    closeError = TErrorCalculation.CalculateSetPointDiviationError(TaskInstrument, setPoint, maxCloseSetPointDiviation);
                }
                if (maxOpenSetPointDiviation != null)
                {
                    openError = TErrorCalculation.CalculateSetPointDiviationError(TaskInstrument, setPoint, maxOpenSetPointDiviation);
                }

                // Errors are shown as their AbsoluteError value; a missing deviation gives an
                // empty cell.
                arrCloseError[contactIndex] = (closeError != null) ? closeError.AbsoluteError.ToString() : string.Empty;
                arrOpenError[contactIndex] = (openError != null) ? openError.AbsoluteError.ToString() : string.Empty;

                //差动间隙
                if (maxOpenSetPointDiviation != null && maxCloseSetPointDiviation != null)
                {
                    // A differential gap is computed only when the list has both closed and opened
                    // points; otherwise the cell stays null.
                    ErrorResult differentialGap = TErrorCalculation.CalculateDifferentialGapError(TaskInstrument, setPoint, GetMaxDifferentialGap(ContactPointList[contactIndex]));
                    arrAbsoluteError[contactIndex] = differentialGap.AbsoluteError.ToString();
                }
            }
            // Each row reads columns 0 and 1. A column with no contact list shows an empty
            // string.
            for (int index = 0; index < repeats; index++)
            {
                // The first cell is blank and the second holds the one-based repeat number,
                // followed by closed and opened values for up to two contact lists.
                item = new string[] {
                   string.Empty,
                   string.Format("{0}",index+1),
                   GetCell(arrClosedResultPoint, index, 0),
                   GetCell(arrOpenResultPoint, index, 0),
                   GetCell(arrClosedResultPoint, index, 1),
                   GetCell(arrOpenResultPoint, index, 1)
                     };
                ListViewItem lvi = new ListViewItem(item, lstTaskDataContact.Groups[DEFAULT_STRING]);
                lstTaskDataContact.Items.Add(lvi);
            }
            // One summary row holds the set-point deviation error of closing and opening for each
            // of the first two contact lists.
            p_item = new string[] {
                   string.Empty,
                   string.Format("{0}({1})", iResource.GetString("SetPointDeviation"), InputUnitText),
                   GetCell(arrCloseError, 0),
                   GetCell(arrOpenError, 0),
                   GetCell(arrCloseError, 1),
                   GetCell(arrOpenError, 1)
                     };
            ListViewItem p_lvi = new ListViewItem(p_item, lstTaskDataContact.Groups[DEFAULT_STRING]);
            lstTaskDataContact.Items.Add(p_lvi);
            // Tests the values left from the last contact list in the loop above.
            if (maxOpenSetPointDiviation != null && maxCloseSetPointDiviation != null)
            {
                // Each list's differential-gap error is written to both of its columns, since it
                // applies to the closed and opened pair.
                p_item = new string[] {
                   string.Empty,
                   string.Format("{0}({1})",iResource.GetString("DifferentialGap"),InputUnitText),
                   GetCell(arrAbsoluteError, 0),
                   GetCell(arrAbsoluteError, 0),
                   GetCell(arrAbsoluteError, 1),
                   GetCell(arrAbsoluteError, 1)
                     };
                ListViewItem pp_lvi = new ListViewItem(p_item, lstTaskDataContact.Groups[DEFAULT_STRING]);
                lstTaskDataContact.Items.Add(pp_lvi);
            }
            return null;
        }
        /// <summary>
        /// 获取压力变送器数据
        /// </summary>
        /// <param name="lstTaskDataResult"></param>
        /// <returns></returns>
        public TValue GetPressureTransmitterData(System.Windows.Forms.ListView lstTaskDataResult)
        {
            DITResultProcessPointList resultPointList = ResultInfo.ResultData.ProcessPointList;
            // Same cycle and stride logic as GetTypicalGeneralData, over exactly repeats cycles,
            // with one extra absolute-error cell per row.
            int resultPointCount = resultPointList.ResultPoints.Count;
            ushort repeats = ResultInfo.TestInfo.ProcessSetting.Repeats;
            bool IsStroke = (ResultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Enable) ? true : false;
            int taskPointCount = ResultInfo.TestInfo.ProcessSetting.TestPointList.Count;
            if (IsStroke == false)
            {
                taskPointCount *= 2;
            }
            //添加数据
            for (int repeatIndex = 0; repeatIndex < repeats; repeatIndex++)
            {
                // With stride 6 and 15 points: cycle 0 and cycle 1 get 6 rows each, cycle 2 gets
                // 15-12=3, and any later cycle is skipped.
                int tempResultPointCount = (resultPointCount - (repeatIndex) * (taskPointCount)) / (taskPointCount) > 0 ? taskPointCount : (resultPointCount - (repeatIndex) * (taskPointCount)) % (taskPointCount);
                lstTaskDataResult.Groups.Add(string.Format("Cycle{0}", repeatIndex + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), repeatIndex + 1));
                if (tempResultPointCount < 1 || tempResultPointCount > taskPointCount)
                {
                    continue;
                }
                string[] item = null;
                int pointCount = 0;
                for (int pointIndex = repeatIndex * taskPointCount; pointIndex < repeatIndex * taskPointCount + tempResultPointCount; pointIndex++)
                {
                    DITResultProcessPoint point = resultPointList.ResultPoints[pointIndex];
                    ErrorResult error = TErrorCalculation.GetErrorResult(point, TaskInstrument);
                    #region 压力变送器特有数据行
                    if (point.ReadingCount > 1 && point.InputProcessValue != null && point.OutputProcessValue != null)
                    {
                        // Six cells, matching the transmitter header: blank, set point, input,
                        // output, absolute error, relative error.
                        item = new string[] {
                              string.Empty,
                              point.SetValue.ToString(),
                              point.InputValue.ToString(),
                              point.OutputValue.ToString(),
                              error.AbsoluteErrorTextWithoutUnit,
                              error.RealErrorTextWithoutUnit
                     };
                        for (int ii = 1; ii < point.ReadingCount; ii++)
                        {
                            string inputProcessValue = (ii < point.InputProcessValue.Count()) ? point.InputProcessValue[ii].ToString() : string.Empty;
                            string outputProcessValue = (ii < point.OutputProcessValue.Count()) ? point.OutputProcessValue[ii].ToString() : string.Empty;
                            string[] p_item = new string[] {
                            string.Empty,
                            string.Empty,
                            inputProcessValue,
                            outputProcessValue,
                             string.Empty,
                              string.Empty
                        };
                            ListViewItem p_lvi = new ListViewItem(p_item, lstTaskDataResult.Groups[string.Format("Cycle{0}", repeatIndex + 1)]);
                            lstTaskDataResult.Items.Add(p_lvi);
                        }
                        ListViewItem lvi = new ListViewItem(item, lstTaskDataResult.Groups[string.Format("Cycle{0}", repeatIndex + 1)]);
                        lstTaskDataResult.Items.Add(lvi);
                        pointCount++;
                    }
                    else
                    {
                        // Single-reading rows show the first stored process values and a two-digit
                        // index.
                        item = new string[] {
                              string.Format("{0:00}", pointCount+1),
                              point.SetValue.ToString(),
                              point.InputProcessValue[0].ToString(),
                              point.OutputProcessValue[0].ToString(),
                              error.AbsoluteErrorTextWithoutUnit,
                              error.RealErrorTextWithoutUnit
                     };
                        ListViewItem lvi = new ListViewItem(item, lstTaskDataResult.Groups[string.Format("Cycle{0}", repeatIndex + 1)]);
                        lstTaskDataResult.Items.Add(lvi);
                        pointCount++;
                    }
                    #endregion
                }

            }
            return null;
        }
        /// <summary>
        /// 获取压力开关数据
        /// </summary>
        /// <param name="lstTaskDataResult"></param>
        /// <returns></returns>
        public TValue GetPressureSwitchData(System.Windows.Forms.ListView lstTaskDataResult)
        {
            // Only the first contact list is read, so the result data needs at least one list.
            List<DITResultContactPointList> resultContactPointList = ResultInfo.ResultData.ContactPointLists.ToList();
            string[] item = null;
            ushort repeats = ResultInfo.TestInfo.ProcessSetting.Repeats;
            bool IsStroke = (ResultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Enable) ? true : false;
            int taskPointCount = ResultInfo.TestInfo.ProcessSetting.TestPointList.Count;
            if (IsStroke == false)
            {
                taskPointCount *= 2;
            }
            // The as-cast requires TaskInstrument to be a DIPressureSwitch; any other type makes
            // it null and this read throws.
            SwitchSetActionType switchType = (TaskInstrument as DIPressureSwitch).SetActionType;
            //repeats
            for (int cycleIndex = 0; cycleIndex < repeats; cycleIndex++)
            {
                lstTaskDataResult.Groups.Add(string.Format("Cycle{0}", cycleIndex + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), cycleIndex + 1));
                // The set action type decides which switch status counts as the action point: High
                // takes OnState as action and OffState as reset; any other type swaps them.
                DITResultContactPoint closedPoint = (from p in resultContactPointList[0].ResultPoints
                                                     where p.RepeatIndex == cycleIndex &&
                                                     p.SwStatus == ((switchType == SwitchSetActionType.High) ? DISwitchStatus.OnState : DISwitchStatus.OffState)
                                                     select p).FirstOrDefault();
                DITResultContactPoint openPoint = (from p in resultContactPointList[0].ResultPoints
                                                   where p.RepeatIndex == cycleIndex &&
                                                   p.SwStatus == ((switchType == SwitchSetActionType.High) ? DISwitchStatus.OffState : DISwitchStatus.OnState)
                                                   select p).FirstOrDefault();
                // A cycle without a matching point shows the placeholder dashes instead of a
                // value.
                string closedActionValue = (closedPoint != null) ? closedPoint.ActionValue.ToString() : DEFAULT_STRING;
                string openActionValue = (openPoint != null) ? openPoint.ActionValue.ToString() : DEFAULT_STRING;
                // The set point for the row is taken from the reset point, so it shows dashes
                // whenever that point is missing.
                string setPointValue = (openPoint != null) ? openPoint.SetValue.ToString() : DEFAULT_STRING;

                // Five cells matching GetPressureSwitchHeader: blank, set point, cycle number,
                // action point, reset point.
                item = new string[] {
                    string.Empty,
                    setPointValue,
                    string.Format("{0:00}",cycleIndex + 1),
                    closedActionValue, 
                    openActionValue
                     };
                ListViewItem lvi = new ListViewItem(item, lstTaskDataResult.Groups[string.Format("Cycle{0}", cycleIndex + 1)]);
                lstTaskDataResult.Items.Add(lvi);

            }
            return null;
        }
        /// <summary>
        /// Returns an empty string for a contact column past the array width, so the fixed
        /// six-column rows work with one contact list.
        /// </summary>
        private static string GetCell(string[,] values, int row, int column)
        {
            // Only the column is guarded; the row must already be within range.
            return column < values.GetLength(1) ? values[row, column] : string.Empty;
        }
        /// <summary>
        /// One-dimensional version used for the per-contact error arrays, e.g. a length-1 array
        /// gives "" for column 1.
        /// </summary>
        private static string GetCell(string[] values, int column)
        {
            return column < values.Length ? values[column] : string.Empty;
        }
        /// <summary>
        /// 根据压力量程 获得表压 绝压 等
        /// </summary>
        /// <param name="pressureType"></param>
        /// <returns></returns>
        public TValue GetPTypeByPressureRange(DIPressureType pressureType)
        {
            // Null is the result for any enum value not listed below.
            TValue pType = null;
            // Each case converts a localized resource string into a TValue with an explicit cast.
            switch (pressureType)
            {
                case DIPressureType.Gauge:
                    pType = (TValue)iResource.GetString("PressureForm_G");
                    break;
                case DIPressureType.Absolute:
                    pType = (TValue)iResource.GetString("PressureForm_A");
                    break;
                case DIPressureType.Differential:
                    pType = (TValue)iResource.GetString("PressureForm_D");
                    break;
                case DIPressureType.Sealed:
                    pType = (TValue)iResource.GetString("PressureForm_S");
                    break;
            }
            return pType;
        }
        public TValue GetSetpointValue(DITResultContactPointList pointList)
        {
            // A null list or point collection gives null instead of throwing.
            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultContactPoint resultPoint in pointList.ResultPoints)
                {
                    if (resultPoint != null)
                    {
                        // Null entries are skipped, so the first non-null point supplies the set
                        // point; all points in a list are read as sharing it.
                        return resultPoint.SetValue;
                    }
                }
            }
            // Reached for a null list, a null collection, an empty list or a list of only null
            // entries.
            return null;
        }
        public TValue GetMaxSetPointDiviation(DITResultContactPointList pointList, TValue setPoint, DISwitchStatus status)
        {
            // Stays null when no point has the requested status, which GetContactData uses to skip
            // that error.
            TValue maxSetPointDiviation = null;

            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultContactPoint resultPoint in pointList.ResultPoints)
                {
                    // Only points with the requested switch status take part; others are ignored.
                    if (resultPoint.SwStatus == status)
                    {
                        // Deviation is action value minus set point, kept with the point's
                        // set-value decimals.
                        TValue curSetPointDiviation = new TValue(resultPoint.ActionValue - setPoint, resultPoint.SetValueDecimals);
                        // The first matching point seeds the maximum so the comparison below has a
                        // value.
                        if (maxSetPointDiviation == null) maxSetPointDiviation = curSetPointDiviation;
                        // The largest deviation by magnitude wins but keeps its sign: deviations
                        // 0.2 and -0.3 give -0.3.
                        if (Math.Abs(maxSetPointDiviation) < Math.Abs(curSetPointDiviation)) maxSetPointDiviation = curSetPointDiviation;
                    }
                }
            }
            // A signed value, or null when no point had the status.
            return maxSetPointDiviation;
        }
        public TValue GetMaxDifferentialGap(DITResultContactPointList pointList)
        {
            // Null when no set value has both a closed and an opened point.
            TValue maxDifferentialGap = null;
            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultContactPoint resultPoint in pointList.ResultPoints)
                {
                    // For each point, the first closed and first opened points sharing its set
                    // value form one pair, so points with the same set value give the same pair.
                    DITResultContactPoint closePoint = (from t in pointList.ResultPoints
                                                        where t.SwStatus == DISwitchStatus.OnState && t.SetValue == resultPoint.SetValue
                                                        select t).FirstOrDefault();
                    DITResultContactPoint openPoint = (from t in pointList.ResultPoints
                                                       where t.SwStatus == DISwitchStatus.OffState && t.SetValue == resultPoint.SetValue
                                                       select t).FirstOrDefault();
                    if (closePoint != null && openPoint != null)
                    {
                        // Gap is closed action minus opened action, e.g. closed at 10.5 and opened
                        // at 10.1 give 0.4, using the closed point's decimals.
                        TValue curDifferentialGap = new TValue(closePoint.ActionValue - openPoint.ActionValue, closePoint.ActionValueDecimal);
                        if (maxDifferentialGap == null) maxDifferentialGap = curDifferentialGap;
                        // Keeps the largest gap by magnitude while keeping its sign.
                        if (Math.Abs(maxDifferentialGap) < Math.Abs(curDifferentialGap)) maxDifferentialGap = curDifferentialGap;
                    }
                }
            }
            return maxDifferentialGap;
        }
        public TValue GetSwitchingValueAvg(DITResultContactPointList pointList, DISwitchStatus status, out double maxDiff)
        {
            // maxDiff is set to 0 first, so it is defined even when the method returns null.
            maxDiff = 0;
            if (pointList != null && pointList.ResultPoints != null)
            {
                double total = 0;
                int count = 0;
                int decimals = 0;
                double maxValue = 0.0;
                double minValue = 0.0;

                foreach (DITResultContactPoint resultPoint in pointList.ResultPoints)
                {
                    if (resultPoint.SwStatus == status)
                    {
                        // The first matching point seeds both extremes; later points widen them.
                        if (count == 0) maxValue = minValue = resultPoint.ActionValue;
                        else
                        {
                            if (maxValue < resultPoint.ActionValue) maxValue = resultPoint.ActionValue;
                            if (minValue > resultPoint.ActionValue) minValue = resultPoint.ActionValue;
                        }
                        total += resultPoint.ActionValue;
                        count++;
                        // The result uses the decimals of the last matching point.
                        decimals = resultPoint.ActionValueDecimal;
                    }
                }
                if (count > 0)
                {
                    // Mean and spread of the matching action values: 1.0, 1.4 and 1.2 give an
                    // average of 1.2 and a maxDiff of 0.4.
                    maxDiff = Math.Abs(maxValue - minValue);
                    return new TValue(total / count, decimals);
                }
            }
            // Null with maxDiff 0 when the list is null or no point has the requested status.
            return null;
        }
    }
}
