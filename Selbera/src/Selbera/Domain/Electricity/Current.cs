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
            result = Empty;
            if (string.IsNullOrEmpty(text))
                return false;
            string[] parts = text.Trim().Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            double value;
            if (parts.Length == 0 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return false;
            Unit unit = defaultUnit;
            if (parts.Length > 1 && !CurrentUnit.TryParse(parts[1], out unit))
                return false;
            result = new Current(value, unit);
            return true;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }
}
