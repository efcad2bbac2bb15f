/*
 * Defines the data records that describe calibration tasks, test results, measurement units, input
 * and output ranges and instruments, with most of them marked for protobuf serialization. On the
 * wire, fields are identified by their ProtoMember tag numbers, not by declaration order or name.
 * Changing or reusing a tag therefore breaks reading of data written earlier. The records nest: an
 * instrument holds an input and an output DIDeviceIO, and each of those holds a DIUnit.
 * DIInstrument is abstract, and the concrete IP-converter and valve-opening classes reach it
 * through DIInstrumentPressure, each fixing its own InstrumentCategory.
 */
using System;
using Selbera.Domain;
using Selbera.Comm.Data.Common;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// Header record for a task. Its tags are out of declaration order: Id is tag 1 although it is
    /// declared third. Time and state fields start at 11, and ClassName sits at 100.
    /// </summary>
    [ProtoContract]
    public class DITaskHeader
    {
        /// <summary>
        /// Starts as Unkown, so a header that was never assigned a category is distinguishable from
        /// one that was.
        /// </summary>
        private InstrumentCategory _Category = InstrumentCategory.Unkown;
        /// <summary>
        /// Device HeadFlag
        /// </summary>
        [ProtoMember(2)]
        public InstrumentCategory Category { get { return _Category; } set { _Category = value; } }

        private TaskCreationFlags _CreationFlag = TaskCreationFlags.Local;
        /// <summary>
        /// Device CreationFlag
        /// </summary>
        [ProtoMember(3)]
        public TaskCreationFlags CreationFlag { get { return _CreationFlag; } set { _CreationFlag = value; } }

        /// <summary>
        /// new Guid() gives the same default value as Guid.Empty; no unique id is generated here,
        /// so whoever creates a task must assign one.
        /// </summary>
        private Guid _Id = new Guid();
        /// <summary>
        /// 系统标识号
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get { return _Id; } set { _Id = value; } }

        /// <summary>
        /// The getter turns a stored null into an empty string, so readers never see null even
        /// after a null is assigned.
        /// </summary>
        private string _DeviceName = string.Empty;
        /// <summary>
        /// 设备型号
        /// </summary>
        [ProtoMember(4)]
        public string DeviceName { get { return _DeviceName == null ? string.Empty : _DeviceName; } set { _DeviceName = value; } }

        private string _SN = string.Empty;
        /// <summary>
        /// 系列号
        /// </summary>
        [ProtoMember(5)]
        public string SN { get { return _SN == null ? string.Empty : _SN; } set { _SN = value; } }

        /// <summary>
        /// Left at default(DateTime) unless set; nothing here stamps the creation or update time
        /// automatically.
        /// </summary>
        private DateTime _CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        [ProtoMember(11)]
        public DateTime CreateTime { get { return _CreateTime; } set { _CreateTime = value; } }

        private DateTime _UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        [ProtoMember(12)]
        public DateTime UpdateTime { get { return _UpdateTime; } set { _UpdateTime = value; } }

        /// <summary>
        /// Both flags start false, so a new header reads as not executed and not passed until set.
        /// </summary>
        private bool _IsExecuted = false;
        [ProtoMember(13)]
        public bool IsExecuted { get { return _IsExecuted; } set { _IsExecuted = value; } }

        bool _IsPassed = false;
        [ProtoMember(14)]
        public bool IsPassed { get => _IsPassed; set => _IsPassed = value; }

        /// <summary>
        /// Has no initializer, so unlike DeviceName and SN this can return null.
        /// </summary>
        private string _ClassName;
        /// <summary>
        /// 类型名
        /// </summary>
        [ProtoMember(100)]
        public string ClassName { get { return _ClassName; } set { _ClassName = value; } }

        /// <summary>
        /// Leaves every field at its initializer, so a header built this way has the default
        /// category, Local creation flag and empty strings.
        /// </summary>
        public DITaskHeader()
        {
        }
    }

    /// <summary>
    /// Header for one test result. InstrumentId carries the id of the instrument tested, separate
    /// from the result's own Id.
    /// </summary>
    [ProtoContract]
    public class DITestResultInfoHeader
    {
        private Guid _Id = Guid.Empty;
        /// <summary>
        /// System flag
        /// </summary>
        [ProtoMember(1)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        Guid _InstrumentId = Guid.Empty;
        [ProtoMember(2)]
        public Guid InstrumentId
        {
            get { return _InstrumentId; }
            set { _InstrumentId = value; }
        }


        /// <summary>
        /// Defaults to AsFound when no result type is given.
        /// </summary>
        private TaskResultTypes _ResultType = TaskResultTypes.AsFound;
        [ProtoMember(3)]
        public TaskResultTypes ResultType
        {
            get { return _ResultType; }
            set { _ResultType = value; }
        }

        private bool _IsPassed = false;
        [ProtoMember(4)]
        public bool IsPassed { get { return _IsPassed; } set { _IsPassed = value; } }

        /// <summary>
        /// Unlike the name and serial properties, this getter does not map null to empty, so a null
        /// assignment is returned as null.
        /// </summary>
        private string _Operator = string.Empty;
        /// <summary>
        /// operator
        /// </summary>
        [ProtoMember(5)]
        public string Operator { get { return _Operator; } set { _Operator = value; } }

        private DateTime _ExecuteDateTime;
        /// <summary>
        /// 执行时间
        /// </summary>
        [ProtoMember(11)]
        public DateTime ExecuteDateTime { get { return _ExecuteDateTime; } set { _ExecuteDateTime = value; } }

        private string _ClassName;
        /// <summary>
        /// 类型名
        /// </summary>
        [ProtoMember(100)]
        public string ClassName { get { return _ClassName; } set { _ClassName = value; } }
    }

    /// <summary>
    /// Unit definition carrying an id, three name forms, a type, a customized flag, and a reference
    /// unit id with a factor.
    /// </summary>
    [ProtoContract]
    public class DIUnit
    {
        private int _Id;
        [ProtoMember(1)]
        public int Id { get { return _Id; } set { _Id = value; } }
        private string _Name;
        [ProtoMember(2)]
        public string Name { get { return _Name; } set { _Name = value; } }
        private string _Alias;
        [ProtoMember(3)]
        public string Alias { get { return _Alias; } set { _Alias = value; } }
        private string _Official;
        [ProtoMember(4)]
        public string Official { get { return _Official; } set { _Official = value; } }
        private DIUnitType _UnitType;
        [ProtoMember(5)]
        public DIUnitType UnitType { get { return _UnitType; } set { _UnitType = value; } }
        private bool _IsCustomized = false;
        [ProtoMember(6)]
        public bool IsCustomized { get { return _IsCustomized; } set { _IsCustomized = value; } }
        /// <summary>
        /// The reference id and the factor both default to 0 and are set only through the full
        /// constructor or the setters.
        /// </summary>
        private int _ReferenceUnitId = 0;
        [ProtoMember(7)]
        public int ReferenceUnitId { get { return _ReferenceUnitId; } set { _ReferenceUnitId = value; } }
        private double _Factor = 0;
        [ProtoMember(8)]
        public double Factor { get { return _Factor; } set { _Factor = value; } }
        /// <summary>
        /// These constant ids are compiled into every caller that uses them. Changing either value
        /// requires rebuilding the dependent code.
        /// </summary>
        public const int TextualUnitId = 2000;
        public const int EmptyUnitId = 65535;
        public DIUnit()
        { }
        /// <summary>
        /// Assigns every value through its property, so a setter that later gains logic also runs
        /// here.
        /// </summary>
        public DIUnit(int id, string name, string alias, string official, DIUnitType unitType, bool isCustomized, int refUnitId, double refFactor)
        {
            this.Id = id;
            this.Name = name;
            this.Alias = alias;
            this.Official = official;
            this.UnitType = unitType;
            this.IsCustomized = isCustomized;
            this.ReferenceUnitId = refUnitId;
            this.Factor = refFactor;
        }
        /// <summary>
        /// Shorthand that chains to the full constructor with isCustomized false and reference id
        /// and factor 0. For example, DIUnit(5, n, a, o, t) yields ReferenceUnitId 0 and Factor 0.
        /// </summary>
        public DIUnit(int id, string name, string alias, string official, DIUnitType unitType) : this(id, name, alias, official, unitType, false, 0, 0) { }
    }

    /// <summary>
    /// Describes one side of an instrument, either input or output. It holds its IO type, pressure
    /// type, LRV..URV span, display precision and unit.
    /// </summary>
    [ProtoContract]
    public class DIDeviceIO
    {
        /// <summary>
        /// IsRequired makes the value serialized even when it equals the enum default, so a reader
        /// can tell it was written.
        /// </summary>
        private IOType _IOType;
        /// <summary>
        /// InOut Type
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public IOType IOType { get { return _IOType; } set { _IOType = value; } }

        private PressureType _PressureType;
        /// <summary>
        /// Tag 100 is set apart from the range tags 1 to 6; IsRequired applies here as on IOType.
        /// </summary>
        [ProtoMember(100, IsRequired = true)]
        public PressureType PressureType { get { return _PressureType; } set { _PressureType = value; } }

        private float _LRV;
        /// <summary>
        /// Lower Range Value
        /// </summary>
        [ProtoMember(2)]
        public float LRV { get { return _LRV; } set { _LRV = value; } }

        /// <summary>
        /// With the parameterless constructor LRV and URV are both 0, so the span URV minus LRV is
        /// 0 until a real range is set.
        /// </summary>
        private float _URV = 0;
        /// <summary>
        /// Upper Range Value
        /// </summary>
        [ProtoMember(3)]
        public float URV { get { return _URV; } set { _URV = value; } }

        /// <summary>
        /// Defaults are 4 decimals and 0.001 resolution. The parameterized constructor sets
        /// Decimals but never Resolution, which keeps 0.001.
        /// </summary>
        private int _Decimals = 4;
        /// <summary>
        /// Decimals
        /// </summary>
        [ProtoMember(4)]
        public int Decimals { get { return _Decimals; } set { _Decimals = value; } }

        private float _Resolution = 0.001f;
        /// <summary>
        /// Resolution
        /// </summary>
        [ProtoMember(5)]
        public float Resolution { get { return _Resolution; } set { _Resolution = value; } }

        /// <summary>
        /// Stays null after the parameterless constructor, so code reading Unit must allow for
        /// that.
        /// </summary>
        private DIUnit _Unit;
        [ProtoMember(6)]
        public DIUnit Unit { get { return _Unit; } set { _Unit = value; } }

        public DIDeviceIO() { }
        /// <summary>
        /// Copies each argument through its property. Resolution is absent from the parameters and
        /// keeps its default.
        /// </summary>
        public DIDeviceIO(IOType ioType, float lrv, float urv, int decimals, DIUnit unit, PressureType type)
        {
            this.IOType = ioType;
            this.LRV = lrv;
            this.URV = urv;
            this.Decimals = decimals;
            this.Unit = unit;
            this.PressureType = type;
        }

    }

    /// <summary>
    /// Abstract base for instruments. ProtoInclude(100) records DIInstrumentPressure as a subtype
    /// so serialized data keeps the concrete type. Tag 100 must stay clear of this class's own
    /// tags: 1 to 12, 21 to 23, 51 and 52.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(DIInstrumentPressure))]
    public abstract class DIInstrument
    {
        private Guid _Id;
        /// <summary>
        /// 系统标识号
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get { return _Id; } set { _Id = value; } }

        private InstrumentCategory _Category = InstrumentCategory.Unkown;
        /// <summary>
        /// Device HeadFlag
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public InstrumentCategory Category { get { return _Category; } set { _Category = value; } }

        private TaskCreationFlags _CreationFlag = TaskCreationFlags.Local;
        /// <summary>
        /// Device CreationFlag
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public TaskCreationFlags CreationFlag { get { return _CreationFlag; } set { _CreationFlag = value; } }

        private string _DeviceName = string.Empty;
        /// <summary>
        /// 设备型号
        /// </summary>
        [ProtoMember(4)]
        public string DeviceName { get { return _DeviceName == null ? string.Empty : _DeviceName; } set { _DeviceName = value; } }

        private string _SN = string.Empty;
        /// <summary>
        /// 系列号
        /// </summary>
        [ProtoMember(5)]
        public string SN { get { return _SN == null ? string.Empty : _SN; } set { _SN = value; } }

        private string _Location = string.Empty;
        /// <summary>
        /// 安装位置
        /// </summary>
        [ProtoMember(6)]
        public string Location { get { return _Location; } set { _Location = value; } }

        private string _Notes = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        [ProtoMember(7)]
        public string Notes { get { return _Notes; } set { _Notes = value; } }
        /// <summary>
        /// Not among the full constructor's parameters, so it stays empty unless set afterwards;
        /// the getter maps null to empty.
        /// </summary>
        private string _Owner = string.Empty;
        /// <summary>
        /// 管理者
        /// </summary>
        [ProtoMember(8)]
        public string Owner { get { return _Owner == null ? string.Empty : _Owner; } set { _Owner = value; } }
        /// <summary>
        /// Both IO descriptions default to null and are filled only by the constructor or the
        /// setters.
        /// </summary>
        private DIDeviceIO _InputInfo = null;
        [ProtoMember(9)]
        public DIDeviceIO InputInfo { get { return _InputInfo; } set { _InputInfo = value; } }

        private DIDeviceIO _OutputInfo = null;
        [ProtoMember(10)]
        public DIDeviceIO OutputInfo { get { return _OutputInfo; } set { _OutputInfo = value; } }

        private DateTime _CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        [ProtoMember(11)]
        public DateTime CreateTime { get { return _CreateTime; } set { _CreateTime = value; } }

        private DateTime _UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        [ProtoMember(12)]
        public DateTime UpdateTime { get { return _UpdateTime; } set { _UpdateTime = value; } }

        /// <summary>
        /// Starts as an empty array rather than null. OverwriteList makes deserialization replace
        /// this array instead of appending to it.
        /// </summary>
        float[] _CalPoints = new float[0];
        /// <summary>
        /// 校验点
        /// </summary>
        [ProtoMember(21, OverwriteList = true)]
        public float[] CalPoints { get { return _CalPoints; } set { _CalPoints = value; } }

        /// <summary>
        /// Defaults to 0.1. The property is virtual, so a subclass override also takes effect when
        /// the constructor assigns it.
        /// </summary>
        private float _AccuracyFS = 0.1f;
        /// <summary>
        /// FS
        /// </summary>
        [ProtoMember(22, IsRequired = true)]
        public virtual float AccuracyFS { get { return _AccuracyFS; } set { _AccuracyFS = value; } }

        private XferFunTypes _XferFunType;
        [ProtoMember(23, IsRequired = true)]
        public XferFunTypes XferFunType { get { return _XferFunType; } set { _XferFunType = value; } }

        /// <summary>
        /// Defaults of one repeat and NUpNDown match what the short subclass constructors pass
        /// explicitly.
        /// </summary>
        private int _Repeats = 1;
        [ProtoMember(51, IsRequired = true)]
        public int Repeats { get { return _Repeats; } set { _Repeats = value; } }

        private ProcessMode _ProcessMode = ProcessMode.NUpNDown;
        [ProtoMember(52, IsRequired = true)]
        public ProcessMode ProcessMode { get { return _ProcessMode; } set { _ProcessMode = value; } }

        public DIInstrument() { }
        /// <summary>
        /// Chains to the parameterless constructor first so all initializers apply, then assigns
        /// each argument. The stroke argument becomes ProcessMode, and points replaces CalPoints as
        /// given, including null.
        /// </summary>
        public DIInstrument(Guid id, InstrumentCategory category, TaskCreationFlags createFlag, string deviceName, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, int repeats, ProcessMode stroke, float[] points)
            : this()
        {
            this.Id = id;
            this.Category = category;
            this.CreationFlag = createFlag;
            this.DeviceName = deviceName;
            this.SN = sn;
            this.Location = location;
            this.Notes = notes;
            this.InputInfo = inputInfo;
            this.OutputInfo = outputInfo;
            this.CreateTime = createTime;
            this.UpdateTime = updateTime;
            this.AccuracyFS = accuracy;
            this.XferFunType = xferFunType;
            this.Repeats = repeats;
            this.ProcessMode = stroke;
            this.CalPoints = points;
        }
    }

    /// <summary>
    /// Instrument whose category is always IPConverter: neither constructor lets the caller choose
    /// it, and each passes the pressure type on to the base.
    /// </summary>
    [ProtoContract]
    public class DIInstrumentIPConverter : DIInstrumentPressure
    {
        public DIInstrumentIPConverter() { }
        /// <summary>
        /// Short form fixes repeats at 1 and stroke at NUpNDown; the deviceId argument goes into
        /// DeviceName.
        /// </summary>
        public DIInstrumentIPConverter(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo
            , DateTime createTime, DateTime updateTime
            , XferFunTypes xferFunType, float[] points, DIPressureType pType)
            : base(id, InstrumentCategory.IPConverter, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, 1, ProcessMode.NUpNDown, points, pType)
        { }
        /// <summary>
        /// Full form forwards repeats and stroke as given.
        /// </summary>
        public DIInstrumentIPConverter(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo
            , DateTime createTime, DateTime updateTime, XferFunTypes xferFunType
            , int repeats, ProcessMode stroke, float[] points, DIPressureType pType)
            : base(id, InstrumentCategory.IPConverter, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, repeats, stroke, points, pType) { }
    }

    /// <summary>
    /// Same layout as the IP converter class, but the category is fixed to ValveOpening.
    /// </summary>
    [ProtoContract]
    public class DIInstrumentValveOpening : DIInstrumentPressure
    {
        public DIInstrumentValveOpening() { }
        public DIInstrumentValveOpening(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo
            , DateTime createTime, DateTime updateTime
            , XferFunTypes xferFunType, float[] points, DIPressureType pType)
            : base(id, InstrumentCategory.ValveOpening, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, 1, ProcessMode.NUpNDown, points, pType)
        { }
        /// <summary>
        /// Full form forwards repeats and stroke unchanged, while the short form above fixes them
        /// at 1 and NUpNDown.
        /// </summary>
        public DIInstrumentValveOpening(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo
            , DateTime createTime, DateTime updateTime, XferFunTypes xferFunType
            , int repeats, ProcessMode stroke, float[] points, DIPressureType pType)
            : base(id, InstrumentCategory.ValveOpening, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, repeats, stroke, points, pType) { }
    }

    /// <summary>
    /// Lightweight summary of an instrument with no ProtoContract, so it is not part of the
    /// protobuf layout. Name and id can be set only in the constructor; Category stays publicly
    /// settable.
    /// </summary>
    public class DIInstrumentBriefInfo
    {
        private string _name;
        public string Name { get { return _name; } private set { _name = value; } }
        private Guid _instrumentId;
        public Guid InstrumentID { get { return _instrumentId; } private set { _instrumentId = value; } }
        private InstrumentCategory _category;
        public InstrumentCategory Category { get { return _category; } set { _category = value; } }

        public DIInstrumentBriefInfo(string name, string guid, InstrumentCategory category)
        {
            this.Name = name;
            // The Guid string constructor throws if the text is null or not a valid Guid format,
            // so a bad id fails construction here rather than later.
            this.InstrumentID = new Guid(guid);
            this.Category = category;
        }
    }
}
