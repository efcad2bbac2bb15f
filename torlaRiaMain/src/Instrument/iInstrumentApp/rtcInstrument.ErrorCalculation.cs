/*
 * Works out, for an instrument under test held in a DIResult, how far a reading lies from the
 * value expected at a set point, and the allowed error text to compare it with. TempToElecValue
 * and TempToElecValueWithDigitalThermometer read the lower and upper range values (Lrv, Urv) and
 * the transfer function of result.DUTInstrument. They return the deviation as a raw difference
 * when both spans match, otherwise as a percentage of a span, and NaN for a zero span.
 * GetAllowedError turns the instrument's accuracy or its segment error strings into a rounded
 * string followed by "%" or by the DataUnit property, or "----" when no limit can be derived.
 * DataUnit is form state read only when GetAllowedError returns, so it must be set before that
 * call.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.XPath;
using Aspose.Cells;
using Selbera.Comm.Devices.ATCU.Task;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.CDP;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.IO.USB;

#endregion

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    ///     数字温度指示调节仪
    /// </summary>
    public partial class rtcInstrument : Form
    {
        /// <summary>
        ///     数据单位
        /// </summary>
        public string DataUnit { get; set; }

        /// <summary>
        /// 热电偶温度与电压的转换(利用显示值指标算法)
        /// </summary>
        /// <param name="OutputValue">输出值</param>
        /// <param name="oriValue">原始值</param> 
        /// <param name="result"></param>
        /// <returns></returns>
        public double TempToElecValue(double OutputValue, double oriValue, DIResult result)
        {
            // The two spans below are the differences of these range values and serve as divisors
            // in every percentage branch.
            double InputMaxRange = result.DUTInstrument.InputInfo.Urv;
            double InputMinRange = result.DUTInstrument.InputInfo.Lrv;
            double OutputMaxRange = result.DUTInstrument.OutputInfo.Urv;
            double OutputMinRange = result.DUTInstrument.OutputInfo.Lrv;
            double orivalue = oriValue;
            double InputTotalRange = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
            double OutputTotalRange = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
            // This is an exact double comparison, so only identical spans take this path, and the
            // error is then a raw difference rather than a percentage; input 0..100 and output
            // 0..100 with reading 50.3 at set point 50 give about 0.3.
            if (InputTotalRange == OutputTotalRange)
            {
                return OutputValue - oriValue;
            }
            // Every transfer function type other than Linear falls through to the square-root
            // branch below.
            if (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear)
            {
                // Only temperature controllers, and digital thermometers whose gauge has its
                // output enabled, compare the reading against a rescaled set point; other linear
                // instruments compare the set point directly.
                if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.TemperatureController ||
                    (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer &&
                     result.DUTInstrument is DIInstrumentDigitGauge &&
                     (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable))
                {
                    if (InputTotalRange != 0)
                    {
                        if (OutputTotalRange != 0)
                        {
                            // Worked example: input 0..100 and output 4..20 (spans 100 and 16),
                            // set point 50 and reading 12.2 give an expected output of 4 + 0.16 ×
                            // 50 = 12, so value is 0.2 and the result is 0.2 / 16 × 100 = 1.25
                            // percent.
                            double value = OutputValue -
                                           OutputTotalRange/InputTotalRange*(oriValue - InputMinRange) -
                                           OutputMinRange;
                            return value/OutputTotalRange*100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                    else
                    {
                        // With a zero input span the set point cannot be rescaled, so it is taken
                        // as already being in output units.
                        if (OutputTotalRange != 0)
                        {
                            return (OutputValue - oriValue)/OutputTotalRange*100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                }
                else
                {
                    // The set point is not rescaled here, so it and the reading are subtracted as
                    // they stand and the difference is divided by the output span.
                    if (OutputTotalRange != 0)
                    {
                        return (OutputValue - oriValue)/OutputTotalRange*100;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
            }
            else
            {
                // Floating-point division by zero gives NaN or Infinity rather than throwing, so
                // this catch does not cover those cases.
                try
                {
                    // The expected output is the lower output value plus the square root of the
                    // input fraction times the output span. Math.Sign keeps it on the input's side
                    // of the lower range value and gives 0 there.
                    double orivalueconvert =
                        OutputMinRange +
                        Math.Sqrt(Math.Abs(orivalue - InputMinRange)/(InputMaxRange - InputMinRange))*
                        (OutputMaxRange - OutputMinRange)*Math.Sign(orivalue - InputMinRange);
                    // The result is in percent of output span; with input 0..100, output 4..20,
                    // set point 25 and reading 12.1, the expected value is 4 + 0.5 × 16 = 12,
                    // giving 0.1 / 16 × 100 = 0.625.
                    return (OutputValue - orivalueconvert)/OutputTotalRange*100;
                }
                catch
                {
                    // NaN matches what the linear branches return for a zero span.
                    return double.NaN;
                }

            }
        }

        /// <summary>
        /// 数字温度显示仪转换转换(利用显示值指标算法)
        /// </summary>
        /// <param name="OutputValue"></param>
        /// <param name="oriValue"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public double TempToElecValueWithDigitalThermometer(double OutputValue, double oriValue, DIResult result)
        {
            double InputMaxRange = result.DUTInstrument.InputInfo.Urv;
            double InputMinRange = result.DUTInstrument.InputInfo.Lrv;
            double OutputMaxRange = result.DUTInstrument.OutputInfo.Urv;
            double OutputMinRange = result.DUTInstrument.OutputInfo.Lrv;
            double orivalue = oriValue;
            double InputTotalRange = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
            double OutputTotalRange = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
            // When the gauge has its output enabled and the input span is nonzero, the reading is
            // measured on AnalogOutputInfo instead of OutputInfo, and this branch returns before
            // the span-equality check below.
            if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer &&
                (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && (InputTotalRange != 0))
            {
                OutputTotalRange = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv -
                                   (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv;
                OutputMaxRange = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv;
                OutputMinRange = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv;
                // The reading is mapped back to input units as an offset from the input lower
                // value. Example: input 0..100, analog output 4..20, reading 12.4 and set point 50
                // give (12.4 − 4) × 100 / 16 = 52.5, so the result is (52.5 − 50) / 100 × 100 =
                // 2.5 percent.
                double actualvalue = (OutputValue -
                                     (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv)*
                                     InputTotalRange/
                                     OutputTotalRange;
                // The difference from the set point is returned as a percentage of the input span.
                return (actualvalue - (oriValue - InputMinRange))/InputTotalRange*100;
            }
            // Reached only when the analog-output branch above did not return.
            if (InputTotalRange == OutputTotalRange)
            {
                return OutputValue - oriValue;
            }
            // A digital thermometer with output enabled gets here only with a zero input span,
            // since the first branch returns otherwise; it is then sent down the linear path
            // whatever its transfer function.
            if (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear ||
                (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer &&
                 (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable))
            {
                if (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.TemperatureController ||
                    (result.DUTInstrument.Category == Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer &&
                     result.DUTInstrument is DIInstrumentDigitGauge &&
                     (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable))
                {
                    if (InputTotalRange != 0)
                    {
                        if (OutputTotalRange != 0)
                        {
                            // This expected-output mapping is the one TempToElecValue uses,
                            // written as a fraction of the input span; with input 0..100 and
                            // output 4..20, set point 25 maps to 4 + 0.25 × 16 = 8.
                            double actualvalue = OutputMinRange + (oriValue - InputMinRange)/
                                                 (InputMaxRange - InputMinRange)*
                                                 (OutputMaxRange - OutputMinRange);
                            // The reading minus the expected output for oriValue is returned as a
                            // percentage of the output span.
                            return (OutputValue - actualvalue)/OutputTotalRange*100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                    else
                    {
                        // With a zero input span the set point is again taken as already being in
                        // output units.
                        if (OutputTotalRange != 0)
                        {
                            return (OutputValue - oriValue)/OutputTotalRange*100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                }
                else
                {
                    if (OutputTotalRange != 0)
                    {
                        return (OutputValue - oriValue)/OutputTotalRange*100;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
            }
            else
            {
                try
                {
                    // The term (orivalue − InputMinRange) / Math.Abs(orivalue − InputMinRange)
                    // supplies the sign, so a set point equal to InputMinRange gives 0/0, which is
                    // NaN in floating point, not an exception.
                    double orivalueconvert =
                        (OutputMinRange +
                         Math.Sqrt(Math.Abs(orivalue - InputMinRange)/(InputMaxRange - InputMinRange)*
                                   (OutputMaxRange - OutputMinRange))*
                         (orivalue - InputMinRange)/Math.Abs(orivalue - InputMinRange) - orivalue)/OutputTotalRange;
                    // Squares the offset of orivalueconvert from OutputMinRange, divides it by the
                    // output span, scales it by the input span and by that offset's sign, and adds
                    // InputMinRange; a zero offset again gives NaN through 0/0.
                    return InputMinRange +
                           (orivalueconvert - OutputMinRange)*(orivalueconvert - OutputMinRange)/
                           (OutputMaxRange - OutputMinRange)
                           *(InputMaxRange - InputMinRange)*(orivalueconvert - OutputMinRange)/
                           Math.Abs(orivalueconvert - OutputMinRange);
                }
                catch
                {
                    return double.NaN;
                }

            }
        }

        /// <summary>
        /// 获得最大误差
        /// </summary>
        /// <param name="MaxErrorSetPoint"></param>
        /// <param name="result"></param>
        /// <param name="MaxErrorReferValue"></param>
        /// <returns></returns>
        public string GetAllowedError(double MaxErrorSetPoint, DIResult result, double MaxErrorReferValue, int demical, double value)
        {
            // AllowError stays null whenever no limit can be derived, and each branch then returns
            // the placeholder "----".
            double? AllowError = null;
            List<double> SetPoint = new List<double>();
            double tempValue = 0.0d;

            if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN)
            {
                double temp;
                // Accuracy is text, parsed with the invariant culture so the decimal separator is
                // a dot; for span-relative errors the parsed number itself is the percentage
                // shown.
                if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out temp))
                {
                    AllowError = temp;
                }
                else
                {
                    AllowError = null;
                }
                if (AllowError != null)
                {
                    // Math.Round(double, int) throws when demical is outside 0 to 15.
                    return Math.Round(AllowError.Value, demical) + @"%";
                }
                else
                {
                    return "----";
                }
            }
            else if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.ABSOLUTE &&
                result.DUTInstrument.ErrorDataInfo.SegmentPoints != null)
            {
                SetPoint.AddRange(result.DUTInstrument.ErrorDataInfo.SegmentPoints);
                var segmentindex = -1;
                // The segment number is the count of segment points strictly below the set point.
                // With points {0, 100, 300}, set point 150 gives 2 and picks SegmentErrorStrs[1];
                // set point 0 gives 0, which is raised to 1 below; set point 500 gives 3.
                segmentindex = SetPoint.FindAll(t => t < MaxErrorSetPoint).Count();
                if (segmentindex < 1)
                {
                    AllowError = null;
                    segmentindex = 1;
                }
                string tempString = string.Empty;
                // An index beyond SegmentErrorStrs leaves tempString empty, which yields no
                // numbers and so the "----" result.
                if (segmentindex <= result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Length && (segmentindex - 1 >= 0))
                {
                    tempString = result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[segmentindex - 1];
                }
                // The pattern is a character class of digits and dots, so the text is split at
                // every other character and empty pieces are dropped; "±(0.5+0.002|t|)" gives
                // "0.5" and "0.002", and any sign is split away.
                var temp = Regex.Split(tempString, "[^\\d.\\d]").ToList().FindAll(
                    t => !string.IsNullOrEmpty(t));
                var allowError = temp.Select(t => double.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out tempValue) ? (double?)tempValue : double.NaN).ToList().FindAll(a => !double.IsNaN(a.Value));
                // One number without t or T is a fixed limit, one number with t is a coefficient
                // of MaxErrorReferValue, and two numbers are a constant plus such a coefficient;
                // any other count leaves AllowError null. Example: 0.5 and 0.002 with
                // MaxErrorReferValue 200 give 0.5 + 0.4 = 0.9.
                if (temp.Count == 1 && (!tempString.Contains("t") && !tempString.Contains("T")))
                {
                    AllowError = allowError[0];
                }
                else if (temp.Count == 1)
                {
                    AllowError = MaxErrorReferValue * allowError[0];
                }
                else if (temp.Count == 2)
                {
                    AllowError = allowError[0] + MaxErrorReferValue * allowError[1];
                }
               
                if (AllowError != null)
                {
                    // If DataUnit is null, string concatenation treats it as empty and only the
                    // number is returned.
                    return Math.Round(AllowError.Value, demical) + DataUnit;
                }
                else
                {
                    return "----";
                }
            }
            else
            {
                double temp;
                if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out temp))
                {
                    // This branch also covers ABSOLUTE errors without segment points; accuracy is
                    // a percentage of the output span, so output 4..20 with accuracy 0.5 gives 16
                    // × 0.5 × 0.01 = 0.08.
                    AllowError = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * temp * 0.01;
                }
                if (AllowError != null)
                {
                    return Math.Round(AllowError.Value, demical) + DataUnit;
                }
                else
                {
                    return "----";
                }
            }
        }
    }
}
