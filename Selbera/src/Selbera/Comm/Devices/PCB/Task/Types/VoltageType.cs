/*
 * Two voltage options: Voltage12 is 0, Voltage30 implicitly 1.
 */
namespace Selbera.Comm.Devices.PCB.Task.Types
{
    public enum VoltageType
    {
        Voltage12 = 0,
        Voltage30
    }
}
