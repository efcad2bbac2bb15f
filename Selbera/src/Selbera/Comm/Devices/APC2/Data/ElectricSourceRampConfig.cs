/*
 * Describes a ramp for an electric source: two double levels, a unit chosen by integer id, rise
 * and fall times, waits at the 0 and 100 ends, and a repeat count. All are plain settable values
 * with no checks.
 */
using Selbera.Domain;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class ElectricSourceRampConfig
    {
        public double Down
        {
            get;
            set;
        }

        public double Up
        {
            get;
            set;
        }

        public int UnitID
        {
            get;
            set;
        }

        public int RiseTime
        {
            get;
            set;
        }

        public int FallTime
        {
            get;
            set;
        }

        public int WaitAt0
        {
            get;
            set;
        }

        public int WaitAt100
        {
            get;
            set;
        }

        public int Repeats
        {
            get;
            set;
        }
    }
}
