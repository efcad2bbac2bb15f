/*
 * Holds the calibration data of one ITS-SR5 sensor for protobuf transfer: the triple point
 * resistance Rtp and the a5 and b5 coefficients, added to the shared fields that
 * TemperatureSensorInfo supplies through its constructor.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// ITS-SR5标准铂电阻温度计
    /// </summary>
    [ProtoContract]
    public class ITS_SR5Sensor : TemperatureSensorInfo
    {
        /// <summary>
        /// Protobuf tags 1 to 3 on Rtp, a5 and b5 identify these members on the wire, so
        /// renumbering them breaks data serialized earlier.
        /// </summary>
        private double _Rtp;
        /// <summary>
        /// R(Ttp) 水三相点值
        /// </summary>
        [ProtoMember(1)]
        public double Rtp
        {
            get { return _Rtp; }
            set { _Rtp = value; }
        }
        private double _a5 = 0.0;
        /// <summary>
        /// a5
        /// </summary>
        [ProtoMember(2)]
        public double a5
        {
            get { return _a5; }
            set { _a5 = value; }
        }
        private double _b5 = 0.0;
        /// <summary>
        /// b5
        /// </summary>
        [ProtoMember(3)]
        public double b5
        {
            get { return _b5; }
            set { _b5 = value; }
        }

        /// <summary>
        /// Gives an empty instance whose members can be filled afterwards by property, as protobuf
        /// deserialization does by tag.
        /// </summary>
        public ITS_SR5Sensor()
            : base()
        {
        }

        /// <summary>
        /// Fixes SensorType.ITS_SR5Sensor in the base call, so the type tag always matches this
        /// class; rtp, a and b land in Rtp, a5 and b5.
        /// </summary>
        public ITS_SR5Sensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note, double rtp, double a, double b)
            : base(id, name, SensorType.ITS_SR5Sensor, 
            electricalUnitId, temperatureUnitId,
            tmin, tmax, calibrateDate, indateDays, sn, note)
        {
            this.Rtp = rtp;
            this.a5 = a;
            this.b5 = b;
        }
    }
}
