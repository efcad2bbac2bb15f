/*
 * Pairs a lower and upper current value with one shared unit; nothing checks that the lower bound
 * is not above the upper.
 */
using System;
using System.Globalization;

namespace Selbera.Domain.Electricity
{
    /// <summary>
    /// A current range: lower and upper value in one unit.
    /// </summary>
    [Serializable]
    public struct CurrentRange
    {
        public double LowerValue;
        public double UpperValue;
        public Unit Unit;

        public CurrentRange(double lowerValue, double upperValue, Unit unit)
        {
            LowerValue = lowerValue;
            UpperValue = upperValue;
            Unit = unit;
        }

        public override string ToString()
        {
            // E.g. 4, 20 and mA print "(4~20)mA"; a null unit prints no suffix.
            return string.Format(CultureInfo.InvariantCulture, "({0}~{1}){2}", LowerValue, UpperValue, Unit == null ? "" : Unit.Symbol);
        }
    }
}
