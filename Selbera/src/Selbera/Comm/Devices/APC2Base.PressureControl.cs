/*
 * These APC2Base members drive a pressure controller over text commands and turn its replies into
 * typed results. Setters build one command string and hand it to OnExecuteCheckError, and some
 * getters delegate to OnExecute with an APC2Tools converter or to the InnerGet helpers. The
 * remaining getters run the same local retry loop: Execute, record every iResult, AnalyseResult,
 * then parse the reply. Each attempt that fails sets an error code, sleeps RetryTimeSpan, and
 * tries again, for RetryCount + 1 attempts in all. Only the two all-data readers hold ExecuteLock,
 * and SetVentPressure sets the module unit before it sends the vent value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using Selbera.Domain.DataProcessing;
namespace Selbera.Comm.Devices
{
    /// <summary>
    /// APC2的分层基类
    /// </summary>
    public partial class APC2Base : Selbera.Comm.Devices.SCPI_ECHO_BaseDevice
    {

        /// <summary>
        /// 获取压力控制器全部数据：输出压力值 + 当前设定值 + 设置压力是否稳定 + 压力控制状态 + 压力阀电流电压值
        /// </summary>
        /// <returns>结果集</returns>
        public virtual iResponse<PressureControllerData_AllData> GetPressureControllerData_AllData()
        {
            #region 命令集
            // All six queries go out together in one Execute call, in this array order, so the
            // reply handed to the converter follows that order.
            string PressureMeasure = "PRESsure1?";              //输出压力
            string PressureSetting = "PRESsure:TARGet?";        //当前设定值
            string PressureSettingStable = "PRESsure:MODule1:STABle?";  //设置压力是否稳定
            string PressureControlState = "PRESsure:MODE?";    //压力控制状态
            string ElectricityState = "ELECtricity:MEASure?";    //压力阀电流电压值
            string ElectricitySwitchState = "ELECtricity:MEASure:SWITch:ACTIons?";  //压力阀继电器状态
            string[] cmds = new string[]{
                PressureMeasure,
                PressureSetting,
                PressureSettingStable,
                PressureControlState,
                ElectricityState,
                ElectricitySwitchState
            };
            #endregion
            // The converter returns false when it cannot build the data from the reply, and that
            // case is reported as Fault3001.
            AnalyseReturnValueHandler<PressureControllerData_AllData> cv = APC2Tools.ConvertToPressureControllerData_AllData;
            // ExecuteLock is held across the whole retry loop, including each Thread.Sleep, so
            // another caller locking the same object waits until every attempt has finished.
            lock (this.ExecuteLock)
            {
                List<iResult> result = new List<iResult>();
                iErrorCode err = new iErrorCode();
                // The counter rises only after a failed attempt and the loop stops once it exceeds
                // RetryCount. With RetryCount = 2, attempts run at cnt 0, 1 and 2, and the loop
                // breaks when cnt reaches 3. A negative RetryCount still allows one attempt.
                for (int cnt = 0; ; )
                {
                    // Unlike the single-command getters below, this call passes this.Policy along
                    // with the command array.
                    iResult rslt = this.Execute(
                        this.Policy,
                        cmds);
                    result.Add(rslt);
                    string value = string.Empty;
                    // AnalyseResult yields the reply text as one string and sets err, which is
                    // carried into the failure response if no later attempt succeeds.
                    if (this.AnalyseResult(out value, out err, rslt))
                    {
                        PressureControllerData_AllData data;
                        // The reply is wrapped in a one-element array, so the converter gets the
                        // whole combined reply as one string and must split the six answers out of
                        // it itself.
                        if (cv(new string[] { value }, out data))
                            return new iResponse<PressureControllerData_AllData>(result, data);
                        else
                            err = iErrorCode.Fault3001;
                    }
                    ++cnt;
                    if (cnt > this.RetryCount)
                        break;
                    Thread.Sleep(this.RetryTimeSpan);
                }
                // Reached only after every attempt has failed. It returns all recorded iResults,
                // the last error code and a default payload.
                return new iResponse<PressureControllerData_AllData>(result, false, err, default(PressureControllerData_AllData));
            }
        }


        /// <summary>
        /// 获取压力控制器全部数据：输出压力值 + 当前设定值 + 设置压力是否稳定 + 压力控制状态 + 压力阀电流电压值
        /// </summary>
        /// <returns>结果集</returns>
        public virtual iResponse<PressureControllerData_AllData> GetPressureControllerData_AllData_New()
        {
            #region 命令集
            // One DATA? query replaces the six separate queries above. Its reply is parsed by
            // ConvertToPressureControllerData_AllData_New, whose expected format must match the
            // device's DATA? answer.
            string PressureSetting = "DATA?";        //当前设定值
            string[] cmds = new string[]
            {
                PressureSetting
            };
            #endregion
            // Apart from the command and this converter, the retry, lock and error handling match
            // GetPressureControllerData_AllData.
            AnalyseReturnValueHandler<PressureControllerData_AllData> cv = APC2Tools.ConvertToPressureControllerData_AllData_New;
            lock (this.ExecuteLock)
            {
                List<iResult> result = new List<iResult>();
                iErrorCode err = new iErrorCode();
                for (int cnt = 0; ; )
                {
                    iResult rslt = this.Execute(
                        this.Policy,
                        cmds);
                    result.Add(rslt);
                    string value = string.Empty;
                    if (this.AnalyseResult(out value, out err, rslt))
                    {
                        PressureControllerData_AllData data;
                        if (cv(new string[] { value }, out data))
                            return new iResponse<PressureControllerData_AllData>(result, data);
                        else
                            err = iErrorCode.Fault3001;
                    }
                    ++cnt;
                    if (cnt > this.RetryCount)
                        break;
                    Thread.Sleep(this.RetryTimeSpan);
                }
                return new iResponse<PressureControllerData_AllData>(result, false, err, default(PressureControllerData_AllData));
            }
        }


        #region 压力控制
        /// <summary>
        /// 设置当前的目标压力值(Quick模式)
        /// </summary>
        /// <remarks>具体见目标压力设置规则</remarks>
        /// <param name="pressureValue">压力值</param>
        /// <returns></returns>
        public iResponse SetTargetPressureValue(double pressureValue)
        {
            // Sends only the number, so the device applies it in whatever unit and pressure type
            // are already set.
            string cmd = "PRESsure:TARGet " +
                DataConverter.DoubleToICString(pressureValue);
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置当前的目标压力值
        /// </summary>
        /// <remarks>具体见目标压力设置规则</remarks>
        /// <param name="targetPressureValue">压力(包含压力值和压力单位)</param>
        /// <returns></returns>
        public iResponse SetTargetPressureValue(Pressure targetPressureValue)
        {
            double pressureValue = targetPressureValue.Value;
            Unit pressureUnit = targetPressureValue.Unit;
            // Unit.Value is sent as the second argument. With a value of 2.5 the command reads
            // "PRESsure:TARGet 2.5,<Unit.Value>".
            string cmd = "PRESsure:TARGet " +
                DataConverter.DoubleToICString(pressureValue) +
                "," +
                pressureUnit.Value.ToString();
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置当前的目标压力值
        /// </summary>
        /// <remarks>具体见目标压力设置规则</remarks>
        /// <param name="pressureValue">压力值</param>
        /// <param name="pressureType">压力类型</param>
        /// <returns></returns>
        public iResponse SetTargetPressureValue(double pressureValue, PressureType pressureType)
        {
            // The pressure type goes out as the enum member's name through ToString, not as its
            // integer value.
            string cmd = "PRESsure:TARGet " +
                DataConverter.DoubleToICString(pressureValue) +
                "," +
                pressureType.ToString();
            return this.OnExecuteCheckError(cmd);
        }
        /// <summary>
        /// 设置当前的目标压力值
        /// </summary>
        /// <remarks>具体见目标压力设置规则</remarks>
        /// <param name="pressureValue">压力值</param>
        /// <param name="pressureUnit"></param>
        /// <param name="pressureType">类型</param>
        /// <returns></returns>
        public iResponse SetTargetPressureValue(double pressureValue, Unit pressureUnit, PressureType pressureType)
        {
            // Argument order is value, unit value, type name, all separated by commas.
            string cmd = "PRESsure:TARGet " +
                DataConverter.DoubleToICString(pressureValue) +
                "," +
                pressureUnit.Value.ToString() +
                "," +
                pressureType.ToString();
            return this.OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 获取压力调整速率(Quick模式)的单位和数值
        /// </summary>
        /// <returns>结果集</returns>
        public iResponse<Pressure> GetPressureControlRate()
        {
            #region 命令集
            // result collects the iResult of every attempt, so callers can inspect each exchange
            // and not only the last one.
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            string PressureControlRate = "PRESsure:SLEWrate?";       //查询压力设定速率
            #endregion

            // Same retry scheme as the other getters: RetryCount + 1 attempts with a RetryTimeSpan
            // pause between them.
            for (int cnt_ = 0; ; )
            {
                iResult rslt = this.Execute(PressureControlRate);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    double pressureValue = double.NaN;
                    string[] Temp = new string[] { };
                    // The reply is expected as "value,unitcode", for example "0.5,3", which gives
                    // Pressure(0.5, PressureUnit.Parse(3)).
                    Temp = value.Split(new char[] { ',' });
                    // Any field count other than exactly two sets Fault2001 and leads to another
                    // attempt.
                    if (Temp.Length == 2)
                    {
                        // If the first field is not numeric, Fault3001 is set.
                        if (iAnalyzer.ICStringToDouble(Temp[0], out pressureValue))
                        {
                            int number;
                            // The unit field must be an integer code; only then is a Pressure
                            // built and returned.
                            if (Int32.TryParse(Temp[1], out number))
                            {
                                Pressure ppp = new Pressure(
                                    pressureValue,
                                    PressureUnit.Parse(number)
                                    );
                                return new iResponse<Pressure>(result, ppp);
                            }
                        }
                        else
                        {
                            err = iErrorCode.Fault3001;
                        }
                    }
                    else
                        err = iErrorCode.Fault2001;
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            // All attempts have failed, so the collected results are returned with the last error
            // code.
            return new iResponse<Pressure>(result, err);
        }

        /// <summary>
        /// 获取压力调整速率的可调整范围的最低值和最高值(Quick模式)
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureControlRateRange()
        {
            #region 命令集
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            // The RANGE argument asks the device for the limits of the slew rate instead of its
            // current value.
            string PressureControlRate = "PRESsure:SLEWrate? RANGE";       //查询压力设定速率
            #endregion
            for (int cnt_ = 0; ; )
            {
                iResult rslt = this.Execute(PressureControlRate);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    double pressureValuemin = double.NaN;
                    double pressureValuemax = double.NaN;
                    // The pattern picks every number out of the reply, such as "-1.5", "20" or
                    // ".5". For "0.1,5,3" the matches are "0.1", "5" and "3", read as min, max and
                    // unit code.
                    Regex reg = new Regex(@"-*\d*\.*\d+");
                    //获得要提取的字符串
                    MatchCollection mc = reg.Matches(value);
                    // Fewer than three numbers sets Fault2001, and any matches beyond the third
                    // are ignored.
                    if (mc.Count >= 3)
                    {
                        if (iAnalyzer.ICStringToDouble(mc[0].Value, out pressureValuemin) && iAnalyzer.ICStringToDouble(mc[1].Value, out pressureValuemax))
                        {
                            // Convert.ToInt32 throws on a match that contains a decimal point,
                            // such as "3.0", so the third number must be a plain integer code.
                            int unit = Convert.ToInt32(mc[2].Value);
                            PressureRange ppp = new PressureRange(
                                    pressureValuemin,
                                    pressureValuemax,
                                    PressureUnit.Parse(unit)

                                    );
                            return new iResponse<PressureRange>(result, ppp);
                        }
                        else
                        {
                            err = iErrorCode.Fault3001;
                        }
                    }
                    else
                        err = iErrorCode.Fault2001;
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse<PressureRange>(result, err);
        }

        /// <summary>
        /// 设置压力绝对值调整的速率(Quick模式)
        /// </summary>
        /// <param name="pressureControlRate">压力调整速率</param>
        /// <returns></returns>
        public iResponse SetPressureControlRate(double pressureControlRate)
        {
            string cmd = "PRESsure:SLEWrate " +
                DataConverter.DoubleToICString(pressureControlRate);
            return this.OnExecuteCheckError(cmd);
        }
        #endregion

        #region 放气
        /// <summary>
        /// 获取泄气时的目标设定压力，但放气压力只限于泄气时，等于RANGE中第二个参数
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetVentPressure()
        {
            #region 命令集
            // Parsing here matches GetPressureControlRate: a "value,unitcode" reply, Fault2001
            // when there are not exactly two fields, and Fault3001 when the value is not numeric.
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            string PressurePVent = "PRESsure:PVENt?";       //查询放气值、单位
            #endregion

            for (int cnt_ = 0; ; )
            {
                iResult rslt = this.Execute(PressurePVent);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    double pressureValue = double.NaN;
                    string[] Temp = new string[] { };
                    Temp = value.Split(new char[] { ',' });
                    if (Temp.Length == 2)
                    {
                        if (iAnalyzer.ICStringToDouble(Temp[0], out pressureValue))
                        {
                            int number;
                            if (Int32.TryParse(Temp[1], out number))
                            {
                                Pressure ppp = new Pressure(
                                    pressureValue,
                                    PressureUnit.Parse(number)
                                    );
                                return new iResponse<Pressure>(result, ppp);
                            }
                        }
                        else
                        {
                            err = iErrorCode.Fault3001;
                        }
                    }
                    else
                        err = iErrorCode.Fault2001;
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse<Pressure>(result, err);
        }

        /// <summary>
        /// 获取泄气时目标设置压力调整的范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetVentPressureRange()
        {
            #region 命令集
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            // Reply handling here matches GetPressureControlRateRange: the first three numbers are
            // read as min, max and unit code.
            string PressurePVent = "PRESsure:PVENt? RANGE";       //查询放气的最小和最大值
            #endregion

            for (int cnt_ = 0; ; )
            {
                iResult rslt = this.Execute(PressurePVent);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    double pressureValuemin = double.NaN;
                    double pressureValuemax = double.NaN;
                    Regex reg = new Regex(@"-*\d*\.*\d+");
                    //获得要提取的字符串
                    MatchCollection mc = reg.Matches(value);
                    if (mc.Count >= 3)
                    {
                        if (iAnalyzer.ICStringToDouble(mc[0].Value, out pressureValuemin) && iAnalyzer.ICStringToDouble(mc[1].Value, out pressureValuemax))
                        {
                            int unit = Convert.ToInt32(mc[2].Value);
                            PressureRange ppp = new PressureRange(
                                    pressureValuemin,
                                    pressureValuemax,
                                    PressureUnit.Parse(unit)
                                    );
                            return new iResponse<PressureRange>(result, ppp);
                        }
                        else
                        {
                            err = iErrorCode.Fault3001;
                        }
                    }
                    else
                        err = iErrorCode.Fault2001;
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse<PressureRange>(result, err);
        }

        /// <summary>
        /// 设置泄气时的目标设定压力
        /// </summary>
        /// <param name="pressure"></param>
        /// <returns></returns>
        public iResponse SetVentPressure(Pressure pressure)
        {
            // The vent command carries no unit, so the module unit is set first and the value sent
            // next is read in that unit. If setting the unit fails, its response is returned and
            // no vent value is sent.
            iResponse res1 = this.SetPressureUnit_IPM(pressure.Unit);
            if (res1.IsCorrect)
            {
                // By this point the unit change has already been applied. If this command fails,
                // the device keeps the new unit.
                string cmd = "PRESsure:PVENt " + DataConverter.DoubleToICString(pressure.Value);
                return this.OnExecuteCheckError(cmd);
            }
            else
            {
                return res1;
            }
        }



        #endregion

        #region 压力控制器

        /// <summary>
        /// 设定Quick模式的单位
        /// </summary>
        /// <param name="pressureUnit">压力单位</param>
        /// <returns></returns>
        public iResponse SetPressureUnit_IPM(Unit pressureUnit)
        {
            // The Unit object is formatted as a whole, so the text sent is whatever Unit.ToString
            // yields. SetPressureModelUnit sends unit.Value instead.
            string cmd = string.Format("PRESsure:MODule1:UNIT {0}", pressureUnit);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取素零状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetClearStateOfVent()
        {
            string cmd = "PRESsure:AZERo?";
            return this.InnerGetOpenCloseState(cmd);
        }

        /// <summary>
        /// 设置素零状态
        /// </summary>
        /// <param name="isUse"></param>
        /// <returns></returns>
        public iResponse SetClearStateOfVent(OpenCloseState isUse)
        {
            // The state is sent as the enum's underlying integer value.
            string cmd = "PRESsure:AZERo " + Convert.ToInt32(isUse).ToString();
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取压力上下限状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetSetPointLimitState()
        {
            string cmd = "PRESsure:PLIMit:ENABle?";
            return this.InnerGetOpenCloseState(cmd);
        }

        /// <summary>
        /// Enables or disables the set-point limits, sending the OpenCloseState as its integer
        /// value in the same way as SetClearStateOfVent.
        /// </summary>
        public iResponse SetSetPointLimitState(OpenCloseState isUse)
        {
            string cmd = "PRESsure:PLIMit:ENABle " + Convert.ToInt32(isUse).ToString();
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取压力限值范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetSetPointLimitPressureRange()
        {
            #region 命令集
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            // Reply handling here matches the other range readers: the first three numbers are
            // read as lower limit, upper limit and unit code.
            string cmd = "PRESsure:PLIMit?";       //查询压力值 下限 与上限的范围
            #endregion

            for (int cnt_ = 0; ; )
            {
                iResult rslt = this.Execute(cmd);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    double pressureValuemin = double.NaN;
                    double pressureValuemax = double.NaN;
                    Regex reg = new Regex(@"-*\d*\.*\d+");
                    //获得要提取的字符串
                    MatchCollection mc = reg.Matches(value);
                    if (mc.Count >= 3)
                    {
                        if (iAnalyzer.ICStringToDouble(mc[0].Value, out pressureValuemin) && iAnalyzer.ICStringToDouble(mc[1].Value, out pressureValuemax))
                        {
                            int unit = Convert.ToInt32(mc[2].Value);
                            PressureRange ppp = new PressureRange(
                                    pressureValuemin,
                                    pressureValuemax,
                                    PressureUnit.Parse(unit)
                                    );
                            return new iResponse<PressureRange>(result, ppp);
                        }
                        else
                        {
                            err = iErrorCode.Fault3001;
                        }
                    }
                    else
                        err = iErrorCode.Fault2001;
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse<PressureRange>(result, err);
        }

        public iResponse SetSetPointLimitPressureRange(double downValue, double upValue)
        {
            // Sends the lower and upper limits in that order with no unit, so they are read in the
            // device's current unit.
            string cmd = "PRESsure:PLIMit " + DataConverter.DoubleToICString(downValue) + "," + DataConverter.DoubleToICString(upValue);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取设定压力值的编辑范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetSetPointEditPressureRange()
        {
            #region 命令集
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            // Reply handling here matches the other range readers: the first three numbers are
            // read as min, max and unit code.
            string cmd = "PRESsure:TARGet:RANGe?";       //查询设定压力的编辑范围
            #endregion

            for (int cnt_ = 0; ; )
            {
                iResult rslt = this.Execute(cmd);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    double pressureValuemin = double.NaN;
                    double pressureValuemax = double.NaN;
                    Regex reg = new Regex(@"-*\d*\.*\d+");
                    //获得要提取的字符串
                    MatchCollection mc = reg.Matches(value);
                    if (mc.Count >= 3)
                    {
                        if (iAnalyzer.ICStringToDouble(mc[0].Value, out pressureValuemin) && iAnalyzer.ICStringToDouble(mc[1].Value, out pressureValuemax))
                        {
                            int unit = Convert.ToInt32(mc[2].Value);
                            PressureRange ppp = new PressureRange(
                                    pressureValuemin,
                                    pressureValuemax,
                                    PressureUnit.Parse(unit)

                                    );
                            return new iResponse<PressureRange>(result, ppp);
                        }
                        else
                        {
                            err = iErrorCode.Fault3001;
                        }
                    }
                    else
                        err = iErrorCode.Fault2001;
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            return new iResponse<PressureRange>(result, err);
        }

        #endregion

        #region 压力计

        /// <summary>
        /// 获取压力模块工作模式
        /// </summary>
        /// <returns></returns>
        public iResponse<DevicePressureControlMode> GetPressureControlMode()
        {
            string cmd = "PRESsure:MODE?";
            // Parsing and retries are left to OnExecute and the ConvertToPressureControlMode
            // converter.
            return this.OnExecute<DevicePressureControlMode>(APC2Tools.ConvertToPressureControlMode, cmd);
        }

        /// <summary>
        /// 设置压力模块工作模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public iResponse SetPressureControlMode(DevicePressureControlMode mode)
        {
            // Each mode listed here maps to the keyword the device expects. Any other enum value
            // returns Fault4000 with an empty result list and sends nothing.
            string arg = string.Empty;
            if (mode == DevicePressureControlMode.MEASURE)
                arg = "MEASURE";
            else if (mode == DevicePressureControlMode.CONTROL)
                arg = "CONTROL";
            else if (mode == DevicePressureControlMode.VENT)
                arg = "VENT";
            else if (mode == DevicePressureControlMode.EXHAUST)
                arg = "EXHAUST";
            else return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            string cmd = "PRESsure:MODE " + arg;
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取压力模块单位
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public iResponse<Unit> GetPressureModelUnit(PressureModel model)
        {
            // The module index is the PressureModel's integer value. Member 1, for example, gives
            // "PRESsure:MODule1:UNIT?".
            string cmd = string.Format("PRESsure:MODule{0}:UNIT?", (int)model);
            return this.OnExecute<Unit>(APC2Tools.ConvertToPressureUnit, cmd);
        }

        /// <summary>
        /// 设置压力模块单位
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public iResponse SetPressureModelUnit(PressureModel mode, Unit unit)
        {
            // Unlike SetPressureUnit_IPM, this sends unit.Value and lets the caller choose the
            // module.
            string cmd = string.Format("PRESsure:MODule{0}:UNIT {1}", (int)mode, unit.Value);
            return this.OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 读取压力模块的压力类型
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public iResponse<PressureType> GetPressureModelPressureType(PressureModel model)
        {
            string cmd = string.Format("PRESsure:MODule{0}:PTYPe?", (int)model);
            return this.OnExecute<PressureType>(APC2Tools.ConvertToPressureType, cmd);
        }

        /// <summary>
        /// 设置压力模块的压力类型
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public iResponse SetPressureModelPressureType(PressureModel mode, PressureType type)
        {
            // The type is formatted by name, as in the SetTargetPressureValue overloads that take
            // a PressureType.
            string cmd = string.Format("PRESsure:MODule{0}:PTYPe {1}", (int)mode, type);
            return this.OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 获取压力模块的在线状态
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public iResponse<OnOFFLineState> GetPressureModelOnlineState(OnLinePressureModelType mode)
        {
            // SystemHigh is never queried on the device; any other module type is sent with its
            // integer value as the module index.
            if (mode != OnLinePressureModelType.SystemHigh)
            {
                string cmd = string.Format("PRESsure:MODule{0}:ONLine?", (int)mode);
                return this.InnerGetOnOFFLineState(cmd);
            }
            else
            {
                List<iResult> result = new List<iResult>();
                // For SystemHigh, a response with no exchanges and the value (OnOFFLineState)(-1)
                // is returned, which is not built through the error-code constructor used for
                // failures elsewhere.
                return new iResponse<OnOFFLineState>(result, (OnOFFLineState)(-1));

            }
        }


        #region 扩展方法
        /// <summary>
        /// 获取四个压力模块的在线状态
        /// </summary>
        /// <returns></returns>
        public iResponse<List<OpenCloseState>> GetPressureModelOnlineState()
        {
            // Module index 0 asks for every module at once, and the converter builds the list of
            // states from that one reply.
            string cmd = "PRESsure:MODule0:ONLine?";
            return this.OnExecute<List<OpenCloseState>>(APC2Tools.ConvertToPressureModelOnlineStates, cmd);
        }
        #endregion


        /// <summary>
        /// 获取压力控制通道（要控制哪个模块控制压力）
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetControlPressureModel()
        {
            // The reply comes back as raw text and is not parsed.
            string cmd = "PRESsure:MODule:CONTrol?";
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 设置压力控制通道（要控制哪个模块控制压力）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public iResponse SetControlPressureModel_Q(PressureModel model)
        {
            // Each supported model maps to a one-letter channel argument. Any other model returns
            // Fault4000 with no command sent.
            string arg = string.Empty;
            if (model == PressureModel.InterHighPressure)
                arg = "H";
            else if (model == PressureModel.InterLowPressure)
                arg = "L";
            else if (model == PressureModel.ExternalAPressure)
                arg = "A";
            else
                return new iResponse(new List<iResult>(), new iErrorCode("Fault4000"));
            string cmd = string.Format("PRESsure:MODule:CONTrol {0}", arg);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置压力控制通道（要控制哪个模块控制压力）
        /// </summary>
        /// <param name="model"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        public iResponse SetControlPressureModel(PressureModel model, int Index)
        {
            string arg = string.Empty;
            if (model == PressureModel.InterHighPressure)
                arg = "H";
            else if (model == PressureModel.InterLowPressure)
                arg = "L";
            else if (model == PressureModel.ExternalAPressure)
                arg = "A";
            else
                return new iResponse(new List<iResult>(), new iErrorCode("Fault4000"));
            // The index follows the letter after a comma. InterLowPressure with Index 2, for
            // example, gives "PRESsure:MODule:CONTrol L,2".
            string cmd = string.Format("PRESsure:MODule:CONTrol {0},{1}", arg, Index);
            return this.OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// 获取压力控制通道所有的量程
        /// </summary>
        /// <param name="model"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public iResponse<List<PressureModuleInfo>> GetControllerRanges(PressureModel model, string id)
        {
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            // The id is appended after a comma only when it is non-empty. Model 2 with id "1"
            // gives "PRESsure:RANGe:LIST? 2,1", and a null id gives "PRESsure:RANGe:LIST? 2".
            string cmd = string.Format("PRESsure:RANGe:LIST? {0}{1}", (int)model, string.IsNullOrEmpty(id) ? string.Empty : (","+id));       //查询压力设备所有量程
            int cnt_ = 0;
            while (true)
            {
                iResult rslt = this.Execute(cmd);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    List<PressureModuleInfo> rangesData = new List<PressureModuleInfo>();
                    // Ranges in the reply are separated by '&', and each one is a comma list of
                    // fields.
                    string[] range = value.Split(new char[] { '&' });
                    if (range.Length == 0)
                    {
                        err = iErrorCode.Fault2001;
                    }
                    for (int i = 0; i < range.Length; i++)
                    {
                        string[] info = range[i].Split(new char[] { ',' });
                        // Only entries with exactly seven fields are used: 0 position, 1 range
                        // index, 2 min, 3 max, 4 unit. Fields 5 and 6 are not read. Other entries
                        // set Fault2001 and are skipped.
                        if (info.Length == 7)
                        {
                            string unit = info[4];
                            if (string.IsNullOrEmpty(unit))
                            {
                                err = iErrorCode.Fault3001;
                                continue;
                            }
                            Unit u = Unit.unknown;
                            // With id "1" the unit field is parsed as unit text, and in every
                            // other case, null included, it is parsed as an integer code.
                            // int.Parse throws on a non-numeric unit in those cases, and the
                            // exception is not caught here.
                            switch (id)
                            {
                                case "0":
                                    PressureUnit.TryParse(int.Parse(unit), out u);
                                    break;
                                case "1":
                                    PressureUnit.TryParse(unit, out u);
                                    break;
                                default:
                                    PressureUnit.TryParse(int.Parse(unit), out u);
                                    break;
                            }
                            // These fields are parsed with int.Parse and with double.Parse in the
                            // invariant culture, so the limits must use '.' as the decimal point,
                            // and any malformed field throws.
                            PressureModuleInfo ppp = new PressureModuleInfo()
                            {
                                RangeIndex = int.Parse(info[1]),
                                PressureRange = new PressureRange(
                                                double.Parse(info[2], CultureInfo.InvariantCulture),
                                                double.Parse(info[3], CultureInfo.InvariantCulture),
                                            u
                                                    ),
                                Position = (PressureModel)int.Parse(info[0])
                            };
                            rangesData.Add(ppp);
                        }
                        else
                            err = iErrorCode.Fault2001;
                    }
                    // Once AnalyseResult succeeds, the list is returned as a success even if some
                    // entries were skipped, possibly leaving it empty. The err set for bad entries
                    // is not returned.
                    return new iResponse<List<PressureModuleInfo>>(result, rangesData);
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            // Reached only when AnalyseResult failed on every attempt.
            return new iResponse<List<PressureModuleInfo>>(result, err);
        }

        /// <summary>
        /// 设置压力控制通道量程
        /// </summary>
        /// <param name="model"></param>
        /// <param name="RangeIndex"></param>
        /// <returns></returns>
        public iResponse SetControlPressureModelRange(PressureModel model, int RangeIndex)
        {
            // This sends the same command as SetControlPressureModel, with the range index placed
            // after the channel letter.
            string arg = string.Empty;
            if (model == PressureModel.InterHighPressure)
                arg = string.Format("H,{0}", RangeIndex);
            else if (model == PressureModel.InterLowPressure)
                arg = string.Format("L,{0}", RangeIndex);
            else if (model == PressureModel.ExternalAPressure)
                arg = string.Format("A,{0}", RangeIndex);
            else
                return new iResponse(new List<iResult>(), new iErrorCode("Fault4000"));
            string cmd = string.Format("PRESsure:MODule:CONTrol {0}", arg);
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 清素零
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public iResponse ClearPressureModel(PressureModel mode)
        {
            // Zeroes the module whose integer value is used as the index in the command.
            string cmd = string.Format("PRESsure:MODule{0}:ZERO", (int)mode);
            return this.OnExecuteCheckError(cmd);
        }

        public iResponse ClearPressureModel()
        {
            // The command is a fixed string with no module index. string.Format with no arguments
            // returns it unchanged.
            string cmd = string.Format("129:W:ZERO");
            return this.OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取压力控制通道量程类型（是上量程？下量程？...……）
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public iResponse<string> GetControlPressureModelInfo(PressureModel mode)
        {
            // The module's information reply is returned as raw text.
            string cmd = string.Format("PRESsure:MODule{0}:INFO?", (int)mode);
            return this.InnerGetString(cmd);
        }

        /// <summary>
        /// 返回压力控制模块的量程范围。压力值以控制模块的单位来返回。
        /// </summary>
        /// <param name="mode"></param>
        public iResponse<PressureRange> GetControlPressureModelRange(PressureModel mode)
        {
            #region 命令集
            List<iResult> result = new List<iResult>();
            iErrorCode err = new iErrorCode();
            int model = (int)mode;
            // The module's integer value selects which module's range is queried.
            string PressureControlRate = string.Format("PRESsure:MODule{0}:RANGe?", model);       //返回压力控制模块的量程范围
            #endregion

            for (int cnt_ = 0; ; )
            {
                iResult rslt = this.Execute(PressureControlRate);
                result.Add(rslt);
                string value = string.Empty;
                if (this.AnalyseResult(out value, out err, rslt))
                {
                    double pressureValuemin = double.NaN;
                    double pressureValuemax = double.NaN;
                    // The same number pattern as the other range readers; here only the first two
                    // numbers are used.
                    Regex reg = new Regex(@"-*\d*\.*\d+");
                    //获得要提取的字符串
                    MatchCollection mc = reg.Matches(value);
                    // The unit is taken as the text before the first comma once the first
                    // parenthesised group and all spaces are removed; for "bar (abs), 0, 20" that
                    // gives "bar". If no group exists, nothing is removed and the unit is still
                    // read from the text before the first comma.
                    Regex reg2 = new Regex(@"\(.*?\)");
                    // unit stays null if extracting it throws, and that later leads to Fault3001.
                    string unit = null;
                    try
                    {
                        unit = reg2.Replace(value, "", 1).Replace(" ", "").Split(new char[] { ',' })[0];
                    }
                    catch (Exception)
                    {
                        err = iErrorCode.Fault2001;
                    }
                    // At least two numbers are needed; fewer sets Fault2001.
                    if (mc.Count >= 2)
                    {
                        // The first two numbers are passed to PressureRange in the order the
                        // device returns them.
                        if (iAnalyzer.ICStringToDouble(mc[0].Value, out pressureValuemax) && iAnalyzer.ICStringToDouble(mc[1].Value, out pressureValuemin))
                        {
                            // The unit text must parse to a known unit; a null or unknown unit
                            // sets Fault3001 and the query is tried again.
                            if (unit != null && PressureUnit.Parse(unit) != Unit.unknown)
                            {
                                PressureRange ppp = new PressureRange(
                                        pressureValuemax,
                                        pressureValuemin,
                                        PressureUnit.Parse(unit)

                                        );
                                return new iResponse<PressureRange>(result, ppp);
                            }
                            else
                            {
                                err = iErrorCode.Fault3001;
                            }
                        }
                        else
                        {
                            err = iErrorCode.Fault3001;
                        }
                    }
                    else
                        err = iErrorCode.Fault2001;
                }
                ++cnt_;
                if (cnt_ > this.RetryCount)
                    break;
                Thread.Sleep(this.RetryTimeSpan);
            }
            // Every attempt failed, so the last error code is returned with all recorded results.
            return new iResponse<PressureRange>(result, err);
        }
        #endregion
    }
}
