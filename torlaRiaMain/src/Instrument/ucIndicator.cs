/*
 * Shows one pressure-indicator calibration task in a user control and exports it to a spreadsheet.
 * LoadTask formats the task's form, range, accuracy, resolution and tolerances, splits the
 * calibration points at the FS-percent boundary, and then, depending on the task status, fills the
 * as-found list, the as-left list or both through two parallel methods that work out per-point
 * errors, hysteresis and per-cycle maxima. Those methods cache their summary strings in fields, so
 * the tab-change handler can swap the shared labels between phases and Export can read them back
 * later. Export builds DataTables from the labels, the cached fields and the list view groups,
 * passes one NPOI workbook through successive sheet writes and then saves it. LoadTask has to run
 * before Export, because Export reads the stored task and the rows that LoadTask put into the
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using torlaRia.Main.Instrument.ApcInstrumentation;
using torlaRia.Main.Resource;
using torlaRia.Excel;

namespace torlaRia.Main.Instrument
{
    public partial class ucIndicator : UserControl, ICalibratedUnit
    {
        /// <summary>
        /// The layout, the tab pages and the design-time list columns all come from
        /// InitializeComponent; the lists get their columns rebuilt at runtime once a task is
        /// loaded.
        /// </summary>
        public ucIndicator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry point for showing a task. Besides filling labels it sets fsPercentPointValue and
        /// toleranceIndicator, and both Show methods and Export depend on those, so it has to run
        /// before any of them. It removes tab pages for single-phase tasks, and nothing in this
        /// class adds them back.
        /// </summary>
        public void LoadTask(ApcInstrumentation.Task2 task)
        {
            this.taskIndicator = task;

            //压力形式  
            string pressureForm = string.Empty;
            // A PForm matching none of the three values leaves the label empty.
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
                       

            //压力范围
            this.lblPressureRange.Text = string.Format("({0}~{1}){2}", 
                task.InputingLow.ToString(),
                task.InputingHigh.ToString(),
                task.InputingUnit);


            //精度
            string accuracy = string.Empty;
            // FSPercent is the part of the span, in percent, that is judged against full-scale
            // error; readings above it are judged against reading error. At 100 only the FS term
            // applies and at 0 only the RD term. With RangeErrorValue 0.25 the first branch gives
            // "0.25%FS100%".
            if (task.FSPercent == 100)
            {
                accuracy = string.Format("{0}%FS100%", task.RangeErrorValue.ToString());
            }
            else if (task.FSPercent == 0)
            {
                accuracy = string.Format("{0}%RD100%", task.ReadErrorValue.ToString());
            }
            else
            {
                // Mixed specification, for example RangeErrorValue 0.1, ReadErrorValue 0.2 and
                // FSPercent 30 give "0.1%FS(0-30)%   0.2%RD(30-100)%".
                string rangeErrorValue = string.Format("{0}%FS(0-{1})%", task.RangeErrorValue.ToString(), task.FSPercent.ToString());
                string readErrorValue = string.Format("{0}%RD({1}-100)%", task.ReadErrorValue.ToString(), task.FSPercent.ToString());

                accuracy = rangeErrorValue + "   " + readErrorValue;                
            }
            this.lblAccuracy.Text = accuracy;

            // Pressure value at the FS/RD boundary. For a range of 0 to 10 with FSPercent 30 this
            // is 0 + 10 × 30 × 0.01 = 3. Points at or below it count against the FS tolerance, and
            // points above it count against the reading tolerance, both here and in the Show
            // methods.
            fsPercentPointValue = task.InputingLow + (task.InputingHigh - task.InputingLow) * task.FSPercent * 0.01;

            List<double> toleranceFS = new List<double>();
            List<double> toleranceEX = new List<double>();

            // Builds a tolerance for each calibration point in the band the point falls into;
            // CalibrationPointValue has to hold at least CalibrationPointNum entries.
            for (int kk = 0; kk < task.CalibrationPointNum; kk++)
            {
                // FS tolerance is the same for every point in this band: span × RangeErrorValue %.
                // For example, a span of 10 with 0.5 gives 0.05.
                if (task.CalibrationPointValue[kk] <= fsPercentPointValue)
                {
                    toleranceFS.Add((task.InputingHigh - task.InputingLow) * task.RangeErrorValue * 0.01);
                }
                else
                {
                    // Reading tolerance grows with the point value. For example, a point of 8 with
                    // ReadErrorValue 0.5 gives 0.04, so the largest point in this band sets the
                    // maximum.
                    toleranceEX.Add(task.CalibrationPointValue[kk] * task.ReadErrorValue * 0.01);
                }
            }

            // Only when an FS band exists. The ascending sort leaves the largest tolerance last,
            // and reading index Count - 1 requires at least one point at or below the boundary.
            // Slot 0 holds the FS tolerance.
            if (task.FSPercent != 0)
            {
                toleranceFS.Sort();
                toleranceIndicator[0] = toleranceFS[toleranceFS.Count - 1];
            }
            // Only when a reading band exists; slot 1 takes the largest reading-based tolerance,
            // which needs at least one point above the boundary.
            if (task.FSPercent != 100)
            {
                toleranceEX.Sort();
                toleranceIndicator[1] = toleranceEX[toleranceEX.Count - 1];
            }

            // The hysteresis tolerance reuses the FS tolerance. When FSPercent is 0, slot 0 is not
            // assigned above, so it keeps whatever it held before (0 in a new control).
            toleranceHysteresis = Math.Abs(toleranceIndicator[0]);

            //分辨率
            this.lblResolution.Text = string.Format("{0}{1}", task.Resolution.ToString(), task.InputingUnit);

            
            // Stoped loads only the task parameters and leaves both lists as they are.
            if (task.Status != TaskDoingStatus.Stoped)
            {
                switch (task.Status)
                {
                    case TaskDoingStatus.AsFound:
                        // For an as-found-only task the second page (as-left) is removed, so index
                        // 0 is the only page left.
                        this.tabControl1.TabPages.RemoveAt(1);
                        ShowAsFoundCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsLeft:
                        // For an as-left-only task the first page (as-found) is removed, so the
                        // as-left page moves to index 0.
                        this.tabControl1.TabPages.RemoveAt(0);
                        ShowAsLeftCalibrationData(task);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        // As-left is filled first and as-found second. Both write the shared
                        // labels, so the as-found values, which match the initially selected tab
                        // 0, are the ones left showing.
                        ShowAsLeftCalibrationData(task);
                        ShowAsFoundCalibrationData(task);
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Fills the as-left list and the shared summary labels from the task's as-left data. It
        /// caches the date, environment, stroke mode and maximum errors in fields for the tab
        /// handler and Export. Rows are grouped per cycle under the key "Cycle{n}", and
        /// TableDataAsLeft later reads them back by that key and by row position.
        /// </summary>
        private void ShowAsLeftCalibrationData(ApcInstrumentation.Task2 task)
        {
            //校准日期
            calDateAsLeft = task.AsLeftTime.ToString("yyyy-MM-dd");
            //环境温度
            temperatureAsLeft = string.Format("{0}°C", task.AsLeftTemperature.ToString());
            //环境湿度
            humidityAsLeft = string.Format("{0}%RH", task.AsLeftHumidity.ToString());

            
            // The labels are shared with the as-found phase, so whichever Show method runs last
            // decides what is visible until the tab changes.
            this.lblCalDate.Text = calDateAsLeft;
            this.lblTemperature.Text = temperatureAsLeft;
            this.lblHumidity.Text = humidityAsLeft;             

            //校准方式
            if (task.AsLeftProcessMode == TaskProcessMode.Oneway)
            {
                strokeModeAsLeft = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
            {
                strokeModeAsLeft = iResource.GetString("GIStrokeMode_Twoway");
            }

            this.lblStrokeMode.Text = strokeModeAsLeft;


            // Clear drops both the items and the design-time columns, so the eight columns are
            // rebuilt here with the task's unit in each header. Column 0 is an unlabeled 30-pixel
            // point number, which the export code skips by starting at index 1.
            this.lstTaskDataAsLeft.Clear();
            // The column order matches the eight strings in each row array below: number, set
            // point, standard up, standard down, indicator up, indicator down, indication error
            // and hysteresis.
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
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("CDIndicatorUp"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("CDIndicatorDown"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("Indicator"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsLeft.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("Hysteresis"),
                task.InputingUnit), 150, HorizontalAlignment.Center);


            List<double> maxHysteresis = new List<double>();
            List<double> maxIndicatorErrorFS = new List<double>();
            List<double> maxIndicatorErrorEX = new List<double>();


            // Numeric format with ResolutionBit decimals. For example, ResolutionBit 3 gives "F3",
            // so 1.23456 shows as "1.235".
            string resolution = string.Format("F{0}", task.ResolutionBit);

            // Every cycle the task defines gets a group and CalibrationPointNum rows, even cycles
            // that were not carried out. Export relies on that fixed shape.
            for (int jj = 0; jj < task.Cycles; jj++)
            {
                // Group key "Cycle1", "Cycle2", ... is how rows are later found again. The header
                // text is the localized cycle word followed by the number.
                this.lstTaskDataAsLeft.Groups.Add(string.Format("Cycle{0}", jj + 1),
                    string.Format("{0} {1}", iResource.GetString("GICycle"), jj + 1));

                List<double> errorHysteresis = new List<double>();
                List<double> errorIndicatorFS = new List<double>();
                List<double> errorIndicatorEX = new List<double>();
                // The data for one cycle is indexed by point, and the loop below expects at least
                // CalibrationPointNum entries.
                List<ProcessCalibrationData> cycleCalDataAsLeft = task.GetAsLeftCalibrationData(task.CalibrationPointNum, jj);
                for (int ii = 0; ii < task.CalibrationPointNum; ii++)
                {
                    // The standard is rounded to the display resolution before subtracting, so the
                    // error matches the digits the user sees. For example, with ResolutionBit 2, a
                    // standard of 5.0037 becomes 5.00 and a reading of 5.02 gives an error of
                    // 0.02.
                    double errorUp = cycleCalDataAsLeft[ii].ReadingValueUp - System.Math.Round(cycleCalDataAsLeft[ii].StandardValueUp, (int)task.ResolutionBit);
                    double errorDown = cycleCalDataAsLeft[ii].ReadingValueDown - System.Math.Round(cycleCalDataAsLeft[ii].StandardValueDown, (int)task.ResolutionBit);

                    // One-way mode has only an up stroke, so the up error is used. Two-way uses
                    // the error with the larger magnitude and keeps its sign. Ties go to up: up
                    // -0.03 against down 0.03 gives -0.03.
                    double errorMax = (task.AsLeftProcessMode == TaskProcessMode.Oneway || Math.Abs(errorUp) >= Math.Abs(errorDown)) ? errorUp : errorDown;
                    // Hysteresis is the gap between the down and up errors. For example, up 0.02
                    // and down -0.01 give 0.03.
                    double Hy = Math.Abs(errorDown - errorUp);

                    string[] tpCalItemData = null;

                    //不是用户选定的校准循环
                    if (jj + 1 > task.AsLeftCycles)
                    {
                        //滞回数据
                        if (jj == task.AsLeftCycles)
                        {
                            // This is the cycle directly after the AsLeftCycles completed ones,
                            // which the code treats as partly measured. When it stopped on the up
                            // stroke there is no down data, so hysteresis is zeroed.
                            if (task.AsLeftDirection == TaskProcessDirection.Up)
                            {
                                Hy = 0;

                                // Only the first AsLeftCalPointCount points carry up data. With a
                                // count of 3, rows 1 to 3 show up values and rows 4 onward show
                                // dashes with a zero error.
                                if (ii + 1 > task.AsLeftCalPointCount)
                                {
                                    errorMax = 0;
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            "--------",                      
                                            "--------",                  
                                            "--------",                      
                                            "--------",                      
                                            "--------",                      
                                            "--------"
                                        };
                                }
                                else
                                {
                                    errorMax = errorUp;
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            cycleCalDataAsLeft[ii].StandardValueUp.ToString(resolution),
                                            "--------",
                                            cycleCalDataAsLeft[ii].ReadingValueUp.ToString(resolution),                    
                                            "--------",                      
                                            errorUp.ToString(resolution),                      
                                            "--------"
                                        };
                                }
                            }
                            else if (task.AsLeftDirection == TaskProcessDirection.Down)
                            {
                                // Stopped on the down stroke. Indices 0 through
                                // AsLeftCalPointCount show up data only, and only those later
                                // indices show both strokes. For example, a count of 3 gives
                                // up-only rows for indices 0 to 3 and full rows from index 4.
                                if (ii <= task.AsLeftCalPointCount)
                                {
                                    Hy = 0;
                                    errorMax = errorUp;
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            cycleCalDataAsLeft[ii].StandardValueUp.ToString(resolution),
                                            "--------",
                                            cycleCalDataAsLeft[ii].ReadingValueUp.ToString(resolution),
                                            "--------",   
                                            errorUp.ToString(resolution),
                                            "--------"
                                        };
                                }
                                else
                                {
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            cycleCalDataAsLeft[ii].StandardValueUp.ToString(resolution),                       
                                            cycleCalDataAsLeft[ii].StandardValueDown.ToString(resolution),                       
                                            cycleCalDataAsLeft[ii].ReadingValueUp.ToString(resolution),                       
                                            cycleCalDataAsLeft[ii].ReadingValueDown.ToString(resolution),                        
                                            errorMax.ToString(resolution),                       
                                            Hy.ToString(resolution)
                                        };
                                }
                            }
                        }
                        else
                        {
                            // Cycles beyond the partly measured one show only the set point. Their
                            // zeroed error and hysteresis still enter the per-cycle lists below,
                            // where they count as 0.
                            Hy = 0;
                            errorMax = 0;

                            tpCalItemData = new string[] { 
                                    string.Format("{0:00}", ii + 1),
                                    task.CalibrationPointValue[ii].ToString(resolution),                        
                                    "--------",                      
                                    "--------",                  
                                    "--------",                      
                                    "--------",                      
                                    "--------",                      
                                    "--------"
                                };
                        }
                    }
                    else
                    {
                        // A completed cycle. One-way mode shows dashes for the down columns and
                        // the hysteresis, although the numeric values are still computed above.
                        tpCalItemData = new string[] { 
                                        string.Format("{0:00}", ii + 1),
                                        task.CalibrationPointValue[ii].ToString(resolution),                        
                                        cycleCalDataAsLeft[ii].StandardValueUp.ToString(resolution),                       
                                        task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" : cycleCalDataAsLeft[ii].StandardValueDown.ToString(resolution),                       
                                        cycleCalDataAsLeft[ii].ReadingValueUp.ToString(resolution),                       
                                        task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" : cycleCalDataAsLeft[ii].ReadingValueDown.ToString(resolution),                       
                                        errorMax.ToString(resolution),                       
                                        task.AsLeftProcessMode == TaskProcessMode.Oneway ? "--------" : Hy.ToString(resolution)                       
                                    };
                    }

                    // The row goes into this cycle's group. Rows in a group stay in point order,
                    // and the export code relies on that when it reads Items[jj] back by index.
                    ListViewItem lvi = new ListViewItem(tpCalItemData, this.lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", jj + 1)]);

                    this.lstTaskDataAsLeft.Items.Add(lvi);

                    // Hysteresis is collected only in two-way mode; one-way cycles add nothing to
                    // maxHysteresis.
                    if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
                        errorHysteresis.Add(Hy);

                    // Each point's error goes into the band its set point falls in, using the
                    // boundary worked out in LoadTask.
                    if (task.CalibrationPointValue[ii] <= fsPercentPointValue)
                    {
                        errorIndicatorFS.Add(errorMax);
                    }
                    else
                    {
                        errorIndicatorEX.Add(errorMax);
                    }
                }

                // Hysteresis values are never negative, so an ascending sort leaves the largest
                // last.
                if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
                {
                    errorHysteresis.Sort();
                    maxHysteresis.Add(errorHysteresis[errorHysteresis.Count - 1]);
                }

                // Per-cycle maximum for the FS band, taken only when that band exists.
                if (task.FSPercent != 0)
                {
                    // CompareTo orders by absolute value, so the last element is the error with
                    // the largest magnitude and its sign is kept. For example, [0.03, -0.05, 0.01]
                    // sorts to [0.01, 0.03, -0.05], giving -0.05.
                    errorIndicatorFS.Sort(CompareTo);
                    maxIndicatorErrorFS.Add(errorIndicatorFS[errorIndicatorFS.Count - 1]);
                }

                if (task.FSPercent != 100)
                {
                    errorIndicatorEX.Sort(CompareTo);
                    maxIndicatorErrorEX.Add(errorIndicatorEX[errorIndicatorEX.Count - 1]);
                }

            }

            // The overall hysteresis is set only when at least one down stroke was recorded: a
            // completed cycle, or a partial down stroke. Otherwise asLeftmaxHysteresisError keeps
            // its previous value, which is empty in a new control.
            if (task.AsLeftProcessMode == TaskProcessMode.Twoway)
            {
                // For example, with 5 points, no completed cycles and a stop on the down stroke at
                // count 2, 2 < 4 holds and the maximum is computed. With a count of 4 it is not.
                if ((task.AsLeftDirection == TaskProcessDirection.Down && task.AsLeftCalPointCount < task.CalibrationPointNum - 1)
                    || task.AsLeftCycles > 0)
                {
                    maxHysteresis.Sort();
                    asLeftmaxHysteresisError = maxHysteresis[maxHysteresis.Count - 1].ToString(string.Format("F{0}", task.ResolutionBit));
                }
            }

            // The label is set even when the maximum was not computed, so it can show an empty
            // string.
            this.lblMaxHysteresisError.Text = asLeftmaxHysteresisError;

            // The overall maxima across cycles again use the absolute-value ordering. Slot 0 (FS)
            // and slot 1 (RD) are filled only for bands that exist, so the other slot can stay
            // null in the cached array.
            if (task.FSPercent != 0)
            {
                maxIndicatorErrorFS.Sort(CompareTo);
                this.asLeftmaxIndicatorError[0] = maxIndicatorErrorFS[maxIndicatorErrorFS.Count - 1].ToString(string.Format("F{0}", task.ResolutionBit));
                this.lblMaxIndicatorError_FS.Text = this.asLeftmaxIndicatorError[0];
            }

            if (task.FSPercent != 100)
            {
                maxIndicatorErrorEX.Sort(CompareTo);
                this.asLeftmaxIndicatorError[1] = maxIndicatorErrorEX[maxIndicatorErrorEX.Count - 1].ToString(string.Format("F{0}", task.ResolutionBit));
                this.lblMaxIndicatorError_RD.Text = this.asLeftmaxIndicatorError[1];
            }
        }

        /// <summary>
        /// Same steps as ShowAsLeftCalibrationData, applied to the as-found fields (AsFoundTime,
        /// AsFoundProcessMode, AsFoundCycles, AsFoundDirection, AsFoundCalPointCount). It writes
        /// the as-found cache fields and the same shared labels, and TableDataAsFound reads its
        /// "Cycle{n}" groups back.
        /// </summary>
        private void ShowAsFoundCalibrationData(ApcInstrumentation.Task2 task)
        {
            //校准日期
            calDateAsFound = task.AsFoundTime.ToString("yyyy-MM-dd");
            //环境温度
            temperatureAsFound = string.Format("{0}°C", task.AsFoundTemperature.ToString());
            //环境湿度
            humidityAsFound = string.Format("{0}%RH", task.AsFoundHumidity.ToString());


            this.lblCalDate.Text = calDateAsFound;
            this.lblTemperature.Text = temperatureAsFound;
            this.lblHumidity.Text = humidityAsFound;

            //校准方式
            if (task.AsFoundProcessMode == TaskProcessMode.Oneway)
            {
                strokeModeAsFound = iResource.GetString("GIStrokeMode_Oneway");
            }
            else if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
            {
                strokeModeAsFound = iResource.GetString("GIStrokeMode_Twoway");
            }

            this.lblStrokeMode.Text = strokeModeAsFound;


            // Rebuilds the same eight-column layout as the as-left list, with the blank
            // point-number column at index 0 that the export code skips.
            this.lstTaskDataAsFound.Clear();
            this.lstTaskDataAsFound.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("SetPoint"),
                task.InputingUnit), 100, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("CDStandardUp"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("CDStandardDown"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("CDIndicatorUp"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("CDIndicatorDown"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("Indicator"),
                task.InputingUnit), 150, HorizontalAlignment.Center);
            this.lstTaskDataAsFound.Columns.Add(string.Format("{0}  ({1})",
                iResource.GetString("Hysteresis"),
                task.InputingUnit), 150, HorizontalAlignment.Center);


            List<double> maxHysteresis = new List<double>();
            List<double> maxIndicatorErrorFS = new List<double>();
            List<double> maxIndicatorErrorEX = new List<double>();

            string resolution = string.Format("F{0}", task.ResolutionBit);

            for (int jj = 0; jj < task.Cycles; jj++)
            {
                this.lstTaskDataAsFound.Groups.Add(string.Format("Cycle{0}", jj + 1),
                    string.Format("{0} {1}", iResource.GetString("GICycle"), jj + 1));

                List<double> errorHysteresis = new List<double>();
                List<double> errorIndicatorFS = new List<double>();
                List<double> errorIndicatorEX = new List<double>();
                List<ProcessCalibrationData> cycleCalDataAsFound = task.GetAsFoundCalibrationData(task.CalibrationPointNum, jj);
                for (int ii = 0; ii < task.CalibrationPointNum; ii++)
                {
                    // Standards are rounded to ResolutionBit decimals before subtracting, as in
                    // the as-left method.
                    double errorUp = cycleCalDataAsFound[ii].ReadingValueUp - System.Math.Round(cycleCalDataAsFound[ii].StandardValueUp, (int)task.ResolutionBit);
                    double errorDown = cycleCalDataAsFound[ii].ReadingValueDown - System.Math.Round(cycleCalDataAsFound[ii].StandardValueDown, (int)task.ResolutionBit);

                    // One-way keeps the up error; two-way keeps whichever of up or down has the
                    // larger magnitude, with ties going to up.
                    double errorMax = (task.AsFoundProcessMode == TaskProcessMode.Oneway || Math.Abs(errorUp) >= Math.Abs(errorDown)) ? errorUp : errorDown;
                    double Hy = Math.Abs(errorDown - errorUp);

                    string[] tpCalItemData = null;

                    //不是用户选定的校准循环
                    if (jj + 1 > task.AsFoundCycles)
                    {
                        //滞回数据
                        if (jj == task.AsFoundCycles)
                        {
                            // This is the partly measured cycle after AsFoundCycles completed
                            // ones; on an up stroke only the first AsFoundCalPointCount rows have
                            // data.
                            if (task.AsFoundDirection == TaskProcessDirection.Up)
                            {
                                Hy = 0;

                                if (ii + 1 > task.AsFoundCalPointCount)
                                {
                                    errorMax = 0;
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            "--------",                      
                                            "--------",                  
                                            "--------",                      
                                            "--------",                      
                                            "--------",                      
                                            "--------"
                                        };
                                }
                                else
                                {
                                    errorMax = errorUp;
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            cycleCalDataAsFound[ii].StandardValueUp.ToString(resolution),
                                            "--------",
                                            cycleCalDataAsFound[ii].ReadingValueUp.ToString(resolution),                    
                                            "--------",                      
                                            errorUp.ToString(resolution),                      
                                            "--------"
                                        };
                                }
                            }
                            else if (task.AsFoundDirection == TaskProcessDirection.Down)
                            {
                                // On a down stroke, indices up to and including
                                // AsFoundCalPointCount are up-only, and only the later ones show
                                // both strokes and hysteresis.
                                if (ii <= task.AsFoundCalPointCount)
                                {
                                    Hy = 0;
                                    errorMax = errorUp;
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            cycleCalDataAsFound[ii].StandardValueUp.ToString(resolution),
                                            "--------",
                                            cycleCalDataAsFound[ii].ReadingValueUp.ToString(resolution),
                                            "--------",   
                                            errorUp.ToString(resolution),
                                            "--------"
                                        };
                                }
                                else
                                {
                                    tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            cycleCalDataAsFound[ii].StandardValueUp.ToString(resolution),                       
                                            cycleCalDataAsFound[ii].StandardValueDown.ToString(resolution),                       
                                            cycleCalDataAsFound[ii].ReadingValueUp.ToString(resolution),                       
                                            cycleCalDataAsFound[ii].ReadingValueDown.ToString(resolution),                        
                                            errorMax.ToString(resolution),                       
                                            Hy.ToString(resolution)
                                        };
                                }
                            }
                        }
                        else
                        {
                            Hy = 0;
                            errorMax = 0;

                            tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            "--------",                      
                                            "--------",                  
                                            "--------",                      
                                            "--------",                      
                                            "--------",                      
                                            "--------"
                                        };
                        }
                    }
                    else
                    {
                        tpCalItemData = new string[] { 
                                            string.Format("{0:00}", ii + 1),
                                            task.CalibrationPointValue[ii].ToString(resolution),                        
                                            cycleCalDataAsFound[ii].StandardValueUp.ToString(resolution),                       
                                            task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" : cycleCalDataAsFound[ii].StandardValueDown.ToString(resolution),                       
                                            cycleCalDataAsFound[ii].ReadingValueUp.ToString(resolution),                       
                                            task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" : cycleCalDataAsFound[ii].ReadingValueDown.ToString(resolution),                       
                                            errorMax.ToString(resolution),                       
                                            task.AsFoundProcessMode == TaskProcessMode.Oneway ? "--------" : Hy.ToString(resolution)                       
                                        };
                    }

                    ListViewItem lvi = new ListViewItem(tpCalItemData, this.lstTaskDataAsFound.Groups[string.Format("Cycle{0}", jj + 1)]);


                    this.lstTaskDataAsFound.Items.Add(lvi);

                    if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
                        errorHysteresis.Add(Hy);

                    if (task.CalibrationPointValue[ii] <= fsPercentPointValue)
                    {
                        errorIndicatorFS.Add(errorMax);
                    }
                    else
                    {
                        errorIndicatorEX.Add(errorMax);
                    }
                }

                if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
                {
                    errorHysteresis.Sort();
                    maxHysteresis.Add(errorHysteresis[errorHysteresis.Count - 1]);
                }

                if (task.FSPercent != 0)
                {
                    errorIndicatorFS.Sort(CompareTo);
                    maxIndicatorErrorFS.Add(errorIndicatorFS[errorIndicatorFS.Count - 1]);
                }

                if (task.FSPercent != 100)
                {
                    errorIndicatorEX.Sort(CompareTo);
                    maxIndicatorErrorEX.Add(errorIndicatorEX[errorIndicatorEX.Count - 1]);
                }

            }

            // Like the as-left case, the maximum is set only if a completed cycle exists or the
            // partial cycle stopped on the down stroke with fewer than CalibrationPointNum - 1
            // points; otherwise the field keeps its previous value.
            if (task.AsFoundProcessMode == TaskProcessMode.Twoway)
            {
                if ((task.AsFoundDirection == TaskProcessDirection.Down && task.AsFoundCalPointCount < task.CalibrationPointNum - 1)
                    || task.AsFoundCycles > 0)
                {

                    maxHysteresis.Sort();
                    asFoundmaxHysteresisError = maxHysteresis[maxHysteresis.Count - 1].ToString(string.Format("F{0}", task.ResolutionBit));
                }
            }

            this.lblMaxHysteresisError.Text = asFoundmaxHysteresisError;

            if (task.FSPercent != 0)
            {
                maxIndicatorErrorFS.Sort(CompareTo);
                this.asFoundmaxIndicatorError[0] = maxIndicatorErrorFS[maxIndicatorErrorFS.Count - 1].ToString(string.Format("F{0}",task.ResolutionBit));
                this.lblMaxIndicatorError_FS.Text = this.asFoundmaxIndicatorError[0];
            }

            if (task.FSPercent != 100)
            {
                maxIndicatorErrorEX.Sort(CompareTo);
                this.asFoundmaxIndicatorError[1] = maxIndicatorErrorEX[maxIndicatorErrorEX.Count - 1].ToString(string.Format("F{0}", task.ResolutionBit));
                this.lblMaxIndicatorError_RD.Text = this.asFoundmaxIndicatorError[1];
            }
        }

        /// <summary>
        /// Comparison used by the error sorts: it compares magnitudes and ignores sign, so -0.05
        /// sorts after 0.03. Equal magnitudes with opposite signs compare as equal.
        /// </summary>
        public int CompareTo(double a, double b)
        {
            return System.Math.Abs(a).CompareTo(System.Math.Abs(b));
        }
        
        /// <summary>
        /// Clears what is displayed but leaves the columns, groups, stored task and cached strings
        /// in place, so a later Export would still read the old values.
        /// </summary>
        public void UnLoadTask()
        {
            //任务参数重置
            this.lblPressureForm.Text = this.lblPressureRange.Text = this.lblAccuracy.Text = this.lblResolution.Text = 
                this.lblCalDate.Text = this.lblStrokeMode.Text = this.lblTemperature.Text = this.lblHumidity.Text = 
                this.lblMaxHysteresisError.Text = lblMaxIndicatorError_FS.Text = this.lblMaxIndicatorError_RD.Text = "-----";
            // Only the items are removed. The cycle groups stay and are added again by the next
            // Show call.
            this.lstTaskDataAsFound.Items.Clear();
            this.lstTaskDataAsLeft.Items.Clear();
        }

        /// <summary>
        /// Writes the loaded task to fullFileName by filling a per-calibrator template. The
        /// workbook goes through each ADOExcelCreater call in turn, so the order of sheets here is
        /// the order they are written. Formulas are evaluated before saving, and if open is true
        /// the saved file is launched.
        /// </summary>
        public void Export(iInstrument instrument, string fullFileName, bool open)
        {
            // The runtime type name of the instrument picks the template folder, so each
            // calibrator class needs its own template directory.
            string calibratorModel = instrument.GetType().Name;
            string lang = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // For example, the path is the startup folder, then the culture read from the profile,
            // then "Templates", then the type name, then DigitalGauges.xls.
            string fileName = string.Format(@"{0}\{1}\Templates\{2}\DigitalGauges.xls", Application.StartupPath, lang, calibratorModel);
            // It starts as null; each DataTableToExcel call gets the current workbook and the
            // template path and returns the workbook to pass on to the next call.
            NPOI.SS.UserModel.IWorkbook workBook = null;


            #region table uut
            DataTable dtUUT = new DataTable();
            dtUUT.Columns.AddRange(new DataColumn[]{ 
                new DataColumn("Name", System.Type.GetType("System.String")),
                new DataColumn("Value", System.Type.GetType("System.String"))
            });
            // The UUT sheet is a two-column name/value table. Some values come from label text and
            // others from cached fields, so they reflect whatever LoadTask and the last tab switch
            // left there.
            dtUUT.Rows.Add(new object[] { "Task Name", taskIndicator.TaskName });

            dtUUT.Rows.Add(new object[] { 
                "Pressure Form", 
                lblPressureForm.Text
            });

            dtUUT.Rows.Add(new object[] { 
                "Pressure Range", 
                lblPressureRange.Text
            });

            dtUUT.Rows.Add(new object[] { "Accuracy", lblAccuracy.Text});


            dtUUT.Rows.Add(new object[] { 
                "Resolution", 
                lblResolution.Text
            });

            // Both phases are always written. For a single-phase task the other phase's fields are
            // still empty strings.
            dtUUT.Rows.Add(new object[] { "AsFound Calibration Date", calDateAsFound});
            dtUUT.Rows.Add(new object[] { "AsFound Stroke Mode", strokeModeAsFound });
            dtUUT.Rows.Add(new object[] { "AsFound Temperature", temperatureAsFound });
            dtUUT.Rows.Add(new object[] { "AsFound Humidity", humidityAsFound });

            dtUUT.Rows.Add(new object[] { "AsLeft Calibration Date", calDateAsLeft});
            dtUUT.Rows.Add(new object[] { "AsLeft Stroke Mode", strokeModeAsLeft});
            dtUUT.Rows.Add(new object[] { "AsLeft Temperature", temperatureAsLeft });
            dtUUT.Rows.Add(new object[] { "AsLeft Humidity", humidityAsLeft });

            dtUUT.Rows.Add(new object[] { "Calibrator", instrument.Model });
            dtUUT.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });

            dtUUT.Rows.Add(new object[] { "Pressure Range Lower", taskIndicator.InputingLow });
            dtUUT.Rows.Add(new object[] { "Pressure Range Upper", taskIndicator.InputingHigh });
            dtUUT.Rows.Add(new object[] { "Pressure Range Unit", taskIndicator.InputingUnit });
            // The first sheet write, and the one that receives the null workbook.
            workBook = ADOExcelCreater.DataTableToExcel(workBook, fileName, "UUT", dtUUT);

            DataTable dtReference = new DataTable();
            dtReference.Columns.AddRange(new DataColumn[]{ 
                new DataColumn("Name", System.Type.GetType("System.String")),
                new DataColumn("Value", System.Type.GetType("System.String"))
            });

            dtReference.Rows.Add(new object[] { "Model", instrument.Model });
            dtReference.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
            dtReference.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
            dtReference.Rows.Add(new object[] { "Firmware Version", instrument.Version });

            // A failure while writing the Reference sheet is swallowed, and workBook keeps the
            // value from the UUT write, so the export goes on without that sheet.
            try
            {
                workBook = ADOExcelCreater.DataTableToExcel(workBook, fileName, "Reference", dtReference);
            }
            catch{}
            #endregion

            #region table Pressure Indicator
            DataTable dtIndicationError = new DataTable();
            dtIndicationError.Columns.AddRange(new DataColumn[]{ 
                new DataColumn("Title", System.Type.GetType("System.String")),
                new DataColumn("Tolerance", System.Type.GetType("System.String")),
                new DataColumn("AsFoundMax", System.Type.GetType("System.String")),
                new DataColumn("AsLeftMax", System.Type.GetType("System.String"))
            });

            // Row 1 is the FS band: the tolerance with ± and ResolutionBit decimals, next to the
            // cached as-found and as-left maxima. Cells for a band or phase that was never
            // computed are null or empty.
            dtIndicationError.Rows.Add(new object[] { 
                    string.Format("{0} ({1})", iResource.GetString("Tolerance"), taskIndicator.InputingUnit), 
                    string.Format("±{0}", toleranceIndicator[0].ToString(string.Format("F{0}",taskIndicator.ResolutionBit))),
                    asFoundmaxIndicatorError[0], 
                    asLeftmaxIndicatorError[0] 
                });

            dtIndicationError.Rows.Add(new object[] { 
                    string.Format("{0} ({1})", iResource.GetString("Max"), taskIndicator.InputingUnit), 
                    string.Format("±{0}", toleranceIndicator[1].ToString(string.Format("F{0}", taskIndicator.ResolutionBit))),
                    asFoundmaxIndicatorError[1], 
                    asLeftmaxIndicatorError[1] 
                });

            // Hysteresis row with a blank title; its tolerance comes from toleranceHysteresis,
            // which is set from the FS tolerance in LoadTask.
            dtIndicationError.Rows.Add(new object[] { 
                    "",
                    toleranceHysteresis.ToString(string.Format("F{0}", taskIndicator.ResolutionBit)),
                    asFoundmaxHysteresisError,
                    asLeftmaxHysteresisError 
                });

            workBook = ADOExcelCreater.DataTableToExcel(workBook, fileName, "AsReport", dtIndicationError);
            #endregion

            #region table data title
            DataTable dtDataTitle = new DataTable();

            // Column headers are copied from the as-found list when that phase exists, otherwise
            // from the as-left list. In both cases column 0 is skipped, so eight list columns give
            // COL1 to COL7. A Stoped task writes an empty DataTitle table.
            if (taskIndicator.Status == TaskDoingStatus.AsFound || taskIndicator.Status == TaskDoingStatus.AsFoundAsLeft)
            {

                // Count - 1 excludes the blank point-number column, and the header text is read
                // from index ii + 1.
                for (int ii = 0; ii < lstTaskDataAsFound.Columns.Count - 1; ii++)
                {
                    dtDataTitle.Columns.Add(string.Format("COL{0}", ii + 1), System.Type.GetType("System.String"));
                }
                object[] rowDataAsFound = new object[lstTaskDataAsFound.Columns.Count - 1];
                for (int ii = 0; ii < lstTaskDataAsFound.Columns.Count - 1; ii++)
                {
                    rowDataAsFound[ii] = lstTaskDataAsFound.Columns[ii + 1].Text;                    
                } 
                dtDataTitle.Rows.Add(rowDataAsFound);
            }
            else if (taskIndicator.Status == TaskDoingStatus.AsLeft)
            {
                for (int ii = 0; ii < lstTaskDataAsLeft.Columns.Count - 1; ii++)
                {
                    dtDataTitle.Columns.Add(string.Format("COL{0}", ii + 1), System.Type.GetType("System.String"));
                }
                object[] rowDataAsLeft = new object[lstTaskDataAsLeft.Columns.Count - 1];
                for (int ii = 0; ii < lstTaskDataAsLeft.Columns.Count - 1; ii++)
                {
                    rowDataAsLeft[ii] = lstTaskDataAsLeft.Columns[ii + 1].Text;
                }
                dtDataTitle.Rows.Add(rowDataAsLeft);
            }

            workBook = ADOExcelCreater.DataTableToExcel(workBook, fileName, "DataTitle", dtDataTitle);
            #endregion


            // The data sheets follow the same status split as LoadTask, so only the lists that
            // were filled are read back.
            if (taskIndicator.Status != TaskDoingStatus.Stoped)
            {
                switch (taskIndicator.Status)
                {
                    case TaskDoingStatus.AsFound:
                        //第三步，写入数据
                        workBook = TableDataAsFound(fileName, workBook);
                        break;
                    case TaskDoingStatus.AsLeft:
                        //第三步，写入数据
                        workBook = TableDataAsLeft(fileName, workBook);
                        break;
                    case TaskDoingStatus.AsFoundAsLeft:
                        //第三步，写入数据
                        workBook = TableDataAsFound(fileName, workBook);
                        workBook = TableDataAsLeft(fileName, workBook);
                        break;
                    default:
                        break;
                }
            }

            // Formulas in the template are recalculated after all the data is in, so any cells
            // that depend on the written sheets hold current values when saved.
            ADOExcelCreater.FormulaEvaluator(workBook);

            ADOExcelCreater.WriteToExcelOrPDF(workBook, fullFileName);

            // Opening the file with its associated program is best effort; any failure to launch
            // is ignored after the file has been written.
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
        /// Copies each as-found cycle group into its own DataTable and writes it to sheets
        /// "AsFoundData1", "AsFoundData2", ... It requires ShowAsFoundCalibrationData to have
        /// produced Cycles groups, each with CalibrationPointNum rows in point order.
        /// </summary>
        private NPOI.SS.UserModel.IWorkbook TableDataAsFound(string fileName, NPOI.SS.UserModel.IWorkbook workbook)
        {
            #region tableDataAsFound
            // One table for each cycle defined by the task, including cycles that show only
            // dashes.
            DataTable[] dtDataAsFound = new DataTable[taskIndicator.Cycles];

            for (int ii = 0; ii < dtDataAsFound.Length; ii++)
            {
                dtDataAsFound[ii] = new DataTable();
            }

            // Starts at 1 to skip the point-number column, so list column 1 becomes COL1. Each
            // table gets the same seven columns.
            for (int ii = 1; ii < lstTaskDataAsFound.Columns.Count; ii++)
            {
                for (int jj = 0; jj < dtDataAsFound.Length; jj++)
                {
                    dtDataAsFound[jj].Columns.Add(string.Format("COL{0}", ii), System.Type.GetType("System.String"));
                }
            }

            for (int ii = 0; ii < dtDataAsFound.Length; ii++)
            {
                for (int jj = 0; jj < taskIndicator.CalibrationPointNum; jj++)
                {
                    DataRow newRow = dtDataAsFound[ii].NewRow();
                    for (int kk = 1; kk < lstTaskDataAsFound.Columns.Count; kk++)
                    {
                        // The row is looked up by group key and position. Subitem kk goes to table
                        // column kk - 1, so the set point lands in COL1.
                        newRow[kk - 1] = lstTaskDataAsFound.Groups[string.Format("Cycle{0}", ii + 1)].Items[jj].SubItems[kk].Text;
                    }
                    dtDataAsFound[ii].Rows.Add(newRow);
                }
            }
            // Creates an .xls-format workbook if none was passed in; Export normally passes the
            // one it has already built.
            if (workbook == null)
            {
                workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            }

            for (int ii = 0; ii < dtDataAsFound.Length; ii++)
            {
                // For example, a task with 2 cycles gives sheets AsFoundData1 and AsFoundData2.
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, string.Format("AsFoundData{0}", ii + 1), dtDataAsFound[ii]);
            }
            #endregion

            return workbook;
        }

        /// <summary>
        /// The as-left counterpart of TableDataAsFound. It reads the "Cycle{n}" groups of the
        /// as-left list into sheets "AsLeftData1", "AsLeftData2", ... and has the same requirement:
        /// one group per cycle, each with CalibrationPointNum rows.
        /// </summary>
        private NPOI.SS.UserModel.IWorkbook TableDataAsLeft(string fileName, NPOI.SS.UserModel.IWorkbook workbook)
        {
            #region tableDataAsLeft
            DataTable[] dtDataAsLeft = new DataTable[taskIndicator.Cycles];

            for (int ii = 0; ii < dtDataAsLeft.Length; ii++)
            {
                dtDataAsLeft[ii] = new DataTable();
            }

            for (int ii = 1; ii < lstTaskDataAsLeft.Columns.Count; ii++)
            {
                for (int jj = 0; jj < dtDataAsLeft.Length; jj++)
                {
                    dtDataAsLeft[jj].Columns.Add(string.Format("COL{0}", ii), System.Type.GetType("System.String"));
                }
            }

            for (int ii = 0; ii < dtDataAsLeft.Length; ii++)
            {
                for (int jj = 0; jj < taskIndicator.CalibrationPointNum; jj++)
                {
                    DataRow newRow = dtDataAsLeft[ii].NewRow();
                    for (int kk = 1; kk < lstTaskDataAsLeft.Columns.Count; kk++)
                    {
                        // Same mapping as the as-found export: subitem kk of row jj in cycle ii +
                        // 1 goes to column kk - 1.
                        newRow[kk - 1] = lstTaskDataAsLeft.Groups[string.Format("Cycle{0}", ii + 1)].Items[jj].SubItems[kk].Text;
                    }
                    dtDataAsLeft[ii].Rows.Add(newRow);
                }
            }
            if (workbook == null)
            {
                workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            }

            for (int ii = 0; ii < dtDataAsLeft.Length; ii++)
            {
                workbook = ADOExcelCreater.DataTableToExcel(workbook, fileName, string.Format("AsLeftData{0}", ii + 1), dtDataAsLeft[ii]);
            }
            #endregion

            return workbook;
        }

        
        /// <summary>
        /// The date, environment, stroke mode and maximum-error labels are shared by both phases.
        /// This handler puts the cached values back on them, as-found for index 0 and as-left for
        /// index 1, without recomputing anything.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is taken to mean the original page order; the pages removed in LoadTask
            // are not considered here.
            if (tabControl1.SelectedIndex == 0)
            {
                this.lblCalDate.Text = calDateAsFound;
                this.lblTemperature.Text = temperatureAsFound;
                this.lblHumidity.Text = humidityAsFound;         
                this.lblStrokeMode.Text = strokeModeAsFound;
                this.lblMaxHysteresisError.Text = asFoundmaxHysteresisError;
                this.lblMaxIndicatorError_FS.Text = asFoundmaxIndicatorError[0];
                this.lblMaxIndicatorError_RD.Text = asFoundmaxIndicatorError[1];
            }
            if (tabControl1.SelectedIndex == 1)
            {
                this.lblCalDate.Text = calDateAsLeft;
                this.lblTemperature.Text = temperatureAsLeft;
                this.lblHumidity.Text = humidityAsLeft;            
                this.lblStrokeMode.Text = strokeModeAsLeft;
                this.lblMaxHysteresisError.Text = asLeftmaxHysteresisError;
                this.lblMaxIndicatorError_FS.Text = asLeftmaxIndicatorError[0];
                this.lblMaxIndicatorError_RD.Text = asLeftmaxIndicatorError[1];
            }
        }

        /// <summary>
        /// Set by LoadTask and read by Export and the table methods. Before any task is loaded it
        /// holds the type's default value.
        /// </summary>
        private Task2 taskIndicator = default(Task2);
        /// <summary>
        /// Largest tolerance per band: index 0 for the FS band and index 1 for the reading band. A
        /// slot whose band is absent keeps its previous value.
        /// </summary>
        private double[] toleranceIndicator = new double[2];
        
        /// <summary>
        /// The set-point value that splits the FS band from the reading band; it is recomputed on
        /// every LoadTask.
        /// </summary>
        private double fsPercentPointValue = 0;
        /// <summary>
        /// The hysteresis tolerance written to the AsReport sheet; it equals the magnitude of
        /// toleranceIndicator[0].
        /// </summary>
        private double toleranceHysteresis = 0;
        

        /// <summary>
        /// Per-phase copies of the shared label texts. They are filled by the Show methods and read
        /// by the tab handler and Export.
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
        /// Formatted maximum indication errors per phase: [0] for the FS band and [1] for the
        /// reading band. A slot stays null when its band does not exist.
        /// </summary>
        private string[] asFoundmaxIndicatorError = new string[2];
        private string[] asLeftmaxIndicatorError = new string[2];

        /// <summary>
        /// Formatted maximum hysteresis per phase. It stays empty when no down-stroke data was
        /// recorded.
        /// </summary>
        private string asFoundmaxHysteresisError = string.Empty;
        private string asLeftmaxHysteresisError = string.Empty;
    }
}
