/*
 * Carries the identifying header of a standard sensor over protobuf: its GUID, name, serial
 * number, electrical function byte, calibration date and validity period in days. It has no logic,
 * only fields with defaults and one empty constructor.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class SensorHeaderInfo
    {
        /// <summary>
        /// Tag 1 holds the GUID used to find the record to update, so a header built with the empty
        /// constructor carries Guid.Empty until one is assigned.
        /// </summary>
        private Guid _Id;
        /// <summary>
        /// 标准器的ID，由系统产生，全局唯一GUID，
        /// 修改标准器时，本字段用于定位哪条记录将会被修改
        /// </summary>
        [ProtoMember(1)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Name and SN start as empty strings rather than null, so a header never read from the
        /// wire still gives non-null text.
        /// </summary>
        private String _name = String.Empty;
        /// <summary>
        /// 标准器名称
        /// </summary>
        [ProtoMember(2)]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _sn = String.Empty;
        /// <summary>
        /// 标准器编号
        /// </summary>
        [ProtoMember(3)]
        public String SN
        {
            get { return _sn; }
            set { _sn = value; }
        }

        /// <summary>
        /// Starts at 0 and is serialized as a single byte value under tag 4.
        /// </summary>
        private Byte _electricalFunctionType = 0;
        /// <summary>
        /// 电量功能, 测量方式开关的选择
        /// </summary>
        [ProtoMember(4)]
        public Byte ElectricalFunctionType
        {
            get { return _electricalFunctionType; }
            set { _electricalFunctionType = value; }
        }
        private DateTime _CalibrateDate;
        /// <summary>
        /// 校准日期
        /// </summary>
        [ProtoMember(5)]
        public DateTime CalibrateDate
        {
            get { return _CalibrateDate; }
            set { _CalibrateDate = value; }
        }
        private int _indateDays;
        /// <summary>
        /// 校准过期时间
        /// </summary>
        [ProtoMember(6)]
        public int IndateDays
        {
            get { return _indateDays; }
            set { _indateDays = value; }
        }

        /// <summary>
        /// Leaves every field at its initializer: Guid.Empty, empty strings, zero numbers and the
        /// default DateTime.
        /// </summary>
        public SensorHeaderInfo()
        {
        }
    }
}
