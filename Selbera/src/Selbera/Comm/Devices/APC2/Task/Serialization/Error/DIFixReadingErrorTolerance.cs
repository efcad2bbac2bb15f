/*
 * Expresses a tolerance of the form fixed part plus a factor times |t|, with a decimal count for
 * each part, stored as tags 1 to 4 under DITolerance's subtype tag 40. GetToleranceStr builds the
 * text from both parts and the unit name, and drops the fixed part when it is exactly zero.
 * GetToleranceDecimals reports the factor's decimals. GetTolerange reports only the fixed part.
 */
using System;
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 固定+精度误差 的摘要说明
    /// 编写日：2013-05-08 18:00:00   修改日：2013-07-08 16:31:00
    /// </summary>
    [ProtoContract]
    public class DIFixReadingErrorTolerance : DITolerance
    {
        double _fixedValue;

        /// <summary>
        /// 固定误差
        /// </summary>
        [ProtoMember(1)]
        public double FixedValue
        {
            get { return _fixedValue; }
            set { _fixedValue = value; }
        }

        int _fixedValueDecimal;

        /// <summary>
        /// 固定误差小数位数
        /// </summary>
        [ProtoMember(2)]
        public int FixedValueDecimal
        {
            get { return _fixedValueDecimal; }
            set { _fixedValueDecimal = value; }
        }

        /// <summary>
        /// Factor that multiplies |t| in the displayed formula. Its decimals are what
        /// GetToleranceDecimals returns.
        /// </summary>
        double _paramValue;

        /// <summary>
        /// 参数
        /// </summary>
        [ProtoMember(3)]
        public double ParamValue
        {
            get { return _paramValue; }
            set { _paramValue = value; }
        }

        int _paramValueDecimal;
        /// <summary>
        /// 参数
        /// </summary>
        [ProtoMember(4)]
        public int ParamValueDecimal
        {
            get { return _paramValueDecimal; }
            set { _paramValueDecimal = value; }
        }

        /// <summary>
        /// Parameterless constructor that protobuf-net uses when reading. It leaves all four values
        /// at zero and the unit unset.
        /// </summary>
        public DIFixReadingErrorTolerance()
            : base()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fix">固定误差</param>
        /// <param name="fixDecimal">固定误差的小数位数</param>
        /// <param name="param">参数</param>
        /// <param name="paramDecimal">参数的小数位数</param>
        /// <param name="unit">误差单位</param>
        public DIFixReadingErrorTolerance(double fix, int fixDecimal, double param, int paramDecimal, DIUnit unit)
            : base(unit)
        {
            FixedValue = fix;
            FixedValueDecimal = fixDecimal;
            ParamValue = param;
            ParamValueDecimal = paramDecimal;
        }

        /// <summary>
        /// 取范围小数位数
        /// </summary>
        /// <returns></returns>
        public override int GetToleranceDecimals()
        {
            // Returns the factor's decimal count. FixedValueDecimal is used only when formatting
            // the fixed part of the text.
            return ParamValueDecimal;
        }

        /// <summary>
        /// 以字符串格式获取容差
        /// </summary>
        /// <returns></returns>
        public override string GetToleranceStr()
        {
            // 当固定值为0的时候，显示为精度公格式,固定误差为0.05的时候显示为：±(0.05 + 0.005*|t|)%RD
            if (FixedValue == 0) return String.Format("±({0}*|t|){1}", TextConverter.Format(ParamValue, ParamValueDecimal), ToleranceUnit.Name);
            // Reached only when FixedValue is not exactly 0. With FixedValue 0.1 and ParamValue
            // 0.2, both formatted to their own decimals, the text reads ±(0.1+0.2*|t|) followed by
            // the unit name.
            return String.Format("±({0}+{1}*|t|){2}", TextConverter.Format(FixedValue, FixedValueDecimal), TextConverter.Format(ParamValue, ParamValueDecimal), ToleranceUnit.Name);
            
        }

        /// <summary>
        /// 获取容差
        /// </summary>
        /// <returns></returns>
        public override TValue GetTolerange()
        {
            // Only the fixed part is returned, converted to TValue. ParamValue does not enter the
            // numeric tolerance.
            return FixedValue;
        }
    }
}
