/*
 * Holds one node of a task-group tree as a protobuf-net contract: its own Guid, a parent Guid and
 * level, counts of child groups and tasks, and creation and update times. The class only stores
 * what it is given; nothing here checks that the parent exists, that Level matches the depth, or
 * that the counts agree with actual children.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 任务组对象
    /// </summary>
    [ProtoContract]
    public class DITGroup
    {
        #region 属性

        private Guid _id;
        /// <summary>
        /// The ProtoMember numbers 1 to 9 identify the fields in stored data; renumbering or
        /// reusing one makes previously written groups read back into the wrong members.
        /// </summary>
        [ProtoMember(1)]
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private CreationFlag _creationFlag;
        [ProtoMember(2)]
        public CreationFlag CreationFlag
        {
            get { return _creationFlag; }
            set { _creationFlag = value; }
        }

        private string _name;
        [ProtoMember(3)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Level is a ushort, so it holds 0 to 65535 and cannot be negative.
        /// </summary>
        private ushort _level;
        [ProtoMember(4)]
        public ushort Level
        {
            get { return _level; }
            set { _level = value; }
        }

        private Guid _parentGroupID;
        [ProtoMember(5)]
        public Guid ParentGroupID
        {
            get { return _parentGroupID; }
            set { _parentGroupID = value; }
        }

        /// <summary>
        /// ChildGroupCount and ChildTaskCount are plain stored numbers, unlike DITTaskHeader's item
        /// counts, which are fixed values.
        /// </summary>
        private int _childGroupCount;
        [ProtoMember(6)]
        public int ChildGroupCount
        {
            get { return _childGroupCount; }
            set { _childGroupCount = value; }
        }

        private int _childTaskCount;
        [ProtoMember(7)]
        public int ChildTaskCount
        {
            get { return _childTaskCount; }
            set { _childTaskCount = value; }
        }

        private DateTime _creationTime;
        [ProtoMember(8)]
        public DateTime CreationTime
        {
            get { return _creationTime; }
            set { _creationTime = value; }
        }

        private DateTime _updateTime;
        [ProtoMember(9)]
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// The empty constructor lets protobuf-net create the object before filling members from
        /// the stream.
        /// </summary>
        public DITGroup() { }

        public DITGroup(Guid id, CreationFlag creationFlag, string name, ushort level,
            Guid parentID, int childGroupCount, int childTaskCount, DateTime creationTime, DateTime updateTime)
        {
            this.ID = id;
            this.CreationFlag = creationFlag;
            this.Name = name;
            this.Level = level;
            this.ParentGroupID = parentID;
            this.ChildGroupCount = childGroupCount;
            this.ChildTaskCount = childTaskCount;
            this.CreationTime = creationTime;
            this.UpdateTime = updateTime;
        }

        #endregion
    }
}
