/*
 * Holds one set of controller axial calibration values with no logic.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Domain;

namespace Selbera.Comm.Data.ATC
{
    public class ControllerAxialCalData
    {
        public TypeOfUse DataType { get; set; }

        public Unit Unit { get; set; }

        public double Optimization { get; set; }

        public double Tair { get; set; }

        /// <summary>
        /// CalPointCount is stored on its own; nothing here checks it against the list lengths, and
        /// the lists are null until assigned.
        /// </summary>
        public int CalPointCount { get; set; }

        public List<double> SetPointList { get; set; }

        public List<double> DTCList { get; set; }

        public List<double> KhList { get; set; }

        public List<double> KlList { get; set; }

        public DateTime CalDate { get; set; }
    }
}
