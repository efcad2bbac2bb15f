/*
 * A transfer function with an input range and an output range, on top of the function kind held by
 * DIXferFunction; it is stored under include tag 100.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction
{
    [ProtoContract]
    public class DIStandardXferFunction : DIXferFunction
    {
        private DITRange _inputInfo = default(DITRange);
        /// <summary>
        /// Tags 1 and 2 are numbered inside this subtype's block, separate from FunType, which is
        /// tag 1 on the base.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public DITRange InputInfo
        {
            get { return _inputInfo; }
            set { _inputInfo = value; }
        }

        private DITRange _outputInfo = default(DITRange);
        [ProtoMember(2, IsRequired = true)]
        public DITRange OutputInfo
        {
            get { return _outputInfo; }
            set { _outputInfo = value; }
        }

        public DIStandardXferFunction() { }
        /// <summary>
        /// The base constructor sets FunType first, then both ranges are stored as given.
        /// </summary>
        public DIStandardXferFunction(Types.XferFunType functionType, DITRange input, DITRange output)
            : base(functionType)
        {
            this.InputInfo = input;
            this.OutputInfo = output;
        }

    }
}
