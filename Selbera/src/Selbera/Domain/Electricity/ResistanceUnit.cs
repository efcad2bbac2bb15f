using System;

namespace Selbera.Domain.Electricity
{
    /// <summary>
    /// The resistance units (factor to Ω); the code is the numeric unit code the instruments send.
    /// </summary>
    [Serializable]
    public class ResistanceUnit : Unit
    {
        public const string KindName = "Resistance";

        public static readonly ResistanceUnit Ohm = new ResistanceUnit(1281, "Ohm", "Ω", 1, "ohm", "Ω");
        public static readonly ResistanceUnit MOhm = new ResistanceUnit(1283, "MOhm", "MΩ", 1000000.0, "MΩ");
        public static readonly ResistanceUnit kOhm = new ResistanceUnit(1284, "kOhm", "kΩ", 1000.0, "kΩ", "KOhm");

        private ResistanceUnit(int id, string name, string symbol, double factor, params string[] aliases)
            : base(id, name, symbol, KindName, factor, 0, aliases)
        {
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
    }
}
