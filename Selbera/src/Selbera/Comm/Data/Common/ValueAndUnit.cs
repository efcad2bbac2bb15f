using System;
using System.Globalization;
using Selbera.Domain;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// A reading and the unit text it came with ("mA", "%", "SW", a unit name...).
    /// </summary>
    [Serializable]
    public struct ValueAndUnit
    {
        public static readonly ValueAndUnit Empty = new ValueAndUnit(double.NaN, string.Empty);

        public double Value;
        public string Unit;

        public ValueAndUnit(double value, string unit)
        {
            Value = value;
            Unit = unit;
        }

        public ValueAndUnit(double value, Unit unit)
            : this(value, unit == null ? string.Empty : unit.Symbol)
        {
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + Unit;
        }
    }
}
