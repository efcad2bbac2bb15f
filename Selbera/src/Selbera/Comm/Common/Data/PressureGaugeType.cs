using System;

namespace Selbera.Comm.Common.Data
{
    /// <summary>
    /// The kind of instrument a task tests; the number is the task's type code (0 to 6).
    /// </summary>
    [Serializable]
    public enum PressureGaugeType
    {
        None = 0,
        Pressure = 1,
        Temperature = 2,
        RPTTransmission = 3,
        Switch = 4,
        APG = 5,
        Multiple = 6
    }
}
