/*
 * Defines the value sets and the data holder for the controller's automatic stepping program.
 * These cover the lower and upper pressure, the unit code, the step direction, the step point and
 * value, and whether the run happens once or loops.
 */
using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>The pressure unit codes of the HPC's automatic stepping.</summary>
    public enum HPCPressureUnit
    {
        kPa = 0,
        MPa = 1,
        bar = 2,
        mbar = 3,
        psi = 4
    }

    public enum PressurizeMode
    {
        Up = 0,
        Down = 1,
        UpDown = 2
    }

    public enum PressurizeRunType
    {
        Once = 0,
        Loop = 1
    }

    /// <summary>The automatic stepping program of the controller.</summary>
    public class AutoStepInfo
    {
        public double Low { get; set; }
        public double Up { get; set; }
        public HPCPressureUnit Unit { get; set; }
        public PressurizeMode StepMode { get; set; }
        public int StepPoint { get; set; }
        public double StepValue { get; set; }
        public PressurizeRunType StepRunType { get; set; }
        public int StopTime { get; set; }
        public int LoopSum { get; set; }
    }
}
