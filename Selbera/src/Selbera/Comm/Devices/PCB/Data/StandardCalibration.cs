namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// 标准温度计校准数据
    /// </summary>
    public class StandardCalibration
    {
        /// <summary>
        /// 标准温度计显示值
        /// </summary>
        public double point { get; set; }

        /// <summary>
        /// 标准温度计EMF
        /// </summary>
        public double value { get; set; }
    }
}
