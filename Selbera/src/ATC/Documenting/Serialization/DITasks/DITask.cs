/*
 * Describes a test task as a protobuf-net contract. It holds identity, creation flag and revision,
 * name, notes, create and update times, an executed flag, three UUT strings, the instrument
 * category and a nested DITestInfo with the test settings. DIResult embeds one as its Task member,
 * so this layout is part of every serialized result. Properties pass values straight to fields.
 * The second constructor fills the header fields in one call, while TestInfo is assigned
 * separately.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.ATC.Task.Types;
// The category is the PCB family's, as on the DUT instrument (PCB DIInstrument) the result carries.
using InstrumentCategory = Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory;

namespace ATC.Documenting.Serialization.DITasks
{
	[ProtoContract]
	public class DITask
	{
		/// <summary>任务ID</summary>
    [ProtoMember(1)]
    public Guid Id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		/// <summary>任务建立标志(0-全新标准仪数据，1-建立副本)</summary>
    [ProtoMember(2)]
		public UInt16 CreationFlag
		{
			get
			{
				return this._creationFlag;
			}
			set
			{
				this._creationFlag = value;
			}
		}

    /// <summary>
    /// 任务版本
    /// </summary>
    [ProtoMember(3)]
    public UInt16 TaskRevision
		{
			get
			{
				return this._taskRevision;
			}
			set
			{
				this._taskRevision = value;
			}
		}

		/// <summary>任务名称</summary>
    [ProtoMember(4)]
    public string Name {
      get {
        return this._name;
      }
      set {
        this._name = value;
      }
    }
		/// <summary>任务备注</summary>
    [ProtoMember(5)]
    public string Notes {
			get {
				return this._notes;
			}
			set {
				this._notes = value;
			}
		}
		/// <summary>创建时间</summary>
		[ProtoMember(6)]
    public DateTime CreateTime {
			get {
				return this._createTime;
			}
			set {
				this._createTime = value;
			}
		}
		/// <summary>更新时间</summary>
    [ProtoMember(7)]
    public DateTime UpdateTime {
			get {
				return this._updateTime;
			}
			set {
				this._updateTime = value;
			}
		}

		/// <summary>是否被执行过</summary>
    [ProtoMember(8)]
    public bool IsExecuted {
			get {
				return this._isExecuted;
			}
			set {
				this._isExecuted = value;
			}
		}
		/// <summary>超长度字符串保存UUT防止信息更新</summary>
    [ProtoMember(9)]
    public string UutNames {
			get {
				return this._uutNames;
			}
			set {
				this._uutNames = value;
			}
		}
		/// <summary>超长度字符串保存UUT防止信息更新</summary>
    [ProtoMember(10)]
    public string UutSNs {
			get {
				return this._uutSNs;
			}
			set {
				this._uutSNs = value;
			}
		}
		/// <summary>超长度字符串保存UUT防止信息更新</summary>
    [ProtoMember(11)]
    public string UutIDs {
			// The three UUT strings are independent fields; nothing here splits them or keeps
			// their entries aligned.
			get {
				return this._uutIDs;
			}
			set {
				this._uutIDs = value;
			}
		}

    /// <summary>
    /// IsRequired makes protobuf-net write the category even when it is the enum's zero value,
    /// which would otherwise be left out as a default.
    /// </summary>
    [ProtoMember(12,IsRequired = true)]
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


    /// <summary>
    /// TestInfo has no initializer, so it is null on new tasks and on tasks read from data without
    /// tag 20.
    /// </summary>
    [ProtoMember(20)]
    public DITestInfo TestInfo
    {
      get
      {
        return this._testInfo;
      }
      set
      {
        this._testInfo = value;
      }
    }
		private Guid _id;
		private UInt16 _creationFlag;
		/// <summary>版本号</summary>
		private UInt16 _taskRevision = 1;
		private string _name;
    private string _notes;
  	private DateTime _createTime;
  	private DateTime _updateTime;
  	private bool _isExecuted = false;
  	private string _uutNames;
  	private string _uutSNs;
    private string _uutIDs;

    private InstrumentCategory _category;
    private DITestInfo _testInfo;


		/// <summary>
		/// protobuf-net creates instances through this constructor before applying stream values.
		/// Field initializers run here, so TaskRevision starts at 1.
		/// </summary>
		public DITask()
		{
		}

		/// <summary>
		/// Sets every serialized member except TaskRevision, which keeps its initial 1, and
		/// TestInfo, which stays null. The setters do no checking, so the order of the assignments
		/// doesn't matter.
		/// </summary>
		public DITask(
		    Guid id,
		    UInt16 creationFlag,
		    string name,
		    string notes,
		    DateTime createTime,
		    DateTime updateTime,
		    bool isExecute,
            string uutNames,
		    string uutSNs,
            string uutIds,
            InstrumentCategory category)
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
