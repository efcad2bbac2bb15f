using System;
using System.Collections.Generic;
using Selbera.Domain;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices.PCB
{
    /// <summary>
    /// The units the controller board's calibration frames name, by their name (Unit.ToString);
    /// the frame carries the unit's id.
    /// </summary>
    public static class UnitCollection
    {
        public static readonly Dictionary<string, Unit> Units = new Dictionary<string, Unit>();

        static UnitCollection()
        {
            foreach (Unit unit in new Unit[] { TemperatureUnit.K, TemperatureUnit.C, TemperatureUnit.F, TemperatureUnit.R, TemperatureUnit.Re })
                Units[unit.ToString()] = unit;
        }
    }
}
