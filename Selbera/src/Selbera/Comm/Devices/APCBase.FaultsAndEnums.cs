/*
 * Partial APCBase code that talks to an APC device through text commands and defines the enums and
 * structs of the Selbera.Comm.Data.APC namespace. Task upload packs a raw struct into a byte
 * payload, appends a big-endian CRC, and sends it as numbered Base64 chunks. Fault reading and
 * clearing follow the same pattern as the chunk sends: an Execute call, an AnalyseResult check
 * against the command header, and a retry loop bounded by RetryCount and paced by RetryTimeSpan.
 * Device detection, naming and serial lookup reuse the version, type and code reads from elsewhere
 * in the class and cache Name and SN on success.
 */
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Core.Interface;
using Selbera.Comm.Data;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.Interface;
using System.Collections.Generic;

namespace Selbera.Comm.Devices
{
    public partial class APCBase : ConSTBaseDevice,
        IVersionReadable, IVersionStringReadable, IDevTypeModifiable, ISerialNumberModifiable, IDevGUIDModifiable, IManufactureDateModifiable, ISystemDateTimeModifiable, IContinuousUploadable, IKeyboardLockable, IRestartable,
        IPressureMeasurementReadable, IPressureControllerDataReadable_PressureData, IPressureControllerDataReadable_AllData, IPressureRangeReadable, IPressureRangeDetailedInfoReadable, ISupplyPressureMeasurementReadable, IVacuumPressureMeasurementReadable, IAtmosReadable, IPressureUnitModifiable, IPressureZeroable,
        IPressureSetValueModifiable, IPressureControlRangeModifiable, IPressureStableStateReadable, IPressureControlModeModifiable, IPressureTypeModifiable, IVentPressureModifiable, IVentable, IExternalPressureModuleSupportable,
        IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch, ISourceItemChangable_mAByExternalPower, ISourceItemChangable_mAByInnerPower, IMeasureValueReadable, IMeasureValueReadable_mA, IMeasureValueReadable_V, IMeasureValueReadable_Switch, ISourceValueModifiable_mA,
        I24VStateChangable
    {
        /// <summary>
        /// Uploads a task by serialising the struct, adding a CRC and sending the payload in
        /// 45-byte pieces, each with its own retry loop. It returns at the first chunk that fails,
        /// and every iResult gathered so far goes into the response.
        /// </summary>
        public unsafe iResponse AddBPTask(NewTaskParameters newTask)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode ec = new iErrorCode();

            string header = "OTASK";
            // sizeof on a struct needs an unmanaged type, and the byte count is the struct's
            // in-memory size, including any padding.
            int datalength = sizeof(NewTaskParameters);
            byte[] datas = new byte[datalength];
            unsafe
            {
                fixed (byte* pData = datas)
                {
                    // Copies the struct's raw memory as-is, so the device sees the fields in the
                    // struct's declared layout and the machine's byte order.
                    Win32.memcpy(pData, &newTask, datas.Length);
                }
            }

            var crc = new CRCEntity(CRCCoding.CCITT);
            // The CCITT CRC covers only the struct bytes, not the chunk headers or indices added
            // later.
            var crcValue = (ushort)crc.Sum(datas);

            byte[] sendDatas = new byte[datas.Length + 2];
            System.Buffer.BlockCopy(datas, 0, sendDatas, 0, datas.Length);
            // The CRC is stored high byte first: a CRC of 0x1A2B puts 0x1A in the second-last slot
            // and 0x2B in the last.
            sendDatas[sendDatas.Length - 1] = (byte)crcValue;
            sendDatas[sendDatas.Length - 2] = (byte)(crcValue >> 8);

            // Chunk count is taken from the payload with its two CRC bytes. Example: a 90-byte
            // struct gives a 92-byte payload, so (91/45)+1 = 3 chunks are sent.
            int datacount = (sendDatas.Length - 1) / 45 + 1;
            for (int i = 0; i < datacount; i++)
            {
                // Chunk i starts at byte i*45. The last chunk takes whatever is left, for example
                // 2 bytes of a 92-byte payload.
                int offset = i * 45;
                int leftCount = sendDatas.Length - offset;
                int currentCount = leftCount;
                if (leftCount > 45)
                    currentCount = 45;

                byte[] cursenddatas = new byte[currentCount];
                System.Buffer.BlockCopy(sendDatas, offset, cursenddatas, 0, currentCount);

                // A full 45-byte chunk encodes to exactly 60 Base64 characters with no padding. A
                // short final chunk may end in '=' padding, such as 4 characters for 2 bytes.
                string newdata = System.Convert.ToBase64String(cursenddatas);
                string value = header + ":" + i.ToString() + ":" + newdata;

                // GoBackToDesktop runs before every chunk, not once per upload. If it fails, the
                // upload stops with that call's error code, even when earlier chunks were
                // accepted.
                var backResponse = this.GoBackToDesktop();
                results.AddRange(backResponse.Content);
                if (!backResponse.IsCorrect)
                    return new iResponse(results, backResponse.ErrorCode);

                int inner_i = 0;
                var res = string.Empty;
                // The chunk is resent until the reply contains "OK". With RetryCount = 3 that is
                // at most 4 sends with 3 sleeps between them, and no sleep after the last one.
                while (true)
                {
                    iResult ret = Execute(RWMark.Write, value);
                    results.Add(ret);
                    // When AnalyseResult fails, ec keeps whatever that call set. When it succeeds
                    // but the reply lacks "OK", ec becomes Fault3002.
                    if (AnalyseResult(out res, out ec, ret, header, 4, 3))
                    {
                        if (res.Contains("OK"))
                        {
                            break;
                        }
                        else
                        {
                            ec = iErrorCode.Fault3002;
                        }
                    }
                    inner_i++;
                    if (inner_i > RetryCount)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
                // A successful break leaves inner_i at or below RetryCount, so this test is true
                // only when the retries ran out.
                if (inner_i > RetryCount)
                    return new iResponse(results, ec);
            }

            return new iResponse(results);
        }

        /// <summary>
        /// Reads the fault state with up to RetryCount+1 read attempts and returns on the first
        /// reply that parses as an integer.
        /// </summary>
        public iResponse<DeviceFaultState> GetDeviceFaultState()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode ec = new iErrorCode();
            string header = "OALLCTRLDATA";
            int i = 0;
            while (true)
            {
                var ret = Execute(RWMark.Read, header);
                results.Add(ret);
                string res = string.Empty;
                if (AnalyseResult(out res, out ec, ret, header, 11, 9))
                {
                    int resint = -1;
                    // The integer is cast without a range check, so a reply of 12 yields a
                    // DeviceFaultState holding 12 even though no member has that value. A
                    // non-numeric reply sets Fault3001 and is retried.
                    if (int.TryParse(res, out resint))
                        return new iResponse<DeviceFaultState>(results, (DeviceFaultState)resint);
                    else
                        ec = iErrorCode.Fault3001;
                }
                i++;
                if (i > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<DeviceFaultState>(results, ec);
        }

        /// <summary>
        /// Sends a clear request for one fault state and retries until the reply contains "OK".
        /// Otherwise it returns the last error code.
        /// </summary>
        public iResponse ClearDeviceFaultState(DeviceFaultState deviceFaultState)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode ec = new iErrorCode();
            string header = "OCLEARERROR";
            int i = 0;
            while (true)
            {
                // The enum goes out as its integer text, for example LeakError as "1" and AllError
                // as "0".
                var ret = Execute(RWMark.Write, header, ((int)deviceFaultState).ToString());
                results.Add(ret);
                string res = string.Empty;
                if (AnalyseResult(out res, out ec, ret, header, 4, 3))
                {
                    if (res.Contains("OK"))
                        return new iResponse(results);
                    else
                        ec = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                {
                    break;
                }
                System.Threading.Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(results, ec);
        }

        /// <summary>
        /// Looks up a device fault code in FaultIDConverter.FaultDictionary. A code with no entry
        /// still produces an iErrorCode, only with an empty description.
        /// </summary>
        protected override iErrorCode GetDeviceErrorCode(string code)
        {
            if (FaultIDConverter.FaultDictionary.ContainsKey(code))
                return new iErrorCode(code, FaultIDConverter.FaultDictionary[code]);
            return new iErrorCode(code, string.Empty);
        }

        /// <summary>
        /// 判断设备是否存在，存在返回 True，不存在返回 False
        /// </summary>
        /// <returns></returns>
        public override bool IsExist()
        {
            // The device counts as present only when the version read succeeds and its text passes
            // isAPC. A failed read returns false rather than an error.
            iResponse<string> res = this.GetVersion();
            if (res.IsCorrect)
                if (this.isAPC(res.Result))
                    return true;
            return false;
        }

        /// <summary>
        /// Makes a single OTEST read with no retry. The error code from AnalyseResult is dropped,
        /// so a failed analysis and a reply without "OK" both give false.
        /// </summary>
        public override bool Test()
        {
            var header = "OTEST";
            var ret = Execute(RWMark.Read, header);
            var res = string.Empty;
            iErrorCode ec = null;
            if (AnalyseResult(out res, out ec, ret, header, 4, 3))
            {
                if (res.Contains("OK"))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Name is updated only on a successful type read. On failure the method returns an empty
        /// string and leaves Name as it was.
        /// </summary>
        public override string GetName()
        {
            var res = this.GetDevType();
            if (res.IsCorrect)
            {
                this.Name = res.Result;
                return res.Result;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// SN gets the same cache-on-success rule from the code read. A failure returns an empty
        /// string without clearing SN.
        /// </summary>
        public override string GetSN()
        {
            var res = this.GetCode();
            if (res.IsCorrect)
            {
                this.SN = res.Result;
                return res.Result;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// The check is case-insensitive and matches "APC" anywhere in the string, so "xapc-2"
        /// passes too. It expects a non-null string.
        /// </summary>
        public virtual bool isAPC(string versionPrefix)
        {
            if (versionPrefix.ToUpper().Contains("APC"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Applies the same substring test to the version's Prefix, which therefore must be
        /// non-null.
        /// </summary>
        public virtual bool isAPC(iVersion version)
        {
            if (version.Prefix.ToUpper().Contains("APC"))
                return true;
            else
                return false;
        }
    }
}

namespace Selbera.Comm.Data.APC
{
    /// <summary>
    /// APC设置和任务中参数变量定义
    /// </summary>
    #region
    //misc
    [System.Serializable]
    public enum SettingState
    {
        /// <summary>
        /// 无效
        /// </summary>
        Disable = 0,
        /// <summary>
        /// 有效
        /// </summary>
        Enable = 1,
    }

    /// <summary>
    /// Like several enums below, UnKnown = -1 sits outside the 0-based codes, and an integer cast
    /// never produces it on its own.
    /// </summary>
    [System.Serializable]
    public enum PumpPressureState
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,
        /// <summary>
        /// 正压
        /// </summary>
        Positive = 0,
        /// <summary>
        /// 负压
        /// </summary>
        Negative = 1,
        /// <summary>
        /// 保压
        /// </summary>
        Stop = 2
    }

    [System.Serializable]
    public enum PressureRate
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,
        High = 0,
        Middle = 1,
        Low = 2,
        LowLow = 3
    }

    [System.Serializable]
    public enum SelfTuneState
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,
        /// <summary>
        /// 失败
        /// </summary>
        Failed = 0,
        /// <summary>
        /// 成功
        /// </summary>
        Successed = 1,
        /// <summary>
        /// 自整中
        /// </summary>
        SelfTuning = 2
    }

    [System.Serializable]
    public enum BatteryOnlineState
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        /// <summary>
        /// 断电（放电）
        /// </summary>
        OFFline = 0,
        /// <summary>
        /// 通电（充电）
        /// </summary>
        Online = 1
    }
    //pchs
    [System.Serializable]
    public enum PressureRangeChangingState
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        OK = 0,
        /// <summary>
        /// 换档中
        /// </summary>
        Changing = 1
    }
    [System.Serializable]
    public enum PressureRangeState
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        High = 0,
        Low = 1,
    }

    //elecs
    [System.Serializable]
    public enum TaskInputingType
    { 
        UnKnown =-1,
        /// <summary>
        /// mA
        /// </summary>
        mA =0,
        /// <summary>
        /// 4－20mA输出 + 校准表输入_V
        /// </summary>
        Voltage =1,
        /// <summary>
        /// 4－20mA输出 +校准表开关输入
        /// </summary>
        Switch=2,
        /// <summary>
        /// mA，需要使用外插表
        /// </summary>
        Inputing=3,
        /// <summary>
        /// 内置压力模块
        /// </summary>
        InternalModule=4,
        /// <summary>
        /// 外置压力模块
        /// </summary>
        ExternalModule=5,
        /// <summary>
        /// HART
        /// </summary>
        HART=6
    }

    [System.Serializable]
    public enum TaskOutputingType
    { 
        UnKnown =-1,
        /// <summary>
        /// mA
        /// </summary>
        mA =0,
        /// <summary>
        /// 内置压力模块
        /// </summary>
        InternalModule =1,
        /// <summary>
        /// 外置压力模块
        /// </summary>
        ExternalModule=2
    }
    //keys
    [System.Serializable]
    public enum KeyValues
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,
        /// <summary>
        /// NULL sits at 99, away from the keypad codes. Codes 20 to 23 have no member, so casting
        /// those values gives unnamed enum values.
        /// </summary>
        NULL = 99,
        NUM0 = 0,
        NUM1 = 1,
        NUM2 = 2,
        NUM3 = 3,
        NUM4 = 4,
        NUM5 = 5,
        NUM6 = 6,
        NUM7 = 7,
        NUM8 = 8,
        NUM9 = 9,
        NEG = 10,
        DOT = 11,
        F1 = 12,
        F2 = 13,
        F3 = 14,
        F4 = 15,
        UP = 16,
        DOWN = 17,
        LEFT = 18,
        RIGHT = 19,
        HART = 24,
        STANDBY = 25,
        SETUP = 26,
        SAVE = 27,
        TASK = 28,
        VENT = 29,
        ENTER = 30,
        ESC = 31
    }
    //mrs
    [System.Serializable]
    public enum MeasureItem
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        MA = 0,
        V = 1,
        SW = 2,
        HPM = 3,
        LPM = 4,
        EPM = 5,
        HART = 6

    }

    [System.Serializable]
    public enum SourceItem
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        MA = 0,
        HPM = 1,
        LPM = 2,
        EPM = 3,
    }
    //dev
    public enum SwitchTypeMode
    { 
        Open=0,
        Closed=1
    }
    //mpt
    [System.Serializable]
    public enum DeviceModel
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,
        LP = 1,
        MP = 2,
        BP = 3,
        LLP = 4,
        HP = 5
    }
    //pcks
    [System.Serializable]
    public enum TaksType
    { 
        All=0,
        Dial=1,
        Digital=2,
        Transmitter=3,
        Switch=4,
        IP=5
    }
    //bpmanager
    [System.Serializable]
    public enum BPTaskType
    {
        /// <summary>
        /// Uknown = 7 is the only code with no alias below.
        /// </summary>
        All = 0,
        Digital = 1,
        Mercury = 2,
        Box = 3,
        PHeight = 4,
        Transmitter = 5,
        Switch = 6,
        Uknown = 7,
        // The consoles name the six task types in their own words (reports, as-found and
        // as-left views): the same device codes 1-6.
        DigitalBarograph = Digital, DigitalBarometer = Digital, regular = Digital, Linearity = Digital,
        MercuryBarometer = Mercury, MerBarometer = Mercury, transmitter = Mercury, Linearity_Temp = Mercury,
        AneroidBarometer = Box, AneBarometer = Box, pressureindicator = Box, Linearity_Temp_P = Box,
        Altimeter = PHeight, BPandCDGauge = PHeight, Linearity_Mercury = PHeight,
        Transmitters = Transmitter, PressureTransmitter = Transmitter, CommDevice = Transmitter, LinearityV2 = Transmitter,
        Switches = Switch, PressureSwitch = Switch, switc = Switch, StatusSwitch = Switch,
    }
    /// <summary>
    /// The aliases below share RoundTrip's value 1, so name-based display has the same ambiguity as
    /// in BPTaskType.
    /// </summary>
    [System.Serializable]
    public enum TaskProcessMode
    { 
        UnKnow=-1,
        OneWay=0,
        RoundTrip=1,
        Symmetric=2,
        // Names the consoles give the up-and-down stroke.
        Double = RoundTrip, Inner = RoundTrip, Bidirectional = RoundTrip, Transmitter = RoundTrip, TwoWay = RoundTrip
    }

    /// <summary>
    /// Numbering starts at 1, so default(ElectricalCalItem) is 0, which matches no member.
    /// </summary>
    [System.Serializable]
    public enum ElectricalCalItem
    {
        M_30mA=1,
        M_30V=2,
        S_22mA=3,
        M_7V=4
    }
    //BP
    [System.Serializable]
    public enum MeasureItem_BP
    { 
         /// <summary>
         /// The codes differ from MeasureItem. For example, SW is 3 here but 2 there, so the two
         /// enums cannot be cast into each other.
         /// </summary>
         UnKnown=-1,
         MA=0,
        _30V=1,
        _7V=2,
        SW=3,
        HART=4
    }
    /// <summary>
    /// MA is 1 here but 0 in SourceItem, so values from one enum must not be reused as the other.
    /// </summary>
    [System.Serializable]
    public enum SourceItem_BP 
    {
        UnKnown=-1,
        IPM=0,
        MA=1
    }
    /// <summary>
    /// GetDeviceFaultState and ClearDeviceFaultState move these values to and from the device as
    /// plain integers.
    /// </summary>
    [System.Serializable]
    public enum DeviceFaultState
    {
        UnKnown=-1,
        AllError=0,
        LeakError=1,
        PumpError=2,
        UnStable=3,
        TemperatureError=4,
        InletPressureNotCal=5,
        InletPressureError=6,
        HeatingShort=7,
        HeatingOpen=8,
        OvervoltageProtection=9,
        LowPower=10
    }
    #endregion
    /// <summary>
    /// APC装置任务结构体
    /// </summary>
    #region
    [System.Serializable]
    public struct aDateTime
    {
        /// <summary>
        /// With the default sequential layout, the ushort plus five bytes gives a 7-byte payload
        /// that is padded to 8 for ushort alignment, so raw copies of this struct carry one extra
        /// byte.
        /// </summary>
        public ushort Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Second;
    }

    #endregion
}
