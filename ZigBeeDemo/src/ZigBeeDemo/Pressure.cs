/*
 * Holds one pressure reading as the raw value text plus its unit name; Node parses both later.
 */
namespace ZigBeeDemo
{
    public class Pressure
    {
        private string _value;
        private string _unit;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
    }
}
