namespace Selbera.Comm.Devices.APC2.Task.Types
{
    public enum ContactWireType
    {
        OneTimeWiring,
        AlternateWiring
    }

    public enum CreationFlag
    {
        Local,
        Remote,
        AMS,
    }

    /// <summary>
    /// The long names are those 006 (apcaInstrument, _811A) reads the same values under.
    /// </summary>
    public enum DIPressureType
    {
        G,
        A,
        D,
        S,
        Gauge = G,
        Absolute = A,
        Differential = D,
        Sealed = S
    }

    /// <summary>
    /// NUp is the one-way stroke (up only), NUpNDown up and down; the other names are those 006 reads
    /// them under.
    /// </summary>
    public enum DIStroke
    {
        NUpNDown,
        NUp,
        Enable = NUpNDown,
        OneWay = NUp,
        Uni_Directional = NUp,
        Single = NUp,
        Increase = NUp,
        Inter5 = NUp,
        Force = NUp,
        Stroke = NUp,
        INCREASE = NUp
    }

    /// <summary>
    /// Closed is the action (switched on) state, Open the reset (off) state; the other names are those
    /// 006 reads them under.
    /// </summary>
    public enum DISwitchStatus
    {
        Open,
        Closed,
        Opened = Open,
        OPEN = Open,
        OFF = Open,
        OffState = Open,
        Reset = Open,
        Low = Open,
        CLOSE = Closed,
        ON = Closed,
        OnState = Closed,
        Action = Closed,
        High = Closed
    }
    
    /// <summary>
    /// Gaps group the kinds: 1 and 2 are physical quantities, 11 to 13 are electrical signals, 100
    /// is text.
    /// </summary>
    public enum DIUnitType
    {
        Undefined = 0,
        Pressure = 1,
        Temperature = 2,
        Current = 11,
        Voltage = 12,
        Resistance = 13,
        Textual = 100,
    }

    public enum DigitalBarometerCommType
    {
        None,
        VAISALA
    }

    /// <summary>
    /// ErrorCalculatedForm lists the same names in the opposite order, so Output is 0 here and
    /// Input is 0 there; cast by name, not by value.
    /// </summary>
    public enum ErrorCalType
    {
        Output, Input
    }

    public enum ErrorCalculatedForm
    {
        Input, Output
    }

    public enum ErrorDivideType
    {
        Value, Percent
    }

    public enum ErrorType
    {
        RELATIVETOSPAN, RELATIVETOREADING, ABSOLUTE
    }

    public enum ExtRefIntCtrlType
    {
        Disable,
        IPML,
        IPMH,
        Complex
    }

    /// <summary>
    /// Values step by 0x0A, giving 0, 10, 20 and 30.
    /// </summary>
    public enum HARTProcessType
    {
        PV = 0, PERCENT = 0x0A, AO = 0x14, CA = 0x1E,
    }

    /// <summary>
    /// Group sits at 100, apart from the instrument kinds, so new instrument kinds can be added
    /// below it without clashing.
    /// </summary>
    public enum InstrumentCategory
    {
        Unkown = 0,
        PressureDialGauge = 1,
        PressureDigitalGauge,
        PressureTransmitter,
        PressureSwitch,
        IPConverter,
        ValveOpeningMeter,
        ElectricContactPressureGauge,
        IIConverter,
        PressureTransducer,
        /// <summary>
        /// Categories of the sibling families that 006 lists beside the APC2 ones (no APC2 task has them).
        /// </summary>
        Balance = 10,
        Fuse = 11,
        ATCU = 12,
        /// <summary>
        /// 组册
        /// </summary>
        Group = 100
    }

    /// <summary>
    /// Unkown is -1, so UP is 0 and DOWN is 1.
    /// </summary>
    public enum ProcessDirection
    {
        Unkown = -1,
        UP,
        DOWN,
    }
    

    public enum ReadoutFormatType
    {
        Value = 0,
        Scale
    }

    public enum ResultType
    {
        AsFound, AsLeft
    }

    public enum RunningState
    {
        /// <summary>
        /// 空闲
        /// </summary>
        None = 0,
        /// <summary>
        /// 任务准备
        /// </summary>
        Ready,
        /// <summary>
        /// 自动运行
        /// </summary>
        AutoRunning,
        /// <summary>
        /// 自动暂停
        /// </summary>
        AutoPause,
        /// <summary>
        /// 手动运行/校准
        /// </summary>
        ManualRunning,
        /// <summary>
        /// 手动暂停
        /// </summary>
        ManualPause,
        /// <summary>
        /// 完成
        /// </summary>
        Finished
    }

    public enum SupplyType
    {
        None,
        Current, Voltage, Power
    }

    public enum SwitchCategory
    {
        Normal = 0,
        NPN = 1,
        PNP = 2
    }

    /// <summary>
    /// 开关期望开关控制动作
    /// </summary>
    /// <summary>
    /// Closed: the action closes the contact (a normally open switch, tripping on rising pressure);
    /// the other names are those 006 reads the values under.
    /// </summary>
    public enum SwitchSetActionType
    {
        Open, Closed, Unknown,
        Break = Open, Disconnect = Open, Low = Open,
        Close = Closed, NormallyOpen = Closed, Rising = Closed, High = Closed,
        // DPC2 (006): the two names its console swaps the trip and reset readings under (as iDPC2 does
        // under Low), and no action set.
        ResetPoint = Low, OFF_RESET__SEPARATE_TRIGGER_RESET = Low, STATE = Unknown
    }

    public enum SwitchType
    {
        NC, NO, Unknown
    }

    public enum TestRate
    {
        HighSpeed, MediumSpeed, LowSpeed
    }

    public enum TransmitterType
    {
        Analog, HART, PA
    }

    public enum TransmitterWireType
    {
        /// <summary>
        /// Two_Wire is fixed at 0, so Two_Wire_Loop is 1 and Four_Wire is 3.
        /// </summary>
        Two_Wire = 0, Two_Wire_Loop,
        Three_Wire, 
        Four_Wire
    }

    /// <summary>
    /// Transfer curves use 0 to 4; Switch at 0x10 and Formula at 0x20 are set apart from them.
    /// </summary>
    public enum XferFunType
    {
        Linear = 0,
        SquareRoot = 1,
        Square = 2,
        Pow3SquareRoot = 3,
        Pow5SquareRoot = 4,

        Switch = 0x10,
        Formula = 0x20
    }
}
