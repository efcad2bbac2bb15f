/*
 * Turns a stored APC2 test result into the columns and rows of the form's result list views. The
 * header setters clear lstTaskDataResult or lstTaskDataContact and rebuild the columns, and each
 * caption joins a localized resource string with a unit. The data setters then append rows to
 * lstTaskDataResult. Each data setter cuts the flat ResultPoints list into cycles of
 * processPointCount points, adds a group keyed Cycle1, Cycle2 and so on, and puts every row in its
 * cycle's group. ListView.Clear removes items as well as columns, so a header setter called after
 * a data setter discards the rows that setter added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using torlaRia.Main.Resource;
using torlaRia.Main.Instrument.iInstrumentApp._811A;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    ///  PAC 실행 클래스
    /// </summary>
    public partial class apcaInstrument : Form
    {
        /// <summary>
        /// 타입별 Header 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetTappingHeader(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            // Only the two dial-gauge categories below can turn tapping on. Every other category
            // keeps false and gets a single Output column instead of the three tapping columns.
            bool tappingEnable = false;
            switch (taskInfoHeader.Instrument.Category)
            {
                //전기접점 압력스위치 모드 온,오프 일때
                case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.ElectricContactPressureGauge:
                    // For these categories ProcessSetting has to be a
                    // DITDialGaugeProcessTestSettings. With any other type the as cast gives null,
                    // and reading TapEnable then throws NullReferenceException.
                    tappingEnable = (ResultInfo.Result.TestInfo.ProcessSetting as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITDialGaugeProcessTestSettings).TapEnable;
                    break;

                case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureDialGauge:
                    // This is the same read as the electric contact case, because both categories
                    // use one settings type.
                    tappingEnable = (ResultInfo.Result.TestInfo.ProcessSetting as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITDialGaugeProcessTestSettings).TapEnable;
                    break;
            }

            // Here the units come from the instrument's own ranges. The other three header setters
            // take theirs from the form members InputingUnit and OutputingUnit.
            string outputUnit = taskInfoHeader.Instrument.OutputRange.Unit.Name;
            string inputUnit = taskInfoHeader.Instrument.InputRange.Unit.Name;

            // Clear removes both columns and items, so the columns below start from an empty
            // header and any rows already shown are gone.
            this.lstTaskDataResult.Clear();
            // The narrow unnamed first column holds the two-digit point number the data setters
            // write, such as 01 or 02.
            this.lstTaskDataResult.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            // Set point and input are both in the input unit. A caption reads as the SetPoint
            // text, two spaces, then the unit in parentheses.
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("SetPoint"), inputUnit), 100, HorizontalAlignment.Center);
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Input"), inputUnit), 100, HorizontalAlignment.Center);

            bool isSingleMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == Selbera.Comm.Devices.APC2.Task.Types.DIStroke.Increase;
            bool isIndicator = true;

            if (tappingEnable)
            {
                // With tapping on the header has seven columns, the width of the rows
                // SetTappingData and SetDialGaugeData build: number, set point, input, not tapped,
                // tapped, tapped change, error.
                this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("NotTappedValue"), inputUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("TappedValue"), inputUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("TappedChanges"), inputUnit), 150, HorizontalAlignment.Center);
            }
            else
            {
                // Without tapping the header has five columns, the same width as the rows
                // SetTypicalGeneralData and SetElectricContactData build.
                this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Output"), outputUnit), 100, HorizontalAlignment.Center);
            }

            // The error column is always captioned in percent, whatever units the instrument uses.
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Error"), "%"), 100, HorizontalAlignment.Center);
        }
        /// <summary>
        /// 타입별 Header 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetPressureTransmitterHeader(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            // Neither parameter is read here. The captions take their units from the form members
            // InputingUnit, OutputingUnit and ToleranceUnit, so those members decide what is
            // shown.
            this.lstTaskDataResult.Clear();
            this.lstTaskDataResult.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("SetPoint"), InputingUnit), 100, HorizontalAlignment.Center);
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Input"), InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Output"), OutputingUnit), 150, HorizontalAlignment.Center);
            // Absolute error is captioned in the output unit and the relative error in
            // ToleranceUnit. This matches the order of AbsoluteErrorTextWithoutUnit then
            // RealErrorTextWithoutUnit in SetPressureTransmitterData rows.
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("AbsoluteError"), OutputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataResult.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Error"), ToleranceUnit), 150, HorizontalAlignment.Center);
        }

        /// <summary>
        /// 타입별 Header 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetPressureSwitchHeader(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            // Unlike the other headers, these captions put no spaces before the unit, and every
            // point column uses OutputingUnit rather than the input unit.
            lstTaskDataResult.Clear();
            lstTaskDataResult.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(String.Format("{0}({1})", iResource.GetString("SetPoint"), OutputingUnit), 100, HorizontalAlignment.Center);
            // The cycle column has no unit, so its caption is the resource text alone.
            lstTaskDataResult.Columns.Add(String.Format("{0}", iResource.GetString("GICycle")), 150, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(String.Format("{0}({1})", iResource.GetString("ActionPoint"), OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataResult.Columns.Add(String.Format("{0}({1})", iResource.GetString("ResetPoint"), OutputingUnit), 150, HorizontalAlignment.Center);
        }
        /// <summary>
        /// 타입별 Header 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetContactHeader(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            // ToList copies the contact point lists into a List, so the count can be read once and
            // the entries indexed directly.
            List<Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultContactPointList> resultContactPointLists = ResultInfo.Result.ResultData.ContactPointLists.ToList<Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultContactPointList>();
            int nResultContactPointListCount = resultContactPointLists.Count;
            string closedSetPoint = String.Empty;
            string openedSetPoint = String.Empty;

            // Each set point is the SetValue of the first result point in its list. With one list
            // openedSetPoint stays empty, and with none both stay empty, so those captions show
            // only the unit.
            if (nResultContactPointListCount >= 1)
                closedSetPoint = (resultContactPointLists[0].ResultPoints[0] as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString();
            if (nResultContactPointListCount >= 2)
                openedSetPoint = (resultContactPointLists[1].ResultPoints[0] as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString();

            // A single contact gets a closed and an opened column under its set point. Any other
            // count gets two columns each for the closed and the opened set point.
            if (nResultContactPointListCount == 1)
            {
                this.lstTaskDataContact.Clear();
                this.lstTaskDataContact.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                this.lstTaskDataContact.Columns.Add(String.Format("{0}({1})", iResource.GetString("SetPoint"), InputingUnit), 120, HorizontalAlignment.Center);
                // Column captions join the set value and the unit with no separator. For example,
                // a SetValue printed as 5 with a unit named bar gives 5bar.
                this.lstTaskDataContact.Columns.Add(String.Format("{0}{1}", closedSetPoint, InputingUnit), 100, HorizontalAlignment.Center);
                this.lstTaskDataContact.Columns.Add(String.Format("{0}{1}", closedSetPoint, InputingUnit), 100, HorizontalAlignment.Center);

                this.lstTaskDataResult.Groups.Add(DEFAULT_STRING, DEFAULT_STRING);

                // This row works as a second header line: an empty number cell, the cycle label,
                // then the closed and opened value captions under the set-point columns.
                string[] description = { string.Empty, iResource.GetString("GICycle"), String.Format("{0}({1})", iResource.GetString("ClosedValue"), InputingUnit), String.Format("{0}({1})", iResource.GetString("OpenedValue"), InputingUnit) };

                ListViewItem lvDescription = new ListViewItem(description, this.lstTaskDataContact.Groups[DEFAULT_STRING]);
                this.lstTaskDataContact.Items.Add(lvDescription);
            }
            else
            {
                // Any count other than one, zero included, takes this branch and builds six
                // columns.
                this.lstTaskDataContact.Clear();
                this.lstTaskDataContact.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                this.lstTaskDataContact.Columns.Add(String.Format("{0}({1})", iResource.GetString("SetPoint"), InputingUnit), 120, HorizontalAlignment.Center);
                this.lstTaskDataContact.Columns.Add(String.Format("{0}{1}", closedSetPoint, InputingUnit), 100, HorizontalAlignment.Center);
                this.lstTaskDataContact.Columns.Add(String.Format("{0}{1}", closedSetPoint, InputingUnit), 100, HorizontalAlignment.Center);
                this.lstTaskDataContact.Columns.Add(String.Format("{0}{1}", openedSetPoint, InputingUnit), 100, HorizontalAlignment.Center);
                this.lstTaskDataContact.Columns.Add(String.Format("{0}{1}", openedSetPoint, InputingUnit), 100, HorizontalAlignment.Center);

                // The description pairs closed and opened captions twice, one pair under each pair
                // of set-point columns.
                string[] description = { string.Empty, iResource.GetString("GICycle"), String.Format("{0}({1})", iResource.GetString("ClosedValue"), InputingUnit), String.Format("{0}({1})", iResource.GetString("OpenedValue"), InputingUnit), String.Format("{0}({1})", iResource.GetString("ClosedValue"), InputingUnit), String.Format("{0}({1})", iResource.GetString("OpenedValue"), InputingUnit) };
                ListViewItem lvDescription = new ListViewItem(description, this.lstTaskDataContact.Groups[DEFAULT_STRING]);
                this.lstTaskDataContact.Items.Add(lvDescription);
            }
        }
        /// <summary>
        /// APC2에서 details로 Data 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetTypicalGeneralData(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            // The points of all cycles sit in this one flat list, in cycle order, and the loop
            // below slices it.
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPointList ResultProcessPointList = ResultInfo.Result.ResultData.ProcessPointList;

            // Repeats sets how many cycle groups are built. Here i runs from 0 to repeat
            // inclusive, giving repeat + 1 groups, while the other data setters stop at repeat -
            // 1.
            ushort repeat = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool isSingleMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == Selbera.Comm.Devices.APC2.Task.Types.DIStroke.Increase;
            // A cycle holds one point per test point, or twice as many when the stroke mode is
            // anything other than Increase. For example, 5 test points give 10 points per cycle.
            // An empty test point list makes the divisions below throw DivideByZeroException.
            int processPointCount = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!isSingleMode)
                processPointCount *= 2;

            for (int i = 0; i <= repeat; i++)
            {
                // remain is the number of points in cycle i: a full cycle while at least
                // processPointCount points are left, otherwise the leftover. With 10 per cycle and
                // 25 points, i = 0 and i = 1 give 10 and i = 2 gives 5. i = 3 gives -5 % 10 = -5,
                // so that cycle gets a group but no rows. With exactly 20 points, i = 2 gives 0.
                int remain = ((ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) / processPointCount) > 0 ? processPointCount : (ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) % processPointCount;

                // The rows below look up their group by the key Cycle{n}. The shown caption is the
                // localized cycle text plus the same number, so i = 1 shows that text followed by
                // 2.
                this.lstTaskDataResult.Groups.Add(String.Format("Cycle{0}", i + 1), String.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

                // This check skips cycles whose remain is zero or negative, which happens once the
                // list runs out of points.
                if (remain >= 1 && remain <= processPointCount)
                {
                    string[] items = null;
                    // nIndex restarts at zero in each cycle, so numbering starts again at 01 in
                    // every group. It counts every point, including multi-reading points whose
                    // summary row shows no number.
                    int nIndex = 0;
                    // The end bound is the end of this cycle's remain points. With 10 per cycle,
                    // i = 0 reads indices 0 to 9 and i = 1 reads 10 to 19; with 25 points, i = 2
                    // reads 20 to 24.
                    for (int nIndexCount = (i * processPointCount); nIndexCount < (i * processPointCount) + remain; nIndexCount++)
                    {
                        Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPoint ResultProcessPoint = ResultProcessPointList.ResultPoints[nIndexCount];
                        // The error result is worked out for every point from the point and the
                        // instrument definition. Only the unit-free relative error text reaches
                        // the row.
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.ErrorResult errorResult = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetErrorResult(ResultProcessPoint, taskInfoHeader.Instrument);
                        // A point with more than one reading and both per-reading arrays present
                        // is shown as one row per extra reading, followed by a summary row. Any
                        // other point gets a single numbered row.
                        if (ResultProcessPoint.ReadingCount > 1 && ResultProcessPoint.InputProcessValue != null && ResultProcessPoint.OutputProcessValue != null)
                        {
                            // The summary row shows the point's InputValue and OutputValue rather
                            // than the first per-reading entry, and leaves the number cell empty.
                            items = new string[] { string.Empty, (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputValue.ToString(), ResultProcessPoint.OutputValue.ToString(), errorResult.RealErrorTextWithoutUnit };
                            // t starts at 1, so reading 0 gets no row of its own. A reading index
                            // past the end of either array shows an empty cell: with ReadingCount
                            // 3 and only 2 input values, the input is blank on the t = 2 row.
                            for (int t = 1; t < ResultProcessPoint.ReadingCount; t++)
                            {
                                string inputValue = t < ResultProcessPoint.InputProcessValue.Count() ? ResultProcessPoint.InputProcessValue[t].ToString() : string.Empty;
                                string outputValue = t < ResultProcessPoint.OutputProcessValue.Count() ? ResultProcessPoint.OutputProcessValue[t].ToString() : string.Empty;
                                string[] cycleItems = { string.Empty, string.Empty, inputValue, outputValue, string.Empty };
                                ListViewItem cycleLvItems = new ListViewItem(cycleItems, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                                // Reading rows are added before the summary row, so in the list a
                                // point's readings come first and its summary last.
                                this.lstTaskDataResult.Items.Add(cycleLvItems);
                            }
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            nIndex++;
                        }
                        else
                        {
                            // Single-reading rows take the first per-reading entry of each array
                            // and a zero-padded number, so nIndex 0 gives 01 and nIndex 9 gives
                            // 10.
                            items = new string[] { String.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputProcessValue[0].ToString(), ResultProcessPoint.OutputProcessValue[0].ToString(), errorResult.RealErrorTextWithoutUnit };
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            nIndex++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 상세, 요약보고서 Data 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetTappingData(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPointList ResultProcessPointList = ResultInfo.Result.ResultData.ProcessPointList;

            // Unlike SetTypicalGeneralData, this loop runs i from 0 to repeat - 1, so a repeat of
            // 0 builds no groups and no rows.
            ushort repeat = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool isSingleMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == Selbera.Comm.Devices.APC2.Task.Types.DIStroke.Increase;
            int processPointCount = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!isSingleMode)
                processPointCount *= 2;

            for (int i = 0; i < repeat; i++)
            {
                // The cycle slicing is the same as in SetTypicalGeneralData. With 6 points per
                // cycle, 14 points and a repeat of 3, cycles 1 and 2 get 6 rows each and cycle 3
                // gets 2.
                int remain = ((ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) / processPointCount) > 0 ? processPointCount : (ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) % processPointCount;

                this.lstTaskDataResult.Groups.Add(String.Format("Cycle{0}", i + 1), String.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

                if (remain >= 1 && remain <= processPointCount)
                {
                    string[] items = null;
                    int nIndex = 0;
                    int nIndexSize = 0;
                    for (int nIndexCount = (i * processPointCount); nIndexCount < (i * processPointCount) + remain; nIndexCount++)
                    {
                        Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPoint ResultProcessPoint = ResultProcessPointList.ResultPoints[nIndexCount];
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.ErrorResult errorResult = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetErrorResult(ResultProcessPoint, taskInfoHeader.Instrument);
                        // The tapped change is computed for each point and goes into the
                        // TappedChanges column of every numbered row. The per-reading rows leave
                        // that column empty.
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.TValue tappedChanges = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetTappedDisplacement(ResultProcessPoint);


                        // Rows here have seven cells, in the order of the tapping header: number,
                        // set value, input, output, second output, tapped change, error.
                        if (ResultProcessPoint.ReadingCount > 1 && ResultProcessPoint.InputProcessValue != null && ResultProcessPoint.OutputProcessValue != null)
                        {
                            // Unlike SetTypicalGeneralData, the summary row here is numbered and
                            // takes the first entry of each per-reading array, including
                            // OutputSecondProcessValue.
                            items = new string[] { string.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputProcessValue[0].ToString(), ResultProcessPoint.OutputProcessValue[0].ToString(), ResultProcessPoint.OutputSecondProcessValue[0].ToString(), tappedChanges.ToString(), errorResult.RealErrorTextWithoutUnit };
                            // t starts at 0, so every reading, the first included, gets its own
                            // row. Each of the three arrays is checked against t separately,
                            // leaving a blank cell past its end.
                            for (int t = 0; t < ResultProcessPoint.ReadingCount; t++)
                            {
                                string[] cycleItems = { string.Empty, string.Empty, t < ResultProcessPoint.InputProcessValue.Count() ? ResultProcessPoint.InputProcessValue[t].ToString() : string.Empty, t < ResultProcessPoint.OutputProcessValue.Count() ? ResultProcessPoint.OutputProcessValue[t].ToString() : string.Empty, t < ResultProcessPoint.OutputSecondProcessValue.Count() ? ResultProcessPoint.OutputSecondProcessValue[t].ToString() : string.Empty, string.Empty, string.Empty };
                                ListViewItem cycleLvItems = new ListViewItem(cycleItems, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                                // As in SetTypicalGeneralData, the reading rows go in ahead of
                                // their summary row.
                                this.lstTaskDataResult.Items.Add(cycleLvItems);
                            }
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            nIndex++;
                            nIndexSize++;
                        }
                        else
                        {
                            // Single-reading points use the stored InputValue, OutputValue and
                            // OutputSecondValue rather than the per-reading arrays, the reverse of
                            // SetTypicalGeneralData.
                            items = new string[] { string.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputValue.ToString(), ResultProcessPoint.OutputValue.ToString(), ResultProcessPoint.OutputSecondValue.ToString(), tappedChanges.ToString(), errorResult.RealErrorTextWithoutUnit };
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            nIndex++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 다이얼 게이지 상세, 요약보고서 Data 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetDialGaugeData(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPointList ResultProcessPointList = ResultInfo.Result.ResultData.ProcessPointList;

            ushort repeat = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool isSingleMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == Selbera.Comm.Devices.APC2.Task.Types.DIStroke.Increase;
            int processPointCount = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!isSingleMode)
                processPointCount *= 2;

            // Builds the same seven-cell rows as SetTappingData, step for step, with one group per
            // repeat from Cycle1 to Cycle{repeat}.
            for (int i = 0; i < repeat; i++)
            {
                // With 4 points per cycle and 4 points in all, i = 0 gives 4 and i = 1 gives 0 % 4
                // = 0, so Cycle2 is an empty group.
                int remain = ((ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) / processPointCount) > 0 ? processPointCount : (ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) % processPointCount;

                this.lstTaskDataResult.Groups.Add(String.Format("Cycle{0}", i + 1), String.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

                if (remain >= 1 && remain <= processPointCount)
                {
                    string[] items = null;
                    int nIndex = 0;
                    int nIndexSize = 0;
                    for (int nIndexCount = (i * processPointCount); nIndexCount < (i * processPointCount) + remain; nIndexCount++)
                    {
                        Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPoint ResultProcessPoint = ResultProcessPointList.ResultPoints[nIndexCount];
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.ErrorResult errorResult = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetErrorResult(ResultProcessPoint, taskInfoHeader.Instrument);
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.TValue tappedChanges = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetTappedDisplacement(ResultProcessPoint);
                        // Per-reading rows again come before the numbered summary row, with
                        // reading 0 included.
                        if (ResultProcessPoint.ReadingCount > 1 && ResultProcessPoint.InputProcessValue != null && ResultProcessPoint.OutputProcessValue != null)
                        {
                            items = new string[] { string.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputProcessValue[0].ToString(), ResultProcessPoint.OutputProcessValue[0].ToString(), ResultProcessPoint.OutputSecondProcessValue[0].ToString(), tappedChanges.ToString(), errorResult.RealErrorTextWithoutUnit };
                            for (int t = 0; t < ResultProcessPoint.ReadingCount; t++)
                            {
                                string[] cycleItems = { string.Empty, string.Empty, t < ResultProcessPoint.InputProcessValue.Count() ? ResultProcessPoint.InputProcessValue[t].ToString() : string.Empty, t < ResultProcessPoint.OutputProcessValue.Count() ? ResultProcessPoint.OutputProcessValue[t].ToString() : string.Empty, t < ResultProcessPoint.OutputSecondProcessValue.Count() ? ResultProcessPoint.OutputSecondProcessValue[t].ToString() : string.Empty, string.Empty, string.Empty };
                                ListViewItem cycleLvItems = new ListViewItem(cycleItems, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                                this.lstTaskDataResult.Items.Add(cycleLvItems);
                            }
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            nIndex++;
                            nIndexSize++;
                        }
                        else
                        {
                            // Single-reading points show the stored values plus the tapped change
                            // computed above.
                            items = new string[] { string.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputValue.ToString(), ResultProcessPoint.OutputValue.ToString(), ResultProcessPoint.OutputSecondValue.ToString(), tappedChanges.ToString(), errorResult.RealErrorTextWithoutUnit };
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            nIndex++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 전기접점 상세, 요약보고서 Data 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetElectricContactData(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPointList ResultProcessPointList = ResultInfo.Result.ResultData.ProcessPointList;

            // The rows here have five cells (number, set value, input, output, error), the width
            // of the header built with tapping off.
            ushort repeat = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool isSingleMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == Selbera.Comm.Devices.APC2.Task.Types.DIStroke.Increase;
            int processPointCount = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!isSingleMode)
                processPointCount *= 2;

            for (int i = 0; i < repeat; i++)
            {
                // The cycle slicing matches the other setters. With 3 points per cycle, 7 points
                // and a repeat of 3, the groups get 3, 3 and 1 rows.
                int remain = ((ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) / processPointCount) > 0 ? processPointCount : (ResultProcessPointList.ResultPoints.Count - (i * processPointCount)) % processPointCount;

                this.lstTaskDataResult.Groups.Add(String.Format("Cycle{0}", i + 1), String.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

                if (remain >= 1 && remain <= processPointCount)
                {
                    string[] items = null;
                    int nIndex = 0;
                    for (int nIndexCount = (i * processPointCount); nIndexCount < (i * processPointCount) + remain; nIndexCount++)
                    {
                        Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPoint ResultProcessPoint = ResultProcessPointList.ResultPoints[nIndexCount];
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.TValue tappedChanges = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetTappedDisplacement(ResultProcessPoint);
                        // Only RealErrorTextWithoutUnit from this result reaches the row.
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.ErrorResult errorResult = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetErrorResult(ResultProcessPoint, taskInfoHeader.Instrument);
                        // Every point builds its own row from the stored values. The row is added
                        // after either branch.
                        if (ResultProcessPoint.ReadingCount > 1 && ResultProcessPoint.InputProcessValue != null && ResultProcessPoint.OutputProcessValue != null)
                        {
                            items = new string[] { string.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputValue.ToString(), ResultProcessPoint.OutputValue.ToString(), errorResult.RealErrorTextWithoutUnit };
                        }
                        else
                        {
                            items = new string[] { string.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputValue.ToString(), ResultProcessPoint.OutputValue.ToString(), errorResult.RealErrorTextWithoutUnit };
                        }
                        ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                        this.lstTaskDataResult.Items.Add(lvItems);
                        // Each point produces exactly one row, so the points in a cycle are
                        // numbered in turn from 01 upward.
                        nIndex++;
                    }
                }
            }
        }
        /// <summary>
        /// 압력전송기 상세, 요약보고서 Data 셋팅
        /// </summary>
        /// <param name="taskInfoHeader">taskInfoHeader</param>
        /// <param name="ResultInfo">ResultInfo</param>
        private void SetPressureTransmitterData(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
        {
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPointList ResultProcessPointList = ResultInfo.Result.ResultData.ProcessPointList;
            // The point count is read once and reused in every cycle's remain calculation.
            int nCount = ResultProcessPointList.ResultPoints.Count;

            ushort repeat = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
            bool isSingleMode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == Selbera.Comm.Devices.APC2.Task.Types.DIStroke.Increase;
            int processPointCount = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
            if (!isSingleMode)
                processPointCount *= 2;

            // i runs to repeat - 1, as in the tapping and dial-gauge setters.
            for (int i = 0; i < repeat; i++)
            {
                // With 8 points per cycle and 16 points, both of the first two cycles get 8. A
                // third cycle, if repeat allows one, gets 0 and stays empty.
                int remain = ((nCount - (i * processPointCount)) / processPointCount) > 0 ? processPointCount : (nCount - (i * processPointCount)) % processPointCount;

                this.lstTaskDataResult.Groups.Add(String.Format("Cycle{0}", i + 1), String.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                if (remain >= 1 && remain <= processPointCount)
                {
                    string[] items = null;
                    int nIndex = 0;
                    // As in the other data setters, each cycle reads only its own slice of
                    // points.
                    for (int nIndexCount = (i * processPointCount); nIndexCount < (i * processPointCount) + remain; nIndexCount++)
                    {
                        Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultProcessPoint ResultProcessPoint = ResultProcessPointList.ResultPoints[nIndexCount];
                        Selbera.Comm.Devices.APC2.Data.ApplicationData.ErrorResult errorResult = Selbera.Comm.Devices.APC2.Data.ApplicationData.TErrorCalculation.GetErrorResult(ResultProcessPoint, taskInfoHeader.Instrument);
                        if (ResultProcessPoint.ReadingCount > 1 && ResultProcessPoint.InputProcessValue != null && ResultProcessPoint.OutputProcessValue != null)
                        {
                            // The summary row puts the absolute error before the relative one, six
                            // cells in the order of SetPressureTransmitterHeader. Like
                            // SetTypicalGeneralData, it shows the stored InputValue and
                            // OutputValue and no number.
                            items = new string[] { string.Empty, (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputValue.ToString(), ResultProcessPoint.OutputValue.ToString(), errorResult.AbsoluteErrorTextWithoutUnit, errorResult.RealErrorTextWithoutUnit };
                            // Reading rows start at t = 1 and carry only input and output, blank
                            // past the end of either array.
                            for (int t = 1; t < ResultProcessPoint.ReadingCount; t++)
                            {
                                string inputValue = t < ResultProcessPoint.InputProcessValue.Count() ? ResultProcessPoint.InputProcessValue[t].ToString() : string.Empty;
                                string outputValue = t < ResultProcessPoint.OutputProcessValue.Count() ? ResultProcessPoint.OutputProcessValue[t].ToString() : string.Empty;
                                string[] cycleItems = { string.Empty, string.Empty, inputValue, outputValue, string.Empty };
                                ListViewItem cycleLvItems = new ListViewItem(cycleItems, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                                this.lstTaskDataResult.Items.Add(cycleLvItems);
                            }
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            // nIndex also advances for multi-reading points, so a multi-reading
                            // first point makes the next numbered row read 02.
                            nIndex++;
                        }
                        else
                        {
                            // Single-reading rows use the first per-reading entries and a
                            // two-digit number.
                            items = new string[] { String.Format("{0:00}", nIndex + 1), (ResultProcessPoint as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITPoint).SetValue.ToString(), ResultProcessPoint.InputProcessValue[0].ToString(), ResultProcessPoint.OutputProcessValue[0].ToString(), errorResult.AbsoluteErrorTextWithoutUnit, errorResult.RealErrorTextWithoutUnit };
                            ListViewItem lvItems = new ListViewItem(items, this.lstTaskDataResult.Groups[String.Format("Cycle{0}", i + 1)]);
                            this.lstTaskDataResult.Items.Add(lvItems);
                            nIndex++;
                        }
                    }
                }
            }
        }
    }
}
