/*
 * Shows a selected calibration task on the instrument form and exports a gauge task to an Excel
 * report. LoadTask turns a task object (gauge, digital gauge, transmitter, switch or I/P
 * converter) into summary label text and an as-found ListView with one group per cycle.
 * ExportGaugesReport later reads those same labels and list rows back out to fill a template
 * workbook, so it depends on LoadTask having run for the same gauge task. The other handlers keep
 * the hidden first list column fixed, share widths across the data columns, enable buttons on
 * selection, reload as-found or as-left data when the tab changes, and close the device when the
 * form closes. Two helpers convert pressure units to hPa and turn a pressure into a height.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Resource;
using Selbera.Comm;
using Selbera.Comm.Devices;
using Selbera.Comm.Data.APC;
using torlaRia.Main.Instrument.Tasking.iAPC;
using RibbonStyle;
using System.Text.RegularExpressions;

namespace torlaRia.Main.Instrument
{
    public partial class apcInstrument : Form
    {
        /// <summary>
        /// Blanks all fourteen name and data labels and empties both task lists. Unlike UnLoadTask,
        /// it calls ListView.Clear, which removes the columns as well as the items, so a later load
        /// must rebuild the headers.
        /// </summary>
        private void ClearGaugeInfo()
        {
            // One shared empty string is assigned to every label through chained assignment.
            string strEmpty = "";

            lblName1.Text = lblName2.Text = lblName3.Text = lblName4.Text = lblName5.Text = strEmpty;
            lblName6.Text = lblName7.Text = lblName8.Text = lblName9.Text = lblName10.Text = strEmpty;
            lblName11.Text = lblName12.Text = lblName13.Text = lblName14.Text = strEmpty;

            lblData1.Text = lblData2.Text = lblData3.Text = lblData4.Text = lblData5.Text = strEmpty;
            lblData6.Text = lblData7.Text = lblData8.Text = lblData9.Text = lblData10.Text = strEmpty;
            lblData11.Text = lblData12.Text = lblData13.Text = lblData14.Text = strEmpty;

            lstTaskDataAsFound.Clear();
            lstTaskDataAsFound.Refresh();
            lstTaskDataAsLeft.Clear();
            lstTaskDataAsLeft.Refresh();
        }
        /// <summary>
        /// Orders two values by magnitude and ignores sign. For example, CompareTo(-3, 2) compares
        /// 3 with 2 and returns 1, and CompareTo(-2, 2) returns 0.
        /// </summary>
        private int CompareTo(double x, double y)
        {
            return Math.Abs(x).CompareTo(Math.Abs(y));
        }
        /// <summary>
        /// Clears only data labels 1 to 10 and the as-found items. The name labels, labels 11 to
        /// 14, and the as-found columns and groups stay as they are.
        /// </summary>
        private void UnLoadTask()//删去最左边仪器任务栏上的文本
        {
            lblData1.Text = lblData3.Text = lblData5.Text = lblData7.Text = lblData9.Text = "";

            lblData2.Text = lblData4.Text = lblData6.Text = lblData8.Text = lblData10.Text = "";

            lstTaskDataAsFound.Items.Clear();
        }

        /// <summary>
        /// Column 0 is the blank, zero-width column that LoadTask adds. Cancelling the drag and
        /// putting back its current width stops the user from opening it up.
        /// </summary>
        private void lstSnapshot_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)//监视事件，ColumnWidthChanging按列调整宽度。
        {
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
            }
        }
        /// <summary>
        /// Splits the list width evenly over every column except column 0. For example, width 601
        /// with 7 columns gives 6 data columns of 601 / 6 - 1 = 99 each, using integer division.
        /// With 0 or 1 columns the loop never runs, so the divisor is never zero.
        /// </summary>
        private void lstTaskData1_Resize(object sender, EventArgs e)
        {
            ListView target = sender as ListView;
            for (int i = 0; i < target.Columns.Count - 1; i++)
            {
                target.Columns[i + 1].Width = target.Width / (target.Columns.Count - 1) - 1;
            }
            target.Refresh();//最上层最大化的时候（像测量值，误差值那条，当我们缩小信息窗口的时候都会有变化）
        }
        /// <summary>
        /// Same rule as the snapshot list: the hidden column 0 of the task data list keeps its
        /// width and cannot be dragged open.
        /// </summary>
        private void lstTaskData1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            //还有左边空格的那个子项，当我们改变信息窗口的时候，触发此事件。
            ListView target = sender as ListView;
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                e.NewWidth = target.Columns[e.ColumnIndex].Width;
            }
        }

        private void lstSnapshot_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The three snapshot buttons follow the selection flag of each event, so deselecting
            // an item disables them again.
            btnSnapshotDeleteALL.Enabled = btnSnapshotExport.Enabled = btnSnapshotDelete.Enabled = e.IsSelected;
        }
        private void lstTask_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The task export, export-all and delete buttons are enabled only while the event
            // reports a selected item.
            btnTaskExport.Enabled = toolStripDropDownBtnExportAll.Enabled = btnTaskDeleteALL.Enabled = btnTaskDelete.Enabled = e.IsSelected;
        }

        //选择指定仪器作为分组的名称
        private void rbtnCustomName_Click(object sender, EventArgs e)
        {
            // The dialog opens with the current name. On Cancel, the name, the window title and
            // the stored profile all stay unchanged.
            Rename rename = new Rename(gaugeName);

            if (rename.ShowDialog() == DialogResult.OK)
            {
                gaugeName = rename.name;

                // The title becomes the model followed by the new name in brackets, for example
                // "Model (name)".
                this.Text = String.Format("{0} ({1})", instrument.Model, gaugeName);
                //保存配置文件
                iProfile.SetValue("GaugeName", instrument.SerialNumber, gaugeName, GlobalParameters.ProfileFilePath);
            }
        }
        /// <summary>
        /// Closing the form also closes the device connection held in _apc.
        /// </summary>
        private void apcInstrument_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((BaseDevice)_apc).Close();
        }
        /// <summary>
        /// Does nothing when no task is selected. Otherwise the first selected item's Tag is taken
        /// as a BPTask and reloaded for the newly shown tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstTask.SelectedItems.Count > 0)
            {
                BPTask t = (BPTask)lstTask.SelectedItems[0].Tag;

                // Tab 0 loads the as-found data and tab 1 the as-left data. Any other tab index
                // leaves the lists untouched.
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        LoadTaskAsFound(t);
                        break;
                    case 1:
                        LoadTaskAsLeft(t);
                        break;
                }
            }
        }

        /// <summary>
        /// Multiplies the pressure by a fixed factor for its unit so the result is in hPa. For
        /// example, 2 BAR gives 2000, and 14.5 PSI gives about 999.74. HPA and MBAR both use a
        /// factor of 1.
        /// </summary>
        private double PressureUnitConversionToHpa(string unit, double pressure)
        {
            try
            {
                // The unit is upper-cased and all whitespace is removed before matching, so "in Hg
                // 0℃" matches the "INHG0℃" case.
                unit = Regex.Replace(unit.ToUpper(), @"\s",""); //去除空格
                switch (unit)
                {
                    // Any unit not listed returns the pressure unchanged.
                    default:
                        return pressure;
                    case "PA":
                        return 0.01 * pressure;
                    case "KPA":
                        return 10 * pressure;
                    case "HPA":
                        return 1 * pressure;
                    case "MPA":
                        return 10000 * pressure;
                    case "PSI":
                        return 68.947590860160 * pressure;
                    case "BAR":
                        return 1000 * pressure;
                    case "MBAR":
                        return 1 * pressure;
                    case "INHG0℃":
                        return 33.86386725 * pressure;
                    case "MMHG0℃":
                        return 1.333223120 * pressure;
                    case "INH2O4℃":
                        return 2.490889571 * pressure;
                    case "MMH2O4℃":
                        return 0.098063751 * pressure;
                    case "KGF/CM²":
                        return 980.6805923 * pressure;
                    case "MH2O4℃":
                        return 98.06375085 * pressure;
                    case "ATM":
                        return 1013.253353 * pressure;
                    case "METERS":
                        return 1013.129874 * pressure;
                    case "FEET":
                        return 1013.213384 * pressure;
                }
            }
            catch (Exception)
            {
                return pressure;
            }
        }
        /// <summary>
        /// For METERS, returns To / L * ((pressure / Po)^(1/N) - 1). FEET multiplies that same
        /// result by MToF. Any other unit returns the pressure unchanged.
        /// </summary>
        private double GetHightDataValue(string unit, double pressure)
        {
            // The unit is only upper-cased here, not stripped of spaces. There is no try block, so
            // a null unit throws to the caller.
            unit = unit.ToUpper();

            switch (unit)
            {
                case "METERS":
                    return To / L * (Math.Pow(pressure / Po, (1d / N)) - 1);
                case "FEET":
                    return To / L * (Math.Pow(pressure / Po, (1d / N)) - 1) * MToF;
                default:
                    return pressure;
            }
        }

        /// <summary>
        /// Rebuilds the summary labels and the as-found list for one task. The task's runtime type
        /// picks the label text, the column set and the row layout.
        /// </summary>
        private void LoadTask(Tapc ta)
        {
            // Items, groups and columns are all cleared first, so loading another task replaces
            // the previous layout instead of adding to it.
            lstTaskDataAsFound.Items.Clear();
            lstTaskDataAsFound.Groups.Clear();
            lstTaskDataAsFound.Columns.Clear();

            if (ta is TGauge)
            {
                TGauge t = ta as TGauge;

                // The odd labels hold pressure form, input range, output range and transfer
                // function. The even labels hold accuracy, resolution, environment and calibration
                // date. Labels 9 and 10 hold maximum error and hysteresis with a unit.
                lblData1.Text = t.PressureForm.ToString();
                lblData3.Text = String.Format("({0} to {1}){2}", t.LRV, t.URV, t.PressureUnit);
                lblData5.Text = "-----";
                lblData7.Text = "-----";
                lblData2.Text = String.Format("{0}%", t.Accuracy);
                lblData4.Text = String.Format("{0}{1}", t.Resolution, t.PressureUnit);
                // Environment and calibration date are shown only for a calibrated task; otherwise
                // both show "-----".
                if (t.Calibrated)
                {
                    lblData6.Text = String.Format("{0:0.0}degC, {1:0}%RH", t.Temperature, t.Humidity);
                    lblData8.Text = t.CalDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    lblData8.Text = lblData6.Text = "-----";
                }
                lblData9.Text = String.Format("{0}{1}", t.MaxErrorText, t.PressureUnit);
                lblData10.Text = String.Format("{0}{1}", t.MaxHysteresisText, t.PressureUnit);

                // With tapping enabled, two extra tapping columns sit between Down and Hysteresis,
                // giving eight columns instead of six.
                if (t.TappingEnabled)
                {
                    lstTaskDataAsFound.Columns.Add(String.Empty);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Up"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Down"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}", iResource.GetString("TappingUp")));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}", iResource.GetString("TappingDown")));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Hysteresis"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Error"), t.PressureUnit));

                    // An uncalibrated task gets the headers but no groups or rows.
                    if (t.Calibrated)
                    {
                        for (int k = 0; k < t.Cycles; k++)
                        {
                            // Each cycle gets a group whose key and header are both "#n" with n
                            // starting at 1. The item constructor below finds its group by that
                            // key, and ExportGaugesReport looks groups up the same way.
                            lstTaskDataAsFound.Groups.Add(String.Format("#{0}", k + 1), String.Format("#{0}", k + 1));

                            // This tapping branch counts rows with CalPointList.Length. The other
                            // branches use CalPoints.
                            for (int i = 0; i < t.CalPointList.Length; i++)
                            {
                                // The first sub-item is empty so it fills the hidden column 0. The
                                // text arrays are indexed by cycle first and calibration point
                                // second.
                                ListViewItem lvi = new ListViewItem(new string[]{
                                    String.Empty,
                                    t.CalPointListText[i],
                                    t.UpDataText[k,i],
                                    t.DownDataText[k,i],
                                    t.UpTappingText[k,i],
                                    t.DownTappingText[k,i],
                                    t.HysteresisText[k,i],
                                    t.ErrorsText[k,i]},
                                    lstTaskDataAsFound.Groups[String.Format("#{0}", k + 1)]);

                                lstTaskDataAsFound.Items.Add(lvi);
                            }
                        }
                    }
                }
                else
                {
                    lstTaskDataAsFound.Columns.Add(string.Empty);
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Up"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Down"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Hysteresis"), t.PressureUnit));
                    lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Error"), t.PressureUnit));

                    if (t.Calibrated)
                    {
                        for (int k = 0; k < t.Cycles; k++)
                        {
                            lstTaskDataAsFound.Groups.Add(String.Format("#{0}", k + 1), String.Format("#{0}", k + 1));

                            for (int i = 0; i < t.CalPoints; i++)
                            {
                                ListViewItem lvi = new ListViewItem(new string[]{
                                    String.Empty,
                                    t.CalPointListText[i],
                                    t.UpDataText[k,i],
                                    t.DownDataText[k,i],
                                    t.HysteresisText[k,i],
                                    t.ErrorsText[k,i]},
                                    lstTaskDataAsFound.Groups[String.Format("#{0}", k + 1)]);

                                lstTaskDataAsFound.Items.Add(lvi);
                            }
                        }
                    }
                }
            }
            else if (ta is TDigitalGauge)
            {
                TDigitalGauge t = (ta as TDigitalGauge);

                lblData1.Text = t.PressureForm.ToString();
                lblData3.Text = String.Format("({0} to {1}){2}", t.LRV, t.URV, t.PressureUnit);
                lblData5.Text = "-----";
                lblData7.Text = "-----";
                lblData2.Text = String.Format("{0}%", t.Accuracy);
                lblData4.Text = String.Format("{0}{1}", t.Resolution, t.PressureUnit);
                if (t.Calibrated)
                {
                    lblData6.Text = String.Format("{0:0.0}degC, {1:0}%RH", t.Temperature, t.Humidity);
                    lblData8.Text = t.CalDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    lblData8.Text = lblData6.Text = "-----";
                }
                lblData9.Text = String.Format("{0}{1}", t.MaxErrorText, t.PressureUnit);
                lblData10.Text = String.Format("{0}{1}", t.MaxHysteresisText, t.PressureUnit);

                lstTaskDataAsFound.Columns.Add(string.Empty);
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), t.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Up"), t.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Down"), t.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Hysteresis"), t.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Error"), t.PressureUnit));

                if (t.Calibrated)
                {
                    for (int k = 0; k < t.Cycles; k++)
                    {
                        lstTaskDataAsFound.Groups.Add(String.Format("#{0}", k + 1), String.Format("#{0}", k + 1));

                        for (int i = 0; i < t.CalPoints; i++)
                        {
                            ListViewItem lvi = new ListViewItem(new string[]{
                                String.Empty,
                                t.CalPointListText[i],
                                t.UpDataText[k,i],
                                t.DownDataText[k,i],
                                t.HysteresisText[k,i],
                                t.ErrorsText[k,i]},
                                lstTaskDataAsFound.Groups[String.Format("#{0}", k + 1)]);

                            lstTaskDataAsFound.Items.Add(lvi);
                        }
                    }
                }
            }
            else if (ta is TTransmitter)
            {
                TTransmitter t = (ta as TTransmitter);

                lblData1.Text = t.PressureForm.ToString();
                lblData3.Text = String.Format("({0} to {1}){2}", t.LRV, t.URV, t.PressureUnit);
                // A transmitter shows its output range in lblData5, and its error, hysteresis and
                // measured columns use the output unit instead of the pressure unit.
                lblData5.Text = String.Format("({0} to {1}){2}", t.OutputLRV, t.OutputURV, t.OutputUnit);
                lblData7.Text = t.TransferFunction.ToString();
                lblData2.Text = String.Format("{0}%", t.Accuracy);
                lblData4.Text = "-----";
                if (t.Calibrated)
                {
                    lblData6.Text = String.Format("{0:0.0}degC, {1:0}%RH", t.Temperature, t.Humidity);
                    lblData8.Text = t.CalDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    lblData8.Text = lblData6.Text = "-----";
                }
                lblData9.Text = String.Format("{0}{1}", t.MaxErrorText, t.OutputUnit);
                lblData10.Text = String.Format("{0}{1}", t.MaxHysteresisText, t.OutputUnit);

                lstTaskDataAsFound.Columns.Add(string.Empty);
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), t.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("IdealOutput"), t.OutputUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Up"), t.OutputUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Down"), t.OutputUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Hysteresis"), t.OutputUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Error"), t.OutputUnit));

                if (t.Calibrated)
                {
                    for (int k = 0; k < t.Cycles; k++)
                    {
                        lstTaskDataAsFound.Groups.Add(String.Format("#{0}", k + 1), String.Format("#{0}", k + 1));

                        for (int i = 0; i < t.CalPoints; i++)
                        {
                            ListViewItem lvi = new ListViewItem(new string[]{
                                    String.Empty,
                                    t.CalPointListText[i],
                                    t.IdealOutputText[i],
                                    t.UpDataText[k,i],
                                    t.DownDataText[k,i],
                                    t.HysteresisText[k,i],
                                    t.ErrorsText[k,i]},
                                    lstTaskDataAsFound.Groups[String.Format("#{0}", k + 1)]);

                            lstTaskDataAsFound.Items.Add(lvi);
                        }
                    }
                }
            }
            else if (ta is TSwitch)
            {
                // A switch has a single set point, so each cycle gets one row, taken from
                // one-dimensional arrays indexed by cycle.
                TSwitch s = ta as TSwitch;

                lblData1.Text = s.PressureForm.ToString();
                lblData3.Text = String.Format("({0} to {1}){2}", s.LRV, s.URV, s.PressureUnit);
                lblData5.Text = "Switch";
                lblData7.Text = "-----";
                lblData2.Text = String.Format("{0}%", s.Accuracy);
                lblData4.Text = "-----";
                if (s.Calibrated)
                {
                    lblData6.Text = String.Format("{0:0.0}degC, {1:0}%RH", s.Temperature, s.Humidity);
                    lblData8.Text = s.CalDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    lblData8.Text = lblData6.Text = "-----";
                }
                lblData9.Text = String.Format("{0}{1}", s.MaxErrorText, s.PressureUnit);
                lblData10.Text = String.Format("{0}{1}", s.MaxHysteresisText, s.PressureUnit);

                lstTaskDataAsFound.Columns.Add(string.Empty);
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), s.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Up"), s.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Down"), s.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Hysteresis"), s.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Error"), s.PressureUnit));

                if (s.Calibrated)
                {
                    for (int k = 0; k < s.Cycles; k++)
                    {
                        lstTaskDataAsFound.Groups.Add(String.Format("#{0}", k + 1), String.Format("#{0}", k + 1));

                        ListViewItem lvi = new ListViewItem(new string[]{
                                    String.Empty,
                                    s.SetPointText,
                                    s.UpDataText[k],
                                    s.DownDataText[k],
                                    s.HysteresisText[k],
                                    s.ErrorsText[k]},
                                    lstTaskDataAsFound.Groups[String.Format("#{0}", k + 1)]);

                        lstTaskDataAsFound.Items.Add(lvi);
                    }
                }
            }
            else if (ta is TIPConverter)
            {
                TIPConverter c = ta as TIPConverter;

                lblData1.Text = c.PressureForm.ToString();
                // For the I/P converter, lblData3 shows the input range and lblData5 the pressure
                // range. The SetPoint column header uses the input unit.
                lblData3.Text = String.Format("({0} to {1}){2}", c.InputLRV, c.InputURV, c.IntputUnit);
                lblData5.Text = String.Format("({0} to {1}){2}", c.LRV, c.URV, c.PressureUnit);
                lblData7.Text = "Linear";
                lblData2.Text = String.Format("{0}%", c.Accuracy);
                lblData4.Text = "-----";
                if (c.Calibrated)
                {
                    lblData6.Text = String.Format("{0:0.0}degC, {1:0}%RH", c.Temperature, c.Humidity);
                    lblData8.Text = c.CalDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    lblData8.Text = lblData6.Text = "-----";
                }
                lblData9.Text = String.Format("{0}{1}", c.MaxErrorText, c.PressureUnit);
                lblData10.Text = String.Format("{0}{1}", c.MaxHysteresisText, c.PressureUnit);

                lstTaskDataAsFound.Columns.Add(string.Empty);
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("SetPoint"), c.IntputUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("IdealOutput"), c.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Up"), c.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Down"), c.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Hysteresis"), c.PressureUnit));
                lstTaskDataAsFound.Columns.Add(string.Format("{0}({1})", iResource.GetString("Error"), c.PressureUnit));

                if (c.Calibrated)
                {
                    for (int k = 0; k < c.Cycles; k++)
                    {
                        lstTaskDataAsFound.Groups.Add(String.Format("#{0}", k + 1), String.Format("#{0}", k + 1));

                        for (int i = 0; i < c.CalPoints; i++)
                        {
                            ListViewItem lvi = new ListViewItem(new string[]{
                                    String.Empty,
                                    c.CalPointListText[i],
                                    c.IdealOutputText[i],
                                    c.UpDataText[k,i],
                                    c.DownDataText[k,i],
                                    c.HysteresisText[k,i],
                                    c.ErrorsText[k,i]},
                                    lstTaskDataAsFound.Groups[String.Format("#{0}", k + 1)]);

                            lstTaskDataAsFound.Items.Add(lvi);
                        }
                    }
                }
            }
            // This guard matters when the task matches none of the types above: no columns are
            // added, and Columns[0] would otherwise be out of range.
            if (lstTaskDataAsFound.Columns.Count > 0)
            {
                // All columns are centred. The real data start at column 1 because WinForms draws
                // the first ListView column left-aligned regardless of TextAlign.
                for (int i = 0; i < lstTaskDataAsFound.Columns.Count; i++)
                {
                    lstTaskDataAsFound.Columns[i].TextAlign = HorizontalAlignment.Center;
                }
                // Column 0 is hidden by giving it zero width. The ColumnWidthChanging handlers
                // keep it hidden.
                lstTaskDataAsFound.Columns[0].Width = 0;
            }
            // Runs the resize logic at once so the new data columns share the current width before
            // any real resize event.
            lstTaskData1_Resize(lstTaskDataAsFound, new EventArgs());
        }
        /// <summary>
        /// Gives a fixed four columns, 1 to 4, a quarter of the width each. For example, width 400
        /// gives 99 each. The list needs at least five columns, or the index goes out of range.
        /// </summary>
        private void lstTaskAsFound_Resize(object sender, EventArgs e)
        {
            ListView target = sender as ListView;
            for (int i = 0; i < 4; i++)
            {
                target.Columns[i + 1].Width = target.Width / 4 - 1;
            }
            target.Refresh();//让最上层最大化窗体合理进行的调整。因为原先的最大化窗体显示尾部不完全。
        }

        //导出指定定压力仪Excel文件
        private void ExportGaugesReport(String fileName, TGauge t, bool isOpen)
        {
            // The UI culture name from the profile chooses the template folder, so each language
            // can have its own template.
            String culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The template path is StartupPath\culture\Templates\<instrument type
            // name>\Gauges.xls.
            String template = string.Format(@"{0}\{1}\Templates\{2}\{3}", Application.StartupPath, culture, instrument.GetType().Name, "Gauges.xls");
            NPOI.SS.UserModel.IWorkbook hssfworkbook = null;

            //创建Excel文件
            DataTable dtReference = new DataTable();
            dtReference.Columns.AddRange(new DataColumn[]{
                new DataColumn("Name",typeof(String)),
                new DataColumn("Value",typeof(String))});
            dtReference.Rows.Add(new object[] { "Model", instrument.Model });
            dtReference.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            dtReference.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            dtReference.Rows.Add(new object[] { "Firmware Version", instrument.Version });
            try
            {
                // The Reference sheet is the first call, and it passes fileName rather than the
                // template. An exception here is ignored and the workbook stays null for the next
                // call.
                hssfworkbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(hssfworkbook, fileName, "Reference", dtReference);
            }
            catch { }

            DataTable dtUUT = new DataTable();
            dtUUT.Columns.AddRange(new DataColumn[]{
                new DataColumn("Name",typeof(String)),
                new DataColumn("Value",typeof(String))});
            // Several UUT values are copied from the summary labels, so LoadTask must already have
            // filled them for this same task.
            dtUUT.Rows.Add(new object[] { "Task Name", t.Name });
            dtUUT.Rows.Add(new object[] { "Pressure Form", lblData1.Text });
            dtUUT.Rows.Add(new object[] { "Pressure Range", lblData3.Text });
            dtUUT.Rows.Add(new object[] { "Accuracy", lblData2.Text });
            dtUUT.Rows.Add(new object[] { "Resolution", lblData4.Text });
            dtUUT.Rows.Add(new object[] { "Environment", lblData6.Text });
            dtUUT.Rows.Add(new object[] { "Cal. Date", t.CalDate.ToString("yyyy-MM-dd") });
            // Range limits and unit are taken from the task itself rather than from label text.
            dtUUT.Rows.Add(new object[] { "Pressure Range Lower", t.LRV });
            dtUUT.Rows.Add(new object[] { "Pressure Range Upper", t.URV });
            dtUUT.Rows.Add(new object[] { "Pressure Range Unit", t.PressureUnit });
            hssfworkbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(hssfworkbook, template, "UUT", dtUUT);

            DataTable dtAsReport = new DataTable();
            dtAsReport.Columns.AddRange(new DataColumn[]{
                new DataColumn("MaxError",typeof(String)),
                new DataColumn("MaxHysteresis",typeof(String))});
            // Maximum error and hysteresis come from lblData9 and lblData10 and include their unit
            // text.
            dtAsReport.Rows.Add(new object[] { lblData9.Text, lblData10.Text });
            hssfworkbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(hssfworkbook, template, "AsReport", dtAsReport);

            DataTable dtDataTitle = new DataTable();
            for (int i = 0; i < 5; i++)
            {
                dtDataTitle.Columns.Add(string.Format("COL{0}", i), typeof(String));
            }
            // Headers of list columns 1 to 5 are copied. For a gauge without tapping these are
            // SetPoint, Up, Down, Hysteresis and Error; with tapping they are the first five of
            // its eight data columns.
            dtDataTitle.Rows.Add(new object[] {
                lstTaskDataAsFound.Columns[1].Text,
                lstTaskDataAsFound.Columns[2].Text,
                lstTaskDataAsFound.Columns[3].Text,
                lstTaskDataAsFound.Columns[4].Text,
                lstTaskDataAsFound.Columns[5].Text });
            hssfworkbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(hssfworkbook, template, "DataTitle", dtDataTitle);

            // One table is made per cycle, each becoming sheet Data1, Data2 and so on.
            DataTable[] dtData = new DataTable[t.Cycles];
            for (int i = 0; i < dtData.Length; i++)
            {
                dtData[i] = new DataTable();
            }
            // Each table gets one column per visible list column, COL1 up to COL(count-1), so the
            // hidden column 0 is skipped.
            for (int n = 1; n < lstTaskDataAsFound.Columns.Count; n++)
            {
                for (int i = 0; i < dtData.Length; i++)
                {
                    dtData[i].Columns.Add(string.Format("COL{0}", n), typeof(String));
                }
            }
            for (int m = 0; m < dtData.Length; m++)
            {
                for (int n = 0; n < t.CalPoints; n++)
                {
                    DataRow dataRow = dtData[m].NewRow();
                    for (int k = 1; k < lstTaskDataAsFound.Columns.Count; k++)
                    {
                        // Sub-item k goes to table column k-1. Group "#m+1" must exist and hold at
                        // least CalPoints items, so the task must be calibrated and loaded. For
                        // example, 3 cycles, 5 points and 6 list columns give three sheets of 5
                        // rows by 5 columns.
                        dataRow[k - 1] = lstTaskDataAsFound.Groups[string.Format("#{0}", m + 1)].Items[n].SubItems[k].Text;
                    }
                    dtData[m].Rows.Add(dataRow);
                }
            }
            for (int i = 0; i < dtData.Length; i++)
            {
                hssfworkbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(hssfworkbook, template, string.Format("Data{0}", i + 1), dtData[i]);
            }

            //完善表格里的计算表项（公式无法进行传递）
            /*
             * 1.因为差值使用的是绝对值的关系，直接保存文件的时候非运行公式是无该随着实际的情况进行变化的. 所以进行强制计算
             * 2.注：只能对需要公式计算了参考单元格的单元格起作用， 若非参考则计算无效（因为前提并不需要计算）
             * 3.该方法若使用的是微软的runtime 将无效（可能写入的Excel达不到要求 或者不支持）只能使用自家的nopi
             */
            torlaRia.Excel.ADOExcelCreater.FormulaEvaluator(hssfworkbook);

            // Formulas are evaluated first, then the finished workbook is written to fileName.
            torlaRia.Excel.ADOExcelCreater.WriteToExcelOrPDF(hssfworkbook, fileName);
            try
            {
                // When asked, the saved file is opened with its associated shell program. Any
                // error while opening is ignored, so the export still counts as done.
                if (isOpen) System.Diagnostics.Process.Start(fileName);
            }
            catch { }
        }
    }
}
