/*
 * Stores the three coefficients a, b and c of an NTC-SH02 thermistor sensor as protobuf tags 1 to
 * 3, next to the common fields that TemperatureSensorInfo holds.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// NTC-SH02（带3个参数）热敏电阻温度计
    /// </summary>
    [ProtoContract]
    public class NTC_SH2Sensor : TemperatureSensorInfo
    {
        private double _a;
        /// <summary>
        /// a
        /// </summary>
        [ProtoMember(1)]
        public double a
        {
            get { return _a; }
            set { _a = value; }
        }

        private double _b;
        /// <summary>
        /// b
        /// </summary>
        [ProtoMember(2)]
        public double b
        {
            get { return _b; }
            set { _b = value; }
        }

        private double _c;
        /// <summary>
        /// c
        /// </summary>
        [ProtoMember(3)]
        public double c
        {
            get { return _c; }
            set { _c = value; }
        }

        /// <summary>
        /// Leaves a, b and c at zero for filling later by property or by deserialization.
        /// </summary>
        public NTC_SH2Sensor()
            : base()
        {
        }
        /// <summary>
        /// Fixes SensorType.NTC_SH2Sensor in the base call; because the parameters share the
        /// property names, the this. prefix is needed or each line would assign the parameter to
        /// itself.
        /// </summary>
        public NTC_SH2Sensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax, 
            DateTime calibrateDate, int indateDays, String sn, String note, 
            double a, double b, double c)
            : base(id, name, SensorType.NTC_SH2Sensor, 
            electricalUnitId, temperatureUnitId, tmin, tmax,
            calibrateDate, indateDays, sn, note)
        {
            this.a = a;
            this.b = b;
            this.c = c;
        }
    }
}
