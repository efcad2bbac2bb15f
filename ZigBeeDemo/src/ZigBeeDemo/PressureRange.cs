/*
 * Holds a numeric lower and upper bound with a unit string. Node uses it for a sensor's measuring
 * range and for its recorded peaks.
 */
using CST9000.Base;

namespace ZigBeeDemo
{
    public class PressureRange
    {
        private double _down;
        private double _up;
        private string _unit;
        public double Down
        {
            get { return _down; }
            set { _down = value; }
        }

        public double Up
        {
            get { return _up; }
            set { _up = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }  
    }
}
