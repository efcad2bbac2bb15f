/*
 * Abstract root of the transfer functions. It stores the function kind as required field 1 and
 * lists three subtypes under include tags 100 to 102, so deserialized data comes back as whichever
 * concrete subtype was written.
 */
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction
{
    [ProtoContract]
    [ProtoInclude(100, typeof(DIStandardXferFunction))]
    [ProtoInclude(101, typeof(DISwitchXferFunction))]
    [ProtoInclude(102, typeof(DIFormulaXferFunction))]
    public abstract class DIXferFunction
    {
        private Types.XferFunType _funType;
        /// <summary>
        /// IsRequired makes protobuf-net write FunType even when it holds the enum's zero value.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public Types.XferFunType FunType
        {
            get { return _funType; }
            set { _funType = value; }
        }

        public DIXferFunction()
        {
        }

        public DIXferFunction(Types.XferFunType functionType)
        {
            this.FunType = functionType;
        }
    }
}
