/*
 * Holds the controller's control settings as plain auto-properties with no validation, so range
 * rules are left to the code that fills or sends them. Numbers start at 0 and flags at false until
 * set.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class ControlSetting
    {
        public float SlewRate
        {
            get;
            set;
        }

        public float VentPressure
        {
            get;
            set;
        }

        public bool AutoZereEnble
        {
            get;
            set;
        }

        public PressureType PressureType
        {
            get;
            set;
        }

        public float StabilityLimit
        {
            get;
            set;
        }

        public bool IsMaxSlewRate
        {
            get;
            set;
        }

        public AtmosPressureRef AtmosPressureRef
        {
            get;
            set;
        }

        public float Volume
        {
            get;
            set;
        }
    }
}
