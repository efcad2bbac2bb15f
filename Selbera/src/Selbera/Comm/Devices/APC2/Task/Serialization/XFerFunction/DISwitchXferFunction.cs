/*
 * A transfer-function subtype with no data of its own; only FunType and its include tag 101
 * identify it in stored data.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction
{
    [ProtoContract]
    public class DISwitchXferFunction : DIXferFunction
    {
        public DISwitchXferFunction() { }
        public DISwitchXferFunction(Types.XferFunType functionType) : base(functionType) { }
    }
}
