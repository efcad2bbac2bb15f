using System;

namespace Selbera.Domain.Electricity
{
    /// <summary>
    /// The voltage units (factor to V); the code is the numeric unit code the instruments send.
    /// </summary>
    [Serializable]
    public class VoltageUnit : Unit
    {
        public const string KindName = "Voltage";

        public static readonly VoltageUnit V = new VoltageUnit(1240, "V", "V", 1);
        public static readonly VoltageUnit mV = new VoltageUnit(1243, "mV", "mV", 0.001);
        public static readonly VoltageUnit MV = new VoltageUnit(1241, "MV", "MV", 1000000.0);

        private VoltageUnit(int id, string name, string symbol, double factor, params string[] aliases)
            : base(id, name, symbol, KindName, factor, 0, aliases)
        {
        }

        public static new Unit Parse(string text)
        {
            return ParseOfKind(text, KindName);
        }

        public static new Unit Parse(int id)
        {
            Unit u = Unit.Parse(id);
            return u.Kind == KindName ? u : unknown;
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
    }
}
