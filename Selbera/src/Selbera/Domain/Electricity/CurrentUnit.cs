using System;

namespace Selbera.Domain.Electricity
{
    /// <summary>
    /// The current units (factor to A); the code is the numeric unit code the instruments send.
    /// </summary>
    [Serializable]
    public class CurrentUnit : Unit
    {
        public const string KindName = "Current";

        public static readonly CurrentUnit A = new CurrentUnit(1209, "A", "A", 1);
        public static readonly CurrentUnit mA = new CurrentUnit(1211, "mA", "mA", 0.001);
        public static readonly CurrentUnit uA = new CurrentUnit(1212, "uA", "µA", 1e-06, "μA");

        private CurrentUnit(int id, string name, string symbol, double factor, params string[] aliases)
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
