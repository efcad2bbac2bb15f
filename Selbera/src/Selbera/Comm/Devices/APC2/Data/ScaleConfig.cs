/*
 * Holds a scaling setup: a function, an input span given by lower and upper integers plus an input
 * name, an output span with a unit and a name, and a resolution. The spans are stored as given,
 * and nothing checks that the lower value is below the upper one.
 */
namespace Selbera.Comm.Devices.APC2.Data
{
    public class ScaleConfig
    {
        public ScaleFunction Function
        {
            get;
            set;
        }

        public int InputDown
        {
            get;
            set;
        }

        public int InputUp
        {
            get;
            set;
        }

        public string Input
        {
            get;
            set;
        }

        public int OutputDown
        {
            get;
            set;
        }

        public int OutputUp
        {
            get;
            set;
        }

        public string OutputUnit
        {
            get;
            set;
        }

        public string Output
        {
            get;
            set;
        }

        public int Resolution
        {
            get;
            set;
        }
    }
}
