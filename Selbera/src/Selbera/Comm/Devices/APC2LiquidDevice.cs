/*
 * Sends text commands to a pressure controller and turns the replies into typed responses, using
 * the base class's Execute and OnExecute helpers. The constructors only pass network, serial,
 * vendor/product-ID or existing-client settings on to the base. The query methods share one
 * scheme: build a command from mapped indices, send it, check it with AnalyseResult, then parse
 * the reply text with a regular expression. Each attempt's raw result goes into the final
 * response, and a failed attempt counts, sleeps RetryTimeSpan and retries until RetryCount is
 * exceeded, after which the last error is returned. In the range and limit queries, Fault2001
 * marks a reply with no matching entry and Fault3001 marks an exception while converting fields;
 * the two setters report Fault4000 for the exceptions they catch.
 */
#region

using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;

#endregion

namespace Selbera.Comm.Devices
{
    /// <summary>
    ///  液压版的APC2
    /// </summary>
    [Serializable]
    public class APC2LiquidDevice : APC2Base
    {
        private const string CMD_TRUE = "1";

        /// <summary>
        ///  APC2 Liquid 使用的构造函数
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        public APC2LiquidDevice(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
        }

        #region 构造

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        /// <param name="isConnectionOriented"></param>
        public APC2LiquidDevice(IPAddress ipAddress, int port,
            bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serialPortName"></param>
        /// <param name="baudrate"></param>
        /// <param name="databits"></param>
        /// <param name="stopBits"></param>
        /// <param name="parity"></param>
        public APC2LiquidDevice(string serialPortName, int baudrate, int databits,
            StopBits stopBits,
            Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serialPortName"></param>
        public APC2LiquidDevice(string serialPortName)
            : base(serialPortName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        /// <param name="location"></param>
        public APC2LiquidDevice(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settings"></param>
        public APC2LiquidDevice(CommSettings settings)
            : base(settings)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="commInstance"></param>
        public APC2LiquidDevice(ICommClient commInstance)
            : base(commInstance)
        {
        }

        #endregion

        #region 方法

        /// <summary>
        /// 清除寄存器
        /// </summary>
        /// <returns></returns>
        public iResponse ClearRegister()
        {
            // *CLS is the IEEE 488.2 common command that clears the status registers; the reply is
            // not parsed, so the response only wraps the single raw result.
            string cmd = "*CLS";

            // Uses its own policy object here, while the DATA? query further down uses the
            // instance Policy.
            iResult result = this.Execute(new iPolicy(100, 10, 1), cmd);

            return new iResponse(new List<iResult>() {result});
        }

        /// <summary>
        /// 复位
        /// </summary>
        public iResponse Reset()
        {
            // *RST is the IEEE 488.2 reset command; as with ClearRegister, the caller reads
            // success or failure from the wrapped result.
            string cmd = "*RST";

            iResult result = this.Execute(new iPolicy(100, 10, 1), cmd);

            return new iResponse(new List<iResult>() {result});
        }

        /// <summary>
        /// 获取这个控制器的ID号和软件地址
        /// </summary>
        /// <returns></returns>
        public iResponse<Tuple<string, iVersion>> GetDeviceIDN()
        {
            // *IDN? is the standard IEEE 488.2 identification query.
            string cmd = "*IDN?";

            AnalyseReturnValueHandler<Tuple<string, iVersion>>
                analyser = (string[] returnValue, out Tuple<string, iVersion> result) =>
                {
                    // Defaults are assigned before any check so the out parameter is set on the
                    // false path too; a reply without a comma leaves an empty ID and a new
                    // iVersion.
                    result = new Tuple<string, iVersion>(string.Empty, new iVersion());

                    // Only the first reply string is read, and it needs at least two
                    // comma-separated fields. For a reply "A,B,C" the ID is "A", the version is
                    // converted from "B", and "C" is ignored.
                    if (!string.IsNullOrWhiteSpace(returnValue[0]) && returnValue[0].Split(',').Length > 1)
                    {
                        var array = returnValue[0].Split(',').ToList();
                        result = new Tuple<string, iVersion>
                            (array[0], iAnalyzer.CSTVersionToiVersion(array[1]));
                        return true;
                    }
                    return false;
                };

            // The analyser and command go to the base helper together; this method runs no retry
            // loop of its own.
            return this.OnExecute(analyser, cmd);
        }

        /// <summary>
        /// 获取 压力系统的量程信息，指定  压力系统模块位置和一次量程单位
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public iResponse<List<PressureModuleInfo>> GetPressureModelRange(PressureModel mode)
        {
            // Holds the raw result of every attempt, so the response carries the failed tries as
            // well as the last one.
            List<iResult> results = new List<iResult>();

            iErrorCode error = iErrorCode.Empty;

            int pindex = ParameterMapping.PressureModel2Index(mode);
            int uindex = ParameterMapping.CommandUnitStatus2Index(CommandUnitStatus.Value);
            // The unit mode is fixed to Value, and the reply's unit field is then read as a
            // numeric ID. With module index 1 and unit index u, the command is "PRESsure:RANGe?
            // 1,u".
            string cmd = string.Format("PRESsure:RANGe? {0},{1}", pindex, uindex);

            int retryTimes = 0;
            while (true)
            {
                var result = this.Execute(new string[] {cmd});
                results.Add(result);
                // Created anew on each attempt, so entries parsed before a failure are not carried
                // into the next try.
                var list = new List<PressureModuleInfo>();
                string value = string.Empty;

                // AnalyseResult sets both the reply text and the error. When it returns false,
                // that error is kept and becomes the returned error if retries run out.
                if (this.AnalyseResult(out value, out error, result))
                {
                    // Each match is one entry of four comma-separated fields: module index, lower,
                    // upper, unit ID. For "1,0.0,100.0,5" the range is 0.0 to 100.0 in the unit
                    // with ID 5. Numbers may have a sign and a decimal part, but not an exponent.
                    string pattern = @"(?<modelIndex>\d+),(?<lower>([-+]?\d+)(\.\d+)?),(?<upper>([-+]?\d+)(\.\d+)?),(?<unitID>\d+)";

                    Regex regex = new Regex(pattern);

                    // Matches collects every entry in the reply, so a reply that lists several
                    // modules gives several list items.
                    MatchCollection mc = regex.Matches(value);

                    // When no entry is found, Fault2001 is set and the loop below does nothing.
                    // The error check then fails and the command is retried.
                    if (mc.Count == 0)
                    {
                        error = iErrorCode.Fault2001;
                    }

                    foreach (Match match in mc)
                    {
                        try
                        {
                            string model = match.Groups["modelIndex"].Value;

                            double lower = DataConverter.ICStringToDouble(match.Groups["lower"].Value);

                            double upper = DataConverter.ICStringToDouble(match.Groups["upper"].Value);

                            int unitID = DataConverter.ICStringToInt32(match.Groups["unitID"].Value);

                            // The position is mapped from the module index in the reply text, not
                            // taken from the mode argument.
                            var pm = ParameterMapping.String2PressureModel(model);

                            var pressureRange = new PressureRange(lower, upper, Unit.Parse(unitID));

                            var info = new PressureModuleInfo()
                             {
                                 PressureRange = pressureRange,
                                 Position = pm

                             };

                            list.Add(info);
                        }
                        catch (Exception)
                        {
                            // A conversion or mapping exception skips the remaining matches and
                            // marks the attempt Fault3001, so the whole command is sent again.
                            error = iErrorCode.Fault3001;
                            break;
                        }
                    }

                    // Success needs an empty error from AnalyseResult and no fault set while
                    // parsing.
                    if (error.IsEmpty())
                        return new iResponse<List<PressureModuleInfo>>(results, list);
                }
                // A failed transfer, analysis or parse reaches the retry counter. The total number
                // of commands sent is at most RetryCount + 1.
                retryTimes++;

                if (retryTimes > this.RetryCount)
                {
                    break;
                }

                // The wait falls between attempts only; after the final failure the loop breaks
                // before reaching it.
                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // The error returned is the one from the last attempt, together with every attempt's
            // result.
            return new iResponse<List<PressureModuleInfo>>(results, error);
        }

        /// <summary>
        /// Lists every range of the module at the given position, with range index, pressure type
        /// and auto flag per entry. It uses the same retry and error scheme as
        /// GetPressureModelRange, but the command carries no unit mode.
        /// </summary>
        public iResponse<List<PressureModuleInfo>> GetPressureModelRangeList(PressureModel mode)
        {
            List<iResult> results = new List<iResult>();

            iErrorCode error = iErrorCode.Empty;

            int pindex = ParameterMapping.PressureModel2Index(mode);

            // With module index 1, the command is "PRESsure:RANGe:LIST? 1".
            string cmd = string.Format("PRESsure:RANGe:LIST? {0}", pindex);

            int retryTimes = 0;
            while (true)
            {
                var result = this.Execute(new string[] {cmd});
                results.Add(result);
                var list = new List<PressureModuleInfo>();
                string value = string.Empty;

                if (this.AnalyseResult(out value, out error, result))
                {
                    // Seven fields per entry: module, range index, lower, upper, unit ID, one type
                    // character, auto flag. For "1,2,-1.0,7.0,5,G,0" the entry is range 2 of
                    // module 1, -1.0 to 7.0 in unit 5, gauge, not auto. The character class is
                    // case-sensitive, so lowercase letters do not match.
                    string pattern =
                        @"(?<modelIndex>\d+),(?<rangeIndex>\d+),(?<lower>([-+]?\d+)(\.\d+)?),(?<upper>([-+]?\d+)(\.\d+)?),(?<unitID>\d+),(?<pressureType>[G,A,D,S,V]{1}),(?<isAuto>\d+)";

                    Regex regex = new Regex(pattern);

                    MatchCollection mc = regex.Matches(value);

                    if (mc.Count == 0)
                    {
                        error = iErrorCode.Fault2001;
                    }

                    foreach (Match match in mc)
                    {
                        try
                        {
                            string model = match.Groups["modelIndex"].Value;

                            int rangeIndex = DataConverter.ICStringToInt32(match.Groups["rangeIndex"].Value);

                            double lower = DataConverter.ICStringToDouble(match.Groups["lower"].Value);

                            double upper = DataConverter.ICStringToDouble(match.Groups["upper"].Value);

                            int unitID = DataConverter.ICStringToInt32(match.Groups["unitID"].Value);

                            string pressureType = match.Groups["pressureType"].Value;

                            int isAuto = DataConverter.ICStringToInt32(match.Groups["isAuto"].Value);


                            var pm = ParameterMapping.String2PressureModel(model);

                            var pressureRange = new PressureRange(lower, upper, Unit.Parse(unitID));

                            // -1 lies outside the named PressureType values. It stays as the type
                            // when the matched character is none of the five letters handled
                            // below.
                            PressureType pt = (PressureType) (-1);

                            pressureType = pressureType.ToUpper().Trim();
                            switch (pressureType)
                            {
                                case "G":
                                    pt = PressureType.Gauge;
                                    break;
                                case "A":
                                    pt = PressureType.Absolute;
                                    break;
                                case "D":
                                    pt = PressureType.Difference;
                                    break;
                                case "S":
                                    pt = PressureType.DiffAbs;
                                    break;
                                case "V":
                                    pt = PressureType.Vacuum;
                                    break;
                            }


                            // Only exactly 1 counts as auto; 0, 2 or any other number gives false.
                            bool isa = isAuto == 1 ? true : false;

                            var info = new PressureModuleInfo
                             {
                                 PressureRange = pressureRange,
                                 PressureType = pt,
                                 RangeIndex = rangeIndex,
                                 Position = pm,
                                 IsAuto = isa

                             };

                            list.Add(info);
                        }
                        catch (Exception)
                        {
                            error = iErrorCode.Fault3001;
                            break;
                        }
                    }

                    if (error.IsEmpty())
                        return new iResponse<List<PressureModuleInfo>>(results, list);
                }
                // With RetryCount 2, the failed attempts raise the counter to 1, 2 and 3. The
                // third exceeds the limit, so three commands are sent and two sleeps are taken.
                retryTimes++;

                if (retryTimes > this.RetryCount)
                {
                    break;
                }

                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse<List<PressureModuleInfo>>(results, error);
        }

        /// <summary>
        /// Parses the same seven-field entry format as GetPressureModelRangeList, but sends the
        /// PRESsure:CONTroller:RANGe:LIST? query for the module index.
        /// </summary>
        public iResponse<List<PressureModuleInfo>> GetControllerPressureModelRange(PressureModel mode)
        {
            List<iResult> results = new List<iResult>();

            iErrorCode error = iErrorCode.Empty;

            int index = ParameterMapping.PressureModel2Index(mode);

            // With module index 1, the command is "PRESsure:CONTroller:RANGe:LIST? 1".
            string cmd = string.Format("PRESsure:CONTroller:RANGe:LIST? {0}", index);

            int retryTimes = 0;
            while (true)
            {
                var result = this.Execute(new string[] {cmd});
                results.Add(result);

                // Rebuilt per attempt, so a failed try leaves no partial entries behind.
                var list = new List<PressureModuleInfo>();

                string value = string.Empty;

                if (this.AnalyseResult(out value, out error, result))
                {
                    string pattern =
                        @"(?<modelIndex>\d+),(?<rangeIndex>\d+),(?<lower>([-+]?\d+)(\.\d+)?),(?<upper>([-+]?\d+)(\.\d+)?),(?<unitID>\d+),(?<pressureType>[G,A,D,S,V]{1}),(?<isAuto>\d+)";

                    Regex regex = new Regex(pattern);

                    MatchCollection mc = regex.Matches(value);

                    // When there is no entry, Fault2001 is set, parsing is skipped and the attempt
                    // counts as failed.
                    if (mc.Count == 0)
                    {
                        error = iErrorCode.Fault2001;
                    }

                    foreach (Match match in mc)
                    {
                        try
                        {
                            string model = match.Groups["modelIndex"].Value;

                            int rangeIndex = DataConverter.ICStringToInt32(match.Groups["rangeIndex"].Value);

                            double lower = DataConverter.ICStringToDouble(match.Groups["lower"].Value);

                            double upper = DataConverter.ICStringToDouble(match.Groups["upper"].Value);

                            int unitID = DataConverter.ICStringToInt32(match.Groups["unitID"].Value);

                            string pressureType = match.Groups["pressureType"].Value;

                            int isAuto = DataConverter.ICStringToInt32(match.Groups["isAuto"].Value);


                            // The position comes from the reply's module field, so it can differ
                            // from the mode argument if the device reports another module.
                            var pm = ParameterMapping.String2PressureModel(model);

                            var pressureRange = new PressureRange(lower, upper, Unit.Parse(unitID));

                            // Stays -1 when the type character is not one of the five letters
                            // below.
                            PressureType pt = (PressureType) (-1);

                            pressureType = pressureType.ToUpper().Trim();
                            switch (pressureType)
                            {
                                case "G":
                                    pt = PressureType.Gauge;
                                    break;
                                case "A":
                                    pt = PressureType.Absolute;
                                    break;
                                case "D":
                                    pt = PressureType.Difference;
                                    break;
                                case "S":
                                    pt = PressureType.DiffAbs;
                                    break;
                                case "V":
                                    pt = PressureType.Vacuum;
                                    break;
                            }

                            // Only an auto field of exactly 1 gives true.
                            bool isa = isAuto == 1 ? true : false;

                            var info = new PressureModuleInfo
                             {
                                 PressureRange = pressureRange,
                                 PressureType = pt,
                                 RangeIndex = rangeIndex,
                                 Position = pm,
                                 IsAuto = isa

                             };

                            list.Add(info);
                        }
                        catch (Exception)
                        {
                            // Any exception stops reading further matches; Fault3001 keeps the
                            // error check from passing, so the query is retried.
                            error = iErrorCode.Fault3001;
                            break;
                        }
                    }

                    if (error.IsEmpty())
                        return new iResponse<List<PressureModuleInfo>>(results, list);
                }
                // The counter is shared by transfer, analysis and parse failures, so all of them
                // together are limited by RetryCount.
                retryTimes++;

                if (retryTimes > this.RetryCount)
                {
                    break;
                }

                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // Returns the last attempt's error along with all raw results.
            return new iResponse<List<PressureModuleInfo>>(results, error);
        }


        /// <summary>
        ///     获取 控制器单位的设定值范围。主要用于设定值滑块的上下限,返回的单位为用户指定的设置单位
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetSetPointLimit()
        {
            // The unit mode is fixed to Value, so only the numeric-unit pattern and branch below
            // are taken.
            CommandUnitStatus cus = CommandUnitStatus.Value;

            List<iResult> results = new List<iResult>();

            iErrorCode error = iErrorCode.Empty;

            int index = ParameterMapping.CommandUnitStatus2Index(cus);
            // The command carries the index mapped from the unit mode, for example
            // "PRESsure:MODule:SETPoint:LIMit? u" for index u.
            string cmd = string.Format("PRESsure:MODule:SETPoint:LIMit? {0}", index);

            int retryTimes = 0;
            while (true)
            {
                var result = this.Execute(new string[] {cmd});
                results.Add(result);

                // A fresh default range per attempt; it is returned only after a match and
                // conversion succeed.
                PressureRange pr = new PressureRange();

                string value = string.Empty;

                if (this.AnalyseResult(out value, out error, result))
                {
                    // The unitDisplay class accepts characters from 0x00 to 0xFF plus Ω, and the
                    // lookahead ends the unit at the next comma or semicolon. So "0,7,kPa;..."
                    // gives the unit text "kPa".
                    string pattern =
                        @"(?<lower>([-+]?\d+)(\.\d+)?),(?<upper>([-+]?\d+)(\.\d+)?),(?<unitDisplay>((?![,;])[\x00-\xff\u03A9])+)";
                    if (cus == CommandUnitStatus.Display)
                    {
                        pattern =
                            @"(?<lower>([-+]?\d+)(\.\d+)?),(?<upper>([-+]?\d+)(\.\d+)?),(?<unitDisplay>((?![,;])[\x00-\xff\u03A9])+)";
                    }
                    else if (cus == CommandUnitStatus.Value)
                    {
                        // Value mode expects the unit as a numeric ID: "0.0,700.0,5" gives 0.0 to
                        // 700.0 in unit 5.
                        pattern =
                            @"(?<lower>([-+]?\d+)(\.\d+)?),(?<upper>([-+]?\d+)(\.\d+)?),(?<unitDisplay>\d+)";
                    }

                    Regex regex = new Regex(pattern);

                    Match m = regex.Match(value);

                    // Match and conversion failures use NextRetry, while transfer failures use the
                    // counter at the loop end. Both update the same retryTimes, so the attempt
                    // limit is shared.
                    if (!m.Success)
                    {
                        error = iErrorCode.Fault2001;
                        // continue jumps past the counter at the loop end, so each failed match is
                        // counted once.
                        if (this.NextRetry(ref retryTimes))
                            continue;
                        break;
                    }


                    try
                    {
                        double lower = DataConverter.ICStringToDouble(m.Groups["lower"].Value);

                        double upper = DataConverter.ICStringToDouble(m.Groups["upper"].Value);

                        string unitStr = m.Groups["unitDisplay"].Value;

                        if (cus == CommandUnitStatus.Display)
                        {
                            // Display mode parses the unit from its text.
                            pr = new PressureRange(lower, upper, Unit.Parse(unitStr));
                        }
                        else if (cus == CommandUnitStatus.Value)
                        {
                            // Value mode parses the unit from its numeric ID; non-numeric text
                            // throws here and leads to Fault3001.
                            int unitID = DataConverter.ICStringToInt32(unitStr);
                            pr = new PressureRange(lower, upper, Unit.Parse(unitID));
                        }
                    }
                    catch (Exception)
                    {
                        // Unlike GetControlPressureModelRange, a conversion exception here is
                        // retried instead of ending the loop.
                        error = iErrorCode.Fault3001;
                        if (this.NextRetry(ref retryTimes))
                            continue;
                        break;
                    }

                    // Reached only when the match and every conversion succeeded.
                    return new iResponse<PressureRange>(results, pr);
                }
                // Only a failed AnalyseResult reaches this counter; parse failures were already
                // counted by NextRetry.
                retryTimes++;

                if (retryTimes > this.RetryCount)
                {
                    break;
                }

                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse<PressureRange>(results, error);
        }

        /// <summary>
        /// Counts one failed attempt and waits before the next; returns false once retries are used up.
        /// </summary>
        private bool NextRetry(ref int retryTimes)
        {
            // With RetryCount 1, the first failure makes retryTimes 1 and waits. The second makes
            // it 2 and returns false, so the caller breaks with its current error.
            retryTimes++;
            if (retryTimes > this.RetryCount)
                return false;
            System.Threading.Thread.Sleep(this.RetryTimeSpan);
            return true;
        }

        public override iResponse<PressureControllerData_AllData> GetPressureControllerData_AllData()
        {
            // The whole retry loop, sleeps included, runs while holding ExecuteLock. Other code
            // locking the same object waits until this query succeeds or gives up.
            lock (this.ExecuteLock)
            {
                // The DATA? reply is parsed as semicolon-separated items: the first holds pressure
                // readings, the second an electrical measurement.
                string cmd = "DATA?";

                AnalyseReturnValueHandler<PressureControllerData_AllData> analyser =
                    (string[] returnValue, out PressureControllerData_AllData result) =>
                    {
                        // The default is assigned first so the out value is set on every return
                        // path.
                        result = default(PressureControllerData_AllData);

                        // Only the first reply string is split, and items after the second are
                        // never read.
                        List<string> retValueList = returnValue[0].Split(';').ToList();

                        if (retValueList.Count > 0)
                        {
                            var firstItem = retValueList[0];

                            // First item: module number or a run of dashes, current pressure
                            // (leading spaces allowed), target, unit ID, stable flag, then
                            // control-mode text up to the next comma or semicolon. For "1,
                            // 12.5,13.0,5,1,X" the current value is 12.5 and the target 13.0, both
                            // in unit 5, and the state is stable.
                            string pattern =
                                @"((?<model>\d+)|(?<noValue>-{2,})),(?<current>\s*([-+]?\d+)(\.\d+)?),(?<target>([-+]?\d+)(\.\d+)?),(?<unit>\d+),(?<stable>\d+),(?<controlMode>((?![,;])[\x00-\xff\u03A9])+)";

                            Regex regex = new Regex(pattern);

                            Match match = regex.Match(firstItem);
                            // An item that does not match is skipped without failing the analysis,
                            // and the pressure fields keep their defaults.
                            if (match.Success)
                            {

                                try
                                {
                                    // One unit ID is shared by both the current and target
                                    // pressure.
                                    Unit unit =
                                        Unit.Parse(
                                            DataConverter.ICStringToInt32(match.Groups["unit"].Value));

                                    double current =
                                        DataConverter.ICStringToDouble(match.Groups["current"].Value);
                                    result.CurrentPressure = new Pressure(current, unit);

                                    double target =
                                        DataConverter.ICStringToDouble(match.Groups["target"].Value);
                                    result.TargetPressure = new Pressure(target, unit);

                                    // Only the text "1" means stable; any other digits give
                                    // unstable.
                                    result.StableState = match.Groups["stable"].Value == "1"
                                        ? PressureStableState.Stable
                                        : PressureStableState.Unstable;

                                    result.ControlMode =
                                        ParameterMapping.String2PressureControlMode(
                                            match.Groups["controlMode"].Value);
                                }
                                catch (Exception)
                                {
                                    // A conversion or mapping exception fails the analyser, and
                                    // the loop below turns that into Fault3001 and a retry.
                                    return false;
                                }
                            }
                        }
                        if (retValueList.Count > 1)
                        {
                            var secondItem = retValueList[1];
                            // Second item: function number, then a number, an OL in any case with
                            // an optional sign, or a run of dashes, then an optional unit ID. For
                            // "2,4.012,5" the value is 4.012 and the unit comes from ID 5. For
                            // "2,OL" the value is NaN and the unit field is absent.
                            string pattern =
                                @"(?<function>\d+),((?<measure>\s*([-+]?\d+)(\.\d+)?)|(?<overload>[-+]?((?i)OL))|(?<noValue>-{2,}))(,(?<unit>\d+))?";

                            Regex regex = new Regex(pattern);

                            Match match = regex.Match(secondItem);
                            if (match.Success)
                            {
                                try
                                {
                                    ElectricMeasureFunction function =
                                        ParameterMapping.String2ElectricMeasureFunction(
                                            match.Groups["function"].Value);

                                    // Every function except SW, named or not, falls into the first
                                    // block; only SW reads the value as a switch state.
                                    switch (function)
                                    {
                                        case ElectricMeasureFunction.NONE:
                                        case ElectricMeasureFunction.CURR:
                                        case ElectricMeasureFunction.VOL:
                                        case ElectricMeasureFunction.MVOL:
                                        case ElectricMeasureFunction.HART:
                                        case ElectricMeasureFunction.PA:
                                        default:
                                            {
                                                string measureStr = string.Empty;

                                                if (match.Groups["measure"].Success)
                                                {
                                                    measureStr = match.Groups["measure"].Value;

                                                    result.ElectricalValue =
                                                        DataConverter.ICStringToDouble(measureStr);
                                                }
                                                else if (match.Groups["overload"].Success)
                                                {
                                                    // Overload and dash readings both become NaN, so the
                                                    // value alone does not tell them apart.
                                                    result.ElectricalValue = double.NaN;
                                                }
                                                else if (match.Groups["noValue"].Success)
                                                {
                                                    result.ElectricalValue = double.NaN;
                                                }

                                                string unitStr = string.Empty;

                                                // HART and PA get a fixed unit label, and any unit
                                                // field in the reply is ignored for them.
                                                if (function == ElectricMeasureFunction.HART)
                                                {
                                                    result.ElectricalUnit = "HART";
                                                }
                                                else if (function == ElectricMeasureFunction.PA)
                                                {
                                                    result.ElectricalUnit = "PA";
                                                }
                                                else if (match.Groups["unit"].Success)
                                                {
                                                    unitStr = match.Groups["unit"].Value;

                                                    Unit unit = Unit.Parse(
                                                        DataConverter.ICStringToInt32(unitStr));

                                                    // Other functions take the display text of the
                                                    // parsed unit; with no unit field, ElectricalUnit is
                                                    // left unchanged.
                                                    result.ElectricalUnit = unit.Display;
                                                }
                                            }
                                            break;
                                        case ElectricMeasureFunction.SW:

                                            SwitchValue sv = new SwitchValue();
                                            // The measure text must be exactly "1" for Open. "0",
                                            // "1.0", " 1", an overload or a dash reading all give
                                            // Close.
                                            sv.CurrentStatus = match.Groups["measure"].Value == "1"
                                                ? OpenCloseState.Open
                                                : OpenCloseState.Close;
                                            result.SwitchValue = sv;
                                            break;
                                    }
                                }
                                catch (Exception)
                                {
                                    return false;
                                }
                            }
                        }
                        // These flags are cleared on every successful analysis, including when
                        // neither item matched.
                        result.IsBusy = false;
                        result.IsError = false;
                        return true;
                    };
                int retryTimes = 0;
                List<iResult> results = new List<iResult>();
                var error = new iErrorCode();
                while (true)
                {
                    // This query sends with the instance Policy, while the reset, clear and IDN
                    // commands build their own.
                    var result = this.Execute(this.Policy, cmd);
                    results.Add(result);
                    string returnValueString = string.Empty;
                    if (this.AnalyseResult(out returnValueString, out error, result))
                    {
                        PressureControllerData_AllData value;
                        // The reply text is wrapped back into an array so it fits the analyser
                        // signature.
                        if (analyser(new string[] {returnValueString}, out value))
                            return new iResponse<PressureControllerData_AllData>(results, value);
                        // A reply that arrived but failed analysis is marked Fault3001; a failed
                        // AnalyseResult keeps its own error.
                        error = iErrorCode.Fault3001;
                    }
                    retryTimes++;

                    if (retryTimes > this.RetryCount)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(this.RetryTimeSpan);
                }
                // The failure response carries every attempt's result, an explicit false flag, the
                // last error and a default data value.
                return new iResponse<PressureControllerData_AllData>(results, false, error, default(PressureControllerData_AllData));
            }
        }

        /// <summary>
        ///     设置压力系统控制模块
        /// </summary>
        /// <param name="modelPosition"> Module的位置,0代表低压,1代表高压</param>
        public iResponse SetControlPressureModel(PressureModel modelPosition)
        {
            try
            {
                // The position enum is turned into the module text the control command expects.
                var strPosition = ParameterMapping.PressureModel2ControlModelString(modelPosition);

                string cmd = string.Format("PRESsure:MODule:CONTrol {0}", strPosition);

                // The command is passed to OnExecuteCheckError, and its response is returned as
                // is. Here only ArgumentOutOfRangeException is caught, and it becomes Fault4000
                // with an empty result list.
                return this.OnExecuteCheckError(cmd);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new iResponse(new List<iResult>(), new iErrorCode("Fault4000"));
            }
        }

        /// <summary>
        ///  设置压力系统控制模块
        /// </summary>
        /// <param name="modelPosition"></param>
        /// <param name="rangeIndex"></param>
        /// <returns></returns>
        public iResponse SetControlPressureModelRange(PressureModel modelPosition, int rangeIndex)
        {
            try
            {
                var strPosition = ParameterMapping.PressureModel2ControlModelString(modelPosition);

                string cmd = string.Format("PRESsure:MODule:CONTrol {0}", strPosition);
                // The range index follows after a comma, so index 2 gives "PRESsure:MODule:CONTrol
                // <position>,2".
                cmd += string.Format(",{0}", rangeIndex);

                return this.OnExecuteCheckError(cmd);
            }
            catch
            {
                // Unlike SetControlPressureModel, every exception here becomes Fault4000, with an
                // empty result list.
                return new iResponse(new List<iResult>(), new iErrorCode("Fault4000"));
            }
        }

        /// <summary>
        /// 获取Control量程
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public iResponse<PressureModuleInfo> GetControlPressureModelRange(PressureModel mode)
        {
            List<iResult> results = new List<iResult>();

            iErrorCode error = iErrorCode.Empty;

            int pindex = ParameterMapping.PressureModel2Index(mode);


            // The module index is part of the command word, so index 1 gives
            // "PRESsure:MODule1:RANGe?".
            string cmd = string.Format("PRESsure:MODule{0}:RANGe?", pindex);

            int retryTimes = 0;
            while (true)
            {
                var result = this.Execute(new string[] {cmd});
                results.Add(result);

                // Default item per attempt; it is replaced only when exactly one match is found.
                PressureModuleInfo item = new PressureModuleInfo();
                string value = string.Empty;

                if (this.AnalyseResult(out value, out error, result))
                {
                    // Full form: "(lower ~ upper) unit,rangeIndex,isAuto". For example, "(0.0 ~
                    // 100.0) kPa,2,1" gives 0.0 to 100.0 kPa, range 2, auto. The spaces around ~
                    // and before the unit are required.
                    string pattern =
                        @"\((?<lower>([-+]?\d+)(\.\d+)?) ~ (?<upper>([-+]?\d+)(\.\d+)?)\) (?<unitDisplay>((?![,;])[\x00-\xff\u03A9])+),(?<rangeIndex>\d+),(?<isAuto>\d+)";

                    Regex regex = new Regex(pattern);

                    MatchCollection mc = regex.Matches(value);

                    if (mc.Count == 0)
                    {
                        // Fallback for replies without range index and auto flag, such as "(0.0 ~
                        // 100.0) kPa"; those two values then take the defaults set below.
                        pattern = @"\((?<lower>([-+]?\d+)(\.\d+)?) ~ (?<upper>([-+]?\d+)(\.\d+)?)\) (?<unitDisplay>((?![,;])[\x00-\xff\u03A9])+)";

                        regex = new Regex(pattern);

                        mc = regex.Matches(value);
                        if (mc.Count == 0)
                        {
                            // When neither form matches, Fault2001 is set and the block below does
                            // nothing, so the attempt is retried.
                            error = iErrorCode.Fault2001;
                        }
                    }

                    try
                    {
                        if (mc != null && mc.Count == 1)
                        {
                            Match match = mc[0];

                            double lower = DataConverter.ICStringToDouble(match.Groups["lower"].Value);

                            double upper = DataConverter.ICStringToDouble(match.Groups["upper"].Value);

                            string unitStr = match.Groups["unitDisplay"].Value;

                            // Range index defaults to 1 when the fallback pattern matched and the
                            // group is empty.
                            int rangeIndex = 1;

                            if (!string.IsNullOrEmpty(match.Groups["rangeIndex"].Value))
                            {
                                rangeIndex = DataConverter.ICStringToInt32(match.Groups["rangeIndex"].Value);
                            }

                            // Auto defaults to 0, meaning not auto, when the reply has no auto
                            // field.
                            int auto = 0;
                            if (!string.IsNullOrEmpty(match.Groups["isAuto"].Value))
                            {
                                auto = DataConverter.ICStringToInt32(match.Groups["isAuto"].Value);
                            }

                            // Position comes from the argument because this reply has no module
                            // field. The type stays at the -1 marker because the reply has no type
                            // character.
                            PressureModel pm = mode;
                            // The unit is parsed from its display text here, not from a numeric
                            // ID.
                            PressureRange pr = new PressureRange(lower, upper, Unit.Parse(unitStr));
                            PressureType pt = (PressureType) (-1);
                            bool isa = auto == 1 ? true : false;

                            item = new PressureModuleInfo()
                             {
                                 PressureRange = pr,
                                 PressureType = pt,
                                 RangeIndex = rangeIndex,
                                 Position = pm,
                                 IsAuto = isa
                             };
                        }
                    }
                    catch (Exception)
                    {
                        // A conversion exception ends the loop at once with Fault3001; unlike the
                        // other range queries, it is not retried.
                        error = iErrorCode.Fault3001;
                        break;
                    }

                    // Success needs an empty error from AnalyseResult and no parse fault.
                    if (error.IsEmpty())
                        return new iResponse<PressureModuleInfo>(results, item);
                }
                retryTimes++;

                if (retryTimes > this.RetryCount)
                {
                    break;
                }

                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // Returns the last error together with all raw results.
            return new iResponse<PressureModuleInfo>(results, error);
        }
        #endregion
    }
}
