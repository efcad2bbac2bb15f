/*
 * Reads and writes INI-style settings files through the Windows kernel32 profile functions. Values
 * are read into fixed 256-character or 256-byte buffers, so longer values or name lists are cut
 * short. A null section or key makes GetPrivateProfileString return all section names or all key
 * names, separated by null characters. GetSectionsList and GetKeysList split that list apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace ZigBeeDemo
{
    public class iProfile
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, byte[] retVal, int size, string filePath);

        public static void SetValue(string Section, string Key, string Value, string filePath)
        {
            // The directory is created if it is missing. If the directory already exists, a
            // read-only file in it is made writable before the write.
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            else
            {
                FileInfo fi = new FileInfo(filePath);
                if (fi.Exists && fi.IsReadOnly)
                {
                    fi.IsReadOnly = false;
                }
            }
            WritePrivateProfileString(Section, Key, Value, filePath);
        }

        public static string GetValue(string Section, string Key, string filePath)
        {
            StringBuilder sb = new StringBuilder(256);
            // A missing file, section or key yields the empty default.
            int i = GetPrivateProfileString(Section, Key, "", sb, 256, filePath);
            return sb.ToString();
        }

        public static string GetTimeFormatStr()
        {
            string formatStr = GetValue("Globalization", "TimeStr", GlobalParameters.ProfileFilePath); ;
            // The stored format is used only if it exactly matches one of the supported formats;
            // anything else, including an unset value, gives an empty string.
            return (GetTimeFormatStrings().Any(t => t.Equals(formatStr)) ? formatStr : string.Empty);
        }

        public static List<string> GetTimeFormatStrings()
        {
           return new List<string>() { "yyyy/MM/dd HH:mm:ss", "MM/dd/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm:ss" };
        }

        public static List<string> GetSectionsList(string filePath)
        {           
            ASCIIEncoding ascEncode = new ASCIIEncoding();
            byte[] bytes = GetBytesValue(null, null, filePath);
            // The unused, zero-filled part of the buffer also splits into empty strings, which
            // stay in this list, unlike in GetKeysList.
            return ascEncode.GetString(bytes).ToString().Split('\0').ToList();
        }

        public static List<string> GetKeysList(string section, string filePath)
        {
            ASCIIEncoding ascEncode = new ASCIIEncoding();
            byte[] bytes = GetBytesValue(section, null, filePath);
            List<string> res = ascEncode.GetString(bytes).ToString().Split('\0').ToList();
            // Drops the empty entries produced by the terminating and unused null bytes.
            res.RemoveAll(key => string.IsNullOrEmpty(key));
            return res;
        }

        private static byte[] GetBytesValue(string section, string key, string filePath)
        {
            byte[] keys = new byte[256];
            // Callers decode these bytes as ASCII.
            int i = GetPrivateProfileString(section, key, "", keys, 256, filePath);
            return keys;
        }
    }
}
