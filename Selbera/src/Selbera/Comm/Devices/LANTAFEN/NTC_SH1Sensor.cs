/*
 * Stores the calibration coefficients of an NTC-SH01 thermistor sensor, A0 to A3 and B0 to B3, as
 * protobuf tags 1 to 8 on top of the shared TemperatureSensorInfo fields. The full constructor
 * fixes the sensor type and copies each coefficient in tag order.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// NTC-SH01（带9个参数）热敏电阻温度计
    /// </summary>
    [ProtoContract]
    public class NTC_SH1Sensor : TemperatureSensorInfo
    {
        /// <summary>
        /// Tag order runs A0, A1, A2, A3 and then B0 to B3 as 5 to 8; changing a number makes
        /// earlier serialized data load into the wrong coefficient.
        /// </summary>
        private double _a0;
        /// <summary>
        /// a0
        /// </summary>
        [ProtoMember(1)]
        public double A0
        {
            get { return _a0; }
            set { _a0 = value; }
        }
        private double _a1;
        /// <summary>
        /// a1
        /// </summary>
        [ProtoMember(2)]
        public double A1
        {
            get { return _a1; }
            set { _a1 = value; }
        }
        /// <summary>
        /// The 0.0 initializer equals the double default, so every one of the eight coefficients
        /// starts at zero until it is set.
        /// </summary>
        private double _a2 = 0.0;
        /// <summary>
        /// a2
        /// </summary>
        [ProtoMember(3)]
        public double A2
        {
            get { return _a2; }
            set { _a2 = value; }
        }
        private double _a3;
        /// <summary>
        /// a3
        /// </summary>
        [ProtoMember(4)]
        public double A3
        {
            get { return _a3; }
            set { _a3 = value; }
        }
        private double _b0;
        /// <summary>
        /// b0
        /// </summary>
        [ProtoMember(5)]
        public double B0
        {
            get { return _b0; }
            set { _b0 = value; }
        }
        private double _b1;
        /// <summary>
        /// b1
        /// </summary>
        [ProtoMember(6)]
        public double B1
        {
            get { return _b1; }
            set { _b1 = value; }
        }
        private double _b2;
        /// <summary>
        /// b2
        /// </summary>
        [ProtoMember(7)]
        public double B2
        {
            get { return _b2; }
            set { _b2 = value; }
        }
        private double _b3;
        /// <summary>
        /// b3
        /// </summary>
        [ProtoMember(8)]
        public double B3
        {
            get { return _b3; }
            set { _b3 = value; }
        }

        /// <summary>
        /// Gives an instance with all eight coefficients at zero, ready to be filled by property or
        /// by protobuf deserialization.
        /// </summary>
        public NTC_SH1Sensor()
            : base()
        {
        }
        /// <summary>
        /// Passes SensorType.NTC_SH1Sensor to the base and then assigns a0..a3 to A0..A3 and b0..b3
        /// to B0..B3; swapping two arguments here swaps the stored coefficients without any error.
        /// </summary>
        public NTC_SH1Sensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note, 
            double a0, double a1, double a2, double a3, 
            double b0, double b1, double b2, double b3)
            : base(id, name, SensorType.NTC_SH1Sensor, 
            electricalUnitId, temperatureUnitId, tmin, tmax, 
            calibrateDate, indateDays, sn, note)
        {
            this.A0 = a0;
            this.A1 = a1;
            this.A2 = a2;
            this.A3 = a3;
            this.B0 = b0;
            this.B1 = b1;
            this.B2 = b2;
            this.B3 = b3;
        }
    }
}
