/*
 * Adds only a scale interval to the DIInstrument base under tag 101; the member is required, so a
 * zero is written, and the initial 1 remains only when the field is absent.
 */
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentGauge : DIInstrument 
    {
        private double _scaleInterval = 1;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public double ScaleInterval
        {
            get { return _scaleInterval; }
            set { _scaleInterval = value; }
        }

    }
}
