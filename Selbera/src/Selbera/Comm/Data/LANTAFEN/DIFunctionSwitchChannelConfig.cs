/*
 * Configures a switch channel whose only extra parameter is its switch category byte, sent as
 * decimal text.
 */
namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionSwitchChannelConfig : DIFunctionChannelConfig
    {
        private byte switchCategory = 0;
        /// <summary>
        /// 开关量类型
        /// </summary>
        public byte SwitchCategory
        {
            get { return switchCategory; }
            set { switchCategory = value; }
        }

        public DIFunctionSwitchChannelConfig()
        {
            ClassName = "DIFunctionSwitchChannelConfig";
        }

        public override string GetChannelOtherParams()
        {
            // There is no separator or padding, so category 2 gives just "2".
            return SwitchCategory.ToString();
        }
    }
}
