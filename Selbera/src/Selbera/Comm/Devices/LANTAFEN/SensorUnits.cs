using System;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// Electrical unit ids of the sensor library (the instrument's unit ids, as LANTAFENBase.GetUnitByID reads them).
    /// </summary>
    public enum ElectricalUnit_ES_UTP
    {
        Ohm = 1281
    }

    /// <summary>
    /// Temperature unit ids of the sensor library; TS90 is degrees Celsius on ITS-90 (the id of °C).
    /// </summary>
    public enum TemperatureUnit_ES
    {
        TS90 = 1001
    }
}
