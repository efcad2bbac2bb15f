/*
 * Holds a switch instrument's members under base tag 108. These are a switch type and category, a
 * set point with its lower and upper limits and error, and a dead band given by a maximum and a
 * minimum.
 */
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentSwitch : DIInstrument 
    {
        /// <summary>
        /// Only SwitchType is required. Every other member is optional and has no initializer, so a
        /// zero or a default enum value is not written and still reads back unchanged.
        /// </summary>
        private SwitchType _switchType;
        private double _setPoint;
        /// <summary>
        /// DeadBandMax is serialized under tag 3, before DeadBandMin under tag 4, and no code here
        /// keeps the maximum at or above the minimum.
        /// </summary>
        private double _deadBandMax;
        private double _deadBandMin;
        private double _setpointLower;
        private double _setpointUpper;
        private SwitchCategory _switchCategory;
        private double _setpointError;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public SwitchType SwitchType
        {
            get { return _switchType; }
            set { _switchType = value; }
        }

        [global::ProtoBuf.ProtoMember(2)]
        public double SetPoint
        {
            get { return _setPoint; }
            set { _setPoint = value; }
        }

        [global::ProtoBuf.ProtoMember(3)]
        public double DeadBandMax
        {
            get { return _deadBandMax; }
            set { _deadBandMax = value; }
        }

        [global::ProtoBuf.ProtoMember(4)]
        public double DeadBandMin
        {
            get { return _deadBandMin; }
            set { _deadBandMin = value; }
        }

        [global::ProtoBuf.ProtoMember(5)]
        public double SetpointLower
        {
            get { return _setpointLower; }
            set { _setpointLower = value; }
        }

        [global::ProtoBuf.ProtoMember(6)]
        public double SetpointUpper
        {
            get { return _setpointUpper; }
            set { _setpointUpper = value; }
        }

        [global::ProtoBuf.ProtoMember(7)]
        public SwitchCategory SwitchCategory
        {
            get { return _switchCategory; }
            set { _switchCategory = value; }
        }

        [global::ProtoBuf.ProtoMember(8)]
        public double SetpointError
        {
            get { return _setpointError; }
            set { _setpointError = value; }
        }
    }
}
