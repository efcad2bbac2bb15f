/*
 * Reads and writes the pressure settings of an APC device through named text commands. These cover
 * control-range limits, high/low range module selection, per-module sensor type, accuracy, unit
 * and speed, vent valves, standby, absolute-pressure masking, slew rate, self-tune and
 * calibration. Most methods share one loop: execute the command up to RetryCount + 1 times, add
 * each raw result to a list, parse the reply with AnalyseResult, and either return on a recognised
 * reply or record an error code and sleep RetryTimeSpan before the next attempt. The returned
 * response carries every attempt's result plus the last error code. Several methods build on
 * others: the range checks and the range toggle call GetCurrentPressureRangeState, which can fall
 * back on GetPressureRange_HPM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Domain.Mechanics;
using Selbera.Domain;
using Selbera.Comm.Data.APC;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices
{
    public partial class APCBase
    {
        #region IRangeable

        /// <summary>
        /// 获取压力控制量程（上限和下限）
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureControlRange_CurrentSettingRange()
        {
            // Holds the raw result of every attempt, failed or not, so the caller receives the
            // whole exchange and not just the final reply.
            var allresults = new List<iResult>();
            // Starts as a default error code. Each attempt overwrites it through AnalyseResult or
            // with Fault3001, so a failed call reports the cause from its last attempt only.
            var ec = new iErrorCode();
            var target = "OCTRLPRESSURE";
            // One first attempt plus RetryCount retries. With RetryCount 2 the device is queried
            // at most three times.
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // A read carries no arguments; the device answers with the current upper limit,
                // lower limit and unit.
                var result = this.Execute(RWMark.Read, target);
                allresults.Add(result);
                string[] outmessages;
                // The reply is split into outmessages. Indexes 0, 1 and 2 are read below, as the
                // upper limit, lower limit and unit text.
                if (this.AnalyseResult(out outmessages, out ec, result, target, 6, 3, 3))
                {
                    // allvalid collects every parse check so that a single bad field rejects the
                    // whole reply.
                    bool allvalid = true;
                    double upper = double.NaN;
                    double lower = double.NaN;
                    // The || short-circuits, so the lower limit is not parsed when the upper one
                    // already failed. Either failure marks the reply invalid.
                    if (!iAnalyzer.ICStringToDouble(outmessages[0], out upper)
                        || !iAnalyzer.ICStringToDouble(outmessages[1], out lower))
                        allvalid = false;
                    // A unit text that PressureUnit.Parse does not recognise gives
                    // PressureUnit.unknown, which also rejects the reply even if both numbers
                    // parsed.
                    Unit u = PressureUnit.Parse(outmessages[2]);
                    if (u == PressureUnit.unknown)
                        allvalid = false;
                    // A fully valid reply returns at once. A reply that passed AnalyseResult but
                    // held bad fields becomes Fault3001 and the loop tries again.
                    if (allvalid)
                        return new iResponse<PressureRange>(allresults, new PressureRange(upper, lower, u));
                    else
                        ec = iErrorCode.Fault3001;
                }

                // The sleep happens only between attempts, never after the last one, so a call
                // that always fails waits RetryCount times in total.
                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            // Reached only when no attempt produced a valid range. The response has no
            // PressureRange value, only the results and the last error code.
            return new iResponse<PressureRange>(allresults, ec);
        }

        /// <summary>
        /// 设置压力控制量程上限
        /// </summary>
        /// <param name="p">压力控制量程上限</param>
        /// <returns></returns>
        public iResponse SetPressureControlRange_UpperLimit(Pressure p)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CHIGHPRESSURE";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // The limit is converted to kPa first, so the device always receives kPa whatever
                // unit the caller used. The double is then cast to decimal for DecimalToICString;
                // a NaN or out-of-range value throws OverflowException at that cast, before any
                // command is sent.
                var result = this.Execute(RWMark.Write, target, new[] { DataConverter.DecimalToICString((decimal)p.ToUnit(PressureUnit.kPa).Value) });
                allresults.Add(result);
                string outmessage = string.Empty;
                // A write reply is analysed as a single string. Any reply that contains "OK"
                // counts as accepted; every other reply becomes Fault3002 and is retried.
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }

        /// <summary>
        /// 设置压力控制量程下限
        /// </summary>
        /// <param name="p">压力控制量程下限</param>
        /// <returns></returns>
        public iResponse SetPressureControlRange_LowerLimit(Pressure p)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CLOWPRESSURE";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // Same conversion and reply check as the upper-limit setter; only the command
                // target differs. Keep both in step when changing how values are encoded.
                var result = this.Execute(RWMark.Write, target, new[] { DataConverter.DecimalToICString((decimal)p.ToUnit(PressureUnit.kPa).Value) });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }

        #endregion

        #region IIPMStateappable
        /// <summary>
        /// 获取量程状态
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRangeState> GetCurrentPressureRangeState()
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            // The current input pressure module state is read. The reply "0" maps to High and "1"
            // to Low.
            var target = "OCURRENTIPM";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                var result = this.Execute(RWMark.Read, target);
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    switch (outmessage)
                    {
                        case "0":
                            return new iResponse<PressureRangeState>(allresults, PressureRangeState.High);
                        case "1":
                            return new iResponse<PressureRangeState>(allresults, PressureRangeState.Low);
                        // A reply that parses but holds another value becomes Fault3001 and the
                        // loop retries. It does not fall through to the high-pressure probe below.
                        default:
                            ec = iErrorCode.Fault3001;
                            break;
                    }
                }
                else
                {
                    //APC1000只有高压模块 如果读取不到IPMSTATE信息 则认为是高压模块 再读取高压模块量程信息 如果能读到 则视为是高压量程状态
                    if (this.GetPressureRange_HPM().IsCorrect)
                    {
                        // The probe runs only when AnalyseResult itself fails. Its own command
                        // results are not added to allresults. If the probe also fails, the loop
                        // sleeps and repeats both the state read and the probe on the next
                        // attempt.
                        return new iResponse<PressureRangeState>(allresults, PressureRangeState.High);
                    }
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            // On total failure the result is PressureRangeState.UnKnown, together with the last
            // error code.
            return new iResponse<PressureRangeState>(allresults, ec, PressureRangeState.UnKnown);
        }

        /// <summary>
        /// 判定当前是否为高压量程
        /// </summary>
        /// <returns></returns>
        public iResponse IsHighPressureRangeWorking()
        {
            // Reuses the full retry loop of the state read. A successful read of Low is turned
            // into Fault3003, so the response is correct only while High is active.
            var res = this.GetCurrentPressureRangeState();
            if (res.IsCorrect)
            {
                if (res.Result == PressureRangeState.High)
                    return new iResponse(res.Content);
                else
                    return new iResponse(res.Content, iErrorCode.Fault3003);
            }
            else
            {
                // A failed read passes its own error code through unchanged, so a caller can tell
                // a read failure from a wrong range (Fault3003).
                return new iResponse(res.Content, res.ErrorCode);
            }
        }
        /// <summary>
        /// 判定当前是否为低压量程
        /// </summary>
        /// <returns></returns>
        public iResponse IsLowPressureRangeWorking()
        {
            // Mirror of the high-range check: only Low gives a correct response, High gives
            // Fault3003, and read errors pass through.
            var res = this.GetCurrentPressureRangeState();
            if (res.IsCorrect)
            {
                if (res.Result == PressureRangeState.Low)
                    return new iResponse(res.Content);
                else
                    return new iResponse(res.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(res.Content, res.ErrorCode);
            }
        }

        /// <summary>
        /// 设置量程状态
        /// </summary>
        /// <param name="state">量程状态</param>
        /// <returns></returns>
        public iResponse SetTargetPressureRangeState(PressureRangeState state)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CSWITCHRANGE";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // Unlike the other writes, the command is built explicitly from the prefix,
                // address, postfixes and connection encoding. This lets it run under its own
                // iPolicy instead of the default one. The target state is sent as its integer enum
                // value.
                var result = this.Execute(new iConSTCommand(this.Prefix, this.Address, RWMark.Write, target,
                    this.CmdPostfixs, this.CommInstance.Settings.Encoding, new[] { ((int)state).ToString() }),
                    new iPolicy(1500, 400, 1));
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    // The device acknowledges the switch with a reply containing "OK"; any other
                    // reply becomes Fault3002 and the command is sent again.
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }

        /// <summary>
        /// 切换量程状态。
        /// </summary>
        /// <returns></returns>
        public iResponse ChangePressureRangeState()
        {
            // Collects the results of both the state read and the following write, so one response
            // describes the whole toggle.
            List<iResult> allresults = new List<iResult>();
            iErrorCode ec = new iErrorCode();
            var res = this.GetCurrentPressureRangeState();
            // The read results are copied in before any decision, so they are kept even when the
            // read failed.
            allresults.AddRange(res.Content);
            if (res.IsCorrect)
            {
                // High becomes Low and Low becomes High. Any other state that was read without
                // error ends the call here without writing anything, returning the read results
                // with the still-default ec.
                var target = PressureRangeState.UnKnown;
                if (res.Result == PressureRangeState.High)
                    target = PressureRangeState.Low;
                else if (res.Result == PressureRangeState.Low)
                    target = PressureRangeState.High;
                else
                    return new iResponse(allresults, ec);

                // The write runs its own retry loop. The state is not read again afterwards to
                // confirm the switch took effect.
                var res2 = this.SetTargetPressureRangeState(target);
                allresults.AddRange(res2.Content);
                if (res2.IsCorrect)
                {
                    return new iResponse(allresults);
                }
                else
                    ec = res2.ErrorCode;
            }
            else
                ec = res.ErrorCode;
            // Reached on read failure or write failure. ec holds whichever of the two error codes
            // applied.
            return new iResponse(allresults, ec);
        }

        /// <summary>
        /// 切换量程状态到高压状态
        /// </summary>
        /// <returns></returns>
        public iResponse ChangeToHighPressureRangeState()
        {
            // Writes High directly without reading the current state first, so it sends the
            // command even when High is already active.
            return this.SetTargetPressureRangeState(PressureRangeState.High);
        }

        /// <summary>
        /// 切换量程状态到低压状态
        /// </summary>
        /// <returns></returns>
        public iResponse ChangeToLowPressureRangeState()
        {
            // Writes Low directly without reading the current state first, so it sends the command
            // even when Low is already active.
            return this.SetTargetPressureRangeState(PressureRangeState.Low);
        }

        /// <summary>
        /// 针对量程设置压力传感器类型
        /// </summary>
        /// <param name="pressurerangestate">量程（0：高压，1：低压）</param>
        /// <param name="pressuretype">压力类型</param>
        /// <returns></returns>
        public iResponse SetIPMPressureType(PressureRangeState pressurerangestate, PressureType pressuretype)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "OSENS";
            // Selects the index passed as the first argument to Execute: High gives 129, and any
            // other state, including UnKnown, gives 130.
            var indexADD = 0;
            if (pressurerangestate == PressureRangeState.High)
                indexADD = 129;
            else
                indexADD = 130;
            for (int i = 0; i <= this.RetryCount; i++)
            {

                // This Execute overload takes the index and the postfixes explicitly. The sensor
                // type is sent as the text from pressuretype.ToString().
                var result = this.Execute(indexADD, RWMark.Write, target,CmdPostfixs, pressuretype.ToString());
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }

        /// <summary>
        /// 针对量程设置压力传感器精度
        /// </summary>
        /// <param name="pressurerangestate">量程（0：高压，1：低压）</param>
        /// <param name="accuary">精度，例如速度设定6，表示6KHz</param>
        /// <returns></returns>
        public iResponse SetIPMPressureAccuracy( PressureRangeState pressurerangestate, int accuary)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            // Uses the same High/other to 129/130 index choice as the sensor-type setter.
            var target = "OACCY";
            var indexADD = 0;
            if (pressurerangestate == PressureRangeState.High)
                indexADD = 129;
            else
                indexADD = 130;
            for (int i = 0; i <= this.RetryCount; i++)
            {
               
                // The accuracy is sent as plain decimal integer text, for example 6 becomes "6",
                // with no range check on this side.
                var result = this.Execute(indexADD, RWMark.Write, target, this.CmdPostfixs, accuary.ToString());
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }

        /// <summary>
        /// 针对量程设置显示单位（索引）
        /// </summary>
        /// <param name="pressurerangestate">量程（0：高压，1：低压）</param>
        /// <param name="CDPUNITindex">显示单位索引</param>
        /// <returns></returns>
        public iResponse SetIPMUnit(PressureRangeState pressurerangestate, int CDPUNITindex)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            // Uses the same index choice as the other per-module setters. The unit index is sent
            // as decimal integer text.
            var target = "OUNIT";
            var indexADD = 0;
            if (pressurerangestate == PressureRangeState.High)
                indexADD = 129;
            else
                indexADD = 130;
            for (int i = 0; i <= this.RetryCount; i++)
            {
              
                // The unit index is passed through without validation; only the device decides
                // whether it is accepted.
                var result = this.Execute( indexADD,RWMark.Write, target,CmdPostfixs, CDPUNITindex.ToString());//0x81
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }
        #endregion

        #region IIVentable
        /// <summary>
        /// 获取放空阀状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetAutoVentState()
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            // The vent valve state is read: "0" maps to Close and "1" maps to Open.
            var target = "CVENTSTAT";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                var result = this.Execute(RWMark.Read, target);
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    switch (outmessage)
                    {
                        case "0":
                            return new iResponse<OpenCloseState>(allresults, OpenCloseState.Close);
                        case "1":
                            return new iResponse<OpenCloseState>(allresults, OpenCloseState.Open);
                        default:
                            // Any other reply becomes Fault3001 and the read is retried.
                            ec = iErrorCode.Fault3001;
                            break;
                    }
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            // On failure the result is the cast value -1 rather than a named state, so callers
            // must check the error code before using the state.
            return new iResponse<OpenCloseState>(allresults, ec, (OpenCloseState)(-1));
        }

        /// <summary>
        /// 开启/ 关闭放空阀
        /// </summary>
        /// <param name="state">放空阀状态</param>
        /// <returns></returns>
        public iResponse Vent(OpenCloseState state)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CVENT";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // The requested state is sent as its integer enum value. This round-trips with
                // GetAutoVentState only if Close and Open are 0 and 1.
                var result = this.Execute(RWMark.Write, target, new[] { ((int)state).ToString() });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }

        /// <summary>
        /// 开启/ 关闭快速泄放阀
        /// </summary>
        /// <param name="state">放空阀状态</param>
        /// <returns></returns>
        public iResponse SetDeflateVent(OpenCloseState state)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CVOLVENT";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // Same write pattern as Vent but for the CVOLVENT target. The state is again sent
                // as its integer enum value.
                var result = this.Execute(RWMark.Write, target, new[] { ((int)state).ToString() });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }
        #endregion

        #region
        /// <summary>
        /// 设备面板上HOME键
        /// </summary>
        /// <returns></returns>
        public iResponse Standby()
        {

            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CSTANDBY";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // The command always carries the fixed argument "0"; the method has no parameters.
                var result = this.Execute(RWMark.Write, target, new string[] { "0" });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }
        #endregion

        #region
        /// <summary>
        /// 绝对压力屏蔽功能是否开启
        /// </summary>
        /// <returns>false未开启；true已开启</returns>
        public iResponse<bool> IsAbsolutePressureOpen()
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            // The same target is used for reading here and for writing in SetEnabledAbsolute. The
            // reply "0" means off and "1" means on.
            var target = "OENABLEABS";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                var result = this.Execute(RWMark.Read, target);
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    switch (outmessage)
                    {
                        case "0":
                            return new iResponse<bool>(allresults, false);
                        case "1":
                            return new iResponse<bool>(allresults,true);
                        default:
                            ec = iErrorCode.Fault3001;
                            break;
                    }
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            // A failed read also returns false, which looks the same as "not enabled" unless the
            // caller checks the error code.
            return new iResponse<bool>(allresults, ec, false);
        }

        /// <summary>
        /// 开启/ 关闭绝对压力屏蔽功能
        /// </summary>
        /// <param name="state">绝对压力屏蔽功能状态</param>
        /// <returns></returns>
        public iResponse SetEnabledAbsolute(SettingState state)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "OENABLEABS";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // The SettingState is sent as its integer value. It reads back as true or false
                // only if those values are 1 and 0.
                var result = this.Execute(RWMark.Write, target, new[] { ((int)state).ToString() });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }

        /// <summary>
        /// 关闭绝对压力屏蔽功能
        /// </summary>
        /// <returns></returns>
        public iResponse SetDisableAbsolute()
        {
            // Thin wrapper over SetEnabledAbsolute, with the same retries and reply check.
            return this.SetEnabledAbsolute(SettingState.Disable);
        }

        /// <summary>
        /// 开启绝对压力屏蔽功能
        /// </summary>
        /// <returns></returns>
        public iResponse SetEnableAbsolute()
        {
            // Thin wrapper over SetEnabledAbsolute, with the same retries and reply check.
            return this.SetEnabledAbsolute(SettingState.Enable);
        }
        #endregion

        #region
        /// <summary>
        /// 获取压力调节速率
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRate> GetPressureRate()
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CSLEWRATE";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                var result = this.Execute(RWMark.Read, target);
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    // Slew-rate replies map as "0" to High, "1" to Middle, "2" to Low and "3" to
                    // LowLow. Any other reply is Fault3001.
                    switch (outmessage)
                    {
                        case "0":
                            return new iResponse<PressureRate>(allresults, PressureRate.High);
                        case "1":
                            return new iResponse<PressureRate>(allresults, PressureRate.Middle);
                        case "2":
                            return new iResponse<PressureRate>(allresults,PressureRate.Low);
                        case "3":
                            return new iResponse<PressureRate>(allresults, PressureRate.LowLow);
                        default:
                            ec = iErrorCode.Fault3001;
                            break;
                    }
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            // On total failure the result is PressureRate.UnKnown, together with the last error
            // code.
            return new iResponse<PressureRate>(allresults, ec,PressureRate.UnKnown);
        }

        /// <summary>
        /// 设置压力调节速率
        /// </summary>
        /// <param name="rate">压力调节速率</param>
        /// <returns></returns>
        public iResponse SetPressureRate(PressureRate rate)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CSLEWRATE";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // The rate is sent as its integer enum value. It matches the read mapping above
                // only if High through LowLow are 0 to 3.
                var result = this.Execute(RWMark.Write, target, new[] { ((int)rate).ToString() });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }
        #endregion

        #region
        /// <summary>
        /// 对量程设置调节速度
        /// </summary>
        /// <param name="pressurerangestate">量程（0：高压，1：低压）</param>
        /// <param name="isHeightSpeed">速度最快VCR泄放（0 = 正常速度，1 = 高速）</param>
        /// <returns></returns>
        public iResponse SetIPMSpeed(PressureRangeState pressurerangestate, bool isHeightSpeed)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "SPEED";
            // The speed defaults to 0 (normal); the boolean below only raises it to 1.
            var speed = 0;
            var indexADD = 0;
            if (pressurerangestate == PressureRangeState.High)
                indexADD = 129;
            else
                indexADD = 130;

            if (isHeightSpeed)
                speed = 1;
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // Uses the same 129/130 index choice as the other per-module setters, with the
                // SPEED target.
                var result = this.Execute(indexADD, RWMark.Write, target ,CmdPostfixs, speed.ToString());
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }
        #endregion

        #region
        /// <summary>
        /// 设置自调节功能
        /// </summary>
        /// <param name="isSelfTune">自调节状态（true = 开  false = 关）</param>
        /// <returns></returns>
        public iResponse SetSelfTune(bool isSelfTune)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CTUNE";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // The boolean is sent as "1" for on and "0" for off.
                var result = this.Execute(RWMark.Write, target, new[] { isSelfTune ? "1" : "0" });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);

        }

        /// <summary>
        /// 自调节功能当前状态
        /// </summary>
        /// <returns></returns>
        public iResponse<SelfTuneState> GetSelfTuneState()
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "CTUNE";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                var result = this.Execute(RWMark.Read, target);
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    // The read maps "0" to Failed, "1" to Successed and "2" to SelfTuning. Other
                    // replies are recorded as Fault3002 here, where the other reads use Fault3001.
                    switch (outmessage)
                    {
                        case "0":
                            return new iResponse<SelfTuneState>(allresults,SelfTuneState.Failed);
                        case "1":
                            return new iResponse<SelfTuneState>(allresults, SelfTuneState.Successed);
                        case "2":
                            return new iResponse<SelfTuneState>(allresults, SelfTuneState.SelfTuning);
                        default:
                            ec = iErrorCode.Fault3002;
                            break;
                    }
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            // On failure no SelfTuneState value is supplied; only the results and the error code
            // are returned.
            return new iResponse<SelfTuneState>(allresults, ec);
        }
        #endregion

        #region
        /// <summary>
        /// 设置  自动/手动校准压力
        /// </summary>
        /// <param name="isAuto">true：自动校准 false：手动校准</param>
        /// <returns></returns>
        public iResponse SetAutoCalibration(bool isAuto)
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "OPRESSURECAL";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                // The boolean is sent as "1" for automatic and "0" for manual calibration.
                var result = this.Execute(RWMark.Write, target, new[] { (isAuto ? "1": "0").ToString() });
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    if (outmessage.Contains("OK"))
                        return new iResponse(allresults);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse(allresults, ec);
        }
       /// <summary>
        /// 读取校准过程中的压力值
       /// </summary>
       /// <returns></returns>
        public  iResponse<int> GetCalibrateState()
        {
            var allresults = new List<iResult>();
            var ec = new iErrorCode();
            var target = "OPRESSURECALSTAT";
            for (int i = 0; i <= this.RetryCount; i++)
            {
                var result = this.Execute(RWMark.Read, target);
                allresults.Add(result);
                string outmessage = string.Empty;
                if (this.AnalyseResult(out outmessage, out ec, result, target, 4, 3))
                {
                    int outValue = 0;
                    // The reply must be a whole number for int.TryParse. Text such as "12.5" or an
                    // empty reply fails and becomes Fault3002, which is then retried.
                    if (int.TryParse(outmessage, out outValue))
                        return new iResponse<int>(allresults, outValue);
                    else
                        ec = iErrorCode.Fault3002;
                }

                if (i < this.RetryCount)
                    Thread.Sleep(this.RetryTimeSpan);
            }
            // On failure no value is supplied; the caller must rely on the error code.
            return new iResponse<int>(allresults, ec);
        }
        #endregion
    }
}
