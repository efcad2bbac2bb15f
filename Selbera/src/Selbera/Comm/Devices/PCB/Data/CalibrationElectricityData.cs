namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// Adds the point temperature, height and Kh coefficient to the manufacturer calibration data.
    /// </summary>
    public class CalibrationElectricityData : ManufacturerElectricityCalibrationData
    {
        /// <summary>
        /// 测量点温度
        /// </summary>
        public double Temp { get; set; }

        /// <summary>
        /// 光学高度
        /// </summary>
        public double OptHeight { get; set; }

        /// <summary>
        /// 档差系数
        /// </summary>
        public double Kh { get; set; }
    }
}
