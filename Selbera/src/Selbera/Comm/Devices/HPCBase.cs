/*
 * Drives a pressure controller named "HPC" through SCPI-style text commands, over serial, IP, USB
 * or an existing comm client, depending on which constructor is used. Each constructor runs the
 * base constructor first and then calls ConstructDefaultInfo to set framing, retry and encoding
 * defaults. Public methods build command strings and pass them to the inherited helpers OnExecute,
 * OnExecuteCheckError and the InnerGet family. Those helpers return iResponse objects that carry
 * the exchanged results and an error code. Three sub-module objects, at addresses 129, 130 and
 * 131, are created lazily on the same CommInstance. The types of the two EPM modules are detected
 * from their version replies.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;

using Selbera.Comm.Core.Helpers;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Data;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Devices.Interface.HPC;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;
using System.Net;
using Selbera.Comm.Data.CDP;
using TimeInfo = Selbera.Comm.Devices.Data.SystemCalbrationTimeInfo;
using Selbera.Domain;
using Selbera.IO.USB;
using Selbera.Comm.Protocal.HART;
using System.Net.Sockets;
using Selbera.Comm.Devices.Data;
using ProtoBuf;

#endregion

namespace Selbera.Comm.Devices
{
    public partial class HPCBase : SCPI_ECHO_BaseDevice,
        IResettable,
        IVersionStringReadable,
        ISerialNumberModifiable,
        IDevTypeModifiable,
        IKeyboardLockable,
        ISystemDateTimeModifiable,
        IBuzzerSettable,

        IPressureControllerDataReadable_AllData,


        ISupplyPressureMeasurementReadable,
        IVacuumPressureMeasurementReadable,
        IAtmosReadable,

        IPressureControlRangeModifiable,
        IPressureSetValueModifiable,
        IPressureControlModeModifiable,
        IMeasureValueReadable_Switch,

        IPressureStableStateReadable,
        IVentPressureModifiable,

        IMeasureItemChangable_mA,
        IMeasureItemChangable_V,
        IMeasureItemChangable_Switch,
        IMeasureValueReadable,

        I24VStateChangable
    {
        /// <summary>
        /// The base constructor opens no defaults of its own here. ConstructDefaultInfo runs after
        /// it in every overload, so the values set there override whatever the base assigned.
        /// </summary>
        public HPCBase(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        public HPCBase(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            ConstructDefaultInfo();
        }
        public HPCBase(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }
        /// <summary>
        /// With only a port name, the link uses 9600 baud, 8 data bits, two stop bits and no
        /// parity. ConstructDefaultInfo later registers the same values as the device default.
        /// </summary>
        public HPCBase(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None))
        {
            ConstructDefaultInfo();
        }
        public HPCBase(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
            ConstructDefaultInfo();
        }
        public HPCBase(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }
        public HPCBase(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        #region - 默认信息 -

        /// <summary>
        /// Must run after the base constructor, because it reads and rewrites
        /// CommInstance.Settings. CmdPostfixs is assigned before Policy because the policy is built
        /// from that array, so '\n' becomes the reply terminator.
        /// </summary>
        private void ConstructDefaultInfo()
        {
            IsSupportECHO = true;
            SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None));
            Name = "HPC";
            SN = string.Empty;
            Tag = new object();
            CmdPostfixs = new char[] { '\n' };
            Policy = new iPolicy(2000, 100, 1, CmdPostfixs);
            RetryCount = 3;
            RetryTimeSpan = 300;
            // Changing the encoding on the Settings object alone is not enough. SetCommSettings
            // passes the modified settings back to the client so that UTF-8 is actually applied.
            CommInstance.Settings.Encoding = Encoding.UTF8;
            CommInstance.SetCommSettings(CommInstance.Settings);
        }
        #endregion



        #region - 组合设备 -

        /// <summary>
        /// Created on first access to FW_IPM and then reused. It shares this.CommInstance, so its
        /// commands travel over the same link as the controller's own commands.
        /// </summary>
        private CDPBase _IPM;
        public CDPBase FW_IPM{
            get
            {
                // Double-checked locking on _IPMLock. The outer test skips the lock once the
                // object exists. The inner test stops two racing threads from each creating an
                // instance.
                if (_IPM == null)
                {
                    lock (_IPMLock)
                    {
                        if (_IPM == null)
                        {
                            _IPM = new CDPBase(this.CommInstance);
                            _IPM.Address = 129;
                        }
                    }
                }
                return _IPM;
            }
        }

        private ConSTBaseDevice _EPM_A;
        private readonly object _EPMLock_A = new object();
        /// <summary>
        /// UnKnown means either not yet detected or not recognised. The getter queries again
        /// whenever the value is UnKnown, so a failed or unrecognised version reply is re-queried
        /// on every access.
        /// </summary>
        private PressureModuleType _EPMType_A = PressureModuleType.UnKnown;
        public PressureModuleType EPMType_A
        {
            get
            {
                if (_EPMType_A == PressureModuleType.UnKnown)
                {
                    lock (_EPMLock_A)
                    {
                        if (_EPMType_A == PressureModuleType.UnKnown)
                        {
                            // Matching is case-insensitive because of ToUpper. "DPS-EX" and "DS"
                            // are tested before plain "DPS" because a reply such as "DPS-EX..."
                            // also contains "DPS" and would otherwise be classed as DPS100. A
                            // reply containing "PMK" maps to CDP.
                            iResponse<string> iv = GetVersion_EPM_A();
                            if (iv.IsCorrect)
                            {
                                if (iv.Result.ToUpper().Contains("CDP") || iv.Result.ToUpper().Contains("PMK"))
                                    _EPMType_A = PressureModuleType.CDP;
                                else if (iv.Result.ToUpper().Contains("DPS-EX") || iv.Result.ToUpper().Contains("DS"))
                                    _EPMType_A = PressureModuleType.DPSEX;
                                else if (iv.Result.ToUpper().Contains("DPS"))
                                    _EPMType_A = PressureModuleType.DPS100;
                                else
                                    _EPMType_A = PressureModuleType.UnKnown;
                            }
                        }
                    }
                }
                return _EPMType_A;
            }
        }
        public ConSTBaseDevice FW_EPM_A
        {
            get
            {
                if (_EPM_A == null)
                {
                    // FW_EPM_A takes _EPMLock_A and then reads EPMType_A, which locks the same
                    // object again. C# lock (Monitor) is reentrant for the same thread, so this
                    // does not deadlock.
                    lock (_EPMLock_A)
                    {
                        if (_EPM_A == null)
                        {
                            // The concrete class follows the detected type, and UnKnown falls back
                            // to a plain ConSTBaseDevice. Once _EPM_A is set, this getter never
                            // rebuilds it, even if a later detection succeeds.
                            if (this.EPMType_A == PressureModuleType.CDP)
                                _EPM_A = new CDPBase(this.CommInstance);
                            else if (this.EPMType_A == PressureModuleType.DPS100)
                                _EPM_A = new DPS100(this.CommInstance);
                            else if (this.EPMType_A == PressureModuleType.DPSEX)
                                _EPM_A = new DPSEX(this.CommInstance);
                            else
                                _EPM_A = new ConSTBaseDevice(this.CommInstance);
                            // Prefix and address are applied after construction whatever the
                            // chosen class. EPM A uses 130, EPM B uses 131 and the IPM uses 129.
                            _EPM_A.Prefix = "DIAGnostic:FW:PRESsure:MODule ";
                            _EPM_A.Address = 130;
                        }
                    }
                }
                return _EPM_A;
            }
        }

        /// <summary>
        /// Mirrors the EPM A members but queries SENSe3 and uses address 131. It has its own lock,
        /// so detection for A and B does not block each other.
        /// </summary>
        private ConSTBaseDevice _EPM_B;
        private readonly object _EPMLock_B = new object();
        private PressureModuleType _EPMType_B = PressureModuleType.UnKnown;
        public PressureModuleType EPMType_B
        {
            get
            {
                if (_EPMType_B == PressureModuleType.UnKnown)
                {
                    lock (_EPMLock_B)
                    {
                        if (_EPMType_B == PressureModuleType.UnKnown)
                        {
                            iResponse<string> iv = GetVersion_EPM_B();
                            if (iv.IsCorrect)
                            {
                                if (iv.Result.ToUpper().Contains("CDP") || iv.Result.ToUpper().Contains("PMK"))
                                    _EPMType_B = PressureModuleType.CDP;
                                else if (iv.Result.ToUpper().Contains("DPS-EX") || iv.Result.ToUpper().Contains("DS"))
                                    _EPMType_B = PressureModuleType.DPSEX;
                                else if (iv.Result.ToUpper().Contains("DPS"))
                                    _EPMType_B = PressureModuleType.DPS100;
                                else
                                    _EPMType_B = PressureModuleType.UnKnown;
                            }
                        }
                    }
                }
                return _EPMType_B;
            }
        }
        public ConSTBaseDevice FW_EPM_B
        {
            get
            {
                if (_EPM_B == null)
                {
                    lock (_EPMLock_B)
                    {
                        if (_EPM_B == null)
                        {
                            if (this.EPMType_B == PressureModuleType.CDP)
                                _EPM_B = new CDPBase(this.CommInstance);
                            else if (this.EPMType_B == PressureModuleType.DPS100)
                                _EPM_B = new DPS100(this.CommInstance);
                            else if (this.EPMType_B == PressureModuleType.DPSEX)
                                _EPM_B = new DPSEX(this.CommInstance);
                            else
                                _EPM_B = new ConSTBaseDevice(this.CommInstance);
                            _EPM_B.Prefix = "DIAGnostic:FW:PRESsure:MODule ";
                            _EPM_B.Address = 131;
                        }
                    }
                }
                return _EPM_B;
            }
        }

        #endregion


        #region - 通讯线程安全 -

        /// <summary>
        /// A field initializer, so the lock exists before any constructor body runs and before
        /// FW_IPM can be reached.
        /// </summary>
        private readonly object _IPMLock = new object();
        #endregion

        #region - USB 功能 -

        /// <summary>
        /// Static, so every instance shares one VID/PID pair. Setting it changes which devices
        /// GetAllOnlineUSBDevices finds.
        /// </summary>
        public static int VID
        {
            get { return HPCBase._vid; }
            set { HPCBase._vid = value; }
        }
        public static int PID
        {
            get { return HPCBase._pid; }
            set { HPCBase._pid = value; }
        }
        /// <summary>
        /// USBDevice.Find fills the list passed by ref with devices matching the current static
        /// _vid and _pid. A fresh list is built on every call.
        /// </summary>
        public static List<DeviceProperties> GetAllOnlineUSBDevices()
        {
            List<DeviceProperties> result = new List<DeviceProperties>();
            USBDevice.Find(_vid, _pid, ref result);
            return result;
        }
        #endregion

        #region - IResettable 成员 -

        /// <summary>
        /// Unlike the setters here, this sends "*CLS" through ExetuteNonQuery rather than
        /// OnExecuteCheckError, and wraps that one result in a response.
        /// </summary>
        public iResponse ClearRegister()
        {
            var results = new List<iResult>();
            var r = ExetuteNonQuery("*CLS");
            results.Add(r);
            return new iResponse(results);
        }
        #endregion

        #region - IVersionStringReadable 成员 -

        /// <summary>
        /// 获取 IPM/EPM 的版本信息（应该优先执行 GetDeviceModel 后再使用该方法）。
        /// </summary>
        public iResponse<string> GetVersion()
        {
            // Returns the raw reply string. Callers that need a type, such as the EPM getters,
            // parse it themselves.
            const string cmd1 = "DIAGnostic:VERSion?";
            return InnerGetString(cmd1);
        }


        #endregion

        #region - ISerialNumberModifiable<iResponse, void> 成员 -

        public iResponse<string> GetSerialNumber()
        {
            const string cmd1 = "DIAGnostic:IDN?";
            // Returns the first reply field unchanged.
            return OnExecute((string[] s) => s[0], cmd1);
        }

        public iResponse SetSerialNumber(string SN)
        {
            // The serial number is appended after a single space without quotes or escaping.
            string cmd1 = "DIAGnostic:IDN " + SN;
            return OnExecuteCheckError(cmd1);
        }
        #endregion

        #region - IDevTypeModifiable  -

        /// <summary>
        /// 获取设备型号
        /// </summary>
        public iResponse<string> GetDevType()
        {
            const string cmd1 = "DIAGnostic:MODel?";
            return InnerGetString(cmd1);
        }
        /// <summary>
        /// 请使用本地指令修改器件型号，禁止使用该方法（禁止通讯修改）！
        /// </summary>
        public iResponse SetDevType(string devType)
        {
            string cmd1 = "DIAGnostic:MODel " + devType;
            return OnExecuteCheckError(cmd1);
        }
        #endregion

        #region - IPM_Version_Controller : iResponse<iVersion>;iResponse<string>;iResponse<iVersion>;iResponse<string> -

        /// <summary>
        /// The firmware and hardware queries each come in two forms. Both send the identical
        /// command and differ only in whether the reply is parsed into an iVersion or returned as a
        /// string. GetDeviceModel relies on the parsed Prefix of this one.
        /// </summary>
        public iResponse<iVersion> GetiVersion_Controller()
        {
            const string cmd0 = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            return InnerGetiVersion(cmd0);
        }
        public iResponse<string> GetVersion_Controller()
        {
            const string cmd0 = "SYSTem:VERSion? \"CONTroller:FIRMware\"";
            return InnerGetString(cmd0);
        }

        public iResponse<iVersion> GetHardiVersion_Controller()
        {
            const string cmd0 = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            return InnerGetiVersion(cmd0);
        }
        public iResponse<string> GetHardVersion_Controller()
        {
            const string cmd0 = "SYSTem:VERSion? \"CONTroller:HARDware\"";
            return InnerGetString(cmd0);
        }
        #endregion
        #region - IPM_Version_Electricity : iResponse<iVersion>;iResponse<string>;iResponse<iVersion>;iResponse<string>-
        public iResponse<iVersion> GetiVersion_Electricity()
        {
            const string cmd0 = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetiVersion(cmd0);
        }
        public iResponse<string> GetVersion_Electricity()
        {
            const string cmd0 = "SYSTem:VERSion? \"ElECtricity:FIRMware\"";
            return InnerGetString(cmd0);
        }

        public iResponse<iVersion> GetHardiVersion_Electricity()
        {
            const string cmd0 = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetiVersion(cmd0);
        }
        public iResponse<string> GetHardVersion_Electricity()
        {
            const string cmd0 = "SYSTem:VERSion? \"ElECtricity:HARDware\"";
            return InnerGetString(cmd0);
        }
        #endregion

        #region - IPM_Version_Application : iResponse<iVersion> -

        public iResponse<iVersion> GetiVersion_Application()
        {
            const string cmd0 = "SYSTem:VERSion? \"APPLication\"";
            return InnerGetiVersion(cmd0);
        }

        #endregion

        #region - IPM_Version_SubDev : iResponse<string> -

        /// <summary>
        /// 不属于 IVersionStringReadable.GetVersion，专用于 IPM 获取子设备的版本。
        /// </summary>
        public iResponse<string> GetVersion_IPM()
        {
            // SENSe1, SENSe2 and SENSe3 address the IPM, EPM A and EPM B. The EPM A and B replies
            // drive the type detection in EPMType_A and EPMType_B.
            const string cmd1 = "SENSe1:VERSion?";
            return InnerGetString(cmd1);
        }
        /// <summary>
        /// 不属于 IVersionStringReadable.GetVersion，专用于 IPM 获取子设备的版本。
        /// </summary>
        public iResponse<string> GetVersion_EPM_A()
        {
            const string cmd1 = "SENSe2:VERSion?";
            return InnerGetString(cmd1);
        }
        /// <summary>
        /// 不属于 IVersionStringReadable.GetVersion，专用于 IPM 获取子设备的版本。
        /// </summary>
        public iResponse<string> GetVersion_EPM_B()
        {
            const string cmd1 = "SENSe3:VERSion?";
            return InnerGetString(cmd1);
        }

        /// <summary>
        /// 操作系统核心版本
        /// </summary>
        public iResponse<string> GetVersion_Core()
        {
            const string cmd0 = "SYSTem:VERSion? \"OS:FIRMware\"";
            return InnerGetString(cmd0);
        }
        /// <summary>
        /// 操作系统硬件版本
        /// </summary>
        public iResponse<string> GetHardVersion_Core()
        {
            const string cmd0 = "SYSTem:VERSion? \"OS:HARDware\"";
            return InnerGetString(cmd0);
        }

        #endregion

        #region - ISystemDateTimeModifiable 成员 -

        public iResponse<DateTime> GetSystemDate()
        {
            const string cmd1 = "SYSTem:DATE?";
            // The date reply is parsed by GetDateTimeFromLocal.
            return OnExecute(GetDateTimeFromLocal, cmd1);
        }
        public iResponse SetSystemDate(DateTime dateTime)
        {
            // Fields are sent comma-separated without zero padding. For example, month 3 is sent
            // as "3", not "03".
            var str = dateTime.Year.ToString() + "," + dateTime.Month.ToString() + "," + dateTime.Day.ToString();
            string cmd1 = "SYSTem:DATE " + str;
            return OnExecuteCheckError(cmd1);
        }

        public iResponse<DateTime> GetSystemTime()
        {
            const string cmd1 = "SYSTem:TIME?";
            return OnExecute(GetDateTimeFromLocal, cmd1);
        }
        public iResponse SetSystemTime(DateTime dateTime)
        {
            // DateTime.Hour is 0 to 23, so the time goes out in 24-hour form without padding. For
            // example, 9:05:07 becomes "SYSTem:TIME 9,5,7".
            string str = dateTime.Hour.ToString() + "," + dateTime.Minute.ToString() + "," + dateTime.Second.ToString();
            string cmd1 = "SYSTem:TIME " + str;
            return OnExecuteCheckError(cmd1);
        }

        /// <summary>
        /// 请通过本地指令设置厂家生产日期！
        /// </summary>
        public iResponse SetManufactureDate(DateTime dateTime)
        {
            // Uses hyphens instead of the commas used by SetSystemDate, passed as the MfrDate key
            // of the HOST command.
            string str = dateTime.Year.ToString() + "-" + dateTime.Month.ToString() + "-" + dateTime.Day.ToString();
            string cmd0 = "DIAGnostic:HOST MfrDate," + str;
            return OnExecuteCheckError(cmd0);
        }
        public iResponse<DateTime> GetManufactureDate()
        {
            const string cmd0 = "DIAGnostic:HOST? MfrDate";
            // The reply is a number that DividBy1000 scales by 1/1000 before converting it to a
            // DateTime. double.Parse uses the invariant culture.
            return OnExecute(s => DataConverter.DividBy1000(double.Parse(s[0], System.Globalization.CultureInfo.InvariantCulture)).ToDateTime(), cmd0);
        }

        public iResponse<TimeInfo> GetSystemCalbrationTimeInfo()
        {
            const string cmd = "DIAGnostic:SYSTem:CDATe?";
            return OnExecute(s =>
            {
                // The reply is expected as comma-separated numeric fields. Even an empty reply
                // splits into one empty field, so cdates is never empty.
                string[] cdates = s[0].Split(',');

                uint n = 6;
                // Pads with "0" until there are six fields. For example, a three-field reply gets
                // three "0" entries, so hour, minute and second become 0. The loop runs at most
                // six times, which is enough because each pass adds one field.
                if ((uint)cdates.Length < n)
                {
                    for (uint i = 0; i < n; i++)
                    {
                        if ((uint)cdates.Length >= n)
                            break;
                        cdates = cdates.Concat(new string[] { "0" }).ToArray();
                    }
                }
                DateTime dt = new DateTime();
                // Any non-numeric field, or an impossible value such as month 0 when fewer than
                // three fields arrived, throws. The catch swallows it, leaving dt as the default
                // DateTime while Value still keeps the raw reply.
                try
                {
                    dt = new DateTime(int.Parse(cdates[0]), int.Parse(cdates[1]), int.Parse(cdates[2]),
                                           int.Parse(cdates[3]), int.Parse(cdates[4]), int.Parse(cdates[5]));

                    // The parsed DateTime has Kind Unspecified. ToUniversalTime treats it as local
                    // time and ToLocalTime converts it back, so the wall-clock value normally
                    // stays the same and the result is marked as local.
                    dt = dt.ToUniversalTime().ToLocalTime();
                }
                catch { }
                return new TimeInfo { Value = s[0], DateTime = dt };
            }, cmd);
        }

        public iResponse<DateTime> GetSystemDateTime()
        {
            const string cmd_Date = "SYSTem:DATE?";
            const string cmd_Time = "SYSTem:TIME?";
            // Both queries run in one OnExecute call with an expected count of 2. s[0] is the date
            // reply and s[1] the time reply, in the order the commands are listed.
            return OnExecute(s => MergeDateTime(s[0], s[1]),
                2, cmd_Date, cmd_Time);
        }
        public iResponse SetSystemDateTime(DateTime dateTime)
        {
            // The text uses a fixed year-month-day 24-hour format, independent of the host's
            // regional settings.
            return OnExecuteCheckError("SYSTem:RTC \"" + dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)+"\"");
        }
        public bool RTCCheck(DateTime time)
        {
            // The device clock is compared with time, within a tolerance under 5 seconds. If the
            // read fails, t.Result is used anyway.
            var t = GetSystemDateTime();
            // For example, a device clock 3 seconds ahead gives 3 and returns true. A difference
            // of exactly 5 seconds returns false.
            if (Math.Abs((t.Result - time).TotalSeconds) < 5)
            {
                return true;
            }
            else
            {
                return false;
            }   
        }
        #endregion

        #region - DeviceProperty : iResponse<HPC_DeviceModel> -
        /// <summary>
        /// The model is read from the prefix of the parsed controller firmware version. Prefixes
        /// are tested in the order LLP, DP, MP. An unrecognised prefix returns Fault3001 while
        /// still carrying the exchanged results.
        /// </summary>
        public iResponse<DeviceModel> GetDeviceModel()
        {
            List<iResult> results = new List<iResult>();
            var ctlVersion = GetiVersion_Controller();
            results.AddRange(ctlVersion.Content);
            if (ctlVersion.IsCorrect)
            {
                string prefix = ctlVersion.Result.Prefix;
                if (prefix.Contains("HPC-LLP"))
                    return new iResponse<DeviceModel>(results, DeviceModel.LLP);
                else if (prefix.Contains("HPC-DP"))
                    return new iResponse<DeviceModel>(results, DeviceModel.DP);
                else if (prefix.Contains("HPC-MP"))
                    return new iResponse<DeviceModel>(results, DeviceModel.MP);
                else
                    return new iResponse<DeviceModel>(results, iErrorCode.Fault3001);
            }
            else
            {
                return new iResponse<DeviceModel>(results, ctlVersion.ErrorCode);
            }
        }
        #endregion

        #region - IKeyboardLockable 成员 -

        /// <summary>
        /// Open sends "0" (unlock) and Close sends "1" (lock). Any other state returns Fault4000
        /// without any traffic. If the device is already in the requested state, the query response
        /// is returned and nothing is written.
        /// </summary>
        public iResponse SetKeyboardState(OpenCloseState state)
        {
            var results = new List<iResult> { };
            iResponse r;
            string lockValue = string.Empty;
            if (state == OpenCloseState.Open)
            {
                // Open means unlock: a correct IsKeyboardUnlocked result means it is already
                // unlocked, so it is returned without sending. The query results collected in
                // results are not included in the final response.
                r = IsKeyboardUnlocked();
                if (r.IsCorrect)
                    return r;
                lockValue = "0";
                results.AddRange(r.Content);
            }
            else if (state == OpenCloseState.Close)
            {
                // A failed query also has IsCorrect false, so a communication error leads to an
                // attempted write, just like a lock that is merely not set.
                r = IsKeyboardLocked();
                if (r.IsCorrect)
                    return r;
                lockValue = "1";
                results.AddRange(r.Content);
            }
            else
            {
                return new iResponse(results, iErrorCode.Fault4000);
            }
            string cmd = "SYSTem:KLOCk " + lockValue;
            // The new state is not read back. Success means only that OnExecuteCheckError reported
            // no error.
            return OnExecuteCheckError(cmd);
        }
        public iResponse LockKeyboard()
        {
            return SetKeyboardState(OpenCloseState.Close);
        }
        public iResponse UnlockKeyboard()
        {
            return SetKeyboardState(OpenCloseState.Open);
        }
        public iResponse<OpenCloseState> GetKeyboardState()
        {
            const string cmd = "SYSTem:KLOCk?";
            // The mapping of the reply to Open or Close is done by InnerGetOpenCloseState.
            var r = InnerGetOpenCloseState(cmd);
            if (OpenCloseState.Open == r.Result)
                r.Result = OpenCloseState.Open;
            else if (OpenCloseState.Close == r.Result)
                r.Result = OpenCloseState.Close;
            return r;
        }
        /// <summary>
        /// Fault3003 means the query worked but the keyboard is in the other state. A query failure
        /// passes through its own error code instead. IsKeyboardUnlocked below follows the same
        /// scheme with the states swapped.
        /// </summary>
        public iResponse IsKeyboardLocked()
        {
            var r = GetKeyboardState();
            if (r.IsCorrect)
            {
                if (r.Result == OpenCloseState.Close)
                    return new iResponse(r.Content);
                else
                    return new iResponse(r.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(r.Content, r.ErrorCode);
            }
        }
        public iResponse IsKeyboardUnlocked()
        {
            var r = GetKeyboardState();
            if (r.IsCorrect)
            {
                if (r.Result == OpenCloseState.Open)
                    return new iResponse(r.Content);
                else
                    return new iResponse(r.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(r.Content, r.ErrorCode);
            }
        }
        #endregion

        #region - IBuzzerSettable 成员 -

        public iResponse Reset()
        {
            var results = new List<iResult>();
            // Sends "*RST" through ExetuteNonQuery and wraps the single result, like
            // ClearRegister.
            var r = ExetuteNonQuery("*RST");
            results.Add(r);
            return new iResponse(results);
        }
        #endregion

        #region - I24VStateChangable 成员 -

        public iResponse SetDeviceSwitchState(OpenCloseState switchState)
        {
            // Only Open sends "1". Any other value, including unexpected enum values, sends "0".
            string str = "0";
            if (switchState == OpenCloseState.Open)
                str = "1";
            string cmd1 = "SYSTem:STATe " + str;
            return OnExecuteCheckError(cmd1);
        }
        public iResponse<OpenCloseState> GetDeviceSwitchState()
        {
            const string cmd1 = "SYSTem:STATe?";
            return InnerGetOpenCloseState(cmd1);
        }
        #endregion


        #region - 压力值 : iResponse<Pressure>;iResponse<Pressure>;iResponse<Pressure> -

        public iResponse<Pressure> GetPressure_IPM()
        {
            // The index after PRESsure selects the channel: 1 IPM, 2 EPM A, 3 EPM B, 4 supply, 5
            // vacuum, 6 atmosphere.
            const string cmd1 = "MEASure:SCALar:PRESsure1?";
            return InnerGetPressure(cmd1);
        }

        public iResponse<Pressure> GetPressure_EPM_A()
        {
            const string cmd1 = "MEASure:SCALar:PRESsure2?";
            return InnerGetPressure(cmd1);
        }

        public iResponse<Pressure> GetPressure_EPM_B()
        {
            const string cmd1 = "MEASure:SCALar:PRESsure3?";
            return InnerGetPressure(cmd1);
        }

        /// <summary>
        /// 供气压力
        /// </summary>
        public iResponse<Pressure> GetSupplyPressure()
        {
            const string cmd1 = "MEASure:SCALar:PRESsure4?";
            return InnerGetPressure(cmd1);
        }

        public iResponse<Pressure> GetVacuumPressure()
        {
            const string cmd1 = "MEASure:SCALar:PRESsure5?";
            return InnerGetPressure(cmd1);
        }

        public iResponse<Pressure> GetAtmos()
        {
            const string cmd1 = "MEASure:SCALar:PRESsure6?";
            return InnerGetPressure(cmd1);
        }
        public iResponse<string> GetAtmosSensorSN()
        {
            const string cmd1 = "DIAGnostic:BARosensor:SN?";
            return OnExecute((string[] s) => s[0], cmd1);
        }

        #endregion


        #region - PressureControlRange - 获取  iResponse<Pressure>;iResponse<Pressure>-
        public iResponse<Pressure> GetPressureControlRange_UpperLimit()
        {
            // These SOURce limits are only read here. The setters below write the CALCulate limits
            // instead.
            const string cmd1 = "SOURce:PRESsure:LIMit:UPPer?";
            return InnerGetPressure(cmd1);
        }
        public iResponse<Pressure> GetPressureControlRange_LowerLimit()
        {
            const string cmd1 = "SOURce:PRESsure:LIMit:LOWer?";
            return InnerGetPressure(cmd1);
        }
        #endregion

        #region - PressureControlSettingRange -  iResponse<PressureRange>
        public iResponse<Pressure> GetPressureControlSettingRange_UpperLimit()
        {
            const string cmd1 = "CALCulate:PRESsure:LIMit:UPPer?";
            return InnerGetPressure(cmd1);
        }
        public iResponse<Pressure> GetPressureControlSettingRange_LowerLimit()
        {
            const string cmd1 = "CALCulate:PRESsure:LIMit:LOWer?";
            return InnerGetPressure(cmd1);
        }
        public iResponse<PressureRange> GetPressureControlSettingRange()
        {
            const string cmd1 = "CALCulate:PRESsure:LIMit:LOWer?";
            const string cmd2 = "CALCulate:PRESsure:LIMit:UPPer?";
            // The lower-limit command is passed first and the upper second, the order
            // InnerGetPressureRange receives them in.
            return InnerGetPressureRange(cmd1, cmd2);
        }

        public iResponse SetPressureControlSettingRange_UpperLimit(Pressure p)
        {
            int ucode = -1;
            // A unit missing from UnitCodeDictionary returns Fault4000 with an empty result list
            // and sends nothing. The unit command goes first in the same OnExecuteCheckError call
            // as the limit value, which DoubleToICString formats.
            if (UnitIDConverter.UnitCodeDictionary.ContainsKey(p.Unit))
                ucode = UnitIDConverter.UnitCodeDictionary[p.Unit];
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);

            string cmd1 = "UNIT:PRESsure " + ucode.ToString();
            string cmd2 = "CALCulate:PRESsure:LIMit:UPPer " + DataConverter.DoubleToICString(p.Value);
            return OnExecuteCheckError(cmd1, cmd2);
        }
        public iResponse SetPressureControlSettingRange_LowerLimit(Pressure p)
        {
            int ucode = -1;
            if (UnitIDConverter.UnitCodeDictionary.ContainsKey(p.Unit))
                ucode = UnitIDConverter.UnitCodeDictionary[p.Unit];
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);

            string cmd1 = "UNIT:PRESsure " + ucode.ToString();
            string cmd2 = "CALCulate:PRESsure:LIMit:LOWer " + DataConverter.DoubleToICString(p.Value);
            return OnExecuteCheckError(cmd1, cmd2);
        }
        /// <summary>
        /// Same unit check as the single-limit setters. Here the unit, lower limit and upper limit
        /// go out as three commands in one call, in that order.
        /// </summary>
        public iResponse SetPressureControlSettingRange(PressureRange range)
        {
            int ucode = -1;
            if (UnitIDConverter.UnitCodeDictionary.ContainsKey(range.Unit))
                ucode = UnitIDConverter.UnitCodeDictionary[range.Unit];
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);


            string cmd0 = "UNIT:PRESsure " + ucode.ToString();
            string cmd1 = "CALCulate:PRESsure:LIMit:LOWer " + DataConverter.DoubleToICString(range.LowerValue);
            string cmd2 = "CALCulate:PRESsure:LIMit:UPPer " + DataConverter.DoubleToICString(range.UpperValue);
            return OnExecuteCheckError(cmd0, cmd1, cmd2);
        }
        #endregion

        #region - PressureControlSettingRangeEnableState -

        public iResponse<bool> GetPressureControlSettingRangeEnableState()
        {
            const string cmd1 = "CALCulate:PRESsure:LIMit:STATe?";
            // Only a reply parsing to 1 means enabled, and any other integer means disabled. A
            // non-integer reply makes int.Parse throw inside the parser.
            return OnExecute(s => (int.Parse(s[0]) == 1), cmd1);
        }

        /// <summary>
        /// Turns the flag into a pass/fail response. It uses Fault3003 for "disabled", matching the
        /// keyboard checks, and passes any query error through.
        /// </summary>
        public iResponse IsPressureControlSettingRangeEnable()
        {
            var r1 = GetPressureControlSettingRangeEnableState();
            if (r1.IsCorrect == false)
                return new iResponse(r1.Content, r1.ErrorCode);
            if (r1.Result)
                return new iResponse(r1.Content);
            return new iResponse(r1.Content, iErrorCode.Fault3003);
        }
        public iResponse SetPressureControlSettingRangeEnableState(bool enable)
        {
            string cmd1 = "CALCulate:PRESsure:LIMit:STATe " + (enable ? "1" : "0");
            return OnExecuteCheckError(cmd1);
        }
        #endregion

        public iResponse SetDiagnosticABSolutep(OpenCloseState state)
        {
            // Open writes "1" and anything else "0".
            string str = "DIAGnostic:CONTroller:ABSolutep:ENABle " + ((state == OpenCloseState.Open) ? "1" : "0");
            return OnExecuteCheckError(str);
        }
        public iResponse<OpenCloseState> GetDiagnosticABSolutep()
        {
            const string cmd = "DIAGnostic:CONTroller:ABSolutep:ENABle?";
            return OnExecute(s =>
            {
                // The comparison is an exact string match. Only "1" gives Open, so a reply such as
                // "01" or " 1" is read as Close.
                if ("1" == s[0])
                    return OpenCloseState.Open;
                else
                    return OpenCloseState.Close;
            }, cmd);
        }
        //
        // 摘要:
        //     传感器供应方式
        public iResponse SetSensorSupplyMode(PressureType pt)
        {
            // Gauge maps to "0" and Absolutely to "1". Any other PressureType returns Fault4000
            // without sending a command.
            string value = string.Empty;
            if (pt == PressureType.Gauge)
                value = "0";
            else if (pt == PressureType.Absolutely)
                value = "1";
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            string cmd = "DIAGnostic:SENSor:SUPPly:MODE " + value;
            return OnExecuteCheckError(cmd);
        }
        public iResponse<PressureType> GetSensorSupplyMode()
        {
            string cmd1 = "DIAGnostic:SENSor:SUPPly:MODE?";
            // The reply is converted back to a PressureType by InnerGetPressureType.
            return InnerGetPressureType(cmd1);
        }

    }
}
