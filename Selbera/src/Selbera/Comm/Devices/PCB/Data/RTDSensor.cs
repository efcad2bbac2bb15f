/*
 * Extends TemperatureSensorInfo with R0, eMin, eMax and a BaseSensorName string, serialized under
 * tags 1 to 4 of its own nested protobuf-net message.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class RTDSensor : TemperatureSensorInfo
    {
        public RTDSensor() { }
        /// <summary>
        /// Unlike the other sensor constructors, this one takes no unit ids or range: it always
        /// passes 1281 and 1001 as the electrical and temperature unit ids and -200 to 850 as TMin
        /// to TMax, and it always leaves IsReadOnly false.
        /// </summary>
        public RTDSensor(Guid id, string name, DateTime calibrateDate, int indateDays, string sn, string note
            , double r0, string rtdBaseName, double emin, double emax)
            : base(id, name, SensorType.RTDSensor, 1281, 1001, -200, 850, calibrateDate, indateDays, sn, note)
        {
            R0 = r0;
            eMin = emin;
            eMax = emax;
            BaseSensorName = rtdBaseName;
        }

        private double _r0, _eMin, _eMax;
        private string _baseSensorName;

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
        public string BaseSensorName
        {
            get { return _baseSensorName; }
            set { _baseSensorName = value; }
        }
    }
}
