/*
 * Computes the error of an instrument reading against the value it should show, and formats the
 * error the instrument is allowed, from the ranges, category, transfer function and accuracy held
 * on result.DUTInstrument. Both error methods read the input range (lrv to urv) and output range.
 * They return the plain difference when the two spans are equal, a percent of span for linear
 * cases, and a square-root form otherwise, with NaN for an undefined result. The second error
 * method first handles digital thermometers with analog output enabled, using their analog output
 * range. GetAllowedError stands on its own and appends the DataUnit member to absolute limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Core.CommTask;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Devices.ATCU.Task;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Main.ResultReporting;
using torlaRia.Main.Model.ProjResult;
using Selbera.Main;
using CommResults = Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Main.Properties;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Data;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class UTCInstrument
    {
        /// <summary>
        /// Returns OutputValue less the value expected for the input oriValue. The result is in
        /// output units when the spans match and otherwise percent of output span, or NaN when that
        /// span is zero.
        /// </summary>
        public double TempToElecValue(double OutputValue, double oriValue,  CommResults.DIResult result)
        {
            double urv = result.DUTInstrument.InputInfo.Urv;
            double lrv = result.DUTInstrument.InputInfo.Lrv;
            double outurv = result.DUTInstrument.OutputInfo.Urv;
            double outlrv = result.DUTInstrument.OutputInfo.Lrv;
            double original = oriValue;

            double elecUrv = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
            double tempUrv = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
            // Equal spans are treated as the same units, so no scaling is applied; input 0–100
            // with output 0–100 gives the raw difference.
            if (elecUrv == tempUrv)
            {
                return (OutputValue - oriValue);
            }
            else if (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear)
            {
                // && binds tighter than ||, so any TemperatureController enters here, while a
                // DigitalThermometer must also be a DIInstrumentDigitGauge with IsOutEnable set.
                if ((result.DUTInstrument.Category == InstrumentCategory.TemperatureController) || 
                    (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer) && result.DUTInstrument is DIInstrumentDigitGauge && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable)
                {
                    // With a zero input span there is no input-to-output scaling, so the raw
                    // difference is only scaled to output span.
                    if (elecUrv == 0)
                    {
                        if (tempUrv != 0)
                        {
                            return (OutputValue - oriValue) / tempUrv * 100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                    else
                    {
                        if (tempUrv != 0)
                        {
                            // Example: input 4–20 (span 16), output 0–100, oriValue 12 and
                            // OutputValue 51 give an expected 100/16*8+0 = 50, a difference of 1,
                            // and a result of 1 percent.
                            double tempoValue = OutputValue - tempUrv / elecUrv * (oriValue - lrv) - outlrv;
                            return tempoValue / tempUrv * 100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                }
                else
                {
                    // Other linear instruments compare the reading and the input directly, without
                    // mapping the input onto the output range.
                    if (tempUrv != 0)
                    {
                        return (OutputValue - oriValue) / tempUrv * 100;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
               
            }
            else
            {
                // Example: input 0–100, output 4–20, original 25: the square root of 0.25 is 0.5,
                // so the expected output is 4+0.5*16 = 12, and a reading of 12.16 gives 1 percent.
                // Any exception makes the result NaN.
                try
                {
                    // Nonlinear branch. The expected output is outlrv plus the square root of the
                    // input fraction times the output span. The sign of (original - lrv) is taken
                    // with Math.Sign, so original == lrv gives a zero square-root term.
                    double zone = outlrv + Math.Sqrt(Math.Abs(original - lrv) / (urv - lrv)) * (outurv - outlrv) * Math.Sign(original - lrv);
                    // The reading less the expected output, as percent of output span.
                    return (OutputValue - zone) / tempUrv * 100;

                }
                catch
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Gives the same kind of error as TempToElecValue, but a DigitalThermometer with analog
        /// output enabled is judged in input units against its AnalogOutputInfo range, and the
        /// linear branch removes the ideal output for oriValue.
        /// </summary>
        public double TempToElecValueWithDigitalThermometer(double OutputValue, double oriValue, CommResults.DIResult result)
        {
            double urv = result.DUTInstrument.InputInfo.Urv;
            double lrv = result.DUTInstrument.InputInfo.Lrv;
            double outurv = result.DUTInstrument.OutputInfo.Urv;
            double outlrv = result.DUTInstrument.OutputInfo.Lrv;
            double original = oriValue;

            double elecUrv = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
            double tempUrv = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
            // The as casts expect a DigitalThermometer result to hold a DIInstrumentDigitGauge. A
            // zero input span skips this branch, because it would divide by elecUrv.
            if ((result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                && elecUrv != 0))
            {
                tempUrv = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv - (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv;
                outurv = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv;
                outlrv = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv;
                // Maps the analog reading back into input units. Example: input 0–200, analog
                // output 4–20, oriValue 100, OutputValue 12.16: 8.16*200/16 = 102, less 100 gives
                // 2, which is 1 percent of input span.
                double thermometeroutputvalue = (OutputValue - ((result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv)) *elecUrv/ tempUrv ;
                return (thermometeroutputvalue - (oriValue - lrv)) / elecUrv * 100;
            }
            else if (elecUrv == tempUrv)
            {
                return (OutputValue - oriValue);
            }
            else if ((result.DUTInstrument.XferFunction.FunType == XferFunType.Linear) ||
                (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable))
            {
                // A DigitalThermometer with output enabled reaches this point only with zero input
                // span, since the first branch took the rest, so it lands in the elecUrv == 0 case
                // whatever its transfer function.
                if ((result.DUTInstrument.Category == InstrumentCategory.TemperatureController) ||
                        (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer) && result.DUTInstrument is DIInstrumentDigitGauge && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable)
                {
                    if (elecUrv != 0)
                    {
                        if (tempUrv != 0)
                        {
                            // Removes the ideal output expected for oriValue from the reading and
                            // keeps the rest as percent of output span.
                            double thermometerOutput = outlrv + (original - lrv) * (outurv - outlrv) / (urv - lrv);
                            // Example: input 0–100, output 4–20, original 50 give an expected 12,
                            // so a reading of 12.32 gives 0.32/16*100 = 2 percent.
                            return (OutputValue - thermometerOutput) / tempUrv * 100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                    else
                    {
                        if (tempUrv != 0)
                        {
                            return (OutputValue - oriValue) / tempUrv * 100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                }
                else
                {
                    if (tempUrv != 0)
                    {
                        return (OutputValue - oriValue) / tempUrv * 100;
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
                    // zone is a square-root output for original, less original, divided by output
                    // span. The return squares zone's offset from outlrv, scales it by input span
                    // over output span, restores its sign and adds lrv, giving a value in input
                    // units. Any exception yields NaN.
                    double zone = (outlrv + Math.Sqrt(Math.Abs(original - lrv) / (urv - lrv) * (outurv - outlrv)) * Math.Sign(original - lrv) - original) / tempUrv;
                    return (lrv + ((zone - outlrv) * (zone - outlrv)) / ((outurv - outlrv))
                        * (urv - lrv) * Math.Sign(zone - outlrv)) ;
                       
                }
                catch
                {
                    return double.NaN;
                }
            }

        }
        /// <summary>
        /// Formats the allowed error rounded to demical places: a percent for span-relative
        /// accuracy, a value with DataUnit otherwise, and "----" when no usable number is found.
        /// </summary>
        public string GetAllowedError(double MaxErrorSetPoint, CommResults.DIResult result, double MaxErrorReferValue, int demical,double value)
        {
            double? errortemp = null;
            List<double> segmentPoints = new List<double>();
            double tempNum = 0;
            if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN)
            {
                double errortem;
                // Accuracy is parsed with the invariant culture, so a dot is taken as the decimal
                // separator whatever the machine locale.
                if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out errortem))
                {
                    errortemp = errortem;
                }
                else
                {
                    errortemp = null;
                }
                if (errortemp != null)
                {
                    return Math.Round((double)errortemp, demical) + "%";
                }
                else
                {
                    return "----";
                }
            }
            else if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.ABSOLUTE  && (result.DUTInstrument.ErrorDataInfo.SegmentPoints != null))
            {
                segmentPoints.AddRange(result.DUTInstrument.ErrorDataInfo.SegmentPoints);
                int numSeg = -1;
                // The count of segment points strictly below MaxErrorSetPoint picks the 1-based
                // segment, and a count of zero is moved to the first segment. Example: points 0
                // and 100 with set point 150 give a count of 2 and SegmentErrorStrs[1].
                numSeg = segmentPoints.FindAll(t => t < MaxErrorSetPoint).Count();
                if (numSeg < 1)
                {
                    errortemp = null;
                    numSeg = 1;
                }

                string error = string.Empty;
                // A count past the end of SegmentErrorStrs leaves error empty, which yields no
                // numbers and "----".
                if (numSeg <= result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Length && numSeg - 1 >= 0)
                {
                    error = result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[numSeg - 1];
                }
                // The character class holds digits and the dot, so the string is cut at every
                // other character and the empty pieces are dropped; "0.5+0.01t" gives "0.5" and
                // "0.01".
                List<string> mesStrs = Regex.Split(error, "[^\\d.\\d]").ToList().FindAll(t => !string.IsNullOrEmpty(t));
                List<double> numbers = mesStrs.Select(t => double.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out tempNum) ? tempNum : double.NaN).ToList().FindAll(a => !double.IsNaN(a));

                // One number without t is a fixed limit, and one number with t or T scales
                // MaxErrorReferValue. Two numbers add a fixed part to a scaled part, so
                // "0.5+0.01t" with a reference of 200 gives 2.5. More numbers leave the limit
                // null.
                if (mesStrs.Count == 1 && !error.Contains("t") && !error.Contains("T"))
                {
                    errortemp = numbers[0];
                }
                else if (mesStrs.Count == 1)
                {
                    errortemp = MaxErrorReferValue * numbers[0];
                }
                else if (mesStrs.Count == 2)
                {
                    errortemp = numbers[0] + MaxErrorReferValue * numbers[1];
                }

                if (errortemp != null)
                {
                    return Math.Round((double)errortemp, demical) + DataUnit;
                }
                else
                {
                    return "----";
                }
            }
            else
            {
                double ermpnumber;
                // Covers other error types and ABSOLUTE without segment points. Accuracy is read
                // as a percent of output span, so a span of 16 with accuracy 0.25 gives 0.04.
                if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out ermpnumber))
                {
                    errortemp = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * ermpnumber * 0.01;
                }

                if (errortemp != null)
                {
                    return Math.Round((double)errortemp, demical) + DataUnit;
                }
                else
                {
                    return "----";
                }

            }
        }
    }
}
