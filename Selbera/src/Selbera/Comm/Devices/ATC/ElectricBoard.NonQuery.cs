using Selbera.Comm.Commander;
using Selbera.Comm.Commander.CPPI;

namespace Selbera.Comm.Devices.ATC
{
    public partial class ElectricBoard
    {
        /// <summary>
        /// Sends a CPPI frame whose reply is not awaited (the smart-sensor write).
        /// </summary>
        private iResult ExetuteNonQuery(int instruction, byte[] data)
        {
            iCPPICommand command = new iCPPICommand(Address, Control, instruction, data);
            lock (ExecuteLock)
            {
                CommInstance.ExetuteNonQuery(command);
            }
            return new iResult(CommInstance, command, Policy);
        }
    }
}
