/*
 * Records one electric measurement item with a measured value, an original value and a unit, each
 * behind a plain get/set pair with no checks.
 */
using Selbera.Domain;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class ElectricMeasureItemInfo
    {
        private ElectricMeasureItem _MeasureItem;
        public ElectricMeasureItem MeasureItem
        {
            get { return _MeasureItem; }
            set { _MeasureItem = value; }
        }

        private double _MeasureValue;
        public double MeasureValue
        {
            get { return _MeasureValue; }
            set { _MeasureValue = value; }
        }

        /// <summary>
        /// Stored separately from MeasureValue. Setting either one leaves the other unchanged, so
        /// keeping them consistent is up to the caller.
        /// </summary>
        private double _OriginalValue;
        public double OriginalValue
        {
            get { return _OriginalValue; }
            set { _OriginalValue = value; }
        }      

        private Unit _Unit;
        public Unit Unit
        {
            get { return _Unit; }
            set { _Unit = value; }
        }
    }
}
