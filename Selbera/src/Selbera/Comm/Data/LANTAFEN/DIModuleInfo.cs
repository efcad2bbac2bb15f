/*
 * Holds data describing one hardware module: index and category bytes, serial number, hardware and
 * software versions, a display label and a channel count. It has no behaviour apart from setting
 * ClassName in its constructor.
 */
namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIModuleInfo : DIClassName
    {
        private byte index;

        public byte Index
        {
            get { return index; }
            set { index = value; }
        }

        private byte category;

        public byte Category
        {
            get { return category; }
            set { category = value; }
        }

        private string sn;

        public string SN
        {
            get { return sn; }
            set { sn = value; }
        }

        private string hwVersion;

        public string HwVersion
        {
            get { return hwVersion; }
            set { hwVersion = value; }
        }

        private string swVersion;

        public string SwVersion
        {
            get { return swVersion; }
            set { swVersion = value; }
        }
        /// <summary>
        /// 显示名称
        /// </summary>
        private string label = string.Empty;

        public string Label
        {
            get { return label; }
            set { label = value; }
        }


        /// <summary>
        /// Is a byte, so the recorded channel count ranges from 0 to 255.
        /// </summary>
        private byte totalChannelCount;

        public byte TotalChannelCount
        {
            get { return totalChannelCount; }
            set { totalChannelCount = value; }
        }

        public DIModuleInfo()
        {
            ClassName = "DIModuleInfo";
        }
    }
}
