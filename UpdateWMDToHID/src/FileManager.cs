/*
 * Static helpers for three separate jobs: checking whether two files hold the same bytes, reading
 * and writing keys in INI-style profile files through the Windows profile API, and appending
 * diagnostic lines to a log next to the executable. Both comparison methods load the files into
 * memory, show any exception in a message box and return false instead of throwing. The INI
 * helpers keep no state, and each call passes the file path straight to kernel32. ExportData is
 * the log sink that the HID polling window calls whenever a gauge read fails.
 */
using System;
using System.Windows;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UpdateWMDToHID
{
    /// <summary>
    /// 文件管理类
    /// </summary>
    public class FileManager
    {
        #region 比较

        /// <summary>
        /// Native byte comparison from the C runtime, which returns zero when the first count bytes
        /// at both pointers match.
        /// </summary>
        [DllImport("msvcrt.dll")]
        private static unsafe extern int memcmp(void* ptr1, void* ptr2, int count);

        /// <summary>
        /// Returns false if either array is null. Otherwise it pins both arrays so the garbage
        /// collector cannot move them while memcmp reads through raw pointers. The caller must pass
        /// a length no larger than either array.
        /// </summary>
        private static unsafe bool ArrayCompare(byte[] b1, byte[] b2, int length)
        {
            if (b1 == null || b2 == null)
            {
                return false;
            }
            fixed (byte* p1 = b1,
                   p2 = b2)
            {
                return memcmp(p1, p2, length) == 0;
            }
        }

        /// <summary>
        /// Compare with memcmp
        /// </summary>
        /// <param name="filePath1"></param>
        /// <param name="filePath2"></param>
        /// <returns></returns>
        public static bool CompareFileByMemcmp(string filePath1, string filePath2)
        {
            try
            {
                // FileShare.Read lets other readers keep the files open during the comparison.
                FileStream fs1 = new FileStream(filePath1, FileMode.Open, FileAccess.Read, FileShare.Read);
                FileStream fs2 = new FileStream(filePath2, FileMode.Open, FileAccess.Read, FileShare.Read);

                // Each buffer is sized to its whole file, so memory use equals the two file sizes
                // combined.
                byte[] bf1 = new byte[fs1.Length];
                byte[] bf2 = new byte[fs2.Length];

                fs1.Read(bf1, 0, bf1.Length);
                fs2.Read(bf2, 0, bf2.Length);

                fs1.Seek(0, SeekOrigin.Begin);
                fs2.Seek(0, SeekOrigin.Begin);

                fs1.Close();
                fs2.Close();

                // len is the shorter length, so memcmp cannot read past either buffer. The length
                // equality check runs first and short-circuits: for example, 100 bytes against 120
                // bytes returns false without calling memcmp.
                int len = Math.Min(bf1.Length, bf2.Length);

                return bf1.Length == bf2.Length && FileManager.ArrayCompare(bf1, bf2, len);
            }
            catch (Exception ex)
            {
                // Any I/O error, such as a missing file, is shown to the user and reported as "not
                // equal".
                MessageBox.Show(string.Format("{0}\r\n{1}",ex.Message, ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Compare with crc16
        /// </summary>
        /// <param name="filePath1"></param>
        /// <param name="filePath2"></param>
        /// <returns></returns>
        public static bool CompareFileByCRC(string filePath1, string filePath2)
        {
            try
            {
                FileStream fs1 = new FileStream(filePath1, FileMode.Open, FileAccess.Read, FileShare.Read);
                FileStream fs2 = new FileStream(filePath2, FileMode.Open, FileAccess.Read, FileShare.Read);

                // The lengths are compared before reading. Only the common prefix of min(length)
                // bytes is read into each buffer, and the result is false unless the lengths also
                // match.
                bool sameLength = fs1.Length == fs2.Length;
                long length = Math.Min(fs1.Length, fs2.Length);

                byte[] bf1 = new byte[length];
                byte[] bf2 = new byte[length];

                fs1.Read(bf1, 0, bf1.Length);
                fs2.Read(bf2, 0, bf2.Length);

                fs1.Seek(0, SeekOrigin.Begin);
                fs2.Seek(0, SeekOrigin.Begin);

                fs1.Close();
                fs2.Close();

                // Both buffers go through the CRC16CCITT coding of CRCEntity, and the method
                // returns true when SumA gives equal values. The test is therefore equality of
                // checksums, not a byte-by-byte comparison.
                System.CRC.CRCEntity crcEntity = new System.CRC.CRCEntity(System.CRC.CRCCoding.CRC16CCITT);

                return sameLength && crcEntity.SumA(bf1) == crcEntity.SumA(bf2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
                return false;
            }
        }
        #endregion

        #region INI文件操作

        /// <summary>
        /// Win32 profile API imports, which read and write the section/key layout of INI files.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        /// <param name="filePath">路径</param>
        public static void SetValue(string Section, string Key, string Value, string filePath)
        {
            // The profile API creates a missing file but not a missing folder, so the parent
            // directory is created first.
            if (!File.Exists(filePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            else
            {
                FileInfo fInfo = new FileInfo(filePath);
                // An existing read-only file would refuse the write, so its read-only flag is
                // cleared here and is not restored afterwards.
                if (fInfo.IsReadOnly)
                {
                    fInfo.IsReadOnly = false;
                }
            }

            WritePrivateProfileString(Section, Key, Value, filePath);
        }

        /// <summary>
        /// 读INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="filePath">路径</param>
        /// <returns></returns>
        public static string GetValue(string Section, string Key,string filePath)
        {
            // The 256-character buffer limits the result to at most 255 characters, and longer
            // values are cut off. A missing section or key yields the empty default.
            StringBuilder temp = new StringBuilder(256);
            int i = GetPrivateProfileString(Section, Key, "", temp, 256, filePath);
            return temp.ToString();
        }
        #endregion

        /// <summary>
        /// 導出診斷資訊
        /// </summary>
        /// <param name="data"></param>
        public static void ExportData(string data)
        {
            // The log sits beside the executable. FileMode.Append creates it on first use and
            // otherwise adds to its end, one line per call.
            string filePath = string.Format("{0}\\ErrorLog.txt", AppDomain.CurrentDomain.BaseDirectory);
            FileStream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);

            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(data);
            sw.Flush();

            sw.Close();
            fs.Close();
        }
    }
}
