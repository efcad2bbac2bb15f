/*
 * Shows the results of a transmitter calibration task in a user control and exports them to an
 * Excel report built from a template. LoadTask stores the task, fills the fixed header labels and
 * the tolerances, then runs ShowAsFoundCalibrationData, ShowAsLeftCalibrationData or both. Each of
 * those rebuilds one list with a group per cycle and a row per point, takes each reading's error
 * against IdealOutput, and finds the worst error per cycle and per run. They also cache that run's
 * date, climate, stroke mode and maxima as strings, which the tab handler swaps into the shared
 * labels and Export writes out. Export reads those label texts, cached strings and list rows back,
 * so LoadTask must have filled them for the same task first.
 */
using System;
using System.Windows.Forms;
using System.Data;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using torlaRia.Main.Resource;
using torlaRia.Main.Instrument.ApcInstrumentation;
using torlaRia.Excel;
using torlaRia.Drawing;
using System.Collections.Generic;
namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Holds one task at a time. The two run lists share a single set of header labels, so
    /// whichever run was written last, or whichever tab was selected last, decides what the labels
    /// show.
    /// </summary>
    public class ucTransmitter : UserControl, ICalibratedUnit
    {
        #region field

        /// <summary>
        /// Assigned by LoadTask and never cleared. IdealOutput reads its range and transfer
        /// function, and Export reads its name, ranges, counts and status, so both use whichever
        /// task was loaded most recently.
        /// </summary>
        private Task2 taskTransmitter = default(Task2);
        private GroupBox groupBox2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        /// <summary>
        /// The designer gives this list ten columns, but ShowAsFoundCalibrationData clears and
        /// recreates them at run time with unit-bearing captions. Export copies its column captions
        /// and the row text of each cycle group from here.
        /// </summary>
        private ListView lstTaskDataAsFound;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private TabPage tabPage2;
        /// <summary>
        /// Filled the same way by ShowAsLeftCalibrationData and read back the same way by Export,
        /// with AsLeftData sheet names instead of AsFoundData.
        /// </summary>
        private ListView lstTaskDataAsLeft;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label9;
        private Label lblPressureForm;
        private Label label13;
        private Label lblTransferFunction;
        private Label label4;
        private Label lblCalDate;
        private Label label7;
        private Label lblMaxIndicatorError;
        private Label label8;
        private Label lblMaxHysteresisError;
        private Label label5;
        private Label lblTemperature;
        private Label label6;
        private Label lblHumidity;
        private Label label2;
        private Label lblInputForm;
        private Label label1;
        private Label label10;
        private Label lblPressureRange;
        private Label lblAccuracy;
        private Label label3;
        private Label lblStrokeMode;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader20;
        /// <summary>
        /// Set by LoadTask from the measured span and the accuracy percentage. Export writes it
        /// with a "±" prefix in the tolerance row of the AsReport sheet.
        /// </summary>
        private double toleranceIndicator = 0.0;
        /// <summary>
        /// The limit for hysteresis. Export writes it in the second AsReport row, without a sign
        /// prefix.
        /// </summary>
        private double toleranceHysteresis = 0.0;
        /// <summary>
        /// These per-run strings start empty and are written only by the Show method of their own
        /// run. For a run the task did not perform they stay empty, and Export and the tab handler
        /// then write empty text.
        /// </summary>
        private string calDateAsFound = string.Empty;
        private string calDateAsLeft = string.Empty;
        private string temperatureAsFound = string.Empty;
        private string temperatureAsLeft = string.Empty;
        private string humidityAsFound = string.Empty;
        private string humidityAsLeft = string.Empty;
        private string strokeModeAsFound = string.Empty;
        private string strokeModeAsLeft = string.Empty;
        /// <summary>
        /// The worst indicator and hysteresis errors of each run, already formatted with k fixed
        /// decimals. The hysteresis strings are written only when the two-way condition at the end
        /// of each Show method holds.
        /// </summary>
        private string asFoundmaxIndicatorError = string.Empty;
        private string asLeftmaxIndicatorError = string.Empty;
        private string asFoundmaxHysteresisError = string.Empty;
        private string asLeftmaxHysteresisError = string.Empty;

        #endregion

        #region constructor

        public ucTransmitter()
        {
            // Builds the designer layout and hooks SelectedIndexChanged before any task is loaded.
            // Until LoadTask runs, the lists show only the designer columns.
            InitializeComponent();
        }

        #endregion

        #region method
        /// <summary>
        /// Fills the task-wide header first, then the run-specific part. Status NotDo leaves both
        /// tabs and both lists as they were, so only the header and the tolerances change.
        /// </summary>
        public void LoadTask(Task2 task)
        {
            taskTransmitter = task;
            // If PForm is none of Gauge, Absolute or Differential, the label is set to an empty
            // string.
            string pressureForm = string.Empty;
            if (task.PForm == PressureForm.Gauge)
            {
                pressureForm = iResource.GetString("PressureForm_G");
            }
            else if (task.PForm == PressureForm.Absolute)
            {
                pressureForm = iResource.GetString("PressureForm_A");
            }
            else if (task.PForm == PressureForm.Differential)
            {
                pressureForm = iResource.GetString("PressureForm_D");
            }
            this.lblPressureForm.Text = pressureForm;
            // The pressure range uses the Outputing fields, which Export labels "Pressure Range".
            // For example, low 0, high 100 and unit kPa give "(0~100)kPa".
            this.lblPressureRange.Text = string.Format("({0}~{1}){2}", task.OutputingLow.ToString(), task.OutputingHigh.ToString(), task.OutputingUnit);
            // The percentage is shown as given. A RangeErrorValue of 0.5 displays as "0.5%FS".
            this.lblAccuracy.Text = string.Format("{0}%FS", task.RangeErrorValue);
            // The tolerance comes from the measured span, not the pressure range. For example, a
            // span of 4 to 20 with RangeErrorValue 0.5 gives (20 - 4) * 0.5 * 0.01 = 0.08.
            toleranceIndicator = (task.InputingHigh - task.InputingLow) * task.RangeErrorValue * 0.01;
            // The hysteresis limit equals the magnitude of the indicator tolerance, so a span
            // given high-to-low still yields a positive limit.
            toleranceHysteresis = Math.Abs(toleranceIndicator);
            // A transfer-function code of 1 is shown as square root and every other value as
            // linear. IdealOutput uses the matching rule, testing 0 for linear.
            this.lblTransferFunction.Text = task.XmittransferFuncion == 1 ? iResource.GetString("TransferFunction_SqRoot") : iResource.GetString("TransferFunction_Linear");
            // The measured range uses the Inputing fields. IdealOutput maps a set point from the
            // pressure range onto this range.
            this.lblInputForm.Text = string.Format("({0}~{1}){2}", task.InputingLow.ToString(), task.InputingHigh.ToString(), task.InputingUnit);
            // NotDo skips the switch entirely. Any other status not listed in the switch also
            // falls through with nothing done.
            if (task.Status != TaskDoingStatus.NotDo)
            {
                switch (task.Status)
                {
                    case TaskDoingStatus.AsFound:
                        // Removing the page at index 1 leaves the as-found page alone at index 0.
                        // The SelectedIndexChanged handler maps index 0 to the as-found values, so
                        // that mapping still holds.
                        this.tabControl1.TabPages.RemoveAt(1);
                        // Writes the as-found list, the as-found cached strings and the shared
                        // header labels.
                        ShowAsFoundCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsLeft:
                        // After this removal the as-left page sits at index 0. If
                        // SelectedIndexChanged fires later, it writes the as-found fields, which
                        // stay empty for an as-left-only task.
                        this.tabControl1.TabPages.RemoveAt(0);
                        // Writes the as-left list, its cached strings and the shared labels. The
                        // as-found strings stay empty.
                        ShowAsLeftCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        // The as-found run is shown last so that the shared header labels end up
                        // with as-found values, matching the first tab, which is selected by
                        // default.
                        ShowAsLeftCalibrationData(task);
                        // Both lists end up filled, and both tab pages stay in place.
                        ShowAsFoundCalibrationData(task);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears and rebuilds the as-left list: one group per configured cycle and one row per
        /// calibration point. For each point it takes the up and down readings' errors against
        /// IdealOutput, keeps the worst error and the hysteresis, takes the worst of each cycle,
        /// and then the worst over all cycles. The caption strings and the shared labels are
        /// written along the way.
        /// </summary>
        private void ShowAsLeftCalibrationData(Task2 task)
        {
            // The date is fixed as year-month-day, independent of culture. 2024-03-05 style output
            // goes to the label and to Export.
            calDateAsLeft = task.AsLeftTime.ToString("yyyy-MM-dd");
            // The value uses the default ToString, so its decimal separator follows the current
            // culture. The °C suffix is appended after it.
            temperatureAsLeft = string.Format("{0}°C", task.AsLeftTemperature.ToString());
            humidityAsLeft = string.Format("{0}%RH", task.AsLeftHumidity.ToString());
            this.lblCalDate.Text = calDateAsLeft;
            this.lblTemperature.Text = temperatureAsLeft;
            this.lblHumidity.Text = humidityAsLeft;
            // If AsLeftProcessMode is neither Oneway nor Twoway, strokeModeAsLeft keeps its
            // previous value.
            if (task.AsLeftProcessMode == TaskProcessMode.Oneway)
            {
                strokeModeAsLeft = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
            {
                strokeModeAsLeft = iResource.GetString("GIStrokeMode_Twoway");
            }
            this.lblStrokeMode.Text = strokeModeAsLeft;
            // ListView.Clear removes both items and columns. The ten columns are therefore
            // recreated in a fixed order on each call: point number, set point, standard up,
            // standard down, ideal up, ideal down, reading up, reading down, indicator,
            // hysteresis. Each row array below follows this order.
            lstTaskDataAsLeft.Clear();
            lstTaskDataAsLeft.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            // Set point and standard columns carry the pressure unit, and the ideal, reading,
            // indicator and hysteresis columns carry the measured unit. This matches IdealOutput
            // turning a standard value into a measured one.
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("SetPoint"), task.OutputingUnit), 100, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIdealOutputUp"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIdealOutputDown"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Indicator"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Hysteresis"), task.InputingUnit), 150, HorizontalAlignment.Center);
            // These lists receive one entry per cycle: the worst hysteresis and the worst
            // indicator error of that cycle.
            List<double> maxHysteresisError = new List<double>();
            List<double> maxIndicatorError = new List<double>();
            // Both the rounding precision k and the display format come from AsLeftCouloMBitNum
            // minus 2. The format stays empty for any k other than 2, 3 or 4, and ToString with an
            // empty format falls back to the general format.
            int k = task.AsLeftCouloMBitNum - 2;
            string format = string.Empty;
            // Example: AsLeftCouloMBitNum 5 gives k = 3 and "#00.000", so 1.5 shows as "01.500"
            // and -0.02 as "-00.020". Math.Round below accepts only 0 to 15 digits, so
            // AsLeftCouloMBitNum must lie between 2 and 17.
            switch (k)
            {
                case 4:
                    format = "#00.0000";
                    break;
                case 3:
                    format = "#00.000";
                    break;
                case 2:
                    format = "#00.00";
                    break;
            }
            // Standard and set-point values use their own fixed decimal count, which is separate
            // from the reading precision k.
            string asLeftStandarBit = string.Format("F{0}", task.AsLeftStandarBit);
            // A row is produced for every configured cycle and every point, even ones the as-left
            // run never reached. Export depends on this, because it indexes each group item by
            // point number.
            for (int i = 0; i < task.Cycles; ++i)
            {
                // Both lists are rebuilt for every cycle, so the maxima added after the point loop
                // describe that cycle alone.
                List<double> hysteresisError = new List<double>();
                List<double> indicatorError = new List<double>();
                // The key "Cycle1", "Cycle2" and so on is what the ListViewItem constructor and
                // Export's table methods use to find the group again. The visible header is the
                // localized cycle word followed by the number.
                lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                // Rows are added in point order, so within a group item j belongs to point j + 1.
                for (int j = 0; j < task.CalibrationPointNum; ++j)
                {
                    // The data list is fetched again for every point. Only element j of it is used
                    // in each pass.
                    List<ProcessCalibrationData> data = task.GetAsLeftCalibrationData(task.CalibrationPointNum, i);
                    // The ideal output is rounded to k digits before it is subtracted, so the
                    // error is taken against the value as displayed. For example, a reading of
                    // 12.005 against an ideal of 12.0037 with k = 3 gives 12.005 - 12.004 = 0.001.
                    double indicatorErrorUp = data[j].ReadingValueUp - Math.Round(IdealOutput(data[j].StandardValueUp), k);
                    // The down error is computed even in one-way mode. It is used there only
                    // through the hysteresis, and in one-way mode the hysteresis is neither
                    // collected nor shown.
                    double indicatorErrorDown = data[j].ReadingValueDown - Math.Round(IdealOutput(data[j].StandardValueDown), k);
                    // In one-way mode only the up error counts. In two-way mode the error with the
                    // larger magnitude is kept with its sign, and a tie goes to the up error.
                    double indicator = task.AsLeftProcessMode == TaskProcessMode.Oneway || Math.Abs(indicatorErrorUp) >= Math.Abs(indicatorErrorDown) ? indicatorErrorUp : indicatorErrorDown;
                    // The string is formatted before the branches below. A branch that changes
                    // indicator writes its own text and does not reuse indicatorStr, except for
                    // the full two-way rows.
                    string indicatorStr = indicator.ToString(format);
                    // Example: an up error of 0.002 and a down error of -0.001 give |-0.001 -
                    // 0.002| = 0.003.
                    double hysteresis = Math.Abs(indicatorErrorDown - indicatorErrorUp);
                    string hysteresisStr = hysteresis.ToString(format);
                    // Every branch below assigns s. The one exception is a partial cycle whose
                    // direction is neither Up nor Down, where s stays null.
                    string[] s = null;
                    // These are cycles the run completed in full. In one-way mode the down columns
                    // and the hysteresis column show dashes.
                    if (i + 1 <= task.AsLeftCycles)
                    {
                        // Set point and standard values use the standard's decimal count, while
                        // ideal output and readings use the k-digit format.
                        s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asLeftStandarBit),
                                    data[j].StandardValueUp.ToString(asLeftStandarBit),
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" : data[j].StandardValueDown.ToString(asLeftStandarBit),
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" : IdealOutput(data[j].StandardValueDown).ToString(format),
                                    data[j].ReadingValueUp.ToString(format),
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" : data[j].ReadingValueDown.ToString(format),
                                    indicatorStr,
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------": hysteresisStr
                                };
                    }
                    else
                    {
                        // This is the cycle the run stopped partway through. Later cycles fall to
                        // the branch below and show only the point number and set point.
                        if (i == task.AsLeftCycles)
                        {
                            // Example: with Cycles 3 and AsLeftCycles 1, cycle index 0 is
                            // complete, index 1 is the partial cycle handled here, and index 2
                            // shows only set points.
                            if (task.AsLeftDirection == TaskProcessDirection.Up)
                            {
                                // No down reading exists in an upward partial stroke, so every row
                                // of this cycle contributes zero hysteresis.
                                hysteresis = 0.0;
                                // On an upward stroke, points past AsLeftCalPointCount were not
                                // reached. They add zero to both maxima, so they cannot raise
                                // them.
                                if (j + 1 > task.AsLeftCalPointCount)
                                {
                                    // Example: with 5 points and AsLeftCalPointCount 3, points 1
                                    // to 3 take the else branch below and points 4 and 5 take this
                                    // one.
                                    indicator = 0.0;
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asLeftStandarBit),
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------"};
                                }
                                else
                                {
                                    // The two-way choice is replaced here by the up error alone,
                                    // because the down reading for this point was not taken.
                                    indicator = indicatorErrorUp;
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asLeftStandarBit),
                                    data[j].StandardValueUp.ToString(asLeftStandarBit),
                                    "--------",
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    "--------",
                                    data[j].ReadingValueUp.ToString(format),
                                    "--------",
                                    indicatorErrorUp.ToString(format),
                                    "--------"};
                                }
                            }
                            else if (task.AsLeftDirection == TaskProcessDirection.Down)
                            {
                                // On a downward stroke the up side is complete, so points up to
                                // AsLeftCalPointCount count only their up error, with hysteresis
                                // zero. The higher points use the full two-way values.
                                if (j <= task.AsLeftCalPointCount)
                                {
                                    // Example: with 5 points and AsLeftCalPointCount 2, indices 0,
                                    // 1 and 2 (points 1 to 3) land here and points 4 and 5 take
                                    // the full-row branch.
                                    hysteresis = 0.0;
                                    indicator = indicatorErrorUp;
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asLeftStandarBit),
                                    data[j].StandardValueUp.ToString(asLeftStandarBit),
                                    "--------",
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    "--------",
                                    data[j].ReadingValueUp.ToString(format),
                                    "--------",
                                    indicatorErrorUp.ToString(format),
                                    "--------"};
                                }
                                else
                                {
                                    // This branch keeps indicator and hysteresis exactly as
                                    // computed before the branch, so these rows feed the cycle
                                    // maxima like rows of a complete cycle.
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asLeftStandarBit),
                                    data[j].StandardValueUp.ToString(asLeftStandarBit),
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" :data[j].StandardValueDown.ToString(asLeftStandarBit),
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" :IdealOutput(data[j].StandardValueDown).ToString(format),
                                    data[j].ReadingValueUp.ToString(format),
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" :data[j].ReadingValueDown.ToString(format),
                                    indicatorStr,
                                    task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" : hysteresisStr
                                };
                                }
                            }
                        }
                        else
                        {
                            // Cycles past the partial one add zero to both per-cycle lists. Such a
                            // cycle's maximum is zero, and zero cannot win the later magnitude
                            // sort over a real error.
                            hysteresis = 0.0;
                            indicator = 0.0;
                            s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asLeftStandarBit),
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------"};
                        }
                    }
                    // The item joins the cycle group by key. Export later reads it back through
                    // that group's Items collection.
                    ListViewItem item = new ListViewItem(s, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", i + 1)]);
                    lstTaskDataAsLeft.Items.Add(item);
                    // Hysteresis is gathered only in two-way mode. In one-way mode hysteresisError
                    // stays empty and maxHysteresisError gets nothing added.
                    if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
                        hysteresisError.Add(hysteresis);
                    // Indicator errors are collected in both modes, so maxIndicatorError always
                    // gets one entry per cycle.
                    indicatorError.Add(indicator);
                }
                if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
                {
                    // A plain ascending sort is enough because hysteresis values are magnitudes
                    // and never negative.
                    hysteresisError.Sort();
                    // After an ascending sort the last element is the largest. This throws when
                    // CalibrationPointNum is 0.
                    maxHysteresisError.Add(hysteresisError[hysteresisError.Count - 1]);
                }
                // The sort uses CompareTo, which orders by magnitude. The last element is
                // therefore the error with the largest absolute value, and its sign is kept for
                // display.
                indicatorError.Sort(CompareTo);
                // The worst error of this cycle, sign kept, becomes one candidate for the run-wide
                // maximum.
                maxIndicatorError.Add(indicatorError[indicatorError.Count - 1]);
            }
            // maxHysteresisError is filled only in two-way mode. Otherwise the label keeps whatever
            // the field held before.
            if (task.AsLeftProcessMode == TaskProcessMode.Twoway && ((task.AsLeftDirection == TaskProcessDirection.Down && task.AsLeftCalPointCount < task.CalibrationPointNum - 1) || task.AsLeftCycles > 0))
            {
                // The condition holds when at least one cycle was completed, or when a downward
                // stroke stopped before its next-to-last point. Example: Twoway, AsLeftCycles 0
                // and direction Up make it false, so asLeftmaxHysteresisError keeps its earlier
                // value, which starts empty.
                maxHysteresisError.Sort();
                // This uses "F{k}" rather than the "#00.000" list format. With k = 3, 0.0123 shows
                // as "0.012" in the label but as "00.012" in the list.
                asLeftmaxHysteresisError = maxHysteresisError[maxHysteresisError.Count - 1].ToString(string.Format("F{0}", k));
            }
            // The shared label receives the as-left value even when the condition above was false,
            // in which case it shows the earlier or empty string.
            this.lblMaxHysteresisError.Text = asLeftmaxHysteresisError;
            // The same magnitude ordering as the per-cycle sort, so the worst deviation over all
            // cycles ends up last.
            maxIndicatorError.Sort(CompareTo);
            // This throws when Cycles is 0, because the list would then be empty. The result is
            // shown with k fixed decimals.
            asLeftmaxIndicatorError = maxIndicatorError[maxIndicatorError.Count - 1].ToString(string.Format("F{0}", k));
            // This overwrites the shared label. For AsFoundAsLeft, LoadTask runs the as-found
            // method afterwards, so the label ends with the as-found value.
            this.lblMaxIndicatorError.Text = asLeftmaxIndicatorError;
        }

        /// <summary>
        /// Same pipeline as the as-left method, but it reads the AsFound fields of the task and
        /// writes lstTaskDataAsFound and the asFound strings. Its list and cached strings are
        /// independent of the as-left ones, except that both share the header labels.
        /// </summary>
        private void ShowAsFoundCalibrationData(Task2 task)
        {
            // The as-found date, temperature and humidity are cached for the tab handler and for
            // Export rows such as "AsFound Calibration Date".
            calDateAsFound = task.AsFoundTime.ToString("yyyy-MM-dd");
            temperatureAsFound = string.Format("{0}°C", task.AsFoundTemperature.ToString());
            humidityAsFound = string.Format("{0}%RH", task.AsFoundHumidity.ToString());
            this.lblCalDate.Text = calDateAsFound;
            this.lblTemperature.Text = temperatureAsFound;
            this.lblHumidity.Text = humidityAsFound;
            // If AsFoundProcessMode is neither value, strokeModeAsFound keeps whatever it held
            // before.
            if (task.AsFoundProcessMode == TaskProcessMode.Oneway)
            {
                strokeModeAsFound = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
            {
                strokeModeAsFound = iResource.GetString("GIStrokeMode_Twoway");
            }
            this.lblStrokeMode.Text = strokeModeAsFound;
            // Columns are removed and recreated here as in the as-left list. Export takes the
            // DataTitle captions from this list when the status is AsFound or AsFoundAsLeft.
            lstTaskDataAsFound.Clear();
            lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("SetPoint"), task.OutputingUnit), 100, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIdealOutputUp"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIdealOutputDown"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Indicator"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(String.Format("{0}  ({1})", iResource.GetString("Hysteresis"), task.InputingUnit), 150, HorizontalAlignment.Center);
            List<double> maxHysteresisError = new List<double>();
            List<double> maxIndicatorError = new List<double>();
            // The precision here comes from AsFoundCouloMBitNum. Export also uses this value for
            // the tolerance row, for both runs.
            int k = task.AsFoundCouloMBitNum - 2;
            // If k is not 2, 3 or 4 the format stays empty, and the list shows general-format
            // numbers while the maxima still use "F{k}".
            string format = string.Empty;
            switch (k)
            {
                case 4:
                    format = "#00.0000";
                    break;
                case 3:
                    format = "#00.000";
                    break;
                case 2:
                    format = "#00.00";
                    break;
            }
            // Set point and standard cells use AsFoundStandarBit decimals, which may differ from
            // the as-left run's count.
            string asFoundStandarBit = string.Format("F{0}", task.AsFoundStandarBit);
            // The number of groups comes from the shared Cycles count, not from AsFoundCycles.
            // Incomplete and unreached cycles still get a full set of rows.
            for (int i = 0; i < task.Cycles; ++i)
            {
                List<double> hysteresisError = new List<double>();
                List<double> indicatorError = new List<double>();
                // Group keys repeat the "CycleN" pattern that TableDataAsFound looks up.
                lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                for (int j = 0; j < task.CalibrationPointNum; ++j)
                {
                    // The data is fetched for cycle i with the full point count. Only element j is
                    // read below.
                    List<ProcessCalibrationData> data = task.GetAsFoundCalibrationData(task.CalibrationPointNum, i);
                    // Rounding the ideal output to k digits before subtracting makes the error
                    // agree with the digits shown. Example: a reading of 8.010 against an ideal of
                    // 8.0004 with k = 3 gives 8.010 - 8.000 = 0.010.
                    double indicatorErrorUp = data[j].ReadingValueUp - Math.Round(IdealOutput(data[j].StandardValueUp), k);
                    double indicatorErrorDown = data[j].ReadingValueDown - Math.Round(IdealOutput(data[j].StandardValueDown), k);
                    // A tie in magnitude keeps the up error. In one-way mode the down error is
                    // never chosen.
                    double indicator = task.AsFoundProcessMode == TaskProcessMode.Oneway || Math.Abs(indicatorErrorUp) >= Math.Abs(indicatorErrorDown) ? indicatorErrorUp : indicatorErrorDown;
                    string indicatorStr = indicator.ToString(format);
                    double hysteresis = Math.Abs(indicatorErrorDown - indicatorErrorUp);
                    string hysteresisStr = hysteresis.ToString(format);
                    // Filled by exactly one of the branches below, in the same ten-column order as
                    // the header.
                    string[] s = null;
                    // These are fully completed as-found cycles. The handling of the partial cycle
                    // below matches the as-left method.
                    if (i + 1 <= task.AsFoundCycles)
                    {
                        // One-way rows put dashes in the down-standard, down-ideal, down-reading
                        // and hysteresis columns, while the indicator column still shows the up
                        // error.
                        s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asFoundStandarBit),
                                    data[j].StandardValueUp.ToString(asFoundStandarBit),
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" : data[j].StandardValueDown.ToString(asFoundStandarBit),
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" : IdealOutput(data[j].StandardValueDown).ToString(format),
                                    data[j].ReadingValueUp.ToString(format),
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" : data[j].ReadingValueDown.ToString(format),
                                    indicatorStr,
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------": hysteresisStr
                                };
                    }
                    else
                    {
                        // AsFoundCycles counts completed cycles, so the index equal to it is the
                        // cycle in progress when the run ended.
                        if (i == task.AsFoundCycles)
                        {
                            // Only Up and Down are handled. Any other direction leaves s
                            // unassigned for this cycle.
                            if (task.AsFoundDirection == TaskProcessDirection.Up)
                            {
                                // The upward stroke is unfinished, so this cycle's rows add zero
                                // hysteresis.
                                hysteresis = 0.0;
                                // Example: AsFoundCalPointCount 2 with 4 points shows up values
                                // for points 1 and 2 and dashes for points 3 and 4.
                                if (j + 1 > task.AsFoundCalPointCount)
                                {
                                    indicator = 0.0;
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asFoundStandarBit),
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------"};
                                }
                                else
                                {
                                    // Only the up reading exists for these points, so the
                                    // indicator is the up error whatever the stroke mode.
                                    indicator = indicatorErrorUp;
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asFoundStandarBit),
                                    data[j].StandardValueUp.ToString(asFoundStandarBit),
                                    "--------",
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    "--------",
                                    data[j].ReadingValueUp.ToString(format),
                                    "--------",
                                    indicatorErrorUp.ToString(format),
                                    "--------"};
                                }
                            }
                            else if (task.AsFoundDirection == TaskProcessDirection.Down)
                            {
                                // This test uses j <= count, while the upward case tests j + 1 >
                                // count. The two directions therefore draw the reached boundary
                                // one point apart.
                                if (j <= task.AsFoundCalPointCount)
                                {
                                    // Zero hysteresis and the up error alone are used for the
                                    // points whose down reading the run did not reach.
                                    hysteresis = 0.0;
                                    indicator = indicatorErrorUp;
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asFoundStandarBit),
                                    data[j].StandardValueUp.ToString(asFoundStandarBit),
                                    "--------",
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    "--------",
                                    data[j].ReadingValueUp.ToString(format),
                                    "--------",
                                    indicatorErrorUp.ToString(format),
                                    "--------"};
                                }
                                else
                                {
                                    // For points above the stopping index the down stroke had
                                    // already passed, so the full two-way values computed before
                                    // the branch are used.
                                    s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asFoundStandarBit),
                                    data[j].StandardValueUp.ToString(asFoundStandarBit),
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" :data[j].StandardValueDown.ToString(asFoundStandarBit),
                                    IdealOutput(data[j].StandardValueUp).ToString(format),
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" :IdealOutput(data[j].StandardValueDown).ToString(format),
                                    data[j].ReadingValueUp.ToString(format),
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" :data[j].ReadingValueDown.ToString(format),
                                    indicatorStr,
                                    task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" : hysteresisStr
                                };
                                }
                            }
                        }
                        else
                        {
                            // A cycle after the partial one has no readings. The row shows the
                            // point number and set point, and the per-cycle maxima become zero.
                            hysteresis = 0.0;
                            indicator = 0.0;
                            s = new string[]{
                                    string.Format("{0:00}",j+1),
                                    task.CalibrationPointValue[j].ToString(asFoundStandarBit),
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------",
                                    "--------"};
                        }
                    }
                    // The group lookup by key returns the group added at the top of this cycle.
                    ListViewItem item = new ListViewItem(s, lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);
                    lstTaskDataAsFound.Items.Add(item);
                    // In one-way mode hysteresisError stays empty and is never indexed, because
                    // the sort and read below are guarded by the same test.
                    if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
                        hysteresisError.Add(hysteresis);
                    indicatorError.Add(indicator);
                }
                if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
                {
                    // The last element after an ascending sort is the largest hysteresis of the
                    // cycle.
                    hysteresisError.Sort();
                    maxHysteresisError.Add(hysteresisError[hysteresisError.Count - 1]);
                }
                // Magnitude ordering picks the error furthest from zero in either direction.
                indicatorError.Sort(CompareTo);
                // One entry per cycle, so the count of maxIndicatorError equals Cycles.
                maxIndicatorError.Add(indicatorError[indicatorError.Count - 1]);
            }
            // This uses the same Twoway test as the as-left method.
            if (task.AsFoundProcessMode == TaskProcessMode.Twoway && ((task.AsFoundDirection == TaskProcessDirection.Down && task.AsFoundCalPointCount < task.CalibrationPointNum - 1) || task.AsFoundCycles > 0))
            {
                // Runs only when the list has at least one entry, because it is filled in two-way
                // mode and this test also requires Twoway.
                maxHysteresisError.Sort();
                // Formatted with k fixed decimals, the same as the indicator maximum and the
                // tolerance cells in Export.
                asFoundmaxHysteresisError = maxHysteresisError[maxHysteresisError.Count - 1].ToString(string.Format("F{0}", k));
            }
            // For AsFoundAsLeft this is the last write to the shared hysteresis label, matching
            // the first tab selected by default.
            this.lblMaxHysteresisError.Text = asFoundmaxHysteresisError;
            // Orders the per-cycle maxima by magnitude so the last one is the run's worst
            // deviation.
            maxIndicatorError.Sort(CompareTo);
            // Throws when Cycles is 0, because no per-cycle entry was added.
            asFoundmaxIndicatorError = maxIndicatorError[maxIndicatorError.Count - 1].ToString(string.Format("F{0}", k));
            // The shared label now shows the as-found maximum, until the tab handler switches it.
            this.lblMaxIndicatorError.Text = asFoundmaxIndicatorError;
        }

        /// <summary>
        /// Maps a standard value from the pressure range onto the measured range. Example with
        /// pressure 0 to 100 and measured 4 to 20: linear maps 25 to 0.25 * 16 + 4 = 8, square root
        /// maps 25 to sqrt(0.25) * 16 + 4 = 12, and square root maps -25 to -0.5 * 16 + 4 = -4. A
        /// zero pressure span divides by zero and yields NaN or an infinity.
        /// </summary>
        public double IdealOutput(double setPoint)
        {
            // Both branches overwrite this value, so NaN is never returned from the initial
            // assignment.
            double idealOutput = double.NaN;
            if (taskTransmitter.XmittransferFuncion == 0)
            {
                // A transfer-function code of exactly 0 selects this straight-line mapping. Any
                // other code takes the square-root branch.
                idealOutput = ((setPoint - taskTransmitter.OutputingLow) / (taskTransmitter.OutputingHigh - taskTransmitter.OutputingLow)) * (taskTransmitter.InputingHigh - taskTransmitter.InputingLow) + taskTransmitter.InputingLow;
            }
            else
            {
                // The sign is taken from the offset before the square root of its magnitude, so
                // set points below the range low give readings mirrored below InputingLow instead
                // of NaN.
                idealOutput = ((setPoint - taskTransmitter.OutputingLow) >= 0 ? 1 : -1) * Math.Sqrt(Math.Abs(setPoint - taskTransmitter.OutputingLow) / (taskTransmitter.OutputingHigh - taskTransmitter.OutputingLow)) * (taskTransmitter.InputingHigh - taskTransmitter.InputingLow) + taskTransmitter.InputingLow;
            }
            // The result is not rounded here. Callers round it to k digits or format it
            // themselves.
            return idealOutput;
        }

        /// <summary>
        /// Orders values by absolute value, so the sorts above put the largest deviation last
        /// whatever its sign.
        /// </summary>
        public int CompareTo(double a, double b)
        {
            // Values equal in magnitude but opposite in sign compare equal, for example -0.003 and
            // 0.003. List.Sort is not stable, so which of them ends up last after a sort is not
            // fixed.
            return Math.Abs(a).CompareTo(Math.Abs(b));
        }

        /// <summary>
        /// Resets the labels to dashes and removes the rows. It leaves the columns, the groups, the
        /// cached strings, the removed tab pages and taskTransmitter as they were.
        /// </summary>
        public void UnLoadTask()
        {
            // The chained assignment sets all eleven value labels to the same five-dash text.
            lblPressureForm.Text = lblPressureRange.Text = lblAccuracy.Text = lblTransferFunction.Text = lblInputForm.Text = lblCalDate.Text = lblStrokeMode.Text = lblHumidity.Text = lblTemperature.Text = lblMaxIndicatorError.Text = lblMaxHysteresisError.Text = "-----";
            this.lstTaskDataAsFound.Items.Clear();
            lstTaskDataAsLeft.Items.Clear();
        }

        /// <summary>
        /// Builds the report from the per-culture, per-instrument Transmitter.xls template, writing
        /// one sheet at a time from DataTables. It reads the list contents and cached strings, so
        /// LoadTask must run first.
        /// </summary>
        public void Export(iInstrument instrument, string fullFileName, bool open)
        {
            // The instrument's runtime type name selects the template subfolder, so each
            // instrument class needs its own template folder.
            string selectedDefinitionKey = instrument.GetType().Name;
            IWorkbook workbook = null;
            // The culture name is read from the "Langs" section, "Culture" key of the profile
            // file. It becomes the first folder under the startup path.
            string cultureInfo = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The template path is the startup folder, then the profile's culture, then Templates,
            // then the instrument type name.
            string templateFileName = string.Format("{0}\\{1}\\Templates\\{2}\\Transmitter.xls", System.Windows.Forms.Application.StartupPath, cultureInfo, selectedDefinitionKey);
            // A two-column Name/Value table written to the UUT sheet. The rows are added in a
            // fixed order.
            DataTable dt_0 = new DataTable();
            dt_0.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
            dt_0.Rows.Add("Task Name", taskTransmitter.TaskName);
            // These rows copy the current label texts. After UnLoadTask they would export "-----",
            // and after a tab switch they reflect the selected run where the labels are shared.
            dt_0.Rows.Add("Pressure Form", lblPressureForm.Text);
            dt_0.Rows.Add("Pressure Range", lblPressureRange.Text);
            dt_0.Rows.Add("Accuracy", lblAccuracy.Text);
            dt_0.Rows.Add("Measure", lblInputForm.Text);
            dt_0.Rows.Add("TransFunction", lblTransferFunction.Text);
            // The run-specific values come from the cached fields rather than from the labels, so
            // both runs are exported whichever tab is selected.
            dt_0.Rows.Add("AsFound Calibration Date", calDateAsFound);
            dt_0.Rows.Add("AsFound Stroke Mode", strokeModeAsFound);
            dt_0.Rows.Add("AsFound Temperature", temperatureAsFound);
            dt_0.Rows.Add("AsFound Humidity", humidityAsFound);
            dt_0.Rows.Add("AsLeft Calibration Date", calDateAsLeft);
            dt_0.Rows.Add("AsLeft Stroke Mode", strokeModeAsLeft);
            dt_0.Rows.Add("AsLeft Temperature", temperatureAsLeft);
            dt_0.Rows.Add("AsLeft Humidity", humidityAsLeft);
            dt_0.Rows.Add("Calibrator", instrument.Model);
            dt_0.Rows.Add("Serial Number", instrument.SerialNumber);
            // The range bounds are passed as the task's own values and stored in string-typed
            // columns. The unit rows follow each pair.
            dt_0.Rows.Add("Pressure Range Lower", taskTransmitter.OutputingLow);
            dt_0.Rows.Add("Pressure Range Upper", taskTransmitter.OutputingHigh);
            dt_0.Rows.Add("Pressure Range Unit", taskTransmitter.OutputingUnit);
            dt_0.Rows.Add("Measure Lower", taskTransmitter.InputingLow);
            dt_0.Rows.Add("Measure Upper", taskTransmitter.InputingHigh);
            dt_0.Rows.Add("Measure Unit", taskTransmitter.InputingUnit);
            // The first call receives a null workbook. Each later call gets back the workbook
            // returned by the previous one.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "UUT", dt_0);
            DataTable dt_1 = new DataTable();
            dt_1.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
            // Identifies the instrument used as the reference, from the properties of the
            // instrument passed in.
            dt_1.Rows.Add("Model", instrument.Model);
            dt_1.Rows.Add("Serial Number", instrument.SerialNumber);
            dt_1.Rows.Add("Reference CustomName", instrument.CustomName);
            dt_1.Rows.Add("Firmware Version", instrument.Version);
            // A failure while writing the Reference sheet is ignored, and the workbook from the
            // UUT step is kept.
            try
            {
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "Reference", dt_1);
            }
            catch { }
            DataTable dt_2 = new DataTable();
            // Four columns: a title, the limit, and each run's maximum as the already formatted
            // cached strings.
            dt_2.Columns.AddRange(new DataColumn[] { new DataColumn("Title", typeof(string)), new DataColumn("Tolerance", typeof(string)), new DataColumn("AsFoundMax", typeof(string)), new DataColumn("AsLeftMax", typeof(string)) });
            // Both tolerance cells use the as-found precision even for an as-left-only task, while
            // each maximum keeps its own run's precision.
            dt_2.Rows.Add(string.Format("{0} ({1})", iResource.GetString("Tolerance"), taskTransmitter.InputingUnit), string.Format("±{0}", toleranceIndicator.ToString(string.Format("F{0}", taskTransmitter.AsFoundCouloMBitNum - 2))), asFoundmaxIndicatorError, asLeftmaxIndicatorError);
            // The hysteresis row is titled with the localized "Max" text and the measured unit.
            // The limit has no "±" prefix. Example: toleranceHysteresis 0.08 with
            // AsFoundCouloMBitNum 5 gives "0.080".
            dt_2.Rows.Add(string.Format("{0} ({1})", iResource.GetString("Max"), taskTransmitter.InputingUnit), toleranceHysteresis.ToString(string.Format("F{0}", taskTransmitter.AsFoundCouloMBitNum - 2)), asFoundmaxHysteresisError, asLeftmaxHysteresisError);
            // Both rows go to the AsReport sheet in this order, tolerance first and hysteresis
            // second.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "AsReport", dt_2);
            // Holds one header row of column captions for the DataTitle sheet. For NotDo, and any
            // status not tested here, it stays with no columns or rows and is still written.
            DataTable dt_3 = new DataTable();
            // AsFoundAsLeft takes the captions from the as-found list. Both lists build identical
            // caption texts, since they use the same resources and units.
            if (taskTransmitter.Status == TaskDoingStatus.AsFound || taskTransmitter.Status == TaskDoingStatus.AsFoundAsLeft)
            {
                // Column 0 is the unlabelled point-number column, so the header row and the data
                // rows start from index 1. For AsFoundAsLeft the as-found captions are used, and
                // they match the as-left ones.
                for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; ++i)
                {
                    // With the ten recreated list columns this gives COL1 to COL9.
                    dt_3.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
                }
                object[] objAsFound = new object[lstTaskDataAsFound.Columns.Count - 1];
                for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; ++i)
                {
                    // Column i + 1 of the list becomes table column i, which drops the blank
                    // point-number caption.
                    objAsFound[i] = lstTaskDataAsFound.Columns[i + 1].Text;
                }
                dt_3.Rows.Add(objAsFound);
            }
            else if (taskTransmitter.Status == TaskDoingStatus.AsLeft)
            {
                // Only an as-left-only task takes its captions from the as-left list.
                for (int i = 0; i < lstTaskDataAsLeft.Columns.Count - 1; ++i)
                {
                    dt_3.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
                }
                object[] objAsLeft = new object[lstTaskDataAsLeft.Columns.Count - 1];
                for (int i = 0; i < lstTaskDataAsLeft.Columns.Count - 1; ++i)
                {
                    objAsLeft[i] = lstTaskDataAsLeft.Columns[i + 1].Text;
                }
                dt_3.Rows.Add(objAsLeft);
            }
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateFileName, "DataTitle", dt_3);
            // The data sheets follow the title sheet. AsFoundAsLeft writes all as-found sheets
            // before the as-left ones.
            if (taskTransmitter.Status != TaskDoingStatus.NotDo)
            {
                switch (taskTransmitter.Status)
                {
                    case TaskDoingStatus.AsFound:
                        // Adds AsFoundData1 to AsFoundDataN, one sheet per configured cycle.
                        workbook = TableDataAsFound(templateFileName, workbook);
                        break;
                    case TaskDoingStatus.AsLeft:
                        // Adds AsLeftData1 to AsLeftDataN.
                        workbook = TableDataAsLeft(templateFileName, workbook);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        workbook = TableDataAsFound(templateFileName, workbook);
                        workbook = TableDataAsLeft(templateFileName, workbook);
                        break;
                }
            }
            // Formulas are evaluated after every sheet is filled, so that formulas in the template
            // see the written values.
            ADOExcelCreater.FormulaEvaluator(workbook);
            // Writes the finished workbook to the caller's path. Any exception from this step
            // propagates out of Export, unlike the Reference and open steps.
            ADOExcelCreater.WriteToExcelOrPDF(workbook, fullFileName);
            // A failure to open the file after saving is ignored. The report is already written by
            // then.
            try
            {
                if (open)
                    System.Diagnostics.Process.Start(fullFileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the as-found list into one DataTable per configured cycle, each with one row per
        /// calibration point and the list columns after the first. Each table is then written to
        /// its own AsFoundData sheet. The first parameter is the template path passed through to
        /// DataTableToExcel, not the output file.
        /// </summary>
        private IWorkbook TableDataAsFound(string fullFileName, IWorkbook workbook)
        {
            // The table count comes from Cycles, which matches the number of groups
            // ShowAsFoundCalibrationData created.
            DataTable[] _dts = new DataTable[taskTransmitter.Cycles];
            for (int i = 0; i < _dts.Length; ++i)
            {
                _dts[i] = new DataTable();
            }
            // Starting at 1 skips the point-number column. Table column COLi holds list column i,
            // so COL1 is the set point.
            for (int i = 1; i < lstTaskDataAsFound.Columns.Count; ++i)
            {
                for (int j = 0; j < _dts.Length; ++j)
                {
                    _dts[j].Columns.Add(string.Format("COL{0}", i), typeof(string));
                }
            }
            for (int i = 0; i < _dts.Length; ++i)
            {
                for (int j = 0; j < taskTransmitter.CalibrationPointNum; ++j)
                {
                    DataRow row = _dts[i].NewRow();
                    // Here k is only a column index within the row, unrelated to the precision k
                    // in the Show methods.
                    for (int k = 1; k < lstTaskDataAsFound.Columns.Count; ++k)
                    {
                        // Groups are looked up by the "CycleN" key used when they were created.
                        row[k - 1] = this.lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)].Items[j].SubItems[k].Text;
                    }
                    _dts[i].Rows.Add(row);
                }
            }
            // This creates an empty xls workbook only when no workbook has been started yet.
            // Export always supplies one.
            if (workbook == null)
            {
                // HSSFWorkbook is NPOI's binary .xls workbook type, which fits the .xls template.
                workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            }
            for (int i = 0; i < _dts.Length; ++i)
            {
                // Each call passes back the workbook returned by the previous one, so all cycle
                // sheets accumulate in one workbook.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fullFileName, string.Format("AsFoundData{0}", i + 1), _dts[i]);
            }
            // Mirrors TableDataAsFound for the as-left list, writing sheets AsLeftData1 and
            // onward.
            return workbook;
        }
        /// <summary>
        /// The as-left counterpart: it reads lstTaskDataAsLeft and writes sheets named AsLeftData1
        /// onward, using the same column and row layout.
        /// </summary>
        private IWorkbook TableDataAsLeft(string fullFileName, IWorkbook workbook)
        {
            // One table per configured cycle, which relies on ShowAsLeftCalibrationData having
            // created a group for each.
            DataTable[] _dts = new DataTable[taskTransmitter.Cycles];
            for (int i = 0; i < _dts.Length; ++i)
            {
                _dts[i] = new DataTable();
            }
            // Columns COL1 to COL9 for the nine list columns after the point number.
            for (int i = 1; i < lstTaskDataAsLeft.Columns.Count; ++i)
            {
                for (int j = 0; j < _dts.Length; ++j)
                {
                    _dts[j].Columns.Add(string.Format("COL{0}", i), typeof(string));
                }
            }
            for (int i = 0; i < _dts.Length; ++i)
            {
                for (int j = 0; j < taskTransmitter.CalibrationPointNum; ++j)
                {
                    DataRow row = _dts[i].NewRow();
                    for (int k = 1; k < lstTaskDataAsLeft.Columns.Count; ++k)
                    {
                        // Item j of group "Cycle{i+1}" is point j + 1, because the Show method
                        // added rows in point order.
                        row[k - 1] = this.lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", i + 1)].Items[j].SubItems[k].Text;
                    }
                    _dts[i].Rows.Add(row);
                }
            }
            // Export always passes the workbook returned by the earlier sheets, so this new xls
            // workbook is only a fallback.
            if (workbook == null)
            {
                workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            }
            for (int i = 0; i < _dts.Length; ++i)
            {
                // All cycle sheets go to the same workbook that was passed in, which is then
                // returned to Export.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fullFileName, string.Format("AsLeftData{0}", i + 1), _dts[i]);
            }
            return workbook;
        }

        /// <summary>
        /// Copies the cached strings of the selected run into the shared header labels, without
        /// recomputing anything. A SelectedIndex of -1, when no page is selected, leaves the labels
        /// unchanged.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the as-found page unless LoadTask removed it.
            if (tabControl1.SelectedIndex == 0)
            {
                lblCalDate.Text = calDateAsFound;
                lblTemperature.Text = temperatureAsFound;
                lblHumidity.Text = humidityAsFound;
                lblStrokeMode.Text = strokeModeAsFound;
                lblMaxHysteresisError.Text = asFoundmaxHysteresisError;
                lblMaxIndicatorError.Text = asFoundmaxIndicatorError;
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                // Index 1 exists only when both pages remain, that is for NotDo or AsFoundAsLeft
                // tasks.
                lblCalDate.Text = calDateAsLeft;
                lblTemperature.Text = temperatureAsLeft;
                lblHumidity.Text = humidityAsLeft;
                lblStrokeMode.Text = strokeModeAsLeft;
                lblMaxHysteresisError.Text = asLeftmaxHysteresisError;
                lblMaxIndicatorError.Text = asLeftmaxIndicatorError;
            }
        }
        #endregion

        #region container

        /// <summary>
        /// Stays null unless the designer adds components needing a container. Dispose checks for
        /// that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call, not finalization, passes true. Managed components are
            // therefore released only on that path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base UserControl releases its window handle and child controls. It runs whether
            // or not components exist.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucTransmitter));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsFound = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsLeft = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.lblPressureForm = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblTransferFunction = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblCalDate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblMaxIndicatorError = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblMaxHysteresisError = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblHumidity = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblPressureRange = new System.Windows.Forms.Label();
            this.lblAccuracy = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblStrokeMode = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblInputForm = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.tabControl1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lstTaskDataAsFound);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsFound
            // 
            this.lstTaskDataAsFound.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader7,
            this.columnHeader13,
            this.columnHeader16,
            this.columnHeader8,
            this.columnHeader17,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader12,
            this.columnHeader11});
            resources.ApplyResources(this.lstTaskDataAsFound, "lstTaskDataAsFound");
            this.lstTaskDataAsFound.GridLines = true;
            this.lstTaskDataAsFound.MultiSelect = false;
            this.lstTaskDataAsFound.Name = "lstTaskDataAsFound";
            this.lstTaskDataAsFound.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataAsFound.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader13
            // 
            resources.ApplyResources(this.columnHeader13, "columnHeader13");
            // 
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // columnHeader8
            // 
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            // 
            // columnHeader17
            // 
            resources.ApplyResources(this.columnHeader17, "columnHeader17");
            // 
            // columnHeader9
            // 
            resources.ApplyResources(this.columnHeader9, "columnHeader9");
            // 
            // columnHeader10
            // 
            resources.ApplyResources(this.columnHeader10, "columnHeader10");
            // 
            // columnHeader12
            // 
            resources.ApplyResources(this.columnHeader12, "columnHeader12");
            // 
            // columnHeader11
            // 
            resources.ApplyResources(this.columnHeader11, "columnHeader11");
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lstTaskDataAsLeft);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lstTaskDataAsLeft
            // 
            this.lstTaskDataAsLeft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader3,
            this.columnHeader20,
            this.columnHeader4,
            this.columnHeader6,
            this.columnHeader15,
            this.columnHeader14});
            resources.ApplyResources(this.lstTaskDataAsLeft, "lstTaskDataAsLeft");
            this.lstTaskDataAsLeft.GridLines = true;
            this.lstTaskDataAsLeft.MultiSelect = false;
            this.lstTaskDataAsLeft.Name = "lstTaskDataAsLeft";
            this.lstTaskDataAsLeft.UseCompatibleStateImageBehavior = false;
            this.lstTaskDataAsLeft.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader18
            // 
            resources.ApplyResources(this.columnHeader18, "columnHeader18");
            // 
            // columnHeader19
            // 
            resources.ApplyResources(this.columnHeader19, "columnHeader19");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader20
            // 
            resources.ApplyResources(this.columnHeader20, "columnHeader20");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader15
            // 
            resources.ApplyResources(this.columnHeader15, "columnHeader15");
            // 
            // columnHeader14
            // 
            resources.ApplyResources(this.columnHeader14, "columnHeader14");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPressureForm, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTransferFunction, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblCalDate, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblMaxIndicatorError, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.label8, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblMaxHysteresisError, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblTemperature, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label6, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblHumidity, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPressureRange, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblAccuracy, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblStrokeMode, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblInputForm, 3, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // lblPressureForm
            // 
            resources.ApplyResources(this.lblPressureForm, "lblPressureForm");
            this.lblPressureForm.Name = "lblPressureForm";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // lblTransferFunction
            // 
            resources.ApplyResources(this.lblTransferFunction, "lblTransferFunction");
            this.lblTransferFunction.Name = "lblTransferFunction";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // lblCalDate
            // 
            resources.ApplyResources(this.lblCalDate, "lblCalDate");
            this.lblCalDate.Name = "lblCalDate";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblMaxIndicatorError
            // 
            resources.ApplyResources(this.lblMaxIndicatorError, "lblMaxIndicatorError");
            this.lblMaxIndicatorError.Name = "lblMaxIndicatorError";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // lblMaxHysteresisError
            // 
            resources.ApplyResources(this.lblMaxHysteresisError, "lblMaxHysteresisError");
            this.lblMaxHysteresisError.Name = "lblMaxHysteresisError";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lblTemperature
            // 
            resources.ApplyResources(this.lblTemperature, "lblTemperature");
            this.lblTemperature.Name = "lblTemperature";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblHumidity
            // 
            resources.ApplyResources(this.lblHumidity, "lblHumidity");
            this.lblHumidity.Name = "lblHumidity";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // lblPressureRange
            // 
            resources.ApplyResources(this.lblPressureRange, "lblPressureRange");
            this.lblPressureRange.Name = "lblPressureRange";
            // 
            // lblAccuracy
            // 
            resources.ApplyResources(this.lblAccuracy, "lblAccuracy");
            this.lblAccuracy.Name = "lblAccuracy";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblStrokeMode
            // 
            resources.ApplyResources(this.lblStrokeMode, "lblStrokeMode");
            this.lblStrokeMode.Name = "lblStrokeMode";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblInputForm
            // 
            resources.ApplyResources(this.lblInputForm, "lblInputForm");
            this.lblInputForm.Name = "lblInputForm";
            // 
            // ucTransmitter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ucTransmitter";
            this.groupBox2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
