/*
 * Stores the three calibration values of an NTC thermistor sensor, Rn, Tn and the combined
 * constant B, as protobuf tags 1 to 3 next to the common fields that TemperatureSensorInfo holds.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// NTC热敏电阻温度计
    /// </summary>
    [ProtoContract]
    public class NTCSensor : TemperatureSensorInfo
    {
        /// <summary>
        /// 根据温度特性表测得的热敏电阻值
        /// </summary>
        private double _Rn;
        /// <summary>
        /// 通过温度特性表测得的绝对温度值
        /// </summary>
        private double _Tn;
        /// <summary>
        /// K1,K2,A,B,C五个系数合并值
        /// </summary>
        private double _B;

        /// <summary>
        /// 根据温度特性表测得的热敏电阻值
        /// </summary>
        [ProtoMember(1)]
        public double Rn
        {
            get { return _Rn; }
            set { _Rn = value; }
        }
        /// <summary>
        /// 通过温度特性表测得的绝对温度值
        /// </summary>
        [ProtoMember(2)]
        public double Tn
        {
            get { return _Tn; }
            set { _Tn = value; }
        }
        /// <summary>
        /// K1,K2,A,B,C五个系数合并值
        /// </summary>
        [ProtoMember(3)]
        public double B
        {
            get { return _B; }
            set { _B = value; }
        }

        /// <summary>
        /// Leaves Rn, Tn and B at 0 so that a deserializer or caller can set them afterwards.
        /// </summary>
        public NTCSensor()
            : base()
        {
        }
        /// <summary>
        /// Tags the base record with SensorType.NTCSensor; the parameters share the property names,
        /// so the this. prefix is what makes each line assign the property instead of the parameter
        /// to itself.
        /// </summary>
        public NTCSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note,
            double Rn, double Tn, double B)
            : base(id, name, SensorType.NTCSensor,electricalUnitId, temperatureUnitId,
            tmin, tmax, calibrateDate, indateDays, sn, note)
        {
            this.Rn = Rn;
            this.Tn = Tn;
            this.B = B;
        }
    }
}
