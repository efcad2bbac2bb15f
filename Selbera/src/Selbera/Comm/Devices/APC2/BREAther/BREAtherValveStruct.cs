/*
 * Holds one breather valve test record as plain settable properties, with the inhale and exhale
 * opening pressures kept as PointArray value lists beside their averages, targets, errors and
 * tolerances. Both classes are marked Serializable because binary serialization of the record also
 * needs the nested PointArray type to be serializable.
 */
using System;

namespace Selbera.Comm.Devices.APC2.BREAther
{
    /// <summary>
    /// 呼吸阀测试记录（数据管理器类型 BreatherValveData）：DATamanager:INFo? 的回复为其JSON。
    /// 成员为006（apcaInstrument）所读取的。
    /// </summary>
    [Serializable]
    public class BREAtherValveStruct
    {
        public string Guid { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string Sn { get; set; }
        /// <summary>操作员</summary>
        public string Ope { get; set; }
        public string TestNotes { get; set; }
        /// <summary>
        /// The start time is kept as the text it arrives in, not parsed into a DateTime.
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>阀门类型（导出时写入BaseInfo表）</summary>
        public string type { get; set; }
        /// <summary>0 呼气，1 吸气，2 呼气与吸气</summary>
        public int ValveType { get; set; }
        public string UnitName { get; set; }
        /// <summary>吸气各周期的开启压力</summary>
        public PointArray InPointArray { get; set; }
        /// <summary>呼气各周期的开启压力</summary>
        public PointArray OutPointArray { get; set; }
        /// <summary>
        /// The In and Out figures form parallel pairs, matching InPointArray and OutPointArray.
        /// </summary>
        public double AverageIn { get; set; }
        public double AverageOut { get; set; }
        public double TargetIn { get; set; }
        public double TargetOut { get; set; }
        public double ErrorIn { get; set; }
        public double ErrorOut { get; set; }
        public double ToleranceIn { get; set; }
        public double ToleranceOut { get; set; }
    }

    /// <summary>
    /// 一组测量值。
    /// </summary>
    [Serializable]
    public class PointArray
    {
        /// <summary>
        /// The array stays null until it is set.
        /// </summary>
        public double[] values { get; set; }
    }
}
