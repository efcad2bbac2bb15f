/*
 * Models the APC V03 device, which has one absolute-pressure module that answers for both the
 * high- and low-pressure roles. It exposes that module as a lazily built CDPBase object sharing
 * this device's communication instance. It routes every low-pressure read to the high-pressure
 * counterpart. It blocks the plain MeasureItem/SourceItem setters and the zeroing calls at compile
 * time, and drives mode changes through the _BP enum overloads instead. The two unit setters send
 * a write command with a code looked up from the BP unit table. They retry until the reply
 * contains OK or the retry budget runs out, keeping every attempt's record.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO.Ports;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Members;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using ConST = Selbera.Comm.Commander.ConST;
using CDPV03 = Selbera.Comm.Data.CDP.CDPBase;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 气象APCV03设备
    /// </summary>
    [Serializable]
    public class APCV03 : APCBase
    {
        #region 构造函数

        /// <summary>
        /// 使用当前类构造一个APC设备对象，采用网络通讯方式
        /// </summary>
        /// <param name="ipAddress">网络通讯参数，服务端IP地址</param>
        /// <param name="port">网络通讯参数，服务端端口</param>
        /// <param name="isConnectionOriented">网络通讯参数，是否采用面向连接的通讯方式</param>
        public APCV03(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// 使用当前类构造一个APC设备对象，采用网络通讯方式，采用面向连接的通讯方式
        /// </summary>
        /// <param name="ipAddress">网络通讯参数，服务端IP地址</param>
        ///  <param name="port">网络通讯参数，服务端端口</param>
        public APCV03(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// 使用当前类构造一个APC设备对象，采用串口通讯方式
        /// </summary>
        /// <param name="serialPortName">端口名称，如："COM1"</param>
        /// <param name="baudrate">波特率，如：9600</param>
        /// <param name="databits">数据位，如：8</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="parity">奇偶校验方式</param>
        public APCV03(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// 使用当前类构造一个APC设备对象
        /// 采用串口通讯方式、波特率9600，数据位8,停止位1，奇偶校验无
        /// </summary>
        /// <param name="serialPortName">端口名称，如："COM1"</param>
        public APCV03(string serialPortName)
            : base(serialPortName)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// 使用当前类构造一个APC设备对象
        /// </summary>
        public APCV03(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        public APCV03(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        void ConstructDefaultInfo()
        {
            // Runs after the base constructor in every overload, so the device is always named
            // "APCV03".
            this.Name = "APCV03";
        }

        #endregion

        /// <summary>
        /// APC模块中的常压模块
        /// </summary>
        private CDPV03 _HPM;

        /// <summary>
        /// APC模块中的常压模块
        /// </summary>
        public CDPV03 FW_HPM
        {
            get
            {
                // Uses double-checked locking: the unlocked test avoids taking the lock once the
                // module exists, and the second test inside the lock keeps two threads from each
                // building a module.
                if (_HPM == null)
                {
                    lock (_HPMLock)
                    {
                        if (_HPM == null)
                        {
                            // The module talks through the same CommInstance as this device rather
                            // than opening a link of its own, and is given its bus address before
                            // the getter returns it.
                            _HPM = new CDPV03(this.CommInstance);
                            _HPM.Address = 0x81;
                        }
                    }
                }
                return _HPM;
            }
        }

        /// <summary>
        /// Field initialisers run before any constructor body, so this lock object exists before
        /// FW_HPM can first be read.
        /// </summary>
        private object _HPMLock = new object();

        /// <summary>
        /// APC模块中的低压模块
        /// </summary>
        public CDPV03 FW_LPM
        {
            get
            {
                // Returns the very same module object as FW_HPM, so settings changed through one
                // name are seen through the other.
                return FW_HPM;
            }
        }

        #region 切换输出模式

        [Obsolete("该方法在APC V03版本中不可用", true)]
        public iResponse SetMeasureItem(MeasureItem item)
        {
            // Obsolete with error set to true, so any call to this overload is a compile error;
            // mode changes in this class use the SourceItem_BP and MeasureItem_BP overloads
            // instead.
            return new iResponse();
        }

        [Obsolete("该方法在APC V03版本中不可用", true)]
        public iResponse SetSourceItem(SourceItem item)
        {
            return new iResponse();
        }
        #endregion

        #region 清零

        /// <summary>
        /// 绝压模块压力清零
        /// </summary>
        [Obsolete("该方法在APC V03版本中不可用，绝压模块不允许清零", true)]
        public iResponse PressureZero()
        {
            // The zeroing entry points are blocked the same way and send nothing.
            return new iResponse();
        }

        /// <summary>
        /// 绝压模块压力清零
        /// </summary>
        [Obsolete("该方法在APC V03版本中不可用，绝压模块不允许清零", true)]
        public iResponse PressureZero_HPM()
        {
            return new iResponse();
        }

        /// <summary>
        /// 绝压模块压力清零
        /// </summary>
        [Obsolete("该方法在APC V03版本中不可用，气象版中不存在低压模块", true)]
        public iResponse PressureZero_LPM()
        {
            return new iResponse();
        }
        #endregion

        // 采用常压模块，有关低压模块方法均屏蔽掉
        #region 读低压模块
        /// <summary>
        /// 读低压模块连接状态
        /// </summary>
        /// <returns></returns>
        public override iResponse<OnOFFLineState> GetModuleConnectState_LPM()
        {
            // The low-pressure query is answered by the high-pressure module, so both calls report
            // the same state.
            return GetModuleConnectState_HPM();
        }

        /// <summary>
        /// 判断低压模块是否在线
        /// </summary>
        /// <returns>低压模块在线返回<c>true</c>，低压模块不在线返回<c>false</c></returns>
        public override iResponse IsLPMOnLine()
        {
            return IsHPMOnLine();
        }

        /// <summary>
        /// 读低压模块压力值显示
        /// </summary>
        /// <returns></returns>
        public override iResponse<Pressure> GetPressure_LPM()
        {
            return GetPressure_HPM();
        }
        #endregion

        #region 读设置模块
        /// <summary>
        /// 设置压力单位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public override iResponse SetPressureUnit(Unit unit)
        {
            // This is the command text written to the device; the same string is passed to
            // AnalyseResult to check the reply.
            string Command = "OIPMUNIT";
            List<iResult> rets = new List<iResult>();
            string retString = string.Empty;
            iErrorCode errorCode = new iErrorCode();

            #region 检验
            // Only units present in the BP unit table can be sent; the table value becomes the
            // command argument.
            int unitCode = -1;
            if (UnitIDConverter.UnitCodeDictionary_BP.ContainsKey(unit))
            {
                unitCode = UnitIDConverter.UnitCodeDictionary_BP[unit];
            }
            else
            {
                // An unknown unit fails at once with Fault4000, an empty record list and a false
                // value, before any command is written.
                return new iResponse<bool>(rets, iErrorCode.Fault4000, false);
            }
            #endregion

            #region 业务逻辑

            // count starts at 0 and the loop breaks once it exceeds RetryCount, so there are
            // RetryCount + 1 attempts. With RetryCount 2 the command is sent 3 times, with 2
            // sleeps between them.
            int count = 0;
            while (true)
            {
                // The unit code is sent as a decimal string; every attempt's record is kept, so
                // the caller can inspect each exchange.
                iResult execres = this.Execute(ConST.RWMark.Write, Command, unitCode.ToString());
                rets.Add(execres);
                // When AnalyseResult returns false, errorCode keeps the value it wrote through its
                // out parameter, and that value is what a final failure reports.
                if (this.AnalyseResult(out retString, out errorCode, execres, Command, 4, 3))
                {
                    // A well-formed reply counts as success only if it contains OK; the response
                    // then carries the records of every attempt so far.
                    if (retString.Contains("OK"))
                    {
                        return new iResponse(rets);
                    }
                    else
                    {
                        // A reply that passed analysis but lacks OK is reported as Fault3002 if no
                        // later attempt succeeds.
                        errorCode = iErrorCode.Fault3002;
                    }
                }
                count++;
                if (count > this.RetryCount)
                {
                    break;
                }
                else
                {
                    // Waits only between attempts; the check above breaks out before any sleep
                    // after the last try.
                    System.Threading.Thread.Sleep(this.RetryTimeSpan);
                }
            }
            // Reached only after all attempts have failed; it returns all records with the error
            // code from the last attempt.
            return new iResponse(rets, errorCode);
            #endregion
        }

        /// <summary>
        /// 设置压力单位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public override iResponse SetPressureUnit_EPM(Unit unit)
        {
            // Repeats the same lookup, retry and OK check as SetPressureUnit, writing a different
            // command and still using the BP unit table.
            string Command = "OEPMUNIT";
            List<iResult> rets = new List<iResult>();
            string retString = string.Empty;
            iErrorCode errorCode = new iErrorCode();

            #region 检验
            int unitCode = -1;
            if (UnitIDConverter.UnitCodeDictionary_BP.ContainsKey(unit))
            {
                unitCode = UnitIDConverter.UnitCodeDictionary_BP[unit];
            }
            else
            {
                return new iResponse<bool>(rets, iErrorCode.Fault4000, false);
            }
            #endregion

            #region 业务逻辑
            int count = 0;
            while (true)
            {
                iResult execres = this.Execute(ConST.RWMark.Write, Command, unitCode.ToString());
                rets.Add(execres);
                if (this.AnalyseResult(out retString, out errorCode, execres, Command, 4, 3))
                {
                    if (retString.Contains("OK"))
                    {
                        return new iResponse(rets);
                    }
                    else
                    {
                        errorCode = iErrorCode.Fault3002;
                    }
                }
                count++;
                if (count > this.RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(this.RetryTimeSpan);
                }
            }
            return new iResponse(rets, errorCode);
            #endregion
        }
        #endregion

        #region 读采样模块
        /// <summary>
        /// 读气象APC中模块的仪表压力量程，以KPa格式显示，重载基类的方法
        /// </summary>
        /// <returns></returns>
        public override iResponse<PressureRange> GetPressureRange_kPa()
        {
            // The range is read from the high-pressure module, the only one this device has.
            return GetPressureRange_HPM();
        }

        #endregion

        #region 读电源数据
        /// <summary>
        /// 读测量模式，常压模块
        /// </summary>
        /// <returns></returns>
        public iResponse<MeasureItem_BP> GetMeasureItem()
        {
            // Delegates to the inherited GetMeasureItem_BP, so callers get the BP measure item
            // under the shorter name.
            return GetMeasureItem_BP();
        }

        /// <summary>
        /// 设置APC的输出模式为输出Switch
        /// </summary>
        /// <returns>命令执行结果</returns>
        public override iResponse ChangeToMeasure_Switch()
        {
            // Passes the _BP switch value, because the plain SetMeasureItem(MeasureItem) overload
            // is a compile error in this class.
            return SetMeasureItem(MeasureItem_BP.SW);
        }

        /// <summary>
        /// 读输出模式，常压模块
        /// </summary>
        /// <returns></returns>
        public iResponse<SourceItem_BP> GetSourceItem()
        {
            return GetSourceItem_BP();
        }

        /// <summary>
        /// 设置APC的输出模式为输出mA
        /// </summary>
        /// <returns>命令执行结果</returns>
        public override iResponse ChangeToSource_mAByExternalPower()
        {
            List<iResult> results = new List<iResult>();
            iResponse res;
            res = this.SetCurrentSourcePowerSupplyMode(PowerSupplyMode.External);
            results.AddRange(res.Content);
            if (!res.IsCorrect)
                return new iResponse(results, res.ErrorCode);
            // mA is selected through the SourceItem_BP overload, and only after the external
            // supply mode succeeds. On failure the caller gets this step's error code and the
            // records from the power-mode step.
            res = this.SetSourceItem(SourceItem_BP.MA);
            if (res.IsCorrect)
                return new iResponse(results);
            else
                return new iResponse(results, res.ErrorCode);
        }

        /// <summary>
        /// 设置APC的输出模式为输出mA
        /// </summary>
        /// <returns>命令执行结果</returns>
        public override iResponse ChangeToSource_mAByInnerPower()
        {
            List<iResult> results = new List<iResult>();
            iResponse res;
            res = this.SetCurrentSourcePowerSupplyMode(PowerSupplyMode.Inner);
            results.AddRange(res.Content);
            if (!res.IsCorrect)
                return new iResponse(results, res.ErrorCode);
            // Same order as the external variant: inner supply first, then the BP mA output.
            res = this.SetSourceItem(SourceItem_BP.MA);
            if (res.IsCorrect)
                return new iResponse(results);
            else
                return new iResponse(results, res.ErrorCode);
        }

        /// <summary>
        /// 设置APC的输出模式为输出mA
        /// </summary>
        /// <returns>命令执行结果</returns>
        public override iResponse ChangeToSource_mA()
        {
            // Binds to the SourceItem_BP overload of SetSourceItem and returns its response
            // directly.
            return SetSourceItem(SourceItem_BP.MA);
        }

        #endregion
        public override bool isAPC(string versionPrefix)
        {
            // This is a case-insensitive substring test: "apc v03" matches, while "APC V3" does
            // not. A null prefix throws on ToUpper.
            if (versionPrefix.ToUpper().Contains("APC V03"))
                return true;
            return false;
        }

        public override bool isAPC(iVersion version)
        {
            // Accepts any prefix containing APC in any letter case, but only when the major
            // version is exactly 3.
            if (version.Prefix.ToUpper().Contains("APC") && version.MajorVersion == 3)
                return true;
            return false;
        }
    }
}
