using System.Collections.Generic;
using Selbera.Domain.Thermology;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The text the temperature consoles show for a task's ambient temperature unit, by the unit id the
    /// device stores (TestInfo.TemperatureUnitId: 1000 K, 1001 °C, 1002 °F).
    /// </summary>
    public static class TemperatureUnits
    {
        public static readonly Dictionary<int, string> DicTemperature = new Dictionary<int, string>
        {
            { TemperatureUnit.K.ID, TemperatureUnit.K.Symbol },
            { TemperatureUnit.C.ID, TemperatureUnit.C.Symbol },
            { TemperatureUnit.F.ID, TemperatureUnit.F.Symbol }
        };
    }
}
