/*
 * Fills a WinForms ListView with one result's process-test readings and a summary of its errors.
 * FilledProcessResultData walks each output channel's point list. It groups points into cycles by
 * repeat index and, within a cycle, by set value, writing rising rows in set-value order and
 * falling rows in reverse. Each row's error is collected into lists shared across the method. From
 * those lists it derives the maximum error with its tolerance, the hysteresis between up and down
 * readings, and the repeatability across cycles, and places them in a summary group ahead of the
 * detail groups. Groups and rows are gathered in lists and handed to the ListView in one batch at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Types;
using DIResult = Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIResult;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// Test Form
    /// </summary>
    public partial class UTCInstrument : Form
    {
        /// <summary>
        /// Filled process test result data.
        /// </summary>
        public void FilledProcessResultData(ListView lv, DIResult result)
        {
            int demicalOutPut;  //通过输出小数位限制输出判据精度
            double slope;       //测试仪表斜率
            List<ListViewItem> itemArray = new List<ListViewItem>();
            List<ListViewGroup> GroupTotalArray = new List<ListViewGroup>();

            // A null result or a null ResultData leaves the ListView untouched. Past this point
            // the code dereferences DUTInstrument, its input and output info, ErrorDataInfo and
            // the Task settings without further checks.
            if(result == null || result.ResultData == null)
                return;
            // Output span over input span, used to move a reading taken off the set point back
            // onto it. Example: input 0 to 100 and output 4 to 20 give 16 / 100 = 0.16. A zero
            // input span makes the slope infinite or NaN.
            slope = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) / (result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv);//测试仪表斜率
            // Only NUpNDown mode labels rows Up or Down and computes hysteresis. Any other mode
            // labels every row as a single trip.
            bool IsUpAndDown = result.Task.TestInfo.ProcessTestSetting.ProcessMode == ProcessMode.NUpNDown ? true : false;
            List<double> RealInputValue = new List<double>(); //误差表设定点
            List<double> RealOutputValue = new List<double>(); //误差表实际点 （通讯表实际点）
            List<double> TempRealInputValue = new List<double>(); //数显表正反行程平均误差
            List<double> TempRealOutputValue = new List<double>();  //误差表实测值
            List<double> HysLineErr = new List<double>();   //误差值
            List<double> HysteresisErr = new List<double>();   //正反行程回差
            List<double> PositionCheckError = new List<double>();   //重复性误差
            List<double> TempHysLineErr = new List<double>();//数显表正行程误差值
            List<double> TempHysLineErrDown = new List<double>();//数显表反行程误差值
            List<double> TempPositionCheckError = new List<double>(); //数显表误差值
            // Both precisions start at 2 and are overwritten by each point read. The last point's
            // decimals therefore carry into later rows, into the next channel and into the summary
            // row.
            demicalOutPut = 2;
            int demicalInPut = 2;
            // One pass per output channel's point list. Index 1 is treated as the second output of
            // a PGC2 digital gauge (analog output or digital thermometer), which gets its own
            // unit, tags and error lists. Another instrument keeps the output unit.
            for (int jjj = 0; jjj < result.ResultData.ProcessResultPointLists.Count; jjj++)
            {
                // Header group of the channel. Its first row holds the column captions, and the
                // per-cycle groups follow it.
                ListViewGroup groupArray = new ListViewGroup();
                #region group样式
                string InputUnit = result.DUTInstrument.InputInfo.Unit.Name;
                string OutputUnit = result.DUTInstrument.OutputInfo.Unit.Name;
                // The analog output unit is used only when the gauge's extra output is enabled and
                // AnalogOutputInfo is present. Otherwise the instrument's output unit stays.
                if (jjj == 1 && result.DUTInstrument is DIInstrumentDigitGauge && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo != null)
                {
                    OutputUnit = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Unit.Name;
                }
                string ErrorUnit = string.Empty;
                // Errors are shown in percent when the instrument reports them relative to span,
                // or for the second channel of a digital thermometer. Otherwise the shared
                // DataUnit is used, and the summary row repeats the same choice.
                if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN || (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && jjj == 1))
                {
                    ErrorUnit = "%";
                }
                else
                {
                    ErrorUnit = DataUnit;
                }
                groupArray.Header = GetLangResourcesShowStr("DetailedValue");
                groupArray.HeaderAlignment = HorizontalAlignment.Left;
                GroupTotalArray.Add(groupArray);
                ListViewItem sItem = new ListViewItem(groupArray);
                // The tag marks the caption row with its channel index, for example ProcessHeader0
                // and ProcessHeader1.
                sItem.Tag = "ProcessHeader" + jjj;
                sItem.Text = "";
                sItem.SubItems.Add(GetLangResourcesShowStr("Trip"));
                sItem.SubItems.Add(GetLangResourcesShowStr("SetPoint") + "(" + InputUnit + ")");
                sItem.SubItems.Add(GetLangResourcesShowStr("Input") + "(" + InputUnit + ")");
                sItem.SubItems.Add(GetLangResourcesShowStr("TaskHeader_Indicator") + "(" + OutputUnit + ")");
                sItem.SubItems.Add(GetLangResourcesShowStr("Error") + "(" + ErrorUnit + ")");
                sItem.Font = new Font("Lucida Sans Unicode", 9, FontStyle.Bold);
                #endregion group
                itemArray.Add(sItem);
                int indexCycle = 0;
                // GroupBy keeps order of first appearance, so cycles are numbered 1, 2, ... in
                // that order rather than by the RepeatIndex value itself.
                var ListCycleProcessBar = (from t in (result.ResultData.ProcessResultPointLists[jjj].ResultPoints) group t by t.RepeatIndex).ToList();
                foreach (var bar in ListCycleProcessBar)
                {
                    indexCycle++;
                    ListViewGroup groupCycle = new ListViewGroup();
                    // Cycle groups of the digital thermometer's second channel get a distinct tag
                    // prefix, so ProcessDTCycle1 and ProcessCycle1 can coexist.
                    if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && jjj == 1)
                    {
                        groupCycle.Tag = "ProcessDTCycle" + indexCycle;
                    }
                    else
                    {
                        groupCycle.Tag = "ProcessCycle" + indexCycle;
                    }
                   
                    groupCycle.Header = GetLangResourcesShowStr("GICycle") + indexCycle;
                    groupCycle.HeaderAlignment = HorizontalAlignment.Left;
                    GroupTotalArray.Add(groupCycle);

                    // Set values keep order of first appearance. That order drives the rising rows
                    // and its reverse drives the falling rows, so a 0, 50, 100 sequence shows as
                    // 0, 50, 100 and then 100, 50, 0.
                    var ListHCostPointBar = (from t in (bar.ToList()) group t by t.SetValue).ToList();
                    foreach (var values in ListHCostPointBar)
                    {
                        #region 表格样式
                        int tempPointCount = 0;
                        foreach (DIProcessResultPoint t in values)
                        {
                            // This pass writes only rising points. Falling points of the same set
                            // value are written in the reverse pass below.
                            if (t.ProcessDirection == ProcessDirection.UP)
                            {
                                // One row per reading in InputProcessValues. OutputProcessValues
                                // and both per-reading decimals arrays are read with the same j,
                                // so each must be at least as long.
                                for (int j = 0; j < t.InputProcessValues.Length; j++)
                                {
                                    if (!double.IsNaN(t.OutputDecimals) && !double.IsInfinity(t.OutputDecimals))
                                        demicalOutPut = t.OutputDecimals;
                                    if (!double.IsNaN(t.InputDecimals) && !double.IsInfinity(t.InputDecimals))
                                        demicalInPut = t.InputDecimals;
                                    // Kept so the digital thermometer block after this loop knows
                                    // how many readings per point to walk.
                                    tempPointCount = t.InputProcessValues.Length;
                                    //把返回的测试数据依次添加到item中
                                    ListViewItem item = new ListViewItem(groupCycle);
                                    item.Text = "";
                                    string upDown;
                                    if (IsUpAndDown)
                                    {
                                        upDown = t.ProcessDirection == ProcessDirection.UP ? GetLangResourcesShowStr("Up") : GetLangResourcesShowStr("Down");
                                    }
                                    else
                                    {
                                        upDown = GetLangResourcesShowStr("SingleTrip");
                                    }
                                    // Cells follow the caption row: trip, set point, input,
                                    // indicator, then the error added below.
                                    item.SubItems.Add(GetValidValue(upDown));
                                    item.SubItems.Add(GetValidValue(t.SetValue, t.SetValueDecimals));
                                    item.SubItems.Add(GetValidValue(t.InputProcessValues[j], t.InputProccessDecimals[j]));
                                    item.SubItems.Add(GetValidValue(t.OutputProcessValues[j], t.OutputProccessDecimals[j]));
                                    // These three lists are shared by all channel passes, like
                                    // HysLineErr. Among the error lists, only PositionCheckError
                                    // is cleared per pass.
                                    RealOutputValue.Add(t.OutputProcessValues[j]);
                                    RealInputValue.Add(t.SetValue);
                                    TempRealOutputValue.Add(t.InputProcessValues[j]);

                                    double temp = double.NaN;
                                    // Requires that an instrument of DigitalThermometer category
                                    // is a DIInstrumentDigitGauge, since IsOutEnable is read
                                    // through that cast. The second channel passes the point's
                                    // InputValue rather than the per-reading input.
                                    if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                                    {
                                        temp = TempToElecValueWithDigitalThermometer(t.OutputProcessValues[j], t.InputValue, result);
                                    }
                                    else
                                    {
                                        temp = TempToElecValue(t.OutputProcessValues[j], t.InputProcessValues[j], result);//阈值缩放输出
                                    }

                                    double UrvLrvDiff = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
                                    double UrvLrvDiff1 = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;

                                    double realOutput;
                                    // Precision follows the spans: when input and output spans
                                    // differ, the input decimals are used, otherwise the output
                                    // decimals. Example: 0 to 100 against 4 to 20 gives spans 100
                                    // and 16, so input decimals apply.
                                    if(UrvLrvDiff != UrvLrvDiff1)
                                        realOutput = Math.Round(temp, demicalInPut);
                                    else
                                        realOutput = Math.Round(temp, demicalOutPut);

                                    // On the thermometer's second channel the error goes to
                                    // TempPositionCheckError, whose largest magnitude becomes that
                                    // channel's Max column. Elsewhere it goes to HysLineErr.
                                    if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                                    {
                                        TempPositionCheckError.Add(realOutput);
                                    }
                                    else
                                    {
                                        HysLineErr.Add(realOutput);
                                    }

                                    // The error cell is formatted with the input decimals even
                                    // when the value was rounded with the output decimals.
                                    item.SubItems.Add(GetValidValue(realOutput, demicalInPut));

                                    itemArray.Add(item);
                                }
                            }
                        }

                        // For each reading index j, this block collects up and down differences
                        // between the converted output and the reading, taken from every point of
                        // this set value in both directions. Their averages later give this
                        // channel's hysteresis. AddRange enumerates each query at once, so the
                        // lambdas read j at its current value.
                        if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                        {
                            for (int j = 0; j < tempPointCount; j++)
                            {
                                var upList = values.Where(t=>t.ProcessDirection==ProcessDirection.UP).Select(item=>TempToElecValueWithDigitalThermometer(item.OutputProcessValues[j], item.InputValue, result) - item.InputProcessValues[j]);
                                var downList = values.Where(t=>t.ProcessDirection == ProcessDirection.DOWN).Select(item => TempToElecValueWithDigitalThermometer(item.OutputProcessValues[j], item.InputValue, result) - item.InputProcessValues[j]);
                                TempHysLineErr.AddRange(upList);
                                TempHysLineErrDown.AddRange(downList);
                            }
                        }
                        #endregion
                    }

                    //回程反向排序 
                    foreach (var values in ListHCostPointBar.AsEnumerable().Reverse())
                    {
                        // Mirror of the rising pass, with the same cells, lists and rounding,
                        // applied to falling points in reverse set-value order.
                        int tempPointCount = 0;
                        foreach (DIProcessResultPoint t in values)
                        {
                            if (t.ProcessDirection == ProcessDirection.DOWN)
                            {
                                for (int j = 0; j < t.InputProcessValues.Length; j++)
                                {
                                    if (!double.IsNaN(t.OutputDecimals) && !double.IsInfinity(t.OutputDecimals))
                                        demicalOutPut = t.OutputDecimals;
                                    if (!double.IsNaN(t.InputDecimals) && !double.IsInfinity(t.InputDecimals))
                                        demicalInPut = t.InputDecimals;
                                    tempPointCount = t.InputProcessValues.Length;
                                    ListViewItem item = new ListViewItem(groupCycle);
                                    item.Text = "";
                                    string UpDown;
                                    if (IsUpAndDown)
                                    {
                                        UpDown = t.ProcessDirection == ProcessDirection.UP ? GetLangResourcesShowStr("Up") : GetLangResourcesShowStr("Down");
                                    }
                                    else
                                    {
                                        UpDown = GetLangResourcesShowStr("SingleTrip");
                                    }
                                    item.SubItems.Add(GetValidValue(UpDown));
                                    item.SubItems.Add(GetValidValue(t.SetValue, t.SetValueDecimals));
                                    item.SubItems.Add(GetValidValue(t.InputProcessValues[j], t.InputProccessDecimals[j]));
                                    item.SubItems.Add(GetValidValue(t.OutputProcessValues[j], t.OutputProccessDecimals[j]));
                                    RealOutputValue.Add(t.OutputProcessValues[j]);
                                    RealInputValue.Add(t.SetValue);
                                    TempRealOutputValue.Add(t.InputProcessValues[j]);

                                    double TempDouble = double.NaN;
                                    if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                                    {
                                        TempDouble = TempToElecValueWithDigitalThermometer(t.OutputProcessValues[j], t.InputValue, result);
                                    }
                                    else
                                    {
                                        TempDouble = TempToElecValue(t.OutputProcessValues[j], t.InputProcessValues[j], result);//阈值缩放输出
                                    }

                                    double TempDouble1;
                                    double UrvLrvDiff = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
                                    double UrvLrvDiff1 = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
                                    if (UrvLrvDiff != UrvLrvDiff1)
                                        TempDouble1 = Math.Round(TempDouble, demicalInPut);
                                    else
                                        TempDouble1 = Math.Round(TempDouble, demicalOutPut);

                                    if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                                    {
                                        TempPositionCheckError.Add(TempDouble1);
                                    }
                                    else
                                    {
                                        HysLineErr.Add(TempDouble1);
                                    }
                                    item.SubItems.Add(GetValidValue(TempDouble1, demicalInPut));
                                    itemArray.Add(item);
                                }
                            }
                        }
                        if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                        {
                            for (int j = 0; j < tempPointCount; j++)
                            {
                                var upList = values.Where(t => t.ProcessDirection == ProcessDirection.UP).Select(item => TempToElecValueWithDigitalThermometer(item.OutputProcessValues[j], item.InputValue, result) - item.InputProcessValues[j]);
                                var downList = values.Where(t => t.ProcessDirection == ProcessDirection.DOWN).Select(item => TempToElecValueWithDigitalThermometer(item.OutputProcessValues[j], item.InputValue, result) - item.InputProcessValues[j]);
                                TempHysLineErr.AddRange(upList);
                                TempHysLineErrDown.AddRange(downList);
                            }
                        }
                    }

                    // Computed per set value of the current cycle and accumulated across cycles
                    // and channels into HysteresisErr.
                    if (IsUpAndDown)
                    {
                        #region 计算正反行程总偏差
                        // High-precision instruments add the input offset to the output as it is.
                        // Other categories scale it by slope first.
                        if (result.DUTInstrument.Category == InstrumentCategory.HighPrecision)
                        {
                            foreach (var values in ListHCostPointBar)//测量点循环顺序循环
                            {
                                var UpDownGrp = from t in values group t by t.ProcessDirection;
                                // Only set values read in both directions count. A set value read
                                // only going up adds nothing.
                                if (UpDownGrp.Count() == 2)
                                {
                                    // Every up point is paired with every down point, and every up
                                    // reading with every down reading, giving down corrected
                                    // output minus up corrected output. Example: set 50, up output
                                    // 50.02 at reading 50.01 gives 50.01; down output 50.05 at
                                    // reading 49.99 gives 50.06; the entry is 0.05.
                                    var temp = (from u in (UpDownGrp.First(t => t.Key == ProcessDirection.UP))
                                                from d in (UpDownGrp.First(t => t.Key == ProcessDirection.DOWN))
                                                select new
                                                {
                                                    u,
                                                    d
                                                }).SelectMany(a => a.u.InputProcessValues, (a, uu) => new { a, uu }).SelectMany(a => a.a.d.InputProcessValues, (a, dd) =>
                                                      Math.Round(-(a.a.u.OutputValue + (a.a.u.SetValue - a.uu)) + (a.a.d.OutputValue + (a.a.u.SetValue - dd)), demicalOutPut));
                                    HysteresisErr.AddRange(temp.ToList());
                                }
                            }
                        }
                        else
                        {
                            foreach (var values in ListHCostPointBar)//测量点循环顺序循环
                            {
                                var UpDownGrp = from t in values group t by t.ProcessDirection;
                                if (UpDownGrp.Count() == 2)
                                {
                                    // Same pairing with the offset scaled by slope. Example: slope
                                    // 0.16 and set 50. Up output 12.00 at reading 50.1 gives
                                    // 11.984, and down output 12.02 at reading 49.9 gives 12.036.
                                    // The entry is 0.052, rounded to 0.05 with two decimals.
                                    var temp = (from u in (UpDownGrp.First(t => t.Key == ProcessDirection.UP))
                                                from d in (UpDownGrp.First(t => t.Key == ProcessDirection.DOWN))
                                                select new
                                                {
                                                    u,
                                                    d
                                                }).SelectMany(a => a.u.InputProcessValues, (a, uu) => new { a, uu }).SelectMany(a => a.a.d.InputProcessValues, (a, dd) =>
                                                      Math.Round(-(a.a.u.OutputValue + slope * (a.a.u.SetValue - a.uu)) + (a.a.d.OutputValue + slope * (a.a.u.SetValue - dd)), demicalOutPut));
                                    HysteresisErr.AddRange(temp.ToList());
                                }
                            }
                        }
                        #endregion
                    }
                }

                // Cleared per channel, so the Repetitive column reflects this channel alone.
                PositionCheckError.Clear();
                // Repeatability needs at least two cycles. With one cycle the Repetitive column
                // shows ----.
                bool IsRepeatCycle = ListCycleProcessBar.Count() > 1;
                if (IsRepeatCycle)
                {
                    // Groups the whole channel across cycles, first by direction and then by set
                    // value, so each inner group holds the same point as read in every cycle.
                    var ListDownUpProcessBar = (from t in (result.ResultData.ProcessResultPointLists[jjj].ResultPoints) group t by t.ProcessDirection);
                    foreach (var DownUpProcessBar in ListDownUpProcessBar)
                    {
                        var ListProcessData = (from t in (DownUpProcessBar.ToList()) group t by t.SetValue);//获取同点数据
                        // Spread of the corrected output, max minus min of OutputValue + slope *
                        // (SetValue - InputValue), rounded away from zero. Example: slope 0.16 and
                        // three cycles at set 50 with corrected outputs 12.00, 12.03 and 12.01
                        // give a spread of 0.03.
                        var ErrorGrp = ListProcessData.Select(g => Math.Round(g.Max(gg => gg.OutputValue + slope*(gg.SetValue - gg.InputValue)) - g.Min(gg => gg.OutputValue + slope * (gg.SetValue - gg.InputValue)), demicalOutPut, MidpointRounding.AwayFromZero));
                        // For these four categories the spread is halved, so 0.03 above becomes
                        // 0.015 before display rounding.
                        if (result.DUTInstrument.Category == InstrumentCategory.Comparator || result.DUTInstrument.Category == InstrumentCategory.Mechanical || result.DUTInstrument.Category == InstrumentCategory.RotameterPT606 || result.DUTInstrument.Category == InstrumentCategory.Dial)
                        {
                            ErrorGrp = ErrorGrp.Select(t => t / 2);
                        }
                        PositionCheckError.AddRange(ErrorGrp.ToList());
                    }
                }


                // The up average goes in first and the down average second. The Hysteresis column
                // below needs both, that is, exactly two entries.
                if (TempHysLineErr.Count > 0)
                {
                    TempRealInputValue.Add(TempHysLineErr.Average());
                }
                if (TempHysLineErrDown.Count > 0)
                {
                    TempRealInputValue.Add(TempHysLineErrDown.Average());
                }
                ///总值计算
                ListViewGroup groupTotal = new ListViewGroup();
                groupTotal.Header = GetLangResourcesShowStr("ValueTestResults");
                groupTotal.Tag = "ProcessTotal";
                groupTotal.HeaderAlignment = HorizontalAlignment.Left;
                // Inserted at the front so the summary shows before the detail groups. With two
                // channels, the second channel's summary lands ahead of the first's until the swap
                // at the end of the pass.
                GroupTotalArray.Insert(0, groupTotal);
                ListViewItem Gitem = new ListViewItem(groupTotal);
                Gitem.Text = "";
                Gitem.SubItems.Add(GetLangResourcesShowStr("Tolerance"));
                Gitem.SubItems.Add(GetLangResourcesShowStr("Max"));
                Gitem.SubItems.Add(GetLangResourcesShowStr("Hysteresis"));
                Gitem.SubItems.Add(GetLangResourcesShowStr("Repetitive"));
                Gitem.Font = new Font("Lucida Sans Unicode", 9, FontStyle.Bold);
                // The caption row goes to position 0 and the value row to position 1, ahead of all
                // detail rows gathered so far.
                itemArray.Insert(0, Gitem);

                ListViewItem Geitem = new ListViewItem(groupTotal);
                Geitem.Tag = "ProcessTotalData";
                Geitem.Text = "";
                // The largest-magnitude finite error keeps its sign. Example: -0.03, 0.02 and NaN
                // give -0.03. With no finite entry, the Max column gets NaN.
                var validErrorValues = HysLineErr.Where(t => !double.IsNaN(t) && !double.IsInfinity(t)).ToList();
                double maxError;
                if (validErrorValues == null || validErrorValues.Count == 0)
                {
                    maxError = double.NaN;
                }
                else
                {
                    maxError = Math.Round(validErrorValues.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut);
                }
                // This index is taken over HysLineErr, NaN and infinite entries included, not over
                // validErrorValues. It picks the row whose set value, input and output go to the
                // tolerance column. HysLineErr is filled in step with RealInputValue,
                // TempRealOutputValue and RealOutputValue only on the non-PGC2-second-channel
                // path. An empty HysLineErr gives no row, and the tolerance column shows "----".
                int index = HysLineErr.Count > 0 ? HysLineErr.IndexOf(HysLineErr.OrderByDescending(t => Math.Abs(t)).First()) : -1;
                double maxErrorSetvalue = index >= 0 ? RealInputValue[index] : double.NaN;
                double maxErrorInputValue = index >= 0 ? TempRealOutputValue[index] : double.NaN;  //变送器输出
                double maxErrorOutValue = index >= 0 ? RealOutputValue[index] : double.NaN;
                if (!double.IsNaN(maxErrorSetvalue) && !double.IsInfinity(maxErrorSetvalue) && !double.IsNaN(maxErrorInputValue) && !double.IsInfinity(maxErrorInputValue))
                {
                    // GetAllowedError derives the tolerance from the set value, input and output
                    // of the largest-error row. A NaN or infinite set value or input shows ----.
                    Geitem.SubItems.Add(GetAllowedError(maxErrorSetvalue, result, maxErrorInputValue, demicalOutPut, maxErrorOutValue));

                }
                else
                {
                    Geitem.SubItems.Add("----");
                }
                string ErrorUnit1 = string.Empty;
                if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN || (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && jjj == 1))
                {
                    ErrorUnit1 = "%";
                }
                else
                {
                    ErrorUnit1 = DataUnit;
                }
                // On the thermometer's second channel, Max comes from TempPositionCheckError, the
                // list that channel's rows fill.
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                {
                    if (TempPositionCheckError.Count > 0)
                    {
                        Geitem.SubItems.Add(GetValidValue(Math.Round(TempPositionCheckError.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), ErrorUnit1, demicalOutPut));
                    }
                    else
                    {
                        Geitem.SubItems.Add("----");
                    }

                }
                else
                {
                    Geitem.SubItems.Add(GetValidValue(maxError, ErrorUnit1, demicalOutPut));
                }

                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && jjj == 1)
                {
                    // Hysteresis here is down average minus up average. Example: an up average of
                    // 0.02 and a down average of 0.05 give 0.03.
                    if (TempRealInputValue.Count == 2)
                    {
                        Geitem.SubItems.Add(GetValidValue(Math.Round(TempRealInputValue[1] - TempRealInputValue[0], demicalOutPut), ErrorUnit1, demicalOutPut));
                    }
                    else
                    {
                        Geitem.SubItems.Add("----");
                    }
                }
                else
                {
                    // Shows the largest-magnitude hysteresis entry with its sign. Outside NUpNDown
                    // mode, or with no set value read both ways, it shows ----.
                    if (IsUpAndDown && HysteresisErr.Count > 0)
                    {
                        Geitem.SubItems.Add(GetValidValue(Math.Round(HysteresisErr.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), ErrorUnit1, demicalOutPut));
                    }
                    else
                    {
                        Geitem.SubItems.Add("----");
                    }
                }

                if (PositionCheckError.Count > 0)
                {
                    Geitem.SubItems.Add(GetValidValue(Math.Round(PositionCheckError.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), ErrorUnit1, demicalOutPut));
                }
                else
                {
                    Geitem.SubItems.Add("----");
                }
                
                itemArray.Insert(1, Geitem);
                // Restores channel order of the two summary groups. After channel 1 inserts its
                // summary at 0, index 0 holds channel 1's and index 1 holds channel 0's. Removing
                // both, then inserting channel 1's and then channel 0's at 0, leaves channel 0
                // first. If index 1 is any other group, nothing moves.
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && jjj == 1)
                {
                    if (GroupTotalArray[0].Tag as string == "ProcessTotal" && GroupTotalArray[1].Tag as string == "ProcessTotal")
                    {
                        var tempGroup0 = GroupTotalArray[0];
                        var tempGroup1 = GroupTotalArray[1];
                        GroupTotalArray.RemoveAt(0);
                        GroupTotalArray.RemoveAt(0);

                        GroupTotalArray.Insert(0, tempGroup0);
                        GroupTotalArray.Insert(0, tempGroup1);
                    }
                }

            }
            // Groups are added before items so each item's group is already part of the ListView.
            // BeginUpdate and EndUpdate hold off repainting while both batches go in.
            lv.BeginUpdate();
            lv.Groups.AddRange(GroupTotalArray.ToArray());
            lv.Items.AddRange(itemArray.ToArray());
            lv.EndUpdate();
        }
    }
}
