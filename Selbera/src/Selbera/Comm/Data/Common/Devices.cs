using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// Result of a test the instrument runs (pump test, self-tuning).
    /// </summary>
    [Serializable]
    public enum TestState
    {
        UnKnown = -1,
        InProgress = 0,
        Completed = 1,
        Exception = 2
    }

    /// <summary>
    /// Model of a P27 pressure pump, as its serial number names it.
    /// </summary>
    [Serializable]
    public enum P27DeviceType
    {
        Unknow = 0,
        P27A = 1,
        P27B = 2
    }

    /// <summary>
    /// Pressure slew type of a controller (SOURce:PRESsure:SLEW:TYPE takes the name).
    /// </summary>
    [Serializable]
    public enum PressureRateType
    {
        Unknown = -1,
        Fast = 0,
        Normal = 1,
        Slow = 2
    }

    /// <summary>
    /// State written with SWITch:MODE: 0 off, 1 on.
    /// </summary>
    [Serializable]
    public enum PressureSwitchAutoCalibrationState
    {
        Off = 0,
        On = 1
    }

    /// <summary>
    /// Mode written with SWITch:MODE.
    /// </summary>
    [Serializable]
    public enum PressureSwitchAutoCalibrationMode
    {
        Mode1 = 1,
        Mode2 = 2
    }

    /// <summary>
    /// The display test pattern (DISPlay:CHEcher:STATe takes the number).
    /// </summary>
    [Serializable]
    public enum DisplayTest
    {
        White = 1,
        Black = 2,
        Red = 3,
        Green = 4,
        Blue = 5
    }

    /// <summary>
    /// Display languages; the name with '_' turned into '-' is the device's language code.
    /// </summary>
    [Serializable]
    public enum MachineLanguages810A
    {
        Unknow = 0,
        zh_CN = 1,
        en_US = 2
    }
}
