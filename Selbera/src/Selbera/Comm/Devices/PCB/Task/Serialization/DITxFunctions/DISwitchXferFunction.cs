/*
 * Defines a transfer function with no data of its own; only the base FunType is written, and
 * subtype tag 101 identifies this class.
 */
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions
{
    [ProtoContract]//序列化属性
    public class DISwitchXferFunction : DIXferFunction
    {
        public DISwitchXferFunction()
        {
        }

        public DISwitchXferFunction(XferFunType functionType)
            : base(functionType)
        {

        }
    }
}
