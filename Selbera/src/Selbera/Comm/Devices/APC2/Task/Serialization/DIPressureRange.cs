/*
 * Range description for a pressure quantity: a DITRange that also records which pressure type it
 * applies to.
 */
using System.Runtime.Serialization.Formatters.Binary;
using ProtoBuf;
using CommonUnits = Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    [ProtoContract]
    public class DIPressureRange : DITRange
    {
        #region 属性

        private CommonUnits.PressureType _pType;
        /// <summary>
        /// Tag 1 lives in this subtype's own numbering and does not clash with DITRange's tags 1 to
        /// 8; the base reaches this type through ProtoInclude tag 10.
        /// </summary>
        [ProtoMember(1)]
        public CommonUnits.PressureType PType
        {
            get { return _pType; }
            set { _pType = value; }
        }

        #endregion

        #region 构造函数

        public DIPressureRange() { }

        public DIPressureRange(string name, double lrv, double urv, DIUnit unit, int digits, int decimals, string accuracy,
            DITRangeSetting setting, CommonUnits.PressureType ptype)
            : base(name, lrv, urv, unit, digits, decimals, accuracy, setting)
        {
            this.PType = ptype;
        }

        #endregion
    }
}
