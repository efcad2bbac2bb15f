/*
 * Describes the range a segment covers as protobuf-net tags 1 to 5: lower and upper bounds, each
 * with its own decimal count, and the unit they are in. The constructor stores the values as given
 * and does not compare the bounds or check the decimal counts.
 */
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 分段信息 的摘要说明
    /// 编写日：2013-05-08 17:28:00   修改日：2013-05-08 17:28:00
    /// </summary>
    [ProtoContract]
    public class DISegmentInfo
    {
        double _lower;
        /// <summary>
        /// 下限
        /// </summary>
        [ProtoMember(1)]
        public double Lower
        {
            get { return _lower; }
            set { _lower = value; }
        }

        /// <summary>
        /// Lower and upper keep separate decimal counts. A range such as 0.5 to 10 can therefore
        /// show as 0.5 with one place and 10 with none.
        /// </summary>
        int _lowerDecimals;
        /// <summary>
        /// 下限小数位数
        /// </summary>
        [ProtoMember(2)]
        public int LowerDecimals
        {
            get { return _lowerDecimals; }
            set { _lowerDecimals = value; }
        }

        double _upper;
        /// <summary>
        /// 上限
        /// </summary>
        [ProtoMember(3)]
        public double Upper
        {
            get { return _upper; }
            set { _upper = value; }
        }

        int _upperDecimals;
        /// <summary>
        /// 上限小数位数
        /// </summary>
        [ProtoMember(4)]
        public int UpperDecimals
        {
            get { return _upperDecimals; }
            set { _upperDecimals = value; }
        }

        /// <summary>
        /// Unit of the two bounds. It is separate from the ToleranceUnit on DITolerance, so a
        /// segment and its tolerance may carry different units.
        /// </summary>
        DIUnit _unit;
        /// <summary>
        /// 单位
        /// </summary>
        [ProtoMember(5)]
        public DIUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DISegmentInfo()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="lower">下限</param>
        /// <param name="lowerDecimals">下限的小数位数</param>
        /// <param name="upper">上限</param>
        /// <param name="upperDecimals">上限的小数位数</param>
        /// <param name="unit">单位</param>
        public DISegmentInfo(double lower, int lowerDecimals, double upper, int upperDecimals, DIUnit unit)
        {
            Lower = lower;
            LowerDecimals = lowerDecimals;
            Upper = upper;
            UpperDecimals = upperDecimals;
            Unit = unit;
        }
    }
}
