using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// The HART process item the HPC reads (":HART:VAL? n" takes the number; "HART:ONLDEVice:PROCess" the name).
    /// </summary>
    [Serializable]
    public enum HartProcessItem
    {
        UnKnown = 0,
        PV = 1,
        AO = 2,
        Percent = 3,
        SV = 4,
        TV = 5,
        FV = 6,
        LoopCurrent = 7
    }
}
