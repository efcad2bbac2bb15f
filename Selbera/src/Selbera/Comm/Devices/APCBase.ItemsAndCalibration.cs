/*
 * Drives an APC-type device through text commands: it sets the pressure stability error and delay,
 * zeroes the internal high and low pressure sensors, reads and switches the measure and source
 * items, reads the power-supply and 24V states, and steps through electrical calibration. Each
 * method sends one command through Execute and checks the reply with AnalyseResult. On failure it
 * sleeps RetryTimeSpan and resends, giving up after RetryCount retries. The raw iResult of every
 * attempt goes into the returned iResponse. Writes succeed when the reply contains "OK", and reads
 * map an exact reply token to an enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Data.Common;
using System.Threading;
using Selbera.Comm.Commander.ConST.Request;
using Selbera.Comm.Data.CDP;
using ConST = Selbera.Comm.Commander.ConST;

namespace Selbera.Comm.Devices
{
    public partial class APCBase : 
        ConSTBaseDevice, 
        IVersionReadable, 
        IVersionStringReadable, 
        IDevTypeModifiable, 
        ISerialNumberModifiable, 
        IDevGUIDModifiable, 
        IManufactureDateModifiable, 
        ISystemDateTimeModifiable,
        IContinuousUploadable, 
        IKeyboardLockable, 
        IRestartable, 
        IPressureMeasurementReadable, 
        IPressureControllerDataReadable_PressureData, 
        IPressureControllerDataReadable_AllData, 
        IPressureRangeReadable, 
        IPressureRangeDetailedInfoReadable, 
        ISupplyPressureMeasurementReadable, 
        IVacuumPressureMeasurementReadable,
        IAtmosReadable,
        IPressureUnitModifiable,
        IPressureZeroable, 
        IPressureSetValueModifiable, 
        IPressureControlRangeModifiable,
        IPressureStableStateReadable, 
        IPressureControlModeModifiable, 
        IPressureTypeModifiable, 
        IVentPressureModifiable, 
        IVentable, 
        IExternalPressureModuleSupportable,
        IMeasureItemChangable_mA, 
        IMeasureItemChangable_V, 
        IMeasureItemChangable_Switch, 
        ISourceItemChangable_mAByExternalPower, 
        ISourceItemChangable_mAByInnerPower, 
        IMeasureValueReadable, 
        IMeasureValueReadable_mA, 
        IMeasureValueReadable_V, 
        IMeasureValueReadable_Switch, 
        ISourceValueModifiable_mA,
        I24VStateChangable
    {
        /// <summary>
        /// 设置压力的稳定误差
        /// </summary>
        public iResponse SetPressureStabilityError(double StabilityError)
        {
            // Every method below follows this retry pattern. results keeps the raw reply of each
            // attempt, failures included, and AnalyseResult overwrites errorCode on every pass, so
            // the returned code describes only the last attempt. The loop runs at most RetryCount
            // + 1 times: with RetryCount 2 that is three sends and two sleeps.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "CSTABVALUE";
            int retryCount = 0;
            while (true)
            {
                // The double is cast to decimal before DataConverter formats it. That cast throws
                // OverflowException for NaN, for infinities, or for magnitudes beyond decimal's
                // range, and it does so before anything is sent.
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { Selbera.Domain.DataProcessing.DataConverter.DecimalToICString((decimal)StabilityError) });
                results.Add(result);
                string content = string.Empty;
                // AnalyseResult fills content and errorCode from the raw reply and returns false
                // when the reply is not usable. In that case errorCode keeps whatever
                // AnalyseResult set, and the loop moves on to the retry count.
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    // Contains is a substring check, so any reply text holding "OK" counts as
                    // acceptance. Any other parsed reply is treated as a refused write, recorded
                    // as Fault3002, and retried.
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                // The count is raised before the limit test, and the sleep comes after that test,
                // so no delay follows the final failed attempt.
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            // Reached only after every attempt has failed; the response carries all collected
            // results plus the last error code.
            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// 设置压力的稳定时间
        /// </summary>
        public iResponse SetPressureStabilityDelay(int DelayTime)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "CSTABDELAY";
            int retryCount = 0;
            while (true)
            {
                // The delay goes out as the integer's plain text, unscaled and unchecked, so zero
                // or negative values reach the device exactly as given.
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { DelayTime.ToString() });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    // A parsed reply without "OK" is treated the same way as in
                    // SetPressureStabilityError: Fault3002, then another attempt.
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }

        #region
        /// <summary>
        /// PM610内部传感器，压力调零
        /// </summary>
        public iResponse PressureZero_HPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "PINTHZERO";
            int retryCount = 0;
            while (true)
            {
                // PINTHZERO is sent with no parameters and without checking any pressure reading
                // first. A retry after a failed or unrecognised reply resends the zero command
                // itself.
                iResult result = Execute(ConST.RWMark.Modify, command);
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// PM610内部传感器，低压力调零
        /// </summary>
        public iResponse PressureZero_LPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "PINTLZERO";
            int retryCount = 0;
            while (true)
            {
                // Same flow as PressureZero_HPM, with PINTLZERO as the command.
                iResult result = Execute(ConST.RWMark.Modify, command);
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        #endregion



        /// <summary>
        /// 获取当前测量设备支持的测量单元
        /// </summary>
        public iResponse<MeasureItem> GetMeasureItem()
        {
            List<iResult> results = new List<iResult>();
            int retryCount = 0;
            iErrorCode errorCode = new iErrorCode();
            string command = "MITEM";
            while (true)
            {
                // This is the read form of MITEM, and its reply is a text token. SetMeasureItem
                // instead sends the enum's integer value, so the read and write forms of the item
                // differ.
                iResult result = Execute(ConST.RWMark.Read, command);

                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {
                    // Matching is exact and case-sensitive, so a reply such as "ma" or " MA" falls
                    // to the default case.
                    switch (content)
                    {
                        case "MA":
                            return new iResponse<MeasureItem>(results, MeasureItem.MA);
                        case "SW":
                            return new iResponse<MeasureItem>(results, MeasureItem.SW);
                        case "HPM":
                            return new iResponse<MeasureItem>(results, MeasureItem.HPM);
                        case "LPM":
                            return new iResponse<MeasureItem>(results, MeasureItem.LPM);
                        case "EPM":
                            return new iResponse<MeasureItem>(results, MeasureItem.EPM);
                        case "V":
                            return new iResponse<MeasureItem>(results, MeasureItem.V);
                        case "HART":
                            return new iResponse<MeasureItem>(results, MeasureItem.HART);
                        default:
                            // break leaves only the switch, not the while loop, so an unrecognised
                            // token is retried like any other failure. If every attempt returns
                            // unknown text, the result is MeasureItem.UnKnown with Fault3001.
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            // The UnKnown value always comes with the error code, so a caller has to check the
            // error before trusting the item.
            return new iResponse<MeasureItem>(results, errorCode,MeasureItem.UnKnown);
        }
        /// <summary>
        /// Variant for the BP model. It performs the same MITEM read but maps the reply to
        /// MeasureItem_BP, whose token set includes "30V" and "7V" and lacks "HPM", "LPM", "EPM"
        /// and "V". A reply that only the other variant knows, such as "HPM", therefore ends in
        /// Fault3001 after all retries.
        /// </summary>
        public iResponse<MeasureItem_BP> GetMeasureItem_BP()
        {
            List<iResult> results = new List<iResult>();
            int retryCount = 0;
            iErrorCode errorCode = new iErrorCode();
            string command = "MITEM";
            while (true)
            {
                iResult result = Execute(ConST.RWMark.Read, command);

                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {
                    switch (content)
                    {
                        case "MA":
                            return new iResponse<MeasureItem_BP>(results, MeasureItem_BP.MA);
                        case "30V":
                            return new iResponse<MeasureItem_BP>(results, MeasureItem_BP._30V);
                        case "7V":
                            return new iResponse<MeasureItem_BP>(results, MeasureItem_BP._7V);
                        case "SW":
                            return new iResponse<MeasureItem_BP>(results, MeasureItem_BP.SW);
                        case "HART":
                            return new iResponse<MeasureItem_BP>(results, MeasureItem_BP.HART);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<MeasureItem_BP>(results, errorCode, MeasureItem_BP.UnKnown);
        }
        /// <summary>
        /// 设置当前测量设备的测量单元
        /// </summary>
        public iResponse SetMeasureItem(MeasureItem item)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "MITEM";
            int retryCount = 0;
            while (true)
            {
                // The enum's integer value is sent, not its name, so the numeric values of
                // MeasureItem must match the device's item codes. A cast of an undefined enum
                // value is sent without any check.
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { ((int)item).ToString() });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// BP overload, chosen at compile time by the argument's enum type. It sends the same MITEM
        /// command carrying MeasureItem_BP's integer value.
        /// </summary>
        public iResponse SetMeasureItem(MeasureItem_BP item)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "MITEM";
            int retryCount = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { ((int)item).ToString() });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// Shortcut that goes through the BP overload of SetMeasureItem with MeasureItem_BP._7V and
        /// returns that call's response unchanged.
        /// </summary>
        public iResponse ChangeToMeasure_7V()
        {
            return SetMeasureItem(MeasureItem_BP._7V);
        }


        /// <summary>
        /// 获取当前源设备支持的测量单元
        /// </summary>
        public iResponse<SourceItem> GetSourceItem()
        {
            List<iResult> results = new List<iResult>();
            int retryCount = 0;
            iErrorCode errorCode = new iErrorCode();
            string command = "SITEM";
            while (true)
            {
                // Only the SITEM tokens "MA", "HPM", "LPM" and "EPM" are recognised. Any other
                // token, including "IPM" from the BP variant, is retried and finally reported as
                // Fault3001 with SourceItem.UnKnown.
                iResult result = Execute(ConST.RWMark.Read, command);

                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {
                    switch (content)
                    {
                        case "MA":
                            return new iResponse<SourceItem>(results, SourceItem.MA);
                        case "HPM":
                            return new iResponse<SourceItem>(results, SourceItem.HPM);
                        case "LPM":
                            return new iResponse<SourceItem>(results, SourceItem.LPM);
                        case "EPM":
                            return new iResponse<SourceItem>(results, SourceItem.EPM);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<SourceItem>(results, errorCode,SourceItem.UnKnown);
        }
        /// <summary>
        /// BP variant of GetSourceItem that recognises only "MA" and "IPM"; all other tokens follow
        /// the same retry-then-Fault3001 path.
        /// </summary>
        public iResponse<SourceItem_BP> GetSourceItem_BP()
        {
            List<iResult> results = new List<iResult>();
            int retryCount = 0;
            iErrorCode errorCode = new iErrorCode();
            string command = "SITEM";
            while (true)
            {
                iResult result = Execute(ConST.RWMark.Read, command);

                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {
                    switch (content)
                    {
                        case "MA":
                            return new iResponse<SourceItem_BP>(results, SourceItem_BP.MA);
                        case "IPM":
                            return new iResponse<SourceItem_BP>(results, SourceItem_BP.IPM);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<SourceItem_BP>(results, errorCode, SourceItem_BP.UnKnown);
        }
        /// <summary>
        /// 设置当前源设备的测量单元
        /// </summary>
        public iResponse SetSourceItem(SourceItem item)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "SITEM";
            int retryCount = 0;
            while (true)
            {
                // As with SetMeasureItem, the item's integer value is sent, so SourceItem's
                // numeric values must agree with the device's codes.
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { ((int)item).ToString() });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// BP overload of SetSourceItem. ChangeToSource_mA chooses between the two overloads
        /// according to the device model it reads.
        /// </summary>
        public iResponse SetSourceItem(SourceItem_BP item)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "SITEM";
            int retryCount = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { ((int)item).ToString() });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }


        /// <summary>
        /// Virtual, so a derived device can replace how the mA source is selected. The device model
        /// is read first, and the choice of source enum depends on that result.
        /// </summary>
        public virtual iResponse ChangeToSource_mA()
        {
            List<iResult> results = new List<iResult>();

            iResponse<DeviceModel> res0 = GetDeviceModel();
            // The model query's results are copied into results before any decision, so they
            // appear in both the success and the failure response.
            results.AddRange(res0.Content);
            if (res0.IsCorrect)
            {
                iResponse res;
                // Example: a model read returning DeviceModel.BP takes the SourceItem_BP overload.
                // Any other model takes the SourceItem overload.
                if (res0.Result==DeviceModel.BP)
                    res = SetSourceItem(SourceItem_BP.MA);
                else
                    res = SetSourceItem(SourceItem.MA);
                // If the set fails, its error code is passed through with the collected results.
                if (res.IsCorrect)
                    return new iResponse(results);
                else
                    return new iResponse(results, res.ErrorCode);
            }
            else
            {
                // When the model read fails, no SITEM command is sent, and the response carries
                // the model query's results and error code.
                return new iResponse<bool>(results, res0.ErrorCode, false);
            }
        }


        /// <summary>
        /// 获取mA源输出时电源供应模式
        /// </summary>
        public iResponse<PowerSupplyMode> GetCurrentSourcePowerSupplyMode()
        {
            List<iResult> results = new List<iResult>();
            int retryCount = 0;
            iErrorCode errorCode = new iErrorCode();
            string command = "SMAPOWER";
            while (true)
            {
                iResult result = Execute(ConST.RWMark.Read, command);

                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {
                    // SMAPOWER reply "0" maps to Internal and "1" to External. Any other text is
                    // retried and finally gives UnKnown with Fault3001.
                    switch (content)
                    {
                        case "0":
                            return new iResponse<PowerSupplyMode>(results, PowerSupplyMode.Internal);
                        case "1":
                            return new iResponse<PowerSupplyMode>(results, PowerSupplyMode.External);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<PowerSupplyMode>(results, errorCode, PowerSupplyMode.UnKnown);
        }
        /// <summary>
        /// 设置mA源输出时电源供应模式
        /// </summary>
        public iResponse SetCurrentSourcePowerSupplyMode(PowerSupplyMode mode)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "SMAPOWER";
            int retryCount = 0;
            while (true)
            {
                // The mode's integer value is sent unchecked, so a set followed by
                // GetCurrentSourcePowerSupplyMode round-trips only if the enum's values match the
                // "0" and "1" codes read back.
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { ((int)mode).ToString() });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        

        /// <summary>
        /// 获取24V输出的状态
        /// </summary>
        public iResponse<Power24VState> Get24VState()
        {
            List<iResult> results = new List<iResult>();
            int retryCount = 0;
            iErrorCode errorCode = new iErrorCode();
            string command = "O24POWER";
            while (true)
            {
                iResult result = Execute(ConST.RWMark.Read, command);

                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {
                    // O24POWER replies map as "0" Off, "1" On and "2" DeviceBusy. DeviceBusy is a
                    // successful read that returns at once, not an error that triggers a retry.
                    switch (content)
                    {
                        case "0":
                            return new iResponse<Power24VState>(results, Power24VState.Off);
                        case "1":
                            return new iResponse<Power24VState>(results, Power24VState.On);
                        case "2":
                            return new iResponse<Power24VState>(results, Power24VState.DeviceBusy);
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            // Power24VState.UnKnown is returned only after every attempt has failed or produced an
            // unrecognised token.
            return new iResponse<Power24VState>(results, errorCode, Power24VState.UnKnown);
        }

        /// <summary>
        /// 电标定：起始部分包括：进入校准模式，测量值物理量选择，量程范围选择
        /// </summary>
        /// <param name="item">标定物理量</param>
        public iResponse ECal_Start(ElectricalCalItem item)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "CALSTART";
            int retryCount = 0;
            while (true)
            {
                // Two parameters go out on every attempt: a fixed first value that the caller
                // cannot change, followed by the calibration item's integer code.
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { "811811", ((int)item).ToString() });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// 设置电标定的标定点
        /// </summary>
        /// <param name="low">该低值下的测量值</param>
        public iResponse ECal_SetCalPoint(string low, string zero, string high)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "MCALPOINT";
            int retryCount = 0;
            while (true)
            {
                // The three points are passed through as the caller's strings, in the order low,
                // zero, high, with no formatting or validation here. Number formatting, including
                // the decimal separator, is left to the caller.
                iResult result = Execute(ConST.RWMark.Modify, command, new string[] { low, zero, high });
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// 返回标定流程的状态;3， measure，4待机
        /// </summary>
        public iResponse ECal_Measure_Record(int index)
        {
            // Records a measured calibration point by index. A direct "OK" reply succeeds at once.
            // If the reply is rejected with code "1007", an extra step read decides whether the
            // attempt still counts as a success.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "MCALVALUE";
            // BK_command reads the current calibration step and is sent only on the busy path
            // below.
            string BK_command = "OCALSTEP";
            int retryCount = 0;
            while (true)
            {
                iResult res2 = Execute(ConST.RWMark.Modify, command, new string[] { index.ToString() });
                results.Add(res2);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, res2, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                else
                {
                    // Only error code "1007" gets the step check. Any other failed analysis goes
                    // straight to the retry count with its own error code.
                    if (errorCode.Code == "1007")//BUSY
                    {
                        iResult result = Execute(ConST.RWMark.Read, BK_command);
                        results.Add(result);
                        content = string.Empty;
                        if (AnalyseResult(out content, out errorCode, result, BK_command, 4, 3))
                        {
                            // The expected step depends on the index: 0 needs "3", 1 needs "4" and
                            // 2 needs "255". Example: index 1 answered busy, then OCALSTEP returns
                            // "4", so the call succeeds. If OCALSTEP returns "3" for that index
                            // instead, Fault3001 is set and MCALVALUE is resent after the sleep.
                            // An index outside 0 to 2 never matches.
                            if (index == 0)
                                if (content == "3")
                                    return new iResponse(results);
                            if (index == 1)
                                if (content == "4")
                                    return new iResponse(results);
                            if (index == 2)
                                if (content == "255")
                                    return new iResponse(results);

                            // Reached when the step read parsed but did not match. If the OCALSTEP
                            // read itself failed, errorCode keeps the code that its AnalyseResult
                            // set.
                            errorCode = iErrorCode.Fault3001;
                        }
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);

            }
            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// 进入源设备电压标定步骤
        /// </summary>
        public iResponse ECal_Source(int index)
        {
            // Same busy fallback as ECal_Measure_Record, but for SCALPOINT and with only two
            // indices: 0 expects step "2" and 1 expects step "4". Any other index can succeed only
            // through a direct "OK" reply.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "SCALPOINT";
            string BK_command = "OCALSTEP";
            int retryCount = 0;

            while (true)
            {
                iResult res2 = Execute(ConST.RWMark.Modify, command, new string[] { index.ToString() });
                results.Add(res2);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, res2, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                else
                {
                    if (errorCode.Code == "1007")//BUSY
                    {
                        iResult result = Execute(ConST.RWMark.Read, BK_command);
                        results.Add(result);
                        content = string.Empty;
                        if (AnalyseResult(out content, out errorCode, result, BK_command, 4, 3))
                        {
                            // Example: index 0, busy reply, OCALSTEP "2" means success. OCALSTEP
                            // "4" for index 0 sets Fault3001 and sends another SCALPOINT attempt
                            // after the sleep.
                            if (index == 0)
                                if (content == "2")
                                    return new iResponse(results);
                            if (index == 1)
                                if (content == "4")
                                    return new iResponse(results);

                            errorCode = iErrorCode.Fault3001;
                        }
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// 记录标定点，mA或V
        /// </summary>
        public iResponse ECal_Source_Record(double value)
        {

            // The busy fallback here chooses the expected step from the value rather than from an
            // index, and each retry resends the same formatted value.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "SCALVALUE";
            string BK_command = "OCALSTEP";
            int retryCount = 0;

            while (true)
            {
                // value is formatted with the invariant culture, so the decimal separator in the
                // sent text does not depend on the machine's settings.
                iResult res2 = Execute(ConST.RWMark.Modify, command, new string[] { value.ToString(System.Globalization.CultureInfo.InvariantCulture) });
                results.Add(res2);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, res2, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                else
                {
                    if (errorCode.Code == "1007")//BUSY
                    {
                        iResult result = Execute(ConST.RWMark.Read, BK_command);
                        results.Add(result);
                        content = string.Empty;
                        if (AnalyseResult(out content, out errorCode, result, BK_command, 4, 3))
                        {
                            // Both ranges are open: a value strictly between 2 and 6 expects step
                            // "3", and one strictly between 18 and 22 expects "255". Example: 4
                            // with step "3" succeeds, and 20 needs "255". Values such as 6, 12 or
                            // 22 fall outside both ranges, so only a direct "OK" reply can succeed
                            // for them.
                            if (value > 2 && value < 6)
                                if (content == "3")
                                    return new iResponse(results);
                            if (value > 18 && value < 22)
                                if (content == "255")
                                    return new iResponse(results);

                            // Any parsed step that matches neither case, for example "255" when
                            // the value is 4, becomes Fault3001 and leads to another attempt.
                            errorCode = iErrorCode.Fault3001;
                        }
                    }
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }


        /// <summary>
        /// Sends CALDONE with no parameters. A direct "OK" is its only success path; with no
        /// step-read fallback, a busy reply is simply retried until RetryCount is exhausted.
        /// </summary>
        public iResponse ECal_Finish()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "CALDONE";
            int retryCount = 0;
            while (true)
            {
                iResult result = Execute(ConST.RWMark.Modify, command);
                results.Add(result);
                string content = string.Empty;
                if (AnalyseResult(out content, out errorCode, result, command, 4, 3))
                {

                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, errorCode);
        }



    }
}
