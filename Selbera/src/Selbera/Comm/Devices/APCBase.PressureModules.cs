/*
 * Reads and sets the pressure side of an APC device over the ConST command protocol. Each method
 * that calls Execute sends one command symbol, parses the reply with AnalyseResult and returns an
 * iResponse that carries every raw iResult exchanged plus either a typed value or an iErrorCode.
 * Each such method retries in place, sleeping RetryTimeSpan between attempts, until a reply parses
 * or RetryCount extra attempts are used up. Composite reads chain these calls: the kPa range query
 * checks the HPM and LPM connection state and the device model before merging the HPM and LPM
 * ranges. The detailed-info queries read the module range before sending the info command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Domain.Mechanics;
using ConST = Selbera.Comm.Commander.ConST;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Device;
using Selbera.Comm.Common.Interface;
using Selbera.Comm.Common;
using System.Threading;
using Selbera.Domain;
using Selbera.Domain.Mathematics;



namespace Selbera.Comm.Devices
{
	/// <remarks>
    /// 气压控制模块类。
	/// 
	/// 2012-03-14  新增：支持获取气压控制器量程详细信息
	///     IPressureRangeDetailedInfoReadable
    /// 2012-03-13  新增：实现ISupplyPressureMeasurementReadable接口 
    ///             新增：实现IVacuumPressureMeasurementReadable接口            
    /// 2012-02-28  CHANGLOG : 实现IRestartable接口
    /// </remarks>
    public partial class APCBase : ConSTBaseDevice,

        IVersionReadable, IVersionStringReadable,
        IDevTypeModifiable, ISerialNumberModifiable, IDevGUIDModifiable,
        IManufactureDateModifiable, ISystemDateTimeModifiable, IContinuousUploadable, IKeyboardLockable,
        IRestartable,
        IPressureMeasurementReadable, IPressureControllerDataReadable_PressureData, IPressureControllerDataReadable_AllData,
        IPressureRangeReadable, IPressureRangeDetailedInfoReadable,
        ISupplyPressureMeasurementReadable, IVacuumPressureMeasurementReadable, IAtmosReadable,

        IPressureUnitModifiable, IPressureZeroable, IPressureSetValueModifiable, 
        IPressureControlRangeModifiable, IPressureStableStateReadable, IPressureControlModeModifiable, IPressureTypeModifiable,
        IVentPressureModifiable, IVentable, IExternalPressureModuleSupportable,
        
        IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch,
        ISourceItemChangable_mAByExternalPower, ISourceItemChangable_mAByInnerPower,
        IMeasureValueReadable, IMeasureValueReadable_mA, IMeasureValueReadable_V,
        IMeasureValueReadable_Switch, ISourceValueModifiable_mA,
        I24VStateChangable
    {

        #region IAPCCurrentModuleReadable接口实现

        /// <summary>
        /// Asks whether the HPM module is connected by reading OHPMENABLED. A reply of 0 maps to
        /// OFFLine and 1 to OnLine; anything else counts as a failed attempt and is retried.
        /// </summary>
        public iResponse<OnOFFLineState> GetModuleConnectState_HPM()
        {
            // Collects the iResult of every attempt, failed ones included, so the caller receives
            // the full exchange history whichever way the method returns.
            List<iResult> results = new List<iResult>();
            // AnalyseResult overwrites this on each attempt, so after the loop it holds only the
            // error of the last attempt.
            iErrorCode errorCode = new iErrorCode();
            string symbol = "OHPMENABLED";

            // Counts attempts already made. With RetryCount = 2 the command is sent at retryNum 0,
            // 1 and 2, three times with two sleeps, before the loop gives up.
            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(RWMark.R, symbol);
                results.Add(result);

                string ccModuleState;
                // The reply must pass AnalyseResult before its value is inspected. If it fails,
                // errorCode already holds the parse error and the switch is skipped.
                if (AnalyseResult(out ccModuleState, out errorCode, result, symbol, minReplyChars: 4, splitterNum: 3))
                {

                    //外接模块在线
                    switch (ccModuleState)
                    {
                        case "0":
                            return new iResponse<OnOFFLineState>(results, OnOFFLineState.OFFLine);
                        case "1":
                            return new iResponse<OnOFFLineState>(results, OnOFFLineState.OnLine);
                        default:
                            // A well-formed reply with a value other than 0 or 1 is reported as
                            // Fault3001, but only if no later attempt succeeds.
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }

                }

                retryNum++;
                // Breaking here, before the sleep, avoids one more wait when no attempt is left.
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            // On failure the state slot is filled with the out-of-range value -1, so callers must
            // check IsCorrect before reading Result.
            return new iResponse<OnOFFLineState>(results, errorCode, (OnOFFLineState)(-1));
        }

        /// <summary>
        /// Uses the same protocol as the HPM query but reads OLPMENABLED. It is virtual so a
        /// derived device can answer differently, and both IsLPMOnLine and GetPressureRange_kPa go
        /// through it.
        /// </summary>
        public virtual iResponse<OnOFFLineState> GetModuleConnectState_LPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "OLPMENABLED";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(RWMark.R, symbol);
                results.Add(result);

                string ccModuleState;
                if (AnalyseResult(out ccModuleState, out errorCode, result, symbol, minReplyChars: 4, splitterNum: 3))
                {

                    //外接模块在线
                    switch (ccModuleState)
                    {
                        case "0":
                            return new iResponse<OnOFFLineState>(results, OnOFFLineState.OFFLine);
                        case "1":
                            return new iResponse<OnOFFLineState>(results, OnOFFLineState.OnLine);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }

                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse<OnOFFLineState>(results, errorCode, (OnOFFLineState)(-1));
        }
        /// <summary>
        /// Turns the three-way HPM state into a pass/fail response. Online is success, offline
        /// becomes Fault3003 and a failed query keeps its own error code; the raw exchanges are
        /// passed on in each case.
        /// </summary>
        public iResponse IsHPMOnLine()
        {
            /*
             * 0-离线
             * 1-在线
             * 
             $OHPMENABLED，此命令返回0,’OFF-LINE
             $OHPMENABLED，此命令返回1,’ONLINE’。
             */

            iResponse<OnOFFLineState> response = GetModuleConnectState_HPM();
            if (response.IsCorrect)
            {
                // Reachable but offline is an error here, unlike GetModuleConnectState_HPM, where
                // OFFLine is a valid result.
                if (response.Result == OnOFFLineState.OnLine)
                    return new iResponse(response.Content);
                else
                    return new iResponse(response.Content, iErrorCode.Fault3003);
            }
            else
            {
                // The query's own error code is passed through unchanged, so a caller can tell a
                // communication failure from Fault3003.
                return new iResponse(response.Content, response.ErrorCode);
            }
        }
        /// <summary>
        /// Mirrors IsHPMOnLine for the LPM module via GetModuleConnectState_LPM. Because it is
        /// virtual, derived classes can replace the check.
        /// </summary>
        public virtual iResponse IsLPMOnLine()
        {
            /*
             * 0-离线
             * 1-在线
             * 
             $OLPMENABLED，此命令返回0,’OFF-LINE
             $OLPMENABLED，此命令返回1,’ONLINE’。

             virtual接口，以便子类进行修改
             */


            iResponse<OnOFFLineState> response = GetModuleConnectState_LPM();
            if (response.IsCorrect)
            {
                if (response.Result == OnOFFLineState.OnLine)
                    return new iResponse(response.Content);
                else
                    return new iResponse(response.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(response.Content, response.ErrorCode);
            }
        } 
        #endregion

        #region IAPCModuleCDModifiable

        /// <summary>
        /// 1329 子类可重新定义
        /// </summary>
        /// <returns></returns>
        public virtual iResponse ChangeToMeasure_EPM()
        {
            // Switches the measure item to EPM only after confirming the device model. A BP model
            // is refused with Fault4000 without sending a switch command, and a failed model read
            // returns its error with a false result.
            List<iResult> results = new List<iResult>();

            // 1306
            iResponse<DeviceModel> devModelResp = GetDeviceModel();
            // These exchanges are returned only on the refusal and failure paths. The success path
            // returns SetMeasureItem's own response instead of this list.
            results.AddRange(devModelResp.Content);

            // 1306
            // 标准APC才能支持将电动针阀设置为测试模块
            if (devModelResp.IsCorrect)
            {
                // 如果是标配，直接返回错误
                if (devModelResp.Result == DeviceModel.BP)
                    return new iResponse(results, iErrorCode.Fault4000);
                else
                    return SetMeasureItem(MeasureItem.EPM);
            }
            else
                return new iResponse<bool>(results, devModelResp.ErrorCode, false);
        }

        /// <summary>
        /// Source-side twin of ChangeToMeasure_EPM: the same device-model gate and Fault4000
        /// refusal for BP, then SetSourceItem(SourceItem.EPM) instead of the measure switch.
        /// </summary>
        public virtual iResponse ChangeToSource_EPM()
        {
            List<iResult> results = new List<iResult>();

            // 1306
            iResponse<DeviceModel> devModelResp = GetDeviceModel();
            results.AddRange(devModelResp.Content);

            // 1306
            // 标准APC才能支持将电动针阀设置为源模块
            if (devModelResp.IsCorrect)
            {
                // 如果是标配，直接返回错误
                if (devModelResp.Result == DeviceModel.BP)
                    return new iResponse(results, iErrorCode.Fault4000);
                else
                    return SetSourceItem(SourceItem.EPM);
            }
            else
                return new iResponse<bool>(results, devModelResp.ErrorCode, false);
        }

        #endregion

        #region IPressureReadable_HPM接口实现
       

        /// <summary>
        /// Reads the HPM pressure with HPMVALUE and builds a Pressure whose number comes from the
        /// first reply field and whose unit comes from the second.
        /// </summary>
        public iResponse<Pressure> GetPressure_HPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "HPMVALUE";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.R, symbol);
                results.Add(result);

                string[] record;
                // The parsed reply fields land in record; the code below relies on the value being
                // first and the unit second.
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 5, splitterNum: 3, symbolPosIndex: 2))
                {
                    double dbValue = double.NaN;
                    // Example: fields "101.3" and a unit string that PressureUnit.IsUnit accepts
                    // give 101.3 in that parsed unit. A non-numeric value or an unrecognised unit
                    // both become Fault3001 and trigger another attempt.
                    if (iAnalyzer.ICStringToDouble(record[0], out dbValue))
                    {
                        // The unit is checked with IsUnit before Parse is called, so Parse only
                        // sees a string that IsUnit has accepted.
                        if (PressureUnit.IsUnit(record[1]))
                            return new iResponse<Pressure>(results, new Pressure(dbValue, PressureUnit.Parse(record[1])));
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)
            // After the last failed attempt no value is attached, only the exchanges and the last
            // error.
            return new iResponse<Pressure>(results, errorCode);
        }

        #endregion

        #region IPressureReadable_LPM接口实现

        /// <summary>
        /// Parses the reply exactly as GetPressure_HPM does, but sends LPMVALUE. It is virtual so a
        /// derived device can read the LPM pressure another way.
        /// </summary>
        public virtual iResponse<Pressure> GetPressure_LPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "LPMVALUE";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.R, symbol);
                results.Add(result);

                string[] record;
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 5, splitterNum: 3, symbolPosIndex: 2))
                {
                    double dbValue = double.NaN;
                    if (iAnalyzer.ICStringToDouble(record[0], out dbValue))
                    {
                        if (PressureUnit.IsUnit(record[1]))
                            return new iResponse<Pressure>(results, new Pressure(dbValue, PressureUnit.Parse(record[1])));
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)
            return new iResponse<Pressure>(results, errorCode);
        }

        #endregion

        #region IPressureReadable接口实现
        /// <summary>
        /// Reads the current measured pressure with MVAL, using the same value-then-unit reply
        /// format and Fault3001 rules as the per-module reads.
        /// </summary>
        public iResponse<Pressure> GetMeasureValue_Pressure()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "MVAL";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(RWMark.R, symbol);
                results.Add(result);

                string[] record;
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 5, splitterNum: 3, symbolPosIndex: 2))
                {
                    double dbValue = double.NaN;
                    if (iAnalyzer.ICStringToDouble(record[0], out dbValue))
                    {
                        if (PressureUnit.IsUnit(record[1]))
                            return new iResponse<Pressure>(results, new Pressure(dbValue, PressureUnit.Parse(record[1])));
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)
            return new iResponse<Pressure>(results, errorCode);
        }

        #endregion

        /// <summary>
        /// Writes the pump test mode with CPUMPTEST, sending the enum's integer value as the only
        /// parameter. Success is judged by an OK in the reply.
        /// </summary>
        public iResponse SetPumpTest(PumpPressureState PumpPressure)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "CPUMPTEST";

            int retryNum = 0;
            while (true)
            {
                // The parameter is the numeric value of PumpPressureState, so the codes the device
                // receives are tied to the enum's underlying values.
                iResult result = Execute(RWMark.W, symbol, new string[] { ((int)PumpPressure).ToString() });
                results.Add(result);

                string content;
                if (AnalyseResult(out content, out errorCode, result, symbol, minReplyChars: 4, splitterNum: 3))
                {
                    // A parsed reply that lacks OK anywhere in its content is Fault3002, and the
                    // write is sent again on the next attempt.
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// Reads the pump state with CPUMPOK and maps the codes 0, 1 and 2 to Positive, Negative
        /// and Stop.
        /// </summary>
        public iResponse<PumpPressureState> GetPumpState()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "CPUMPOK";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(RWMark.R, symbol);
                results.Add(result);

                string content;
                if (AnalyseResult(out content, out errorCode, result, symbol, minReplyChars: 4, splitterNum: 3))
                {
                    switch (content)
                    {
                        case "0":
                            return new iResponse<PumpPressureState>(results, PumpPressureState.Positive);
                        case "1":
                            return new iResponse<PumpPressureState>(results, PumpPressureState.Negative);
                        case "2":
                            return new iResponse<PumpPressureState>(results, PumpPressureState.Stop);
                        default:
                            // Any other code is Fault3002 here, not the Fault3001 used by the
                            // connection and pressure reads.
                            errorCode = iErrorCode.Fault3002;
                            break;
                    }
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse<PumpPressureState>(results, errorCode);
        }
        /// <summary>
        /// Reads the pump current with MPUMPCURRENT and returns it as a bare double; no unit is
        /// taken from the reply.
        /// </summary>
        public iResponse<double> GetPumpCurrent()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "MPUMPCURRENT";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(RWMark.R, symbol);
                results.Add(result);

                string content;
                if (AnalyseResult(out content, out errorCode, result, symbol, minReplyChars: 5, splitterNum: 3))
                {

                    double cr= 0;
                    // Parses with DataProcessing.DataConverter rather than the iAnalyzer helper
                    // used by the other reads. A non-numeric reply is Fault3002, and cr is only
                    // returned when parsing succeeds.
                    if (Domain.DataProcessing.DataConverter.ICStringToDouble(content, out cr))
                    {
                        return new iResponse<double>(results, cr);
                    }
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse<double>(results, errorCode);
        }
        #region IPressureRangeReadable接口实现

        /// <summary>
        /// 1329 子类可重新定义
        /// </summary>
        /// <returns></returns>
        public virtual iResponse<PressureRange> GetPressureRange_kPa()
        {
            // Builds a combined range in kPa across the HPM and LPM modules. It starts from the
            // HPM range when that module is online, then widens it with the LPM range when the
            // device is not a BP model and the LPM module is online.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            // 2294
            PressureRange atmRange = new PressureRange();

            // A failed HPM state query ends the method at once. An offline HPM is not an error; it
            // only leaves atmRange at its default.
            iResponse<OnOFFLineState> connResp = GetModuleConnectState_HPM();
            results.AddRange(connResp.Content);

            if (!connResp.IsCorrect)
                return new iResponse<PressureRange>(results, connResp.ErrorCode);
            else
            {
                if (connResp.Result == OnOFFLineState.OnLine)
                {
                    // The HPM range is converted to kPa, so the later comparisons with LPM bounds
                    // are made in one unit. A failed read returns its error without any range.
                    iResponse<PressureRange> hpmRangeResp = GetPressureRange_HPM();
                    results.AddRange(hpmRangeResp.Content);

                    if (hpmRangeResp.IsCorrect)
                        atmRange = hpmRangeResp.Result.ToUnit(PressureUnit.kPa);
                    else
                        return new iResponse<PressureRange>(results, hpmRangeResp.ErrorCode);
                }

                // The device model decides whether the LPM module is queried at all. A failed
                // model read returns its error without a range, even if the HPM range was already
                // read.
                iResponse<DeviceModel> devModelResp = GetDeviceModel();
                results.AddRange(devModelResp.Content);

                if (!devModelResp.IsCorrect)
                    return new iResponse<PressureRange>(results, devModelResp.ErrorCode);
                else
                {
                    // 1306
                    // 如果是标配，没有外接模块，则不查询是否有外接模块
                    if (devModelResp.Result != DeviceModel.BP)
                    {
                        // From here on, failures return the range built so far together with the
                        // error, so a caller can still use the HPM part.
                        connResp = GetModuleConnectState_LPM();
                        results.AddRange(connResp.Content);

                        // 1306
                        if (!connResp.IsCorrect)
                            return new iResponse<PressureRange>(results, connResp.ErrorCode, atmRange);

                        // An offline LPM leaves atmRange as the HPM range; only an online LPM can
                        // widen it.
                        if (connResp.Result == OnOFFLineState.OnLine)
                        {
                            // The LPM range read carries its own retries, and its exchanges join
                            // results whether or not it succeeds.
                            iResponse<PressureRange> lpmRangeResp = GetPressureRange_LPM();
                            results.AddRange(lpmRangeResp.Content);

                            //进行比较
                            if (lpmRangeResp.IsCorrect)
                            {
                                // Each LPM bound replaces the matching bound only if it lies
                                // outside. Example: HPM 0 to 2000 kPa and LPM -80 to 100 kPa give
                                // -80 to 2000 kPa, since 100 is not above 2000 but -80 is below 0.
                                Pressure comparePressure = lpmRangeResp.Result.Upper;
                                // The LPM bound is converted to kPa before comparing, because
                                // atmRange already holds kPa values; only its numeric Value is
                                // then stored into atmRange.
                                if (comparePressure.ToUnit(PressureUnit.kPa) > atmRange.Upper)
                                {
                                    // Value代表当前单位的值，因此两个量程比较必须统一单位
                                    comparePressure = lpmRangeResp.Result.Upper;
                                    comparePressure = comparePressure.ToUnit(PressureUnit.kPa);
                                    // 2294 归一化处理
                                    atmRange.UpperValue = comparePressure.Value;
                                }

                                // The lower bound is checked the same way, whether or not the
                                // upper bound changed.
                                comparePressure = lpmRangeResp.Result.Lower;
                                if (comparePressure.ToUnit(PressureUnit.kPa) < atmRange.Lower)
                                {
                                    comparePressure = lpmRangeResp.Result.Lower;
                                    comparePressure = comparePressure.ToUnit(PressureUnit.kPa);
                                    // 2294 归一化处理
                                    atmRange.LowerValue = comparePressure.Value;
                                }
                            }
                            else
                            {
                                // A failed LPM range read returns the HPM-only range together with
                                // the LPM error.
                                return new iResponse<PressureRange>(results, lpmRangeResp.ErrorCode, atmRange);
                            }
                        }
                    }
                    
                    // Reached when the HPM is offline, the device is BP, the LPM is offline or the
                    // merge finished; each of these cases returns the range without an error code.
                    return new iResponse<PressureRange>(results, atmRange);
                }               
            }           
           
        }

        /// <summary>
        /// Reads the HPM range with ORANH. The first two reply fields are the range numbers and the
        /// third is their unit, passed in that order to the PressureRange constructor.
        /// </summary>
        public iResponse<PressureRange> GetPressureRange_HPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "ORANH";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.R, symbol);
                results.Add(result);

                string[] record;
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 6, splitterNum: 3, symbolPosIndex: 3))
                {
                    bool vaild = true;

                    double dbValue1 = double.NaN;
                    double dbValue2 = double.NaN;

                    // All three fields are checked before deciding, so one bad field invalidates
                    // the reply but does not stop the others from being parsed.
                    if (!iAnalyzer.ICStringToDouble(record[0], out dbValue1))
                        vaild = false;
                    if (!iAnalyzer.ICStringToDouble(record[1], out dbValue2))
                        vaild = false;

                    // Parse is used directly and an unknown unit makes the reply invalid, instead
                    // of the IsUnit check used by the pressure reads.
                    Unit temp = PressureUnit.Parse(record[2]);
                    if (temp == PressureUnit.unknown) vaild = false;

                    // Example: fields "0", "2000" and a recognised unit build PressureRange(0,
                    // 2000, unit). A non-numeric bound or an unknown unit gives Fault3001 and
                    // another attempt.
                    if (vaild)
                        return new iResponse<PressureRange>(results, new PressureRange(dbValue1, dbValue2, temp));
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse<PressureRange>(results, errorCode);
        }

        /// <summary>
        /// Works like GetPressureRange_HPM but reads ORANL for the LPM module. GetPressureRange_kPa
        /// and GetPressureRangeDetailedInfo_LPM both depend on it.
        /// </summary>
        public iResponse<PressureRange> GetPressureRange_LPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "ORANL";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.R, symbol);
                results.Add(result);

                string[] record;
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 6, splitterNum: 3, symbolPosIndex: 3))
                {
                    bool vaild = true;

                    double dbValue1 = double.NaN;
                    double dbValue2 = double.NaN;

                    if (!iAnalyzer.ICStringToDouble(record[0], out dbValue1))
                        vaild = false;
                    if (!iAnalyzer.ICStringToDouble(record[1], out dbValue2))
                        vaild = false;

                    Unit temp = PressureUnit.Parse(record[2]);
                    if (temp == PressureUnit.unknown) vaild = false;

                    if (vaild)
                        return new iResponse<PressureRange>(results, new PressureRange(dbValue1, dbValue2, temp));
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<PressureRange>(results, errorCode);
        }

        /// <summary>
        /// Delegates to GetPressureRange, so it reports whatever range that method returns rather
        /// than querying a specific module.
        /// </summary>
        public iResponse<PressureRange> GetPressureRange_CurrentRange()
        {
            return GetPressureRange();
        }


        #endregion

        #region IPressureRangeDetailedInfoReadable

        /// <summary>
        /// 1262 修改：量程精度单位设置为%
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRangeDetailedInfo> GetPressureRangeDetailedInfo_HPM()
        {
            // Combines the HPM range with the reply to OHPMINFOR. The reply's first field is a
            // one-letter pressure type and its second is an accuracy, stored as a percentage.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "OHPMINFOR";

            PressureRange pressureRange = new PressureRange();

            // The range is read first, with its own retries. If that read fails, OHPMINFOR is
            // never sent and the range error is returned.
            iResponse<PressureRange> pressureRangeResp = GetPressureRange_HPM();
            results.AddRange(pressureRangeResp.Content);

            if (pressureRangeResp.IsCorrect)
                pressureRange = pressureRangeResp.Result;
            else
                return new iResponse<PressureRangeDetailedInfo>(results, pressureRangeResp.ErrorCode);


            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.R, symbol);
                results.Add(result);

                string[] record;
                // Only the info command is retried in this loop; the range already read is reused
                // on each attempt.
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 5, splitterNum: 3, symbolPosIndex: 2))
                {
                    bool vaild = true;

                    PressureType tempPressureType = (PressureType)(-1);

                    // The letters map G to Gauge, A to Absolute, D to Differential, S to Seal and
                    // V to Saturated; any other letter marks the reply invalid.
                    switch (record[0])
                    {
                        case "G":
                            tempPressureType = PressureType.Gauge;
                            break;
                        case "A":
                            tempPressureType = PressureType.Absolute;
                            break;
                        case "D":
                            tempPressureType = PressureType.Differential;
                            break;
                        case "S":
                            tempPressureType = PressureType.Seal;
                            break;
                        case "V":
                            tempPressureType = PressureType.Saturated;
                            break;
                        default:
                            tempPressureType = (PressureType)(-1);
                            vaild = false;
                            break;
                    }

                    // Example: fields "G" and "0.05" yield Gauge with an accuracy of 0.05 percent,
                    // attached to the range read earlier.
                    double dbPrecision = double.NaN;
                    if (!iAnalyzer.ICStringToDouble(record[1], out dbPrecision))
                        vaild = false;

                    // Type and precision must both be valid; otherwise Fault3001 is set and the
                    // command is sent again.
                    if (vaild)
                        return new iResponse<PressureRangeDetailedInfo>(results,
                            new PressureRangeDetailedInfo(pressureRange, tempPressureType, new Accuracy(dbPrecision, AccuracyUnit.Percent)));
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse<PressureRangeDetailedInfo>(results, errorCode);
        }

        /// <summary>
        /// 1262 修改：量程精度单位设置为%
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRangeDetailedInfo> GetPressureRangeDetailedInfo_LPM()
        {
            // LPM counterpart of the HPM detailed-info read: it reads the range via
            // GetPressureRange_LPM, then sends OLPMINFOR and parses the reply with the same letter
            // mapping and percent accuracy.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "OLPMINFOR";

            PressureRange pressureRange = new PressureRange();

            // As in the HPM version, a failed range read returns at once and the info command is
            // not sent.
            iResponse<PressureRange> pressureRangeResp = GetPressureRange_LPM();
            results.AddRange(pressureRangeResp.Content);

            if (pressureRangeResp.IsCorrect)
                pressureRange = pressureRangeResp.Result;
            else
                return new iResponse<PressureRangeDetailedInfo>(results, pressureRangeResp.ErrorCode);


            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.R, symbol);
                results.Add(result);

                string[] record;
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 5, splitterNum: 3, symbolPosIndex: 2))
                {
                    bool vaild = true;

                    PressureType tempPressureType = (PressureType)(-1);

                    switch (record[0])
                    {
                        case "G":
                            tempPressureType = PressureType.Gauge;
                            break;
                        case "A":
                            tempPressureType = PressureType.Absolute;
                            break;
                        case "D":
                            tempPressureType = PressureType.Differential;
                            break;
                        case "S":
                            tempPressureType = PressureType.Seal;
                            break;
                        case "V":
                            tempPressureType = PressureType.Saturated;
                            break;
                        default:
                            tempPressureType = (PressureType)(-1);
                            vaild = false;
                            break;
                    }

                    double dbPrecision = double.NaN;
                    if (!iAnalyzer.ICStringToDouble(record[1], out dbPrecision))
                        vaild = false;

                    if (vaild)
                        return new iResponse<PressureRangeDetailedInfo>(results,
                            new PressureRangeDetailedInfo(pressureRange, tempPressureType, new Accuracy(dbPrecision, AccuracyUnit.Percent)));
                    else
                        errorCode = iErrorCode.Fault3001;

                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse<PressureRangeDetailedInfo>(results, errorCode);
        }

        /// <summary>
        /// Delegates to GetPressureRangeDetailedInfo, so the answer depends on that method rather
        /// than on a fixed module.
        /// </summary>
        public iResponse<PressureRangeDetailedInfo> GetPressureRangeDetailedInfo_Current()
        {
            return GetPressureRangeDetailedInfo();
        }

        #endregion

        #region IPressureController接口实现
        /// <summary>
        /// Reads the control range of the current module with OSETPRANGE. It parses the reply like
        /// the module ranges, two numbers then a unit, with Fault3001 on any bad field.
        /// </summary>
        public iResponse<PressureRange> GetPressureControlRange_CurrentModuleMaxRange()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string symbol = "OSETPRANGE";

            int retryNum = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.R, symbol);
                results.Add(result);

                string[] record;
                if (AnalyseResult(out record, out errorCode, result, symbol, minReplyChars: 6, splitterNum: 3, symbolPosIndex: 3))
                {
                    bool vaild = true;

                    double dbValue1 = double.NaN;
                    double dbValue2 = double.NaN;

                    if (!iAnalyzer.ICStringToDouble(record[0], out dbValue1))
                        vaild = false;
                    if (!iAnalyzer.ICStringToDouble(record[1], out dbValue2))
                        vaild = false;

                    Unit temp = PressureUnit.Parse(record[2]);
                    if (temp == PressureUnit.unknown) vaild = false;

                    // The values are returned in the unit the device reports; unlike
                    // GetPressureRange_kPa, no conversion to kPa is done.
                    if (vaild)
                        return new iResponse<PressureRange>(results, new PressureRange(dbValue1, dbValue2, temp));
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                retryNum++;
                if (retryNum > RetryCount) break;
                Thread.Sleep(RetryTimeSpan);
            } //while(true)

            return new iResponse<PressureRange>(results, errorCode);
        }

        #endregion
    }
}
