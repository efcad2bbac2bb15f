/*
 * Registers the temperature units, each converting to Kelvin by its factor and offset, and narrows
 * parsing to units whose kind is Temperature.
 */
using System;

namespace Selbera.Domain.Thermology
{
    /// <summary>
    /// The temperature units: Kelvin = Value * Factor + Offset.
    /// </summary>
    [Serializable]
    public class TemperatureUnit : Unit
    {
        public const string KindName = "Temperature";

        public static readonly TemperatureUnit K = new TemperatureUnit(1000, "K", "K", 1, 0, "Kelvin");
        public static readonly TemperatureUnit C = new TemperatureUnit(1001, "C", "°C", 1, 273.15, "℃", "Celsius", "degC");
        /// <summary>
        /// Example: 32 °F gives 32*5/9 + 459.67*5/9 = 273.15 K.
        /// </summary>
        public static readonly TemperatureUnit F = new TemperatureUnit(1002, "F", "°F", 5.0 / 9.0, 459.67 * 5.0 / 9.0, "℉", "Fahrenheit", "degF");
        /// <summary>Rankine</summary>
        public static readonly TemperatureUnit R = new TemperatureUnit(1003, "R", "°R", 5.0 / 9.0, 0, "Rankine");
        /// <summary>Réaumur</summary>
        public static readonly TemperatureUnit Re = new TemperatureUnit(999, "Re", "°Re", 1.25, 273.15, "Reaumur");

        public static readonly TemperatureUnit Celsius = C;

        /// <summary>
        /// The base constructor adds each instance to Unit's shared list, so these static fields
        /// are what Parse finds; being private, it lets no other code add a temperature unit.
        /// </summary>
        private TemperatureUnit(int id, string name, string symbol, double factorToKelvin, double offsetToKelvin, params string[] aliases)
            : base(id, name, symbol, KindName, factorToKelvin, offsetToKelvin, aliases)
        {
        }

        /// <summary>The temperature unit with this name, symbol or code; unknown when it is none.</summary>
        public static new Unit Parse(string text)
        {
            return ParseOfKind(text, KindName);
        }

        public static new Unit Parse(int id)
        {
            Unit u = Unit.Parse(id);
            // A code of another kind, such as a pressure code, gives unknown instead of that unit.
            return u.Kind == KindName ? u : unknown;
        }
    }
}
