/*
 * Computes calibration errors for process instruments and switches from measured test points. A
 * transfer function (linear, square, square root or a fractional power) maps between the input and
 * output ranges to give the nominal value that a reading is compared with. The error is then
 * placed in a tolerance segment, turned into a symmetric absolute band and scored as a deviation
 * ratio; for a band around zero, 1 means the error sits on the band edge. The single-point
 * CalculateError feeds the list-level routines for maximum error, hysteresis and zero/span errors,
 * which pick the worst point by deviation or by magnitude. Parallel tapped variants read the
 * second output value, and the switch routines score set-point, gap and repeatability values
 * against the input range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Serialization.Report;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Task.Serialization.Standard;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;

namespace Selbera.Comm.Devices.APC2.Data.ApplicationData
{
    /// <summary>
    /// Every member is static and works only on its arguments, with no shared state, so the methods
    /// can be called in any order.
    /// </summary>
    public class TErrorCalculation
    {
        # region 基本函数
        /// <summary>
        /// Scores an error against a tolerance band as a ratio. If both bounds are zero the result
        /// is positive infinity, and reversed bounds are swapped first. NaN bounds fail every
        /// branch test and yield NaN.
        /// </summary>
        public static double GetErrorDeviation(double toleranceLower, double toleranceUpper, double errValue)
        {
            if (toleranceLower == 0 && toleranceUpper == 0) return double.PositiveInfinity;
            if (toleranceLower > toleranceUpper)
            {
                double temp = toleranceLower;
                toleranceLower = toleranceUpper;
                toleranceUpper = temp;
            }
            // A band that straddles zero divides the error by the bound on its own side, so the
            // score stays non-negative: with [-0.5, 0.5], an error of 0.25 gives 0.5 and an error
            // of -0.5 gives 1.
            if (toleranceLower < 0 && toleranceUpper > 0)
            {
                return errValue>0?(errValue / toleranceUpper):(errValue / toleranceLower);
            }
            else
            {
                // A band lying wholly on one side of zero, or touching it, is shifted by
                // deltaTolerange before dividing. Trace: [1, 3] gives deltaTolerange 2, and an
                // error of 4 gives (4 - 2) / (3 - 2) = 2. [0, 2] takes the else branch because
                // lower is not above zero, so deltaTolerange is -2, and an error of 1 gives (1 +
                // 2) / (2 + 2) = 0.75.
                double deltaTolerange = 0;
                if (toleranceLower > 0)
                {
                    deltaTolerange = toleranceUpper - toleranceLower;
                }
                else
                {
                    deltaTolerange = toleranceLower - toleranceUpper;
                }
                return errValue>deltaTolerange?((errValue - deltaTolerange) / (toleranceUpper - deltaTolerange)):((errValue - deltaTolerange) / (toleranceLower - deltaTolerange));
            }
        }

        #region 根据校准函数计算理论输入输出值
        /// <summary>
        /// Applies the transfer curve to a fraction of span: 0.25 under SquareRoot gives 0.5, and
        /// 0.5 under Square gives 0.25. SquareRoot takes the absolute value first, so its result is
        /// never negative and callers restore the sign. The 1.5 and 2.5 powers use Math.Pow
        /// directly, which returns NaN for a negative x. Unknown types fall back to linear.
        /// </summary>
        public static double PowerN(double x, XferFunType funcType)
        {
            switch (funcType)
            {
                case XferFunType.Linear:
                    return x;
                case XferFunType.Square:
                    return (x * x);
                case XferFunType.SquareRoot:
                    return Math.Sqrt(Math.Abs(x));
                case XferFunType.Pow3SquareRoot:
                    return Math.Pow(x, 1.5);
                case XferFunType.Pow5SquareRoot:
                    return Math.Pow(x, 2.5);
                default:
                    return x;
            }
        }

        /// <summary>
        /// Inverse of PowerN for each curve, so AntiPowerN(PowerN(x, t), t) returns x for a
        /// non-negative fraction. Square and SquareRoot swap roles, and the 1.5 and 2.5 powers are
        /// undone with exponents 2/3 and 0.4. Here only the Square case takes the absolute value,
        /// and the fractional powers give NaN for a negative x.
        /// </summary>
        public static double AntiPowerN(double x, XferFunType funcType)
        {
            switch (funcType)
            {
                case XferFunType.Linear:
                    return x;
                case XferFunType.Square:
                    return Math.Sqrt(Math.Abs(x));
                case XferFunType.SquareRoot:
                    return (x * x);
                case XferFunType.Pow3SquareRoot:
                    return Math.Pow(x,2.0/3);
                case XferFunType.Pow5SquareRoot:
                    return Math.Pow(x,0.4);
                default:
                    return x;
            }
        }
        #endregion

        /// <summary>
        /// Works an output reading back to the input that would ideally produce it, using the
        /// standard transfer function's input and output ranges. A formula transfer function, a
        /// null transfer function or any other type gives NaN. A switch function passes the value
        /// straight through.
        /// </summary>
        public static double GetNominalInput(DIInstrument device, TValue output,bool isTask)
        {
            if (device.XferFunction != null)
            {
                if (device.XferFunction is DIFormulaXferFunction)
                {
                    return Double.NaN;
                }
                else if (device.XferFunction is DIStandardXferFunction)
                {
                    DIStandardXferFunction funcDevice = device.XferFunction as DIStandardXferFunction;
                    XferFunType funcType = funcDevice.FunType;
                    double pointURV = funcDevice.InputInfo.URV;
                    double pointLRV = funcDevice.InputInfo.LRV;
                    double currentURV = funcDevice.OutputInfo.URV;
                    double currentLRV = funcDevice.OutputInfo.LRV;
                    double spanChange = pointURV - pointLRV;
                    double spanCurrent = currentURV - currentLRV;
                    double nominalInput = 0;
                    if (funcType == XferFunType.Linear)
                    {
                        // Linear trace: with input 0 to 100 and output 4 to 20, an output of 12
                        // gives 0 + (12 - 4) * 100 / 16 = 50. A zero output span returns 0 instead
                        // of dividing.
                        return (spanCurrent == 0 ? 0 : (pointLRV + (output - currentLRV) * spanChange / spanCurrent));
                    }
                    else if(isTask && funcType == XferFunType.SquareRoot && (output<currentLRV||output>currentURV))
                    {
                        // In task mode, a square-root device read outside its output range is
                        // mapped linearly instead of through the curve. CalculateError passes
                        // false, so it never takes this branch.
                        return (spanCurrent == 0 ? 0 : (pointLRV + (output - currentLRV) * spanChange / spanCurrent));
                    }
                    else
                    {
                        // The output becomes a fraction of the output span and runs through the
                        // inverse curve. Trace with SquareRoot over the same ranges: an output of
                        // 12 gives fraction 0.5, squared to 0.25, times span 100 gives 25. When
                        // the input span is zero the fraction stays 0 and the result is pointLRV.
                        if (spanChange != 0) nominalInput = AntiPowerN((output - currentLRV) / spanCurrent, funcType);
                        double deltaValue = nominalInput * spanChange;
                        // Below the output LRV the sign is applied to deltaValue here. For Square
                        // and SquareRoot, whose inverses lose the sign of the fraction, this still
                        // puts a reading under LRV below pointLRV.
                        return pointLRV + ((output) < currentLRV ? -deltaValue : deltaValue);
                    }
                }
                else if (device.XferFunction is DISwitchXferFunction)
                {
                    return output.Value;
                }
            }
            return Double.NaN;
        }
        /// <summary>
        /// Forward counterpart of GetNominalInput: maps an input value through the standard
        /// transfer function to the output it should produce. It has the same NaN and pass-through
        /// cases for formula, null and switch transfer functions.
        /// </summary>
        public static double GetNominalOutput(DIInstrument device, TValue input,bool isTask)
        {
            if (device.XferFunction != null)
            {
                if (device.XferFunction is DIFormulaXferFunction)
                {
                    return Double.NaN;
                }
                else if (device.XferFunction is DIStandardXferFunction)
                {
                    DIStandardXferFunction funcDevice = device.XferFunction as DIStandardXferFunction;
                    XferFunType funcType = funcDevice.FunType;
                    double pointURV = funcDevice.InputInfo.URV;
                    double pointLRV = funcDevice.InputInfo.LRV;
                    double currentURV = funcDevice.OutputInfo.URV;
                    double currentLRV = funcDevice.OutputInfo.LRV;
                    double spanChange = pointURV - pointLRV;
                    double spanCurrent = currentURV - currentLRV;
                    double nominalOutput = 0;
                    if (funcType == XferFunType.Linear)
                    {
                        // Linear trace: an input of 50 over 0 to 100, mapped into 4 to 20, gives 4
                        // + 50 * 16 / 100 = 12. A zero input span returns 0.
                        return (spanChange == 0 ? 0 : (currentLRV + (input - pointLRV) * spanCurrent / spanChange));
                    }
                    else if (isTask && funcType == XferFunType.SquareRoot && (input < pointLRV || input > pointURV))
                    {
                        // CalculateError and CalcMaxHysteresis both pass true here. For a
                        // square-root device, an input outside the input range is therefore
                        // extrapolated linearly rather than through the root.
                        return (spanChange == 0 ? 0 : (currentLRV + (input - pointLRV) * spanCurrent / spanChange));
                    }
                    else
                    {
                        // Trace with SquareRoot: an input of 25 gives fraction 0.25, root 0.5,
                        // times output span 16 gives 8, so the result is 12. A zero output span
                        // leaves the fraction at 0 and returns currentLRV. The sign for inputs
                        // under pointLRV is restored two lines down.
                        if (spanCurrent != 0) nominalOutput = PowerN((input - pointLRV) / spanChange, funcType);
                        double deltaValue = nominalOutput * spanCurrent;
                        return currentLRV + ((input) < pointLRV ? -deltaValue : deltaValue);
                    }
                }
                else if (device.XferFunction is DISwitchXferFunction)
                {
                    return input.Value;
                }
            }
            return Double.NaN;
        }
        #endregion

        #region 计算当前误差
        /// <summary>
        /// Finds the segment whose [Lower, Upper) holds the value. A value below the first segment
        /// maps to the first, and one at or above the last's upper bound maps to the last. A value
        /// in a gap between segments also falls back to index 0.
        /// </summary>
        public static DISegmentError GetSegmentError(DITError errorInfo, double inputValue)
        {
            // A null or empty segment list returns null.
            if (errorInfo.Errors == null || errorInfo.Errors.Length == 0) return null;
            int needIndex = 0;
            for (int i = 0; i < errorInfo.Errors.Length; i++)
            {
                // Segments are tested in array order and the first match wins, so overlapping
                // segments resolve to the earlier one.
                if (inputValue >= errorInfo.Errors[i].SegmentInfo.Lower && inputValue < errorInfo.Errors[i].SegmentInfo.Upper)
                {
                    needIndex = i; break;
                }
            }
            if (inputValue < errorInfo.Errors[0].SegmentInfo.Lower) needIndex = 0;
            if (inputValue >= errorInfo.Errors[errorInfo.Errors.Length - 1].SegmentInfo.Upper) needIndex = errorInfo.Errors.Length - 1;
            return errorInfo.Errors[needIndex];
        }

        /// <summary>
        /// Turns the segment's tolerance into a symmetric band [-t, t] in the units of the value.
        /// Absolute uses the value as is. Fixed-plus-reading gives ParamValue * |ideal| +
        /// FixedValue, e.g. 0.001 * 50 + 0.01 = 0.06. Reading multiplies Accuracy by |ideal|
        /// without dividing by 100, while span divides Accuracy by 100, so 0.25 on span 16 gives
        /// 0.04. A null tolerance or an unlisted subtype gives NaN for both bounds.
        /// </summary>
        public static void GetAbsoluteTolerance(DITolerance tolerace, double span, double idealValue, out double toleranceLower, out double toleranceUpper)
        {
            if (tolerace == null)
            {
                toleranceLower = Double.NaN; toleranceUpper = Double.NaN;
                return;
            }
            double tempTolerance = double.NaN;
            if (tolerace is DIAbsoluteErrorTolerance)
            {
                DIAbsoluteErrorTolerance item = tolerace as DIAbsoluteErrorTolerance;
                tempTolerance = item.AbsoluteValue;
            }
            else if (tolerace is DIFixReadingErrorTolerance)
            {
                DIFixReadingErrorTolerance item = tolerace as DIFixReadingErrorTolerance;
                tempTolerance = item.ParamValue * Math.Abs(idealValue) + item.FixedValue;
            }
            else if (tolerace is DIReadingErrorTolerance)
            {
                DIReadingErrorTolerance item = tolerace as DIReadingErrorTolerance;
                tempTolerance = item.Accuracy * Math.Abs(idealValue);
            }
            else if (tolerace is DISpanErrorTolerance)
            {
                DISpanErrorTolerance item = tolerace as DISpanErrorTolerance;
                tempTolerance = item.Accuracy * span / 100;
            }
            toleranceLower = -tempTolerance;
            toleranceUpper = tempTolerance;
        }

        /// <summary>
        /// Scores one point in four steps: pick the segment from the input (as a percent of the
        /// input range when the table is split by percent), find the nominal counterpart through
        /// the transfer function, build the tolerance band around the reference value, then score
        /// the error against it. The segment is looked up by input even when the error is taken on
        /// the output side.
        /// </summary>
        public static ErrorResult CalculateError(DIInstrument device, TValue input, TValue output)
        {
            ErrorResult tempResult;
            DITError errors = device.TError;
            DISegmentError segError = GetSegmentError(errors, (errors.DivideType == ErrorDivideType.Percent) ? GetInputValuePercent(device.InputRange, input) : input.ToDouble());
            //当前误差
            TValue idealValue;
            TValue realValue;
            DITRange deviceRange;
            if (errors.CalType == ErrorCalType.Input)
            {
                // Input-side mode: the output is mapped back to the input it implies. idealValue
                // holds that nominal input minus the applied input, realValue holds the applied
                // input, and the band uses the input range.
                TValue theoryInput = new TValue(GetNominalInput(device, output, false), input.Decimals);
                realValue = input;
                idealValue = new TValue(theoryInput - input, input.Decimals);
                deviceRange = device.InputRange;
            }
            else
            {
                // Output-side mode: realValue is the nominal output for the applied input, and
                // idealValue is the measured output minus it. Task mode is used, so square-root
                // inputs out of range are treated linearly. Trace: 0 to 100 into 4 to 20 linear,
                // with input 50 and output 12.02, gives realValue 12 and idealValue 0.02.
                realValue = new TValue(GetNominalOutput(device, input, true), output.Decimals);
                idealValue = new TValue(output - realValue, output.Decimals);
                deviceRange = device.OutputRange;
            }
            double toleranceLower, toleranceUpper;
            // The band uses the range span for span tolerances and realValue for reading
            // tolerances. With a 0.25 span tolerance on span 16 the band is ±0.04, so the 0.02
            // error above scores 0.5.
            GetAbsoluteTolerance(segError.Tolerace, deviceRange.Span, realValue, out toleranceLower, out toleranceUpper);
            double deviation = GetErrorDeviation(toleranceLower, toleranceUpper, idealValue);
            TValue realError = null;
            // realError restates the error in the segment's own form. That is percent of span
            // (0.02 / 16 * 100 = 0.125, held at 2 decimals), percent of the reference value's
            // magnitude, or the absolute error itself. Any other ErrorType leaves it null.
            switch (segError.ErrorType)
            {
                case ErrorType.RELATIVETOSPAN:
                    realError = new TValue(idealValue / deviceRange.Span * 100, 2);
                    break;
                case ErrorType.RELATIVETOREADING:
                    realError = new TValue(idealValue / Math.Abs(realValue) * 100, 2);
                    break;
                case ErrorType.ABSOLUTE:
                    realError = idealValue;
                    break;
            }
            tempResult = new ErrorResult(segError, toleranceLower, toleranceUpper, realValue, idealValue, deviceRange.Unit, realError, segError.Tolerace.ToleranceUnit, deviation);
            return tempResult;
        }
        #endregion
        /// <summary>
        /// Flags NaN and either infinity. GetErrorResult uses it to ignore a second output reading
        /// that is not a usable number.
        /// </summary>
        public static bool IsIllegalValue(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) return true;
            return false;
        }
        #region 误差计算 误差包括：迟滞误差，零漂误差，量程漂移误差
        /// <summary>
        /// Scores a process point, returning null for a null argument or a point of any other kind.
        /// When the device has digital-barometer process settings and a usable second output value,
        /// the two output values are summed and scored as one output. Otherwise only the first
        /// output value is used.
        /// </summary>
        public static ErrorResult GetErrorResult(DITResultPoint point, DIInstrument device)
        {
            if (point == null || device == null) return null;
            if (point is DITResultProcessPoint)
            {
                DITResultProcessPoint processPoint = point as DITResultProcessPoint;

                if (device.TestInfo != null && !IsIllegalValue(processPoint.OutputSecondValue) && device.TestInfo.ProcessSetting is DITDigitalBarometerProcessTestSettings)
                    return CalculateError(device, processPoint.InputValue, processPoint.OutputValue + 1.0 * processPoint.OutputSecondValue);

                return CalculateError(device, processPoint.InputValue, processPoint.OutputValue);
            }
            return null;
        }
        /// <summary>
        /// Tapped variant: when tapped is true and the second output value is usable, that value
        /// replaces the first output entirely instead of being added to it. Otherwise it behaves
        /// like the plain overload, without the barometer check.
        /// </summary>
        public static ErrorResult GetErrorResult(DITResultPoint point, DIInstrument device, bool tapped)
        {
            if (point == null || device == null) return null;
            if (point is DITResultProcessPoint)
            {
                DITResultProcessPoint processPoint = point as DITResultProcessPoint;
                if (tapped && !IsIllegalValue(processPoint.OutputSecondValue))
                    return CalculateError(device, processPoint.InputValue, processPoint.OutputSecondValue);
                return CalculateError(device, processPoint.InputValue, processPoint.OutputValue);
            }
            return null;
        }

        /// <summary>
        /// 最大误差
        /// </summary>
        public static ErrorResult CalculateMaxError(DIInstrument device, DITResultProcessPointList resultList)
        {
            // Keeps the point with the largest ErrorDeviation. The comparison is strict, so among
            // equal deviations the earliest point wins. An empty list or a null argument returns
            // null.
            ErrorResult result = null;

            if ((device != null) && (resultList != null) && (resultList.ResultPoints != null))
            {
                foreach (DITResultProcessPoint resultPoint in resultList.ResultPoints)
                {
                    ErrorResult errorResult = GetErrorResult(resultPoint, device);

                    if (result == null)
                        result = errorResult;
                    else
                    {
                        if (result.ErrorDeviation < errorResult.ErrorDeviation)
                            result = errorResult;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 计算迟滞误差
        /// </summary>
        public static ErrorResult CalcMaxHysteresis(DIInstrument device, DITResultProcessPointList resultList)
        {
            // Finds the largest up/down difference over every repeat, then scores it against the
            // tolerance band of the point where it occurred. Each direction's readings are first
            // corrected to the set point, so differences in the input actually applied do not
            // count as hysteresis.
            ErrorResult result = null;

            if (device != null && resultList != null && resultList.ResultPoints != null && device.TestInfo != null && device.TestInfo.ProcessSetting != null)
            {
                double maxHys = 0;
                DITResultProcessPoint maxUpPoint = null;
                double ratio = 0;
                // ratio converts the other side's span into the measured side's units. It is input
                // span over output span in input mode and output span over input span in output
                // mode, e.g. 100 / 16 = 6.25 or 16 / 100 = 0.16.
                if (device.TError.CalType == ErrorCalType.Input) ratio = device.InputRange.Span / device.OutputRange.Span;
                else ratio = device.OutputRange.Span / device.InputRange.Span;
                // Repeats is read from the process settings and RepeatIndex is matched from 0
                // upward, so points with an index at or beyond Repeats are never visited.
                for (int i = 0; i < device.TestInfo.ProcessSetting.Repeats; i++)
                {
                    List<DITResultProcessPoint> uppoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.UP && t.RepeatIndex == i)).ToList();
                    List<DITResultProcessPoint> downpoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.DOWN && t.RepeatIndex == i)).ToList();

                    if (uppoints != null && downpoints != null)
                    {
                        foreach (DITResultProcessPoint upPoint in uppoints)
                        {
                            // Up and down points pair by ProcessIndex within the same repeat. An
                            // up point with no down partner is skipped.
                            int index = downpoints.FindIndex(t => t.ProcessIndex == upPoint.ProcessIndex);
                            if (index == -1) continue;
                            DITResultProcessPoint downSubPoint = downpoints[index];
                            double upValue, downValue;
                            if (device.TError.CalType == ErrorCalType.Input)
                            {
                                // Input mode: the input is shifted by the output's miss against
                                // the nominal output for the set value, converted into input units
                                // by ratio.
                                upValue = upPoint.InputValue + ratio * (GetNominalOutput(device, upPoint.SetValue, true) - upPoint.OutputValue);
                                downValue = downSubPoint.InputValue + ratio * (GetNominalOutput(device, downSubPoint.SetValue, true) - downSubPoint.OutputValue);
                            }
                            else
                            {
                                // Output mode trace: ratio 0.16, set value 50, applied input 50.5
                                // and output 12.1 give 12.1 + 0.16 * (50 - 50.5) = 12.02.
                                upValue = upPoint.OutputValue + ratio * (upPoint.SetValue - upPoint.InputValue);
                                downValue = downSubPoint.OutputValue + ratio * (downSubPoint.SetValue - downSubPoint.InputValue);
                            }
                            // deltaValue keeps its sign (down minus up). Because the test is <=, a
                            // later pair of equal magnitude replaces the earlier one. A zero delta
                            // still records its up point, so maxUpPoint is set once any pair
                            // exists.
                            double deltaValue = downValue - upValue;
                            if (Math.Abs(maxHys) <= Math.Abs(deltaValue))
                            {
                                maxHys = deltaValue;
                                maxUpPoint = upPoint;
                            }
                        }
                    }
                }
                // 计算误差结果
                if (maxUpPoint != null)
                {
                    // The worst up point is scored normally only to borrow its segment, band,
                    // reference value and units. The hysteresis then replaces the error, takes the
                    // tolerance's decimals and is restated as a percent of the span on the
                    // measured side.
                    ErrorResult maxErrorResult = CalculateError(device, maxUpPoint.InputValue, maxUpPoint.OutputValue);
                    TValue maxError = new TValue(maxHys, maxErrorResult.SegmentError.Tolerace.GetToleranceDecimals());
                    TValue realError = null;
                    if (device.TError.CalType == ErrorCalType.Input) realError = maxError * 100 / device.InputRange.Span;
                    else realError = maxError * 100 / device.OutputRange.Span;
                    // Deviation trace: a band of ±0.04 and a hysteresis of -0.02 give -0.02 /
                    // -0.04 = 0.5.
                    double deviation = GetErrorDeviation(maxErrorResult.ToleranceLower, maxErrorResult.ToleranceUpper, maxHys);
                    result = new ErrorResult(maxErrorResult.SegmentError, maxErrorResult.ToleranceLower, maxErrorResult.ToleranceUpper, maxErrorResult.IdealValue, maxError, maxErrorResult.AbsoluteErrorUnit, realError, maxErrorResult.RealErrorUnit, deviation);
                }
            }

            return result;
        }
        /// <summary>
        /// 计算零漂或者量程漂移误差:(0偏误差或者满量程误差只计算最大误差的,通过判断最大误差是否在(正负)容差范围外，做报表的是超差范围的)
        /// 返回结果数组：第一个元素为0偏，第二个为满量程误差(可以为null)
        /// </summary>
        public static ErrorResult[] CalcZeroSpanError(DIInstrument device, DITResultProcessPointList resultList)
        {
            ErrorResult result = null; //输入量中值最小的作为0点误差
            ErrorResult resultb = null; //输出量中值最大的作为量程误差

            if (device != null && resultList != null && resultList.ResultPoints != null && device.TestInfo != null && device.TestInfo.ProcessSetting != null)
            {
                // Each repeat yields one zero-error candidate and one span-error candidate from
                // its end points, and across repeats the candidate with the higher ErrorDeviation
                // is kept. That deviation is the one CalculateError gave at the end point; it is
                // not recomputed after the correction below.
                for (int i = 0; i < device.TestInfo.ProcessSetting.Repeats; i++)
                {
                    ErrorResult erra = null;
                    ErrorResult errb = null;
                    ErrorResult errc = null;
                    ErrorResult errd = null;

                    List<DITResultProcessPoint> uppoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.UP && t.RepeatIndex == i)).ToList();
                    List<DITResultProcessPoint> downpoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.DOWN && t.RepeatIndex == i)).ToList();
                    // At least two up points are needed. The first up point in list order is taken
                    // as the low end and the last as the high end.
                    if (uppoints != null && uppoints.Count > 1)
                    {
                        erra = GetErrorResult(uppoints[0], device);
                        errb = GetErrorResult(uppoints[uppoints.Count - 1], device);

                        // 修正误差
                        double k = (double)(errb.RealError - erra.RealError) / (uppoints[uppoints.Count - 1].InputValue - uppoints[0].InputValue);
                        // The error is treated as linear in input between the two end points and
                        // extrapolated to LRV. Trace: inputs 0.5 and 99.5 with errors 0.10 and
                        // 0.30 give k = 0.2 / 99 ≈ 0.00202, and the zero error becomes 0.00202 *
                        // (0 - 0.5) + 0.10 ≈ 0.099.
                        erra.RealError = new TValue(k * (device.InputRange.LRV - uppoints[0].InputValue) + erra.RealError.Value, erra.RealError.Decimals);
                        // The span error is extrapolated to URV and has the zero error subtracted.
                        // erra.RealError was already replaced on the line above, so the corrected
                        // value is subtracted: 0.00202 * 0.5 + 0.30 - 0.099 ≈ 0.202. Swapping
                        // these two lines would change the result.
                        errb.RealError = new TValue(k * (device.InputRange.URV - uppoints[uppoints.Count - 1].InputValue) + errb.RealError.Value - erra.RealError.Value, errb.RealError.Decimals);
                    }
                    if (downpoints != null && downpoints.Count > 1)
                    {
                        // For the down run the last point is the low end and the first is the high
                        // end, the reverse of the up run.
                        errc = GetErrorResult(downpoints[downpoints.Count - 1], device);
                        errd = GetErrorResult(downpoints[0], device);

                        // 修正误差
                        double k = (double)(errd.RealError - errc.RealError) / (downpoints[0].InputValue - downpoints[downpoints.Count - 1].InputValue);
                        errc.RealError = new TValue(k * (device.InputRange.LRV - downpoints[downpoints.Count - 1].InputValue) + errc.RealError.Value, errc.RealError.Decimals);
                        errd.RealError = new TValue(k * (device.InputRange.URV - downpoints[0].InputValue) + errd.RealError.Value - errc.RealError.Value, errd.RealError.Decimals);
                    }
                    ErrorResult minErr = null;
                    // Within a repeat, the up and down candidates are compared by RealError
                    // magnitude, and ties go to the down candidate.
                    if (erra != null && errc != null) minErr = (Math.Abs(erra.RealError) > Math.Abs(errc.RealError)) ? erra : errc;
                    else if (erra != null) minErr = erra;
                    else if (errc != null) minErr = errc;
                    if (minErr != null)
                    {
                        if (result == null)
                            result = minErr;
                        else if (result.ErrorDeviation < minErr.ErrorDeviation)
                            result = minErr;
                    }

                    ErrorResult maxErr = null;
                    if (errb != null && errd != null)
                        maxErr = (Math.Abs(errb.RealError) > Math.Abs(errd.RealError)) ? errb : errd;
                    else if (errb != null) maxErr = errb;
                    else if (errd != null) maxErr = errd;
                    if (maxErr != null)
                    {
                        if (resultb == null)
                            resultb = maxErr;
                        else if (resultb.ErrorDeviation < maxErr.ErrorDeviation)
                            resultb = maxErr;
                    }
                }
            }

            return new ErrorResult[] { result, resultb };
        }
        /// <summary>
        /// Expresses an input as a percent of the input range, rounded to the input's decimals:
        /// over 4 to 20, 12 gives 50. A zero span gives infinity or NaN, which GetSegmentError
        /// clamps to the last or first segment.
        /// </summary>
        public static double GetInputValuePercent(DITRange inputRange, TValue inputValue)
        {
            return Math.Round((double)(inputValue - inputRange.LRV) * 100 / inputRange.Span, inputValue.Decimals); //自身计算百分比可能会出现误差
        }
        #endregion

        #region 机械位移误差
        public static TValue GetTappingDisplacementTolerance(DIInstrument device)
        {
            // The allowed displacement is the first segment's GetTolerange value times the output
            // span, divided by 200, kept at the output range's decimals. A value of 1.6 on span 10
            // gives 0.08. Other segments are not consulted.
            return new TValue((double)(device.TError.Errors[0].Tolerace.GetTolerange() * device.OutputRange.Span / 200), device.OutputRange.Decimals);
        }
        public static TValue GetTappedDisplacement(DITResultProcessPoint point)
        {
            // Signed change from the first to the second output reading: 12.05 after 12.02 gives
            // 0.03, and a drop gives a negative value.
            return new TValue((point.OutputSecondValue - point.OutputValue), point.OutputSecondValueDecimals);
        }
        /// <summary>
        /// 机械位移误差
        /// </summary>
        public static TValue GetMaxTappingDisplacement(DIInstrument device, DITResultProcessPointList resultList)
        {
            // Keeps the largest signed displacement, compared in float precision. A current result
            // flagged IsIllegalValue is replaced by the next value whatever it is, and an empty
            // list returns null.
            TValue result = null;
            if (device != null && resultList != null && resultList.ResultPoints != null)
            {
                foreach (DITResultProcessPoint resultPoint in resultList.ResultPoints)
                {
                    TValue ht = GetTappedDisplacement(resultPoint);
                    if (result == null || result.IsIllegalValue)
                        result = ht;
                    else
                    {
                        if ((float)result < (float)ht)
                            result = ht;
                    }
                }
            }
            return result;
        }
        #endregion

        #region 压力表误差
        public static ErrorResult CalculateMaxTappedError(DIInstrument device, DITResultProcessPointList resultList)
        {
            // Same selection as CalculateMaxError, but each point is scored on its second output
            // value when that value is usable. The earliest point wins ties.
            ErrorResult result = null;

            if ((device != null) && (resultList != null) && (resultList.ResultPoints != null))
            {
                foreach (DITResultProcessPoint resultPoint in resultList.ResultPoints)
                {
                    ErrorResult errorResult = GetErrorResult(resultPoint, device, true);

                    if (result == null)
                        result = errorResult;
                    else
                    {
                        if (result.ErrorDeviation < errorResult.ErrorDeviation)
                            result = errorResult;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 计算迟滞误差
        /// </summary>
        public static ErrorResult CalcMaxTappedHysteresis(DIInstrument device, DITResultProcessPointList resultList)
        {
            // Like CalcMaxHysteresis but without repeats: points are grouped by equal SetValue, up
            // and down readings pair by ProcessIndex, and the second output values are corrected
            // to the set point. The outer loop visits each group once per member point. Revisits
            // find the same deltas and, with the strict comparison, never replace the recorded
            // maximum.
            ErrorResult result = null;

            if (device != null && resultList != null && resultList.ResultPoints != null)
            {
                double maxHys = 0;
                DITResultProcessPoint maxUpPoint = null;
                // ratio here is always output span over input span, whatever the error's CalType.
                double ratio = device.OutputRange.Span / device.InputRange.Span;
                foreach (DITResultProcessPoint resultPoint in resultList.ResultPoints)
                {
                    List<DITResultProcessPoint> uppoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.UP && t.SetValue == resultPoint.SetValue)).ToList();
                    List<DITResultProcessPoint> downpoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.DOWN && t.SetValue == resultPoint.SetValue)).ToList();

                    if (uppoints != null && downpoints != null)
                    {
                        foreach (DITResultProcessPoint upPoint in uppoints)
                        {
                            int index = downpoints.FindIndex(t => t.ProcessIndex == upPoint.ProcessIndex);
                            if (index < 0 || index >= downpoints.Count) continue;
                            DITResultProcessPoint downSubPoint = downpoints[index];
                            double upValue = upPoint.OutputSecondValue + ratio * (upPoint.SetValue - upPoint.InputValue);
                            double downValue = downSubPoint.OutputSecondValue + ratio * (downSubPoint.SetValue - downSubPoint.InputValue);
                            double deltaValue = downValue - upValue;
                            // Because the test is strict, the first pair with the largest
                            // magnitude is kept. If every delta is zero, maxUpPoint stays null and
                            // the method returns null.
                            if (Math.Abs(maxHys) < Math.Abs(deltaValue))
                            {
                                maxHys = deltaValue;
                                maxUpPoint = upPoint;
                            }
                        }
                    }
                }
                // 计算误差结果
                if (maxUpPoint != null)
                {
                    // Tapped scoring of the worst up point supplies the segment, band, reference
                    // value and units. The signed hysteresis replaces the error and is scored
                    // against that band.
                    ErrorResult maxErrorResult = GetErrorResult(maxUpPoint, device, true);
                    TValue maxError = new TValue(maxHys, maxErrorResult.SegmentError.Tolerace.GetToleranceDecimals());
                    double deviation = GetErrorDeviation(maxErrorResult.ToleranceLower, maxErrorResult.ToleranceUpper, maxHys);
                    // The hysteresis value is stored as both the absolute and the relative error,
                    // without any percentage scaling.
                    // As CalcMaxHysteresis: the real error is the hysteresis in % of the output span.
                    result = new ErrorResult(maxErrorResult.SegmentError, maxErrorResult.ToleranceLower, maxErrorResult.ToleranceUpper, maxErrorResult.IdealValue, maxError, maxErrorResult.AbsoluteErrorUnit, maxError * 100 / device.OutputRange.Span, maxErrorResult.RealErrorUnit, deviation);
                }
            }
            return result;
        }
        /// <summary>
        /// 计算零漂或者量程漂移误差
        /// 返回结果数组：第一个元素为0偏，第二个为满量程误差(可以为null)
        /// </summary>
        public static ErrorResult[] CalcTappedZeroSpanError(DIInstrument device, DITResultProcessPointList resultList)
        {
            ErrorResult result = null; //输入量中值最小的作为0点误差
            ErrorResult resultb = null; //输出量中值最大的作为量程误差

            // Runs once over all points rather than per repeat, using second output values. Both
            // the up and the down run take their first point as the low end and their last as the
            // high end. The same linear extrapolation as in CalcZeroSpanError turns them into a
            // zero error and a span error with the zero error subtracted.
            if (device != null && resultList != null && resultList.ResultPoints != null)
            {
                ErrorResult erra = null;
                ErrorResult errb = null;
                ErrorResult errc = null;
                ErrorResult errd = null;

                List<DITResultProcessPoint> uppoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.UP)).ToList();
                List<DITResultProcessPoint> downpoints = resultList.ResultPoints.Where(t => (t.ProcessDirection == ProcessDirection.DOWN)).ToList();
                if (uppoints != null && uppoints.Count > 1)
                {
                    erra = GetErrorResult(uppoints[0], device, true);
                    errb = GetErrorResult(uppoints[uppoints.Count - 1], device, true);

                    // 修正误差
                    double k = (double)(errb.RealError - erra.RealError) / (uppoints[uppoints.Count - 1].InputValue - uppoints[0].InputValue);
                    erra.RealError = new TValue(k * (device.InputRange.LRV - uppoints[0].InputValue) + erra.RealError.Value, erra.RealError.Decimals);
                    errb.RealError = new TValue(k * (device.InputRange.URV - uppoints[uppoints.Count - 1].InputValue) + errb.RealError.Value - erra.RealError.Value, errb.RealError.Decimals);
                }
                if (downpoints != null && downpoints.Count > 1)
                {
                    errc = GetErrorResult(downpoints[0], device, true);
                    errd = GetErrorResult(downpoints[downpoints.Count - 1], device, true);

                    // 修正误差
                    double k = (double)(errd.RealError - errc.RealError) / (downpoints[downpoints.Count - 1].InputValue - downpoints[0].InputValue);
                    errc.RealError = new TValue(k * (device.InputRange.LRV - downpoints[0].InputValue) + errc.RealError.Value, errc.RealError.Decimals);
                    // errc.RealError is overwritten on the line above, so the span error subtracts
                    // the corrected zero value.
                    errd.RealError = new TValue(k * (device.InputRange.URV - downpoints[downpoints.Count - 1].InputValue) + errd.RealError.Value - errc.RealError.Value, errd.RealError.Decimals);
                }
                ErrorResult minErr = null;
                // Candidates are compared by RealError magnitude, with ties going to the down run.
                // result is still null at this point, so any non-null candidate is taken, and here
                // the choice never looks at ErrorDeviation.
                if (erra != null && errc != null) minErr = (Math.Abs(erra.RealError.Value) > Math.Abs(errc.RealError.Value)) ? erra : errc;
                else if (erra != null) minErr = erra;
                else if (errc != null) minErr = errc;
                if ((minErr != null && result == null) || result != null && minErr != null && Math.Abs(result.RealError) < Math.Abs(minErr.RealError))
                    result = minErr;

                ErrorResult maxErr = null;
                if (errb != null && errd != null)
                    maxErr = (Math.Abs(errb.RealError.Value) > Math.Abs(errd.RealError.Value)) ? errb : errd;
                else if (errb != null) maxErr = errb;
                else if (errd != null) maxErr = errd;
                if ((maxErr != null && resultb == null) || resultb != null && maxErr != null && Math.Abs(resultb.RealError.Value) < Math.Abs(maxErr.RealError.Value))
                    resultb = maxErr;
            }

            return new ErrorResult[] { result, resultb };
        }
        #endregion

        #region 开关误差计算
        /// <summary>
        /// 设点误差
        /// </summary>
        public static ErrorResult CalculateSetPointDiviationError(DIInstrument device, TValue setpoint,TValue maxSetPointDiviation)
        {
            // Scores a set-point deviation that the caller has already measured: the segment and
            // band come from the set point, and the deviation itself is the error. Trace with a
            // span tolerance of 0.5 on span 100: the band is ±0.5, so a deviation of 0.3 scores
            // 0.6 and restates as 0.3 percent of span.
            ErrorResult result = null;
            DITError errors = device.TError;
            DISegmentError segError = GetSegmentError(errors, (errors.DivideType == ErrorDivideType.Percent) ? GetInputValuePercent(device.InputRange, setpoint) : setpoint.ToDouble());
            TValue idealValue = setpoint;
            TValue realValue = maxSetPointDiviation;
            DITRange deviceRange = device.InputRange;

            double toleranceLower, toleranceUpper;
            GetAbsoluteTolerance(segError.Tolerace, deviceRange.Span, idealValue, out toleranceLower, out toleranceUpper);
            double deviation = GetErrorDeviation(toleranceLower, toleranceUpper, realValue);
            TValue realError = null;
            // The percent forms keep the range's or the set point's decimals rather than 2, and
            // reading percentages divide by the set point.
            switch (segError.ErrorType)
            {
                case ErrorType.RELATIVETOSPAN:
                    realError = new TValue(realValue / deviceRange.Span * 100, deviceRange.Decimals);
                    break;
                case ErrorType.RELATIVETOREADING:
                    realError = new TValue(realValue / Math.Abs(idealValue) * 100, idealValue.Decimals);
                    break;
                case ErrorType.ABSOLUTE:
                    realError = realValue;
                    break;
            }
            result = new ErrorResult(segError, toleranceLower, toleranceUpper, idealValue, realValue, deviceRange.Unit, realError, segError.Tolerace.ToleranceUnit, deviation);
            return result;
        }

        /// <summary>
        /// 最大差异误差
        /// </summary>
        public static ErrorResult CalculateDifferentialGapError(DIInstrument device, TValue setpoint, TValue maxDifferentialGap)
        {
            // Same scoring as the set-point deviation, applied to the gap passed in. The gap is
            // the error, and both segment and band are taken at the set point on the input range.
            ErrorResult result = null;
            DITError errors = device.TError;
            DISegmentError segError = GetSegmentError(errors, (errors.DivideType == ErrorDivideType.Percent) ? GetInputValuePercent(device.InputRange, setpoint) : setpoint.ToDouble());
            TValue idealValue = setpoint;
            TValue realValue = maxDifferentialGap;
            DITRange deviceRange = device.InputRange;

            double toleranceLower, toleranceUpper;
            GetAbsoluteTolerance(segError.Tolerace, deviceRange.Span, idealValue, out toleranceLower, out toleranceUpper);
            double deviation = GetErrorDeviation(toleranceLower, toleranceUpper, realValue);
            TValue realError = null;
            switch (segError.ErrorType)
            {
                case ErrorType.RELATIVETOSPAN:
                    realError = new TValue(realValue / deviceRange.Span * 100, deviceRange.Decimals);
                    break;
                case ErrorType.RELATIVETOREADING:
                    realError = new TValue(realValue / Math.Abs(idealValue) * 100, idealValue.Decimals);
                    break;
                case ErrorType.ABSOLUTE:
                    realError = realValue;
                    break;
            }
            result = new ErrorResult(segError, toleranceLower, toleranceUpper, idealValue, realValue, deviceRange.Unit, realError, segError.Tolerace.ToleranceUnit, deviation);
            return result;
        }
        /// <summary>
        /// 开关设点误差
        /// </summary>
        public static ErrorResult CalculateSwitchSetPointDiviationError(DIInstrument device, TValue setpoint, TValue switchingValueAvg)
        {
            ErrorResult result = null;
            DITError errors = device.TError;
            DISegmentError segError = GetSegmentError(errors, (errors.DivideType == ErrorDivideType.Percent) ? GetInputValuePercent(device.InputRange, setpoint) : setpoint.ToDouble());
            TValue idealValue = setpoint;
            // The error is derived here as the average switching value minus the set point. A set
            // point of 50 with an average of 50.3 gives 0.3, which scores 0.6 against a ±0.5 band.
            TValue realValue = switchingValueAvg - setpoint;
            DITRange deviceRange = device.InputRange;

            double toleranceLower, toleranceUpper;
            GetAbsoluteTolerance(segError.Tolerace, deviceRange.Span, idealValue, out toleranceLower, out toleranceUpper);
            double deviation = GetErrorDeviation(toleranceLower, toleranceUpper, realValue);
            TValue realError = null;
            switch (segError.ErrorType)
            {
                case ErrorType.RELATIVETOSPAN:
                    realError = new TValue(realValue / deviceRange.Span * 100, deviceRange.Decimals);
                    break;
                case ErrorType.RELATIVETOREADING:
                    realError = new TValue(realValue / Math.Abs(idealValue) * 100, idealValue.Decimals);
                    break;
                case ErrorType.ABSOLUTE:
                    realError = realValue;
                    break;
            }
            result = new ErrorResult(segError, toleranceLower, toleranceUpper, idealValue, realValue, deviceRange.Unit, realError, segError.Tolerace.ToleranceUnit, deviation);
            return result;
        }

        public static ErrorResult CalculateSwitchRepeatability(DIInstrument device, TValue setpoint, double maxDiff)
        {
            ErrorResult result = null;
            DITError errors = device.TError;
            DISegmentError segError = GetSegmentError(errors, (errors.DivideType == ErrorDivideType.Percent) ? GetInputValuePercent(device.InputRange, setpoint) : setpoint.ToDouble());
            TValue idealValue = setpoint;
            // maxDiff is wrapped at the set point's decimals.
            TValue realValue = new TValue(maxDiff, setpoint.Decimals);
            DITRange deviceRange = device.InputRange;

            double toleranceLower, toleranceUpper;
            GetAbsoluteTolerance(segError.Tolerace, deviceRange.Span, idealValue, out toleranceLower, out toleranceUpper);
            // The score uses a one-sided band with lower bound 0, while the stored result keeps
            // both computed bounds. Trace with tolerance 0.5 and maxDiff 0.25: lower 0 is not
            // above zero, so deltaTolerange is -0.5 and the score is (0.25 + 0.5) / (0.5 + 0.5) =
            // 0.75.
            double deviation = GetErrorDeviation(0, toleranceUpper, realValue);
            TValue realError = null;
            switch (segError.ErrorType)
            {
                case ErrorType.RELATIVETOSPAN:
                    realError = new TValue(realValue / deviceRange.Span * 100, deviceRange.Decimals);
                    break;
                case ErrorType.RELATIVETOREADING:
                    realError = new TValue(realValue / Math.Abs(idealValue) * 100, idealValue.Decimals);
                    break;
                case ErrorType.ABSOLUTE:
                    realError = realValue;
                    break;
            }
            result = new ErrorResult(segError, toleranceLower, toleranceUpper, idealValue, realValue, deviceRange.Unit, realError, segError.Tolerace.ToleranceUnit, deviation);
            return result;
        }
        #endregion
    }
}
