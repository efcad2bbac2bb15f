/*
 * Holds a bimetallic thermometer's extra serialized fields beyond the DIInstrument base, nested
 * under base tag 102. These are a contact count, two contact values, a scale interval, and lower
 * and upper bounds for each contact.
 */
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentBimetallicThermometer : DIInstrument
    {
        /// <summary>
        /// All eight members are optional, so a value equal to its type's default is left out on
        /// write; ContactCount and the contact values simply read back as zero.
        /// </summary>
        private int _contactCount = 0;
        private double _firstContact;
        private double _secondContact;
        /// <summary>
        /// ScaleInterval starts at 1. As an optional member, a zero value is not written, so a
        /// thermometer saved with a scale interval of 0 reads back with 1 from this initializer.
        /// </summary>
        private double _scaleInterval = 1;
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
