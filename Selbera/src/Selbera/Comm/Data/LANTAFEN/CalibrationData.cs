/*
 * Two plain data holders for calibration, with no logic of their own. CalibrationData records one
 * finished calibration: the engineering unit, how many points were taken, the reference values and
 * the electrical readings at those points, and when it finished. CalibrationResult reports the
 * outcome of a calibration step: an error code, the mode, function and range used, the finish
 * state and the value before the operation. Each property simply reads or writes its private
 * backing field.
 */
using System;
using Selbera.Domain;
using System.Collections.Generic;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    /// 生成标定命令返回信息类
    /// </summary>
    public class CalibrationData
    {
        #region 属性成员...
        private Unit _CurrentUnit;
        /// <summary>
        ///  标定数据的当前工程单位   
        /// </summary>
        public Unit CurrentUnit
        {
            get { return _CurrentUnit; }
            set { _CurrentUnit = value; }
        }

        /// <summary>
        /// Nothing ties this count to the lengths of RefValueList or CalibrationPointList, so
        /// callers must keep them consistent themselves.
        /// </summary>
        private int _CalibrationPointCount;
        /// <summary>
        ///  标定点数
        /// </summary>
        public int CalibrationPointCount
        {
            get { return _CalibrationPointCount; }
            set { _CalibrationPointCount = value; }
        }

        /// <summary>
        /// Null until assigned; the setter stores the caller's list reference, so later changes to
        /// that list show through here.
        /// </summary>
        private List<double> _RefValueList;
        /// <summary>
        ///  标准器值（工程单位值）列表
        /// </summary>
        public List<double> RefValueList
        {
            get { return _RefValueList; }
            set { _RefValueList = value; }
        }

        private List<double> _CalibrationPointList;
        /// <summary>
        ///  标定点电信号读数列表（工程单位值）
        /// </summary>
        public List<double> CalibrationPointList
        {
            get { return _CalibrationPointList; }
            set { _CalibrationPointList = value; }
        }

        /// <summary>
        /// Holds DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _CalibrationDateTime;
        /// <summary>
        /// 标定完成时间
        /// </summary>
        public DateTime CalibrationDateTime
        {
            get { return _CalibrationDateTime; }
            set { _CalibrationDateTime = value; }
        }
        #endregion
    }

    /// <summary>
    /// Calibration outcome; CalibrationFinishSate and CalibrationSate keep their names as declared.
    /// </summary>
    public class CalibrationResult
    {
        private string _ErrorCode;
        /// <summary>
        /// 当前标定错误码
        /// </summary>
        public string ErrorCode
        {
            get { return _ErrorCode; }
            set { _ErrorCode = value; }
        }

        private CalScanMode _CalibrationMode;
        /// <summary>
        /// 当前标定模式
        /// </summary>
        public CalScanMode CalibrationMode
        {
            get { return _CalibrationMode; }
            set { _CalibrationMode = value; }
        }

        private CalScanFunction _CalibrationFunction;
        /// <summary>
        /// 当前标定类型
        /// </summary>
        public CalScanFunction CalibrationFunction
        {
            get { return _CalibrationFunction; }
            set { _CalibrationFunction = value; }
        }

        private CalScanRange _CalibrationRange;
        /// <summary>
        /// 量程
        /// </summary>
        public CalScanRange CalibrationRange
        {
            get { return _CalibrationRange; }
            set { _CalibrationRange = value; }
        }

        private CalibrationSate _CalibrationFinishSate;
        /// <summary>
        /// 标定完成状态
        /// </summary>
        public CalibrationSate CalibrationFinishSate
        {
            get { return _CalibrationFinishSate; }
            set { _CalibrationFinishSate = value; }
        }

        /// <summary>
        /// Stays 0 until assigned.
        /// </summary>
        private double _OriginalValue;
        /// <summary>
        /// 操作之前值
        /// </summary>
        public double OriginalValue
        {
            get { return _OriginalValue; }
            set { _OriginalValue = value; }
        }
    }
}
