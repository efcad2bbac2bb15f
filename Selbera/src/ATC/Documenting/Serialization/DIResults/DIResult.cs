/*
 * Holds one test result as a protobuf-net contract. It carries run data (version, ids, pass flag,
 * operator, time), the DUT's name, serial and category, and nested components: the DITask that was
 * run, the DUT's DIInstrument, the DIResultData and a list of DIStandard. Each property passes its
 * value straight to a private field with no checks, so the object holds exactly what setters or
 * deserialization put in. The ProtoMember numbers identify each value on the wire. Renaming or
 * moving a property is harmless, but changing or reusing a number stops older stored results from
 * reading correctly.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

using Selbera.Comm.Devices.ATC.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.ATC.Task.Types;
// The category is the PCB family's, as on the DUT instrument (PCB DIInstrument) the result carries.
using InstrumentCategory = Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory;


namespace ATC.Documenting.Serialization.DIResults
{
  /// <summary>
  /// protobuf-net builds instances through the implicit parameterless constructor. Until they are
  /// set or read from the stream, fields keep their defaults: null references, Guid.Empty, false
  /// and 0.
  /// </summary>
  [ProtoContract]
  public class DIResult
  {

    /// <summary>
    /// Unsigned 32-bit, so it can't be negative, and the class never compares or increments it.
    /// </summary>
    [ProtoMember(1)]
    public UInt32 ResultVersion
    {
      get
      {
        return this._ResultVersion;
      }
      set
      {
        this._ResultVersion = value;
      }
    }
    [ProtoMember(2)]
    public Guid Id
    {
      get
      {
        return this._Id;
      }
      set
      {
        this._Id = value;
      }
    }
    [ProtoMember(3)]
    public bool IsPassed
    {
      get
      {
        return this._IsPassed;
      }
      set
      {
        this._IsPassed = value;
      }
    }
    /// <summary>
    /// A single byte, so only values 0 to 255 fit; the setter accepts any of them.
    /// </summary>
    [ProtoMember(4)]
    public Byte ResultType
    {
      get
      {
        return this._ResultType;
      }
      set
      {
        this._ResultType = value;
      }
    }
    /// <summary>
    /// A null string is left out of the stream and comes back as null.
    /// </summary>
    [ProtoMember(5)]
    public string Operator
    {
      get
      {
        return this._Operator;
      }
      set
      {
        this._Operator = value;
      }
    }
    [ProtoMember(6)]
    public DateTime ExecuteDateTime
    {
      get
      {
        return this._ExecuteDateTime;
      }
      set
      {
        this._ExecuteDateTime = value;
      }
    }
    /// <summary>
    /// TaskId is stored apart from Task.Id, and nothing here derives one from the other.
    /// </summary>
    [ProtoMember(7)]
    public Guid TaskId
    {
      get
      {
        return this._taskId;
      }
      set
      {
        this._taskId = value;
      }
    }
    [ProtoMember(8)]
    public Guid DUTId
    {
      get
      {
        return this._DUTId;
      }
      set
      {
        this._DUTId = value;
      }
    }
    [ProtoMember(9)]
    public Guid ExecutionId
    {
      get
      {
        return this._ExecutionId;
      }
      set
      {
        this._ExecutionId = value;
      }
    }
    [ProtoMember(10)]
    public string TaskName
    {
      get
      {
        return this._TaskName;
      }
      set
      {
        this._TaskName = value;
      }
    }
    [ProtoMember(11)]
    public string DUTName
    {
      get
      {
        return this._DUTName;
      }
      set
      {
        this._DUTName = value;
      }
    }
    /// <summary>
    /// DITask also has its own Category, and the two are set independently.
    /// </summary>
    [ProtoMember(12)]
    public InstrumentCategory Category
    {
      get
      {
        return this._category;
      }
      set
      {
        this._category = value;
      }
    }
    [ProtoMember(13)]
    public string DUTSN
    {
      get
      {
        return this._DUTSN;
      }
      set
      {
        this._DUTSN = value;
      }
    }

    /// <summary>
    /// 序列化任务
    /// </summary>
    [ProtoMember(20)]
    public ATC.Documenting.Serialization.DITasks.DITask Task
    {
      get
      {
        return this._Task;
      }
      set
      {
        this._Task = value;
      }
    }

    /// <summary>
    /// Tag 50 is declared before tags 30 and 40, but protobuf-net orders fields by tag, so
    /// declaration position has no effect on the stream.
    /// </summary>
    [ProtoMember(50)]
    public DIInstrument DUTInstrument
    {
      get
      {
        return this._DUTInstrument;
      }
      set
      {
        this._DUTInstrument = value;
      }
    }
    /// <summary>
    /// 结果信息
    /// </summary> 
    [ProtoMember(30)]
    public DIResultData ResultData
    {
      get
      {
        return this._ResultData;
      }
      set
      {
        this._ResultData = value;
      }
    }
    /// <summary>
    /// 结果中包含的标准设备
    /// </summary>
    [ProtoMember(40)]
    public List<DIStandard> Standards
    {
      get
      {
        return this._Standards;
      }
      set
      {
        this._Standards = value;
      }
    }


    private UInt32 _ResultVersion;
    private Guid _Id;
    private bool _IsPassed;
    private Byte _ResultType;
    private string _Operator;
    private DateTime _ExecuteDateTime;
    private Guid _taskId;
    private Guid _DUTId;
    private Guid _ExecutionId;

    //Instrument属性组
    private string _TaskName;
    private string _DUTName;
    private InstrumentCategory _category;
    private string _DUTSN;


    //组件
    private ATC.Documenting.Serialization.DITasks.DITask _Task;
    private DIInstrument _DUTInstrument;
    private DIResultData _ResultData;
    /// <summary>
    /// There is no initializer, so with protobuf-net an empty list writes nothing and comes back as
    /// null after a round trip.
    /// </summary>
    private List<DIStandard> _Standards;
  }
}
