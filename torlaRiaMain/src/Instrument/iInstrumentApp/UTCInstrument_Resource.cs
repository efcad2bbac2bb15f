/*
 * Fills a WinForms ListView with electrical-contact test results from a diagnosis result, and
 * provides the text-formatting helpers it uses. FilledContactResultData flattens every contact
 * result point and builds two groups: a per-cycle detail group and a per-setpoint summary group.
 * Each numeric cell goes through a GetValidValue overload, so NaN or infinite values show as
 * "----". Groups and rows are collected in lists and added to the control in one batch at the end.
 * ClearResultData and InitializeHeader reset the result list and the temperature labels in two
 * layout panels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class UTCInstrument : Form
    {
        #region 导出函数
        /// <summary>
        /// 填充电接点测试结果数据
        /// </summary>
        /// <param name="lv">ListView控件</param>
        /// <param name="result">诊断结果对象</param>
        public void FilledContactResultData(ListView lv, DIResult result)
        {
            var item = new List<ListViewItem>();
            var group = new List<ListViewGroup>();
            // When there is no contact data the method returns here, before anything is added, so
            // the ListView is left unchanged.
            if (result == null || result.ResultData == null || result.ResultData.ContactResultPointLists == null || result.ResultData.ContactResultPointLists.Count <= 0) return;
            //单个子结果
            var gp1 = new ListViewGroup
            {
                Tag = "Contact",
                Header = GetLangResourcesShowStr("ElectricalContactData"),
                HeaderAlignment = HorizontalAlignment.Left
            };
            group.Add(gp1);
            // Header row of the detail group: the first column stays empty and each column title
            // gets the current DataUnit appended in brackets.
            var ih = new ListViewItem(gp1)
            {
                Tag = "ContactHeader",
                Text = ""
            };
            ih.SubItems.Add(GetLangResourcesShowStr("Cycles") + "(" + DataUnit + ")");
            ih.SubItems.Add(GetLangResourcesShowStr("SetPoint") + "(" + DataUnit + ")");
            ih.SubItems.Add(GetLangResourcesShowStr("Disconnect") + "(" + DataUnit + ")");
            ih.SubItems.Add(GetLangResourcesShowStr("Close") + "(" + DataUnit + ")");
            ih.SubItems.Add(GetLangResourcesShowStr("DifferentialGap") + "(" + DataUnit + ")");
            item.Add(ih);
            ih.Font = new System.Drawing.Font("Lucida Sans Unicode", 9, System.Drawing.FontStyle.Bold);
            var resultPoints = new List<DIContactResultPoint>();
            // Flattens the points of every contact result list into one list, so the grouping
            // below spans all lists.
            for (var i = 0; i < result.ResultData.ContactResultPointLists.Count; i++)
            {
                for (var j = 0; j < result.ResultData.ContactResultPointLists[i].ResultPoints.Count; j++)
                {
                    resultPoints.Add(result.ResultData.ContactResultPointLists[i].ResultPoints[j]);
                }
            }
            // Yields one group per distinct SetValue and RepeatIndex pair, in first-seen order;
            // two setpoints with three repeats each give six detail rows.
            var data = resultPoints.GroupBy(t => t.SetValue).SelectMany(t => t.GroupBy(g => g.RepeatIndex)); //取每一个key对应的list,list再分
            foreach (var dataGrp in data)
            {
                //每一行值
                var id = new ListViewItem(gp1)
                {
                    Tag = "ContactData",
                    Text = ""
                };
                // RepeatIndex is zero-based, so it is shown plus one; with zero decimals the
                // overload uses plain ToString, giving "1" for the first cycle.
                id.SubItems.Add(GetValidValue(dataGrp.ElementAt(0).RepeatIndex + 1, 0));
                // The decimal count is taken from the first flattened point and applied to every
                // row, not from the point in this group.
                id.SubItems.Add(GetValidValue(Math.Round(dataGrp.ElementAt(0).SetValue, resultPoints[0].ActionValueDecimals),
                    resultPoints[0].ActionValueDecimals));
                // Only the first Open and the first Closed point of the cycle are used; a missing
                // state shows "----".
                var fist = dataGrp.FirstOrDefault(t => t.SWState == SwitchStatus.Open);
                id.SubItems.Add(fist == null ? "----" : GetValidValue(fist.ActionValue, fist.ActionValueDecimals));
                var second = dataGrp.FirstOrDefault(t => t.SWState == SwitchStatus.Closed);
                id.SubItems.Add(second == null ? "----" : GetValidValue(second.ActionValue, second.ActionValueDecimals));
                // Gap is Closed minus Open and needs both points; Open at 10.2 and Closed at 9.8
                // give -0.4.
                id.SubItems.Add(second != null && fist != null
                    ? GetValidValue(
                        Math.Round(second.ActionValue - fist.ActionValue, resultPoints[0].ActionValueDecimals),
                        resultPoints[0].ActionValueDecimals)
                    : "----");
                item.Add(id);
            }
            var gpt = new ListViewGroup
            {
                Tag = "ContactTotal",
                Header = GetLangResourcesShowStr("TestResultOfElectricContact"),
                HeaderAlignment = HorizontalAlignment.Left
            };
            // The summary group and its header row are inserted at index 0, so the summary appears
            // above the detail group.
            group.Insert(0, gpt);
            var ith = new ListViewItem(gpt) { Text = "" };
            ith.SubItems.Add(GetLangResourcesShowStr("SetPoint"));
            ith.SubItems.Add(GetLangResourcesShowStr("Tolerance"));
            ith.SubItems.Add(GetLangResourcesShowStr("SetPointError"));
            ith.SubItems.Add(GetLangResourcesShowStr("DifferentialGap"));
            ith.SubItems.Add(GetLangResourcesShowStr("Repetitive"));
            ith.Font = new System.Drawing.Font("Lucida Sans Unicode", 9, System.Drawing.FontStyle.Bold);
            item.Insert(0, ith);
            // One summary row per distinct SetValue, covering all of its cycles and both switch
            // states.
            var datas = resultPoints.GroupBy(t => t.SetValue);
            foreach (var dataGrp in datas)
            {
                var it = new ListViewItem(gpt)
                {
                    Tag = "ContactTotalData",
                    Text = ""
                };
                // Uses the set-value decimals of the first point with this SetValue.
                it.SubItems.Add(GetValidValue(dataGrp.Key, DataUnit,
                    resultPoints.Find(t => t.SetValue == dataGrp.Key).SetValueDecimals));
                if (result.DUTInstrument.Category == InstrumentCategory.Switch)
                {
                    // For a Switch the stored setpoint error is shown as it stands, followed by
                    // the output unit name, without decimal formatting.
                    var v_setPointError = (result.DUTInstrument as DIInstrumentSwitch).SetpointError;
                    it.SubItems.Add(v_setPointError + result.DUTInstrument.OutputInfo.Unit.Name);
                }
                else
                {
                    if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out var errorValue))
                    {
                        // Tolerance is the accuracy taken as a percent of the output span: Urv
                        // 100, Lrv 0 and accuracy "1.0" give 1.0, BridgeBox or Contact raise it to
                        // 1.5, and Thermistor always gives 2. Accuracy text that does not parse
                        // shows "----".
                        var setPointError = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * errorValue * 0.01;
                        if (result.DUTInstrument.Category == InstrumentCategory.BridgeBox || result.DUTInstrument.Category == InstrumentCategory.Contact)
                        {
                            setPointError = setPointError * 1.5;
                        }
                        if (result.DUTInstrument.Category == InstrumentCategory.Thermistor)
                        {
                            setPointError = 2;
                        }
                        var spe = Math.Round(setPointError, resultPoints[0].ActionValueDecimals);
                        it.SubItems.Add(GetValidValue(spe, DataUnit, resultPoints[0].ActionValueDecimals));//设定点误差
                    }
                    else
                    {
                        it.SubItems.Add("----");
                    }
                }
                var ddata = dataGrp.GroupBy(t => t.RepeatIndex); //取每一个key对应的list再分
                var vWork = new List<double>();
                var vReturn = new List<double>();
                foreach (var dd in ddata)
                {
                    // A missing state becomes NaN, which carries through the arithmetic below and
                    // makes both values for that cycle NaN.
                    var on = dd.FirstOrDefault(t => t.SWState == SwitchStatus.Open)?.ActionValue ?? double.NaN;
                    var off = dd.FirstOrDefault(t => t.SWState == SwitchStatus.Closed)?.ActionValue ?? double.NaN;
                    var setpoint = dd.FirstOrDefault(t => t.SWState == SwitchStatus.Open)?.SetValue ?? double.NaN;
                    // vWork is Closed minus Open; vReturn is the midpoint minus the setpoint. Open
                    // 10.2, Closed 9.8 and setpoint 10 give -0.4 and 0.0.
                    vWork.Add(Math.Round(off - on, dataGrp.ElementAt(0).ActionValueDecimals));
                    vReturn.Add(Math.Round((on + off) / 2 - setpoint, dataGrp.ElementAt(0).ActionValueDecimals));
                }
                if (result.DUTInstrument.Category == InstrumentCategory.Switch)
                {
                    // For a Switch the error comes from the single point, across all cycles and
                    // both states, that is furthest from its set value. It is shown signed as
                    // Action minus Set.
                    var maxMinError = dataGrp.OrderByDescending(t => Math.Abs(t.SetValue - t.ActionValue)).First();
                    it.SubItems.Add(GetValidValue(Math.Round(maxMinError.ActionValue - maxMinError.SetValue, resultPoints[0].ActionValueDecimals), DataUnit, resultPoints[0].ActionValueDecimals));
                }
                else
                {
                    // Otherwise the midpoint deviation with the largest magnitude is shown,
                    // keeping its sign.
                    it.SubItems.Add(GetValidValue(Math.Round(vReturn.OrderByDescending(t => Math.Abs(t)).First(), resultPoints[0].ActionValueDecimals), DataUnit, resultPoints[0].ActionValueDecimals));
                }
                // The differential gap column shows the cycle gap with the largest magnitude,
                // keeping its sign.
                it.SubItems.Add(GetValidValue(Math.Round(vWork.OrderByDescending(t => Math.Abs(t)).First(), resultPoints[0].ActionValueDecimals), DataUnit, resultPoints[0].ActionValueDecimals));
                // Repeatability is the spread (max minus min) of action values across cycles for
                // each switch state; the larger spread is reported.
                var groups = dataGrp.GroupBy(t => t.SWState); //取每一个key对应的list,list再分
                var v = new List<double>();
                foreach (var atc in groups)
                {
                    var max = atc.Max(t => t.ActionValue);
                    var min = atc.Min(t => t.ActionValue);
                    v.Add(Math.Round(max - min, resultPoints[0].ActionValueDecimals));
                }
                it.SubItems.Add(GetValidValue(v.Max(t => Math.Abs(t)), DataUnit, resultPoints[0].ActionValueDecimals));
                item.Add(it);
            }
            // BeginUpdate suspends repainting while everything is added; groups are added before
            // the items that belong to them.
            lv.BeginUpdate();
            lv.Groups.AddRange(group.ToArray());
            lv.Items.AddRange(item.ToArray());
            lv.EndUpdate();
        }
        /// <summary>
        /// 获取不为空的结果字符
        /// </summary>
        /// <param name="x">值</param>
        /// <returns>字符串结果</returns>
        public string GetValidValue(string x)
        {
            // The NaN check compares against NaN's text in the current culture, and any text
            // containing "Infinity" is also replaced.
            return !string.IsNullOrEmpty(x) && !x.Contains("Infinity") && !x.Contains(double.NaN.ToString()) ? x : "----";
        }
        /// <summary>
        /// 获取不为空的结果字符
        /// </summary>
        /// <param name="x">值</param>
        /// <param name="unit">标志</param>
        /// <param name="f">保留小数位数</param>
        /// <returns>字符串结果</returns>
        public string GetValidValue(double x, string unit, double f)
        {
            // With zero decimals or a "%" unit the value is written with default ToString and the
            // decimal count is ignored. Equals is called on unit, so unit must not be null.
            if (f == 0 || unit.Equals("%"))
            {
                return !(double.IsInfinity(x) || double.IsNaN(x)) ? x + unit : "----";
            }

            // Builds a composite format from the decimal count: f = 2 gives "{0:F2}", so 3.14159
            // becomes "3.14" followed by the unit.
            var s = string.Format(@"0:F{0}", f);
            var strResult = string.Format("{" + s + "}", x);
            return !(double.IsInfinity(x) || double.IsNaN(x)) ? strResult + unit : "----";
        }
        /// <summary>
        /// 获取不为空的结果字符
        /// </summary>
        /// <param name="x">值</param>
        /// <param name="f">保留小数位数</param>
        /// <returns>字符串结果</returns>
        public string GetValidValue(double x, double f)
        {
            // Same rule as the overload above, but without a unit suffix.
            if (f == 0)
            {
                return !(double.IsInfinity(x) || double.IsNaN(x)) ? x.ToString() : "----";
            }

            var s = string.Format(@"0:F{0}", f);
            var strResult = string.Format("{" + s + "}", x);
            return !(double.IsInfinity(x) || double.IsNaN(x)) ? strResult : "----";
        }
        /// <summary>
        /// 清除结果
        /// </summary>
        /// <param name="lv">ListView结果显示控件</param>
        public void ClearResultData(ListView lv)
        {
            // Removes the columns and items only; the groups added by FilledContactResultData are
            // not cleared here.
            lv.Columns.Clear();
            lv.Items.Clear();
        }
        /// <summary>
        /// 初始化条幅
        /// </summary>
        private void InitializeHeader()
        {
            // Every Label in the first panel whose Name contains "Temp" is reset to a five-dash
            // placeholder.
            for (var i = 0; i < tableLayoutPanel1.Controls.Count; i++)
            {
                if (tableLayoutPanel1.Controls[i] is Label)
                {
                    if ((tableLayoutPanel1.Controls[i] as Label)?.Name.Contains("Temp") ?? false)
                    {
                        if ((tableLayoutPanel1.Controls[i] as Label) != null)
                            (tableLayoutPanel1.Controls[i] as Label).Text = @"-----";
                    }
                }
            }

            // The same reset is applied to the labels of the second panel.
            for (var i = 0; i < tableLayoutPanel2.Controls.Count; i++)
            {
                if (tableLayoutPanel2.Controls[i] is Label)
                {
                    if ((tableLayoutPanel2.Controls[i] as Label)?.Name.Contains("Temp") ?? false)
                    {
                        if ((tableLayoutPanel2.Controls[i] as Label) != null)
                            (tableLayoutPanel2.Controls[i] as Label).Text = @"-----";
                    }
                }
            }
        }
        #endregion 导出函数
    }
}
