/*
 * Collects everything stored for one result. The scalar members 1 to 13 hold the version, id, pass
 * flag, result type byte, operator and time, the task, device and execution ids, the task and
 * device names, the category and the serial number. Tags 20, 30, 40 and 50 hold the full task, the
 * result data, a list of standards and the device instrument.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIResults
{
    [global::ProtoBuf.ProtoContract]
    public class DIResult
    {
        /// <summary>
        /// No member here is required, so values equal to their type's default, such as a false
        /// IsPassed or a zero ResultVersion, are left out on write. They read back as the same
        /// defaults since no field has an initializer.
        /// </summary>
        private uint _ResultVersion;
        private Guid _Id;
        private bool _IsPassed;
        private byte _ResultType;
        private string _Operator;
        private DateTime _ExecuteDateTime;

        /// <summary>
        /// TaskId, DUTId, TaskName, DUTName and DUTSN are stored beside the full Task and
        /// DUTInstrument objects, and setting one side here does not update the other.
        /// </summary>
        private Guid _taskId;
        private Guid _DUTId;
        private Guid _ExecutionId;
        private String _TaskName;
        private String _DUTName;

        private InstrumentCategory _category;
        private String _DUTSN;

        private Selbera.Comm.Devices.PCB.Task.Serialization.DITasks.DITask _Task;
        private DIInstrument _DUTInstrument;
        private DIResultData _ResultData;
        private List<DIStandard> _Standards;

        [global::ProtoBuf.ProtoMember(1)]
        public UInt32 ResultVersion
        {
            get { return _ResultVersion; }
            set { _ResultVersion = value; }
        }

        [global::ProtoBuf.ProtoMember(2)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [global::ProtoBuf.ProtoMember(3)]
        public Boolean IsPassed
        {
            get { return _IsPassed; }
            set { _IsPassed = value; }
        }

        [global::ProtoBuf.ProtoMember(4)]
        public Byte ResultType
        {
            get { return _ResultType; }
            set { _ResultType = value; }
        }

        [global::ProtoBuf.ProtoMember(5)]
        public String Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }

        [global::ProtoBuf.ProtoMember(6)]
        public DateTime ExecuteDateTime
        {
            get { return _ExecuteDateTime; }
            set { _ExecuteDateTime = value; }
        }

        [global::ProtoBuf.ProtoMember(7)]
        public Guid TaskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }

        [global::ProtoBuf.ProtoMember(8)]
        public Guid DUTId
        {
            get { return _DUTId; }
            set { _DUTId = value; }
        }

        [global::ProtoBuf.ProtoMember(9)]
        public Guid ExecutionId
        {
            get { return _ExecutionId; }
            set { _ExecutionId = value; }
        }

        [global::ProtoBuf.ProtoMember(10)]
        public String TaskName
        {
            get { return _TaskName; }
            set { _TaskName = value; }
        }

        [global::ProtoBuf.ProtoMember(11)]
        public String DUTName
        {
            get { return _DUTName; }
            set { _DUTName = value; }
        }

        [global::ProtoBuf.ProtoMember(12)]
        public InstrumentCategory Category
        {
            get { return _category; }
            set { _category = value; }
        }

        [global::ProtoBuf.ProtoMember(13)]
        public String DUTSN
        {
            get { return _DUTSN; }
            set { _DUTSN = value; }
        }

        [global::ProtoBuf.ProtoMember(20)]
        public Selbera.Comm.Devices.PCB.Task.Serialization.DITasks.DITask Task
        {
            get { return _Task; }
            set { _Task = value; }
        }

        /// <summary>
        /// DUTInstrument is declared with the abstract DIInstrument type, so protobuf-net writes
        /// the subtype tag from DIInstrument's ProtoInclude list and creates that concrete class on
        /// read. Its tag, 50, is higher than those of ResultData and Standards even though it is
        /// declared before them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(50)]
        public Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrument DUTInstrument
        {
            get { return _DUTInstrument; }
            set { _DUTInstrument = value; }
        }

        [global::ProtoBuf.ProtoMember(30)]
        public DIResultData ResultData
        {
            get { return _ResultData; }
            set { _ResultData = value; }
        }

        [global::ProtoBuf.ProtoMember(40)]
        public List<DIStandard> Standards
        {
            get { return _Standards; }
            set { _Standards = value; }
        }
    }
}
