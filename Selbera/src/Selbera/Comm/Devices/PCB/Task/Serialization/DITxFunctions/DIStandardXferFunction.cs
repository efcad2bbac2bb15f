/*
 * Defines a transfer function by an input range and an output range only, with no formula,
 * serialized as subtype tag 100 of DIXferFunction.
 */
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions
{
    [ProtoContract]//序列化属性
    public class DIStandardXferFunction : DIXferFunction
    {
        private DIRange _inputInfo;
        [ProtoMember(1, IsRequired = true)]
        public DIRange InputInfo
        {
            get { return _inputInfo; }
            set { _inputInfo = value; }
        }

        private DIRange _outputInfo;
        [ProtoMember(2, IsRequired = true)]
        public DIRange OutputInfo
        {
            get { return _outputInfo; }
            set { _outputInfo = value; }
        }

        public DIStandardXferFunction()
        {
        }

        /// <summary>
        /// Both ranges are kept as passed, with no check that either is non-null or that their
        /// bounds differ.
        /// </summary>
        public DIStandardXferFunction(XferFunType functionType, DIRange input, DIRange output)
            : base(functionType)
        {
            this.InputInfo = input;
            this.OutputInfo = output;
        }
    }
}
