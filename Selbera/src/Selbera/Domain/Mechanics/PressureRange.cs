using System;
using System.Globalization;

namespace Selbera.Domain.Mechanics
{
    /// <summary>
    /// A pressure range: lower and upper value in one unit.
    /// </summary>
    [Serializable]
    public struct PressureRange
    {
        public static readonly PressureRange Empty = new PressureRange(0, 0, Unit.unknown);

        public double LowerValue;
        public double UpperValue;
        public Unit Unit;

        public PressureRange(double lowerValue, double upperValue, Unit unit)
        {
            LowerValue = lowerValue;
            UpperValue = upperValue;
            Unit = unit;
        }

        public Pressure Lower
        {
            get { return new Pressure(LowerValue, Unit); }
        }

        public Pressure Upper
        {
            get { return new Pressure(UpperValue, Unit); }
        }

        /// <summary>The same range in another pressure unit.</summary>
        public PressureRange ToUnit(Unit unit)
        {
            return new PressureRange(UnitConverter.Transfer(LowerValue, Unit, unit), UnitConverter.Transfer(UpperValue, Unit, unit), unit);
        }

        /// <summary>True when the range has no valid unit (as Empty and default(PressureRange)).</summary>
        public bool IsEmpty()
        {
            return Unit == null || !Unit.IsValid;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}~{1}){2}", LowerValue, UpperValue, Unit == null ? "" : Unit.Symbol);
        }
    }
}
