using System;

namespace Selbera.Comm.Data.Common
{
    /// <summary>The sensor a sensor calibration runs on.</summary>
    public enum SensorCalibrationItem
    {
        SupplySensorCali = 1,
        VacuumSensorCali = 2
    }

    /// <summary>The state of a sensor calibration: atmospheric and sensor pressure read by it.</summary>
    public class SensorCaliMessage
    {
        public double AtmosphericValue { get; set; }
        public double SensorPressureValue { get; set; }
    }
}
