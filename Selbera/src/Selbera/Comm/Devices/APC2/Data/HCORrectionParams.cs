/*
 * Groups the parameters for a correction (unit system, height, acceleration, the IsUseZerobacker
 * flag, a density type and a density value) with no checks.
 */
namespace Selbera.Comm.Devices.APC2.Data
{
    public class HCORrectionParams
    {
        public UnitSystemType UnitSystem { get; set; }

        public double Height { get; set; }

        public double Acceleration { get; set; }

        public bool IsUseZerobacker { get; set; }

        public DensityType Density { get; set; }

        public double DensityValues { get; set; }
    }
}
