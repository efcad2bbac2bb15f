/*
 * Serves as the abstract root of the three transfer function kinds; protobuf-net writes the
 * concrete subclass under tag 100, 101 or 102 and rebuilds that class on read.
 */
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions
{
    /// <summary>
    /// Each subclass needs its own unique ProtoInclude tag, and existing tags must stay fixed, or
    /// stored data reads as the wrong type.
    /// </summary>
    [ProtoContract]//序列化属性
    [ProtoInclude(100, typeof(DIStandardXferFunction))]
    [ProtoInclude(101, typeof(DISwitchXferFunction))]
    [ProtoInclude(102, typeof(DIFormulaXferFunction))]
    public abstract class DIXferFunction
    {
        private XferFunType _funType;

        [ProtoMember(1, IsRequired = true)]
        public XferFunType FunType
        {
            get { return _funType; }
            set { _funType = value; }
        }

        public DIXferFunction()
        {

        }

        public DIXferFunction(XferFunType functionType)
        {
            this.FunType = functionType;
        }
    }
}
