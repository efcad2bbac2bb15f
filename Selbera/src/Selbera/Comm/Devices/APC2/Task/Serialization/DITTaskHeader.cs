/*
 * Summary record for one task document: identity, descriptive text fields, creation flag,
 * instrument category, timestamps, result count, owning group Guid and a search key, stored with
 * protobuf-net tags 1 to 14. It also implements IDocumentItem, whose read-only Item properties
 * return the stored ID, Name, Category, CreateTime and SN, so a list built from IDocumentItem
 * shows the same data that was serialized. Because the Item properties carry no ProtoMember, they
 * add nothing to the stored form and always reflect the current field values.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 任务头部信息
    /// </summary>
    [ProtoContract]
    public class DITTaskHeader : IDocumentItem
    {
        #region 属性

        private Guid _id;
        /// <summary>
        /// Tags 1 to 14 fix each field's position in stored data; changing one breaks reading
        /// headers written earlier.
        /// </summary>
        [ProtoMember(1)]
        public Guid ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        private string _name;
        [ProtoMember(2)]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        private string _sn;
        /// <summary>
        /// SN, Note, Owner, Location and Model are free text kept as given, null included.
        /// </summary>
        [ProtoMember(3)]
        public string SN
        {
            get { return this._sn; }
            set { this._sn = value; }
        }

        private string _note;
        [ProtoMember(4)]
        public string Note
        {
            get { return this._note; }
            set { this._note = value; }
        }

        private string _owner;
        [ProtoMember(5)]
        public string Owner
        {
            get { return this._owner; }
            set { this._owner = value; }
        }

        private string _location;
        [ProtoMember(6)]
        public string Location
        {
            get { return this._location; }
            set { this._location = value; }
        }

        private string _model;
        [ProtoMember(7)]
        public string Model
        {
            get { return this._model; }
            set { this._model = value; }
        }

        private CreationFlag _creationFlag;
        [ProtoMember(8)]
        public CreationFlag CreationFlag
        {
            get { return this._creationFlag; }
            set { this._creationFlag = value; }
        }

        private InstrumentCategory _category;
        [ProtoMember(9)]
        public InstrumentCategory Category
        {
            get { return this._category; }
            set { this._category = value; }
        }

        private DateTime _createTime;
        [ProtoMember(10)]
        public DateTime CreateTime
        {
            get { return this._createTime; }
            set { this._createTime = value; }
        }

        private DateTime _updateTime;
        [ProtoMember(11)]
        public DateTime UpdateTime
        {
            get { return this._updateTime; }
            set { this._updateTime = value; }
        }

        private int _resultCount;
        /// <summary>
        /// ResultCount is a stored number set by whoever builds the header; nothing in this class
        /// counts results.
        /// </summary>
        [ProtoMember(12)]
        public int ResultCount
        {
            get { return this._resultCount; }
            set { this._resultCount = value; }
        }

        private Guid _groupID;
        /// <summary>
        /// GroupID is stored as given; this class does not check it against any group.
        /// </summary>
        [ProtoMember(13)]
        public Guid GroupID
        {
            get { return this._groupID; }
            set { this._groupID = value; }
        }

        private string _searchKey;
        /// <summary>
        /// SearchKey is not derived from the other fields here; it stays whatever the constructor
        /// or setter put in.
        /// </summary>
        [ProtoMember(14)]
        public string SearchKey
        {
            get { return this._searchKey; }
            set { this._searchKey = value; }
        }

        #endregion

        #region IDocumentItem接口实现

        /// <summary>
        /// 显示在列表头上的编码信息
        /// </summary>
        public Guid ItemID
        {
            // Reads through ID, so changing ID later changes ItemID too.
            get { return this.ID; }
        }

        /// <summary>
        /// 显示在列表头上的名称信息
        /// </summary>
        public string ItemName
        {
            get { return this.Name; }
        }        

        /// <summary>
        /// 显示在列表头上的仪器类别信息
        /// </summary>
        public InstrumentCategory ItemCategory
        {
            get { return this.Category; }
        }

        /// <summary>
        /// 显示在列表头上的文档创建时间
        /// </summary>
        public DateTime ItemCreationTime
        {
            // Maps to CreateTime; UpdateTime has no IDocumentItem counterpart in this class.
            get { return this.CreateTime; }
        }

        /// <summary>
        /// 显示在列表头上的编号信息
        /// </summary>
        public string ItemSN
        {
            get { return this.SN; }
        }

        /// <summary>
        /// 获取该文档的子任务数, 总是为0
        /// </summary>
        public int ItemChildTaskCount
        {
            // A task header reports no children, which sets it apart from a DITGroup, whose counts
            // are stored fields.
            get { return 0; }
        }

        /// <summary>
        /// 获取该文档的子组数, 总是为0
        /// </summary>
        public int ItemChildGroupCount
        {
            get { return 0; }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// Parameterless constructor for protobuf-net; Guid members start as Guid.Empty and
        /// DateTime members as DateTime.MinValue until filled.
        /// </summary>
        public DITTaskHeader() { }

        public DITTaskHeader(Guid id, 
            string name, 
            string sn, 
            string note, 
            string owner, 
            string location, 
            string model, 
            CreationFlag creationFlag, 
            InstrumentCategory category, 
            DateTime createTime, 
            DateTime updateTime, 
            int resultCount, 
            Guid groupID, 
            string searchKey)
        {
            this.ID = id;
            this.Name = name;
            this.SN = sn;
            this.Note = note;
            this.Owner = owner;
            this.Location = location;
            this.Model = model;
            this.CreationFlag = creationFlag;
            this.Category = category;
            this.CreateTime = createTime;
            this.UpdateTime = updateTime;
            this.ResultCount = resultCount;
            this.GroupID = groupID;
            this.SearchKey = searchKey;
        }

        #endregion
    }
}
