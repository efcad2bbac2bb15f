/*
 * Defines the value sets a calibration task uses to describe a run: cold-junction handling, how
 * errors are computed and split, HART quantities, instrument kinds, switch and sensor types, and
 * the run and result states. Most members carry an EnumDescription text, while entries such as
 * None or Unkown often have none. Most enums fix their integer values explicitly, so a stored or
 * exchanged number keeps its meaning only while those values stay unchanged. Some of the numbering
 * differs from the similar enums in the PCB Data namespace, so values must not be passed between
 * the two as plain integers.
 */
using Selbera.Comm.Devices.PCB.Data;

namespace Selbera.Comm.Devices.PCB.Task.Types
{
    /// <summary>
    /// With no explicit values, Auto is 0, Fixed is 1 and External is 2, so inserting a member
    /// before External shifts its number.
    /// </summary>
    public enum CJCType
    {
        [EnumDescription("ATCU_Task_CJCAuto")]
        Auto,
        [EnumDescription("ATCU_Task_CJCFixed")]
        Fixed,
        [EnumDescription("ATCU_Task_CJCExternal")]
        External
    }
    /// <summary>
    /// Local is 0 and Remote is 1 by default, and neither member carries a description.
    /// </summary>
    public enum CreationFlag
    {
        Local,
        Remote
    }

    public enum ErrorMode
    {
        [EnumDescription("ATC_ErrorCalculateMethod_Output")]
        Output = 0,
        [EnumDescription("ATC_ErrorCalculateMethod_Input")]
        Input = 1
    }

    /// <summary>
    /// None at 0 has no description, so only Percent and Value have description text.
    /// </summary>
    public enum ErrorSegmentMethod
    {
        None = 0,
        [EnumDescription("ATC_ErrorPiecewiseMethod_Percent")]
        Percent = 1,
        [EnumDescription("ATC_ErrorPiecewiseMethod_Value")]
        Value = 2
    }

    public enum ErrorType
    {
        [EnumDescription("ATC_ErrorType_Relativetospan")]
        RELATIVETOSPAN  = 0,
        [EnumDescription("ATC_ErrorType_Relativetoreading")]
        RELATIVETOREADING  = 1,
        [EnumDescription("ATC_ErrorType_Absolute")]
        ABSOLUTE = 2,
    }

    /// <summary>
    /// Values step by 10, leaving room between members.
    /// </summary>
    public enum HartProcessType
    {
        [EnumDescription("ATCU_HART_PV")]
        PV = 0, 
        [EnumDescription("ATCU_HART_Percent_Of_Range")]
        PERCENT = 10,
        [EnumDescription("ATCU_HART_PVAO")]
        AO = 20,
        [EnumDescription("ATCU_HART_Loop_Current")]
        CA = 30
    }

    /// <summary>
    /// Like HartProcessType, this enum steps by 10, so Electrical is 10 and Temperature is 20, not
    /// 1 and 2.
    /// </summary>
    public enum IOType
    {
        [EnumDescription("ATCU_Task_IOType_None")]
        None = 0,
        [EnumDescription("ATCU_Task_IOType_Electricity")]
        Electrical = 10,
        [EnumDescription("ATCU_Task_IOType_Temperature")]
        Temperature = 20
    }
    /// <summary>
    /// Values 1 to 14 carry descriptions, while Unkown at 0 and the block from 101 do not, and the
    /// gap keeps the two ranges apart.
    /// </summary>
    public enum InstrumentCategory
    {
        Unkown = 0,
        [EnumDescription("ATCU_Task_Instrument_RTD")]
        RTD = 1,
        [EnumDescription("ATCU_Task_Instrument_TC")]
        TC = 2,
        [EnumDescription("ATCU_Task_Instrument_Thermistor")]
        Thermistor = 3,//热敏电阻
        [EnumDescription("ATCU_Task_Instrument_Transmitter")]
        Transmitter = 4,//变送器
        [EnumDescription("ATCU_Task_Instrument_Switch")]
        Switch = 5,//开关
        [EnumDescription("ATCU_Task_Instrument_LiquidInGlassThermometer")]
        LiquidInGlassThermometer = 6,//玻璃液体温度计
        [EnumDescription("ATCU_Task_Instrument_TemperatureController")]
        TemperatureController = 7,//温控器
        [EnumDescription("ATCU_Task_Instrument_BimetallicThermometer")]
        BimetallicThermometer = 8, //双金属温度计
        [EnumDescription("ATCU_Task_Instrument_FilledSystemThermometer")]
        FilledSystemThermometer = 9,//压力式温度计
        [EnumDescription("ATCU_Task_Instrument_ThermometersForTransformerWindings")]
        ThermometersForTransformerWindings = 10,//变压器用温度计
        [EnumDescription("ATCU_Task_Instrument_SurfaceThermometer")]
        SurfaceThermometer = 11,//表面温度计
        [EnumDescription("ATCU_Task_Instrument_DigitalThermometer")]
        DigitalThermometer = 12,//数显温度计
        [EnumDescription("ATCU_Task_Instrument_DoubleContactSwitch")]
        DoubleContactSwitch = 13,//双触点开关
        [EnumDescription("ATCU_Task_Instrument_RTDDialGaugeThermometer")]
        RTDDialGaugeThermometer = 14,//热膨胀式温度计
        // Categories the temperature consoles of 006 give their own rules (contact tolerance x1.5, the
        // hysteresis taken without the range slope, the repeatability halved); no device here reports them.
        BridgeBox = 101,
        Contact = 102,
        HighPrecision = 103,
        Comparator = 104,
        Mechanical = 105,
        RotameterPT606 = 106,
        Dial = 107
    }

    public enum MaxErrorType
    {
        [EnumDescription("ATCU_MaxError_Indication")]
        IndicationError = 0,
        [EnumDescription("ATCU_Task_Result_MaxHysteresis")]
        MaxHysteresis = 1,
        [EnumDescription("ATCU_Task_Result_ZeroError")]
        ZeroError = 2,
        [EnumDescription("ATCU_Task_Result_SpanError")]
        SpanError = 3
    }
    /// <summary>
    /// Unkown is -1 so that UP is 0 and DOWN is 1.
    /// </summary>
    public enum ProcessDirection
    {
        Unkown = -1,
        UP = 0,
        DOWN = 1
    }

    public enum ProcessMode
    {
        [EnumDescription("ATCU_ProcessMode_RoundTrip")]
        NUpNDown = 0,
        [EnumDescription("ATCU_ProcessMode_OneWay")]
        NUp = 1,
        /// <summary>
        /// This description is the literal text N↑N-1↓, not an ATCU_ name like the two members
        /// above.
        /// </summary>
        [EnumDescription("N↑N-1↓")]
        NUpN1Down = 2
    }

    /// <summary>
    /// Values differ from RTDSensorTypeList, where Pt100(385) is 2 and each name includes a nominal
    /// resistance, so convert between the two by meaning, not by number.
    /// </summary>
    public enum RTDSensorType
    {
        [EnumDescription("Pt(385)")]
        Pt_385 = 0,
        [EnumDescription("Pt(3910)")]
        Pt_3910 = 1,
        [EnumDescription("Pt(3911)")]
        Pt_3911=2,
        [EnumDescription("Pt(3916)")]
        Pt_3916 = 3,
        [EnumDescription("Pt(3926)")]
        Pt_3926 = 4,
        [EnumDescription("Cu(426)")]
        Cu_426 = 5,
        [EnumDescription("Cu(427)")]
        Cu_427 = 6,
        [EnumDescription("Cu(428)")]
        Cu_428 = 7,
        [EnumDescription("Ni(500)")]
        Ni_500 = 8,         //1-8符合IEC751-2008标准
        [EnumDescription("Ni(617)")]
        Ni_617 = 9,
        [EnumDescription("Ni(618)")]
        Ni_618 = 10,
        [EnumDescription("Ni(672)")]
        Ni_672 = 11,
        /// <summary>
        /// CVD at 12 is the only member whose description is not a metal symbol followed by a
        /// bracketed number.
        /// </summary>
        [EnumDescription("CVD")]
        CVD = 12
    }

    public enum RunMethod
    {
        [EnumDescription("ATCU_TProcessMode_Manual")]
        Manual = 0,
        [EnumDescription("ATCU_TProcessMode_ Auto")]
        Auto = 1
    }
    /// <summary>
    /// There are no descriptions here, and Both is 2, after Reference at 0 and DUT at 1.
    /// </summary>
    public enum StabilityCriteria
    {
        Reference=0,
        DUT=1,
        Both=2
    }

    /// <summary>
    /// Because UnKnow is 0, a field of this type that is never assigned reads as UnKnow.
    /// </summary>
    public enum StandardCHType
    {
        UnKnow = 0,
        /// <summary>
        /// 内部温度
        /// </summary>
        InnerT = 1,

        /// <summary>
        /// 标准铂电阻
        /// </summary>
        PRT = 2,

        mAInput = 3,
        mVInput = 4,
        R400 = 5,
        R4K = 6,
        RTD = 7,
        TC = 8,
        Switch = 9,
        Hart = 10
    }

    /// <summary>
    /// The four categories follow the same order as the switch items in MeasureItem (dry contact,
    /// NPN, PNP, then the voltage or wet contact switch), but they are numbered 0 to 3, not with
    /// the MeasureItem codes.
    /// </summary>
    public enum SwitchCategory
    {
        [EnumDescription("ATCU_SwitchChannel_DryContanct")]
        Switch = 0,
        [EnumDescription("ATCU_SwitchChannel_NPN")]
        Switch_NPN = 1,
        [EnumDescription("ATCU_SwitchChannel_PNP")]
        Switch_PNP = 2,
        [EnumDescription("ATCU_SwitchChannel_WetContanct")]
        Switch_V = 3
    }
    /// <summary>
    /// Open is 0 here, while Switch.State in the board messages uses 0 for closed; convert between
    /// them.
    /// </summary>
    public enum SwitchStatus
    {
        Open = 0,
        Closed = 1
    }

    public enum SwitchType
    {
        [EnumDescription("ATCU_SwitchTypes_NO")]
        NO = 0,
        [EnumDescription("ATCU_SwitchTypes_NC")]
        NC = 1,
        /// <summary>
        /// None is 2 and has no description, unlike NO and NC.
        /// </summary>
        None = 2
    }

    /// <summary>
    /// Letters are in alphabetical order, unlike TCSensorTypeList.
    /// </summary>
    public enum TCType
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
        E = 4,
        G = 5,
        J = 6,
        K = 7,
        L = 8,
        LR = 9,
        N = 10,
        R = 11,
        S = 12,
        T = 13,
        U = 14
    }

    /// <summary>
    /// AsFound is 0 and AsLeft is 1, set explicitly.
    /// </summary>
    public enum TResultType
    {
        [EnumDescription("ATCU_Task_AsFound")]
        AsFound = 0,
        [EnumDescription("ATCU_Task_AsLeft")]
        AsLeft = 1
    }

    /// <summary>
    /// Values run implicitly from None at 0 to Finished at 6, and automatic and manual runs each
    /// have their own running and pause member, so a paused state still shows which mode was
    /// running.
    /// </summary>
    public enum TRunningState
    {
        None,
        Ready,
        AutoRunning,
        AutoPause,
        ManualRunning,
        ManualPause,
        Finished
    }
}
