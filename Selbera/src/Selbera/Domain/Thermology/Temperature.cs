using System;
using System.Globalization;

namespace Selbera.Domain.Thermology
{
    /// <summary>
    /// A temperature value with its unit.
    /// </summary>
    [Serializable]
    public struct Temperature
    {
        public static readonly Temperature Empty = new Temperature(0, Unit.unknown);

        /// <summary>No reading: the value is NaN.</summary>
        public static readonly Temperature NaN = new Temperature(double.NaN, Unit.unknown);

        /// <summary>The unit temperatures come in when a reply names none (°C).</summary>
        public static readonly Unit DefaultUnit = TemperatureUnit.C;

        public double Value;
        public Unit Unit;

        public Temperature(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        /// <summary>The same temperature in another temperature unit (C, F, K, R, Re).</summary>
        public Temperature ToUnit(Unit unit)
        {
            return new Temperature(UnitConverter.Transfer(Value, Unit, unit), unit);
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }
}
