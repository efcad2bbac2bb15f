/*
 * Holds a reference standard's descriptive details as five string properties, mapped by
 * protobuf-net to field numbers 1 to 5. Unlike the other contracts here, none is marked
 * IsRequired. The empty constructor lets the serializer create an instance before it fills the
 * fields.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Selbera.Comm.Devices.ATC.Task.Serialization
{
    /// <summary>
    /// Reference standard record; dates are kept as strings, so no date format is enforced on them.
    /// </summary>
    [ProtoContract]
    public class DIStandard
    {
        /// <summary>
        /// Field numbers are part of the stored format, so renumbering this member or any later one
        /// would misread existing data.
        /// </summary>
        [ProtoMember(1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _name;

        [ProtoMember(2)]
        public string Sn
        {
            get { return _sn; }
            set { _sn = value; }
        }
        private string _sn;

        [ProtoMember(3)]
        public string Range
        {
            get { return _range; }
            set { _range = value; }
        }
        private string _range;

        [ProtoMember(4)]
        public string CalDate
        {
            get { return _calDate; }
            set { _calDate = value; }
        }
        private string _calDate;

        [ProtoMember(5)]
        public string DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }
        private string _dueDate;

        public DIStandard()
        {
            
        }
    }
}
