using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.ATC.Data
{
    /// <summary>
    /// The kinds of dry block the ATC reports in SOURce:TEMPerature:CONFig? (sent as their numbers).
    /// </summary>
    public enum DryBlockType
    {
        None = 0,
        Standard = 1,
        Surface = 2,
        Infrared = 3
    }

    /// <summary>
    /// The ATC's temperature-source configuration (SOURce:TEMPerature:CONFig?): switch type, whether a
    /// dry block is fitted, and its kind. (The temperature-control settings of the PCB family, with the
    /// same name, are Selbera.Comm.Devices.Interface.ControllingTemperatureSettings.)
    /// </summary>
    public class DryBlockSettings
    {
        public DryBlockSettings(TemperatureSwitchType switchType, bool isDryBlockConnected, DryBlockType dryBlockType)
        {
            SwitchType = switchType;
            IsDryBlockConnected = isDryBlockConnected;
            DryBlockType = dryBlockType;
        }

        public TemperatureSwitchType SwitchType { get; private set; }
        public bool IsDryBlockConnected { get; private set; }
        public DryBlockType DryBlockType { get; private set; }
    }
}
