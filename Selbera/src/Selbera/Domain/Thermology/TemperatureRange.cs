/*
 * Holds a lower and an upper temperature that share one unit, hands each end out as a Temperature,
 * and converts both ends together through UnitConverter.Transfer. Equality compares the two raw
 * values and the unit code, so one range given in °C and in K is unequal until ToUnit brings both
 * to one unit.
 */
using System;
using System.Globalization;

namespace Selbera.Domain.Thermology
{
    /// <summary>
    /// A temperature range: lower and upper value in one unit.
    /// </summary>
    [Serializable]
    public struct TemperatureRange
    {
        /// <summary>
        /// Empty runs from zero to zero in unit unknown, so ToUnit on it throws for any other
        /// target unit, because unknown has no kind.
        /// </summary>
        public static readonly TemperatureRange Empty = new TemperatureRange(0, 0, Unit.unknown);

        public double LowerValue;
        public double UpperValue;
        public Unit Unit;

        public TemperatureRange(double lowerValue, double upperValue, Unit unit)
        {
            LowerValue = lowerValue;
            UpperValue = upperValue;
            Unit = unit;
        }

        public Temperature Lower
        {
            get { return new Temperature(LowerValue, Unit); }
        }

        public Temperature Upper
        {
            get { return new Temperature(UpperValue, Unit); }
        }

        /// <summary>
        /// Min and Max return the stored ends as they stand, and nothing orders them, so a range
        /// built as (50, 20) gives Min 50.
        /// </summary>
        public Temperature Min
        {
            get { return Lower; }
        }

        public Temperature Max
        {
            get { return Upper; }
        }

        public TemperatureRange ToUnit(Unit unit)
        {
            // Example: (0~100)°C to K gives each end value*1+273.15 in Kelvin, then (base-0)/1, so
            // the result is (273.15~373.15)K.
            return new TemperatureRange(UnitConverter.Transfer(LowerValue, Unit, unit), UnitConverter.Transfer(UpperValue, Unit, unit), unit);
        }

        public static bool operator ==(TemperatureRange a, TemperatureRange b)
        {
            return a.LowerValue == b.LowerValue && a.UpperValue == b.UpperValue && a.Unit == b.Unit;
        }

        public static bool operator !=(TemperatureRange a, TemperatureRange b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is TemperatureRange && this == (TemperatureRange)obj;
        }

        public override int GetHashCode()
        {
            return LowerValue.GetHashCode() ^ UpperValue.GetHashCode() ^ (Unit == null ? 0 : Unit.GetHashCode());
        }

        public override string ToString()
        {
            // Gives, for example, "(0~100)°C" with invariant number text; a null unit adds no
            // symbol.
            return string.Format(CultureInfo.InvariantCulture, "({0}~{1}){2}", LowerValue, UpperValue, Unit == null ? "" : Unit.Symbol);
        }
    }
}
