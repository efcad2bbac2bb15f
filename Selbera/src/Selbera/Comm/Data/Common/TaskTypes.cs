using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>Where a task or instrument record was made.</summary>
    public enum TaskCreationFlags
    {
        Local = 0,
        Remote = 1
    }

    /// <summary>The transfer function of an instrument's output.</summary>
    public enum XferFunTypes
    {
        Linear = 0,
        Square = 1,
        SqRoot = 2
    }

    /// <summary>The kind of a test result.</summary>
    public enum TaskResultTypes
    {
        Unkown = 0,
        AsFound = 1,
        AsLeft = 2
    }

    public enum IsPassedType
    {
        Unknown = 0,
        Passed = 1,
        Failed = 2
    }

    public enum TransmitterTypes
    {
        Analog = 0,
        Hart = 1
    }

    public enum TransmitterProcessTypes
    {
        AO = 0,
        PV = 1
    }
}
