/*
 * Sends text diagnostic commands to the controller and turns its replies into typed results. Each
 * query builds a command string and passes OnExecute<T> a parser lambda that reads the first
 * element of returnValue, sets the out result and returns true on success or false when the reply
 * is empty or not recognized. Setter methods only format a command and hand it to
 * OnExecuteCheckError, which returns an untyped iResponse. No state is shared between calls, and
 * the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2;

using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Comm.Devices.APC2.Data.Item.Price;
using Selbera.Comm.Devices.APC2.Data.Item.Total;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;
using Selbera.IO.USB;
using Selbera.Utility.RegionCulture;

namespace Selbera.Comm.Devices
{
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
        #region 自检及误差检查

        /// <summary>
        /// 获取自检错误
        /// </summary>
        /// <param name="Tpye"></param>
        /// <returns></returns>
        public iResponse<string> GetSelfCheckError(CheckType Tpye)
        {
            // The enum is sent as its integer value followed by the fixed argument 4, so a
            // CheckType of 2 sends "DIAGnostic:CONTroller:TEST 2,4". GetSelfCheck sends the same
            // command with 3 instead.
            var cmdString = "DIAGnostic:CONTroller:TEST " + Convert.ToInt32(Tpye) +
                            ",4";
            var response = OnExecute<string>(
                (returnValue, out result) =>
                {
                    // The raw first reply element is returned without checks, so an empty string
                    // still counts as success.
                    result = returnValue[0];
                    return true;
                }, cmdString);
            return response;
        }

        /// <summary>
        /// 获取自检
        /// </summary>
        /// <param name="Tpye"></param>
        /// <returns></returns>
        public iResponse<string> GetSelfCheck(CheckType Tpye)
        {
            // Same command as GetSelfCheckError but with the trailing argument 3, so CheckType 2
            // sends "DIAGnostic:CONTroller:TEST 2,3".
            var cmdString = "DIAGnostic:CONTroller:TEST " + Convert.ToInt32(Tpye) + ",3";
            var response = OnExecute<string>(
                (returnValue, out result) =>
                {
                    result = returnValue[0];
                    return true;
                }, cmdString);
            return response;
        }

        #endregion

        #region 膨胀杆刻度读取

        #region 泵测试

        /// <summary>
        /// 获取膨胀杆刻度
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetRulerValue()
        {
            var cmdString = "DIAGnostic:CONTroller:INFomation? 0";
            var response = OnExecute<double>(
                (returnValue, out result) =>
                {
                    if (returnValue[0].Length > 0)
                    {
                        // The invariant culture expects a point as the decimal separator, so
                        // "12.5" parses to 12.5 whatever the local culture is.
                        result = Convert.ToDouble(returnValue[0], CultureInfo.InvariantCulture);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }, cmdString);
            return response;
        }

        /// <summary>
        /// 设置膨胀杆
        /// </summary>
        /// <returns></returns>
        public iResponse SetBumpRun(double value)
        {
            // The value is formatted with the invariant culture, so 1.5 is always sent as "1.5".
            var cmdString = string.Format(CultureInfo.InvariantCulture, "DIAGnostic:CONTroller:Liquid:PISTon:OUTPut {0}", value);
            return OnExecuteCheckError(cmdString);
        }

        /// <summary>
        /// Takes no arguments and always sends the same fixed mode command, checking only for an
        /// error.
        /// </summary>
        public iResponse SetRepairVent()
        {
            // string.Format with no arguments returns the literal text unchanged.
            var cmdString = string.Format("DIAGnostic:TEST:CONTroller:MODE 4");
            return OnExecuteCheckError(cmdString);
        }

        #endregion

        #endregion

        #region 软件版本

        public iResponse<string> GetDeviceDDT()
        {
            var cmdString = "HART:DDLibrary:VERSion?";
            var response = OnExecute<string>(
                (returnValue, out result) =>
                {
                    // An empty version reply becomes string.Empty with false, not a successful
                    // empty string.
                    if (returnValue[0].Length > 0)
                    {
                        result = returnValue[0];
                        return true;
                    }
                    else
                    {
                        result = string.Empty;
                        return false;
                    }
                }, cmdString);
            return response;
        }

        #endregion

        #region 预检查
        /// <summary>
        /// 大泵上下限 单位：MPa
        /// </summary>
        /// <returns></returns>
        public iResponse<List<double>> GetBigPreTestInfo()
        {
            var cmdString = "DIAGnostic:LIQuid:BOOSter?";
            iResponse<List<double>> response = OnExecute<List<double>>(
                (returnValue, out result) =>
                {
                    string[] array = returnValue[0].Split(new char[] { ',' });
                    result = new List<double>();
                    foreach (var s in array)
                    {
                        result.Add(Convert.ToDouble(s, CultureInfo.InvariantCulture));
                    }
                    return true;
                }, cmdString);
            return response;
        }

        /// <summary>
        /// The PreWho enum is sent as its integer value, so PreWho value 1 with OpenOrClose 0 sends
        /// "DIAGnostic:LIQuid:COMPonent 1,0".
        /// </summary>
        public iResponse SetPreTestInfo(PreWho PW, double OpenOrClose)
        {
            // OpenOrClose is a double and is formatted with the invariant culture, so a fractional
            // value is always sent with a point.
            var cmdString = string.Format(CultureInfo.InvariantCulture, "DIAGnostic:LIQuid:COMPonent {0},{1}", (int)PW, OpenOrClose);
            return OnExecuteCheckError(cmdString);
        }
        #endregion

        #region 与CPS的联接

        /// <summary>
        /// 是否支持CPS认证
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> GetIsSupportCPS()
        {
            var cmdString = "DIAGnostic:CONTroller:CPS?";
            var response = OnExecute<bool>(
                (returnValue, out result) =>
                {
                    // Only the exact, case-sensitive replies "0", "ON" or "30" count as support.
                    // Any other reply sets false and also returns false, so the call is reported
                    // as failed rather than as "not supported".
                    if ((returnValue[0].Equals("0")) || (returnValue[0].Equals("ON")) || (returnValue[0].Equals("30")))
                    {
                        result = true;
                        return true;
                    }
                    else
                    {
                        result = false;
                        return false;
                    }
                }, cmdString);
            return response;
        }

        public iResponse<OnOFFLineState> GetCPSOnlineState()
        {
            // Sends the same query as GetIsSupportCPS but reads the reply as a connection state,
            // so a reply of "0" means supported there and offline here.
            var cmdString = "DIAGnostic:CONTroller:CPS?";
            var response = OnExecute<OnOFFLineState>(
                (returnValue, out result) =>
                {
                    // Only the exact strings "0" and "1" are recognized, so a reply such as "ON"
                    // that GetIsSupportCPS accepts falls through to the failure path.
                    if (returnValue[0].Equals("0"))//未联接
                    {
                        result = OnOFFLineState.OffLine;
                        return true;
                    }
                    if (returnValue[0].Equals("1"))//连接
                    {
                        result = OnOFFLineState.OnLine;
                        return true;
                    }
                    // The out parameter must be set, so the raw value -1 is assigned as a
                    // placeholder, and false marks the reply as unrecognized.
                    result = unchecked((OnOFFLineState)(-1));
                    return false;
                }, cmdString);
            return response;
        }

        #endregion



        #region 控制器接口

        private static int _vid = 0x045e;

        private static int _pid = 0x00ce;

        /// <summary>
        /// Has the same (string[], out T) → bool shape as the parser lambdas above. It converts the
        /// first reply element with iAnalyzer.CSTVersionToiVersion and succeeds only when isAPC2
        /// accepts the resulting Prefix. Otherwise it returns false, but result still holds the
        /// converted version.
        /// </summary>
        private bool TryParse_iVersion(string[] returnValue, out iVersion result)
        {
            result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);
            if (isAPC2(result.Prefix))
                return true;
            return false;
        }

        #endregion

        #region 气压控制器

        #region 获取值

        #endregion

        #region 设置控制模式相关
        #endregion
        #region 设置测量功

        #endregion
        #region 设置源功能

        #endregion

        #region 时间
        #endregion


        #region Motor

        #endregion

        #region Keyboard

        #endregion

        #region Language


        #endregion

        #region FileList

        #region FlashList

        #endregion
        #endregion

        #region Screen & twinish & Source

        #endregion






        #region Tasks

        #region TEMPERATURE

        #endregion



        #endregion

        #region PTRAnalysecHandler
        #endregion
        #endregion

        #region 电测单元

        #endregion

        #region 电源单元

        #endregion
    }
}
