/*
 * Collects small Windows utilities: INI reads and writes through the kernel32 profile-string API,
 * waits that keep pumping WinForms messages, and file-name helpers. The name helpers replace
 * invalid characters and pick a free report name by adding or raising a "(n)" counter until no
 * .xls or .pdf file of that name exists in the folder. The INI methods build on each other:
 * deleting a key writes a null value, and the read with a default wraps the plain read.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace torlaRia.Main.Helper
{ 
    public class UtilitiesHelper
    {
        #region 目录文件操作

        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Creates any missing folder before writing. A bare file name has no directory part and
        /// skips this step. The result of the API call is discarded.
        /// </summary>
        public static void WriteINIValue(string FilePath, string Section, string Key, string Value)
        {
            string directory = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            WritePrivateProfileString(Section, Key, Value, FilePath);
        }

        public static void DeleteINIKey(string FilePath, string Section, string Key)
        {
            // A null value makes the profile API remove the key from the section.
            WriteINIValue(FilePath, Section, Key, null);
        }

        public static string ReadINIValue(string FilePath, string Section, string Key)
        {
            // The 1024-character buffer holds at most 1023 characters, so longer values are cut
            // off. A missing key gives the empty default.
            StringBuilder stringBuilder = new StringBuilder(1024);
            GetPrivateProfileString(Section, Key, "", stringBuilder, 1024, FilePath);//必须设置，不然出来始终是空你
            return stringBuilder.ToString();
        }
        //设置返回值的默认值
        public static string ReadINIValue(string FilePath, string Section, string key, string defaultValue)
        {
            string temp = ReadINIValue(FilePath, Section, key);

            if (!String.IsNullOrEmpty(temp))
            {
                return temp;
            }
            else
            {
                return defaultValue;
            }
        }

        #endregion 目录文件操作

        #region 睡眠

        /// <summary>
        /// Waits at least milliSeconds, calling DoEvents every 20 ms so the UI keeps responding;
        /// for example, 100 takes about five cycles. Zero or a negative value still sleeps one 20
        /// ms cycle. DoEvents can run other event handlers during the wait.
        /// </summary>
        public static void Sleep(int milliSeconds)
        {
            DateTime newTime = DateTime.Now;
            while (true)
            {
                System.Threading.Thread.Sleep(20);
                System.Windows.Forms.Application.DoEvents();
                if ((DateTime.Now - newTime).TotalMilliseconds >= milliSeconds)
                    return;
            }
        }

        /// <summary>
        /// The same wait with a step of cycle ms chosen by the caller. A cycle of 0 only gives up
        /// the rest of the time slice between pumps.
        /// </summary>
        public static void Sleep(int milliSeconds, int cycle)
        {
            DateTime newTime = DateTime.Now;
            while (true)
            {
                System.Threading.Thread.Sleep(cycle);
                Application.DoEvents();
                if ((DateTime.Now - newTime).TotalMilliseconds >= milliSeconds)
                    return;
            }
        }

        #endregion 睡眠

        #region 文件操作

        /// <summary>
        /// Clears only the read-only bit and keeps the other attributes. Returns false without an
        /// error when the file does not exist.
        /// </summary>
        public static bool RemoveFileReadOnly(string file)
        {
            FileInfo fileInfo = new FileInfo(file);
            if (!fileInfo.Exists)
                return false;
            fileInfo.Attributes &= ~FileAttributes.ReadOnly;
            return true;
        }

        /// <summary>
        /// 检查字符串是否包含 Windows 文件路径不支持的特殊字符
        /// </summary>
        public static bool IsContainsSpecialCharacters(string input)
        {
            // Matches slash, backslash, colon, asterisk, double quote, angle brackets, pipe and
            // question mark. A null input makes Regex throw.
            if (System.Text.RegularExpressions.Regex.IsMatch(input, @"[/\\:*""<>|?]"))
            {
                return true; // 包含特殊字符
            }
            return false; // 不包含特殊字符
        }
        /// <summary>
        /// 替换 Windows 文件路径不支持的特殊字符为指定字符
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="replaceChar"></param>
        /// <returns></returns>
        public static  string ReplaceInvalidFileChars (string filename, string replaceChar)
        {
            // Joins both invalid-character sets and escapes them into one character class. Each
            // invalid character is replaced on its own, so "a:b?" with "_" becomes "a_b_".
            string invalidChars = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(System.IO.Path.GetInvalidPathChars());
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
              string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(invalidChars)));
            return regex.Replace(filename, replaceChar);
        }
        /// <summary>
        /// 遇到存在同名文件的情况，自动添加序号处理
        /// </summary>
        /// <param name="newFileName"></param>
        /// <returns></returns>
        public static string ChangeConflictFileName(string newFileName,string path)
        {
            string result = string.Empty;
            // An .xls or a .pdf file of that name in path is a conflict. The returned name has no
            // folder and no extension.
            string fileName = string.Format("{0}\\{1}.xls", path,newFileName);
            FileInfo file = new FileInfo(fileName);

            if (file.Exists || File.Exists(string.Format("{0}\\{1}.pdf", path, newFileName)))
            {
                int startPoint = newFileName.IndexOf("(");
                int stopPoint = newFileName.IndexOf(")");
                int sequence = -1;

                // Only the first parentheses are read, and their content must parse as an integer.
                // "report (2)" becomes "report (3)" by keeping the text up to "(" and from ")"
                // onward, while "a (x)" fails to parse and becomes "a (x) (1)".
                if (startPoint != -1 && stopPoint != -1 && stopPoint > startPoint && int.TryParse(newFileName.Substring(startPoint + 1, stopPoint - startPoint - 1), out sequence))
                {
                    //已经存在的(n)的形式
                    newFileName = string.Format("{0}{1}{2}", newFileName.Substring(0, startPoint + 1), (sequence + 1), newFileName.Substring(stopPoint));
                    result = ChangeConflictFileName(newFileName,path);
                }
                else
                {
                    result = string.Format("{0} (1)", newFileName);
                    result = ChangeConflictFileName(result,path);
                }
            }
            else
            {
                result = newFileName;
            }

            return result;
        }

        #endregion 文件操作
    }
}
