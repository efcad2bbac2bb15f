/*
 * Holds the calibration data of a free-form resistance sensor for protobuf transfer: the reference
 * resistance R0, the eMin and eMax bounds, coefficients A, B and C, and a check value CRCValue.
 * Both full constructors fix the sensor type to RTDCVDSensor. They differ only in whether a
 * read-only flag reaches the base class.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// 自由形式电阻温度计
    /// </summary>
    [ProtoContract]
    public class RTDCVDSensor : TemperatureSensorInfo
    {
        /// <summary>
        /// Tags 1 to 7 are the wire identity of R0, eMin, eMax, A, B, C and CRCValue; renumbering
        /// them breaks data serialized earlier.
        /// </summary>
        private double _r0;
        /// <summary>
        /// 已知温度点（测区端点）值对应的R值
        /// </summary>
        [ProtoMember(1)]
        public double R0
        {
            get { return _r0; }
            set { _r0 = value; }
        }

        /// <summary>
        /// eMin and eMax are stored separately from the base tmin and tmax, and nothing here keeps
        /// eMin at or below eMax.
        /// </summary>
        private double _eMin;
        /// <summary>
        /// [Tmin, Tmax]的下限
        /// </summary>
        [ProtoMember(2)]
        public double eMin
        {
            get { return _eMin; }
            set { _eMin = value; }
        }

        private double _eMax;
        /// <summary>
        /// [Tmin, Tmax]的上限
        /// </summary>
        [ProtoMember(3)]
        public double eMax
        {
            get { return _eMax; }
            set { _eMax = value; }
        }

        private double _A;
        /// <summary>
        /// a系数
        /// </summary>
        [ProtoMember(4)]
        public double A
        {
            get { return _A; }
            set { _A = value; }
        }

        private double _B;
        /// <summary>
        /// b系数
        /// </summary>
        [ProtoMember(5)]
        public double B
        {
            get { return _B; }
            set { _B = value; }
        }
        private double _C;
        /// <summary>
        /// c系数
        /// </summary>
        [ProtoMember(6)]
        public double C
        {
            get { return _C; }
            set { _C = value; }
        }

        /// <summary>
        /// Neither constructor assigns CRCValue, so it stays 0 until it is set directly or filled
        /// from tag 7 during deserialization.
        /// </summary>
        private ulong crcValue;
        /// <summary>
        /// 校验值
        /// </summary>
        [ProtoMember(7)]
        public ulong CRCValue
        {
            get { return crcValue; }
            set { crcValue = value; }
        }
        
        /// <summary>
        /// Leaves every coefficient and CRCValue at zero for filling later.
        /// </summary>
        public RTDCVDSensor()
            : base()
        {
        }
        /// <summary>
        /// Omits the read-only flag, so the base constructor chosen here decides the IsReadOnly
        /// value.
        /// </summary>
        public RTDCVDSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, string sn, string note,
            double r0, double emin, double emax,
            double a, double b, double c)
            : base(id, name, SensorType.RTDCVDSensor,
            electricalUnitId, temperatureUnitId, tmin, tmax,
            calibrateDate, indateDays, sn, note)
        {
            this.R0 = r0;
            this.eMin = emin;
            this.eMax = emax;
            this.A = a;
            this.B = b;
            this.C = c;
        }
        /// <summary>
        /// Same assignments as the constructor above, but isReadOnly is passed on to the base
        /// constructor so the record can be marked read-only when it is built.
        /// </summary>
        public RTDCVDSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, string sn, string note,
            double r0, double emin, double emax,
            double a, double b, double c, bool isReadOnly)
            : base(id, name, SensorType.RTDCVDSensor,
            electricalUnitId, temperatureUnitId, tmin, tmax,
            calibrateDate, indateDays, sn, note, isReadOnly)
        {
            this.R0 = r0;
            this.eMin = emin;
            this.eMax = emax;
            this.A = a;
            this.B = b;
            this.C = c;
        }
    }
}
