/*
 * Holds only the summary of a test result: its ID, instrument ID, pass flag, result type, operator
 * and execution time. Tags 1 to 6 and their types are the same as in DITResultInfo, so a full
 * result payload reads into this class with the remaining fields skipped.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    [ProtoContract]
    public class DITRsultInfoHeader
    {
        private Guid _id;

        [ProtoMember(1)]
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private Guid _instrumentID;

        [ProtoMember(2)]
        public Guid InstrumentID
        {
            get { return _instrumentID; }
            set { _instrumentID = value; }
        }

        private bool _isPassed;

        [ProtoMember(3)]
        public bool IsPassed
        {
            get { return _isPassed; }
            set { _isPassed = value; }
        }

        private ResultType _resultType;

        [ProtoMember(4)]
        public ResultType ResultType
        {
            get { return _resultType; }
            set { _resultType = value; }
        }

        private string _operator;

        [ProtoMember(5)]
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        private DateTime _executeDateTime;

        [ProtoMember(6)]
        public DateTime ExecuteDateTime
        {
            get { return _executeDateTime; }
            set { _executeDateTime = value; }
        }

        /// <summary>
        /// The empty constructor is the one protobuf-net uses when it builds the object from stored
        /// bytes.
        /// </summary>
        public DITRsultInfoHeader()
        {
        }
        /// <summary>
        /// executePerson is stored as Operator and executeTime as ExecuteDateTime; each value goes
        /// through its property setter.
        /// </summary>
        public DITRsultInfoHeader(Guid id, Guid instrumentID, bool isPassed, ResultType resultType, string executePerson, DateTime executeTime)
        {
            ID = id;
            InstrumentID = instrumentID;
            IsPassed = isPassed;
            ResultType = resultType;
            Operator = executePerson;
            ExecuteDateTime = executeTime;
        }
    }
}
