/*
 * Provides the APC's external pressure module operations and the raw AD readings used during
 * calibration. GetPressureRangeDetailedInfo_EPM first obtains the range through
 * GetPressureRange_EPM. It then reads the pressure type letter and accuracy with a retried query
 * and combines the three into one object. PressureZero_EPM sends a zero command and needs an "OK"
 * reply. The two AD readers send different commands but parse their replies the same way, into a
 * pair of doubles. All of them share the class's retry loop: RetryCount + 1 attempts at most, a
 * RetryTimeSpan pause between them, and every exchange kept in the response.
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
    using Selbera.Domain.Electricity;
    using Selbera.Domain.Mechanics;
    using Selbera.Domain.Mathematics;
    using Selbera.Domain.DataProcessing;
    using Selbera.Domain;

    public partial class APCBase
    {
        /// <summary>
        /// 获取压力量程详细信息
        /// </summary>
        public iResponse<PressureRangeDetailedInfo> GetPressureRangeDetailedInfo_EPM()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "OPMINFO";

            // 获取压力量程
            PressureRange range = default(PressureRange);
            // The range is read once, before the loop. If it fails, its error and exchanges are
            // returned and OPMINFO is never sent. Retries below re-send only OPMINFO and reuse
            // this range.
            iResponse<PressureRange> responseRange = this.GetPressureRange_EPM();

            // 将返回结果追加到结果列表中
            results.AddRange(responseRange.Content);

            // 判断操作结果
            if (responseRange.IsCorrect)
            {
                range = responseRange.Result;
            }
            else
            {
                return new iResponse<PressureRangeDetailedInfo>(results, responseRange.ErrorCode);
            }

            // Counts only OPMINFO attempts; the range query's own retries are not included.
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
                    // 判断结果
                    bool isDataCorrect = true;

                    // 定义类型
                    PressureType type = (PressureType)(-1);

                    // 转换类型
                    switch (contents[0])
                    {
                        // Maps the first reply field to a pressure type. The letter must match
                        // exactly, including case; "g" falls to the default branch.
                        case "G":
                            type = PressureType.Gauge;
                            break;

                        case "A":
                            type = PressureType.Absolute;
                            break;

                        case "D":
                            type = PressureType.Differential;
                            break;

                        case "S":
                            type = PressureType.SelfSealing;
                            break;

                        case "V":
                            type = PressureType.Vacuum;
                            break;

                        // An unknown letter leaves a placeholder of -1. That value is never
                        // returned, because isDataCorrect is false and the branch below reports
                        // Fault3001 instead.
                        default:
                            type = (PressureType)(-1);
                            isDataCorrect = false;
                            break;
                    }

                    // 创建精度
                    double value = double.NaN;

                    // 判断值转换
                    if (!iAnalyzer.ICStringToDouble(contents[1], out value))
                    {
                        // The accuracy field is parsed even when the type letter was already
                        // rejected. Both checks must pass for a result.
                        isDataCorrect = false;
                    }

                    if (isDataCorrect)
                    {
                        // The accuracy number is taken as a percentage. For example, fields "G"
                        // and "0.05" give a gauge range with 0.05 % accuracy, combined with the
                        // range read before the loop.
                        return new iResponse<PressureRangeDetailedInfo>(results, new PressureRangeDetailedInfo(range, type, new Accuracy(value, AccuracyUnit.Percent)));
                    }
                    else
                    {
                        // A bad type or bad accuracy text triggers a new attempt with the same
                        // command, not a new range read.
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
            return new iResponse<PressureRangeDetailedInfo>(results, code);
        }

        /// <summary>
        /// 外标压力清零
        /// </summary>
        /// <returns>是否成功</returns>
        public iResponse PressureZero_EPM()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "PEXTZERO";

            // The zero command is sent as a write with no argument. The device must answer with
            // text containing "OK".
            int retryHandle = 0;

            // 开始重试
            while (true)
            {
                // 发送指令
                iResult result = this.Execute(RWMark.Write, command);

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
                        // A reply without "OK" counts as refused, and the zero command is sent
                        // again on the next attempt. The device can therefore receive it more than
                        // once in one call.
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
        /// （校准时）读取AD HP模块ADV
        /// </summary>
        public iResponse<double[]> ReadConST811HPADCode()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "MAD7799ORIG";

            // Each attempt takes a fresh reading, so a retried result comes from a later sample
            // than the failed one.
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
                    // Both slots start as NaN, and && stops at the first failed parse, so the
                    // second field is not parsed then. The array is only returned when both parses
                    // succeed, so callers never see a half-filled pair.
                    double[] value = new double[] { double.NaN, double.NaN };
                    if (DataConverter.ICStringToDouble(contents[0], out value[0])
                        && DataConverter.ICStringToDouble(contents[1], out value[1]))
                    {
                        return new iResponse<double[]>(results, value);
                    }
                    else
                    {
                        // One unparseable field fails the whole pair with Fault3001, and a new
                        // reading is taken.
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
            return new iResponse<double[]>(results, code);
        }

        /// <summary>
        /// （校准时）读取AD BP模块ADV
        /// </summary>
        public iResponse<double[]> ReadConST811BPADCode()
        {
            // 获取指令返回结果
            List<iResult> results = new List<iResult>();

            // 设置默认错误代码
            iErrorCode code = new iErrorCode();

            // 获取指令
            string command = "MAD7193ORIG";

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
                    // Parsed exactly as in ReadConST811HPADCode: the first field goes to index 0
                    // and the second to index 1, and both are required.
                    double[] value = new double[] { double.NaN, double.NaN };
                    if (DataConverter.ICStringToDouble(contents[0], out value[0])
                        && DataConverter.ICStringToDouble(contents[1], out value[1]))
                    {
                        return new iResponse<double[]>(results, value);
                    }
                    else
                    {
                        // As with the other AD read, a failed pair is discarded and the command is
                        // sent again.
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
            return new iResponse<double[]>(results, code);
        }
    }
}
