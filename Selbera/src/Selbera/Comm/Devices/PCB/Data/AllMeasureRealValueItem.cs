using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// Final and original values for each channel, plus supply diagnostics. Only Ch1 carries the
    /// cold-junction values and the timestamp.
    /// </summary>
    public class AllMeasureRealValueItem
    {
        /// <summary>
        /// 状态值
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 通道1的终值
        /// </summary>
        public double Ch1FinalValue { get; set; }

        /// <summary>
        /// 通道1的原值
        /// </summary>
        public double Ch1OriginalValue { get; set; }

        /// <summary>
        /// 冷端结束时的终值
        /// </summary>
        public double Ch1CoolEndFinalValue { get; set; }

        /// <summary>
        /// 冷端结束时的原值
        /// </summary>
        public double Ch1CoolEndOriginalValue { get; set; }

        /// <summary>
        /// 是用来保存采样时在列表上的时间轴
        /// </summary>
        public double Ch1SampleTimestampValue { get; set; }

        /// <summary>
        /// 通道2的终值
        /// </summary>
        public double Ch2FinalValue { get; set; }

        /// <summary>
        /// 通道2的原值
        /// </summary>
        public double Ch2OriginalValue { get; set; }

        /// <summary>
        /// 通道3的终值
        /// </summary>
        public double Ch3FinalValue { get; set; }

        /// <summary>
        /// 通道3的原值
        /// </summary>
        public double Ch3OriginalValue { get; set; }

        /// <summary>
        /// 通道4的终值
        /// </summary>
        public double Ch4FinalValue { get; set; }

        /// <summary>
        /// 通道4的原值
        /// </summary>
        public double Ch4OriginalValue { get; set; }

        /// <summary>
        /// 通道5的终值
        /// </summary>
        public double Ch5FinalValue { get; set; }

        /// <summary>
        /// 通道5的原值
        /// </summary>
        public double Ch5OriginalValue { get; set; }

        /// <summary>
        /// 多路通道1的终值
        /// </summary>
        public double ChACoolEndFinalValue { get; set; }

        /// <summary>
        /// 多路通道1的原值
        /// </summary>
        public double ChACoolEndOriginalValue { get; set; }

        /// <summary>
        /// 多路通道2的终值
        /// </summary>
        public double ChBCoolEndFinalValue { get; set; }

        /// <summary>
        /// 多路通道2的原值
        /// </summary>
        public double ChBCoolEndOriginalValue { get; set; }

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
        public double PlankTemP { get; set; }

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
