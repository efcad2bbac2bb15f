/*
 * Reads the Windows registry to find which Office application version is installed, where its
 * executable lives, and whether the Office2007 PDF/XPS component is present. The version comes
 * from the ProgID's CurVer default value, whose last dotted segment maps to an OfficeVersion. The
 * path comes from the ProgID's CLSID and that class's LocalServer32 entry. Every key is opened
 * through OpenSubKey, which yields null instead of throwing, so missing keys end as Unknown, an
 * empty path or false.
 */
using System;
using Microsoft.Win32;
using System.IO;
namespace ZigBeeDemo
{
    public class OfficeVersionHelper
    {
        private static RegistryKey OpenSubKey(RegistryKey root, string path)
        {
            return OpenSubKey(root, path, false);
        }

        /// <summary>
        /// Opens the path one backslash-separated segment at a time and stops at the first missing
        /// one. Empty segments are skipped, so leading or doubled backslashes are harmless. A null
        /// root or empty path returns root itself, and any exception gives null.
        /// </summary>
        private static RegistryKey OpenSubKey(RegistryKey root, string path, bool writable)
        {
            if (root == null || string.IsNullOrEmpty(path))
                return root;

            RegistryKey key = root;
            string[] paths = path.Split('\\');
            try
            {
                foreach (var str in paths)
                {
                    if (string.IsNullOrEmpty(str))
                        continue;

                    key = key.OpenSubKey(str, writable);
                    if (key == null)
                        break;
                }
            }
            catch (Exception)
            {
                key = null;
            }

            return key;
        }

        /// <summary>
        /// An app type without a case gives an empty string, which GetOfficeVerson turns into
        /// Unknown.
        /// </summary>
        private static string GetProgID(OfficeAppType appType)
        {
            string progId = string.Empty;
            switch (appType)
            {
                case OfficeAppType.Word:
                    progId = "Word.Application";
                    break;
                case OfficeAppType.Excel:
                    progId = "Excel.Application";
                    break;
                case OfficeAppType.Outlook:
                    progId = "Outlook.Application";
                    break;
                case OfficeAppType.Access:
                    progId = "Access.Application";
                    break;
                case OfficeAppType.PowerPoint:
                    progId = "Powerpoint.Application";
                    break;
                case OfficeAppType.FrontPage:
                    progId = "FrontPage.Application";
                    break;
            }
            return progId;
        }

        /// <summary>
        /// Only the major numbers listed map to a version, and anything else, such as "13", stays
        /// Unknown.
        /// </summary>
        private static OfficeVersion StringToVerson(string strVersion)
        {
            OfficeVersion version = OfficeVersion.Unknown;

            switch (strVersion)
            {
                case "7":
                    version = OfficeVersion.Office95;
                    break;
                case "8":
                    version = OfficeVersion.Office97;
                    break;
                case "9":
                    version = OfficeVersion.Office2000;
                    break;
                case "10":
                    version = OfficeVersion.OfficeXP;
                    break;
                case "11":
                    version = OfficeVersion.Office2003;
                    break;
                case "12":
                    version = OfficeVersion.Office2007;
                    break;
                case "14":
                    version = OfficeVersion.Office2010;
                    break;
                case "15":
                    version = OfficeVersion.Office2013;
                    break;
                case "16":
                    version = OfficeVersion.Office2016;
                    break;
            }
            return version;
        }

        /// <summary>
        /// 获取Office应用程序的版本
        /// </summary>
        public static OfficeVersion GetOfficeVerson(OfficeAppType appType)
        {
            string progId = GetProgID(appType);
            if (string.IsNullOrEmpty(progId))
                return OfficeVersion.Unknown;

            OfficeVersion officeVersion = OfficeVersion.Unknown;
            try
            {
                RegistryKey key = OpenSubKey(Registry.ClassesRoot, progId + "\\CurVer");
                if (key == null)
                    return OfficeVersion.Unknown;

                // An empty name reads the key's default value. For "Excel.Application.16" the last
                // dot is at index 17, so the segment after it is "16", which maps to Office2016. A
                // value without a dot leaves Unknown.
                string value = key.GetValue("") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    int pos = value.LastIndexOf('.');
                    if (pos >= 0 && pos < value.Length)
                    {
                        string majorVersion = value.Substring(pos + 1);

                        officeVersion = StringToVerson(majorVersion);
                    }
                }
            }
            catch (Exception)
            {
                officeVersion = OfficeVersion.Unknown;
            }
            return officeVersion;
        }
        /// <summary>
        /// 获取Office应用程序的版本
        /// </summary>
        /// <param name="appPath">return app path</param>
        public static OfficeVersion GetOfficeVerson(OfficeAppType appType, out string appPath)
        {
            appPath = string.Empty;
            // Returns before touching the CLSID keys when the version is unknown, leaving appPath
            // empty.
            OfficeVersion officeVersion = GetOfficeVerson(appType);
            if (officeVersion == OfficeVersion.Unknown)
                return OfficeVersion.Unknown;

            string strGUIDPath = "CLSID\\{0}\\LocalServer32";
            string progId = GetProgID(appType);
            try
            {
                RegistryKey key = OpenSubKey(Registry.ClassesRoot, progId + "\\CLSID");
                // A missing CLSID key returns Unknown even though the version was found.
                if (key == null)
                    return OfficeVersion.Unknown;

                string value = key.GetValue("") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();

                    // The CLSID value is placed into CLSID\<value>\LocalServer32, whose default
                    // value is the server's command line. Only the text before the first '/' is
                    // kept, dropping switches, and FileInfo expands it to a full path.
                    key = OpenSubKey(Registry.ClassesRoot, string.Format(strGUIDPath, value));
                    if (key != null)
                    {
                        string path = key.GetValue("") as string;
                        if (!string.IsNullOrEmpty(path))
                        {
                            path = path.Trim();
                            string[] sepPath = path.Split('/');
                            FileInfo info = new FileInfo(sepPath[0]);
                            if (info != null)
                                appPath = info.FullName;
                            else
                                appPath = sepPath[0];
                        }
                    }
                }
            }
            catch (Exception)
            {
                officeVersion = OfficeVersion.Unknown;
            }
            return officeVersion;
        }

        /// <summary>
       /// 检查是否安装Office2007 PDF and XPS组件
       /// </summary>
        public static bool IsInstallOffice2007PDFAndXPSComponent()
        {
            // Looks for either of two fixed installer product keys under HKLM. Finding either one
            // counts as installed, and finding neither gives false.
            RegistryKey key = OpenSubKey(Registry.LocalMachine, @"SOFTWARE\Classes\Installer\Products\00002109210000000000000000F01FEC");
            if (key == null)
            {
                key = OpenSubKey(Registry.LocalMachine, @"SOFTWARE\Classes\Installer\Products\000021092B0090400000000000F01FEC");
            }
            return key != null;
        }
    }
}
