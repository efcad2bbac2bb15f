/*
 * Configures a voltage channel tagged with electrical function byte 0. Its single extra parameter
 * is the high-impedance flag, sent as "1" when set and "0" otherwise.
 */
namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionVoltageChannelConfig : DIFunctionChannelConfig
    {
        private bool highImpedance;

        public bool HighImpedance
        {
            get { return highImpedance; }
            set { highImpedance = value; }
        }

        public DIFunctionVoltageChannelConfig()
        {
            ClassName = "DIFunctionVoltageChannelConfig";
            ElectricalFunctionType = (byte)Data.LANTAFEN.DIElectricalFunctionType.Voltage;
        }

        public override string GetChannelOtherParams()
        {
            return HighImpedance ? "1" : "0";
        }
    }
}
