/*
 * Enumerations that name the options of a temperature calibration task: cold-junction handling,
 * instrument and sensor kinds, thermocouple and RTD types, error calculation, process direction
 * and mode, run method and state, switch channels, wiring and transfer functions. There are no
 * methods and no shared state; the file only defines names and their integer values. A member's
 * number is its position counted from 0 unless it is assigned explicitly, so reordering or
 * inserting implicit members changes the numbers of the later ones. Many members carry an
 * EnumDescription string; some are identifier-like such as ATC_Task_CJCAuto, while others are
 * display text such as Pt(385) or N↑N-1↓.
 */
using System;

using Selbera.Comm.Common;

namespace Selbera.Comm.Devices.ATC.Task.Types
{
    /// <summary>
    /// Auto is 0, so an unset CJCType field reads as Auto; Fixed is 1 and External is 2.
    /// </summary>
    public enum CJCType
    {
        /// <summary>
        /// auto
        /// </summary>
        [EnumDescription("ATC_Task_CJCAuto")]
        Auto,

        /// <summary>
        /// fixed
        /// </summary>
        [EnumDescription("ATC_Task_CJCFixed")]
        Fixed,

        /// <summary>
        /// external
        /// </summary>
        [EnumDescription("ATC_Task_CJCExternal")]
        External
    }

    /// <summary>
    /// Local is 0 and so the default value; Remote is 1.
    /// </summary>
    public enum CreationFlag
    {
        Local,
        Remote,
    }

    /// <summary>
    /// Output is 0 and Input is 1, so a field that is never assigned reads as Output.
    /// </summary>
    public enum ErrorMode
    {
        /// <summary>
        /// "输出/OUTPUT"
        /// </summary>
        [EnumDescription("ATC_ErrorCalculateMethod_Output")]
        Output,
        /// <summary>
        /// "输入/INPUT"
        /// </summary>
        [EnumDescription("ATC_ErrorCalculateMethod_Input")]
        Input
    }

    /// <summary>
    /// None is 0 and the default, and it is the only member here without an EnumDescription.
    /// </summary>
    public enum ErrorSegmentMethod
    {
        None,
        /// <summary>
        /// 按量程百分比分割
        /// </summary>
        [EnumDescription("ATC_ErrorPiecewiseMethod_Percent")]
        Percent,
        /// <summary>
        /// 按示值百分比分割
        /// </summary>
        [EnumDescription("ATC_ErrorPiecewiseMethod_Value")]
        Value
    }

    /// <summary>
    /// The numbers follow declaration order: RELATIVETOSPAN 0, RELATIVETOREADING 1, ABSOLUTE 2.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// "量程百分比/Relative to the span"
        /// </summary>
        [EnumDescription("ATC_ErrorType_Relativetospan")]
        RELATIVETOSPAN,

        /// <summary>
        /// "示值百分比/Relative to the reading"
        /// </summary>
        [EnumDescription("ATC_ErrorType_Relativetoreading")]
        RELATIVETOREADING,

        /// <summary>
        /// "绝对值/Absolute"
        /// </summary>
        [EnumDescription("ATC_ErrorType_Absolute")]
        ABSOLUTE
    }

    /// <summary>
    /// HART表输出类型
    /// </summary>
    public enum HartProcessType
    {
        /// <summary>
        /// The HART output types are numbered in steps of ten, PV 0, PERCENT 10, AO 20, CA 30, so a
        /// value such as 15 cast to this enum names no member.
        /// </summary>
        [EnumDescription("ATC_HART_PV")]
        PV = 0,


        [EnumDescription("ATC_HART_Percent_Of_Range")]
        PERCENT = 10,


        [EnumDescription("ATC_HART_PVAO")]
        AO = 20,


        [EnumDescription("ATC_HART_Loop_Current")]
        CA = 30,
    }

    /// <summary>
    /// IOType also uses steps of ten; Enum.IsDefined returns false for an in-between number such as
    /// 15, while None (0) is the default.
    /// </summary>
    public enum IOType
    {
        [EnumDescription("ATC_Task_IOType_None")]
        None = 0,

        [EnumDescription("ATC_Task_IOType_Electricity")]
        Electrical = 10,

        [EnumDescription("ATC_Task_IOType_Temperature")]
        Temperature = 20
    }

    /// <summary>
    /// 0 未知类型
    /// 1 热电阻
    /// 2 热电偶
    /// 3 热敏电阻
    /// 4 温度变送器
    /// 5 温度开关
    /// 6 玻璃液体温度计
    /// 7 温度控制仪表
    /// 8 双金属温度计
    /// 9 压力式温度计
    /// 10 电力变压器线圈用测温装置
    /// 11 接触式表面温度计
    /// 12 数字式温度指示仪表
    /// </summary>
    public enum InstrumentCategory
    {
        /// <summary>
        /// Because the numbers are assigned explicitly, casting 5 always gives Switch whatever the
        /// member order, and 0 gives Unkown as the default.
        /// </summary>
        Unkown = 0,

        [EnumDescription("ATC_Task_Instrument_RTD")]
        RTD = 1,

        [EnumDescription("ATC_Task_Instrument_TC")]
        TC = 2,

        [EnumDescription("ATC_Task_Instrument_Thermistor")]
        Thermistor = 3,

        [EnumDescription("ATC_Task_Instrument_Transmitter")]
        Transmitter = 4,

        [EnumDescription("ATC_Task_Instrument_Switch")]
        Switch = 5,

        [EnumDescription("ATC_Task_Instrument_LiquidInGlassThermometer")]
        LiquidInGlassThermometer = 6,

        [EnumDescription("ATC_Task_Instrument_TemperatureController")]
        TemperatureController = 7,

        [EnumDescription("ATC_Task_Instrument_BimetallicThermometer")]
        BimetallicThermometer = 8,

        [EnumDescription("ATC_Task_Instrument_FilledSystemThermometer")]
        FilledSystemThermometer = 9,

        [EnumDescription("ATC_Task_Instrument_ThermometersForTransformerWindings")]
        ThermometersForTransformerWindings = 10,

        [EnumDescription("ATC_Task_Instrument_SurfaceThermometer")]
        SurfaceThermometer = 11,

        [EnumDescription("ATC_Task_Instrument_DigitalThermometer")]
        DigitalThermometer = 12
    }

    /// <summary>
    /// The order sets the values: IndicationError 0, MaxHysteresis 1, ZeroError 2, SpanError 3.
    /// </summary>
    public enum MaxErrorType
    {
        /// <summary>
        /// "DUT in RTD"
        /// </summary>
        [EnumDescription("ATC_MaxError_Indication")]
        IndicationError,

        /// <summary>
        /// "Hysteresis in RTD"
        /// </summary>
        [EnumDescription("ATC_Task_Result_MaxHysteresis")]
        MaxHysteresis,

        /// <summary>
        /// "Zero"
        /// </summary>
        [EnumDescription("ATC_Task_Result_ZeroError")]
        ZeroError,

        /// <summary>
        /// "Span"
        /// </summary>
        [EnumDescription("ATC_Task_Result_SpanError")]
        SpanError
    }

    /// <summary>
    /// Unkown is -1 rather than 0, so default(ProcessDirection) and any uninitialized field read as
    /// UP; an unknown direction has to be set explicitly.
    /// </summary>
    public enum ProcessDirection
    {
        Unkown = -1,
        UP = 0,
        DOWN = 1
    }

    /// <summary>
    /// NUpNDown is 0 and the default, NUp is 1 and NUpN1Down is 2.
    /// </summary>
    public enum ProcessMode
    {
        /// <summary>
        /// "往返NP"
        /// </summary>
        [EnumDescription("ATC_ProcessMode_RoundTrip")]
        NUpNDown,

        /// <summary>
        /// "单方向上行"
        /// </summary>
        [EnumDescription("ATC_ProcessMode_OneWay")]
        NUp,
        [EnumDescription("N↑N-1↓")]
        NUpN1Down
    }

    /// <summary>
    /// The values run by order from Pt_385 at 0 to CVD at 12, and these description strings are the
    /// sensor labels themselves rather than identifiers.
    /// </summary>
    public enum RTDSensorType
    {
        [EnumDescription("Pt(385)")]
        Pt_385,
        [EnumDescription("Pt(3910)")]
        Pt_3910,
        [EnumDescription("Pt(3911)")]
        Pt_3911,
        [EnumDescription("Pt(3916)")]
        Pt_3916,
        [EnumDescription("Pt(3926)")]
        Pt_3926,
        [EnumDescription("Cu(426)")]
        Cu_426,
        [EnumDescription("Cu(427)")]
        Cu_427,
        [EnumDescription("Cu(428)")]
        Cu_428,
        [EnumDescription("Ni(500)")]
        Ni_500,
        [EnumDescription("Ni(617)")]
        Ni_617,
        [EnumDescription("Ni(618)")]
        Ni_618,
        [EnumDescription("Ni(672)")]
        Ni_672,
        [EnumDescription("CVD")]
        CVD
    }

    /// <summary>
    /// Manual is 0 and the default; Auto is 1.
    /// </summary>
    public enum RunMethod
    {
        /// <summary>
        /// "Manual"
        /// </summary>
        [EnumDescription("ATC_TProcessMode_Manual")]
        Manual,
        /// <summary>
        /// "Auto"
        /// </summary>
        [EnumDescription("ATC_TProcessMode_ Auto")]
        Auto,
    }

    /// <summary>
    /// Reference is 0 and the default, DUT is 1 and Both is 2.
    /// </summary>
    public enum StabilityCriteria
    {
        Reference,
        DUT,
        Both
    }

    /// <summary>
    /// 标准通道的类型。
    /// </summary>
    public enum StandardCHType
    {
        /// <summary>
        /// UnKnow is 0 and the default; every other member has its value set explicitly, from
        /// InnerT at 1 to Hart at 10.
        /// </summary>
        UnKnow = 0,

        /// <summary>
        /// 内阱
        /// </summary>
        InnerT = 1,

        /// <summary>
        /// 标准器
        /// </summary>
        PRT = 2,

        /// <summary>
        /// 电流
        /// </summary>
        mAInput = 3,

        /// <summary>
        /// 电压
        /// </summary>
        mVInput = 4,
        R400 = 5,
        R4K = 6,
        RTD = 7,
        TC = 8,
        Switch = 9,
        Hart = 10

    }

    /// <summary>
    /// 开关通道的类型
    /// </summary>
    public enum SwitchCategory
    {
        /// <summary>
        /// "干接点/DRY CONTACT"
        /// </summary>
        [EnumDescription("ATC_SwitchChannel_DryContanct")]
        Switch,

        /// <summary>
        /// "湿接点- NPN/WET CONTACT-NPN"
        /// </summary>
        [EnumDescription("ATC_SwitchChannel_NPN")]
        Switch_NPN,
        /// <summary>
        /// "湿接点- PNP/WET CONTACT-PNP"
        /// </summary>
        [EnumDescription("ATC_SwitchChannel_PNP")]
        Switch_PNP,

        /// <summary>
        /// "湿接点/WET CONTACT"
        /// </summary>
        [EnumDescription("ATC_SwitchChannel_WetContanct")]
        Switch_V,
    }

    /// <summary>
    /// Open is 0, so an unset status reads as Open.
    /// </summary>
    public enum SwitchStatus
    {
        Open,
        Closed
    }

    /// <summary>
    /// None is declared last with value 2, so default(SwitchType) is NO (0), not None.
    /// </summary>
    public enum SwitchType
    {
        /// <summary>
        /// NO
        /// </summary>
        [EnumDescription("ATC_SwitchTypes_NO")]
        NO,

        /// <summary>
        /// NC
        /// </summary>
        [EnumDescription("ATC_SwitchTypes_NC")]
        NC,
        None
    }

    /// <summary>
    /// The numbers are implicit: A 0, B 1, K 7, LR 9, U 14; inserting a letter shifts every later
    /// value.
    /// </summary>
    public enum TCType
    {
        /// <summary>
        /// A/1 (W5Re-W20Re)
        /// </summary>
        A,
        B,
        C,
        D,
        E,
        G,
        J,
        K,
        L,
        LR,
        N,
        R,
        S,
        T,
        U
    }

    /// <summary>
    /// AsFound is 0 and the default; AsLeft is 1.
    /// </summary>
    public enum TResultType
    {
        /// <summary>
        /// "AsFound"
        /// </summary>
        [EnumDescription("ATC_Task_AsFound")]
        AsFound,

        /// <summary>
        /// "AsLeft"
        /// </summary>
        [EnumDescription("ATC_Task_AsLeft")]
        AsLeft
    }

    /// <summary>
    /// The values follow the declaration order, from None at 0 to Finished at 6, and None is the
    /// default.
    /// </summary>
    public enum TRunningState
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// 准备运行
        /// </summary>
        Ready,

        /// <summary>
        /// 自动运行
        /// </summary>
        AutoRunning,

        /// <summary>
        /// 自动暂停运行，尚未开始
        /// </summary>
        AutoPause,

        /// <summary>
        /// 手动运行
        /// </summary>
        ManualRunning,

        /// <summary>
        /// 手动暂停运行，尚未开始
        /// </summary>
        ManualPause,

        /// <summary>
        /// 完成
        /// </summary>
        Finished
    }

    /// <summary>
    /// NTC is 0 and the default; PTC is 3.
    /// </summary>
    public enum ThermistorType
    {
        NTC,
        NTC_SH2Sensor,
        NTC_SH1Sensor,
        PTC
    }

    /// <summary>
    /// The values go up in steps of ten, as in HartProcessType: Analog 0, HART 10, PA 20, FF 30.
    /// </summary>
    public enum TransmitterType
    {
        Analog = 0,

        HART = 10,

        PA = 20,

        FF = 30
    }

    /// <summary>
    /// Each value equals its number of wires, so (int)Wire.Three is 3 and casting 4 gives Four;
    /// default(Wire) is 0, which names no member.
    /// </summary>
    public enum Wire
    {
        /// <summary>
        /// 两线制
        /// </summary>
        [EnumDescription("ATC_Task_TwoWires")]
        Two = 2,

        /// <summary>
        /// 三线制
        /// </summary>
        [EnumDescription("ATC_Task_ThreeWires")]
        Three = 3,

        /// <summary>
        /// 四线制
        /// </summary>
        [EnumDescription("ATC_Task_FourWires")]
        Four = 4,
    }

    /// <summary>
    /// The numbers are explicit and not contiguous: no member has 3, Switch is 0x10 (16) and
    /// Formula is 0x20 (32), while Linear (0) is the default.
    /// </summary>
    public enum XferFunType
    {
        /// <summary>
        /// "线性/Linear"
        /// </summary>
        [EnumDescription("ATC_Xfunc_Linear")]
        Linear = 0,

        /// <summary>
        /// "开方/Square Root"
        /// </summary>
        [EnumDescription("ATC_Xfunc_SquareRoot")]
        SquareRoot = 1,

        /// <summary>
        /// "平方/Square"
        /// </summary>
        [EnumDescription("ATC_Xfunc_Square")]
        Square = 2,

        /// <summary>
        /// 3/2 SquareRoot
        /// </summary>
        Pow3SquareRoot = 4,

        /// <summary>
        /// 5/2 SquareRoot
        /// </summary>
        Pow5SquareRoot = 5,

        /// <summary>
        /// key
        /// </summary>
        Switch = 0x10,

        /// <summary>
        /// 自定义公式
        /// </summary>
        Formula = 0x20
    }
}
