/*
 * Builds ASCII commands for the APC2 electrical source and measure channels and for the actual
 * pressure, sends them, and turns replies into typed values. Setters format a command string and
 * return whatever Send reports. Queries build a command ending in a question mark and hand it to
 * QueryAndProcess or one of its single-value variants; for the function queries a handler takes
 * the first reply element and converts it through the ParameterMapping string converters. The
 * channel setters take a list of channels rendered by GetChoiceString, while queries take one
 * channel written as its enum's integer value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.PhysicalUnitManagement;
using Selbera.Domain.Tasks.Serialization;
using Selbera.Domain.Tasks.Types;
using Selbera.Comm.Devices.CDP2.DC6;

namespace Selbera.Comm.Devices
{
    [Serializable]
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
        #region 设备通用命令

        #region 电信号与压力的配置

        #region 电信号的配置

        #region Source

        #region SetSourceFunction
        /// <summary>
        /// Sends the function enum's integer value as decimal text, giving CONF:SRC, the channel
        /// text, a space, that number and a newline; the returned bool is the Send result.
        /// </summary>
        public bool SetSourceFunction(List<CommandUnitType> choice, ElectricSourceFunction function)
        {
            string strChoice = GetChoiceString(choice);
            string funString = ((int)function).ToString();
            string cmd = string.Format("CONF:SRC{0} {1}\n", strChoice, funString);
            return Send(cmd);
        }
        #endregion

        #region QuerySourceFunction
        /// <summary>
        /// Reads one channel's source function; the reply digit is decoded by
        /// ParameterMapping.String2ElectricSourceFunction, which yields None for anything other
        /// than 1 to 3.
        /// </summary>
        public bool QuerySourceFunction(CommandUnitType choice, out ElectricSourceFunction result)
        {
            // A single channel goes in as its enum's integer value, not through GetChoiceString.
            string intchoice = ((int)choice).ToString();

            string cmd = string.Format("CONF:SRC{0}?\n", intchoice);
            // The handler only runs when QueryAndProcess invokes it, so it captures choice and
            // executes after the command has been built.
            AnalyseReturnValueHandler<ElectricSourceFunction> handler = delegate(string[] returnValue, out ElectricSourceFunction electricSourceFunction)
            {
                return this.AnalyseReturnValueHandler<CommandUnitType, ElectricSourceFunction, string>(choice, returnValue, out electricSourceFunction, delegate(string[] strOrigins, out string typeString)
                {
                    // typeString must be assigned before any return because it is an out
                    // parameter; the placeholder remains only when the method reports failure.
                    typeString = "X";
                    string origin = strOrigins[0];
                    // An empty or whitespace first element fails the parse instead of being mapped
                    // to None.
                    if (string.IsNullOrWhiteSpace(origin))
                        return false;
                    typeString = origin;
                    return true;
                }, ParameterMapping.String2ElectricSourceFunction);
            };
            // QueryAndProcess receives both the command and the handler and supplies result.
            return QueryAndProcess<ElectricSourceFunction>(cmd, handler, out result);
        }
        #endregion

        #region SetSourceNumberic
        public bool SetSourceNumberic(List<CommandUnitType> choice, double val)
        {
            string strChoice = GetChoiceString(choice);
            // The format "{0:.000}" always gives three decimals and drops a leading zero, for
            // example 0.5 becomes ".500" and 12.3456 becomes "12.346". It always uses a dot as the
            // decimal separator.
            string valString = string.Format(CultureInfo.InvariantCulture, "{0:.000}", val);

            // For example, a channel string from GetChoiceString with 4.25 gives SOUR, the
            // channels, a space and 4.250 plus a newline; -0.5 would go out as -.500.
            string cmd = string.Format("SOUR{0} {1}\n", strChoice, valString);
            return Send(cmd);
        }
        #endregion

        #region QuerySourceNumberic
        public bool QuerySourceNumberic(CommandUnitType choice, out double result)
        {

            // The template keeps {0} unfilled; the helper receives choice alongside it and
            // delivers a single double in result.
            return this.QueryAndProcessOneValueForOneChannel<double>(choice, "SOUR{0}?\n", out result);
        }

        #endregion


        #endregion

        #region Measure

        #region SetMeasureFunction
        /// <summary>
        /// Same shape as SetSourceFunction but with CONF:MEAS and the measure function's integer
        /// value.
        /// </summary>
        public bool SetMeasureFunction(List<CommandUnitType> choice, ElectricMeasureFunction function)
        {


            string strChoice = GetChoiceString(choice);
            string funString = ((int)function).ToString();
            string cmd = string.Format("CONF:MEAS{0} {1}\n", strChoice, funString);
            // base.Send calls the inherited Send directly, bypassing any override of Send declared
            // in APC2Base, while the other setters here call Send.
            return base.Send(cmd);
        }
        #endregion

        #region QueryMeasureFunction
        public bool QueryMeasureFunction(CommandUnitType choice, out ElectricMeasureFunction result)
        {

            // The handler is created before the command string; the order does not matter because
            // it only runs when QueryAndProcess calls it.
            AnalyseReturnValueHandler<ElectricMeasureFunction> handler = delegate(string[] returnValue, out ElectricMeasureFunction electricMeasureFunction)
            {
                // Same parsing as QuerySourceFunction, but the converter is
                // String2ElectricMeasureFunction, so digits 1 to 6 map to a function and any other
                // non-blank text becomes NONE.
                return this.AnalyseReturnValueHandler<CommandUnitType, ElectricMeasureFunction, string>(choice, returnValue, out electricMeasureFunction, delegate(string[] strOrigins, out string typeString)
                {
                    typeString = "X";
                    string origin = strOrigins[0];
                    if (string.IsNullOrWhiteSpace(origin))
                        return false;
                    typeString = origin;
                    return true;
                }, ParameterMapping.String2ElectricMeasureFunction);
            };

            string intchoice = ((int)choice).ToString();
            string cmd = string.Format("CONF:MEAS{0}?\n", intchoice);
            return QueryAndProcess<ElectricMeasureFunction>(cmd, handler, out result);
        }
        #endregion

        #region QueryMeasureNumberic
        public bool QueryMeasureNumberic(CommandUnitType choice, out double result)
        {

            // Reads the measured value of one channel with the MEAS{0}? template, parsed as a
            // double by the shared single-channel helper.
            return QueryAndProcessOneValueForOneChannel<double>(choice, "MEAS{0}?\n", out result);
        }
        #endregion

        #endregion

        #endregion

        #region 压力的配置

        #region SetActualPressure

        /// <summary>
        /// Sets the pressure value; unlike the channel commands, no channel is chosen.
        /// </summary>
        public bool SetActualPressure(double val)
        {
            // Same invariant three-decimal format as SetSourceNumberic, for example 101.325 stays
            // 101.325 and 0.25 becomes .250.
            string valString = string.Format(CultureInfo.InvariantCulture, "{0:.000}", val);

            // This command string has no trailing newline, unlike the CONF, SOUR and MEAS channel
            // commands above.
            string cmd = string.Format("SOURce:PRESsure {0}", valString);
            return Send(cmd);
        }
        #endregion

        #region QueryActualPressure

        public bool QueryActualPressure(out double result)
        {
            // No channel placeholder: the query text is fixed and the single reply value is parsed
            // as a double.
            return QueryAndProcessSingleValue<double>("SOURce:PRESsure?", out result);
        }
        #endregion

        #region SetTrackPressure



        #endregion

        #region QueryTrackPressure

        #endregion

        #endregion
        #endregion

        #region 工装台设置及连接功能

        #region SetDisplayUnit


        #endregion

        #region QueryDisplayUnit


        #endregion
        #endregion

        #region 系统设置

        #region 压力检漏

        #region SetLeakCheck


        #endregion

        #region QueryLeakCheck

        #endregion

        #endregion


        #endregion

        #region 单位与变送器设置

        #region 单位设置

        #region SetDisplayUnit


        #endregion

        #region QueryDisplayUnit




        #endregion

        #region SetCustomUnit


        #endregion

        #region QueryCustomUnit

        #endregion

        #region SetCustomUnitParam


        #endregion

        #region QueryCustomUnitParam

        #endregion

        #region SetUnitOverloadCheckRule


        #endregion

        #region QueryUnitOverloadCheckRule

        #endregion

        #endregion
        #endregion

        #region 特性曲线编辑功能

        #region SetPtsCurveCompensation


        #endregion

        #region QueryPtsCurveCompensation



        #endregion
        #endregion


        #endregion

        #region 远控方案通用命令

        #region 压力类

        #region SetHoldCurrentPressure


        #endregion

        #region QueryHoldCurrentPressure


        #endregion

        #region SteadyPressure

        #region SetSteadyPressure


        #endregion

        #region QuerySteadyPressure

        #endregion

        #region SetStabilityJudgeThreshold


        #endregion

        #region QueryStabilityJudgeThreshold

        #endregion

        #region SetSteadyPressureParameters

        #endregion

        #region QuerySteadyPressureParameters

        #endregion


        #endregion

        #region SlewRate

        #region SetSlewRateParameters


        #endregion

        #region QuerySlewRateParameters


        #endregion

        #region StartStepResponsePressure


        #endregion

        #region QueryStepResponsePressure

        #endregion
        #endregion

        #region IncreaseAndDecreasePressure

        #region 设置升降压压变

        #region SetIncreaseAndDecreasePressure


        #endregion

        #region QueryIncreaseAndDecreasePressure

        #endregion

        #region 设置升降压压变执行有效值

        #region SetIncreaseAndDecreasePressureExecuteValidValue

        #endregion

        #region QueryIncreaseAndDecreasePressureExecuteValidValue

        #endregion

        #endregion
        #endregion
        #endregion
        #endregion

        #region 电信号类
        #region SetOUTPutStatus


        #endregion

        #region QueryOUTPutStatus


        #endregion

        #region SelectCurrentRange


        #endregion

        #region QueryCurrentRange


        #endregion

        #region QueryCurrentValue


        #endregion

        #region SetClosedCircuitValue


        #endregion

        #region QueryClosedCircuitValue


        #endregion

        #region SetSourceValue


        #endregion

        #region QuerySourceValue


        #endregion

        #region MemStorageWorkingAnalog


        #endregion

        #region MemStorageZeroPointAnalog


        #endregion

        #region MemStorageRangePointAnalog


        #endregion
        #endregion

        #region 材料管理

        #region SaveFile

        #endregion
        #endregion

        #region 同步功能

        #region SynFile

        #endregion

        #endregion
        #endregion

        #region 已知宏定义
        #region SetSetupFile

        #endregion

        #region QuerySetupFile


        #endregion

        #region QuerySetEpwFile


        #endregion
        #endregion

        #region 通讯方案任务执行与结果处理命令

        #region GetTaskResult


        #endregion
        #endregion

        #region 工控机授权码确认

        #region SetLicense


        #endregion
        #endregion

        #region 日志导入命令
        #region SendSystemLog


        #endregion

        #region SendUnitLog

        #endregion
        #endregion

        #region 未归类命令

        #region CheckProgramFunction


        #endregion

        #region QueryGyroStatus


        #endregion

        #region CheckGyroTerminalBlock

        #endregion

        #region CheckHardwareInformation

        #endregion

        #region QueryModelLimit

        #endregion
        #endregion

    }
}
