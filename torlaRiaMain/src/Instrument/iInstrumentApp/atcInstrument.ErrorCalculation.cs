/*
 * Computes how far a device under test deviates from its expected output and formats the error it
 * is allowed, using the input, output and analog-output ranges on result.DUTInstrument. The two
 * deviation methods map a reference reading through the instrument's transfer function, which is
 * linear or square-root, and return the difference, mostly as a percent of a span, or NaN in
 * branches that find a zero span. GetAllowedError picks an error model by ErrorType, parsing
 * either the Accuracy text or a per-segment error string. It returns a rounded number with a
 * suffix, or "----" when no limit can be found. The methods share no state except DataUnit, which
 * GetAllowedError appends to results that are not percentages.
 */
using ATC.Documenting;
using ATC.Documenting.Serialization.DIResults;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Selbera.Comm.Devices.ATC.Task;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.ATC.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Log;
using System.Globalization;
namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class atcInstrument : Form
    {
        
        /// <summary>
        /// Unit suffix that GetAllowedError appends to absolute and span-derived limits; if it is
        /// never set it is null, which string concatenation treats as empty.
        /// </summary>
        public string DataUnit
        {
            get;
            set;
        }


        /// <summary>
        /// 根据量程比，换算成电信号
        /// </summary>
        /// <param name="oriValue"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public double TempToElecValue(double OutputValue, double oriValue, DIResult result)
        {

            // Returns how far OutputValue deviates from the output expected for the reference
            // reading oriValue, where each span is Urv minus Lrv. The equal-span test runs before
            // the transfer function is checked, so a square-root instrument with equal spans also
            // gets a raw difference.
            double inputUrv = result.DUTInstrument.InputInfo.Urv;
            double inputLrv = result.DUTInstrument.InputInfo.Lrv;
            double outputUrv = result.DUTInstrument.OutputInfo.Urv;
            double outputLrv = result.DUTInstrument.OutputInfo.Lrv;
            double value = oriValue;
            //是否线性关系

            double inputScale = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv; // 输入量程
            double outputScale = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;// 输出量程

            // With equal spans no scaling is needed, so the raw difference in engineering units is
            // returned, not a percent; two zero spans also land here and return a difference
            // rather than NaN.
            if (inputScale == outputScale)
            {
                return OutputValue - oriValue;
            }

            else if (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear)
            {
                // && binds tighter than ||, so every Transmitter qualifies, while a
                // DigitalThermometer must also be a DIInstrumentDigitGauge with IsOutEnable; the
                // is test runs before the cast.
                if (result.DUTInstrument.Category == InstrumentCategory.Transmitter
                    || result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && result.DUTInstrument is DIInstrumentDigitGauge && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable)
                {
                    if (inputScale != 0)
                    {
                        if (outputScale != 0)
                        {
                            // Expected output is outputLrv plus the reading's offset from inputLrv
                            // scaled by the span ratio. Example: input 0..100 and output 4..20
                            // with oriValue 50 give 4 + 0.16 * 50 = 12; an OutputValue of 12.16
                            // leaves a = 0.16, and 0.16 / 16 * 100 = 1 percent.
                            double a = (OutputValue - outputScale / inputScale * (oriValue - inputLrv) - outputLrv);
                            return a / outputScale * 100;
                        }
                        else
                        {

                            return double.NaN;

                        }
                    }


                    else
                    {
                        // With a zero input span there is no ratio to apply, so the reading is
                        // compared with the output directly and only scaled to output span.
                        if (outputScale != 0)
                        {
                            return (OutputValue - oriValue) / outputScale * 100;

                        }
                        else
                        {

                            return double.NaN;
                        }
                    }
                }



               
                else
                {
                    // Linear instruments of other categories are not mapped between ranges;
                    // OutputValue and oriValue are compared directly and the difference is given
                    // as a percent of output span.
                    if (outputScale != 0)
                    {
                        return (OutputValue - oriValue) / outputScale * 100;

                    }
                    else
                    {

                        return double.NaN;
                    }
                }

            }

            else
            {
                // Example: input 0..100 and output 4..20 with value 25 give sqrt(0.25) = 0.5, so
                // the expected output is 4 + 0.5 * 16 = 12. Math.Sign throws ArithmeticException
                // for a NaN argument, and the catch turns that into NaN.
                try
                {
                    // Floating-point division does not throw, so this catch only guards against
                    // exceptions from the property reads. The expected output is outputLrv plus
                    // the square root of the input fraction times the output span; Math.Sign keeps
                    // it on the reading's side of inputLrv and gives 0 at inputLrv.
                    double percent =
                        outputLrv + Math.Sqrt(Math.Abs(value - inputLrv) / (inputUrv - inputLrv)) * (outputUrv - outputLrv) * Math.Sign(value - inputLrv);

                    // The deviation of the measured output is a percent of output span, as in the
                    // linear branch.
                    return (OutputValue - percent) / outputScale * 100;
                }
                catch
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// 换算数字表
        /// </summary>
        /// <param name="OutputValue"></param>
        /// <param name="oriValue"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public double TempToElecValueWithDigitalThermometer(double OutputValue, double oriValue, DIResult result)
        {

            // For a digital thermometer with analog output enabled, the measured value is read
            // against AnalogOutputInfo instead of OutputInfo, and the result is a percent of input
            // span rather than output span.
            double inputUrv = result.DUTInstrument.InputInfo.Urv;
            double inputLrv = result.DUTInstrument.InputInfo.Lrv;
            double outputUrv = result.DUTInstrument.OutputInfo.Urv;
            double outputLrv = result.DUTInstrument.OutputInfo.Lrv;
            double value = oriValue;
            //是否线性关系

            double inputScale = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv; // 输入量程
            double outputScale = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;// 输出量程

            if ((result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer) && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable && inputScale != 0)
            {
                outputScale = ((DIInstrumentDigitGauge)result.DUTInstrument).AnalogOutputInfo.Urv - ((DIInstrumentDigitGauge)result.DUTInstrument).AnalogOutputInfo.Lrv;
                outputUrv = ((DIInstrumentDigitGauge)result.DUTInstrument).AnalogOutputInfo.Urv;
                outputLrv = ((DIInstrumentDigitGauge)result.DUTInstrument).AnalogOutputInfo.Lrv;
                // The measured analog OutputValue is converted back into input units and compared
                // with the reference. Example: input 0..100 and analog 4..20 with OutputValue
                // 12.32 give tempValue = 8.32 * 100 / 16 = 52; with oriValue 50 the result is 2 /
                // 100 * 100 = 2 percent.
                double tempValue = inputLrv + (OutputValue - ((DIInstrumentDigitGauge)result.DUTInstrument).AnalogOutputInfo.Lrv) * inputScale / outputScale;

                return (tempValue - oriValue) / inputScale * 100;
            }
            else if (inputScale == outputScale)
            {
                return OutputValue - oriValue;
            }

            else if (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear || (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer) && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable)
            {
                if (result.DUTInstrument.Category == InstrumentCategory.Transmitter
                    || result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && result.DUTInstrument is DIInstrumentDigitGauge && ((DIInstrumentDigitGauge)result.DUTInstrument).IsOutEnable)
                {
                    if (inputScale != 0)
                    {
                        if (outputScale != 0)
                        {
                            // The reading is mapped linearly onto the output range, and the
                            // deviation of the measured output from it is returned as a percent
                            // of output span, as in the matching branch in TempToElecValue.
                            double tempValue = outputLrv + (value - inputLrv) / (inputUrv - inputLrv) * (outputUrv - outputLrv);

                            return (OutputValue - tempValue) / outputScale * 100;
                        }
                        else
                        {

                            return double.NaN;

                        }
                    }


                    else
                    {
                        if (outputScale != 0)
                        {
                            return (OutputValue - oriValue) / outputScale * 100;

                        }
                        else
                        {

                            return double.NaN;
                        }
                    }
                }



                else
                {
                    if (outputScale != 0)
                    {
                        return (OutputValue - oriValue) / outputScale * 100;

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
                    // The sign factor (value - inputLrv) / Math.Abs(value - inputLrv) is a
                    // floating-point division, so when value equals inputLrv it yields NaN, which
                    // is returned normally rather than through the catch.
                    double percent =
                        (outputLrv + Math.Sqrt(Math.Abs(value - inputLrv) / (inputUrv - inputLrv) * (outputUrv - outputLrv)) * (value - inputLrv) / Math.Abs(value - inputLrv) - value) / outputScale;

                    // The last factor likewise carries the sign of percent - outputLrv into the
                    // result.
                    return inputLrv + (percent - outputLrv) * (percent - outputLrv) / (outputUrv - outputLrv) * (inputUrv - inputLrv) * (percent - outputLrv) / Math.Abs(percent - outputLrv);

                }
                catch
                {
                    return double.NaN;
                }
            }
        }


        /// <summary>
        /// 数字表应用场景，考虑自身量程与模拟输出量程的量程比，得到相对误差
        /// </summary>
        /// <param name="MaxErrorSetPoint"></param>
        /// <param name="result"></param>
        /// <param name="MaxErrorReferValue"></param>
        /// <param name="demical"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public string GetAllowedError(double MaxErrorSetPoint, DIResult result, double MaxErrorReferValue, int demical, double value)
        {
            // maxError stays null unless a branch parses a limit, and a null limit is reported as
            // "----".
            double? maxError = null;
            List<double> SegmentPoint = new List<double>();
            double valuetemp = 0;
            //1、未设置最大误差,赋空值
            if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN)
            {
                double MaxErrorResult;
                // NumberStyles.Any with the invariant culture accepts '.' as the decimal point
                // whatever the machine's culture, so Accuracy is read that way.
                if (double.TryParse
               (result.DUTInstrument.Accuracy, NumberStyles.Any,
                                  CultureInfo.InvariantCulture,
                                  out MaxErrorResult))
                {
                    maxError = MaxErrorResult;
                }
                else
                {
                    maxError = null;
                }

                if (maxError != null)
                {
                    // Math.Round rounds midpoints to even by default, and the concatenation
                    // formats the number with the current culture.
                    return Math.Round((double)maxError, demical) + "%";
                }
                else
                {
                    return "----";
                }
            }
            else if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.ABSOLUTE
                   && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null)
            {
                SegmentPoint.AddRange(result.DUTInstrument.ErrorDataInfo.SegmentPoints);
                int index = -1;
                // index counts the segment points strictly below the set point, which selects the
                // segment the set point lies in. Example: points 0, 50 and 100 with set point 60
                // give index 2, so SegmentErrorStrs[1] is used.
                index = SegmentPoint.FindAll(t => t < MaxErrorSetPoint).Count();

                //0点后面要加0错误，赋空值作debug使用
                if (index < 1)
                {
                    // A set point at or below the first point counts zero points, so it falls back
                    // to the first segment's string.
                    maxError = null;
                    index = 1;
                }


                // If index exceeds the number of segment strings, Error stays empty, no numbers
                // are found, and the method returns "----".
                string Error = string.Empty;
                //debug使用，保证数据正确
                if (index <= result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Length && (index - 1 >= 0))
                {
                    Error = result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[index - 1];

                }

                //找出字符串中的两个数值，通过定标计算得出最大误差
                List<string> tempListError = Regex.Split(Error, "[^\\d.\\d]").OfType<string>().ToList().FindAll(t => !String.IsNullOrEmpty(t));
                //尝试切换计算方法
                List<double> tempDouble = tempListError.Select(t => double.TryParse(t, NumberStyles.Any,
                                  CultureInfo.InvariantCulture,
                                  out valuetemp) ? valuetemp : double.NaN).ToList().FindAll(a => !double.IsNaN(a));



                //如果是绝对误差
                if (tempListError.Count == 1 && !Error.Contains("t") && !Error.Contains("T"))
                {
                    // The split pattern's class keeps only digits and '.', so every other
                    // character, including '-' and '±', separates numbers. A single number with no
                    // t in the string is an absolute limit; for example "0.5" gives 0.5.
                    maxError = tempDouble[0];



                }
                // 基本误差
                else if (tempListError.Count == 1)
                {
                    // A single number with t scales the reference value; for example "0.005t" with
                    // MaxErrorReferValue 200 gives 1.
                    maxError = MaxErrorReferValue * tempDouble[0];

                }
                //两个分项误差
                else if (tempListError.Count == 2)
                {
                    // Two numbers are a fixed part plus a part proportional to the reference; for
                    // example "0.2+0.005t" with 200 gives 0.2 + 1 = 1.2. Three or more numbers
                    // leave maxError null.
                    maxError = tempDouble[0] + MaxErrorReferValue * tempDouble[1];
                }


                if (maxError != null)
                {
                    return Math.Round((double)maxError, demical)  + DataUnit;
                }
                else
                {
                    return "----";
                }
            }
            else
            {
                // Reached for every other error type and for ABSOLUTE without segment points. The
                // limit is Accuracy as a percent of output span; for example output 4..20 with
                // Accuracy 0.5 gives 16 * 0.5 * 0.01 = 0.08.
                double MaxErrorResult;
                //读取定标误差的精度
                if (double.TryParse
              (result.DUTInstrument.Accuracy, NumberStyles.Any,
                                 CultureInfo.InvariantCulture,
                                 out MaxErrorResult))
                {
                    //关联模拟输出出量程，在calinstrument中，重新申明这个函数
                    //等比例计算

                    maxError = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * MaxErrorResult*0.01;
                }
                // An Accuracy that does not parse leaves maxError null.
                if (maxError != null)
                {
                    return Math.Round((double)maxError, demical)  + DataUnit;
                }

                else
                {
                    return  "----";
                }
            }
        }
    }
}
