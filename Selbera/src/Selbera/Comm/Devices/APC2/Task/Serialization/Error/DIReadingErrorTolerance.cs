/*
 * Expresses a tolerance as a percentage of reading, with the percentage and its decimal count
 * stored as tags 1 and 2 under DITolerance's subtype tag 20. The text always ends in %RD.
 * ToleranceUnit is set by the constructor, but none of the three overrides reads it.
 */
using System;
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 精度绝对误差 的摘要说明
    /// 编写日：2013-05-08 17:55:00   修改日：2013-06-20 09:53:00
    /// </summary>
    [ProtoContract]
    public class DIReadingErrorTolerance : DITolerance
    {
        double _accuracy;

        /// <summary>
        /// 精度误差
        /// </summary>
        [ProtoMember(1)]
        public double Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        /// <summary>
        /// Sets both the display precision in GetToleranceStr and the value GetToleranceDecimals
        /// returns.
        /// </summary>
        int _accuracyDecimals;

        /// <summary>
        /// 精度误差小数位数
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
        public DIReadingErrorTolerance()
            : base()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="accuracy">精度误差</param>
        /// <param name="accuracyDecimals">精度误差的小数位数</param>
        /// <param name="unit">误差单位</param>
        public DIReadingErrorTolerance(double accuracy, int accuracyDecimals, DIUnit unit)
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
            // With Accuracy 0.5 the text is ±, then the value formatted to AccuracyDecimals
            // places, then %RD. That is ±0.5%RD if TextConverter.Format gives 0.5 for one decimal.
            return String.Format("±{0}%RD", TextConverter.Format(Accuracy, AccuracyDecimals));
        }

        /// <summary>
        /// 获取容差
        /// </summary>
        /// <returns></returns>
        public override TValue GetTolerange()
        {
            // Returns the percentage itself, converted to TValue, not an amount in measured units.
            return Accuracy;
        }
    }
}
