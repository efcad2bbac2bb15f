/*
 * Fills the as-left section of the instrument view for one task. A switch on the task's
 * BPTaskingType writes caption/value text into the numbered lblNameN/lblDataN label pairs and adds
 * the columns of lstTaskDataAsLeft. When the task status is AsLeft or Experiment, the branch then
 * walks the stored as-left readings cycle by cycle and adds grouped list rows: one per calibration
 * point, or one per cycle for a pressure switch. It also collects per-row errors whose summary
 * values go into the lower result labels. Linearity-style branches derive an indicator error from
 * standard and indicator readings, corrected for temperature, unit conversion or transfer function
 * depending on the type; the switch branch derives set-point, repeatability and deadband figures.
 * ClearGaugeInfo is called before any label, column or row is written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Common.Data;
using Selbera.Comm.Data;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.GI;
using torlaRia.Main.Resource;
using Selbera.Domain;
using Selbera.Comm.Common;
using TabStripControl;
using Selbera.Log;
using torlaRia.Main.Instrument;
using Aspose.Cells;

namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument
    {
                /// <summary>
                /// Renders task t's as-left settings and results. Labels the chosen branch does not
                /// assign keep whatever state ClearGaugeInfo left them in. A task type outside the
                /// six handled cases gets only that call, because the switch has no default.
                /// </summary>
                private void LoadTaskAsLeft(BPTask t)
        {
            // Runs before the switch because every branch adds columns, groups and rows with Add,
            // or appends to label text, rather than replacing existing content. Only the
            // StatusSwitch branch also clears the list itself.
            ClearGaugeInfo();
            // Read once and used by every linearity-style branch. In two-way mode the down-stroke
            // readings enter the error math and are shown. In one-way mode the down-stroke cells
            // show "-----" and the indicator error comes from the up stroke alone.
            bool IsTwoWayAsLeft = t.AsLeftProcessMode == TaskProcessMode.TwoWay;

            // Each case sets its own captions and columns and then fills rows. The branches share
            // the same row-building pattern but differ in the error formula and in which cycle
            // count they loop over.
            switch (t.BPTaskingType)
            {
                // Plain linearity. The per-stroke error is indicator minus standard. In two-way
                // mode the two strokes are averaged, and a hysteresis figure is collected as well.
                case BPTaskType.Linearity:
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");

                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    // Lists every configured set point followed by OutputingUnit in parentheses
                    // and a trailing space, for example "0(kPa) 50(kPa) ". The label is emptied
                    // first so the loop can append.
                    foreach (double d in t.CalibrationPointValue)
                    {
                        lblData3.Text += string.Format(d.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    // Only the first tolerance entry is shown, without a unit. RangeErrorValue
                    // must therefore hold at least one value or the index throws.
                    lblData4.Text = "±" + t.RangeErrorValue[0];
                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;
                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = IsTwoWayAsLeft ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsLeftHumidity);
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsLeftTemperature);
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsLeftTime.ToShortDateString();
                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    // Placeholder that stays visible unless the status block below overwrites it
                    // with a computed maximum.
                    lblData13.Text = "-----";
                    lblName14.Text = iResource.GetString("bpMaxHysteresisError");
                    // Also a placeholder. It is replaced only when at least one hysteresis value
                    // was collected, which happens in two-way mode.
                    lblData14.Text = "-----";

                    // The order of these seven columns must match the string array built for each
                    // row: row number, set point, standard up/down, indicator up/down, error. All
                    // unit headers use InputingUnit.
                    lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Refresh();

                    // Only as-left or experiment data has readings to tabulate. For any other
                    // status the method ends with captions, column headers and "-----"
                    // placeholders only.
                    if ((t.Status == DataEnumeration.TestDataType.AsLeft) || (t.Status == DataEnumeration.TestDataType.Experiment))
                    {
                        List<double> AsLeftMaxIndicatorError = new List<double>();
                        List<double> AsLeftMaxHysteresisError = new List<double>();
                        // ResolutionBit is the number of decimals used both for rounding the error
                        // math and for formatting the set point, indicator and error cells.
                        // Standard values are always formatted with 3 decimals.
                        int resolutionBit = t.ResolutionBit;
                        // Iterates AsLeftCycles, while the cycles caption above shows t.Cycles.
                        // The row count follows the as-left figure.
                        for (int cycle = 0; cycle < t.AsLeftCycles; cycle++)
                        {
                            // The group key is "Cycle" plus the one-based cycle number, with a
                            // localized header. The identical key string is used below to look the
                            // group up when each row is created.
                            lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", cycle + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), cycle + 1));
                            // The returned list is indexed by point. It, and
                            // CalibrationPointValue, must hold at least CalibrationPointNum
                            // entries or the point loop indexes out of range.
                            List<ProcessCalibrationData> resultCollection = t.GetAsLeftCalibrationData(t.CalibrationPointNum, cycle);
                            for (int point = 0; point < t.CalibrationPointNum; point++)
                            {
                                string[] item = null;
                                double setPoint = t.CalibrationPointValue[point];
                                double standardUp = resultCollection[point].StandardValueUp;
                                double standardDown = resultCollection[point].StandardValueDown;
                                double indicatorUp = resultCollection[point].ReadingValueUp;
                                double indicatorDown = resultCollection[point].ReadingValueDown;
                                // Each stroke's difference is rounded before it is combined.
                                // Example with resolutionBit 2: standardUp 10.00 and indicatorUp
                                // 10.02 give tmpUp 0.02.
                                double tmpUp = Math.Round(indicatorUp - standardUp, resolutionBit);
                                double tmpDown;
                                double ind;
                                if (IsTwoWayAsLeft)
                                {
                                    tmpDown = Math.Round(indicatorDown - standardDown, resolutionBit);
                                    // Two-way error is the rounded mean of both strokes. With
                                    // standardDown 10.01 and indicatorDown 10.05, tmpDown is 0.04,
                                    // so ind = Round((0.02 + 0.04) / 2, 2) = 0.03.
                                    ind = Math.Round((tmpUp + tmpDown) / 2, resolutionBit);
                                }
                                else
                                {
                                    ind = tmpUp;
                                }

                                // Collected for every point of every cycle, so the summary below
                                // covers all rows in the table.
                                AsLeftMaxIndicatorError.Add(ind);
                                if (IsTwoWayAsLeft)
                                {
                                    // Equals |(indicatorDown - standardDown) - (indicatorUp -
                                    // standardUp)| with each term rounded first. For the numbers
                                    // above: |10.05 + 10.00 - 10.02 - 10.01| = 0.02. It is only
                                    // collected in two-way mode.
                                    AsLeftMaxHysteresisError.Add(Math.Abs(Math.Round(indicatorDown, resolutionBit) + Math.Round(standardUp, resolutionBit) - Math.Round(indicatorUp, resolutionBit) - Math.Round(standardDown, resolutionBit)));
                                }

                                // Row cells follow the column order: two-digit point number
                                // ("01"), set point, the two standard values at 3 decimals, the
                                // indicator values and the error at resolutionBit decimals.
                                // One-way mode puts "-----" in the down-stroke cells.
                                item = new string[] { string.Format("{0:00}", point + 1), 
                                    setPoint.ToString(string.Format("F{0}", resolutionBit)), 
                                    standardUp.ToString(string.Format("F{0}",3)), 
                                    IsTwoWayAsLeft ? standardDown.ToString(string.Format("F{0}", 3)) : "-----",
                                    indicatorUp.ToString(string.Format("F{0}", resolutionBit)),
                                    IsTwoWayAsLeft ? indicatorDown.ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                    ind.ToString(string.Format("F{0}", resolutionBit)) };
                                // Looks the group up by the key string added for this cycle, so
                                // each row lands under its cycle heading.
                                var viewItem = new ListViewItem(item, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", cycle + 1)]);
                                lstTaskDataAsLeft.Items.Add(viewItem);
                            }
                        }
                        // Sorted with the class's CompareTo comparison, and the last element is
                        // shown as the maximum indicator error. The list must be non-empty: with
                        // zero cycles or points, Count - 1 is -1 and the index throws.
                        AsLeftMaxIndicatorError.Sort(CompareTo);
                        lblData13.Text = AsLeftMaxIndicatorError[AsLeftMaxIndicatorError.Count - 1].ToString(string.Format("F{0}", resolutionBit));
                        // Descending sort through the negated comparison puts the largest
                        // hysteresis first.
                        AsLeftMaxHysteresisError.Sort((x, y) => -x.CompareTo(y));
                        // The guard keeps the "-----" placeholder in one-way mode, where no
                        // hysteresis values were added.
                        if (AsLeftMaxHysteresisError.Count > 0)
                            lblData14.Text = AsLeftMaxHysteresisError[0].ToString(string.Format("F{0}", resolutionBit));
                    }
                    break;
                // Temperature-compensated linearity. The error subtracts a temperature term (the
                // no-tapped reading times TempCoefficient), and in two-way mode the stroke with
                // the larger magnitude wins instead of averaging.
                case BPTaskType.Linearity_Temp:
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");

                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    foreach (double d in t.CalibrationPointValue)
                    {
                        lblData3.Text += string.Format(d.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    lblData4.Text = "";
                    // Unlike plain linearity, every tolerance entry is listed, each as
                    // "±value(unit) ".
                    foreach (float r in t.RangeErrorValue)
                    {
                        lblData4.Text += "±" + string.Format(r.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;
                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = IsTwoWayAsLeft ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName8.Text = iResource.GetString("bpTempCoef");
                    // Shows the coefficient followed by InputingUnit/TempUnit, for example
                    // "0.01kPa/℃".
                    lblData8.Text = string.Format("{0}{1}/{2}", t.TempCoefficient, t.InputingUnit, t.TempUnit);
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsLeftHumidity);
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsLeftTemperature);
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsLeftTime.ToShortDateString();
                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";

                    // Nine columns here, two more than plain linearity. The extra pair holds the
                    // no-tapped readings and must stay in step with the nine-cell row array.
                    lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    // Literal header text, not a resource lookup, for the up-stroke and
                    // down-stroke columns that show ReadingValueNoTappedUp/Down in TempUnit.
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", "温度 (上行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", "温度 (下行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Refresh();

                    if ((t.Status == DataEnumeration.TestDataType.AsLeft) || (t.Status == DataEnumeration.TestDataType.Experiment))
                    {
                        List<double> maxIndError = new List<double>();
                        int resolutionBit = t.ResolutionBit;
                        // This branch loops over t.Cycles, not AsLeftCycles.
                        for (int cycle = 0; cycle < t.Cycles; cycle++)
                        {
                            lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", cycle + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), cycle + 1));
                            List<ProcessCalibrationData> resultCollection = t.GetAsLeftCalibrationData(t.CalibrationPointNum, cycle);
                            for (int point = 0; point < t.CalibrationPointNum; point++)
                            {
                                string[] item = null;
                                double setPoint = t.CalibrationPointValue[point];
                                double standardUp = resultCollection[point].StandardValueUp;
                                double standardDown = resultCollection[point].StandardValueDown;
                                double indicatorUp = resultCollection[point].ReadingValueUp;
                                double indicatorDown = resultCollection[point].ReadingValueDown;
                                // These readings fill the two temperature columns and are
                                // multiplied by TempCoefficient in the compensated error.
                                double TindicatorUp = resultCollection[point].ReadingValueNoTappedUp;
                                double TindicatorDown = resultCollection[point].ReadingValueNoTappedDown;
                                // Up-stroke error = Round(-TindicatorUp * coef - (indicatorUp -
                                // standardUp), rb). Example with coef 0.01, TindicatorUp 2,
                                // indicatorUp 10.05 and standardUp 10.02: -0.02 - 0.03 = -0.05.
                                double tmp1 = Math.Round(-TindicatorUp * t.TempCoefficient - (indicatorUp - standardUp), resolutionBit);
                                double tmp2;
                                double ind;
                                if (IsTwoWayAsLeft)
                                {
                                    tmp2 = Math.Round(-TindicatorDown * t.TempCoefficient - (indicatorDown - standardDown), resolutionBit);
                                    // Keeps whichever stroke has the larger absolute error, with
                                    // its sign. Ties go to the up stroke. For tmp1 -0.05 and tmp2
                                    // -0.02, ind is -0.05.
                                    ind = Math.Abs(tmp1) >= Math.Abs(tmp2) ? tmp1 : tmp2;
                                }
                                else
                                {
                                    ind = tmp1;
                                }
                                maxIndError.Add(ind);

                                // The nine cells match the nine columns. The down-stroke standard,
                                // indicator and no-tapped cells show "-----" in one-way mode.
                                item = new string[] { string.Format("{0:00}", point + 1), 
                                     setPoint.ToString(string.Format("F{0}", resolutionBit)), 
                                     standardUp.ToString(string.Format("F{0}", 3)), 
                                     IsTwoWayAsLeft ? standardDown.ToString(string.Format("F{0}", 3)) : "-----",
                                     indicatorUp.ToString(string.Format("F{0}", resolutionBit)),
                                     IsTwoWayAsLeft ? indicatorDown.ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                     TindicatorUp.ToString(string.Format("F{0}", resolutionBit)),
                                     IsTwoWayAsLeft ? TindicatorDown.ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                     ind.ToString(string.Format("F{0}", resolutionBit))};
                                var viewItem = new ListViewItem(item, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", cycle + 1)]);
                                lstTaskDataAsLeft.Items.Add(viewItem);
                            }
                        }
                        // Same summary as plain linearity: the last element after the CompareTo
                        // sort goes to lblData13, and at least one row is required. No hysteresis
                        // is computed, so lblName14/lblData14 are not set in this branch.
                        maxIndError.Sort(CompareTo);
                        lblData13.Text = maxIndError[maxIndError.Count - 1].ToString(string.Format("F{0}", resolutionBit));
                    }
                    break;
                // Same captions, columns and error math as Linearity_Temp. Only the set-point
                // caption text is built differently.
                case BPTaskType.Linearity_Temp_P:
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");

                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    foreach (double d in t.CalibrationPointValue)
                    {
                        // Each set point is written as value followed by "(unit )" with no
                        // separator before the next entry, so values run together in the label.
                        lblData3.Text += string.Format(d.ToString() + "({0} )", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    lblData4.Text = "";
                    foreach (float r in t.RangeErrorValue)
                    {
                        lblData4.Text += "±" + string.Format(r.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;
                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = IsTwoWayAsLeft ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName8.Text = iResource.GetString("bpTempCoef");
                    lblData8.Text = string.Format("{0}{1}/{2}", t.TempCoefficient, t.InputingUnit, t.TempUnit);
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsLeftHumidity);
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsLeftTemperature);
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsLeftTime.ToShortDateString();
                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";

                    lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", "温度 (上行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", "温度 (下行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Refresh();

                    if ((t.Status == DataEnumeration.TestDataType.AsLeft) || (t.Status == DataEnumeration.TestDataType.Experiment))
                    {
                        List<double> maxIndError = new List<double>();
                        int resolutionBit = t.ResolutionBit;
                        // Loops over t.Cycles, as in Linearity_Temp.
                        for (int cycle = 0; cycle < t.Cycles; cycle++)
                        {
                            lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", cycle + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), cycle + 1));
                            List<ProcessCalibrationData> resultCollection = t.GetAsLeftCalibrationData(t.CalibrationPointNum, cycle);
                            for (int point = 0; point < t.CalibrationPointNum; point++)
                            {
                                string[] item = null;
                                double setPoint = t.CalibrationPointValue[point];
                                double standardUp = resultCollection[point].StandardValueUp;
                                double standardDown = resultCollection[point].StandardValueDown;
                                double indicatorUp = resultCollection[point].ReadingValueUp;
                                double indicatorDown = resultCollection[point].ReadingValueDown;
                                double TindicatorUp = resultCollection[point].ReadingValueNoTappedUp;
                                double TindicatorDown = resultCollection[point].ReadingValueNoTappedDown;
                                // Same compensation as Linearity_Temp: the negated no-tapped
                                // reading times TempCoefficient, minus the
                                // indicator-minus-standard difference, rounded to resolutionBit.
                                double tmp1 = Math.Round(-TindicatorUp * t.TempCoefficient - (indicatorUp - standardUp), resolutionBit);
                                double tmp2;
                                double ind;
                                if (IsTwoWayAsLeft)
                                {
                                    tmp2 = Math.Round(-TindicatorDown * t.TempCoefficient - (indicatorDown - standardDown), resolutionBit);
                                    // Larger-magnitude stroke wins. Ties keep the up-stroke value.
                                    ind = Math.Abs(tmp1) >= Math.Abs(tmp2) ? tmp1 : tmp2;
                                }
                                else
                                {
                                    ind = tmp1;
                                }
                                maxIndError.Add(ind);

                                item = new string[] { string.Format("{0:00}", point + 1), 
                                     setPoint.ToString(string.Format("F{0}", resolutionBit)), 
                                     standardUp.ToString(string.Format("F{0}", 3)), 
                                     IsTwoWayAsLeft ? standardDown.ToString(string.Format("F{0}", 3)) : "-----",
                                     indicatorUp.ToString(string.Format("F{0}", resolutionBit)),
                                     IsTwoWayAsLeft ? indicatorDown.ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                     TindicatorUp.ToString(string.Format("F{0}", resolutionBit)),
                                     IsTwoWayAsLeft ? TindicatorDown.ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                     ind.ToString(string.Format("F{0}", resolutionBit))};
                                var viewItem = new ListViewItem(item, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", cycle + 1)]);
                                lstTaskDataAsLeft.Items.Add(viewItem);
                            }
                        }
                        // The last element after sorting is shown as the maximum. This needs at
                        // least one collected value.
                        maxIndError.Sort(CompareTo);
                        lblData13.Text = maxIndError[maxIndError.Count - 1].ToString(string.Format("F{0}", resolutionBit));
                    }
                    break;
                // Linearity with unit conversion. Set points and standard readings are treated as
                // kPa and passed through PressureUnitConversionToHpa and then GetHightDataValue
                // for OutputingUnit. The error is standard minus indicator, and the
                // larger-magnitude stroke wins. The pressure type and hysteresis labels are not
                // set here.
                case BPTaskType.Linearity_Mercury:
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    foreach (double d in t.CalibrationPointValue)
                    {
                        // The caption shows each set point rounded to ResolutionBit, with the
                        // literal unit "kPa" rather than OutputingUnit. The entries are
                        // concatenated with no space between them.
                        lblData3.Text += string.Format(Math.Round(d, t.ResolutionBit).ToString() + "({0})", "kPa");
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    lblData4.Text = "";
                    foreach (float r in t.RangeErrorValue)
                    {
                        lblData4.Text += "±" + string.Format(r.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;
                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = IsTwoWayAsLeft ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsLeftHumidity);
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsLeftTemperature);
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsLeftTime.ToShortDateString();
                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";

                    lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Refresh();

                    if ((t.Status == DataEnumeration.TestDataType.AsLeft) || (t.Status == DataEnumeration.TestDataType.Experiment))
                    {
                        List<double> AsLeftMaxIndicatorError = new List<double>();
                        int resolutionBit = t.ResolutionBit;
                        // Loops over AsLeftCycles, like plain linearity.
                        for (int cycle = 0; cycle < t.AsLeftCycles; cycle++)
                        {
                            lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", cycle + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), cycle + 1));
                            List<ProcessCalibrationData> resultCollection = t.GetAsLeftCalibrationData(t.CalibrationPointNum, cycle);
                            for (int point = 0; point < t.CalibrationPointNum; point++)
                            {
                                string[] item = null;
                                // The set point in the row is not the raw configured value. It is
                                // converted from kPa by the two class helpers, so the set-point
                                // cell shows the converted figure.
                                double setPoint = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", t.CalibrationPointValue[point]));
                                double standardUp = resultCollection[point].StandardValueUp;
                                double standardDown = resultCollection[point].StandardValueDown;
                                double indicatorUp = resultCollection[point].ReadingValueUp;
                                double indicatorDown = resultCollection[point].ReadingValueDown;
                                // Both standard readings go through the same two-step conversion
                                // as the set point. The indicator readings are used as stored, so
                                // the differences below compare converted standards with
                                // unconverted indicators.
                                standardUp = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", standardUp));
                                standardDown = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", standardDown));
                                // The sign is the reverse of plain linearity: standard minus
                                // indicator. Example with resolutionBit 1: converted standardUp
                                // 101.3 and indicatorUp 101.1 give 0.2.
                                double tmpUp = Math.Round(standardUp - indicatorUp, resolutionBit);
                                double tmpDown;
                                double ind;
                                if (IsTwoWayAsLeft)
                                {
                                    tmpDown = Math.Round(standardDown - indicatorDown, resolutionBit);
                                    // In two-way mode the stroke with the larger absolute error is
                                    // kept. Equal magnitudes keep the up stroke.
                                    ind = Math.Abs(tmpUp) >= Math.Abs(tmpDown) ? tmpUp : tmpDown;
                                }
                                else
                                {
                                    ind = tmpUp;
                                }
                                AsLeftMaxIndicatorError.Add(ind);
                                // Unlike the other linearity branches, the standard cells are
                                // formatted with resolutionBit decimals rather than 3.
                                item = new string[] { string.Format("{0:00}", point + 1), 
                                    setPoint.ToString(string.Format("F{0}", resolutionBit)), 
                                    standardUp.ToString(string.Format("F{0}", resolutionBit)), 
                                    IsTwoWayAsLeft ? standardDown.ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                    indicatorUp.ToString(string.Format("F{0}", resolutionBit)),
                                    IsTwoWayAsLeft ? indicatorDown.ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                    ind.ToString(string.Format("F{0}", resolutionBit))};
                                var viewItem = new ListViewItem(item, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", cycle + 1)]);
                                lstTaskDataAsLeft.Items.Add(viewItem);
                            }
                        }
                        // The last element after the CompareTo sort goes to the
                        // maximum-indicator-error label. Zero rows would make the index -1 and
                        // throw.
                        AsLeftMaxIndicatorError.Sort(CompareTo);
                        lblData13.Text = AsLeftMaxIndicatorError[AsLeftMaxIndicatorError.Count - 1].ToString(string.Format("F{0}", resolutionBit));
                    }
                    break;
                // Transmitter linearity. The set point and standards are signal values in
                // OutputingUnit, while the indicator readings are in InputingUnit. Each indicator
                // reading is corrected by how far its standard strayed from the set point, mapped
                // through the linear or square-root transfer function, and then compared with
                // cdHZ, the ideal input value for the set point.
                case BPTaskType.LinearityV2:
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");

                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";

                    foreach (double d in t.CalibrationPointValue)
                    {
                        lblData3.Text += string.Format(d.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpMeasure");
                    // The measure caption shows the task's Signal text.
                    lblData4.Text = t.Signal;
                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpAccuracy");
                    lblData6.Text = t.CheckedVeracityItem;
                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = IsTwoWayAsLeft ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName8.Text = iResource.GetString("bpTransferFcn");
                    // Only an exact match with the literal string used for the linear transfer
                    // function shows the linear caption. Any other value is shown as square root,
                    // and the same test chooses the calculation branch below. XmittransferFuncion
                    // must not be null, since Equals is called on it.
                    lblData8.Text = t.XmittransferFuncion.Equals("线性") ? iResource.GetString("TransferFunction_Linear") : iResource.GetString("TransferFunction_SqRoot");
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsLeftHumidity);
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsLeftTemperature);
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsLeftTime.ToShortDateString();
                    lblName12.Text = iResource.GetString("bpTolerance");
                    // Tolerance equals the input span times CheckedVeracityValue, rounded to 4
                    // decimals and shown in InputingUnit. With input 0 to 100 and 0.005 it reads
                    // "±0.5(unit)".
                    lblData12.Text = string.Format("±" + Math.Round((t.InputingHigh - t.InputingLow) * t.CheckedVeracityValue, 4) + "({0})", t.InputingUnit);
                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";
                    lblName14.Text = iResource.GetString("bpMaxHysteresisError");
                    lblData14.Text = "-----";

                    lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    // Set point and standard columns carry OutputingUnit, while the indicator and
                    // error columns carry InputingUnit, matching where each value lives in the
                    // transfer function.
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.OutputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.OutputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.OutputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);

                    if ((t.Status == DataEnumeration.TestDataType.AsLeft) || (t.Status == DataEnumeration.TestDataType.Experiment))
                    {
                        List<double> AsLeftMaxError = new List<double>();
                        List<double> AsLeftMaxHysteresisError = new List<double>();
                        // Fixed at 4 decimals for this branch. t.ResolutionBit is not used here.
                        int resolutionBit = 4;
                        for (int cycle = 0; cycle < t.Cycles; cycle++)
                        {
                            lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", cycle + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), cycle + 1));
                            List<ProcessCalibrationData> resultCollection = t.GetAsLeftCalibrationData(t.CalibrationPointNum, cycle);
                            for (int point = 0; point < t.CalibrationPointNum; point++)
                            {
                                string[] item = null;
                                double setPoint = t.CalibrationPointValue[point];
                                // Standards are rounded to 3 decimals before they enter the
                                // correction math, so later corrections work from the rounded
                                // values.
                                double standardUp = Math.Round((double)resultCollection[point].StandardValueUp, 3);
                                double standardDown = Math.Round((double)resultCollection[point].StandardValueDown, 3);
                                double indicatorUp = resultCollection[point].ReadingValueUp;
                                double indicatorDown = resultCollection[point].ReadingValueDown;
                                double InputLow = t.InputingLow;
                                double InputHigh = t.InputingHigh;
                                double OutputLow = t.OutputingLow;
                                double OutputHigh = t.OutputingHigh;
                                // Both start at 1 and are always overwritten by whichever
                                // transfer-function branch runs.
                                double slope = 1d;
                                double cdHZ = 1d;
                                if (t.XmittransferFuncion.Equals("线性"))
                                {
                                    // Input span per unit of output span. With input 0 to 100 and
                                    // output 4 to 20 the slope is 100 / 16 = 6.25.
                                    slope = (InputHigh - InputLow) / (OutputHigh - OutputLow);
                                    // Shifts each indicator reading by the standard's deviation
                                    // from the set point converted to input units. With set point
                                    // 12 and standardUp 12.016: (12 - 12.016) * 6.25 = -0.1, so a
                                    // reading of 50.2 becomes 50.1.
                                    indicatorUp += Math.Round((setPoint - standardUp) * slope, resolutionBit);
                                    indicatorDown += Math.Round((setPoint - standardDown) * slope, resolutionBit);
                                    // Ideal input value at the set point on the straight line:
                                    // 6.25 * (12 - 4) + 0 = 50.
                                    cdHZ = slope * (setPoint - OutputLow) + InputLow;
                                }
                                else
                                {
                                    // Square-root ideal value. The sign factor lets set points
                                    // below OutputLow map below InputLow. With set point 8: sqrt(4
                                    // / 16) = 0.5, times 100 plus 0, gives 50.
                                    cdHZ = ((setPoint - OutputLow) >= 0 ? 1 : -1) * Math.Sqrt(Math.Abs(setPoint - OutputLow) / (OutputHigh - OutputLow)) * (InputHigh - InputLow) + InputLow;
                                    // Finds the input-side distance between the standard's
                                    // square-root value and cdHZ, signed by whether the standard
                                    // is above or below the set point. With standardUp 8.16:
                                    // sqrt(4.16 / 16) * 100 ≈ 50.99, so about 0.99 is subtracted
                                    // from indicatorUp.
                                    double tmpStand = ((standardUp - setPoint) >= 0 ? 1 : -1) * Math.Abs(Math.Sqrt(Math.Abs(standardUp - OutputLow) / (OutputHigh - OutputLow)) * (InputHigh - InputLow) + InputLow - cdHZ);
                                    indicatorUp -= tmpStand;
                                    tmpStand = ((standardDown - setPoint) >= 0 ? 1 : -1) * Math.Abs(Math.Sqrt(Math.Abs(standardDown - OutputLow) / (OutputHigh - OutputLow)) * (InputHigh - InputLow) + InputLow - cdHZ);
                                    indicatorDown -= tmpStand;
                                }
                                // Hysteresis comes from the corrected readings, each rounded to 4
                                // decimals. It is computed and collected even in one-way mode,
                                // where the down reading was corrected but is otherwise unused.
                                double HysterrError = Math.Abs(Math.Round(indicatorDown, resolutionBit) - Math.Round(indicatorUp, resolutionBit));
                                // Only cdHZ is rounded here. The error itself keeps full precision
                                // and is rounded only when formatted with F4.
                                double ind = indicatorUp - Math.Round(cdHZ, resolutionBit);
                                double ind1 = ind;
                                double ind2;
                                if (IsTwoWayAsLeft)
                                {
                                    ind2 = indicatorDown - Math.Round(cdHZ, resolutionBit);
                                    // Two-way mode keeps the larger-magnitude stroke error, with
                                    // ties going to the up stroke. One-way mode leaves ind1 as the
                                    // up-stroke error.
                                    ind1 = Math.Abs(ind) >= Math.Abs(ind2) ? ind : ind2;
                                }
                                // The list named AsLeftMaxError receives the hysteresis values and
                                // later feeds lblData14. The list named AsLeftMaxHysteresisError
                                // receives the signed indicator errors and later feeds lblData13.
                                AsLeftMaxError.Add(HysterrError);
                                AsLeftMaxHysteresisError.Add(ind1);
                                // The indicator cells show the stored readings before correction.
                                // Only the last cell reflects the transfer-function correction.
                                item = new string[] { string.Format("{0:00}", point + 1), 
                                    setPoint.ToString(string.Format("F{0}", resolutionBit)), 
                                    standardUp.ToString(string.Format("F{0}", 3)), 
                                    IsTwoWayAsLeft ? standardDown.ToString(string.Format("F{0}", 3)) : "-----",
                                    ((double)resultCollection[point].ReadingValueUp).ToString(string.Format("F{0}", resolutionBit)),
                                    IsTwoWayAsLeft ? ((double)resultCollection[point].ReadingValueDown).ToString(string.Format("F{0}", resolutionBit)) : "-----",
                                    ind1.ToString(string.Format("F{0}", resolutionBit))};
                                var viewItem = new ListViewItem(item, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", cycle + 1)]);
                                lstTaskDataAsLeft.Items.Add(viewItem);
                            }
                        }
                        AsLeftMaxError.Sort(CompareTo);
                        // In one-way mode the hysteresis label shows "-----" even though the list
                        // was filled. In two-way mode it shows the last element after the
                        // CompareTo sort.
                        lblData14.Text = IsTwoWayAsLeft ? AsLeftMaxError[AsLeftMaxError.Count - 1].ToString(string.Format("F{0}", resolutionBit)) : "-----";
                        AsLeftMaxHysteresisError.Sort(CompareTo);
                        // The maximum-indicator-error label gets the last element of the
                        // signed-error list after sorting. This needs at least one row.
                        lblData13.Text = AsLeftMaxHysteresisError[AsLeftMaxHysteresisError.Count - 1].ToString(string.Format("F{0}", resolutionBit));
                    }
                    break;
                case BPTaskType.StatusSwitch:
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");

                    lblName3.Text = iResource.GetString("bpTripPoint");
                    // The trip set point uses default number formatting here, while the table
                    // cells use 2 decimals.
                    lblData3.Text = t.STSetpoint.ToString();
                    lblName4.Text = iResource.GetString("bpDeadband");
                    lblData4.Text = t.SwitchRange;
                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpTolerance");
                    lblData6.Text = string.Format("±" + t.RangeErrorValue[0] + "({0})", t.OutputingUnit);
                    lblName7.Text = iResource.GetString("bpTripType");
                    lblData7.Text = t.TripType == PressureSwitchTripType.High ? iResource.GetString("Switch_High") : iResource.GetString("Switch_Low");
                    lblName8.Text = iResource.GetString("bpDate");
                    lblData8.Text = t.AsLeftTime.ToShortDateString();
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsLeftHumidity);
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsLeftTemperature);
                    lblName11.Text = iResource.GetString("bpMaxSetPointError");
                    lblData11.Text = "-----";
                    lblName12.Text = iResource.GetString("bpMaxRepeatabilityError");
                    lblData12.Text = "-----";
                    lblName13.Text = iResource.GetString("bpMaxDeadband");
                    lblData13.Text = "-----";
                    lblName14.Text = iResource.GetString("bpMaxDeadbandError");
                    lblData14.Text = "-----";
                    // This is the only branch that calls Clear on the list, which removes existing
                    // items and columns before the three value columns are added.
                    lstTaskDataAsLeft.Clear();
                    lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Set"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Reset"), t.InputingUnit), 150, HorizontalAlignment.Center);

                    if ((t.Status == DataEnumeration.TestDataType.AsLeft) || (t.Status == DataEnumeration.TestDataType.Experiment))
                    {
                        // Indexed by cycle, so it must hold at least AsLeftCycles entries.
                        List<PressureSwitchCalibrationData> data = t.AsLeftPressureSwitchCalData;
                        // Switch values and summaries are always rounded and formatted to 2
                        // decimals.
                        int resolutionBit = 2;
                        Double error = 0d;
                        List<double> AsLeftMaxRepetability = new List<double>();
                        double AsLeftMaxSetpointError = 0;
                        double AsLeftMaxDeadbandError = 0;
                        // Each cycle gets its own group containing one row. The row number cell is
                        // the cycle number, not a point number.
                        for (int cycle = 0; cycle < t.AsLeftCycles; cycle++)
                        {
                            lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", cycle + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), cycle + 1));
                            string[] item = null;
                            double setPoint = t.STSetpoint;
                            double i = data[cycle].SwitchValueI;
                            double ii = data[cycle].SwitchValueII;
                            if (t.TripType == PressureSwitchTripType.High)
                                error += i;
                            else
                                error += ii;
                            if (t.TripType == PressureSwitchTripType.High)
                                AsLeftMaxRepetability.Add(i);
                            else
                                AsLeftMaxRepetability.Add(ii);
                            AsLeftMaxDeadbandError += i - ii;
                            item = new string[] {string.Format("{0:00}", cycle + 1), 
                                setPoint.ToString(string.Format("F{0}",resolutionBit)),
                                i.ToString(string.Format("F{0}",resolutionBit)),
                                ii.ToString(string.Format("F{0}",resolutionBit))};
                            var viewItem = new ListViewItem(item, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", cycle + 1)]);
                            lstTaskDataAsLeft.Items.Add(viewItem);
                        }
                        error = error / t.AsLeftCycles - t.STSetpoint;
                        lblData11.Text = Math.Round(error, resolutionBit).ToString(string.Format("F{0}", resolutionBit));
                        AsLeftMaxRepetability.Sort(CompareTo);
                        // Last minus first after the CompareTo sort. For trip values 50.2 and 50.4
                        // under an ascending order the spread is 0.20.
                        lblData12.Text = Math.Round((AsLeftMaxRepetability[AsLeftMaxRepetability.Count - 1] - AsLeftMaxRepetability[0]), resolutionBit).ToString(string.Format("F{0}", resolutionBit));
                        AsLeftMaxDeadbandError = AsLeftMaxDeadbandError / t.AsLeftCycles;
                        lblData13.Text = Math.Round(AsLeftMaxDeadbandError, resolutionBit).ToString(string.Format("F{0}", resolutionBit));
                        // Treats InputingLow and InputingHigh as the allowed deadband range.
                        // Inside it the error is 0; above it, the excess over the high bound;
                        // below it, the negative shortfall under the low bound. A mean exactly
                        // equal to either bound matches no branch and leaves 0. Example with range
                        // 1 to 1.5 and mean 1.9: 0.40.
                        if (AsLeftMaxDeadbandError > t.InputingLow && AsLeftMaxDeadbandError < t.InputingHigh) AsLeftMaxSetpointError = 0;
                        else if (AsLeftMaxDeadbandError > t.InputingHigh) AsLeftMaxSetpointError = AsLeftMaxDeadbandError - t.InputingHigh;
                        else if (AsLeftMaxDeadbandError < t.InputingLow) AsLeftMaxSetpointError = AsLeftMaxDeadbandError - t.InputingLow;
                        // The out-of-range figure is shown in the label captioned as maximum
                        // deadband error.
                        lblData14.Text = Math.Round(AsLeftMaxSetpointError, resolutionBit).ToString(string.Format("F{0}", resolutionBit));
                    }
                    break;
            }
        }
    }
}
