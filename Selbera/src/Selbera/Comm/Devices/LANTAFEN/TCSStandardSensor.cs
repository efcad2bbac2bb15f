/*
 * Adds a parameter type and three doubles a, b and c to the shared standard-sensor data, as
 * protobuf fields 3 to 6 of this subtype.
 */
using ProtoBuf;
using ProtoBuf.Meta;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class TCSStandardSensor : TCStandardSensor
    {
        private StandardTCType paramType = StandardTCType.A_B_C;
        /// <summary>
        /// IsRequired makes protobuf-net write ParamType even when it equals the default A_B_C, so
        /// every serialized record carries the value explicitly.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public StandardTCType ParamType
        {
            get { return paramType; }
            set
            {
                paramType = value;
            }
        }

        private double _a;
        [ProtoMember(4)]
        public double a
        {
            get { return _a; }
            set
            {
                _a = value;
            }
        }

        private double _b;
        [ProtoMember(5)]
        public double b
        {
            get { return _b; }
            set
            {
                _b = value;
            }
        }

        private double _c;
        [ProtoMember(6)]
        public double c
        {
            get { return _c; }
            set
            {
                _c = value;
            }
        }
    }
}
