/*
 * Holds one stored test result in protobuf-net form: its own and its instrument's GUIDs, the pass
 * flag and result type, who ran it and when, the ambient temperature and humidity, the test
 * definition, the input and output standards, and the result data. Tags 1 to 6 match
 * DITRsultInfoHeader in both number and type, so the same bytes can be read as a header alone,
 * with tags 7 to 13 skipped.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    [ProtoContract]
    public class DITResultInfo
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
        /// Starts at 25 on every new instance, including one protobuf-net builds while reading, so
        /// data without tag 7 leaves it at 25; the unit sits beside it as a plain int in
        /// TempUnitID.
        /// </summary>
        private double _Temperature = 25;

        [ProtoMember(7)]
        public double Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; }
        }
        private int _tempUnitID;

        [ProtoMember(8)]
        public int TempUnitID
        {
            get { return _tempUnitID; }
            set { _tempUnitID = value; }
        }
        /// <summary>
        /// Starts at 60, and the setter is protected, so only this class or a subclass can change
        /// it after construction.
        /// </summary>
        private double _Humidity = 60;

        [ProtoMember(9)]
        public double Humidity
        {
            get { return _Humidity; }
            protected set { _Humidity = value; }
        }
        private DITTestInfo _testInfo;

        [ProtoMember(10)]
        public DITTestInfo TestInfo
        {
            get { return _testInfo; }
            set { _testInfo = value; }
        }
        private DITStandardInfo[] _inputStandards;

        /// <summary>
        /// OverwriteList makes the stored array replace any array already present rather than
        /// extend it; OutputStandards below follows the same rule.
        /// </summary>
        [ProtoMember(11, OverwriteList = true)]
        public DITStandardInfo[] InputStandards
        {
            get { return _inputStandards; }
            set { _inputStandards = value; }
        }
        private DITStandardInfo[] _outputStandards;

        [ProtoMember(12, OverwriteList = true)]
        public DITStandardInfo[] OutputStandards
        {
            get { return _outputStandards; }
            set { _outputStandards = value; }
        }
        private DITResultData _resultData;

        [ProtoMember(13)]
        public DITResultData ResultData
        {
            get { return _resultData; }
            set { _resultData = value; }
        }
    }
}
