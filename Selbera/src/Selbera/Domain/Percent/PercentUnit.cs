/*
 * Declares the one percent unit; the private constructor makes Percent the only instance this
 * class creates.
 */
using System;

namespace Selbera.Domain.Percent
{
    /// <summary>
    /// The percent unit (code 1342).
    /// </summary>
    [Serializable]
    public class PercentUnit : Unit
    {
        public const string KindName = "Percent";

        public static readonly PercentUnit Percent = new PercentUnit(1342, "%", "%");

        private PercentUnit(int id, string name, string symbol)
            : base(id, name, symbol, KindName, 1, 0)
        {
        }
    }
}
