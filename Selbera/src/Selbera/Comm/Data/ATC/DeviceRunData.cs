/*
 * Holds one set of device run values as auto-properties with no logic. These are a tick counter,
 * three byte fields and readings as doubles.
 */
namespace Selbera.Comm.Data.ATC
{
    /// <summary>
    /// 仪器运行数据类，用户界面显示数据的内存中的数据结构。
    /// </summary>
    public class DeviceRunData
    {
        public double TickCounter { get; set; }

        /// <summary>
        /// GroupInfo, ControlMode and MeasureConfiguration are bytes, so they hold 0 to 255, unlike
        /// ControllerRunInfo's strings. The class stores them without interpreting any value.
        /// </summary>
        public byte GroupInfo { get; set; }

        public byte ControlMode { get; set; }

        public byte MeasureConfiguration { get; set; }

        public double Tint2 { get; set; }

        public double Tint1 { get; set; }

        public double Drint { get; set; }

        public double Tex { get; set; }

        public double DrExt { get; set; }

        public double Tair { get; set; }

        public double Atmos { get; set; }

        public double OutL { get; set; }

        public double OutH { get; set; }

        public double OutF { get; set; }

        public double AirValveState { get; set; }

        public double FanSpeed { get; set; }

        public double Tint0 { get; set; }

        public double DT0 { get; set; }

        public double V { get; set; }

        public double I { get; set; }
    }
}
