using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// Digitized values for each input, together with their raw originals. EXT and Ch1 to Ch4 each
    /// have a main value and a cold-junction value.
    /// </summary>
    public class AllMeasureValueItem
    {
        /// <summary>
        /// 表示电测端外部输入的电信号经模数转换后对应数字量
        /// </summary>
        public double EXTElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测外部输入对应的原始书数字量
        /// </summary>
        public double EXTElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测端外部输入的冷端的电信号经模数转换后对应数字量
        /// </summary>
        public double EXTCoolJunctionElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测外部输入的冷端对应的原始书数字量
        /// </summary>
        public double EXTCoolJunctionElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道1输入的电信号经模数转换后对应数字量
        /// </summary>
        public double Ch1ElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道1输入对应的原始数字量
        /// </summary>
        public double Ch1ElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测端探头通道1输入的冷端的电信号经模数转换后对应的数字量
        /// </summary>
        public double Ch1CoolJunctionElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道1的输入冷端对应的原始数字量
        /// </summary>
        public double Ch1CoolJunctionElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测端探头通道2输入的电信号经模数转换后对应的数字量
        /// </summary>
        public double Ch2ElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道2输入对应的原始数字量
        /// </summary>
        public double Ch2ElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道2的冷端输入的电信号经模数转换后对应的数字量
        /// </summary>
        public double Ch2CoolJunctionElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道2输入对应的原始数字量
        /// </summary>
        public double Ch2CoolJunctionElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测端探头通道3输入的电信号经模数转换后对应的数字量
        /// </summary>
        public double Ch3ElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道3输入对应的原始数字量
        /// </summary>
        public double Ch3ElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道3输入的冷端对应的电信号经模数转换后对应的数字量
        /// </summary>
        public double Ch3CoolJunctionElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道3输入对应的原始数字量
        /// </summary>
        public double Ch3CoolJunctionElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测端探头通道4输入的电信号经模数转换后对应的数字量
        /// </summary>
        public double Ch4ElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道4原始对应的原始数字量
        /// </summary>
        public double Ch4ElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道4的冷端的电信号经模数转换后对应的数字量
        /// </summary>
        public double Ch4CoolJunctionElectricSignalValue { get; set; }

        /// <summary>
        /// 表示电测探头通道4输入对应的原始数字量
        /// </summary>
        public double Ch4CoolJunctionElectricSignalOriginalValue { get; set; }

        /// <summary>
        /// 设备异常状态
        /// </summary>
        public ElectricException Exception { get; set; }

        /// <summary>
        /// 24伏电压
        /// </summary>
        public double Total24V { get; set; }

        /// <summary>
        /// 块温
        /// </summary>
        public double TemPAD { get; set; }

        /// <summary>
        /// 通道2 24伏
        /// </summary>
        public double Ch2_24V { get; set; }

        /// <summary>
        /// 通道3的 24伏
        /// </summary>
        public double Ch3_24V { get; set; }

        /// <summary>
        /// 正2.05电压
        /// </summary>
        public double Positive205V { get; set; }

        /// <summary>
        /// 负2.05电压
        /// </summary>
        public double Negative205V { get; set; }

        /// <summary>
        /// 正5V电压
        /// </summary>
        public double Positive5V { get; set; }

        /// <summary>
        /// 负5V电压
        /// </summary>
        public double Negative5V { get; set; }

        /// <summary>
        /// 负5.8V电压
        /// </summary>
        public double Total508V { get; set; }
    }
}
