/*
 * Temperature controller settings added to DIInstrument for protobuf-net: a contact count, first
 * and second contact setpoints with a lower and upper bound each, and a scale interval. Each
 * property only wraps its field, and nothing here links ContactCount to which contact fields are
 * used.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    using ProtoBuf;
    using System;
    using Selbera.Comm.Devices.PCB.Task.Types;

    [Serializable, ProtoContract]
    public class DIInstrumentTemperatureController : DIInstrument
    {

        /// <summary>
        /// ContactCount starts at 0 and ScaleInterval at 1; the other fields start at 0.
        /// </summary>
        private int _contactCount = 0;
        private double _firstContact;
        private double _secondContact;
        private double _scaleInterval = 1;
        private double _firstContactLower;
        private double _firstContactUpper;
        private double _secondContactLower;
        private double _secondContactUpper;

        /// <summary>
        /// These members are not required, so protobuf-net leaves out any value of 0 when writing.
        /// </summary>
        [ProtoMember(1)]
        public int ContactCount
        {
            get { return _contactCount; }
            set { _contactCount = value; }
        }

        [ProtoMember(2)]
        public double FirstContact
        {
            get { return _firstContact; }
            set { _firstContact = value; }
        }

        [ProtoMember(3)]
        public double SecondContact
        {
            get { return _secondContact; }
            set { _secondContact = value; }
        }

        [ProtoMember(4)]
        public double ScaleInterval
        {
            get { return _scaleInterval; }
            set { _scaleInterval = value; }
        }

        /// <summary>
        /// Lower and upper bounds for the first contact; the second contact has its own pair at
        /// tags 7 and 8.
        /// </summary>
        [ProtoMember(5)]
        public double FirstContactLower
        {
            get { return _firstContactLower; }
            set { _firstContactLower = value; }
        }

        [ProtoMember(6)]
        public double FirstContactUpper
        {
            get { return _firstContactUpper; }
            set { _firstContactUpper = value; }
        }

        [ProtoMember(7)]
        public double SecondContactLower
        {
            get { return _secondContactLower; }
            set { _secondContactLower = value; }
        }

         [ProtoMember(8)]
        public double SecondContactUpper
        {
            get { return _secondContactUpper; }
            set { _secondContactUpper = value; }
        }
    }
}
