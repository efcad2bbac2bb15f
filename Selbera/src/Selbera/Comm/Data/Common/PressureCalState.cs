using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// Whether a pressure module holds calibration data (the DPS-EX "PCALSTATE" read), written from its
    /// caller (006 iDPSEX).
    /// </summary>
    [Serializable]
    public class PressureCalState
    {
        public PressureCalState(bool isCal)
        {
            IsCal = isCal;
        }

        public bool IsCal { get; private set; }
    }
}
