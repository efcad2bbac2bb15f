/*
 * Holds controller reference calibration values. Its two lists start null, and nothing ties their
 * lengths to CalPointCount.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Domain;

namespace Selbera.Comm.Data.ATC
{
    public class ControllerRefCalData
    {
        public TypeOfUse DataType { get; set; }

        public Unit Unit { get; set; }

        public int CalPointCount { get; set; }

        public List<double> TRefList { get; set; }

        public List<double> TintList { get; set; }

        public DateTime CalDate { get; set; }
    }
}
