using Selbera.Comm.Devices;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The instruction forms APC2_ControlBoard calls: no payload, or the payload bytes given one by one.
    /// They hand on to CPPIBaseDevice.
    /// </summary>
    public partial class APC2_ControlBoard
    {
        public iResponse OnExecute(int instruction)
        {
            return OnExecute(instruction, new byte[0]);
        }

        public new iResponse OnExecute(int instruction, params byte[] data)
        {
            return base.OnExecute(instruction, data);
        }

        public new iResponse<T> OnExecute<T>(AnalyseReturnValueHandler_Byte<T> handler, int instruction, params byte[] data)
        {
            return base.OnExecute(handler, instruction, data);
        }
    }
}
