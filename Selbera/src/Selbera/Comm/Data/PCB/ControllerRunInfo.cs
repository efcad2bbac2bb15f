/*
 * Carries a set of run values as plain settable properties, with no validation or behaviour of its
 * own; numbers are doubles and three values are strings.
 */
namespace Selbera.Comm.Data.PCB
{
    public class ControllerRunInfo
    {
        /// <summary>
        /// Stored as a double, so counts above 2^53 can no longer be held exactly.
        /// </summary>
        public double TickCounter { get; set; }

        public string ControlMode { get; set; }

        public string MeasureConfiguration { get; set; }

        public double Tint2 { get; set; }

        public double Tint1 { get; set; }

        public double Dtc { get; set; }

        public double Tex { get; set; }

        public double DTex { get; set; }

        public double DTex2 { get; set; }

        public double Tair { get; set; }

        public double Atmos { get; set; }

        public double OL { get; set; }
        public double OH { get; set; }
        public double OH2 { get; set; }
        public double OF { get; set; }
        public double OM { get; set; }

        public double RPM { get; set; }
        /// <summary>
        /// Like the other two string properties, this stays null until assigned.
        /// </summary>
        public string ErrorCode { get; set; }

        public double Tint0 { get; set; }
        public double DT0 { get; set; }

        public double V { get; set; }

        public double I { get; set; }
    }
}
