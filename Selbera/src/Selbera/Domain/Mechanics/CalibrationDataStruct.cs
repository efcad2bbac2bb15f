using System;
using System.Collections.Generic;

namespace Selbera.Domain.Mechanics
{
    /// <summary>Calibration points (standards and readings) and the calibration date.</summary>
    public struct CalibrationDataStruct
    {
        public int PointCount;
        public List<double> ListStands;
        public List<double> ListPoints;
        public ushort Year;
        public ushort Month;
        public ushort Day;
    }
}
