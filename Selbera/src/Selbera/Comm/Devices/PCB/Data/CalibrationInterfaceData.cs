using System.Collections.Generic;
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// PointCount is stored separately from CalibrationDataList and is not kept in sync with the
    /// list's count.
    /// </summary>
    public class CalibrationInterfaceData
    {
        /// <summary>
        /// 点数
        /// </summary>
        public int PointCount { get; set; }

        /// <summary>
        /// 温度单位
        /// </summary>
        public Selbera.Domain.Unit TemUnit { get; set; }

        /// <summary>
        /// 校准点集合
        /// </summary>
        public List<CalibrationInterfaceDataItem> CalibrationDataList { get; set; }
    }

    /// <summary>
    /// One row of the interface calibration data. The power and fan values are percentages, and
    /// voltage and current are in V and A.
    /// </summary>
    public class CalibrationInterfaceDataItem
    {
        /// <summary>
        /// 校准点
        /// </summary>
        public double SetPoint { get; set; }
        
        /// <summary>
        /// 差值
        /// </summary>
        public double DifferenceValue { get; set; }
        
        /// <summary>
        /// 标准温度
        /// </summary>
        public double RefTemperature { get; set; }
        
        /// <summary>
        /// Tgrd热电偶温度
        /// </summary>
        public double TgrdTemperature { get; set; }

        /// <summary>
        /// 内部探孔温度
        /// </summary>
        public double InternalTemperature { get; set; }

        /// <summary>
        /// 温度差
        /// </summary>
        public double DifferenceTemperature { get; set; }

        /// <summary>
        /// 环境温度
        /// </summary>
        public double AmbientTemperature { get; set; }

        /// <summary>
        /// Upp上加热器功率(%)
        /// </summary>
        public double UpperPower { get; set; }

        /// <summary>
        /// Low下加热器功率(%)
        /// </summary>
        public double LowerPower { get; set; }

        /// <summary>
        /// Fan风扇转速(%)
        /// </summary>
        public double FanPower { get; set; }

        /// <summary>
        /// 电压(V)
        /// </summary>
        public double Voltage { get; set; }

        /// <summary>
        /// 电流(A)
        /// </summary>
        public double ElectricCurrent { get; set; }
    }
}
