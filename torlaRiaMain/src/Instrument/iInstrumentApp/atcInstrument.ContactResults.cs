/*
 * Fills a WinForms ListView with electrical-contact test results and formats numbers for display.
 * FilledContactResultData flattens every contact result point, builds a detail group with one row
 * per set value and repeat, then puts a summary group in front with one row per set value. The
 * summary row shows tolerance, set-point error, differential gap and repeatability. The
 * GetValidValue overloads turn doubles into fixed-decimal strings and show "----" for NaN or
 * infinity. ClearResultData and InitializeHeader reset the list view and the temperature labels.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Selbera.Comm.Devices.ATC.Task.Serialization.DIResults;
using DIContactResultPoint = Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIContactResultPoint;
using System.Linq;
using Selbera.Comm.Devices.ATC.Task;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using System;
using System.Globalization;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class atcInstrument : Form
    {
        #region ICImport
        /// <summary>
        /// Adds groups and rows to lv and leaves it untouched when result, its data or its contact
        /// lists are null or empty. Groups and rows are gathered in local lists and added in one
        /// batch at the end.
        /// </summary>
        public void FilledContactResultData(ListView lv, ATC.Documenting.Serialization.DIResults.DIResult result)
        {
            List<ListViewItem> items = new List<ListViewItem>();
            List<ListViewGroup> lis = new List<ListViewGroup>();
            if (result == null || result.ResultData == null || result.ResultData.ContactResultPointLists == null
                || result.ResultData.ContactResultPointLists.Count <= 0)
            {
                return;
            }

            //填充电接点结果数据

            ListViewGroup g3 = new ListViewGroup();
            g3.Tag = "Contact";
            g3.Header = GetLangResourcesShowStr("ElectricalContactData");
            g3.HeaderAlignment = HorizontalAlignment.Left;
            lis.Add(g3);
            ListViewItem item2 = new ListViewItem(g3);
            item2.Tag = "ContactHeader";
            item2.Text = string.Empty;
            item2.SubItems.Add(GetLangResourcesShowStr("Cycles") + "(" + DataUnit + ")");
            item2.SubItems.Add(GetLangResourcesShowStr("SetPoint") + "("+ DataUnit + ")");
            item2.SubItems.Add(GetLangResourcesShowStr("Disconnect")+"(" + DataUnit + ")");
            item2.SubItems.Add(GetLangResourcesShowStr("Close") + "(" + DataUnit + ")");
            item2.SubItems.Add(GetLangResourcesShowStr("DifferentialGap") + "(" + DataUnit + ")");
            items.Add(item2);

            item2.Font = new System.Drawing.Font("Lucida Sans Unicode",9F, System.Drawing.FontStyle.Bold);

            List<DIContactResultPoint> pointlis = new List<DIContactResultPoint>();

            // Flattens all contact lists into one list so that the grouping below spans every
            // list, not each list separately.
            for (int i = 0; i < result.ResultData.ContactResultPointLists.Count; i++)
            {
                for (int j = 0; j < result.ResultData.ContactResultPointLists[i].ResultPoints.Count; j++)
                {
                    pointlis.Add(result.ResultData.ContactResultPointLists[i].ResultPoints[j]);
                }
            }

            // Groups by set value, then by repeat index inside each set value, and makes one
            // detail row per inner group. For example, set values 1.0 and 2.0 with repeats 0 and 1
            // give four rows.
            foreach (var item in pointlis.GroupBy(t => t.SetValue).SelectMany(t=>t.GroupBy(g=>g.RepeatIndex)))
            {
                ListViewItem item1 = new ListViewItem(g3);
                item1.Tag = "ContactData";
                item1.Text = string.Empty;
                item1.SubItems.Add(GetValidValue(item.ElementAt(0).RepeatIndex + 1,  0d));//加1由0开始内部存储修正为1开始的显示
                // The decimal count comes from the first point of the whole flattened list and is
                // used for every row's numbers.
                item1.SubItems.Add(GetValidValue(Math.Round(item.ElementAt(0).SetValue,pointlis[0].ActionValueDecimals),pointlis[0].ActionValueDecimals));
                
                // The Open-state point fills the Disconnect column and the Closed-state point
                // fills the Close column. A missing state shows "----".
                var ce = item.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Open);
                item1.SubItems.Add(ce == null ? "----" : GetValidValue(ce.ActionValue,ce.ActionValueDecimals));
                
                
                var ce1 = item.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Closed);
                item1.SubItems.Add(ce1 == null ? "----" : GetValidValue(ce1.ActionValue,ce1.ActionValueDecimals));
                // Differential gap is Closed minus Open, shown only when both exist. For example,
                // closed 5.30 and open 5.10 give 0.20.
                item1.SubItems.Add(ce1 != null && ce != null ? GetValidValue(Math.Round(ce1.ActionValue - ce.ActionValue,pointlis[0].ActionValueDecimals),pointlis[0].ActionValueDecimals) : "----");
                items.Add(item1);
            }

            ListViewGroup g4 = new ListViewGroup();
            g4.Tag = "ContactTotal";
            g4.Header = GetLangResourcesShowStr("TestResultOfElectricContact");
            g4.HeaderAlignment = HorizontalAlignment.Left;
            // Inserting at index 0 puts the summary group and its header row ahead of the detail
            // group. Its data rows are appended later but are tied to g4, so they appear under
            // that group.
            lis.Insert(0, g4);
            ListViewItem item4 = new ListViewItem(g4);
            item4.Text = string.Empty;
            item4.SubItems.Add(GetLangResourcesShowStr("SetPoint"));
            item4.SubItems.Add(GetLangResourcesShowStr("Tolerance"));
            item4.SubItems.Add(GetLangResourcesShowStr("SetPointError"));
            item4.SubItems.Add(GetLangResourcesShowStr("DifferentialGap"));
            item4.SubItems.Add(GetLangResourcesShowStr("Repetitive"));
            item4.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold);
            items.Insert(0, item4);


            foreach (var dataGrp in pointlis.GroupBy(t => t.SetValue))
            {
                ListViewItem item5 = new ListViewItem(g4);
                item5.Tag = "ContactTotalData";
                item5.Text = string.Empty;
                // Set-point decimals come from the first point that has this set value, and the
                // unit is appended.
                item5.SubItems.Add(GetValidValue(dataGrp.Key, DataUnit, (double)pointlis.Find(t=>t.SetValue == dataGrp.Key).SetValueDecimals));
                // For switches the tolerance is the instrument's SetpointError followed by the
                // output unit name, without fixed-decimal formatting.
                if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Switch)
                {
                    double ds = (result.DUTInstrument as DIInstrumentSwitch).SetpointError;
                    item5.SubItems.Add(ds.ToString() + result.DUTInstrument.OutputInfo.Unit.Name);
                }
                else
                {
                    double accuracy = 0.0;
                    // Accuracy is a string parsed with the invariant culture and used as a percent
                    // of the output span. For example, Lrv 0, Urv 10 and accuracy "1.5" give 0.15.
                    // Bridge boxes and contacts scale this to 0.225, and thermistors replace it
                    // with a fixed 2. A parse failure shows "----".
                    if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out accuracy))
                    {
                        double per = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * accuracy * 0.01;
                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.BridgeBox || result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Contact)
                        {
                            per *= 1.5;
                        }
                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Thermistor)
                        {
                            per = 2d;
                        }
                        double adt = Math.Round(per, pointlis[0].ActionValueDecimals);
                        item5.SubItems.Add(GetValidValue(adt, DataUnit, pointlis[0].ActionValueDecimals));
                    }
                    else
                    {
                        item5.SubItems.Add("----");
                    }
                }

                //计算重复性误差

                var grps = dataGrp.GroupBy(t => t.RepeatIndex);
                List<double> RepetitionLis = new List<double>();
                List<double> yjcLis = new List<double>();
                foreach (var conGrp in grps)
                {
                    // For each repeat this reads the Open and Closed action values and the set
                    // value. A state that is missing becomes NaN, which carries into the sums
                    // below.
                    double clouse = conGrp.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Open)?.ActionValue ?? double.NaN;
                    double clode = conGrp.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Closed)?.ActionValue ?? double.NaN;
                    double sp = conGrp.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Open)?.SetValue ?? double.NaN;

                    // Per-repeat gap, Closed minus Open.
                    RepetitionLis.Add(Math.Round(clode - clouse,dataGrp.ElementAt(0).ActionValueDecimals));

                    // Per-repeat midpoint error. For example, open 4.9, closed 5.3 and set 5.0
                    // give 5.1 - 5.0 = 0.1.
                    yjcLis.Add(Math.Round((clouse + clode) / 2 - sp, dataGrp.ElementAt(0).ActionValueDecimals));
                }


                // For switches, the set-point error is the signed action minus set value of the
                // single point farthest from its set value. For other categories it is the
                // per-repeat midpoint error with the largest magnitude, keeping its sign.
                if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Switch)
                {
                    var dm = dataGrp.OrderByDescending(t => Math.Abs(t.SetValue - t.ActionValue)).First();
                    item5.SubItems.Add(GetValidValue(Math.Round(dm.ActionValue - dm.SetValue, pointlis[0].ActionValueDecimals), DataUnit, pointlis[0].ActionValueDecimals));
                }
                else
                {
                    item5.SubItems.Add(GetValidValue(Math.Round(yjcLis.OrderByDescending(t => Math.Abs(t)).First(), pointlis[0].ActionValueDecimals), DataUnit, pointlis[0].ActionValueDecimals));
                }
                // The differential-gap column shows the per-repeat gap with the largest magnitude,
                // keeping its sign.
                item5.SubItems.Add( GetValidValue(Math.Round(RepetitionLis.OrderByDescending(t => Math.Abs(t)).First(), pointlis[0].ActionValueDecimals), DataUnit, pointlis[0].ActionValueDecimals));

                //back

                var rgrps = dataGrp.GroupBy(t => t.SWState);
                List<double> backLis = new List<double>();
                foreach (var ss in rgrps)
                {
                    double max= ss.Max(t => t.ActionValue);
                    double min = ss.Min(t => t.ActionValue);
                    backLis.Add(Math.Round(max - min, pointlis[0].ActionValueDecimals));
                }
                item5.SubItems.Add(GetValidValue(backLis.Max(t=>Math.Abs(t)), DataUnit, pointlis[0].ActionValueDecimals));

                items.Add(item5);
            }

            // BeginUpdate and EndUpdate stop repainting while the groups and items are added in
            // bulk.
            lv.BeginUpdate();
            lv.Groups.AddRange(lis.ToArray());
            lv.Items.AddRange(items.ToArray());
            lv.EndUpdate();
        }
        public string GetValidValue(string x)
        {
            // Checks the text form. Text that is empty, contains "Infinity" or contains NaN's
            // current-culture text becomes "----".
            return !string.IsNullOrEmpty(x) && !x.Contains("Infinity") && !x.Contains(double.NaN.ToString()) ? x : "----";
        }
        public string GetValidValue(double x, string unit, double f)
        {
            // When f is zero or the unit is "%", the value is written with default ToString and no
            // fixed decimals. Otherwise f builds a format such as "{0:F2}", so 3.14159 with unit
            // "bar" becomes "3.14bar".
            if (f == 0 || unit.Equals("%"))
            {
                return !double.IsInfinity(x) && !double.IsNaN(x) ? x + unit : "----";
            }
            else
            {
                string format = string.Format("0:F{0}", f);
                string val = string.Format("{" + format + "}", x);

                return !double.IsInfinity(x) && !double.IsNaN(x) ? val + unit : "----";
            }
        }
        public string GetValidValue(double x, double f)
        {
            // Same rules as the overload above but with no unit appended.
            if (f == 0)
            {
                return !double.IsInfinity(x) && !double.IsNaN(x) ? x.ToString() : "----";
            }
            else
            {
                string format = string.Format("0:F{0}", f);
                string val = string.Format("{" + format + "}", x);

                return !double.IsInfinity(x) && !double.IsNaN(x) ? val : "----";
            }
        }
        public void ClearResultData(ListView lv)
        {
            // Removes the columns as well as the items, so columns must be rebuilt before results
            // are shown again.
            lv.Columns.Clear();
            lv.Items.Clear();
        }

        /// <summary>
        /// Sets every Label whose Name contains "Temp" to "-----". Only direct children of the two
        /// table layout panels are checked, and other controls are left alone.
        /// </summary>
        private void InitializeHeader()
        {
            for (int i = 0; i < tableLayoutPanel1.Controls.Count; i++)
            {
                if (tableLayoutPanel1.Controls[i] is Label)
                {
                    if ((tableLayoutPanel1.Controls[i] as Label).Name.Contains("Temp"))
                    {
                        (tableLayoutPanel1.Controls[i] as Label).Text = "-----";
                    }
                }
            }
            for (int i = 0; i < tableLayoutPanel2.Controls.Count; i++)
            {
                if (tableLayoutPanel2.Controls[i] is Label)
                {
                    if ((tableLayoutPanel2.Controls[i] as Label).Name.Contains("Temp"))
                    {
                        (tableLayoutPanel2.Controls[i] as Label).Text = "-----";
                    }
                }
            }
        }
        #endregion
    }
}
