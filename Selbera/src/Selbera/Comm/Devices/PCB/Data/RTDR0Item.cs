namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// The factory and user R0 values for channels 1 and 2.
    /// </summary>
    public class RTDR0Item
    {
       
        /// <summary>
        /// 出厂R0的值
        /// </summary>
        public double Ch1FactoryR0 { get; set; }

        /// <summary>
        /// 厂家通道1 自定义R0的值
        /// </summary>
        public double Ch1UserR0 { get; set; }

        /// <summary>
        /// 厂家通道2 出厂R0的值
        /// </summary>
        public double Ch2FactoryR0 { get; set; }

        /// <summary>
        /// 厂家通道2 自定义R0的值
        /// </summary>
        public double Ch2UserR0 { get; set; }
    }
}
