/*
 * Pairs a channel name with an NPLC speed of 100, 1000 or 4000 (Fast, Medium, Slow). Until NPLC is
 * set it holds 0, which matches none of those members.
 */
namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIScanInfo : DIClassName
    {
        private string channelName;
        /// <summary>
        /// 所属通道
        /// </summary>
        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }

        private NPLCType nplc;
        /// <summary>
        /// 倍速
        /// </summary>
        public NPLCType NPLC
        {
            get { return nplc; }
            set { nplc = value; }
        }

        public DIScanInfo()
        {
            this.ClassName = "DIScanInfo";
        }
    }
}
