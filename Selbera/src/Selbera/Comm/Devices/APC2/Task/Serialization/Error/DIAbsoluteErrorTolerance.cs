/*
 * Expresses a tolerance as a plain plus-or-minus amount in the tolerance unit, stored as tags 1
 * and 2 under DITolerance's subtype tag 30. All three overrides read the same two members. The
 * decimals come from AbsoluteDecimals. The text is the plus-minus sign, then the formatted value,
 * then the unit name. The numeric tolerance is AbsoluteValue itself.
 */
using System;
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 绝对误差 的摘要说明
    /// 编写日：2013-05-08 17:50:00   修改日：2013-06-20 09:50:00
    /// </summary>
    [ProtoContract]
    public class DIAbsoluteErrorTolerance : DITolerance
    {
        double _absoluteValue;

        /// <summary>
        /// 绝对值
        /// </summary>
        [ProtoMember(1)]
        public double AbsoluteValue
        {
            get { return _absoluteValue; }
            set { _absoluteValue = value; }
        }

        /// <summary>
        /// Used both as the precision for the text and as the result of GetToleranceDecimals.
        /// </summary>
        int _absoluteDecimals;
        /// <summary>
        /// 绝对值小数位数
        /// </summary>
        [ProtoMember(2)]
        public int AbsoluteDecimals
        {
            get { return _absoluteDecimals; }
            set { _absoluteDecimals = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DIAbsoluteErrorTolerance()
            : base()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="absolute">绝对值</param>
        /// <param name="absoluteDecimals">绝对值的小数位数</param>
        /// <param name="unit">误差单位</param>
        public DIAbsoluteErrorTolerance(double absolute, int absoluteDecimals, DIUnit unit)
            : base(unit)
        {
            AbsoluteValue = absolute;
            AbsoluteDecimals = absoluteDecimals;
        }

        /// <summary>
        /// 取范围小数位数
        /// </summary>
        /// <returns></returns>
        public override int GetToleranceDecimals()
        {
            return AbsoluteDecimals;
        }

        /// <summary>
        /// 以字符串格式获取容差
        /// </summary>
        /// <returns></returns>
        public override string GetToleranceStr()
        {
            // With AbsoluteValue 0.1, AbsoluteDecimals 2 and a unit named kPa, this gives ±, then
            // TextConverter.Format(0.1, 2), then kPa. That is ±0.10kPa if that call pads to two
            // places.
            return String.Format("±{0}{1}", TextConverter.Format(AbsoluteValue, AbsoluteDecimals), ToleranceUnit.Name);
        }

        /// <summary>
        /// 获取容差
        /// </summary>
        /// <returns></returns>
        public override TValue GetTolerange()
        {
            // The double becomes TValue through an implicit conversion. The unit is not passed
            // along here; callers read ToleranceUnit separately.
            return AbsoluteValue;
        }
    }
}
