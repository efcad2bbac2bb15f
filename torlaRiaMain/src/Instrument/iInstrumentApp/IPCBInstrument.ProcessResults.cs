/*
 * Fills a WinForms ListView with the process test results of one DIResult. Each process point list
 * gets a column header row, detail rows grouped into cycles by repeat index and then by set value,
 * and a summary group. Rising points are listed in set-value order and falling points in reverse
 * order. AddProcessData writes each detail row and feeds running error lists, which the
 * hysteresis, repeatability and AddProcessResult steps read later. The lists have two slots: the
 * first for primary points and the second for their SecondlyResultPoint. Groups and items are
 * collected in memory and added to the list view in one batch at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class IPCBInstrument : Form
    {
        // 过程
        public void FilledProcessResultData(System.Windows.Forms.ListView lv, Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIResult result)
        {
            int demicalOutPut;
            // Both lists collect everything first, and lv is touched only at the very end.
            List<ListViewItem> itemList = new List<ListViewItem>(); // 测试结果数据
            List<ListViewGroup> groupList = new List<ListViewGroup>(); // 分组
            // A null result or missing ResultData returns before the list view is touched, so its
            // contents stay as they were.
            if (result == null || result.ResultData == null)
                return;

            // Ratio of output span to input span. For example, an output range of 4 to 20 and an
            // input range of 0 to 100 give 16 / 100 = 0.16. It goes to AddHyError and AddRepaet.
            // Equal input limits make this a double division by zero, which yields infinity or NaN
            // rather than throwing.
            double rv = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) / (result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv);

            // True only for NUpNDown mode. It gates the hysteresis step and is handed on to
            // AddProcessData and AddProcessResult.
            bool isTotalGather = (result.Task.TestInfo.ProcessTestSetting.ProcessMode == ProcessMode.NUpNDown);
            // Set when any point carries a SecondlyResultPoint and never reset. Once one list has
            // such a point, every later list also gets a second summary row.
            bool hasSecondlyResult = false;

            // Slot 0 of each accumulator holds primary point data and slot 1 holds
            // SecondlyResultPoint data. The code in this method fills only slot 0 of uupList and
            // udownList, which receive per-point electrical deviations; updownList receives their
            // averages.
            var initList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> verrorList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> erroractList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> errorsystemList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> errorsystemactList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> updownList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> uupList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> udownList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> hyList = new List<List<double>> { new List<double>(), new List<double>() };
            List<List<double>> repeatlist = new List<List<double>> { new List<double>(), new List<double>() };

            // Both values start at 2 and are passed by ref to AddProcessData, which may change
            // them. The hysteresis rounding and the summary rows use whatever value is left.
            demicalOutPut = 2;
            int errorexcelLen = 2;
            // The accumulator lists are created once, outside this loop, so values from every
            // point list build up across iterations. Each summary row therefore covers all lists
            // handled up to that point, except for repeatability, which is emptied for each list.
            for (int i = 0; i < result.ResultData.ProcessResultPointLists.Count; i++)
            {
                string inputUnit = result.DUTInstrument.InputInfo.Unit.Name;
                string outputUnit = result.DUTInstrument.OutputInfo.Unit.Name;
                // The second point list of a digital gauge with analog output enabled shows the
                // analog output unit. An instrument that is not a DIInstrumentDigitGauge keeps
                // the output unit.
                if (i == 1 && result.DUTInstrument is DIInstrumentDigitGauge && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && (result.DUTInstrument as Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentDigitGauge).AnalogOutputInfo != null)
                {
                    outputUnit = (result.DUTInstrument as Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentDigitGauge).AnalogOutputInfo.Unit.Name;
                }
                string errorunit = string.Empty;
                // && binds tighter than ||, so the percent unit applies to span-relative errors,
                // or to the second list of a digital thermometer.
                if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN || result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && i == 1)
                {
                    errorunit = "%";
                }
                else
                {
                    errorunit = DataUnit; //放置层间修改设定的信号传输值单位错误
                }


                #region 加入testdetail 表头

                // One detail header group per point list. Its single bold item labels the columns:
                // trip, set point and input in the input unit, indicator in the output unit, and
                // error in errorunit.
                var testDetailHeaderItem = new ListViewGroup();
                testDetailHeaderItem.Header = iResource.GetString("DetailedValue");
                testDetailHeaderItem.HeaderAlignment = HorizontalAlignment.Left;
                groupList.Add(testDetailHeaderItem);

                ListViewItem temp = new ListViewItem(testDetailHeaderItem);
                temp.Tag = "ProcessHeader" + i.ToString();
                temp.Text = "";
                temp.SubItems.Add(iResource.GetString("Trip"));
                temp.SubItems.Add(iResource.GetString("SetPoint") + "(" + inputUnit + ")");
                temp.SubItems.Add(iResource.GetString("Input") + "(" + inputUnit + ")");
                temp.SubItems.Add(iResource.GetString("TaskHeader_Indicator") + "(" + outputUnit + ")");
                temp.SubItems.Add(iResource.GetString("Error") + "(" + errorunit + ")");

                temp.Font = new Font("Lucida Sans Unicode", 9, FontStyle.Bold);
                itemList.Add(temp);

                #endregion
                int cycleindex = 0;
                // Grouping by RepeatIndex gives one cycle per distinct repeat index, in order of
                // first appearance. The query is deferred, so it is re-run on each enumeration,
                // including the Count() in the repeatability step.
                var resultPointsWithoutRepeatIndex = from t in result.ResultData.ProcessResultPointLists[i].ResultPoints
                                                     group t by t.RepeatIndex;

                foreach (var item in resultPointsWithoutRepeatIndex)
                {
                    // Cycles are numbered from 1 in both header and tag. The second list of a
                    // digital thermometer uses the ProcessDTCycle prefix so its cycle groups carry
                    // distinct tags.
                    cycleindex++;
                    ListViewGroup detailgroup = new ListViewGroup();
                    if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && i == 1)
                    {
                        detailgroup.Tag = "ProcessDTCycle" + cycleindex.ToString();
                    }
                    else
                    {
                        detailgroup.Tag = "ProcessCycle" + cycleindex.ToString();
                    }
                    detailgroup.Header = iResource.GetString("GICycle") + cycleindex.ToString();
                    detailgroup.HeaderAlignment = HorizontalAlignment.Left;
                    groupList.Add(detailgroup);
                    // Points within a cycle are grouped by SetValue in first-appearance order.
                    // This query is also deferred, so the reversed pass and the hysteresis loops
                    // regroup it.
                    var resultPointsWithoutProcessValuesItem = from t in item
                                                               group t by t.SetValue;

                    foreach (var setitem in resultPointsWithoutProcessValuesItem)
                    {
                        // AddProcessData advances valueCount by ref. The electrical-deviation loop below
                        // then uses valueCount as the number of process values to read.
                        int valueCount = 0;
                        foreach (Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIProcessResultPoint pitem in setitem)
                        {
                            // The forward pass keeps only UP points, so all rising rows of a cycle
                            // come before any falling row.
                            if (pitem.ProcessDirection == ProcessDirection.UP)
                            {
                                // The primary point feeds slot 0. Its secondary point is written
                                // right after it, feeds slot 1 and advances the same valueCount.
                                AddProcessData(result, itemList, isTotalGather, initList[0], verrorList[0], erroractList[0], errorsystemList[0], errorsystemactList[0], ref demicalOutPut, ref errorexcelLen, i, detailgroup, ref valueCount, pitem);
                                if (pitem.SecondlyResultPoint != null)
                                {
                                    hasSecondlyResult = true;
                                    AddProcessData(result, itemList, isTotalGather, initList[1], verrorList[1], erroractList[1], errorsystemList[1], errorsystemactList[1], ref demicalOutPut, ref errorexcelLen, i, detailgroup, ref valueCount, pitem.SecondlyResultPoint);
                                }

                            }
                        }
                        if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentDigitGauge).IsOutEnable && i == 1)
                        {
                            // Each j picks the j-th process value of every point at this set
                            // value. Every point must have at least valueCount values, or the index will
                            // throw.
                            for (int j = 0; j < valueCount; j++)
                            {
                                // Each value is the point's j-th output process value, converted
                                // by TempToElecValueWithDigitalThermometer using the point's
                                // InputValue, minus its j-th input process value. Points of both
                                // directions at this set value are taken, with UP values going to
                                // uupList[0] and DOWN values to udownList[0].
                                var elecdata = from item1 in setitem
                                               where item1.ProcessDirection == ProcessDirection.UP
                                               select TempToElecValueWithDigitalThermometer(item1.OutputProcessValues[j], item1.InputValue, result) - item1.InputProcessValues[j];
                                var elecdatadown = from item1 in setitem
                                                   where item1.ProcessDirection == ProcessDirection.DOWN
                                                   select TempToElecValueWithDigitalThermometer(item1.OutputProcessValues[j], item1.InputValue, result) - item1.InputProcessValues[j];
                                uupList[0].AddRange(elecdata);
                                udownList[0].AddRange(elecdatadown);
                            }
                        }
                    }
                    // The reversed pass keeps only DOWN points. Set values 0, 50, 100 therefore
                    // give rows 0 up, 50 up, 100 up, then 100 down, 50 down, 0 down.
                    foreach (var setitem in resultPointsWithoutProcessValuesItem.Reverse())
                    {
                        // Restarted so the loop below reads only as many process values as this
                        // set value's DOWN rows produced.
                        int valueCount = 0;
                        foreach (Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIProcessResultPoint pitem in setitem)
                        {
                            if (pitem.ProcessDirection == ProcessDirection.DOWN)
                            {
                                AddProcessData(result, itemList, isTotalGather, initList[0], verrorList[0], erroractList[0], errorsystemList[0], errorsystemactList[0], ref demicalOutPut, ref errorexcelLen, i, detailgroup, ref valueCount, pitem);
                                if (pitem.SecondlyResultPoint != null)
                                {
                                    hasSecondlyResult = true;
                                    AddProcessData(result, itemList, isTotalGather, initList[1], verrorList[1], erroractList[1], errorsystemList[1], errorsystemactList[1], ref demicalOutPut, ref errorexcelLen, i, detailgroup, ref valueCount, pitem.SecondlyResultPoint);
                                }
                            }
                        }
                        if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentDigitGauge).IsOutEnable && i == 1)
                        {
                            // This repeats the forward pass's deviation collection, so a set
                            // value's points can add values in both passes.
                            for (int j = 0; j < valueCount; j++)
                            {
                                var elecdata = from item1 in setitem
                                               where item1.ProcessDirection == ProcessDirection.UP
                                               select TempToElecValueWithDigitalThermometer(item1.OutputProcessValues[j], item1.InputValue, result) - item1.InputProcessValues[j];
                                var elecdatadown = from item1 in setitem
                                                   where item1.ProcessDirection == ProcessDirection.DOWN
                                                   select TempToElecValueWithDigitalThermometer(item1.OutputProcessValues[j], item1.InputValue, result) - item1.InputProcessValues[j];
                                uupList[0].AddRange(elecdata);
                                udownList[0].AddRange(elecdatadown);
                            }
                        }
                    }


                    //滞差
                    if (isTotalGather)
                    {

                        // High-precision instruments compute hysteresis inline. Other categories
                        // delegate to AddHyError with rv.
                        if (result.DUTInstrument.Category == InstrumentCategory.HighPrecision)
                        {
                            foreach (var setitem in resultPointsWithoutProcessValuesItem)
                            {
                                var UpDownGrp = setitem.GroupBy(t => t.ProcessDirection);
                                // Only set values that have both rising and falling points
                                // contribute. One-sided set values add nothing.
                                if (UpDownGrp.Count() == 2)
                                {
                                    // Every UP point is paired with every DOWN point, then each
                                    // input process value of the UP point with each of the DOWN
                                    // point. Two values against three gives six entries per pair.
                                    var tempItem = from u in UpDownGrp.First(t => t.Key == ProcessDirection.UP)
                                                   from d in UpDownGrp.First(s => s.Key == ProcessDirection.DOWN)
                                                   select new { u, d };
                                    var tempItem1 = from a in tempItem
                                                    from uu in a.u.InputProcessValues
                                                    from dd in a.d.InputProcessValues
                                                    select new { a, uu, dd };

                                    // This reduces to (d.OutputValue - u.OutputValue) + (uu - dd).
                                    // With set value 10, up output 10.02 at uu 9.99 and down
                                    // output 10.05 at dd 10.01: -(10.02 + 0.01) + (10.05 - 0.01) =
                                    // 0.01. Only hyList[0] is filled here.
                                    var HyErrorPoint = from a in tempItem1
                                                       let HyError = Math.Round(-(a.a.u.OutputValue + (a.a.u.SetValue - a.uu)) + (a.a.d.OutputValue + (a.a.u.SetValue - a.dd)), demicalOutPut)
                                                       select HyError;

                                    hyList[0].AddRange(HyErrorPoint.ToList());
                                }
                            }
                        }
                        else
                        {
                            foreach (var setitem in resultPointsWithoutProcessValuesItem)
                            {
                                AddHyError(rv, hyList, demicalOutPut, setitem, hasSecondlyResult);
                            }
                        }
                    }
                }

                #region 重复性误差计算以及添加

                // Unlike the other accumulators, repeatability is emptied for each point list.
                repeatlist[0].Clear();
                repeatlist[1].Clear();
                // At least two cycles are needed. With a single repeat index, both repeat lists
                // reach AddProcessResult empty.
                bool bitemCountMoreThanOne = resultPointsWithoutRepeatIndex.Count() > 1;
                if (bitemCountMoreThanOne)
                {
                    // Points of the whole list are grouped by direction across all cycles, and
                    // AddRepaet runs once for each direction present.
                    var result_upandDown = result.ResultData.ProcessResultPointLists[i].ResultPoints.GroupBy(t => t.ProcessDirection);
                    foreach (var item1 in result_upandDown)
                    {
                        AddRepaet(result, rv, repeatlist, demicalOutPut, item1, hasSecondlyResult);
                    }

                }

                #endregion

                // Averages are taken over every deviation collected so far, since uupList and
                // udownList are never cleared. Each outer pass appends up to two averages, rising
                // before falling, and an empty list appends nothing.
                for (int j = 0; j < uupList.Count; j++)
                {
                    if (uupList[j].Count > 0)
                    {
                        updownList[j].Add(uupList[j].Average());
                    }
                }
                for (int j = 0; j < udownList.Count; j++)
                {
                    if (udownList[j].Count > 0)
                    {
                        updownList[j].Add(udownList[j].Average());
                    }
                }

                #region 加入总数据表头

                // The summary group goes to index 0 of groupList and its bold header item to index
                // 0 of itemList. Each list's summary therefore lands ahead of everything built so
                // far.
                var testAllDataheaderItem = new ListViewGroup();
                testAllDataheaderItem.Header = iResource.GetString("ValueTestResults");
                testAllDataheaderItem.Tag = "ProcessTotal";
                testAllDataheaderItem.HeaderAlignment = HorizontalAlignment.Left;
                groupList.Insert(0, testAllDataheaderItem);

                ListViewItem item0 = new ListViewItem(testAllDataheaderItem);

                item0.Text = "";
                item0.SubItems.Add(iResource.GetString("Tolerance"));
                item0.SubItems.Add(iResource.GetString("Max"));
                item0.SubItems.Add(iResource.GetString("Hysteresis"));
                item0.SubItems.Add(iResource.GetString("Repetitive"));

                item0.Font = new Font("Lucida Sans Unicode", 9, FontStyle.Bold);
                itemList.Insert(0, item0);

                // The data rows are tagged ProcessTotalData and ProcessTotalData2. They are filled
                // through AddProcessResult with the slot 0 or slot 1 accumulators and 1 or 2 as
                // the last argument; this method does not add them to itemList itself.
                ListViewItem item3 = new ListViewItem(testAllDataheaderItem);
                item3.Tag = "ProcessTotalData";
                item3.Text = "";


                AddProcessResult(result, itemList, isTotalGather, initList[0], verrorList[0], erroractList[0], errorsystemList[0], errorsystemactList[0], updownList[0], hyList[0], repeatlist[0], demicalOutPut, i, item3, 1);
                if (hasSecondlyResult)
                {
                    ListViewItem item6 = new ListViewItem(testAllDataheaderItem);
                    item6.Tag = "ProcessTotalData2";
                    item6.Text = "";


                    AddProcessResult(result, itemList, isTotalGather, initList[1], verrorList[1], erroractList[1], errorsystemList[1], errorsystemactList[1], updownList[1], hyList[1], repeatlist[1], demicalOutPut, i, item6, 2);
                }
                #endregion
                // On the second list, groupList[0] is list 1's summary and groupList[1] is list
                // 0's. Removing both and inserting list 1's and then list 0's at index 0 restores
                // list order. The items in itemList are not reordered.
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && i == 1)
                {
                    if ((string)groupList[0].Tag == "ProcessTotal" && (string)groupList[1].Tag == "ProcessTotal")
                    {
                        ListViewGroup listViewGroup = groupList[0];
                        ListViewGroup listViewGroup1 = groupList[1];
                        groupList.RemoveAt(0);
                        groupList.RemoveAt(0);
                        groupList.Insert(0, listViewGroup);
                        groupList.Insert(0, listViewGroup1);
                    }
                }
            }
            // BeginUpdate holds off redrawing until EndUpdate. Groups are added before the items
            // that refer to them. Nothing here clears lv, so a repeated call adds to its existing
            // groups and items.
            lv.BeginUpdate();
            lv.Groups.AddRange(groupList.ToArray());
            lv.Items.AddRange(itemList.ToArray());
            lv.EndUpdate();

        }
    }
}
