/*
 * Shows one pressure-gauge calibration task in a WinForms user control and exports it to an Excel
 * workbook. LoadTask fills the shared header labels and works out three tolerances from the range
 * and accuracy. It then builds the as-found and/or as-left ListViews, with one group per cycle and
 * one row per calibration point, computing indicator, hysteresis and tapping errors and their
 * maxima as it goes. Per-phase results are kept in string fields so the tab handler can swap the
 * shared labels when the selected tab changes. Export must run after LoadTask, because it reads
 * label texts, those fields, and the ListView headers and rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using torlaRia.Main.Resource;
using torlaRia.Main.Instrument.ApcInstrumentation;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

using torlaRia.Excel;

using LanguageSelect;

namespace torlaRia.Main.Instrument
{
    public partial class ucGuage : UserControl, ICalibratedUnit
    {
        /// <summary>
        /// The task passed to LoadTask; Export reads its name, range, resolution, cycle count,
        /// point count and status from here.
        /// </summary>
        private ApcInstrumentation.Task2 taskGuage = default(ApcInstrumentation.Task2);
        /// <summary>
        /// Derived in LoadTask from range span and accuracy, and written only to the AsReport sheet
        /// in Export.
        /// </summary>
        private double toleranceIndicator = 0, toleranceHysteresis = 0, toleranceTapping = 0;

        /// <summary>
        /// Per-phase display strings. The two Show methods fill them, the tab handler copies them
        /// into the shared labels, and Export writes them out. The tapping maxima start as dashes
        /// so an untapped task shows and exports "-----".
        /// </summary>
        private string calDateAsFound = string.Empty, calDateAsLeft = string.Empty,
                       temperatureAsFound = string.Empty, temperatureAsLeft = string.Empty,
                       humidityAsFound = string.Empty, humidityAsLeft = string.Empty,
                       strokeModeAsFound = string.Empty, strokeModeAsLeft = string.Empty,
                       asFoundmaxIndicatorError = string.Empty, asLeftmaxIndicatorError = string.Empty,
                       asFoundmaxHysteresisError = string.Empty, asLeftmaxHysteresisError = string.Empty,
                       maxTappingAsFound = "-----", maxTappingAsLeft = "-----";

        /// <summary>
        /// Builds only the designer layout; nothing is shown until LoadTask is called.
        /// </summary>
        public ucGuage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the header, computes tolerances and builds the data lists for the phases named by
        /// task.Status. The task is stored first because Export and the table builders read it
        /// later.
        /// </summary>
        public void LoadTask(ApcInstrumentation.Task2 task)
        {
            this.taskGuage = task;

            string pressureForm = string.Empty;
            // If PForm matches none of the three values, the label is set to an empty string.
            if (task.PForm == PressureForm.Gauge) pressureForm = iResource.GetString("PressureForm_G");
            else if (task.PForm == PressureForm.Absolute) pressureForm = iResource.GetString("PressureForm_A");
            else if (task.PForm == PressureForm.Differential) pressureForm = iResource.GetString("PressureForm_D");
            this.lblPressureForm.Text = pressureForm;

            // Formats as "(low~high)unit"; for example, low 0, high 10 and unit MPa give
            // "(0~10)MPa".
            this.lblPressureRange.Text = string.Format("({0}~{1}){2}",
                task.InputingLow.ToString(),
                task.InputingHigh.ToString(),
                task.InputingUnit);

            // RangeErrorValue is a percent of full scale, shown for example as "0.25%FS".
            this.lblAccuracy.Text = string.Format("{0}%FS", task.RangeErrorValue);
            // Tolerance = span × percent / 100. Example: low 0, high 10, RangeErrorValue 0.4 gives
            // 10 × 0.4 × 0.01 = 0.04. Hysteresis tolerance is then 0.04 and tapping tolerance
            // 0.02. If high is below low the indicator tolerance is negative, which is why the
            // other two take Math.Abs.
            toleranceIndicator = (task.InputingHigh - task.InputingLow) * task.RangeErrorValue * 0.01;
            toleranceHysteresis = Math.Abs(toleranceIndicator);
            toleranceTapping = Math.Abs(toleranceIndicator) / 2;

            this.lblResolution.Text = string.Format("{0}{1}", task.Resolution.ToString(), task.InputingUnit);
            // Export compares this label text against the same two resource strings to choose its
            // template, so the label must hold exactly one of them.
            this.lblTapping.Text = (task.IsTapped == true) ? iResource.GetString("Tapping_Enable") : iResource.GetString("Tapping_Disable");

            // Unknown status leaves both lists empty and both tabs in place.
            if (task.Status != TaskDoingStatus.Unknown)
            {
                switch (task.Status)
                {
                    case TaskDoingStatus.AsFound:
                        // Removes the second tab page, so only the first page's list is visible.
                        this.tabControl1.TabPages.RemoveAt(1);
                        ShowAsFoundCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsLeft:
                        // After removing index 0, the remaining page moves to index 0. The tab
                        // handler picks its fields by index, not by page.
                        this.tabControl1.TabPages.RemoveAt(0);
                        ShowAsLeftCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        // As-left runs first and as-found second, so the shared labels end up
                        // holding the as-found values, which match the first tab being selected.
                        ShowAsLeftCalibrationData(task);
                        ShowAsFoundCalibrationData(task);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the as-left list and its maxima. For each cycle it gets one data record per
        /// calibration point and computes up/down indicator errors, hysteresis and tapping errors.
        /// It writes a row per point, padding with dashes where a stroke has not been measured,
        /// then keeps per-cycle and overall maxima. Results go into the as-left fields and the
        /// shared labels.
        /// </summary>
        private void ShowAsLeftCalibrationData(ApcInstrumentation.Task2 task)
        {
            // Also sets the shared header labels; a later ShowAsFoundCalibrationData call
            // overwrites them.
            this.calDateAsLeft = task.AsLeftTime.ToString("yyyy-MM-dd");
            this.temperatureAsLeft = string.Format("{0}°C", task.AsLeftTemperature.ToString());
            this.humidityAsLeft = string.Format("{0}%RH", task.AsLeftHumidity.ToString());
            this.lblCalDate.Text = this.calDateAsLeft;
            this.lblTemperature.Text = this.temperatureAsLeft;
            this.lblHumidity.Text = this.humidityAsLeft;

            // If the mode is neither Oneway nor Twoway, the field keeps its earlier value.
            if (task.AsLeftProcessMode == TaskProcessMode.Oneway)
            {
                this.strokeModeAsLeft = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
            {
                this.strokeModeAsLeft = iResource.GetString("GIStrokeMode_Twoway");
            }
            this.lblStrokeMode.Text = this.strokeModeAsLeft;

            // ListView.Clear removes both items and columns, so the headers are rebuilt below on
            // every call; groups are not removed by it.
            this.lstTaskDataAsLeft.Clear();

            // Column 0 holds the two-digit point number. Export and the table builders skip it by
            // starting at index 1.
            this.lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                iResource.GetString("SetPoint"), 
                task.InputingUnit), 100, HorizontalAlignment.Center);
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                iResource.GetString("CDStandardUp"), 
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                iResource.GetString("CDStandardDown"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            // With tapping there are 10 columns: number, set point, two standards, two tapped
            // readings, two tapping errors, indicator and hysteresis. Without tapping there are 8.
            // Every sub-item array below must match that count.
            if (task.IsTapped == true)
            {
                this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                    iResource.GetString("CDTappedUp"), 
                    task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                    iResource.GetString("CDTappedDown"),
                    task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                    iResource.GetString("TappingUp"),
                    task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                    iResource.GetString("TappingDown"),
                    task.InputingUnit), 150, HorizontalAlignment.Center);
            }
            else
            {
                this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                    iResource.GetString("CDIndicatorUp"),
                    task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                    iResource.GetString("CDIndicatorDown"),
                    task.InputingUnit), 150, HorizontalAlignment.Center);
            }
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                iResource.GetString("Indicator"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", 
                iResource.GetString("Hysteresis"),
                task.InputingUnit), 150, HorizontalAlignment.Center);

            // Per-cycle maxima collected here, one entry per cycle, then reduced to a single
            // overall maximum after the loop.
            List<double> maxTappings = new List<double>();
            List<double> maxHysteresiss = new List<double>();
            List<double> maxIndicators = new List<double>();

            // Number of decimals for rounding standards and for every "F{n}" format; for example,
            // 2 formats 0.031 as "0.03".
            int resolutionBit = task.ResolutionBit;

            // Runs over every planned cycle, including cycles not yet measured, so each cycle gets
            // a group and CalibrationPointNum rows. The table builders in Export rely on that.
            for (int i = 0; i < task.Cycles; i++)
            {
                // The group key "Cycle{n}" is 1-based and is the same key used to look the group
                // up when adding items and when exporting.
                this.lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", (i + 1)), 
                    string.Format("{0} {1}", iResource.GetString("GICycle"), (i + 1)));

                List<double> indicatorErrors = new List<double>();
                List<double> hysteresisErrors = new List<double>();
                List<double> tappingErrors = new List<double>();

                // Indexed by point j below, so the returned list must have at least
                // CalibrationPointNum entries.
                List<ApcInstrumentation.ProcessCalibrationData> datas = task.GetAsLeftCalibrationData(task.CalibrationPointNum, i);
                for (int j = 0; j < task.CalibrationPointNum; j++)
                {
                    // Tapping error is the absolute gap between the reading without tapping and
                    // the tapped reading, for example |5.02 − 5.05| = 0.03.
                    double tappingErrorUp = Math.Abs(datas[j].ReadingValueNoTappedUp - datas[j].ReadingValueUp);
                    double tappingErrorDown = Math.Abs(datas[j].ReadingValueNoTappedDown - datas[j].ReadingValueDown);

                    // As-left indicator error is the reading minus the standard rounded to the
                    // display resolution. Example: reading 5.03, standard 4.9987, resolutionBit 2
                    // gives 5.03 − 5.00 = 0.03.
                    double cuIndicatorErrorUp = datas[j].ReadingValueUp - Math.Round(datas[j].StandardValueUp, resolutionBit);
                    double cuIndicatorErrorDown = datas[j].ReadingValueDown - Math.Round(datas[j].StandardValueDown, resolutionBit);

                    // One-way uses the up error. Two-way keeps the error with the larger magnitude
                    // and its sign, with ties going to up. Example: up −0.03 and down 0.02 give
                    // −0.03.
                    double indicatorError = (task.AsLeftProcessMode == TaskProcessMode.Oneway
                                             || Math.Abs(cuIndicatorErrorUp) >= Math.Abs(cuIndicatorErrorDown))
                                            ? cuIndicatorErrorUp
                                            : cuIndicatorErrorDown;
                    // Two-way hysteresis is the absolute gap between down and up indicator errors,
                    // for example |0.02 − (−0.03)| = 0.05.
                    double hysteresisError = Math.Abs(cuIndicatorErrorDown - cuIndicatorErrorUp);

                    string[] subItems = null;
                    // AsLeftCycles is the count of cycles treated as done: cycle i is done when i
                    // + 1 ≤ AsLeftCycles. Example with AsLeftCycles 1 and Cycles 3: cycle 0 is
                    // done, cycle 1 is the current one (i == AsLeftCycles), and cycle 2 is
                    // blanked.
                    if (i + 1 > task.AsLeftCycles)
                    {
                        // Current cycle: what is shown depends on the recorded direction and
                        // AsLeftCalPointCount.
                        if (i == task.AsLeftCycles)
                        {
                            if (task.AsLeftDirection == TaskProcessDirection.Up)
                            {
                                // In the Up direction, hysteresis is forced to 0 for every point
                                // of this cycle, so it adds nothing to the hysteresis maximum.
                                hysteresisError = 0;

                                // Points past the count are blank. Example: count 3 shows up
                                // readings for j = 0, 1, 2 and dashes from j = 3 on.
                                if (j + 1 > task.AsLeftCalPointCount)
                                {
                                    indicatorError = 0;

                                    if (task.IsTapped == true)
                                    {
                                        // Zeroing both tapping errors keeps blank rows from
                                        // raising the tapping maximum.
                                        tappingErrorUp = tappingErrorDown = 0.0;
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            "--------", "--------", "--------", "--------", "--------", "--------"};
                                    }
                                    else
                                    {
                                        // Untapped blank row: four dashes fill readings, indicator
                                        // and hysteresis to reach 8 cells.
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            "--------", "--------", "--------", "--------"};
                                    }
                                }
                                else
                                {
                                    // Only the upward reading exists here, so the up error is used
                                    // regardless of the magnitude comparison made above.
                                    indicatorError = cuIndicatorErrorUp;

                                    if (task.IsTapped == true)
                                    {
                                        // The down tapping error is zeroed so that Math.Max in the
                                        // accumulation step takes only the up value.
                                        tappingErrorDown = 0.0;
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),"--------",
                                            tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                    else
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                }
                            }
                            else if (task.AsLeftDirection == TaskProcessDirection.Down)
                            {
                                // In the Down direction, points with index up to and including
                                // AsLeftCalPointCount show only upward values; later points show a
                                // full row.
                                if (j <= task.AsLeftCalPointCount)
                                {
                                    hysteresisError = 0;
                                    // Overrides the magnitude choice, as in the Up branch.
                                    indicatorError = cuIndicatorErrorUp;

                                    if (task.IsTapped == true)
                                    {
                                        tappingErrorDown = 0.0;
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                    else
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                }
                                else
                                {
                                    // Full row using the values computed before the branch,
                                    // including hysteresis and both tapping errors.
                                    if (task.IsTapped == true)
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)),
                                            tappingErrorDown.ToString(string.Format("F{0}", resolutionBit)),
                                            indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                            hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                                    }
                                    else
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                            hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Cycles after the current one are not measured. All their errors are
                            // zeroed so they contribute 0 to each maximum, and only standards are
                            // shown.
                            hysteresisError = indicatorError = 0.0;
                            if (task.IsTapped == true)
                            {
                                tappingErrorUp = tappingErrorDown = 0.0;
                                subItems = new string[] {
                                    string.Format("{0:00}", j+1),
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    "--------", "--------",
                                    "--------", "--------",
                                    "--------", "--------"};
                            }
                            else
                            {
                                subItems = new string[] {
                                    string.Format("{0:00}", j+1),
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    "--------", "--------",
                                    "--------", "--------"};
                            }
                        }
                    }
                    else
                    {
                        // Finished cycle: every computed value is shown, with the down-related
                        // cells dashed in one-way mode. The computed values still feed the maxima.
                        if (task.IsTapped == true)
                        {
                            subItems = new string[] {
                                    string.Format("{0:00}", j+1), 
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsLeftProcessMode== TaskProcessMode.Oneway) ? "--------" : datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsLeftProcessMode== TaskProcessMode.Oneway) ? "--------" : tappingErrorDown.ToString(string.Format("F{0}", resolutionBit)),
                                    indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsLeftProcessMode== TaskProcessMode.Oneway) ? "--------" : hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                        }
                        else
                        {
                            subItems = new string[] {
                                    string.Format("{0:00}", j+1), 
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsLeftProcessMode== TaskProcessMode.Oneway) ? "--------" : datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsLeftProcessMode== TaskProcessMode.Oneway) ? "--------" : hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                        }
                    }
                    // Attaching the item to the cycle's group is what lets TableDataAsLeft read
                    // the rows back per cycle in insertion order.
                    ListViewItem item = new ListViewItem(subItems, this.lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", (i + 1))]);
                    this.lstTaskDataAsLeft.Items.Add(item);

                    // Tapping adds one value per point: the up error in one-way, otherwise the
                    // larger of up and down.
                    if (task.IsTapped == true) tappingErrors.Add(task.AsLeftProcessMode == TaskProcessMode.Oneway
                        ? tappingErrorUp : Math.Max(tappingErrorUp, tappingErrorDown));
                    // Hysteresis is collected only in two-way mode, so in one-way this list stays
                    // empty and is never indexed.
                    if (task.AsLeftProcessMode == TaskProcessMode.Twoway) hysteresisErrors.Add(hysteresisError);
                    // Indicator errors keep their sign and are added for every point, including
                    // zeroed blank points.
                    indicatorErrors.Add(indicatorError);
                }
                if (task.IsTapped == true)
                {
                    // A plain ascending sort is enough, since tapping errors are absolute values;
                    // the last element is the largest. At least one calibration point is needed,
                    // or indexing Count − 1 throws.
                    tappingErrors.Sort();
                    maxTappings.Add(tappingErrors[tappingErrors.Count - 1]);
                }
                if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
                {
                    hysteresisErrors.Sort();
                    maxHysteresiss.Add(hysteresisErrors[hysteresisErrors.Count - 1]);
                }
                // Sorted by absolute value through CompareTo, so the last element is the largest
                // magnitude with its sign kept. Example: [−0.05, 0.03] becomes [0.03, −0.05],
                // giving −0.05.
                indicatorErrors.Sort(CompareTo);
                maxIndicators.Add(indicatorErrors[indicatorErrors.Count - 1]);
            }
            if (task.IsTapped == true)
            {
                // Reduces the per-cycle maxima to one value for the whole phase, formatted to the
                // resolution.
                maxTappings.Sort();
                maxTappingAsLeft = maxTappings[maxTappings.Count - 1].ToString(string.Format("F{0}", resolutionBit));
            }
            // For untapped tasks the field still holds its starting "-----" or an earlier value.
            this.lblMaxTapping.Text = maxTappingAsLeft;

            // This block reads the last element of maxHysteresiss, which is filled only in two-way
            // mode. Otherwise the label keeps the field's earlier value.
            if (task.AsLeftProcessMode == TaskProcessMode.Twoway
                && ((task.AsLeftDirection == TaskProcessDirection.Down && task.AsLeftCalPointCount < task.CalibrationPointNum - 1)
                || task.AsLeftCycles > 0))
            {
                // Hysteresis values are non-negative, so the default ascending sort leaves the
                // largest last.
                maxHysteresiss.Sort();
                this.asLeftmaxHysteresisError = maxHysteresiss[maxHysteresiss.Count - 1].ToString(string.Format("F{0}", resolutionBit));
            }
            this.lblMaxHysteresisError.Text = this.asLeftmaxHysteresisError;

            maxIndicators.Sort(CompareTo);
            // Stores the signed largest-magnitude indicator error in both the field, for the tab
            // handler and Export, and the label. This needs at least one cycle.
            this.lblMaxIndicatorError.Text = this.asLeftmaxIndicatorError = maxIndicators[maxIndicators.Count - 1].ToString(string.Format("F{0}", resolutionBit));
        }

        /// <summary>
        /// Fills the as-found list with the same row layout, blanking rules and maxima as the
        /// as-left method, but reads the AsFound properties and computes the errors differently, as
        /// noted on those lines.
        /// </summary>
        private void ShowAsFoundCalibrationData(ApcInstrumentation.Task2 task)
        {
            // Sets the shared labels; when both phases are loaded this call runs last, so its
            // values are the ones shown.
            this.calDateAsFound = task.AsFoundTime.ToString("yyyy-MM-dd");
            this.temperatureAsFound = string.Format("{0}°C", task.AsFoundTemperature.ToString());
            this.humidityAsFound = string.Format("{0}%RH", task.AsFoundHumidity.ToString());
            this.lblCalDate.Text = this.calDateAsFound;
            this.lblTemperature.Text = this.temperatureAsFound;
            this.lblHumidity.Text = this.humidityAsFound;

            if (task.AsFoundProcessMode == TaskProcessMode.Oneway)
            {
                this.strokeModeAsFound = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
            {
                this.strokeModeAsFound = iResource.GetString("GIStrokeMode_Twoway");
            }
            this.lblStrokeMode.Text = this.strokeModeAsFound;

            // Removes items and columns, so headers are rebuilt below; groups are left in place.
            this.lstTaskDataAsFound.Clear();

            this.lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), task.InputingUnit), 100, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
            // Same 10-or-8 column layout as the as-left list, which keeps the two exports
            // structurally alike.
            if (task.IsTapped == true)
            {
                this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDTappedUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDTappedDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("TappingUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("TappingDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
            }
            else
            {
                this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
                this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
            }
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Hysteresis"), task.InputingUnit), 150, HorizontalAlignment.Center);

            List<double> maxTappings = new List<double>();
            List<double> maxHysteresiss = new List<double>();
            List<double> maxIndicators = new List<double>();

            int resolutionBit = task.ResolutionBit;

            // One group and CalibrationPointNum rows per planned cycle, keyed "Cycle{n}" for the
            // export step.
            for (int i = 0; i < task.Cycles; i++)
            {
                this.lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", (i + 1)), string.Format("{0} {1}", iResource.GetString("GICycle"), (i + 1)));

                List<double> indicatorErrors = new List<double>();
                List<double> hysteresisErrors = new List<double>();
                List<double> tappingErrors = new List<double>();

                // Must return at least CalibrationPointNum entries for cycle i, since it is
                // indexed by j.
                List<ApcInstrumentation.ProcessCalibrationData> datas = task.GetAsFoundCalibrationData(task.CalibrationPointNum, i);
                for (int j = 0; j < task.CalibrationPointNum; j++)
                {
                    double tappingErrorUp = Math.Abs(datas[j].ReadingValueNoTappedUp - datas[j].ReadingValueUp);
                    double tappingErrorDown = Math.Abs(datas[j].ReadingValueNoTappedDown - datas[j].ReadingValueDown);

                    // As-found hysteresis compares the down-minus-up gap of the standards with
                    // that of the readings, rounding only the up values to the resolution.
                    double cuHysteresisError = datas[j].StandardValueDown - Math.Round(datas[j].StandardValueUp, resolutionBit);
                    double cuHysteresisReading = datas[j].ReadingValueDown - Math.Round(datas[j].ReadingValueUp, resolutionBit);

                    // Example with resolutionBit 2: standards up 5.001 and down 5.004 give 5.004 −
                    // 5.00 = 0.004. Readings up 5.03 and down 5.06 give 5.06 − 5.03 = 0.03.
                    // Hysteresis is |0.03 − 0.004| = 0.026, shown as "0.03".
                    double hysteresisError = Math.Abs(cuHysteresisReading - cuHysteresisError);

                    // Unlike the as-left method, the standards are not rounded here. Example:
                    // reading 5.03 and standard 4.9987 give 0.0313.
                    double cuIndicatorErrorUp = datas[j].ReadingValueUp - datas[j].StandardValueUp;
                    double cuIndicatorErrorDown = datas[j].ReadingValueDown - datas[j].StandardValueDown;

                    // Same choice as as-left: the up error in one-way, otherwise the larger
                    // magnitude with its sign, with ties going to up.
                    double indicatorError = (task.AsFoundProcessMode == TaskProcessMode.Oneway
                                             || Math.Abs(cuIndicatorErrorUp) >= Math.Abs(cuIndicatorErrorDown))
                                            ? cuIndicatorErrorUp
                                            : cuIndicatorErrorDown;

                    string[] subItems = null;
                    // AsFoundCycles plays the same part as AsLeftCycles: earlier cycles are full,
                    // the cycle at index AsFoundCycles is partial, and later ones are blank.
                    if (i + 1 > task.AsFoundCycles)
                    {
                        if (i == task.AsFoundCycles)
                        {
                            if (task.AsFoundDirection == TaskProcessDirection.Up)
                            {
                                hysteresisError = 0;

                                // In the Up direction, points with j + 1 beyond
                                // AsFoundCalPointCount are dashed and their errors zeroed.
                                if (j + 1 > task.AsFoundCalPointCount)
                                {
                                    indicatorError = 0;

                                    if (task.IsTapped == true)
                                    {
                                        // Zeroed so blank rows do not raise the tapping maximum.
                                        tappingErrorUp = tappingErrorDown = 0.0;
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            "--------", "--------", "--------", "--------", "--------", "--------"};
                                    }
                                    else
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            "--------", "--------", "--------", "--------"};
                                    }
                                }
                                else
                                {
                                    // Only the up stroke is shown for these points, so its error
                                    // is used directly.
                                    indicatorError = cuIndicatorErrorUp;

                                    if (task.IsTapped == true)
                                    {
                                        tappingErrorDown = 0.0;
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),"--------",
                                            tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                    else
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                }
                            }
                            else if (task.AsFoundDirection == TaskProcessDirection.Down)
                            {
                                // In the Down direction, indexes up to and including
                                // AsFoundCalPointCount show only upward values, with hysteresis
                                // zeroed; later indexes show a full row.
                                if (j <= task.AsFoundCalPointCount)
                                {
                                    hysteresisError = 0;
                                    indicatorError = cuIndicatorErrorUp;

                                    if (task.IsTapped == true)
                                    {
                                        tappingErrorDown = 0.0;
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                    else
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)), "--------",
                                            cuIndicatorErrorUp.ToString(string.Format("F{0}", resolutionBit)), "--------"};
                                    }
                                }
                                else
                                {
                                    // Full row with the hysteresis and tapping values computed
                                    // before the branch.
                                    if (task.IsTapped == true)
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)),
                                            tappingErrorDown.ToString(string.Format("F{0}", resolutionBit)),
                                            indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                            hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                                    }
                                    else
                                    {
                                        subItems = new string[] {
                                            string.Format("{0:00}", j+1), 
                                            task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                            datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                            datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                            indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                            hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Cycles after the current one contribute zeros to every maximum and
                            // show only set point and standards.
                            hysteresisError = indicatorError = 0.0;
                            if (task.IsTapped == true)
                            {
                                tappingErrorUp = tappingErrorDown = 0.0;
                                subItems = new string[] {
                                    string.Format("{0:00}", j+1),
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    "--------", "--------","--------", "--------","--------", "--------"
                                };
                            }
                            else
                            {
                                subItems = new string[] {
                                    string.Format("{0:00}", j+1),
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    "--------", "--------","--------", "--------"
                                };
                            }
                        }
                    }
                    else
                    {
                        // Finished cycles show all values; in one-way mode the down reading, down
                        // tapping error and hysteresis cells are dashed.
                        if (task.IsTapped == true)
                        {
                            subItems = new string[] {
                                    string.Format("{0:00}", j+1), 
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsFoundProcessMode == TaskProcessMode.Oneway) ? "--------" : datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    tappingErrorUp.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsFoundProcessMode== TaskProcessMode.Oneway) ? "--------" : tappingErrorDown.ToString(string.Format("F{0}", resolutionBit)),
                                    indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsFoundProcessMode== TaskProcessMode.Oneway) ? "--------" : hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                        }
                        else
                        {
                            subItems = new string[] {
                                    string.Format("{0:00}", j+1), 
                                    task.CalibrationPointValue[j].ToString(string.Format("F{0}",resolutionBit)),
                                    datas[j].StandardValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].StandardValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    datas[j].ReadingValueUp.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsFoundProcessMode== TaskProcessMode.Oneway) ? "--------" : datas[j].ReadingValueDown.ToString(string.Format("F{0}", resolutionBit)),
                                    indicatorError.ToString(string.Format("F{0}", resolutionBit)),
                                    (task.AsFoundProcessMode== TaskProcessMode.Oneway) ? "--------" : hysteresisError.ToString(string.Format("F{0}", resolutionBit))};
                        }
                    }
                    // Group membership lets TableDataAsFound read back the rows of each cycle by
                    // key.
                    ListViewItem item = new ListViewItem(subItems, this.lstTaskDataAsFound.Groups[string.Format("Cycle{0}", (i + 1))]);
                    this.lstTaskDataAsFound.Items.Add(item);

                    // One tapping value per point: the up error in one-way, the larger of up and
                    // down otherwise.
                    if (task.IsTapped == true) tappingErrors.Add(task.AsFoundProcessMode == TaskProcessMode.Oneway
                        ? tappingErrorUp : Math.Max(tappingErrorUp, tappingErrorDown));
                    // Only two-way mode fills this list, so the hysteresis sort and index below
                    // run only when it has entries.
                    if (task.AsFoundProcessMode == TaskProcessMode.Twoway) hysteresisErrors.Add(hysteresisError);
                    indicatorErrors.Add(indicatorError);
                }
                if (task.IsTapped == true)
                {
                    tappingErrors.Sort();
                    maxTappings.Add(tappingErrors[tappingErrors.Count - 1]);
                }
                if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
                {
                    hysteresisErrors.Sort();
                    maxHysteresiss.Add(hysteresisErrors[hysteresisErrors.Count - 1]);
                }
                // Magnitude ordering via CompareTo keeps the sign of the worst error.
                indicatorErrors.Sort(CompareTo);
                maxIndicators.Add(indicatorErrors[indicatorErrors.Count - 1]);
            }
            if (task.IsTapped == true)
            {
                maxTappings.Sort();
                maxTappingAsFound = maxTappings[maxTappings.Count - 1].ToString(string.Format("F{0}", resolutionBit));
            }
            // Untapped tasks keep "-----" here.
            this.lblMaxTapping.Text = maxTappingAsFound;

            // This block reads the last element of maxHysteresiss, which is filled only in two-way
            // mode. Otherwise the label keeps the field's earlier value.
            if (task.AsFoundProcessMode == TaskProcessMode.Twoway
                && ((task.AsFoundDirection == TaskProcessDirection.Down && task.AsFoundCalPointCount < task.CalibrationPointNum - 1)
                || task.AsFoundCycles > 0))
            {
                // Non-negative values, so the last element after an ascending sort is the maximum.
                maxHysteresiss.Sort();
                this.asFoundmaxHysteresisError = maxHysteresiss[maxHysteresiss.Count - 1].ToString(string.Format("F{0}", resolutionBit));
            }
            this.lblMaxHysteresisError.Text = this.asFoundmaxHysteresisError;

            maxIndicators.Sort(CompareTo);
            // Needs at least one cycle; with Cycles 0 the list is empty and indexing throws.
            this.lblMaxIndicatorError.Text = this.asFoundmaxIndicatorError = maxIndicators[maxIndicators.Count - 1].ToString(string.Format("F{0}", resolutionBit));
        }

        /// <summary>
        /// Orders values by absolute size only, for use as a Comparison in List.Sort. Example:
        /// (−0.05, 0.03) returns a positive number, so −0.05 sorts after 0.03.
        /// </summary>
        public int CompareTo(double a, double b)
        {
            return Math.Abs(a).CompareTo(Math.Abs(b));
        }

        /// <summary>
        /// Resets every header and result label to "-----" and removes list rows. Columns, groups,
        /// tab pages and the stored phase strings stay as they were.
        /// </summary>
        public void UnLoadTask()
        {
            this.lblPressureForm.Text = this.lblPressureRange.Text =
            this.lblAccuracy.Text = this.lblResolution.Text =
            this.lblTapping.Text = this.lblCalDate.Text =
            this.lblStrokeMode.Text = this.lblTemperature.Text =
            this.lblHumidity.Text = this.lblMaxIndicatorError.Text =
            this.lblMaxHysteresisError.Text = this.lblMaxTapping.Text =
            "-----";

            this.lstTaskDataAsFound.Items.Clear();
            this.lstTaskDataAsLeft.Items.Clear();
        }

        #region ICalibratedUnit 成员

        /// <summary>
        /// Writes the loaded task to a workbook sheet by sheet (UUT, Reference, AsReport,
        /// DataTitle, then one data sheet per cycle and phase), evaluates formulas, saves to
        /// fullFileName and optionally opens it. The workbook is passed through each helper call
        /// starting from null, and the returned instance is used for the next call.
        /// </summary>
        public void Export(iInstrument instrument, string fullFileName, bool open)
        {
            // The instrument's runtime type name selects the template subfolder.
            string documentRootName = instrument.GetType().Name;
            // The culture value from the profile file selects the language folder of the template
            // path.
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);

            string fileName = string.Empty;
            IWorkbook workbook = null;

            // The template is chosen by comparing the tapping label with the same resource strings
            // LoadTask used. If it matches neither, for example after UnLoadTask set it to
            // "-----", fileName stays empty.
            if (this.lblTapping.Text == iResource.GetString("Tapping_Disable"))
            {
                // Example: StartupPath\en\Templates\SomeInstrument\Gauges.xls, built from startup
                // path, language and type name.
                fileName = string.Format("{0}\\{1}\\Templates\\{2}\\Gauges.xls",Application.StartupPath, language,documentRootName);
            }
            else if (this.lblTapping.Text == iResource.GetString("Tapping_Enable"))
            {
                fileName = string.Format("{0}\\{1}\\Templates\\{2}\\Gauges-Tappping.xls", Application.StartupPath, language, documentRootName);
            }
            #region UUT
            // Two-column name/value table. Header values come from label texts, phase values from
            // the stored fields, so a phase not loaded exports empty strings.
            DataTable dtUUTData = new DataTable();
            dtUUTData.Columns.AddRange(new DataColumn[] { 
                new DataColumn("Name",typeof(string)), 
                new DataColumn("Value",typeof(string)) });
            dtUUTData.Rows.Add(new object[] { "Task Name", taskGuage.TaskName });
            dtUUTData.Rows.Add(new object[] { "Pressure Form", this.lblPressureForm.Text });
            dtUUTData.Rows.Add(new object[] { "Pressure Range", this.lblPressureRange.Text });
            dtUUTData.Rows.Add(new object[] { "Accuracy", this.lblAccuracy.Text });
            dtUUTData.Rows.Add(new object[] { "Resolution", this.lblResolution.Text });
            dtUUTData.Rows.Add(new object[] { "Tapping", this.lblTapping.Text });

            dtUUTData.Rows.Add(new object[] { "AsFound Calibration Date", this.calDateAsFound });
            dtUUTData.Rows.Add(new object[] { "AsFound Stroke Mode", this.strokeModeAsFound });
            dtUUTData.Rows.Add(new object[] { "AsFound Temperature", this.temperatureAsFound });
            dtUUTData.Rows.Add(new object[] { "AsFound Humidity", this.humidityAsFound });

            dtUUTData.Rows.Add(new object[] { "AsLeft Calibration Date", this.calDateAsLeft });
            dtUUTData.Rows.Add(new object[] { "AsLeft Stroke Mode", this.strokeModeAsLeft });
            dtUUTData.Rows.Add(new object[] { "AsLeft Temperature", this.temperatureAsLeft });
            dtUUTData.Rows.Add(new object[] { "AsLeft Humidity", this.humidityAsLeft });
            dtUUTData.Rows.Add(new object[] { "Calibrator", instrument.Model });
            dtUUTData.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });

            // Range bounds and unit are exported as raw task values rather than the formatted
            // label.
            dtUUTData.Rows.Add(new object[] { "Pressure Range Lower", this.taskGuage.InputingLow });
            dtUUTData.Rows.Add(new object[] { "Pressure Range Upper", this.taskGuage.InputingHigh });
            dtUUTData.Rows.Add(new object[] { "Pressure Range Unit", this.taskGuage.InputingUnit });

            workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, "UUT", dtUUTData);
            #endregion

            #region Reference
            DataTable dtRefData = new DataTable();
            dtRefData.Columns.AddRange(new DataColumn[] { 
                new DataColumn("Name",typeof(string)), 
                new DataColumn("Value",typeof(string))});
            dtRefData.Rows.Add(new object[] { "Model", instrument.Model });
            dtRefData.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            dtRefData.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            dtRefData.Rows.Add(new object[] { "Firmware Version", instrument.Version });

            // Any exception while writing the Reference sheet is discarded and the export goes on;
            // workbook keeps its previous value in that case.
            try
            {
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, "Reference", dtRefData);
            }
            catch { }

            #region AsReport
            DataTable dtAsReportData = new DataTable();
            dtAsReportData.Columns.AddRange(new DataColumn[] { 
                new DataColumn("Title",typeof(string)), 
                new DataColumn("Tolerance",typeof(string)), 
            new DataColumn("AsFoundMax",typeof(string)), 
            new DataColumn("AsLeftMax",typeof(string))});
            // Indicator row: the tolerance is written as "±" plus the value at the task's
            // resolution, for example "±0.04", next to the signed as-found and as-left maxima.
            dtAsReportData.Rows.Add(new object[] { 
                string.Format("{0} ({1})", iResource.GetString("Tolerance"), taskGuage.InputingUnit), 
                string.Format("±{0}",toleranceIndicator.ToString(string.Format("F{0}", taskGuage.ResolutionBit))), 
                asFoundmaxIndicatorError, asLeftmaxIndicatorError });
            // Hysteresis row: the tolerance equals the absolute indicator tolerance.
            dtAsReportData.Rows.Add(new object[] { 
                string.Format("{0} ({1})", iResource.GetString("Max"), taskGuage.InputingUnit),
                toleranceHysteresis.ToString(string.Format("F{0}", taskGuage.ResolutionBit)),
                asFoundmaxHysteresisError, asLeftmaxHysteresisError });
            // Tapping row has an empty title; its tolerance is half the indicator tolerance, and
            // untapped tasks export "-----" for both maxima.
            dtAsReportData.Rows.Add(new object[] { "", 
                toleranceTapping.ToString(string.Format("F{0}", taskGuage.ResolutionBit)),
               maxTappingAsFound, maxTappingAsLeft });
            
            workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, "AsReport", dtAsReportData);
            #endregion
            #endregion

            #region DataTitle
            DataTable dtDataTitle = new DataTable();
            // Header titles come from the list that was filled: the as-found list for AsFound and
            // AsFoundAsLeft, the as-left list for AsLeft. With Unknown status the table has no
            // columns.
            if (taskGuage.Status == TaskDoingStatus.AsFound
               || taskGuage.Status == TaskDoingStatus.AsFoundAsLeft)
            {
                // Columns.Count − 1 skips the point-number column, so COL1 holds the set-point
                // header. Example: 10 list columns give COL1 to COL9.
                for (int i = 0; i < this.lstTaskDataAsFound.Columns.Count - 1; i++)
                {
                    dtDataTitle.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
                }
                object[] objTitle = new object[this.lstTaskDataAsFound.Columns.Count - 1];
                for (int i = 0; i < this.lstTaskDataAsFound.Columns.Count - 1; i++)
                {
                    objTitle[i] = this.lstTaskDataAsFound.Columns[i + 1].Text;
                }
                dtDataTitle.Rows.Add(objTitle);
            }
            else if (taskGuage.Status == TaskDoingStatus.AsLeft)
            {
                for (int i = 0; i < this.lstTaskDataAsLeft.Columns.Count - 1; i++)
                {
                    dtDataTitle.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
                }
                object[] objTitle = new object[this.lstTaskDataAsLeft.Columns.Count - 1];
                for (int i = 0; i < this.lstTaskDataAsLeft.Columns.Count - 1; i++)
                {
                    objTitle[i] = this.lstTaskDataAsLeft.Columns[i + 1].Text;
                }
                dtDataTitle.Rows.Add(objTitle);
            }
            workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, "DataTitle", dtDataTitle);
            #endregion

            // Data sheets follow the same status mapping as LoadTask, so each table builder reads
            // a list that LoadTask filled.
            if (taskGuage.Status != TaskDoingStatus.Unknown)
            {
                switch (taskGuage.Status)
                {
                    case TaskDoingStatus.AsFound:
                        workbook = TableDataAsFound(fileName, workbook);
                        break;
                    case TaskDoingStatus.AsLeft:
                        workbook = TableDataAsLeft(fileName, workbook);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        workbook = TableDataAsFound(fileName, workbook);
                        workbook = TableDataAsLeft(fileName, workbook);
                        break;
                }
            }

            // Runs after all sheets are written so formulas see the final cell values.
            ADOExcelCreater.FormulaEvaluator(workbook);

            ADOExcelCreater.WriteToExcelOrPDF(workbook, fullFileName);

            // Opening the file with its associated program is best effort; any failure to start it
            // is ignored.
            try
            {
                if (open) System.Diagnostics.Process.Start(fullFileName);
            }
            catch { }
        }

        /// <summary>
        /// Copies the as-found ListView into one DataTable per cycle and writes each to a sheet
        /// named AsFoundData1, AsFoundData2 and so on. It assumes LoadTask filled every "Cycle{n}"
        /// group with CalibrationPointNum items for the current task.
        /// </summary>
        private IWorkbook TableDataAsFound(string fileName, IWorkbook workbook)
        {
            DataTable[] dtAsFoundData = new DataTable[taskGuage.Cycles];
            for (int i = 0; i < dtAsFoundData.Length; i++)
            {
                dtAsFoundData[i] = new DataTable();
            }
            // Column loop starts at 1 to skip the point-number column; COL{i} uses the ListView
            // column index, so COL1 is the set point.
            for (int i = 1; i < this.lstTaskDataAsFound.Columns.Count; i++)
            {
                for (int k = 0; k < dtAsFoundData.Length; k++)
                {
                    dtAsFoundData[k].Columns.Add(string.Format("COL{0}", i), typeof(string));
                }
            }
            for (int k = 0; k < dtAsFoundData.Length; k++)
            {
                for (int i = 0; i < taskGuage.CalibrationPointNum; i++)
                {
                    DataRow row = dtAsFoundData[k].NewRow();
                    for (int j = 1; j < this.lstTaskDataAsFound.Columns.Count; j++)
                    {
                        // Looks up the cycle's group by its 1-based key and reads item i in
                        // insertion order. A missing group or too few items throws here.
                        row[j - 1] = this.lstTaskDataAsFound.Groups[string.Format("Cycle{0}", k + 1)].Items[i].SubItems[j].Text;
                    }
                    dtAsFoundData[k].Rows.Add(row);
                }
            }

            // If every earlier sheet write left workbook null, a new empty .xls workbook is
            // created so the sheets have a target.
            if (workbook == null) workbook = new HSSFWorkbook();
            for (int i = 0; i < dtAsFoundData.Length; i++)
            {
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, string.Format("AsFoundData{0}", i + 1), dtAsFoundData[i]);
            }
            return workbook;
        }

        /// <summary>
        /// Mirror of TableDataAsFound for the as-left list, writing sheets AsLeftData1, AsLeftData2
        /// and so on. It needs LoadTask to have built every cycle group of that list.
        /// </summary>
        private IWorkbook TableDataAsLeft(string fileName, IWorkbook workbook)
        {
            DataTable[] dtAsLeftData = new DataTable[taskGuage.Cycles];
            for (int i = 0; i < dtAsLeftData.Length; i++)
            {
                dtAsLeftData[i] = new DataTable();
            }
            for (int i = 1; i < this.lstTaskDataAsLeft.Columns.Count; i++)
            {
                for (int k = 0; k < dtAsLeftData.Length; k++)
                {
                    dtAsLeftData[k].Columns.Add(string.Format("COL{0}", i), typeof(string));
                }
            }
            for (int k = 0; k < dtAsLeftData.Length; k++)
            {
                for (int i = 0; i < taskGuage.CalibrationPointNum; i++)
                {
                    DataRow row = dtAsLeftData[k].NewRow();
                    for (int j = 1; j < this.lstTaskDataAsLeft.Columns.Count; j++)
                    {
                        // Reads the cycle's group by key and skips column 0, so row cells line up
                        // with COL1 onward.
                        row[j - 1] = this.lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", k + 1)].Items[i].SubItems[j].Text;
                    }
                    dtAsLeftData[k].Rows.Add(row);
                }
            }

            if (workbook == null) workbook = new HSSFWorkbook();
            for (int i = 0; i < dtAsLeftData.Length; i++)
            {
                // When both phases are exported, these sheets are written after the as-found ones
                // into the same workbook.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, string.Format("AsLeftData{0}", i + 1), dtAsLeftData[i]);
            }
            return workbook;
        }

        #endregion

        /// <summary>
        /// Switches the shared labels between the stored phase values by tab index: index 0 shows
        /// the as-found fields, index 1 the as-left fields. Header labels shared by both phases are
        /// left unchanged.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                this.lblCalDate.Text = this.calDateAsFound;
                this.lblTemperature.Text = this.temperatureAsFound;
                this.lblHumidity.Text = this.humidityAsFound;
                this.lblStrokeMode.Text = this.strokeModeAsFound;
                this.lblMaxHysteresisError.Text = this.asFoundmaxHysteresisError;
                this.lblMaxIndicatorError.Text = this.asFoundmaxIndicatorError;
                this.lblMaxTapping.Text = maxTappingAsFound;
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                this.lblCalDate.Text = this.calDateAsLeft;
                this.lblTemperature.Text = this.temperatureAsLeft;
                this.lblHumidity.Text = this.humidityAsLeft;
                this.lblStrokeMode.Text = this.strokeModeAsLeft;
                this.lblMaxHysteresisError.Text = this.asLeftmaxHysteresisError;
                this.lblMaxIndicatorError.Text = this.asLeftmaxIndicatorError;
                this.lblMaxTapping.Text = maxTappingAsLeft;
            }
        }
    }
}
