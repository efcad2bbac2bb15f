/*
 * Reads and writes pressure-controller settings on an APC device by sending named text commands
 * through Execute and parsing the replies with AnalyseResult. Most methods share one pattern: send
 * the command, append every raw iResult to a running list, parse the reply fields, and on failure
 * sleep RetryTimeSpan and try again until RetryCount is passed. The range, detail and zero
 * operations first ask for the current pressure range state and then hand off to a high-range
 * (HPM) or low-range (LPM) variant. Composite reads fetch the pressure unit and current pressure
 * before their own command, and SetTargetPressure sets the unit before writing the value, so those
 * calls happen in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices
{
    public partial class APCBase : ConSTBaseDevice, IVersionReadable, IVersionStringReadable
                                          , IDevTypeModifiable, ISerialNumberModifiable, IDevGUIDModifiable, IManufactureDateModifiable, ISystemDateTimeModifiable
                                          , IContinuousUploadable, IKeyboardLockable, IRestartable
                                          , IPressureMeasurementReadable, IPressureControllerDataReadable_PressureData, IPressureControllerDataReadable_AllData, IPressureRangeReadable, IPressureRangeDetailedInfoReadable
                                          , ISupplyPressureMeasurementReadable, IVacuumPressureMeasurementReadable, IAtmosReadable
                                          , IPressureUnitModifiable, IPressureZeroable, IPressureSetValueModifiable, IPressureControlRangeModifiable, IPressureStableStateReadable, IPressureControlModeModifiable, IPressureTypeModifiable, IVentPressureModifiable, IVentable
                                          , IExternalPressureModuleSupportable
                                          , IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch, ISourceItemChangable_mAByExternalPower, ISourceItemChangable_mAByInnerPower
                                          , IMeasureValueReadable, IMeasureValueReadable_mA, IMeasureValueReadable_V, IMeasureValueReadable_Switch, ISourceValueModifiable_mA
                                          , I24VStateChangable
    {
        #region IPressureControllerDataReadable_AllData 멤버

        /// <summary>
        /// Builds one snapshot of controller state from the OALLCTRLDATA reply, falling back to a
        /// shorter reply layout when the first parse fails with Fault2001; the unit and current
        /// pressure are read once up front and are not repeated on retries.
        /// </summary>
        public iResponse<PressureControllerData_AllData> GetPressureControllerData_AllData()
        {
            // Collects every raw exchange, including those from the prerequisite calls, so the
            // caller receives the full communication trace whether the method succeeds or fails.
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            #region 연산에 필요한 정보 획득
            // 연산에 필요한 정보 획득 - 단위
            iResponse<Unit> retUnit = GetPressureUnit();
            // The unit is needed later to label the target pressure, because the reply carries
            // only a bare number for it.
            retsults.AddRange(retUnit.Content);

            // A failed prerequisite ends the method at once with that call's error code, before
            // any OALLCTRLDATA command is sent.
            if (!retUnit.IsCorrect)
                return new iResponse<PressureControllerData_AllData>(retsults, retUnit.ErrorCode);

            // 연산에 필요한 정보 획득 - 현재압력
            iResponse<Pressure> retPressure = GetPressure_CurrentUnit();
            // In the long layout the current pressure comes from this call, not from the reply;
            // only the fallback layout parses it from the reply itself.
            retsults.AddRange(retPressure.Content);

            if (!retPressure.IsCorrect)
                return new iResponse<PressureControllerData_AllData>(retsults, retPressure.ErrorCode);
            #endregion 연산에 필요한 정보 획득

            // The same command string is passed both to Execute and to AnalyseResult, so the
            // parser can check the reply against the command it answers.
            string del = "OALLCTRLDATA";

            // The loop has no upper bound of its own; it runs attempts 0, 1, … and breaks once
            // retry reaches RetryCount, so RetryCount = 2 gives three attempts with a sleep
            // between each pair and none after the last.
            for (int retry = 0; ; retry++)
            {
                iResult result = Execute(RWMark.Read, del);
                retsults.Add(result);

                string[] values = new string[0];

                // On success values holds the reply fields and this branch reads indexes 1 to 7;
                // on failure err holds the parser's code, which decides whether the fallback parse
                // below is tried.
                if (AnalyseResult(out values, out err, result, del, 11, 3, 8))
                {
                    bool isCorrect = true;

                    // Starting from Empty means any field the reply does not fill, such as the
                    // electrical unit and value when nothing is being controlled, keeps its Empty
                    // value.
                    PressureControllerData_AllData data = PressureControllerData_AllData.Empty;
                    // The current pressure is copied in before parsing so it is present even when
                    // the reply's signal fields are "---".
                    data.CurrentPressure = retPressure.Result;

                    double dbVal;

                    // 데이터값 획득 - 전기/압력스위치 신호, 전기/압력스위치 단위, 전기/압력스위치 값
                    if (values[1] == "---" || values[2] == "---") // 제어중인 신호가 없을 경우
                    {
                        // Do nothing...
                    }
                    else if (values[2] == "SW") // 압력스위치
                    {
                        // In switch mode the unit field holds the text "SW" and there is no single
                        // electrical reading, so ElectricalValue is set to NaN rather than left at
                        // its Empty value.
                        data.ElectricalUnit = values[2];
                        data.ElectricalValue = Double.NaN;

                        // The switch payload is one comma-separated field: current state, then
                        // state and pressure for setting A, then state and pressure for setting B;
                        // for example "1,0,120.5,---,---" yields Closed, A = Opened at 120.5 kPa,
                        // B = Empty.
                        string[] sws = values[1].Split(',');

                        // Fewer than five parts cannot be indexed safely, so a fresh SwitchValue
                        // is stored and the attempt is marked wrong; extra parts beyond five are
                        // ignored.
                        if (sws.Length < 5)
                        {
                            data.SwitchValue = new SwitchValue();
                            isCorrect = false;
                        }
                        else
                        {
                            // 동작상태
                            if (sws[0].Equals("0")) data.SwitchValue.CurrentStatus = OpenCloseState.Opened;
                            else if (sws[0].Equals("1")) data.SwitchValue.CurrentStatus = OpenCloseState.Closed;
                            else isCorrect = false;

                            // 설정값 A 상태
                            double aVal = Double.NaN;
                            
                            // "---" in either the state or the value means setting A is not
                            // configured; that is a valid reply and leaves isCorrect true.
                            if (sws[1] == "---" || sws[2] == "---")
                            {
                                // Switch action pressures are always labelled kPa here, regardless
                                // of the unit returned by GetPressureUnit.
                                data.SwitchValue.FitstActionValue = SwitchActionValue.Empty;
                            }
                            else if (!iAnalyzer.ICStringToDouble(sws[2], out aVal))
                            {
                                // A value that is present but not numeric is treated as a bad
                                // reply and makes this attempt fail with Fault3001.
                                data.SwitchValue.FitstActionValue = SwitchActionValue.Empty;
                                isCorrect = false;
                            }
                            else
                            {
                                // Only "0" (Opened) and "1" (Closed) are accepted as the setting
                                // state; any other text leaves FitstActionValue unchanged and
                                // marks the attempt wrong.
                                if (sws[1].Equals("0")) data.SwitchValue.FitstActionValue = new SwitchActionValue(OpenCloseState.Opened, new Pressure(aVal, PressureUnit.kPa));
                                else if (sws[1].Equals("1")) data.SwitchValue.FitstActionValue = new SwitchActionValue(OpenCloseState.Closed, new Pressure(aVal, PressureUnit.kPa));
                                else isCorrect = false;
                            }

                            // 설정값 B 상태
                            double bVal = Double.NaN;

                            // Setting B follows the same rules as setting A, using parts 3 and 4
                            // of the split field.
                            if (sws[3] == "---" || sws[4] == "---")
                            {
                                data.SwitchValue.SecondActionValue = SwitchActionValue.Empty;
                            }
                            else if (!iAnalyzer.ICStringToDouble(sws[4], out bVal))
                            {
                                data.SwitchValue.SecondActionValue = SwitchActionValue.Empty;
                                isCorrect = false;
                            }
                            else
                            {
                                // As with setting A, a state other than "0" or "1" marks the
                                // attempt wrong, though the numeric value has already parsed.
                                if (sws[3].Equals("0")) data.SwitchValue.SecondActionValue = new SwitchActionValue(OpenCloseState.Opened, new Pressure(bVal, PressureUnit.kPa));
                                else if (sws[3].Equals("1")) data.SwitchValue.SecondActionValue = new SwitchActionValue(OpenCloseState.Closed, new Pressure(bVal, PressureUnit.kPa));
                                else isCorrect = false;
                            }
                        }
                    }
                    else // 전기신호
                    {
                        // For an electrical signal the unit text is stored exactly as the device
                        // sent it, without checking it against known units.
                        data.ElectricalUnit = values[2];

                        double elVal = Double.NaN;
                        // ElectricalValue is assigned only when the number parses; on failure it
                        // keeps its Empty value and the attempt is retried.
                        if (!iAnalyzer.ICStringToDouble(values[1], out elVal))
                            isCorrect = false;
                        else
                            data.ElectricalValue = elVal;
                    }

                    // 데이터값 획득 - 목표압력
                    dbVal = Double.NaN;
                    // The target pressure is a bare number in the reply, so it is labelled with
                    // the unit read before the loop; a non-numeric field makes the attempt fail.
                    if (!iAnalyzer.ICStringToDouble(values[3], out dbVal)) isCorrect = false;
                    else data.TargetPressure = new Pressure(dbVal, retUnit.Result);
                    
                    // 데이터값 획득 - 안정도
                    if (values[4] == "0") data.StableState = PressureStableState.Unstable;
                    else if (values[4] == "1") data.StableState = PressureStableState.Stable;
                    else data.StableState = PressureStableState.Error;

                    // 데이터값 획득 - 제어모드
                    if (values[5] == "0") data.ControlMode = PressureControlMode.Measure;
                    else if (values[5] == "1") data.ControlMode = PressureControlMode.Control;
                    else if (values[5] == "2") data.ControlMode = PressureControlMode.Vent;
                    else data.ControlMode = PressureControlMode.Error;

                    // 데이터값 획득 - 상태
                    if (iAnalyzer.GetIntValue(values[6], -1) > 0) data.IsError = true;

                    // 데이터값 획득 - 제어중
                    if (values[7] == "0") data.IsBusy = false;
                    else if (values[7] == "1") data.IsBusy = true;
                    else data.IsBusy = true;

                    // Any field marked wrong above turns the whole snapshot into a Fault3001 for
                    // this attempt, and the loop retries with a new command rather than returning
                    // partial data.
                    if (isCorrect)
                        return new iResponse<PressureControllerData_AllData>(retsults, data);
                    else
                        err = iErrorCode.Fault3001;                    
                }
                else if (err == iErrorCode.Fault2001)
                {
                    // The fallback re-parses the same reply with different layout arguments
                    // instead of sending a new command; if this parse also fails, err is
                    // overwritten with its code.
                    if (AnalyseResult(out values, out err, result, del, 9, 3, 6))
                    {
                        bool isCorrect = true;

                        // This layout has no electrical or switch fields, so those stay at their
                        // Empty values in the returned data.
                        PressureControllerData_AllData data = PressureControllerData_AllData.Empty;

                        double dbVal;

                        dbVal = Double.NaN;
                        // Here the current pressure is read from the reply and always labelled
                        // kPa, unlike the long layout, which uses the value fetched earlier.
                        if (!iAnalyzer.ICStringToDouble(values[0], out dbVal)) isCorrect = false;
                        else data.CurrentPressure = new Pressure(dbVal, PressureUnit.kPa);

                        dbVal = Double.NaN;
                        // The target pressure still takes the unit fetched before the loop, so the
                        // two pressures in this layout can carry different units.
                        if (!iAnalyzer.ICStringToDouble(values[1], out dbVal)) isCorrect = false;
                        else data.TargetPressure = new Pressure(dbVal, retUnit.Result);

                        // "0" means Unstable and "1" means Stable; anything else is stored as
                        // Error, not treated as a parse failure, so the attempt can still succeed.
                        if (values[2] == "0") data.StableState = PressureStableState.Unstable;
                        else if (values[2] == "1") data.StableState = PressureStableState.Stable;
                        else data.StableState = PressureStableState.Error;

                        // Control mode maps "0", "1" and "2" to Measure, Control and Vent; unknown
                        // text becomes Error without failing the attempt.
                        if (values[3] == "0") data.ControlMode = PressureControlMode.Measure;
                        else if (values[3] == "1") data.ControlMode = PressureControlMode.Control;
                        else if (values[3] == "2") data.ControlMode = PressureControlMode.Vent;
                        else data.ControlMode = PressureControlMode.Error;

                        // IsError is set only when GetIntValue returns a positive number;
                        // otherwise it keeps the value from Empty.
                        if (iAnalyzer.GetIntValue(values[4], -1) > 0) data.IsError = true;

                        // Only "0" clears IsBusy; "1" and any unrecognised text both count as
                        // busy.
                        if (values[5] == "0") data.IsBusy = false;
                        else if (values[5] == "1") data.IsBusy = true;
                        else data.IsBusy = true;

                        if (isCorrect)
                            return new iResponse<PressureControllerData_AllData>(retsults, data);
                        else
                            err = iErrorCode.Fault3001;
                    }
                }

                // Reached after a failed parse, a fallback that was not tried or failed, or a
                // snapshot marked wrong; err then holds the code from the latest attempt.
                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            // After the last attempt the response carries every collected result and the most
            // recent error code.
            return new iResponse<PressureControllerData_AllData>(retsults, err);
        }

        #endregion IPressureControllerDataReadable_AllData 멤버

        #region IPressureRangeReadable 멤버

        /// <summary>
        /// Chooses the high- or low-range lookup based on the device's current range state; this
        /// method has no retry loop of its own, so any retrying happens inside the methods it
        /// calls.
        /// </summary>
        public iResponse<PressureRange> GetPressureRange()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            var ok = true;

            // 현재 압력 구간 획득
            iResponse<PressureRangeState> retRange = GetCurrentPressureRangeState();
            retsults.AddRange(retRange.Content);

            if (!retRange.IsCorrect)
            {
                // A range-state failure with Fault0000 returns at once; any other error code is
                // kept, and the method falls through to the final error return.
                if (retRange.ErrorCode == iErrorCode.Fault0000)
                    return new iResponse<PressureRange>(retsults, retRange.ErrorCode);
                else
                {
                    err = retRange.ErrorCode;
                    ok = false;
                }
            }

            // 압력 구간에 따라 설정 압력 정보 획득
            PressureRange info = PressureRange.Empty;
            if (ok)
            {
                // Only High and Low are handled; each branch merges its sub-call's results into
                // the trace before checking them.
                if (retRange.Result == PressureRangeState.High)
                {
                    iResponse<PressureRange> retInfo = GetPressureRange_HPM();
                    retsults.AddRange(retInfo.Content);

                    if (retInfo.IsCorrect)
                        info = retInfo.Result;
                    else
                    {
                        if (retInfo.ErrorCode == iErrorCode.Fault0000)
                            return new iResponse<PressureRange>(retsults, retInfo.ErrorCode);
                        else
                        {
                            err = retInfo.ErrorCode;
                            ok = false;
                        }
                    }
                }
                else if (retRange.Result == PressureRangeState.Low)
                {
                    iResponse<PressureRange> retInfo = GetPressureRange_LPM();
                    retsults.AddRange(retInfo.Content);

                    if (retInfo.IsCorrect)
                        info = retInfo.Result;
                    else
                    {
                        if (retInfo.ErrorCode == iErrorCode.Fault0000)
                            return new iResponse<PressureRange>(retsults, retInfo.ErrorCode);
                        else
                        {
                            err = retInfo.ErrorCode;
                            ok = false;
                        }
                    }
                }
                else
                {
                    // A range state that is neither High nor Low is reported as Fault3001 with the
                    // results gathered so far.
                    return new iResponse<PressureRange>(retsults, iErrorCode.Fault3001);
                }
            }

            // ok is false only when a sub-call failed with a code other than Fault0000, and err
            // then holds that code.
            if (ok) return new iResponse<PressureRange>(retsults, info);
            else return new iResponse<PressureRange>(retsults, err);
        }

        #endregion IPressureRangeReadable 멤버

        #region IPressureRangeDetailedInfo 멤버

        /// <summary>
        /// Follows the same range-state dispatch and error handling as GetPressureRange, but
        /// returns the detailed range information from the HPM or LPM variant.
        /// </summary>
        public iResponse<PressureRangeDetailedInfo> GetPressureRangeDetailedInfo()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            var ok = true;

            // 현재 압력 구간 획득
            iResponse<PressureRangeState> retRange = GetCurrentPressureRangeState();
            retsults.AddRange(retRange.Content);

            if (!retRange.IsCorrect)
            {
                if (retRange.ErrorCode == iErrorCode.Fault0000)
                    return new iResponse<PressureRangeDetailedInfo>(retsults, retRange.ErrorCode);
                else
                {
                    err = retRange.ErrorCode;
                    ok = false;
                }
            }

            // 압력 구간에 따라 설정 압력 정보 획득
            PressureRangeDetailedInfo info = PressureRangeDetailedInfo.Empty;
            if (ok)
            {
                // High uses the HPM variant and Low the LPM variant; any other state returns
                // Fault3001 below.
                if (retRange.Result == PressureRangeState.High)
                {
                    iResponse<PressureRangeDetailedInfo> retInfo = GetPressureRangeDetailedInfo_HPM();
                    retsults.AddRange(retInfo.Content);

                    if (retInfo.IsCorrect)
                        info = retInfo.Result;
                    else
                    {
                        if (retInfo.ErrorCode == iErrorCode.Fault0000)
                            return new iResponse<PressureRangeDetailedInfo>(retsults, retInfo.ErrorCode);
                        else
                        {
                            err = retInfo.ErrorCode;
                            ok = false;
                        }
                    }
                }
                else if (retRange.Result == PressureRangeState.Low)
                {
                    iResponse<PressureRangeDetailedInfo> retInfo = GetPressureRangeDetailedInfo_LPM();
                    retsults.AddRange(retInfo.Content);

                    if (retInfo.IsCorrect)
                        info = retInfo.Result;
                    else
                    {
                        if (retInfo.ErrorCode == iErrorCode.Fault0000)
                            return new iResponse<PressureRangeDetailedInfo>(retsults, retInfo.ErrorCode);
                        else
                        {
                            err = retInfo.ErrorCode;
                            ok = false;
                        }
                    }
                }
                else
                {
                    return new iResponse<PressureRangeDetailedInfo>(retsults, iErrorCode.Fault3001);
                }
            }

            if (ok) return new iResponse<PressureRangeDetailedInfo>(retsults, info);
            else return new iResponse<PressureRangeDetailedInfo>(retsults, err);
        }

        #endregion IPressureRangeDetailedInfo 멤버

        #region ISupplyPressureMeasurementReadable 멤버

        /// <summary>
        /// Reads the supply pressure from the first field of the MSUPPLYPRESSURE reply and converts
        /// it to kPa, so callers always get kPa whatever unit the device reports.
        /// </summary>
        public iResponse<Pressure> GetSupplyPressure()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            string del = "MSUPPLYPRESSURE";

            for (int retry = 0; ; retry++)
            {
                iResult result = Execute(RWMark.Read, del);
                retsults.Add(result);

                string[] values = new string[0];

                // On success the reply has three fields: two numbers and a unit name in the third
                // field, which applies to both numbers.
                if (AnalyseResult(out values, out err, result, del, 6, 3, 3))
                {
                    double dbVal = Double.NaN;

                    if (iAnalyzer.ICStringToDouble(values[0], out dbVal))
                    {
                        // An unrecognised unit name counts as a bad reply (Fault3001) and the
                        // command is sent again on the next attempt.
                        if (PressureUnit.IsUnit(values[2]))
                            return new iResponse<Pressure>(retsults, new Pressure(dbVal, PressureUnit.Parse(values[2])).ToUnit(PressureUnit.kPa));
                        else
                            err = iErrorCode.Fault3001;
                    }                        
                    else
                        err = iErrorCode.Fault3001;
                }

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<Pressure>(retsults, err);
        }

        #endregion ISupplyPressureMeasurementReadable 멤버

        #region IVacuumPressureMeasurementReadable 멤버

        /// <summary>
        /// Sends the same command as GetSupplyPressure but takes the second numeric field,
        /// converting it from the shared unit field to kPa.
        /// </summary>
        public iResponse<Pressure> GetVacuumPressure()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            // Because the command is shared with GetSupplyPressure, reading both pressures costs
            // two separate exchanges with the device.
            string del = "MSUPPLYPRESSURE";

            for (int retry = 0; ; retry++)
            {
                iResult result = Execute(RWMark.Read, del);
                retsults.Add(result);

                string[] values = new string[0];

                if (AnalyseResult(out values, out err, result, del, 6, 3, 3))
                {
                    double dbVal = Double.NaN;

                    // values[1] is the second number; values[2] remains the unit for both
                    // readings.
                    if (iAnalyzer.ICStringToDouble(values[1], out dbVal))
                    {
                        if (PressureUnit.IsUnit(values[2]))
                            return new iResponse<Pressure>(retsults, new Pressure(dbVal, PressureUnit.Parse(values[2])).ToUnit(PressureUnit.kPa));
                        else
                            err = iErrorCode.Fault3001;
                    }
                    else
                        err = iErrorCode.Fault3001;
                }

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<Pressure>(retsults, err);
        }

        #endregion IVacuumPressureMeasurementReadable 멤버

        #region IAtmosReadable 멤버

        /// <summary>
        /// Reads the atmospheric pressure from OATMO as a value and unit pair and returns it
        /// converted to kPa.
        /// </summary>
        public iResponse<Pressure> GetAtmos()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            string del = "OATMO";

            for (int retry = 0; ; retry++)
            {
                iResult result = Execute(RWMark.Read, del);
                retsults.Add(result);

                string[] values = new string[0];

                // The reply here has two fields, the value and then the unit name.
                if (AnalyseResult(out values, out err, result, del, 5, 3, 2))
                {
                    double dbVal = Double.NaN;

                    if (iAnalyzer.ICStringToDouble(values[0], out dbVal))
                    {
                        if (PressureUnit.IsUnit(values[1]))
                            return new iResponse<Pressure>(retsults, new Pressure(dbVal, PressureUnit.Parse(values[1])).ToUnit(PressureUnit.kPa));
                        else
                            err = iErrorCode.Fault3001;
                    }
                    else
                        err = iErrorCode.Fault3001;
                }

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<Pressure>(retsults, err);
        }
        #endregion IAtmosReadable 멤버

        #region IPressureUnitModifiable 멤버

        /// <summary>
        /// Returns the device's current pressure unit, taken from the second field of the OIPMUNIT
        /// reply; the first field is not read.
        /// </summary>
        public iResponse<Unit> GetPressureUnit()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            string del = "OIPMUNIT";

            for (int retry = 0; ; retry++)
            {
                iResult result = Execute(RWMark.Read, del);
                retsults.Add(result);

                string[] values = new string[0];

                if (AnalyseResult(out values, out err, result, del, 5, 3, 2))
                {
                    // An unknown unit name counts as a bad reply (Fault3001) and is retried like a
                    // communication failure.
                    if (PressureUnit.IsUnit(values[1]))
                        return new iResponse<Unit>(retsults, PressureUnit.Parse(values[1]));
                    else
                        err = iErrorCode.Fault3001;
                }

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<Unit>(retsults, err);
        }

        /// <summary>
        /// Writes a new pressure unit as a numeric code whose meaning depends on the device model,
        /// or on the firmware version for other models.
        /// </summary>
        public virtual iResponse SetPressureUnit(Unit unit)
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            string del = "OIPMUNIT";
            // unitCode keeps -1 only on paths that return before the write loop, so a code of -1
            // is never sent.
            int unitCode = -1;

            // OIPMUNIT 의 단위 표현이 장비별로 다름. ID로 표현 필요.
            iResponse<DeviceModel> curModel = GetDeviceModel();
            retsults.AddRange(curModel.Content);

            // The model lookup is not retried here; if it fails, its own error code is returned
            // together with the results it collected.
            if (curModel.IsCorrect)
            {
                if (curModel.Result == DeviceModel.BP)
                {
                    // A unit missing from the model's table is rejected with Fault4000 before
                    // anything is written to the device.
                    if (UnitIDConverter.UnitCodeDictionary_BP.ContainsKey(unit)) unitCode = UnitIDConverter.UnitCodeDictionary_BP[unit];
                    else return new iResponse<bool>(retsults, iErrorCode.Fault4000, false);
                }
                else if (curModel.Result == DeviceModel.LLP)
                {
                    if (UnitIDConverter.UnitCodeDictionary_LLP.ContainsKey(unit)) unitCode = UnitIDConverter.UnitCodeDictionary_LLP[unit];
                    else return new iResponse<bool>(retsults, iErrorCode.Fault4000, false);
                }
                else
                {
                    // For models other than BP and LLP the code table is chosen by firmware
                    // version; a failed version read and an unsupported unit both give Fault4000.
                    iResponse<iVersion> ver = GetiVersion();
                    if (ver.IsCorrect && UnitIDConverter.GetDic(ver.Result).ContainsKey(unit))
                    {
                        unitCode = UnitIDConverter.GetDic(ver.Result)[unit];
                    }
                    else return new iResponse<bool>(retsults, iErrorCode.Fault4000, false);
                }            
            }
            else return new iResponse<bool>(retsults, curModel.ErrorCode, false);

            // Only the write is retried; the model and version lookups above run once per call.
            for (int retry = 0; ; retry++)
            {
                iResult result = Execute(RWMark.Write, del, unitCode.ToString());
                retsults.Add(result);

                string value = string.Empty;

                // A write reply is parsed as a single value, and success is decided by whether
                // that value contains "OK".
                if (AnalyseResult(out value, out err, result, del, 4, 3))
                {
                    // A reply that parses but lacks "OK" is recorded as Fault3002 and the write is
                    // sent again.
                    if (value.Contains("OK")) return new iResponse(retsults);
                    else err = iErrorCode.Fault3002;
                }

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse(retsults, err);
        }

        #endregion IPressureUnitModifiable 멤버

        #region IPressureZeroable 멤버

        /// <summary>
        /// Runs the zero operation on the HPM or LPM path that matches the current range state,
        /// repeating the whole sequence, range query included, on each retry.
        /// </summary>
        public iResponse PressureZero()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            var ret = false;

            // Each attempt starts with ok reset, so an error from an earlier attempt does not
            // block a later one.
            for (int retry = 0; ; retry++)
            {
                var ok = true;

                // 현재 압력 구간 획득
                iResponse<PressureRangeState> retRange = GetCurrentPressureRangeState();
                retsults.AddRange(retRange.Content);

                // A Fault0000 from the range query ends the method immediately; other errors make
                // this attempt fail and lead to a retry.
                if (!retRange.IsCorrect)
                {
                    // ret is still false on this path, so the boolean result reports that no zero
                    // took place.
                    if (retRange.ErrorCode == iErrorCode.Fault0000)
                        return new iResponse<bool>(retsults, retRange.ErrorCode, ret);
                    else
                    {
                        err = retRange.ErrorCode;
                        ok = false;
                    }
                }

                // 압력 구간에 따라 설정 압력 정보 획득
                if (ok)
                {
                    // A successful zero on either path sets ret to true, and the check below
                    // returns on that attempt.
                    if (retRange.Result == PressureRangeState.High)
                    {
                        iResponse retInfo = PressureZero_HPM();
                        retsults.AddRange(retInfo.Content);

                        if (retInfo.IsCorrect)
                        {
                            ret = true;
                        }
                        else
                        {
                            if (retInfo.ErrorCode == iErrorCode.Fault0000)
                                return new iResponse<bool>(retsults, retInfo.ErrorCode, ret);
                            else
                            {
                                err = retInfo.ErrorCode;
                                ok = false;
                            }
                        }
                    }
                    else if (retRange.Result == PressureRangeState.Low)
                    {
                        iResponse retInfo = PressureZero_LPM();
                        retsults.AddRange(retInfo.Content);

                        if (retInfo.IsCorrect)
                        {
                            ret = true;
                        }
                        else
                        {
                            if (retInfo.ErrorCode == iErrorCode.Fault0000)
                                return new iResponse<bool>(retsults, retInfo.ErrorCode, ret);
                            else
                            {
                                err = retInfo.ErrorCode;
                                ok = false;
                            }
                        }
                    }
                    else
                    {
                        // An unexpected range state is not retried; it returns Fault3001 at once
                        // with the results collected so far.
                        return new iResponse<bool>(retsults, iErrorCode.Fault3001);
                    }
                }

                // When every step succeeded the boolean result is true; ok is true here only after
                // a successful zero, because every other path either returns or clears ok.
                if (ok) return new iResponse<bool>(retsults, ret);

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            // After the last attempt the latest error code is returned and ret stays false.
            return new iResponse<bool>(retsults, err, ret);
        }

        #endregion IPressureZeroable 멤버

        #region IPressureSetValueModifiable 멤버

        /// <summary>
        /// Reads the set-point from CSV and returns it in the unit the device reports, without
        /// converting to kPa, unlike the supply, vacuum and atmosphere reads.
        /// </summary>
        public iResponse<Pressure> GetTargetPressure()
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            string del = "CSV";

            for (int retry = 0; ; retry++)
            {
                iResult result = Execute(RWMark.Read, del);
                retsults.Add(result);

                string[] values = new string[0];

                if (AnalyseResult(out values, out err, result, del, 5, 3, 2))
                {
                    double dbVal = Double.NaN;

                    if (iAnalyzer.ICStringToDouble(values[0], out dbVal))
                    {
                        // Both fields must be valid, the number and a recognised unit name;
                        // otherwise Fault3001 is recorded and the read is retried.
                        if (PressureUnit.IsUnit(values[1]))
                            return new iResponse<Pressure>(retsults, new Pressure(dbVal, PressureUnit.Parse(values[1])));
                        else
                            err = iErrorCode.Fault3001;
                    }
                    else
                        err = iErrorCode.Fault3001;
                }

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<Pressure>(retsults, err);
        }

        /// <summary>
        /// Writes a new set-point by first switching the device to the pressure's own unit, so the
        /// bare number sent with CSV is read in that unit.
        /// </summary>
        public iResponse SetTargetPressure(Pressure p)
        {
            var retsults = new List<iResult>();
            var err = new iErrorCode();

            string del = "CSV";

            // The unit change stays in effect even if the value write that follows fails, so the
            // device can be left in the new unit with its old set-point.
            iResponse set = SetPressureUnit(p.Unit);
            retsults.AddRange(set.Content);

            if (!set.IsCorrect) return new iResponse<bool>(retsults, set.ErrorCode); ;

            for (int retry = 0; ; retry++)
            {
                // The double is cast to decimal before formatting; in .NET that cast throws
                // OverflowException for NaN, infinities or values outside decimal's range.
                iResult result = Execute(RWMark.Write, del, DataConverter.DecimalToICString((decimal)p.Value));
                retsults.Add(result);

                string value = string.Empty;

                // As with SetPressureUnit, only a reply containing "OK" counts as success;
                // anything else is Fault3002 and is retried.
                if (AnalyseResult(out value, out err, result, del, 4, 3))
                {
                    if (value.Contains("OK")) return new iResponse(retsults);
                    else err = iErrorCode.Fault3002;
                }

                if (retry >= RetryCount) break;
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }

            // The returned trace includes the exchanges from SetPressureUnit as well as every CSV
            // write attempt.
            return new iResponse(retsults, err);
        }

        #endregion IPressureSetValueModifiable 멤버
    }
}
