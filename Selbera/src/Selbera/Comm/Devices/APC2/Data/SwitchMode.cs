/*
 * Pairs a switch state with an operation mode number that defaults to 1.
 */
namespace Selbera.Comm.Devices.APC2.Data
{
    public class SwitchMode
    {
        public SwitchState State { get; set; }

        public int SwitchingOperationMode { get; set; }=1;
    }

}
