/*
 * Extends DIResultPoint with a switch state and the value at which the contact acted, plus that
 * value's decimals.
 */
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIResults
{
    [ProtoContract]
    public class DIContactResultPoint : DIResultPoint
    {
        private SwitchStatus _SWState;
        /// <summary>
        /// Tags 1 to 3 here form this class's own numbering, separate from the tags of its base
        /// types in protobuf-net.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public SwitchStatus SWState
        {
            get { return _SWState; }
            set { _SWState = value; }
        }

        private double _ActionValue;
        [ProtoMember(2, IsRequired = true)]
        public double ActionValue
        {
            get { return _ActionValue; }
            set { _ActionValue = value; }
        }

        private int _ActionValueDecimals;
        [ProtoMember(3)]
        public int ActionValueDecimals
        {
            get { return _ActionValueDecimals; }
            set { _ActionValueDecimals = value; }
        }
    }
}
