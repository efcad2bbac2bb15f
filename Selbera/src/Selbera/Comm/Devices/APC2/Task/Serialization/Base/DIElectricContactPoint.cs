/*
 * Holds one pressure switch test setting: a set value and its lower and upper limits, which
 * protobuf-net writes as fields 1 to 3. The three-argument constructor copies its arguments into
 * the properties in order. The parameterless constructor leaves all three at 0.0, and it is the
 * one protobuf-net calls when reading.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 压力电接点表检定类 的摘要说明
    /// 编写日：2013-05-08 18:35:00   修改日：2013-05-08 18:35:00
    /// </summary>
    [ProtoContract]
    public class DIElectricContactPoint
    {
        /// <summary>
        /// Backing field for tag 1. None of these members is marked IsRequired, so a value of 0.0
        /// is left out of the stream and comes back as the field default.
        /// </summary>
        double _contactValue;

        /// <summary>
        /// 压力开关的设定值
        /// </summary>
        [ProtoMember(1)]
        public double ContactValue
        {
            get { return _contactValue; }
            set { _contactValue = value; }
        }

        double _contactLower;

        /// <summary>
        /// 下限
        /// </summary>
        [ProtoMember(2)]
        public double ContactLower
        {
            get { return _contactLower; }
            set { _contactLower = value; }
        }

        double _contactUpper;

        /// <summary>
        /// 上限
        /// </summary>
        [ProtoMember(3)]
        public double ContactUpper
        {
            get { return _contactUpper; }
            set { _contactUpper = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DIElectricContactPoint()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="value">压力开关的设定值</param>
        /// <param name="lower">压力开关的下限</param>
        /// <param name="upper">压力开关的上限</param>
        public DIElectricContactPoint(double value, double lower, double upper)
        {
            ContactValue = value;
            ContactLower = lower;
            ContactUpper = upper;
        }


    }
}
