using System;
using System.IO;

namespace LiveUpdater
{
    /// <summary>
    /// Reads keys of an .ini file ([section], key=value). Section and key names ignore letter
    /// case; a missing file, section or key reads as an empty string.
    /// </summary>
    public class INIClass
    {
        public string inipath;

        public INIClass(string INIPath)
        {
            inipath = INIPath;
        }

        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(inipath))
                return string.Empty;
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(inipath))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.Contains("="))
                {
                    int pos = line.IndexOf('=');
                    if (string.Equals(line.Substring(0, pos).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(pos + 1).Trim();
                }
            }
            return string.Empty;
        }
    }
}
