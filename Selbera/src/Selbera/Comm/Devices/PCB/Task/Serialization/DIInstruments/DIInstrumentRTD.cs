/*
 * Adds an RTD sensor description and a wiring type to the DIInstrument base under tag 104. Both
 * members are required, and the wiring type starts as Wire.Two on a new instance.
 */
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentRTD : DIInstrument
    {
        /// <summary>
        /// SensorInfo has no initializer, so it stays null until assigned or read from data.
        /// </summary>
        private DIRTDSensorInfo _sensorInfo;
        private Wire _rTDWiredType = Wire.Two;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public DIRTDSensorInfo SensorInfo
        {
            get { return _sensorInfo; }
            set { _sensorInfo = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public Wire RTDWiredType
        {
            get { return _rTDWiredType; }
            set { _rTDWiredType = value; }
        }
    }
}
