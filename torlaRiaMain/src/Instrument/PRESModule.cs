/*
 * Reads and writes INI file entries through the Windows profile API, and maps module aliases and
 * names to one canonical name. iProfile's static methods take the section, key and file path on
 * every call and keep no state. PRESModule.Replace compares the input, ignoring case, against a
 * fixed Items table and returns the matching entry's Name.
 */
using System;
using System.Text;

namespace torlaRia.Main.Instrument
{
    public class iProfile
    {
        #region API函数声明
        [System.Runtime.InteropServices.DllImport("kernel32")]   //返回0表示失败，非0为成功
        private static extern long WritePrivateProfileString(string section,string key, string val, string filePath);

        [System.Runtime.InteropServices.DllImport("kernel32")]    //返回取得字符串缓冲区的长度
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        #endregion
        
        #region 写Ini文件
        public static void SetValue(string Section, string Key, string Value, string filepath)
        {
            // Creates the parent directory when it is missing; an existing read-only file has its
            // read-only flag cleared before writing.
            string dir = System.IO.Path.GetDirectoryName(filepath);
            // When the directory had to be created no file can exist in it yet, which is why the
            // read-only check sits in the else branch.
            if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            else if (System.IO.File.Exists(filepath))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filepath);
                if (fileInfo.IsReadOnly)
                {
                    fileInfo.IsReadOnly = false;
                }
            }
            WritePrivateProfileString(Section, Key, Value,filepath);
        }
        #endregion
        #region 读Ini文件
        public static string GetValue(string Section, string Key,  string filepath)
        {
            System.Text.StringBuilder temp =new StringBuilder(256);
            // A missing section or key yields the default "", and values longer than 255
            // characters are cut to fit the 256-character buffer.
            int i = GetPrivateProfileString(Section, Key, "", temp, 256, filepath);
            return temp.ToString();
        }
        #endregion
    }
    public class PRESModule
    {
        /// <summary>
        /// The fixed table that Replace searches, in order.
        /// </summary>
        public static PRESModule[] Items =new PRESModule[] 
        {
            new PRESModule("LPM","Module(Low)"),
            new PRESModule("HPM","Module(High)"), 
        };

        public string Alias;
        public string Name;
        public PRESModule(string alias, string name)
        {
            Alias = alias;
            Name = name;
        }
        public static string Replace(string value)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                // Replace("lpm") and Replace("MODULE(LOW)") both return "Module(Low)", and text
                // matching no entry, such as "XYZ", comes back unchanged.
                if (value.ToUpper().Equals(Items[i].Name.ToUpper()) || value.ToUpper().Equals(Items[i].Alias.ToUpper()))
                {
                    return Items[i].Name;
                }
            }
            return value;
        }

    }
}
