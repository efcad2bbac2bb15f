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
            return new Resistance(UnitConverter.Transfer(Value, Unit, unit), unit);
        }

        /// <summary>
        /// Reads "value" or "value,unit" / "value unit" (invariant culture); without a unit the value is in defaultUnit.
        /// False when the number does not parse or the unit is not a resistance unit.
        /// </summary>
        public static bool TryParse(string text, Unit defaultUnit, out Resistance result)
        {
            result = Empty;
            if (string.IsNullOrEmpty(text))
                return false;
            string[] parts = text.Trim().Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            double value;
            if (parts.Length == 0 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return false;
            Unit unit = defaultUnit;
            if (parts.Length > 1 && !ResistanceUnit.TryParse(parts[1], out unit))
                return false;
            result = new Resistance(value, unit);
            return true;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }
}
