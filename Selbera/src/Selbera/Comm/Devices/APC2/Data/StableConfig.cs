/*
 * Holds a stability criterion as an integer time and a double stability value, unchecked.
 */
namespace Selbera.Comm.Devices.APC2.Data
{
    public class StableConfig
    {
        public int StableTime
        {
            get;
            set;
        }

        public double Stability
        {
            get;
            set;
        }
    }
}
