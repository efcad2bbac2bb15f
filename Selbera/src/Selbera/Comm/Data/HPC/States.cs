using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// State of one of the HPC's supplies (24 V, 5 V): the device reports 0 normal, 1 abnormal.
    /// </summary>
    [Serializable]
    public enum PowerState
    {
        UnKnown = -1,
        Normal = 0,
        Abnormal = 1
    }

    /// <summary>
    /// USB mode of the HPC; the number is the device's mode number (SYSTem:COMMunicate:USB:MODe).
    /// </summary>
    [Serializable]
    public enum USBType
    {
        Unknown = 0,
        Host = 1,
        Slave = 2
    }

    /// <summary>
    /// State of a program on the HPC (PROGram:STATe?).
    /// </summary>
    [Serializable]
    public enum ProgramState
    {
        Unknown = -1,
        Running = 0,
        Suspended = 1,
        Terminated = 2,
        Exited = 3
    }

    /// <summary>
    /// Pump state: the device reports 0 stopped, 1 running.
    /// </summary>
    [Serializable]
    public enum PumpState
    {
        Unknown = -1,
        Stop = 0,
        Start = 1
    }

    /// <summary>
    /// Result of a self-check: 0 OK, 1 fault, -1 unknown; the NoJudge states are checks whose result the device
    /// does not grade.
    /// </summary>
    [Serializable]
    public enum CheckStata
    {
        OK,
        Fault,
        SuccessNoJudge,
        FailureNoJudge,
        UnKnown = -1
    }

    /// <summary>
    /// Security of a WLAN.
    /// </summary>
    [Serializable]
    public enum WIFIConnector
    {
        Unknow = -1,
        OPEN = 0,
        WPA = 1,
        WPA2 = 2
    }
}
