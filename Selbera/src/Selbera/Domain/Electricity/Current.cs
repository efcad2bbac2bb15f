using System;
using System.Globalization;

namespace Selbera.Domain.Electricity
{
    /// <summary>
    /// A current value with its unit.
    /// </summary>
    [Serializable]
    public struct Current
    {
        public static readonly Current Empty = new Current(0, Unit.unknown);

        public double Value;
        public Unit Unit;

        /// <summary>A value in mA.</summary>
        public Current(double value)
            : this(value, CurrentUnit.mA)
        {
        }

        public Current(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        public Current ToUnit(Unit unit)
        {
            return new Current(UnitConverter.Transfer(Value, Unit, unit), unit);
        }

        /// <summary>
        /// Reads "value" or "value,unit" / "value unit" (invariant culture); without a unit the value is in defaultUnit.
        /// False when the number does not parse or the unit is not a current unit.
        /// </summary>
        public static bool TryParse(string text, Unit defaultUnit, out Current result)
        {
            double value;
            Unit unit;
            bool parsed = Unit.TryParseQuantity(text, defaultUnit, CurrentUnit.KindName, out value, out unit);
            result = parsed ? new Current(value, unit) : Empty;
            return parsed;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }
}
