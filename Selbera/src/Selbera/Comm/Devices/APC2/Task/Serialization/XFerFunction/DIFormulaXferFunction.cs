/*
 * Transfer-function variant that carries an input range and an output range together with a
 * formula string for each, passing the function type to the DIXferFunction base.
 */
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction
{
    [ProtoContract]
    public class DIFormulaXferFunction : DIXferFunction
    {
        #region 属性

        /// <summary>
        /// 输入信息
        /// </summary>
        private DITRange _inputInfo;
        /// <summary>
        /// IsRequired makes protobuf-net write these members even when they hold default values.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public DITRange InputInfo
        {
            get { return _inputInfo; }
            set { _inputInfo = value; }
        }

        /// <summary>
        /// The formulas start as empty strings rather than null, so an object built with the empty
        /// constructor still has non-null text for these required members.
        /// </summary>
        private string _InputFormula = string.Empty;
        [ProtoMember(2, IsRequired = true)]
        public string InputFormula
        {
            get { return _InputFormula; }
            set { _InputFormula = value; }
        }

        /// <summary>
        /// 输出信息
        /// </summary>
        private DITRange _outputInfo;
        [ProtoMember(3, IsRequired = true)]
        public DITRange OutputInfo
        {
            get
            {
                return _outputInfo;
            }
            set
            {
                _outputInfo = value;
            }
        }

        private string _OutputFormula = string.Empty;
        [ProtoMember(4, IsRequired = true)]
        public string OutputFormula
        {
            get { return _OutputFormula; }
            set { _OutputFormula = value; }
        }

        #endregion

        #region 构造函数

        public DIFormulaXferFunction() { }

        /// <summary>
        /// Ranges are assigned before formulas; the order has no effect since each setter only
        /// stores its value.
        /// </summary>
        public DIFormulaXferFunction(XferFunType functionType, DITRange input, DITRange output, string inputFormula, string outputFormula)
            : base(functionType)
        {
            this.InputInfo = input;
            this.OutputInfo = output;
            this.InputFormula = inputFormula;
            this.OutputFormula = outputFormula;
        }

        #endregion
    }
}
