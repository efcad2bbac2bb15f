using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// The supply state of the HPC control panel (DIAGnostic:CONTROLLer:POWer:StATe?).
    /// </summary>
    [Serializable]
    public class GetSourceState
    {
        public ValveStata ValveStata { get; set; }

        public PluseStata PluseStata { get; set; }

        public DriveState Plus5V24V { get; set; }

        public PowerState Plus8V { get; set; }

        public PowerState Plus5V { get; set; }

        public PowerState Minus5V { get; set; }
    }

    /// <summary>
    /// Valve supply: 0 off, 1 on.
    /// </summary>
    [Serializable]
    public enum ValveStata
    {
        Off = 0,
        On = 1
    }

    /// <summary>
    /// Pulse supply: 0 off, 1 on.
    /// </summary>
    [Serializable]
    public enum PluseStata
    {
        Off = 0,
        On = 1
    }

    /// <summary>
    /// The 5 V / 24 V drive: 0 off, 1 on.
    /// </summary>
    [Serializable]
    public enum DriveState
    {
        Off = 0,
        On = 1
    }
}
