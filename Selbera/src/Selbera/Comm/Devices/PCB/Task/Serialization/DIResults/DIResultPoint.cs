/*
 * Base of the serialized result points, adding a repeat index, a process direction and a process
 * index to DIPoint; its two subtypes are told apart on the wire by tags 601 and 602.
 */
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIResults
{
    [global::ProtoBuf.ProtoInclude(601, typeof(DIProcessResultPoint))]    // DIProcessResultPoint
    [global::ProtoBuf.ProtoInclude(602, typeof(DIContactResultPoint))]    // DIContactResultPoint
    [global::ProtoBuf.ProtoContract]
    public abstract class DIResultPoint : DIPoint
    {
        private int _RepeatIndex;
        private ProcessDirection _Process;
        private int _ProcessIndex;

        [global::ProtoBuf.ProtoMember(1)]
        public int RepeatIndex
        {
            get { return _RepeatIndex; }
            set { _RepeatIndex = value; }
        }

        /// <summary>
        /// ProcessDirection alone is required, so it is written even when it holds its enum's
        /// default value, while both indexes are left out when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public ProcessDirection ProcessDirection
        {
            get { return _Process; }
            set { _Process = value; }
        }

        [global::ProtoBuf.ProtoMember(3)]
        public int ProcessIndex
        {
            get { return _ProcessIndex; }
            set { _ProcessIndex = value; }
        }
    }
}
