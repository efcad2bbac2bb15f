/*
 * Sends text command telegrams to the device for HART queries and settings, zeroing and task-file
 * management, and turns each reply into an iResponse. Almost every method follows the same cycle:
 * Execute sends the telegram, AnalyseResult checks the reply and fills content and errorCode, and
 * on failure the method sleeps RetryTimeSpan and tries again until RetryCount is passed. Every
 * iResult, including those from helper calls, goes into one results list so the response carries
 * the whole exchange. Some methods first call other methods: GetHartDeviceProcessInfo calls
 * GetPVUnit, SetPVUnit calls GetDeviceModel, GetHartManufactory calls GetHartDeviceAllInfo, and
 * AddTask calls GoBackToDesktop before each line. The task readers instead copy the raw reply
 * bytes into a struct and accept it only when that struct reports a valid telegram.
 */
namespace Selbera.Comm.Devices
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using Selbera.Domain;
    using Selbera.Domain.Mechanics;
    using Selbera.Comm.Commander;
    using Selbera.Comm.Commander.ConST;
    using Selbera.Comm.Core;
    using Selbera.Comm.Data.APC;
    using Selbera.Comm.Data.Common;

    public partial class APCBase : ConSTBaseDevice, Interface.IVersionReadable, Interface.IVersionStringReadable,
        Interface.IDevTypeModifiable, Interface.ISerialNumberModifiable, Interface.IDevGUIDModifiable, Interface.IManufactureDateModifiable,
        Interface.ISystemDateTimeModifiable, Interface.IContinuousUploadable, Interface.IKeyboardLockable, Interface.IRestartable,
        Interface.IPressureMeasurementReadable, Interface.IPressureControllerDataReadable_PressureData, Interface.IPressureControllerDataReadable_AllData,
        Interface.IPressureRangeReadable, Interface.IPressureRangeDetailedInfoReadable, Interface.ISupplyPressureMeasurementReadable,
        Interface.IVacuumPressureMeasurementReadable, Interface.IAtmosReadable, Interface.IPressureUnitModifiable, Interface.IPressureZeroable,
        Interface.IPressureSetValueModifiable, Interface.IPressureControlRangeModifiable, Interface.IPressureStableStateReadable,
        Interface.IPressureControlModeModifiable, Interface.IPressureTypeModifiable, Interface.IVentPressureModifiable, Interface.IVentable,
        Interface.IExternalPressureModuleSupportable, Interface.IMeasureItemChangable_mA, Interface.IMeasureItemChangable_V,
        Interface.IMeasureItemChangable_Switch, Interface.ISourceItemChangable_mAByExternalPower, Interface.ISourceItemChangable_mAByInnerPower,
        Interface.IMeasureValueReadable, Interface.IMeasureValueReadable_mA, Interface.IMeasureValueReadable_V, Interface.IMeasureValueReadable_Switch,
        Interface.ISourceValueModifiable_mA, Interface.I24VStateChangable
    {
        #region HART设备的激活状态

        /// <summary>
        /// 获取当前HART设备的激活状态。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse<OnOFFLineState> IsHartDeviceExist()
        {
            // Collects the iResult of every attempt, so a caller can inspect the full exchange and
            // not only the last reply; errorCode keeps the failure from the most recent attempt.
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OHARTENABLED";

            // The counter starts at 1 and the loop breaks once i exceeds RetryCount, so there are
            // RetryCount + 1 attempts: RetryCount 2 gives sends at i = 1, 2 and 3 with two sleeps
            // in between and none after the last; RetryCount 0 gives a single attempt.
            for (int i = 1; ; i++)
            {
                iResult result = this.Execute(RWMark.Read, telegram);
                results.Add(result);

                string content = string.Empty;
                // When AnalyseResult returns false, the errorCode it produced stays as the error
                // for this attempt and, if no later attempt succeeds, for the final response.
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    // 0:不在线，1:在线
                    switch (content)
                    {
                        case "0":
                            return new iResponse<OnOFFLineState>(results, OnOFFLineState.不在线);
                        case "1":
                            return new iResponse<OnOFFLineState>(results, OnOFFLineState.在线);
                        // Any reply other than "0" or "1" is treated as unreadable data
                        // (Fault3001) and the telegram is sent again.
                        default:
                            errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            // Reached only after every attempt failed; the state is reported as 未知 together with
            // the last attempt's error.
            return new iResponse<OnOFFLineState>(results, errorCode, OnOFFLineState.未知);
        }

        /// <summary>
        /// 搜索HART设备。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse SearchHart()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OHARTSEARCH";

            for (int i = 1; ; i++)
            {
                // The request carries the ":1:1" suffix, but AnalyseResult below is given the bare
                // command name, so the reply is checked against "OHARTSEARCH" alone.
                iResult result = this.Execute(RWMark.Write, telegram + ":1:1");
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    // Success needs only "OK" somewhere in the reply content; any other content
                    // becomes Fault3002 and the search is retried.
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        #endregion // #region HART设备的激活状态

        #region 工艺值

        /// <summary>
        /// 获取设备的工艺值。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse<HartProcessValue> GetHartDeviceProcessInfo(HartProcessItem item)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            // Starts from HartProcessValue.Empty and fills only the fields the reply provides; on
            // final failure this partly filled value is returned, which may already hold the PV
            // unit.
            HartProcessValue HartInfo = HartProcessValue.Empty;

            string telegram = "OHARTVARIABLE";

            // PV需要有压力单位
            if (item == HartProcessItem.PV || item == HartProcessItem.ALL)
            {
                // The unit read runs its own full retry cycle and its iResults are merged first;
                // if it fails, the method returns its error at once and never sends OHARTVARIABLE.
                var unitResponse = this.GetPVUnit();
                results.AddRange(unitResponse.Content);

                if (unitResponse.IsCorrect)
                {
                    // Keeps the value already in PV and attaches only the unit; the number itself
                    // is set later from the variable reply.
                    HartInfo.PV = new Pressure(HartInfo.PV.Value, unitResponse.Result);
                }
                else
                    return new iResponse<HartProcessValue>(results, unitResponse.ErrorCode);
            }

            for (int i = 1; ; i++)
            {
                // The item's integer value is appended to the command, giving "OHARTVARIABLE:"
                // followed by that number.
                iResult result = this.Execute(RWMark.Read, telegram + ":" + ((int)item).ToString());
                results.Add(result);

                // A single item is expected as one numeric field; ALL is expected as four fields
                // in the order PV, AO, Percent, CA.
                if (item != HartProcessItem.ALL)
                {
                    string content = string.Empty;
                    if (this.AnalyseResult(out content, out errorCode, result, telegram, 5, 4))
                    {
                        double dValue = double.NaN;
                        // If the field is not a number, the attempt counts as Fault3001 and the
                        // telegram is sent again.
                        if (iAnalyzer.ICStringToDouble(content, out dValue))
                        {
                            if (item == HartProcessItem.PV)
                                HartInfo.PV = new Pressure(dValue, HartInfo.PV.Unit);
                            else if (item == HartProcessItem.AO)
                                HartInfo.AO = dValue;
                            else if (item == HartProcessItem.PERCENT)
                                HartInfo.Percent = dValue;
                            else if (item == HartProcessItem.CA)
                                HartInfo.CA = dValue;

                            return new iResponse<HartProcessValue>(results, HartInfo);
                        }
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                }
                else
                {
                    string[] contents;
                    // All four fields must parse as numbers; if any one fails, the whole reply is
                    // rejected as Fault3001 and nothing from it is kept.
                    if (this.AnalyseResult(out contents, out errorCode, result, telegram, 8, 4, 4))
                    {
                        double dValue1 = double.NaN, dValue2 = double.NaN, dValue3 = double.NaN, dValue4 = double.NaN;
                        if (iAnalyzer.ICStringToDouble(contents[0], out dValue1) &&
                            iAnalyzer.ICStringToDouble(contents[1], out dValue2) &&
                            iAnalyzer.ICStringToDouble(contents[2], out dValue3) &&
                            iAnalyzer.ICStringToDouble(contents[3], out dValue4))
                        {
                            // PV takes the first field's number and keeps the unit that GetPVUnit
                            // read before the loop.
                            HartInfo.PV = new Pressure(dValue1, HartInfo.PV.Unit);
                            HartInfo.AO = dValue2;
                            HartInfo.Percent = dValue3;
                            HartInfo.CA = dValue4;

                            return new iResponse<HartProcessValue>(results, HartInfo);
                        }
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            // Carries the last error together with whatever HartInfo holds at this point.
            return new iResponse<HartProcessValue>(results, errorCode, HartInfo);
        }

        /// <summary>
        /// 获取pv的压力单位
        /// </summary>
        public iResponse<Unit> GetPVUnit()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OHARTPARASET";

            for (int i = 1; ; i++)
            {
                // Reads parameter 0 of OHARTPARASET, whose reply is expected to be the name of a
                // pressure unit.
                iResult result = this.Execute(RWMark.Read, telegram + ":0");
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 10, 5))
                {
                    // Only text that PressureUnit.IsUnit accepts is parsed; anything else is
                    // Fault3001 and is retried.
                    if (PressureUnit.IsUnit(content))
                        return new iResponse<Unit>(results, PressureUnit.Parse(content));
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            // On final failure the unit is PressureUnit.unknown, so callers must check IsCorrect
            // before using it.
            return new iResponse<Unit>(results, errorCode, PressureUnit.unknown);
        }

        /// <summary>
        /// 设置设备工程单位
        /// </summary>
        public virtual iResponse SetPVUnit(Unit unit)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string tele = "OHARTPARASET";
            // The -1 start value is never sent: each branch below either assigns a code from a
            // table or returns early.
            int paraCode = -1;

            // The device model decides which unit-code table applies; if it cannot be read, its
            // error is returned and nothing is written to the device.
            var deviceModelRes = this.GetDeviceModel();
            results.AddRange(deviceModelRes.Content);

            if (!deviceModelRes.IsCorrect)
                return new iResponse<bool>(results, deviceModelRes.ErrorCode, false);

            // BP devices use their own code table; a unit missing from it returns Fault4000 before
            // any telegram is sent.
            if (deviceModelRes.Result == DeviceModel.BP)
            {
                if (UnitIDConverter.UnitCodeDictionary_BP.ContainsKey(unit))
                    paraCode = UnitIDConverter.UnitCodeDictionary_BP[unit];
                else
                    return new iResponse<bool>(results, iErrorCode.Fault4000, false);
            }
            else if (deviceModelRes.Result == DeviceModel.LLP)
            {
                // For LLP devices the firmware version is read first and the unit is checked
                // against the dictionary GetDic returns for that version; if the version cannot be
                // read, Fault4000 is returned.
                var ivRes = this.GetiVersion();
                if (ivRes.IsCorrect)
                {
                    if (UnitIDConverter.GetDic(ivRes.Result).ContainsKey(unit))
                    {
                        paraCode = UnitIDConverter.UnitCodeDictionary[unit];
                    }
                    else
                        return new iResponse<bool>(results, iErrorCode.Fault4000, false);
                }
                else
                    return new iResponse<bool>(results, iErrorCode.Fault4000, false);
            }
            else
            {
                // Every other model uses the general UnitCodeDictionary.
                if (UnitIDConverter.UnitCodeDictionary.ContainsKey(unit))
                    paraCode = UnitIDConverter.UnitCodeDictionary[unit];
                else
                    return new iResponse<bool>(results, iErrorCode.Fault4000, false);
            }

            for (int i = 1; ; i++)
            {
                // Writes parameter 1 of OHARTPARASET, passing the numeric unit code as a separate
                // argument.
                iResult result = this.Execute(RWMark.Write, tele + ":1", paraCode.ToString());
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, tele, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// 获取HART设备的信息。
        /// </summary>
        /// <param name="index">HART设备信息的参数编号。</param>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse<string> GetHartDeviceAllInfo(int index)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OHARTPARASET";

            // Each valid index maps to the number of fields its reply must contain, e.g. index 3
            // expects 8 fields; an index outside 0 to 4 returns Fault4000 before anything is sent.
            int res = 0;

            switch (index)
            {
                case 0: res = 6; break;
                case 1: res = 3; break;
                case 2: res = 6; break;
                case 3: res = 8; break;
                case 4: res = 2; break;
                default:
                    return new iResponse<string>(results, iErrorCode.Fault4000);
            }

            for (int i = 1; ; i++)
            {
                iResult result = this.Execute(RWMark.Read, telegram + ":" + index);
                results.Add(result);

                string[] contents;
                // The expected field count is passed both on its own and plus 4, and the loop
                // below reads exactly that many entries from contents.
                if (this.AnalyseResult(out contents, out errorCode, result, telegram, res + 4, 4, res))
                {
                    // Joins the fields back together with ':', e.g. index 4 (2 fields) with fields
                    // "A" and "B" gives "A:B".
                    string content = contents[0];
                    for (int tt = 1; tt < res; tt++)
                    {
                        content += ":" + contents[tt];
                    }
                    return new iResponse<string>(results, content);
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            // On failure no info string is returned, only the collected results and the last
            // error.
            return new iResponse<string>(results, errorCode);
        }

        /// <summary>
        /// 获取HART设备的厂家。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse<string> GetHartManufactory()
        {
            // Index 3 yields 8 colon-joined fields, and the manufacturer is the first of them.
            iResponse<string> allhartinfo = this.GetHartDeviceAllInfo(3);

            if (allhartinfo.IsCorrect)
            {
                // Because the fields were joined with ':', splitting on ':' returns only the text
                // before the first colon, even if that field itself contained one.
                var infos = allhartinfo.Result.Split(':');
                return new iResponse<string>(allhartinfo.Content, infos[0]);
            }
            else
            {
                return new iResponse<string>(allhartinfo.Content, allhartinfo.ErrorCode);
            }
        }

        /// <summary>
        /// 设置自动回零状态。
        /// </summary>
        /// <param name="isOpen">是否要打开自动回零状态。true表示要打开自动回零状态，false表示不打开。</param>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse SetAutoClearState(bool isOpen)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "CAUTOZEROSTAT";

            for (int i = 1; ; i++)
            {
                // The state goes as a separate argument: "1" to switch automatic zeroing on, "0"
                // to switch it off.
                iResult result = this.Execute(RWMark.Write, telegram, isOpen ? "1" : "0");
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        #endregion // #region 工艺值

        #region 回零操作

        /// <summary>
        /// 控制通讯设备Switch开关回零。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse SwitchZero()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OCLSSWDATA";

            for (int i = 1; ; i++)
            {
                // The zero command carries no argument; an "OK" reply is the only sign of success.
                iResult result = this.Execute(RWMark.Write, telegram);
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// 控制通讯设备的电流回零。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse CurrentZero()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "MAZERO";

            for (int i = 1; ; i++)
            {
                // Same write-and-expect-OK cycle as SwitchZero, using the current zero command.
                iResult result = this.Execute(RWMark.Write, telegram);
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// 控制通讯设备的电压回零。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse VoltageZero()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "VZERO";

            for (int i = 1; ; i++)
            {
                // Same cycle again, using the voltage zero command.
                iResult result = this.Execute(RWMark.Write, telegram);
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        #endregion // #region 回零操作

        #region 任务文件操作
        /// <summary>
        /// 获取设备的任务总数。
        /// </summary>
        /// <param name="type">任务文件的类型。</param>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse<int> GetTaskCount(TaksType type)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OTASKCOUNT";

            for (int i = 1; ; i++)
            {
                // The task type's integer value is sent as the argument, so the count refers only
                // to that type.
                iResult result = this.Execute(RWMark.Read, telegram, ((int)type).ToString());
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    int taskCount = -1;
                    // A reply that is not an integer counts as Fault3001 and is retried; the
                    // failure response carries no count.
                    if (int.TryParse(content, out taskCount))
                        return new iResponse<int>(results, taskCount);
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse<int>(results, errorCode);
        }

        /// <summary>
        /// 获取设备的任务文件。
        /// </summary>
        /// <param name="type">任务文件的类型。</param>
        /// <param name="taskIndex">任务编号。</param>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse<Task> GetTask(TaksType type, int taskIndex)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OTASKFILE";

            for (int i = 1; ; i++)
            {
                // ISO-8859-1 maps each byte value 0 to 255 to exactly one character, so the reply
                // string can be turned back into its original bytes further down without loss.
                this.CommInstance.Settings.Encoding = Encoding.GetEncoding("iso-8859-1");

                // Called through base.Execute with an explicit iPolicy built from the Policy
                // timeouts and try count, instead of the this.Execute used by the other commands.
                iResult result = base.Execute(new iPolicy(Policy.RequestTimeOut, Policy.ReceiveIdleTimeOut, Policy.TryCount), RWMark.Read, telegram, ((int)type).ToString(), taskIndex.ToString());
                results.Add(result);

                byte[] bytes = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(result.GetResultString());
                TelegramTask task1;
                Task task2;

                unsafe
                {
                    // Copies at most sizeof(TelegramTask) bytes, so any reply bytes beyond the
                    // struct's size are ignored.
                    fixed (byte* p = bytes)
                    {
                        // 将数组中的数据拷贝到结构体中去。
                        Win32.memcpy(&task1, p, Math.Min(bytes.Length, sizeof(TelegramTask)));
                    }
                }
                task2 = task1.Task;
                // The reply is accepted only when the struct reports a valid telegram; otherwise
                // it is retried, and no text check through AnalyseResult is made.
                if (task1.IsValidTelegram)
                    return new iResponse<Task>(results, task2);

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            // When every attempt gives an invalid telegram, Fault3001 is returned, so a caller
            // can tell the failure apart from a task that was read.
            return new iResponse<Task>(results, iErrorCode.Fault3001);
        }

        /// <summary>
        /// 删除设备的任务文件。
        /// </summary>
        /// <param name="type">任务文件的类型。</param>
        /// <param name="taskIndex">任务的编号。</param>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse DeleteTask(TaksType type, int taskIndex)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "ODELTASK";

            for (int i = 1; ; i++)
            {
                // The task type's integer value and the task index go as two separate arguments.
                iResult result = this.Execute(RWMark.Write, telegram, ((int)type).ToString(), taskIndex.ToString());
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// 删除设备的所有任务文件。
        /// </summary>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse DeleteAllTasks()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OTASKFORMAT";

            for (int i = 1; ; i++)
            {
                // Sends the task format command with no arguments, unlike DeleteTask, which names
                // a single task.
                iResult result = this.Execute(RWMark.Write, telegram);
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// 在设备上添加新的任务文件。
        /// </summary>
        /// <param name="newTask">新任务参数。</param>
        /// <returns>返回操作的执行结果。</returns>
        public unsafe iResponse AddTask(NewTaskParameters newTask)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string telegram = "OTASK";

            // The struct's size in bytes sets how many bytes are uploaded, so the device receives
            // the struct's in-memory layout byte for byte.
            int linesize = sizeof(NewTaskParameters);

            // 将NewTaskParameters结构体中的值拷贝到数组中去。
            byte[] detach = new byte[linesize];
            // The array is pinned so memcpy can write the struct's bytes into it directly.
            fixed (byte* p = detach)
            {
                Win32.memcpy(p, &newTask, detach.Length);
            }

            // 以下代码为按照通讯协议添加校验码，并分行下载。
            // 添加校验码，CRC为二个字节，高字节在前，低字节在后。
            CRCEntity crcEntity = new CRCEntity(CRCCoding.LittleEndian); // 计算校验码
            // The checksum covers only the struct bytes; its result is cut to 16 bits before being
            // appended.
            ushort crcValue = (ushort)crcEntity.Sum(detach);
            byte[] detachWithCRC = new byte[detach.Length + 2]; // 创建一个任务参数+2字节CRC的数组，添加任务参数的数据
            Buffer.BlockCopy(detach, 0, detachWithCRC, 0, detach.Length); // 添加CRC校验码到末尾。
            detachWithCRC[detachWithCRC.Length - 1] = (byte)crcValue;
            detachWithCRC[detachWithCRC.Length - 2] = (byte)(crcValue >> 8);

            // Lines are counted from the array with the CRC, so both CRC bytes are always sent.
            // For example, linesize 90 gives 2 lines of 45 bytes and a third line holding the two
            // CRC bytes; linesize 89 gives 3 lines, the last holding the low CRC byte.
            int lineCount = (detachWithCRC.Length - 1) / 45 + 1; // 计算分行数，每行最大45个字节。
            for (int i = 0; i < lineCount; ++i)
            {
                // Each line starts 45 bytes after the previous one, and the length is clipped so
                // the last line takes only what remains.
                int posStart = i * 45;
                int length = detachWithCRC.Length - posStart;
                if (length > 45)
                {
                    length = 45;
                }

                byte[] temp = new byte[length];
                Buffer.BlockCopy(detachWithCRC, posStart, temp, 0, length);
                // A full 45-byte line becomes 60 Base64 characters, so a line telegram reads
                // "OTASK:0:" followed by 60 characters.
                string content = System.Convert.ToBase64String(temp);
                string telegram2 = telegram + ":" + (i).ToString() + ":" + content;

                // The device is returned to its desktop before every line; if that fails, the
                // upload stops with that error and lines already accepted are not withdrawn.
                iResponse response = this.GoBackToDesktop();
                results.AddRange(response.Content);
                if (!response.IsCorrect)
                    return new iResponse(results, response.ErrorCode);

                // tryCount counts failed attempts only, so a break on "OK" leaves it at RetryCount
                // or below.
                int tryCount = 0;
                string newtask = string.Empty;
                for (; ; )
                {
                    iResult result = this.Execute(RWMark.Write, telegram2);
                    results.Add(result);

                    // The reply is checked against the bare "OTASK" name, not the full line
                    // telegram, which carries the index and data.
                    if (this.AnalyseResult(out newtask, out errorCode, result, telegram, 4, 3))
                    {
                        if (newtask.Contains("OK"))
                        {
                            break;
                        }
                        else
                            errorCode = iErrorCode.Fault3002;
                    }

                    tryCount++;
                    if (tryCount > this.RetryCount)
                    {
                        break;
                    }
                    Thread.Sleep(this.RetryTimeSpan);
                }

                // tryCount exceeds RetryCount only when retries ran out: with RetryCount 2, the
                // third failure raises it to 3 and the upload ends here.
                if (tryCount > this.RetryCount)
                    return new iResponse(results, errorCode);
            }

            // Success is returned only after every line, including the one holding the CRC bytes,
            // was acknowledged with "OK".
            return new iResponse(results);
        }

        /// <summary>
        /// 获取脉动计数任务总数。
        /// </summary>
        /// <param name="type">脉动控制任务文件的类型。</param>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse<int> GetBPTaskCount(BPTaskType type)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OTASKCOUNT";

            for (int i = 1; ; i++)
            {
                // Uses the same OTASKCOUNT command as GetTaskCount, but the argument comes from
                // BPTaskType.
                iResult result = this.Execute(RWMark.Read, telegram, ((int)type).ToString());
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    int taskCount = -1;
                    if (int.TryParse(content, out taskCount))
                        return new iResponse<int>(results, taskCount);
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse<int>(results, errorCode);
        }

        /// <summary>
        /// 获取脉动计数任务总数。
        /// </summary>
        /// <param name="type">脉动控制任务文件的类型。</param>
        /// <param name="tCount">任务总数，失败时为-1。</param>
        /// <returns>获取成功返回true，否则返回false。</returns>
        public bool GetBPTaskCountSingle(BPTaskType type,out int tCount)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OTASKCOUNT";

            for (int i = 1; ; i++)
            {
                // Same exchange as GetBPTaskCount, but the outcome is given only by the bool
                // return value and tCount.
                iResult result = this.Execute(RWMark.Read, telegram, ((int)type).ToString());
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    int taskCount = -1;
                    if (int.TryParse(content, out taskCount))
                    {
                        // tCount is set only on a parsed count; every other path reaches the -1
                        // assignment below.
                        tCount = taskCount;
                        return true;
                    }
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }
            // After all attempts fail, tCount is -1 and false is returned.
            tCount = -1;
            return false;
        }
        /// <summary>
        /// 获取脉动计数的任务文件。
        /// </summary>
        /// <param name="type">脉动控制任务文件的类型。</param>
        /// <param name="taskIndex">任务编号。</param>
        /// <returns>返回操作的执行结果。</returns>
        public unsafe iResponse<BPTask> GetBPTask(BPTaskType type, int taskIndex)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "OTASKFILE";

            for (int i = 1; ; i++)
            {
                this.CommInstance.Settings.Encoding = Encoding.GetEncoding("iso-8859-1");
                // The stopwatch times only the telegram exchange; Debug.WriteLine produces output
                // only in builds where DEBUG is defined.
                Stopwatch watch = new Stopwatch();
                watch.Start();

                // Uses the same explicit iPolicy path as GetTask, so the timeouts come from Policy
                // and not from the defaults of this.Execute.
                iResult result = base.Execute(new iPolicy(Policy.RequestTimeOut, Policy.ReceiveIdleTimeOut, Policy.TryCount), RWMark.Read, telegram, ((int)type).ToString(), taskIndex.ToString());
                watch.Stop();
                TimeSpan tt = watch.Elapsed;
                Debug.WriteLine("获取任务{0}执行时间：{1}(毫秒)", 1, tt.TotalMilliseconds);
                results.Add(result);

                byte[] bytes = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(result.GetResultString());
                TelegramBPTask task1;
                BPTask task2;

                // As in GetTask, at most sizeof(TelegramBPTask) bytes are copied, and acceptance
                // depends only on the struct's validity flag.
                fixed (byte* p = bytes)
                {
                    // 将数组中的数据拷贝到结构体中去。
                    Win32.memcpy(&task1, p, Math.Min(bytes.Length, sizeof(TelegramBPTask)));
                }
                task2 = task1.BPTask;
                if (task1.IsValidTelegram)
                    return new iResponse<BPTask>(results, task2);

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            // As in GetTask, a final failure carries Fault3001.
            return new iResponse<BPTask>(results, iErrorCode.Fault3001);
        }
        /// <summary>
        /// 删除脉动计数的任务文件。
        /// </summary>
        /// <param name="type">脉动控制任务文件的类型。</param>
        /// <param name="taskIndex">任务的编号。</param>
        /// <returns>返回操作的执行结果。</returns>
        public iResponse DeleteBPTask(BPTaskType type, int taskIndex)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            string telegram = "ODELTASK";

            for (int i = 1; ; i++)
            {
                // Uses the same ODELTASK command as DeleteTask, but the type argument comes from
                // BPTaskType.
                iResult result = this.Execute(RWMark.Write, telegram, ((int)type).ToString(), taskIndex.ToString());
                results.Add(result);

                string content = string.Empty;
                if (this.AnalyseResult(out content, out errorCode, result, telegram, 4, 3))
                {
                    if (content.Contains("OK"))
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i > this.RetryCount)
                {
                    break;
                }
                Thread.Sleep(this.RetryTimeSpan);
            }

            return new iResponse(results, errorCode);
        }
        #endregion // #region 任务文件操作
    }
}
