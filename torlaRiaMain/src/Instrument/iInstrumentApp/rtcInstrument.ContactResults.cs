/*
 * Fills a WinForms ListView with switch-contact test results and formats the numbers for display.
 * FilledContactResultData flattens every result point into one list and builds two groups from it.
 * One group is a per-cycle table of trip values for each setpoint and repeat. The other holds one
 * summary row per setpoint with tolerance, setpoint error, differential gap and repeatability, and
 * this summary group is listed first. The GetValidValue overloads show NaN or infinite values as
 * "----"; such values arise when a cycle lacks an open or closed reading. InitializeHeader resets
 * labels whose names contain "Temp".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using torlaRia.Main.Resource;
namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class rtcInstrument : Form
    {
        /// <summary>
        /// Builds all groups and rows in local lists first and adds them to the list view in one
        /// batch at the end, so the control is untouched until the data is complete. Values are
        /// labelled with DataUnit, except the switch tolerance, which uses the instrument's output
        /// unit name.
        /// </summary>
        public void FilledContactResultData(ListView lv, Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIResult result)
        {
            List<ListViewItem> lvis = new List<ListViewItem>();
            List<ListViewGroup> lvgs = new List<ListViewGroup>();

            // With no point lists the method returns before anything is added, so lv keeps
            // whatever it already showed.
            if (result == null || result.ResultData == null || result.ResultData.ContactResultPointLists == null || result.ResultData.ContactResultPointLists.Count <= 0) return;

            #region Contact
            ListViewGroup lvgSto = new ListViewGroup();
            lvgSto.Tag = "Contact";
            lvgSto.Header = iResource.GetString("ElectricalContactData");
            lvgSto.HeaderAlignment = HorizontalAlignment.Left;
            lvgs.Add(lvgSto);

            ListViewItem index = new ListViewItem(lvgSto);
            index.Tag = "ContactHeader";

            index.Text = "";
            index.SubItems.Add(iResource.GetString("Cycles") + "(" + DataUnit + ")");
            index.SubItems.Add(iResource.GetString("SetPoint") + "(" + DataUnit + ")");
            index.SubItems.Add(iResource.GetString("Disconnect") + "(" + DataUnit + ")");
            index.SubItems.Add(iResource.GetString("Close") + "(" + DataUnit + ")");
            index.SubItems.Add(iResource.GetString("DifferentialGap") + "(" + DataUnit + ")");
            lvis.Add(index);
            index.Font = new System.Drawing.Font("Lucida Sans Unicode", 9, System.Drawing.FontStyle.Bold);

            var contactSWData = new List<Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIContactResultPoint>();

            for (int i = 0; i < result.ResultData.ContactResultPointLists.Count; i++)
            {
                for (int j = 0; j < result.ResultData.ContactResultPointLists[i].ResultPoints.Count; j++)
                {
                    contactSWData.Add(result.ResultData.ContactResultPointLists[i].ResultPoints[j]);
                }
            }
            // Groups by exact SetValue, then by RepeatIndex inside each setpoint, giving one row
            // per setpoint and cycle in order of first appearance.
            var contactGrp = contactSWData.GroupBy(t => t.SetValue).SelectMany(t => t.GroupBy(g => g.RepeatIndex));
            foreach (var dataGrp in contactGrp)
            {
                var l = new ListViewItem(lvgSto);
                l.Tag = "ContactData";
                l.Text = "";
                l.SubItems.Add(GetValidValue(dataGrp.ElementAt(0).RepeatIndex + 1, 0));
                // Decimals come from the first point of the whole flattened list and are used for
                // every row.
                l.SubItems.Add(GetValidValue(Math.Round(dataGrp.ElementAt(0).SetValue, contactSWData[0].ActionValueDecimals), contactSWData[0].ActionValueDecimals));
                var swc = dataGrp.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Open);
                l.SubItems.Add(swc == null ? "----" : GetValidValue(swc.ActionValue, swc.ActionValueDecimals));
                var swd = dataGrp.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Closed);
                l.SubItems.Add(swd == null ? "----" : GetValidValue(swd.ActionValue, swd.ActionValueDecimals));
                // The differential is closed minus open. For example, open at 10.2 and closed at
                // 10.8 gives 0.6; if either reading is missing the cell shows "----".
                l.SubItems.Add(((swd == null) || (swc == null)) ? "----" : GetValidValue(Math.Round(swd.ActionValue - swc.ActionValue, contactSWData[0].ActionValueDecimals), contactSWData[0].ActionValueDecimals));
                lvis.Add(l);
            }
            #endregion

            #region
            ListViewGroup lvgTot = new ListViewGroup();
            lvgTot.Tag = "ContactTotal";
            lvgTot.Header = iResource.GetString("TestResultOfElectricContact");
            lvgTot.HeaderAlignment = HorizontalAlignment.Left;
            // Inserted at index 0 so the summary group precedes the Contact group; its header item
            // is likewise inserted at the front of lvis.
            lvgs.Insert(0, lvgTot);

            ListViewItem lvit = new ListViewItem(lvgTot);
            lvit.Text = "";
            lvit.SubItems.Add(iResource.GetString("SetPoint"));
            lvit.SubItems.Add(iResource.GetString("Tolerance"));
            lvit.SubItems.Add(iResource.GetString("SetPointError"));
            lvit.SubItems.Add(iResource.GetString("DifferentialGap"));
            lvit.SubItems.Add(iResource.GetString("Repetitive"));
            lvit.Font = new System.Drawing.Font("Lucida Sans Unicode", 9, System.Drawing.FontStyle.Bold);

            lvis.Insert(0, lvit);

            var swGrp = contactSWData.GroupBy(t => t.SetValue);
            foreach (var dataGrp in swGrp)
            {
                var l = new ListViewItem(lvgTot);
                l.Tag = "ContactTotalData";
                l.Text = "";
                // Find always succeeds here because the key was taken from the same list; it
                // supplies the setpoint's own decimal count.
                l.SubItems.Add(GetValidValue(dataGrp.Key, DataUnit, contactSWData.Find(t => t.SetValue == dataGrp.Key).SetValueDecimals));
                if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Switch)
                {
                    double SetpointError = (result.DUTInstrument as Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentSwitch).SetpointError;
                    l.SubItems.Add(SetpointError.ToString() + result.DUTInstrument.OutputInfo.Unit.Name);
                }
                else
                {
                    double valueAccuracy;
                    // Accuracy is a string read with the invariant culture and is treated as a
                    // percentage of the output span; if it does not parse, the tolerance cell
                    // shows "----".
                    bool dynaErr = double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out valueAccuracy);
                    if (dynaErr)
                    {
                        // Example: Urv 100, Lrv 0 and accuracy "1.5" give 1.5; a BridgeBox or
                        // Contact category then scales this to 2.25.
                        double sm = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * valueAccuracy * 0.01;

                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.BridgeBox ||
                            result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Contact)
                        {
                            sm *= 1.5;
                        }
                        if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Thermistor)
                        {
                            // For thermistors the span-based value is replaced by a fixed 2, but
                            // only when the accuracy string parsed.
                            sm = 2;
                        }
                        double mres = Math.Round(sm, contactSWData[0].ActionValueDecimals);
                        l.SubItems.Add(GetValidValue(mres, DataUnit, contactSWData[0].ActionValueDecimals));
                    }
                    else
                    {
                        l.SubItems.Add("----");
                    }
                }

                var repeatGrp = dataGrp.GroupBy(t => t.RepeatIndex);
                List<double> repeatCCDiv = new List<double>();
                List<double> repeatCCDivBot = new List<double>();
                foreach (var rc in repeatGrp)
                {
                    // A cycle without an Open or Closed point yields NaN here, and the NaN carries
                    // into both per-cycle figures below.
                    double ct = rc.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Open)?.ActionValue ?? double.NaN;
                    double dt = rc.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Closed)?.ActionValue ?? double.NaN;
                    double sp = rc.FirstOrDefault(t => t.SWState == Selbera.Comm.Devices.PCB.Task.Types.SwitchStatus.Open)?.SetValue ?? double.NaN;
                    // Per cycle, the gap is closed minus open and the midpoint error is the
                    // midpoint minus the setpoint. Example: open 10.2, closed 10.8 and setpoint
                    // 10.0 give a gap of 0.6 and an error of 0.5.
                    repeatCCDiv.Add(Math.Round(dt - ct, dataGrp.ElementAt(0).ActionValueDecimals));
                    repeatCCDivBot.Add(Math.Round((ct + dt) / 2.0 - sp, dataGrp.ElementAt(0).ActionValueDecimals));
                }

                if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Switch)
                {
                    // For switches the error comes from the single point farthest from its
                    // setpoint, shown with its sign as action minus set.
                    var dpc = dataGrp.OrderByDescending(t => Math.Abs((t.SetValue - t.ActionValue))).First();
                    l.SubItems.Add(GetValidValue(Math.Round(dpc.ActionValue - dpc.SetValue, contactSWData[0].ActionValueDecimals), DataUnit, contactSWData[0].ActionValueDecimals));
                }
                else
                {
                    // Picks the cycle error with the largest magnitude, keeping its sign. The
                    // default double ordering sorts NaN below every number, so "----" appears only
                    // when every cycle lacks a reading.
                    l.SubItems.Add(GetValidValue(Math.Round(repeatCCDivBot.OrderByDescending(t => Math.Abs(t)).First(), contactSWData[0].ActionValueDecimals), DataUnit, contactSWData[0].ActionValueDecimals));
                }
                l.SubItems.Add(GetValidValue(Math.Round(repeatCCDiv.OrderByDescending(t => Math.Abs(t)).First(), contactSWData[0].ActionValueDecimals), DataUnit, contactSWData[0].ActionValueDecimals));

                var swcGrp = dataGrp.GroupBy(t => t.SWState);
                var contactMaxMin = new List<double>();
                // Repeatability is the spread of action values across cycles for each switch
                // state. Example: open readings 10.1 and 10.3 with closed readings 10.8 and 10.9
                // give 0.2 and 0.1, so 0.2 is shown.
                foreach (var swc in swcGrp)
                {
                    var max = swc.Max(t => t.ActionValue);
                    var min = swc.Min(t => t.ActionValue);
                    contactMaxMin.Add(Math.Round((max - min), contactSWData[0].ActionValueDecimals));
                }

                l.SubItems.Add(GetValidValue(contactMaxMin.Max(t => Math.Abs(t)), DataUnit, contactSWData[0].ActionValueDecimals));
                lvis.Add(l);
            }
            #endregion

            // BeginUpdate/EndUpdate bracket the bulk adds so the control redraws once.
            lv.BeginUpdate();

            lv.Groups.AddRange(lvgs.ToArray());
            lv.Items.AddRange(lvis.ToArray());

            lv.EndUpdate();
        }

        public string GetValidValue(string x)
        {
            // Rejects null, empty, or text containing "Infinity" or the current culture's NaN
            // text.
            return !string.IsNullOrEmpty(x) && !x.Contains("Infinity") && !x.Contains(Double.NaN.ToString()) ? x : "----";
        }

        public string GetValidValue(double x, string unit, double f)
        {
            // With zero decimals, or a percent unit, the value is printed with default formatting
            // and no fixed decimal count.
            if (f == 0.0 || unit.Equals("%"))
            {
                return !double.IsInfinity(x) && !double.IsNaN(x) ? x.ToString() + unit : "----";
            }
            else
            {
                // Builds a composite format from the decimal count. For example, f = 2 gives
                // "{0:F2}", so 3.14159 becomes "3.14" in the current culture.
                var arr = string.Format("0:F{0}", f);
                var px = string.Format("{" + arr + "}", x);
                return !double.IsInfinity(x) && !double.IsNaN(x) ? px + unit : "----";
            }
        }

        public string GetValidValue(double x, double f)
        {
            // Same rules as the unit overload, without appending a unit; used for cycle numbers
            // and per-cycle readings.
            if (f == 0.0)
            {
                return !double.IsInfinity(x) && !double.IsNaN(x) ? x.ToString() : "----";
            }
            else
            {
                var arr = string.Format("0:F{0}", f);
                var px = string.Format("{" + arr + "}", x);
                return !double.IsInfinity(x) && !double.IsNaN(x) ? px : "----";
            }
        }

        /// <summary>
        /// Removes columns and items, so the view is empty before it is filled again.
        /// </summary>
        public void ClearResultData(ListView lv)
        {
            lv.Columns.Clear();
            lv.Items.Clear();
        }

        private void InitializeHeader()
        {
            // Only direct children of each panel are checked. Matching labels get five dashes,
            // unlike the four used for missing values elsewhere.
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
    }
}
