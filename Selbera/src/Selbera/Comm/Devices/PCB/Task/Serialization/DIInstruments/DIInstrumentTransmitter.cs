/*
 * Transmitter settings added to DIInstrument for protobuf-net: the transmitter type, Analog by
 * default, and a HartProcessType, AO by default.
 */
namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    using ProtoBuf;
    using System;
    using Selbera.Comm.Devices.PCB.Task.Types;
    using Selbera.Comm.Data.Common;

    [Serializable, ProtoContract]
    public  class DIInstrumentTransmitter : DIInstrument
    {
        private TransmitterType _transmitterType = TransmitterType.Analog;
        private HartProcessType _hartProcessType = HartProcessType.AO;

        /// <summary>
        /// Required, so each value is written even when zero.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public TransmitterType TransmitterType
        {
            get { return _transmitterType; }
            set { _transmitterType = value; }
        }

         [ProtoMember(2, IsRequired = true)]
        public HartProcessType HartProcessType
        {
            get { return _hartProcessType; }
            set { _hartProcessType = value; }
        }

    }
}
