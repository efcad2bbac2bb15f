/*
 * Abstract base for tolerances: it carries the unit under tag 1 and asks each subtype for its
 * decimal count, display text and numeric value. The ProtoInclude tags 10 to 40 identify the four
 * subtypes in the stream, so these numbers must not change once data has been written.
 */
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 容差基类 的摘要说明
    /// 编写日：2013-05-08 17:30:00 修改日：2013-05-10 13:37:00
    /// </summary>
    [ProtoContract]
    [ProtoInclude(10, typeof(DISpanErrorTolerance))]
    [ProtoInclude(20, typeof(DIReadingErrorTolerance))]
    [ProtoInclude(30, typeof(DIAbsoluteErrorTolerance))]
    [ProtoInclude(40, typeof(DIFixReadingErrorTolerance))]
    public abstract class DITolerance
    {
        DIUnit _toleranceUnit;

        /// <summary>
        /// 误差单位
        /// </summary>
        [ProtoMember(1)]
        public DIUnit ToleranceUnit
        {
            get { return _toleranceUnit; }
            set { _toleranceUnit = value; }

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DITolerance()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="unit">误差单位</param>
        public DITolerance(DIUnit unit)
        {
            ToleranceUnit = unit;
        }

        #region 虚方法

        /// <summary>
        /// 取范围小数位数
        /// </summary>
        /// <returns></returns>
        public abstract int GetToleranceDecimals();

        /// <summary>
        /// 以字符串格式获取容差
        /// </summary>
        /// <returns></returns>
        public abstract string GetToleranceStr();

        /// <summary>
        /// Returns the subtype's numeric tolerance. Each shown override returns a double, which the
        /// language converts implicitly to TValue.
        /// </summary>
        public abstract TValue GetTolerange();

        #endregion

    }
}
