/*
 * Records a reference standard's name, serial number, range and two date texts as optional
 * protobuf-net strings.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.PCB.Task.Serialization
{
    [ProtoContract]
    public class DIStandard
    {
        private string _name;
        [ProtoMember(1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _sn;
        [ProtoMember(2)]
        public string Sn
        {
            get { return _sn; }
            set { _sn = value; }
        }

        private string _range;
        [ProtoMember(3)]
        public string Range
        {
            get { return _range; }
            set { _range = value; }
        }

        /// <summary>
        /// The dates are kept as plain strings, so no parsing or format check happens here; a null
        /// string is left out of the serialized data.
        /// </summary>
        private string _calDate;
        [ProtoMember(4)]
        public string CalDate
        {
            get { return _calDate; }
            set { _calDate = value; }
        }

        private string _dueDate;
        [ProtoMember(5)]
        public string DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

    }
}
