/*
 * Reads and writes the device's display, power-on, beeper, LCD test and font/image checksum
 * settings for the APCBase partial class. Most methods send a text command through Execute with a
 * fixed header such as OHPMBITS and check the reply with AnalyseResult. A read is accepted only if
 * the value maps or parses, and a write only if the reply contains OK. Each such method makes up
 * to RetryCount + 1 attempts, sleeps RetryTimeSpan between them, and returns every attempt's
 * iResult in its response. The binary methods instead build byte frames for iBinaryCommand and
 * check the fixed bytes of the reply themselves. All working state is local to each call: the
 * result list and error code are rebuilt every time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Drawing;

using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 活塞式压力计类
    /// </summary>
    public partial class APCBase : ConSTBaseDevice,
                           Interface.IVersionReadable,
                           Interface.IVersionStringReadable,
                           Interface.IDevTypeModifiable,
                           Interface.ISerialNumberModifiable,
                           Interface.IDevGUIDModifiable,
                           Interface.IManufactureDateModifiable,
                           Interface.ISystemDateTimeModifiable,
                           Interface.IContinuousUploadable,
                           Interface.IKeyboardLockable,
                           Interface.IRestartable,

                           Interface.IPressureMeasurementReadable,
                           Interface.IPressureControllerDataReadable_PressureData,
                           Interface.IPressureControllerDataReadable_AllData,
                           Interface.IPressureRangeReadable,
                           Interface.IPressureRangeDetailedInfoReadable,
                           Interface.ISupplyPressureMeasurementReadable,
                           Interface.IVacuumPressureMeasurementReadable,
                           Interface.IAtmosReadable,
                           Interface.IPressureUnitModifiable,
                           Interface.IPressureZeroable,
                           Interface.IPressureSetValueModifiable,
                           Interface.IPressureControlRangeModifiable,
                           Interface.IPressureStableStateReadable,
                           Interface.IPressureControlModeModifiable,
                           Interface.IPressureTypeModifiable,
                           Interface.IVentPressureModifiable,

                           Interface.IVentable,
                           Interface.IExternalPressureModuleSupportable,

                           Interface.IMeasureItemChangable_mA,
                           Interface.IMeasureItemChangable_V,
                           Interface.IMeasureItemChangable_Switch,
                           Interface.ISourceItemChangable_mAByExternalPower,
                           Interface.ISourceItemChangable_mAByInnerPower,
                           Interface.IMeasureValueReadable,
                           Interface.IMeasureValueReadable_mA,
                           Interface.IMeasureValueReadable_V,
                           Interface.IMeasureValueReadable_Switch,
                           Interface.ISourceValueModifiable_mA,
                           Interface.I24VStateChangable
    {
        /// <summary>
        /// 获取 系统日期格式设置
        /// </summary>
        public iResponse<DateFormat> GetSystemDateFormat()
        {
            // Every attempt's iResult is appended here, so both a success and a failure hand the
            // caller the whole trail of exchanges rather than only the last one.
            List<iResult> iResultList = new List<iResult>();
            // Overwritten on every attempt by AnalyseResult's out value, and possibly again by
            // Fault3001 below. The value left after the last attempt is what a failed call
            // reports.
            iErrorCode iErrorCode = new iErrorCode();

            // The same header is used for reading and writing; only RWMark separates the two
            // directions, as SetSystemDateFormat shows.
            string strCommandHeader = "OSYSDATEFAT";

            int intRetryConnectCount = 0;
            do
            {
                //从设备获取  系统日期格式设置
                iResult iResult = Execute(RWMark.Read, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                // AnalyseResult decides whether the reply to this header is usable and yields its
                // value text; every text command in this file passes the same 4 and 3. When it
                // returns false, the error code it set is kept and the loop tries again.
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    // Only the exact strings 0, 1 and 2 map to a format. Any other text, such as
                    // 3, leaves the switch with Fault3001 and leads to another attempt, so a reply
                    // that arrives but holds an unknown value is retried like a bad reply.
                    switch (strResultValue)
                    {
                        case "0":
                            return new iResponse<DateFormat>(iResultList, DateFormat.y_M_d);
                        case "1":
                            return new iResponse<DateFormat>(iResultList, DateFormat.d_M_y);
                        case "2":
                            return new iResponse<DateFormat>(iResultList, DateFormat.M_d_y);
                        default:
                            iErrorCode = iErrorCode.Fault3001;
                            break;
                    }
                }

                //重试次数递增
                intRetryConnectCount++;

                // The counter rises after each failed attempt and is tested before sleeping, so
                // the loop makes RetryCount + 1 attempts and sleeps only between them. With
                // RetryCount 2, attempts 1 and 2 fail and sleep, attempt 3 fails, the count
                // reaches 3 and the loop ends with no final sleep. RetryCount 0 gives exactly one
                // attempt.
                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                // Blocks the calling thread. A call that fails every time blocks for about
                // RetryCount times RetryTimeSpan, plus the time of each exchange.
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            // On failure the value is (DateFormat)(-1), returned together with the last error
            // code; callers should test the error code, not the value, to detect failure.
            return new iResponse<DateFormat>(iResultList, iErrorCode, (DateFormat)(-1));
        }

        /// <summary>
        /// 设置 系统日期格式设置
        /// </summary>
        public iResponse SetSystemDateFormat(DateFormat dateFormat)
        {
            // Mirrors GetSystemDateFormat with RWMark.Write and sends (int)dateFormat as one
            // decimal argument. The reader maps 0, 1 and 2 back to y_M_d, d_M_y and M_d_y, so a
            // write followed by a read only round-trips if the enum's numeric values follow that
            // same order.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OSYSDATEFAT";

            int intRetryConnectCount = 0;
            do
            {
                //设置  系统日期格式设置
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { ((int)dateFormat).ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    // Success is a substring test: any reply value containing OK ends the call.
                    // Otherwise Fault3002 is recorded and the same write is sent again, so the
                    // device may receive one setting several times.
                    if (strResultValue.Contains("OK"))                       
                        return new iResponse(iResultList);                       
                    else
                        iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            // After the last failed attempt the response carries every attempt and the final error
            // code, which comes either from AnalyseResult or from the Fault3002 branch.
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 获取 压力测量结果显示位数配置 HPM
        /// </summary>
        public iResponse<int> GetDisplayDigits_HPM()
        {
            // Reads the HPM digit count. The LPM, EPM, electrical-measure and current-source
            // readers below differ from this one only in their header.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OHPMBITS";

            int intRetryConnectCount = 0;
            do
            {

                //从设备获取  压力测量结果显示位数配置 HPM 
                iResult iResult = Execute(RWMark.Read, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    int intResultValue = -1;
                    // int.TryParse rejects text such as 5.0 or an empty value, and a rejection
                    // becomes Fault3001 and another attempt. Any integer it accepts, including 0
                    // or a negative number, is returned exactly as read.
                    if (int.TryParse(strResultValue, out intResultValue))
                        return new iResponse<int>(iResultList, intResultValue);
                    else
                        iErrorCode = iErrorCode.Fault3001;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            // The failure response gets no value argument, so the int it carries comes from that
            // constructor, not from intResultValue.
            return new iResponse<int>(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置 压力测量结果显示位数配置 HPM
        /// </summary>
        public iResponse SetDisplayDigits_HPM(int bits)
        {
            // Sends bits as a decimal string with no range check here. Any int, for example -1 or
            // 100, goes to the device, and only its reply decides success.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OHPMBITS";

            int intRetryConnectCount = 0;
            do
            {

                //设置  压力测量结果显示位数配置 HPM
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { bits.ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    // A reply without OK counts as a rejection (Fault3002), and the write is
                    // repeated after RetryTimeSpan until the attempts run out.
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    else
                        iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 获取 压力测量结果显示位数配置 LPM
        /// </summary>
        public iResponse<int> GetDisplayDigits_LPM()
        {
            // Same read path as GetDisplayDigits_HPM with header OLPMBITS; a first reply of 4 that
            // AnalyseResult accepts returns 4 after one exchange.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OLPMBITS";

            int intRetryConnectCount = 0;
            do
            {
                //从设备获取  压力测量结果显示位数配置 LPM
                iResult iResult = Execute(RWMark.Read, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    int intResultValue = -1;
                    if (int.TryParse(strResultValue, out intResultValue))
                        return new iResponse<int>(iResultList, intResultValue);
                    else
                        iErrorCode = iErrorCode.Fault3001;
                }

                //重试次数递增
                intRetryConnectCount++;

                // With RetryCount 1, a reply that never parses gives two exchanges and one sleep
                // before the last error code is returned.
                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse<int>(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置 压力测量结果显示位数配置 LPM
        /// </summary>
        public iResponse SetDisplayDigits_LPM(int bits)
        {
            // Writes OLPMBITS with bits as its only argument and repeats on failure, like
            // SetDisplayDigits_HPM.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OLPMBITS";

            int intRetryConnectCount = 0;
            do
            {

                //设置  压力测量结果显示位数配置 LPM
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { bits.ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    else
                        iErrorCode = iErrorCode.Fault3002;

                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 获取 压力测量结果显示位数配置 EPM
        /// </summary>
        public iResponse<int> GetDisplayDigits_EPM()
        {
            // Reads OEPMBITS; the parsed integer is returned unchanged, with no check against any
            // display limit.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OEPMBITS";

            int intRetryConnectCount = 0;
            do
            {

                //从设备获取  压力测量结果显示位数配置 EPM
                iResult iResult = Execute(RWMark.Read, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    int intResultValue = -1;
                    if (int.TryParse(strResultValue, out intResultValue))
                        return new iResponse<int>(iResultList, intResultValue);
                    else
                        iErrorCode = iErrorCode.Fault3001;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse<int>(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置 压力测量结果显示位数配置 EPM
        /// </summary>
        public iResponse SetDisplayDigits_EPM(int bits)
        {
            // Writes OEPMBITS. The read and write of each digit setting share one header string,
            // so a header changed in only one of the pair would split them.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OEPMBITS";

            int intRetryConnectCount = 0;
            do
            {

                //设置  压力测量结果显示位数配置 EPM
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { bits.ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    else
                        iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 获取 压力测量结果显示位数配置 电测模块
        /// </summary>
        public iResponse<int> GetDisplayDigits_ElectricalMeasure()
        {
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            // OMEABITS serves both GetDisplayDigits_ElectricalMeasure and
            // SetDisplayDigits_ElectricalMeasure.
            string strCommandHeader = "OMEABITS";

            int intRetryConnectCount = 0;
            do
            {

                //从设备获取  显示位数配置 电测模块
                iResult iResult = Execute(RWMark.Read, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    int intResultValue = -1;
                    // As in the other digit readers, a non-integer reply is turned into Fault3001
                    // and retried, not returned.
                    if (int.TryParse(strResultValue, out intResultValue))
                        return new iResponse<int>(iResultList, intResultValue);
                    else
                        iErrorCode = iErrorCode.Fault3001;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse<int>(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置 压力测量结果显示位数配置 电测模块
        /// </summary>
        public iResponse SetDisplayDigits_ElectricalMeasure(int bits)
        {
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            // Same header as the electrical-measure reader; bits goes out unchecked as one decimal
            // argument.
            string strCommandHeader = "OMEABITS";

            int intRetryConnectCount = 0;
            do
            {

                //设置  显示位数配置 电测模块
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { bits.ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    else
                        iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 获取 压力测量结果显示位数配置 电流数字源
        /// </summary>
        public iResponse<int> GetDisplayDigits_CurrentSource()
        {
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            // OSMABITS carries the current-source digit setting in both directions.
            string strCommandHeader = "OSMABITS";

            int intRetryConnectCount = 0;
            do
            {

                //从设备获取  压力测量结果显示位数配置 电流数字源
                iResult iResult = Execute(RWMark.Read, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    int intResultValue = -1;
                    if (int.TryParse(strResultValue, out intResultValue))
                        return new iResponse<int>(iResultList, intResultValue);
                    else
                        iErrorCode = iErrorCode.Fault3001;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse<int>(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置 压力测量结果显示位数配置 电流数字源
        /// </summary>
        public iResponse SetDisplayDigits_CurrentSource(int bits)
        {
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            // Writes OSMABITS with the caller's value, repeating until a reply containing OK or
            // until the attempts run out.
            string strCommandHeader = "OSMABITS";

            int intRetryConnectCount = 0;
            do
            {

                //设置  压力测量结果显示位数配置 电流数字源
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { bits.ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    else
                        iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置设备通电后，为自动开机
        /// </summary>
        /// <returns></returns>
        public iResponse AutoOpenDevice()
        {
            // Writes 1 to OPOWERONCODE. AutoCloseDevice writes 0 to the same header, so the two
            // methods set one device value to opposite states, and the last call wins.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OPOWERONCODE";

            int intRetryConnectCount = 0;
            do
            {
                //设置  为自动开机
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { "1" });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    // A reply without OK falls through to Fault3002 with no else branch, which has
                    // the same outcome as the else branches in the setters above.
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置设备通电后，为手动开机
        /// </summary>
        /// <returns></returns>
        public iResponse AutoCloseDevice()
        {
            // Same as AutoOpenDevice but sends 0 to OPOWERONCODE, the state the summary calls
            // manual power-on.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OPOWERONCODE";

            int intRetryConnectCount = 0;
            do
            {

                //设置  为手动开机
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { "0" });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }

        /// <summary>
        /// 退回到默认界面
        /// </summary>
        /// <returns></returns>
        public iResponse GoBackToDesktop()
        {
            // Sends OGODESKTOP as a write with an empty argument array. The command carries no
            // data, and success rests only on OK in the reply.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OGODESKTOP";

            int intRetryConnectCount = 0;
            do
            {

                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 打开蜂鸣器
        /// </summary>
        /// <returns></returns>
        public iResponse SetBeeperOpen()
        {
            // Sends OTESTBEEP with no arguments. Because a failed attempt is resent, the device
            // can receive the command more than once in one call.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OTESTBEEP";
            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }

        /// <summary>
        /// 通知智能表读取HART DD
        /// </summary>
        /// <returns></returns>
        public iResponse DownLoadHartDD(string count,int number)
        {
            // count is passed through as given, without conversion or checks here, while number is
            // turned into decimal text.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "HARTDD";

            int intRetryConnectCount = 0;
            do
            {
                // The arguments go out as number first, then count, which is the reverse of the
                // parameter order.
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { number.ToString(), count });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    // An AnalyseResult-accepted reply without OK is retried like a transport
                    // failure, so the notification may be sent up to RetryCount + 1 times.
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }

        // Sends ORESETLED with no arguments through the same write-and-retry loop as the other
        // parameterless commands, such as OGODESKTOP.
        public iResponse SetOResetLED()
        {
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "ORESETLED";

            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 读取动态可调测试模块的图片校验循环冗余码
        /// </summary>
        /// <param name="byt"></param>
        /// <param name="localCRC"></param>
        /// <returns></returns>
        public iResponse<int> GetImageCRC(byte byt, int localCRC)
        {
            // Sends a raw 7-byte frame instead of a text command: 0xAA, 0x7A, the byt value, then
            // the 0xCC 0x33 0xC3 0x3C trailer that every binary frame here ends with. The result
            // is a status, not the CRC: 0 when the device CRC equals localCRC, 1 on a mismatch or
            // a malformed reply, 2 when there is no reply.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            byte[] command = new byte[] { 0xAA, 0x7A, byt, 0xCC, 0x33, 0xC3, 0x3C };
            // Every branch inside returns, so the body runs exactly once; there is no retry or
            // sleep here, unlike getFontLibCRC.
            do
            {
                iResult iResult = base.Execute(new iBinaryCommand(command));

                iResultList.Add(iResult);

                byte[] rb = iResult.GetResultBytes();

                // A null or empty reply gives status 2 at once. A reply of any length other than 8
                // bytes falls to status 1 at the end.
                if (rb == null || rb.Length == 0)
                {
                    //无返回数据
                    return new iResponse<int>(iResultList, 2);
                }
                else
                {
                    if (rb.Length == 8)
                    {
                        // The reply must echo the 0xAA 0x7A lead at bytes 0 and 1 and the four
                        // trailer bytes at 4 to 7; bytes 2 and 3 are the only free fields.
                        if ((rb[0] == 0xAA) && (rb[1] == 0x7A) && (rb[4] == 0xCC) && (rb[5] == 0x33) && (rb[6] == 0xC3) && (rb[7] == 0x3C))
                        {
                            // The CRC is big-endian: rb[2] = 0x12 and rb[3] = 0x34 give 0x1234,
                            // which is 4660. It always lies in 0 to 65535, so only a localCRC in
                            // that range can give status 0.
                            int crc = ((rb[2] << 8) | (rb[3]));
                            if (crc == localCRC)
                                return new iResponse<int>(iResultList, 0);  //OK
                            else
                                return new iResponse<int>(iResultList, 1);  //校验不一致
                        }
                    }

                    // Reached both for a wrong length and for an 8-byte reply whose fixed bytes
                    // differ, so status 1 does not tell a bad frame from a genuine CRC mismatch.
                    return new iResponse<int>(iResultList, 1); //校验不一致
                }
            }
            while (true);
        }


        /// <summary>
        /// 读取字库循环冗余校验值
        /// </summary>
        /// <param name="libID"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public iResponse<ushort> getFontLibCRC(byte libID, int length)
        {
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            // length is split into four bytes, most significant first; the byte casts keep only
            // the low 8 bits of each shift. For example, 74565 (0x00012345) becomes 0x00, 0x01,
            // 0x23, 0x45.
            byte[] bLen = new byte[4];
            bLen[0] = (byte)((length >> 24));
            bLen[1] = (byte)((length >> 16));
            bLen[2] = (byte)((length >> 8));
            bLen[3] = (byte)(length);
            // The 11-byte frame is 0xAA, 0xF3, the library id, the four length bytes and the fixed
            // 0xCC 0x33 0xC3 0x3C trailer.
            byte[] command = new byte[] { 0xAA, 0xF3, libID, bLen[0], bLen[1], bLen[2], bLen[3], 0xCC, 0x33, 0xC3, 0x3C };
            DateTime startTime = DateTime.Now;

            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = base.Execute(new iBinaryCommand(command));

                iResultList.Add(iResult);

                // Only a result flagged IsCorrect has its bytes inspected; anything else counts as
                // a failed attempt.
                if (iResult.IsCorrect)
                {
                    byte[] rb = iResult.GetResultBytes();
                    if (rb.Length == 8)
                    {
                        // The reply must be 8 bytes echoing 0xAA 0xF3 and the trailer. Bytes 2 and
                        // 3 form the CRC big-endian, so 0xAB and 0xCD give 0xABCD (43981).
                        if ((rb[0] == 0xAA) && (rb[1] == 0xF3) && (rb[4] == 0xCC) && (rb[5] == 0x33) && (rb[6] == 0xC3) && (rb[7] == 0x3C))
                        {
                            ushort crc = (ushort)((rb[2] << 8) | (rb[3]));
                            return new iResponse<ushort>(iResultList, crc);
                        }
                    }
                }
                //重试次数递增
                intRetryConnectCount++;

                // Unlike GetImageCRC, this retries: at most RetryCount + 1 exchanges, with
                // RetryTimeSpan between them.
                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            // After all attempts fail, the value is 0x0000 and Fault3001 is attached, so a caller
            // can tell the failure apart from a CRC of zero.
            iErrorCode = iErrorCode.Fault3001;
            return new iResponse<ushort>(iResultList, iErrorCode, 0x0000);
        }


        /// <summary>
        /// 清屏
        /// </summary>
        /// <returns></returns>
        public iResponse ClearScreen()
        {
            // Sends the fixed 6-byte frame 0xAA 0x52 plus the usual trailer. No reply bytes are
            // examined, so IsCorrect on the result is the only test of success.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            byte[] command = new byte[] { 0xAA, 0x52, 0xCC, 0x33, 0xC3, 0x3C };

            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = base.Execute(new iBinaryCommand(command));
                iResultList.Add(iResult);

                if (iResult.IsCorrect)
                    return new iResponse(iResultList);

                // Set on every failed attempt, so a failed ClearScreen always reports Fault3002,
                // whatever went wrong in the exchange.
                iErrorCode = iErrorCode.Fault3002;

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }

        /// <summary>
        /// 发送全11个字节数据
        /// </summary>
        /// <param name="byted">全11个字节数据</param>
        /// <returns></returns>
        public iResponse SendByteCRC(byte[] byted)
        {
            // The bytes are sent as given through ExetuteNonQuery, with no length or content check
            // here and no reply read. The response is built like the success responses elsewhere
            // in this file, with an empty result list.
            List<iResult> iResultList = new List<iResult>();

            ExetuteNonQuery(new iBinaryCommand(byted));

            return new iResponse(iResultList);
        }


        /// <summary>
        /// 进入测试状态
        /// </summary>
        /// <returns></returns>
        public iResponse SetTesting()
        {
            // Sends OTESTING with no arguments; a reply containing OK is the only confirmation the
            // call obtains that the device took the command.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OTESTING";

            int intRetryConnectCount = 0;
            do
            {
                //将设备设置成 测试状态
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }

        /// <summary>
        /// 设置LCD颜色
        /// </summary>
        /// <returns></returns>
        public iResponse SetLCDColor(Color color)
        {
            // Sends the colour's R, G and B components as three decimal arguments in that order.
            // Alpha is dropped, so Color.FromArgb(128, 255, 0, 0) and Color.Red both go out as
            // 255, 0, 0.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OTESTCOLOR";

            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { color.R.ToString(), color.G.ToString(), color.B.ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    // The colour write is resent on any failure, so the screen may be set to the
                    // same colour several times within one call.
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 设置LCD显示的文字串
        /// </summary>
        /// <returns></returns>
        public iResponse SetLCDText(params string[] lcdtext)
        {
            // The params array is handed to Execute unchanged as the argument list. Each string
            // becomes one argument in the order given, and a call with no strings sends an empty
            // array.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OTESTTEXT";

            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = Execute(RWMark.Write, strCommandHeader, lcdtext);
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    // As in the other writers, any reply value containing OK ends the call; the
                    // text itself is not compared with what was sent.
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }

        /// <summary>
        /// 设置背光强度
        /// </summary>
        /// <returns></returns>
        public iResponse SetBackLight(BackLightLevel backLightLevel)
        {
            // The BackLightLevel member is sent as its integer value in decimal, so the enum's
            // numeric values define what the device receives.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OLEDBRIGHT";

            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { ((int)backLightLevel).ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            return new iResponse(iResultList, iErrorCode);
        }


        /// <summary>
        /// 指定拷贝Flash中已有的图片显示在LCD上
        /// </summary>
        /// <param name="imageindex">图片序号</param>
        /// <returns></returns>
        public iResponse SetPicToShowOnLCD(int imageindex)
        {
            // The image index goes out as one decimal argument with no range check here; only the
            // device's reply reveals whether that index exists in flash.
            List<iResult> iResultList = new List<iResult>();
            iErrorCode iErrorCode = new iErrorCode();

            string strCommandHeader = "OTESTIMAGE";

            int intRetryConnectCount = 0;
            do
            {
                iResult iResult = Execute(RWMark.Write, strCommandHeader, new string[] { imageindex.ToString() });
                iResultList.Add(iResult);

                string strResultValue = string.Empty;
                if (AnalyseResult(out strResultValue, out iErrorCode, iResult, strCommandHeader, 4, 3))
                {
                    if (strResultValue.Contains("OK"))
                        return new iResponse(iResultList);
                    iErrorCode = iErrorCode.Fault3002;
                }

                //重试次数递增
                intRetryConnectCount++;

                if (intRetryConnectCount > RetryCount)
                {
                    break; //多次尝试失败后，不再尝试，直接报错
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            while (true);
            // As in the other writers, a failed call returns every attempt together with the last
            // error code.
            return new iResponse(iResultList, iErrorCode);
        }
    }
}
