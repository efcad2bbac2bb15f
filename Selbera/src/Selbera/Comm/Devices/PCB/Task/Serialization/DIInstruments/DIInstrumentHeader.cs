/*
 * Holds a lighter, separately serialized summary of an instrument: identity, name, serial number,
 * category, creation flag, times and the executed flag. It has no ranges, transfer function or
 * subtype data. It does not derive from DIInstrument and numbers its members differently, for
 * example Name is tag 3 here and 2 there, so bytes written for one type do not decode correctly as
 * the other.
 */
using System;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentHeader
    {
        private Guid _id;
        private String _name = String.Empty;
        private String _sn = String.Empty;
        private InstrumentCategory _category;
        private bool _isExecuted = false;
        private DateTime _createTime;
        private DateTime _updateTime;
        private CreationFlag _creationFlag;

        /// <summary>
        /// Unlike DIInstrument.Id, this Id is optional, so it is written only when it differs from
        /// its type's default value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public CreationFlag CreationFlag
        {
            get { return _creationFlag; }
            set { _creationFlag = value; }
        }

        [global::ProtoBuf.ProtoMember(3)]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::ProtoBuf.ProtoMember(4)]
        public String SN
        {
            get { return _sn == null ? String.Empty : _sn; }
            set { _sn = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public InstrumentCategory Category
        {
            get { return _category; }
            set { _category = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true)]
        public DateTime CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true)]
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }

        [global::ProtoBuf.ProtoMember(8)]
        public Boolean IsExecuted
        {
            get { return _isExecuted; }
            set { _isExecuted = value; }
        }
    }
}
