/*
 * Holds a version string and reads major and minor numbers from it. The setter uppercases the text
 * and removes DPG1. Major and Minor split the result on dots and return -1 when there are fewer
 * than two parts or a part does not parse.
 */
using System;
using System.Linq;
using System.Globalization;

namespace ZigBeeDemo
{
    public class Version
    {
        private string text = string.Empty;

        public Version()
        {
        }
        public Version(string text)
        {
            this.Text = text;
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value.ToUpper().Replace("DPG1", "");
            }
        }
        public int Major
        {
            get
            {
                string[] nums = this.Text.Split('.');
                if (nums == null || nums.Length < 2)
                    return -1;
                // Major keeps the last two characters after removing V and B, while Minor keeps
                // the first two characters of its part. For example, DPG1V012.345 is stored as
                // V012.345, giving Major 12 and Minor 34.
                string last = nums[0].Replace("V", "").Replace("B","");
                if (last.Length > 2)
                {
                    last = last.Substring(last.Length - 2, 2);
                }
                int num = 0;
                if (Int32.TryParse(last,System.Globalization.NumberStyles.Any, new CultureInfo("zh-cn"), out num))
                    return num;

                return -1;
            }
        }
        public int Minor
        {
            get
            {
                string[] nums = this.Text.Split('.');
                if (nums == null || nums.Length < 2)
                    return -1;
                if (nums[1].Length > 2)
                {
                    nums[1] = nums[1].Substring(0, 2);
                }
                int num = 0;
                if (Int32.TryParse(nums[1],System.Globalization.NumberStyles.Any, new CultureInfo("zh-cn"), out num))
                    return num;

                return -1;
            }
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
