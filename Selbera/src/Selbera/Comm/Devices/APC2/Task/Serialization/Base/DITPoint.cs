/*
 * Describes a test point as a value plus the number of decimals to show it with. It is also the
 * protobuf-net base of DITResultPoint, whose data travels under subtype tag 500. Both members are
 * IsRequired, so a zero value or zero decimals is still written rather than dropped.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 检定点 的摘要说明
    /// 编写日：2013-05-08 18:20:00   修改日：2013-07-08 14:08:00
    /// </summary>
    [ProtoContract]
    [ProtoInclude(500, typeof(DITResultPoint))]
    public class DITPoint
    {
        double _setValue;

        /// <summary>
        /// 通道值
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double SetValue
        {
            get { return _setValue; }
            set { _setValue = value; }
        }

        /// <summary>
        /// Decimal count paired with SetValue. The constructor does not check it, so a negative
        /// count passes through unchanged.
        /// </summary>
        int _setValueDecimals;

        /// <summary>
        /// 转换数值的小数位数
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public int SetValueDecimals
        {
            get { return _setValueDecimals; }
            set { _setValueDecimals = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DITPoint()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="value">点值</param>
        /// <param name="decimals">转换数值的小数位数</param>
        public DITPoint(double value,int decimals)
        {
            SetValue = value;
            SetValueDecimals = decimals;
        }
    }
}
