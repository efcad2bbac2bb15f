/*
 * Holds filter values for searching tasks: task name, device name and serial number, execution
 * state, creation and update time windows, and a result limit. Only Name starts as an empty
 * string; DeviceName and DeviceSN start null, so code reading them must handle both empty and
 * null.
 */
using System;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition
{
    //查找任务的条件
    public class DITaskSearchCandition
    {        
        //任务名
        private string _name = string.Empty;
        /// <summary>
        /// The setter accepts null, so the empty-string initializer does not guarantee a non-null
        /// value.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _deviceName;
        //被测件名称
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        private string _deviceSN;
        //被测件序列号
        public string DeviceSN
        {
            get { return _deviceSN; }
            set { _deviceSN = value; }
        }

        /// <summary>
        /// Nullable flag, so null stands apart from both true and false.
        /// </summary>
        private bool? _isExecuted;
        public bool? IsExecuted
        {
            get { return _isExecuted; }
            set { _isExecuted = value; }
        }

        /// <summary>
        /// 创建时间--起始时间--不包括
        /// </summary>
        private DateTime? _createStartTime;
        /// <summary>
        /// Each time bound is a nullable DateTime, so one end of a window can be set without the
        /// other.
        /// </summary>
        public DateTime? CreateStartTime
        {
            get { return _createStartTime; }
            set { _createStartTime = value; }
        }

        /// <summary>
        /// 创建时间--终止时间--包括
        /// </summary>
        private DateTime? _createEndTime;
        public DateTime? CreateEndTime
        {
            get { return _createEndTime; }
            set { _createEndTime = value; }
        }

        /// <summary>
        /// 修改时间--起始时间--不包含
        /// </summary>
        private DateTime? _updateStartTime;
        public DateTime? UpdateStartTime
        {
            get { return _updateStartTime; }
            set { _updateStartTime = value; }
        }

        /// <summary>
        /// 修改时间--终止时间--包含
        /// </summary>
        private DateTime? _updateEndTime;
        public DateTime? UpdateEndTime
        {
            get { return _updateEndTime; }
            set { _updateEndTime = value; }
        }

        /// <summary>
        /// Starts at -1, below any real item count.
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
