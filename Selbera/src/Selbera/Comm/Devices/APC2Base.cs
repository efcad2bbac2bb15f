/*
 * Drives an APC2 pressure controller over a text command protocol, and lazily builds proxy devices
 * for the pressure modules plugged into it. Each public query formats a command string and sends
 * it through the base device's OnExecute helpers with a parsing delegate, or through a
 * hand-written retry loop around Execute and AnalyseResult. The module proxies share the
 * controller's CommInstance and differ only by their Address, so every module command travels over
 * the same link as the controller's own commands. ConstructDefaultInfo runs in every constructor
 * and sets the terminator, policy, retry count and encoding that all later calls rely on.
 * ConSTBaseDevice is the module-side device that wraps commands with a prefix and address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Commander;
using System.Threading;
using Selbera.Domain.Mechanics;
using System.IO.Ports;
using System.Net;
using System.Text.RegularExpressions;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Core;
using Selbera.IO.USB;
using CDP = Selbera.Comm.Data.CDP.CDPBase;
using DPSEXBase = Selbera.Comm.Data.CDP.DPSEX;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 设备类，APC2气压发生器（<para>官方缩写</para>）。
    /// </summary>
    /// <remarks>
    /// 
    /// <para>
    /// 如果原厂通讯协议发生修改，只需修改该类相关代码即可，
    /// 其他部分不受影响。
    /// </para> 
    /// 
    /// <list type="number">
    ///     <item>
    ///         <description>
    ///         VID、PID静态属性应由可执行文件赋值；
    ///         </description>
    ///     </item>
    /// </list>
    /// 
    /// </remarks>
    [Serializable]
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    {
        #region [Fileds]

        /// <summary>
        /// Cached proxy for the internal high-pressure module, created on first access of FW_HPM;
        /// the three fields below do the same for the low-pressure module and external modules A
        /// and B.
        /// </summary>
        ConSTBaseDevice _HPM;
        ConSTBaseDevice _LPM;
        ConSTBaseDevice _EPM_A;
        ConSTBaseDevice _EPM_B;
        /// <summary>
        /// One lock per module field, so building one module proxy does not block a caller fetching
        /// another.
        /// </summary>
        object _HPMLock = new object();
        object _LPMLock = new object();
        object _EPMLock_A = new object();
        object _EPMLock_B = new object();

        #endregion

        #region [Static Field]
        const string CMD_TRUE = "1";
        #endregion

        #region [Constructors]
        /// <summary>
        /// Every constructor lets the base set up the transport first, then calls
        /// ConstructDefaultInfo to apply the APC2 defaults on top of it.
        /// </summary>
        public APC2Base(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        public APC2Base(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            ConstructDefaultInfo();
        }

        public APC2Base(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// With only a port name, the serial link opens with the same defaults that
        /// ConstructDefaultInfo records: 9600 baud, 8 data bits, two stop bits, no parity.
        /// </summary>
        public APC2Base(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None))
        {
            ConstructDefaultInfo();
        }

        public APC2Base(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
            ConstructDefaultInfo();
        }

        public APC2Base(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        public APC2Base(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Sets the defaults that every later command depends on; it must run after the base
        /// constructor, because it reads and changes CommInstance.Settings.
        /// </summary>
        void ConstructDefaultInfo()
        {
            // Records the default serial parameters (9600, 8 data bits, two stop bits, no parity)
            // on the device; the meaning of the three leading flags is defined by
            // DefaultDeviceCommSettings.
            SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None));
            Name = "APC2";
            SN = string.Empty;
            Tag = new object();

            // Replies and commands end with a newline; the same array is handed to the policy
            // below, so the two must be set in this order.
            CmdPostfixs = new char[] { '\n' };
            //自定义策略
            Policy = new iPolicy(2000, 100, 1, this.CmdPostfixs);

            // Used by the hand-written loops below: the loop runs from 0 to RetryCount inclusive,
            // so 3 gives up to four attempts with a 300 ms sleep between them, and no sleep after
            // the last.
            RetryCount = 3;
            RetryTimeSpan = 300;

            // The encoding is changed on the settings object first and then pushed back with
            // SetCommSettings; changing the property alone would leave the comm instance working
            // with the settings it already had.
            CommInstance.Settings.Encoding = Encoding.UTF8;
            CommInstance.SetCommSettings(CommInstance.Settings);
            IsSupportECHO = true;
        }
        #endregion

        #region [Overridable Properties]

        /// <summary>
        /// Lazily builds the proxy for the module at address 129 using double-checked locking: the
        /// outer null test skips the lock once the proxy exists, and the inner test stops two
        /// threads that waited on the lock from each building one.
        /// </summary>
        public ConSTBaseDevice FW_HPM
        {
            get
            {
                if (_HPM == null)
                {
                    lock (_HPMLock)
                    {
                        if (_HPM == null)
                        {
                            // Nothing is created while the module reports offline, so the getter
                            // returns null and asks the controller again on the next access.
                            var modelState = GetPressureModelOnlineState(OnLinePressureModelType.InterHighPressure);
                            if (modelState.Result == OnOFFLineState.Online)
                            {
                                var typeResp = GetModuleType(129);
                                if (typeResp.IsCorrect)
                                {
                                    // The reply is upper-cased and checked by substring, and the
                                    // first branch wins: "CDP", "PMK" or "DS" give a CDP proxy,
                                    // while a reply such as "DPS-EX" matches none of those and
                                    // gives a DPSEX proxy. A reply matching neither branch leaves
                                    // the field null, so the next access queries again.
                                    if (typeResp.Result.ToUpper().Contains("CDP") || typeResp.Result.ToUpper().Contains("PMK") || typeResp.Result.ToUpper().Contains("DS"))
                                        _HPM = new CDP(CommInstance);
                                    else if (typeResp.Result.ToUpper().Contains("DPS-EX") || typeResp.Result.ToUpper().Contains("DS"))
                                        _HPM = new DPSEXBase(CommInstance);

                                    // The proxy shares CommInstance with the controller; this
                                    // address is what routes its commands to the right module.
                                    if (_HPM != null)
                                        _HPM.Address = 129;
                                }
                                else
                                {
                                    //APC2未返回子模块信息，请确保子模块已完成初始化
                                    _HPM = new ConSTBaseDevice(IPAddress.Parse("192.168.1.1"), 8000);
                                }
                            }
                        }
                    }
                }

                // The result is null when the module is offline or its type string matched no
                // known family; callers must check for that.
                return _HPM;
            }
        }

        /// <summary>
        /// Same lazy, double-checked construction as FW_HPM, for the internal low-pressure module
        /// at address 130.
        /// </summary>
        public ConSTBaseDevice FW_LPM
        {
            get
            {
                if (_LPM == null)
                {
                    lock (_LPMLock)
                    {
                        if (_LPM == null)
                        {
                            var modelState = GetPressureModelOnlineState(OnLinePressureModelType.InterLowPressure);
                            if (modelState.Result == OnOFFLineState.Online)
                            {
                                // Module address 130 is queried here; the family checks that
                                // follow match those of FW_HPM.
                                var typeResp = GetModuleType(130);
                                if (typeResp.IsCorrect)
                                {
                                    if (typeResp.Result.ToUpper().Contains("CDP") || typeResp.Result.ToUpper().Contains("PMK") || typeResp.Result.ToUpper().Contains("DS"))
                                        _LPM = new CDP(CommInstance);
                                    else if (typeResp.Result.ToUpper().Contains("DPS-EX") || typeResp.Result.ToUpper().Contains("DS"))
                                        _LPM = new DPSEXBase(CommInstance);

                                    if (_LPM != null)
                                        _LPM.Address = 130;
                                }
                                else
                                {
                                    //APC2未返回子模块信息，请确保子模块已完成初始化
                                    _LPM = new ConSTBaseDevice(IPAddress.Parse("192.168.1.1"), 8000);
                                }
                            }
                        }
                    }
                }

                // Null when the module is offline or of an unrecognised type, and in that case the
                // controller is queried again on the next access.
                return _LPM;
            }
        }

        #endregion

        #region [Overrides]

        /// <summary>
        /// Only turns echo support back on; the other defaults stay as ConstructDefaultInfo left
        /// them.
        /// </summary>
        public override void Initialize()
        {
            IsSupportECHO = true;
        }

        /// <summary>
        /// The device counts as present only when a version reply arrives and contains "APC2" in
        /// any letter case; a failed or empty reply gives false.
        /// </summary>
        public override bool IsExist()
        {
            var response = GetVersion();
            if (response.IsCorrect)
            {
                if (isAPC2(response.Result))
                    return true;
                else return false;
            }
            else
                return false;

        }

        /// <summary>
        /// On success the reported type string is also stored in Name; on failure an empty string
        /// is returned and Name keeps its old value.
        /// </summary>
        public override string GetName()
        {
            var response = GetDevType();
            if (response.IsCorrect)
            {
                Name = response.Result;
                return response.Result;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// On success the serial number is also stored in SN; on failure an empty string is
        /// returned and SN stays unchanged.
        /// </summary>
        public override string GetSN()
        {
            var response = GetSerialNumber();
            if (response.IsCorrect)
            {
                SN = response.Result;
                return response.Result;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// The check is case-insensitive and accepts "APC2" anywhere in the text; for example "apc2
        /// V1.0" passes.
        /// </summary>
        private bool isAPC2(string versionPrefix)
        {
            if (versionPrefix.ToUpper().Contains("APC2"))
                return true;
            else
                return false;
        }
        #endregion

        #region ReturnValue Analyze Method

        /// <summary>
        /// Asks the controller to forward a read of the OVER item to the module at the given
        /// address; the reply text is what the FW_ getters use to pick a proxy class. The addresses
        /// used are 129 to 132 for the four pressure modules.
        /// </summary>
        private iResponse<string> GetModuleType(int address)
        {
            string cmd = string.Format("DIAGnostic:MODule:COMMand {0}:R:OVER", address);

            return OnExecute(cmd);
        }

        /// <summary>
        /// Static, so the value is shared by all instances; it has to be assigned before
        /// GetAllOnlineUSBDevices is called.
        /// </summary>
        public static int VID
        {
            get { return _vid; }
            set { _vid = value; }
        }

        public static int PID
        {
            get { return _pid; }
            set { _pid = value; }
        }

        /// <summary>
        /// Fills a new list with the USB devices matching the static VID and PID; USBDevice.Find
        /// writes into the list passed by ref.
        /// </summary>
        public static List<DeviceProperties> GetAllOnlineUSBDevices()
        {
            List<DeviceProperties> _LDProps = new List<DeviceProperties>();
            USBDevice.Find(_vid, _pid, ref _LDProps);
            return _LDProps;
        }
        #endregion

        #region [REM Method Relover]

        /// <summary>
        /// Plain pass-through for commands whose reply is used as raw text.
        /// </summary>
        iResponse<string> InnerGetString(params string[] cmd)
        {
            return OnExecute(cmd);
        }

        /// <summary>
        /// Shared parser for pressure replies. The first field is the value and the second an
        /// integer unit code, so a reply split into "101.3" and "3" gives Pressure(101.3,
        /// PressureUnit.Parse(3)). If either field fails to parse, the result is Pressure.NaN with
        /// Fault3001.
        /// </summary>
        iResponse<Pressure> InnerGetPressure(string cmd)
        {
            APC2AnalyseReturnValueHandler<Pressure> parser = delegate(string[] returnValue, out iErrorCode error)
             {
                 error = iErrorCode.None;

                 double value = double.NaN;
                 int unit = -1;
                 if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(returnValue[0], out value) && int.TryParse(returnValue[1], out unit))
                     return new Pressure(value, PressureUnit.Parse(unit));
                 else
                     error = iErrorCode.Fault3001;

                 return Pressure.NaN;//解析失败后的返回值
             };

            return OnExecute<Pressure>(parser, cmd);
        }

        /// <summary>
        /// Uses a policy that keeps the default end-of-reply setting but has 5000 as its first
        /// argument instead of the default 2000; the double and boolean readers below do the same.
        /// </summary>
        iResponse<int> InnerGetInt32(params string[] cmd)
        {
            APC2AnalyseReturnValueHandler<int> inner = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;
                int value = -1;
                if (int.TryParse(returnValue[0], out value))
                    return value;
                else
                    error = iErrorCode.Fault3001;

                return -1;
            };

            iPolicy p = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute<int>(inner, p, cmd);
        }

        /// <summary>
        /// Parses the first reply field as a double; failure gives NaN with Fault3001.
        /// </summary>
        iResponse<double> InnerGetDouble(params string[] cmd)
        {
            APC2AnalyseReturnValueHandler<double> inner = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;
                double value = double.NaN;
                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(returnValue[0], out value))
                    return value;
                else
                    error = iErrorCode.Fault3001;

                return double.NaN;
            };

            iPolicy p = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute<double>(inner, p, cmd);
        }

        /// <summary>
        /// Only the integer 1 maps to true. Any other integer, such as 0 or 2, gives false with no
        /// error, while a non-numeric field gives false with Fault3001.
        /// </summary>
        iResponse<bool> InnerGetBoolean(params string[] cmd)
        {
            APC2AnalyseReturnValueHandler<bool> inner = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;
                int value = -1;
                if (int.TryParse(returnValue[0], out value))
                    return value == 1;
                else
                    error = iErrorCode.Fault3001;

                return false;//默认失败值
            };

            iPolicy p = new iPolicy(5000, 100, 1, Policy.Eof);
            return OnExecute<bool>(inner, p, cmd);
        }

        /// <summary>
        /// Hands iVersion.Parse straight to the executor as the reply parser.
        /// </summary>
        iResponse<iVersion> InnerGetiVersion(string cmd)
        {
            AnalyseReturnValueHandler<iVersion> parse = iVersion.Parse;
            return OnExecute<iVersion>(parse, cmd);
        }

        /// <summary>
        /// A write counts as confirmed only when the first reply field equals the parameter text
        /// exactly, so "1.0" and "1" do not match.
        /// </summary>
        iResponse InnerSetParameter(string p, params string[] cmd)
        {
            AnalyseReturnValueHandler_Check<string> inner = delegate(string[] returnValue, string parameter)
            {
                return returnValue[0] == parameter;
            };

            return base.OnExecute<string>(inner, p, cmd);
        }

        /// <summary>
        /// Casts the integer straight to the enum; as with any C# enum cast, an integer with no
        /// matching member still converts without an error. Non-numeric text gives Unknown with
        /// Fault3001.
        /// </summary>
        iResponse<OpenCloseState> InnerGetOpenCloseState(string cmd)
        {
            APC2AnalyseReturnValueHandler<OpenCloseState> parser = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;
                int value = -1;
                if (int.TryParse(returnValue[0], out value))
                    return (OpenCloseState)value;
                else
                    error = iErrorCode.Fault3001;

                return OpenCloseState.Unknown;
            };

            return OnExecute<OpenCloseState>(parser, cmd);
        }

        /// <summary>
        /// Same integer-to-enum parsing as the open/close reader, with Unknwon as the value
        /// returned on a parse failure; the FW_ getters use this to decide whether a module is
        /// online.
        /// </summary>
        iResponse<OnOFFLineState> InnerGetOnOFFLineState(string cmd)
        {
            APC2AnalyseReturnValueHandler<OnOFFLineState> parser = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;
                int value = -1;
                if (int.TryParse(returnValue[0], out value))
                    return (OnOFFLineState)value;
                else
                    error = iErrorCode.Fault3001;

                return OnOFFLineState.Unknwon;
            };

            return OnExecute<OnOFFLineState>(parser, cmd);
        }

        /// <summary>
        /// Same integer-to-enum pattern for CheckState, returning Unknown on a parse failure.
        /// </summary>
        iResponse<CheckState> InnerGetCheckState(string cmd)
        {
            APC2AnalyseReturnValueHandler<CheckState> parser = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;
                int value = -1;
                if (int.TryParse(returnValue[0], out value))
                    return (CheckState)value;
                else
                    error = iErrorCode.Fault3001;

                return CheckState.Unknown;
            };

            return OnExecute<CheckState>(parser, cmd);
        }
        #endregion

        /// <summary>
        /// Maps the one-letter pressure type in the third reply field, after trimming and
        /// upper-casing, so " a " becomes Absolute; any other text becomes Unknown rather than an
        /// error.
        /// </summary>
        private PressureType ParsePressureType(string strPressureType)
        {
            strPressureType = strPressureType.ToUpper().Trim();
            switch (strPressureType)
            {
                case "G":
                    return PressureType.Gauge;
                case "A":
                    return PressureType.Absolute;
                case "D":
                    return PressureType.Difference;
                case "S":
                    return PressureType.Evacuation;
                case "V":
                    return PressureType.Vacuum;
                default:
                    return PressureType.Unknown;
            }
        }

        /// <summary>
        /// Lazily builds the proxy for external module A at address 131. Unlike the internal
        /// modules, "DS" is not among the accepted type strings here, so a module reporting only
        /// "DS" leaves the field null.
        /// </summary>
        public ConSTBaseDevice FW_EPM_A
        {
            get
            {
                if (_EPM_A == null)
                {
                    lock (_EPMLock_A)
                    {
                        var modelState = GetPressureModelOnlineState(OnLinePressureModelType.ExternalAPressure);
                        if (modelState.Result == OnOFFLineState.Online)
                        {

                            // Address 131 is the module routed to when the returned proxy's
                            // commands are sent.
                            var typeResp = GetModuleType(131);
                            if (typeResp.IsCorrect)
                            {
                                // "CDP" or "PMK" select a CDP proxy and "DPS-EX" a DPSEX proxy;
                                // anything else leaves the field null, so the next access queries
                                // again.
                                if (typeResp.Result.ToUpper().Contains("CDP") || typeResp.Result.ToUpper().Contains("PMK"))
                                    _EPM_A = new CDP(CommInstance);
                                else if (typeResp.Result.ToUpper().Contains("DPS-EX"))
                                    _EPM_A = new DPSEXBase(CommInstance);

                                if (_EPM_A != null)
                                    _EPM_A.Address = 131;
                            }
                            else
                            {
                                //APC2未返回子模块信息，请确保子模块已完成初始化
                                _EPM_A = new ConSTBaseDevice(IPAddress.Parse("192.168.1.1"), 8000);
                            }

                        }
                    }
                }

                return _EPM_A;
            }
        }

        /// <summary>
        /// Same construction as FW_EPM_A, for external module B at address 132.
        /// </summary>
        public ConSTBaseDevice FW_EPM_B
        {
            get
            {
                if (_EPM_B == null)
                {
                    lock (_EPMLock_B)
                    {
                        var modelState = GetPressureModelOnlineState(OnLinePressureModelType.ExternalBPressure);
                        if (modelState.Result == OnOFFLineState.Online)
                        {

                            // Address 132 is used both for this type query and for the proxy's
                            // later commands.
                            var typeResp = GetModuleType(132);
                            if (typeResp.IsCorrect)
                            {
                                if (typeResp.Result.ToUpper().Contains("CDP") || typeResp.Result.ToUpper().Contains("PMK"))
                                    _EPM_B = new CDP(CommInstance);
                                else if (typeResp.Result.ToUpper().Contains("DPS-EX"))
                                    _EPM_B = new DPSEXBase(CommInstance);

                                if (_EPM_B != null)
                                    _EPM_B.Address = 132;
                            }
                            else
                            {
                                //APC2未返回子模块信息，请确保子模块已完成初始化
                                _EPM_B = new ConSTBaseDevice(IPAddress.Parse("192.168.1.1"), 8000);
                            }
                        }
                    }
                }

                return _EPM_B;
            }
        }

        /// <summary>
        /// Reads channel 1 and parses it in the same way as InnerGetPressure; the EPM_A and EPM_B
        /// readers below use channels 4 and 5.
        /// </summary>
        public iResponse<Pressure> GetPressure_IPM()
        {
            string cmd = "PRESsure1?";
            APC2AnalyseReturnValueHandler<Pressure> parser = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;

                double value = double.NaN;
                int unit = -1;
                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(returnValue[0], out value) && int.TryParse(returnValue[1], out unit))
                    return new Pressure(value, PressureUnit.Parse(unit));
                else
                    error = iErrorCode.Fault3001;

                return Pressure.NaN;//解析失败后的返回值
            };

            return OnExecute<Pressure>(parser, cmd);
        }

        public iResponse<Pressure> GetPressure_EPM_A()
        {
            string cmd = "PRESsure4?";
            APC2AnalyseReturnValueHandler<Pressure> parser = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;

                double value = double.NaN;
                int unit = -1;
                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(returnValue[0], out value) && int.TryParse(returnValue[1], out unit))
                    return new Pressure(value, PressureUnit.Parse(unit));
                else
                    error = iErrorCode.Fault3001;

                return Pressure.NaN;//解析失败后的返回值
            };

            return OnExecute<Pressure>(parser, cmd);
        }

        public iResponse<Pressure> GetPressure_EPM_B()
        {
            string cmd = "PRESsure5?";
            APC2AnalyseReturnValueHandler<Pressure> parser = delegate(string[] returnValue, out iErrorCode error)
            {
                error = iErrorCode.None;

                double value = double.NaN;
                int unit = -1;
                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(returnValue[0], out value) && int.TryParse(returnValue[1], out unit))
                    return new Pressure(value, PressureUnit.Parse(unit));
                else
                    error = iErrorCode.Fault3001;

                return Pressure.NaN;//解析失败后的返回值
            };

            return OnExecute<Pressure>(parser, cmd);
        }

        /// <summary>
        /// The enum's integer value picks the channel, so a model with value 4 sends "PRESsure4?".
        /// The method retries by hand and keeps every raw result in the response, so callers see
        /// all attempts.
        /// </summary>
        public iResponse<RoundedPressure> GetPressure(PressureModel pressureModel)
        {
            List<iResult> liRs = new List<iResult>();
            iErrorCode code = new iErrorCode();
            List<RoundedPressure> liP = new List<RoundedPressure>();
            string cmd = string.Format("PRESsure{0}?", (int)pressureModel);
            for (int i = 0; i <= RetryCount; i++)
            {
                var r = Execute(cmd);
                liRs.Add(r);
                string strValue = string.Empty;
                // AnalyseResult extracts the reply text and sets code; if it fails, code keeps
                // that error and the loop moves on to the next attempt.
                if (AnalyseResult(out strValue, out code, r))
                {
                    double firstV = double.NaN;
                    string[] strValues = new string[0];
                    strValues = strValue.Split(',');
                    // A usable reply has exactly three comma-separated fields, value, unit code
                    // and type letter; for example "101.325,3,A" becomes 101.325 in unit 3,
                    // Absolute. Any other field count sets Fault2001.
                    if (strValues.Length == 3)
                    {
                        if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(strValues[0], out firstV))
                        {
                            int secondV;
                            // If the unit field is not an integer, nothing is returned on this
                            // attempt and the loop tries again with the code set earlier.
                            if (int.TryParse(strValues[1], out secondV))
                                return new iResponse<RoundedPressure>(liRs,
                                    new RoundedPressure(new Pressure(firstV, PressureUnit.Parse(secondV)),
                                        ParsePressureType(strValues[2])));
                        }
                        else
                        {
                            code = iErrorCode.Fault3001;
                        }
                    }
                    else
                        code = iErrorCode.Fault2001;

                }

                if (i < RetryCount)
                    Thread.Sleep(RetryTimeSpan);
            }

            // Reached only after every attempt failed; the response carries all raw results and
            // the last error code.
            return new iResponse<RoundedPressure>(liRs, code);
        }

        /// <summary>
        /// Same three-field parsing and retry loop as GetPressure, applied to the controller's
        /// target pressure.
        /// </summary>
        public iResponse<RoundedPressure> GetTargetPressure()
        {
            List<iResult> liRs = new List<iResult>();
            iErrorCode code = new iErrorCode();
            string cmd = "PRESsure:TARGet?";
            for (int i = 0; i <= RetryCount; i++)
            {
                var r = Execute(cmd);
                liRs.Add(r);
                string strValue = string.Empty;
                if (AnalyseResult(out strValue, out code, r))
                {
                    double firstV = double.NaN;
                    string[] strValues = new string[0];
                    strValues = strValue.Split(',');
                    if (strValues.Length == 3)
                    {
                        if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(strValues[0], out firstV))
                        {
                            int secondV;
                            if (int.TryParse(strValues[1], out secondV))
                                return new iResponse<RoundedPressure>(liRs,
                                    new RoundedPressure(new Pressure(firstV, PressureUnit.Parse(secondV)),
                                        ParsePressureType(strValues[2])));
                        }
                        else
                        {
                            code = iErrorCode.Fault3001;

                        }
                    }
                    else
                        code = iErrorCode.Fault2001;

                }

                if (i < RetryCount)
                    Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<RoundedPressure>(liRs, code);
        }

        /// <summary>
        /// 获取供气压力
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetSupplyPressure()
        {
            // Channel 6 carries the supply pressure, parsed by InnerGetPressure as value plus unit
            // code.
            string cmd = "PRESsure6?";
            return InnerGetPressure(cmd);
        }

        /// <summary>
        /// 获取抽真空压力
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetVacuumPressure()
        {
            // Channel 7 carries the vacuum pressure.
            string cmd = "PRESsure7?";
            return InnerGetPressure(cmd);
        }

        /// <summary>
        /// 获取大气压
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetAtmos()
        {
            // Channel 8 carries the atmospheric pressure.
            string cmd = "PRESsure8?";

            return InnerGetPressure(cmd);
        }

        public iResponse<string> GetAtmosSensorSN()
        {
            string cmd = "DIAGnostic:MODule:COMMand 133:R:OTYPE";
            // Takes the last reply field whatever the field count, and never reports a parse
            // error.
            APC2AnalyseReturnValueHandler<string> analyser = delegate(string[] returnValue, out iErrorCode errorCode) { errorCode = iErrorCode.None; return returnValue[returnValue.Length - 1]; };
            return OnExecute<string>(analyser, cmd);
        }

        /// <summary>
        /// Reads the range of the atmospheric sensor with the same retry loop as GetPressure. The
        /// second comma field decides how the unit is read: without letters, the third number in
        /// the reply is taken as an integer unit code; with letters, its text is handed to
        /// PressureUnit.Parse.
        /// </summary>
        public iResponse<PressureRange> GetAtmosSensorPressureRange()
        {
            List<iResult> liRs = new List<iResult>();
            iErrorCode code = new iErrorCode();
            string cmd = "PRESsure:MODule6:INFO?";
            for (int i = 0; i <= RetryCount; i++)
            {
                var r = Execute(cmd);
                liRs.Add(r);
                string strValue = string.Empty;
                if (AnalyseResult(out strValue, out code, r))
                {
                    // If the second field is empty, the attempt neither returns nor changes code,
                    // and the loop simply retries.
                    string str_type = strValue.Split(',')[1];


                    if (str_type.Length > 0)
                    {
                        double firstV = double.NaN;
                        double secondV = double.NaN;

                        // Matches signed and decimal numbers anywhere in the whole reply; for
                        // "x,0,110,5" the matches are "0", "110" and "5", taken as lower limit,
                        // upper limit and unit.
                        var match = new Regex(@"-*\d*\.*\d+");
                        var matches = match.Matches(strValue);//拿出到此界面返回的所有数值
                        // Fewer than three numbers set Fault2001.
                        if (matches.Count >= 3)//第三项为单位的整数值
                        {
                            if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(matches[0].Value, out firstV) && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(matches[1].Value, out secondV))
                            {
                                Regex regStrType = new Regex(@"[a-zA-Z]");//判断有没有字母
                                if (!regStrType.IsMatch(str_type))
                                {
                                    // Convert.ToInt32 throws if the third match holds a decimal
                                    // point, so this branch expects a plain integer unit code
                                    // there.
                                    int pressureType = Convert.ToInt32(matches[2].Value);
                                    return new iResponse<PressureRange>(liRs,
                                        new PressureRange(firstV, secondV, PressureUnit.Parse(pressureType)));
                                }
                                else
                                {
                                    return new iResponse<PressureRange>(liRs,
                                      new PressureRange(firstV, secondV, PressureUnit.Parse(matches[2].Value)));
                                }
                            }
                            else
                                code = iErrorCode.Fault3001;
                        }
                        else
                            code = iErrorCode.Fault2001;
                    }
                }

                if (i < RetryCount)
                    Thread.Sleep(RetryTimeSpan);
            }

            return new iResponse<PressureRange>(liRs, code);
        }

        /// <summary>
        /// 获取大气压上下限
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetATMRange()
        {
            List<iResult> liRs = new List<iResult>();
            iErrorCode code = new iErrorCode();
            string cmd = "133:R:ORAN";
            for (int i = 0; i <= RetryCount; i++)
            {
                var r = Execute(cmd);
                liRs.Add(r);
                string strValue = string.Empty;
                if (AnalyseResult(out strValue, out code, r))
                {
                    var prefix = "ORAN:";
                    var indexOf = strValue.IndexOf(prefix);
                    if (indexOf != -1)
                    {
                        var valueStr = strValue.Substring(indexOf + prefix.Length);
                        if (valueStr.Length > 1)
                        {
                            // At least three colon parts are needed, but only the first two are
                            // read. For "80.5kPa:110kPa:x", group 1 gives 80.5 and 110, and group
                            // 4 of the first part gives "kPa".
                            var strs = valueStr.Split(':');
                            if (strs.Length > 2)
                            {
                                var regEx = @"(([-+]?\d+)(\.\d+)?)([A-Za-z]+)";
                                Match matchLimitType = Regex.Match(strs[0], regEx);
                                Match matchLimitType2 = Regex.Match(strs[1], regEx);
                                if (matchLimitType.Success && matchLimitType2.Success)
                                {
                                    var lowerValue = double.NaN;
                                    var upperValue = double.NaN;
                                    var unit = PressureUnit.unknown;
                                    // The unit comes only from the lower limit's letters; the
                                    // upper limit's letters are ignored. Any parse failure lets
                                    // the loop retry without changing code.
                                    if (Selbera.Domain.DataProcessing.DataConverter.ICStringToDouble(matchLimitType.Groups[1].Value, out lowerValue) &&
                                        Selbera.Domain.DataProcessing.DataConverter.ICStringToDouble(matchLimitType2.Groups[1].Value, out upperValue) &&
                                        PressureUnit.TryParse(matchLimitType.Groups[4].Value, out  unit))
                                    {
                                        return new iResponse<PressureRange>(liRs, new PressureRange(lowerValue, upperValue, unit));
                                    }
                                }
                            }
                        }
                    }
                }
                if (i < RetryCount)
                    Thread.Sleep(RetryTimeSpan);
            }
            // Reached after all attempts; code is whatever the last AnalyseResult call reported.
            return new iResponse<PressureRange>(liRs, code);
        }

        /// <summary>
        /// 获取APC2中自动校验模块参数
        /// </summary>
        /// <returns></returns>
        public iResponse<ModelLimitSetting> GetPressureModelLimitSetting()
        {
            string cmd = "DIAGnostic:CONTroller:MODUlelimit?";

            AnalyseReturnValueHandler<ModelLimitSetting> parser = ModelLimitSetting.Parse;
            // This policy is built without an end-of-reply argument, unlike the 5000 policies
            // above; several commands below use the same 3000, 200, 3 values.
            iPolicy p = new iPolicy(3000, 200, 3);
            return OnExecute<ModelLimitSetting>(parser, p, cmd);
        }

        /// <summary>
        /// 获取APC2中自动校验模块参数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public iResponse<ModelLimitSetting> GetPressureModelLimitSetting(DeviceModelEnum model)
        {
            //DIAGnostic:CONTroller:MODUlelimit? 1
            string cmd = string.Format("DIAGnostic:CONTroller:MODUlelimit? {0}", (int)model);

            APC2AnalyseReturnValueHandler<ModelLimitSetting> parser = delegate(string[] returnValue, out iErrorCode errorCode)
            {
                errorCode = iErrorCode.None;
                if (returnValue.Length < 4)
                {
                    errorCode = iErrorCode.Fault2001;
                    return ModelLimitSetting.NaN;
                }
                else
                {
                    int type = 0;
                    if (int.TryParse(returnValue[0], out type))
                    {
                        bool state = false;
                        int result = 0;
                        double Low;
                        double Upper;

                        // Only 1 enables the setting; a non-integer flag sets Fault3001 but
                        // parsing goes on.
                        if (int.TryParse(returnValue[1], out result))
                        {
                            if (result == 1)
                                state = true;
                            else
                                state = false;
                        }
                        else
                        {
                            errorCode = iErrorCode.Fault3001;
                        }

                        // A limit that fails to parse sets Fault3001, yet a setting object is
                        // still built from whatever was parsed, so callers must check the error
                        // code and not only the returned value.
                        if (!iAnalyzer.ICStringToDouble(returnValue[2], out Low))
                        {
                            errorCode = iErrorCode.Fault3001;
                        }

                        if (!iAnalyzer.ICStringToDouble(returnValue[3], out Upper))
                        {
                            errorCode = iErrorCode.Fault3001;
                        }

                        // Enum.Parse accepts any numeric string, so a model number with no
                        // matching member still produces a value rather than throwing.
                        return new ModelLimitSetting(state, Low, Upper, (DeviceModelEnum)Enum.Parse(typeof(DeviceModelEnum), type.ToString()));
                    }
                    else
                        errorCode = iErrorCode.Fault3001;

                    return ModelLimitSetting.NaN;
                }
            };

            iPolicy p = new iPolicy(3000, 200, 3);
            return OnExecute<ModelLimitSetting>(parser, p, cmd);
        }

        /// <summary>
        /// 设置APC2中自动校验模块参数
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public iResponse SetPressureModelLimitSetting(ModelLimitSetting setting)
        {
            //DIAGnostic:CONTroller:MODUlelimit {1,2,3,4},{0,1},{1.33E2,1.33E2},{1.35E3}
            string cmd = string.Format(CultureInfo.InvariantCulture, "DIAGnostic:CONTroller:MODUlelimit {0},{1},{2},{3}",
                (int)setting.DeviceModel, Convert.ToInt32(setting.Enable),
                setting.LowerValue, setting.UpperValue);

            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 设置APC2中自动校验模块参数
        /// </summary>
        /// <param name="model"></param>
        /// <param name="enable"></param>
        /// <param name="lowerValue"></param>
        /// <param name="upperValue"></param>
        /// <returns></returns>
        public iResponse SetPressureModelLimitSetting(DeviceModelEnum model, bool enable, double lowerValue, double upperValue)
        {
            //DIAGnostic:CONTroller:MODUlelimit {1,2,3,4},{0,1},{1.33E2,1.33E2},{1.35E3}
            string cmd = string.Format(CultureInfo.InvariantCulture, "DIAGnostic:CONTroller:MODUlelimit {0},{1},{2},{3}",
                (int)model, Convert.ToInt32(enable),
                lowerValue, upperValue);

            // OnExecuteCheckError is used, so success depends on the device's error check rather
            // than on parsing a reply value.
            return OnExecuteCheckError(cmd);
        }


        /// <summary>
        /// Sends only the model and the enable flag; both are integers, so no culture setting is
        /// needed here.
        /// </summary>
        public iResponse SetPressureModelLimitSetting(DeviceModelEnum model, bool enable)
        {
            //DIAGnostic:CONTroller:MODUlelimit {1,2,3,4},{0,1},{1.33E2,1.33E2},{1.35E3}
            string cmd = string.Format("DIAGnostic:CONTroller:MODUlelimit {0},{1}",
                (int)model, Convert.ToInt32(enable));

            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 删除APC2中自动校验模块参数
        /// </summary>
        /// <returns></returns>
        public iResponse DeletePressureModelLimitSetting()
        {
            // Clears the limit settings on the controller and reports the outcome through the
            // error check.
            string cmd = "DIAGnostic:CONTroller:MODUlelimitdelete";

            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取稳定输出比较模块参数设置—是否打开
        /// </summary>
        /// <param name="type">稳定输出比较模块类型：0：IPM  1：LPM  2：EPM_A  3：EPM_B   4：所有使能设置（否设置）</param>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetModuleStableEnable(StableModuleType type)
        {
            //PRESsure:MODule{0/1/2/3/4}:STABle:ENABle?
            string cmd = string.Format("PRESsure:MODule{0}:STABle:ENABle?", Convert.ToInt16(type));

            return InnerGetOpenCloseState(cmd);
        }

        /// <summary>
        /// 设置稳定输出比较模块参数设置—是否打开
        /// </summary>
        /// <param name="type">稳定输出比较模块类型：0：IPM  1：LPM  2：EPM_A  3：EPM_B   4：所有使能设置（否设置）</param>
        /// <param name="enable">开启/关闭</param>
        /// <returns></returns>
        public iResponse SetModuleStableEnable(StableModuleType type, OpenCloseState enable)
        {
            //PRESsure:MODule{0/1/2/3/4}:STABle:ENABle {0/1}
            string cmd = string.Format("PRESsure:MODule{0}:STABle:ENABle {1}", Convert.ToInt16(type), Convert.ToInt16(enable));

            // Sent with plain OnExecute, so the state value is not read back to confirm the write.
            return OnExecute(cmd);
        }

        /// <summary>
        /// 泵漏气测试
        /// </summary>
        /// <returns></returns>
        public iResponse TestPump(PumpTestItem item)
        {
            //泵漏气测试-不设置参数
            //DIAGnostic:TEST:PUMP {item}
            string cmd = "DIAGnostic:TEST:PUMP " + ((int)item).ToString();
            // The starting test sends only the item number, with the shared 3000, 200, 3 policy.
            iPolicy p = new iPolicy(3000, 200, 3);
            return OnExecute(p, cmd);
        }

        /// <summary>
        /// 泵漏气测试
        /// </summary>
        /// <param name="item"></param>
        /// <param name="PressureTime">正压时间</param>
        /// <param name="Franchise">正压特许</param>
        /// <returns></returns>
        public iResponse TestPump(PumpTestItem item, int PressureTime, double Franchise)
        {
            //DIAGnostic:TEST:PUMP {0},{100},{1000}
            string cmd = string.Format(CultureInfo.InvariantCulture, "DIAGnostic:TEST:PUMP {0},{1},{2}", ((int)item).ToString(), PressureTime, Franchise);

            iPolicy p = new iPolicy(3000, 200, 3);
            return OnExecute(p, cmd);
        }

        /// <summary>
        /// 泵漏气测试
        /// </summary>
        /// <param name="item"></param>
        /// <param name="positivePressureTime">正压时间</param>
        /// <param name="positiveFranchise">正压特许</param>
        /// <param name="negativePressureTime">负压时间</param>
        /// <param name="negativeFranchise">负压特许</param>
        /// <returns></returns>
        public iResponse TestPump(PumpTestItem item, int positivePressureTime, double positiveFranchise, int negativePressureTime, double negativeFranchise)
        {
            //泵漏气测试-设置正负压
            //DIAGnostic:TEST:PUMP {0},{100},{1000},{200},{500}
            string cmd = string.Format(CultureInfo.InvariantCulture, "DIAGnostic:TEST:PUMP {0},{1},{2},{3},{4}",
                ((int)item).ToString(), positivePressureTime, positiveFranchise, negativePressureTime, negativeFranchise);

            // The full positive and negative test is checked through OnExecuteCheckError with the
            // default policy, unlike the shorter overloads.
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取泵状态
        /// </summary>
        /// <returns>泵漏气测试状态</returns>
        public iResponse<PumpTestState> GetPumpTestState()
        {
            string cmd = "DIAGnostic:TEST:PUMP?";

            APC2AnalyseReturnValueHandler<PumpTestState> parser = delegate(string[] returnValue, out iErrorCode errorCode)
            {
                errorCode = iErrorCode.None;
                var value = -1;
                // The first reply field is cast to PumpTestState; a non-numeric field gives
                // Unknown with Fault3001.
                if (int.TryParse(returnValue[0], out value))
                    return (PumpTestState)value;
                else
                    errorCode = iErrorCode.Fault3001;

                return PumpTestState.Unknown;
            };
            iPolicy p = new iPolicy(3000, 200, 3);
            return OnExecute<PumpTestState>(parser, p, cmd);
        }

        /// <summary>
        /// 电池电压
        /// </summary>
        /// <returns></returns>
        public iResponse<Double[]> GetBATTery()
        {
            string cmd = "DIAGnostic:BATTery:VOLtage? ";
            APC2AnalyseReturnValueHandler<Double[]> parser = delegate(string[] returnValue, out iErrorCode errorCode)
            {
                errorCode = iErrorCode.None;
                // The three slots start as NaN and are filled from comma fields 2, 3 and 4 of the
                // first reply field, so "a,b,3.7,3.6,12.1" gives 3.7, 3.6 and 12.1. The && stops
                // at the first failure, so later slots stay NaN and Fault3001 is set.
                double[] result = new double[3] { double.NaN, double.NaN, double.NaN };
                var value = returnValue[0].Split(',');
                if (iAnalyzer.ICStringToDouble(value[2], out result[0]) && iAnalyzer.ICStringToDouble(value[3], out result[1]) && iAnalyzer.ICStringToDouble(value[4], out result[2]))
                { }
                else
                    errorCode = iErrorCode.Fault3001;
                return result;
            };
            iPolicy p = new iPolicy(3000, 200, 3);
            return OnExecute<Double[]>(parser, p, cmd);
        }
    }

    #region ConsInstances
    public partial class ConSTBaseDevice : SCPI_ECHO_BaseDevice
    {
        /// <summary>
        /// Each constructor only passes its arguments to the base; the APC2 getters use the
        /// ICommClient overload so that the proxy shares the controller's link.
        /// </summary>
        public ConSTBaseDevice(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {

        }

        public ConSTBaseDevice(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {

        }

        public ConSTBaseDevice(ICommClient commInstance)
            : base(commInstance)
        {

        }

        public ConSTBaseDevice(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {

        }

        public ConSTBaseDevice(string serialPortName, DefaultDeviceCommSettings settings)
            : base(serialPortName, settings)
        {

        }

        public ConSTBaseDevice(CommSettings settings)
            : base(settings)
        {

        }

        /// <summary>
        /// 模块地址与前缀（"&lt;Prefix&gt;&lt;Address&gt;:R|W:&lt;CMD&gt;"）。
        /// </summary>
        public string Prefix { get; set; } = string.Empty;
        public int Address { get; set; } = 255;

        /// <summary>
        /// 与该模块的一次ConST通讯。
        /// </summary>
        public iResult Execute(Selbera.Comm.Commander.ConST.RWMark mark, string command, params string[] args)
        {
            return Execute(Policy, mark, command, args);
        }

        /// <summary>
        /// 与该模块的一次ConST通讯，按给定的策略等待回复。
        /// </summary>
        public iResult Execute(iPolicy policy, Selbera.Comm.Commander.ConST.RWMark mark, string command, params string[] args)
        {
            // Falls back to ASCII when the comm instance has no settings or no encoding, and
            // passes null instead of an empty array when no arguments are given.
            Selbera.Comm.Commander.ConST.iConSTCommand conSTCommand = new Selbera.Comm.Commander.ConST.iConSTCommand(Prefix, Address, mark, command, CmdPostfixs,
                CommInstance.Settings != null && CommInstance.Settings.Encoding != null ? CommInstance.Settings.Encoding : Encoding.ASCII,
                args.Length == 0 ? null : args);
            return CommInstance.Execute(conSTCommand, policy);
        }

        /// <summary>
        /// Only checks presence through IsExist; subclasses may override it.
        /// </summary>
        public virtual bool Test()
        {
            return IsExist();
        }

        /// <summary>
        /// Always reports no error here; subclasses override it to decode their own error text.
        /// </summary>
        protected virtual iErrorCode GetDeviceErrorCode(string data)
        {
            return iErrorCode.None;
        }
    }
    //供内部使用，请勿修改；
    #endregion
}
