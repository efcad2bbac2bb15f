/*
 * Holds a settable set of controller running values: tick counter, control mode, measure
 * configuration and error code, plus readings as doubles.
 */
namespace Selbera.Comm.Data.ATC
{
    public class ControllerRunInfo
    {
        public double TickCounter { get; set; }

        /// <summary>
        /// ControlMode and MeasureConfiguration are strings here but bytes in DeviceRunData, and
        /// neither class converts to the other.
        /// </summary>
        public string ControlMode { get; set; }

        public string MeasureConfiguration { get; set; }

        public double Tint2 { get; set; }

        public double Tint1 { get; set; }

        public double Dtc { get; set; }

        public double Tex { get; set; }

        public double DTex { get; set; }

        public double Tair { get; set; }

        public double Atmos { get; set; }

        public double OL { get; set; }

        public double OH { get; set; }

        public double OF { get; set; }

        public double OM { get; set; }

        public double RPM { get; set; }

        public string ErrorCode { get; set; }

        public double Tint0 { get; set; }

        public double DT0 { get; set; }

        public double V { get; set; }

        public double I { get; set; }
    }
}
