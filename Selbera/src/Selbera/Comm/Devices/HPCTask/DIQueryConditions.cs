/*
 * Plain value holders used to describe instrument and result lookups, with no serialization
 * attributes. DIQueryInstumentConditions carries categories, creation and update date bounds, a
 * count and an optional creation-flag filter. DIQueryResultConditions carries a result type,
 * execution date bounds, a pass state, operator names and a count. DIResultBriefInfo pairs a
 * result id with its instrument id. Date bounds are kept as strings, and the DateTime constructors
 * turn them into "yyyy/MM/dd" text, so callers may pass either form.
 */
using System;
using System.Collections.Generic;
using Selbera.Domain;
using ProtoBuf; 
using Selbera.Comm.Data.Common; 

namespace Selbera.Comm.Devices.HPCTask
{
    public class DIQueryInstumentConditions
    {
        private List<InstrumentCategory> _category;
        /// <summary>
        /// Date bounds are strings, and nothing here parses or validates them; whatever text a
        /// caller passes is kept as is.
        /// </summary>
        private string _createStartTime;  
        private string _createEndTime;
        private string _updateStartTime;
        private string _updateEndTime;
        /// <summary>
        /// LatestCount is stored without a range check; the parameterless constructor leaves it at
        /// 0.
        /// </summary>
        private int _latestCount;
        /// <summary>
        /// The six-argument constructors do not touch these two fields, so they keep false and
        /// Local; only the eight-argument form sets them.
        /// </summary>
        private bool _CreationFlagEnable = false;
        private TaskCreationFlags _CreationFlag = TaskCreationFlags.Local;

        public List<InstrumentCategory> Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public string CreateStartTime
        {
            get { return _createStartTime; }
            set { _createStartTime = value; }
        }

        public string CreateEndTime
        {
            get { return _createEndTime; }
            set { _createEndTime = value; }
        }

        public string UpdateStartTime
        {
            get { return _updateStartTime; }
            set { _updateStartTime = value; }
        }

        public string UpdateEndTime
        {
            get { return _updateEndTime; }
            set { _updateEndTime = value; }
        }

        public int LatestCount
        {
            get { return _latestCount; }
            set { _latestCount = value; }
        }

        public bool CreationFlagEnable
        {
            get { return _CreationFlagEnable; }
            set { _CreationFlagEnable = value; }
        }

        public TaskCreationFlags CreationFlag
        {
            get { return _CreationFlag; }
            set { _CreationFlag = value; }
        }

        /// <summary>
        /// The only constructor that sets the creation-flag filter; the category list is stored by
        /// reference, not copied.
        /// </summary>
        public DIQueryInstumentConditions(List<InstrumentCategory> category, string createStartTime, string createEndTime, string updateStartTime, string updateEndTime, int latestCount, bool creationFlagEnable, TaskCreationFlags creationFlag)
        {
            Category = category;
            CreateStartTime = createStartTime;
            CreateEndTime = createEndTime;
            UpdateStartTime = updateStartTime;
            UpdateEndTime = updateEndTime;
            LatestCount = latestCount;
            CreationFlagEnable = creationFlagEnable;
            CreationFlag = creationFlag;

        }

        public DIQueryInstumentConditions(List<InstrumentCategory> category, string createStartTime, string createEndTime, string updateStartTime, string updateEndTime, int latestCount)
        {
            Category = category;
            CreateStartTime = createStartTime;
            CreateEndTime = createEndTime;
            UpdateStartTime = updateStartTime;
            UpdateEndTime = updateEndTime;
            LatestCount = latestCount;
        }

        /// <summary>
        /// Each DateTime is reduced to its date with the custom format "yyyy/MM/dd", so the time of
        /// day is lost. In that format "/" stands for the current culture's date separator, so
        /// under some cultures the text contains another character instead.
        /// </summary>
        public DIQueryInstumentConditions(List<InstrumentCategory> category, DateTime createStartTime, DateTime createEndTime, DateTime updateStartTime, DateTime updateEndTime, int latestCount)
        {
            Category = category;
            CreateStartTime = createStartTime.ToString("yyyy/MM/dd");
            CreateEndTime = createEndTime.ToString("yyyy/MM/dd");
            UpdateStartTime = updateStartTime.ToString("yyyy/MM/dd");
            UpdateEndTime = updateEndTime.ToString("yyyy/MM/dd");
            LatestCount = latestCount;
        }

        /// <summary>
        /// Leaves Category and every date string null and LatestCount 0.
        /// </summary>
        public DIQueryInstumentConditions()
        { }
    }

    public class DIQueryResultConditions
    {
        private TaskResultTypes _resultType;
        private int _latestCount;
        private IsPassedType _isPassed;
        /// <summary>
        /// The operators array is stored by reference, and null or empty is accepted.
        /// </summary>
        private string[] _operators;
        /// <summary>
        /// Kept as strings like the instrument bounds. This class has no parameterless constructor,
        /// so every instance comes from one of the two constructors below.
        /// </summary>
        private string _executeDateStratTime;  
        private string _executeDateEndTime;

        public TaskResultTypes ResultType
        {
            get { return _resultType; }
            set { _resultType = value; }
        }

        public int LatestCount
        {
            get { return _latestCount; }
            set { _latestCount = value; }
        }

        public IsPassedType IsPassed
        {
            get { return _isPassed; }
            set { _isPassed = value; }
        }

        public string[] Operators
        {
            get { return _operators; }
            set { _operators = value; }
        }

        public string ExecuteDateStartTime
        {
            get { return _executeDateStratTime; }
            set { _executeDateStratTime = value; }
        }

        public string ExecuteDateEndTime
        {
            get { return _executeDateEndTime; }
            set { _executeDateEndTime = value; }
        }


        public DIQueryResultConditions(TaskResultTypes resultType,string executeDateStratTime, string executeDateEndTime, IsPassedType isPassed,  string[] operators, int latestCount)
        {
            ResultType = resultType;
            ExecuteDateEndTime=executeDateEndTime;
            ExecuteDateStartTime = executeDateStratTime;
            IsPassed = isPassed;
            LatestCount = latestCount;
            Operators = operators;
        }

        /// <summary>
        /// Uses the same culture-dependent "yyyy/MM/dd" conversion as the instrument query. Start
        /// and end are not compared, so a start after the end is kept as given.
        /// </summary>
        public DIQueryResultConditions(TaskResultTypes resultType, DateTime executeDateStratTime, DateTime executeDateEndTime, IsPassedType isPassed,  string[] operators, int latestCount)
        {
            ResultType = resultType;
            ExecuteDateEndTime = executeDateEndTime.ToString("yyyy/MM/dd");
            ExecuteDateStartTime = executeDateStratTime.ToString("yyyy/MM/dd");
            IsPassed = isPassed;
            LatestCount = latestCount;
            Operators = operators;

        }
    }

    public class DIResultBriefInfo
    {
        private Guid _resultID;
        private Guid _instrumentID;

        public Guid ResultID
        {
            get { return _resultID;}
            set { _resultID = value; }
        }

        public Guid InstrumentID
        {
            get { return _instrumentID; }
            set { _instrumentID = value; }
        }

        /// <summary>
        /// new Guid(string) accepts the standard Guid text forms. Null throws ArgumentNullException
        /// and malformed text throws FormatException, so a bad instrument id fails construction
        /// even after ResultID was parsed.
        /// </summary>
        public DIResultBriefInfo(string resultID, string instrumentID)
        {
            ResultID = new Guid(resultID);
            InstrumentID = new Guid(instrumentID);
        }

        public DIResultBriefInfo(Guid resultID, Guid instrumentID)
        {
            ResultID = resultID;
            InstrumentID = instrumentID;
        }

        /// <summary>
        /// Both ids stay Guid.Empty.
        /// </summary>
        public DIResultBriefInfo()
        { }

    }
}
