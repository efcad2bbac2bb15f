using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>A pressure module fitted to the instrument.</summary>
    public class ModuleDetails
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public Selbera.Domain.Mechanics.PressureRange Range { get; set; }
    }

    /// <summary>The range limits of a module type, in kPa.</summary>
    public class ModuleRangeLimits
    {
        public string Name { get; set; }
        public double Lower { get; set; }
        public double Upper { get; set; }
    }

    /// <summary>The range limits of a module type with their unit.</summary>
    public class ModuleRangeLimitsNew
    {
        public string Name { get; set; }
        public Selbera.Domain.Mechanics.PressureRange Range { get; set; }
    }
}
