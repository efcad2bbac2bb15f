/*
 * Reads and changes a pressure controller's control range, stability state, control mode, pressure
 * type and vent pressure, drives venting, and reads and sets the external pressure module (EPM)
 * over a text command protocol. Each device operation sends a read or write command through
 * Execute and checks the reply with AnalyseResult. A failed or unrecognised reply is retried until
 * RetryCount extra attempts are used, pausing RetryTimeSpan between them. Every exchange's iResult
 * is gathered into the returned response, so callers see all attempts, including those of nested
 * calls. Writes succeed only when the reply contains "OK", and composite methods such as TotalVent
 * and SetPressureType build on the single-command methods.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.figures;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Commander.xITTCP;
using Selbera.Comm.Connector.iTTCP;
using Selbera.Comm.Connector.ConST;
using Selbera.Comm.Connector.Others;
using Selbera.Comm.Connector.Others.Alarm;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Connector.ITMS;
using Selbera.Comm.Devices.SCG;
using Selbera.Comm.Commander.iTMS;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Data.APC;
using Selbera.Domain.Mechanics;


namespace Selbera.Comm.Devices
{
    public partial class APCBase
        : ConSTBaseDevice, IVersionReadable, IVersionStringReadable, IDevTypeModifiable, ISerialNumberModifiable, IDevGUIDModifiable
        , IManufactureDateModifiable, ISystemDateTimeModifiable,IContinuousUploadable
        , IKeyboardLockable, IRestartable, IPressureMeasurementReadable, IPressureControllerDataReadable_PressureData, IPressureControllerDataReadable_AllData
        , IPressureRangeReadable, IPressureRangeDetailedInfoReadable, ISupplyPressureMeasurementReadable, IVacuumPressureMeasurementReadable
        , IAtmosReadable, IPressureUnitModifiable, IPressureZeroable, IPressureSetValueModifiable, IPressureControlRangeModifiable
        , IPressureStableStateReadable, IPressureControlModeModifiable, IPressureTypeModifiable, IVentPressureModifiable, IVentable
        , IExternalPressureModuleSupportable
        , IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch, ISourceItemChangable_mAByExternalPower, ISourceItemChangable_mAByInnerPower
        , IMeasureValueReadable, IMeasureValueReadable_mA, IMeasureValueReadable_V, IMeasureValueReadable_Switch
        , ISourceValueModifiable_mA
        , I24VStateChangable
    {
        /// <summary>
        /// Reads the configured control range, then the module's maximum range, and returns the
        /// configured range narrowed so it does not go past the module limits.
        /// </summary>
        public iResponse<PressureRange> GetPressureControlRange()
        {
            List<iResult> resultList = new List<iResult>();

            //气压模块信息获取
            iResponse<PressureRange> currentSettingRange = GetPressureControlRange_CurrentSettingRange();
            // The content is added before the IsCorrect check, so a failed first read still
            // returns its exchanges, and the module range is then never queried.
            resultList.AddRange(currentSettingRange.Content);
            if (!currentSettingRange.IsCorrect) return new iResponse<PressureRange>(resultList, currentSettingRange.ErrorCode);
            PressureRange pr = currentSettingRange.Result;
            // Second query; its exchanges are added to the same list, so the response holds both
            // reads in order.
            iResponse<PressureRange> currentRange = GetPressureControlRange_CurrentModuleMaxRange();
            resultList.AddRange(currentRange.Content);
            if (!currentRange.IsCorrect) return new iResponse<PressureRange>(resultList, currentRange.ErrorCode);

            //如果量程超限，调整量程
            Pressure p;
            // Each bound is clamped on its own. For example, a setting of -120 to 700 against a
            // module range of -100 to 600 comes back as -100 to 600, while a setting of 0 to 500
            // is returned unchanged.
            if (pr.Lower < currentRange.Result.Lower)
            {
                p = currentRange.Result.Lower;
                // The module limit is converted into the setting's unit before its Value is
                // copied, so the returned range keeps the unit it was configured in.
                p = p.ToUnit(pr.Unit);
                pr.LowerValue = p.Value;
            }
            if (pr.Upper > currentRange.Result.Upper)
            {
                p = currentRange.Result.Upper;
                p = p.ToUnit(pr.Unit);
                pr.UpperValue = p.Value;
            }
            // Only the returned object is narrowed; nothing is written back to the device, so the
            // stored setting may still lie outside the module range.
            return new iResponse<PressureRange>(resultList, pr);
        }
        public iResponse SetPressureControlRange(PressureRange range)
        {
            List<iResult> resultList = new List<iResult>();
            // An empty range is rejected with Fault4000 before any command is sent, so the result
            // list stays empty.
            if (range.IsEmpty()) return new iResponse(resultList, iErrorCode.Fault4000);

            // The lower limit is written first. The upper limit is sent only if that write
            // succeeded.
            iResponse result = SetPressureControlRange_LowerLimit(range.Lower);
            resultList.AddRange(result.Content);
            if (!result.IsCorrect) return new iResponse(resultList, result.ErrorCode);
            // If this write fails, the lower limit written just before stays on the device, so a
            // partial update is possible.
            result = SetPressureControlRange_UpperLimit(range.Upper);
            resultList.AddRange(result.Content);
            if (!result.IsCorrect) return new iResponse(resultList, result.ErrorCode);
            return new iResponse(resultList);
        }

        public iResponse<PressureStableState> GetPressureStableState()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 读取气压稳定信号
            // In each attempt, a read of CSTABSTAT expects a single token, "0" or "1".
            string readCmd = "CSTABSTAT";
            iResult result;
            string content = string.Empty;
            int t = 0;
            // The loop makes at most RetryCount + 1 attempts. With RetryCount = 2 the command is
            // sent three times, with a pause after the first and second attempts but none after
            // the last.
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                // AnalyseResult sets errorCode on every pass, so the code returned after the loop
                // is the one from the last attempt, not the first.
                if (AnalyseResult(out content, out errorCode, result, readCmd, 4, 3))
                {
                    switch (content.ToString())
                    {
                        case "0":
                            return new iResponse<PressureStableState>(resultList, PressureStableState.NotStale);
                        case "1":
                            return new iResponse<PressureStableState>(resultList, PressureStableState.Stale);
                        default:
                            // The break leaves only the switch. An unrecognised token marks
                            // Fault3001 and falls through to the retry logic below.
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            // When every attempt fails, the response carries the last error together with the
            // unknow state rather than a guessed value.
            return new iResponse<PressureStableState>(resultList, errorCode, PressureStableState.unknow);
            #endregion
        }
        /// <summary>
        /// Turns the stability read into a pass or fail result: a good read that is not stable
        /// becomes Fault3003, and a failed read keeps its own error.
        /// </summary>
        public iResponse IsPressureStable()
        {
            iResponse<PressureStableState> r = GetPressureStableState();
            if (r.IsCorrect)
            {
                if (r.Result == PressureStableState.Stale) return new iResponse(r.Content);
                else return new iResponse(r.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(r.Content, r.ErrorCode);
            }
        }

        public iResponse<PressureControlMode> GetPressureControlMode()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 读取气压输出状态
            // Reads ORUNKIND, whose token maps "0", "1" and "2" to measurement, control and vent.
            // The retry behaviour is the same as in GetPressureStableState.
            string readCmd = "ORUNKIND";
            iResult result;
            string content = string.Empty;
            int t = 0;
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                if (AnalyseResult(out content, out errorCode, result, readCmd, 4, 3))
                {
                    switch (content.ToString())
                    {
                        case "0":
                            return new iResponse<PressureControlMode>(resultList, PressureControlMode.Measurement);
                        case "1":
                            return new iResponse<PressureControlMode>(resultList, PressureControlMode.Control);
                        case "2":
                            return new iResponse<PressureControlMode>(resultList, PressureControlMode.Vent);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            // After the retries run out, the response carries the last attempt's error with the
            // unknown mode.
            return new iResponse<PressureControlMode>(resultList, errorCode, PressureControlMode.unknown);
            #endregion
        }
        /// <summary>
        /// Vent mode needs one command, CVENT with "1". Measurement and control modes need two in
        /// sequence: CVENT with "0" to leave venting, then CSTANDBY with the mode.
        /// </summary>
        public iResponse SetPressureControlMode(PressureControlMode mode)
        {
            if (mode == PressureControlMode.Vent)
            {
                #region 切换至放空模式
                List<iResult> resultList = new List<iResult>();
                iErrorCode errorCode = new iErrorCode();
                string cmd = "CVENT";
                iResult result;
                string content = string.Empty;
                int t = 0;
                while (true)
                {
                    // The switch to vent counts as done only when the reply contains "OK". A
                    // well-formed reply without it is recorded as Fault3002 and retried.
                    result = Execute(RWMark.Write, cmd, "1");
                    resultList.Add(result);
                    if (AnalyseResult(out content, out errorCode, result, cmd, 4, 3))
                    {
                        if (content.Contains("OK")) return new iResponse(resultList);
                        else errorCode = iErrorCode.Fault3002;
                    }
                    t++;
                    if (t > RetryCount) break;
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
                return new iResponse(resultList, errorCode);
                #endregion
            }
            else
            {
                #region 切换至测量模式/控制模式
                List<iResult> resultList = new List<iResult>();
                iErrorCode errorCode = new iErrorCode();
                string cmd = "CVENT";
                iResult result;
                string content = string.Empty;
                int t = 0;
                while (true)
                {
                    // Venting is turned off first, so that the following CSTANDBY selects between
                    // measurement and control with the vent no longer active.
                    result = Execute(RWMark.Write, cmd, "0");
                    resultList.Add(result);
                    if (AnalyseResult(out content, out errorCode, result, cmd, 4, 3))
                    {
                        if (content.Contains("OK"))
                        {
                            // The break here is the only way out of this loop with t still at or
                            // below RetryCount. If the loop runs out of retries, it leaves with t
                            // equal to RetryCount + 1.
                            break;
                        }
                        else errorCode = iErrorCode.Fault3002;
                    }
                    t++;
                    if (t > RetryCount) break;
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
                // This check uses the value of t to tell success from exhaustion. CSTANDBY is sent
                // only after CVENT 0 was acknowledged; otherwise the CVENT error is returned.
                if (t <= RetryCount)
                {
                    cmd = "CSTANDBY";
                    // The counter is reset so that CSTANDBY gets its own full set of RetryCount +
                    // 1 attempts.
                    t = 0;
                    while (true)
                    {
                        // The mode is sent as the enum's numeric value, so the enum's underlying
                        // numbers must match what the device expects for CSTANDBY.
                        result = Execute(RWMark.Write, cmd, ((int)mode).ToString());
                        resultList.Add(result);
                        if (AnalyseResult(out content, out errorCode, result, cmd, 4, 3))
                        {
                            if (content.Contains("OK")) return new iResponse(resultList);
                            else errorCode = iErrorCode.Fault3002;
                        }
                        t++;
                        if (t > RetryCount) break;
                        System.Threading.Thread.Sleep(RetryTimeSpan);
                    }
                }
                // Reached when either step runs out of attempts. errorCode holds the last failure
                // of whichever command was running.
                return new iResponse(resultList, errorCode);
                #endregion
            }
        }
        /// <summary>
        /// This and ChangeToPressureMeasure both take the two-step CVENT 0 then CSTANDBY path.
        /// </summary>
        public iResponse ChangeToPressureControl()
        {
            return SetPressureControlMode(PressureControlMode.Control);
        }
        public iResponse ChangeToPressureMeasure()
        {
            return SetPressureControlMode(PressureControlMode.Measurement);
        }

        public iResponse<PressureType> GetPressureType()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 读取气压类型
            // Reads CPFORMSTAT, mapping "0" to gauge and "1" to absolute.
            string readCmd = "CPFORMSTAT";
            iResult result;
            string content = string.Empty;
            int t = 0;
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                // A parsed but unrecognised token falls to the retry logic. A failed exchange
                // takes the else branch below instead.
                if (AnalyseResult(out content, out errorCode, result, readCmd, 4, 3))
                {
                    switch (content.ToString())
                    {
                        case "0":
                            return new iResponse<PressureType>(resultList, PressureType.Gauge);
                        case "1":
                            return new iResponse<PressureType>(resultList, PressureType.Absolute);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                else
                {
                    // Only a failed CPFORMSTAT exchange lands here, and it returns at once without
                    // retrying, using the type from GetPressureRangeDetailedInfo_HPM. A failed
                    // range read comes back as its error with an unknown type.
                    iResponse<PressureRangeDetailedInfo> info = GetPressureRangeDetailedInfo_HPM();
                    if (!info.IsCorrect) return new iResponse<PressureType>(resultList, info.ErrorCode, PressureType.unknown);
                    PressureType type = info.Result.PressureType;
                    return new iResponse<PressureType>(resultList, type);
                }
                // Reached only after a parsed reply held neither "0" nor "1", so only that case is
                // ever retried here.
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<PressureType>(resultList, errorCode, PressureType.unknown);
            #endregion

        }
        /// <summary>
        /// Setting the pressure type depends on the atmospheric-pressure switch read by
        /// IsAbsolutePressureOpen. While the switch is off, only gauge is valid.
        /// </summary>
        public iResponse SetPressureType(PressureType type)
        {
            //将基于大气压开关更改压力类型转到后台，这样取值时更方便
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            // The switch state is read first, and its exchanges go into the result list before any
            // write.
            iResponse<bool> getAtms = IsAbsolutePressureOpen();
            resultList.AddRange(getAtms.Content);
            if (!getAtms.IsCorrect)
            {
                return new iResponse(resultList, getAtms.ErrorCode);
            }
            else
            {
                // With the switch off, no command is sent. Gauge is reported as success because it
                // is the only type available, and any other type returns Fault4000.
                if (!getAtms.Result)
                {
                    if (type == PressureType.Gauge) return new iResponse(resultList);
                    else return new iResponse(resultList, iErrorCode.Fault4000);
                }
                else
                {
                    #region 修改设备为压力大气压开关
                    string cmd = "CPFORMSTAT";
                    iResult result;
                    string content = string.Empty;
                    int t = 0;
                    while (true)
                    {
                        // The switch is on, so CPFORMSTAT is written with the enum's numeric
                        // value, which must line up with the "0" and "1" codes read back in
                        // GetPressureType.
                        result = Execute(RWMark.Write, cmd, ((int)type).ToString());
                        resultList.Add(result);
                        if (AnalyseResult(out content, out errorCode, result, cmd, 4, 3))
                        {
                            if (content.Contains("OK")) return new iResponse(resultList);
                            else errorCode = iErrorCode.Fault3002;
                        }
                        t++;
                        if (t > RetryCount) break;
                        System.Threading.Thread.Sleep(RetryTimeSpan);
                    }
                    return new iResponse(resultList, errorCode);
                    #endregion
                }
            }
        }

        public iResponse<Pressure> GetVentPressure()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 读取放气标压
            // The CVENTVALUE reply is split into two tokens, a number and a unit name.
            string readCmd = "CVENTVALUE";
            iResult result;
            string[] content = new string[] { };
            int t = 0;
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                if (AnalyseResult(out content, out errorCode, result, readCmd, 5, 3, 2))
                {
                    double v = double.NaN;
                    // A number that cannot be parsed, or an unknown unit, is counted as Fault3001
                    // and retried rather than returned.
                    if (iAnalyzer.ICStringToDouble(content[0], out v))
                    {
                        // The value is built in the device's unit and then converted to kPa, so
                        // callers always get kPa whatever unit the device reports.
                        if (Selbera.Domain.Mechanics.PressureUnit.IsUnit(content[1]))
                            return new iResponse<Pressure>(resultList, new Selbera.Domain.Mechanics.Pressure(v, Selbera.Domain.Mechanics.PressureUnit.Parse(content[1])).ToUnit(Selbera.Domain.Mechanics.PressureUnit.kPa));
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                    else
                    {
                        errorCode = iErrorCode.Fault3001;
                    }
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            // When the attempts run out, no Pressure value is supplied, only the last error.
            return new iResponse<Pressure>(resultList, errorCode);
            #endregion
        }
        public iResponse SetVentPressure(Pressure p)
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 设置放空压力
            string cmd = "CVENTVALUE";
            iResult result;
            string content = string.Empty;
            int t = 0;
            while (true)
            {
                // The pressure is converted to kPa before sending, mirroring GetVentPressure. For
                // example, 1 bar is sent as the kPa value 100, formatted by DecimalToICString. The
                // conversion is repeated on each attempt.
                result = Execute(RWMark.Write, cmd, DataConverter.DecimalToICString((decimal)p.ToUnit(Selbera.Domain.Mechanics.PressureUnit.kPa).Value));
                resultList.Add(result);
                if (AnalyseResult(out content, out errorCode, result, cmd, 4, 3))
                {
                    if (content.Contains("OK")) return new iResponse(resultList);
                    else errorCode = iErrorCode.Fault3002;
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(resultList, errorCode);
            #endregion
        }
        /// <summary>
        /// Opens the vent through the overload that takes an OpenCloseState.
        /// </summary>
        public iResponse Vent()
        {
            return Vent(OpenCloseState.Open);
        }
        /// <summary>
        /// Opens the vent, then polls the pressure until it reaches zero gauge or matches
        /// atmospheric pressure, or until maxWaitingTime passes (Fault3004).
        /// </summary>
        public iResponse TotalVent(TimeSpan maxWaitingTime)
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            iResponse vent = Vent();
            resultList.AddRange(vent.Content);
            if (!vent.IsCorrect)
            {
                errorCode = vent.ErrorCode;
                return new iResponse(resultList, errorCode);
            }
            // The wait is measured from after the vent command returns, so the time spent sending
            // it does not count toward maxWaitingTime.
            DateTime dt = DateTime.Now;
            while (true)
            {
                // The timeout is checked at the start of each pass, before polling, so one pass
                // may finish just after the limit before the next check catches it.
                if (DateTime.Now - dt > maxWaitingTime)
                {
                    errorCode = iErrorCode.Fault3004; return new iResponse(resultList, errorCode);
                }
                // Passes run back to back with no pause. Each pass adds its pressure, type and
                // (for absolute) atmosphere exchanges to the result list, so the list grows with
                // every pass.
                iResponse<Pressure> p = GetPressure();
                resultList.AddRange(p.Content);
                if (!p.IsCorrect)
                {
                    errorCode = p.ErrorCode;
                    return new iResponse(resultList, errorCode);
                }
                // The type is read again on every pass, so a change of pressure type during the
                // wait is followed. Any read failure ends the vent wait with that error.
                iResponse<PressureType> t = GetPressureType();
                resultList.AddRange(t.Content);
                if (!t.IsCorrect)
                {
                    errorCode = t.ErrorCode;
                    return new iResponse(resultList, errorCode);
                }
                if (t.Result == PressureType.Absolute)
                {
                    iResponse<Pressure> a = GetAtmos();
                    resultList.AddRange(a.Content);
                    if (!a.IsCorrect)
                    {
                        errorCode = a.ErrorCode;
                        return new iResponse(resultList, errorCode);
                    }
                    // In absolute mode, venting is complete once the reading is within 0.1 of
                    // atmospheric pressure. For example, 101.30 against 101.25 gives 0.05 and
                    // stops; 101.40 gives 0.15 and polls again.
                    if (Math.Abs((p.Result - a.Result).Value) < 0.1) break;
                }
                else
                {
                    // In gauge mode, venting is complete once the reading is within 0.1 of zero.
                    // For example, -0.05 stops and 0.2 keeps polling.
                    if (Math.Abs(p.Result.Value) < 0.1) break;
                }
            }
            // Success carries every exchange from the vent command and all polls.
            return new iResponse(resultList);
        }
        public iResponse<OnOFFLineState> GetModuleConnectState_EPM()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 读取输出状态
            // Reads OEPMENABLED, where "0" means the external module is not online and "1" means
            // it is. The retry behaviour is the same as for the other single-token reads.
            string readCmd = "OEPMENABLED";
            iResult result;
            string content = string.Empty;
            int t = 0;
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                if (AnalyseResult(out content, out errorCode, result, readCmd, 4, 3))
                {
                    switch (content.ToString())
                    {
                        case "0":
                            return new iResponse<OnOFFLineState>(resultList, OnOFFLineState.NotOnLine);
                        case "1":
                            return new iResponse<OnOFFLineState>(resultList, OnOFFLineState.OnLine);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<OnOFFLineState>(resultList, errorCode, OnOFFLineState.unknown);
            #endregion
        }
        /// <summary>
        /// A good read showing the module is not online is turned into Fault3003; a failed read
        /// passes on its own error.
        /// </summary>
        public iResponse IsEPMOnLine()
        {
            iResponse<OnOFFLineState> r = GetModuleConnectState_EPM();
            if (r.IsCorrect)
            {
                if (r.Result == OnOFFLineState.OnLine) return new iResponse(r.Content);
                else return new iResponse(r.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(r.Content, r.ErrorCode);
            }
        }
        public iResponse<Pressure> GetPressure_EPM()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 读取标压
            // Reads EPMVALUE as a number token and a unit token, the same shape as the vent
            // pressure reply.
            string readCmd = "EPMVALUE";
            iResult result;
            string[] content;
            int t = 0;
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                // The array is reset before each attempt, so a failed pass does not leave tokens
                // from an earlier reply.
                content = new string[] { };
                if (AnalyseResult(out content, out errorCode, result, readCmd, 5, 3, 2))
                {
                    double v = double.NaN;
                    if (iAnalyzer.ICStringToDouble(content[0], out v))
                    {
                        // Unlike GetVentPressure, the reading is returned in the unit the device
                        // reported, with no conversion to kPa.
                        if (Selbera.Domain.Mechanics.PressureUnit.IsUnit(content[1]))
                            return new iResponse<Pressure>(resultList, new Selbera.Domain.Mechanics.Pressure(v, Selbera.Domain.Mechanics.PressureUnit.Parse(content[1])));
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                    else
                    {
                        errorCode = iErrorCode.Fault3001;
                    }
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<Pressure>(resultList, errorCode);
            #endregion

        }
        public iResponse<Unit> GetPressureUnit_EPM()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 读取外挂单位
            // Only the second token of the OEPMUNIT reply is used as the unit name. The first is
            // parsed out but ignored.
            string readCmd = "OEPMUNIT";
            iResult result;
            string[] content;
            int t = 0;
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                content = new string[] { };
                if (AnalyseResult(out content, out errorCode, result, readCmd, 5, 3, 2))
                {
                    // An unrecognised unit name is counted as Fault3001 and retried. After the
                    // last attempt, the unknown unit is returned with the error.
                    if (Selbera.Domain.Mechanics.PressureUnit.IsUnit(content[1]))
                        return new iResponse<Unit>(resultList, Selbera.Domain.Mechanics.PressureUnit.Parse(content[1]));
                    else
                        errorCode = iErrorCode.Fault3001;
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<Unit>(resultList, errorCode, Selbera.Domain.Mechanics.PressureUnit.unknown);
            #endregion
        }
        /// <summary>
        /// The unit is sent as a numeric code, not a name. The code table depends on the device
        /// model, and for models other than BP and LLP it depends on the firmware version.
        /// </summary>
        public virtual iResponse SetPressureUnit_EPM(Unit unit)
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 设置外挂单位
            string cmd = "OEPMUNIT";
            int code;
            code = -1;

            // The model is read before any write. If that read fails, its error is returned and
            // OEPMUNIT is never sent.
            iResponse<DeviceModel> result_d = GetDeviceModel();
            resultList.AddRange(result_d.Content);
            if (result_d.IsCorrect)
            {
                // BP and LLP each have a fixed code table. A unit missing from the table returns
                // Fault4000 without touching the device.
                if (result_d.Result == DeviceModel.BP)
                {
                    if (UnitIDConverter.UnitCodeDictionary_BP.ContainsKey(unit)) code = UnitIDConverter.UnitCodeDictionary_BP[unit];
                    else return new iResponse<bool>(resultList, iErrorCode.Fault4000, false);
                }
                else if (result_d.Result == DeviceModel.LLP)
                {
                    if (UnitIDConverter.UnitCodeDictionary_LLP.ContainsKey(unit)) code = UnitIDConverter.UnitCodeDictionary_LLP[unit];
                    else return new iResponse<bool>(resultList, iErrorCode.Fault4000, false);
                }
                else
                {
                    // Other models pick their table from the version returned by GetiVersion. A
                    // failed version read and a missing unit both give Fault4000.
                    iResponse<iVersion> result_v = GetiVersion();
                    if (result_v.IsCorrect && UnitIDConverter.GetDic(result_v.Result).ContainsKey(unit))
                    {
                        code = UnitIDConverter.GetDic(result_v.Result)[unit];
                    }
                    else return new iResponse<bool>(resultList, iErrorCode.Fault4000, false);
                }
            }
            else return new iResponse<bool>(resultList, result_d.ErrorCode, false);

            // Every earlier path either set code from a table or returned, so the initial -1 is
            // never sent.
            iResult result;
            string content = string.Empty;
            int t = 0;
            while (true)
            {
                // The code is sent as a decimal string, and success again requires "OK" in the
                // reply.
                result = Execute(RWMark.Write, cmd, code.ToString());
                resultList.Add(result);
                if (AnalyseResult(out content, out errorCode, result, cmd, 4, 3))
                {
                    if (content.Contains("OK")) return new iResponse(resultList);
                    else errorCode = iErrorCode.Fault3002;
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(resultList, errorCode);
            #endregion
        }

        /// <summary>
        /// 获取设定控制范围。
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureRange_EPM()
        {
            List<iResult> resultList = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            #region 获取设定控制范围
            // Reads ORANE as three tokens: lower bound, upper bound and unit name.
            string readCmd = "ORANE";
            iResult result;
            string[] content = new string[] { };
            int t = 0;
            while (true)
            {
                result = Execute(RWMark.Read, readCmd);
                resultList.Add(result);
                if (AnalyseResult(out content, out errorCode, result, readCmd, 6, 3, 3))//“DataUnit”为3
                {
                    bool v = true;
                    double v1 = double.NaN;
                    double v2 = double.NaN;
                    // Both bounds must parse as numbers; if either one fails, the whole reply is
                    // treated as invalid.
                    if (!iAnalyzer.ICStringToDouble(content[0], out v1)
                        || !iAnalyzer.ICStringToDouble(content[1], out v2)) v = false;
                    // The unit is parsed without an IsUnit check, so an unrecognised name shows up
                    // as unknown and fails validation here.
                    Unit u = Selbera.Domain.Mechanics.PressureUnit.Parse(content[2]);
                    if (u == Selbera.Domain.Mechanics.PressureUnit.unknown) v = false;
                    // A reply with both numbers valid and a known unit gives the range in the
                    // device's unit. Anything else is Fault3001 and is retried.
                    if (v) return new iResponse<PressureRange>(resultList, new PressureRange(v1, v2, u));
                    else
                        errorCode = iErrorCode.Fault3001;
                }
                t++;
                if (t > RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            // When the attempts run out, no range is supplied, only the last attempt's error.
            return new iResponse<PressureRange>(resultList, errorCode);
            #endregion
        }
    }
}
