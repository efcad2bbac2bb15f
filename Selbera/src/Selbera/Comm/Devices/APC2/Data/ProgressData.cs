/*
 * Plain property holders with no logic of their own: CalRecord pairs a CalFunction and CalType
 * with a date kept as separate year, month and day ints, CalState holds a TuneProcess byte with a
 * set pressure and two control values, and AtmosPressureCalData keeps two standard-versus-measured
 * value pairs with a date in the same split form that nothing here checks.
 */
namespace Selbera.Comm.Devices.APC2.Data
{
    public class CalRecord
    {
        public CalFunction CalFunction { get; set; }
        public CalType CalType { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
    }

    public class CalState
    {
        public CalFunction CalFunction { get; set; }
        public byte TuneProcess { get; set; }
        public float SetPressure { get; set; }
        public float IValueControl { get; set; }
        public float OValueControl { get; set; }
    }

    public class AtmosPressureCalData
    {
        public CalType CalType { get; set; }
        public float FirstStandardValue { get; set; }
        public float FirstMeasureValue { get; set; }
        public float SecondStandardValue { get; set; }
        public float SecondMeasureValue { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
    }
}
