using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// A process item of a HART transmitter (the HART device variables): PV, the analog output, the percent of
    /// range, SV, TV, FV and the loop current.
    /// </summary>
    [Serializable]
    public enum HartProcessItem
    {
        UnKnown = 0,
        PV = 1,
        PrimaryVariable = PV,
        AO = 2,
        DACOutput = AO,
        Percent = 3,
        PERCENT = Percent,
        PercentOfRange = Percent,
        PercentRange = Percent,
        PrimaryPercnetOfRange = Percent,
        SV = 4,
        SecondaryVariable = SV,
        TV = 5,
        FV = 6,
        NotUse6 = FV,
        LoopCurrent = 7,
        AttributePreshureLoop = LoopCurrent,
        ALL = 8,
        CA = 9
    }
}
