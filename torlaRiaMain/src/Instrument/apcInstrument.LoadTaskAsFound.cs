/*
 * Fills the as-found part of the apcInstrument form for one BPTask: the lblName/lblData label
 * pairs get localized captions from iResource and values from the task, and lstTaskDataAsFound
 * gets columns, one group per cycle and one row per calibration point (or per cycle for a pressure
 * switch). The task's BPTaskingType picks one of six branches, each with its own columns and error
 * formula, and a BPTaskingType with no case sets nothing after ClearGaugeInfo. A stroke flag is
 * derived once from AsFoundProcessMode and decides whether down-stroke values are computed or
 * shown as "-----". Rows and summaries are built only when the status is Complete or NotComplete;
 * otherwise the summary labels keep their "-----" placeholders. Per-point errors are gathered into
 * lists, ordered with the class's CompareTo method or a descending lambda, and one end of each
 * list is written to a summary label.
 */
using System.Text;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selbera.Comm.Common.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.APC;
using torlaRia.Main.Resource;
namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument : Form
    {
        /// <summary>
        /// 加载图形化gauge中as found数据
        /// </summary>
        /// <param name="t">当前任务实例</param>
        private void LoadTaskAsFound(BPTask t)
        {
            // Runs before any label or column is set; apart from the pressure-switch branch, which
            // also calls Clear on the list view, the branches below only add columns, groups and
            // items.
            ClearGaugeInfo();
            // Two-way stroke means AsFoundProcessMode equals TaskProcessMode.Transmitter. Each
            // branch except the pressure switch uses this flag for the stroke-mode caption and to
            // choose between down-stroke values and "-----".
            bool isTwow = t.AsFoundProcessMode == TaskProcessMode.Transmitter;
            // Each case sets its own subset of the fourteen label pairs and its own column layout.
            switch (t.BPTaskingType)
            {
                case BPTaskType.regular:
                    #region===========================常规日志===============================
                    // Regular gauge: task settings first, then the per-cycle table. Label pairs 8
                    // and 12 are not set in this branch.
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    // Pressure type is always the PressureForm_A caption here, whatever the task
                    // holds.
                    lblData2.Text = iResource.GetString("PressureForm_A");
                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    // Builds the set-point text by appending each value with OutputingUnit. For
                    // example, points 0, 50 and 100 in kPa give "0(kPa) 50(kPa) 100(kPa) ",
                    // including a trailing space. Each value's text becomes part of the format
                    // string before Format runs.
                    foreach (double BPCalPoint in t.CalibrationPointValue)
                    {
                        lblData3.Text += string.Format(BPCalPoint.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    // Only the first tolerance entry is shown, and it has no unit. RangeErrorValue
                    // must have at least one element, or the index throws.
                    lblData4.Text = "±" + t.RangeErrorValue[0].ToString();

                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;

                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    // The same flag that controls the down-stroke computations below picks the
                    // caption.
                    lblData7.Text = isTwow ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");

                    lblName9.Text = iResource.GetString("bpHumidity");
                    // Humidity and temperature appear as stored with fixed %RH and ℃ suffixes. The
                    // date uses the current culture's short date pattern.
                    lblData9.Text = string.Format("{0}%RH", t.AsFoundHumidity.ToString());
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsFoundTemperature.ToString());
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsFoundTime.ToShortDateString();

                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    // These placeholders stay when the status check below fails. For hysteresis,
                    // they also stay when the stroke is one-way.
                    lblData13.Text = "-----";
                    lblName14.Text = iResource.GetString("bpMaxHysteresisError");
                    lblData14.Text = "-----";

                    // ResolutionBit sets both the Math.Round digits and the "F" display digits for
                    // computed values. Math.Round accepts only 0 to 15 digits and throws outside
                    // that range.
                    int re = t.ResolutionBit;
                    //加载数据结果表
                    lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    // Seven columns in all, matching the seven strings in each row built below.
                    // The untitled first column holds the two-digit point number.
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Refresh();
                    //添加组
                    if (t.Status == DataEnumeration.TestDataType.Complete || t.Status == DataEnumeration.TestDataType.NotComplete)
                    {
                        // Both lists gather values across all cycles, so each summary covers the
                        // whole as-found run, not a single cycle.
                        List<double> asFoundMaxIndicatorErrorList = new List<double>();
                        List<double> asFoundMaxHystEorList = new List<double>();
                        // The loop count is AsFoundCycles, whereas lblData5 shows Cycles.
                        for (int i = 0; i < t.AsFoundCycles; i++)
                        {
                            // The group key "CycleN" (N counted from 1) is used again below to
                            // look the group up for each row, so both strings must stay identical.
                            lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            // The list is indexed by point j up to CalibrationPointNum, so it must
                            // hold at least that many entries. CalibrationPointValue is indexed
                            // the same way.
                            List<ProcessCalibrationData> ipd = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                            for (int j = 0; j < t.CalibrationPointNum; j++)
                            {
                                string[] curr = null;
                                double Set = t.CalibrationPointValue[j];
                                double std_up = ipd[j].StandardValueUp;
                                double std_down = ipd[j].StandardValueDown;
                                double ind_up = ipd[j].ReadingValueUp;
                                double ind_down = ipd[j].ReadingValueDown;

                                // Up-stroke error is indicator minus standard. Math.Round defaults
                                // to banker's rounding, so 0.125 at two digits becomes 0.12.
                                double dis_up = Math.Round(ind_up - std_up, re); //表头处的值为负，向下取值

                                double dis_down;
                                double result;
                                if (isTwow)
                                {
                                    dis_down = Math.Round(ind_down - std_down, re); //表头处的值为负，向下取值

                                    // Example with re = 2: ind_up 10.05 and std_up 10.00 give
                                    // 0.05; ind_down 10.02 and std_down 9.99 give 0.03. Their
                                    // mean, 0.04, is the point's result.
                                    result = Math.Round((dis_up + dis_down) / 2, re); //双行程取平均值
                                }
                                else
                                {
                                    // In one-way mode dis_down is never assigned, and the
                                    // up-stroke error stands alone.
                                    result = dis_up;
                                }
                                //最大滞差
                                if (isTwow)
                                {
                                    // Hysteresis is |(ind_down − std_down) − (ind_up − std_up)|,
                                    // with each term rounded first. With the numbers above, |10.02
                                    // + 10.00 − 10.05 − 9.99| = 0.02. Only two-way mode adds
                                    // entries, so the list stays empty in one-way mode.
                                    asFoundMaxHystEorList.Add(Math.Abs(Math.Round(ind_down, re) + Math.Round(std_up, re) - Math.Round(ind_up, re) - Math.Round(std_down, re)));
                                }

                                // Every point's result from every cycle goes into this single
                                // list, which is the source of the max indicator error label.
                                asFoundMaxIndicatorErrorList.Add(result);
                                // Cell order must follow the columns: point number, set point,
                                // standards fixed at three decimals, then indicators and result at
                                // re decimals. One-way mode puts "-----" in the down-stroke cells.
                                curr = new[] {string.Format("{0:00}", j + 1),Set.ToString("F" + re),std_up.ToString("F" + 3),isTwow?std_down.ToString("F" + 3):"-----",ind_up.ToString("F" + re),isTwow?ind_down.ToString("F" + re):"-----",result.ToString("F" + re) };

                                // Assigning the cycle's group makes the row appear under that
                                // cycle's header.
                                ListViewItem lvi_curr = new ListViewItem(curr, (ListViewGroup)lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);

                                lstTaskDataAsFound.Items.Add(lvi_curr);
                            }
                        }
                        //将as found最大示值排序
                        asFoundMaxIndicatorErrorList.Sort(CompareTo);
                        // Shows the element that CompareTo leaves last. With zero cycles or zero
                        // points the list is empty, and the Count − 1 index throws.
                        lblData13.Text = asFoundMaxIndicatorErrorList[asFoundMaxIndicatorErrorList.Count - 1].ToString(string.Format("F{0}", re));
                        //将as found最大滞差排序
                        asFoundMaxHystEorList.Sort((double x, double y) => (-x.CompareTo(y)));
                        // The lambda negates CompareTo and so sorts largest first, making index 0
                        // the greatest hysteresis. The Count check keeps the placeholder for
                        // one-way tasks, whose list is empty.
                        lblData14.Text = asFoundMaxHystEorList.Count > 0 ? asFoundMaxHystEorList[0].ToString(string.Format("F{0}", re)) : "-----";
                    }

                    break;
                #endregion
                case BPTaskType.transmitter:
                    #region========================变送器============================
                    // Transmitter: like the regular gauge, plus a temperature-coefficient label
                    // and two temperature columns. Label pairs 12 and 14 are not set here.
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");
                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    foreach (double BPCalPoint in t.CalibrationPointValue)
                    {
                        lblData3.Text += string.Format(BPCalPoint.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    lblData4.Text = "";
                    // Every tolerance entry is listed, each prefixed by ± and followed by
                    // OutputingUnit. The foreach converts each element to float before it is
                    // formatted.
                    foreach (float BPErrorValue in t.RangeErrorValue)
                    {
                        lblData4.Text += "±" + string.Format(BPErrorValue.ToString() + "({0}) ", t.OutputingUnit);
                    }

                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;
                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = isTwow ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName8.Text = iResource.GetString("bpTempCoef");
                    // Shown as the coefficient followed by InputingUnit/TempUnit. The error
                    // formula below multiplies this coefficient by a temperature reading.
                    lblData8.Text = string.Format("{0}{1}/{2}", t.TempCoefficient.ToString(), t.InputingUnit, t.TempUnit);

                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsFoundHumidity.ToString());
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsFoundTemperature.ToString());
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsFoundTime.ToShortDateString();

                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";

                    //加载数据结果表
                    lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    // These two columns use literal header text rather than resource strings. They
                    // bring the total to nine columns, matching the nine-element rows below.
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", "温度 (上行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", "温度 (下行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Refresh();
                    //添加组  
                    if (t.Status == DataEnumeration.TestDataType.Complete || t.Status == DataEnumeration.TestDataType.NotComplete)
                    {
                        List<double> asFoundMaxIndicatorErrorList1 = new List<double>();
                        int re1 = t.ResolutionBit;
                        // Unlike the regular branch, this loop runs over Cycles.
                        for (int i = 0; i < t.Cycles; i++)
                        {
                            lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            // Called once per cycle with the point count and the zero-based cycle
                            // index.
                            List<ProcessCalibrationData> ipd = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                            for (int j = 0; j < t.CalibrationPointNum; j++)
                            {
                                string[] curr = null;
                                double Set = t.CalibrationPointValue[j];
                                double std_up = ipd[j].StandardValueUp;
                                double std_down = ipd[j].StandardValueDown;
                                double ind_up = ipd[j].ReadingValueUp;
                                double ind_down = ipd[j].ReadingValueDown;
                                // The ReadingValueNoTapped fields supply the values shown in the
                                // temperature columns and the temperature term of the error.
                                double temp_up = ipd[j].ReadingValueNoTappedUp;
                                double temp_down = ipd[j].ReadingValueNoTappedDown;
                                // Error is −temp × TempCoefficient − (indicator − standard),
                                // rounded to ResolutionBit. For example, temp_up 25, coefficient
                                // 0.001, ind_up 10.05, std_up 10.00 and re1 = 3 give −0.025 − 0.05
                                // = −0.075.
                                double dis_up = Math.Round(-temp_up * t.TempCoefficient - (ind_up - std_up), re1);
                                double dis_down;
                                double result;
                                if (isTwow)
                                {
                                    // The down-stroke error uses the down-stroke temperature
                                    // term.
                                    dis_down = Math.Round(-temp_down * t.TempCoefficient - (ind_down - std_down), re1);
                                    // Keeps whichever stroke error has the larger magnitude, sign
                                    // included; on a tie the up-stroke value wins because of >=.
                                    // For example, −0.075 and 0.06 keep −0.075.
                                    result = Math.Abs(dis_up) >= Math.Abs(dis_down) ? dis_up : dis_down;
                                }
                                else
                                {
                                    result = dis_up;
                                }

                                asFoundMaxIndicatorErrorList1.Add(result);
                                // Nine cells: point, set point, standards at three decimals, then
                                // indicators, temperatures and result at re1 decimals. One-way
                                // mode puts "-----" in the down-stroke cells.
                                curr = new[] {string.Format("{0:00}", j + 1),Set.ToString("F" + re1),std_up.ToString("F" + 3),isTwow?std_down.ToString("F" + 3):"-----",
                                ind_up.ToString("F" + re1), isTwow?ind_down.ToString("F"+re1):"-----", temp_up.ToString("F" + re1),isTwow?temp_down.ToString("F" + re1):"-----", result.ToString("F" + re1)};
                                ListViewItem lvi_curr = new ListViewItem(curr, (ListViewGroup)lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);

                                lstTaskDataAsFound.Items.Add(lvi_curr);
                            }
                        }
                        //将asfound最大示值排序
                        asFoundMaxIndicatorErrorList1.Sort(CompareTo);
                        // Shows the last element after sorting with CompareTo; this branch has no
                        // hysteresis summary. An empty list makes the Count − 1 index throw.
                        lblData13.Text = asFoundMaxIndicatorErrorList1[asFoundMaxIndicatorErrorList1.Count - 1].ToString(string.Format("F{0}", re1));
                    }
                    break;
                #endregion
                case BPTaskType.pressureindicator:
                    #region===================================压力指示仪==========================================
                    // Pressure indicator: the labels, columns and error formula match the
                    // transmitter branch. The set-point text puts the space inside the
                    // parentheses, for example "50(kPa )".
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");
                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    foreach (double BPCalPoint in t.CalibrationPointValue)
                    {
                        lblData3.Text += string.Format(BPCalPoint.ToString() + "({0} )", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    lblData4.Text = "";
                    foreach (float BPErrorValue in t.RangeErrorValue)
                    {
                        lblData4.Text += "±" + string.Format(BPErrorValue.ToString() + "({0}) ", t.OutputingUnit);
                    }

                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;

                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = isTwow ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");

                    lblName8.Text = iResource.GetString("bpTempCoef");
                    lblData8.Text = string.Format("{0}{1}/{2}", t.TempCoefficient.ToString(), t.InputingUnit, t.TempUnit);

                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsFoundHumidity.ToString());
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsFoundTemperature.ToString());
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsFoundTime.ToShortDateString();

                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";

                    //加载数据结果表
                    lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", "温度 (上行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", "温度 (下行程)", t.TempUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Refresh();
                    //添加组  
                    if (t.Status == DataEnumeration.TestDataType.Complete || t.Status == DataEnumeration.TestDataType.NotComplete)
                    {
                        List<double> asFoundMaxIndicatorErrorList2 = new List<double>();
                        // The rounding and display digits come from ResolutionBit and are read
                        // once, before the cycles.
                        int re2 = t.ResolutionBit;
                        for (int i = 0; i < t.Cycles; i++)
                        {
                            lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            // Fetched per cycle, so each cycle's group shows its own standard,
                            // indicator and temperature readings.
                            List<ProcessCalibrationData> ipd = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                            for (int j = 0; j < t.CalibrationPointNum; j++)
                            {
                                string[] curr = null;
                                double Set = t.CalibrationPointValue[j];
                                double std_up = ipd[j].StandardValueUp;
                                double std_down = ipd[j].StandardValueDown;
                                double ind_up = ipd[j].ReadingValueUp;
                                double ind_down = ipd[j].ReadingValueDown;
                                double temp_up = ipd[j].ReadingValueNoTappedUp;
                                double temp_down = ipd[j].ReadingValueNoTappedDown;
                                // Same temperature-compensated error as the transmitter branch:
                                // −temp_up × TempCoefficient − (ind_up − std_up), rounded to re2.
                                double dis_up = Math.Round(-temp_up * t.TempCoefficient - (ind_up - std_up), re2);
                                double dis_down;
                                double result;
                                if (isTwow)
                                {
                                    dis_down = Math.Round(-temp_down * t.TempCoefficient - (ind_down - std_down), re2);
                                    // Keeps the signed stroke error with the larger magnitude, or
                                    // the up-stroke one on a tie.
                                    result = Math.Abs(dis_up) >= Math.Abs(dis_down) ? dis_up : dis_down;
                                }
                                else
                                {
                                    result = dis_up;
                                }
                                asFoundMaxIndicatorErrorList2.Add(result);
                                curr = new[] {string.Format("{0:00}", j + 1),Set.ToString("F" + re2),std_up.ToString("F" + 3),isTwow?std_down.ToString("F" + 3):"-----",
                                ind_up.ToString("F" + re2),isTwow?ind_down.ToString("F"+re2):"-----", temp_up.ToString("F" + re2),isTwow?temp_down.ToString("F" + re2):"-----", result.ToString("F" + re2)};
                                ListViewItem lvi_curr = new ListViewItem(curr, (ListViewGroup)lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);
                                lstTaskDataAsFound.Items.Add(lvi_curr);
                            }
                        }
                        //将asfound最大示值排序
                        asFoundMaxIndicatorErrorList2.Sort(CompareTo);
                        // Writes the last element of the list sorted with CompareTo. This throws
                        // when no cycles or points produced entries.
                        lblData13.Text = asFoundMaxIndicatorErrorList2[asFoundMaxIndicatorErrorList2.Count - 1].ToString(string.Format("F{0}", re2));
                    }
                    break;
                #endregion
                case BPTaskType.BPandCDGauge:
                    #region================================BP and CD Gauge=============================
                    // BP and CD gauge: no pressure-type label, and label pairs 2, 8, 12 and 14 are
                    // untouched. Set points are rounded to ResolutionBit and always tagged kPa,
                    // whatever OutputingUnit is.
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    foreach (double BPCalPoint in t.CalibrationPointValue)
                    {
                        // For example, a point 12.3456 with ResolutionBit 2 appends "12.35(kPa)".
                        // No space separates consecutive entries.
                        lblData3.Text += string.Format(System.Math.Round(BPCalPoint, t.ResolutionBit).ToString() + "({0})", "kPa");
                    }
                    lblName4.Text = iResource.GetString("bpTolerance");
                    lblData4.Text = "";
                    foreach (float BPErrorValue in t.RangeErrorValue)
                    {
                        lblData4.Text += "±" + string.Format(BPErrorValue.ToString() + "({0}) ", t.OutputingUnit);
                    }

                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpResolution");
                    lblData6.Text = t.CheckedVeracityItem;

                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = isTwow ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsFoundHumidity.ToString());
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsFoundTemperature.ToString());
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsFoundTime.ToShortDateString();

                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";

                    //加载数据结果表
                    lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Refresh();
                    //添加组  
                    if (t.Status == DataEnumeration.TestDataType.Complete || t.Status == DataEnumeration.TestDataType.NotComplete)
                    {
                        List<double> asFoundMaxIndicatorErrorList3 = new List<double>();

                        int re3 = t.ResolutionBit;
                        // As in the regular branch, the loop runs to AsFoundCycles.
                        for (int i = 0; i < t.AsFoundCycles; i++)
                        {
                            lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            List<ProcessCalibrationData> ipd = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                            for (int j = 0; j < t.CalibrationPointNum; j++)
                            {
                                string[] curr = null;
                                // The set point, stored in kPa, passes through
                                // PressureUnitConversionToHpa and then GetHightDataValue with
                                // OutputingUnit. The standard values below get the same treatment,
                                // while the indicator readings are used as read.
                                double Set = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", t.CalibrationPointValue[j]));
                                double std_up = ipd[j].StandardValueUp;
                                double std_down = ipd[j].StandardValueDown;
                                double ind_up = ipd[j].ReadingValueUp;

                                double ind_down = ipd[j].ReadingValueDown;

                                std_up = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", std_up));
                                std_down = GetHightDataValue(t.OutputingUnit, PressureUnitConversionToHpa("kPa", std_down));


                                // The sign is the reverse of the other branches: standard minus
                                // indicator. For example, std_up 101.3 and ind_up 101.0 give 0.3
                                // when re3 is at least 1.
                                double dis_up = Math.Round(std_up - ind_up, re3);
                                double dis_down;
                                double result;
                                if (isTwow)
                                {
                                    dis_down = Math.Round(std_down - ind_down, re3);
                                    // Keeps the signed stroke error with the larger magnitude, or
                                    // the up-stroke one on a tie.
                                    result = Math.Abs(dis_up) >= Math.Abs(dis_down) ? dis_up : dis_down;
                                }
                                else
                                {
                                    result = dis_up;
                                }

                                asFoundMaxIndicatorErrorList3.Add(result);
                                // Standards are formatted at re3 decimals here, not the fixed
                                // three used in the other branches. Seven cells match the seven
                                // columns.
                                curr = new[] {string.Format("{0:00}", j + 1),Set.ToString("F" + re3),std_up.ToString("F" + re3),isTwow?std_down.ToString("F" + re3):"-----",
                                    ind_up.ToString("F" + re3), isTwow?ind_down.ToString("F"+re3):"-----", result.ToString("F" + re3)};
                                ListViewItem lvi_curr = new ListViewItem(curr, (ListViewGroup)lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);
                                lstTaskDataAsFound.Items.Add(lvi_curr);
                            }
                        }
                        //将as found最大示值排序
                        asFoundMaxIndicatorErrorList3.Sort(CompareTo);
                        // Displays the last element after sorting with CompareTo. An empty list
                        // throws on the index.
                        lblData13.Text = asFoundMaxIndicatorErrorList3[asFoundMaxIndicatorErrorList3.Count - 1].ToString(string.Format("F{0}", re3));
                    }
                    break;
                #endregion
                case BPTaskType.CommDevice:
                    #region========================通讯设备=====================
                    // Communication device: sets all fourteen label pairs, including the measured
                    // signal, accuracy, transfer function and a computed tolerance. The
                    // corrections below depend on the transfer function.
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");
                    lblName3.Text = iResource.GetString("bpSetPoint");
                    lblData3.Text = "";
                    foreach (double BPCalPoint in t.CalibrationPointValue)
                    {
                        lblData3.Text += string.Format(BPCalPoint.ToString() + "({0}) ", t.OutputingUnit);
                    }
                    lblName4.Text = iResource.GetString("bpMeasure");
                    lblData4.Text = t.Signal;

                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpAccuracy");
                    lblData6.Text = t.CheckedVeracityItem;
                    lblName7.Text = iResource.GetString("bpStrokeMode");
                    lblData7.Text = isTwow ? iResource.GetString("GIStrokeMode_Twoway") : iResource.GetString("GIStrokeMode_Oneway");
                    lblName8.Text = iResource.GetString("bpTransferFcn");
                    // Any text other than the exact literal gets the square-root caption, and the
                    // same comparison selects the correction path below. A null
                    // XmittransferFuncion would throw on Equals.
                    lblData8.Text = t.XmittransferFuncion.Equals("线性") ? iResource.GetString("TransferFunction_Linear") : iResource.GetString("TransferFunction_SqRoot");

                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsFoundHumidity.ToString());
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsFoundTemperature.ToString());
                    lblName11.Text = iResource.GetString("bpDate");
                    lblData11.Text = t.AsFoundTime.ToShortDateString();

                    lblName12.Text = iResource.GetString("bpTolerance");
                    // Tolerance is the input span times CheckedVeracityValue, rounded to four
                    // places. For example, low 4, high 20 and 0.0025 give "±0.04(unit)", with
                    // InputingUnit as the unit.
                    lblData12.Text = string.Format("±" + System.Math.Round(((t.InputingHigh - t.InputingLow) * t.CheckedVeracityValue), 4).ToString() + "({0})", t.InputingUnit);
                    lblName13.Text = iResource.GetString("bpMaxIndicatorError");
                    lblData13.Text = "-----";
                    lblName14.Text = iResource.GetString("bpMaxHysteresisError");
                    lblData14.Text = "-----";

                    //加载数据结果表
                    lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    // Set-point and standard columns carry OutputingUnit; the indicator and result
                    // columns carry InputingUnit. Unlike the other branches, no Refresh follows
                    // the headers.
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.OutputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), t.OutputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), t.OutputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    //添加组
                    if (t.Status == DataEnumeration.TestDataType.Complete || t.Status == DataEnumeration.TestDataType.NotComplete)
                    {
                        List<double> asFoundMaxIndicatorErrorList4 = new List<double>();
                        List<double> asFoundMaxHystEorList4 = new List<double>();
                        // Rounding and display use a fixed four digits here, not ResolutionBit.
                        int re4 = 4;//保留4位有效位
                        for (int i = 0; i < t.Cycles; i++)
                        {
                            lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            // Point data is fetched per cycle, just as in the other point-based
                            // branches.
                            List<ProcessCalibrationData> ipd = t.GetAsFoundCalibrationData(t.CalibrationPointNum, i);
                            for (int j = 0; j < t.CalibrationPointNum; j++)
                            {
                                string[] curr = null;
                                double Set = t.CalibrationPointValue[j];
                                double std_up = Math.Round((double)ipd[j].StandardValueUp, 3); //ind_max:6位 std_max 3位
                                double std_down = Math.Round((double)ipd[j].StandardValueDown, 3);
                                double ind_up = ipd[j].ReadingValueUp;
                                double ind_down = ipd[j].ReadingValueDown;
                                double inputLow = t.InputingLow;
                                double inputHigh = t.InputingHigh;
                                double outputLow = t.OutputingLow;
                                double outputHigh = t.OutputingHigh;
                                // inputAverage and reality are reset for every point. The linear
                                // path overwrites both, while the square-root path overwrites only
                                // reality.
                                double inputAverage = 1;
                                double reality = 1;

                                if (t.XmittransferFuncion.Equals("线性"))
                                {
                                    // Ratio of input span to output span. For example, input 4..20
                                    // over output 0..100 gives 0.16 per output unit. Equal output
                                    // bounds make this a division by zero, giving an infinite or
                                    // NaN ratio.
                                    inputAverage = (inputHigh - inputLow) / (outputHigh - outputLow);
                                    // Shifts each reading by the standard's offset from the set
                                    // point, scaled into input units and rounded. With set 50,
                                    // std_up 50.2 and ratio 0.16 the shift is −0.032, so a reading
                                    // of 12.030 becomes 11.998.
                                    ind_up += Math.Round((Set - std_up) * inputAverage, re4);
                                    ind_down += Math.Round((Set - std_down) * inputAverage, re4);//Y = X + 变送器输出* (频率*（高限-低限）/（上限-下）)-kPa
                                    // Ideal input for the set point: 0.16 × (50 − 0) + 4 = 12 in
                                    // the example.
                                    reality = (inputAverage * (Set - outputLow)) + inputLow;//实际值=输入平均值*（读数-下限）+下限
                                }
                                else
                                {
                                    // Square-root case: the ideal input is sqrt(|Set − outputLow|
                                    // / output span) × input span + inputLow, negated when Set is
                                    // below outputLow. For example, Set 25 on output 0..100 and
                                    // input 4..20 gives 0.5 × 16 + 4 = 12.
                                    reality = (((Set - outputLow) >= 0 ? 1 : -1) * Math.Sqrt(Math.Abs(Set - outputLow) / (outputHigh - outputLow))) * (inputHigh - inputLow) + inputLow;
                                    // The magnitude is the gap between the standard's own
                                    // square-root input and the ideal one. The sign depends on
                                    // whether the standard lies above or below the set point.
                                    // std_up 26 in the example gives about 12.158 − 12 = 0.158,
                                    // which is subtracted from the reading.
                                    double std_upError = ((std_up - Set) >= 0 ? 1 : -1) * Math.Abs((Math.Sqrt(Math.Abs(std_up - outputLow) / (outputHigh - outputLow)) * (inputHigh - inputLow) + inputLow - reality));
                                    ind_up -= std_upError;
                                    double std_downError = ((std_down - Set) >= 0 ? 1 : -1) * Math.Abs((Math.Sqrt(Math.Abs(std_down - outputLow) / (outputHigh - outputLow)) * (inputHigh - inputLow) + inputLow - reality));
                                    ind_down -= std_downError;
                                }

                                //滞差为上下行程差值的绝对值
                                double dis_up = Math.Abs(Math.Round(ind_down, re4) - Math.Round(ind_up, re4));
                                // Corrected reading minus the ideal input rounded to four places;
                                // the linear example gives 11.998 − 12 = −0.002. The difference
                                // itself is rounded only when formatted.
                                double dis_err = ind_up - Math.Round(reality, re4);
                                double result = dis_err;
                                if (isTwow)
                                {
                                    double dis_down = ind_down - Math.Round(reality, re4);
                                    // In two-way mode, keeps the signed error of larger magnitude,
                                    // or the up-stroke one on a tie.
                                    result = Math.Abs(dis_err) >= Math.Abs(dis_down) ? dis_err : dis_down;
                                }
                                // The list names are crossed relative to their contents.
                                // asFoundMaxIndicatorErrorList4 collects the hysteresis dis_up and
                                // feeds the hysteresis label lblData14. asFoundMaxHystEorList4
                                // collects the indicator error and feeds lblData13.
                                asFoundMaxIndicatorErrorList4.Add(dis_up);
                                asFoundMaxHystEorList4.Add(result);
                                //ind_max:6位 std_max 3位
                                curr = new[] {string.Format("{0:00}", j + 1),Set.ToString("F" + re4),std_up.ToString("F" + 3),isTwow?std_down.ToString("F" + 3):"-----",
                                ipd[j].ReadingValueUp.ToString("F" + re4), isTwow?ipd[j].ReadingValueDown.ToString("F"+re4):"-----", result.ToString("F" + re4)};

                                // The row shows the raw ReadingValueUp/Down from ipd, not the
                                // corrected ind_up/ind_down. The result beside them is computed
                                // from the corrected values.
                                ListViewItem lvi_curr = new ListViewItem(curr, (ListViewGroup)lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);
                                lstTaskDataAsFound.Items.Add(lvi_curr);
                            }
                        }

                        //将as found最大滞差排序
                        asFoundMaxIndicatorErrorList4.Sort(CompareTo);
                        // Hysteresis appears only in two-way mode, as the element CompareTo leaves
                        // last. In two-way mode an empty list throws on the index.
                        lblData14.Text = isTwow ? asFoundMaxIndicatorErrorList4[asFoundMaxIndicatorErrorList4.Count - 1].ToString(string.Format("F{0}", re4)) : "-----";
                        //将as found最大示值排序
                        asFoundMaxHystEorList4.Sort(CompareTo);
                        // Indicator error: the last element after sorting with CompareTo.
                        lblData13.Text = asFoundMaxHystEorList4[asFoundMaxHystEorList4.Count - 1].ToString(string.Format("F{0}", re4));
                    }
                    break;
                #endregion
                case BPTaskType.switc:
                    #region=======================压力开关=============================
                    // Pressure switch: one row per cycle, not per point, holding trip and reset
                    // readings from AsFoundPressureSwitchCalData. The summaries are set-point
                    // error, repeatability, dead band and dead-band error. The stroke flag is not
                    // used in this branch.
                    lblName1.Text = iResource.GetString("bpRang");
                    lblData1.Text = t.Range;
                    lblName2.Text = iResource.GetString("bpPressureType");
                    lblData2.Text = iResource.GetString("PressureForm_A");
                    lblName3.Text = iResource.GetString("bpTripPoint");
                    lblData3.Text = t.STSetpoint.ToString();
                    lblName4.Text = iResource.GetString("bpDeadband");
                    lblData4.Text = t.SwitchRange;

                    lblName5.Text = iResource.GetString("bpCycles");
                    lblData5.Text = t.Cycles.ToString();
                    lblName6.Text = iResource.GetString("bpTolerance");
                    // Only the first RangeErrorValue element is used, so the array must not be
                    // empty.
                    lblData6.Text = string.Format("±" + t.RangeErrorValue[0].ToString() + "({0})", t.OutputingUnit);
                    lblName7.Text = iResource.GetString("bpTripType");
                    // Any trip type other than Trip_High is shown as low.
                    lblData7.Text = t.TripType == PressureSwitchTripType.Trip_High ? iResource.GetString("Switch_High") : iResource.GetString("Switch_Low");

                    lblName8.Text = iResource.GetString("bpDate");
                    lblData8.Text = t.AsFoundTime.ToShortDateString();
                    lblName9.Text = iResource.GetString("bpHumidity");
                    lblData9.Text = string.Format("{0}%RH", t.AsFoundHumidity.ToString());
                    lblName10.Text = iResource.GetString("bpTemperature");
                    lblData10.Text = string.Format("{0}℃", t.AsFoundTemperature.ToString());

                    lblName11.Text = iResource.GetString("bpMaxSetPointError");
                    lblData11.Text = "-----";
                    lblName12.Text = iResource.GetString("bpMaxRepeatabilityError");
                    lblData12.Text = "-----";
                    lblName13.Text = iResource.GetString("bpMaxDeadband");
                    lblData13.Text = "-----";
                    lblName14.Text = iResource.GetString("bpMaxDeadbandError");
                    lblData14.Text = "-----";

                    //加载数据结果表
                    lstTaskDataAsFound.Clear();
                    // The list view is cleared just before this, removing existing items and
                    // columns. That leaves these four columns, matching the four cells of each row
                    // below.
                    lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), t.InputingUnit), 100, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Set"), t.InputingUnit), 150, HorizontalAlignment.Center);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Reset"), t.InputingUnit), 150, HorizontalAlignment.Center);

                    //添加组
                    if (t.Status == DataEnumeration.TestDataType.Complete || t.Status == DataEnumeration.TestDataType.NotComplete)
                    {
                        // Entries are indexed by cycle number, so the list must hold at least
                        // AsFoundCycles items.
                        List<PressureSwitchCalibrationData> ipd = t.AsFoundPressureSwitchCalData;

                        // All switch values use these two decimals, independent of ResolutionBit.
                        int re5 = 2;//保留2位有效位
                        double setDiff = 0;
                        List<double> setList = new List<double>();
                        double deadBand = 0;

                        for (int i = 0; i < t.AsFoundCycles; i++)
                        {
                            lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                            string[] curr = null;
                            double Set = t.STSetpoint;
                            double TripPointInput = ipd[i].SwitchValueI;
                            double ResetPointInput = ipd[i].SwitchValueII;
                            // The trip type picks which reading counts as the actuation point: the
                            // trip value (SwitchValueI) for Trip_High, otherwise the reset value
                            // (SwitchValueII). Their sum feeds the mean set-point error.
                            if (t.TripType == PressureSwitchTripType.Trip_High)
                                setDiff += TripPointInput;
                            else
                                setDiff += ResetPointInput;

                            // The same chosen reading is kept per cycle for the repeatability
                            // spread.
                            if (t.TripType == PressureSwitchTripType.Trip_High)
                                setList.Add(TripPointInput);
                            else
                                setList.Add(ResetPointInput);
                            // Per-cycle dead band is trip minus reset, summed for averaging. It is
                            // negative when reset exceeds trip.
                            deadBand += TripPointInput - ResetPointInput;

                            curr = new[]
                            {
                                string.Format("{0:00}", i + 1),
                                Set.ToString("F" + re5),
                                TripPointInput.ToString("F" + re5),
                                ResetPointInput.ToString("F" + re5)
                            };
                            // The group key matches the one just added, so each cycle's single row
                            // sits under its own cycle header.
                            ListViewItem lvi_curr = new ListViewItem(curr, (ListViewGroup)lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);
                            lstTaskDataAsFound.Items.Add(lvi_curr);
                        }
                        //最大设定点误差
                        setDiff = setDiff / t.AsFoundCycles - t.STSetpoint;
                        // Shows the mean actuation reading minus STSetpoint. Trips of 10.1, 10.2
                        // and 10.0 with set point 10 give 10.1 − 10 = 0.10. Zero cycles give 0/0,
                        // which is NaN for doubles.
                        lblData11.Text = Math.Round(setDiff, re5).ToString(string.Format("F{0}", re5));
                        //最大重复性误差
                        setList.Sort(CompareTo);
                        // Last minus first after sorting with CompareTo. If CompareTo sorts
                        // ascending, this is the spread: 10.2 − 10.0 = 0.20 in the example. With
                        // zero cycles the index throws.
                        lblData12.Text = Math.Round(setList[setList.Count - 1] - setList[0], re5).ToString(string.Format("F{0}", re5));
                        //最大死区值
                        deadBand = deadBand / t.AsFoundCycles;
                        // Displays the mean of the per-cycle trip-minus-reset values.
                        lblData13.Text = Math.Round(deadBand, re5).ToString(string.Format("F{0}", re5));
                        //最大死区误差
                        double maxDeadBandError = 0;
                        // Dead-band error is zero strictly inside (InputingLow, InputingHigh).
                        // Above the range it is the excess over InputingHigh; below it is the
                        // negative shortfall from InputingLow. For example, bounds 0.5 and 1.0
                        // give 0.20 for 1.2 and −0.20 for 0.3. A value exactly on a bound matches
                        // no branch and stays 0.
                        if (deadBand > t.InputingLow && deadBand < t.InputingHigh)
                        {
                            maxDeadBandError = 0;
                        }
                        else if (deadBand > t.InputingHigh)
                        {
                            maxDeadBandError = deadBand - t.InputingHigh;
                        }
                        else if (deadBand < t.InputingLow)
                        {
                            maxDeadBandError = deadBand - t.InputingLow;
                        }
                        // Rounded and shown at two decimals, like the other switch summaries.
                        lblData14.Text = Math.Round(maxDeadBandError, re5).ToString(string.Format("F{0}", re5));
                    }
                    break;
                    #endregion
            }
        }



    }
}
