namespace Selbera.Comm.Devices.PCB.Task.Types
{
    /// <summary>
    /// Kind of thermistor on the instrument; the two sensor members pair an NTC with a remote SH2
    /// or SH1 sensor.
    /// </summary>
    public enum ThermistorType
    {
        /// <summary>
        /// NTC
        /// </summary>
        NTC,
        /// <summary>
        /// NTC with REMOTE SH2 SENSOR
        /// </summary>
        NTC_SH2Sensor,
        /// <summary>
        /// NTC with REMOTE SH1 SENSOR
        /// </summary>
        NTC_SH1Sensor,
        /// <summary>
        /// PTC
        /// </summary>
        PTC,
    }
}
