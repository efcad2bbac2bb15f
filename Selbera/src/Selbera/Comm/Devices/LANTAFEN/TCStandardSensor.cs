/*
 * Abstract protobuf-net base for standard-sensor records built on TemperatureSensorInfo. The
 * ProtoInclude tags 250 and 251 let a serialized TCStandardSensor come back as the concrete
 * TCBStandardSensor or TCSStandardSensor. It owns fields 1 and 2, and each subclass numbers its
 * own fields from 3 in its own sub-message.
 */
using System;
using System.Collections.Generic;
using Selbera.Domain.DataProcessing;
using Newtonsoft.Json;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    [ProtoInclude(250, typeof(TCBStandardSensor))]
    [ProtoInclude(251, typeof(TCSStandardSensor))]
    public abstract class TCStandardSensor : TemperatureSensorInfo
    {
        private string _baseTCName;
        [ProtoMember(1)]
        public string BaseTCName
        {
            get { return _baseTCName; }
            set
            {
                _baseTCName = value;
            }
        }

        /// <summary>
        /// Starts empty so callers can add entries without a null check; the setter stores whatever
        /// is assigned, including null.
        /// </summary>
        private Dictionary<double, double> _sensorParameter = new Dictionary<double, double>();
        [ProtoMember(2)]
        public Dictionary<double, double> SensorParameter
        {
            get { return _sensorParameter; }
            set
            {
                _sensorParameter = value;
            }
        }
        
        protected TCStandardSensor()
            : base()
        {
        }

        protected TCStandardSensor(Guid id, string name, SensorType type, int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax, DateTime calibrateDate, int indateDays, string sn, string note)
            : base(id, name, type, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note)
        {
        }
    }
}
