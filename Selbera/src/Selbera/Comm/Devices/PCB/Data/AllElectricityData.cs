/*
 * Holds electrical readings and channel settings for the PCB device as plain property bags with no
 * validation. AllElectricityData gathers one ChannelData per channel (CH1 to CH4 and EXT) plus an
 * error code and supply and board readings. ChannelInfoBase and its subclasses describe how a
 * channel is set up: thermocouple and RTD settings share the sensor range of SensorChannelInfo,
 * while switches derive from the base directly. The only computed member is SensorRange, which is
 * rebuilt from the stored bounds and unit on each read.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// The channel properties start as null and stay so until a caller assigns them, so readers
    /// must check each one before use.
    /// </summary>
    public class AllElectricityData
    {

        /// <summary>
        /// 通道1的数据
        /// </summary>
        public ChannelData CH1 { get; set; }
        /// <summary>
        /// 通道2的数据
        /// </summary>
        public ChannelData CH2 { get; set; }
        /// <summary>
        /// 通道3的数据
        /// </summary>
        public ChannelData CH3 { get; set; }
        /// <summary>
        /// 通道4的数据
        /// </summary>
        public ChannelData CH4 { get; set; }
        
        /// <summary>
        /// 通道外
        /// </summary>
        public ChannelData EXT { get; set; }
        
        /// <summary>
        /// 返回异常错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 24伏电压值
        /// </summary>
        public double Volt24Value { get; set; }

        /// <summary>
        /// AD温度值
        /// </summary>
        public double ADTemperature { get; set; }

        /// <summary>
        /// 24伏串口A
        /// </summary>
        public double CH124Value { get; set; }

        /// <summary>
        /// 24伏串口B
        /// </summary>
        public double CH224Value { get; set; }

        /// <summary>
        /// 正2.5伏串口
        /// </summary>
        public double Positive2P5Value { get; set; }
        /// <summary>
        /// 负2.5伏串口
        /// </summary>
        public double Negative2P5Value { get; set; }

        /// <summary>
        /// 正5伏串口
        /// </summary>
        public double Positive5Value { get; set; }
        /// <summary>
        /// 负5伏串口
        /// </summary>
        public double Negative5Value { get; set; }

        /// <summary>
        /// 负5.8伏串口
        /// </summary>
        public double Negative5P8Value { get; set; }
    }

    public partial class ChannelData
    {
        public Selbera.Domain.Unit PVUnit { get; set; }

        /// <summary>
        /// Nullable, so null means no value was given, which keeps it apart from a real reading of
        /// 0.
        /// </summary>
        public double? PV { get; set; }

        public Selbera.Domain.Unit SVUnit { get; set; }

        public double? SV { get; set; }

        public double? TV { get; set; }

        /// <summary>
        /// Extra1 and Extra2 carry no unit of their own and are also null when unset.
        /// </summary>
        public double? Extra1 { get; set; }
        public double ? Extra2 { get; set; }
    }

    public abstract class ChannelInfoBase
    {
        public ElectricityItemType Type { get; set; }
    }

    public class TCChannelInfo : SensorChannelInfo
    {
        public CJCType CJCType { get; set; }

        /// <summary>
        /// 冷端修正值
        /// </summary>
        public double CJCCorrectedValue { get; set; }
    }

    public class RTDChannelInfo : SensorChannelInfo
    {
        /// <summary>
        /// Held as a plain int with no range check, so any count is accepted.
        /// </summary>
        public int WireType { get; set; }
    }

    /// <summary>
    /// Derives from ChannelInfoBase rather than SensorChannelInfo, so a switch channel has no
    /// sensor name, unit or range.
    /// </summary>
    public class SwitchChannelInfo : ChannelInfoBase
    {
        public TemperatureSwitchType SwitchType { get; set; }
        public bool IsUseExternalStandard { get; set; }
    }

    public abstract class SensorChannelInfo : ChannelInfoBase
    {
        public string SensorName { get; set; }
        public Selbera.Domain.Unit Unit { get; set; }
        public double MeausreLowerValue { get; set; }
        public double MeausreUpperValue { get; set; }
        /// <summary>
        /// Builds a new TemperatureRange on every read from MeausreLowerValue, MeausreUpperValue
        /// and Unit, so later changes to them show in the next read; for example bounds -50 and 150
        /// give a range from -50 to 150 in Unit. It has no setter.
        /// </summary>
        public Selbera.Domain.Thermology.TemperatureRange SensorRange
        {
            get { return new Selbera.Domain.Thermology.TemperatureRange(MeausreLowerValue, MeausreUpperValue, Unit); }
        }
    }

    public class MeasureData
    {
        /// <summary>
        /// 按照设定的单位，已经转换好的真值
        /// </summary>
        public double MeasureValue { get; set; }
        /// <summary>
        /// Sensor采样值
        /// </summary>
        public double PrimevalValue { get; set; }
    }
}
