using System.Text.RegularExpressions;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 仪器固件版本: the text as the instrument reports it (e.g. "APC V2.4"), with the first
    /// "major.minor" number pair found in it.
    /// </summary>
    public class aVersion
    {
        private string text = string.Empty;

        public int Major { get; private set; }
        public int Minor { get; private set; }

        /// <summary>
        /// Setting the text parses Major and Minor again; text without a number pair gives 0.0.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                Match m = Regex.Match(text, @"(\d+)\.(\d+)");
                Major = m.Success ? int.Parse(m.Groups[1].Value) : 0;
                Minor = m.Success ? int.Parse(m.Groups[2].Value) : 0;
            }
        }

        public aVersion()
        {
        }

        public aVersion(string text)
        {
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
