/*
 * Shows the calibration results of a pressure-switch task and exports them to an Excel workbook
 * built from a template. LoadTask keeps the task, fills the header labels and, depending on the
 * task status, calls one or both Show methods. These build a list view per pass with one group per
 * cycle, and they work out the set-point error, repeatability, deadband and deadband error. The
 * results are cached as strings, so the shared labels can be swapped when the tab changes. Export
 * reads those labels, cached strings, arrays and list views, so it depends on LoadTask having run
 * first; UnLoadTask blanks the labels and list items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

using torlaRia.Main.Instrument.ApcInstrumentation;
using torlaRia.Main.Resource;
using System.Diagnostics;
using torlaRia.Excel;

namespace torlaRia.Main.Instrument
{
    public partial class ucSwitch : UserControl, ICalibratedUnit
    {
        /// <summary>
        /// Task passed to LoadTask, which Export later reads for its name, unit, status, cycle
        /// count and digit count; it stays null until LoadTask runs.
        /// </summary>
        private Task2 taskSwitch = null;

        /// <summary>
        /// Signed tolerance taken from STTolerance; Export writes it as "±value" in the tolerance
        /// row of the AsReport sheet.
        /// </summary>
        private double toleranceIndicator = 0;
        /// <summary>
        /// Absolute value of the tolerance, written by Export in the repeatability ("Max") row; for
        /// a tolerance of -0.05 it is 0.05.
        /// </summary>
        private double toleranceRepeat = 0;

        /// <summary>
        /// Per-pass environment strings, kept so the tab handler and Export can show a pass even
        /// after the other pass has overwritten the shared labels; a pass that was never shown
        /// keeps an empty string.
        /// </summary>
        private string calDateAsFound = string.Empty;
        private string calDateAsLeft = string.Empty;
        private string temperatureAsFound = string.Empty;
        private string temperatureAsLeft = string.Empty;
        private string humidityAsFound = string.Empty;
        private string humidityAsLeft = string.Empty;

        /// <summary>
        /// Per-pass result strings, by index: 0 set-point error, 1 repeatability, 2 deadband, 3
        /// deadband error. Entries for a pass that was never shown stay null.
        /// </summary>
        private string[] asFoundMaxError = new string[4];
        private string[] asLeftMaxError = new string[4];

        public ucSwitch()
        {
            InitializeComponent();
        }

        #region ICalibratedUnit 成员

        /// <summary>
        /// Must be called before Export, because Export dereferences taskSwitch and reads the
        /// arrays and list views that this call fills.
        /// </summary>
        public void LoadTask(Task2 task)
        {
            this.taskSwitch = task;

            string strPressureForm = string.Empty;
            // A PForm value other than gauge, absolute or differential leaves the pressure-form
            // label empty.
            if (task.PForm == PressureForm.Gauge)
            {
                strPressureForm = iResource.GetString("PressureForm_G");
            }
            else if (task.PForm == PressureForm.Absolute)
            {
                strPressureForm = iResource.GetString("PressureForm_A");
            }
            else if (task.PForm == PressureForm.Differential)
            {
                strPressureForm = iResource.GetString("PressureForm_D");
            }
            lblPressureForm.Text = strPressureForm;

            // The deadband range is shown as "(min~max)unit", for example "(0.3~0.5)kPa".
            lblDeadbandRange.Text = string.Format("({0}~{1}){2}", task.STDeadbandMin.ToString(), task.STDeadbandMax.ToString(), task.OutputingUnit);
            // Only the label is rounded to 5 decimals; the tolerance fields keep the full value
            // for Export.
            lblTolerance.Text = string.Format("{0}{1}", Math.Round(task.STTolerance, 5), task.OutputingUnit);
            toleranceIndicator = task.STTolerance;
            toleranceRepeat = Math.Abs(toleranceIndicator);
            lblTripPoint.Text = string.Format("{0}{1}", task.STSetpoint, task.OutputingUnit);
            // An action type of 1 is shown as the low switch, and every other value as the high
            // switch.
            lblTripType.Text = (task.STActionType == 1) ? iResource.GetString("Switch_Low") : iResource.GetString("Switch_High");

            switch (task.Status)
            {
                // A single-pass task drops the tab of the other pass, so only one list remains.
                // For an as-found task, page index 1 (as-left) is removed.
                case TaskDoingStatus.AsFound:
                    tabControl1.TabPages.RemoveAt(1);
                    ShowAsFoundCalibrationData(task);
                    break;
                case TaskDoingStatus.AsLeft:
                    tabControl1.TabPages.RemoveAt(0);
                    ShowAsLeftCalibrationData(task);
                    break;
                // As-left is filled first and as-found last, so the shared labels end up holding
                // as-found values, which matches tab 0, the as-found page, being selected.
                case TaskDoingStatus.AsFoundAsLeft:
                    ShowAsLeftCalibrationData(task);
                    ShowAsFoundCalibrationData(task);
                    break;
            }
        }

        /// <summary>
        /// Fills the as-left list and the shared labels, and caches every as-left result string for
        /// the tab handler and Export.
        /// </summary>
        private void ShowAsLeftCalibrationData(ApcInstrumentation.Task2 task)
        {
            calDateAsLeft = task.AsLeftTime.ToString("yyyy-MM-dd");
            temperatureAsLeft = string.Format("{0}°C", task.AsLeftTemperature.ToString());
            humidityAsLeft = string.Format("{0}%RH", task.AsLeftHumidity.ToString());

            lblCalDate.Text = calDateAsLeft;
            lblTemperature.Text = temperatureAsLeft;
            lblHumidity.Text = humidityAsLeft;

            string fmtType1 = string.Empty;
            string fmtType2 = string.Empty;
            // Switch type names come from the first record. With no finished cycle, only a
            // downward pass already has a first set point, so only its type is known; with an
            // upward pass both column captions carry an empty type.
            if (task.AsLeftCycles != 0)
            {
                fmtType1 = task.AsLeftPressureSwitchCalData[0].SwitchTypeI.ToString();
                fmtType2 = task.AsLeftPressureSwitchCalData[0].SwitchTypeII.ToString();
            }
            else if (task.AsLeftDirection == TaskProcessDirection.Down)
            {
                fmtType1 = task.AsLeftPressureSwitchCalData[0].SwitchTypeI.ToString();
            }

            // Clear removes the columns as well as the items, so the four columns are rebuilt each
            // time with the current unit and switch types.
            lstTaskDataAsLeft.Clear();
            lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), task.OutputingUnit), 100, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}({2})  ({1})", iResource.GetString("Set"), task.OutputingUnit, fmtType1), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}({2})  ({1})", iResource.GetString("Reset"), task.OutputingUnit, fmtType2), 150, HorizontalAlignment.Center);

            double sumOfSwitch = 0;
            int pCount = 0;
            double nh = 0;
            double nl = 0;
            double[] trip = new double[2];

            // Every value in this list is formatted with AsLeftStandarBit decimals; for example 3
            // gives "F3", so 10.0304 becomes "10.030".
            string fmt = string.Format("F{0}", task.AsLeftStandarBit);
            List<PressureSwitchCalibrationData> lstPSCD = task.AsLeftPressureSwitchCalData;

            // One row is built for each planned cycle (task.Cycles), while AsLeftCycles counts the
            // finished ones. Each row sits in its own group keyed "Cycle1", "Cycle2" and so on,
            // which TableDataAsLeft looks up later.
            for (int i = 0; i < task.Cycles; i++)
            {
                lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

                string[] strValues = null;
                // This branch handles a cycle that has not finished yet.
                if ((i + 1) > task.AsLeftCycles)
                {
                    // Only the cycle in progress during a downward pass has a recorded set value.
                    // That value still counts toward the set-point mean, and it requires the list
                    // to hold an entry at index AsLeftCycles.
                    if (task.AsLeftCycles == i && task.AsLeftDirection == TaskProcessDirection.Down)
                    {
                        sumOfSwitch += lstPSCD[i].SwitchValueI;
                        pCount++;

                        strValues = new string[]
                            {
                                string.Format("{0:00}", i + 1),
                                task.STSetpoint.ToString(fmt),
                                lstPSCD[i].SwitchValueI.ToString(fmt),
                                "--------"
                            };
                    }
                    else
                    {
                        strValues = new string[]
                            {
                                string.Format("{0:00}", i + 1),
                                task.STSetpoint.ToString(fmt),
                                "--------",
                                "--------"
                            };
                    }

                }
                else
                {
                    // For a finished cycle, both values are counted. Set values feed the mean and
                    // nh, and reset values feed nl for the deadband.
                    sumOfSwitch += lstPSCD[i].SwitchValueI;
                    pCount++;
                    nh += lstPSCD[i].SwitchValueI;
                    nl += lstPSCD[i].SwitchValueII;

                    strValues = new string[]
                        {
                            string.Format("{0:00}", i + 1),
                            task.STSetpoint.ToString(fmt),
                            lstPSCD[i].SwitchValueI.ToString(fmt),
                            lstPSCD[i].SwitchValueII.ToString(fmt)
                        };
                }
                ListViewItem item = new ListViewItem(strValues,
                                        lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", i + 1)]);
                lstTaskDataAsLeft.Items.Add(item);

            }


            // pCount is zero when no set value was recorded, and dashes then stand in for a
            // division by zero.
            if (pCount == 0)
            {
                lblSetPointError.Text = asLeftMaxError[0] = "-----";
            }
            else
            {
                // Set-point error is the mean set value minus the setpoint. For example, values
                // 10.02 and 10.04 with setpoint 10 give 10.03 - 10 = 0.03.
                lblSetPointError.Text = asLeftMaxError[0] = (sumOfSwitch / pCount - task.STSetpoint).ToString(fmt);
            }
            // Repeatability is the spread of the set values. It uses the finished cycles plus the
            // partial downward one when that exists, and it never looks at more than three. A
            // finished-cycle count above 3 matches no case, so entry 1 keeps whatever it held
            // before.
            switch (task.AsLeftCycles)
            {
                case 0:
                    asLeftMaxError[1] = "-----";
                    break;
                case 1:
                    // With one finished cycle, a second set value exists only in a downward pass
                    // that has more planned cycles. Otherwise a spread cannot be formed.
                    if (task.Cycles == 1 || task.AsLeftDirection == TaskProcessDirection.Up)
                    {
                        asLeftMaxError[1] = "-----";
                    }
                    else
                    {
                        // The result is the distance between the first two set values; for
                        // example, 10.02 and 10.05 give 0.03.
                        asLeftMaxError[1] = (Math.Abs(task.AsLeftPressureSwitchCalData[0].SwitchValueI - task.AsLeftPressureSwitchCalData[1].SwitchValueI)).ToString(fmt);
                    }
                    break;
                case 2:
                    // With two finished cycles, a third value exists only in a downward pass with
                    // a third planned cycle. Otherwise the difference of the two values is used.
                    if (task.Cycles == 2 || task.AsLeftDirection == TaskProcessDirection.Up)
                    {
                        asLeftMaxError[1] = (Math.Abs(task.AsLeftPressureSwitchCalData[0].SwitchValueI - task.AsLeftPressureSwitchCalData[1].SwitchValueI)).ToString(fmt);
                    }
                    else
                        asLeftMaxError[1] = (Math.Max(Math.Max(task.AsLeftPressureSwitchCalData[0].SwitchValueI, task.AsLeftPressureSwitchCalData[1].SwitchValueI),
                                    task.AsLeftPressureSwitchCalData[2].SwitchValueI)
                            - Math.Min(Math.Min(task.AsLeftPressureSwitchCalData[0].SwitchValueI, task.AsLeftPressureSwitchCalData[1].SwitchValueI),
                                    task.AsLeftPressureSwitchCalData[2].SwitchValueI))
                            .ToString(fmt);
                    break;
                case 3:
                    // The result is the range of the first three set values, max minus min; for
                    // example, 10.02, 10.05 and 10.03 give 10.05 - 10.02 = 0.03.
                    asLeftMaxError[1] = (Math.Max(Math.Max(task.AsLeftPressureSwitchCalData[0].SwitchValueI, task.AsLeftPressureSwitchCalData[1].SwitchValueI),
                                    task.AsLeftPressureSwitchCalData[2].SwitchValueI)
                            - Math.Min(Math.Min(task.AsLeftPressureSwitchCalData[0].SwitchValueI, task.AsLeftPressureSwitchCalData[1].SwitchValueI),
                                    task.AsLeftPressureSwitchCalData[2].SwitchValueI))
                            .ToString(fmt);
                    break;
            }
            lblRepeatError.Text = asLeftMaxError[1];

            // NaN marks that no deadband could be computed, and it drives the dashes in the
            // deadband-error step below.
            double vdb = double.NaN;
            if (task.AsLeftCycles == 0)
            {
                lblDeadband.Text = asLeftMaxError[2] = "-----";
            }
            else
            {
                // Deadband is the mean gap between the set and reset values over finished cycles
                // only. For example, sets of 10.0 and 10.0 (nh = 20.0) and resets of 9.5 and 9.5
                // (nl = 19.0) give 1.0 / 2 = 0.5.
                vdb = Math.Abs(nh - nl) / task.AsLeftCycles;
                lblDeadband.Text = asLeftMaxError[2] = vdb.ToString(fmt);
            }

            if (double.IsNaN(vdb))
            {
                lblDeadbandError.Text = asLeftMaxError[3] = "-----";
            }
            else
            {
                double tmp = 0;
                // Deadband error is 0 inside [STDeadbandMin, STDeadbandMax] and otherwise the
                // distance to the bound that was crossed. For example, with a range of 0.3 to 0.4
                // and a deadband of 0.5 the error is 0.1, and with a deadband of 0.25 it is 0.05.
                if (vdb >= task.STDeadbandMin && vdb <= task.STDeadbandMax)
                {
                    tmp = 0;
                }
                else if (vdb < task.STDeadbandMin)
                {
                    tmp = task.STDeadbandMin - vdb;
                }
                else if (vdb > task.STDeadbandMax)
                {
                    tmp = vdb - task.STDeadbandMax;
                }
                lblDeadbandError.Text = asLeftMaxError[3] = tmp.ToString(fmt);
            }
        }

        /// <summary>
        /// Mirrors ShowAsLeftCalibrationData for the as-found data, using the as-found cycle count,
        /// direction, digit count and records, and caches its results in asFoundMaxError.
        /// </summary>
        private void ShowAsFoundCalibrationData(ApcInstrumentation.Task2 task)
        {
            calDateAsFound = task.AsFoundTime.ToString("yyyy-MM-dd");
            temperatureAsFound = string.Format("{0}°C", task.AsFoundTemperature.ToString());
            humidityAsFound = string.Format("{0}%RH", task.AsFoundHumidity.ToString());

            lblCalDate.Text = calDateAsFound;
            lblTemperature.Text = temperatureAsFound;
            lblHumidity.Text = humidityAsFound;

            string fmtType1 = string.Empty;
            string fmtType2 = string.Empty;
            // Same rule as the as-left pass: with no finished cycle, only a downward pass knows
            // its set type.
            if (task.AsFoundCycles != 0)
            {
                fmtType1 = task.AsFoundPressureSwitchCalData[0].SwitchTypeI.ToString();
                fmtType2 = task.AsFoundPressureSwitchCalData[0].SwitchTypeII.ToString();
            }
            else if (task.AsFoundDirection == TaskProcessDirection.Down)
            {
                fmtType1 = task.AsFoundPressureSwitchCalData[0].SwitchTypeI.ToString();
            }

            lstTaskDataAsFound.Clear();
            lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), task.OutputingUnit), 100, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}({2})  ({1})", iResource.GetString("Set"), task.OutputingUnit, fmtType1), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}({2})  ({1})", iResource.GetString("Reset"), task.OutputingUnit, fmtType2), 150, HorizontalAlignment.Center);

            double sumOfSwitch = 0;
            int pCount = 0;
            double nh = 0;
            double nl = 0;
            double[] trip = new double[2];

            // The digit count comes from AsFoundStandarBit; for example 2 gives "F2", so a
            // setpoint of 5 shows as "5.00".
            string fmt = string.Format("F{0}", task.AsFoundStandarBit);
            List<PressureSwitchCalibrationData> lstPSCD = task.AsFoundPressureSwitchCalData;

            // Rows are created for all planned cycles, and unfinished ones show dashes. The
            // "Cycle{n}" group keys are what TableDataAsFound reads back.
            for (int i = 0; i < task.Cycles; i++)
            {
                lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

                string[] strValues = null;
                if ((i + 1) > task.AsFoundCycles)
                {
                    // The downward cycle in progress contributes its set value to the mean but,
                    // having no reset value yet, nothing to the deadband sums.
                    if (task.AsFoundCycles == i && task.AsFoundDirection == TaskProcessDirection.Down)
                    {
                        sumOfSwitch += lstPSCD[i].SwitchValueI;
                        pCount++;

                        strValues = new string[]
                            {
                                string.Format("{0:00}", i + 1),
                                task.STSetpoint.ToString(fmt),
                                lstPSCD[i].SwitchValueI.ToString(fmt),
                                "--------"
                            };
                    }
                    else
                    {
                        strValues = new string[]
                            {
                                string.Format("{0:00}", i + 1),
                                task.STSetpoint.ToString(fmt),
                                "--------",
                                "--------"
                            };
                    }

                }
                else
                {
                    sumOfSwitch += lstPSCD[i].SwitchValueI;
                    pCount++;
                    nh += lstPSCD[i].SwitchValueI;
                    nl += lstPSCD[i].SwitchValueII;

                    strValues = new string[]
                        {
                            string.Format("{0:00}", i + 1),
                            task.STSetpoint.ToString(fmt),
                            lstPSCD[i].SwitchValueI.ToString(fmt),
                            lstPSCD[i].SwitchValueII.ToString(fmt)
                        };
                }
                ListViewItem item = new ListViewItem(strValues,
                                        lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);
                lstTaskDataAsFound.Items.Add(item);

            }

            if (pCount == 0)
            {
                lblSetPointError.Text = asFoundMaxError[0] = "-----";
            }
            else
            {
                // Set-point error is the mean set value minus the setpoint; for example, a single
                // value of 4.98 with setpoint 5 gives -0.02.
                lblSetPointError.Text = asFoundMaxError[0] = (sumOfSwitch / pCount - task.STSetpoint).ToString(fmt);
            }
            // Same case table as the as-left pass. Counts above 3 leave entry 1 unchanged.
            switch (task.AsFoundCycles)
            {
                case 0:
                    asFoundMaxError[1] = "-----";
                    break;
                case 1:
                    if (task.Cycles == 1 || task.AsFoundDirection == TaskProcessDirection.Up)
                    {
                        asFoundMaxError[1] = "-----";
                    }
                    else
                    {
                        asFoundMaxError[1] = (Math.Abs(task.AsFoundPressureSwitchCalData[0].SwitchValueI - task.AsFoundPressureSwitchCalData[1].SwitchValueI)).ToString(fmt);
                    }
                    break;
                case 2:
                    if (task.Cycles == 2 || task.AsFoundDirection == TaskProcessDirection.Up)
                    {
                        asFoundMaxError[1] = (Math.Abs(task.AsFoundPressureSwitchCalData[0].SwitchValueI - task.AsFoundPressureSwitchCalData[1].SwitchValueI)).ToString(fmt);
                    }
                    else
                        asFoundMaxError[1] = (Math.Max(Math.Max(task.AsFoundPressureSwitchCalData[0].SwitchValueI, task.AsFoundPressureSwitchCalData[1].SwitchValueI),
                                    task.AsFoundPressureSwitchCalData[2].SwitchValueI)
                            - Math.Min(Math.Min(task.AsFoundPressureSwitchCalData[0].SwitchValueI, task.AsFoundPressureSwitchCalData[1].SwitchValueI),
                                    task.AsFoundPressureSwitchCalData[2].SwitchValueI))
                            .ToString(fmt);
                    break;
                case 3:
                    asFoundMaxError[1] = (Math.Max(Math.Max(task.AsFoundPressureSwitchCalData[0].SwitchValueI, task.AsFoundPressureSwitchCalData[1].SwitchValueI),
                                    task.AsFoundPressureSwitchCalData[2].SwitchValueI)
                            - Math.Min(Math.Min(task.AsFoundPressureSwitchCalData[0].SwitchValueI, task.AsFoundPressureSwitchCalData[1].SwitchValueI),
                                    task.AsFoundPressureSwitchCalData[2].SwitchValueI))
                            .ToString(fmt);
                    break;
            }
            lblRepeatError.Text = asFoundMaxError[1];

            double vdb = double.NaN;
            if (task.AsFoundCycles == 0)
            {
                lblDeadband.Text = asFoundMaxError[2] = "-----";
            }
            else
            {
                // The sum of set-reset gaps is divided by finished cycles only, even if the
                // partial downward cycle added to nh. That cannot happen here, because nh is
                // summed only in the finished branch.
                vdb = Math.Abs(nh - nl) / task.AsFoundCycles;
                lblDeadband.Text = asFoundMaxError[2] = vdb.ToString(fmt);
            }

            if (double.IsNaN(vdb))
            {
                lblDeadbandError.Text = asFoundMaxError[3] = "-----";
            }
            else
            {
                double tmp = 0;
                // A deadband inside the range has no error; below it, the shortfall is reported,
                // and above it, the excess.
                if (vdb >= task.STDeadbandMin && vdb <= task.STDeadbandMax)
                {
                    tmp = 0;
                }
                else if (vdb < task.STDeadbandMin)
                {
                    tmp = task.STDeadbandMin - vdb;
                }
                else if (vdb > task.STDeadbandMax)
                {
                    tmp = vdb - task.STDeadbandMax;
                }
                lblDeadbandError.Text = asFoundMaxError[3] = tmp.ToString(fmt);
            }
        }

        /// <summary>
        /// Orders two numbers by magnitude alone, ignoring sign. For example, -3 against 2 returns
        /// 1, and -2 against 2 returns 0.
        /// </summary>
        public int CompareTo(double a, double b)
        {
            return Math.Abs(a).CompareTo(Math.Abs(b));
        }

        /// <summary>
        /// Blanks only the labels and the list items. The columns, groups, taskSwitch and the
        /// cached strings and arrays are kept.
        /// </summary>
        public void UnLoadTask()
        {
            lblPressureForm.Text =
            lblDeadbandRange.Text =
            lblTolerance.Text =
            lblTripPoint.Text =
            lblTripType.Text =
            lblCalDate.Text =
            lblHumidity.Text =
            lblTemperature.Text =
            lblSetPointError.Text =
            lblRepeatError.Text =
            lblDeadband.Text =
            lblDeadbandError.Text = "-----";
            this.lstTaskDataAsFound.Items.Clear();
            this.lstTaskDataAsLeft.Items.Clear();
        }

        /// <summary>
        /// Fills a report from the per-model template in the current language and writes it to
        /// fullFileName. The sheets are filled in order: UUT, Reference, AsReport, DataTitle, then
        /// AsFoundData and/or AsLeftData. Each call returns the workbook that the next one builds
        /// on.
        /// </summary>
        public void Export(Instrument.iInstrument instrument, string fullFileName, bool open)
        {
            string modelName = instrument.GetType().Name;
            // The template path is {startup folder}\{culture}\Templates\{instrument class
            // name}\Switch.xls, so each instrument class needs its own template folder.
            string currLang = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            string templateFileName = string.Format(@"{0}\{1}\Templates\{2}\Switch.xls",
                                        Application.StartupPath, currLang, modelName);

            //BaseInfo
            IWorkbook workbook = null;
            /**为UUT赋值**/
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
            dt.Rows.Add(new object[] { "Task Name", taskSwitch.TaskName });
            dt.Rows.Add(new object[] { "Pressure Form", this.lblPressureForm.Text });
            dt.Rows.Add(new object[] { "Deadband", this.lblDeadbandRange.Text });
            dt.Rows.Add(new object[] { "Tolerance", this.lblTolerance.Text });
            dt.Rows.Add(new object[] { "TripPoint", this.lblTripPoint.Text });
            dt.Rows.Add(new object[] { "TripType", this.lblTripType.Text });
            dt.Rows.Add(new object[] { "AsFound Calibration Date", this.calDateAsFound });
            dt.Rows.Add(new object[] { "AsFound Temperature", this.temperatureAsFound });
            dt.Rows.Add(new object[] { "AsFound Humidity", this.humidityAsFound });
            dt.Rows.Add(new object[] { "AsLeft Calibration Date", this.calDateAsLeft });
            dt.Rows.Add(new object[] { "AsLeft Temperature", this.temperatureAsLeft });
            dt.Rows.Add(new object[] { "AsLeft Humidity", this.humidityAsLeft });
            dt.Rows.Add(new object[] { "Calibrator", instrument.Model });
            dt.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });

            // The workbook is still null here, so this first call starts from templateFileName.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "UUT", dt);

            DataTable dtRef = new DataTable();
            dtRef.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
            dtRef.Rows.Add(new object[] { "Model", instrument.Model });
            dtRef.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            dtRef.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            dtRef.Rows.Add(new object[] { "Firmware Version", instrument.Version });
            // A failure while filling the Reference sheet is swallowed. The workbook from the UUT
            // step is then carried forward unchanged.
            try
            {
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "Reference", dtRef);
            }
            catch
            { }

            DataTable dt3 = new DataTable();
            dt3.Columns.AddRange(new DataColumn[] { 
                new DataColumn("Title", typeof(string)), new DataColumn("Tolerance", typeof(string)),
                new DataColumn("AsFoundMax", typeof(string)), new DataColumn("AsLeftMax", typeof(string)),});
            // The columns are Title, Tolerance, AsFoundMax and AsLeftMax. For a single-pass task,
            // the other pass's column gets the null entries of its array.
            dt3.Rows.Add(new object[] { 
                string.Format("{0} ({1})", iResource.GetString("Tolerance"), taskSwitch.OutputingUnit),
                string.Format("±{0}", this.toleranceIndicator.ToString(string.Format("F{0}",taskSwitch.AsFoundCouloMBitNum-2))),
                asFoundMaxError[0],
                asLeftMaxError[0],});
            dt3.Rows.Add(new object[] { 
                string.Format("{0} ({1})", iResource.GetString("Max"), taskSwitch.OutputingUnit),
                this.toleranceRepeat.ToString(string.Format("F{0}",taskSwitch.AsFoundCouloMBitNum-2)),
                asFoundMaxError[1],
                asLeftMaxError[1],});
            // The deadband row compares the "(min~max)unit" range text with the computed
            // deadbands.
            dt3.Rows.Add(new object[] { 
                string.Format(""),
                string.Format("{0}", lblDeadbandRange.Text),
                asFoundMaxError[2],
                asLeftMaxError[2],});

            // The deadband-error row uses a fixed "000.000" as its tolerance text, since the
            // allowed error is zero.
            dt3.Rows.Add(new object[] { 
                string.Format(""),
                string.Format("{0}", "000.000"),
                asFoundMaxError[3],
                asLeftMaxError[3],});
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "AsReport", dt3);

            DataTable dtTaskDataSource = new DataTable();
            // The column captions are copied as a single row, skipping the first, unnamed
            // cycle-number column. They come from the as-found list when that pass exists, and
            // otherwise from the as-left list. Any other status writes an empty table.
            if (taskSwitch.Status == TaskDoingStatus.AsFound ||
                taskSwitch.Status == TaskDoingStatus.AsFoundAsLeft)
            {
                for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
                {
                    dtTaskDataSource.Columns.Add(string.Format("COL{0}", (i + 1)), typeof(string));
                }
                object[] values = new object[lstTaskDataAsFound.Columns.Count - 1];
                for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
                {
                    values[i] = lstTaskDataAsFound.Columns[i + 1].Text;
                }
                dtTaskDataSource.Rows.Add(values);
            }
            else if (taskSwitch.Status == TaskDoingStatus.AsLeft)
            {
                for (int i = 0; i < lstTaskDataAsLeft.Columns.Count - 1; i++)
                {
                    dtTaskDataSource.Columns.Add(string.Format("COL{0}", (i + 1)), typeof(string));
                }
                object[] values = new object[lstTaskDataAsLeft.Columns.Count - 1];
                for (int i = 0; i < lstTaskDataAsLeft.Columns.Count - 1; i++)
                {
                    values[i] = lstTaskDataAsLeft.Columns[i + 1].Text;
                }
                dtTaskDataSource.Rows.Add(values);
            }
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "DataTitle", dtTaskDataSource);

            // The data sheets follow the same status rule as LoadTask, and a combined task writes
            // both AsFoundData and AsLeftData.
            switch (taskSwitch.Status)
            {
                case TaskDoingStatus.AsFound:
                    workbook = this.TableDataAsFound(templateFileName, workbook);
                    break;
                case TaskDoingStatus.AsLeft:
                    workbook = this.TableDataAsLeft(templateFileName, workbook);
                    break;
                case TaskDoingStatus.AsFoundAsLeft:
                    workbook = this.TableDataAsFound(templateFileName, workbook);
                    workbook = this.TableDataAsLeft(templateFileName, workbook);
                    break;
            }
            // Formulas are evaluated before writing, so cells in the template that depend on the
            // filled sheets hold current values in the saved file.
            ADOExcelCreater.FormulaEvaluator(workbook);
            ADOExcelCreater.WriteToExcelOrPDF(workbook, fullFileName);
            try
            {
                // The saved file is opened with the shell's default program when asked. Any
                // failure to open it is ignored, because the file is already written.
                if (open)
                    Process.Start(fullFileName);
            }
            catch
            { }

        }
        #endregion

        #region Export

        //write as found data table
        private IWorkbook TableDataAsFound(string fileName, IWorkbook workbook)
        {
            // There is one column per list column except the first; with the four columns built by
            // ShowAsFoundCalibrationData this gives COL1 to COL3 for the setpoint, set and reset.
            DataTable dt = new DataTable();
            for (int i = 1; i < lstTaskDataAsFound.Columns.Count; i++)
            {
                dt.Columns.Add(string.Format("COL{0}", i), typeof(string));
            }
            // One row per planned cycle is read from the first item of group "Cycle{n}". This
            // relies on ShowAsFoundCalibrationData having added one item to each of those groups.
            for (int i = 0; i < taskSwitch.Cycles; i++)
            {
                DataRow dtRowT = dt.NewRow();
                for (int j = 1; j < lstTaskDataAsFound.Columns.Count; j++)
                {
                    // Sub-item 0 holds the two-digit cycle number and is skipped, so sub-item j
                    // lands in column j-1.
                    dtRowT[j - 1] = this.lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)].Items[0].SubItems[j].Text;
                }
                dt.Rows.Add(dtRowT);
            }
            // A new, empty .xls workbook is made only when the caller passes null.
            if (workbook == null)
            {
                workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            }

            workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, "AsFoundData", dt);
            return workbook;
        }

        //write as left data table
        private IWorkbook TableDataAsLeft(string fileName, IWorkbook workbook)
        {
            // Same layout as the as-found table: COL1 onward hold every list column except the
            // cycle-number one.
            DataTable dt = new DataTable();
            for (int i = 1; i < lstTaskDataAsLeft.Columns.Count; i++)
            {
                dt.Columns.Add(string.Format("COL{0}", i), typeof(string));
            }

            // Rows come from the as-left "Cycle{n}" groups in order, one per planned cycle,
            // including the dashed unfinished ones.
            for (int i = 0; i < taskSwitch.Cycles; i++)
            {
                DataRow dtRowT = dt.NewRow();
                for (int j = 1; j < lstTaskDataAsLeft.Columns.Count; j++)
                {
                    dtRowT[j - 1] = this.lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", i + 1)].Items[0].SubItems[j].Text;
                }
                dt.Rows.Add(dtRowT);
            }

            // A new, empty .xls workbook is made only when no workbook was passed in.
            if (workbook == null)
            {
                workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            }
            workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, "AsLeftData", dt);

            return workbook;
        }
        #endregion

        /// <summary>
        /// The two tabs share one set of result labels, so changing tabs reloads them from the
        /// cached pass. Index 0 is taken as as-found and index 1 as as-left, which is the page
        /// order the designer sets up.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 0)
            {
                this.lblCalDate.Text = this.calDateAsFound;
                this.lblTemperature.Text = this.temperatureAsFound;
                this.lblHumidity.Text = this.humidityAsFound;

                this.lblSetPointError.Text = asFoundMaxError[0];
                this.lblRepeatError.Text = asFoundMaxError[1];
                this.lblDeadband.Text = asFoundMaxError[2];
                this.lblDeadbandError.Text = asFoundMaxError[3];
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                this.lblCalDate.Text = this.calDateAsLeft;
                this.lblTemperature.Text = this.temperatureAsLeft;
                this.lblHumidity.Text = this.humidityAsLeft;

                this.lblSetPointError.Text = asLeftMaxError[0];
                this.lblRepeatError.Text = asLeftMaxError[1];
                this.lblDeadband.Text = asLeftMaxError[2];
                this.lblDeadbandError.Text = asLeftMaxError[3];
            }
        }
    }
}
