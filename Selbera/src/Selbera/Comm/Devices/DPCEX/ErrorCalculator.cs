// The error calculations of the DPCEX tasks and quick tests, written from their callers (iDPCEX): the
// calculator is set up with the ranges and the transfer function of the instrument (Initialize, or the
// constructor), then each static method reads its points against that set-up.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selbera.Comm.Devices.DPCEX
{
    /// <summary>
    /// The ideal output of an input: the input's fraction of its range, through the transfer function, on the
    /// output range. limitInput keeps a fraction below 0 at 0 where the square root is taken.
    /// </summary>
    public class TStandardXferFunction
    {
        private readonly TransferFunction _function;
        private readonly TRange _input;
        private readonly TRange _output;
        private readonly bool _limitInput;

        public TStandardXferFunction(TransferFunction function, TRange input, TRange output, bool limitInput)
        {
            _function = function;
            _input = input;
            _output = output;
            _limitInput = limitInput;
        }

        public double Output(double input)
        {
            double ratio = (input - _input.lRV) / (_input.uRV - _input.lRV);
            if (_function == TransferFunction.SqrtRoot)
                ratio = Math.Sqrt(_limitInput && ratio < 0 ? 0 : ratio);
            return _output.lRV + ratio * (_output.uRV - _output.lRV);
        }

        /// <summary>The input whose ideal output is output.</summary>
        public double Input(double output)
        {
            double ratio = (output - _output.lRV) / (_output.uRV - _output.lRV);
            if (_function == TransferFunction.SqrtRoot)
                ratio = _limitInput && ratio < 0 ? 0 : ratio * ratio;
            return _input.lRV + ratio * (_input.uRV - _input.lRV);
        }
    }

    public class ErrorCalculator
    {
        private static TRange _inputRange;
        private static TRange _outputRange;
        private static TStandardXferFunction _xferFunction;

        /// <summary>Sets the calculator up for the given ranges and transfer function.</summary>
        public ErrorCalculator(TRange inputRange, TRange outputRange, TStandardXferFunction xferFunction)
        {
            _inputRange = inputRange;
            _outputRange = outputRange;
            _xferFunction = xferFunction;
        }

        /// <summary>Sets the calculator up for the instrument; false when it lacks a range.</summary>
        public static bool Initialize(Instrument instrument)
        {
            if (instrument == null || instrument.inputRange == null || instrument.outputRange == null)
                return false;
            new ErrorCalculator(instrument.inputRange, instrument.outputRange,
                new TStandardXferFunction(instrument.Transformation, instrument.inputRange, instrument.outputRange, true));
            return true;
        }

        private static double InputSpan
        {
            get { return _inputRange.uRV - _inputRange.lRV; }
        }

        /// <summary>
        /// The error of one point, the input and output taken at their decimals: on the input side (the input
        /// whose ideal output is the output, less the input) or the output side (the output less the ideal
        /// output of the input); in percent of that side's span, or absolute where the tolerance of the
        /// input's segment is Absolute.
        /// </summary>
        public static ErrorResult CalculateError(TError error, double input, int inputDecimals, double output, int outputDecimals)
        {
            input = Math.Round(input, Math.Max(0, Math.Min(15, inputDecimals)));
            output = Math.Round(output, Math.Max(0, Math.Min(15, outputDecimals)));
            double deviation, span;
            if (error.CalType == ErrorCalType.DivideByInput)
            {
                deviation = _xferFunction.Input(output) - input;
                span = InputSpan;
            }
            else
            {
                deviation = output - _xferFunction.Output(input);
                span = _outputRange.uRV - _outputRange.lRV;
            }
            double percent = (input - _inputRange.lRV) / InputSpan * 100;
            SegmentError segment = error.Errors.FirstOrDefault(s => percent >= s.FLower && percent <= s.FUpper) ?? error.Errors.FirstOrDefault();
            bool absolute = segment != null && segment.Tolerance != null && segment.Tolerance.ErrorType == ErrorType.Absolute;
            double value = absolute ? deviation : deviation / span * 100;
            return new ErrorResult { DisplayError = value, AbsoluteError = Math.Abs(value) };
        }

        /// <summary>The largest error of every point, going up and coming down; on a tie the earlier point.</summary>
        public static ErrorResult CalculateMaxError(TError error, List<TProcessPoints> datas, int inputDecimals, int outputDecimals)
        {
            ErrorResult max = new ErrorResult();
            foreach (TProcessPoints cycle in datas)
            {
                foreach (TPoint point in cycle.Ups.Concat(cycle.Downs))
                {
                    ErrorResult e = CalculateError(error, point.Input, inputDecimals, point.Output, outputDecimals);
                    if (e.AbsoluteError > max.AbsoluteError)
                        max = e;
                }
            }
            return max;
        }

        /// <summary>
        /// The largest difference between the error going up and coming down at one test point; the k-th of the
        /// run's points is Ups[k] and, as the downs come highest first, Downs[Downs.Count - 1 - k].
        /// </summary>
        public static ErrorResult CalculateMaxHysteresis(TError error, List<TProcessPoints> datas, List<float> points, int inputDecimals, int outputDecimals)
        {
            ErrorResult max = new ErrorResult();
            foreach (TProcessPoints cycle in datas)
            {
                for (int k = 0; k < points.Count; k++)
                {
                    int down = cycle.Downs.Count - 1 - k;
                    if (k >= cycle.Ups.Count || down < 0)
                        continue;
                    double up = CalculateError(error, cycle.Ups[k].Input, inputDecimals, cycle.Ups[k].Output, outputDecimals).DisplayError;
                    double back = CalculateError(error, cycle.Downs[down].Input, inputDecimals, cycle.Downs[down].Output, outputDecimals).DisplayError;
                    double h = Math.Abs(up - back);
                    if (h > max.AbsoluteError)
                        max = new ErrorResult { DisplayError = h, AbsoluteError = h };
                }
            }
            return max;
        }

        /// <summary>The largest error at the zero point (the first going up) and at full scale (the last going up).</summary>
        public static Tuple<ErrorResult, ErrorResult> CalculateZeroSpanError(TError error, List<TProcessPoints> datas, int inputDecimals, int outputDecimals)
        {
            ErrorResult zero = new ErrorResult();
            ErrorResult full = new ErrorResult();
            foreach (TProcessPoints cycle in datas.Where(c => c.Ups.Count > 0))
            {
                ErrorResult z = CalculateError(error, cycle.Ups[0].Input, inputDecimals, cycle.Ups[0].Output, outputDecimals);
                TPoint last = cycle.Ups[cycle.Ups.Count - 1];
                ErrorResult f = CalculateError(error, last.Input, inputDecimals, last.Output, outputDecimals);
                if (z.AbsoluteError > zero.AbsoluteError)
                    zero = z;
                if (f.AbsoluteError > full.AbsoluteError)
                    full = f;
            }
            return new Tuple<ErrorResult, ErrorResult>(zero, full);
        }

        /// <summary>
        /// A switch tested in cycles: each cycle's Ups[0].Input is where it acted, Downs[0].Input where it reset.
        /// The set-point error is the action point furthest from the set point (absolute and in percent of the
        /// input span), the repeatability the spread of the action points, the dead band the mean distance
        /// between action and reset, its error how far that lies outside the allowed dead zone.
        /// </summary>
        public static SwtichErrorResult CalculateSwitchSetPointError(TError error, double setPoint, TRange deadZone, List<TProcessPoints> datas)
        {
            return SwitchError(setPoint, deadZone, datas.Select(c => Tuple.Create((double)c.Ups[0].Input, (double)c.Downs[0].Input)).ToList());
        }

        /// <summary>As CalculateSwitchSetPointError, for a temperature switch.</summary>
        public static SwtichErrorResult CalculateTemperatureSwitchSetPointError(TError error, double setPoint, TRange deadZone, List<TProcessPoints> datas)
        {
            return CalculateSwitchSetPointError(error, setPoint, deadZone, datas);
        }

        /// <summary>One cycle of a switch: acted at input1, reset at input2 (no dead zone is checked).</summary>
        public static SwtichErrorResult CalculateSwitchSinglePointError(TError error, float setPoint, float input1, float input2)
        {
            return SwitchError(setPoint, null, new List<Tuple<double, double>> { Tuple.Create((double)input1, (double)input2) });
        }

        private static SwtichErrorResult SwitchError(double setPoint, TRange deadZone, List<Tuple<double, double>> cycles)
        {
            SwtichErrorResult result = new SwtichErrorResult();
            if (cycles.Count == 0)
                return result;
            double setpointError = cycles.Select(c => c.Item1 - setPoint).OrderByDescending(d => Math.Abs(d)).First();
            result.SetpointAbsoluteError = setpointError;
            result.SetpointErrorOfSpan = setpointError / InputSpan * 100;
            result.RepeatErrorOfSpan = (cycles.Max(c => c.Item1) - cycles.Min(c => c.Item1)) / InputSpan * 100;
            result.Deadband = cycles.Average(c => Math.Abs(c.Item1 - c.Item2));
            if (deadZone != null)
            {
                if (result.Deadband < deadZone.lRV)
                    result.DeadbandError = result.Deadband - deadZone.lRV;
                else if (result.Deadband > deadZone.uRV)
                    result.DeadbandError = result.Deadband - deadZone.uRV;
            }
            return result;
        }
    }
}
