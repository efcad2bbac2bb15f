/*
 * Extends TemperatureSensorInfo with six double coefficients (R0, eMin, eMax, A, B, C) and a
 * 64-bit CRCValue, all plain stored fields serialized by protobuf-net under tags 1 to 7. Because
 * the base class lists this type with ProtoInclude, these tags live in their own nested message
 * and do not clash with the base tags. Both parameterized constructors fix Type to
 * SensorType.RTDCVDSensor and differ only in whether IsReadOnly is passed on to the base. The
 * parameterless one leaves every coefficient at 0 for deserialization.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class RTDCVDSensor : TemperatureSensorInfo
    {
        [ProtoMember(1)]
        public double R0
        {
            get { return _r0; }
            set { _r0 = value; }
        }
        [ProtoMember(2)]
        public double eMin
        {
            get { return _eMin; }
            set { _eMin = value; }
        }

        [ProtoMember(3)]
        public double eMax
        {
            get { return _eMax; }
            set { _eMax = value; }
        }

        [ProtoMember(4)]
        public double A
        {
            get { return _A; }
            set { _A = value; }
        }

        [ProtoMember(5)]
        public double B
        {
            get { return _B; }
            set { _B = value; }
        }

        [ProtoMember(6)]
        public double C
        {
            get { return _C; }
            set { _C = value; }
        }

        private double _r0, _eMin, _eMax, _A, _B, _C;
        /// <summary>
        /// CRC value in device
        /// used for check data coorect or not
        /// </summary>
        [ProtoMember(7)]
        public UInt64 CRCValue
        {
            get { return crcValue; }
            set { crcValue = value; }
        }


        /// <summary>
        /// With this constructor Type stays at the base default until it is set or deserialized.
        /// </summary>
        public RTDCVDSensor() { }

        public RTDCVDSensor(Guid id, string name, int electricalUnitId, int temperatureUnitId, double tmin, double tmax
            , DateTime calibrateDate, int indateDays, string sn, string note
            , double r0, double emin, double emax, double a, double b, double c)
            : base(id, name, SensorType.RTDCVDSensor, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note)
        {
            R0 = r0;
            eMin = emin;
            eMax = emax;
            A = a;
            B = b;
            C = c;
        }

        public RTDCVDSensor(Guid id, string name, int electricalUnitId, int temperatureUnitId, double tmin, double tmax
            , DateTime calibrateDate, int indateDays, string sn, string note
            , double r0, double emin, double emax, double a, double b, double c, bool isReadOnly)
            : base(id, name, SensorType.RTDCVDSensor, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note, isReadOnly)
        {
            R0 = r0;
            eMin = emin;
            eMax = emax;
            A = a;
            B = b;
            C = c;
        }

        /// <summary>
        /// Neither constructor sets this, so it stays 0 until assigned through CRCValue or read
        /// from serialized data.
        /// </summary>
        private UInt64 crcValue = 0;

    }
}
