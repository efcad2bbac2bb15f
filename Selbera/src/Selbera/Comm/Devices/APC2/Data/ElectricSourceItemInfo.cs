/*
 * Records one electric source item with a source value, an original value and a unit, each behind
 * a plain get/set pair with no checks.
 */
using Selbera.Domain;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class ElectricSourceItemInfo
    {
        private ElectricSourceItem _SourceItem;
        public ElectricSourceItem SourceItem
        {
            get { return _SourceItem; }
            set { _SourceItem = value; }
        }

        private double _SourceValue;
        public double SourceValue
        {
            get { return _SourceValue; }
            set { _SourceValue = value; }
        }

        /// <summary>
        /// Stored separately from SourceValue. Setting either one leaves the other unchanged, so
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
