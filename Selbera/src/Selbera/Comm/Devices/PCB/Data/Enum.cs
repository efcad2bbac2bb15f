/*
 * Defines the enums shared by the board communication code, mostly named codes whose integer
 * values matter when cast to or from raw numbers. Several sets describe the same ideas with
 * different numbering, such as the two language lists, the calibration and test project codes, and
 * the HART variable lists. Conversions between them must go by name, not by integer cast. Many
 * entries also carry a string through the EnumDescription attribute.
 */
using System;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// Starts at en_US = 0, while MachineLanguages starts with Unknow = 0 and puts en_US at 2, so
    /// casting AvailableLanguagesPack.en_US to MachineLanguages yields Unknow; only zh_CN = 1 lines
    /// up in both.
    /// </summary>
    public enum AvailableLanguagesPack
    {
        en_US = 0,
        zh_CN = 1,
        de_DE = 2,
        fr_FR = 3,
        es_ES = 4,
        pt_PT = 5,
        it_IT = 6,
        ja_JP = 7,
        /// <summary>
        /// Un_Know is 8, the last value, not 0, so a zero-initialized field reads as en_US rather
        /// than Un_Know.
        /// </summary>
        Un_Know = 8
    }

    /// <summary>
    /// Codes skip 6–7 and 10–17, so an integer in those ranges casts to an unnamed value. The
    /// shared numbers in TestProjectCode name a channel one lower: 0 is Ch2MAMeasure here but
    /// Ch1MAMeasure there.
    /// </summary>
    public enum CalibrationChannelCodeEnum : int
    {

        Ch2MAMeasure = 0,//通道2 mA 测量
        Ch3MAMeasure = 1,//通道3 mA 测量
        ChATCMVMeasure = 2,//通道A TC 测量
        ChBTCMVMeasure = 3,//通道B TC 测量
        ChATCCoolEndMeasure = 4,//通道A TC 冷端测量
        ChBTCCoolEndMeasure = 5,//通道B TC 冷端测量
        Ch4MVMeasure = 8,//L核心板4通道mV测量
        Ch5MVMeasure = 9,//L核心板5通道mV测量
        Ch1StdMV75Measure = 18,
        Ch2DryContactSwitch = 19,
        Ch3DryContactSwitch = 20,
        Ch2Hart = 21,
        Ch3Hart = 22,
        Ch2V12Measure = 23,
        Ch3V12Measure = 24,
        Ch2V30Measure = 25,
        Ch3V30Measure = 26,
        Ch2NPNSwitch = 27,
        Ch3NPNSwitch = 28,
        Ch2PNPSwitch = 29,
        Ch3PNPSwitch = 30,
        Ch2WetContactSwitch = 31,
        Ch3WetContactSwitch = 32,
        Ch2MVMeasure = 33,
        Ch3MVMeasure = 34,
        Ch1StdMV19Measure = 35,
        /// <summary>
        /// EndDiagnostic is 0xff (255), well past the highest measurement code 35, so it cannot
        /// collide with them.
        /// </summary>
        EndDiagnostic = 0xff
    }

    /// <summary>
    /// Explicit single-byte codes; StageClose is 0, so an unset stage reads as closed.
    /// </summary>
    public enum CalibrationStage
    {
        StageClose = 0x00,
        StageOne = 0x01,
        StageTwo = 0x02
    }

    /// <summary>
    /// StateClose is 0 and StateError 3; any other integer casts to an unnamed state rather than
    /// failing.
    /// </summary>
    public enum CalibrationState
    {
        StateClose = 0x00,
        StateRuning = 0x01,
        StateComplete = 0x02,
        StateError = 0x03
    }

    /// <summary>
    /// Implicit values EXT = 0 through CH4 = 4; ChannelGroup numbers the same five positions from
    /// 1.
    /// </summary>
    public enum ChannelEnum
    {
        EXT,
        CH1,
        CH2,
        CH3,
        CH4
    }

    /// <summary>
    /// ON is 0, so an uninitialized ClearZeroState reads as ON, not OFF.
    /// </summary>
    public enum ClearZeroState
    {
        ON,
        OFF
    }

    //一键制冷制热
    public enum CoolingControlModeEnum
    {
        /// <summary>
        /// Conventional = 0 and Fast = 1 are implicit and Unkown is pinned to 2, so a member
        /// inserted before Unkown would also get 2 and duplicate it.
        /// </summary>
        Conventional,
        Fast,
        Unkown = 2
    }

    /// <summary>
    /// None is -1, which puts Positive at 0 and makes it the default. VoltagePlusMinus uses None =
    /// 0, so DirectionOfCurrent.Positive (0) cast to it gives None.
    /// </summary>
    public enum DirectionOfCurrent
    {
        None = -1,
        Positive,
        Negative
    }

    //内部通道类型（PCB Board）
    public enum ElectricityItemType
    {
        /// <summary>
        /// Values None = 0 through HART = 6 follow declaration order, so reordering or inserting
        /// members renumbers every later one.
        /// </summary>
        None,//None
        CURRent,//Standard mA Source
        SWITch,//Dry Contact Switch
        RTD,   //Standard R4K Source
        TC,    //Standard TC Source
        Volt,//Standard mV Source
        HART//HART
    }

    /// <summary>
    /// Starts at CST = 1 with Custom = 2; no member is 0, so an unset field holds an unnamed value.
    /// </summary>
    public enum ExternalStandardSensorType
    {
        CST = 1,//标准器
        Custom//自定义
    }

    public enum FanSpeed
    {
        /// <summary>
        /// Close = 0, HalfSpeed = 1, FullSpeed = 2; the number rises with speed, so comparisons
        /// such as &gt;= HalfSpeed work on the raw value.
        /// </summary>
        Close = 0,
        HalfSpeed,
        FullSpeed
    }

    public enum FileWriteType
    {
        APPend,
        TRUNcate
    }

    [Serializable]
    public enum FunctionType
    {
        ALL,
        HART,
        TASK,
        ELECTRIC,
        WLAN,
        BLE
    }

    [Serializable]
    public enum HartProcessItem
    {
        /// <summary>
        /// UnKnown takes 0 so PV starts at 1. RequestChannelValueType starts PV at 0, so
        /// RequestChannelValueType.SV (1) cast to this enum gives PV, not SV.
        /// </summary>
        UnKnown = 0,
        PV = 1,			//	Primary variable
        AO = 2,			//	Analog output
        Percent = 3,		//	Percent of range
        SV = 4,			//	Secondary variable
        TV = 5,			//	Tertiary variable
        FV = 6,			//	Fourth variable
        LoopCurrent = 7	//	Loop current
    }

    /// <summary>
    /// Same three names as SearchState in reverse numeric order: HartSelectState.Start is 2, which
    /// cast to SearchState gives Zero.
    /// </summary>
    public enum HartSelectState
    {
        Zero,
        Stop,
        Start
    }

    public enum MachineLanguages
    {
        Unknow = 0,
        zh_CN = 1,		// 简体中文
        en_US = 2,			// American
        de_DE = 3,			// German
        fr_FR = 4,			// French
        es_ES = 5,			// Spanish
        pt_PT = 6,			// Portuguese
        it_IT = 7,			// Italian
        ja_JP = 8,			// Japanese
        /// <summary>
        /// en_JM = 9 and es_EC = 10 have no counterpart in AvailableLanguagesPack.
        /// </summary>
        en_JM = 9,
        es_EC = 10
    }

    /// <summary>
    /// Equal, Greater and Less take 0–2, then numbering jumps to GreaterOrEqual = 11 and
    /// LessOrEqual = 12, leaving 3–10 unnamed.
    /// </summary>
    public enum MathCompare
    {
        Equal,
        Greater,
        Less,
        GreaterOrEqual = 11,
        LessOrEqual
    }

    /// <summary>
    /// Codes 0x00 to 0x20 (0 to 32) run without gaps, while CloseMeasureItem sits far outside at
    /// 0xFFFF (65535).
    /// </summary>
    public enum MeasureItem
    {
        CH1Measure_mA = 0x00,
        CH2Measure_mA = 0x01,
        CH1Measure_TC = 0x02,
        CH2Measure_TC = 0x03,
        CH1Measure_TCCold = 0x04,
        CH2Measure_TCCold = 0x05,          //（内部温度，精度±0.5℃）
        CH1Measure_2WireResistance_400 = 0x06,
        CH2Measure_2WireResistance_400 = 0x07,
        CH1Measure_3WireResistance_400 = 0x08,
        CH2Measure_3WireResistance_400 = 0x09,
        CH1Measure_4WireResistance_400 = 0x0A,
        CH2Measure_4WireResistance_400 = 0x0B,
        CH1Measure_2WireResistance_4K = 0x0C,
        CH2Measure_2WireResistance_4K = 0x0D,
        CH1Measure_3WireResistance_4K = 0x0E,
        CH2Measure_3WireResistance_4K = 0x0F,
        CH1Measure_4WireResistance_4K = 0x10,
        CH2Measure_4WireResistance_4K = 0x11,
        Measure_RTDResistance = 0x12,    //（内部温度，精度±0.5℃）
        CH1Measure_Switch = 0x13,
        CH2Measure_Switch = 0x14,
        CH1Measure_Hart = 0x15,
        CH2Measure_Hart = 0x16,
        CH1Measure_12Voltage = 0x17,
        CH2Measure_12Voltage = 0x18,
        CH1Measure_30Voltage = 0x19,
        CH2Measure_30Voltage = 0x1A,
        CH1Measure_SwitchNPN = 0x1B,
        CH2Measure_SwitchNPN = 0x1C,
        CH1Measure_SwitchPNP = 0x1D,
        CH2Measure_SwitchPNP = 0x1E,
        CH1Measure_SwitchVoltage = 0x1F,
        CH2Measure_SwitchVoltage = 0x20,
        CloseMeasureItem = 0xFFFF  //关闭测量项
    }

    //the attributes of Program
    public enum ProgramFunction
    {
        BadPixel,
        Touch,
        Speaker
    }

    public enum RequestChannelValueType
    {
        /// <summary>
        /// PV is 0 here but 1 in HartProcessItem, so the two are not interchangeable by integer
        /// cast.
        /// </summary>
        PV = 0,
        SV,
        TV,
        FV
    }

    public enum SPRT_LR_Type
    {
        [EnumDescription("A4B4")]
        A4B4 = 0,
        [EnumDescription("A5B5")]
        A5B5 = 1
    }

    /// <summary>
    /// Declared from A11 = 5 down to A6B6C6DW660_323 = 0, so declaration order is the reverse of
    /// numeric order and the default value is the last member listed.
    /// </summary>
    public enum SRPT_HR_Type
    {
        [EnumDescription("A11")]
        A11 = 5,        //10 mOhms Standard (A11) 
        [EnumDescription("A10")]
        A10 = 4,        //25.5 mOhms Standard(A10)
        [EnumDescription("A9B9")]
        A9B9 = 3,       //0.25 Ohms Standard(A9 & B9)
        [EnumDescription("A8B8")]
        A8B8 = 2,		//1.25 Ohms Standard (A8 & B8)
        [EnumDescription("A7B7C7")]
        A7B7C7 = 1,       //10 Ohms Standard(A7,B7 & C7)
        [EnumDescription("A6B6C6DW660_323")]
        A6B6C6DW660_323 = 0,//25.5 Ohms standard(A6, B6, C6)  DW660~DW723
    }
    /// <summary>
    /// Values 0 to 18 follow declaration order, with R400 and R4k taking 0 and 1 ahead of the named
    /// sensor types.
    /// </summary>
    public enum RTDSensorTypeList
    {
        [EnumDescription("400Ω")]
        R400 = 0,
        [EnumDescription("4kΩ")]
        R4k = 1,
        [EnumDescription("Pt100(385)")]
        Pt100_385 = 2,
        [EnumDescription("Pt10(385)")]
        Pt10_385 = 3,
        [EnumDescription("Pt50(385)")]
        Pt50_385 = 4,
        [EnumDescription("Pt200(385)")]
        Pt200_385 = 5,
        [EnumDescription("Pt400(385)")]
        Pt400_385 = 6,
        [EnumDescription("Pt1000(385)")]
        Pt1000_385 = 7,
        [EnumDescription("Pt25(385)")]
        Pt25_385 = 8,
        [EnumDescription("Pt100(3916)")]
        Pt100_3916 = 9,
        [EnumDescription("Pt100(3926)")]
        Pt100_3926 = 10,
        [EnumDescription("Pt100(391)")]
        Pt100_391 = 11,
        [EnumDescription("Cu100(428)")]
        Cu100_428 = 12,
        [EnumDescription("Cu50(428)")]
        Cu50_428 = 13,
        [EnumDescription("Cu10(427)")]
        Cu10_427 = 14,
        [EnumDescription("Ni100(617)")]
        Ni100_617 = 15,
        [EnumDescription("Ni100(618)")]
        Ni100_618 = 16,
        [EnumDescription("Ni120(672)")]
        Ni120_672 = 17,
        [EnumDescription("Ni1000")]
        Ni1000 = 18
    }
    /// <summary>
    /// Unknown = -1 pushes UnRelation to 0, so an unset Relation reads as UnRelation, not Unknown.
    /// </summary>
    public enum Relation
    {
        Unknown = -1,
        UnRelation,
        Relation
    }

    /// <summary>
    /// Values equal the minutes named (M5 = 5). NEVER is -1 and no member is 0, so a
    /// zero-initialized field is unnamed.
    /// </summary>
    public enum ScreenSaverTime
    {
        NEVER = -1,
        M1 = 1,
        M5 = 5,
        M10 = 10,
        M30 = 30,
        M60 = 60
    }

    [Serializable]
    public enum SearchState
    {
        Start,
        Stop,
        Zero
    }

    /// <summary>
    /// Implicit values UUT = 0 to SMART = 6, unrelated to the explicit codes in SensorType.
    /// </summary>
    public enum SenorTypes
    {
        UUT,
        SPRT,
        RTD,
        CVD,
        NTC,
        NTC_SH2,
        SMART
    }

    /// <summary>
    /// Codes are explicit and sparse (0x01–0x05, 0x0A–0x0C, 0x14, 0x3C–0x3E), so only these numbers
    /// map to named members; Unkown = 0 is the default.
    /// </summary>
    public enum SensorType
    {
        Unkown = 0x00,
        [EnumDescription("Temperature_Sensor_NTC")]
        NTCSensor = 0x01,
        [EnumDescription("Temperature_Sensor_RTDCVD")]
        RTDCVDSensor = 0x02,
        [EnumDescription("Temperature_Sensor_SPRT")]
        SPRTSensor = 0x03,
        [EnumDescription("Temperature_Sensor_TC")]
        TC = 0x04,
        [EnumDescription("Temperature_Sensor_ITS_SR5")]
        ITS_SR5Sensor = 0x5,
        [EnumDescription("Temperature_Sensor_RTD")]
        RTDSensor = 0x0A,
        [EnumDescription("Temperature_Sensor_NTC_Steinhart-Hart1")]
        NTC_SH1Sensor = 0x0B,
        [EnumDescription("Temperature_Sensor_NTC_Steinhart-Hart2")]
        NTC_SH2Sensor = 0x0C,
        [EnumDescription("Temperature_Sensor_PTC")]
        PTCSensor = 0x14,
        [EnumDescription("Temperature_Sensor_STCS")]
        TCBStandardSensor = 0x3C,
        [EnumDescription("Temperature_Sensor_STCB")]
        TCSStandardSensor = 0x3D,
        [EnumDescription("Temperature_Sensor_PolynomStandardSensor")]
        TCPolynomStandardSensor = 0x3E
    }

    public enum  StandardTCType
    {
        A_B_C,
        Zn_Al_Cu,
        Zn_Sb_Cu,
        Polynomial,
    }

    [Serializable]
    public enum StartupLogosModel
    {
        Telveria,
        ConST
    }

    //选中的是皮肤文件保存的皮肤顺序（非字典顺序）
    public enum SystemThemeModel
    {
        Unknow = 0,
        Dark,        //暗黑皮肤
        Light        //明亮皮肤
    }

    /// <summary>
    /// Values 0 to 15 follow declaration order; the last, mV = 15, carries the description mV
    /// rather than a type letter.
    /// </summary>
    public enum TCSensorTypeList
    {
        [EnumDescription("S")]
        TC_S = 0,
        [EnumDescription("R")]
        TC_R = 1,
        [EnumDescription("B")]
        TC_B = 2,
        [EnumDescription("K")]
        TC_K = 3,
        [EnumDescription("N")]
        TC_N = 4,
        [EnumDescription("E")]
        TC_E = 5,
        [EnumDescription("J")]
        TC_J = 6,
        [EnumDescription("T")]
        TC_T = 7,
        [EnumDescription("C")]
        TC_C = 8,
        [EnumDescription("D")]
        TC_D = 9,
        [EnumDescription("G")]
        TC_G = 10,
        [EnumDescription("L")]
        TC_L = 11,
        [EnumDescription("U")]
        TC_U = 12,
        [EnumDescription("LR")]
        TC_LR = 13,
        [EnumDescription("A")]
        TC_A = 14,
        [EnumDescription("mV")]
        mV = 15
    }

    /// <summary>
    /// Fills 10–17 with resistance items that CalibrationChannelCodeEnum lacks. For the codes both
    /// share, it names a channel one lower: 1 is Ch2MAMeasure here and Ch3MAMeasure there.
    /// </summary>
    public enum TestProjectCode
    {
        Ch1MAMeasure = 0,//通道1 mA 测量
        Ch2MAMeasure = 1,//通道2 mA 测量 
        ChATCMVMeasure = 2,//通道A TC 测量
        ChBTCMVMeasure = 3,//通道B TC 测量
        ChATCCoolEndMeasure = 4,//通道A TC 冷端测量
        ChBTCCoolEndMeasure = 5,//通道B TC 冷端测量
        Ch3MVMeasure = 8,//L核心板3通道mV测量
        Ch4MVMeasure = 9,//L核心板4通道mV测量
        _400_4W_1 = 10,
        _400_4W_2 = 11,
        _4k_2W_1 = 12,
        _4k_2W_2 = 13,
        _4k_3W_1 = 14,
        _4k_3W_2 = 15,
        _4k_4W_1 = 16,
        _4k_4W_2 = 17,
        EXTStdMV75Measure = 18,
        Ch1DryContactSwitch = 19,
        Ch2DryContactSwitch = 20,
        Ch1Hart = 21,
        Ch2Hart = 22,
        Ch1V12Measure = 23,
        Ch2V12Measure = 24,
        Ch1V30Measure = 25,
        Ch2V30Measure = 26,
        Ch1NPNSwitch = 27,
        Ch2NPNSwitch = 28,
        Ch1PNPSwitch = 29,
        Ch2PNPSwitch = 30,
        Ch1WetContactSwitch = 31,
        Ch2WetContactSwitch = 32,
        Ch1MVMeasure = 33,
        Ch2MVMeasure = 34,
        EXTStdMV19Measure = 35,
    }

    public enum TypeOfUse
    {
        /// <summary>
        /// none = 0 is the default value of any unset TypeOfUse.
        /// </summary>
        none = 0,//无
        Manufactor = 1,//工厂零
        User = 2//用户零
    }

    public enum VoltagePlusMinus
    {
        None,
        Positive,
        Negative
    }

    public enum VoltageType
    {
        None,
        Volt12,
        Volt30
    }

    /// <summary>
    /// Each value equals its wire count (Three = 3), so a count casts to and from int directly; no
    /// member is 0.
    /// </summary>
    public enum Wire
    {
        [EnumDescription("ATCU_Task_TwoWires")]
        Two = 2,
        [EnumDescription("ATCU_Task_ThreeWires")]
        Three = 3,
        [EnumDescription("ATCU_Task_FourWires")]
        Four = 4,
    }
}
