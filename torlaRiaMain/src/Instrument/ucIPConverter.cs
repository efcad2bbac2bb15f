/*
 * Shows the calibration results of a Task2 in two list views, one for as-found data and one for
 * as-left data, and exports them into an Excel template. LoadTask stores the task, fills the
 * source, accuracy and range labels, works out the tolerances, and, by task status, removes a tab
 * page and calls one or both Show methods. Each Show method rebuilds its list's columns and
 * computes each point's indicator error against IdealOutput, plus its hysteresis. It adds one row
 * group per cycle and caches its date, conditions, stroke mode and worst errors as strings in
 * fields shared with the tab switch handler and Export. Export reads those cached strings, the
 * labels and the list rows back out, builds DataTables, and passes one workbook through a chain of
 * ADOExcelCreater calls before saving it. LoadTask must run before IdealOutput, Export or the
 * table builders, because they all read the stored task.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using torlaRia.Excel;
using torlaRia.Main.Instrument.ApcInstrumentation;
using torlaRia.Main.Resource;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Application = System.Windows.Forms.Application;
using Task = torlaRia.Main.Instrument.ApcInstrumentation.Task2;

#endregion

namespace torlaRia.Main.Instrument
{
    /// <summary>
    ///   电气转换器校准数据显示控件。
    /// </summary>
    public class ucIPConverter : UserControl, ICalibratedUnit    //物理量领域的电透转换器（模拟量，绝度值）
    {
        #region Member Variables

        /// <summary>
        /// The task handed to LoadTask. IdealOutput, Export and both table builders read its
        /// limits, units and counts, so it is null until LoadTask runs, and those members would
        /// fail on it before then.
        /// </summary>
        private Task2 taskIPConverter;
        /// <summary>
        /// Set by LoadTask as a signed percent of the input span. Export prints it with a ± prefix
        /// in the indicator row of the report sheet.
        /// </summary>
        private double toleranceIndicator = 0;  //Indicator tolerance
        /// <summary>
        /// Always the absolute value of toleranceIndicator. Export prints it without a sign in the
        /// hysteresis row.
        /// </summary>
        private double toleranceHysteresis = 0;

        //Calibration data
        private string calDateAsFound = string.Empty;
        /// <summary>
        /// Each as-found and as-left pair of strings is written only by the matching Show method
        /// and read back by the tab switch handler and by Export. A side that was never shown keeps
        /// its empty string, and Export writes that as a blank cell.
        /// </summary>
        private string calDateAsLeft = string.Empty;
        private string temperatureAsFound = string.Empty;
        private string temperatureAsLeft = string.Empty;
        private string humidityAsFound = string.Empty;
        private string humidityAsLeft = string.Empty;
        private string strokeModeAsFound = string.Empty;
        private string strokeModeAsLeft = string.Empty;
        /// <summary>
        /// The max error fields hold text already formatted with the standard bit count, not
        /// numbers, so Export copies the shown digits as they are.
        /// </summary>
        private string asFoundmaxIndicatorError = string.Empty;
        private string asLeftmaxIndicatorError = string.Empty;
        /// <summary>
        /// Each hysteresis maximum stays empty when its stroke mode is one-way, or when the
        /// reporting condition near the end of its Show method is not met.
        /// </summary>
        private string asFoundmaxHysteresisError = string.Empty;
        private string asLeftmaxHysteresisError = string.Empty;
        #endregion

        #region Construct and Destruct

        /// <summary>
        /// Both tab pages and both lists with their designer columns exist after construction.
        /// LoadTask later removes one page for a single-run status, and the Show methods replace
        /// the designer columns.
        /// </summary>
        public ucIPConverter()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        #endregion

        #region Public Operations

        /// <summary>
        /// 加载模板包含的主要内容
        /// </summary>
        /// <param name="task"></param>
        public void LoadTask(Task2 task)
        {
            // Stored before anything else, because both Show methods call IdealOutput, which reads
            // the limits from this field.
            taskIPConverter = task;

            // The source label shows the Outputing limits, for example low 4 and high 20 give
            // "(4~20)" followed by the unit. These are the same limits IdealOutput maps from.
            lblSource.Text = string.Format("({0}~{1}){2}", task.OutputingLow.ToString(), task.OutputingHigh.ToString(), task.OutputingUnit);
            // RangeErrorValue is printed as it stands, with a percent-of-full-scale suffix. For
            // example, 0.5 gives "0.5%FS".
            lblAccuracy.Text = string.Format("{0}%FS", task.RangeErrorValue);
            // Indicator tolerance is a percent of the input span. For example, a 20~100 span at
            // 0.5 gives 80 × 0.5 × 0.01 = 0.4, which the report prints as ±0.4. The value keeps
            // the sign of the span and of RangeErrorValue.
            toleranceIndicator = (task.InputingHigh - task.InputingLow) * task.RangeErrorValue * 0.01;
            // Hysteresis tolerance is the same amount made positive, so a reversed span or a
            // negative RangeErrorValue still gives a usable limit.
            toleranceHysteresis = Math.Abs(toleranceIndicator);

            // The range label shows the Inputing limits. IdealOutput maps readings into this
            // range, so the ideal, reading and error columns all use this unit.
            lblRange.Text = string.Format("({0}~{1}){2}", task.InputingLow.ToString(), task.InputingHigh.ToString(), task.InputingUnit);

            // With status None no tab is removed and no data is shown, so both lists keep only
            // their designer columns.
            if (task.Status != TaskDoingStatus.None)
            {
                // The switch has only the three run statuses. Any other value leaves both tabs and
                // both lists untouched.
                switch (task.Status)
                {
                    case TaskDoingStatus.AsFound:
                        // Removing the as-left page leaves the as-found page alone at index 0.
                        tabControl1.TabPages.RemoveAt(1);
                        // Only the as-found side is filled here. The as-left cached strings stay
                        // empty, and Export sends them as blank header cells.
                        ShowAsFoundCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsLeft:
                        // Removing the as-found page leaves the as-left page alone at index 0.
                        tabControl1.TabPages.RemoveAt(0);
                        // Only the as-left side is filled here. The as-found cached strings stay
                        // empty, and the shared labels show the as-left values.
                        ShowAsLeftCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        // As-left is filled first and as-found last, because both write the shared
                        // labels. The labels end up on the as-found values, which matches tab 0,
                        // the page selected after load.
                        ShowAsLeftCalibrationData(task);
                        ShowAsFoundCalibrationData(task);
                        break;
                }
            }
        }

        /// <summary>
        /// 显示后校数据
        /// </summary>
        /// <param name="task"></param>
        private void ShowAsLeftCalibrationData(Task2 task)
        {
            // The date is cached as text so that the tab switch can put it back on the shared
            // label without the task.
            calDateAsLeft = task.AsLeftTime.ToString("yyyy-MM-dd");
            // The unit suffix is appended here, so the cached text and the exported cell already
            // carry °C.
            temperatureAsLeft = string.Format("{0}°C", task.AsLeftTemperature.ToString());
            humidityAsLeft = string.Format("{0}%RH", task.AsLeftHumidity.ToString());

            // The shared labels are set right away, so a single-run status shows these values
            // without any tab change event.
            lblCalDate.Text = calDateAsLeft;
            lblTemperature.Text = temperatureAsLeft;
            lblHumidity.Text = humidityAsLeft;

            // When the mode is neither one-way nor two-way, neither branch runs. strokeModeAsLeft
            // then keeps its previous value, which is empty on the first load.
            if (task.AsLeftProcessMode == TaskProcessMode.Oneway)
            {
                strokeModeAsLeft = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
            {
                strokeModeAsLeft = iResource.GetString("GIStrokeMode_Twoway");
            }
            // The label gets the resource text picked above, or the unchanged cached value when no
            // branch matched.
            lblStrokeMode.Text = strokeModeAsLeft;

            //初始化ListView
            lstTaskDataAsLeft.Clear();
            // The Clear call above drops the designer columns together with the items, so the ten
            // columns are rebuilt here. They follow the order of every item array below: point
            // number, set point, standard up, standard down, ideal up, ideal down, reading up,
            // reading down, indicator error and hysteresis.
            lstTaskDataAsLeft.Columns.Add("", 30, HorizontalAlignment.Center);
            // The set point and standard columns carry the Outputing unit, because they hold
            // source values before mapping.
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), task.OutputingUnit), 100, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            // From here on, the columns carry the Inputing unit, because ideal outputs, readings
            // and their differences all lie in the mapped range.
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIdealOutputUp"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIdealOutputDown"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
            // Column 8 holds the chosen indicator error and column 9 the hysteresis. Export copies
            // both by position.
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Hysteresis"), task.InputingUnit), 150, HorizontalAlignment.Center);


            // Receives one value per cycle, the largest hysteresis of that cycle. It stays empty
            // in one-way mode.
            List<double> hysteresisDataAsLeft = new List<double>();//迟滞数据
            // Receives one value per cycle, the cycle's error with the largest magnitude, sign
            // kept.
            List<double> indicatorErrorDataAsLeft = new List<double>(); //指示误差数据

            //小数点位数
            int minusCount = task.AsLeftCouloSBitNum - 2;

            // The pattern comes from AsLeftCouloSBitNum minus 2, so a count of 5 gives 3 decimals
            // and "#00.000". It formats only the set point and standard columns, while the
            // computed columns use standardBitFormat.
            string format = string.Empty;    //计算数值小数点后几位
            // Only 2, 3 or 4 decimals get a pattern. Any other count leaves the pattern empty, and
            // ToString then uses the general format. The pattern always pads two integer digits,
            // so 4 becomes "04.00" with 2 decimals.
            switch (minusCount)
            {
                // For example, 12.5 with this pattern prints as "12.5000".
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

            // Decimals for computed values such as ideal output, readings and errors. For example,
            // a bit count of 3 gives "F3".
            string standardBitFormat = string.Format("F{0}", task.AsLeftStandarBit);

            //处理数据
            for (int i = 0; i < task.Cycles; i++)
            {
                //加入lstTaskData Groups
                lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                // This list is rebuilt every cycle, so its maximum covers one cycle only. It gets
                // an entry per point only in two-way mode.
                List<double> hystereisErrorAsLeft = new List<double>(); //当前周期的迟滞数据
                // This list gets one entry per point in every branch, so it is never empty when
                // CalibrationPointNum is at least 1.
                List<double> indicatorErrorAsLeft = new List<double>(); //当前周期的指示误差数据
                // The returned list is indexed by point for k up to CalibrationPointNum - 1, so it
                // must hold at least that many entries.
                List<ProcessCalibrationData> calibrationDatasAsLeft = task.GetAsLeftCalibrationData(task.CalibrationPointNum, i);

                // Adds exactly one row per point to the current cycle's group. Besides the
                // calibration data, CalibrationPointValue must also hold at least
                // CalibrationPointNum entries.
                for (int k = 0; k < task.CalibrationPointNum; k++)
                {
                    // The ideal output is rounded to the shown decimals before subtracting, so the
                    // error agrees with the printed digits. For example, ideal 60.04567 at 2
                    // decimals becomes 60.05, and a reading of 60.10 gives an error of 0.05.
                    double indicatorErrorUp = calibrationDatasAsLeft[k].ReadingValueUp - Math.Round(IdealOutput(calibrationDatasAsLeft[k].StandardValueUp), task.AsLeftStandarBit);
                    // The down error is computed even in one-way mode. It then takes no part in
                    // choosing the error, and the hysteresis built from it is only collected in
                    // two-way mode.
                    double indicatorErrorDown = calibrationDatasAsLeft[k].ReadingValueDown - Math.Round(IdealOutput(calibrationDatasAsLeft[k].StandardValueDown), task.AsLeftStandarBit);
                    // Keeps whichever stroke error has the larger magnitude, with its sign. Up
                    // wins a tie, and one-way mode always uses up, because it records no down
                    // stroke.
                    double indicatorError = (task.AsLeftProcessMode == TaskProcessMode.Oneway || Math.Abs(indicatorErrorUp) >= Math.Abs(indicatorErrorDown))
                        ? indicatorErrorUp
                        : indicatorErrorDown;
                    // This text is used only by rows that show both strokes. Partial rows print
                    // indicatorErrorUp directly.
                    string strIndicatorError = indicatorError.ToString(standardBitFormat);


                    // Hysteresis is the gap between the down and up errors at the same point. For
                    // example, up +0.02 and down -0.03 give 0.05.
                    double hystereisError = Math.Abs(indicatorErrorDown - indicatorErrorUp);
                    // As with the error text, only rows that show both strokes use this string.
                    string strHystereisError = hystereisError.ToString(standardBitFormat);


                    // Every branch below assigns a ten-entry array, one entry per rebuilt column,
                    // so no row reaches the list with items still null.
                    string[] items = null;
                    // Cycles with an index below AsLeftCycles ran to completion. The cycle whose
                    // index equals AsLeftCycles is the one that stopped part way. Later cycles
                    // have no data at all.
                    if (i + 1 > task.AsLeftCycles)
                    {
                        // For example, with Cycles 3 and AsLeftCycles 1, index 0 is a full cycle,
                        // index 1 takes this partial branch, and index 2 falls to the never-run
                        // branch below.
                        if (i == task.AsLeftCycles)
                        {
                            // In an up run stopped part way, only the first AsLeftCalPointCount
                            // points have an up reading. No point in this cycle has a down
                            // reading, so hysteresis is forced to 0.
                            if (task.AsLeftDirection == TaskProcessDirection.Up)  //方向向上
                            {
                                hystereisError = 0;

                                // Points at or past the count were not reached, so they show
                                // dashes and add 0 to the maxima.
                                if (k + 1 > task.AsLeftCalPointCount)
                                {
                                    // This zero is what the cycle maximum sees for an unreached
                                    // point, so a partial cycle can report 0 when no point was
                                    // reached.
                                    indicatorError = 0;
                                    // Even a dashed row keeps the point number and its set point,
                                    // so the exported rows still line up with the points.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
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
                                    // For example, with AsLeftCalPointCount 3, points k = 0, 1 and
                                    // 2 take this branch and show their up readings, and k = 3
                                    // onward is dashed.
                                    indicatorError = indicatorErrorUp;
                                    // Only the standard, ideal, reading and error columns of the
                                    // up stroke are filled. The down and hysteresis columns are
                                    // dashed.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
                                                                            calibrationDatasAsLeft[k].StandardValueUp.ToString(format),
                                                                            "--------",
                                                                            IdealOutput(calibrationDatasAsLeft[k].StandardValueUp).ToString(standardBitFormat),
                                                                            "--------",
                                                                            calibrationDatasAsLeft[k].ReadingValueUp.ToString(standardBitFormat),
                                                                            "--------",
                                                                            indicatorErrorUp.ToString(standardBitFormat),
                                                                            "--------"};
                                }
                            }
                            else if (task.AsLeftDirection == TaskProcessDirection.Down)  //方向向下
                            {
                                // In a down run stopped part way, points with index up to and
                                // including AsLeftCalPointCount show only the up stroke. Their
                                // error is the up error and their hysteresis is 0. Points above
                                // that show both strokes.
                                if (k <= task.AsLeftCalPointCount)
                                {
                                    hystereisError = 0;
                                    indicatorError = indicatorErrorUp;

                                    // For example, with AsLeftCalPointCount 2, k = 0, 1 and 2 take
                                    // this up-only row, which is three points, one more than the
                                    // count, and k = 3 onward show both strokes.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
                                                                            calibrationDatasAsLeft[k].StandardValueUp.ToString(format),
                                                                            "--------",
                                                                            IdealOutput(calibrationDatasAsLeft[k].StandardValueUp).ToString(standardBitFormat),
                                                                            "--------",
                                                                            calibrationDatasAsLeft[k].ReadingValueUp.ToString(standardBitFormat),
                                                                            "--------",
                                                                            indicatorErrorUp.ToString(standardBitFormat),
                                                                            "--------"};
                                }
                                else
                                {
                                    // These rows keep the error and hysteresis computed at the top
                                    // of the loop, so the larger-magnitude stroke error and the
                                    // real hysteresis enter the maxima.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
                                                                            calibrationDatasAsLeft[k].StandardValueUp.ToString(format),
                                                                            task.AsLeftProcessMode == TaskProcessMode.Oneway ?"--------":calibrationDatasAsLeft[k].StandardValueDown.ToString(format),
                                                                            IdealOutput(calibrationDatasAsLeft[k].StandardValueUp).ToString(standardBitFormat),
                                                                            task.AsLeftProcessMode == TaskProcessMode.Oneway ?"--------":IdealOutput(calibrationDatasAsLeft[k].StandardValueDown).ToString(standardBitFormat),
                                                                            calibrationDatasAsLeft[k].ReadingValueUp.ToString(standardBitFormat),
                                                                            task.AsLeftProcessMode == TaskProcessMode.Oneway?"--------": calibrationDatasAsLeft[k].ReadingValueDown.ToString(standardBitFormat),
                                                                            strIndicatorError,
                                                                            task.AsLeftProcessMode == TaskProcessMode.Oneway ?"--------":strHystereisError};
                                }
                            }
                        }
                        else
                        {
                            // Cycles after the partial one were never run, so every point is
                            // dashed. Zeros are pushed so the per-cycle maxima still get one entry
                            // per point.
                            hystereisError = 0;
                            indicatorError = 0;
                            // The row still carries the set point, so every cycle's group has
                            // CalibrationPointNum rows for the table builders.
                            items = new string[]{string.Format("{0:00}", k + 1),
                                                                    task.CalibrationPointValue[k].ToString(format),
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
                    else
                    {
                        // Full cycle. In one-way mode the down columns are dashed, and only the up
                        // stroke and its error are shown.
                        items = new string[]{string.Format("{0:00}", k + 1),
                                                                task.CalibrationPointValue[k].ToString(format),
                                                                calibrationDatasAsLeft[k].StandardValueUp.ToString(format),
                                                                task.AsLeftProcessMode == TaskProcessMode.Oneway ?"--------":calibrationDatasAsLeft[k].StandardValueDown.ToString(format),
                                                                IdealOutput(calibrationDatasAsLeft[k].StandardValueUp).ToString(standardBitFormat),
                                                                task.AsLeftProcessMode == TaskProcessMode.Oneway ?"--------":IdealOutput(calibrationDatasAsLeft[k].StandardValueDown).ToString(standardBitFormat),
                                                                calibrationDatasAsLeft[k].ReadingValueUp.ToString(standardBitFormat),
                                                                task.AsLeftProcessMode == TaskProcessMode.Oneway?"--------": calibrationDatasAsLeft[k].ReadingValueDown.ToString(standardBitFormat),
                                                                strIndicatorError,
                                                                task.AsLeftProcessMode == TaskProcessMode.Oneway ?"--------":strHystereisError};
                    }

                    // The row joins the group for its cycle by the key "Cycle" plus the one-based
                    // number. TableDataAsLeft finds the group again by that same key.
                    ListViewItem item = new ListViewItem(items, lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", i + 1)]);
                    // Rows are added in point order within each group, which is the order
                    // TableDataAsLeft relies on when it reads them back by position.
                    lstTaskDataAsLeft.Items.Add(item);
                    //迟滞
                    if (task.AsLeftProcessMode == TaskProcessMode.Twoway) hystereisErrorAsLeft.Add(hystereisError);
                    //指示误差
                    indicatorErrorAsLeft.Add(indicatorError);
                }

                // Only two-way mode collects hysteresis, so the per-cycle list is empty in one-way
                // mode, and this guard skips the last-index read.
                if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
                {
                    // Ascending sort, so the last element is the largest hysteresis in the cycle.
                    // This needs at least one point per cycle.
                    hystereisErrorAsLeft.Sort();
                    hysteresisDataAsLeft.Add(hystereisErrorAsLeft[hystereisErrorAsLeft.Count - 1]);
                }
                // Sorts by absolute value, so the last element is the error with the largest
                // magnitude, sign kept. For example, from -0.3 and 0.2 it takes -0.3.
                indicatorErrorAsLeft.Sort(new Comparison<double>(CompareTo));
                // List.Sort is not stable, so between two errors of equal magnitude and opposite
                // sign, either one can end up last.
                indicatorErrorDataAsLeft.Add(indicatorErrorAsLeft[indicatorErrorAsLeft.Count - 1]);
            }

            // In one-way mode this block is skipped, so asLeftmaxHysteresisError keeps its earlier
            // value, which is empty on the first load.
            if (task.AsLeftProcessMode == TaskProcessMode.Twoway)    //单向下行程不存在迟滞和
            {
                // The maximum hysteresis is only reported when some point has a real down reading.
                // That is true when a full cycle ran, or when a down run stopped with at least one
                // point above the count. Otherwise the text stays empty.
                if ((task.AsLeftDirection == TaskProcessDirection.Down && task.AsLeftCalPointCount < (task.CalibrationPointNum - 1)) || task.AsLeftCycles > 0)
                {
                    // Holds one value per cycle, so with Cycles at 0 the last-index read would
                    // fail.
                    hysteresisDataAsLeft.Sort();
                    // For example, per-cycle maxima of 0.02, 0.05 and 0 sort to 0.05, which prints
                    // as "0.050" at F3.
                    asLeftmaxHysteresisError = hysteresisDataAsLeft[hysteresisDataAsLeft.Count - 1].ToString(standardBitFormat);
                }
            }

            //显示最大迟滞
            lblMaxHysteresisError.Text = asLeftmaxHysteresisError;

            // Same magnitude ordering as per cycle. The result is the worst signed error over all
            // cycles and needs Cycles of at least 1.
            indicatorErrorDataAsLeft.Sort(new Comparison<double>(CompareTo));
            // The value is formatted with the standard bit count, so -0.0312 at 3 decimals becomes
            // "-0.031".
            asLeftmaxIndicatorError = indicatorErrorDataAsLeft[indicatorErrorDataAsLeft.Count - 1].ToString(standardBitFormat);
            //显示最大指示误差
            lblMaxIndicatorError.Text = asLeftmaxIndicatorError;
        }

        /// <summary>
        /// 显示前校数据
        /// </summary>
        /// <param name="task"></param>
        private void ShowAsFoundCalibrationData(Task2 task)
        {
            // The as-found side mirrors the as-left side field for field. These strings are what
            // the tab switch restores when page 0 is selected.
            calDateAsFound = task.AsFoundTime.ToString("yyyy-MM-dd");
            temperatureAsFound = string.Format("{0}°C", task.AsFoundTemperature.ToString());
            humidityAsFound = string.Format("{0}%RH", task.AsFoundHumidity.ToString());

            // Written straight away, so that for AsFoundAsLeft these values overwrite the as-left
            // ones just set and match the first page.
            lblCalDate.Text = calDateAsFound;
            lblTemperature.Text = temperatureAsFound;
            lblHumidity.Text = humidityAsFound;

            // As on the as-left side, a mode other than one-way or two-way leaves
            // strokeModeAsFound unchanged.
            if (task.AsFoundProcessMode == TaskProcessMode.Oneway)
            {
                strokeModeAsFound = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
            {
                strokeModeAsFound = iResource.GetString("GIStrokeMode_Twoway");
            }
            // The label shows the resource text for the mode, or the unchanged cached value when
            // no branch matched.
            lblStrokeMode.Text = strokeModeAsFound;

            //初始化ListView
            lstTaskDataAsFound.Clear();
            // The Clear above removed the designer columns, so the same ten columns as on the
            // as-left side are rebuilt in the order of the item arrays.
            lstTaskDataAsFound.Columns.Add("", 30, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("SetPoint"), task.OutputingUnit), 100, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardUp"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDStandardDown"), task.OutputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIdealOutputUp"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIdealOutputDown"), task.InputingUnit), 160, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorUp"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("CDIndicatorDown"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Indicator"), task.InputingUnit), 150, HorizontalAlignment.Center);
            lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})", iResource.GetString("Hysteresis"), task.InputingUnit), 150, HorizontalAlignment.Center);


            // Receives one per-cycle maximum hysteresis, and only in two-way mode.
            List<double> hysteresisDataAsFound = new List<double>();//迟滞数据
            // Receives one signed worst error per cycle, in every mode.
            List<double> indicatorErrorDataAsFound = new List<double>(); //指示误差数据

            //小数点位数
            int minusCount = task.AsFoundCouloSBitNum - 2;

            // The pattern comes from AsFoundCouloSBitNum minus 2. For example, a count of 6 gives
            // 4 decimals and "#00.0000".
            string format = string.Empty;    //计算数值小数点后几位
            // Only 2, 3 or 4 decimals get a pattern. Any other count falls back to the general
            // format.
            switch (minusCount)
            {
                // For example, 3.2 prints as "03.2000", because of the two padded integer digits.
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

            // Decimals for computed as-found values.
            string standardBitFormat = string.Format("F{0}", task.AsFoundStandarBit);

            //处理数据
            for (int i = 0; i < task.Cycles; i++)
            {
                //加入lstTaskData Groups
                lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
                // This list is reset for each cycle and stays empty in one-way mode.
                List<double> hystereisErrorAsFound = new List<double>(); //当前周期的迟滞数据
                // This list gets one entry for every point in every branch.
                List<double> indicatorErrorAsFound = new List<double>(); //当前周期的指示误差数据
                // The list must hold at least CalibrationPointNum entries for this cycle.
                List<ProcessCalibrationData> calibrationDatasAsFound = task.GetAsFoundCalibrationData(task.CalibrationPointNum, i);

                // Adds one row per point, so each cycle's group ends up with CalibrationPointNum
                // rows.
                for (int k = 0; k < task.CalibrationPointNum; k++)
                {
                    // Rounding the ideal output first keeps the error consistent with the shown
                    // digits, as on the as-left side.
                    double indicatorErrorUp = calibrationDatasAsFound[k].ReadingValueUp - Math.Round(IdealOutput(calibrationDatasAsFound[k].StandardValueUp), task.AsFoundStandarBit);
                    // The down error is computed in every mode. In one-way mode it only feeds a
                    // hysteresis that is never collected.
                    double indicatorErrorDown = calibrationDatasAsFound[k].ReadingValueDown - Math.Round(IdealOutput(calibrationDatasAsFound[k].StandardValueDown), task.AsFoundStandarBit);
                    // Larger-magnitude stroke error with its sign. Up wins a tie, and one-way mode
                    // always uses up.
                    double indicatorError = (task.AsFoundProcessMode == TaskProcessMode.Oneway || Math.Abs(indicatorErrorUp) >= Math.Abs(indicatorErrorDown))
                        ? indicatorErrorUp
                        : indicatorErrorDown;
                    // Only rows that show both strokes use this text. The partial up-only rows
                    // format indicatorErrorUp themselves.
                    string strIndicatorError = indicatorError.ToString(standardBitFormat);


                    // Absolute gap between the down and up errors at one point.
                    double hystereisError = Math.Abs(indicatorErrorDown - indicatorErrorUp);
                    // Like the error text, this string appears only in rows with both strokes and
                    // two-way mode.
                    string strHystereisError = hystereisError.ToString(standardBitFormat);


                    // Each branch below assigns a ten-entry array that matches the rebuilt
                    // columns.
                    string[] items = null;
                    // Cycle indexes below AsFoundCycles are complete, the index equal to it is
                    // partial, and higher indexes were not run.
                    if (i + 1 > task.AsFoundCycles)
                    {
                        // For example, AsFoundCycles 2 with Cycles 4 makes indexes 0 and 1 full,
                        // index 2 partial and index 3 never run.
                        if (i == task.AsFoundCycles)
                        {
                            // In a partial up run, up readings exist only for the first
                            // AsFoundCalPointCount points, and there is no hysteresis.
                            if (task.AsFoundDirection == TaskProcessDirection.Up)  //方向向上
                            {
                                hystereisError = 0;

                                // Points that were not reached are dashed and count as 0.
                                if (k + 1 > task.AsFoundCalPointCount)
                                {
                                    // A zero stands in for an unreached point, so the cycle's
                                    // largest-magnitude error is taken only over reached points.
                                    indicatorError = 0;
                                    // Only the point number and the set point remain readable on
                                    // an unreached row.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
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
                                    // For example, with AsFoundCalPointCount 4, points k = 0 to 3
                                    // land here and keep their up error.
                                    indicatorError = indicatorErrorUp;
                                    // Only the up columns are filled. The down columns and the
                                    // hysteresis column are dashed.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
                                                                            calibrationDatasAsFound[k].StandardValueUp.ToString(format),
                                                                            "--------",
                                                                            IdealOutput(calibrationDatasAsFound[k].StandardValueUp).ToString(standardBitFormat),
                                                                            "--------",
                                                                            calibrationDatasAsFound[k].ReadingValueUp.ToString(standardBitFormat),
                                                                            "--------",
                                                                            indicatorErrorUp.ToString(standardBitFormat),
                                                                            "--------"};
                                }
                            }
                            else if (task.AsFoundDirection == TaskProcessDirection.Down)  //方向向下
                            {
                                // In a partial down run, points with index up to and including
                                // AsFoundCalPointCount show only the up stroke. Points beyond that
                                // show both strokes.
                                if (k <= task.AsFoundCalPointCount)
                                {
                                    hystereisError = 0;
                                    indicatorError = indicatorErrorUp;

                                    // For example, with AsFoundCalPointCount 1, k = 0 and 1 show
                                    // the up stroke only, and k = 2 onward show both strokes.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
                                                                            calibrationDatasAsFound[k].StandardValueUp.ToString(format),
                                                                            "--------",
                                                                            IdealOutput(calibrationDatasAsFound[k].StandardValueUp).ToString(standardBitFormat),
                                                                            "--------",
                                                                            calibrationDatasAsFound[k].ReadingValueUp.ToString(standardBitFormat),
                                                                            "--------",
                                                                            indicatorErrorUp.ToString(standardBitFormat),
                                                                            "--------"};
                                }
                                else
                                {
                                    // These rows use the larger-magnitude error and the hysteresis
                                    // computed at the top of the loop.
                                    items = new string[]{string.Format("{0:00}", k + 1),
                                                                            task.CalibrationPointValue[k].ToString(format),
                                                                            calibrationDatasAsFound[k].StandardValueUp.ToString(format),
                                                                            task.AsFoundProcessMode == TaskProcessMode.Oneway ?"--------":calibrationDatasAsFound[k].StandardValueDown.ToString(format),
                                                                            IdealOutput(calibrationDatasAsFound[k].StandardValueUp).ToString(standardBitFormat),
                                                                            task.AsFoundProcessMode == TaskProcessMode.Oneway?"--------": IdealOutput(calibrationDatasAsFound[k].StandardValueDown).ToString(standardBitFormat),
                                                                           calibrationDatasAsFound[k].ReadingValueUp.ToString(standardBitFormat),
                                                                            task.AsFoundProcessMode == TaskProcessMode.Oneway?"--------": calibrationDatasAsFound[k].ReadingValueDown.ToString(standardBitFormat),
                                                                            strIndicatorError,
                                                                            task.AsFoundProcessMode == TaskProcessMode.Oneway?"--------":strHystereisError};
                                }
                            }
                        }
                        else
                        {
                            // A cycle that was not run gives dashes and zeros, keeping one entry
                            // per point.
                            hystereisError = 0;
                            indicatorError = 0;
                            // The dashed row keeps its place, so the export tables still find one
                            // row per point in this cycle's group.
                            items = new string[]{string.Format("{0:00}", k + 1),
                                                                    task.CalibrationPointValue[k].ToString(format),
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
                    else
                    {
                        // For a full cycle, the one-way checks dash the down columns and the
                        // hysteresis, while the error column still shows the up error chosen
                        // above.
                        items = new string[]{string.Format("{0:00}", k + 1),
                                                                task.CalibrationPointValue[k].ToString(format),
                                                                calibrationDatasAsFound[k].StandardValueUp.ToString(format),
                                                                task.AsFoundProcessMode == TaskProcessMode.Oneway ?"--------":calibrationDatasAsFound[k].StandardValueDown.ToString(format),
                                                                IdealOutput(calibrationDatasAsFound[k].StandardValueUp).ToString(standardBitFormat),
                                                                task.AsFoundProcessMode == TaskProcessMode.Oneway?"--------": IdealOutput(calibrationDatasAsFound[k].StandardValueDown).ToString(standardBitFormat),
                                                                calibrationDatasAsFound[k].ReadingValueUp.ToString(standardBitFormat),
                                                                task.AsFoundProcessMode == TaskProcessMode.Oneway?"--------": calibrationDatasAsFound[k].ReadingValueDown.ToString(standardBitFormat),
                                                                strIndicatorError,
                                                                task.AsFoundProcessMode == TaskProcessMode.Oneway ?"--------":strHystereisError};
                    }

                    // The group is looked up by the key "Cycle" plus the one-based cycle number,
                    // the same key that TableDataAsFound uses.
                    ListViewItem item = new ListViewItem(items, lstTaskDataAsFound.Groups[string.Format("Cycle{0}", i + 1)]);
                    // Rows are appended in point order within each group, which TableDataAsFound
                    // relies on.
                    lstTaskDataAsFound.Items.Add(item);
                    //迟滞
                    if (task.AsFoundProcessMode == TaskProcessMode.Twoway) hystereisErrorAsFound.Add(hystereisError);
                    //指示误差
                    indicatorErrorAsFound.Add(indicatorError);
                }

                // This guard keeps the last-index read off the empty one-way list.
                if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
                {
                    // After the ascending sort, the last entry is the cycle's largest hysteresis.
                    hystereisErrorAsFound.Sort();
                    // The cycle's maximum is appended in cycle order, and the list is sorted again
                    // after the loop.
                    hysteresisDataAsFound.Add(hystereisErrorAsFound[hystereisErrorAsFound.Count - 1]);
                }

                // Magnitude sort, so the last entry is the largest-magnitude error, sign kept.
                indicatorErrorAsFound.Sort(new Comparison<double>(CompareTo));
                // Equal magnitudes with opposite signs can land in either order, because List.Sort
                // is not stable.
                indicatorErrorDataAsFound.Add(indicatorErrorAsFound[indicatorErrorAsFound.Count - 1]);
            }


            // In one-way mode this is skipped, and asFoundmaxHysteresisError keeps its earlier
            // value.
            if (task.AsFoundProcessMode == TaskProcessMode.Twoway)    //单向下行程不存在迟滞和
            {
                // Reported only when a full cycle ran, or a down run stopped with points above the
                // count. Otherwise the value stays empty.
                if ((task.AsFoundDirection == TaskProcessDirection.Down && task.AsFoundCalPointCount < (task.CalibrationPointNum - 1)) || task.AsFoundCycles > 0)
                {
                    // For example, per-cycle maxima of 0.01 and 0.04 sort so that 0.04 is last,
                    // and it is formatted with the as-found bit count.
                    hysteresisDataAsFound.Sort();
                    // The cached text is also what the tab switch shows on page 0 and what Export
                    // writes.
                    asFoundmaxHysteresisError = hysteresisDataAsFound[hysteresisDataAsFound.Count - 1].ToString(standardBitFormat);
                }
            }

            //显示最大迟滞
            lblMaxHysteresisError.Text = asFoundmaxHysteresisError;

            // Worst signed as-found error over all cycles. This needs at least one cycle.
            indicatorErrorDataAsFound.Sort(new Comparison<double>(CompareTo));
            // This text feeds both the label and the AsFoundMax column of the report sheet.
            asFoundmaxIndicatorError = indicatorErrorDataAsFound[indicatorErrorDataAsFound.Count - 1].ToString(standardBitFormat);
            //显示最大指示误差
            lblMaxIndicatorError.Text = asFoundmaxIndicatorError;
        }

        /// <summary>
        /// 计算指示数的理想输出值
        /// </summary>
        /// <param name="setPoint"></param>
        /// <returns></returns>
        public double IdealOutput(double setPoint)
        {
            // Starts as NaN and is replaced on the next line, so the method returns the computed
            // mapping in every case.
            double idealOutput = double.NaN;
            // Linear map of a source value onto the input range. For example, source 4~20 and
            // range 20~100 map 12 to (12-4)/16 × 80 + 20 = 60. Equal source limits divide by zero
            // and give NaN or infinity. This needs LoadTask to have run first.
            idealOutput = (setPoint - taskIPConverter.OutputingLow) / (taskIPConverter.OutputingHigh - taskIPConverter.OutputingLow) * (taskIPConverter.InputingHigh - taskIPConverter.InputingLow) + taskIPConverter.InputingLow;
            // The result is not rounded. Callers round it with Math.Round for the error, or format
            // it with F and a bit count for display.
            return idealOutput;
        }

        /// <summary>
        /// 数据排序比较
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public int CompareTo(double a, double b)
        {
            // Orders by absolute value only, so -0.3 sorts above 0.2, and values with equal
            // magnitude but opposite sign compare equal.
            return Math.Abs(a).CompareTo(Math.Abs(b));
        }

        /// <summary>
        /// 卸载任务
        /// </summary>
        public void UnLoadTask()
        {
            // Resets the header labels to dashes and empties both lists. The cached strings used
            // by the export and the tab switch are left as they were.
            lblSource.Text = lblAccuracy.Text = lblRange.Text = lblCalDate.Text = lblStrokeMode.Text = lblHumidity.Text = lblTemperature.Text = lblMaxHysteresisError.Text = "-----";

            // Items.Clear keeps the columns and groups in place. A later Show call removes the
            // columns itself through ListView.Clear.
            lstTaskDataAsFound.Items.Clear();
            lstTaskDataAsLeft.Items.Clear();
        }

        /// <summary>
        /// Fills a template workbook sheet by sheet and writes it to fullFileName. It reads the
        /// cached strings and list rows, so LoadTask must have run for the same task.
        /// </summary>
        public void Export(iInstrument instrument, string fullFileName, bool open)
        {
            // The runtime type name of the instrument names the template subfolder, so each
            // instrument type needs its own template folder.
            string strModelName = instrument.GetType().Name;

            // Reads the culture entry from the profile file. It becomes the first folder level of
            // the template path.
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);

            // The template is chosen by culture and by instrument type name under the startup
            // folder. Both must match a folder that exists.
            string templateName = string.Format(@"{0}\{1}\Templates\{2}\IPConverter.xls", Application.StartupPath, language, strModelName);
            // Starts null. The first DataTableToExcel call is given this null and returns the
            // workbook that every later call receives.
            IWorkbook workbook = null;

            // Each header row is a name and value pair in two string columns, and the template's
            // UUT sheet receives them.
            DataTable headerTable = new DataTable();

            headerTable.Columns.AddRange(new DataColumn[]{
                                                                       new DataColumn("Name",typeof(string)),
                                                                        new DataColumn("Value",typeof(string))
                                                                   });

            // Header rows are name/value pairs. The side for a status that was not run keeps empty
            // strings.
            headerTable.Rows.Add(new object[] { "Task Name", taskIPConverter.TaskName });
            // The source, accuracy and range rows copy the label text, so after UnLoadTask they
            // would carry the dash placeholder.
            headerTable.Rows.Add(new object[] { "Source", lblSource.Text });
            headerTable.Rows.Add(new object[] { "Accuracy", lblAccuracy.Text });
            headerTable.Rows.Add(new object[] { "Range", lblRange.Text });
            // The as-found and as-left rows come from the cached fields, not the labels, so both
            // sides are exported whichever tab is selected.
            headerTable.Rows.Add(new object[] { "AsFound Calibration Date", calDateAsFound });
            headerTable.Rows.Add(new object[] { "AsFound Stroke Mode", strokeModeAsFound });
            headerTable.Rows.Add(new object[] { "AsFound Temperature", temperatureAsFound });
            headerTable.Rows.Add(new object[] { "AsFound Humidity", humidityAsFound });
            headerTable.Rows.Add(new object[] { "AsLeft Calibration Date", calDateAsLeft });
            headerTable.Rows.Add(new object[] { "AsLeft Stroke Mode", strokeModeAsLeft });
            headerTable.Rows.Add(new object[] { "AsLeft Temperature", temperatureAsLeft });
            headerTable.Rows.Add(new object[] { "AsLeft Humidity", humidityAsLeft });
            // These instrument rows describe the instrument passed to Export, not the task.
            headerTable.Rows.Add(new object[] { "Calibrator", instrument.Model });
            headerTable.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            // The limits are added as the raw task values, not as the formatted label text.
            headerTable.Rows.Add(new object[] { "Source Lower", taskIPConverter.OutputingLow });
            headerTable.Rows.Add(new object[] { "Source Upper", taskIPConverter.OutputingHigh });
            headerTable.Rows.Add(new object[] { "Source Unit", taskIPConverter.OutputingUnit });
            headerTable.Rows.Add(new object[] { "Range Lower", taskIPConverter.InputingLow });
            headerTable.Rows.Add(new object[] { "Range Upper", taskIPConverter.InputingHigh });
            headerTable.Rows.Add(new object[] { "Range Unit", taskIPConverter.InputingUnit });
            headerTable.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            headerTable.Rows.Add(new object[] { "Firmware Version", instrument.Version });

            // The first call passes a null workbook, and the returned workbook is threaded through
            // every later call.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateName, "UUT", headerTable);

            // The Reference sheet repeats four instrument fields in the same name and value
            // layout.
            DataTable referenceTable = new DataTable();
            referenceTable.Columns.AddRange(new DataColumn[]{
                                                                       new DataColumn("Name",typeof(string)),
                                                                        new DataColumn("Value",typeof(string))
                                                                   });
            referenceTable.Rows.Add(new object[] { "Model", instrument.Model });
            referenceTable.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            referenceTable.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            referenceTable.Rows.Add(new object[] { "Firmware Version", instrument.Version });

            // The reference call is the only sheet call wrapped in a try. A failure in any other
            // sheet call leaves Export.
            try
            {
                // A failure while filling the reference sheet is ignored, so the export carries on
                // without it.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, templateName, "Reference", referenceTable);
            }
            catch { }


            // One row each for indicator error and hysteresis, with the tolerance and both cached
            // maxima side by side.
            DataTable asReportTable = new DataTable();//技术数据
            asReportTable.Columns.AddRange(new DataColumn[]{
                                                                        new DataColumn("Title",typeof(string)),
                                                                        new DataColumn("Tolerance",typeof(string)),
                                                                        new DataColumn("AsFoundMax",typeof(string)),
                                                                        new DataColumn("AsLeftMax",typeof(string))
                                                                   });

            // Decimals for the tolerance are taken from the as-found bit count, for as-left data
            // as well.
            string tolerIndicatorBit = string.Format("F{0}", taskIPConverter.AsFoundCouloMBitNum - 2);

            // For example, toleranceIndicator 0.4 with AsFoundCouloMBitNum 5 gives F3, and the
            // cell reads "±0.400".
            asReportTable.Rows.Add(new object[] { string.Format("{0} ({1})", iResource.GetString("Tolerance"), taskIPConverter.InputingUnit), 
                                                                                    string.Format(@"±{0}", toleranceIndicator.ToString(tolerIndicatorBit)), 
                                                                                    asFoundmaxIndicatorError, 
                                                                                    asLeftmaxIndicatorError
                                                                                  });


            // Built the same way as the indicator format, so both tolerance cells show the same
            // number of decimals.
            string tolerHysteresisBit = string.Format("F{0}", taskIPConverter.AsFoundCouloMBitNum - 2);
            // The hysteresis row prints the limit without a ± sign, because the limit is already
            // positive.
            asReportTable.Rows.Add(new object[] { string.Format("{0} ({1})", iResource.GetString("Max"), taskIPConverter.InputingUnit), 
                                                                                    toleranceHysteresis.ToString(tolerHysteresisBit), 
                                                                                    asFoundmaxHysteresisError, 
                                                                                    asLeftmaxHysteresisError
                                                                                   });


            // The report table goes to the AsReport sheet of the template.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateName, "AsReport", asReportTable);


            // The table holds one row of column captions taken from the list, so the sheet
            // headings follow the localized column text.
            DataTable dataTitleCaptions = new DataTable();//表头项，由几周期组成
            // Captions skip column 0, the row-number column. AsFoundAsLeft takes them from the
            // as-found list. With status None the table has no columns.
            if (taskIPConverter.Status == TaskDoingStatus.AsFound || taskIPConverter.Status == TaskDoingStatus.AsFoundAsLeft)
            {
                // For example, ten list columns give nine caption columns, COL1 to COL9.
                for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
                {
                    dataTitleCaptions.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
                }
                // One caption per data column, again leaving out the point-number column.
                object[] captions = new object[lstTaskDataAsFound.Columns.Count - 1];

                for (int i = 0; i < lstTaskDataAsFound.Columns.Count - 1; i++)
                {
                    // Shifted by one, so COL1 takes the set point caption.
                    captions[i] = lstTaskDataAsFound.Columns[i + 1].Text;
                }

                // Exactly one caption row is written.
                dataTitleCaptions.Rows.Add(captions);
            }
            else if (taskIPConverter.Status == TaskDoingStatus.AsLeft)
            {
                // The as-left captions are used only for AsLeft status, because the as-found list
                // then holds only its designer columns.
                for (int i = 0; i < lstTaskDataAsLeft.Columns.Count - 1; i++)
                {
                    dataTitleCaptions.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
                }
                object[] captions = new object[lstTaskDataAsLeft.Columns.Count - 1];

                for (int i = 0; i < lstTaskDataAsLeft.Columns.Count - 1; i++)
                {
                    captions[i] = lstTaskDataAsLeft.Columns[i + 1].Text;
                }

                // One caption row, with the as-left units.
                dataTitleCaptions.Rows.Add(captions);

            }
            // Sent for every status. With status None an empty table goes to the DataTitle sheet.
            workbook = ADOExcelCreater.DataTableToExcel(workbook, templateName, "DataTitle", dataTitleCaptions);


            // As-found sheets are written before as-left sheets. Each run writes one sheet per
            // cycle, named AsFoundData1.. or AsLeftData1...
            if (taskIPConverter.Status != TaskDoingStatus.None)
            {
                // The switch repeats the status check above, so its default branch leaves the
                // workbook as it is.
                switch (taskIPConverter.Status)
                {
                    case TaskDoingStatus.AsFound:
                        // Writes one sheet per cycle from the as-found list.
                        workbook = TableDataAsFound(templateName, workbook);
                        break;
                    case TaskDoingStatus.AsLeft:
                        // Writes one sheet per cycle from the as-left list.
                        workbook = TableDataAsLeft(templateName, workbook);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        // The as-found sheets go in first, and the as-left sheets follow on the
                        // same workbook.
                        workbook = TableDataAsFound(templateName, workbook);
                        workbook = TableDataAsLeft(templateName, workbook);
                        break;
                    default:
                        break;
                }
            }

            // Formulas in the template are evaluated after all data is placed, so they see the
            // final cells.
            ADOExcelCreater.FormulaEvaluator(workbook);
            // Writes the finished workbook to the target path chosen by the caller.
            ADOExcelCreater.WriteToExcelOrPDF(workbook, fullFileName);

            // Opening runs only after the write has returned, so the file exists when it is
            // launched.
            try
            {
                // Opening the file is best effort. A failure is ignored, because the file is
                // already written.
                if (open) System.Diagnostics.Process.Start(fullFileName);
            }
            catch { }
        }

        /// <summary>
        /// 赋值前校数据表格
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="workbook"></param>
        /// <returns></returns>
        private IWorkbook TableDataAsFound(string fileName, IWorkbook workbook)
        {
            // One table per cycle, including cycles that never ran, whose rows are dashes.
            DataTable[] tables = new DataTable[taskIPConverter.Cycles];
            for (int i = 0; i < tables.Length; i++)
            {
                tables[i] = new DataTable();
            }

            // Column names run COL1 to COL(n-1), skipping the point-number column, the same naming
            // as the caption table.
            for (int column = 1; column < lstTaskDataAsFound.Columns.Count; column++)
            {
                for (int table = 0; table < tables.Length; table++)
                {
                    // Every table gets the same column set.
                    tables[table].Columns.Add(string.Format("COL{0}", column), typeof(string));
                }
            }

            for (int table = 0; table < tables.Length; table++)
            {
                // Reads exactly CalibrationPointNum rows per cycle, which matches the one row per
                // point that ShowAsFoundCalibrationData added to each group.
                for (int row = 0; row < taskIPConverter.CalibrationPointNum; row++)
                {
                    // Each cell copies the displayed text, so the sheet gets the same rounding and
                    // dashes as the list.
                    DataRow dataRow = tables[table].NewRow();
                    for (int col = 1; col < lstTaskDataAsFound.Columns.Count; col++)
                    {
                        // Rows are read from the group by position, so row order in the group must
                        // match the point order.
                        dataRow[col - 1] = lstTaskDataAsFound.Groups[string.Format("Cycle{0}", table + 1)].Items[row].SubItems[col].Text;
                    }
                    // Rows are added in point order, so the sheet rows follow the list rows.
                    tables[table].Rows.Add(dataRow);
                }
            }
            // Guards against a null workbook, although the earlier sheet calls have normally
            // already returned one.
            if (workbook == null)
            {
                workbook = new HSSFWorkbook();
            }
            for (int table = 0; table < tables.Length; table++)
            {
                // For example, 3 cycles give the sheets AsFoundData1, AsFoundData2 and
                // AsFoundData3.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, string.Format("AsFoundData{0}", table + 1), tables[table]);
            }

            // The possibly replaced workbook is returned, so Export keeps passing the latest
            // instance on.
            return workbook;
        }

        /// <summary>
        /// 赋值后校数据表格
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="workbook"></param>
        /// <returns></returns>
        private IWorkbook TableDataAsLeft(string fileName, IWorkbook workbook)
        {
            // One table per cycle, built the same way as on the as-found side.
            DataTable[] tables = new DataTable[taskIPConverter.Cycles];
            for (int i = 0; i < tables.Length; i++)
            {
                tables[i] = new DataTable();
            }

            // Names COL1 to COL(n-1), skipping the point-number column of the as-left list.
            for (int column = 1; column < lstTaskDataAsLeft.Columns.Count; column++)
            {
                for (int table = 0; table < tables.Length; table++)
                {
                    tables[table].Columns.Add(string.Format("COL{0}", column), typeof(string));
                }
            }

            for (int table = 0; table < tables.Length; table++)
            {
                // Reads CalibrationPointNum rows per cycle group, one for each point
                // ShowAsLeftCalibrationData added.
                for (int row = 0; row < taskIPConverter.CalibrationPointNum; row++)
                {
                    DataRow dataRow = tables[table].NewRow();
                    for (int col = 1; col < lstTaskDataAsLeft.Columns.Count; col++)
                    {
                        // Reads by group key and position, so Show must have added rows in point
                        // order.
                        dataRow[col - 1] = lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", table + 1)].Items[row].SubItems[col].Text;
                    }
                    // Rows keep the point order of the list.
                    tables[table].Rows.Add(dataRow);
                }
            }
            // Same null guard as in the as-found builder.
            if (workbook == null)
            {
                workbook = new HSSFWorkbook();
            }
            for (int table = 0; table < tables.Length; table++)
            {
                // For example, 2 cycles give the sheets AsLeftData1 and AsLeftData2.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, string.Format("AsLeftData{0}", table + 1), tables[table]);
            }

            // Returned so that the caller keeps using the latest workbook.
            return workbook;
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Swaps the shared labels to the cached values of the selected page. Index 0 maps to
        /// as-found and index 1 to as-left.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler reads only the cached fields, so it never recomputes anything from the
            // task.
            if (tabControl1.SelectedIndex == 0)
            {
                lblCalDate.Text = calDateAsFound;
                lblTemperature.Text = temperatureAsFound;
                lblHumidity.Text = humidityAsFound;
                lblStrokeMode.Text = strokeModeAsFound;
                lblMaxHysteresisError.Text = asFoundmaxHysteresisError;
                // The max indicator error is restored from the cache as well, so switching back
                // shows the as-found worst error again.
                lblMaxIndicatorError.Text = asFoundmaxIndicatorError;
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                // Index 1 exists only when both pages are kept, which is the AsFoundAsLeft status.
                lblCalDate.Text = calDateAsLeft;
                lblTemperature.Text = temperatureAsLeft;
                lblHumidity.Text = humidityAsLeft;
                lblStrokeMode.Text = strokeModeAsLeft;
                lblMaxHysteresisError.Text = asLeftmaxHysteresisError;
                // Restores the as-left worst error that was overwritten when the as-found data was
                // filled last.
                lblMaxIndicatorError.Text = asLeftmaxIndicatorError;
            }
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// Controls created by InitializeComponent. The code above changes only the label text, the
        /// two lists and the tab pages at runtime.
        /// </summary>
        private GroupBox groupBox2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private ListView lstTaskDataAsFound;
        /// <summary>
        /// These designer column headers are added to the lists at startup and then dropped when a
        /// Show method clears its list.
        /// </summary>
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private TabPage tabPage2;
        private ListView lstTaskDataAsLeft;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The lbl fields receive text at runtime, while the numbered label fields only show
        /// captions applied from resources.
        /// </summary>
        private Label label12;
        private Label lblRange;
        private Label label4;
        private Label lblCalDate;
        private Label label7;
        private Label lblMaxIndicatorError;
        private Label label5;
        private Label lblTemperature;
        private Label label6;
        private Label lblHumidity;
        private Label label1;
        private Label label10;
        private Label lblSource;
        private Label lblAccuracy;
        private Label label3;
        private Label lblStrokeMode;
        private Label lblMaxHysteresisError;
        private Label label11;
        /// <summary>
        /// More designer column headers, also discarded by the ListView.Clear calls in the Show
        /// methods.
        /// </summary>
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader20;

        /// <summary>
        ///  必需的设计器变量。
        /// </summary>
        private IContainer components = null;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        ///  设计器支持所需的方法 - 不要使用代码编辑器修改
        ///  此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucIPConverter));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lstTaskDataAsFound = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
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
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.lblCalDate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblMaxIndicatorError = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblHumidity = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblStrokeMode = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblMaxHysteresisError = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblAccuracy = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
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
            this.columnHeader11,
            this.columnHeader14,
            this.columnHeader8,
            this.columnHeader17,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader13,
            this.columnHeader12});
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
            // columnHeader11
            // 
            resources.ApplyResources(this.columnHeader11, "columnHeader11");
            // 
            // columnHeader14
            // 
            resources.ApplyResources(this.columnHeader14, "columnHeader14");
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
            // columnHeader13
            // 
            resources.ApplyResources(this.columnHeader13, "columnHeader13");
            // 
            // columnHeader12
            // 
            resources.ApplyResources(this.columnHeader12, "columnHeader12");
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
            this.columnHeader16,
            this.columnHeader15});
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
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // columnHeader15
            // 
            resources.ApplyResources(this.columnHeader15, "columnHeader15");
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
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblCalDate, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblMaxIndicatorError, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblTemperature, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label6, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblHumidity, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblStrokeMode, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label11, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblMaxHysteresisError, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSource, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label10, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblAccuracy, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblRange, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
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
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // lblMaxHysteresisError
            // 
            resources.ApplyResources(this.lblMaxHysteresisError, "lblMaxHysteresisError");
            this.lblMaxHysteresisError.Name = "lblMaxHysteresisError";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblSource
            // 
            resources.ApplyResources(this.lblSource, "lblSource");
            this.lblSource.Name = "lblSource";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // lblAccuracy
            // 
            resources.ApplyResources(this.lblAccuracy, "lblAccuracy");
            this.lblAccuracy.Name = "lblAccuracy";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // lblRange
            // 
            resources.ApplyResources(this.lblRange, "lblRange");
            this.lblRange.Name = "lblRange";
            // 
            // ucIPConverter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ucIPConverter";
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
