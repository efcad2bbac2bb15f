/*
 * Models major version 1 of the APC device on top of APCBase, adding only a device name, version
 * matching and the steps that switch measure and source modes. Every constructor passes its
 * transport settings to the base and then sets the name, so all later commands run over the link
 * the base built. The mode switches forward to inherited setters with the plain MeasureItem and
 * SourceItem values. The mA source variants first set the power supply mode and only then select
 * mA output. The _BP members are blocked at compile time and only return empty responses.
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

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// APC设备版本1
    /// </summary>
    [Serializable]
    public class APCV01 : APCBase
    {
        #region 构造函数

        /// <summary>
        /// 使用当前类构造一个APC设备对象，采用网络通讯方式
        /// </summary>
        /// <param name="ipAddress">网络通讯参数，服务端IP地址</param>
        /// <param name="port">网络通讯参数，服务端端口</param>
        /// <param name="isConnectionOriented">网络通讯参数，是否采用面向连接的通讯方式</param>
        public APCV01(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// 使用当前类构造一个APC设备对象，采用网络通讯方式，采用面向连接的通讯方式
        /// </summary>
        /// <param name="ipAddress">网络通讯参数，服务端IP地址</param>
        ///  <param name="port">网络通讯参数，服务端端口</param>
        public APCV01(IPAddress ipAddress, int port)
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
        public APCV01(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// 使用当前类构造一个APC设备对象
        /// 采用串口通讯方式、波特率9600，数据位8,停止位1，奇偶校验无
        /// </summary>
        /// <param name="serialPortName">端口名称，如："COM1"</param>
        public APCV01(string serialPortName)
            : base(serialPortName)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// 使用当前类构造一个APC设备对象
        /// </summary>
        public APCV01(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        public APCV01(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Runs as the last step of every constructor, after the base constructor has finished, so
        /// Name ends up as "APCV01" whichever transport overload was used.
        /// </summary>
        void ConstructDefaultInfo()
        {
            this.Name = "APCV01";
        }

        #endregion

        #region 读电源数据

        /// <summary>
        /// 读测量模式，BP电源
        /// </summary>
        /// <returns></returns>
        [Obsolete("该方法仅在APC V03版本中可用", true)]
        public iResponse<MeasureItem_BP> GetMeasureItem_BP()
        {
            // The Obsolete attribute has error set to true, so any call that binds to this member
            // fails to compile; the body only builds an empty response and sends nothing to the
            // device.
            return new iResponse<MeasureItem_BP>();
        }

        [Obsolete("该方法仅在APC V03版本中可用", true)]
        public iResponse SetMeasureItem(MeasureItem_BP item)
        {
            return new iResponse();
        }

        [Obsolete("该方法仅在APC V03版本中可用", true)]
        public iResponse ChangeToMeasure_7V()
        {
            return new iResponse();
        }

        [Obsolete("该方法仅在APC V03版本中可用", true)]
        public iResponse<SourceItem_BP> GetSourceItem_BP()
        {
            return new iResponse<SourceItem_BP>();
        }

        [Obsolete("该方法仅在APC V03版本中可用", true)]
        public iResponse SetSourceItem(SourceItem_BP item)
        {
            return new iResponse();
        }

        public override iResponse ChangeToMeasure_EPM()
        {
            // Delegates to the inherited SetMeasureItem overload that takes a MeasureItem and
            // returns its response unchanged.
            return SetMeasureItem(MeasureItem.EPM);
        }

        public override iResponse ChangeToSource_EPM()
        {
            return SetSourceItem(SourceItem.EPM);
        }

        public override iResponse ChangeToMeasure_Switch()
        {
            return SetMeasureItem(MeasureItem.SW);
        }

        public override iResponse ChangeToSource_mAByExternalPower()
        {
            // Collects the records from the power-mode step, so the caller still sees that
            // exchange when the later step fails.
            List<iResult> results = new List<iResult>();
            iResponse res;
            res = this.SetCurrentSourcePowerSupplyMode(PowerSupplyMode.External);
            results.AddRange(res.Content);
            // Stops before touching the output when the supply mode was not accepted, and returns
            // that step's records and error code.
            if (!res.IsCorrect)
                return new iResponse(results, res.ErrorCode);
            // The mA selection runs only after the external supply mode is accepted. On failure
            // its error code is passed on, while the returned list holds the records gathered from
            // the power-mode step.
            res = this.SetSourceItem(SourceItem.MA);
            if (res.IsCorrect)
                return new iResponse(results);
            else
                return new iResponse(results, res.ErrorCode);
        }

        public override iResponse ChangeToSource_mAByInnerPower()
        {
            List<iResult> results = new List<iResult>();
            iResponse res;
            // Follows the same two-step order as the external variant, but selects the inner
            // supply first.
            res = this.SetCurrentSourcePowerSupplyMode(PowerSupplyMode.Inner);
            results.AddRange(res.Content);
            if (!res.IsCorrect)
                return new iResponse(results, res.ErrorCode);
            res = this.SetSourceItem(SourceItem.MA);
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
            return SetSourceItem(SourceItem.MA);
        }
        #endregion

        public override bool isAPC(string versionPrefix)
        {
            // This is a case-insensitive substring test: "apc v01-x" upper-cases to "APC V01-X"
            // and matches, while "APC V1" does not. A null prefix throws when ToUpper is called.
            if (versionPrefix.ToUpper().Contains("APC V01"))
                return true;
            return false;
        }

        public override bool isAPC(iVersion version)
        {
            // Both conditions must hold: the prefix contains APC in any letter case, and the major
            // version is exactly 1. For example, prefix "apc" with major version 2 returns false.
            if (version.Prefix.ToUpper().Contains("APC") && version.MajorVersion == 1)
                return true;
            return false;
        }
    }
}
