/*
 * Turns one pressure-instrument calibration result into strings ready for export. The constructor
 * does all the work in one pass. For each repeat it converts the up and down readings into
 * comparable units through IODatasUnitTrans, which uses DatasXferFunTrans. It then fills per-point
 * error, hysteresis and theory strings and derives the maxima, the tapping difference, and, for
 * digital gauges, the error maxima split into two zones plus a hysteresis tolerance. Every
 * per-point array is flat, indexed by repeat times the calibration point count plus the point
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selbera.Comm.Devices.HPCTask;
using Selbera.Comm.Data.Common;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    public class DITaskExportParam
    {
        /// <summary>
        /// Source objects for the export. The constructor reads ProcessDatas[0] unconditionally, so
        /// the result must hold at least one process data entry.
        /// </summary>
        public DIInstrumentPressure TaskInstrument { get; private set; }
        public DITestResultInfo TaskResult { get; private set; }

        public string Stroke { get; private set; }
        /// <summary>
        /// Stays empty unless the first repeat is a tapping test; then it holds the largest
        /// tapped-versus-untapped output difference.
        /// </summary>
        public string Tappeds { get; private set; }
        /// <summary>
        /// Per-point theory strings are stored at index repeat * CalPoints.Length + point. An empty
        /// string marks a NaN value or a missing down stroke.
        /// </summary>
        public string[] InputUpTheory { get; private set; }
        public string[] InputDownTheory { get; private set; }
        public string[] OutputUpTheory { get; private set; }
        public string[] OutputDownTheory { get; private set; }
        public string[] Errors { get; private set; }
        /// <summary>
        /// MaxErrorRD is set only on the digital gauge path and stays null for other categories;
        /// MaxErrorFS is assigned for every category by the end of the constructor.
        /// </summary>
        public string MaxErrorFS { get; private set; }
        public string MaxErrorRD { get; private set; }
        public string[] Hysterisis { get; private set; }
        public string MaxHysterisis { get; private set; }
        public string InstrumentTypeName { get; private set; }
        public string Ranges { get; private set; }
        public string XferFunType { get; private set; }
        /// <summary>
        /// Set only for digital gauges, and formatted with plain ToString rather than the fixed
        /// decimal count used by the other values.
        /// </summary>
        public string TolerateHysteris { get; private set; }

        public DITaskExportParam(DIInstrumentPressure taskInstrument, DITestResultInfo taskResult)
        {
            TaskInstrument = taskInstrument;
            TaskResult = taskResult;

            // Round trip means the first repeat has non-null up and down input arrays of equal
            // length; a null or shorter down array counts as one-way.
            if (taskResult.ProcessDatas[0].InputUpDatas != null && taskResult.ProcessDatas[0].InputDownDatas != null && taskResult.ProcessDatas[0].InputDownDatas.Length == taskResult.ProcessDatas[0].InputUpDatas.Length)
            {
                Stroke = iResource.GetString("RoundTrip");
            }
            else
            {
                Stroke = iResource.GetString("OneWay");
            }

            Tappeds = string.Empty;
            // The type of the first repeat decides the tapping path, and every repeat is then cast
            // to the tapping type.
            if (taskResult.ProcessDatas[0] is DITappingTestProcessData)
            {

                DITappingTestProcessData[] TappingDatas = new DITappingTestProcessData[taskResult.ProcessDatas.Length];
                for (int i = 0; i < taskResult.ProcessDatas.Length; i++)
                {
                    TappingDatas[i] = taskResult.ProcessDatas[i] as DITappingTestProcessData;
                }
                List<float> differDatas = new List<float>();
                foreach (DITappingTestProcessData taskdata in TappingDatas)
                {
                    // Differences are walked over the not-tapped array lengths, so the tapped
                    // output arrays must be at least that long.
                    for (int i = 0; i < taskdata.OutputUpNotTappedDatas.Length; i++)
                    {
                        float differdata = taskdata.OutputUpDatas[i] - taskdata.OutputUpNotTappedDatas[i];
                        differDatas.Add(Math.Abs(differdata));
                    }
                    for (int i = 0; i < taskdata.OutputDownNotTappedDatas.Length; i++)
                    {
                        float differdata = taskdata.OutputDownDatas[i] - taskdata.OutputDownNotTappedDatas[i];
                        differDatas.Add(Math.Abs(differdata));
                    }
                }

                // Enumerable.Max throws on an empty sequence, so at least one not-tapped value
                // must exist across all repeats.
                float maxOutDiffer = differDatas.Max();
                // Uses the first repeat's output decimals; for example, OutputDecimals 3 gives the
                // format "f3", so 0.0124 becomes "0.012".
                Tappeds = maxOutDiffer.ToString("f" + taskResult.ProcessDatas[0].OutputDecimals.ToString());
            }
            switch (taskInstrument.Category)
            {
                // Gauge, digital gauge and I/P converter ranges show the output span, while
                // switch, transmitter and valve opening ranges show the input span, as "(LRV~URV)"
                // followed by the unit name.
                case InstrumentCategory.Gauge:
                    InstrumentTypeName = iResource.GetString("Gauges");
                    Ranges = "(" + taskInstrument.OutputInfo.LRV + "~" + taskInstrument.OutputInfo.URV + ")" + taskInstrument.OutputInfo.Unit.Name;
                    break;
                case InstrumentCategory.DigitalGauge:
                    InstrumentTypeName = iResource.GetString("DigitalGauges");
                    Ranges = "(" + taskInstrument.OutputInfo.LRV + "~" + taskInstrument.OutputInfo.URV + ")" + taskInstrument.OutputInfo.Unit.Name;
                    DIInstrumentPressureDigitialGauge Gauge = TaskInstrument as DIInstrumentPressureDigitialGauge;

                    Dictionary<float, float> errorFSList = new Dictionary<float, float>();
                    Dictionary<float, float> errorRDList = new Dictionary<float, float>();
                    // The zone boundary sits on the output span. For example, LRV 0, URV 10 and 20
                    // percent give 0.2 * 10 + 0 = 2.0.
                    float accuracyDividedValue = (Gauge.AccuracyDividedPercent / 100f) * (taskInstrument.OutputInfo.URV - taskInstrument.OutputInfo.LRV) + taskInstrument.OutputInfo.LRV;
                    // One slot per repeat and calibration point, filled with the signed error of
                    // each point.
                    float[] errorDatas = new float[taskResult.Repeats * taskResult.CalPoints.Length];
                    for (int i = 0; i < taskResult.Repeats; i++)
                    {
                        for (int j = 0; j < taskResult.ProcessDatas[i].InputUpDatas.Length; j++)
                        {
                            if (taskResult.ProcessDatas[i].InputDownDatas.Length != 0)
                            {
                                // With a down stroke, the signed error of larger magnitude between
                                // up and down is kept, and a tie goes to the down error because
                                // the test is strict. For example, up error -0.3 and down error
                                // 0.2 keep -0.3.
                                errorDatas[i * taskResult.ProcessDatas[i].InputUpDatas.Length + j] = Math.Abs(taskResult.ProcessDatas[i].OutputUpDatas[j] - taskResult.ProcessDatas[i].InputUpDatas[j]) > Math.Abs(taskResult.ProcessDatas[i].OutputDownDatas[j] - taskResult.ProcessDatas[i].InputDownDatas[j]) ? taskResult.ProcessDatas[i].OutputUpDatas[j] - taskResult.ProcessDatas[i].InputUpDatas[j] : taskResult.ProcessDatas[i].OutputDownDatas[j] - taskResult.ProcessDatas[i].InputDownDatas[j];
                            }
                            else
                            {
                                // Writes use the up array length as the row stride, while the
                                // reads below use CalPoints.Length; the two agree only when each
                                // repeat has one up reading per calibration point.
                                errorDatas[i * taskResult.ProcessDatas[i].InputUpDatas.Length + j] = taskResult.ProcessDatas[i].OutputUpDatas[j] - taskResult.ProcessDatas[i].InputUpDatas[j];
                            }
                        }
                    }
                    for (int i = 0; i < taskResult.Repeats; i++)
                    {
                        for (int j = 0; j < taskResult.ProcessDatas[i].InputUpDatas.Length; j++)
                        {
                            // Calibration points at or below the boundary go into the full-scale
                            // zone, and points above it go into the reading zone.
                            if (accuracyDividedValue >= taskResult.CalPoints[j])
                            {
                                // The key is the error magnitude and the value is the signed
                                // error. When two errors share a magnitude, only the first one
                                // seen is kept.
                                if (!errorFSList.Keys.Contains(Math.Abs(errorDatas[i * taskResult.CalPoints.Length + j])))
                                    errorFSList.Add(Math.Abs(errorDatas[i * taskResult.CalPoints.Length + j]), errorDatas[i * taskResult.CalPoints.Length + j]);
                            }
                            else
                            {
                                if (!errorRDList.Keys.Contains(Math.Abs(errorDatas[i * taskResult.CalPoints.Length + j])))
                                    errorRDList.Add(Math.Abs(errorDatas[i * taskResult.CalPoints.Length + j]), errorDatas[i * taskResult.CalPoints.Length + j]);
                            }
                        }
                    }
                    if (errorFSList.Count > 0)
                    {
                        // The largest key selects the signed error of greatest magnitude. For
                        // example, keys 0.3 and 0.2 return the stored -0.3.
                        float MaxErrorFSValue = errorFSList[errorFSList.Keys.Max()];
                        // For digital gauges, this value is kept as the full-scale zone maximum
                        // error.
                        MaxErrorFS = MaxErrorFSValue.ToString("f" + Math.Max(taskResult.ProcessDatas[0].InputDecimals, taskResult.ProcessDatas[0].OutputDecimals).ToString());
                    }

                    if (errorRDList.Count > 0)
                    {
                        float MaxErrorRDValue = errorRDList[errorRDList.Keys.Max()];
                        MaxErrorRD = MaxErrorRDValue.ToString("f" + Math.Max(taskResult.ProcessDatas[0].InputDecimals, taskResult.ProcessDatas[0].OutputDecimals).ToString());
                    }
                    break;
                case InstrumentCategory.PressureSwitch:
                    InstrumentTypeName = iResource.GetString("Switches");
                    Ranges = "(" + taskInstrument.InputInfo.LRV + "~" + taskInstrument.InputInfo.URV + ")" + taskInstrument.InputInfo.Unit.Name;
                    break;
                case InstrumentCategory.IPConverter:
                    InstrumentTypeName = iResource.GetString("IPConverters");
                    Ranges = "(" + taskInstrument.OutputInfo.LRV + "~" + taskInstrument.OutputInfo.URV + ")" + taskInstrument.OutputInfo.Unit.Name;
                    break;
                case InstrumentCategory.PressureTransmitter:
                    InstrumentTypeName = iResource.GetString("Transmitters");
                    Ranges = "(" + taskInstrument.InputInfo.LRV + "~" + taskInstrument.InputInfo.URV + ")" + taskInstrument.InputInfo.Unit.Name;
                    break;

                case InstrumentCategory.ValveOpening:
                    InstrumentTypeName = iResource.GetString("ValveOpeningMeter");
                    Ranges = "(" + taskInstrument.InputInfo.LRV + "~" + taskInstrument.InputInfo.URV + ")" + taskInstrument.InputInfo.Unit.Name;
                    break;
                default:
                    break;
            }
            // These six arrays share the flat layout and are filled in the loop below, one slot
            // per repeat and point.
            Errors = new string[taskResult.Repeats * taskResult.CalPoints.Length];
            Hysterisis = new string[taskResult.Repeats * taskResult.CalPoints.Length];
            InputUpTheory = new string[taskResult.Repeats * taskResult.CalPoints.Length];
            InputDownTheory = new string[taskResult.Repeats * taskResult.CalPoints.Length];
            OutputUpTheory = new string[taskResult.Repeats * taskResult.CalPoints.Length];
            OutputDownTheory = new string[taskResult.Repeats * taskResult.CalPoints.Length];
            // errorData maps error magnitude to signed error, first occurrence wins; hysterData
            // maps the flat point index to that point's hysteresis.
            Dictionary<double, double> errorData = new Dictionary<double, double>();
            Dictionary<int, double> hysterData = new Dictionary<int, double>();

            // Every value below is formatted with the larger of the input and output decimal
            // counts.
            int inputDecimals = Math.Max(taskResult.ProcessDatas[0].InputDecimals, taskResult.ProcessDatas[0].OutputDecimals);
            int outputDecimals = Math.Min(taskResult.ProcessDatas[0].InputDecimals, taskResult.ProcessDatas[0].OutputDecimals);

            for (int repeat = 0; repeat < taskResult.Repeats; repeat++)
            {
                double[] inputUpTrans;
                double[] outputUpTrans;
                // Converts both sides of the up stroke into the same units before any difference
                // is taken; the down stroke is converted the same way next.
                IODatasUnitTrans(taskResult.ProcessDatas[repeat].InputUpDatas, taskResult.ProcessDatas[repeat].OutputUpDatas, taskInstrument, out inputUpTrans, out outputUpTrans);

                double[] inputDownTrans;
                double[] outputDownTrans;
                IODatasUnitTrans(taskResult.ProcessDatas[repeat].InputDownDatas, taskResult.ProcessDatas[repeat].OutputDownDatas, taskInstrument, out inputDownTrans, out outputDownTrans);

                for (int i = 0; i < taskResult.ProcessDatas[repeat].InputUpDatas.Length; i++)
                {
                    string inputUpTrans_str = null;
                    string inputDownTrans_str = null;
                    string outputUpTrans_str = null;
                    string outputDownTrans_str = null;
                    string errorStr = null;
                    string hystStr = null;

                    string inputUpTheory_str;
                    string inputDownTheory_str;
                    string outputUpTheory_str;
                    string outputDownTheory_str;
                    bool mvError = false;

                    double inputUpTheory = inputUpTrans[i];
                    double outputUpTheory = outputUpTrans[i];

                    double inputDownTheory;
                    double outputDownTheory;

                    // A repeat with no converted down data is treated as one-way, and its down
                    // theory values are set to 0 only as placeholders.
                    bool isRoutTrip = true;
                    if (inputDownTrans.Length != 0)
                    {
                        inputDownTheory = inputDownTrans[i];
                        outputDownTheory = outputDownTrans[i];
                    }
                    else
                    {
                        inputDownTheory = 0;
                        outputDownTheory = 0;
                        isRoutTrip = false;
                    }
                    double error;
                    if (taskInstrument.Category != InstrumentCategory.ValveOpening)
                    {
                        if (isRoutTrip)
                        {
                            // Any comparison with NaN is false. So when the up values contain NaN
                            // the down branch runs: if the down values are finite their error is
                            // used, and only a NaN there sets mvError.
                            if (Math.Abs(outputUpTheory - inputUpTheory) >= Math.Abs(outputDownTheory - inputDownTheory))
                            {
                                if (Double.IsNaN(outputUpTheory) || Double.IsNaN(inputUpTheory))
                                {
                                    mvError = true;
                                    // mvError means the chosen stroke had a NaN value. The point
                                    // then gets an empty error string and is left out of the
                                    // maximum.
                                    error = 0;
                                }
                                else error = outputUpTheory - inputUpTheory;
                            }
                            else
                            {
                                if (Double.IsNaN(outputDownTheory) || Double.IsNaN(inputDownTheory))
                                {
                                    mvError = true;
                                    error = 0;
                                }
                                else error = outputDownTheory - inputDownTheory;
                            }
                        }
                        else
                        {
                            if (Double.IsNaN(outputUpTheory) || Double.IsNaN(inputUpTheory))
                            {
                                mvError = true;
                                error = 0;
                            }
                            else error = outputUpTheory - inputUpTheory;
                        }
                    }
                    else
                    {
                        if (isRoutTrip)
                        {
                            // Valve opening compares the converted output with the raw,
                            // unconverted input reading, because IODatasUnitTrans maps the valve
                            // output into input units.
                            if (Math.Abs(outputUpTheory - inputUpTheory) >= Math.Abs(outputDownTheory - taskResult.ProcessDatas[repeat].InputDownDatas[i]))
                            {
                                if (Double.IsNaN(outputUpTheory) || Single.IsNaN(taskResult.ProcessDatas[repeat].InputUpDatas[i]))
                                {
                                    mvError = true;
                                    error = 0;
                                }
                                else error = outputUpTheory - taskResult.ProcessDatas[repeat].InputUpDatas[i];
                            }
                            else
                            {
                                if (Double.IsNaN(outputDownTheory) || Single.IsNaN(taskResult.ProcessDatas[repeat].InputDownDatas[i]))
                                {
                                    mvError = true;
                                    error = 0;
                                }
                                else error = outputDownTheory - taskResult.ProcessDatas[repeat].InputDownDatas[i];
                            }
                        }
                        else
                        {
                            if (Double.IsNaN(outputUpTheory) || Single.IsNaN(taskResult.ProcessDatas[repeat].InputUpDatas[i]))
                            {
                                mvError = true;
                                error = 0;
                            }
                            else error = outputUpTheory - taskResult.ProcessDatas[repeat].InputUpDatas[i];
                        }
                    }

                    inputUpTrans_str = Single.IsNaN(taskResult.ProcessDatas[repeat].InputUpDatas[i]) ? string.Empty : taskResult.ProcessDatas[repeat].InputUpDatas[i].ToString();
                    inputDownTrans_str = taskResult.ProcessDatas[repeat].InputDownDatas.Length != 0 ? (Single.IsNaN(taskResult.ProcessDatas[repeat].InputDownDatas[i]) ? string.Empty : taskResult.ProcessDatas[repeat].InputDownDatas[i].ToString()) : string.Empty;


                    // Theory strings come from the converted values, while any down string stays
                    // empty when that repeat has no down data.
                    inputUpTheory_str = Double.IsNaN(inputUpTheory) ? string.Empty : inputUpTheory.ToString("f" + inputDecimals.ToString());
                    inputDownTheory_str = taskResult.ProcessDatas[repeat].InputDownDatas.Length != 0 ? (Double.IsNaN(inputDownTheory) ? string.Empty : inputDownTheory.ToString("f" + inputDecimals.ToString())) : string.Empty;
                    outputUpTheory_str = Double.IsNaN(outputUpTheory) ? string.Empty : outputUpTheory.ToString("f" + inputDecimals.ToString());
                    outputDownTheory_str = taskResult.ProcessDatas[repeat].OutputDownDatas.Length != 0 ? (Double.IsNaN(outputDownTheory) ? string.Empty : outputDownTheory.ToString("f" + inputDecimals.ToString())) : string.Empty;

                    outputUpTrans_str = Single.IsNaN(taskResult.ProcessDatas[repeat].OutputUpDatas[i]) ? string.Empty : taskResult.ProcessDatas[repeat].OutputUpDatas[i].ToString();
                    outputDownTrans_str = taskResult.ProcessDatas[repeat].OutputDownDatas.Length != 0 ? (Single.IsNaN(taskResult.ProcessDatas[repeat].OutputDownDatas[i]) ? string.Empty : taskResult.ProcessDatas[repeat].OutputDownDatas[i].ToString()) : string.Empty;
                    if (!mvError)
                    {
                        // Only the first signed error for each magnitude is recorded, so duplicate
                        // magnitudes do not throw.
                        if (!errorData.Keys.Contains(Math.Abs(error)))
                            errorData.Add(Math.Abs(error), error);

                        errorStr = Double.IsNaN(error) ? string.Empty : error.ToString("f" + inputDecimals.ToString());
                    }
                    else
                    {
                        errorStr = string.Empty;
                    }
                    if (taskInstrument.Category != InstrumentCategory.ValveOpening)
                    {
                        if (taskResult.ProcessDatas[repeat].InputDownDatas.Length != 0)
                        {
                            // Hysteresis is |(outUp - outDown) - (inUp - inDown)|. For example,
                            // outputs 5.02 and 4.98 with both inputs 5.00 give 0.04. A NaN result
                            // gives an empty string and is not recorded.
                            hystStr = Double.IsNaN(Math.Abs(outputUpTheory - outputDownTheory - (inputUpTheory - inputDownTheory))) ? string.Empty : Math.Abs(outputUpTheory - outputDownTheory - (inputUpTheory - inputDownTheory)).ToString("f" + inputDecimals.ToString());
                            if (!double.IsNaN(Math.Abs(outputUpTheory - outputDownTheory - (inputUpTheory - inputDownTheory))))
                            {
                                // The flat index is unique per repeat and point, so this Add never
                                // meets an existing key.
                                hysterData.Add(repeat * taskResult.CalPoints.Length + i, Math.Abs(outputUpTheory - outputDownTheory - (inputUpTheory - inputDownTheory)));
                            }
                        }
                        else
                        {
                            hystStr = string.Empty;
                        }
                    }
                    else
                    {
                        if (taskResult.ProcessDatas[repeat].InputDownDatas.Length != 0)
                        {
                            // For valve opening, the input side of the hysteresis uses the raw
                            // readings, matching the error path above.
                            hystStr = Double.IsNaN(Math.Abs(outputUpTheory - outputDownTheory - (TaskResult.ProcessDatas[repeat].InputUpDatas[i] - TaskResult.ProcessDatas[repeat].InputDownDatas[i])))
                                ? string.Empty
                                : Math.Abs(outputUpTheory - outputDownTheory - (TaskResult.ProcessDatas[repeat].InputUpDatas[i] - TaskResult.ProcessDatas[repeat].InputDownDatas[i])).ToString("f" + inputDecimals.ToString());

                            if (!double.IsNaN(Math.Abs(outputUpTheory - outputDownTheory - (TaskResult.ProcessDatas[repeat].InputUpDatas[i] - TaskResult.ProcessDatas[repeat].InputDownDatas[i]))))
                            {
                                hysterData.Add(repeat * taskResult.CalPoints.Length + i, Math.Abs(outputUpTheory - outputDownTheory - (TaskResult.ProcessDatas[repeat].InputUpDatas[i] - TaskResult.ProcessDatas[repeat].InputDownDatas[i])));
                            }
                        }
                        else
                        {
                            hystStr = string.Empty;
                        }
                    }
                    Errors[repeat * taskResult.CalPoints.Length + i] = errorStr;
                    Hysterisis[repeat * taskResult.CalPoints.Length + i] = hystStr;
                    InputUpTheory[repeat * taskResult.CalPoints.Length + i] = inputUpTheory_str;
                    InputDownTheory[repeat * taskResult.CalPoints.Length + i] = inputDownTheory_str;
                    OutputUpTheory[repeat * taskResult.CalPoints.Length + i] = outputUpTheory_str;
                    OutputDownTheory[repeat * taskResult.CalPoints.Length + i] = outputDownTheory_str;
                }
            }
            // For categories other than digital gauges, MaxErrorFS holds the signed error of
            // greatest magnitude across all points.
            MaxErrorFS = taskInstrument.Category == InstrumentCategory.DigitalGauge ? (MaxErrorFS ?? string.Empty) : (errorData.Count > 0 ? errorData[errorData.Keys.Max()].ToString("f" + inputDecimals.ToString()) : string.Empty);
            // MaxHysterisis is the largest recorded hysteresis value, or empty when no point had a
            // down stroke or every value was NaN.
            MaxHysterisis = hysterData.Count > 0 ? hysterData.Values.Max().ToString("f" + inputDecimals.ToString()) : string.Empty;

            if (taskInstrument.Category == InstrumentCategory.DigitalGauge)
            {
                DIInstrumentPressureDigitialGauge digigauge = taskInstrument as DIInstrumentPressureDigitialGauge;
                // Both tolerances scale the output span. For example, span 10 with AccuracyFS 0.5
                // gives 0.05.
                float TolerateHysteris1 = (digigauge.OutputInfo.URV - digigauge.OutputInfo.LRV) * digigauge.AccuracyFS / 100f;
                float TolerateHysteris2 = (digigauge.OutputInfo.URV - digigauge.OutputInfo.LRV) * digigauge.AccuracyRD / 100f;
                if (hysterData.Count > 0)
                {
                    double maxHystData = hysterData.Values.Max();
                    int maxHysterDataKey = 0;
                    // Takes the first key whose value equals the maximum in the dictionary's
                    // enumeration order; that identifies the point where the largest hysteresis
                    // occurred.
                    foreach (var item in hysterData.Keys)
                    {
                        if (hysterData[item] == maxHystData)
                        {
                            maxHysterDataKey = item;
                            break;
                        }
                    }
                    int removeData;
                    // The remainder recovers the point index within a repeat. For example, key 7
                    // with 5 calibration points gives point 2, so CalPoints[2] is used.
                    Math.DivRem(maxHysterDataKey, taskResult.CalPoints.Length, out removeData);
                    float maxHysterInputValue = taskResult.CalPoints[removeData];
                    if (digigauge.AccuracyDividedPercent > 0 && digigauge.AccuracyDividedPercent < 100)
                    {
                        // Here the boundary is computed on the input span. A point above it takes
                        // the reading tolerance; a point at or below it takes the full-scale
                        // tolerance.
                        if (maxHysterInputValue > (digigauge.AccuracyDividedPercent * (digigauge.InputInfo.URV - digigauge.InputInfo.LRV) / 100f + digigauge.InputInfo.LRV))
                        {
                            TolerateHysteris = TolerateHysteris2.ToString();
                        }
                        else
                        {
                            TolerateHysteris = TolerateHysteris1.ToString();
                        }
                    }
                    else if (digigauge.AccuracyDividedPercent == 0)
                    {
                        // A percent of 0 puts every point in the reading zone, and a percent of
                        // 100 or more falls to the full-scale tolerance.
                        TolerateHysteris = TolerateHysteris2.ToString();
                    }
                    else
                    {
                        TolerateHysteris = TolerateHysteris1.ToString();
                    }
                }
                else
                {
                    // With no recorded hysteresis, the smaller of the two tolerances is reported.
                    float minTolerateHsit = Math.Min(TolerateHysteris1, TolerateHysteris2);
                    TolerateHysteris = minTolerateHsit.ToString();
                }
            }

            // An unlisted transfer function type leaves XferFunType null.
            switch (TaskInstrument.XferFunType)
            {
                case XferFunTypes.Linear:
                    XferFunType = iResource.GetString("TransferFunction_Linear");
                    break;
                case XferFunTypes.Square:
                    XferFunType = iResource.GetString("TransferFunction_Square");
                    break;
                case XferFunTypes.SqRoot:
                    XferFunType = iResource.GetString("TransferFunction_SqRoot");
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Produces double arrays in matching units for the error and hysteresis math. Transmitters
        /// and I/P converters keep the output and map the input onto the output range. Valve
        /// opening maps each side onto the other's range. Every other category copies both sides
        /// unchanged.
        /// </summary>
        public static void IODatasUnitTrans(float[] inputDatas, float[] outputDatas, DIInstrumentPressure taskInstrument, out double[] inputDatasTrans, out double[] outputDatasTrans)
        {
            inputDatasTrans = new double[inputDatas.Length];
            outputDatasTrans = new double[outputDatas.Length];
            switch (taskInstrument.Category)
            {
                case InstrumentCategory.PressureTransmitter:
                    for (int i = 0; i < outputDatas.Length; i++)
                    {
                        outputDatasTrans[i] = outputDatas[i];
                    }
                    // The freshly allocated input array is replaced by the converted one, which is
                    // sized from the input data.
                    inputDatasTrans = DatasXferFunTrans(inputDatas, taskInstrument.XferFunType, taskInstrument.InputInfo.LRV, taskInstrument.InputInfo.URV, taskInstrument.OutputInfo.LRV, taskInstrument.OutputInfo.URV);
                    break;
                case InstrumentCategory.IPConverter:
                    for (int i = 0; i < outputDatas.Length; i++)
                    {
                        outputDatasTrans[i] = outputDatas[i];
                    }
                    inputDatasTrans = DatasXferFunTrans(inputDatas, taskInstrument.XferFunType, taskInstrument.InputInfo.LRV, taskInstrument.InputInfo.URV, taskInstrument.OutputInfo.LRV, taskInstrument.OutputInfo.URV);
                    break;
                case InstrumentCategory.ValveOpening:
                    // The valve output is mapped from the output range onto the input range, so
                    // the constructor can compare it with raw input readings.
                    outputDatasTrans = DatasXferFunTrans(outputDatas, taskInstrument.XferFunType, taskInstrument.OutputInfo.LRV, taskInstrument.OutputInfo.URV, taskInstrument.InputInfo.LRV, taskInstrument.InputInfo.URV);
                    inputDatasTrans = DatasXferFunTrans(inputDatas, taskInstrument.XferFunType, taskInstrument.InputInfo.LRV, taskInstrument.InputInfo.URV, taskInstrument.OutputInfo.LRV, taskInstrument.OutputInfo.URV);
                    break;
                default:
                    // The copy loop is bounded by the output length, so the input array must be at
                    // least as long; any extra input slots stay 0.
                    for (int i = 0; i < outputDatas.Length; i++)
                    {
                        inputDatasTrans[i] = inputDatas[i];
                        outputDatasTrans[i] = outputDatas[i];
                    }
                    break;
            }
        }


        /// <summary>
        /// Maps source values from the range x1..x2 onto y1..y2 using the chosen curve, so x1 maps
        /// to y1 and x2 to y2. An unlisted curve type returns an array of zeros.
        /// </summary>
        private static double[] DatasXferFunTrans(float[] source, XferFunTypes xferFun, float x1, float x2, float y1, float y2)
        {
            double[] output = new double[source.Length];
            switch (xferFun)
            {
                case XferFunTypes.Linear:
                    // The slope is computed in float and then widened to double. For example,
                    // 0..100 onto 4..20 gives 0.16, so 50 maps to 0.16 * (50 - 100) + 20 = 12.
                    double K = (y2 - y1) / (x2 - x1);
                    for (int i = 0; i < source.Length; i++)
                    {
                        output[i] = K * (source[i] - x2) + y2;
                    }
                    break;
                case XferFunTypes.Square:
                    // Parabola anchored at (x1, y1). For the same ranges, K2 is 16 / 10000 =
                    // 0.0016, so 50 maps to 0.0016 * 2500 + 4 = 8.
                    float K2 = (y2 - y1) / ((x2 - x1) * (x2 - x1));
                    for (int i = 0; i < source.Length; i++)
                    {
                        output[i] = K2 * (source[i] - x1) * (source[i] - x1) + y1;
                    }
                    break;
                case XferFunTypes.SqRoot:
                    // K4 makes x2 land on y2, since sqrt((y2 - y1)^2) + y1 = y2. For the same
                    // ranges, K4 is 2.56, so 25 maps to sqrt(64) + 4 = 12.
                    float K4 = (y2 - y1) * (y2 - y1) / (x2 - x1);
                    for (int i = 0; i < source.Length; i++)
                    {
                        if (source[i] < x1)
                        {
                            // Below x1 the curve is mirrored downward, which keeps the square root
                            // argument non-negative.
                            output[i] = -1 * Math.Sqrt(K4 * (x1 - source[i])) + y1;
                        }
                        else
                        {
                            output[i] = Math.Sqrt(K4 * (source[i] - x1)) + y1;
                        }
                    }
                    break;
            }
            return output;
        }
    }
}
