/*
 * Adds only a required scale interval to the DIInstrument base under tag 107; its initial value of
 * 1 stays only when the field is missing from the data.
 */
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentSurface : DIInstrument 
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
