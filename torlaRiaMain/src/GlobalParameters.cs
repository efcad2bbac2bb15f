/*
 * Central place for the application's file system locations, version strings and tunable
 * communication settings. Most members are static getters that rebuild their value on every call.
 * Paths are built from the roaming application data folder, the local application data folder, the
 * user's Documents folder or the executable's startup folder. The roaming root, its Logs folder
 * and the Documents folder are created on demand. Settings are read through iProfile.GetValue,
 * usually from the roaming Profile.ini via ProfileFilePath; numeric settings fall back to built-in
 * defaults and report parse failures through LogWrapper.Exception. Only ClientDataBasePath and the
 * two folder-name properties live on an instance, reached through the lazily built Instance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace torlaRia.Main
{
    /// <summary>
    /// Mixes one instance with static members; callers need Instance only for ClientDataBasePath,
    /// ClientProductDirName and CompanyDirName, while everything else is reached through the class
    /// name.
    /// </summary>
    public class GlobalParameters
    {
        public static bool IsTestModel;
        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance, after which
        /// that same object is returned for the rest of the process.
        /// </summary>
        private static GlobalParameters _Instance;
        /// <summary>
        /// A null or empty value means "use the default"; ClientDataBasePath fills it in on the
        /// next read.
        /// </summary>
        private string _ClientDataBasePath;
        public static GlobalParameters Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new GlobalParameters();
                }
                return _Instance;
            }
        }
        /// <summary>
        /// Folder name that ClientDataBasePath appends after the company folder when building its
        /// default.
        /// </summary>
        public string ClientProductDirName
        {
            get
            {
                return "Telveria Land";
            }
        }

        public string CompanyDirName
        {
            get
            {
                return "Telveria";
            }
        }

        /// <summary>
        /// Returns the local application data folder joined with CompanyDirName and
        /// ClientProductDirName unless a caller has set a value. Setting null or an empty string
        /// makes the next read rebuild the default. Unlike the roaming paths, this getter does not
        /// create the folder.
        /// </summary>
        public string ClientDataBasePath
        {
            get
            {
                if (string.IsNullOrEmpty(_ClientDataBasePath))
                {
                    string temp = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                    _ClientDataBasePath = string.Format("{0}\\{1}\\{2}", temp, CompanyDirName, ClientProductDirName);
                }
                return _ClientDataBasePath;
            }
            set
            {
                _ClientDataBasePath = value;
            }
        }



        /// <summary>
        /// Reads section SoftwareAppType, key Type, from the Profile.ini beside the executable (the
        /// same file as SoftwareUpdateProfileFilePath), not from the roaming profile used by the
        /// other settings.
        /// </summary>
        public static string SoftwareAppType
        {
            get
            {
                return iProfile.GetValue("SoftwareAppType", "Type", string.Format("{0}\\Profile.ini", System.Windows.Forms.Application.StartupPath));
            }
        }

        /// <summary>
        /// Reads attributes of the executing assembly, so the result describes the assembly that
        /// contains this class, not necessarily the entry executable.
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// Same pattern as AssemblyTitle: it returns the first AssemblyCompany attribute if present
        /// and non-empty, otherwise a fixed company string.
        /// </summary>
        public static string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyCompanyAttribute titleAttribute = (AssemblyCompanyAttribute)attributes[0];
                    if (titleAttribute.Company != "")
                        return titleAttribute.Company;
                }
                return "Telveria";
            }
        }

        public static string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyCopyrightAttribute titleAttribute = (AssemblyCopyrightAttribute)attributes[0];
                    if (titleAttribute.Copyright != "")
                        return titleAttribute.Copyright;
                }
                return "Copyright @ 2012 Telveria. All rights reserved.";
            }
        }
        /// <summary>
        /// Full four-part version of the assembly that contains this class.
        /// </summary>
        public static Version AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public static string SoftVersion
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            }
        }



        /// <summary>
        /// 程序名称
        /// </summary>
        public static string ProductName { get; private set; }

        /// <summary>
        /// 获取获取软件应用程序漫游数据路径
        /// </summary>
        public static string SoftwareAppDataRoamingDirectoryPath
        {
            get
            {
                // The roaming root is created on every read if it is missing, so every path built
                // from it below can rely on the parent folder existing. The subfolders and files
                // themselves are not created by those getters.
                string pathFolder = string.Format("{0}\\Telveria\\Telveria Land", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
                if (!Directory.Exists(pathFolder))
                {
                    Directory.CreateDirectory(pathFolder);
                }
                return pathFolder;
            }
        }

        public static string ProfileFilePath
        {
            get
            {
                // Roaming Profile.ini holding the per-user settings read by the culture, Excel and
                // timeout members below.
                return string.Format("{0}\\Profile.ini", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        public static string APC2CustomDictionaryName
        {
            get
            {
                // Builds StartupPath\<culture>\Templates\iAPC2\Custom, where the culture folder
                // comes from section Langs, key Culture, of the roaming profile. For a Culture
                // value of en-US, the result ends in \en-US\Templates\iAPC2\Custom.
                return string.Format("{0}\\{1}\\Templates\\{2}\\{3}", Application.StartupPath, iProfile.GetValue("Langs", "Culture", ProfileFilePath), "iAPC2", "Custom");
            }
        }

        public static string CacheData
        {
            get
            {
                // Returns a path only; the CacheData folder is not created here.
                return string.Format("{0}\\CacheData", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        public static string T02TempFolderDir
        {
            get
            {
                return string.Format("{0}\\T02TempFolderDir", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        /// <summary>
        /// 获取网络参数文件路径
        /// </summary>
        public static string NetworkFilePath
        {
            get
            {
                // The Network and Bluetooth settings files are JSON files under the roaming root;
                // these getters only build the path and do not create the file.
                return string.Format("{0}\\Network.Json", SoftwareAppDataRoamingDirectoryPath);
            }
        }


        /// <summary>
        /// 蓝牙参数文件路径
        /// </summary>
        public static string BLEFilePath
        {
            get
            {
                return string.Format("{0}\\Bluetooth.Json", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        /// <summary>
        /// 获取串口参数文件路径
        /// </summary>
        public static string PortFilePath
        {
            get
            {
                return string.Format("{0}\\PortFile", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        public static string LanguagefileFilePath
        {
            get
            {
                // Lang.ini sits beside the roaming Profile.ini in the same folder.
                return String.Format("{0}\\Lang.ini", SoftwareAppDataRoamingDirectoryPath);
            }
        }


        public static string ErrorLogDirectoryPath
        {
            get
            {
                // The Logs folder under the roaming root is created on demand, like its parent.
                string _ErrorLogDirectoryPath = string.Format("{0}\\Logs", SoftwareAppDataRoamingDirectoryPath);
                if (!Directory.Exists(_ErrorLogDirectoryPath))
                {
                    Directory.CreateDirectory(_ErrorLogDirectoryPath);
                }
                return _ErrorLogDirectoryPath;
            }
        }

        /// <summary>
        /// Telveria Documents文件路径
        /// </summary>
        public static string SoftwareMyDocumentsDirectoryPath
        {
            get
            {
                // Built under the user's Documents folder (SpecialFolder.Personal), apart from the
                // roaming data tree, and created on every read if missing.
                string _MyDocumentsPath = string.Format("{0}\\Telveria\\Telveria Land\\Documents", Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
                if (!Directory.Exists(_MyDocumentsPath))
                {
                    Directory.CreateDirectory(_MyDocumentsPath);
                }
                return _MyDocumentsPath;
            }
        }

        public static string SoftwareUpdateProfileFilePath
        {
            get
            {
                // Points at the Profile.ini beside the executable, the same file SoftwareAppType
                // reads.
                return string.Format("{0}\\Profile.ini", Application.StartupPath);
            }
        }

        public static string ExcelToPDFToolsFile
        {
            get
            {
                // Helper executables are resolved under the Tools folder of the startup path; the
                // getter does not check that they exist.
                return string.Format("{0}\\Tools\\ExcelToPDF.exe", Application.StartupPath);
            }
        }

        public static string ExportTempFolderDir
        {
            get
            {
                // The export temp folders and the template path sit under the roaming root; these
                // getters return paths only and create neither the folders nor the template file.
                return string.Format("{0}\\ExportTempFolder", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        public static string ExportImageTempFolderDir
        {
            get
            {
                return string.Format("{0}\\ExportImageTempFolder", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        public static string ExportTempTemplatePath
        {
            get
            {
                return string.Format("{0}\\ExportTempTemplate.xls", SoftwareAppDataRoamingDirectoryPath);
            }
        }

        public static string Office2007PDFAndXPSComponent
        {
            get
            {
                return string.Format("{0}\\Tools\\SaveAsPDFandXPS.exe", Application.StartupPath);
            }
        }

        /// <summary>
        /// 获取文件是否需要加密
        /// </summary>
        public static bool IsLockExcel
        {
            get
            {
                // Only the exact text "1" turns protection on; values such as "true", "yes" or "
                // 1" read as false, as does a null or empty result.
                string value = iProfile.GetValue("Globalization", "ProtectExcel", ProfileFilePath);
                return (!string.IsNullOrEmpty(value) && value.Equals("1"));
            }
        }

        /// <summary>
        /// 获取excel文件测量数据是否需要转换为文本格式
        /// </summary>
        public static bool IsTextExcel
        {
            get
            {
                // Same rule as IsLockExcel: only the exact value "1" counts as true.
                string value = iProfile.GetValue("Globalization", "IsTextExcel", ProfileFilePath);
                return (!string.IsNullOrEmpty(value) && value.Equals("1"));
            }
        }

        /// <summary>
        /// 获取密码保护密码
        /// </summary>
        public static string LockExcelPassWord
        {
            get
            {
                // Returned exactly as stored; an empty value is passed on to the caller unchanged.
                return iProfile.GetValue("Globalization", "ProtectExcelPassword", ProfileFilePath);
            }
        }

        /// <summary>
        /// The numeric settings share one pattern: start from a default, replace it with the
        /// profile value when that is non-empty, and keep the default if int.Parse throws. For
        /// NetReceiveTiemout = "abc", a FormatException is logged and 500 is returned;
        /// "99999999999" overflows Int32 and also yields 500. The failure is only written if
        /// LogWrapper has been initialized and enabled.
        /// </summary>
        public static int GetReceiveDelayMs()
        {
            int retValue = 500;
            string value = iProfile.GetValue("NetTiemout", "NetReceiveTiemout", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Defaults to 3000 ms when NetResponseTiemout is empty or is not a valid Int32.
        /// </summary>
        public static int GetResponseDelayMs()
        {
            int retValue = 3000;
            string value = iProfile.GetValue("NetTiemout", "NetResponseTiemout", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Defaults to 100 ms for PortReadTimeOut; any integer that parses, including 0 or a
        /// negative number, is returned unchanged.
        /// </summary>
        public static int GetPortReadTimeOutMs()
        {
            int retValue = 100;
            string value = iProfile.GetValue("NetTiemout", "PortReadTimeOut", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }

        /// <summary>
        /// 获取串口请求发送尝试次数
        /// </summary>
        /// <returns></returns>
        public static int GetPortTryCount()
        {
            // Defaults to 3 attempts when PortTryCount is empty or cannot be parsed.
            int retValue = 3;
            string value = iProfile.GetValue("NetTiemout", "PortTryCount", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Defaults to 2500 ms when NetRequestTiemout is empty or cannot be parsed.
        /// </summary>
        public static int GetRequestDelauMs()
        {
            int retValue = 2500;
            string value = iProfile.GetValue("NetTiemout", "NetRequestTiemout", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }

        public static int GetTryCount()
        {
            // Defaults to 2 attempts when NetTryCount is empty or cannot be parsed.
            int retValue = 2;
            string value = iProfile.GetValue("NetTiemout", "NetTryCount", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }

        public static int GetReadByteNet()
        {
            // Defaults to 10240 bytes when ReadByteNet is empty or cannot be parsed.
            int retValue = 10240;
            string value = iProfile.GetValue("NetTiemout", "ReadByteNet", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }

        /// <summary>
        /// 获取串口数据接收字节大小
        /// </summary>
        /// <returns></returns>
        public static int GetReadBytePort()
        {
            // Reads from section Instrument rather than NetTiemout like the other numeric
            // settings; defaults to 10240 bytes.
            int retValue = 10240;
            string value = iProfile.GetValue("Instrument", "ReadBytePort", ProfileFilePath);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    retValue = int.Parse(value);
                }
                catch (Exception exc)
                {
                    LogWrapper.Exception(exc);
                }
            }
            return retValue;
        }



        /// <summary>
        /// 获取串口文件路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetPortFilePath(string fileName)
        {
            // Places the file directly in the roaming root and creates it empty when missing. The
            // handle is closed at once so later readers or writers can open the file. An existing
            // file is left untouched and its path returned.
            string retValue = String.Format("{0}\\{1}", GlobalParameters.SoftwareAppDataRoamingDirectoryPath, fileName);
            if (!File.Exists(retValue))
            {
                FileStream stream = File.Create(retValue);
                stream.Close();
            }
            return retValue;
        }

        /// <summary>
        /// Runs UAC.exe with the argument "FIPS " and blocks until it exits, returning its exit
        /// code. If the process cannot be started or waited on, -1 is returned, which a caller
        /// cannot tell apart from the tool itself exiting with -1.
        /// </summary>
        public static int FixFIPS()
        {
            int result = -1;
            //  fipsAlgorithmPolicy启用
            System.Diagnostics.Process pss = new System.Diagnostics.Process();
            try
            {
                pss.StartInfo = new System.Diagnostics.ProcessStartInfo("UAC.exe", "FIPS ");
                pss.Start();
                pss.WaitForExit();
                result = pss.ExitCode;
            }
            catch (Exception)
            {
                result = -1;
            }
            return result;
        }
    }
}
