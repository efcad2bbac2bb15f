/*
 * Adds to TCStandardSensor a ParamType selector and three doubles a, b and c, all starting at
 * their shown defaults.
 */
using ProtoBuf;
using System.Xml.Serialization;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class TCSStandardSensor : TCStandardSensor
    {
        /// <summary>
        /// IsRequired makes protobuf-net write ParamType even when it equals the enum's default, so
        /// a receiver always gets the sender's value rather than keeping the A_B_C initializer.
        /// </summary>
        private StandardTCType paramType = StandardTCType.A_B_C;
        /// <summary>
        /// 参数类型：
        /// A_B_C
        /// 
        /// A_B4
        /// </summary>
        [ProtoMember(3,IsRequired=true)]
        public StandardTCType ParamType
        {
            get { return paramType; }
            set { paramType = value; }
        }
        private double _a=0;
        [ProtoMember(4)]
        public double a 
        {
            get { return _a; }
            set { _a = value; }
        }
        private double _b=0;
        [ProtoMember(5)]
        public double b
        {
            get { return _b; }
            set { _b = value; }
        }
        private double _c=0;
        [ProtoMember(6)]
        public double c
        {
            get { return _c; }
            set { _c = value; }
        }

    }
}
