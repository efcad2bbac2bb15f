/*
 * Configures a current channel. It adds no extra parameters, so GetChannelOtherParams returns an
 * empty string.
 */
namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionCurrentChannelConfig : DIFunctionChannelConfig
    {
        public DIFunctionCurrentChannelConfig()
        {
            ClassName = "DIFunctionCurrentChannelConfig";
        }

        public override string GetChannelOtherParams()
        {
            return string.Empty;
        }
    }
}
