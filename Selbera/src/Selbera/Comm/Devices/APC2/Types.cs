// The APC2 enums that 011 uses and does not declare, written from their callers (011). The numeric
// values are the codes APC2 replies carry where 011 casts a reply number to the enum
// (stubs/devices/README.md, section APC2).
using System;

namespace Selbera.Comm.Devices.APC2
{
    /// <summary>
    /// 控压方式：0 快速，1 标准，2 自定义。
    /// </summary>
    [Serializable]
    public enum ControlMode
    {
        /// <summary>
        /// None at -1 lies outside the control codes 0 to 2, so no device code maps onto it.
        /// </summary>
        None = -1,
        Fast = 0,
        Standard = 1,
        Custom = 2
    }
}

namespace Selbera.Comm.Devices.APC2.Data
{
    /// <summary>
    /// 控制器工作模式（SCPI "PRESsure:CONTrol:MODE"）。
    /// </summary>
    [Serializable]
    public enum DevicePressureControlMode
    {
        UnKnown = -1,
        MEASURE = 0,
        CONTROL = 1,
        VENT = 2,
        EXHAUST = 3
    }

    /// <summary>
    /// 电测量功能：回复中的代码 1..6。
    /// </summary>
    [Serializable]
    public enum ElectricMeasureFunction
    {
        /// <summary>
        /// SetMeasureFunction sends (int)function as the command argument, so these numbers are
        /// what goes on the wire and renumbering a member changes the command sent; NONE would send
        /// 0.
        /// </summary>
        NONE = 0,
        CURR = 1,
        VOL = 2,
        MVOL = 3,
        SW = 4,
        HART = 5,
        PA = 6
    }

    /// <summary>
    /// 电输出功能：回复中的代码 1..3。
    /// </summary>
    [Serializable]
    public enum ElectricSourceFunction
    {
        /// <summary>
        /// SetSourceFunction also sends the integer value, so mA goes out as
        /// "CONF:SRC&lt;channels&gt; 1\n" and V2 as "CONF:SRC&lt;channels&gt; 3\n".
        /// </summary>
        None = 0,
        mA = 1,
        V = 2,
        V2 = 3
    }

    /// <summary>
    /// 电输出斜坡状态：0 无，1 停止，2 运行。
    /// </summary>
    [Serializable]
    public enum ElectricSourceRampState
    {
        None = 0,
        Stop = 1,
        Running = 2
    }

    [Serializable]
    public enum ElectricMeasureItem
    {
        /// <summary>
        /// These values are not the device's reply codes. GetMeasureMode maps the reply through a
        /// switch, so reply "0" gives Item_measV5 (4) and reply "8" gives Item_measMAH (0). Unknow
        /// is what an unlisted code leaves. Casting a reply number to this enum would pick the
        /// wrong item.
        /// </summary>
        Unknow = -1,
        Item_measMAH = 0,
        Item_measMAL = 1,
        Item_measMAHP = 2,
        Item_measMALP = 3,
        Item_measV5 = 4,
        Item_measV12 = 5,
        Item_measV30 = 6,
        Item_measMV = 7,
        Item_measSW = 8,
        Item_measSWP = 9,
        Item_measSWN = 10,
        Item_measHart_InPInR = 11,
        Item_measHart_InPOutR = 12,
        Item_measHart_OutPInR = 13,
        Item_measHart_OutPOutR = 14,
        Item_measProfiBus = 15
    }

    [Serializable]
    public enum ElectricSourceItem
    {
        /// <summary>
        /// GetSourceMode and GetElectricSourceItemInfo also map replies by switch rather than by
        /// cast. Reply "0" gives VoltageSource (4), and reply "3" gives
        /// HighRangeCurrentSourceInPower (0).
        /// </summary>
        Unknow = -1,
        HighRangeCurrentSourceInPower = 0,
        HighRangeCurrentSourceOutPower = 1,
        LowRangeCurrentSourceInPower = 2,
        LowRangeCurrentSourceOutPower = 3,
        VoltageSource = 4,
        PowerSupply = 5
    }

    /// <summary>
    /// 控制板的控压量程：0 内部高压，1 内部低压，2 自动。
    /// </summary>
    [Serializable]
    public enum ControlRangeModel
    {
        IPMH = 0,
        IPML = 1,
        Auto = 2
    }

    [Serializable]
    public enum ControlDataModel
    {
        Normal = 0,
        Cal = 1,
        Power = 2,
        Temperature = 3,
        Current = 4
    }

    [Serializable]
    public enum AtmosPressureRef
    {
        Inner = 0,
        External = 1
    }

    [Serializable]
    public enum OnLinePressureModelType
    {
        SystemHigh = 0,
        InterHighPressure = 1,
        InterLowPressure = 2,
        ExternalAPressure = 3,
        ExternalBPressure = 4
    }

    [Serializable]
    public enum CalibrationMode
    {
        Manufacturer = 0,
        User = 1
    }

    [Serializable]
    public enum CalibrationItem
    {
        mA = 0,
        V = 1,
        mV = 2
    }

    [Serializable]
    public enum CalFunction
    {
        Pressure = 0,
        Atmos = 1,
        Electric = 2
    }

    [Serializable]
    public enum CalType
    {
        Zero = 0,
        Span = 1,
        Linear = 2
    }

    [Serializable]
    public enum CalibrationSensorStateTest
    {
        /// <summary>
        /// The numbering differs from YYSensorStateTest, where Complete is 0, and from
        /// SelfTuningTestType, where 0 means in progress. Here UnStart is 0 and Complete is 2, so
        /// values must not be cast from one of these enums to another.
        /// </summary>
        UnKnown = -1,
        UnStart = 0,
        Process = 1,
        Complete = 2,
        Failed = 3
    }

    [Serializable]
    public enum DeviceModelEnum
    {
        /// <summary>
        /// ModelLimitSetting.Parse accepts a model number only when Enum.IsDefined holds. With this
        /// single member, any reply whose model field is not 0 fails the parse.
        /// </summary>
        ConST811A_7M = 0
    }

    [Serializable]
    public enum CheckType
    {
        All = 0,
        Pressure = 1,
        Electric = 2,
        Power = 3
    }

    [Serializable]
    public enum CheckDo
    {
        Stop = 0,
        Start = 1
    }

    [Serializable]
    public enum CheckState
    {
        Unknown = -1,
        Unchecked = 0,
        Checked = 1
    }

    [Serializable]
    public enum PumpTestState
    {
        Unknown = -1,
        Idle = 0,
        Running = 1,
        Passed = 2,
        Failed = 3
    }

    [Serializable]
    public enum PowerType
    {
        /// <summary>
        /// The enum values are not the wire codes. GetPowerType reads "1" as Adapter (0) and "0" as
        /// Battery (1). GetHartMeasurementType reuses this enum: it reads "1" as Adapter and any
        /// other non-empty reply as Battery, and its setter sends Adapter as "1" and Battery as
        /// "0".
        /// </summary>
        Unknow = -1,
        Adapter = 0,
        Battery = 1
    }

    [Serializable]
    public enum FilterType
    {
        None = 0,
        FirstOrder = 1,
        Average = 2,
        MovingAveraging = 3,
        Equals = 4
    }

    [Serializable]
    public enum FileWriteType
    {
        TRUNcate = 0,
        APPend = 1
    }

    [Serializable]
    public enum FileCheckType
    {
        MD5 = 0,
        CKSUm = 1,
        CRC = 2
    }

    [Serializable]
    public enum FunctionType
    {
        Pressure = 0,
        Electric = 1,
        Hart = 2,
        PA = 3
    }

    [Serializable]
    public enum FormShowType
    {
        Main = 0,
        Control = 1,
        Measure = 2
    }

    [Serializable]
    public enum BrightnessType
    {
        Screen = 0,
        Keyboard = 1
    }

    [Serializable]
    public enum CompanyName
    {
        ConST = 0,
        Telveria = 1
    }

    [Serializable]
    public enum KeyEnum
    {
        Unknow = -1
    }

    [Serializable]
    public enum DensityType
    {
        Water = 0,
        Oil = 1,
        Custom = 2
    }

    [Serializable]
    public enum PreWho
    {
        Pump = 0,
        Valve = 1
    }

    [Serializable]
    public enum PAProcessItem
    {
        PV = 0,
        SV = 1,
        TV = 2,
        FV = 3
    }

    [Serializable]
    public enum CommandUnitStatus
    {
        Value = 0,
        Display = 1
    }

    /// <summary>
    /// 数据管理器的数据类型（SCPI "DATamanager:...  &lt;type&gt;"，按名称发送）。
    /// </summary>
    [Serializable]
    public enum DataType
    {
        BreatherValveData = 0
    }

    /// <summary>
    /// 数据管理器中一条数据的内容（按名称发送）。
    /// </summary>
    [Serializable]
    public enum DataContentType
    {
        Data = 0,
        Thumbnail = 1
    }
}

namespace Selbera.Comm.Devices.APC2.Data
{
    /// <summary>
    /// 控制器自整定状态（SCPI "CALibration:SELFtuning:STATe?" 回复 "&lt;状态&gt;,&lt;进度%&gt;"）。
    /// </summary>
    [Serializable]
    public class SelfTuningData
    {
        /// <summary>
        /// The class holds no parsing of its own; State and Progress are set only through their
        /// public setters.
        /// </summary>
        public int State { get; set; }
        public double Progress { get; set; }
    }
}
