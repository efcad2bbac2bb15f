/*
 * Fills a ListView with the process-test results of one DIResult. For each point list of the
 * result it builds a header row, one group per repeat cycle with a row for each individual
 * reading, and a summary group holding the allowed error, the largest error, the hysteresis and
 * the repeatability. Up readings are listed in set-point order, followed by down readings in
 * reverse order. Rows and groups are gathered in local lists and handed to the control in one
 * batch at the end. The second point list gets its own units, error routing and statistics for a
 * digital thermometer, and its own indicator unit for a DIInstrumentDigitGauge with output
 * enabled. Errors come from TempToElecValue or TempToElecValueWithDigitalThermometer, and cells
 * are formatted through the GetValidValue overloads and GetAllowedError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using System.Xml.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Microsoft.Win32;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class rtcInstrument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Appends to whatever lv already holds, since nothing is cleared here. Returns without
        /// touching lv when result or its ResultData is null. result.DUTInstrument with its
        /// InputInfo, OutputInfo and ErrorDataInfo, and result.Task.TestInfo.ProcessTestSetting,
        /// are read directly and must be set.
        /// </summary>
        public void FilledProcessResultData(ListView lv, DIResult result)
        {
            // All rows and groups are collected here before the single batch add at the end.
            // Summary rows and groups are inserted at the front of these lists rather than
            // appended.
            List<ListViewItem> viewData = new List<ListViewItem>();
            List<ListViewGroup> groups = new List<ListViewGroup>();
            if (result == null || result.ResultData == null)
                return;
            // Output span over input span, used to turn an input deviation into output units when
            // a reading is corrected to its set point. Example: input 0..8 and output 4..20 give
            // (20-4)/(8-0) = 2. An input span of zero makes this infinite, or NaN when the output
            // span is also zero.
            double slope = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) / (result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv);
            // Only NUpNDown mode labels rows Up or Down and computes hysteresis. Any other mode
            // labels every row with the single-trip text.
            bool isRepeat = result.Task.TestInfo.ProcessTestSetting.ProcessMode == Selbera.Comm.Devices.PCB.Task.Types.ProcessMode.NUpNDown;
            #region temp
            // setValueData, inputData and outputData each get one entry per detail row, in the
            // order the rows are built. Each row's error goes into inputParse or tempErrorParse.
            // Except repeatData, which is cleared for each point list, none of these lists is
            // cleared, so the summary of a later point list also sees the values of earlier ones.
            List<double> setValueData = new List<double>();
            List<double> inputData = new List<double>();
            List<double> outputData = new List<double>();
            List<double> inputParse = new List<double>();
            List<double> tempErrorParse = new List<double>();
            List<double> tempParse = new List<double>();
            List<double> upDiffData = new List<double>();
            List<double> downDiffData = new List<double>();
            List<double> hystersisData = new List<double>();
            List<double> repeatData = new List<double>();
            #endregion
            // Default decimals of 2. Each reading overwrites them with its point's InputDecimals
            // and OutputDecimals, and the last values carry over to later points and to the
            // summary rows.
            int demicalOutPut = 2;
            int demicalInput = 2;
            for (int pointListIndex = 0; pointListIndex < result.ResultData.ProcessResultPointLists.Count; pointListIndex++)
            {
                // Repeatability is recomputed for each point list, unlike the other accumulators.
                repeatData.Clear();
                string unitInput = result.DUTInstrument.InputInfo.Unit.Name;
                string unitOutput = result.DUTInstrument.OutputInfo.Unit.Name;
                // For the second point list of a DIInstrumentDigitGauge with output enabled and
                // AnalogOutputInfo present, the indicator column shows the analog output's unit
                // instead of the main output unit.
                if (pointListIndex == 1 && result.DUTInstrument is DIInstrumentDigitGauge && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo != null)
                {
                    unitOutput = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Unit.Name;
                }
                string errorUnit = string.Empty;
                // Percent when errors are relative to span, and also for the second point list of
                // a digital thermometer. Otherwise the form's DataUnit is used.
                if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == Selbera.Comm.Devices.PCB.Task.Types.ErrorType.RELATIVETOSPAN
                    || (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && pointListIndex == 1))
                {
                    errorUnit = "%";
                }
                else
                {
                    errorUnit = DataUnit;
                }
                // Header group for the point list. Its bold row names the five detail columns and
                // is tagged ProcessHeader plus the list index, which tells it apart from data
                // rows.
                ListViewGroup lvGroup = new ListViewGroup();
                lvGroup.Header = iResource.GetString("DetailedValue");
                lvGroup.HeaderAlignment = HorizontalAlignment.Left;
                groups.Add(lvGroup);
                ListViewItem pointListItem = new ListViewItem(lvGroup);
                pointListItem.Tag = "ProcessHeader" + pointListIndex;
                pointListItem.Text = "";
                pointListItem.SubItems.Add(iResource.GetString("Trip"));
                pointListItem.SubItems.Add(iResource.GetString("SetPoint") + "(" + unitInput + ")");
                pointListItem.SubItems.Add(iResource.GetString("Input") + "(" + unitInput + ")");
                pointListItem.SubItems.Add(iResource.GetString("TaskHeader_Indicator") + "(" + unitOutput + ")");
                pointListItem.SubItems.Add(iResource.GetString("Error") + "(" + errorUnit + ")");
                pointListItem.Font = new Font("Lucida Sans Unicode", 9, FontStyle.Bold);
                viewData.Add(pointListItem);
                int pointCycleIndex = 0;
                // Points grouped by RepeatIndex, giving one group per cycle in order of first
                // appearance. pointCycleIndex numbers these cycles from 1 for the cycle header.
                var cycleData = result.ResultData.ProcessResultPointLists[pointListIndex].ResultPoints.GroupBy(t => t.RepeatIndex);
                foreach (var repeatPointData in cycleData)
                {
                    pointCycleIndex += 1;
                    ListViewGroup cyclelvGroup = new ListViewGroup();
                    // The DT tag marks the cycles of a digital thermometer's second point list
                    // apart from ordinary cycles.
                    if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && pointListIndex == 1)
                    {
                        cyclelvGroup.Tag = "ProcessDTCycle" + pointCycleIndex;
                    }
                    else
                    {
                        cyclelvGroup.Tag = "ProcessCycle" + pointCycleIndex;
                    }
                    cyclelvGroup.Header = iResource.GetString("GICycle") + pointCycleIndex;
                    cyclelvGroup.HeaderAlignment = HorizontalAlignment.Left;
                    groups.Add(cyclelvGroup);
                    // Points of one cycle grouped by SetValue in order of first appearance. This
                    // deferred query is regrouped on each use, so the up pass, the reversed down
                    // pass and the hysteresis step all see the same groups.
                    var setPointData = repeatPointData.GroupBy(t => t.SetValue);
                    foreach (var singlePointData in setPointData)
                    {
                        // Holds the reading count of the last UP point seen for this set value. It
                        // bounds the reading index in the diff loop below and stays 0 when the set
                        // value has no UP point.
                        int singleSetpointCount = 0;
                        foreach (var pointData in singlePointData)
                        {
                            if (pointData.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.UP)
                            {
                                // One row per individual reading. InputProcessValues,
                                // InputProccessDecimals, OutputProcessValues and
                                // OutputProccessDecimals are indexed together, so the last three
                                // must be at least as long as the first.
                                for (int dataIndex = 0; dataIndex < pointData.InputProcessValues.Length; dataIndex++)
                                {
                                    if (!double.IsNaN(pointData.OutputDecimals) && !double.IsInfinity(pointData.OutputDecimals))
                                    {
                                        demicalOutPut = pointData.OutputDecimals;
                                    }
                                    if (!double.IsNaN(pointData.InputDecimals) && !double.IsInfinity(pointData.InputDecimals))
                                    {
                                        demicalInput = pointData.InputDecimals;
                                    }
                                    singleSetpointCount = pointData.InputProcessValues.Length;
                                    pointListItem = new ListViewItem(cyclelvGroup);
                                    pointListItem.Text = string.Empty;
                                    string trip;
                                    // In the up pass the direction test always yields Up, so in
                                    // NUpNDown mode every row of this pass reads Up.
                                    if (isRepeat)
                                    {
                                        trip = pointData.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.UP ? iResource.GetString("Up") : iResource.GetString("Down");
                                    }
                                    else
                                    {
                                        trip = iResource.GetString("SingleTrip");
                                    }
                                    // Cells follow the header order: trip, set value, input
                                    // reading, indicator reading and error. Each value is
                                    // formatted with its own decimals.
                                    pointListItem.SubItems.Add(GetValidValue(trip));
                                    pointListItem.SubItems.Add(GetValidValue(pointData.SetValue, pointData.SetValueDecimals));
                                    pointListItem.SubItems.Add(GetValidValue(pointData.InputProcessValues[dataIndex], pointData.InputProccessDecimals[dataIndex]));
                                    pointListItem.SubItems.Add(GetValidValue(pointData.OutputProcessValues[dataIndex], pointData.OutputProccessDecimals[dataIndex]));
                                    outputData.Add(pointData.OutputProcessValues[dataIndex]);
                                    setValueData.Add(pointData.SetValue);
                                    inputData.Add(pointData.InputProcessValues[dataIndex]);
                                    double lastTempData = double.NaN;
                                    if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                                        && pointListIndex == 1)
                                    {
                                        // For the analog output, the error is computed from the
                                        // individual reading at this index, as in the other branch,
                                        // so each reading of a point shows its own error.
                                        lastTempData = TempToElecValueWithDigitalThermometer(pointData.OutputProcessValues[dataIndex], pointData.InputValue, result);
                                    }
                                    else
                                    {
                                        // All other cases pass the output and input readings at
                                        // the same index to TempToElecValue.
                                        lastTempData = TempToElecValue(pointData.OutputProcessValues[dataIndex], pointData.InputProcessValues[dataIndex], result);
                                    }

                                    // Rounding of the error uses the output decimals when the
                                    // input and output spans are equal, and the input decimals
                                    // otherwise. The cell below is always formatted with the input
                                    // decimals.
                                    double inputDetalVal = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
                                    double outputDetalVal = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
                                    double errorVal;
                                    if (inputDetalVal == outputDetalVal)
                                    {
                                        errorVal = Math.Round(lastTempData, demicalOutPut);
                                    }
                                    else
                                    {
                                        errorVal = Math.Round(lastTempData, demicalInput);
                                    }
                                    // Digital-thermometer analog errors go to tempErrorParse and
                                    // feed only that list's maximum-error cell. Every other error
                                    // goes to inputParse.
                                    if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer
                                        && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                                        && pointListIndex == 1)
                                    {
                                        tempErrorParse.Add(errorVal);
                                    }
                                    else
                                    {
                                        inputParse.Add(errorVal);
                                    }
                                    pointListItem.SubItems.Add(GetValidValue(errorVal, demicalInput));

                                    viewData.Add(pointListItem);
                                }
                            }
                        }
                        // For a digital thermometer's analog output, this collects, for each
                        // reading index, the TempToElecValueWithDigitalThermometer result minus
                        // the input reading. Up and down points of this set value are collected
                        // separately. Their averages later form the hysteresis cell. Example: a
                        // converted 25.3 against an input of 25.1 adds 0.2 to upDiffData.
                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && pointListIndex == 1)
                        {
                            for (int index = 0; index < singleSetpointCount; index++)
                            {
                                // The Select lambdas capture index, but AddRange enumerates them
                                // at once, so each query runs with the current index before the
                                // loop advances.
                                var upDiff = singlePointData.Where(t => t.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.UP).Select(item => TempToElecValueWithDigitalThermometer(item.OutputProcessValues[index], item.InputValue, result) - item.InputProcessValues[index]);
                                var downDiff = singlePointData.Where(t => t.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.DOWN).Select(item => TempToElecValueWithDigitalThermometer(item.OutputProcessValues[index], item.InputValue, result) - item.InputProcessValues[index]);
                                upDiffData.AddRange(upDiff);
                                downDiffData.AddRange(downDiff);
                            }
                        }
                    }
                    //下行数据
                    foreach (var singlePointData in setPointData.Reverse())
                    {
                        // Start of the down pass. It repeats the row building for DOWN points,
                        // walking the set values in reverse first-appearance order, so a rising up
                        // pass is followed by a falling down pass in the list.
                        int singleSetpointCount = 0;
                        foreach (var pointData in singlePointData)
                        {
                            if (pointData.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.DOWN)
                            {
                                for (int dataIndex = 0; dataIndex < pointData.InputProcessValues.Length; dataIndex++)
                                {
                                    if (!double.IsNaN(pointData.OutputDecimals) && !double.IsInfinity(pointData.OutputDecimals))
                                    {
                                        demicalOutPut = pointData.OutputDecimals;
                                    }
                                    if (!double.IsNaN(pointData.InputDecimals) && !double.IsInfinity(pointData.InputDecimals))
                                    {
                                        demicalInput = pointData.InputDecimals;
                                    }
                                    singleSetpointCount = pointData.InputProcessValues.Length;
                                    pointListItem = new ListViewItem(cyclelvGroup);
                                    pointListItem.Text = string.Empty;
                                    string trip;
                                    // In the down pass the direction test always yields Down in
                                    // NUpNDown mode.
                                    if (isRepeat)
                                    {
                                        trip = pointData.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.UP ? iResource.GetString("Up") : iResource.GetString("Down");
                                    }
                                    else
                                    {
                                        trip = iResource.GetString("SingleTrip");
                                    }
                                    pointListItem.SubItems.Add(GetValidValue(trip));
                                    pointListItem.SubItems.Add(GetValidValue(pointData.SetValue, pointData.SetValueDecimals));
                                    pointListItem.SubItems.Add(GetValidValue(pointData.InputProcessValues[dataIndex], pointData.InputProccessDecimals[dataIndex]));
                                    pointListItem.SubItems.Add(GetValidValue(pointData.OutputProcessValues[dataIndex], pointData.OutputProccessDecimals[dataIndex]));
                                    outputData.Add(pointData.OutputProcessValues[dataIndex]);
                                    setValueData.Add(pointData.SetValue);
                                    inputData.Add(pointData.InputProcessValues[dataIndex]);
                                    double lastTempData = double.NaN;
                                    // Error routing matches the up pass:
                                    // TempToElecValueWithDigitalThermometer for a digital
                                    // thermometer's analog output, and TempToElecValue on the
                                    // reading pair otherwise.
                                    if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                                        && pointListIndex == 1)
                                    {
                                        lastTempData = TempToElecValueWithDigitalThermometer(pointData.OutputProcessValues[dataIndex], pointData.InputValue, result);
                                    }
                                    else
                                    {
                                        lastTempData = TempToElecValue(pointData.OutputProcessValues[dataIndex], pointData.InputProcessValues[dataIndex], result);
                                    }
                                    double inputDetalVal = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
                                    double outputDetalVal = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
                                    double errorVal;
                                    if (inputDetalVal == outputDetalVal)
                                    {
                                        errorVal = Math.Round(lastTempData, demicalOutPut);
                                    }
                                    else
                                    {
                                        errorVal = Math.Round(lastTempData, demicalInput);
                                    }
                                    if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer
                                    && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                                    && pointListIndex == 1)
                                    {
                                        tempErrorParse.Add(errorVal);
                                    }
                                    else
                                    {
                                        inputParse.Add(errorVal);
                                    }
                                    pointListItem.SubItems.Add(GetValidValue(errorVal, demicalInput));

                                    viewData.Add(pointListItem);
                                }
                            }
                        }
                        // The diff loop runs again after the down pass, bounded by the reading
                        // count of the last DOWN point. It appends to the same upDiffData and
                        // downDiffData as the up pass.
                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && pointListIndex == 1)
                        {
                            for (int index = 0; index < singleSetpointCount; index++)
                            {
                                var upDiff = singlePointData.Where(t => t.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.UP).Select(item => TempToElecValueWithDigitalThermometer(item.OutputProcessValues[index], item.InputValue, result) - item.InputProcessValues[index]);
                                var downDiff = singlePointData.Where(t => t.ProcessDirection == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.DOWN).Select(item => TempToElecValueWithDigitalThermometer(item.OutputProcessValues[index], item.InputValue, result) - item.InputProcessValues[index]);
                                upDiffData.AddRange(upDiff);
                                downDiffData.AddRange(downDiff);
                            }
                        }
                    }

                    //移动回差数据
                    if (isRepeat)
                    {
                        // Hysteresis is computed for each set value that has both directions.
                        // Every pairing of an UP point with a DOWN point, and of their readings,
                        // yields the down output minus the up output. Each output is first
                        // corrected to the set point by adding the input offset. HighPrecision
                        // instruments add the offset unscaled.
                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.HighPrecision)
                        {
                            foreach (var singlePointData in setPointData)
                            {
                                var upDownGrp = singlePointData.GroupBy(t => t.ProcessDirection);
                                // Two direction groups means both UP and DOWN points exist for
                                // this set value. A set value seen in only one direction adds no
                                // hysteresis.
                                if (upDownGrp.Count() == 2)
                                {
                                    var hystersisDiff = upDownGrp.First(t => t.Key == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.UP).SelectMany(u => upDownGrp.First(s => s.Key == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.DOWN), (u, d) => new { u, d }).SelectMany(a => a.u.InputProcessValues, (a, uu) => new { a, uu }).SelectMany(a => a.a.d.InputProcessValues,
                                        (a, dd) => Math.Round(-(a.a.u.OutputValue + (a.a.u.SetValue - a.uu)) + (a.a.d.OutputValue + (a.a.u.SetValue - dd)), demicalOutPut));
                                    // ToList runs the cross product immediately. hystersisData
                                    // collects it across cycles and point lists.
                                    hystersisData.AddRange(hystersisDiff.ToList());
                                }
                            }
                        }
                        else
                        {
                            foreach (var singlePointData in setPointData)
                            {
                                var upDownGrp = singlePointData.GroupBy(t => t.ProcessDirection);
                                if (upDownGrp.Count() == 2)
                                {
                                    // Example with slope 2 and set value 4: an up output of 12.0
                                    // at reading 4.1 corrects to 12.0 + 2*(4 - 4.1) = 11.8. A down
                                    // output of 12.3 at reading 3.95 corrects to 12.3 + 2*(4 -
                                    // 3.95) = 12.4. The result is 12.4 - 11.8 = 0.6. Both
                                    // corrections use the up point's set value, which equals the
                                    // down point's because both come from one SetValue group.
                                    var hystersisDiff = upDownGrp.First(t => t.Key == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.UP).SelectMany(u => upDownGrp.First(s => s.Key == Selbera.Comm.Devices.PCB.Task.Types.ProcessDirection.DOWN), (u, d) => new { u, d }).SelectMany(a => a.u.InputProcessValues, (a, uu) => new { a, uu }).SelectMany(a => a.a.d.InputProcessValues,
                                        (a, dd) => Math.Round(-(a.a.u.OutputValue + slope * (a.a.u.SetValue - a.uu)) + (a.a.d.OutputValue + slope * (a.a.u.SetValue - dd)), demicalOutPut));
                                    hystersisData.AddRange(hystersisDiff.ToList());
                                }
                            }
                        }
                    }
                }
                //重复性数据
                if (cycleData.Count() > 1)
                {
                    // Repeatability needs more than one cycle. Points from all cycles are
                    // regrouped by direction and then by set value. For each group, the spread
                    // (max minus min) of the corrected output OutputValue + slope*(SetValue -
                    // InputValue) is rounded away from zero. Example: corrected values 12.01,
                    // 12.05 and 12.03 give 0.04.
                    var directionGrp = result.ResultData.ProcessResultPointLists[pointListIndex].ResultPoints.GroupBy(t => t.ProcessDirection);
                    foreach (var directionData in directionGrp)
                    {
                        var setPointsGrp = directionData.GroupBy(t => t.SetValue);
                        var diffData = setPointsGrp.Select(g => Math.Round(g.Max(gg => gg.OutputValue + slope * (gg.SetValue - gg.InputValue)) - g.Min(gg => gg.OutputValue + slope * (gg.SetValue - gg.InputValue)), demicalOutPut, MidpointRounding.AwayFromZero));
                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Comparator
                        || result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Mechanical
                        || result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.RotameterPT606
                        || result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Dial)
                        {
                            // The spread is halved for comparator, mechanical, RotameterPT606 and
                            // dial instruments, so 0.04 becomes 0.02. Select is deferred, but
                            // ToList below evaluates it before the next direction.
                            diffData = diffData.Select(t => t / 2);
                        }
                        repeatData.AddRange(diffData.ToList());
                    }
                }
                // Appends the averages of the accumulated up and down diffs. When tempParse holds
                // exactly two entries, the analog-output hysteresis cell shows the second minus
                // the first.
                if (upDiffData.Count > 0)
                {
                    tempParse.Add(upDiffData.Average());
                }
                if (downDiffData.Count > 0)
                {
                    tempParse.Add(downDiffData.Average());
                }
                // Summary group, inserted at the front of groups, with its bold header row
                // inserted at the front of viewData. With two point lists, the second list's
                // summary lands before the first's.
                ListViewGroup totallvGroup = new ListViewGroup();
                totallvGroup.Header = iResource.GetString("ValueTestResults");
                totallvGroup.Tag = "ProcessTotal";
                totallvGroup.HeaderAlignment = HorizontalAlignment.Left;
                groups.Insert(0, totallvGroup);
                pointListItem = new ListViewItem(totallvGroup);
                pointListItem.Text = "";
                pointListItem.SubItems.Add(iResource.GetString("Tolerance"));
                pointListItem.SubItems.Add(iResource.GetString("Max"));
                pointListItem.SubItems.Add(iResource.GetString("Hysteresis"));
                pointListItem.SubItems.Add(iResource.GetString("Repetitive"));
                pointListItem.Font = new Font("Lucida Sans Unicode", 9, FontStyle.Bold);
                viewData.Insert(0, pointListItem);
                //总量
                ListViewItem totalpointListItem = new ListViewItem(totallvGroup);
                // Data row of the summary: allowed error, largest error, hysteresis and
                // repeatability. Each cell shows "----" when its value cannot be computed.
                totalpointListItem.Tag = "ProcessTotalData";
                totalpointListItem.Text = "";
                // Largest error by absolute value among the finite inputParse entries, with its
                // sign kept, or NaN when none remain. Example: errors 0.3, -0.5 and 0.2 give -0.5.
                var tempValList = inputParse.Where(t => !double.IsNaN(t) && !double.IsInfinity(t)).ToList();
                double tempData;
                if (tempValList == null || tempValList.Count == 0)
                {
                    tempData = double.NaN;
                }
                else
                {
                    tempData = Math.Round(tempValList.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut);
                }
                // Index of the largest-magnitude error in the unfiltered inputParse. It looks up
                // that row's set value, input and output in the parallel lists. It is -1 when
                // inputParse is empty, which leads to "----".
                int tempErrorIndex = inputParse.Count > 0 ? inputParse.IndexOf(inputParse.OrderByDescending(t => Math.Abs(t)).First()) : -1;
                double setpoint = tempErrorIndex >= 0 ? setValueData[tempErrorIndex] : double.NaN;
                double inputPara = tempErrorIndex >= 0 ? inputData[tempErrorIndex] : double.NaN;
                double outputPara = tempErrorIndex >= 0 ? outputData[tempErrorIndex] : double.NaN;
                if (!double.IsNaN(setpoint) && !double.IsInfinity(setpoint) &&
                    !double.IsNaN(inputPara) && !double.IsInfinity(inputPara))
                {
                    // GetAllowedError receives the worst row's set value, input and output,
                    // together with the output decimals.
                    totalpointListItem.SubItems.Add(GetAllowedError(setpoint, result, inputPara, demicalOutPut, outputPara));
                }
                else
                {
                    totalpointListItem.SubItems.Add("----");
                }
                // Same unit rule as the error column of the header row.
                string totalErrorUnit = string.Empty;
                if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == Selbera.Comm.Devices.PCB.Task.Types.ErrorType.RELATIVETOSPAN
                    || (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && pointListIndex == 1))
                {
                    totalErrorUnit = "%";
                }
                else
                {
                    totalErrorUnit = DataUnit;
                }
                // Maximum-error cell: normally the inputParse maximum, but the largest-magnitude
                // tempErrorParse entry for a digital thermometer's analog output.
                if (!(result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer
                    && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                    && pointListIndex == 1))
                {
                    totalpointListItem.SubItems.Add(GetValidValue(tempData, totalErrorUnit, demicalOutPut));
                }
                else
                {
                    if (tempErrorParse.Count > 0)
                    {
                        totalpointListItem.SubItems.Add(GetValidValue(Math.Round(tempErrorParse.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), totalErrorUnit, demicalOutPut));
                    }
                    else
                    {
                        totalpointListItem.SubItems.Add("----");
                    }
                }

                // Hysteresis cell: the largest-magnitude hystersisData entry in NUpNDown mode. For
                // a digital thermometer's analog output it is tempParse[1] minus tempParse[0], so
                // an up average of 0.10 and a down average of 0.25 give 0.15.
                if (!(result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer
                    && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                    && pointListIndex == 1))
                {
                    if (isRepeat && hystersisData.Count > 0)
                    {
                        totalpointListItem.SubItems.Add(GetValidValue(Math.Round(hystersisData.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), totalErrorUnit, demicalOutPut));
                    } else
                    {
                        totalpointListItem.SubItems.Add("----");
                    }
                }
                else
                {
                    if (tempParse.Count == 2)
                    {
                        totalpointListItem.SubItems.Add(GetValidValue(Math.Round(tempParse[1] - tempParse[0], demicalOutPut), totalErrorUnit, demicalOutPut));
                    }
                    else
                    {
                        totalpointListItem.SubItems.Add("----");
                    }
                }

                // Repeatability cell: the largest-magnitude spread of this point list only,
                // because repeatData is cleared at the top of each iteration.
                if (repeatData.Count > 0)
                {
                    totalpointListItem.SubItems.Add(GetValidValue(Math.Round(repeatData.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), totalErrorUnit, demicalOutPut));
                }
                else
                {
                    totalpointListItem.SubItems.Add("----");
                }
                // Placed right after the summary header row at index 0.
                viewData.Insert(1, totalpointListItem);

                // After a digital thermometer's second point list, groups starts with [summary 1,
                // summary 0]. Removing both and reinserting them at 0 in that order gives [summary
                // 0, summary 1], so the first point list's summary shows first.
                if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer && pointListIndex == 1)
                {
                    if (((string)groups[0].Tag == "ProcessTotal") && ((string)groups[1].Tag == "ProcessTotal"))
                    {
                        ListViewGroup temp1 = groups[0];
                        ListViewGroup temp2 = groups[1];
                        groups.RemoveAt(0);
                        groups.RemoveAt(0);
                        groups.Insert(0, temp1);
                        groups.Insert(0, temp2);
                    }
                }
            }
            // Groups are added before the items that reference them. BeginUpdate and EndUpdate
            // stop the control from redrawing during the batch.
            lv.BeginUpdate();
            lv.Groups.AddRange(groups.ToArray());
            lv.Items.AddRange(viewData.ToArray());
            lv.EndUpdate();
        }
    }
}
