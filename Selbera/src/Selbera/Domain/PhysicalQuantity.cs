using System;
using System.Globalization;

namespace Selbera.Domain
{
    /// <summary>
    /// A value of any kind with its unit.
    /// </summary>
    [Serializable]
    public struct PhysicalQuantity
    {
        public static readonly PhysicalQuantity Empty = new PhysicalQuantity(double.NaN, Unit.unknown);

        public double Value;
        public Unit Unit;

        public PhysicalQuantity(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        public static PhysicalQuantity Parse(double value, Unit unit)
        {
            return new PhysicalQuantity(value, unit);
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }

    /// <summary>
    /// Value constants: None marks a value that was not read.
    /// </summary>
    public static class Vc
    {
        public const double None = double.NaN;
    }
}
