using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.DPG2.Data.Enums
{
    /// <summary>
    /// What the DPG3's second line shows.
    /// </summary>
    public enum DPG3SubViewType
    {
        None = 0,
        Atmosphere = 1,
        Tare = 2,
        LeakTest = 3,
        MaxValue = 4,
        MinValue = 5,
        Time = 6,
        Temperature = 7,
        Percentage = 8
    }

    /// <summary>
    /// What the DPG4's MEASure? reads.
    /// </summary>
    public enum DPG4PressureStructType
    {
        Pressure = 0,
        PressureTemperature = 1
    }

    /// <summary>
    /// The reading's filter: off, first order (FirstFilterCoefficient), or the moving average of SampleQuantity
    /// readings without the LogarithmExtremum largest and smallest.
    /// </summary>
    public enum FilterType
    {
        None = 0,
        FirstOrder = 1,
        MovingAveraging = 2
    }
}

namespace Selbera.Comm.Devices.DPG2.Data.Structs
{
    using Selbera.Comm.Devices.DPG2.Data.Enums;

    public struct FilterStruct
    {
        public FilterType FilterType;
        public double FirstFilterCoefficient;
        public int SampleQuantity;
        public int LogarithmExtremum;
    }

    /// <summary>
    /// Auto power-off: on or off, and after AutoPowerOffTime seconds without a key press.
    /// </summary>
    public class AutoPowerOff
    {
        public OpenCloseState AutoPowerOffState { get; set; }
        public int AutoPowerOffTime { get; set; }
    }
}
