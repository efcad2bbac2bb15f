/*
 * Declares the enums used by the data and device code: application and sensor kinds, measurement
 * functions, range gears, module and UI identifiers, scan states and several option lists. A
 * second namespace at the end holds the device-side enums, and the using directive makes them
 * visible in the first one. Several enums are byte-backed so each value fits in one byte. Some
 * give more than one name the same number, so converting a number back to a name is ambiguous for
 * them.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.LANTAFEN;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    /// 应用类型
    /// </summary>
    public enum ApplicationTypes
    {
        /// <summary>
        /// 校准SPRT
        /// </summary>
        SPRT = 0,
        /// <summary>
        /// 校准RTD
        /// </summary>
        RTD = 1,

        /// <summary>
        /// 校准TC
        /// </summary>
        TC = 2,

        /// <summary>
        /// The numbers 0 to 5 match the same-named members of SensorTypes. The numbers 6 to 10 are
        /// unused before SpaceTemperatureFieldTest.
        /// </summary>
        StandardTC = 3,

        /// <summary>
        /// 校准thermistor
        /// </summary>
        Thermistor = 4,
        /// <summary>
        /// 校准transmitter
        /// </summary>
        Transmitter = 5,

        /// <summary>
        /// 空间温度场HCCI稳定试验
        /// </summary>
        SpaceTemperatureFieldTest = 11,
        /// <summary>
        /// 转换开关
        /// </summary>
        Switch = 12,
        /// <summary>
        /// 温度场
        /// </summary>
        TemperatureField = 13,
        /// <summary>
        /// None is 999 rather than 0, so an ApplicationTypes field that is never assigned holds
        /// SPRT, not None.
        /// </summary>
        Sensor = 14,
        /// <summary>
        /// 未选中任何值
        /// </summary>
        None = 999
    }

    /// <summary>
    /// 整定方式
    /// </summary>
    public enum IssuanceType
    {
        /// <summary>
        /// 完整
        /// </summary>
        complete = 0,
        /// <summary>
        /// 简单
        /// </summary>
        simple = 1
    }

    /// <summary>
    /// 亮度显示方式
    /// </summary>
    public enum BrightnessType
    {
        /// <summary>
        /// 百分比
        /// </summary>
        Percentage = 0,
        /// <summary>
        /// 数值
        /// </summary>
        Value = 1
    }

    /// <summary>
    /// Voltage, Current, Resistance and Thermistor have the same numbers as in
    /// DIElectricalFunctionType, and PRT takes RTD's 3. Switch is 5 here but 101 there, so a switch
    /// value cannot be cast directly between the two enums.
    /// </summary>
    public enum FunctionType : byte
    {
        Voltage = 0,
        Current = 1,
        Resistance = 2,
        PRT = 3,
        Thermistor = 4,
        Switch = 5
    }

    /// <summary>
    /// 校准函数类型，包括完整校准和简易校准
    /// </summary>
    public enum CalScanFunction
    {
        V = 0x00,
        I = 0x01,
        R = 0x02,
        PRT = 0x03,
        RTC = 0x04,
        Cjc = 0x05,
        ADA = 0x06,
        ADC = 0x07,
        /// <summary>
        /// All is 0x63 (decimal 99), far above the single functions 0x00 to 0x07.
        /// </summary>
        All = 0x63
    }

    /// <summary>
    /// 校准扫描模式
    /// </summary>
    public enum CalScanMode
    {
        /// <summary>
        ///     采集设置
        /// </summary>
        APF = 0x00,

        /// <summary>
        /// After APF at 0x00, the members restart at 0x0A and run consecutively to Noise at 0x0F.
        /// </summary>
        ADC = 0x0A,

        ADCLiner = 0x0B,

        /// <summary>
        /// C# accepts the letter Ω in identifiers, so this and the next two ratio members compile
        /// as ordinary names.
        /// </summary>
        ADC400ΩRatio = 0x0C,

        ADC200ΩRatio = 0x0D,

        ADC100ΩRatio = 0x0E,

        Noise = 0x0F
    }

    /// <summary>
    /// 校准扫描量程
    /// </summary>
    public enum CalScanRange
    {
        /// <summary>
        /// Each measurement function restarts at 0, so many members share a value; for example,
        /// V_1, mA_1, kR_1 and PRT_400 all equal 1. Turning a number back into a name yields only
        /// one of them, so the function must be known separately.
        /// </summary>
        mV_100 = 0,
        V_1 = 1,
        V_10 = 2,
        V_50 = 3,

        uA_100 = 0,
        mA_1 = 1,
        mA_10 = 2,
        mA_100 = 3,

        R_100 = 0,
        kR_1 = 1,
        kR_10 = 2,
        kR_100 = 3,
        MR_1 = 4,
        MR_10 = 5,
        MR_100 = 6,

        PRT_100 = 0,
        PRT_400 = 1,
        PRT_4k = 2,

        Thermistor_10k = 0,
        Thermistor_100k = 1,
        Thermistor_1M = 2
    }

    /// <summary>
    /// Byte-backed, so a value can be cast directly to and from the byte Category of DIModuleInfo.
    /// </summary>
    public enum ModuleCategory : byte
    {
        FrontPanel = 0,//前面板
        Primary = 1,//主板
        Sencondary = 2//从板
    }

    /// <summary>
    /// This enum is int-backed, while DIFunctionSwitchChannelConfig stores its category as a byte,
    /// so a value needs an explicit cast when assigned there.
    /// </summary>
    public enum SwitchCategory
    {
        /// <summary>
        /// Only this member has a description attribute; Switch_NPN and Switch_PNP have none.
        /// </summary>
        [EnumDescription("SwitchCategory_DryContanct")]
        Switch = 0,
        Switch_NPN = 1,
        Switch_PNP = 2
    }

    /// <summary>
    /// The values 0 to 2 match CalScanRange PRT_100, PRT_400 and PRT_4k in order.
    /// </summary>
    public enum PRTGear : byte
    {
        R100ohm = 0,
        R400ohm = 1,
        R4000ohm = 2
    }

    /// <summary>
    /// 电阻档位
    /// </summary>
    public enum ResistanceGear : byte
    {
        /// <summary>
        /// The values 0 to 6 match CalScanRange R_100 through MR_100 in the same order.
        /// </summary>
        R100ohm = 0,
        R1Kohm = 1,
        R10Kohm = 2,
        R100Kohm = 3,
        R1Mohm = 4,
        R10Mohm = 5,
        R100Mohm = 6
    }

    public enum VoltageGear : byte
    {
        /// <summary>
        /// The values 0 to 3 match CalScanRange mV_100, V_1, V_10 and V_50.
        /// </summary>
        U100mV = 0,
        U1V = 1,
        U10V = 2,
        U50V = 3
    }

    public enum CurrentGear : byte
    {
        /// <summary>
        /// The values 0 to 3 match CalScanRange uA_100, mA_1, mA_10 and mA_100.
        /// </summary>
        I100uA = 0,
        I1mA = 1,
        I10mA = 2,
        I100mA = 3
    }

    /// <summary>
    /// Has four bands, 0 to 3, while CalScanRange lists only three thermistor ranges, 0 to 2.
    /// </summary>
    public enum ThermistorGear : byte
    {
        R0_10Kohm = 0,
        R10_40Kohm = 1,
        R40_100Kohm = 2,
        R100Kohm_1Mohm = 3
    }

    /// <summary>
    /// The default value 0 is Voltage, not None, so an unassigned field reads as a voltage
    /// function.
    /// </summary>
    public enum DIElectricalFunctionType : byte
    {
        Voltage = 0,
        Current = 1,
        Resistance = 2,
        RTD = 3,
        Thermistor = 4,
        /// <summary>
        /// None takes 255, the top of the byte range. The members declared after it start at 100,
        /// leaving 5 to 99 unused.
        /// </summary>
        None = 255,
        TC = 100,
        Switch = 101,
        /// <summary>
        /// 基于SPRT
        /// </summary>
        SPRT = 102,
        /// <summary>
        ///  电压变送器
        /// </summary>
        VoltageTransmitter = 103,
        /// <summary>
        ///  电流变送器输出
        /// </summary>
        CurrentTransmitter = 104,
        /// <summary>
        ///  标准热电偶
        /// </summary>
        StandardTCSensor = 105,
        /// <summary>
        /// RTD_CVD
        /// </summary>
        RTDCVDSensor = 106,
        /// <summary>
        /// 标准电阻
        /// </summary>
        StandardResistance = 110

    }

    public enum UIFunctionType
    {
        Dual = 0,
        DMM = 1,
        SCMM = 2,
        SConn = 3,
        DAQ = 4,
        Setup = 5,
        Apps = 6
    }

    public enum ModuleIndex
    {
        InFront = 0,
        InSide = 1,
        OutSideFirst = 2,
        OutSideSecond = 3,
        OutSideThird = 4
    }

    /// <summary>
    /// Backed by ushort because Medium and Slow, 1000 and 4000, do not fit in a byte.
    /// </summary>
    public enum NPLCType : ushort
    {
        Fast = 100,
        Medium = 1000,
        Slow = 4000
    }

    [ProtoContract]
    public enum SensorTypes
    {
        /// <summary>
        /// None is 10 and listed first, but the default value 0 is SPRT.
        /// </summary>
        None = 10,
        SPRT = 0,
        RTD = 1,
        TC = 2,
        StandardTC = 3,
        Thermistor = 4,
        Transmitter = 5
    }

    /// <summary>
    /// 91协议中数据传输类型
    /// </summary>
    public enum ChannelInfoType
    {
        /// <summary>
        /// Starts at 0x01, so the default value 0 matches no member.
        /// </summary>
        ChannelInfo1 = 0x01,
        ChannelInfo2 = 0x02,
        ChannelInfo3 = 0x03
    }

    /// <summary>
    /// 计算器的的角编辑器使用人。
    /// </summary>
    public enum RoleType
    {
        F = 0, U = 1, All = 2
    }

    /// <summary>
    /// 程序功能
    /// </summary>
    public enum ProgramFunction
    {
        BadPixel = 0,//坏点修复
        Touch = 1,//触摸检测
        Speaker = 2,//扬声器检测
        LAN = 3,//LAN接口检测
        Wifi = 4,//WiFi模块检测
        ABButton = 5,//AB按键
        USBPrincipal = 6,//USB主机口
        BLE = 7//蓝牙模
    }




    [Serializable]
    public enum ProjectType
    {
        /// <summary>
        /// The numbers 1 to 3 are unused between ALL and WLAN.
        /// </summary>
        ALL = 0, 
        WLAN = 4, //预留WLAN 不用了用BLE。
        BLE = 5, //蓝牙
    }

    public enum CompanyName
    {
        Unknow = 0,
        ConST = 1,
        Telveria = 2

    }

    /// <summary>
    /// The members get the implicit values 0 and 1, so an unassigned state reads as
    /// CalibrationFailure.
    /// </summary>
    public enum CalibrationSate
    {
        CalibrationFailure,
        CalibrationSuccess
    }

    public enum ReleaseCategory
    {
        /// <summary>
        /// 默认不升级
        /// </summary>
        Unknow = 0,
        /// <summary>
        /// 全功能固件  ， 对应 release 文件中的“update_nor.bin”
        /// </summary>
        UniversalVersion = 1,
        /// <summary>
        /// 精简版固件， 对应release 文件中的 update_mini.bin
        /// </summary>
        SimplifiedVerison = 2,
        /// <summary>
        /// ConST685-H专用程序包 update_nor.bin
        /// </summary>
        ConST685_H = 3

    }

    public enum SystemThemeModel
    {
        Unknow = 0,
        Dark = 1,
        Light = 2
    }
}

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// SPRT高低温校准点
    /// </summary>
    public enum SRPT_HR_Type
    {
        /// <summary>
        /// The numbers run downward in declaration order, from A11 at 5 to A6B6C6DW660_323 at 0, so
        /// sorting by value reverses the listed order.
        /// </summary>
        [EnumDescription("A11")]
        A11 = 5,
        [EnumDescription("A10")]
        A10 = 4,
        [EnumDescription("A9B9")]
        A9B9 = 3,
        [EnumDescription("A8B8")]
        A8B8 = 2,
        [EnumDescription("A7B7C7")]
        A7B7C7 = 1,
        [EnumDescription("A6B6C6DW660_323")]
        A6B6C6DW660_323 = 0
    }

    /// <summary>
    /// SPRT低温校准点
    /// </summary>
    public enum SPRT_LR_Type
    {
        /// <summary>
        /// None is 2, so an unassigned value reads as A4B4.
        /// </summary>
        [EnumDescription("A4B4")]
        A4B4 = 0,
        [EnumDescription("A5B5")]
        A5B5 = 1,
        [EnumDescription("None")]
        None = 2
    }

    /// <summary>
    /// These numbers differ from SensorTypes and DIElectricalFunctionType: TC is 4 here, 2 in
    /// SensorTypes and 100 in DIElectricalFunctionType. A value therefore cannot be cast between
    /// them.
    /// </summary>
    public enum SensorType
    {
        Unkown = 0,//未知
        NTCSensor = 1,//NTC测头
        RTDCVDSensor = 2,//RTD_CVD测头
        SPRTSensor = 3,//SPRT测头
        TC = 4,//TC热电偶
        ITS_SR5Sensor = 5,//ITS_SR5测头
        StandardTCSensor = 6,//标准热电偶，效准专家用到
        RTDSensor = 10,//RTD测头
        NTC_SH1Sensor = 11,//NTC_SH1测头
        NTC_SH2Sensor = 12,//NTC_SH2测头
        PTCSensor = 20,//PTC测头
        TCBStandardSensor = 60,//TCB标准B型热电偶效准专家用到
        TCSStandardSensor = 61,//TCS标准S型热电偶效准专家用到
        CurrentTransmitter = 100,//电流变送器
        VoltageTransmitter = 101,//电压变送器
        RS = 102,//标电	
        Pressure = 110,//压力
        Humidity = 111,//湿度
    }

    public enum StandardTCType
    {
        A_B_C = 0,
        Zn_Al_Cu = 1,
        Zn_Sb_Cu = 2
    }

    public enum FuncType
    {
        /// <summary>
        /// 无算法
        /// </summary>
        None = 0,
        /// <summary>
        ///线性
        /// </summary>
        [EnumDescription("Xfunc_Linear")]
        Linear = 1,
        //开根号
        [EnumDescription("Xfunc_SquareRoot")]
        SquareRoot = 2,
        //平方
        [EnumDescription("Xfunc_Square")]
        Square = 3

    }

    public enum InputType
    {
        [EnumDescription("LANTAFEN_Sensor_HumidityTransducer")]
        Humidity = 0,
        [EnumDescription("LANTAFEN_Sensor_PressureTransducer")]
        Pressure = 1,
        [EnumDescription("Setup_ItemNone")]
        Other = 2
    }

    public enum OutputType
    {
        [EnumDescription("Voltage_Transmitter")]
        Voltage = 0,
        [EnumDescription("Current_Transmitter")]
        Current = 1
    }

    public enum InstrumentType
    {
        SensorUUT = 0,
        TransmitterUUT = 1,
        RS = 2,
    }

    public enum DAQScanState
    {
        PrepareScan = 0,
        ManualScan = 1,
        Scanning = 2,
        PauseScan = 3,
        StopScan = 4,
        FinishScan = 5,
        /// <summary>
        /// Start, Pause and Stop equal Scanning (2), PauseScan (3) and StopScan (4). ToString on
        /// such a value may give either name of a pair, and a switch cannot list both names of a
        /// pair as separate cases.
        /// </summary>
        Start = Scanning,
        Pause = PauseScan,
        Stop = StopScan
    }

    /// <summary>
    /// The combined comparisons use 11 and 12, leaving 3 to 10 unused.
    /// </summary>
    public enum MathCompare
    {
        Equal = 0,
        Greater = 1,
        Less = 2,
        GreaterOrEqual = 11,
        LessOrEqual = 12
    }

    /// <summary>
    /// 文件数据标志
    /// </summary>
    public enum FileWriteType : int
    {
        /// <summary>
        /// The int base is written out explicitly, though it is already the default for an enum.
        /// </summary>
        APPend = 0x00,
        TRUNcate = 0x01
    }
}
