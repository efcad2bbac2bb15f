/*
 * Wraps a double together with the number of decimal places used to print it, or, when it is built
 * from text, a fixed display string. Doubles convert in implicitly, taking their decimals from the
 * shortest round-trip form. Conversion back to double, multiplication and division all work on
 * Value; the operators build new instances that keep Decimals but not the text. Comparison with a
 * string goes through ToString.
 */
using System;
using System.Globalization;

namespace Selbera.Comm.Devices.APC2.Data.ApplicationData
{
    /// <summary>
    /// 带小数位数的数值（误差计算中的输入、输出与误差值）。
    /// 与double之间可隐式转换，运算按double进行；也可由文本显式转换而来（只显示该文本，如压力形式）。
    /// </summary>
    [Serializable]
    public class TValue
    {
        /// <summary>
        /// A default instance holds NaN, so IsIllegalValue is true. Text values are also built this
        /// way, so their Value is NaN.
        /// </summary>
        public TValue()
            : this(double.NaN, 0)
        {
        }

        public TValue(double value, int decimals)
        {
            Value = value;
            Decimals = decimals;
        }

        public double Value { get; set; }

        /// <summary>
        /// 小数位数
        /// </summary>
        public int Decimals { get; set; }

        /// <summary>
        /// 非法值（NaN或无穷）
        /// </summary>
        public bool IsIllegalValue
        {
            get { return double.IsNaN(Value) || double.IsInfinity(Value); }
        }

        public double ToDouble()
        {
            return Value;
        }

        public static implicit operator double(TValue value)
        {
            // A null TValue throws a NullReferenceException here.
            return value.Value;
        }

        public static implicit operator TValue(double value)
        {
            // For example, 2.5 gives 1 decimal, 1e-7 gives 7 (through the decimal path), and 1e20
            // gives 0.
            return new TValue(value, DecimalsOf(value));
        }

        /// <summary>
        /// 乘以、除以一个数（如误差换算为量程的百分比）：结果保留本值的小数位数。
        /// </summary>
        public static TValue operator *(TValue value, double factor)
        {
            return new TValue(value.Value * factor, value.Decimals);
        }

        public static TValue operator /(TValue value, double divisor)
        {
            return new TValue(value.Value / divisor, value.Decimals);
        }

        /// <summary>
        /// 文本值（非数值），null文本得null。
        /// </summary>
        public static explicit operator TValue(string text)
        {
            return text == null ? null : new TValue() { _text = text };
        }

        /// <summary>
        /// 与文本比较：null只等于null，否则比较显示的文本。
        /// </summary>
        public static bool operator ==(TValue value, string text)
        {
            // Two nulls are equal; a null on only one side is unequal, and ToString is never
            // called on null.
            if (ReferenceEquals(value, null) || text == null)
                return ReferenceEquals(value, null) && text == null;
            return value.ToString() == text;
        }

        public static bool operator !=(TValue value, string text)
        {
            return !(value == text);
        }

        /// <summary>
        /// Because this field is not serialized, a text value that is binary-deserialized loses its
        /// text and prints its NaN Value instead.
        /// </summary>
        [NonSerialized]
        private string _text;

        /// <summary>
        /// 一个double的小数位数（按不变区域的最短表示，最多15位）。
        /// </summary>
        private static int DecimalsOf(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
                return 0;
            string text = value.ToString("R", CultureInfo.InvariantCulture);
            if (text.IndexOfAny(new char[] { 'E', 'e' }) >= 0)
                text = ((decimal)value).ToString(CultureInfo.InvariantCulture);
            int dot = text.IndexOf('.');
            return dot < 0 ? 0 : Math.Min(15, text.Length - dot - 1);
        }

        public override string ToString()
        {
            if (_text != null)
                return _text;
            // For example, Value 3.14159 with Decimals 2 prints "3.14", rounded by the F format.
            return Value.ToString("F" + Decimals.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
    }
}
