namespace Selbera.Comm.Devices.ATC.Task.Serialization
{
    /// <summary>
    /// 仅用在LogService
    /// </summary>
    public enum DIUnitType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// 压力
        /// </summary>
        Pressure = 1,

        /// <summary>
        /// 温度
        /// </summary>
        Temperature = 2,

        /// <summary>
        /// 电流
        /// </summary>
        Current = 11,

        /// <summary>
        /// 电压
        /// </summary>
        Voltage = 12,

        /// <summary>
        /// 电阻
        /// </summary>
        Resistance = 13,

        /// <summary>
        /// 文字
        /// </summary>
        Textual = 100
    }
}
