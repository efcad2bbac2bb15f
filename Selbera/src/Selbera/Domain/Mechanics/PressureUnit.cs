using System;

namespace Selbera.Domain.Mechanics
{
    /// <summary>
    /// The pressure units (factor to Pa); the code is the numeric unit code the instruments send.
    /// </summary>
    [Serializable]
    public class PressureUnit : Unit
    {
        public const string KindName = "Pressure";

        public static readonly PressureUnit Pa = new PressureUnit(1130, "Pa", "Pa", 1);
        public static readonly PressureUnit MPa = new PressureUnit(1132, "MPa", "MPa", 1e6);
        public static readonly PressureUnit kPa = new PressureUnit(1133, "kPa", "kPa", 1e3);
        public static readonly PressureUnit hPa = new PressureUnit(1136, "hPa", "hPa", 100);
        public static readonly PressureUnit bar = new PressureUnit(1137, "bar", "bar", 1e5);
        public static readonly PressureUnit mbar = new PressureUnit(1138, "mbar", "mbar", 100);
        public static readonly PressureUnit psi = new PressureUnit(1141, "psi", "psi", 6894.757293168361);
        public static readonly PressureUnit kg_cm2 = new PressureUnit(1145, "kg/cm2", "kg/cm²", 98066.5, "kg_cm2", "kgf/cm2", "kgf/cm²");
        /// <summary>inH2O at 4 °C</summary>
        public static readonly PressureUnit inH2O = new PressureUnit(1146, "inH2O", "inH2O", 249.08891, "inH2O(4C)", "inH2O_4C");
        /// <summary>inH2O at 20 °C</summary>
        public static readonly PressureUnit inH2O_20C = new PressureUnit(1148, "inH2O(20C)", "inH2O(20°C)", 248.64, "inH2O_20C");
        /// <summary>mmH2O at 4 °C</summary>
        public static readonly PressureUnit mmH2O = new PressureUnit(1149, "mmH2O", "mmH2O", 9.80665, "mmH2O(4C)", "mmH2O_4C");
        /// <summary>mmH2O at 20 °C</summary>
        public static readonly PressureUnit mmH2O_20C = new PressureUnit(1151, "mmH2O(20C)", "mmH2O(20°C)", 9.7890, "mmH2O_20C");
        /// <summary>inHg at 0 °C</summary>
        public static readonly PressureUnit inHg = new PressureUnit(1155, "inHg", "inHg", 3386.389, "inHg(0C)");
        /// <summary>mmHg at 0 °C</summary>
        public static readonly PressureUnit mmHg = new PressureUnit(1157, "mmHg", "mmHg", 133.322387415, "mmHg(0C)");

        private PressureUnit(int id, string name, string symbol, double factorToPa, params string[] aliases)
            : base(id, name, symbol, KindName, factorToPa, 0, aliases)
        {
        }

        /// <summary>The pressure unit with this name, symbol or code; unknown when it is none.</summary>
        public static new Unit Parse(string text)
        {
            return ParseOfKind(text, KindName);
        }

        public static new Unit Parse(int id)
        {
            Unit u = Unit.Parse(id);
            return u.Kind == KindName ? u : unknown;
        }

        public static new bool TryParse(string text, out Unit unit)
        {
            unit = Parse(text);
            return unit != unknown;
        }

        /// <summary>The unit with this code, if it is of this kind.</summary>
        public static bool TryParse(int id, out Unit unit)
        {
            unit = Parse(id);
            return unit != unknown;
        }

        public static bool IsUnit(string text)
        {
            return Parse(text) != unknown;
        }

        public static Unit FromString(string text)
        {
            return Parse(text);
        }
    }
}
