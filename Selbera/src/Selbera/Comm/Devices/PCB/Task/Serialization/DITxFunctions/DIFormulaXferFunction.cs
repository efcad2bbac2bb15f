/*
 * Extends DIXferFunction with an input range, an output range and two formula strings linking
 * them. Its own tags 1 to 4 are separate from the base class's FunType tag, and the constructor
 * hands the function type to the base.
 */
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;



namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions
{
    [ProtoContract]//序列化属性
    public class DIFormulaXferFunction : DIXferFunction
    {
        private DIRange _inputInfo;
        [ProtoMember(1, IsRequired = true)]
        public DIRange InputInfo
        {
            get { return _inputInfo; }
            set { _inputInfo = value; }
        }


        /// <summary>
        /// Starts as an empty string rather than null and, being required, is always written; the
        /// text is stored as given and not parsed here.
        /// </summary>
        private string _InputFormula = string.Empty;
        /// <summary>
        /// 输入X和输出Y已知,Y=f(Xo)输入范围和输出范围的数学公式
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public string InputFormula
        {
            get { return _InputFormula; }
            set { _InputFormula = value; }
        }

        private DIRange _outputInfo;
        [ProtoMember(3, IsRequired = true)]
        public DIRange OutputInfo
        {
            get { return _outputInfo; }
            set { _outputInfo = value; }
        }

        private string _OutputFormula = string.Empty;

        /// <summary>
        /// 输入X和输出Y已知,Y=f(Xo)输出范围和输入范围的数学公式
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public string OutputFormula
        {
            get { return _OutputFormula; }
            set { _OutputFormula = value; }
        }

        public DIFormulaXferFunction()
        {
        }

        /// <summary>
        /// The ranges are stored by reference, so later changes to the passed DIRange objects show
        /// through this instance.
        /// </summary>
        public DIFormulaXferFunction(XferFunType functionType, DIRange input, DIRange output, string inputFormula, string outputFormula)
            : base(functionType)
        {
            this.InputInfo = input;
            this.OutputInfo = output;
            this.InputFormula = inputFormula;
            this.OutputFormula = outputFormula;
        }
    }
}
