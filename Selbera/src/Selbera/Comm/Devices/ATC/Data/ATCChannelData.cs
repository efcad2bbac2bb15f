using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;

namespace Selbera.Comm.Devices.ATC.Data
{
    // The ATC's channel data, written from its callers in ATCBase and ElectricBoard. The PCB family
    // has classes of the same names with other members (PCB.Data); the ATC reads its own layout.

    /// <summary>
    /// A thermocouple channel's profile (SENSe:ELECtricity:TCCHannel).
    /// </summary>
    public class TCChannelInfo
    {
        public ElectricityItemType Type { get; set; }
        public Unit Unit { get; set; }
        public double MeausreLowerValue { get; set; }
        public double MeausreUpperValue { get; set; }
        public string SensorName { get; set; }
        public CJCType CJCType { get; set; }
        public double CJCCorrectedValue { get; set; }
    }

    /// <summary>
    /// An RTD channel's profile (SENSe:ELECtricity:RTDCHannel) or, from SENSe:ElECtricity:CHINfo, its wire count.
    /// </summary>
    public class RTDChannelInfo
    {
        public RTDChannelInfo()
        {
        }

        public RTDChannelInfo(int wireType)
        {
            WireType = wireType;
        }

        public ElectricityItemType Type { get; set; }
        public Unit Unit { get; set; }
        public double MeausreLowerValue { get; set; }
        public double MeausreUpperValue { get; set; }
        public string SensorName { get; set; }
        public int WireType { get; set; }
    }

    /// <summary>
    /// The readings of both channels and of the external standard sensor, with the board's rails.
    /// </summary>
    public class AllElectricityData
    {
        public ChannelData CH1 { get; set; }
        public ChannelData CH2 { get; set; }
        public ChannelData StandardSensorData { get; set; }
        public bool IsOnlineOfExternalStandardSensor { get; set; }
        public ExternalStandardSensorType StandardSensorType { get; set; }
        public double Volt24Value { get; set; }
        public double ADTemperature { get; set; }
        public string ControlBoardTime { get; set; }
        public string ErrorCode { get; set; }
    }

    /// <summary>
    /// The electrical board's measurement block (CPPI 0x022B): final and original values of both
    /// channels, both cold ends and the external reference, with the 24 V rail and board temperature.
    /// </summary>
    public class AllMeasureValueItem
    {
        public byte State { get; set; }
        public double Ch1FinalValue { get; set; }
        public double Ch1OriginalValue { get; set; }
        public double Ch2FinalValue { get; set; }
        public double Ch2OriginalValue { get; set; }
        public double CoolEnd1FinalValue { get; set; }
        public double CoolEnd1OriginalValue { get; set; }
        public double CoolEnd2FinalValue { get; set; }
        public double CoolEnd2OriginalValue { get; set; }
        public double ExtRefFinalValue { get; set; }
        public double ExtRefOriginalValue { get; set; }
        public int ExtRefSamplingTime { get; set; }
        public double S24V { get; set; }
        public double BoardTemperature { get; set; }
    }
}
