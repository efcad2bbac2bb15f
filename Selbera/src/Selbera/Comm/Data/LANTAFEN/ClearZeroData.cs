/*
 * Plain holder for a zero-clearing point set up by the hardware: the engineering unit in force,
 * the engineering-unit value when zeroing was established, and when it happened. Each property
 * just reads or writes its private field.
 */
using System;
using Selbera.Domain;
using Selbera.Comm.Common;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    ///     硬件建立的清零数据
    /// </summary>
    public class ClearZeroData
    {
        #region 属性成员...
        private Unit _CurrentUnit;
        /// <summary>
        ///  清零数据的当前工程单位   
        /// </summary>
        public Unit CurrentUnit
        {
            get { return _CurrentUnit; }
            set { _CurrentUnit = value; }
        }

        private double _ClearZeroValue;
        /// <summary>
        /// 建立清零操作时的工程单位值
        /// </summary>
        public double ClearZeroValue
        {
            get { return _ClearZeroValue; }
            set { _ClearZeroValue = value; }
        }

        /// <summary>
        /// Holds DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _ClearZeroDateTime;
        /// <summary>
        /// 建立清零操作的时间
        /// </summary>
        public DateTime ClearZeroDateTime
        {
            get { return _ClearZeroDateTime; }
            set { _ClearZeroDateTime = value; }
        }
        #endregion
    }
}
