/*
 * Describes an RTD sensor for protobuf-net: its sensor type, R0 and three coefficients A, B and C,
 * each required so zero values are still written. Unlike the DIInstrument types it has no base
 * class and is a standalone contract.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    using ProtoBuf;
    using System;
    using Selbera.Comm.Devices.PCB.Task.Types;

    [Serializable, ProtoContract]
    public class DIRTDSensorInfo
    {
        private RTDSensorType _sensorType;
        /// <summary>
        /// All five fields start at zero or the enum's zero value since none has an initializer,
        /// and nothing checks R0 or the coefficients.
        /// </summary>
        private double _r0;
        private double _a;
        private double _b;
        private double _c;


        [ProtoMember(1, IsRequired = true)]
        public RTDSensorType SensorType
        {
            get { return _sensorType; }
            set { _sensorType = value; }
        }

        [ProtoMember(2, IsRequired = true)]
        public double R0
        {
            get { return _r0; }
            set { _r0 = value; }
        }

        [ProtoMember(3, IsRequired = true)]
        public double A
        {
            get { return _a; }
            set { _a = value; }
        }

        [ProtoMember(4, IsRequired = true)]
        public double B
        {
            get { return _b; }
            set { _b = value; }
        }

        [ProtoMember(5, IsRequired = true)]
        public double C
        {
            get { return _c; }
            set { _c = value; }
        }
    }
}
