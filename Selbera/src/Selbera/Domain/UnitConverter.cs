using System;

namespace Selbera.Domain
{
    /// <summary>
    /// Converts a value between two units of the same kind through the base unit of that kind.
    /// </summary>
    public static class UnitConverter
    {
        /// <summary>The value in unit from, expressed in unit to. Throws when the units are of different kinds.</summary>
        public static double Transfer(double value, Unit from, Unit to)
        {
            if (from == null || to == null)
                throw new ArgumentNullException(from == null ? "from" : "to");
            if (from == to)
                return value;
            if (!from.IsConvertibleTo(to))
                throw new InvalidOperationException(string.Format("Cannot convert {0} to {1}", from.Name, to.Name));
            double baseValue = value * from.Factor + from.Offset;
            return (baseValue - to.Offset) / to.Factor;
        }
    }
}
