/*
 * Fills a results ListView with the electrical-contact test results of one DIResult and resets the
 * temperature labels of the form's header. FilledContactResultData gathers every contact result
 * point into one list. It then builds two groups: a per-cycle table with one row per set value and
 * repeat, and a summary group placed first with one row per set value. The GetValidValue overloads
 * turn numbers into display text and show "----" for NaN or infinite values. Rows and groups are
 * collected first and added to the ListView in one batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

using Selbera.Log;
using Selbera.Comm;
using Selbera.Comm.AutoChannels;
using Selbera.Comm.Devices.CDP;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Devices.LANTAFEN;
using Selbera.Comm.Common;
using Selbera.Comm.Common.CIDP;
using Selbera.Comm.Common.CIDP.Bests;
using Selbera.Comm.Devices.ATC;
using torlaRia.Main.Resource;

using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.PCB.Task;
using Selbera.Comm.Devices.PCB.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.CalibrationPoints;
using Selbera.Comm.Devices.PCB.Task.Serialization.DeviceCalibration;
using Selbera.Comm.Devices.PCB.Task.Serialization.DeviceCalibration.Calcutaors;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;

using MeterERP;
using torlaRia.Main.Instrument.iInstrumentComm;
using torlaRia.Main.Instrument.iInstrumentData;
using torlaRia.Main.Instrument.iInstrumentAlarmLimit;
using Selbera.Comm.Devices.DPC2;


namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class IPCBInstrument : Form
    {

        #region ----- 操作ListView的方法: 填充数据/清空数据

        /// <summary>
        /// Builds the rows in local lists and touches lv only at the end, so an early return leaves
        /// the ListView unchanged.
        /// </summary>
        public void FilledContactResultData(ListView lv, DIResult result)
        {
            List<ListViewItem> listItems = new List<ListViewItem>();
            List<ListViewGroup> listGroups = new List<ListViewGroup>();

            // With no result, no result data, or an empty contact list, nothing is added to lv.
            if (result == null || result.ResultData == null || result.ResultData.ContactResultPointLists == null || result.ResultData.ContactResultPointLists.Count <= 0)
                return;

            #region ComposeContactData

            ListViewGroup cvgdcprData = new ListViewGroup();
            cvgdcprData.Tag = "Contact";
            cvgdcprData.Header = iResource.GetString("ElectricalContactData");
            cvgdcprData.HeaderAlignment = HorizontalAlignment.Left;
            listGroups.Add(cvgdcprData);

            // Header row of the per-cycle table: the first cell is blank and each column title
            // carries DataUnit in brackets.
            ListViewItem lsvHCVData = new ListViewItem(cvgdcprData);
            lsvHCVData.Tag = "ContactHeader";
            lsvHCVData.Text = "";
            lsvHCVData.SubItems.Add(iResource.GetString("Cycles") + "(" + this.DataUnit + ")");
            lsvHCVData.SubItems.Add(iResource.GetString("SetPoint") + "(" + this.DataUnit + ")");
            lsvHCVData.SubItems.Add(iResource.GetString("Disconnect") + "(" + this.DataUnit + ")");
            lsvHCVData.SubItems.Add(iResource.GetString("Close") + "(" + this.DataUnit + ")");
            lsvHCVData.SubItems.Add(iResource.GetString("DifferentialGap") + "(" + this.DataUnit + ")");
            listItems.Add(lsvHCVData);
            lsvHCVData.Font = new System.Drawing.Font(@"Lucida Sans Unicode", 9F, (FontStyle.Bold));

            // Flattens the points of every contact into one list, so all later grouping and the
            // lesMeasureData[0] decimal lookups span all contacts.
            List<DIContactResultPoint> lesMeasureData = new List<DIContactResultPoint>();
            for (int contactIndex = 0; contactIndex < result.ResultData.ContactResultPointLists.Count; contactIndex++)
            {
                for (int resultIndex = 0; resultIndex < result.ResultData.ContactResultPointLists[contactIndex].ResultPoints.Count; resultIndex++)
                {
                    lesMeasureData.Add(result.ResultData.ContactResultPointLists[contactIndex].ResultPoints[resultIndex]);
                }
            }

           // Makes one group per (SetValue, RepeatIndex) pair, ordered by first appearance. For
           // example, set 10 with repeats 0 and 1 plus set 20 with repeat 0 gives three rows.
           var measureData = from t1 in lesMeasureData
                              group t1 by t1.SetValue into grp
                              from grp2 in
                                (from t2 in grp
                                 group t2 by t2.RepeatIndex)
                              select grp2;

            foreach (var dataGrp in measureData)
            {
                ListViewItem lsvCVData = new ListViewItem(cvgdcprData);
                lsvCVData.Tag = "ContactData";
                lsvCVData.Text = "";
                // The cycle number is one-based: RepeatIndex 0 shows as "1", because f of 0
                // selects plain ToString.
                lsvCVData.SubItems.Add(GetValidValue((double)(dataGrp.ElementAt(0).RepeatIndex+1),0));
                // The set point is rounded to the first point's action-value decimals, not to its
                // own SetValueDecimals.
                lsvCVData.SubItems.Add(GetValidValue(Math.Round(dataGrp.ElementAt(0).SetValue, (int)lesMeasureData[0].ActionValueDecimals),(int)lesMeasureData[0].ActionValueDecimals));
               

                // A missing open or closed point in this cycle shows "----" in its own column and
                // in the gap column.
                var openCs = dataGrp.FirstOrDefault(t => t.SWState == SwitchStatus.Open);
                lsvCVData.SubItems.Add(openCs == null ? "----" : GetValidValue(openCs.ActionValue,openCs.ActionValueDecimals));

                var closeCs = dataGrp.FirstOrDefault(t => t.SWState == SwitchStatus.Closed);
                lsvCVData.SubItems.Add(closeCs == null ? "----" : GetValidValue(closeCs.ActionValue, closeCs.ActionValueDecimals));

                // The differential gap is close minus open, so open 9.8 and close 10.3 give 0.5.
                lsvCVData.SubItems.Add(closeCs == null || openCs == null ? "----" : GetValidValue(Math.Round(closeCs.ActionValue -  openCs.ActionValue, lesMeasureData[0].ActionValueDecimals),lesMeasureData[0].ActionValueDecimals));
               

                listItems.Add(lsvCVData);
            }
            #endregion

            #region ComposeInsertData

            // Summary group. Inserting it and its header row at index 0 places it ahead of the
            // per-cycle group, while its data rows are appended later and still display under it.
            ListViewGroup cvDataGrp = new ListViewGroup();
            cvDataGrp.Tag = "ContactTotal";
            cvDataGrp.Header = iResource.GetString("TestResultOfElectricContact");
            cvDataGrp.HeaderAlignment = HorizontalAlignment.Left;
            listGroups.Insert(0, cvDataGrp);

            ListViewItem lvtCVData = new ListViewItem(cvDataGrp);
            lvtCVData.Text = "";
            lvtCVData.SubItems.Add(iResource.GetString("SetPoint"));
            lvtCVData.SubItems.Add(iResource.GetString("Tolerance"));
            lvtCVData.SubItems.Add(iResource.GetString("SetPointError"));
            lvtCVData.SubItems.Add(iResource.GetString("DifferentialGap"));
            lvtCVData.SubItems.Add(iResource.GetString("Repetitive"));
            lvtCVData.Font = new System.Drawing.Font(@"Lucida Sans Unicode", 9F, (FontStyle.Bold));
            listItems.Insert(0, lvtCVData);

            var cmeasureData = from t1 in lesMeasureData
                               group t1 by t1.SetValue;
            foreach (var dataGrp in cmeasureData)
            {
                ListViewItem lvtCVDataGrp = new ListViewItem(cvDataGrp);
                lvtCVDataGrp.Tag = "ContactTotalData";
                lvtCVDataGrp.Text = "";
                // The set value uses the SetValueDecimals of the first point with that set value,
                // plus DataUnit.
                lvtCVDataGrp.SubItems.Add(GetValidValue(dataGrp.Key, this.DataUnit, lesMeasureData.Find(t => t.SetValue == dataGrp.Key).SetValueDecimals));

                
                // For a Switch the tolerance is the instrument's SetpointError followed by the
                // output unit name, not a value computed from the range.
                if(result.DUTInstrument.Category==InstrumentCategory.Switch)
                {
                    var swSetpoint = (result.DUTInstrument as DIInstrumentSwitch).SetpointError;
                    lvtCVDataGrp.SubItems.Add(swSetpoint.ToString() + result.DUTInstrument.OutputInfo.Unit.Name);
                }
                else
                {
                    double dPrecision = 0;

                    // Accuracy is parsed invariantly as a percent of span: Urv 100, Lrv 0 and
                    // "1.6" give 1.6. BridgeBox and Contact scale that by 1.5 to 2.4, and
                    // Thermistor always uses 2. Unparsable accuracy shows "----".
                    if (Double.TryParse(result.DUTInstrument.Accuracy, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out dPrecision))
                    {
                        double dTolerance = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * dPrecision * 0.01;
                        if (result.DUTInstrument.Category == InstrumentCategory.BridgeBox ||
                                result.DUTInstrument.Category == InstrumentCategory.Contact)
                        {
                            dTolerance *= 1.5;
                        }
                        if (result.DUTInstrument.Category == InstrumentCategory.Thermistor)
                        {
                            dTolerance = 2;
                        }
                        double dTolValue = Math.Round(dTolerance, (int)lesMeasureData[0].ActionValueDecimals);
                        lvtCVDataGrp.SubItems.Add(GetValidValue(dTolValue, this.DataUnit, (double)lesMeasureData[0].ActionValueDecimals));
                    }
                    else
                    {
                        lvtCVDataGrp.SubItems.Add("----");
                    }
                }

                // Splits this set value's points by repeat, giving one open/close pair per cycle.
                var grps = from t in dataGrp
                           group t by t.RepeatIndex;

                List<double> lsOffsets = new List<double>();
                List<double> lsNRatios = new List<double>();

                foreach (var grp in grps)
                {
                    // A missing state becomes NaN, and NaN carries through the offset and midpoint
                    // of that cycle.
                    double openV = grp.FirstOrDefault(t => t.SWState == SwitchStatus.Open)?.ActionValue?? double.NaN;
                    double closeV = grp.FirstOrDefault(t => t.SWState == SwitchStatus.Closed)?.ActionValue?? double.NaN;
                    double setV = grp.FirstOrDefault(t => t.SWState == SwitchStatus.Open)?.SetValue?? double.NaN;

                    // Open 9.8, close 10.4 and set 10 give an offset of 0.6 and a midpoint error
                    // of (9.8 + 10.4) / 2 - 10 = 0.1.
                    lsOffsets.Add(Math.Round(closeV - openV, dataGrp.ElementAt(0).ActionValueDecimals));
                    lsNRatios.Add(Math.Round((openV + closeV) / 2 - setV, dataGrp.ElementAt(0).ActionValueDecimals));
                 }

                // For a Switch, the set-point error is the single point in either state farthest
                // from the set value, shown as action minus set. Points 9.7 and 10.2 with set 10
                // give -0.3.
                if (result.DUTInstrument.Category == InstrumentCategory.Switch)
                {
                    var offsetMax = dataGrp.OrderByDescending(t => Math.Abs(t.SetValue - t.ActionValue)).First();
                  lvtCVDataGrp.SubItems.Add(GetValidValue(Math.Round(offsetMax.ActionValue - offsetMax.SetValue, lesMeasureData[0].ActionValueDecimals), this.DataUnit, (double)lesMeasureData[0].ActionValueDecimals));
                }
                else
                {
                    // Otherwise the largest midpoint error by magnitude is shown with its sign, so
                    // [0.1, -0.2] gives -0.2.
                    lvtCVDataGrp.SubItems.Add(GetValidValue(Math.Round(lsNRatios.OrderByDescending(t => Math.Abs(t)).First(), lesMeasureData[0].ActionValueDecimals), this.DataUnit, (double)lesMeasureData[0].ActionValueDecimals));
                }
                // The differential-gap column takes the largest cycle offset by magnitude and
                // keeps its sign.
                lvtCVDataGrp.SubItems.Add(GetValidValue(Math.Round(lsOffsets.OrderByDescending(t => Math.Abs(t)).First(), lesMeasureData[0].ActionValueDecimals), this.DataUnit, (double)lesMeasureData[0].ActionValueDecimals));

                // 计算多次测量的接触电压值之间的最大误差
                var dataGrps = from t in dataGrp
                               group t by t.SWState;
                // Repeatability is the spread (max - min) of action values within each switch
                // state, and the larger spread is shown. Open 9.8/9.9 and closed 10.3/10.5 give
                // 0.2.
                List<double> lsErrors = new List<double>();
                foreach (var dtg in dataGrps)
                {
                    double maxValue = dtg.Max(t => t.ActionValue);
                    double minValue = dtg.Min(t => t.ActionValue);
                    lsErrors.Add(Math.Round(maxValue-minValue,lesMeasureData[0].ActionValueDecimals));
                }

                lvtCVDataGrp.SubItems.Add(GetValidValue(lsErrors.Max(t => Math.Abs(t)), this.DataUnit, (double)lesMeasureData[0].ActionValueDecimals));
                listItems.Add(lvtCVDataGrp);
            }
            #endregion

            // Groups are added before items so each item's group belongs to lv.Groups.
            // BeginUpdate/EndUpdate hold repainting until both batches are in.
            lv.BeginUpdate();
            lv.Groups.AddRange(listGroups.ToArray());
            lv.Items.AddRange(listItems.ToArray());
            lv.EndUpdate();
        }

        /// <summary>
        /// Rejects null or empty text, and text containing "Infinity" or the current culture's NaN
        /// string, returning "----" instead.
        /// </summary>
        public string GetValidValue(string x)
        {
           return (!String.IsNullOrEmpty(x) && !x.Contains("Infinity") && !x.Contains(Double.NaN.ToString()) ? x : "----");
        }
        /// <summary>
        /// With f 0, or with unit "%", uses default ToString; otherwise formats with f fixed
        /// decimals. For example, f 2 builds "{0:F2}", which turns 1.5 into "1.50" before the unit
        /// is appended.
        /// </summary>
        public string GetValidValue(double x, string unit, double f)
        {
            if (f == 0 || unit.Equals("%"))
            {
                return (!Double.IsInfinity(x) && !Double.IsNaN(x) ? x.ToString() + unit : "----");
            }
            else
            {
                // f is a double, so f must hold a whole number for the built format specifier to
                // be valid.
                string strFormat = string.Format("0:F{0}", f);
                string strValue = string.Format("{" + strFormat + "}", x);
                return (!Double.IsInfinity(x) && !Double.IsNaN(x) ? strValue + unit : "----");
            }
        }

        /// <summary>
        /// Same rules as the unit overload, without appending a unit.
        /// </summary>
        public string GetValidValue(double x, double f)
        {
            if (f == 0)
            {
                return (!Double.IsInfinity(x) && !Double.IsNaN(x) ? x.ToString() : "----");
            }
            else
            {
                string strFormat = string.Format("0:F{0}", f);
                string strValue = string.Format("{" + strFormat + "}", x);
                return (!Double.IsInfinity(x) && !Double.IsNaN(x) ? strValue : "----");
            }
        }

        
        /// <summary>
        /// Removes columns and items; lv.Groups is not changed by this method.
        /// </summary>
        public void ClearResultData(ListView lv)
        {
            lv.Columns.Clear();
            lv.Items.Clear();
        }

        /// <summary>
        /// Sets to "-----" every Label in both table layout panels whose Name contains "Temp".
        /// Other controls and labels keep their text.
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
