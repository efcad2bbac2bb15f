/*
 * Abstract root of every stored instrument. It holds 19 shared fields, each a protobuf-net member
 * numbered 1 to 19. Writing any subtype produces these fields plus a nested block for the subtype
 * under its include tag, so the data is read back as the same concrete class. Derived classes fill
 * all shared fields through the long constructor, or use the parameterless one, which
 * deserialization relies on. Until they are set, fields hold Guid.Empty, null, the type default or
 * DateTime.MinValue.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Gauges;
using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// Root of the stored instrument hierarchy. Tags 100 to 103 identify the direct subtypes
    /// in saved data and must not be renumbered or reused.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(DIPressureInstrument))]
    [ProtoInclude(101, typeof(DIIIConverter))]
    [ProtoInclude(102, typeof(DPC2.DILimitSwitch))]
    [ProtoInclude(103, typeof(DPC2.DIFlowIntegrator))]
    public abstract class DIInstrument
    {
        private Guid _id = Guid.Empty;
        /// <summary>
        /// Member numbers 1 to 19 and include tags 100 to 103 share one numbering space at this
        /// level, so a new member needs a number outside both.
        /// </summary>
        [ProtoMember(1)]
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        [ProtoMember(2)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _sn;
        [ProtoMember(3)]
        public string SN
        {
            get { return _sn; }
            set { _sn = value; }
        }

        private string _note;
        [ProtoMember(4)]
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        private string _owner;
        [ProtoMember(5)]
        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        private string _location;
        [ProtoMember(6)]
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        private string _model;
        [ProtoMember(7)]
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        private Types.CreationFlag _creationFlag;
        [ProtoMember(8)]
        public Types.CreationFlag CreationFlag
        {
            get { return _creationFlag; }
            set { _creationFlag = value; }
        }

        private Types.InstrumentCategory _category;
        [ProtoMember(9)]
        public Types.InstrumentCategory Category
        {
            get { return _category; }
            set { _category = value; }
        }

        private DITRange _inputRange = default(DITRange);
        [ProtoMember(10)]
        public DITRange InputRange
        {
            get { return _inputRange; }
            set { _inputRange = value; }
        }

        private DITRange _outputRange = default(DITRange);
        [ProtoMember(11)]
        public DITRange OutputRange
        {
            get { return _outputRange; }
            set { _outputRange = value; }
        }

        private XFerFunction.DIXferFunction _xferFunction = default(XFerFunction.DIXferFunction);
        [ProtoMember(12)]
        public XFerFunction.DIXferFunction XferFunction
        {
            get { return _xferFunction; }
            set { _xferFunction = value; }
        }

        private DITError _tError = default(DITError);
        [ProtoMember(13)]
        public DITError TError
        {
            get { return _tError; }
            set { _tError = value; }
        }

        /// <summary>
        /// A record built with the parameterless constructor and never given times keeps
        /// DateTime.MinValue in both CreateTime and UpdateTime.
        /// </summary>
        private DateTime _createTime = DateTime.MinValue;
        [ProtoMember(14)]
        public DateTime CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        private DateTime _updateTime = DateTime.MinValue;
        [ProtoMember(15)]
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }

        /// <summary>
        /// TestInfo is declared after fields 14 and 15 but carries tag 16; protobuf-net matches
        /// fields by number, so declaration order does not matter.
        /// </summary>
        private DITTestInfo _testInfo = default(DITTestInfo);        
        [ProtoMember(16)]
        public DITTestInfo TestInfo
        {
            get { return _testInfo; }
            set { _testInfo = value; }
        }

        /// <summary>
        /// The class itself only stores ResultCount; it changes only through the constructor or the
        /// setter.
        /// </summary>
        private int _resultCount = 0;
        [ProtoMember(17)]
        public int ResultCount
        {
            get { return _resultCount; }
            set { _resultCount = value; }
        }

        private Guid _groupID = Guid.Empty;
        [ProtoMember(18)]
        public Guid GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        private DITaskFuzzySearchKey _searchKey = default(DITaskFuzzySearchKey);
        [ProtoMember(19)]
        public DITaskFuzzySearchKey SearchKey
        {
            get { return _searchKey; }
            set { _searchKey = value; }
        }

        /// <summary>
        /// Used by protobuf-net and by the parameterless constructors of derived classes; every
        /// field keeps its initializer.
        /// </summary>
        public DIInstrument() { }

        /// <summary>
        /// The parameter order does not follow the tag order: testInfo, groupID, resultCount and
        /// searchKey come before createTime and updateTime, while the tags put the two times at 14
        /// and 15. Every subclass forwards its arguments in this parameter order, so a new
        /// parameter must also be added to each subclass's base call. No value is checked: a null
        /// name or Guid.Empty id is stored as given.
        /// </summary>
        public DIInstrument(
            Guid id,
            string name,
            string sn,
            string note,
            string owner,
            string location,
            string model,
            CreationFlag creationFlag,
            InstrumentCategory category,
            DITRange input,
            DITRange output,
            DIXferFunction xferFunction,
            DITError error,
            DITTestInfo testInfo,
            Guid groupID,
            int resultCount,
            DITaskFuzzySearchKey searchKey,
            DateTime createTime,
            DateTime updateTime
            )
        {
            // Each assignment goes through a setter that only stores the value, so the order of
            // these lines has no effect.
            this.ID = id;
            this.Name = name;
            this.SN = sn;
            this.Note = note;
            this.Owner = owner;
            this.Location = location;
            this.Model = model;
            this.CreationFlag = creationFlag;
            this.Category = category;
            this.InputRange = input;
            this.OutputRange = output;
            this.XferFunction = xferFunction;
            this.TError = error;
            this.CreateTime = createTime;
            this.UpdateTime = updateTime;
            this.TestInfo = testInfo;
            this.GroupID = groupID;
            this.ResultCount = resultCount;
            this.SearchKey = searchKey;
        }
    }
}
