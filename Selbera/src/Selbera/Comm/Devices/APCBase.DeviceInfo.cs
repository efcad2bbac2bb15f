/*
 * Reads and writes the APC's identity and clock settings: the serial number, the hardware and
 * display software versions, the device tag, the device model, and the system date and time. Each
 * command method sends a command text with Execute, checks the reply with AnalyseResult, and
 * retries up to RetryCount extra times with a RetryTimeSpan pause between attempts. Every exchange
 * goes into one result list that is returned in the response. The write methods also need the
 * analysed reply to contain "OK". GetDeviceModel builds on GetHardVersion by looking for model
 * markers in the version text.
 */
namespace Selbera.Comm.Devices
{
    using System;
    using System.Collections.Generic;
    using Selbera.Comm.Commander;
    using Selbera.Comm.Commander.ConST;
    using Selbera.Comm.Data.APC;
    using Selbera.Comm.Devices.Interface;
    using Selbera.Domain.DataProcessing;

    /// <summary>
    /// 充气压力发生器，使APC模式设置为 功能选择
    /// </summary>
    public partial class APCBase : ConSTBaseDevice, IVersionReadable, IVersionStringReadable, IDevTypeModifiable, ISerialNumberModifiable, IDevGUIDModifiable,
        IManufactureDateModifiable, ISystemDateTimeModifiable, IContinuousUploadable, IKeyboardLockable, IRestartable
    {     
        /// <summary>
        /// 获取APC序列号
        /// </summary>
        public iResponse<string> GetCode()
        {
            // The code is the serial number itself. Reading and writing both go straight through
            // the serial-number methods, with no further checking or conversion here.
            return this.GetSerialNumber();
        }
        /// <summary>
        /// 设置APC序列号
        /// </summary>
        public iResponse SetCode(string code)
        {
            return this.SetSerialNumber(code);
        }

        /// <summary>
        /// 获取硬件版本
        /// </summary>
        public iResponse<string> GetHardVersion()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "OHARDVER";

            // Counts failed attempts. Every pass appends its iResult before it is judged, so a
            // successful response still carries the failed exchanges that came before it.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Read, command);

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 设置结果
                string value = string.Empty;

                // 判断结果
                if (this.AnalyseResult(out value, out code, result, command, 4, 3))
                {
                    // 返回是否成功
                    return new iResponse<string>(results, value);
                }

                // Reached only when AnalyseResult rejected the reply. At that point code holds the
                // error it reported for this attempt.
                retryHandle++;

                // The loop makes RetryCount + 1 attempts. With RetryCount 2, attempts run at
                // retryHandle 0, 1 and 2, and the loop breaks after the third failure when
                // retryHandle becomes 3. No pause follows the last attempt, and even with
                // RetryCount 0 or below exactly one attempt is made.
                if (retryHandle > this.RetryCount)
                {
                    break;
                }

                // 等待延时
                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // 返回是否成功
            return new iResponse<string>(results, code);
        }

        /// <summary>
        /// 获取模块显示器软件版本
        /// </summary>
        public iResponse<string> GetModularLCDVersion()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "OLCDVER";

            // Same retry pattern as GetHardVersion; only the command text differs. The analysed
            // reply text is returned unchanged, with no format check.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Read, command);

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 设置结果
                string value = string.Empty;

                // 判断结果
                if (this.AnalyseResult(out value, out code, result, command, 4, 3))
                {
                    // 返回是否成功
                    return new iResponse<string>(results, value);
                }

                retryHandle++;

                if (retryHandle > this.RetryCount)
                {
                    // When attempts run out, the error returned is whatever the last failed
                    // AnalyseResult call reported.
                    break;
                }

                // 等待延时
                System.Threading.Thread.Sleep(this.RetryTimeSpan);
            }

            // 返回是否成功
            return new iResponse<string>(results, code);
        }

        /// <summary>
        /// 获取设备(型号)
        /// </summary>
        /// <returns>设备(型号)</returns>
        public iResponse<DeviceModel> GetDeviceModel()
        {
            // 获取指令返回结果
            iResponse<string> response = this.GetHardVersion();

            // 判断操作结果
            if (response.IsCorrect)
            {
                // 判断 结果
                if (response.Result.Contains("APC-LP"))
                {
                    // Markers are tested in order and the first found wins, so a version text
                    // holding two markers maps to the earlier one. "APC-LLP" does not contain
                    // "APC-LP", so the LLP case is still reachable after the LP test.
                    return new iResponse<DeviceModel>(response.Content, DeviceModel.LP);
                }
                else if (response.Result.Contains("APC-MP"))
                {
                    return new iResponse<DeviceModel>(response.Content, DeviceModel.MP);
                }
                else if (response.Result.Contains("APC-BP"))
                {
                    return new iResponse<DeviceModel>(response.Content, DeviceModel.BP);
                }
                else if (response.Result.Contains("APC-LLP"))
                {
                    return new iResponse<DeviceModel>(response.Content, DeviceModel.LLP);
                }
                else if (response.Result.Contains("APC-HP"))
                {
                    return new iResponse<DeviceModel>(response.Content, DeviceModel.HP);
                }
                else
                {
                    // The version text was read correctly but holds none of the five markers. This
                    // is reported as Fault3001, and the version read's exchanges are kept.
                    return new iResponse<DeviceModel>(response.Content, iErrorCode.Fault3001);
                }
            }
            else
            {
                // The hardware version read failed after its own retries. Its error is passed
                // through, and no further attempt is made here.
                return new iResponse<DeviceModel>(response.Content, response.ErrorCode);
            }
        }

        /// <summary>
        /// 获取设备标签
        /// </summary>
        public iResponse<string> GetTag()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "ODEVTAG";

            // Reads the tag with the same command text that SetTag writes; only the read/write
            // mark passed to Execute differs.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Read, command);

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 设置结果
                string value = string.Empty;

                // 判断结果
                if (this.AnalyseResult(out value, out code, result, command, 4, 3))
                {
                    // 返回是否成功
                    return new iResponse<string>(results, value);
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
            return new iResponse<string>(results, code);
        }
        /// <summary>
        /// 设置设备标签
        /// </summary>
        public iResponse SetTag(string tag)
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "ODEVTAG";

            // The tag text is passed to Execute as given, with no length or content check. Each
            // retry sends the same text again.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Write, command, tag);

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
                        // An analysed reply without "OK" counts as a rejected write. The code
                        // becomes Fault3002 and the tag is sent again on the next attempt; if this
                        // was the last attempt, Fault3002 is what the caller gets.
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
        /// 获取系统时间（日期）
        /// </summary>
        public iResponse<DateTime> GetSystemDate()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "OSYSDATE";

            // The date is read as a single reply field and parsed as a whole. The date comes back
            // with no time of day.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Read, command);

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 设置期望值
                string value = string.Empty;

                // 判断结果
                if (this.AnalyseResult(out value, out code, result, command, 4, 3))
                {
                    // 设置时间
                    DateTime date = DateTime.MinValue;

                    // 判断解析
                    if (DateTime.TryParse(value, out date))
                    {
                        return new iResponse<DateTime>(results, date);
                    }
                    else
                    {
                        // A reply that analyses but does not parse as a date becomes Fault3001 and
                        // is retried. TryParse follows the current culture's date rules, so which
                        // texts are accepted depends on the machine's settings.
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
            return new iResponse<DateTime>(results, code);
        }
        /// <summary>
        /// 设置系统时间（日期）
        /// </summary>
        public iResponse SetSystemDate(DateTime date)
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "OSYSDATE";

            // The date is written as eight digits (four-digit year, two-digit month, two-digit
            // day) with no separators. The time-of-day part of the argument is not sent.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Write, command, date.ToString("yyyyMMdd"));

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
        /// 获取系统时间（时间）
        /// </summary>
        public iResponse<DateTime> GetSystemTime()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "OSYSTIME";

            // The time reply is analysed into separate fields rather than one text, unlike the
            // date read. The code below reads the first three of them.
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

                // 判断结果
                if (this.AnalyseResult(out contents, out code, result, command, 6, 3, 3))
                {
                    // 设置时间
                    string time = contents[0] + ":" + contents[1] + ":" + contents[2];

                    // The fields are joined with colons before parsing; for example, "08", "30"
                    // and "15" become "08:30:15".
                    DateTime value = DateTime.MinValue;

                    // 判断解析
                    if (DateTime.TryParse(time, out value))
                    {
                        // TryParse on a time-only string fills the date part with the current
                        // date, so only the time of day in the returned value comes from the
                        // device.
                        return new iResponse<DateTime>(results, value);
                    }
                    else
                    {
                        // Fields that do not form a valid time, such as an hour above 23, fail the
                        // parse and lead to Fault3001 and another read.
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
            return new iResponse<DateTime>(results, code);
        }
        /// <summary>
        /// 设置系统时间（时间）
        /// </summary>
        public iResponse SetSystemTime(DateTime time)
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "OSYSTIME";

            // The time is written as HHmmss on a 24-hour clock; for example, 14:15:05 becomes
            // "141505". The date part of the argument is not sent.
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Write, command, time.ToString("HHmmss"));

                // 将返回结果追加到结果列表中
                results.Add(result);

                // 设置分析结果
                string output = string.Empty;

                // 判断结果
                if (this.AnalyseResult(out output, out code, result, command, 4, 3))
                {
                    // 判断输出结果
                    if (output.Contains("OK"))
                    {
                        return new iResponse(results);
                    }
                    else
                    {
                        // Without "OK" the write counts as refused with Fault3002, and the same
                        // time text is written again on the next attempt. Time passes between
                        // retries, so the value sent is not refreshed.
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
    }
}
