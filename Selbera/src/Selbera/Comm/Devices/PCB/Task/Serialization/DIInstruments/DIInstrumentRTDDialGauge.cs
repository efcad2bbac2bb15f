/*
 * Combines RTD members with dial gauge members under base tag 113, and every one of them is
 * required. They are a sensor description, a wiring type, a dial accuracy number, a dial scale
 * interval and separate dial error data.
 */
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentRTDDialGauge : DIInstrument 
    {
        private DIRTDSensorInfo _sensorInfo;
        private Wire _rTDWiredType = Wire.Two;
        /// <summary>
        /// Both dial numbers start at 0, unlike the scale intervals of the other instrument types,
        /// which start at 1.
        /// </summary>
        private double _dialAccurary = 0;
        private double _dialScaleInterval = 0;
        private DITErrorDataInfo _DialErrorDataInfo;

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

        [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
        public double DialAccurary
        {
            get { return _dialAccurary; }
            set { _dialAccurary = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
        public double DialScaleInterval
        {
            get { return _dialScaleInterval; }
            set { _dialScaleInterval = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public DITErrorDataInfo DialErrorDataInfo
        {
            get { return _DialErrorDataInfo; }
            // The protected setter means code outside this class and its subclasses can read the
            // dial error data but not replace it.
            protected set { _DialErrorDataInfo = value; }
        }
    }
}
