/*
 * Groups the stability and slew settings of a controller with those of the devices under test, and
 * maps four DUT slots to channel groups. Controller members use tags 1 to 5 and DUT members use
 * tags 21 to 27.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITasks
{
    [ProtoContract]
    public class DIStandardSettings
    {
        /// <summary>
        /// The reference type is a raw byte; no enum or range check is applied here.
        /// </summary>
        private byte _ControllerRefType;
        [ProtoMember(1)]
        public byte ControllerRefType
        {
            get { return _ControllerRefType; }
            set { _ControllerRefType = value; }
        }

        private float _ControllerStabilityTolerance;
        [ProtoMember(2)]
        public float ControllerStabilityTolerance
        {
            get { return _ControllerStabilityTolerance; }
            set { _ControllerStabilityTolerance = value; }
        }

        private ushort _ControllerStabilityTimeSeconds;
        [ProtoMember(3)]
        public ushort ControllerStabilityTimeSeconds
        {
            get { return _ControllerStabilityTimeSeconds; }
            set { _ControllerStabilityTimeSeconds = value; }
        }

        private float _ControllerTargetDeviation;
        [ProtoMember(4)]
        public float ControllerTargetDeviation
        {
            get { return _ControllerTargetDeviation; }
            set { _ControllerTargetDeviation = value; }
        }

        private float _ControllerSlewRateCelsius;
        [ProtoMember(5)]
        public float ControllerSlewRateCelsius
        {
            get { return _ControllerSlewRateCelsius; }
            set { _ControllerSlewRateCelsius = value; }
        }

        /// <summary>
        /// The wire format knows this member only by tag 21, not by the property name.
        /// </summary>
        private float _DUTStabilityTolerance;
        [ProtoMember(21)]
        public float DUTStatbilityTolerance
        {
            get { return _DUTStabilityTolerance; }
            set { _DUTStabilityTolerance = value; }
        }

        /// <summary>
        /// Starts at 1 second and, being required, is always written, so a deliberate 0 survives a
        /// round trip.
        /// </summary>
        private ushort _DUTStabilityTimeSeconds = 1;
        [ProtoMember(22, IsRequired = true)]
        public ushort DUTStabilityTimeSeconds
        {
            get { return _DUTStabilityTimeSeconds; }
            set { _DUTStabilityTimeSeconds = value; }
        }

        /// <summary>
        /// Not required: false is the default, is omitted on write, and reads back as the same
        /// false.
        /// </summary>
        private bool _IsDUTCh1 = false;
        [ProtoMember(23)]
        public bool IsDUTCh1
        {
            get { return _IsDUTCh1; }
            set { _IsDUTCh1 = value; }
        }

        /// <summary>
        /// By default the four DUT slots map one-to-one to CHA, CHB, CHC and CHD. IsRequired writes
        /// each group even when unchanged, so a read never depends on these initializers.
        /// </summary>
        private ChannelGroup _DUT1ChGroup = ChannelGroup.CHA;
        [ProtoMember(24, IsRequired = true)]
        public ChannelGroup DUT1ChGroup
        {
            get { return _DUT1ChGroup; }
            set { _DUT1ChGroup = value; }
        }
        private ChannelGroup _DUT2ChGroup = ChannelGroup.CHB;
        [ProtoMember(25, IsRequired = true)]
        public ChannelGroup DUT2ChGroup
        {
            get { return _DUT2ChGroup; }
            set { _DUT2ChGroup = value; }
        }
        private ChannelGroup _DUT3ChGroup = ChannelGroup.CHC;
        [ProtoMember(26, IsRequired = true)]
        public ChannelGroup DUT3ChGroup
        {
            get { return _DUT3ChGroup; }
            set { _DUT3ChGroup = value; }
        }
        private ChannelGroup _DUT4ChGroup = ChannelGroup.CHD;
        [ProtoMember(27, IsRequired = true)]
        public ChannelGroup DUT4ChGroup
        {
            get { return _DUT4ChGroup; }
            set { _DUT4ChGroup = value; }
        }
    }
}
