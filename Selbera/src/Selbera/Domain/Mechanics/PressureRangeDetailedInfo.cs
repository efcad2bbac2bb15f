using System;
using Selbera.Comm.Data.Common;

namespace Selbera.Domain.Mechanics
{
    /// <summary>
    /// A pressure range with its pressure type and accuracy.
    /// </summary>
    [Serializable]
    public struct PressureRangeDetailedInfo
    {
        public static readonly PressureRangeDetailedInfo Empty = new PressureRangeDetailedInfo(PressureRange.Empty, PressureType.Unknown, Accuracy.Empty);

        public PressureRange Range;
        public PressureType PressureType;
        public Accuracy Accuracy;

        public PressureRangeDetailedInfo(PressureRange range, PressureType pressureType, Accuracy accuracy)
        {
            Range = range;
            PressureType = pressureType;
            Accuracy = accuracy;
        }
    }

    /// <summary>
    /// An accuracy: a value in an accuracy unit (percent).
    /// </summary>
    [Serializable]
    public struct Accuracy
    {
        public static readonly Accuracy Empty = new Accuracy(0, Unit.unknown);

        public double Value;
        public Unit Unit;

        public Accuracy(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        public override string ToString()
        {
            return Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + (Unit == null ? "" : Unit.Symbol);
        }
    }

    /// <summary>
    /// The units an accuracy is given in.
    /// </summary>
    public static class AccuracyUnit
    {
        public static readonly Unit Percent = Selbera.Domain.Percent.PercentUnit.Percent;
    }
}
