/*
 * Stores the reference resistance Rtn, the reference temperature Tn and the constant Bp of a PTC
 * thermistor sensor as protobuf tags 1 to 3, next to the common fields that TemperatureSensorInfo
 * holds.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// PTC正温度特性热敏电阻温度计
    /// </summary>
    [ProtoContract]
    public class PTCSensor : TemperatureSensorInfo
    {
        private double _Rtn;
        /// <summary>
        /// 参考温度个点温度时的热敏电阻值
        /// </summary>
        [ProtoMember(1)]
        public double Rtn
        {
            get { return _Rtn; }
            set { _Rtn = value; }
        }
        private double _Tn;
        /// <summary>
        /// 参考温度点的温度值
        /// </summary>
        [ProtoMember(2)]
        public double Tn
        {
            get { return _Tn; }
            set { _Tn = value; }
        }
        private double _Bp;
        /// <summary>
        /// 温度特性常数
        /// </summary>
        [ProtoMember(3)]
        public double Bp
        {
            get { return _Bp; }
            set { _Bp = value; }
        }

        /// <summary>
        /// Leaves Rtn, Tn and Bp at zero for filling by property or deserialization.
        /// </summary>
        public PTCSensor()
            : base()
        {
        }

        /// <summary>
        /// Fixes SensorType.PTCSensor in the base call and copies rtn, tn and bp into Rtn, Tn and
        /// Bp; no range or sign check is applied.
        /// </summary>
        public PTCSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note,
            double rtn, double tn, double bp)
            : base(id, name, SensorType.PTCSensor, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays,
            sn, note)
        {
            this.Rtn = rtn;
            this.Tn = tn;
            this.Bp = bp;
        }
    }
}
