/*
 * Abstract base for TCBStandardSensor, TCSStandardSensor and TCPolynomStandardSensor, which
 * protobuf-net tells apart by ProtoInclude tags 250 to 252. On top of TemperatureSensorInfo it
 * adds a BaseTCName string and a SensorParameter map from double to double.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    [ProtoInclude(250,typeof(TCBStandardSensor))]
    [ProtoInclude(251,typeof(TCSStandardSensor))]
    [ProtoInclude(252,typeof(TCPolynomStandardSensor))]
    public abstract class  TCStandardSensor:TemperatureSensorInfo
    {
        protected TCStandardSensor() { }
        protected TCStandardSensor(Guid id, string name, SensorType type, int electricalUnitId, int temperatureUnitId, double tmin, double tmax, DateTime calibrateDate, int indateDays, string sn, string note)
            : base(id, name, type, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note)
        {
        }
        private string _baseTCName;
        [ProtoMember(1)]
        public string BaseTCName
        {
            get { return _baseTCName; }
            set { _baseTCName = value; }
        }

        /// <summary>
        /// Keys are doubles, so a lookup needs the exact same double value: 100.0 and 100.0000001
        /// are separate entries. The map starts empty and is replaced, not merged, when the setter
        /// runs.
        /// </summary>
        private Dictionary<double, double> _sensorParameter = new Dictionary<double, double>();
        /// <summary>
        /// key:Temperature 
        /// value:EMF value
        /// </summary>
        [ProtoMember(2)]
        public Dictionary<double, double> SensorParameter
        {
            get { return _sensorParameter; }
            set
            {
                _sensorParameter = value;
            }
        }

    }
}
