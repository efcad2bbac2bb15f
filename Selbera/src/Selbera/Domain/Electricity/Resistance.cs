/*
 * Carries a resistance as a number plus its unit. ToUnit builds a new value through
 * UnitConverter.Transfer and leaves this one unchanged, and ToString appends the unit symbol to an
 * invariant-culture number.
 */
using System;
using System.Globalization;

namespace Selbera.Domain.Electricity
{
    /// <summary>
    /// A resistance value with its unit.
    /// </summary>
    [Serializable]
    public struct Resistance
    {
        public static readonly Resistance Empty = new Resistance(0, Unit.unknown);

        public double Value;
        public Unit Unit;

        /// <summary>A value in Ohm.</summary>
        public Resistance(double value)
            : this(value, ResistanceUnit.Ohm)
        {
        }

        public Resistance(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        public Resistance ToUnit(Unit unit)
        {
            // The new value takes the target unit, so its stored unit matches the converted
            // number.
            return new Resistance(UnitConverter.Transfer(Value, Unit, unit), unit);
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }
}
