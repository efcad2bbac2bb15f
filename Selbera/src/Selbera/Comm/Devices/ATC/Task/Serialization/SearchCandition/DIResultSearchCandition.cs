/*
 * Carries search filters for stored test results as plain settable properties with no logic. The
 * filters are device name, serial number and categories, test name, result type, operator, a pass
 * flag, an execution time window and a count. The value-type filters are nullable, so each can be
 * left unset instead of taking a default such as false or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.ATC.Task.Types;

namespace Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition
{
    public class DIResultSearchCandition
    {
        #region Properties

        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
            set
            {
                _deviceName = value;
            }
        }
        private string _deviceName;

        public string DeviceSN
        {
            get { return _deviceSN; }
            set { _deviceSN = value; }
        }
        private string _deviceSN;

        public List<Int32> DeviceCategory
        {
            get
            {
                return _deviceCategory;
            }
            set
            {
                _deviceCategory = value;
            }
        }

        /// <summary>
        /// Starts as an empty list rather than null, so callers can Add category codes directly.
        /// The setter stores whatever list it is given by reference, null included.
        /// </summary>
        private List<Int32> _deviceCategory = new List<Int32>();

        public string TestName
        {
            get
            {
                return _testName;
            }
            set
            {
                _testName = value;
            }
        }
        private string _testName;

        public Nullable<TResultType> ResultType
        {
            get
            {
                return _resultType;
            }
            set
            {
                _resultType = value;
            }
        }
        /// <summary>
        /// Held as a nullable enum, so an unset filter is null rather than the enum's first member.
        /// </summary>
        private Nullable<TResultType> _resultType;

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        private string _operator;

        public Nullable<bool> IsPassed
        {
            get
            {
                return _isPassed;
            }
            set
            {
                _isPassed = value;
            }
        }
        private Nullable<bool> _isPassed;

        public Nullable<DateTime> ExecutedStartTime
        {
            get
            {
                return _executedStartTime;
            }
            set
            {
                _executedStartTime = value;
            }
        }
        /// <summary>
        /// The start and end bounds are independent nullable values, and either may be set alone.
        /// </summary>
        private Nullable<DateTime> _executedStartTime;

        public Nullable<DateTime> ExecutedEndTime
        {
            get
            {
                return _executedEndTime;
            }
            set
            {
                _executedEndTime = value;
            }
        }
        private Nullable<DateTime> _executedEndTime;

        public int LatestCount
        {
            get
            {
                return _latestCount;
            }
            set
            {
                _latestCount = value;
            }
        }
        /// <summary>
        /// Starts at -1, so a caller that never sets it passes -1 rather than 0.
        /// </summary>
        private int _latestCount = -1;

        #endregion
    }
}
