/*
 * Pairs an electric measure function with one reading and its unit, unchecked.
 */
using Selbera.Domain;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class ElectricMeasure
    {
        public ElectricMeasureFunction MeasureFunction { get; set; }

        public double MeasureValue { get; set; }

        public Unit Unit { get; set; }
    }
}
