/*
 * Holds a serializable snapshot of pressure and temperature for the high and low internal modules,
 * as plain doubles.
 */
using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    [Serializable()]
    public class InterPressureModuleInfo
    {
        public double HighModulePressure { get; set; }

        public double HighModuleTemperature { get; set; }

        public double LowModulePressure { get; set; }

        public double LowModuleTemperature { get; set; }
    }
}
