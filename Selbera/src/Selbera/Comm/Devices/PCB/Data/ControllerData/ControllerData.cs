/*
 * Holds controller data as plain property bags with no behaviour: two calibration records, each
 * tagged with a use type, a unit and a timestamp, and a run-time snapshot of readings and outputs.
 * The calibration records keep their per-point values in separate lists. Nothing here creates
 * those lists, so they stay null until set, and nothing ties their lengths to CalPointCount.
 */
using System;
using System.Collections.Generic;
using Selbera.Domain;
namespace Selbera.Comm.Devices.PCB.Data.ControllerData
{
    /// <summary>
    /// A reader that indexes SetPointList or the coefficient lists up to CalPointCount must guard
    /// against null or shorter lists, since the class allocates and checks none of them.
    /// </summary>
    public class ControllerAxialCalData
    {
        /// <summary>
        /// 校准类型
        /// </summary>
        public TypeOfUse DataType { get; set; }

        /// <summary>
        /// 数据单位
        /// </summary>
        public Unit Unit { get; set; }

        /// <summary>
        /// 内部计算参考温度
        /// </summary>
        public double Tair { get; set; }

        /// <summary>
        /// 校准点数
        /// </summary>
        public int CalPointCount { get; set; }

        /// <summary>
        /// 参考点（设定点）
        /// </summary>
        public List<double> SetPointList { get; set; }

        /// <summary>
        ///  制冷系数（O:offset + L:low 补偿）
        /// </summary>
        public List<double> OLList { get; set; }

        /// <summary>
        /// 性能系数（O:offset + M: middle 补偿）
        /// </summary>
        public List<double> OMList { get; set; }

        /// <summary>
        ///  加热系数（O:offset + h:high 补偿）
        /// </summary>
        public List<double> OHList { get; set; }

        /// <summary>
        ///  校准系数
        /// </summary>
        public List<double> KHList { get; set; }

        /// <summary>
        /// 校准时间
        /// </summary>
        public DateTime CalDate { get; set; }
    }

    /// <summary>
    /// TRefList and TintList are null until assigned and may differ in length from each other and
    /// from CalPointCount; CalDate holds DateTime.MinValue when never set.
    /// </summary>
    public class ControllerRefCalData
    {
        /// <summary>
        /// 校准类型
        /// </summary>
        public TypeOfUse DataType { get; set; }

        /// <summary>
        /// 数据单位
        /// </summary>
        public Unit Unit { get; set; }

        /// <summary>
        /// 校准点数
        /// </summary>
        public int CalPointCount { get; set; }

        /// <summary>
        /// 参考点（校准测量温度）
        /// </summary>
        public List<double> TRefList { get; set; }

        /// <summary>
        /// 内部测量温度
        /// </summary>
        public List<double> TintList { get; set; }

        /// <summary>
        /// 校准时间
        /// </summary>
        public DateTime CalDate { get; set; }
    }

    /// <summary>
    /// Flat snapshot with no units attached: every reading is a bare double, and GroupInfo,
    /// ControlMode and MeasureConfiguration stay raw bytes with no enum mapping in this class.
    /// </summary>
    public class ControllerRunData
    {
        public double TickCounter { get; set; }
        public byte GroupInfo { get; set; }
        public byte ControlMode { get; set; }
        public byte MeasureConfiguration { get; set; }
        public double Tint2 { get; set; }
        public double Tint1 { get; set; }

        public double Drint { get; set; }
        public double Tex { get; set; }
        public double DrExt1 { get; set; }
        public double DrExt2 { get; set; }
        public double Tair { get; set; }
        public double Atmos { get; set; }
        public double OutL { get; set; }
        public double OutH { get; set; }
        public double OutM { get; set; }
        public double OutF { get; set; }
        public double AirValveState { get; set; }
        public double FanSpeed { get; set; }
        public double RejectionHeatFanSpeed { get; set; }
        public double Tint0 { get; set; }
        public double V { get; set; }
        public double I { get; set; }
    }
}
