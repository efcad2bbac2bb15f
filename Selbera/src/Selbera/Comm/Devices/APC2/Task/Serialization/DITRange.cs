/*
 * Describes a measuring range: lower and upper range values, unit, display digits and decimals, an
 * accuracy text and a nested limit setting, serialized with protobuf-net. ProtoInclude lets a
 * member typed as DITRange carry a DIPressureRange and come back as that subtype, and Span derives
 * the width from the two stored ends.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// Tag 10 is reserved for the subtype and must stay clear of the member tags 1 to 8 below.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(10, typeof(DIPressureRange))]//注册派生类型
    public class DITRange
    {
        #region 字段

        private string _name;
        [ProtoMember(1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private double _lrv;
        [ProtoMember(2)]
        public double LRV
        {
            get { return _lrv; }
            set { _lrv = value; }
        }

        private double _urv;
        [ProtoMember(3)]
        public double URV
        {
            get { return _urv; }
            set { _urv = value; }
        }

        private DIUnit _unit;
        [ProtoMember(4)]
        public DIUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        private int _digits;
        [ProtoMember(5)]
        public int Digits
        {
            get { return _digits; }
            set { _digits = value; }
        }

        private int _decimals;
        [ProtoMember(6)]
        public int Decimals
        {
            get { return _decimals; }
            set { _decimals = value; }
        }

        private string _accuracy;
        [ProtoMember(7)]
        public string Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        private DITRangeSetting _setting;
        [ProtoMember(8)]
        public DITRangeSetting Setting
        {
            get { return _setting; }
            set { _setting = value; }
        }

        #endregion

        #region 派生属性

        /// <summary>
        /// Span has no ProtoMember, so it is not stored; it is recomputed as URV minus LRV on each
        /// read, for example LRV -100 and URV 600 give 700, and it turns negative if URV is below
        /// LRV.
        /// </summary>
        public double Span
        {
            get { return this.URV - this.LRV; }
        }

        #endregion

        #region 构造函数

        public DITRange() { }

        /// <summary>
        /// Assigns through the properties; no check of range order or null arguments is made.
        /// </summary>
        public DITRange(string name, double lrv, double urv, DIUnit unit, int digits, int decimals, string accuracy, DITRangeSetting setting)
        {
            this.Name = name;
            this.LRV = lrv;
            this.URV = urv;
            this.Unit = unit;
            this.Digits = digits;
            this.Decimals = decimals;
            this.Accuracy = accuracy;
            this.Setting = setting;
        }
        #endregion
    }
}
