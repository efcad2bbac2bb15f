/*
 * Holds filter values for searching test results: device name, serial number and category ids,
 * test name, result type, operator, pass state, an execution time window and a result limit. Like
 * the other search condition classes, it has no protobuf-net attributes.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition
{
    public class DIResultSearchCandition
    {
        private string _deviceName;
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        private string _deviceSN;
        public string DeviceSN
        {
            get { return _deviceSN; }
            set { _deviceSN = value; }
        }

        /// <summary>
        /// Starts as an empty list of int category ids, not null.
        /// </summary>
        private List<int> _deviceCategory = new List<int>();
        public List<int> DeviceCategory
        {
            get { return _deviceCategory; }
            set { _deviceCategory = value; }
        }

        private string _testName;
        //测试名称（任务名）
        public string TestName
        {
            get { return _testName; }
            set { _testName = value; }
        }

        /// <summary>
        /// Nullable enum, so null is distinct from every TResultType value.
        /// </summary>
        private TResultType? _resultType;
        //结果类型
        public TResultType? ResultType
        {
            get { return _resultType; }
            set { _resultType = value; }
        }

        private string _operator;
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Three-state: null, true or false.
        /// </summary>
        private bool? _isPassed;
        public bool? IsPassed
        {
            get { return _isPassed; }
            set { _isPassed = value; }
        }


        /// <summary>
        /// 不包含
        /// </summary>
        private DateTime? _executedStartTime;
        /// <summary>
        /// Both ends of the execution window are nullable, so either one can be left unset
        /// independently.
        /// </summary>
        public DateTime? ExecutedStartTime
        {
            get { return _executedStartTime; }
            set { _executedStartTime = value; }
        }

        /// <summary>
        /// 包含
        /// </summary>
        private DateTime? _executedEndTime;
        public DateTime? ExecutedEndTime
        {
            get { return _executedEndTime; }
            set { _executedEndTime = value; }
        }

        /// <summary>
        /// Defaults to -1, which no real item count can equal.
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
