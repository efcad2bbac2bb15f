/*
 * Expresses a tolerance as a percentage of full scale, with the value and its decimal count stored
 * as tags 1 and 2 under DITolerance's subtype tag 10. The text always ends in %FS. ToleranceUnit
 * is set by the constructor, but none of the three overrides reads it.
 */
using System;
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 满量程误差 的摘要说明
    /// 编写日：2013-05-08 17:46:00   修改日：2013-06-20 09:51:00
    /// </summary>
    [ProtoContract]
    public class DISpanErrorTolerance : DITolerance
    {
        double _accuracy;

        /// <summary>
        /// 误差值
        /// </summary>
        [ProtoMember(1)]
        public double Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        /// <summary>
        /// Both the display precision of the text and the result of GetToleranceDecimals come from
        /// this count.
        /// </summary>
        int _accuracyDecimals;

        /// <summary>
        /// 误差值小数位数
        /// </summary>
        [ProtoMember(2)]
        public int AccuracyDecimals
        {
            get { return _accuracyDecimals; }
            set { _accuracyDecimals = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DISpanErrorTolerance()
            : base()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="accuracy">精度误差</param>
        /// <param name="accuracyDecimals">精度误差的小数位数</param>
        /// <param name="unit">误差单位</param>
        public DISpanErrorTolerance(double accuracy, int accuracyDecimals, DIUnit unit)
            : base(unit)
        {
            Accuracy = accuracy;
            AccuracyDecimals = accuracyDecimals;
        }

        /// <summary>
        /// 取范围小数位数
        /// </summary>
        /// <returns></returns>
        public override int GetToleranceDecimals()
        {
            return AccuracyDecimals;
        }

        /// <summary>
        /// 以字符串格式获取容差
        /// </summary>
        /// <returns></returns>
        public override string GetToleranceStr()
        {
            // With Accuracy 0.25 and AccuracyDecimals 2, the text is ±, then
            // TextConverter.Format(0.25, 2), then %FS, for example ±0.25%FS.
            return String.Format("±{0}%FS", TextConverter.Format(Accuracy, AccuracyDecimals));
        }

        /// <summary>
        /// 获取容差
        /// </summary>
        /// <returns></returns>
        public override TValue GetTolerange()
        {
            // Returns the percentage itself as TValue, not a value scaled by any span.
            return Accuracy;
        }
    }
}
