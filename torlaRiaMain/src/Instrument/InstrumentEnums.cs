/*
 * Enums shared by the instrument code. ADT22XUnit gives each unit a fixed code, starting at 999,
 * that does not follow the listing order, so its values must be kept exactly as written. The other
 * enums number their members from 0.
 */
namespace torlaRia.Main.Instrument
{
    public enum ADT22XUnit
    {
        Flow = 999,
        K = 1000,
        C = 1001,
        F = 1002,
        Pa = 1130,
        kPa = 1133,
        /// <summary>
        /// MPa is 1132 and so sorts below kPa at 1133, even though it is listed after it.
        /// </summary>
        MPa = 1132,
        psi = 1141,
        bar = 1137,
        mbar = 1138,
        inHg = 1156,
        mmHg = 1158,
        inH2O = 1147,
        mmH2O = 1150,
        kgf = 1145,
        Hz = 1077,
        Ω = 1281,
        mA = 1211,
        mV = 1243,
        V = 1240
    }

    public enum AppMEANumber
    {
        ST = 0,
        Pulse = 1,
        Hz = 2,
        CJC = 3,
        mA = 4,
        mV = 5,
        V = 6,
        R2 = 7,
        R3 = 8,
        R4 = 9,
        R4K2 = 10,
        R4K3 = 11,
        R4K4 = 12
    }

    /// <summary>
    /// Uses different numbers from AppMEANumber for the same names (Hz, mV, V), so a value of one
    /// enum cannot be cast to the other.
    /// </summary>
    public enum AppSourceNumber
    {
        Pulse = 0,
        Hz = 1,
        V = 2,
        mV = 3,
        mA24V = 4,
        MA = 5,
        OHM = 6,
        OHM4K = 7
    }

    public enum AppType
    {
        E = 0,
        RTD = 1,
        TC = 2,
        PM = 3,
        HART = 4,
        Value = 5
    }

    public enum AsCalCategory
    {
        INDICATOR = 0,
        SIGNAL = 1,
        TRANSMITTER = 2,
        SWITCH = 3,
        FLOWTOTALIZER = 4,
        FLOWINSTANT = 5
    }

    public enum CJCModeEnum
    {
        Int_Ref = 0,
        Ext_Ref = 1
    }

    public enum CalibrationPointMode
    {
        Z = 0,
        M = 1,
        F = 2
    }
}
