/*
 * Adds one double array, GEA, as protobuf field 3 of this subtype, to the TCStandardSensor data.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class TCBStandardSensor : TCStandardSensor
    {
        private double[] _gEA = null;
        [ProtoMember(3)]
        public double[] GEA
        {
            get { return _gEA; }
            set
            {
                _gEA = value;
            }
        }
    }
}
