using System;
using System.Globalization;

namespace Selbera.Domain.Electricity
{
    /// <summary>
    /// A voltage value with its unit.
    /// </summary>
    [Serializable]
    public struct Voltage
    {
        public static readonly Voltage Empty = new Voltage(0, Unit.unknown);

        /// <summary>The 8 V supply rail of an instrument's main board.</summary>
        public static readonly Voltage Positive8V = new Voltage(8, VoltageUnit.V);

        /// <summary>The 12 V analog supply of an instrument's main board.</summary>
        public static readonly Voltage Analog12V = new Voltage(12, VoltageUnit.V);

        public double Value;
        public Unit Unit;

        /// <summary>A value in V.</summary>
        public Voltage(double value)
            : this(value, VoltageUnit.V)
        {
        }

        public Voltage(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        public Voltage ToUnit(Unit unit)
        {
            return new Voltage(UnitConverter.Transfer(Value, Unit, unit), unit);
        }

        /// <summary>
        /// Reads "value" or "value,unit" / "value unit" (invariant culture); without a unit the value is in defaultUnit.
        /// False when the number does not parse or the unit is not a voltage unit.
        /// </summary>
        public static bool TryParse(string text, Unit defaultUnit, out Voltage result)
        {
            double value;
            Unit unit;
            bool parsed = Unit.TryParseQuantity(text, defaultUnit, VoltageUnit.KindName, out value, out unit);
            result = parsed ? new Voltage(value, unit) : Empty;
            return parsed;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }
}
