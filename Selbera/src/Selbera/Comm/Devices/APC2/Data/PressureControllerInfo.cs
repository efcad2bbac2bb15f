/*
 * Holds a serializable snapshot of controller pressures as plain doubles: target, current, an
 * internal value, atmospheric, positive, negative and the two external readings.
 */
using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    [Serializable()]
    public class PressureControllerInfo
    {
        #region 

        public double PTarget { get; set; }

        public double P { get; set; }

        public double PInt { get; set; }

        public double Atmos { get; set; }

        public double PPositive { get; set; }

        public double PNegative { get; set; }

        public double PExternalA { get; set; }

        public double PExternalB { get; set; }

        #endregion

    }
}
