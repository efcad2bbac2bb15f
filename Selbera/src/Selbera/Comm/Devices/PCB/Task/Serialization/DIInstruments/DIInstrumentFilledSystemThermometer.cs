/*
 * Holds a filled-system thermometer's extra serialized fields under base tag 109. Its members,
 * tags and defaults match the bimetallic thermometer type: a contact count, two contact values
 * with their bounds, and a scale interval.
 */
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentFilledSystemThermometer : DIInstrument
    {
        /// <summary>
        /// Every member is optional, so values equal to their type's default are skipped on write,
        /// and fields without an initializer read back as those same defaults.
        /// </summary>
        private int _contactCount = 0;
        private double _firstContact;
        private double _secondContact;
        /// <summary>
        /// Because this optional member starts at 1, a scale interval of 0 is not written and comes
        /// back as 1 after a round trip.
        /// </summary>
        private double _scaleInterval = 1;
        /// <summary>
        /// The lower and upper bounds pair with FirstContact and SecondContact by name only.
        /// Nothing here checks that a lower bound is below its upper bound or that a contact lies
        /// between them.
        /// </summary>
        private double _firstContactLower;
        private double _firstContactUpper;
        private double _secondContactLower;
        private double _secondContactUpper;

        [global::ProtoBuf.ProtoMember(1)]
        public int ContactCount
        {
            get { return _contactCount; }
            set { _contactCount = value; }
        }

        [global::ProtoBuf.ProtoMember(2)]
        public double FirstContact
        {
            get { return _firstContact; }
            set { _firstContact = value; }
        }

        [global::ProtoBuf.ProtoMember(3)]
        public double SecondContact
        {
            get { return _secondContact; }
            set { _secondContact = value; }
        }

        [global::ProtoBuf.ProtoMember(4)]
        public double ScaleInterval
        {
            get { return _scaleInterval; }
            set { _scaleInterval = value; }
        }

        [global::ProtoBuf.ProtoMember(5)]
        public double FirstContactLower
        {
            get { return _firstContactLower; }
            set { _firstContactLower = value; }
        }

        [global::ProtoBuf.ProtoMember(6)]
        public double FirstContactUpper
        {
            get { return _firstContactUpper; }
            set { _firstContactUpper = value; }
        }

        [global::ProtoBuf.ProtoMember(7)]
        public double SecondContactLower
        {
            get { return _secondContactLower; }
            set { _secondContactLower = value; }
        }

        [global::ProtoBuf.ProtoMember(8)]
        public double SecondContactUpper
        {
            get { return _secondContactUpper; }
            set { _secondContactUpper = value; }
        }
    }
}
