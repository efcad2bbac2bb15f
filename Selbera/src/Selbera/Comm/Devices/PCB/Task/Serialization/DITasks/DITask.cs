/*
 * Describes one stored test task: identity, revision, name and notes, creation and update times,
 * whether it has run, the units under test and their category, and the test settings. The full
 * constructor sets everything except TaskRevision, which stays 1, and TestInfo, which stays null
 * and has to be assigned afterwards. The units under test are each held as one string rather than
 * as a list.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITasks
{
    [ProtoContract]//序列化属性
    public class DITask
    {
        private Guid _id;
        [ProtoMember(1)]
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private ushort _creationFlag = 0;
        [ProtoMember(2)]
        public ushort CreationFlag
        {
            get { return _creationFlag; }
            set { _creationFlag = value; }
        }

        private ushort _taskRevision = 1;
        [ProtoMember(3)]
        public ushort TaskRevision
        {
            get { return _taskRevision; }
            set { _taskRevision = value; }
        }

        private string _name;
        [ProtoMember(4)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _notes;
        [ProtoMember(5)]
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        /// <summary>
        /// Both times are DateTime values serialized by protobuf-net; their Kind is not set or
        /// checked in this class.
        /// </summary>
        private DateTime _createTime;
        [ProtoMember(6)]
        public DateTime CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        private DateTime _updateTime;
        [ProtoMember(7)]
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }



        private bool _isExecuted = false;
        [ProtoMember(8)]
        public bool IsExecuted
        {
            get { return _isExecuted; }
            set { _isExecuted = value; }
        }

        /// <summary>
        /// Names, serial numbers and ids are three separate strings; nothing here keeps them in
        /// step.
        /// </summary>
        private string _uutNames;

        [ProtoMember(9)]
        public string UutNames
        {
            get { return _uutNames; }
            set { _uutNames = value; }
        }

        private string _uutSNs;

        [ProtoMember(10)]
        public string UutSNs
        {
            get { return _uutSNs; }
            set { _uutSNs = value; }
        }

        private string _uutIDs;

        [ProtoMember(11)]
        public string UutIDs
        {
            get { return _uutIDs; }
            set { _uutIDs = value; }
        }

        private InstrumentCategory _category;
        /// <summary>
        /// Category is required, so it is written even when it holds the enum's zero value.
        /// </summary>
        [ProtoMember(12, IsRequired = true)]
        public InstrumentCategory Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// Typed as the base DITestInfo, so a DIProcessTestSettings object can be assigned here;
        /// tag 20 leaves a gap after the task fields.
        /// </summary>
        private DITestInfo _testInfo;
        [ProtoMember(20)]
        public DITestInfo TestInfo
        {
            get { return _testInfo; }
            set { _testInfo = value; }
        }

        public DITask()
        {
        }

        /// <summary>
        /// Parameters list names, serial numbers, then ids, while the assignments run in another
        /// order; each still lands in its matching property.
        /// </summary>
        public DITask(Guid id, ushort creationFlag, string name, string notes, DateTime createTime, DateTime updateTime, bool isExecute, string uutNames, string uutSNs, string uutIds, InstrumentCategory category)
        {
            this.Id = id;
            this.Name = name;
            this.CreationFlag = creationFlag;
            this.Notes = notes;
            this.CreateTime = createTime;
            this.UpdateTime = updateTime;
            this.IsExecuted = isExecute;
            this.UutIDs = uutIds;
            this.UutNames = uutNames;
            this.UutSNs = uutSNs;
            this.Category = category;
        }
    }
}
