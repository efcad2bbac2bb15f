/*
 * Reads the Windows registry to learn which release of an Office application is installed and
 * where its server executable is. GetOfficeVerson(appType) turns the app type into a ProgID, reads
 * the default value of that ProgID's CurVer key under HKEY_CLASSES_ROOT, and maps the number after
 * the last dot to an OfficeVersion. The overload with an out path calls it first and, only for a
 * known version, follows the ProgID's CLSID to its LocalServer32 entry. Both lookups return
 * OfficeVersion.Unknown instead of throwing when a key is missing, a number is not matched or a
 * registry read fails. IsInstallOffice2007PDFAndXPSComponent checks on its own for either of two
 * installer product keys under HKEY_LOCAL_MACHINE.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace torlaRia.Main.Base
{
    public class OfficeVersionHelper
    {
        #region 私有方法
        /// <summary>
        /// 打开注册表子项
        /// </summary>
        /// <param name="root">
        /// 根节点，如Registry.LocalMachine
        /// </param>
        /// <param name="path">
        /// 如Software\\Microsoft
        /// </param>
        /// <returns>
        /// 结果
        /// </returns>
        private static RegistryKey OpenSubKey(RegistryKey root, string path)
        {
            // Passes writable false, so every key on the path is opened read-only.
            return OpenSubKey(root, path, false);
        }

        /// <summary>
        /// 打开注册表子项
        /// </summary>
        /// <param name="root">
        /// 根节点，如Registry.LocalMachine
        /// </param>
        /// <param name="path">
        /// 如Software\\Microsoft
        /// </param>
        /// <param name="writable">
        /// 是否可写
        /// </param>
        /// <returns>
        /// 结果
        /// </returns>
        private static RegistryKey OpenSubKey(RegistryKey root, string path, bool writable)
        {
            // A null root or an empty path returns root unchanged, without opening anything.
            if (root == null || string.IsNullOrEmpty(path))
                return root;

            RegistryKey child = root;
            // Walks the path one segment at a time and skips empty segments, such as those left by
            // a leading or doubled backslash. For example, "Word.Application\CurVer" opens
            // Word.Application and then CurVer under it.
            string[] subKeys = path.Split('\\');
            try
            {
                foreach (string key in subKeys)
                {
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }
                    child = child.OpenSubKey(key, writable);
                    // A missing segment ends the walk, and null is returned for the whole path.
                    if (child == null)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from opening any segment also gives null.
                child = null;
            }
            return child;
        }


        /// <summary>
        /// 根据Office类型获得进行GUID到名称转换的字典key
        /// </summary>
        /// <param name="appType">
        /// 应用类型
        /// </param>
        /// <returns>
        /// 字典key
        /// </returns>
        private static string GetProgID(OfficeAppType appType)
        {
            // An enum value outside the six cases keeps the empty string, and GetOfficeVerson then
            // returns Unknown.
            string strProId = string.Empty;

            switch (appType)
            {
                case OfficeAppType.Word:
                    strProId = "Word.Application";
                    break;
                case OfficeAppType.Excel:
                    strProId = "Excel.Application";
                    break;
                case OfficeAppType.Outlook:
                    strProId = "Outlook.Application";
                    break;
                case OfficeAppType.Access:
                    strProId = "Access.Application";
                    break;
                case OfficeAppType.PowerPoint:
                    strProId = "Powerpoint.Application";
                    break;
                case OfficeAppType.FrontPage:
                    strProId = "FrontPage.Application";
                    break;
            }
            return strProId;
        }
        /// <summary>
        /// Exact string match on the text after the last dot, so any other text, such as "13", maps
        /// to Unknown.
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
        #endregion

        /// <summary>
        /// 获得Office版本
        /// </summary>
        /// <param name="appType">
        /// 应用类型
        /// </param>
        /// <returns>
        /// 版本编号
        /// </returns>
        public static OfficeVersion GetOfficeVerson(OfficeAppType appType)
        {
            string progId = GetProgID(appType);
            if (string.IsNullOrEmpty(progId))
                return OfficeVersion.Unknown;

            OfficeVersion version = OfficeVersion.Unknown;

            //来源于：http://msdn.microsoft.com/en-us/library/96yzs785(VS.80).aspx
            try
            {
                // As an example, a CurVer default value of "Excel.Application.16" has its last dot
                // just before "16", which maps to Office2016.
                RegistryKey reg = OpenSubKey(Registry.ClassesRoot, progId + "\\CurVer");
                if (reg == null)
                    return OfficeVersion.Unknown;

                // GetValue("") reads the key's default value, and a value that is not a string
                // becomes null through the as-cast.
                string curVer = reg.GetValue("") as string;
                if (!string.IsNullOrEmpty(curVer))
                {
                    curVer = curVer.Trim();
                    int index = curVer.LastIndexOf('.');
                    // A found dot always lies inside the string. A trailing dot leaves an empty
                    // suffix, which maps to Unknown.
                    if (index >= 0 && index < curVer.Length)
                    {
                        string strVersion = curVer.Substring(index + 1);
                        version = StringToVerson(strVersion);
                    }
                }
            }
            catch (Exception ex)
            {
                version = OfficeVersion.Unknown;
            }


            return version;
        }


        /// <summary>
        /// 获取Office的版本和路径
        /// </summary>
        /// <param name="appType">要封装的目标应用类型</param>
        /// <param name="appPath">目标应用的路径，如果是未安装，那么该参数指向null</param>
        /// <returns>返回目标应用的版本号</returns>
        public static OfficeVersion GetOfficeVerson(OfficeAppType appType, out String appPath)
        {
            // appPath starts as an empty string, not null, and stays empty on every path that
            // finds no server entry.
            appPath = string.Empty;
            // Checking the version first means no path lookup is done for an application whose
            // version is unknown.
            OfficeVersion ov = GetOfficeVerson(appType);
            if (ov == OfficeVersion.Unknown)
                return OfficeVersion.Unknown;
            // Format string for the key that holds the COM local server command, filled in with
            // the class ID read below.
            const string ServerExePath = "CLSID\\{0}\\LocalServer32";

            string progId = GetProgID(appType);

            try
            {
                // If the CLSID subkey is missing, the method returns Unknown even though a version
                // was found above.
                RegistryKey reg = OpenSubKey(Registry.ClassesRoot, progId + "\\" + "CLSID");
                if (reg == null)
                    return OfficeVersion.Unknown;

                string clsid = reg.GetValue("") as string;
                if (!string.IsNullOrEmpty(clsid))
                {
                    clsid = clsid.Trim();

                    reg = OpenSubKey(Registry.ClassesRoot, string.Format(ServerExePath, clsid));
                    if (reg != null)
                    {
                        string serverPath = reg.GetValue("") as string;
                        if (!string.IsNullOrEmpty(serverPath))
                        {
                            serverPath = serverPath.Trim();
                            // The server command can carry switches after a slash and quotes
                            // around the executable. Only the text before the first '/' is kept,
                            // then trimmed and unquoted. For example, "\"C:\App\app.exe\"
                            // /automation" gives C:\App\app.exe.
                            string[] parts = serverPath.Split('/');
                            parts[0] = parts[0].Trim().Trim('"');
                            // FullName gives the absolute form of the path. A path that FileInfo
                            // rejects throws, and the catch then sets the result to Unknown.
                            FileInfo fileInfo = new FileInfo(parts[0]);
                            if (fileInfo != null)
                                appPath = fileInfo.FullName;
                            else
                                appPath = parts[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ov = OfficeVersion.Unknown;
            }
            return ov;
        }


        #region 获得添加PFD等支持组件的状态

        /// <summary>
        /// 获得当前系统是否安装Office2007保存为Pdf和Xps组件
        /// </summary>
        /// <returns>是否已经安装组件</returns>
        public static bool IsInstallOffice2007PDFAndXPSComponent()
        {
            //HKEY_LOCAL_MACHINE\SOFTWARE\Classes\Installer\Products\00002109210000000000000000F01FEC
            RegistryKey reg = OpenSubKey(Registry.LocalMachine, "SOFTWARE\\Classes\\Installer\\Products\\00002109210000000000000000F01FEC");
            // Two product keys are tried in turn, and the presence of either one counts as
            // installed.
            if (reg == null)
            {
                reg = OpenSubKey(Registry.LocalMachine, "SOFTWARE\\Classes\\Installer\\Products\\000021092B0090400000000000F01FEC");
            }
            return reg != null;
        }

        #endregion
    }
}
