/*
 * Holds filter values for searching instruments: name, serial number, category ids, execution
 * state, creation and update time bounds, and a result limit. Unlike the task and result types, it
 * carries no protobuf-net attributes.
 */
using System;
using System.Collections.Generic;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition
{
    public class DIInstrumentSearchCandition
    {

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _sn;
        public string Sn
        {
            get { return _sn; }
            set { _sn = value; }
        }

        /// <summary>
        /// The category list starts empty rather than null, so callers can add ids directly; the
        /// setter can still replace it with null.
        /// </summary>
        private List<int> _categorys = new List<int>();
        public List<int> Categorys
        {
            get { return _categorys; }
            set { _categorys = value; }
        }

        /// <summary>
        /// Nullable, so null is a third state distinct from true and false.
        /// </summary>
        private bool? _isExecuted;
        public bool? IsExecuted
        {
            get { return _isExecuted; }
            set { _isExecuted = value; }
        }

        /// <summary>
        /// 不包含
        /// </summary>
        private DateTime? _createStartTime;
        public DateTime? CreateStartTime
        {
            get { return _createStartTime; }
            set { _createStartTime = value; }
        }

        /// <summary>
        /// 包含
        /// </summary>
        private DateTime? _createEndTime;
        public DateTime? CreateEndTime
        {
            get { return _createEndTime; }
            set { _createEndTime = value; }
        }

        /// <summary>
        /// 不包含
        /// </summary>
        private DateTime? _updateStartTime;
        public DateTime? UpdateStartTime
        {
            get { return _updateStartTime; }
            set { _updateStartTime = value; }
        }

        /// <summary>
        /// 包含
        /// </summary>
        private DateTime? _updateEndTime;
        public DateTime? UpdateEndTime
        {
            get { return _updateEndTime; }
            set { _updateEndTime = value; }
        }

        /// <summary>
        /// Starts at -1, outside the range of any real item count.
        /// </summary>
        private int _latestCount = -1;
        /// <summary>
        /// 获得最新的 _latestCount 项目
        /// </summary>
        public int LatestCount
        {
            get { return _latestCount; }
            set { _latestCount = value; }
        }
    }
}
