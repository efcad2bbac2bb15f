/*
 * Holds the settings of a resistance channel. The constructor tags it with electrical function
 * byte 2 (Resistance), and its extra parameters are the wire count and the positive/negative
 * current flag.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionResistanceChannelConfig : DIFunctionChannelConfig
    {
        private byte wire = 0;

        public byte Wire
        {
            get { return wire; }
            set { wire = value; }
        }

        private bool _isPosNegCurrent = false;
        public bool IsPosNegCurrent
        {
            get { return _isPosNegCurrent; }
            set { _isPosNegCurrent = value; }
        }

        public DIFunctionResistanceChannelConfig()
        {
            ClassName = "DIFunctionResistanceChannelConfig";
            ElectricalFunctionType = (byte)Data.LANTAFEN.DIElectricalFunctionType.Resistance;
        }

        public override string GetChannelOtherParams()
        {
            // Gives two fields, wire then flag as 1 or 0. For example, wire 4 with the flag set
            // gives "4,1".
            List<string> ss = new List<string>();
            ss.Add(Wire.ToString());
            ss.Add(IsPosNegCurrent ? "1" : "0");
            return string.Join(",", ss);
        }
    }
}
