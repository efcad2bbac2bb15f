/*
 * Turns the text replies of a pressure controller into typed results, one parser per query, each
 * taking the raw reply array and filling an out value. Every parser reads only the first element
 * of the reply array and splits it on ';', ',' or ' ' as its format requires. The two whole-status
 * parsers split a reply into a pressure group, a control mode, an electrical-measure group and an
 * optional switch-action group. The switch-state overload that builds a SwitchValue uses the same
 * switch-action layout as the first of them. The others read single settings such as mode, unit,
 * pressure type, switch and filter configuration, external source state, height-correction
 * parameters and measure function. They share no state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Selbera.Comm;
using Selbera.Comm.Core.Processing;
using Selbera.Comm.Data.Common;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices
{
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
        #region 状态读取

        #region 读取整体状态串

        /// <summary>
        /// 读取整体状态串
        /// </summary>
        /// <param name="returnValue">
        /// 返回字符串，格式：当前压力,单位枚举整数值;目标压力;稳定标志位;控制模式;电测量类型,电测量值,单位枚举整数值[;开关动作压力 开关动作单位[ 开关动作压力 开关动作单位]]
        /// </param>
        /// <param name="result">承接返回数据</param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_AllData(string[] returnValue, out PressureControllerData_AllData result)
        {
            // The result is created before any check, so callers get a fresh object even when the
            // method returns false.
            result = new PressureControllerData_AllData();
            // Expects at least five ';' segments: current pressure with unit code, target, stable
            // flag, control mode and electrical measure. A sixth segment, holding switch action
            // pressures, is read only for switch measurements.
            var array = returnValue[0].Split(';').ToList();
            if (array.Count < 5) return false;

            // Any exception in the block below, such as a missing comma field or a non-numeric
            // token, is caught; the result is then reset and false is returned.
            try
            {
                var v = double.NaN;
                int unit;
                // The first segment is "value,unitCode"; for example "101.3,3" gives value 101.3
                // and unit code 3. That unit code is also applied to the target pressure.
                var current = array[0].Split(',');
                // A unit code that is not an integer ends parsing with false before any pressure
                // is set.
                if (!int.TryParse(current[1], out unit)) return false;
                // If the value text does not convert, CurrentPressure keeps its default and
                // parsing continues.
                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(current[0], out v))
                {
                    result.CurrentPressure = new Pressure(v, PressureUnit.Parse(unit));
                }
                // Only the text before the first comma of the target segment is used. The unit
                // comes from the current-pressure segment.
                var target = array[1].Split(',');
                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(target[0], out v))
                {
                    result.TargetPressure = new Pressure(v, PressureUnit.Parse(unit));
                }
                var sst = array[2];
                // Only the exact text "1" means the pressure is stable; any other flag text,
                // including an empty one, gives Running.
                result.StableState = sst == "1" ? PressureStableState.Over : PressureStableState.Running;
                //解析工作状态
                var cm = array[3];
                // Mode names are compared exactly and case-sensitively; any unlisted text becomes
                // NONE rather than causing a failure.
                if (cm.Equals("CONTROL"))
                    result.ControlMode = PressureControlMode.CONTROL;
                else if (cm.Equals("VENT"))
                    result.ControlMode = PressureControlMode.VENT;
                else if (cm.Equals("MEASURE"))
                    result.ControlMode = PressureControlMode.MEASURE;
                else if (cm.Equals("EXHAUST"))
                    result.ControlMode = PressureControlMode.EXHAUST;
                else
                    result.ControlMode = PressureControlMode.NONE;
                //解析电参数
                var measure = array[4].Split(',');
                // The first comma field of the measure segment is the function code, cast straight
                // to the enum. Convert.ToInt32 throws on non-numeric text, which the catch below
                // turns into false.
                APC2.Data.ElectricMeasureFunction fun = (APC2.Data.ElectricMeasureFunction)Convert.ToInt32(measure[0]);
                // Only current, millivolt and voltage readings carry a value and a unit code, read
                // as "function,value,unitCode".
                if (fun == APC2.Data.ElectricMeasureFunction.CURR || fun ==
                    APC2.Data.ElectricMeasureFunction.MVOL
                    || fun == APC2.Data.ElectricMeasureFunction.VOL)
                {
                    int unit2;
                    // If the unit code does not parse, both unit and value stay unset, even when
                    // the value text itself is valid.
                    if (int.TryParse(measure[2], out unit2))
                    {
                        result.ElectricalUnit = Unit.Parse(unit2).Display;
                        if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(measure[1], out v))
                        {
                            result.ElectricalValue = v;
                        }
                    }
                }
                else
                {
                    // All other functions, including switch, get an empty unit and NaN as the
                    // value.
                    result.ElectricalUnit = string.Empty;
                    result.ElectricalValue = double.NaN;
                }
                //解析开关
                if (fun == APC2.Data.ElectricMeasureFunction.SW && array.Count == 6)
                {
                    SwitchValue sv = new SwitchValue();
                    // For a switch, the second comma field of the measure segment is the contact
                    // state: "1" is Open and anything else is Close.
                    sv.CurrentStatus = measure[1] == "1" ? OpenCloseState.Open : OpenCloseState.Close;
                    // The action segment is space-separated pressure/unit pairs, for example "1.5
                    // 3" or "1.5 3 2.0 3".
                    var actionarray = array[5].Split(' ');
                    // With fewer than four tokens there is one pair, stored as the action that
                    // leads to the current state. Fewer than two tokens throws, which the catch
                    // turns into false.
                    if (actionarray.Length < 4)
                    {
                        sv.SecondActionValue = new SwitchActionValue()
                        {
                            SwitchStatus = sv.CurrentStatus,
                            ActionPressure = new Pressure(Convert.ToDouble(actionarray[0], CultureInfo.InvariantCulture), PressureUnit.Parse(actionarray[1]))
                        };
                    }
                    else
                    {
                        // With four or more tokens, the first pair is the action that leads to the
                        // state opposite the current one. For "1.5 3 2.0 3" with the switch Open,
                        // 1.5 is paired with Close and 2.0 with Open.
                        sv.FitstActionValue = new SwitchActionValue()
                        {
                            SwitchStatus = sv.CurrentStatus == OpenCloseState.Open ? OpenCloseState.Close : OpenCloseState.Open,
                            ActionPressure = new Pressure(Convert.ToDouble(actionarray[0], CultureInfo.InvariantCulture), PressureUnit.Parse(actionarray[1]))
                        };
                        sv.SecondActionValue = new SwitchActionValue()
                        {
                            SwitchStatus = sv.CurrentStatus,
                            ActionPressure = new Pressure(Convert.ToDouble(actionarray[2], CultureInfo.InvariantCulture), PressureUnit.Parse(actionarray[3]))
                        };
                    }
                    result.SwitchValue = sv;
                }
                // The busy and error flags are cleared only after every segment has been read.
                result.IsBusy = false;
                result.IsError = false;
            }
            catch
            {
                // Replacing the result drops any fields set before the exception, so a failed
                // parse never returns partial data.
                result = new PressureControllerData_AllData();
                return false;
            }
            return true;
        }

        #endregion

        #region 读取命令3：读取整体状态串2 (新版)

        /// <summary>
        /// 读取命令3：读取整体状态串2 (新版)
        /// </summary>
        /// <param name="returnValue">
        /// 返回字符串，格式：自动采样组;主输出组;...
        /// <para>自动采样组: 型号,当前压力,目标压力,单位枚举整数值,稳定标志位,控制模式</para>
        /// <para>主输出组: 主输出类型,主输出值[,主输出单位]</para>
        /// </param>
        /// <param name="result">承接返回数据</param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_AllData2(string[] returnValue, out PressureControllerData_AllData result)
        {
            // Unlike the first parser, fields set before a failure stay in the result when false
            // is returned.
            result = new PressureControllerData_AllData();
            List<string> arrStatus = returnValue[0].Split(';').ToList();
            // The pre-check needs at least three ';' groups, and the first group must have at
            // least six comma fields. The regex below is still what actually extracts the values.
            if (arrStatus.Count < 3)
                return false;
            if (arrStatus[0].Split(',').ToList().Count < 6)
                return false;

            #region 读取整体状态串

            // The reply is split a second time here; the content is the same as arrStatus.
            var records = returnValue[0].Split(';').ToList();
            if (records.Count > 0)
            {
                var recordSrting = records[0];
                // Group order is model, current, target, unit code, stable flag and control mode.
                // The model is either digits or a run of two or more dashes. Current may have
                // leading spaces, and both pressures allow a sign and a decimal part. The mode is
                // one or more characters other than ',' and ';' from the single-byte range or the
                // Greek capital omega. For example "2,  -0.5,10.0,3,1,CONTROL" gives current -0.5
                // and target 10.0, both in unit code 3.
                var pattern = @"((?<model>\d+)|(?<noValue>-{2,})),(?<current>\s*([-+]?\d+)(\.\d+)?),(?<target>([-+]?\d+)(\.\d+)?),(?<unit>\d+),(?<stable>\d+),(?<controlMode>((?![,;])[\x00-\xff\u03A9])+)";
                Regex regex = new Regex(pattern);
                // Match is not anchored, so the first matching substring is used. If nothing
                // matches, the pressure fields keep their defaults and parsing continues with the
                // electrical group.
                Match m = regex.Match(recordSrting);
                if (m.Success)
                {
                    try
                    {
                        // Current and target share the one unit code in this group.
                        var unit = Domain.Unit.Parse(Domain.DataProcessing.DataConverter.ICStringToInt32(m.Groups["unit"].Value));
                        var pressureValue = Domain.DataProcessing.DataConverter.ICStringToDouble(m.Groups["current"].Value);
                        result.CurrentPressure = new Pressure(pressureValue, unit);
                        var targetValue = Domain.DataProcessing.DataConverter.ICStringToDouble(m.Groups["target"].Value);
                        result.TargetPressure = new Pressure(targetValue, unit);
                        // As in the first parser, only "1" means stable.
                        result.StableState = m.Groups["stable"].Value == "1" ? PressureStableState.Over : PressureStableState.Running;
                        // The mode text is mapped by a shared helper instead of the fixed
                        // comparisons used in the first parser.
                        result.ControlMode = APC2.ParameterMapping.String2PressureControlMode(m.Groups["controlMode"].Value);
                    }
                    catch (Exception)
                    {
                        // A conversion failure in this group ends the method with false. No
                        // electrical data is read after it.
                        return false;
                    }
                }
            }

            #endregion

            #region 读取电测量值

            if (records.Count > 1)
            {
                var electricString = records[1];
                // The group is "function,reading[,unitCode]". The reading is a signed number, an
                // overload marker "OL" in either case with an optional sign, or two or more dashes
                // for no value. For example "2,5.003,12" gives function 2, measure 5.003 and unit
                // code 12, while "1,OL" matches with no unit.
                var pattern = @"(?<function>\d+),((?<measure>\s*([-+]?\d+)(\.\d+)?)|(?<overload>[-+]?((?i)OL))|(?<noValue>-{2,}))(,(?<unit>\d+))?";
                Regex regex = new Regex(pattern);
                Match m = regex.Match(electricString);
                if (m.Success)
                {
                    try
                    {
                        var electricFunction = APC2.ParameterMapping.String2ElectricMeasureFunction(m.Groups["function"].Value);
                        switch (electricFunction)
                        {
                            // A switch reading sets only CurrentStatus. Unlike the first parser,
                            // no action pressures are read, even when more groups follow.
                            case APC2.Data.ElectricMeasureFunction.SW:
                                {
                                    var switchInfo = new SwitchValue();
                                    // When the reading is OL or dashes, the measure group is
                                    // empty, so the state becomes Close.
                                    switchInfo.CurrentStatus = m.Groups["measure"].Value == "1" ? OpenCloseState.Open : OpenCloseState.Close;
                                    result.SwitchValue = switchInfo;

                                    break;
                                }
                            default:
                                {
                                    if (m.Groups["measure"].Success)
                                    {
                                        var measureValue = m.Groups["measure"].Value;
                                        result.ElectricalValue = Domain.DataProcessing.DataConverter.ICStringToDouble(measureValue);
                                    }
                                    else if (m.Groups["overload"].Success)
                                    {
                                        // Overload and no-value readings both give NaN, so callers
                                        // cannot tell them apart from the value alone.
                                        result.ElectricalValue = double.NaN;
                                    }
                                    else if (m.Groups["noValue"].Success)
                                    {
                                        result.ElectricalValue = double.NaN;
                                    }

                                    // HART and PA readings get a fixed label instead of a parsed
                                    // unit; any unit code sent with them is ignored.
                                    if (electricFunction == APC2.Data.ElectricMeasureFunction.HART)
                                    {
                                        result.ElectricalUnit = "HART";
                                    }
                                    else if (electricFunction == APC2.Data.ElectricMeasureFunction.PA)
                                    {
                                        result.ElectricalUnit = "PA";
                                    }
                                    else if (m.Groups["unit"].Success)
                                    {
                                        var unitString = m.Groups["unit"].Value;
                                        var unit = Domain.Unit.Parse(Domain.DataProcessing.DataConverter.ICStringToInt32(unitString));
                                        result.ElectricalUnit = unit.Display;
                                    }

                                    break;
                                }
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }

            #endregion

            // These flags are set whenever neither group threw, including when neither regex
            // matched.
            result.IsBusy = false;
            result.IsError = false;

            return true;
        }

        #endregion

        #region 读取命令1：读取工作模式

        /// <summary>
        /// 读取命令1：读取工作模式
        /// </summary>
        /// <param name="returnValue">返回字符串：CONTROL/VENT/MEASURE/EXHAUST</param>
        /// <param name="result">承接返回数据</param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_Config(string[] returnValue, out APC2.Data.DevicePressureControlMode result)
        {
            // Upper-casing the reply makes the comparison case-insensitive, so "vent" is accepted
            // as VENT.
            var mode = returnValue[0].ToUpper();
            if (mode.Equals("CONTROL"))
            {
                result = APC2.Data.DevicePressureControlMode.CONTROL;
                return true;
            }
            else if (mode.Equals("VENT"))
            {
                result = APC2.Data.DevicePressureControlMode.VENT;
                return true;
            }
            else if (mode.Equals("MEASURE"))
            {
                result = APC2.Data.DevicePressureControlMode.MEASURE;
                return true;
            }
            else if (mode.Equals("EXHAUST"))
            {
                result = APC2.Data.DevicePressureControlMode.EXHAUST;
                return true;
            }
            // Any other text yields UnKnown and false.
            result = APC2.Data.DevicePressureControlMode.UnKnown;
            return false;
        }

        #endregion

        #region 读取命令1：读取压力单位

        /// <summary>
        /// 读取命令1：读取压力单位
        /// </summary>
        /// <param name="returnValue">压力单位枚举值（整数）</param>
        /// <param name="result">承接返回数据</param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_DisplayUnit(string[] returnValue, out Unit result)
        {
            int unit = 0;
            // The reply is converted by GetIntValue with 0 passed as its second argument.
            unit = Selbera.Comm.Data.Common.iAnalyzer.GetIntValue(returnValue[0].ToUpper(), unit);
            // Result is set from the parsed code before the check, so it is filled even when false
            // is returned.
            result = Domain.Mechanics.PressureUnit.Parse(unit);
            // A code of 0 is treated as failure.
            if (unit != 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 读取命令1：读取压力类型

        /// <summary>
        /// 读取命令1：读取压力类型
        /// </summary>
        /// <param name="returnValue">
        /// 1.Gauge――g;
        /// 2.Absolute――a;
        /// 3.Differential――d;
        /// 4.Sealed――s;
        /// 5.Vacuum――v
        /// </param>
        /// <param name="result">承接返回数据
        /// 1.Gauge――PressureType.Gauge;
        /// 2.Absolute――PressureType.Absolute;
        /// 3.Differential――PressureType.Differential;
        /// 4.Sealed――PressureType.Sealed;
        /// 5.Vacuum――PressureType.Vacuum
        /// </param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_PressureType(string[] returnValue, out PressureType result)
        {
            // An empty reply returns None with false.
            if (String.IsNullOrEmpty(returnValue[0].ToUpper()))
            {
                result = PressureType.None;
                return false;
            }
            // The reply is a single letter, compared after upper-casing, so "g" and "G" both give
            // Gauge.
            switch (returnValue[0].ToUpper())
            {
                case "G":
                    result = PressureType.Gauge;
                    break;
                case "A":
                    result = PressureType.Absolute;
                    break;
                case "D":
                    result = PressureType.Differential;
                    break;
                case "S":
                    result = PressureType.Sealed;
                    break;
                case "V":
                    result = PressureType.Vacuum;
                    break;
                default:
                    // An unrecognised letter also gives None, but this path returns true, unlike
                    // the empty case.
                    result = PressureType.None;
                    break;
            }
            return true;
        }

        #endregion

        #region 读取开关状态/打开关闭开关

        #region 获取外挂开关模块状态

        /// <summary>
        /// 获取外挂开关模块状态
        /// </summary>
        /// <param name="returnValue">模块1状态,模块2状态,模块3状态,模块4状态,模块5状态</param>
        /// <param name="result">承接返回数据</param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ExtentionSwitchs(string[] returnValue, out List<OpenCloseState> result)
        {
            result = new List<OpenCloseState>();
            var array = new string[] { };
            // The reply must hold exactly five comma fields, one per external switch module, in
            // module order.
            array = returnValue[0].Split(',');
            if (array.Length == 5)
            {
                foreach (var it in array)
                {
                    // Open is "1", or "ON" or "RUNNING" compared after upper-casing, so "on" also
                    // counts.
                    if (it.Equals("1") || it.ToUpper().Equals("ON") || it.ToUpper().Equals("RUNNING"))
                    {
                        result.Add(OpenCloseState.Open);
                    }
                    else if (it.Equals("0") || it.Equals("OFF") || it.Equals("EXITED"))
                    {
                        result.Add(OpenCloseState.Close);
                    }
                    else
                        result.Add(OpenCloseState.NONE);
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 读取开关动作模式

        /// <summary>
        /// 读取开关动作模式
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchActionMode(string[] returnValue, out APC2.Data.FilterConfig config)
        {
            // The reply is "filterType,sampleCount,extremumPairCount", the same layout read by the
            // switch-filter parser below.
            config = new APC2.Data.FilterConfig();
            var array = returnValue[0].Split(',');
            if (array.Length < 3)
                return false;
            // Only "0" and "1" set the filter type; any other code leaves the default of a new
            // FilterConfig.
            if (array[0] == "0")
            {
                config.Type = APC2.Data.FilterType.FirstOrder;
            }
            else if (array[0] == "1")
            {
                config.Type = APC2.Data.FilterType.Average;
            }
            // Both counts use Convert.ToInt32, which throws on non-numeric text. There is no catch
            // here, so the exception reaches the caller.
            config.SampleNum = Convert.ToInt32(array[1]);
            config.ExtremumPairNum = Convert.ToInt32(array[2]);
            return true;
        }

        #endregion

        #region 读取开关滤波配置

        /// <summary>
        /// 读取开关滤波配置
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchFilter(string[] returnValue, out APC2.Data.FilterConfig config)
        {
            // Reads "filterType,sampleCount,extremumPairCount": 0 means first-order filtering and
            // 1 means averaging.
            config = new APC2.Data.FilterConfig();
            var array = returnValue[0].Split(',');
            if (array.Length < 3)
                return false;
            if (array[0] == "0")
            {
                config.Type = APC2.Data.FilterType.FirstOrder;
            }
            else if (array[0] == "1")
            {
                config.Type = APC2.Data.FilterType.Average;
            }
            // Non-numeric counts throw to the caller, because this method has no catch.
            config.SampleNum = Convert.ToInt32(array[1]);
            config.ExtremumPairNum = Convert.ToInt32(array[2]);
            return true;
        }

        #endregion

        #region 读取开关输出

        /// <summary>
        /// 读取开关输出
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchOutState(string[] returnValue, out OpenCloseState state)
        {
            // NONE is the starting state and is kept for any reply other than "0" or "1".
            state = OpenCloseState.NONE;
            var array = returnValue[0].Split(',');
            if (returnValue.Length >= 0)
            {
                // The whole first reply string is compared, not a comma field, so "1,..." does not
                // read as Open.
                if (returnValue[0] == "0")
                {
                    state = OpenCloseState.Close;
                }
                else if (returnValue[0] == "1")
                {
                    state = OpenCloseState.Open;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 读取对应开关的动作压力

        /// <summary>
        /// 读取对应开关的动作压力
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="stable"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchPressureAction(string[] returnValue, out bool stable)
        {
            // The first comma field is a flag: "1" gives true, while "0" or any other text leaves
            // false.
            stable = false;
            var array = returnValue[0].Split(',');
            if (array.Length >= 1)
            {
                if (array[0] == "0")
                {
                    stable = false;
                }
                else if (array[0] == "1")
                {
                    stable = true;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 读取开关翻转模式

        /// <summary>
        /// 读取开关翻转模式
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchStableMode(string[] returnValue, out OpenCloseState state)
        {
            // The whole first reply string is compared: "0" gives Close, "1" gives Open, and
            // anything else leaves NONE.
            state = OpenCloseState.NONE;
            var array = returnValue[0].Split(',');
            if (returnValue.Length >= 0)
            {
                if (returnValue[0] == "0")
                {
                    state = OpenCloseState.Close;
                }
                else if (returnValue[0] == "1")
                {
                    state = OpenCloseState.Open;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 读取开关稳定配置 

        /// <summary>
        /// 读取开关稳定配置
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchStableConfig(string[] returnValue, out APC2.Data.StableConfig config)
        {
            // The reply is "stableTime,stability". Time is an integer and stability is read with
            // the invariant culture, so the decimal separator is always '.'.
            config = new APC2.Data.StableConfig();
            var array = returnValue[0].Split(',');
            if (array.Length >= 2)
            {
                // Non-numeric fields throw to the caller, because there is no catch here.
                config.StableTime = Convert.ToInt32(array[0]);
                config.Stability = Convert.ToDouble(array[1], CultureInfo.InvariantCulture);
                return true;
            }
            return false;
        }

        #endregion

        #region 读取开关外触发状态

        /// <summary>
        /// 读取开关外触发状态
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchExternalStatus(string[] returnValue, out OpenCloseState state)
        {
            // The whole first reply string is compared: "0" gives Close, "1" gives Open, and
            // anything else leaves NONE.
            state = OpenCloseState.NONE;
            var array = returnValue[0].Split(',');
            if (returnValue.Length >= 0)
            {
                if (returnValue[0] == "0")
                {
                    state = OpenCloseState.Close;
                }
                else if (returnValue[0] == "1")
                {
                    state = OpenCloseState.Open;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 读取开关参考缩放配置

        /// <summary>
        /// 读取开关参考缩放配置
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchScaleConfig(string[] returnValue, out APC2.Data.ScaleConfig config)
        {
            // This reply is space-separated, unlike the comma replies: "function input output
            // resolution", for example "1 4 20 3".
            config = new APC2.Data.ScaleConfig();
            var array = returnValue[0].Split(' ');
            if (array.Length >= 4)
            {
                // The function code is cast straight to the enum. Input and output are kept as the
                // raw tokens, and resolution must be an integer or Convert throws.
                config.Function = (APC2.Data.ScaleFunction)Convert.ToInt32(array[0]);
                config.Input = array[1];
                config.Output = array[2];
                config.Resolution = Convert.ToInt32(array[3]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 读取开关联动状态
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchLinkStates(string[] returnValue, out OpenCloseState state)
        {
            // The whole first reply string is compared: "0" gives Close, "1" gives Open, and
            // anything else leaves NONE.
            state = OpenCloseState.NONE;
            var array = returnValue[0].Split(',');
            if (returnValue.Length >= 0)
            {
                if (returnValue[0] == "0")
                {
                    state = OpenCloseState.Close;
                }
                else if (returnValue[0] == "1")
                {
                    state = OpenCloseState.Open;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断开关状态
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchState(string[] returnValue, out OpenCloseState state)
        {
            // This overload maps only the plain "0" or "1" reply; the overload below reads a full
            // switch group.
            state = OpenCloseState.NONE;
            var array = returnValue[0].Split(',');
            if (returnValue.Length >= 0)
            {
                if (returnValue[0] == "0")
                {
                    state = OpenCloseState.Close;
                }
                else if (returnValue[0] == "1")
                {
                    state = OpenCloseState.Open;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获判断开关状态
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_SwitchState(string[] returnValue, out SwitchValue state)
        {
            // Uses the layout of the first whole-status parser: "function,state" first, then an
            // optional ';' segment of space-separated action pressure/unit pairs.
            state = new SwitchValue();
            var array = returnValue[0].Split(';');
            var stateFields = array[0].Split(',');
            // Any function other than switch returns false, leaving an empty SwitchValue. A
            // non-numeric code throws to the caller.
            if (Convert.ToInt32(stateFields[0]) != (int)APC2.Data.ElectricMeasureFunction.SW)
                return false;
            state.CurrentStatus = stateFields[1] == "1" ? OpenCloseState.Open : OpenCloseState.Close;
            // With no action segment, only the current state is returned.
            if (array.Length < 2)
                return true;
            var actionarray = array[1].Split(' ');
            // One pair is stored as the action that leads to the current state. Two pairs give
            // first an action toward the opposite state, then one toward the current state. For
            // example "1.5 3 2.0 3" with current Close pairs 1.5 with Open and 2.0 with Close.
            if (actionarray.Length < 4)
            {
                state.SecondActionValue = new SwitchActionValue()
                {
                    SwitchStatus = state.CurrentStatus,
                    ActionPressure = new Pressure(Convert.ToDouble(actionarray[0], CultureInfo.InvariantCulture), PressureUnit.Parse(actionarray[1]))
                };
            }
            else
            {
                state.FitstActionValue = new SwitchActionValue()
                {
                    SwitchStatus = state.CurrentStatus == OpenCloseState.Open ? OpenCloseState.Close : OpenCloseState.Open,
                    ActionPressure = new Pressure(Convert.ToDouble(actionarray[0], CultureInfo.InvariantCulture), PressureUnit.Parse(actionarray[1]))
                };
                state.SecondActionValue = new SwitchActionValue()
                {
                    SwitchStatus = state.CurrentStatus,
                    ActionPressure = new Pressure(Convert.ToDouble(actionarray[2], CultureInfo.InvariantCulture), PressureUnit.Parse(actionarray[3]))
                };
            }
            return true;
        }

        #endregion

        #region 读取外挂源类型

        /// <summary>
        /// 读取外挂源类型
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ExtensionType(string[] returnValue, out APC2.Data.ElectricSourceFunction value)
        {
            // Source type codes are "1" for mA, "2" for V and "3" for V2. Any other code gives
            // None but still returns true.
            value = APC2.Data.ElectricSourceFunction.None;
            var array = returnValue[0].Split(',');
            if (array.Length == 0)
                return false;
            if (array[0] == "1")
            {
                value = APC2.Data.ElectricSourceFunction.mA;
            }
            else if (array[0] == "2")
            {
                value = APC2.Data.ElectricSourceFunction.V;
            }
            else if (array[0] == "3")
            {
                value = APC2.Data.ElectricSourceFunction.V2;
            }
            else
            {
                value = APC2.Data.ElectricSourceFunction.None;
            }
            return true;
        }

        #endregion

        #region 读取外挂源目标值

        /// <summary>
        /// 读取外挂源目标值
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ExtensionTarget(string[] returnValue, out PhysicalQuantity target)
        {
            // The reply must be exactly "value,unitCode"; any other field count returns false with
            // target left Empty.
            target = PhysicalQuantity.Empty;
            var v = double.NaN;
            Unit unit = Unit.unknown;
            var array = returnValue[0].Split(',');
            if (array.Length != 2)
                return false;
            // The unit code is tried as a current unit first, then as a voltage unit, and the
            // first one that accepts it is used. Convert.ToInt32 throws on a non-numeric code,
            // because there is no catch.
            if (Comm.Data.Common.iAnalyzer.ICStringToDouble(array[0], out v) && (CurrentUnit.TryParse(Convert.ToInt32(array[1]), out unit)
                || VoltageUnit.TryParse(Convert.ToInt32(array[1]), out unit)))
            {
                target = PhysicalQuantity.Parse(v, unit);
                return true;
            }
            return false;
        }

        #endregion

        #region 读取外挂源输出状态

        /// <summary>
        /// 读取外挂源输出状态
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ExtensionOutState(string[] returnValue, out OpenCloseState state)
        {
            // The whole first reply string is compared: "0" gives Close, "1" gives Open, and
            // anything else leaves NONE.
            state = OpenCloseState.NONE;
            var array = returnValue[0].Split(',');
            if (returnValue.Length >= 0)
            {
                if (returnValue[0] == "0")
                {
                    state = OpenCloseState.Close;
                }
                else if (returnValue[0] == "1")
                {
                    state = OpenCloseState.Open;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 读取外挂源爬坡状态
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ExtensionRampState(string[] returnValue, out APC2.Data.ElectricSourceRampState state)
        {
            // "0" means None, "1" means Stop and "2" means Running. Any other text also leaves
            // None.
            state = APC2.Data.ElectricSourceRampState.None;
            var array = returnValue[0].Split(',');
            if (returnValue.Length >= 0)
            {
                if (returnValue[0] == "0")
                {
                    state = APC2.Data.ElectricSourceRampState.None;
                }
                else if (returnValue[0] == "1")
                {
                    state = APC2.Data.ElectricSourceRampState.Stop;
                }
                else if (returnValue[0] == "2")
                {
                    state = APC2.Data.ElectricSourceRampState.Running;
                }
                return true;
            }
            return false;
        }
        #endregion
        #endregion

        #region 读取压力稳定状态

        /// <summary>
        /// 读取压力稳定状态
        /// </summary>
        /// <param name="returnValue">0：未稳定；1：已稳定</param>
        /// <param name="result">承接返回数据</param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_StableState(string[] returnValue, out PressureStableState result)
        {
            result = PressureStableState.NONE;
            bool success;
            // "0" gives Running and "1" gives Over. Anything else returns false with result left
            // as NONE.
            switch (returnValue[0])
            {
                case "0":
                    result = PressureStableState.Running;
                    success = true;
                    break;
                case "1":
                    result = PressureStableState.Over;
                    success = true;
                    break;
                default:
                    success = false;
                    break;
            }
            return success;
        }

        #endregion

        #region 读取HRAT修正信息

        /// <summary>
        /// 读取HRAT修正信息
        /// </summary>
        /// <param name="returnValue">返回字符串&lt;单位制&gt;,&lt;高度&gt;,&lt;加速度&gt;,&lt;是否使用零背景&gt;,&lt;密度类型&gt;,&lt;密度值&gt;</param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_HCOrrectionParams(string[] returnValue, out APC2.Data.HCORrectionParams result)
        {
            // The reply has six comma fields: unit system, height, acceleration, zero-background
            // flag, density type and density value.
            result = new APC2.Data.HCORrectionParams();
            var array = returnValue[0].Split(',');
            if (array.Length >= 6)
            {
                // Both enum fields are cast from integers with Convert.ToInt32, which throws on
                // non-numeric text before any value is checked.
                result.UnitSystem = (APC2.Data.UnitSystemType)Convert.ToInt32(array[0]);
                result.Density = (APC2.Data.DensityType)Convert.ToInt32(array[4]);
                var v = double.NaN;
                // Each numeric field that fails to convert returns false at once. Fields set
                // before it stay in the result.
                if (Comm.Data.Common.iAnalyzer.ICStringToDouble(array[1], out v))
                {
                    result.Height = v;
                }
                else
                {
                    return false;
                }
                if (Comm.Data.Common.iAnalyzer.ICStringToDouble(array[2], out v))
                {
                    result.Acceleration = v;
                }
                else
                {
                    return false;
                }
                // Only "1" enables zero background; any other text disables it.
                result.IsUseZerobacker = array[3] == "1" ? true : false;
                if (iAnalyzer.ICStringToDouble(array[5], out v))
                {
                    result.DensityValues = v;
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 读取是否使用零背景

        /// <summary>
        /// 读取是否使用零背景
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_UseZeroBacker(string[] returnValue, out bool result)
        {
            // Any non-zero integer gives true and 0 gives false. int.Parse throws on non-numeric
            // text, so this parser has no false path.
            result = Convert.ToBoolean(int.Parse(returnValue[0]));
            return true;
        }

        #endregion

        #region 读取控制模式

        /// <summary>
        /// 读取控制模式
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ControllerMode(string[] returnValue, out APC2.ControlMode result)
        {
            result = APC2.ControlMode.None;
            // An empty reply returns false. "0" maps to Fast, "1" to Standard and "2" to Custom.
            // Other non-empty text keeps None but returns true.
            if (!String.IsNullOrEmpty(returnValue[0]))
            {
                switch (returnValue[0])
                {
                    case "0":
                        result = APC2.ControlMode.Fast;
                        break;
                    case "1":
                        result = APC2.ControlMode.Standard;
                        break;
                    case "2":
                        result = APC2.ControlMode.Custom;
                        break;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 读外部电源电测

        /// <summary>
        /// 读外部电源电测值
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ElectricMeasure(string[] returnValue, out APC2.Data.ElectricMeasure result)
        {
            // The reply is "function,value[,unitCode]" and needs at least two fields.
            result = new APC2.Data.ElectricMeasure();
            var array = returnValue[0].Split(',');
            if (array.Length >= 2)
            {
                // The function code is cast straight to the enum; a non-numeric code throws to the
                // caller.
                result.MeasureFunction = (APC2.Data.ElectricMeasureFunction)Convert.ToInt32(array[0]);
                var v = double.NaN;
                // The conversion result is not checked, so MeasureValue is whatever the converter
                // leaves in v.
                iAnalyzer.ICStringToDouble(array[1], out v);
                // A switch reading has no unit, so it is marked unknown and any third field is
                // ignored.
                if (result.MeasureFunction == APC2.Data.ElectricMeasureFunction.SW)
                {
                    result.MeasureValue = v;
                    result.Unit = Unit.unknown;
                    return true;
                }
                else
                {
                    result.MeasureValue = v;
                    Unit unit = Unit.unknown;
                    // The unit code is tried as a current, then a voltage, then a resistance and
                    // finally a pressure unit. The first type that accepts it wins, so a code
                    // valid for more than one type resolves to the earliest.
                    if (array.Length > 2 && (CurrentUnit.TryParse(Convert.ToInt32(array[2]), out unit)
                       || VoltageUnit.TryParse(Convert.ToInt32(array[2]), out unit)
                       || ResistanceUnit.TryParse(Convert.ToInt32(array[2]), out unit)
                       || PressureUnit.TryParse(Convert.ToInt32(array[2]), out unit)))
                    {
                        // If no unit type accepts the code, or there is no third field,
                        // result.Unit keeps the default of a new ElectricMeasure.
                        result.Unit = unit;
                    }
                    else
                    {
                        unit = Unit.unknown;
                    }
                    return true;
                }

            }
            return false;
        }

        #endregion

        #region 读外部功能测量

        /// <summary>
        /// 读外部功能测量
        /// </summary>
        /// <param name="returnValue"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetDevicePressureControllerData_ElectricMeasureFun(string[] returnValue, out APC2.Data.ElectricMeasureFunction value)
        {
            // Codes "1" to "6" map to current, voltage, millivolt, switch, HART and PA. Any other
            // code gives NONE but still returns true.
            value = APC2.Data.ElectricMeasureFunction.NONE;
            var array = returnValue[0].Split(',');
            if (array.Length == 0)
                return false;
            if (array[0] == "1")
            {
                value = APC2.Data.ElectricMeasureFunction.CURR;
            }
            else if (array[0] == "2")
            {
                value = APC2.Data.ElectricMeasureFunction.VOL;
            }
            else if (array[0] == "3")
            {
                value = APC2.Data.ElectricMeasureFunction.MVOL;
            }
            else if (array[0] == "4")
            {
                value = APC2.Data.ElectricMeasureFunction.SW;
            }
            else if (array[0] == "5")
            {
                value = APC2.Data.ElectricMeasureFunction.HART;
            }
            else if (array[0] == "6")
            {
                value = APC2.Data.ElectricMeasureFunction.PA;
            }
            else
            {
                value = APC2.Data.ElectricMeasureFunction.NONE;
            }
            return true;
        }

        #endregion

        #endregion
    }
}
