/*
 * Groups unit kinds by numeric range: engineered 1–2, electrical 11–13, textual 100, and 0
 * undefined.
 */
namespace Selbera.Comm.Devices.PCB.Task.Serialization
{
    public enum DIUnitType
    {
        Undefined = 0,
        //	Engineered
        Pressure = 1,
        Temperature = 2,

        //	Electrical
        Current = 11,
        Voltage = 12,
        Resistance = 13,
        Textual = 100
    }
}
