/*
 * Represents a pressure reading as a value and unit that can be converted, ordered and subtracted
 * across units. CompareTo and the ordering operators convert the other operand into this value's
 * unit before comparing numbers, while == and Equals compare value and unit as stored. So two
 * pressures can order as equal yet not be ==.
 */
using System;
using System.Globalization;

namespace Selbera.Domain.Mechanics
{
    /// <summary>
    /// A pressure value with its unit.
    /// </summary>
    [Serializable]
    public struct Pressure : IComparable<Pressure>
    {
        public static readonly Pressure Empty = new Pressure(0, Unit.unknown);

        /// <summary>No reading: the value is NaN.</summary>
        public static readonly Pressure NaN = new Pressure(double.NaN, Unit.unknown);

        public double Value;
        public Unit Unit;

        public Pressure(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        /// <summary>The same pressure in another pressure unit.</summary>
        public Pressure ToUnit(Unit unit)
        {
            return new Pressure(UnitConverter.Transfer(Value, Unit, unit), unit);
        }

        public bool IsEmpty()
        {
            // Looks only at the unit, never the value; default(Pressure) has a null unit and so
            // counts as empty.
            return Unit == null || !Unit.IsValid;
        }

        public int CompareTo(Pressure other)
        {
            // Conversion is skipped when the units compare equal; double.CompareTo sorts a NaN
            // value below every number.
            return Value.CompareTo(other.Unit == Unit ? other.Value : other.ToUnit(Unit).Value);
        }

        /// <summary>The same pressure: equal values in the same unit (no conversion).</summary>
        public static bool operator ==(Pressure a, Pressure b)
        {
            return a.Value == b.Value && a.Unit == b.Unit;
        }

        public static bool operator !=(Pressure a, Pressure b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Pressure && this == (Pressure)obj;
        }

        public override int GetHashCode()
        {
            // Combines value and unit, matching ==, so pressures that are == hash alike.
            return Value.GetHashCode() ^ (Unit == null ? 0 : Unit.GetHashCode());
        }

        public static bool operator <(Pressure a, Pressure b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator >(Pressure a, Pressure b)
        {
            return a.CompareTo(b) > 0;
        }

        public static bool operator <=(Pressure a, Pressure b)
        {
            return a.CompareTo(b) <= 0;
        }

        public static bool operator >=(Pressure a, Pressure b)
        {
            return a.CompareTo(b) >= 0;
        }

        /// <summary>The difference, in the unit of a.</summary>
        public static Pressure operator -(Pressure a, Pressure b)
        {
            // E.g. 5 kPa minus 2 kPa subtracts directly to 3 kPa; when b has another unit it is
            // first converted into a's unit.
            return new Pressure(a.Value - (b.Unit == a.Unit ? b.Value : b.ToUnit(a.Unit).Value), a.Unit);
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }
}
