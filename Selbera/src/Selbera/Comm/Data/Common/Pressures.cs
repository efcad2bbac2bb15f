using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// Pressure type: 0 gauge (G), 1 absolute (A), 2 differential (D), 3 sealed (S), 4 vacuum; -1 unknown.
    /// </summary>
    [Serializable]
    public enum PressureType
    {
        Unknown = -1,
        unknown = Unknown,
        None = Unknown,
        Not = Unknown,
        Gauge = 0,
        Guage = Gauge,
        G = Gauge,
        Absolute = 1,
        Absolutely = Absolute,
        ABS = Absolute,
        A = Absolute,
        Differential = 2,
        Difference = Differential,
        D = Differential,
        Sealed = 3,
        Seal = Sealed,
        SelfSealing = Sealed,
        S = Sealed,
        Vacuum = 4,
        Evacuation = Vacuum,
        DiffAbs = 5,
        Saturated = 6
    }

    /// <summary>
    /// Whether the controlled pressure is stable: 0 not stable, 1 stable (Over: the control has reached the
    /// set-point; Running: it has not yet), -1 unknown, 2 error.
    /// </summary>
    [Serializable]
    public enum PressureStableState
    {
        UnKnown = -1,
        Unknown = UnKnown,
        unknow = UnKnown,
        NONE = UnKnown,
        UnStabled = 0,
        Unstable = UnStabled,
        Running = UnStabled,
        NotStale = UnStabled,
        Stabled = 1,
        Stable = Stabled,
        Over = Stabled,
        Stale = Stabled,
        Error = 2
    }

    /// <summary>
    /// Mode of a pressure controller. 0 measure, 1 control, 2 vent; the rest are the further modes of the
    /// controller families (PV/PC/J27 are the HPC pump modes, Auto/Manual/Diagnostic its operating modes).
    /// </summary>
    [Serializable]
    public enum PressureControlMode
    {
        Unknown = -1,
        UnKnown = Unknown,
        Unknow = Unknown,
        unknown = Unknown,
        None = Unknown,
        NONE = Unknown,
        Error = -2,
        Measure = 0,
        Measurement = Measure,
        MEASURE = Measure,
        Standby_Measure = Measure,
        Control = 1,
        CONTROL = Control,
        Vent = 2,
        VENT = Vent,
        Exhaust = 3,
        EXHAUST = Exhaust,
        ATM = 4,
        Test = 5,
        Zero = 6,
        ModelChange = 7,
        PressureSwitchTest = 8,
        SensorCal = 9,
        AtuoTune = 10,
        PV = 11,
        PC = 12,
        J27 = 13,
        Auto = 14,
        Manual = 15,
        Diagnostic = 16
    }
}
