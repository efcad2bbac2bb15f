/*
 * Holds a standard resistance thermometer record: its resistance at 0 °C (R0), the eMin and eMax
 * bounds, and the name of the reference thermometer it was compared with. Its only full
 * constructor fixes the units and the temperature range instead of taking them as arguments.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// RTD国标电阻温度计
    /// </summary>
    [ProtoContract]
    public class RTDSensor : TemperatureSensorInfo
    {
        private double _r0;
        /// <summary>
        /// R（0℃）
        /// </summary>
        [ProtoMember(1)]
        public double R0
        {
            get { return _r0; }
            set { _r0 = value; }
        }
        private double _eMin;
        /// <summary>
        /// e的下限
        /// </summary>
        [ProtoMember(2)]
        public double eMin
        {
            get { return _eMin; }
            set { _eMin = value; }
        }
        private double _eMax;
        /// <summary>
        /// e的上限
        /// </summary>
        [ProtoMember(3)]
        public double eMax
        {
            get { return _eMax; }
            set { _eMax = value; }
        }
        /// <summary>
        /// Has no initializer, so BaseSensorName stays null until the constructor or
        /// deserialization sets it.
        /// </summary>
        private string _baseSensorName;
        /// <summary>
        /// 基准铜、铂温度计名称
        /// </summary>
        [ProtoMember(4)]
        public string BaseSensorName
        {
            get { return _baseSensorName; }
            set { _baseSensorName = value; }
        }

        public RTDSensor()
            : base()
        {
        }

        /// <summary>
        /// Units are fixed to ohm and TS90 and the range to -200.0 to 850.0 for every instance
        /// built here; callers cannot pass their own tmin, tmax or unit ids.
        /// </summary>
        public RTDSensor(Guid id, string name,
            DateTime calibrateDate, int indateDays,  String sn, String note, 
            double r0, String rtdBaseName, double emin, double emax)
            : base(id, name, SensorType.RTDSensor, (int)ElectricalUnit_ES_UTP.Ohm,
            (int)TemperatureUnit_ES.TS90, -200.0, 850.0, calibrateDate, indateDays, sn, note)
        {
            this.R0 = r0;
            this.eMin = emin;
            this.eMax = emax;
            this.BaseSensorName = rtdBaseName;
        }
    }
}
