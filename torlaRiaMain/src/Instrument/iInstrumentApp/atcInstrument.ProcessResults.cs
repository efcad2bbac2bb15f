/*
 * Builds a ListView table of a process test's results for one DIResult, one block per measurement
 * channel in ResultData.ProcessResultPointLists. For each channel it writes a header row, then
 * detail rows for each repeat cycle: up-direction points in set-value order, then down-direction
 * points in reverse order. While writing rows it fills parallel lists of set points, inputs,
 * outputs and errors. From those lists it computes a totals row with tolerance, maximum error,
 * hysteresis and group repeatability. The totals row is inserted at the top of the item list.
 * Groups and items are added to the control in one batch at the end.
 */
namespace torlaRia.Main.Instrument.iInstrumentApp {
    using torlaRia.Main;
    using torlaRia.Main.Common;
    using torlaRia.Main.iSoftware;
    using torlaRia.Main.iSoftware.Common;
    using torlaRia.Main.iSoftware.Report;
    using torlaRia.Model.Instrument.Baud;
    using torlaRia.Model.Instrument.Baud.Behavior;
    using torlaRia.Model.Instrument.Baud.Modpoll;
    using torlaRia.Model.Instrument.Converters;
    using torlaRia.Model.Instrument.Drivers.ModBusRTU;
    using torlaRia.Model.Interfaces;
    using Microsoft.Win32;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO.Ports;
    using System.Linq;
    using System.Management;
    using System.Timers;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Xml.Serialization;
    using Selbera.Comm;
    using Selbera.Comm.Common;
    using Selbera.Comm.Common.InstrDeviceHelper;
    using Selbera.Comm.Contracts;
    using Selbera.Comm.Contracts.DI;
    using Selbera.Comm.Contracts.DI.PowerMeter;
    using Selbera.Comm.Controls;
    using Selbera.Comm.Devices;
    using Selbera.Comm.Devices.APC2;
    using Selbera.Comm.Devices.APC2.GasPore.Task.Serialization.SetDatumPressures;
    using Selbera.Comm.Devices.ATC;
    using Selbera.Comm.Devices.ATCU;
    using Selbera.Comm.Devices.ATCU.Task.Serialization;
    using Selbera.Comm.Devices.ATCU.Task.Serialization.DeviceInstruments;
    using Selbera.Comm.Devices.ATCU.Task.Serialization.ResultItems;
    using Selbera.Comm.Devices.ATCU.Task.Serialization.TestParameters;
    using Selbera.Comm.Devices.CDP;
    using Selbera.Comm.Devices.CDP.Task.Serialization.SetDatumPressures;
    using Selbera.Comm.Devices.DPC2;
    using Selbera.Comm.Devices.DPC2.Const;
    using Selbera.Comm.Devices.DPGmini2;
    using Selbera.Comm.Devices.DPGmini2.Document.Serialization;
    using Selbera.Comm.Devices.DPSEX;
    using Selbera.Comm.Devices.PCB;
    using Selbera.Comm.Devices.PCB.Document.Serialization;
    using Selbera.Comm.Devices.PCB.Document.Serialization.DeviceResults;
    using Selbera.Comm.Devices.PGC2;
    using Selbera.Comm.Devices.LANTAFEN;
    using Selbera.Domain;
    using Selbera.Log;
    using ATC.Documenting.Serialization.DIPreparation;
    using ATC.Documenting.Serialization.DIResults;
    using ATC.Documenting.Serialization.DITasks;
    using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
    using Selbera.Comm.Devices.PCB.Task.Types;
    using Selbera.Comm.Devices.ATC.Task.Serialization.DIResults;
    using DIProcessResultPoint = Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIProcessResultPoint;
    using System.Windows.Interop;
    using Selbera.Comm.Devices.ATC.Task.Serialization.DICalculationCriterion;

    /// <summary>
    /// 自动温度控制器通信类
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form"/>
    public partial class atcInstrument : Form {

        #region 报告

        /// <summary>
        /// 填充试验数据列表
        /// </summary>
        /// <param name="lv">填充数据的 ListView 对象</param>
        /// <param name="result">包含试验数据的 DIResult 对象</param>
        public void FilledProcessResultData(ListView lv, DIResult result) {
            // With no result or no result data, nothing is added and the ListView keeps whatever
            // it already shows.
            if (result == null || result.ResultData == null) {
                return;
            }
            int demicalOutPut = 2;
            // Output span divided by input span converts an input deviation into output units. For
            // example, a 0–100 input with a 4–20 output gives 16 / 100 = 0.16 output units per
            // input unit. The hysteresis and repeatability formulas below use this factor.
            double slope = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) / (result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv);
            List<ListViewItem> itemList = new List<ListViewItem>();
            List<ListViewGroup> gourpList = new List<ListViewGroup>();
            // Only NUpNDown counts as bidirectional. Otherwise every detail row is labelled as a
            // single trip, and the hysteresis column of the totals row stays "----", except on the
            // digital-thermometer second channel, which takes its hysteresis from averaged errors.
            bool isBidirectional = result.Task.TestInfo.ProcessTestSetting.ProcessMode == ProcessMode.NUpNDown;
            List<double> resultSetPointCollection = new List<double>();
            List<double> resultInputPointCollection = new List<double>();

            // This list is only filled on the digital-thermometer second channel. It gets the
            // average up error and then the average down error, so index 0 is up and index 1 is
            // down when both exist.
            List<double> avgAllowedErrors = new List<double>();//最后的平均值1~2

            List<double> hysteresErrors = new List<double>();
            List<double> hysteresInputErrors = new List<double>();
            List<double> hysteresStdAllowedErrors = new List<double>();

            List<double> repetitionErrors = new List<double>();
            List<double> repetitionInputErrors = new List<double>();
            List<double> repetitionStdAllowedErrors = new List<double>();//组重复性
            List<double> RepetitiontempErrors = new List<double>();
            demicalOutPut = 2;
            int demicalInput = 2;
            // The accumulating lists and the two decimal counts are declared outside this loop.
            // Each channel's totals can therefore see values gathered on earlier channels, and
            // decimals last set by a point carry into the next channel.
            for (int processIndex = 0; processIndex < result.ResultData.ProcessResultPointLists.Count; processIndex++) {
                // Group repeatability is the only figure recomputed from scratch for each channel,
                // so it is emptied here before this channel's cycles are read.
                repetitionStdAllowedErrors.Clear();
                string inputUnitName = result.DUTInstrument.InputInfo.Unit.Name;
                string outputUnitName = result.DUTInstrument.OutputInfo.Unit.Name;
                if (processIndex == 1) {
                    // The second channel of a DIInstrumentDigitGauge shows the analog output unit;
                    // any other instrument type keeps the output unit.
                    if (result.DUTInstrument is DIInstrumentDigitGauge && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && ((DIInstrumentDigitGauge)result.DUTInstrument).AnalogOutputInfo != null) {
                        outputUnitName = ((DIInstrumentDigitGauge)result.DUTInstrument).AnalogOutputInfo.Unit.Name;
                    }
                }

                //试验中的“（mA或%）单位”改為“（%）单位”。


                string errorUnitName = string.Empty;
                // && binds tighter than ||. The unit is "%" whenever the error type is relative to
                // span, or when a digital thermometer is on its second channel; in every other
                // case the form's DataUnit is used.
                if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN || result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && processIndex == 1) {
                    errorUnitName = "%";
                } else {
                    errorUnitName = this.DataUnit;
                }
                // Each channel gets its own header group. Its single bold row labels the columns
                // that the detail rows fill: trip direction, set point, input, indicator and
                // error.
                ListViewGroup group = new ListViewGroup();
                group.Header = GetLangResourcesShowStr("DetailedValue");
                group.HeaderAlignment = HorizontalAlignment.Left;
                gourpList.Add(group);
                ListViewItem item = new ListViewItem(group);
                // The tag carries the channel index, so each header row can be found again for its
                // own channel.
                item.Tag = "ProcessHeader" + processIndex.ToString();
                item.Text = "";
                item.SubItems.Add(this.GetLangResourcesShowStr("Trip"));
                item.SubItems.Add(this.GetLangResourcesShowStr("SetPoint") + "(" + inputUnitName + ")");
                item.SubItems.Add(this.GetLangResourcesShowStr("Input") + "(" + inputUnitName + ")");
                item.SubItems.Add(this.GetLangResourcesShowStr("TaskHeader_Indicator") + "(" + outputUnitName + ")");
                item.SubItems.Add(this.GetLangResourcesShowStr("Error") + "(" + errorUnitName + ")");
                item.Font = new System.Drawing.Font("Lucida Sans Unicode", 9f, System.Drawing.FontStyle.Bold);
                itemList.Add(item);


                //inputUnitName//设定单位//value3
                //outputUnitName//显示单位//value4
                #region 试验数据
                int RepetitionResultPointcnt = 0;
                // GroupBy keeps the order in which each RepeatIndex first appears. Cycles are
                // therefore numbered 1, 2, … in data order, not by the RepeatIndex value itself.
                var RepetitionResultPointLists = result.ResultData.ProcessResultPointLists[processIndex].ResultPoints.GroupBy(t => t.RepeatIndex);//多组重复性
                foreach (var processResultPoints in RepetitionResultPointLists) {
                    RepetitionResultPointcnt++;
                    ListViewGroup repetitiongroup = new ListViewGroup();
                    // On the digital-thermometer second channel, cycle groups get a different tag
                    // prefix, which keeps them apart from the first channel's cycle groups of the
                    // same number.
                    if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && processIndex == 1) {
                        repetitiongroup.Tag = "ProcessDTCycle" + RepetitionResultPointcnt.ToString();
                    } else {
                        repetitiongroup.Tag = "ProcessCycle" + RepetitionResultPointcnt.ToString();
                    }
                    repetitiongroup.Header = GetLangResourcesShowStr("GICycle") + RepetitionResultPointcnt.ToString();
                    repetitiongroup.HeaderAlignment = HorizontalAlignment.Left;
                    gourpList.Add(repetitiongroup);//组
                    // Points of the cycle are grouped by set value in first-appearance order. The
                    // up pass walks this order and the down pass walks it reversed.
                    var groups = processResultPoints.GroupBy(t => t.SetValue);

                    foreach (IGrouping<double, DIProcessResultPoint> g in groups) {
                        int counterVal = 0;
                        foreach (DIProcessResultPoint rp in g) {
                            // This pass lists only up-direction points. Down-direction points of
                            // the same set value are listed later by the reversed pass.
                            if (rp.ProcessDirection != ProcessDirection.UP) {
                                continue;
                            }
                            for (int i = 0; i < rp.InputProcessValues.Length; i++) {
                                // Each point may override the decimal places used for rounding.
                                // The last point read sets them for every later rounding,
                                // including the totals row.
                                if (!Double.IsNaN(rp.OutputDecimals) && !Double.IsInfinity(rp.OutputDecimals)) {
                                    demicalOutPut = rp.OutputDecimals;
                                }
                                if (!Double.IsNaN(rp.InputDecimals) && !Double.IsInfinity(rp.InputDecimals)) {
                                    demicalInput = rp.InputDecimals;
                                }
                                counterVal = rp.InputProcessValues.Length;
                                ListViewItem datalv = new ListViewItem(repetitiongroup);
                                datalv.Text = "";
                                string directionConverter = string.Empty;
                                if (isBidirectional) {
                                    directionConverter = rp.ProcessDirection == ProcessDirection.UP ? GetLangResourcesShowStr("Up") : GetLangResourcesShowStr("Down");
                                } else {
                                    directionConverter = GetLangResourcesShowStr("SingleTrip");
                                }
                                datalv.SubItems.Add(GetValidValue(directionConverter));
                                datalv.SubItems.Add(GetValidValue(rp.SetValue, rp.SetValueDecimals));
                                datalv.SubItems.Add(GetValidValue(rp.InputProcessValues[i], rp.InputProccessDecimals[i]));
                                datalv.SubItems.Add(GetValidValue(rp.OutputProcessValues[i], rp.OutputProccessDecimals[i]));
                                // These three lists grow by one entry per detail row. A row's set
                                // point, input and indicator value sit at the same position in
                                // each list, and the totals row looks them up by that position.
                                resultInputPointCollection.Add(rp.OutputProcessValues[i]);
                                resultSetPointCollection.Add(rp.SetValue);//基本表里通道1或2用
                                repetitionInputErrors.Add(rp.InputProcessValues[i]);//组表里的输入的集合
                                double isTDOutTemp = double.NaN;//实际输出
                                // The cast only runs after the category test succeeds, because &&
                                // short-circuits. On this path the point's single InputValue is
                                // used instead of the reading's own input value.
                                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                                    isTDOutTemp = TempToElecValueWithDigitalThermometer(rp.OutputProcessValues[i], rp.InputValue, result);
                                } else {
                                    isTDOutTemp = TempToElecValue(rp.OutputProcessValues[i], rp.InputProcessValues[i], result);
                                }



                                double inputspan = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
                                double outputspan = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
                                double boolresult;
                                // When input and output spans differ, the error is rounded to the
                                // input decimals, otherwise to the output decimals. For example,
                                // 0–100 input with 4–20 output rounds with the input decimals.
                                // Either way the error column is then displayed with the input
                                // decimals.
                                if (inputspan != outputspan) {
                                    boolresult = Math.Round(isTDOutTemp, demicalInput);
                                } else {
                                    boolresult = Math.Round(isTDOutTemp, demicalOutPut);
                                }
                                // The digital-thermometer second channel keeps its errors apart.
                                // The first channel's maximum is taken from the other list.
                                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                                    //通道2
                                    hysteresErrors.Add(boolresult);
                                } else {
                                    //通道1
                                    hysteresInputErrors.Add(boolresult);
                                }

                                datalv.SubItems.Add(GetValidValue(boolresult, demicalInput));
                                itemList.Add(datalv);

                            }
                        }

                        // For the digital-thermometer second channel, per-reading errors are
                        // gathered for the averaged hysteresis. Each error is the converted
                        // indicator value minus the reading's input, collected separately for up
                        // and down points of this set value.
                        if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                            for (int i = 0; i < counterVal; i++) {
                                // The query captures i, but AddRange below enumerates it at once,
                                // so each query uses the current reading index. counterVal is the
                                // reading count of the last up point in this set-value group.
                                var valuesDefaultDirection = from point in g
                                                             where point.ProcessDirection == ProcessDirection.UP
                                                             select TempToElecValueWithDigitalThermometer(point.OutputProcessValues[i], point.InputValue, result) - point.InputProcessValues[i];
                                var valuesOtherDirection = from point in g
                                                           where point.ProcessDirection == ProcessDirection.DOWN
                                                           select TempToElecValueWithDigitalThermometer(point.OutputProcessValues[i], point.InputValue, result) - point.InputProcessValues[i];
                                repetitionErrors.AddRange(valuesDefaultDirection);
                                RepetitiontempErrors.AddRange(valuesOtherDirection);
                            }
                        }
                    }
                    // Reversing the set-value groups lists the down trip from the last set point
                    // reached back toward the first. For example, set points 0, 50, 100 show up
                    // rows in the order 0, 50, 100 and down rows in the order 100, 50, 0.
                    foreach (IGrouping<double, DIProcessResultPoint> g in groups.Reverse()) {
                        int counterVal = 0;
                        foreach (DIProcessResultPoint rp in g) {
                            if (rp.ProcessDirection != ProcessDirection.DOWN) {
                                continue;
                            }
                            // Apart from the direction filter and the group order, this pass
                            // builds rows and fills the lists exactly as the up pass does. This
                            // keeps the parallel lists aligned row for row across both passes.
                            for (int i = 0; i < rp.InputProcessValues.Length; i++) {
                                if (!Double.IsNaN(rp.OutputDecimals) && !Double.IsInfinity(rp.OutputDecimals)) {
                                    demicalOutPut = rp.OutputDecimals;
                                }
                                if (!Double.IsNaN(rp.InputDecimals) && !Double.IsInfinity(rp.InputDecimals)) {
                                    demicalInput = rp.InputDecimals;
                                }
                                // Here counterVal comes from down points, so the averaged-error
                                // queries below run once for each reading of the last down point.
                                counterVal = rp.InputProcessValues.Length;
                                ListViewItem datalv = new ListViewItem(repetitiongroup);
                                datalv.Text = "";
                                string directionConverter = string.Empty;
                                if (isBidirectional) {
                                    directionConverter = rp.ProcessDirection == ProcessDirection.UP ? GetLangResourcesShowStr("Up") : GetLangResourcesShowStr("Down");
                                } else {
                                    directionConverter = GetLangResourcesShowStr("SingleTrip");
                                }
                                datalv.SubItems.Add(GetValidValue(directionConverter));
                                datalv.SubItems.Add(GetValidValue(rp.SetValue, rp.SetValueDecimals));
                                datalv.SubItems.Add(GetValidValue(rp.InputProcessValues[i], rp.InputProccessDecimals[i]));
                                datalv.SubItems.Add(GetValidValue(rp.OutputProcessValues[i], rp.OutputProccessDecimals[i]));



                                // Down rows are appended after the cycle's up rows, so positions
                                // in these lists follow the display order of the detail rows.
                                resultInputPointCollection.Add(rp.OutputProcessValues[i]);
                                resultSetPointCollection.Add(rp.SetValue);
                                repetitionInputErrors.Add(rp.InputProcessValues[i]);

                                double isTDOutTemp = double.NaN;//实际输出
                                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                                    isTDOutTemp = TempToElecValueWithDigitalThermometer(rp.OutputProcessValues[i], rp.InputValue, result);
                                } else {
                                    isTDOutTemp = TempToElecValue(rp.OutputProcessValues[i], rp.InputProcessValues[i], result);
                                }



                                double inputspan = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
                                double outputspan = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
                                double boolresult;
                                // Rounding follows the same input-versus-output span rule as the
                                // up pass.
                                if (inputspan != outputspan) {
                                    boolresult = Math.Round(isTDOutTemp, demicalInput);
                                } else {
                                    boolresult = Math.Round(isTDOutTemp, demicalOutPut);
                                }
                                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                                    //通道2
                                    hysteresErrors.Add(boolresult);
                                } else {
                                    //通道1
                                    hysteresInputErrors.Add(boolresult);
                                }
                                datalv.SubItems.Add(GetValidValue(boolresult, demicalInput));
                                itemList.Add(datalv);

                            }
                        }
                        // The queries collect both directions here too, with the reading count
                        // taken from this down pass. Down-direction points are never limited by
                        // the up pass's count in this branch.
                        if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                            for (int i = 0; i < counterVal; i++) {
                                var valuesDefaultDirection = from point in g
                                                             where point.ProcessDirection == ProcessDirection.UP
                                                             select TempToElecValueWithDigitalThermometer(point.OutputProcessValues[i], point.InputValue, result) - point.InputProcessValues[i];
                                var valuesOtherDirection = from point in g
                                                           where point.ProcessDirection == ProcessDirection.DOWN
                                                           select TempToElecValueWithDigitalThermometer(point.OutputProcessValues[i], point.InputValue, result) - point.InputProcessValues[i];
                                repetitionErrors.AddRange(valuesDefaultDirection);
                                RepetitiontempErrors.AddRange(valuesOtherDirection);
                            }
                        }
                    }
                    #region 如果是双向，添加回程误差到结果列表

                    // Hysteresis compares up and down readings at the same set value. It only
                    // counts set values that have points in both directions, because a group with
                    // a single direction yields no pair.
                    if (isBidirectional) {
                        // High-precision instruments add the raw input deviation to the output.
                        // Every other category first scales the deviation by the span slope.
                        if (result.DUTInstrument.Category == InstrumentCategory.HighPrecision) {
                            foreach (var g in groups) {
                                var UpDownGrp = from t in g
                                                group t by t.ProcessDirection;
                                if (UpDownGrp.Count() == 2) {
                                    // The query pairs every up reading with every down reading, so
                                    // 2 up and 2 down readings give 4 values. Each value is the
                                    // down point's corrected output minus the up point's corrected
                                    // output. For example, with slope 0.16, set 50, up output 12.0
                                    // at input 49.9 and down output 12.05 at input 50.1, the
                                    // corrected outputs are 12.016 and 12.034, giving a hysteresis
                                    // of 0.018. The up point's set value serves both sides because
                                    // both points share it through the grouping.
                                    var values = from u in UpDownGrp.First(t => t.Key == ProcessDirection.UP)
                                                 from d in UpDownGrp.First(t => t.Key == ProcessDirection.DOWN)
                                                 from uu in u.InputProcessValues
                                                 from dd in d.InputProcessValues
                                                 select Math.Round(-(u.OutputValue + (u.SetValue - uu)) + (d.OutputValue + (u.SetValue - dd)), demicalOutPut);
                                    hysteresStdAllowedErrors.AddRange(values.ToList());
                                }
                            }
                        } else {
                            // This is the same pairing as above with the slope applied. The result
                            // accumulates across cycles and channels, and the totals row reports
                            // the entry with the largest magnitude.
                            foreach (var g in groups) {
                                var UpDownGrp = from t in g
                                                group t by t.ProcessDirection;
                                if (UpDownGrp.Count() == 2) {
                                    var values = from u in UpDownGrp.First(t => t.Key == ProcessDirection.UP)
                                                 from d in UpDownGrp.First(t => t.Key == ProcessDirection.DOWN)
                                                 from uu in u.InputProcessValues
                                                 from dd in d.InputProcessValues
                                                 select Math.Round(-(u.OutputValue + slope * (u.SetValue - uu)) + (d.OutputValue + slope * (u.SetValue - dd)), demicalOutPut);
                                    hysteresStdAllowedErrors.AddRange(values.ToList());
                                }
                            }
                        }
                        //将所有回差加入结果基本表
                    }
                    #endregion
                }
                //组重复性
                if (result.ResultData.ProcessResultPointLists[processIndex].ResultPoints.GroupBy(t => t.RepeatIndex).Count() > 1) {
                    // Group repeatability needs at least two repeat cycles on this channel. It
                    // works over all of the channel's points, first grouped by direction, then by
                    // set value across the cycles.
                    var RepetitionGrp = from t in result.ResultData.ProcessResultPointLists[processIndex].ResultPoints
                                        group t by t.ProcessDirection;
                    foreach (var currentRepetitionGrp in RepetitionGrp) {
                        var pairedRows = from t in currentRepetitionGrp
                                         group t by t.SetValue into g
                                         select g;

                        // For each direction and set value, the spread is the largest minus the
                        // smallest slope-corrected output (OutputValue plus slope times set minus
                        // input) across the cycles. For example, corrected outputs of 12.016 and
                        // 12.030 give a spread of 0.014.
                        var hysteresisErrors = from g in pairedRows
                                               select (from gg in g select gg.OutputValue + slope * (gg.SetValue - gg.InputValue)).Max() - (from gg in g select gg.OutputValue + slope * (gg.SetValue - gg.InputValue)).Min();

                        // AwayFromZero rounding is applied only here. The other Math.Round calls
                        // in this method use the default rounding mode.
                        hysteresisErrors = from t in hysteresisErrors
                                           select Math.Round(t, demicalOutPut, MidpointRounding.AwayFromZero);

                        // For these four categories the spread is halved, so the example spread of
                        // 0.014 becomes 0.007.
                        if (result.DUTInstrument.Category == InstrumentCategory.Comparator || result.DUTInstrument.Category == InstrumentCategory.Mechanical ||
                            result.DUTInstrument.Category == InstrumentCategory.RotameterPT606 || result.DUTInstrument.Category == InstrumentCategory.Dial) {
                            hysteresisErrors = from t in hysteresisErrors
                                               select t / 2;
                        }
                        // Spreads from both directions go into the same list. The totals row
                        // reports the one with the largest magnitude.
                        repetitionStdAllowedErrors.AddRange(hysteresisErrors.ToList());
                    }
                }
                #endregion
                // These lists are declared outside the channel loop. Only the repeatability list
                // is emptied for each channel; the others keep earlier channels' entries.
                if (repetitionErrors.Count > 0) {
                    // Only the digital-thermometer second channel fills these lists. The averages
                    // are therefore appended only from that channel on, up average first and down
                    // average second.
                    avgAllowedErrors.Add(repetitionErrors.Average());
                }
                if (RepetitiontempErrors.Count > 0) {
                    avgAllowedErrors.Add(RepetitiontempErrors.Average());
                }
                #region 结果计算
                // A new totals group is built for each channel and placed at the front of the
                // group list. A later channel's totals therefore land ahead of an earlier
                // channel's until the reordering below.
                ListViewGroup resultgroup = new ListViewGroup();
                resultgroup.Header = GetLangResourcesShowStr("ValueTestResults"); //result
                resultgroup.Tag = "ProcessTotal";
                resultgroup.HeaderAlignment = HorizontalAlignment.Left;
                // Insertion at index 0 and index 1 keeps the bold column row directly above the
                // figures row in the item list.
                gourpList.Insert(0, resultgroup);
                ListViewItem resultitem = new ListViewItem(resultgroup);
                resultitem.Text = "";
                resultitem.SubItems.Add(GetLangResourcesShowStr("Tolerance"));
                resultitem.SubItems.Add(GetLangResourcesShowStr("Max"));
                resultitem.SubItems.Add(GetLangResourcesShowStr("Hysteresis"));
                resultitem.SubItems.Add(GetLangResourcesShowStr("Repetitive"));
                resultitem.Font = new System.Drawing.Font("Lucida Sans Unicode", 9f, System.Drawing.FontStyle.Bold);
                itemList.Insert(0, resultitem);

                ListViewItem totalResultitem = new ListViewItem(resultgroup);
                totalResultitem.Tag = "ProcessTotalData";
                totalResultitem.Text = "";
                // Only finite errors are considered for the maximum. If none are finite, or the
                // list is empty, the maximum is NaN.
                var finiteErrors = hysteresInputErrors.Where(t => !Double.IsNaN(t) && !Double.IsInfinity(t)).ToList();
                double max;
                if (finiteErrors == null || finiteErrors.Count == 0) {
                    max = double.NaN;
                } else {
                    // Ordering by absolute value but returning the original value keeps the sign.
                    // For example, errors 0.02, -0.05 and 0.03 give -0.05.
                    max = Math.Round(finiteErrors.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut);
                }

                // The row holding the largest-magnitude error is located in the unfiltered list.
                // Its position then picks the set point, input and indicator value recorded at the
                // same position in the parallel lists, and -1 stands for no rows.
                int maxCounter = hysteresInputErrors.Count == 0 ? -1 : hysteresInputErrors.IndexOf(hysteresInputErrors.OrderByDescending(t => Math.Abs(t)).First());
                double resultsetpt = maxCounter < 0 ? double.NaN : resultSetPointCollection[maxCounter];
                double resultInput = maxCounter < 0 ? double.NaN : repetitionInputErrors[maxCounter];
                double resultInputOutValue = maxCounter < 0 ? double.NaN : resultInputPointCollection[maxCounter];
                // The tolerance is only computed when that row has a finite set point and input.
                // Otherwise the cell shows "----".
                if (!double.IsNaN(resultsetpt) && !double.IsInfinity(resultsetpt) && !double.IsNaN(resultInput) && !double.IsInfinity(resultInput)) {
                    totalResultitem.SubItems.Add(GetAllowedError(resultsetpt, result, resultInput, demicalOutPut, resultInputOutValue));//精度等级
                } else {
                    totalResultitem.SubItems.Add("----");
                }

                string unit = string.Empty;
                // Same unit rule as the header's error column: relative-to-span errors and the
                // digital-thermometer second channel use "%".
                if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN || result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && processIndex == 1) {
                    unit = "%";
                } else {
                    unit = this.DataUnit;
                }
                // The digital-thermometer second channel reports the largest-magnitude error from
                // its own list. Every other case reports the maximum computed above.
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                    if (hysteresErrors.Count > 0) {
                        totalResultitem.SubItems.Add(GetValidValue(Math.Round(hysteresErrors.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), unit, demicalOutPut));
                    } else {
                        totalResultitem.SubItems.Add("----");
                    }
                } else {
                    totalResultitem.SubItems.Add(GetValidValue(max, unit, demicalOutPut));
                }

                // For the digital-thermometer second channel, hysteresis is the down average minus
                // the up average. Anything other than exactly two averages shows "----".
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && processIndex == 1) {
                    if (avgAllowedErrors.Count == 2) {
                        totalResultitem.SubItems.Add(GetValidValue(Math.Round(avgAllowedErrors[1] - avgAllowedErrors[0], demicalOutPut), unit, demicalOutPut));
                    } else {
                        totalResultitem.SubItems.Add("----");
                    }
                } else {
                    // Other channels report the largest-magnitude paired hysteresis. A
                    // non-bidirectional test, or one with no set value measured in both
                    // directions, shows "----".
                    if (isBidirectional && hysteresStdAllowedErrors.Count > 0) {
                        totalResultitem.SubItems.Add(GetValidValue(Math.Round(hysteresStdAllowedErrors.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), unit, demicalOutPut));
                    } else {
                        totalResultitem.SubItems.Add("----");
                    }
                }
                // Repeatability shows "----" when this channel had fewer than two cycles, because
                // the list was emptied at the start of the channel.
                if (repetitionStdAllowedErrors.Count > 0) {
                    totalResultitem.SubItems.Add(GetValidValue(Math.Round(repetitionStdAllowedErrors.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), unit, demicalOutPut));//组重复性

                } else {
                    totalResultitem.SubItems.Add("----");
                }

                // Index 1 places the figures row just after the column row inserted at index 0.
                itemList.Insert(1, totalResultitem);
                // On the digital-thermometer second channel, the two newest totals groups sit at
                // indices 0 and 1, in that order: second channel first, then first channel.
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && processIndex == 1) {
                    if (gourpList[0].Tag.ToString() == "ProcessTotal" && gourpList[1].Tag.ToString() == "ProcessTotal") {
                        //交叉排序
                        ListViewGroup temp1 = gourpList[0];
                        // Removing both and inserting the first-channel group last at index 0
                        // swaps them. The first channel's totals then show above the second
                        // channel's.
                        ListViewGroup temp2 = gourpList[1];
                        gourpList.RemoveAt(0);
                        gourpList.RemoveAt(0);
                        gourpList.Insert(0, temp1);
                        gourpList.Insert(0, temp2);
                    }
                }
                #endregion
            }
            // BeginUpdate and EndUpdate wrap the whole batch so the control redraws once. Groups
            // are added before the items that refer to them, and anything already in the ListView
            // is kept.
            lv.BeginUpdate();
            lv.Groups.AddRange(gourpList.ToArray());
            lv.Items.AddRange(itemList.ToArray());
            lv.EndUpdate();
        }

        #endregion
    }
}
