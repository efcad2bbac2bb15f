/*
 * Builds the process-test rows of a list view, computes each reading's error, and formats the
 * allowed-error text shown for a device under test. AddProcessData walks the readings of one
 * DIProcessResultPoint. For each reading it adds a row and fills the caller's parallel lists, and
 * it gets the error from TempToElecValue or TempToElecValueWithDigitalThermometer, depending on
 * the instrument category and the pass index. GetAllowedError and GetRTDDialGaugeAllowedError turn
 * the instrument's error settings into a tolerance string. They append the shared DataUnit to
 * absolute values and return "----" when nothing can be computed. The decimal counts are passed by
 * ref so the caller keeps them between points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Common;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Port;

using Selbera.Comm.Devices.PCB.Task.Serialization;
using torlaRia.Main.Instrument.Devices.PCBEx;

using Selbera.Comm.Devices.PCB.Task;
using System.Text.RegularExpressions;
using torlaRia.Main.Common;
using torlaRia.Main.Common.Helper;
using torlaRia.Main.IO.Xml.Common;
using torlaRia.Main.Device.InstrumentParams;
using torlaRia.Main.Common.Operator;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using torlaRia.Main.Base;
using Selbera.NPOI.HSSF.Record;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using torlaRia.Main.Config.Config;
using Selbera.NPOI;
using Selbera.Comm.Devices.PCB.Task.Types;
using torlaRia.Main.Resource;
using Selbera.Drivers.DriverInstaller;
using torlaRia.Main.Instrument.Common;
using DynamicDataDisplay;
using WF = System.Windows;
using System.Globalization;

using Selbera.Domain.Response;
using Selbera.Domain.Util;
using Selbera.Domain.Conditions;
using torlaRia.Main.Device;
using torlaRia.Main.Core;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class IPCBInstrument : Form
    {
        /// <summary>
        /// Unit suffix appended to absolute allowed-error strings. It is not used for span-relative
        /// results, which end in "%" instead.
        /// </summary>
        public string DataUnit
        {
            get;set;
        }
        /// <summary>
        /// Adds one row per reading of the point. The set value, the reference input and the output
        /// reading are each appended to their list for every row, so SetPointLsit, ReferValueLsit
        /// and ValueLsit stay index-aligned. Each error goes to exactly one of ErrorLsit or
        /// ErrorLsitForDig2.
        /// </summary>
        void AddProcessData(DIResult result, List<ListViewItem> viewItemList,bool IsRoundTrip,
            List<double> SetPointLsit, List<double> ReferValueLsit, List<double> ValueLsit
        ,List<double> ErrorLsit, List<double> ErrorLsitForDig2
                ,ref int demicalOutPut, ref int demicalInput, int i, ListViewGroup GroupCycle, ref int valueCount, DIProcessResultPoint item)
        {
            // Inputs and outputs are read at the same index, so OutputProcessValues and both
            // decimal arrays are expected to be at least as long as InputProcessValues.
            for (int id = 0; id < item.InputProcessValues.Length; id++)
            {
                // A NaN input means there is no reading at that slot. Nothing is added for it to
                // the rows or to any list, so the lists only hold real readings.
                if (double.IsNaN(item.InputProcessValues[id]))
                    continue;
                ///添加数据来回程等
                if (!double.IsNaN((int)item.OutputDecimals) && !double.IsInfinity((int)item.OutputDecimals))
                {
                    demicalOutPut = item.OutputDecimals;
                }
                // Decimals are refreshed inside the loop, so the ref values the caller sees
                // afterwards come from this point. demicalInput keeps its earlier value when
                // InputDecimals is NaN or infinite.
                if (!double.IsNaN(item.InputDecimals) && !double.IsInfinity(item.InputDecimals))
                {
                    demicalInput = (int)item.InputDecimals;
                }
                // Set to the full array length, NaN slots included, not to the number of rows
                // added.
                valueCount = item.InputProcessValues.Length;
                // The first column is left blank. The sub-items are, in order: direction, set
                // value, input reading, output reading and error.
                ListViewItem lvi = new ListViewItem(GroupCycle);
                lvi.Text = string.Empty;
                string round = string.Empty;
                // Round-trip tests label each row Up or Down from the point's ProcessDirection.
                // Single-trip tests use one fixed label.
                if (IsRoundTrip)
                {
                    round = ((DIResultPoint)item).ProcessDirection == ProcessDirection.UP ? iResource.GetString("Up") : iResource.GetString("Down");
                }
                else
                {
                    round = iResource.GetString("SingleTrip");
                }
                lvi.SubItems.Add(GetValidValue(round));
                /// 加设定值
                lvi.SubItems.Add(GetValidValue(item.SetValue, item.SetValueDecimals));
                lvi.SubItems.Add(GetValidValue(item.InputProcessValues[id], item.InputProccessDecimals[id]));
                lvi.SubItems.Add(GetValidValue(item.OutputProcessValues[id], item.OutputProccessDecimals[id]));
                ValueLsit.Add(item.OutputProcessValues[id]);
                SetPointLsit.Add(item.SetValue);
                ReferValueLsit.Add(item.InputProcessValues[id]);
                double allowedError = double.NaN;
                // A digit meter with analog output enabled uses the digital-thermometer conversion
                // on the second pass (i == 1); both conversions take the per-slot output reading.
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && i == 1))
                {
                    allowedError = TempToElecValueWithDigitalThermometer(item.OutputProcessValues[id], item.InputValue, result);
                }
                else
                {
                    allowedError = TempToElecValue(item.OutputProcessValues[id], item.InputProcessValues[id], result);
                }
                double error;
                // The input and output spans decide which decimal count rounds the error. For
                // example, 0–100 input against 4–20 output (spans 100 and 16) rounds with
                // demicalInput. Equal spans round with demicalOutPut, because the error is then a
                // plain difference in the same units.
                double urv2Lrv = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
                double urv3Lrv = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
                if (urv2Lrv != urv3Lrv)
                {
                    error = Math.Round(allowedError, demicalInput);
                }
                else
                {
                    error = Math.Round(allowedError, demicalOutPut);
                }
                // Uses the same test as the conversion choice above, so errors from the
                // digital-thermometer conversion always go to the second list.
                if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer
                    && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && i == 1)
                {
                    ErrorLsitForDig2.Add(error);
                }
                else
                {
                    ErrorLsit.Add(error);
                }
                // The error is displayed with demicalInput even when it was rounded with
                // demicalOutPut.
                lvi.SubItems.Add(GetValidValue(error, demicalInput));
                viewItemList.Add(lvi);
            }
        }
        /// <summary>
        /// 将温度类型转换成电压/电流类型
        /// </summary>
        /// <param name="OutputValue"></param>
        /// <param name="oriValue"></param>
        /// <returns></returns>
        public double TempToElecValue(double OutputValue, double oriValue, DIResult result)
        {
            // Returns the reading's error. When the spans are equal it is the raw difference in
            // signal units. Otherwise it is a percentage of the output span, or NaN when that span
            // is zero.
            double URV = result.DUTInstrument.InputInfo.Urv;
            double LRV = result.DUTInstrument.InputInfo.Lrv;
            double OutputURV = result.DUTInstrument.OutputInfo.Urv;
            double OutputLRV = result.DUTInstrument.OutputInfo.Lrv;

            double E100Value = oriValue;

            double urv2Lrv = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
            double urv3Lrv = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;
            // Equal spans are taken to mean that input and output share units. The error is then
            // the plain difference, not a percentage.
            if (urv2Lrv == urv3Lrv)
            {
                return OutputValue - oriValue;
            }
            else
            {
                if (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear)
                {
                    ///  检仪为温度指示调节仪时，允差=|（输出值相对应的电信号-输入标准信号）/量程|*100%
                    if (result.DUTInstrument.Category == InstrumentCategory.TemperatureController || (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer /*如果是数显表类型则要区分有没有模拟量输出*/&& result.DUTInstrument is DIInstrumentDigitGauge && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable))
                    {
                        if (urv2Lrv != 0)
                        {
                            if (urv3Lrv != 0)
                            {
                                // Maps the reference input linearly onto the output range and
                                // subtracts that expected signal from the reading. Example: input
                                // 0–100, output 4–20, reference 50 gives an expected 4 + 16/100·50
                                // = 12. A reading of 12.08 leaves 0.08, and 0.08/16·100 = 0.5%.
                                double jbalue = OutputValue - urv3Lrv / urv2Lrv * (oriValue - LRV) - OutputLRV;

                                return jbalue / urv3Lrv * 100;
                            }
                            else
                            {
                                return double.NaN;
                            }
                        }
                        else
                        {
                            // With a zero input span no linear mapping is possible, so the reading
                            // is compared directly with the reference and scaled by the output
                            // span.
                            if (urv3Lrv != 0)
                            {
                                return (OutputValue - oriValue) / urv3Lrv * 100;
                            }
                            else
                            {
                                return double.NaN;
                            }
                        }
                    }
                    else
                    {
                        // For other linear categories the reference is not mapped onto the output
                        // range. The direct difference is taken as a percentage of the output
                        // span.
                        if (urv3Lrv != 0)
                        {
                                return (OutputValue - oriValue) / urv3Lrv * 100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                }
                else /// 非线性
                {
                    // Square-root transfer. The expected output is OutputLRV +
                    // √(|input−LRV|/span)·outputSpan, signed by input−LRV. Example: input 0–100,
                    // output 4–20, reference 25 gives 4 + 0.5·16 = 12. A reading of 12.16 then
                    // gives 0.16/16·100 = 1%.
                    try
                    {
                        ///2、	ΔT=|f(T0-H)•(V120-V0）/（V1-V0)|；输出值的换算值的反函数

                        double dt = OutputLRV + Math.Sqrt(Math.Abs(E100Value - LRV) / (URV - LRV)) * (OutputURV - OutputLRV) * Math.Sign(E100Value - LRV);
                        // The reading less the expected output, as percent of output span.
                        return (OutputValue - dt) / urv3Lrv * 100;

                    }
                    catch
                    {
                        // Any exception gives NaN. Math.Sign throws when its argument is NaN, so a
                        // NaN reference lands here.
                        return double.NaN;
                    }
                }
            }
        }
        /// <summary>
        /// 将温度类型转换成电压/电流类型
        /// </summary>
        /// <param name="OutputValue"></param>
        /// <param name="oriValue"></param>
        /// <returns></returns>
        public double TempToElecValueWithDigitalThermometer(double OutputValue, double oriValue, DIResult result)
        {
            // Used for the second pass of a digit meter with analog output. That pass is passed
            // the point's InputValue as oriValue, not a per-slot input.
            double URV = result.DUTInstrument.InputInfo.Urv;
            double LRV = result.DUTInstrument.InputInfo.Lrv;
            double OutputURV = result.DUTInstrument.OutputInfo.Urv;
            double OutputLRV = result.DUTInstrument.OutputInfo.Lrv;

            double E100Value = oriValue;

            double urv2Lrv = result.DUTInstrument.InputInfo.Urv - result.DUTInstrument.InputInfo.Lrv;
            double urv3Lrv = result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv;

            // The early branch uses the analog output range. It converts the reading back into
            // input units and returns the error as a percentage of the input span.
            if (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer
                    && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && urv2Lrv != 0)
            {
                // These reassignments only affect this branch, since it always returns.
                urv3Lrv = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv - (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv;
                OutputURV = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv;
                OutputLRV = (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv;

                /// 这个信号中要减掉最小信号值
                double value = (OutputValue - (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv) * urv2Lrv / urv3Lrv;
                // Example: input 0–100, analog 4–20, reading 12.08 and reference 50 give
                // (12.08−4)·100/16 = 50.5 in input units. Then (50.5 − 50)/100·100 = 0.5%. A zero
                // analog span makes the double division give infinity or NaN rather than throw.
                return ((value - (oriValue - LRV)) / urv2Lrv * 100);
            }
            // Only reached when the early branch did not apply, for example with a zero input span
            // or another category. Equal spans again give the raw difference.
            if (urv2Lrv == urv3Lrv)
            {
                return OutputValue - oriValue;
            }
            else
            {
                /// 输出值-输入参考值
                if (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear
                    || (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer
                    && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable))
                {
                    if (result.DUTInstrument.Category == InstrumentCategory.TemperatureController || (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer /*如果是数显表类型则要区分有没有模拟量输出*/&& result.DUTInstrument is DIInstrumentDigitGauge && (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable))
                    {
                        if (urv2Lrv != 0)
                        {
                            if (urv3Lrv != 0)
                            {
                                // This branch returns the reference mapped linearly onto the
                                // output range, which is the expected output signal. The reading
                                // is not used here, so the value is not an error percentage.
                                // Example: reference 50 on 0–100 to 4–20 gives 12.
                                double jbalue = OutputLRV + (E100Value - LRV) / (URV - LRV) * (OutputURV - OutputLRV);

                                return jbalue;
                            }
                            else
                            {
                                return double.NaN;
                            }
                        }
                        else
                        {
                            // With a zero input span the reading is compared directly with the
                            // reference, as a percentage of the output span.
                            if (urv3Lrv != 0)
                            {
                                return (OutputValue - oriValue) / urv3Lrv * 100;
                            }
                            else
                            {
                                return double.NaN;
                            }
                        }
                    }
                    else
                    {
                        if (urv3Lrv != 0)
                        {
                                return (OutputValue - oriValue) / urv3Lrv * 100;
                        }
                        else
                        {
                            return double.NaN;
                        }
                    }
                }
                else  /// 非线性
                {
                    // Non-linear case. The sign of input−LRV comes from dividing by its absolute
                    // value, so at input == LRV that term is NaN (0/0) and no exception is raised.
                    try
                    {
                        ///2、	ΔT=|f(T0-H)•(V120-V0）/（V1-V0)|；输出值的换算值的反函数

                        double dt = (OutputLRV + Math.Sqrt(Math.Abs(E100Value - LRV) / (URV - LRV) * (OutputURV - OutputLRV)) * (E100Value - LRV) / Math.Abs(E100Value - LRV) - E100Value) / urv3Lrv;

                        // Squares dt−OutputLRV, rescales it from the output span to the input
                        // span, and restores the sign by dividing by its absolute value. The
                        // result is offset from LRV.
                        return LRV + (dt - OutputLRV) * (dt - OutputLRV) / (OutputURV - OutputLRV) * (URV - LRV) * (dt - OutputLRV) / Math.Abs(dt - OutputLRV);

                    }
                    catch
                    {
                        // Only exceptions reach here; NaN and infinity from the double arithmetic
                        // pass through unchanged.
                        return double.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the tolerance from ResultErrorType. Span-relative accuracy is returned as "N%",
        /// segmented absolute errors as a value plus DataUnit, and any other type as accuracy times
        /// output span plus DataUnit. The rounded number is converted with the current culture when
        /// concatenated.
        /// </summary>
        public string GetAllowedError(double MaxErrorSetPoint, DIResult result,double MaxErrorReferValue, int demical, double value)
        {
            double? allowedError = null;
            List<double> segnums = new List<double>();
            double o = 0;
            // The Accuracy text is parsed with the invariant culture, so it must use "." as its
            // decimal separator. Unparsable text yields "----".
            if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == Selbera.Comm.Devices.PCB.Task.Types.ErrorType.RELATIVETOSPAN)
            {
                double constDegee;
                /// 从参数中计算
                if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out constDegee))
                {
                    allowedError = constDegee;
                }
                if (allowedError != null)
                {
                    return Math.Round((double)allowedError, demical) + "%";
                }
                else
                {
                    return "----";
                }
            }
            else if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == Selbera.Comm.Devices.PCB.Task.Types.ErrorType.ABSOLUTE
                    && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null)
            {
                // Segment points are the boundaries between error segments. SegmentErrorStrs holds
                // one error expression per segment.
                segnums.AddRange(result.DUTInstrument.ErrorDataInfo.SegmentPoints);
                /// 计算在区间设定值是哪个段的，就要及决定使用哪个误差描述系数来表达当前的误差范围啦啊~
                int segIndex = -1;
                // The segment is the count of boundaries strictly below the set point, used as a
                // 1-based index. Example: boundaries [0, 100] with set point 150 give 2, the
                // second string. A set point of 0 gives 0, which is moved to segment 1.
                segIndex = segnums.FindAll(t => t < MaxErrorSetPoint).Count();
                if (segIndex < 1 )
                {
                    allowedError = null;
                    segIndex = 1;
                }
                /// 这里解决ArgumentOutOfRangeException错误问题
                string segErrList = string.Empty;
                // An index past the end of SegmentErrorStrs leaves the expression empty, which
                // ends in "----".
                if (segIndex <=result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Length && (!(segIndex - 1 < 0)))
                {
                    segErrList = result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[segIndex - 1];
                }

               
                // Splits on every character that is not a digit or ".", so only unsigned number
                // runs remain. Example: "0.5+0.005t" gives "0.5" and "0.005"; signs and ± are
                // dropped.
                var secngon = Regex.Split(segErrList, "[^\\d.\\d]").ToList().FindAll(t => !string.IsNullOrEmpty(t));
                /// 记录误差数字：

                var result_value = (from t in secngon
                                    select double.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out o) ? o : double.NaN).ToList().FindAll(a => !double.IsNaN(a));
                // One number with no t/T in the expression is a fixed tolerance.
                if (secngon.Count == 1 && (!segErrList.Contains("t") && !segErrList.Contains("T")))
                {
                    allowedError = result_value[0];
                }
                else if (secngon.Count == 1)
                {
                    // One number together with a t or T is scaled by MaxErrorReferValue. Example:
                    // "0.005t" with reference 100 gives 0.5.
                    allowedError = MaxErrorReferValue * result_value[0];
                }
                else if (secngon.Count == 2)
                {
                    // Two numbers are read as constant + coefficient·reference. Example:
                    // "0.5+0.005t" with reference 100 gives 0.5 + 0.5 = 1.0. Three or more numbers
                    // leave the result null, so the method returns "----".
                    allowedError = result_value[0] + MaxErrorReferValue * result_value[1];
                }
                if (allowedError != null)
                {
                    return Math.Round((double)allowedError, demical) + DataUnit;
                }
                else
                {
                    return "----";
                }

            }
            else
            {
                // Also reached for ABSOLUTE when SegmentPoints is null. Example: output 4–20 with
                // accuracy 0.5 gives 16·0.5·0.01 = 0.08.
                double constDegee;
                /// 从参数中计算
                if (double.TryParse(result.DUTInstrument.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out constDegee))
                {
                    allowedError = (result.DUTInstrument.OutputInfo.Urv - result.DUTInstrument.OutputInfo.Lrv) * constDegee * 0.01;
                }
                if (allowedError != null)
                {
                    /// 容差值应该要带单位等
                    return Math.Round((double)allowedError, demical) + DataUnit;
                }
                else
                {
                    return "----";
                }
            }
        }
        /// <param name="value">仪表示值</param>
        public string GetRTDDialGaugeAllowedError(double MaxErrorSetPoint, DIResult result, double MaxErrorReferValue, int demical, double value)
        {
            // Same rules as GetAllowedError, but read from the RTD dial gauge's own error settings
            // and accuracy.
            DIInstrumentRTDDialGauge newResult = result.DUTInstrument as DIInstrumentRTDDialGauge;
            if (newResult != null)
            {
                double? allowedError = null;
                List<double> segnums = new List<double>();
                double o = 0;
                // Span-relative accuracy is parsed from the Accuracy text, as in GetAllowedError,
                // not from DialAccurary.
                if (newResult.DialErrorDataInfo.ResultErrorType == Selbera.Comm.Devices.PCB.Task.Types.ErrorType.RELATIVETOSPAN)
                {
                    double constDegee;
                    /// 从参数中计算
                    if (double.TryParse(newResult.Accuracy, NumberStyles.Any, CultureInfo.InvariantCulture, out constDegee))
                    {
                        allowedError = constDegee;
                    }
                    if (allowedError != null)
                    {
                        return Math.Round((double)allowedError, demical) + "%";
                    }
                    else
                    {
                        return "----";
                    }
                }
                else if (newResult.DialErrorDataInfo.ResultErrorType == Selbera.Comm.Devices.PCB.Task.Types.ErrorType.ABSOLUTE
                        && newResult.DialErrorDataInfo.SegmentPoints != null)
                {
                    segnums.AddRange(newResult.DialErrorDataInfo.SegmentPoints);
                    /// 计算在区间设定值是哪个段的，就要及决定使用哪个误差描述系数来表达当前的误差范围啦啊~
                    int segIndex = -1;
                    // Segment lookup as in GetAllowedError: the count of boundaries below the set
                    // point, with a minimum of 1.
                    segIndex = segnums.FindAll(t => t < MaxErrorSetPoint).Count();
                    if (segIndex < 1)
                    {
                        allowedError = null;
                        segIndex = 1;
                    }
                    /// 这里解决ArgumentOutOfRangeException错误问题
                    string segErrList = string.Empty;
                    if (segIndex <= newResult.DialErrorDataInfo.SegmentErrorStrs.Length && (!(segIndex - 1 < 0)))
                    {
                        segErrList = newResult.DialErrorDataInfo.SegmentErrorStrs[segIndex - 1];
                    }


                    var secngon = Regex.Split(segErrList, "[^\\d.\\d]").ToList().FindAll(t => !string.IsNullOrEmpty(t));
                    /// 记录误差数字：

                    var result_value = (from t in secngon
                                        select double.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out o) ? o : double.NaN).ToList().FindAll(a => !double.IsNaN(a));
                    // The expression is parsed as in GetAllowedError: one number is fixed, one
                    // number with t/T is scaled by MaxErrorReferValue, and two numbers are
                    // constant + coefficient·reference.
                    if (secngon.Count == 1 && (!segErrList.Contains("t") && !segErrList.Contains("T")))
                    {
                        allowedError = result_value[0];
                    }
                    else if (secngon.Count == 1)
                    {
                        allowedError = MaxErrorReferValue * result_value[0];
                    }
                    else if (secngon.Count == 2)
                    {
                        allowedError = result_value[0] + MaxErrorReferValue * result_value[1];
                    }
                    if (allowedError != null)
                    {
                        return Math.Round((double)allowedError, demical) + DataUnit;
                    }
                    else
                    {
                        return "----";
                    }

                }
                else
                {
                    /// 从参数中计算
                    allowedError = (newResult.OutputInfo.Urv - newResult.OutputInfo.Lrv) * newResult.DialAccurary * 0.01;
                    // The fallback uses the numeric DialAccurary directly against the output span,
                    // with no text parsing.
                    if (allowedError != null)
                    {
                        /// 容差值应该要带单位等
                        return Math.Round((double)allowedError, demical) + DataUnit;
                    }
                    else
                    {
                        return "----";
                    }
                }
            }
            // An empty string, not "----", signals that the instrument is not an RTD dial gauge.
            return string.Empty;
        }
    }
}
