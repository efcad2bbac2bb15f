/*
 * Declares the enums that APC2 device data uses for pressure control modes, pressure channels,
 * module types, test progress and results, and display and unit settings. Most members take
 * explicit values, so the numbers matter wherever these enums are stored, serialized or exchanged
 * as integers.
 */
using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    [Serializable]
    public enum PressureControlMode
    {
        /// <summary>
        /// UnKnown is -1, outside the 0 to 8 range of real modes, so it never matches a mode such
        /// as Standby_Measure at 0.
        /// </summary>
        UnKnown = -1,

        // 待机/测量
        Standby_Measure = 0,

        // 控压 
        Control = 1,

        // 排气
        Vent = 2,

        // 模式切换
        ModelChange = 3,

        // 压力开关试验
        PressureSwitchTest = 4,

        // 标定
        SensorCal = 5,

        // 自整定
        AtuoTune = 6,

        // 清零
        Zero = 7,

        // 测试模式,用于各项参数调试
        Test = 8
    }

    [Serializable]
    public enum PressureModel
    {
        AllPressure = 0,
        ControllerModule = 1,
        InterHighPressure = 2,
        InterLowPressure = 3,
        ExternalAPressure = 4,
        ExternalBPressure = 5,

        /// <summary>
        /// 正压
        /// </summary>
        PositivePressure = 6,

        /// <summary>
        /// 负压
        /// </summary>
        NegativePressure = 7,

        /// <summary>
        /// 大气压
        /// </summary>
        AtmosPressure = 8
    }

    [Serializable]
    public enum PressureModuleType
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// 0.5级模块,含CDP/CDPH
        /// </summary>
        CDP = 0x01,

        /// <summary>
        /// 高精度模块
        /// </summary>
        CDPH = 0x02,

        /// <summary>
        /// 0.1级模块
        /// </summary>
        DPS100 = 0x03
    }

    public enum ProgramFunction
    {
        Main = 0,
        /// <summary>
        /// Implicit values count up from Main at 0, so BadPixel is 1 and Fan ends at 10.
        /// </summary>
        BadPixel,
        Touch,
        Speaker,
        Brightness,
        WIFI,
        LAN,
        BLE,
        USBFlashDisk,
        KeyBoard,
        Fan
    }

    public enum ProgramFunctionCheckResult
    {
        NoTest = 0,
        TestPass,
        TestFail,
        Unknow
    }

    [Serializable]
    public enum PumpTestItem
    {
        Positive = 0, Negative, PositiveAndNegative, Stop
    }

    public enum PumpTestProcessState
    {
        /// <summary>
        /// The states run from ShutDown at -2 up to Completed at 1, so only InProgress and
        /// Completed are zero or above.
        /// </summary>
        ShutDown = -2, NotStarted = -1, InProgress = 0, Completed = 1
    }

    public enum PumpTestResultState
    {
        /// <summary>
        /// With NoFinished at -1, Failed and Succeed keep 0 and 1.
        /// </summary>
        NoFinished = -1, Failed = 0, Succeed = 1
    }

    /// <summary>
    /// 注册表的起始路径
    /// </summary>
    public enum RegistryPath
    {
        HKEY_LOCAL_MACHINE, HKEY_CLASSES_ROOT, HKEY_CURRENT_USER, HKEY_USERS, ALL
    }

    /// <summary>
    /// 电阻测量供电方式
    /// </summary>
    public enum ResistancePowerSupplyMode
    {
        /// <summary>
        /// Unknow comes last and takes 4, so default(ResistancePowerSupplyMode), which is 0, is
        /// IPIR rather than Unknow.
        /// </summary>
        IPIR, EPER, EPIR, IPER, Unknow
    }

    public enum ScaleFunction
    {
        /// <summary>
        /// Linear, SquareRoot and Square take 0, 1 and 2, the same numbers as the like-named
        /// XferFunType members.
        /// </summary>
        Linear,
        SquareRoot,
        Square
    }

    [Serializable]
    public enum SearchState
    {
        Start,
        Stop,
        Zero,
    }

    public enum SelfTuningTestType
    {
        /// <summary>
        /// InProgress is 0, so an unset value of this type reads as InProgress; UnStart is 4.
        /// </summary>
        InProgress = 0,
        Completed = 1,
        Failed = 2,
        Unknown = 3,
        UnStart = 4,
    }

    /// <summary>
    /// 模块类型
    /// </summary>
    public enum StableModuleType
    {
        /// <summary>
        /// Numbering starts at 1, so 0, the default, names no module; InnerModule_L ends at 4.
        /// </summary>
        Ext_A = 1,
        Ext_B,
        InnerModule_H,
        InnerModule_L
    }

    [Serializable]
    public enum StartupLogosModel
    {
        Telveria = 0,
        ConST = 1
    }

    /// <summary>
    /// StopRateAttenuation is set to 2 explicitly; written after Stop at 0 it would otherwise take 1, the same as Start.
    /// </summary>
    public enum SwitchState
    {
        Start = 1,
        Stop = 0,
        /// <summary>
        /// 开启排气,停止降速
        /// </summary>
        StopRateAttenuation = 2
    }

    public enum SystemThemeModel
    {
        Unknow = 0,
        Dark,
        Light,
    }

    public enum UnitSystemType
    {
        MetricSystem,
        BritishSystem
    }

    public enum YYSensorStateTest
    {
        /// <summary>
        /// Complete is 0, so an unset value of this type reads as Complete; UnStart ends at 4.
        /// </summary>
        Complete = 0,
        Failed,
        Process,
        UnKnown,
        UnStart,
    }
}
