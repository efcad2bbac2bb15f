/*
 * Builds SCPI-style command strings for an APC2 device: pressure-module range, resolution,
 * filtering and stability; head correction; pressure display screens; control mode and slew rate;
 * the electric meter; and the electric source. Most setters format one command and hand it to
 * OnExecuteCheckError, and most getters pair a query with a ParamConvertor parser and hand both to
 * OnExecute. The two range readers, the set-point range reader and the live meter reading run
 * their own loop instead. Each pass executes, appends the result, and parses the reply. On failure
 * the loop sleeps RetryTimeSpan and tries again until the pass count exceeds RetryCount, then
 * returns every collected result with the last error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Commander;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Data.Common;
using Selbera.Domain.DataProcessing;
using Selbera.Domain;

namespace Selbera.Comm.Devices
{
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
     

        #region 压力测量配置

        /// <summary>
        /// 获取上压力
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureUpper_IPM()
        {
            // Every attempt's raw result is kept and returned in the response, on success as well
            // as after the retries run out, so callers can inspect each exchange.
            List<iResult> results = new List<iResult>();
            iErrorCode error = new iErrorCode();
            string command = "PRESsure:MODule1:RANGe?";
            int retryCount = 0;

            // Attempt counting, traced for RetryCount = 2: the first failure makes retryCount 1
            // and the second makes it 2, and each of these sleeps and retries. The third failure
            // makes it 3, which exceeds 2, so the loop breaks. That is RetryCount + 1 sends and
            // RetryCount sleeps in all.
            do
            {
                iResult result = Execute(command);
                results.Add(result);

                string analyseString = string.Empty;
                // AnalyseResult both extracts the reply text and sets error. When it fails, that
                // error is what the loop carries forward, since neither Fault code below is
                // assigned on that path.
                if (AnalyseResult(out analyseString, out error, result))
                {
                    double pressureUpper = double.NaN;
                    double pressureLower = double.NaN;

                    //分析压力值
                    Regex pressureRegex = new Regex(@"-*\d*\.*\d+");
                    // The number pattern picks up signed integers and decimals in order of
                    // appearance. For a reply such as "-100,700 kPa" it yields "-100" and then
                    // "700". The unit pattern only matches letters that end the string, so letters
                    // anywhere else in the reply are not taken as the unit.
                    MatchCollection pressMC = pressureRegex.Matches(analyseString);
                    Regex unitRegex = new Regex(@"[a-zA-Z]+$");
                    MatchCollection unitMC = unitRegex.Matches(analyseString);
                    // The reply must carry at least two numbers and a trailing unit word; anything
                    // shorter is recorded as Fault2001 and the query is repeated.
                    if (pressMC.Count >= 2 && unitMC.Count >= 1)
                    {
                        // The first number is read as the lower bound and the second as the upper
                        // bound. Both must convert, or the attempt is marked Fault3001 and
                        // retried.
                        if (iAnalyzer.ICStringToDouble(pressMC[0].Value, out pressureLower) &&
                            iAnalyzer.ICStringToDouble(pressMC[1].Value, out pressureUpper))
                        {
                            //分析单位

                            string unitString = unitMC[0].Value;

                            // Only the upper value is returned here, paired with the parsed
                            // trailing unit. In the "-100,700 kPa" example this gives 700 in the
                            // unit parsed from "kPa".
                            return new iResponse<Pressure>(results,new Pressure( pressureUpper, PressureUnit.Parse(unitString)));
                        }
                        else
                        {
                            // A number that matched the pattern but failed conversion is a content
                            // error (Fault3001), kept distinct from a reply with too few fields
                            // (Fault2001).
                            error = iErrorCode.Fault3001;
                        }
                    }

                    else
                    {
                        error = iErrorCode.Fault2001;
                    }
                }

                retryCount++;
                // The check comes after the increment and before the sleep, so the final failed
                // attempt returns at once without waiting.
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);

            } while (true);

            // Reached only after all attempts failed; error holds the outcome of the last attempt.
            return new iResponse<Pressure>(results, error);
        }

        /// <summary>
        /// 获取下压力
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureLowerer_IPM()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode error = new iErrorCode();
            // Sends the same range query as GetPressureUpper_IPM and parses the reply the same
            // way; the two differ only in which bound they return.
            string command = "PRESsure:MODule1:RANGe?";
            int retryCount = 0;

            do
            {
                iResult result = Execute(command);
                results.Add(result);

                string analyseString = string.Empty;
                if (AnalyseResult(out analyseString, out error, result))
                {
                    double pressureUpper = double.NaN;
                    double pressureLower = double.NaN;

                    //分析压力值
                    Regex pressureRegex = new Regex(@"-*\d*\.*\d+");
                    MatchCollection pressMC = pressureRegex.Matches(analyseString);
                    Regex unitRegex = new Regex(@"[a-zA-Z]+$");
                    MatchCollection unitMC = unitRegex.Matches(analyseString);
                    if (pressMC.Count >= 2 && unitMC.Count >= 1)
                    {
                        // As in the upper reader, index 0 is the lower bound and index 1 the upper
                        // bound, and both must convert before either is used.
                        if (iAnalyzer.ICStringToDouble(pressMC[0].Value, out pressureLower) &&
                            iAnalyzer.ICStringToDouble(pressMC[1].Value, out pressureUpper))
                        {
                            //分析单位

                            string unitString = unitMC[0].Value;

                            // Returns the first number, the lower bound, with the trailing unit.
                            // For "-100,700 kPa" that is -100.
                            return new iResponse<Pressure>(results, new Pressure(	pressureLower, PressureUnit.Parse( unitString)));
                        }
                        else
                        {
                            error = iErrorCode.Fault3001;
                        }
                    }

                    else
                    {
                        error = iErrorCode.Fault2001;
                    }
                }

                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);

            } while (true);

            return new iResponse<Pressure>(results, error);
        }

        /// <summary>
        /// 获取控制压力设定点范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetControlPressureSetPointRange()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode error = new iErrorCode();
            // Unlike the range query, this reply carries its unit as a number rather than a
            // trailing word, so the unit is turned into a PressureUnit through the integer
            // overload of Parse.
            string command = "PRESsure:MODule:SETPoint:LIMit?";
            int retryCount = 0;

            do
            {
                iResult result = Execute(command);
                results.Add(result);

                string analyseString = string.Empty;
                if (AnalyseResult(out analyseString, out error, result))
                {
                    double pressLower= double.NaN;
                    double pressUpper = double.NaN;
                    

                    Regex pressureRegex = new Regex(@"-*\d*\.*\d+");
                    MatchCollection mc = pressureRegex.Matches(analyseString);
                    // Exactly three numeric tokens are required: lower limit, upper limit, unit
                    // code. For example, "-100,700,3" gives lower -100, upper 700 and unit code 3.
                    // Two or four tokens are treated as Fault2001.
                    if (mc.Count == 3)
                    {
                        if (iAnalyzer.ICStringToDouble(mc[0].Value, out pressLower) &&
                            iAnalyzer.ICStringToDouble(mc[1].Value, out pressUpper))
                        {

                            int unit;
                            // The third token must parse as an int before a PressureRange is built
                            // from the two limits and that unit code.
                            if (int.TryParse(mc[2].Value, out unit))
                                return new iResponse<PressureRange>(results, new PressureRange(pressLower, pressUpper, PressureUnit.Parse(unit)));

                        }
                        else
                        {
                            // Set when either limit fails conversion; the loop then sleeps and
                            // tries again like any other failed attempt.
                            error = iErrorCode.Fault3001;
                        }
                    }
                    else
                        error = iErrorCode.Fault2001;
                }

                retryCount++;
                if (retryCount > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);

            } while (true);

            return new iResponse<PressureRange>(results, error);
        }

        /// <summary>
        /// 获取控制压力全量程
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse<int> GetPressureModelResolution(int index)
        {
            // The module index is inserted directly after MODule. Index 2, for example, gives
            // "PRESsure:MODule2:RESolution?". The integer reply is parsed by InnerGetInt32.
            string command = String.Format("PRESsure:MODule{0}:RESolution?",index);
            return InnerGetInt32(command);
           
        }

        /// <summary>
        /// 设置控制压力全量程
        /// </summary>
        /// <param name="index"></param>
        /// <param name="modelResolution"></param>
        /// <returns></returns>
        public iResponse SetPressureModelResolution(int index, int modelResolution)
        {
            // The resolution value follows a single space after the header, in the same form the
            // query above reads back.
            string command = String.Format("PRESsure:MODule{0}:RESolution {1}", index, modelResolution);
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取压力滤波的开启与关闭状态
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetPressureModelFilteringState(int index)
        {
            string command = String.Format("PRESsure:MODule{0}:FILTer:ENABle?", index);
            // Shares the OpenCloseState reply parsing with the other enable queries that go
            // through InnerGetOpenCloseState.
            return InnerGetOpenCloseState(command);
        }

        /// <summary>
        /// 设置压力滤波的开启与关闭的状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isUse"></param>
        /// <returns></returns>
        public iResponse SetPressureModelFilteringState(int index, OpenCloseState isUse)
        {
            // The OpenCloseState is sent as its underlying integer value, not its name.
            string commond = String.Format("PRESsure:MODule{0}:FILTer:ENABle {1}", index, (int)isUse);
            return OnExecuteCheckError(commond);
        }

        /// <summary>
        /// 设置控制压力滤波
        /// </summary>
        /// <param name="index"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public iResponse SetPressureFilter(int index, FilterConfig config)
        {
            // Sends three comma-separated values: the filter type as its integer value, the sample
            // count, then the extremum pair count. This differs from SetElectricMeasureFilter,
            // which chooses the type code and field set per filter type.
            string command = String.Format("PRESsure:MODule{0}:FILTer {1},{2},{3}", index, (int)config.Type, config.SampleNum, config.ExtremumPairNum);
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取控制压力滤波
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse<FilterConfig> GetPressureFilter(int index)
        {
            string command = String.Format("PRESsure:MODule{0}:FILTer?", index);
            AnalyseReturnValueHandler<FilterConfig> handler = ParamConvertor.ParsePressureFilter;
            // Parsing of the filter reply is left entirely to ParamConvertor.ParsePressureFilter,
            // handed to OnExecute as the reply handler.
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 获取当前控制压力稳定状态
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse<PressureStableState> GetPressureModelStableState(int index)
        {
            string command = String.Format("PRESsure:MODule{0}:STABle?", index);
            AnalyseReturnValueHandler<PressureStableState> handler = ParamConvertor.ParsePressureStableState;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置每个模块下的控制压力是否稳定
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isStable"></param>
        /// <returns></returns>
        public iResponse SetPressureModelStableState(int index, bool isStable)
        {
            // Convert.ToInt32 turns the flag into 1 for true and 0 for false.
            string commond = String.Format("PRESsure:MODule{0}:STABle {1}", index, Convert.ToInt32(isStable));
            return OnExecuteCheckError(commond);
        }

        /// <summary>
        /// 获取控制压力设定的稳定值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse<string> GetControlPressureModelInfo(int index)
        {
            string command = String.Format("PRESsure:MODule{0}:STABle:CONFigure?", index);
            // Returns the raw reply text without parsing; callers must interpret the stability
            // settings themselves.
            return InnerGetString(command);
        }

        /// <summary>
        /// 设置每个模块下的设定的稳定精度，稳定时间
        /// </summary>
        /// <param name="index"></param>
        /// <param name="stability"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public iResponse SetPressureModelStableParam(int index, double stability, Int32 time)
        {
            // The order is stability then time, the reverse of the electric meter's stability
            // command. The stability double goes through DataConverter.DoubleToICString rather
            // than the current culture, and time is sent as a plain integer.
            string command = String.Format("PRESsure:MODule{0}:STABle:CONFigure {1},{2}", index, DataConverter.DoubleToICString(stability), time);
            return OnExecuteCheckError(command);
        }
        #endregion

        #region  气动头补偿

        /// <summary>
        /// 获取启用气动头补偿的开启与关闭状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetAirStigmaState()
        {
            string command = "PRESsure:HCORrection:ENABle?";
            return InnerGetOpenCloseState(command);
        }

        /// <summary>
        /// 设置启用气动头补偿的开关状态
        /// </summary>
        /// <param name="isUse"></param>
        /// <returns></returns>
        public iResponse SetAirStigmaState(OpenCloseState isUse)
        {
            // Convert.ToInt32 on the enum yields its underlying integer, appended after a single
            // space.
            string command = "PRESsure:HCORrection:ENABle " + System.Convert.ToInt32(isUse).ToString();
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取气动头补偿的值
        /// </summary>
        /// <returns></returns>
        public iResponse<HCORrectionParams> GetAirStigmaInfo()
        {
            string command = "PRESsure:HCORrection?";
            // The head-correction reply is decoded by ParamConvertor.ParseHCORrectionParams into
            // an HCORrectionParams object.
            AnalyseReturnValueHandler<HCORrectionParams> handler = ParamConvertor.ParseHCORrectionParams;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置气动头补偿参数(第一组)
        /// </summary>
        /// <param name="calculatedValue"></param>
        /// <param name="unit"></param>
        /// <param name="DensityValue"></param>
        /// <param name="HeightValue"></param>
        /// <param name="acceleration"></param>
        /// <param name="temperature"></param>
        /// <returns></returns>
        public iResponse SetAirStigmaInfo(double calculatedValue, int unit, double DensityValue, double HeightValue, double acceleration, double temperature)
        {
            // Six fields in fixed order: calculated value, unit code as an integer, density,
            // height, acceleration, temperature. Each double goes through
            // DataConverter.DoubleToICString; only the unit is formatted with ToString.
            string command = "PRESsure:HCORrection  " + DataConverter.DoubleToICString(calculatedValue) + "," + unit.ToString() + "," + DataConverter.DoubleToICString(DensityValue) + "," + DataConverter.DoubleToICString(HeightValue)
                + "," + DataConverter.DoubleToICString(acceleration) + "," + DataConverter.DoubleToICString(temperature);
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 设置气动头补偿参数(第二组)
        /// </summary>
        /// <param name="fixedValue"></param>
        /// <param name="correctedValue"></param>
        /// <returns></returns>
        public iResponse SetAirStigmaInfo(double fixedValue, double correctedValue)
        {
            // Uses the same HCORrection header as the six-value overload but carries only two
            // values, fixed then corrected, each formatted through DataConverter.DoubleToICString.
            string command = "PRESsure:HCORrection  " + DataConverter.DoubleToICString(fixedValue) + "," + DataConverter.DoubleToICString(correctedValue);
            return OnExecuteCheckError(command);
        }
        #endregion

        #region 压力显示界面
        /// <summary>
        /// 获取压力显示界面使能状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetShowPressureInterfaceState(FormShowType type)
        {
            // The display type's integer value becomes part of the command header itself. A type
            // whose value is 1, for example, gives "PRESsure:ENABle1?".
            string command = string.Format("PRESsure:ENABle{0}?", (int)type);
            return InnerGetOpenCloseState(command);
        }

        /// <summary>
        /// 设置压力显示界面使能状态
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isUse"></param>
        /// <returns></returns>
        public iResponse SetShowPressureInterfaceState(FormShowType type, OpenCloseState isUse)
        {
            // Both the display type and the state are converted to integers; the type goes into
            // the header and the state after the space.
            string command = string.Format("PRESsure:ENABle{0} {1}", Convert.ToInt32(type), Convert.ToInt32(isUse));
            return OnExecuteCheckError(command);
        }
        #endregion

        #region 控制压力输出

        /// <summary>
        /// 设置控制压力是否最大速率动作
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public iResponse SetOpenMaxControlPressureSpeed(bool isOpen)
        {
            // The flag is sent as 1 or 0.
            string command = string.Format("PRESsure:SLEWrate:ENABle {0}", Convert.ToInt32(isOpen));
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取控制压力是否最大速率动作
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetOpenMaxControlPressureSpeed()
        {
            string command = "PRESsure:SLEWrate:ENABle?";
            AnalyseReturnValueHandler<bool> handler = ParamConvertor.ParseSlewRateEnable;
            // The reply is read as a plain bool by ParseSlewRateEnable, while the matching setter
            // takes a bool as well.
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 获取当前压力控制模式
        /// </summary>
        /// <returns></returns>
        public iResponse<ControlMode> GetCurrentControlMode()
        {
            string command = "PRESsure:CONTrol:MODe?";
            AnalyseReturnValueHandler<ControlMode> handler = ParamConvertor.ParseControlMode;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置当前压力控制模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public iResponse SetCurrentControlMode(ControlMode mode)
        {
            // The control mode is sent as its underlying integer value.
            string command = String.Format("PRESsure:CONTrol:MODe {0}", (int)mode);
            return OnExecuteCheckError(command);
        }
        #endregion

        #region 电模块-电表

        /// <summary>
        /// 获取当前电表测量值
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricMeasure> GetCurrentElectricMeasure()
        {
            // Reads the live meter value with its own retry loop instead of OnExecute. It uses
            // Execute with the current Policy, where the pressure readers call the single-argument
            // Execute.
            string command = "ELECtricity:MEASure?";
            AnalyseReturnValueHandler<ElectricMeasure> handler =ParamConvertor.ParseElectricMeasure;

            string analyseString = string.Empty;
            // The lock is held for the whole loop, including every RetryTimeSpan sleep. Any other
            // code that locks ExecuteLock therefore waits until all attempts have finished.
            lock (ExecuteLock)
            {
                List<iResult> results = new List<iResult>();
                iErrorCode error = new iErrorCode();
                int retryCount = 0;
                do
                {
                    iResult result = Execute(Policy, command);
                    results.Add(result);

                    if (AnalyseResult(out analyseString, out error, result))
                    {
                        ElectricMeasure analyseResult;
                        // The handler receives the reply as a one-element array. A false return
                        // marks the attempt Fault3001 and leads to a retry; there is no separate
                        // field-count check here.
                        if (handler(new string[] { analyseString }, out analyseResult))
                            return new iResponse<ElectricMeasure>(results, analyseResult);
                        else
                            error = iErrorCode.Fault3001;
                    }

                    retryCount++;
                    if (retryCount > RetryCount)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(RetryTimeSpan);

                } while (true);

                // Built inside the lock from every attempt's result and the last attempt's error.
                return new iResponse<ElectricMeasure>(results, error);
            }
           
        }

        /// <summary>
        /// 设置电表测量模式
        /// </summary>
        /// <param name="f"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureFunction(ElectricMeasureFunction f, int parameter)
        {
            // Every function sends its integer code; CURR and SW also append one extra
            // comma-separated field, and other functions send the code alone.
            string command = String.Format("ELECtricity:MEASure:FUNCtion {0}", (int)f);

            if (f == ElectricMeasureFunction.CURR)
            {
                // For CURR the parameter becomes a flag: any positive value sends 1, and zero or
                // negative sends 0. A parameter of 5, for example, produces "<code>,1".
                command += "," + (parameter > 0 ? 1 : 0);
            }
            else if (f == ElectricMeasureFunction.SW)
            {
                // For SW the parameter is passed through unchanged, so a parameter of 5 produces
                // "<code>,5".
                command += "," + parameter;
            }
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电表测量模式
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricMeasureFunction> GetElectricMeasureFunction()
        {
            string command = "ELECtricity:MEASure:FUNCtion?";
            AnalyseReturnValueHandler<ElectricMeasureFunction> handler = ParamConvertor.ParseElectricMeasureFunction;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电表测量模式为零
        /// </summary>
        /// <returns></returns>
        public iResponse SetElectricMeasureZero()
        {
            string command = "ELECtricity:MEASure:ZERO";
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 取消当前电表测量零点输入的偏置
        /// </summary>
        /// <returns></returns>
        public iResponse SetElectricMeasureCancelZero()
        {
            string command = "ELECtricity:MEASure:CZERo";
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 设置电表的滤波使能
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureFilterEnable(OpenCloseState state)
        {
            string command;
            // Only Open sends 1; every other OpenCloseState value sends 0. The other meter enable
            // setters below follow the same rule.
            if (state == OpenCloseState.Open)
                command = "ELECtricity:MEASure:FILTer:ENABle 1";
            else
                command = "ELECtricity:MEASure:FILTer:ENABle 0";

            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电表的滤波使能
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetElectricMeasureFilterEnable()
        {
            string command = "ELECtricity:MEASure:FILTer:ENABle?";
            AnalyseReturnValueHandler<OpenCloseState> handler = ParamConvertor.ParseElectricMeasureFilterEnable;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电表的滤波
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureFilter(FilterConfig config)
        {
            string command = string.Empty;
            // The type code is written as a literal, 0 for FirstOrder and 1 for Average, not cast
            // from the enum, and each type sends a different set of fields.
            switch (config.Type)
            {
                case FilterType.FirstOrder:
                    // First-order filtering carries one value, the filter factor.
                    command = string.Format("ELECtricity:MEASure:FILTer 0,{0}", config.FilterFactor);
                    break;
                case FilterType.Average:
                    // Averaging carries the sample count and the extremum pair count, matching the
                    // pressure filter's last two fields.
                    command = string.Format("ELECtricity:MEASure:FILTer 1,{0},{1}", config.SampleNum, config.ExtremumPairNum);
                    break;
            }
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电表的滤波
        /// </summary>
        /// <returns></returns>
        public iResponse<FilterConfig> GetElectricMeasureFilter()
        {
            string command = "ELECtricity:MEASure:FILTer?";
            AnalyseReturnValueHandler<FilterConfig> handler = ParamConvertor.ParseElectricMeasureFilter;
            // The filter reply is decoded by ParseElectricMeasureFilter, which is separate from
            // the pressure-filter parser used by GetPressureFilter.
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 获取电表的是否稳定的状态
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetElectricMeasureIsStable()
        {
            string command = "ELECtricity:MEASure:STABle?";
            AnalyseReturnValueHandler<bool> handler = ParamConvertor.ParseElectricMeasureIsStable;
            // The stable query returns a bool, while the separate STABle:ENABle query below
            // returns an OpenCloseState.
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电表的稳定性状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureStableEnable(OpenCloseState state)
        {
            string command;
            if (state == OpenCloseState.Open)
                command = "ELECtricity:MEASure:STABle:ENABle 1";
            else
                command = "ELECtricity:MEASure:STABle:ENABle 0";

            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电表的稳定性
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetElectricMeasureStableEnable()
        {
            string command = "ELECtricity:MEASure:STABle:ENABle?";
            AnalyseReturnValueHandler<OpenCloseState> handler = ParamConvertor.ParseElectricMeasureStableEnable;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电表的稳定性
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureStable(StableConfig config)
        {
            // The time goes before the stability. Both are formatted with the invariant culture
            // rather than DataConverter.
            string command = string.Format(CultureInfo.InvariantCulture, "ELECtricity:MEASure:STABle:CONFigure  {0},{1}", config.StableTime, config.Stability);
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电表的稳定性
        /// </summary>
        /// <returns></returns>
        public iResponse<StableConfig> GetElectricMeasureStable()
        {
            string command = "ELECtricity:MEASure:STABle:CONFigure?";
            // The reply is decoded into a StableConfig by ParseElectricMeasureStable, the
            // counterpart of the setter above.
            AnalyseReturnValueHandler<StableConfig> handler = ParamConvertor.ParseElectricMeasureStable;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 按比例显示电表读数的使能状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureScaleEnable(OpenCloseState state)
        {
            string command;
            if (state == OpenCloseState.Open)
                command = "ELECtricity:MEASure:SCALe:ENABle 1";
            else
                command = "ELECtricity:MEASure:SCALe:ENABle 0";
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取按比例显示电表读数的使能状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetElectricMeasureScaleEnable()
        {
            string command = "ELECtricity:MEASure:SCALe:ENABle?";
            AnalyseReturnValueHandler<OpenCloseState> handler = ParamConvertor.ParseElectricMeasureScaleEnable;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置按比例显示电表读数的信息
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureScale(ScaleConfig config)
        {
            // Seven fields in fixed order: function code, input down, input up, output up, output
            // down, output unit, resolution. Inputs go low then high but outputs go high then low,
            // so the field order must not be rearranged to look symmetric.
            string command = string.Format("ELECtricity:MEASure:SCALe {0},{1},{2},{3},{4},{5},{6}", (int)config.Function, config.InputDown, config.InputUp, config.OutputUp, config.OutputDown, config.OutputUnit, config.Resolution);
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 按比例显示电表读数的信息
        /// </summary>
        /// <returns></returns>
        public iResponse<ScaleConfig> GetElectricMeasureScale()
        {
            string command = "ELECtricity:MEASure:SCALe?";
            AnalyseReturnValueHandler<ScaleConfig> handler = ParamConvertor.ParseElectricMeasureScale;
            return OnExecute(handler, command);
        }
        /// <summary>
        /// 设置电表测量的最大值使能
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureMinMaxEnable(OpenCloseState state)
        {
            string command;
            if (state == OpenCloseState.Open)
                command = "ELECtricity:MEASure:MINMax:ENABle 1";
            else
                command = "ELECtricity:MEASure:MINMax:ENABle 0";

            // Like the other meter enable setters, only Open sends 1.
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电表测量的最大值使能
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetElectricMeasureMinMaxEnable()
        {
            string command = "ELECtricity:MEASure:MINMax:ENABle?";
            AnalyseReturnValueHandler<OpenCloseState> handler = ParamConvertor.ParseElectricMeasureMinMaxEnable;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 启用或者关闭电表的读数
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetElectricMeasureEnable(OpenCloseState state)
        {
            string command;
            if (state == OpenCloseState.Open)
                command = "ELECtricity:MEASure:ENABle 1";
            else
                command = "ELECtricity:MEASure:ENABle 0";

            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电表使能状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetElectricMeasureEnable()
        {
            string command = "ELECtricity:MEASure:ENABle?";
            AnalyseReturnValueHandler<OpenCloseState> handler = ParamConvertor.ParseElectricMeasureEnable;
            // Reads the same ENABle header that SetElectricMeasureEnable writes.
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 获取开关值
        /// </summary>
        /// <returns></returns>
        public iResponse<SwitchValue> GetSwitchValue()
        {
            string command = "ELECtricity:MEASure?";
            string command2 = "ELECtricity:MEASure:SWITch:ACTIons?";
            AnalyseReturnValueHandler<SwitchValue> handler = ParamConvertor.ParseSwitchValue;

            // Two queries are passed to OnExecute: the live measurement and the switch actions. A
            // single parser, ParseSwitchValue, is responsible for building the SwitchValue from
            // both replies.
            return OnExecute(handler, command, command2);
        }
        #endregion

        #region 电模块-电源

        /// <summary>
        /// 设置电源的输出功能
        /// </summary>
        /// <param name="f"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public iResponse SetElectricSourceFunction(ElectricSourceFunction f, int parameter)
        {
            string command = String.Format("ELECtricity:SOURce:FUNCtion {0}", (int)f);
            // Only the mA function gets an extra field: 1 when the parameter is positive,
            // otherwise 0. Every other source function sends just its code.
            if (f == ElectricSourceFunction.mA)
            {
                command += "," + (parameter > 0 ? 1 : 0);
            }
            // A one-off policy is built for this command instead of using Policy directly; only
            // the Eof setting is taken from the current Policy.
            iPolicy temPolicy = new iPolicy(3000, 100, 3, Policy.Eof);
            return OnExecuteCheckError(temPolicy, command);
        }

        /// <summary>
        /// 获取电源的输出功能
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricSourceFunction> GetElectricSourceFunction()
        {
            string command = "ELECtricity:SOURce:FUNCtion?";
            AnalyseReturnValueHandler<ElectricSourceFunction> handler = ParamConvertor.ParseElectricSourceFunction;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电源的设置值
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public iResponse SetElectricSourceTarget(double target)
        {
            string command = string.Format("ELECtricity:SOURce:TARGet {0}", DataConverter.DoubleToICString(target));
            // Same one-off policy as SetElectricSourceFunction. The target double is formatted
            // through DataConverter.DoubleToICString.
            iPolicy temPolicy = new iPolicy(3000, 100, 3, Policy.Eof);
            return OnExecuteCheckError(temPolicy, command);
        }

        /// <summary>
        /// 获取设置的电源的设置值
        /// </summary>
        /// <returns></returns>
        public iResponse<PhysicalQuantity> GetElectricSourceTarget()
        {
            string command = "ELECtricity:SOURce:TARGet?";
            AnalyseReturnValueHandler<PhysicalQuantity> handler = ParamConvertor.ParseElectricSourceTarget;
            // The target is returned as a PhysicalQuantity decoded by ParseElectricSourceTarget.
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电源的输出的使能状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetElectricSourceEnable(OpenCloseState state)
        {
            string command;
            if (state == OpenCloseState.Open)
                command = "ELECtricity:SOURce:ENABle 1";
            else
                command = "ELECtricity:SOURce:ENABle 0";

            // This setter and SetElectricSourceRampState write the same ENABle header, so the
            // values 0 and 1 mean the same on the wire for both.
            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电源的输出的使能状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetElectricSourceEnable()
        {
            string command = "ELECtricity:SOURce:ENABle?";
            AnalyseReturnValueHandler<OpenCloseState> handler = ParamConvertor.ParseElectricSourceEnable;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电源的状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public iResponse SetElectricSourceRampState(ElectricSourceRampState state)
        {
            string command;
            // Maps Running to 2 and Stop to 1; any other state sends 0, the same value that
            // SetElectricSourceEnable sends for a closed output.
            if (state == ElectricSourceRampState.Running)
                command = "ELECtricity:SOURce:ENABle 2";
            else if (state == ElectricSourceRampState.Stop)
                command = "ELECtricity:SOURce:ENABle 1";
            else
                command = "ELECtricity:SOURce:ENABle 0";

            return OnExecuteCheckError(command);
        }

        /// <summary>
        /// 获取电源的状态
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricSourceRampState> GetElectricSourceRampState()
        {
            // Queries the same header as GetElectricSourceEnable, but the reply is decoded by
            // ParseElectricSourceRampState, which can tell the ramp states apart.
            string command = "ELECtricity:SOURce:ENABle?";
            AnalyseReturnValueHandler<ElectricSourceRampState> handler = ParamConvertor.ParseElectricSourceRampState;
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 获取电源的变化速率参数
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricSourceRampConfig> GetElectricSourceRampConfig()
        {
            string command = "ELECtricity:SOURce:SLOPe?";
            AnalyseReturnValueHandler<ElectricSourceRampConfig> handler = ParamConvertor.ParseElectricSourceRampConfig;
            // The ramp reply is decoded into an ElectricSourceRampConfig by
            // ParseElectricSourceRampConfig.
            return OnExecute(handler, command);
        }

        /// <summary>
        /// 设置电源的变化速率参数
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public iResponse SetElectricSourceRampConfig(ElectricSourceRampConfig config)
        {
            // There are eight fields in a fixed order: down, up, unit id, rise time, fall time,
            // wait at 0, wait at 100, repeats. They are formatted with the invariant culture.
            string command = string.Format(CultureInfo.InvariantCulture, "ELECtricity:SOURce:SLOPe {0},{1},{2},{3},{4},{5},{6},{7}", config.Down, config.Up, config.UnitID, config.RiseTime, config.FallTime, config.WaitAt0, config.WaitAt100, config.Repeats);
            return OnExecuteCheckError(command);
        }
        #endregion
    }



}
