using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Data
{
    using System;
    using Selbera.Comm.Devices.PCB.Task.Types;
    using System.Collections.Generic;
    using Selbera.Domain;

    /// <summary>
    /// 使用这个接口，可以在应用程序里获取到头部信息，正常的数据采样，单位配置等信息
    /// </summary>
    public class AxialCalibrationData
    {
        /// <summary>
        /// 内容的当前项目的单位
        /// </summary>
        public Unit NowProjectUnit { get; set; }
        /// <summary>
        /// 标准块位置高度
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// 环境温度
        /// </summary>
        public double AmbientTemperature { get; set; }
        /// <summary>
        /// 校准次数
        /// </summary>
        public int CalibrationCount { get; set; }

        /// <summary>
        /// 校准数据
        /// </summary>
        public List<CalibrationDataItem> CorrectionDatas { get; set; }


        /// <summary>
        /// Not initialized, so it is DateTime.MinValue until assigned.
        /// </summary>
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// One calibration point. kh and kl keep their lowercase names as they stand.
    /// </summary>
    public class CalibrationDataItem
    {
        /// <summary>
        /// 校准点
        /// </summary>
        public double CalibrationPoint { get; set; }

        /// <summary>
        /// 控制温度差
        /// </summary>
        public double ControlTemperatureDifference { get; set; }
        
        /// <summary>
        /// 上段分度差
        /// </summary>
        public double kh { get; set; }

        /// <summary>
        /// 下段分度差
        /// </summary>
        public double kl { get; set; }
    }
}
