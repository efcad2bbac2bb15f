/*
 * Describes one quick test run in two forms. DIQuickTestResult is a protobuf-net contract with 17
 * members covering identity, operator and run time, ambient readings, instrument ranges and
 * transfer-function kind, the standards used and the result data. DIQuickTestResultHeader carries
 * six of the identifying values without any protobuf-net attributes, and it can only be created
 * through its one constructor.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.QuickTest
{
    /// <summary>
    /// Member numbers run 1 to 17 without gaps; changing a number would stop existing data from
    /// reading into the right property.
    /// </summary>
    [ProtoContract]
    public class DIQuickTestResult
    {
        private Guid _ID = Guid.Empty;
        [ProtoMember(1)]
        public Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _name;
        [ProtoMember(2)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _operator;
        [ProtoMember(3)]
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// ExecuteDateTime stays DateTime.MinValue until it is set or read from stored data.
        /// </summary>
        private DateTime _executeDateTime = DateTime.MinValue;
        [ProtoMember(4)]
        public DateTime ExecuteDateTime
        {
            get { return _executeDateTime; }
            set { _executeDateTime = value; }
        }

        /// <summary>
        /// Temperature, TemperatureUnit and Humidity have protected setters, so outside code gets
        /// them only from these initializers (25 and 60), from derived classes or from deserialized
        /// data.
        /// </summary>
        private double _Temperature = 25;
        [ProtoMember(5)]
        public double Temperature
        {
            get { return _Temperature; }
            protected set { _Temperature = value; }
        }

        /// <summary>
        /// With no initializer, TemperatureUnit starts at 0; the meaning of each number is not
        /// defined in this class.
        /// </summary>
        private int _TemperatureUnit;
        [ProtoMember(6)]
        public int TemperatureUnit
        {
            get { return _TemperatureUnit; }
            protected set { _TemperatureUnit = value; }
        }

        private double _Humidity = 60;
        [ProtoMember(7)]
        public double Humidity
        {
            get { return _Humidity; }
            protected set { _Humidity = value; }
        }

        private string _sn;
        [ProtoMember(8)]
        public string SN
        {
            get { return _sn; }
            set { _sn = value; }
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

        /// <summary>
        /// Only the transfer-function kind is stored here, not a whole DIXferFunction object as in
        /// DIInstrument.
        /// </summary>
        private XferFunType _xferFuncType = default(XferFunType);
        [ProtoMember(12)]
        public XferFunType XferFuncType
        {
            get { return _xferFuncType; }
            set { _xferFuncType = value; }
        }

        /// <summary>
        /// Tag 17 is declared between tags 12 and 13; protobuf-net matches by number, so moving the
        /// declaration is harmless but renumbering is not.
        /// </summary>
        private bool _calculateError = false;
        [ProtoMember(17)]
        public bool CalculateError
        {
            get { return _calculateError; }
            set { _calculateError = value; }
        }
        

        private Base.DITTestInfo _testInfo = default(Base.DITTestInfo);
        [ProtoMember(13)]
        public Base.DITTestInfo TestInfo
        {
            get { return _testInfo; }
            set { _testInfo = value; }
        }

        /// <summary>
        /// An empty array writes no elements, so after a round trip through protobuf-net it comes
        /// back as null rather than empty; readers should handle both.
        /// </summary>
        private Base.DITStandardInfo[] _inputStandards = null;
        [ProtoMember(14)]
        public Base.DITStandardInfo[] InputStandards
        {
            get { return _inputStandards; }
            set { _inputStandards = value; }
        }

        private Base.DITStandardInfo[] _outputStandards = null;
        [ProtoMember(15)]
        public Base.DITStandardInfo[] OutputStandards
        {
            get { return _outputStandards; }
            set { _outputStandards = value; }
        }

        private Base.DITResultData _resultData = default(Base.DITResultData);
        [ProtoMember(16)]
        public Base.DITResultData ResultData
        {
            get { return _resultData; }
            set { _resultData = value; }
        }
    }

    /// <summary>
    /// No protobuf-net attributes and no parameterless constructor, so every instance is built
    /// through the six-argument constructor.
    /// </summary>
    public class DIQuickTestResultHeader
    {
        private Guid _ID = Guid.Empty;
        public Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _sn;
        public string SN
        {
            get { return _sn; }
            set { _sn = value; }
        }

        private Types.InstrumentCategory _category;
        public Types.InstrumentCategory Category
        {
            get { return _category; }
            set { _category = value; }
        }

        private string _operator;
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        private DateTime _executeDateTime = default(DateTime);
        public DateTime ExecuteDateTime
        {
            get { return _executeDateTime; }
            set { _executeDateTime = value; }
        }

        /// <summary>
        /// person is stored as Operator and executeDate as ExecuteDateTime; the other arguments map
        /// to the properties of the same name.
        /// </summary>
        public DIQuickTestResultHeader(Guid id, string name, string sn, InstrumentCategory category, string person, DateTime executeDate)
        {
            ID = id;
            Name = name;
            SN = sn;
            Category = category;
            Operator = person;
            ExecuteDateTime = executeDate;
        }
    }
}
