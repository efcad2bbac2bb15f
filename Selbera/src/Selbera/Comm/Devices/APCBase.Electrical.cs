/*
 * Switches the APC between measuring current, voltage or switch state and sourcing current. It
 * also reads measured and sourced values, sets the sourced current, and turns the 24 V supply on
 * or off. Mode changes that depend on hardware first call GetDeviceModel, which queries the
 * hardware version, and use the BP-specific item set for BP models. Current-source changes also
 * set the power supply mode before the source item. GetMeasureValue is the single MVAL reader
 * behind the mA, V and switch readers, which check the reported unit and convert the value.
 * Commands use the same retry loop as the rest of the class.
 */
namespace Selbera.Comm.Devices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Selbera.Comm.Commander;
    using Selbera.Comm.Commander.ConST;
    using Selbera.Comm.Data.APC;
    using Selbera.Comm.Data.Common;
    using Selbera.Comm.Devices.Interface;
    using Selbera.Domain.Electricity;
    using Selbera.Domain.Mechanics;
    using Selbera.Domain.Mathematics;
    using Selbera.Domain.DataProcessing;
    using Selbera.Domain;

    /// <summary>
    /// 充气压力发生器，使APC模式设置为 测量模式 -> AMV
    /// </summary>
    public partial class APCBase : ConSTBaseDevice,
        IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch,
        ISourceItemChangable_mAByExternalPower, ISourceItemChangable_mAByInnerPower, IMeasureValueReadable,
        IMeasureValueReadable_mA, IMeasureValueReadable_V, IMeasureValueReadable_Switch,
        ISourceValueModifiable_mA, I24VStateChangable
    {
        /// <summary>
        /// 设置 APC为mA测量模式
        /// </summary>
        public iResponse ChangeToMeasure_mA()
        {
            // Only sets the measure item. No model check is done here, unlike the switch and
            // source mode changes.
            return this.SetMeasureItem(MeasureItem.MA);
        }
        /// <summary>
        /// 设置 APC为V测量模式
        /// </summary>
        public iResponse ChangeToMeasure_V()
        {
            return this.SetMeasureItem(MeasureItem.V);
        }
        /// <summary>
        /// 设置 APC为开关测量模式
        /// </summary>
        public virtual iResponse ChangeToMeasure_Switch()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 获取设备型号
            iResponse<DeviceModel> responseModel = this.GetDeviceModel();

            // 将返回结果追加到结果列表中
            results.AddRange(responseModel.Content);

            // 判断操作结果
            if (responseModel.IsCorrect)
            {
                // Switch mode needs the model because BP devices take a separate item set. Every
                // change to switch mode therefore costs an extra hardware version query before the
                // item is set.
                iResponse responseItem;

                // 判断设备型号
                if (responseModel.Result == DeviceModel.BP)
                {
                    // BP models use the BP item set's switch entry; every other model uses the
                    // common one.
                    responseItem = this.SetMeasureItem(MeasureItem_BP.SW);
                }
                else
                {
                    responseItem = this.SetMeasureItem(MeasureItem.SW);
                }

                // 判断操作结果
                if (responseItem.IsCorrect)
                {
                    return new iResponse(results);
                }
                else
                {
                    return new iResponse(results, responseItem.ErrorCode);
                }
            }
            else
            {
                return new iResponse<bool>(results, responseModel.ErrorCode, false);
            }
        }

        /// <summary>
        /// 设置 APC为mA输出模式（mA模式为外部驱动），使APC模式设置为 充气模式 -> PVM -> AMA
        /// </summary>
        public virtual iResponse ChangeToSource_mAByExternalPower()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 获取并设置电流源模式
            iResponse responseMode = this.SetCurrentSourcePowerSupplyMode(PowerSupplyMode.External);
            // The power supply mode is set first. If that fails, the method stops before the model
            // is read and leaves the source item unchanged.
            results.AddRange(responseMode.Content);

            // 判断操作结果
            if (!responseMode.IsCorrect)
            {
                return new iResponse(results, responseMode.ErrorCode);
            }

            // 获取设备类型
            iResponse<DeviceModel> responseModel = this.GetDeviceModel();
            // The exchanges from the power mode step and the model query are gathered into one
            // list for the response.
            results.AddRange(responseModel.Content);

            // 判断操作结果
            if (responseModel.IsCorrect)
            {
                // 判断设备型号
                if (responseModel.Result == DeviceModel.BP)
                {
                    // BP models take the BP source item set, and all others take the common one. A
                    // model read failure skips this step entirely.
                    responseMode = this.SetSourceItem(SourceItem_BP.MA);
                }
                else
                {
                    responseMode = this.SetSourceItem(SourceItem.MA);
                }

                // 判断操作结果
                if (responseMode.IsCorrect)
                {
                    return new iResponse(results);
                }
                else
                {
                    return new iResponse(results, responseMode.ErrorCode);
                }
            }
            else
            {
                return new iResponse<bool>(results, responseModel.ErrorCode, false);
            }
        }

        /// <summary>
        /// 设置 APC为mA输出模式（mA模式为内部驱动），使APC模式设置为 充气模式 -> PVM -> AMA
        /// </summary>
        public virtual iResponse ChangeToSource_mAByInnerPower()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 获取并设置电流源模式
            iResponse responseMode = this.SetCurrentSourcePowerSupplyMode(PowerSupplyMode.Inner);
            // Same sequence as the external-power variant, except the supply mode is Inner: supply
            // mode, then model, then source item.
            results.AddRange(responseMode.Content);

            // 判断操作结果
            if (!responseMode.IsCorrect)
            {
                return new iResponse(results, responseMode.ErrorCode);
            }

            // 获取设备类型
            iResponse<DeviceModel> responseModel = this.GetDeviceModel();
            results.AddRange(responseModel.Content);

            // 判断操作结果
            if (responseModel.IsCorrect)
            {
                // 判断设备型号
                if (responseModel.Result == DeviceModel.BP)
                {
                    responseMode = this.SetSourceItem(SourceItem_BP.MA);
                }
                else
                {
                    responseMode = this.SetSourceItem(SourceItem.MA);
                }

                // 判断操作结果
                if (responseMode.IsCorrect)
                {
                    return new iResponse(results);
                }
                else
                {
                    return new iResponse(results, responseMode.ErrorCode);
                }
            }
            else
            {
                return new iResponse<bool>(results, responseModel.ErrorCode, false);
            }
        }

        /// <summary>
        /// 获取当前测量值
        /// </summary>
        /// <returns>当前测量值</returns>
        public iResponse<ValueAndUnit> GetMeasureValue()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "MVAL";

            // Each attempt first expects two fields, a value and a unit. A Fault2001 result is
            // then re-read from the same reply as a single switch status, without sending MVAL
            // again.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Read, command);

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 设置分析结果
                string[] contents = new string[] { };

                // 判断结果分析
                if (this.AnalyseResult(out contents, out code, result, command, 5, 3, 2))
                {
                    double value = double.NaN;

                    // 判断值转换
                    if (iAnalyzer.ICStringToDouble(contents[0], out value))
                    {
                        // The unit text is kept exactly as sent. The typed readers below decide
                        // whether it fits what they expect.
                        return new iResponse<ValueAndUnit>(results, new ValueAndUnit(value, contents[1]));
                    }
                    else
                    {
                        code = iErrorCode.Fault3001;
                    }
                }
                else if (code == iErrorCode.Fault2001)
                {
                    // 设置结果
                    string status = string.Empty;

                    // 当返回Fault2001时
                    if (this.AnalyseResult(out status, out code, result, command, 4, 3))
                    {
                        // The switch status is stored as a number with unit "SW", and
                        // GetMeasureValue_Switch relies on this exact unit text. The second
                        // AnalyseResult overwrites code, so if it also fails, its code is what a
                        // final failure reports.
                        return new iResponse<ValueAndUnit>(results, new ValueAndUnit(iAnalyzer.GetIntValue(status, -1), "SW"));
                    }
                }

                retryHandle++;

                if (retryHandle > this.RetryCount)
                {
                    break;
                }

                // 等待延时
                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // After the last attempt, the caller gets the error from the most recent attempt. That
            // is Fault3001 for an unparseable number, or whatever the last AnalyseResult call set.
            return new iResponse<ValueAndUnit>(results, code);
        }

        /// <summary>
        /// 获取当前测量mA值
        /// </summary>
        /// <returns>当前测量mA值</returns>
        public iResponse<Current> GetMeasureValue_mA()
        {
            // 获取测量数值
            iResponse<ValueAndUnit> response = this.GetMeasureValue();

            // 判断操作结果
            if (response.IsCorrect)
            {
                // Any unit text that CurrentUnit does not recognise is reported as Fault3001
                // without a new MVAL read. GetMeasureValue's retries cover only exchange and parse
                // failures, not a wrong measure mode.
                if (!CurrentUnit.IsUnit(response.Result.Unit))
                {
                    return new iResponse<Current>(response.Content, iErrorCode.Fault3001);
                }

                // The value is converted to mA whatever unit the device used; for example, 0.012
                // in amperes becomes 12 mA.
                return new iResponse<Current>(response.Content, new Current(response.Result.Value, CurrentUnit.Parse(response.Result.Unit)).ToUnit(CurrentUnit.mA));
            }
            else
            {
                return new iResponse<Current>(response.Content, response.ErrorCode);
            }
        }
        /// <summary>
        /// 获取当前测量V值
        /// </summary>
        /// <returns>当前测量V值</returns>
        public iResponse<Voltage> GetMeasureValue_V()
        {
            // 获取测量数值
            iResponse<ValueAndUnit> response = this.GetMeasureValue();

            // 判断操作结果
            if (response.IsCorrect)
            {
                if (!VoltageUnit.IsUnit(response.Result.Unit))
                {
                    return new iResponse<Voltage>(response.Content, iErrorCode.Fault3001);
                }

                // Likewise converted to volts; for example, 500 in millivolts becomes 0.5 V.
                return new iResponse<Voltage>(response.Content, new Voltage(response.Result.Value, VoltageUnit.Parse(response.Result.Unit)).ToUnit(VoltageUnit.V));
            }
            else
            {
                return new iResponse<Voltage>(response.Content, response.ErrorCode);
            }
        }
        /// <summary>
        /// 获取当前测量开关
        /// </summary>
        /// <returns>当前测量开关</returns>
        public iResponse<OpenCloseState> GetMeasureValue_Switch()
        {
            // 获取测量数值
            iResponse<ValueAndUnit> response = this.GetMeasureValue();

            // 判断操作结果
            if (response.IsCorrect)
            {
                // 判断单位
                if (response.Result.Unit != "SW")
                {
                    // A numeric reading with a real unit means the device is not in switch mode.
                    // This is reported as Fault3001 rather than guessing a state.
                    return new iResponse<OpenCloseState>(response.Content, iErrorCode.Fault3001);
                }

                // Exact comparison: the value must be exactly 0 (Close) or 1 (Open). Any other
                // number, such as a status of 2, is Fault3001.
                if (response.Result.Value == 0)
                {
                    return new iResponse<OpenCloseState>(response.Content, OpenCloseState.Close);
                }
                else if (response.Result.Value == 1)
                {
                    return new iResponse<OpenCloseState>(response.Content, OpenCloseState.Open);
                }
                else
                {
                    return new iResponse<OpenCloseState>(response.Content, iErrorCode.Fault3001);
                }
            }
            else
            {
                return new iResponse<OpenCloseState>(response.Content, response.ErrorCode);
            }
        }

        /// <summary>
        /// 读取mA输出数值
        /// </summary>        
        /// <returns>mA输出数值</returns>
        public iResponse<Current> GetSourceValue_mA()
        {
            // 获取指令
            string command = "SMAVAL";

            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认结果值
            string[] contents = new string[] { };

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 设置默认电流值
            Current current = default(Current);

            // current only gets a value right before the success return, so a failed read returns
            // default(Current) together with the error code.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Read, command);

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 判断结果分析
                if (this.AnalyseResult(out contents, out code, result, command, 5, 3, 2))
                {
                    double value = double.NaN;

                    // 判断值转换
                    if (iAnalyzer.ICStringToDouble(contents[0], out value))
                    {
                        // 判断单位转换
                        if (CurrentUnit.IsUnit(contents[1]))
                        {
                            current = new Current(value, CurrentUnit.Parse(contents[1]));

                            // Converted to mA before returning, so callers always get milliamps
                            // whatever unit the device reported.
                            return new iResponse<Current>(results, current.ToUnit(CurrentUnit.mA));
                        }
                        else
                        {
                            // A number with an unrecognised unit is retried like a parse failure,
                            // with a fresh SMAVAL read.
                            code = iErrorCode.Fault3001;
                        }
                    }
                    else
                    {
                        code = iErrorCode.Fault3001;
                    }
                }

                retryHandle++;

                if (retryHandle > this.RetryCount)
                {
                    break;
                }

                // 等待延时
                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // 返回是否成功
            return new iResponse<Current>(results, code, current);
        }
        /// <summary>
        ///  设置 输出值
        /// </summary>
        /// <param name="mA">输出值</param>
        /// <returns>是否成功</returns>
        public iResponse SetSourceValue_mA(Current mA)
        {
            // 获取指令
            string command = "SMAVAL";

            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 获取指令返回值
            string content = string.Empty;

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // The target is converted to mA and cast to decimal before formatting. NaN, infinity,
            // or a magnitude outside decimal's range makes the cast throw OverflowException before
            // anything is sent.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Write, command, DataConverter.DecimalToICString((decimal)mA.ToUnit(CurrentUnit.mA).Value));

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 判断结果分析
                if (this.AnalyseResult(out content, out code, result, command, 4, 3))
                {
                    // 判断输出结果
                    if (content.Contains("OK"))
                    {
                        return new iResponse(results);
                    }
                    else
                    {
                        // A reply without "OK" counts as refused, and the same value is written
                        // again on the next attempt.
                        code = iErrorCode.Fault3002;
                    }
                }

                retryHandle++;

                if (retryHandle > this.RetryCount)
                {
                    break;
                }

                // 等待延时
                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // 返回是否成功
            return new iResponse(results, code);
        }
        /// <summary>
        /// 设置电源状态
        /// </summary>
        /// <param name="state">24V电源状态</param>
        /// <returns>是否成功</returns>
        public iResponse Set24VState(Power24VState state)
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "O24POWER";

            // The state is sent as its integer enum value in decimal text, so the device's
            // expected numbers must match Power24VState's values.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Write, command, ((int)state).ToString());

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 设置输出结果
                string output = string.Empty;

                // 判断结果分析
                if (this.AnalyseResult(out output, out code, result, command, 4, 3))
                {
                    // 判断输出结果
                    if (output.Contains("OK"))
                    {
                        return new iResponse(results);
                    }
                    else
                    {
                        // A reply without "OK" leaves the supply state unconfirmed. It becomes
                        // Fault3002 and the command is repeated.
                        code = iErrorCode.Fault3002;
                    }
                }

                retryHandle++;

                if (retryHandle > this.RetryCount)
                {
                    break;
                }

                // 等待延时
                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // 返回是否成功
            return new iResponse(results, code);
        }

        /// <summary>
        /// 打开24V
        /// </summary>
        /// <returns>是否成功</returns>
        public iResponse Open24V()
        {
            // Open24V and Close24V only fix the argument; all retries and reply checks happen in
            // Set24VState.
            return this.Set24VState(Power24VState.Open);
        }

        /// <summary>
        /// 关闭24V
        /// </summary>
        /// <returns>是否成功</returns>
        public iResponse Close24V()
        {
            return this.Set24VState(Power24VState.Close);
        }
    }
}
