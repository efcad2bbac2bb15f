/*
 * Pairs a double with a Unit, and Empty stands for no value.
 */
using System;
using Selbera.Domain;
namespace Selbera.Comm.Devices.PCB.Data
{
    public class ValueUnitData
    {
        public ValueUnitData(double value, Unit ValueUnit)
        {
            _value = value;
            _valueUnit = ValueUnit;
        }
        /// <summary>
        /// 具体值
        /// </summary>
        private double _value;
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 值 对应的单位
        /// </summary>
        private Unit _valueUnit;
        public Unit ValueUnit
        {
            get { return _valueUnit; }
            set { _valueUnit = value; }
        }

        /// <summary>
        /// 产生空
        /// </summary>
        public static ValueUnitData Empty
        {
            get
            {
                // Returns a new instance on each read, so test for it with double.IsNaN(Value)
                // rather than by comparing to Empty: NaN never equals itself, and two Empty
                // instances are different references.
                return new ValueUnitData(Double.NaN, Unit.unknown);
            }
        }
    }
}
