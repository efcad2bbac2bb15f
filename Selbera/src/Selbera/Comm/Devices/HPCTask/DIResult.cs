/*
 * Defines the protobuf-net records for a test result. DITestResultInfo carries the run's ids,
 * result type, operator, time, ambient values, calibration points, an array of process data and
 * the standards used on input and output. DITestProcessData holds up and down readings for input
 * and output with their decimal counts; DITappingTestProcessData adds output readings marked as
 * not tapped. A process-data array can mix both classes, because the ProtoInclude tag keeps the
 * concrete type on the wire. DIStandardInfo describes a calibrator and module as strings.
 */
using System;
using Selbera.Domain; 
using ProtoBuf; 
using Selbera.Comm.Data.Common; 

namespace Selbera.Comm.Devices.HPCTask
{
    [ProtoContract]
    public class DITestResultInfo
    {
        /// <summary>
        /// Id and InstrumentId default to Guid.Empty and stay so when the serialized data leaves
        /// them out.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id
        {
            set { _Id = value; }
            get { return _Id; }
        }

        [ProtoMember(2)]
        public Guid InstrumentId
        {
            set { _InstrumentId = value; }
            get { return _InstrumentId; }
        }

        /// <summary>
        /// IsRequired writes ResultType even when it equals the default, so a receiver gets the
        /// sender's value rather than its own AsFound initializer.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public TaskResultTypes ResultType
        {
            set { _ResultType = value; }
            get { return _ResultType; }
        }

        [ProtoMember(4)]
        public string Operator
        {
            set { _Operator = value; }
            get { return _Operator; }
        }

        /// <summary>
        /// ExecuteDateTime has no initializer, so until it is set it is DateTime.MinValue.
        /// </summary>
        [ProtoMember(5)]
        public DateTime ExecuteDateTime
        {
            set { _ExecuteDateTime = value; }
            get { return _ExecuteDateTime; }
        }

        /// <summary>
        /// Temperature, TemperatureUnitId and Humidity start at 25, 1001 and 60; the unit id is a
        /// bare integer that nothing here checks.
        /// </summary>
        [ProtoMember(6)]
        public float Temperature
        {
            set { _Temperature = value; }
            get { return _Temperature; }
        }

        [ProtoMember(7)]
        public int TemperatureUnitId
        {
            set { _TemperatureUnitId = value; }
            get { return _TemperatureUnitId; }
        }

        [ProtoMember(8)]
        public int Humidity
        {
            set { _Humidity = value; }
            get { return _Humidity; }
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the array with the received items rather than
        /// add them to the empty array the new instance already holds.
        /// </summary>
        [ProtoMember(20,OverwriteList=true)]
        public float[] CalPoints
        {
            set { _CalPoints = value; }
            get { return _CalPoints; }
        }

        /// <summary>
        /// CalPointDecimals and Repeats default to 0 and 1 and are not cross-checked against the
        /// lengths of CalPoints or ProcessDatas.
        /// </summary>
        [ProtoMember(21)]
        public int CalPointDecimals
        {
            set { _CalPointDecimals = value; }
            get { return _CalPointDecimals; }
        }

        [ProtoMember(22)]
        public int Repeats
        {
            set { _Repeats = value; }
            get { return _Repeats; }
        }

        /// <summary>
        /// May be null, which is the default, or hold DITappingTestProcessData elements alongside
        /// base-class ones; each element keeps its type through serialization.
        /// </summary>
        [ProtoMember(23, OverwriteList = true)]
        public DITestProcessData[] ProcessDatas
        {
            set { _ProcessDatas = value; }
            get { return _ProcessDatas; }
        }

        [ProtoMember(24)]
        public bool IsPassed
        {
            set { _IsPassed = value; }
            get { return _IsPassed; }
        }

        /// <summary>
        /// Both standard arrays default to null, unlike CalPoints, which starts empty. Protobuf
        /// writes nothing for an empty array, so an empty array sent arrives as null and readers
        /// must handle null.
        /// </summary>
        [ProtoMember(30, OverwriteList = true)]
        public DIStandardInfo[] InputStandardInfos
        {
            get { return _InputStandardInfos; }
            set { _InputStandardInfos = value; }
        }

        [ProtoMember(31, OverwriteList = true)]
        public DIStandardInfo[] OutputStandardInfos
        {
            get { return _OutputStandardInfos; }
            set { _OutputStandardInfos = value; }
        }

        /// <summary>
        /// The initializers give the values seen after the parameterless constructor and for any
        /// member the serialized data omits.
        /// </summary>
        private Guid _Id = Guid.Empty;
        private Guid _InstrumentId = Guid.Empty;
        private TaskResultTypes _ResultType = TaskResultTypes.AsFound;
        private string _Operator = string.Empty;
        private DateTime _ExecuteDateTime;
        private float _Temperature=25;
        private int _TemperatureUnitId=1001;
        private int _Humidity=60;
        private float[] _CalPoints=new float[]{};
        private int _CalPointDecimals=0;
        private int _Repeats=1;
        private DITestProcessData[] _ProcessDatas = null;
        private bool _IsPassed = false;
        private DIStandardInfo[] _InputStandardInfos=null;
        private DIStandardInfo[] _OutputStandardInfos=null;

        public DITestResultInfo()
        { }

        /// <summary>
        /// Copies every argument into its property without checks; arrays are kept by reference, so
        /// later changes by the caller show up here.
        /// </summary>
        public DITestResultInfo(Guid id, Guid instrumentId, TaskResultTypes resultType, string opera, DateTime exeDateTime, float temperature, int temperatureUnitId, int humidity, float[] calPoints, int calPointDecimals, int repeats, DITestProcessData[] processDatas, bool isPassed,DIStandardInfo[] inputStandardInfos,DIStandardInfo[] OutputStandardInfos)
        {
            Id = id;
            InstrumentId = instrumentId;
            ResultType = resultType;
            Operator = opera;
            ExecuteDateTime = exeDateTime;
            Temperature = temperature;
            TemperatureUnitId = temperatureUnitId;
            Humidity = humidity;
            CalPoints = calPoints;
            CalPointDecimals = calPointDecimals;
            Repeats = repeats;
            ProcessDatas = processDatas;
            IsPassed = isPassed;
            InputStandardInfos = inputStandardInfos;
            // this. is required because the parameter has the same name as the property; without
            // it the parameter would only be assigned to itself.
            this.OutputStandardInfos = OutputStandardInfos;
        }

    }

    /// <summary>
    /// Tag 500 marks a DITappingTestProcessData on the wire; changing it stops earlier data from
    /// being read back as the subclass.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(500,typeof(DITappingTestProcessData))]
    public  class DITestProcessData
    {
        /// <summary>
        /// All four reading arrays start empty rather than null. The decimal counts only record
        /// precision; nothing here rounds the readings.
        /// </summary>
        [ProtoMember(1)]
        public float[] InputUpDatas
        {
            get { return _InputUpDatas; }
            set { _InputUpDatas = value; }
        }

        [ProtoMember(2)]
        public float[]InputDownDatas
        {
            get { return _InputDownDatas; }
            set { _InputDownDatas = value; }
        }

        [ProtoMember(3)]
        public int InputDecimals
        {
            get { return _InputDecimals; }
            set { _InputDecimals = value; }
        }

        [ProtoMember(4)]
        public float[] OutputUpDatas
        {
            get { return _OutputUpDatas; }
            set { _OutputUpDatas = value; }
        }

        [ProtoMember(5)]
        public float[] OutputDownDatas
        {
            get { return _OutputDownDatas; }
            set { _OutputDownDatas = value; }
        }

        [ProtoMember(6)]
        public int OutputDecimals
        {
            get { return _OutputDecimals; }
            set { _OutputDecimals = value; }
        }

        private float[] _InputUpDatas = new float[] { };
        private float[] _InputDownDatas = new float[] { };
        private int _InputDecimals = 0;
        private float[] _OutputUpDatas = new float[] { };
        private float[] _OutputDownDatas = new float[] { };
        private int _OutputDecimals = 0;

        public DITestProcessData()
        { }
    }

    /// <summary>
    /// Field numbers 1 and 2 are in this subtype's own nested message, so they do not clash with
    /// InputUpDatas and InputDownDatas in the base.
    /// </summary>
    [ProtoContract]
    public class DITappingTestProcessData : DITestProcessData
    {
        private float[] _OutputUpNotTappedDatas = new float[] { };
        private float[] _OutputDownNotTappedDatas = new float[] { };

        [ProtoMember(1)]
        public float[] OutputUpNotTappedDatas
        {
            get { return _OutputUpNotTappedDatas; }
            set { _OutputUpNotTappedDatas = value; }
        }

        [ProtoMember(2)]
        public float[] OutputDownNotTappedDatas
        {
            get { return _OutputDownNotTappedDatas; }
            set { _OutputDownNotTappedDatas = value; }
        }

        public DITappingTestProcessData()
        { }

    }

    /// <summary>
    /// All eight strings start empty rather than null, so an instance built without arguments never
    /// returns null from them.
    /// </summary>
    [ProtoContract]
    public class DIStandardInfo
    {
        private string _CalibratorTag=string.Empty;
        private string _CalibratorSn=string.Empty;
        private string _CalibratorVersion=string.Empty;
        private string _ModuleTag=string.Empty;
        private string _ModuleSn=string.Empty;
        private string _ModuleRange=string.Empty;
        private string _ModuleAccuracy = string.Empty;
        private string _ModuleVersion = string.Empty;

        [ProtoMember(1)]
        public string CalibratorTag
        {
            get { return _CalibratorTag; }
            set { _CalibratorTag = value; }
        }

        [ProtoMember(2)]
        public string CalibratorSn
        {
            get { return _CalibratorSn; }
            set { _CalibratorSn = value; }
        }

        [ProtoMember(3)]
        public string CalibratorVersion
        {
            get { return _CalibratorVersion; }
            set { _CalibratorVersion = value; }
        }

        [ProtoMember(10)]
        public string ModuleTag
        {
            get { return _ModuleTag; }
            set { _ModuleTag = value; }
        }

        [ProtoMember(11)]
        public string ModuleSn
        {
            get { return _ModuleSn; }
            set { _ModuleSn = value; }
        }

        [ProtoMember(12)]
        public string ModuleRange
        {
            get { return _ModuleRange; }
            set { _ModuleRange = value; }
        }

        [ProtoMember(13)]
        public string ModuleAccuracy
        {
            get { return _ModuleAccuracy; }
            set { _ModuleAccuracy = value; }
        }

        [ProtoMember(14)]
        public string ModuleVersion
        {
            get { return _ModuleVersion; }
            set { _ModuleVersion = value; }
        }

        public DIStandardInfo()
        { }

        /// <summary>
        /// The calibrator version goes straight to the backing field; the setter only stores the
        /// value, so the effect is the same as using the property.
        /// </summary>
        public DIStandardInfo(string cTag, string cSn, string cVersion, string mTag, string mSn, string mRange, string mAccuracy,string mVersion)
        {
            CalibratorTag = cTag;
            CalibratorSn = cSn;
            _CalibratorVersion = cVersion;

            ModuleTag = mTag;
            ModuleSn = mSn;
            ModuleRange = mRange;
            ModuleAccuracy = mAccuracy;
            ModuleVersion = mVersion;
        }
    }


}
