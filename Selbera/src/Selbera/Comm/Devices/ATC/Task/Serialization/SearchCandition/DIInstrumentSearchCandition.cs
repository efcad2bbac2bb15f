/*
 * Holds filter values for searching instruments: name, serial number, category codes, an executed
 * flag, creation and update time windows, and a count. Each property is a plain field-backed
 * accessor with no validation. The value-type filters are nullable, so they can stay unset instead
 * of taking defaults such as false or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition
{
    public class DIInstrumentSearchCandition
    {
        #region Properties

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        private string _name;

        public string Sn
        {
            get
            {
                return _sn;
            }
            set
            {
                _sn = value;
            }
        }
        private string _sn;

        public List<Int32> Categorys
        {
            get
            {
                return _categorys;
            }
            set
            {
                _categorys = value;
            }
        }
        /// <summary>
        /// Starts as an empty list, so Add works on a new instance. Assigning through the setter
        /// replaces it by reference, and null is accepted.
        /// </summary>
        private List<int> _categorys = new List<int>();

        public Nullable<bool> IsExecuted
        {
            get
            {
                return _isExecuted;
            }
            set
            {
                _isExecuted = value;
            }
        }
        /// <summary>
        /// Being nullable, the flag has three states: null, true or false.
        /// </summary>
        private Nullable<bool> _isExecuted;

        public Nullable<DateTime> CreateStartTime
        {
            get
            {
                return _createStartTime;
            }
            set
            {
                _createStartTime = value;
            }
        }
        /// <summary>
        /// The creation and update bounds are four separate nullable values, and any subset of them
        /// may be set.
        /// </summary>
        private Nullable<DateTime> _createStartTime;

        public Nullable<DateTime> CreateEndTime
        {
            get
            {
                return _createEndTime;
            }
            set
            {
                _createEndTime = value;
            }
        }
        private Nullable<DateTime> _createEndTime;

        public Nullable<DateTime> UpdateStartTime
        {
            get
            {
                return _updateStartTime;
            }
            set
            {
                _updateStartTime = value;
            }
        }
        private Nullable<DateTime> _updateStartTime;

        public Nullable<DateTime> UpdateEndTime
        {
            get
            {
                return _updateEndTime;
            }
            set
            {
                _updateEndTime = value;
            }
        }

        private Nullable<DateTime> _updateEndTime;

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
        /// Defaults to -1, so an instance whose count was never set carries -1 rather than 0.
        /// </summary>
        private int _latestCount = -1;

        #endregion
    }
}
